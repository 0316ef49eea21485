// The KML 2.1 schema classes (namespace http://earth.google.com/kml/2.1) beside KmlType.Extensions.cs:
// the types and members KmlConverter uses, with the XmlSerializer attributes and element order of the schema.
using System.ComponentModel;
using System.Xml.Serialization;

/// <summary>
/// XmlRoot makes this class the kml document element, holding at most one top-level feature.
/// </summary>
[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
[XmlRoot("kml", Namespace = "http://earth.google.com/kml/2.1", IsNullable = false)]
public class KmlType {
    /// <summary>
    /// Each attribute maps one element name to one FeatureType subclass. On reading, the child
    /// element's name decides which class is built; on writing, the object's runtime type decides
    /// the name.
    /// </summary>
    [XmlElement("Folder", typeof(FolderType))]
    [XmlElement("Placemark", typeof(PlacemarkType))]
    [XmlElement("ScreenOverlay", typeof(ScreenOverlayType))]
    [XmlElement("GroundOverlay", typeof(GroundOverlayType))]
    [XmlElement("Document", typeof(DocumentType))]
    [XmlElement("NetworkLink", typeof(NetworkLinkType))]
    public FeatureType Item { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public abstract class FeatureType : ObjectType {
    /// <summary>
    /// XmlSerializer writes members in declaration order, base class members before derived ones.
    /// Moving a property therefore changes the element sequence in the output. A null string writes
    /// no element.
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// The initializer runs on construction, and reading overwrites it only when the element is
    /// present, so a file without visibility loads as visible. Neither bool has a DefaultValue, so
    /// both are always written, e.g. &lt;open&gt;false&lt;/open&gt;.
    /// </summary>
    public bool visibility { get; set; } = true;
    public bool open { get; set; }
    public string description { get; set; }
    [XmlElement(DataType = "anyURI")]
    public string styleUrl { get; set; }
    /// <summary>
    /// Without an XmlArray attribute, the entries appear directly as Style or StyleMap children
    /// with no wrapping element, in array order.
    /// </summary>
    [XmlElement("Style", typeof(StyleType))]
    [XmlElement("StyleMap", typeof(StyleMapType))]
    public StyleSelectorType[] Items { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public abstract class ContainerType : FeatureType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class DocumentType : ContainerType {
    /// <summary>
    /// Named Items1 beside the inherited Items. Because it is declared in the subclass, child
    /// features are written after the styles.
    /// </summary>
    [XmlElement("Folder", typeof(FolderType))]
    [XmlElement("Placemark", typeof(PlacemarkType))]
    [XmlElement("ScreenOverlay", typeof(ScreenOverlayType))]
    [XmlElement("GroundOverlay", typeof(GroundOverlayType))]
    [XmlElement("Document", typeof(DocumentType))]
    [XmlElement("NetworkLink", typeof(NetworkLinkType))]
    public FeatureType[] Items1 { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class FolderType : ContainerType {
    /// <summary>
    /// Same six choices as DocumentType; the two types differ only in their element name.
    /// </summary>
    [XmlElement("Folder", typeof(FolderType))]
    [XmlElement("Placemark", typeof(PlacemarkType))]
    [XmlElement("ScreenOverlay", typeof(ScreenOverlayType))]
    [XmlElement("GroundOverlay", typeof(GroundOverlayType))]
    [XmlElement("Document", typeof(DocumentType))]
    [XmlElement("NetworkLink", typeof(NetworkLinkType))]
    public FeatureType[] Items1 { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class PlacemarkType : FeatureType {
    /// <summary>
    /// One geometry per placemark; for example, a PointType here is written as &lt;Point&gt;.
    /// </summary>
    [XmlElement("Point", typeof(PointType))]
    [XmlElement("LineString", typeof(LineStringType))]
    [XmlElement("LinearRing", typeof(LinearRingType))]
    [XmlElement("Polygon", typeof(PolygonType))]
    [XmlElement("MultiGeometry", typeof(MultiGeometryType))]
    [XmlElement("Model", typeof(ModelType))]
    public GeometryType Item1 { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public abstract class OverlayType : FeatureType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class ScreenOverlayType : OverlayType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class GroundOverlayType : OverlayType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class NetworkLinkType : FeatureType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public abstract class StyleSelectorType : ObjectType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class StyleType : StyleSelectorType {
    /// <summary>
    /// Each of the three styles is written only when set.
    /// </summary>
    public IconStyleType IconStyle { get; set; }
    public LineStyleType LineStyle { get; set; }
    public PolyStyleType PolyStyle { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class StyleMapType : StyleSelectorType {
    /// <summary>
    /// Repeated Pair elements with no wrapper, each holding a key and a styleUrl.
    /// </summary>
    [XmlElement("Pair")]
    public StyleMapPairType[] Pair { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class StyleMapPairType {
    /// <summary>
    /// Written by enum name. An unset key is normal, the zero value, and is still written because
    /// there is no DefaultValue.
    /// </summary>
    public styleStateEnum key { get; set; }
    [XmlElement(DataType = "anyURI")]
    public string styleUrl { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public enum styleStateEnum { normal, highlight }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public abstract class ColorStyleType : ObjectType {
    /// <summary>
    /// hexBinary writes two hex digits per byte in array order; for example, { 0xFF, 0x00, 0x00,
    /// 0xFF } becomes FF0000FF. KML reads these as alpha, blue, green, red. A null array writes no
    /// color.
    /// </summary>
    [XmlElement(DataType = "hexBinary")]
    public byte[] color { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class LineStyleType : ColorStyleType {
    /// <summary>
    /// With no DefaultValue, width is always written, as 0 when unset.
    /// </summary>
    public float width { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class PolyStyleType : ColorStyleType {
    /// <summary>
    /// Both start false, so a PolyStyle written without setting them asks for neither fill nor
    /// outline.
    /// </summary>
    public bool fill { get; set; }
    public bool outline { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class LabelStyleType : ColorStyleType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class IconStyleType : ColorStyleType {
    /// <summary>
    /// Always written, so an unset scale comes out as 0.
    /// </summary>
    public float scale { get; set; }
    public IconStyleIconType Icon { get; set; }
}

/// <summary>
/// AnonymousType maps this to the schema's inline type for the Icon element inside IconStyle.
/// </summary>
[XmlType(AnonymousType = true, Namespace = "http://earth.google.com/kml/2.1")]
public class IconStyleIconType : ObjectType {
    public string href { get; set; }
}

/// <summary>
/// Written under these exact member names, which are the values KML uses.
/// </summary>
[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public enum altitudeModeEnum { clampToGround, relativeToGround, absolute }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public abstract class GeometryType : ObjectType { }

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class PointType : GeometryType {
    /// <summary>
    /// DefaultValue makes XmlSerializer skip altitudeMode when it is clampToGround, the enum's zero
    /// value, so an unset mode writes nothing.
    /// </summary>
    [DefaultValue(altitudeModeEnum.clampToGround)]
    public altitudeModeEnum altitudeMode { get; set; }
    /// <summary>
    /// Written as given, as one string; KML expects longitude,latitude[,altitude] tuples separated
    /// by whitespace.
    /// </summary>
    public string coordinates { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class LineStringType : GeometryType {
    [DefaultValue(altitudeModeEnum.clampToGround)]
    public altitudeModeEnum altitudeMode { get; set; }
    public string coordinates { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class LinearRingType : GeometryType {
    /// <summary>
    /// Unlike Point and LineString, this type has no altitudeMode member, so a LinearRing never
    /// writes one.
    /// </summary>
    public string coordinates { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class PolygonType : GeometryType {
    [DefaultValue(altitudeModeEnum.clampToGround)]
    public altitudeModeEnum altitudeMode { get; set; }
    /// <summary>
    /// A null boundary writes no outerBoundaryIs at all.
    /// </summary>
    public boundaryType outerBoundaryIs { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class boundaryType {
    /// <summary>
    /// With a null ring, a set boundary writes an empty outerBoundaryIs element.
    /// </summary>
    public LinearRingType LinearRing { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class MultiGeometryType : GeometryType {
    /// <summary>
    /// Same six choices as PlacemarkType.Item1, written as repeated child elements; MultiGeometry
    /// can nest inside itself.
    /// </summary>
    [XmlElement("Point", typeof(PointType))]
    [XmlElement("LineString", typeof(LineStringType))]
    [XmlElement("LinearRing", typeof(LinearRingType))]
    [XmlElement("Polygon", typeof(PolygonType))]
    [XmlElement("MultiGeometry", typeof(MultiGeometryType))]
    [XmlElement("Model", typeof(ModelType))]
    public GeometryType[] Items { get; set; }
}

[XmlType(Namespace = "http://earth.google.com/kml/2.1")]
public class ModelType : GeometryType { }

// Types the schema declares that KmlConverter writes none of (named in ObjectType's XmlInclude list).
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public abstract class TimePrimitiveType : ObjectType { }
/// <summary>
/// A typeof in an attribute must resolve when compiled, so each type the XmlInclude list names has
/// to exist, even with no members of its own.
/// </summary>
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class TimeSpanType : TimePrimitiveType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class TimeStampType : TimePrimitiveType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class LinkType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class IconType : LinkType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class ScaleType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class OrientationType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class LocationType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class LodType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class LatLonBoxType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class LatLonAltBoxType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class RegionType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class ItemIconType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class ListStyleType : ObjectType { }
[XmlType(Namespace = "http://earth.google.com/kml/2.1")] public class BalloonStyleType : ObjectType { }
