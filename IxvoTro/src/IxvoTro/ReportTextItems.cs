// Texts the pane looks up by "Form.Item" key, for the prompts of its input boxes.
namespace IxvoTro.PerfectItWord
{
    public static class ReportTextItems
    {
        /// <summary>A key not listed comes back as itself, so a missing text shows which one it is.</summary>
        public static string GetTextItem(string strKey)
        {
            switch (strKey)
            {
                case "PerfectItTaskPane.ReplaceOther8":
                    return "Edit the text of this item:";
                case "PerfectItTaskPane.ReplaceOther9":
                    return "Type the definition of this abbreviation:";
                default:
                    return strKey;
            }
        }
    }
}
