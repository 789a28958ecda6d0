/*
 * Holds a label, tooltip, category and icon; the constructor copies its four arguments into the
 * public fields unchanged.
 */
using System.Drawing;

internal sealed class ImageItem
{
  public string label = string.Empty;
  public string tooltip = string.Empty;
  public string category = string.Empty;
  public Image icon = (Image) null;

  public ImageItem(string label, Image icon, string tooltip, string category)
  {
    this.label = label;
    this.tooltip = tooltip;
    this.category = category;
    this.icon = icon;
  }
}
