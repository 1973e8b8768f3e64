using C1.Framework;

namespace C1.Win.Ribbon
{
  internal class IconHelper
  {
    /// <summary>
    /// Bitmap icons are copied field by field. Source and ImageList are assigned, so the copy
    /// shares those objects. Other icons use Clone, and null returns null.
    /// </summary>
    public static C1Icon CloneIcon(C1Icon icon)
    {
      C1BitmapIcon bi = icon as C1BitmapIcon;
      if (bi != null)
      {
        C1BitmapIcon bic = new C1BitmapIcon();
        bic.Color = bi.Color;
        bic.Key = bi.Key;
        bic.Padding = bi.Padding;
        bic.Size = bi.Size;
        bic.ImageIndex = bi.ImageIndex;
        bic.ImageList = bi.ImageList;
        bic.ShowAsMonochrome = bi.ShowAsMonochrome;
        bic.Source = bi.Source;
        bic.Stretch = bi.Stretch;
        return bic;        
      }
      return (icon == null ? null : icon.Clone()) as C1Icon;
    }

    /// <summary>
    /// The icon that the icon chooser edits in place of the given one: a copy, so a cancelled
    /// chooser leaves the given icon as it was. Null gives null.
    /// </summary>
    public static C1Icon GetMappedIcon(C1Icon icon)
    {
      return CloneIcon(icon);
    }
  }
}
