using System;

/// <remarks/>
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ColorStyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(PolyStyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelStyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(IconStyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(IconStyleIconType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(StyleMapType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(StyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TimePrimitiveType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TimeSpanType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TimeStampType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LookAtType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FeatureType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(OverlayType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ScreenOverlayType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(GroundOverlayType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(NetworkLinkType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(PlacemarkType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContainerType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FolderType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentType))]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(IconType))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://earth.google.com/kml/2.1")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ScaleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(OrientationType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LocationType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(GeometryType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(PolygonType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(StyleSelectorType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LinearRingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStringType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(PointType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(MultiGeometryType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LodType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LatLonBoxType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(LatLonAltBoxType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(RegionType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ItemIconType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ListStyleType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BalloonStyleType))]
public abstract class ObjectType {
    
    private string idField;
    
    private string targetIdField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="NCName")]
    public string targetId {
        get {
            return this.targetIdField;
        }
        set {
            this.targetIdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://earth.google.com/kml/2.1")]
[System.Xml.Serialization.XmlRootAttribute("LookAt", Namespace="http://earth.google.com/kml/2.1", IsNullable=false)]
public class LookAtType : ObjectType {
    
    private double longitudeField;
    
    private double latitudeField;
    
    private double altitudeField;
    
    private double rangeField;
    
    private bool rangeFieldSpecified;
    
    private double tiltField;
    
    private double headingField;
    
    private altitudeModeEnum altitudeModeField;
    
    public LookAtType() {
        this.longitudeField = 0;
        this.latitudeField = 0;
        this.altitudeField = 0;
        this.tiltField = ((double)(0));
        this.headingField = ((double)(0));
        this.altitudeModeField = altitudeModeEnum.clampToGround;
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(((double)(0)))]
    public double longitude {
        get {
            return this.longitudeField;
        }
        set {
            this.longitudeField = value;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(((double)(0)))]
    public double latitude {
        get {
            return this.latitudeField;
        }
        set {
            this.latitudeField = value;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(((double)(0)))]
    public double altitude {
        get {
            return this.altitudeField;
        }
        set {
            this.altitudeField = value;
        }
    }

    /// <remarks/>
    public double range {
        get {
            return this.rangeField;
        }
        set {
            this.rangeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool rangeSpecified {
        get {
            return this.rangeFieldSpecified;
        }
        set {
            this.rangeFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(((double)(0)))]
    public double tilt {
        get {
            return this.tiltField;
        }
        set {
            this.tiltField = value;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(((double)(0)))]
    public double heading {
        get {
            return this.headingField;
        }
        set {
            this.headingField = value;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(altitudeModeEnum.clampToGround)]
    public altitudeModeEnum altitudeMode {
        get {
            return this.altitudeModeField;
        }
        set {
            this.altitudeModeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://earth.google.com/kml/2.1")]
public class ReplaceType {
    
    private FeatureType itemField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Folder", typeof(FolderType))]
    [System.Xml.Serialization.XmlElementAttribute("Placemark", typeof(PlacemarkType))]
    [System.Xml.Serialization.XmlElementAttribute("ScreenOverlay", typeof(ScreenOverlayType))]
    [System.Xml.Serialization.XmlElementAttribute("GroundOverlay", typeof(GroundOverlayType))]
    [System.Xml.Serialization.XmlElementAttribute("Document", typeof(DocumentType))]
    [System.Xml.Serialization.XmlElementAttribute("NetworkLink", typeof(NetworkLinkType))]
    public FeatureType Item {
        get {
            return this.itemField;
        }
        set {
            this.itemField = value;
        }
    }
}
