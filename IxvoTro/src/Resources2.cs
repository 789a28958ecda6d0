using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class Resources2
{
  private static ResourceManager resourceManager;
  private static CultureInfo resourceCulture;

  internal Resources2()
  {
  }

  internal static ResourceManager GetResourceManager()
  {
    if (object.ReferenceEquals((object) Resources2.resourceManager, (object) null))
      Resources2.resourceManager = new ResourceManager(StringTable.aj(1446269375), typeof (Resources2).Assembly);
    return Resources2.resourceManager;
  }

  internal static CultureInfo GetCulture() => Resources2.resourceCulture;

  internal static void SetCulture(CultureInfo culture) => Resources2.resourceCulture = culture;

  internal static Bitmap GetFirstBitmap() => (Bitmap) Resources2.GetResourceManager().GetObject(StringTable.aj(1446269377), Resources2.resourceCulture);

  internal static Bitmap GetSecondBitmap() => (Bitmap) Resources2.GetResourceManager().GetObject(StringTable.aj(1446269389), Resources2.resourceCulture);

  internal static Bitmap GetThirdBitmap() => (Bitmap) Resources2.GetResourceManager().GetObject(StringTable.aj(1446269401), Resources2.resourceCulture);
}
