namespace Autodesk.AutoCAD.Customization
{
  using System.Drawing;

  /// <summary>The background the editor draws button images on, and image copies for its image lists.</summary>
  public static class BitmapManipulator
  {
    public static Color BackgroundColor => SystemColors.Window;

    /// <summary>
    /// A copy of the image in the given size; an image without an alpha channel has its lower-left pixel's colour,
    /// its background, made transparent.
    /// </summary>
    public static Bitmap MakeTransparentBitmapCopy(Bitmap source, Size size)
    {
      Bitmap copy = new Bitmap(source, size);
      if (!Image.IsAlphaPixelFormat(source.PixelFormat))
        copy.MakeTransparent(source.GetPixel(0, source.Height - 1));
      return copy;
    }
  }
}
