// Stand-in for the product's hidden string tables (ResourceLoader in the checks engine,
// ResourceStrings and StringTable in the add-in). The real tables are not part of the first
// commit and are not decoded here: every lookup returns its id as text.

public static class ResourceLoader
{
    public static string ResolveString(int id) => id.ToString();
}

public static class ResourceStrings
{
    public static string aj(int id) => id.ToString();
    public static string Get(int id) => id.ToString();
    public static string GetString(int id) => id.ToString();
    public static string fEnUs(int id) => id.ToString();
}

public static class StringTable
{
    public static string aj(int id) => id.ToString();
}
