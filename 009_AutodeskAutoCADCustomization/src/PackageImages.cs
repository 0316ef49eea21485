namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.IO;
  using System.Linq;

  public partial class MenuPackage
  {
    /// <summary>Where an image named by a command comes from: the host's resources (a bare id), a part of the
    /// package (a file name), a file on disk (a path), or a part of another package ("package.cuix\name").</summary>
    public enum ImageType { Resource, Part, File, IMAGE_FROM_PACKAGE, IMAGE_FROM_CUI = Resource }

    /// <summary>An image of a package: its part name and its picture.</summary>
    public class ImageInfo
    {
      public ImageInfo(string name, Bitmap bitmap)
      {
        Name = name;
        Bitmap = bitmap;
      }

      public string Name { get; }

      public Bitmap Bitmap { get; }

      /// <summary>The size of the picture, as the image list shows it ("16 x 16").</summary>
      public string Dimension => Bitmap == null ? string.Empty : Bitmap.Width + " x " + Bitmap.Height;
    }

    public static ImageType GetImageType(string imageName)
    {
      if (string.IsNullOrEmpty(imageName))
        return ImageType.Resource;
      int slash = imageName.LastIndexOfAny(new[] { '\\', '/' });
      if (slash > 0 && IsPackageFile(imageName.Substring(0, slash)))
        return ImageType.IMAGE_FROM_PACKAGE;
      if (slash >= 0)
        return ImageType.File;
      return Path.HasExtension(imageName) ? ImageType.Part : ImageType.Resource;
    }

    /// <summary>The kind of an image named by a command of the package file.</summary>
    public static ImageType GetImageType(string imageName, string packageFile) => GetImageType(imageName);

    private static bool IsPackageFile(string path) => string.Equals(Path.GetExtension(path), CustWrap.EXTENSION_OPC, StringComparison.OrdinalIgnoreCase);

    public bool HasPart(string partName) => GetPartStream(partName) is Stream s && Dispose(s);

    private static bool Dispose(Stream s)
    {
      s.Dispose();
      return true;
    }

    /// <summary>The image part of the package file, or null.</summary>
    public static Bitmap GetBitmapFromPackage(string packageFile, string partName)
    {
      using (MenuPackage p = new MenuPackage())
      {
        if (!p.OpenPackageForRead(packageFile))
          return null;
        using (Stream s = p.GetPartStream(partName))
          return s == null ? null : new Bitmap(new MemoryStream(ReadAll(s)));
      }
    }

    /// <summary>The images of the package file, by part name.</summary>
    internal static Hashtable ReadImages(string packageFile)
    {
      Hashtable images = new Hashtable(StringComparer.OrdinalIgnoreCase);
      using (MenuPackage p = new MenuPackage())
        if (File.Exists(packageFile) && p.OpenPackageForRead(packageFile))
          foreach (string part in p.GetPartListByType("Image"))
            using (Stream s = p.GetPartStream(part))
              images[part] = new ImageInfo(part, new Bitmap(new MemoryStream(ReadAll(s))));
      return images;
    }

    private static byte[] ReadAll(Stream s)
    {
      MemoryStream m = new MemoryStream();
      s.CopyTo(m);
      return m.ToArray();
    }
  }

  public partial class CustWrap
  {
    /// <summary>An image added to the file (Create: from PathName or Bitmap) or to be taken out of it (Remove),
    /// written to the package when the file is saved.</summary>
    public class CachedImage
    {
      public enum ActionType { None, Create, Remove }

      public CachedImage(string name, string pathName, ActionType action)
      {
        Name = name;
        PathName = pathName;
        Action = action;
      }

      public CachedImage(string name, Bitmap bitmap, ActionType action)
      {
        Name = name;
        Bitmap = bitmap;
        Action = action;
      }

      public string Name { get; }

      public string PathName { get; }

      public Bitmap Bitmap { get; }

      public ActionType Action { get; set; }
    }

    private Hashtable looseImageCache;
    private Hashtable packagedImages;

    /// <summary>The images added to or taken out of the file since it was opened, by name.</summary>
    public Hashtable LooseImageCache => looseImageCache ?? (looseImageCache = new Hashtable(StringComparer.OrdinalIgnoreCase));

    /// <summary>The images the file's package holds (ImageInfo by part name), read when first asked for.</summary>
    public Hashtable PackagedImages => packagedImages ?? (packagedImages = IsPackage ? MenuPackage.ReadImages(CUIFileName) : new Hashtable());

    /// <summary>Writes the added images into the package and takes the removed ones out.</summary>
    private void SaveImages()
    {
      if (looseImageCache == null || looseImageCache.Count == 0)
        return;
      using (MenuPackage p = new MenuPackage())
      {
        p.OpenPackageForWrite(CUIFileName);
        if (!p.IsOpen)
          return;
        foreach (CachedImage image in looseImageCache.Values.Cast<CachedImage>().ToList())
        {
          if (image.Action == CachedImage.ActionType.Create)
            using (Stream s = p.CreatePartStream(image.Name))
            {
              if (image.PathName != null && File.Exists(image.PathName))
                using (Stream f = File.OpenRead(image.PathName))
                  f.CopyTo(s);
              else
                image.Bitmap?.Save(s, System.Drawing.Imaging.ImageFormat.Png);
            }
          else if (image.Action == CachedImage.ActionType.Remove)
            p.DeletePart(image.Name);
        }
      }
      looseImageCache.Clear();
      packagedImages = null;
    }
  }
}
