namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.IO.Compression;
  using System.IO.Packaging;
  using System.Linq;

  /// <summary>
  /// A customization package (.cuix): an Open Packaging Conventions file whose parts are the customization
  /// file (.cui) and its images, one part a file, named after it.
  /// </summary>
  public partial class MenuPackage : IDisposable
  {
    private Package package;
    private readonly Dictionary<string, DateTime> dates = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

    public bool IsOpen => package != null;

    /// <summary>A new, empty package file, replacing the file if it exists.</summary>
    public void CreatePackage(string packageFile) => Open(packageFile, FileMode.Create, FileAccess.ReadWrite);

    /// <summary>Opens the package for reading; false when the file is no package.</summary>
    public bool OpenPackageForRead(string packageFile)
    {
      Open(packageFile, FileMode.Open, FileAccess.Read);
      return IsOpen;
    }

    public void OpenPackageForWrite(string packageFile) => Open(packageFile, FileMode.Open, FileAccess.ReadWrite);

    /// <summary>A file that can't be opened as a package leaves the package closed (IsOpen false).</summary>
    private void Open(string packageFile, FileMode mode, FileAccess access)
    {
      Close();
      try
      {
        dates.Clear();
        if (mode == FileMode.Open)
          using (ZipArchive zip = ZipFile.OpenRead(packageFile))
            foreach (ZipArchiveEntry e in zip.Entries)
              dates[Uri.UnescapeDataString(e.FullName)] = e.LastWriteTime.LocalDateTime;
        package = Package.Open(packageFile, mode, access);
      }
      catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException || e is ArgumentException || e is System.Xml.XmlException)
      {
        package = null;
      }
    }

    /// <summary>The stream of a new part named partName (an existing part of that name is replaced), or null
    /// when the package is not open.</summary>
    public Stream CreatePartStream(string partName)
    {
      if (package == null)
        return null;
      Uri uri = PartUri(partName);
      if (package.PartExists(uri))
        package.DeletePart(uri);
      dates[PartName(uri)] = DateTime.Now;
      return package.CreatePart(uri, ContentType(partName), CompressionOption.Normal).GetStream(FileMode.Create, FileAccess.Write);
    }

    /// <summary>Takes the part named partName out of the package (when it has one).</summary>
    public void DeletePart(string partName)
    {
      Uri uri = PartUri(partName);
      if (package != null && package.PartExists(uri))
        package.DeletePart(uri);
    }

    /// <summary>The stream of the part named partName, or null when there is none.</summary>
    public Stream GetPartStream(string partName)
    {
      Uri uri = PartUri(partName);
      return package != null && package.PartExists(uri) ? package.GetPart(uri).GetStream(FileMode.Open, FileAccess.Read) : null;
    }

    /// <summary>The names of all parts.</summary>
    public IEnumerable<string> GetPartList() => Parts().Select(PartName).ToList();

    /// <summary>The names of the parts of one kind: "Image" the images, else the parts whose content type
    /// starts with the given text.</summary>
    public IEnumerable<string> GetPartListByType(string type)
    {
      string prefix = string.Equals(type, "Image", StringComparison.OrdinalIgnoreCase) ? "image/" : type;
      return Parts().Where(p => p.ContentType.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).Select(PartName).ToList();
    }

    /// <summary>When the part was last written, as the package file records it.</summary>
    public DateTime PartModifiedDate(string partName)
    {
      DateTime d;
      return dates.TryGetValue(PartName(PartUri(partName)), out d) ? d : DateTime.MinValue;
    }

    /// <summary>The name of the package's customization part (its .cui part), or null when it has none.</summary>
    public string CustomizationPartName => GetPartList().FirstOrDefault(p => string.Equals(Path.GetExtension(p), CustWrap.EXTENSION_XML, StringComparison.OrdinalIgnoreCase));

    /// <summary>The customization part of a package file; an IOException when the file is no package or holds none.</summary>
    public static Stream ReadCustomizationPart(string packageFile)
    {
      using (MenuPackage mp = new MenuPackage())
      {
        mp.OpenPackageForRead(packageFile);
        string part = mp.IsOpen ? mp.CustomizationPartName : null;
        if (part == null)
          throw new IOException(packageFile + " is no customization package.");
        MemoryStream copy = new MemoryStream();
        using (Stream s = mp.GetPartStream(part))
          s.CopyTo(copy);
        copy.Position = 0;
        return copy;
      }
    }

    /// <summary>Writes the customization part of a package file (made when missing), keeping its other parts; an
    /// IOException when the file is no package.</summary>
    public static void WriteCustomizationPart(string packageFile, byte[] content)
    {
      using (MenuPackage mp = new MenuPackage())
      {
        if (File.Exists(packageFile))
          mp.OpenPackageForWrite(packageFile);
        else
          mp.CreatePackage(packageFile);
        if (!mp.IsOpen)
          throw new IOException(packageFile + " is no customization package.");
        string part = mp.CustomizationPartName ?? Path.GetFileNameWithoutExtension(packageFile) + CustWrap.EXTENSION_XML;
        using (Stream s = mp.CreatePartStream(part))
          s.Write(content, 0, content.Length);
      }
    }

    private IEnumerable<PackagePart> Parts() => package == null ? Enumerable.Empty<PackagePart>() : package.GetParts().Where(p => p.ContentType != "application/vnd.openxmlformats-package.relationships+xml");

    private static string PartName(PackagePart p) => PartName(p.Uri);

    private static string PartName(Uri uri) => Uri.UnescapeDataString(uri.OriginalString.TrimStart('/'));

    private static Uri PartUri(string partName) => PackUriHelper.CreatePartUri(new Uri(Uri.EscapeDataString(partName), UriKind.Relative));

    private static string ContentType(string partName)
    {
      switch (Path.GetExtension(partName).ToLowerInvariant())
      {
        case ".bmp": case ".dib": case ".rle": return "image/bmp";
        case ".png": return "image/png";
        case ".jpg": case ".jpeg": return "image/jpeg";
        case ".gif": return "image/gif";
        case ".tif": case ".tiff": return "image/tiff";
        case ".ico": return "image/x-icon";
        case ".cui": case ".xml": return "text/xml";
        default: return "application/octet-stream";
      }
    }

    private void Close()
    {
      package?.Close();
      package = null;
    }

    public void Dispose() => Close();
  }
}
