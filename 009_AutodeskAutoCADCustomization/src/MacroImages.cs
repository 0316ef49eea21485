namespace Autodesk.AutoCAD.Customization
{
  using System.Drawing;

  public partial class Macro
  {
    /// <summary>The small image of the command, as the editor's image cache holds it (or null).</summary>
    public Bitmap SmallImageBitmap => string.IsNullOrEmpty(SmallImage) ? null : BitmapCache.GetImage(SmallImage, true, true);

    public Bitmap LargeImageBitmap => string.IsNullOrEmpty(LargeImage) ? null : BitmapCache.GetImage(LargeImage, false, true);
  }
}
