namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Xml.Serialization;

  /// <summary>
  /// An object type (a runtime class, by its name) that the quick properties or the rollover tooltips of a menu group
  /// list: the properties shown for it (PropCollection, with their categories) and its subtypes.
  /// </summary>
  public class ObjectType : AcCustElement
  {
    public ObjectType() : base(null)
    {
      PropCollection = new PropertyCollection();
      SubtypeList = new ObjectSubtypeCollection();
    }

    /// <summary>A type of the menu group, for its rollover tooltips (isRolloverTooltip) or its quick properties;
    /// the caller adds it to the list.</summary>
    public ObjectType(MenuGroup owner, string className, string displayName, bool isRolloverTooltip) : base(owner)
    {
      ClassName = className;
      DisplayName = displayName;
      PropCollection = new PropertyCollection();
      SubtypeList = new ObjectSubtypeCollection();
    }

    [XmlAttribute]
    public string ClassName;

    [XmlAttribute]
    public string DisplayName;

    [XmlAttribute]
    public bool IsEntityType = true;

    [XmlAttribute]
    public bool IsVisible = true;

    [XmlAttribute]
    public bool isEnabled = true;

    [XmlAttribute]
    public int state;

    [XmlElement("ObjectProperty", typeof(ObjectProperty)), XmlElement("ObjectPropertyCategory", typeof(ObjectPropertyCategory))]
    public PropertyCollection PropCollection;

    [XmlElement("ObjectSubtype", typeof(ObjectSubtype))]
    public ObjectSubtypeCollection SubtypeList;

    public override string GetUIDPrefix() => "OT" + UserPrefix();

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      foreach (PostProcessable p in PropCollection)
        p.PostProcess(this);
      foreach (ObjectSubtype sub in SubtypeList)
      {
        sub.ParentObjectType = this;
        sub.PostProcess(this);
      }
    }
  }

  /// <summary>A subtype of an object type (a dynamic block's or a class's subtype, by its GUID).</summary>
  public class ObjectSubtype : ObjectType
  {
    public ObjectSubtype() { }

    public ObjectSubtype(MenuGroup owner, string className, string displayName, string guid, ObjectType parentType)
      : base(owner, className, displayName, false)
    {
      GUID = guid;
      ParentObjectType = parentType;
    }

    [XmlAttribute]
    public string GUID;

    [XmlIgnore]
    public ObjectType ParentObjectType;
  }

  /// <summary>The subtypes of an object type.</summary>
  public class ObjectSubtypeCollection : ArrayList
  {
    public new ObjectSubtype this[int index]
    {
      get { return (ObjectSubtype)base[index]; }
      set { base[index] = value; }
    }
  }

  /// <summary>A property or a category of properties shown for an object type, on (state) or off.</summary>
  public abstract class ObjectPropertyBase : AcCustElement
  {
    protected ObjectPropertyBase() : base(null) { }

    protected ObjectPropertyBase(PostProcessable parent, string name) : base(parent)
    {
      Name = name;
    }

    [XmlAttribute]
    public string Name;

    [XmlAttribute]
    public int state;

    /// <summary>The id of the category the property (or category) is listed under.</summary>
    [XmlAttribute]
    public int categoryId;

    /// <summary>The object type the property belongs to (through its categories).</summary>
    [XmlIgnore]
    public ObjectType objectType
    {
      get
      {
        PostProcessable p = Parent;
        while (p != null && !(p is ObjectType))
          p = p.Parent;
        return (ObjectType)p;
      }
    }

    public override string GetUIDPrefix() => "OP" + UserPrefix();
  }

  /// <summary>A property shown for an object type: by name, or by GUID for a dynamic property.</summary>
  public class ObjectProperty : ObjectPropertyBase
  {
    public ObjectProperty() { }

    public ObjectProperty(ObjectType parent, string name) : base(parent, name) { }

    public ObjectProperty(ObjectPropertyCategory parent, string name) : base(parent, name)
    {
      categoryId = parent.categoryId;
    }

    /// <summary>A property under parent that takes the place of previous (its name, state and ids).</summary>
    public ObjectProperty(ObjectPropertyBase previous, ObjectPropertyCategory parent) : this(parent, previous.Name)
    {
      state = previous.state;
      if (previous is ObjectProperty p)
      {
        guid = p.guid;
        dispid = p.dispid;
        compareByGuid = p.compareByGuid;
      }
    }

    [XmlAttribute]
    public string guid;

    [XmlAttribute]
    public int dispid;

    /// <summary>Whether the property is found by its GUID (a dynamic property) rather than by its name.</summary>
    [XmlAttribute]
    public bool compareByGuid;
  }

  /// <summary>A category of properties shown for an object type.</summary>
  public class ObjectPropertyCategory : ObjectPropertyBase
  {
    public ObjectPropertyCategory()
    {
      PropertyList = new PropertyCollection();
    }

    public ObjectPropertyCategory(ObjectType parent, string name, int categoryId) : base(parent, name)
    {
      this.categoryId = categoryId;
      PropertyList = new PropertyCollection();
    }

    public ObjectPropertyCategory(ObjectPropertyCategory parent, string name, int categoryId) : base(parent, name)
    {
      this.categoryId = categoryId;
      PropertyList = new PropertyCollection();
    }

    [XmlElement("ObjectProperty", typeof(ObjectProperty)), XmlElement("ObjectPropertyCategory", typeof(ObjectPropertyCategory))]
    public PropertyCollection PropertyList;

    public override void PostProcess(PostProcessable parent)
    {
      base.PostProcess(parent);
      foreach (PostProcessable p in PropertyList)
        p.PostProcess(this);
    }
  }

  /// <summary>The properties and categories under an object type or a category.</summary>
  public class PropertyCollection : ArrayList
  {
    public ObjectPropertyBase FindWithName(string name)
    {
      foreach (ObjectPropertyBase p in this)
        if (p.Name == name)
          return p;
      return null;
    }

    public ObjectPropertyBase FindWithNameAndCatid(string name, int categoryId)
    {
      foreach (ObjectPropertyBase p in this)
        if (p.Name == name && p.categoryId == categoryId)
          return p;
      return null;
    }

    /// <summary>The property found by its GUID, here or under the categories.</summary>
    public ObjectPropertyBase FindWithGUID(string guid)
    {
      foreach (ObjectPropertyBase p in this)
      {
        if (p is ObjectProperty op && op.guid == guid)
          return p;
        if (p is ObjectPropertyCategory c && c.PropertyList.FindWithGUID(guid) is ObjectPropertyBase found)
          return found;
      }
      return null;
    }
  }

  /// <summary>The object types of a menu group's quick properties or of its rollover tooltips.</summary>
  public class ObjectTypeCollection : MenuGroupItemsCollection
  {
    public new ObjectType this[int index]
    {
      get { return (ObjectType)base[index]; }
      set { base[index] = value; }
    }

    /// <summary>Whether these are the rollover tooltips' types (not the quick properties').</summary>
    public bool IsRooloverTooltip => Owner != null && ReferenceEquals(Owner.RolloverTooltipObjectTypes, this);

    /// <summary>The type of the given class name, or null.</summary>
    public ObjectType FindWithName(string className)
    {
      foreach (ObjectType t in List)
        if (t.ClassName == className)
          return t;
      return null;
    }

    public void SortByDisplayName() =>
      InnerList.Sort(System.Collections.Generic.Comparer<object>.Create((a, b) => string.Compare(((ObjectType)a).DisplayName, ((ObjectType)b).DisplayName, StringComparison.CurrentCulture)));

    /// <summary>A copy of type (of this or another group; its properties and subtypes copied) placed before
    /// insertBefore (or last).</summary>
    public ObjectType Clone(ObjectType type, ObjectType insertBefore)
    {
      ObjectType copy = new ObjectType(Owner, type.ClassName, type.DisplayName, IsRooloverTooltip)
      {
        IsEntityType = type.IsEntityType,
        IsVisible = type.IsVisible,
        isEnabled = type.isEnabled,
        state = type.state
      };
      CopyProperties(type.PropCollection, copy.PropCollection, copy);
      foreach (ObjectSubtype sub in type.SubtypeList)
        copy.SubtypeList.Add(new ObjectSubtype(Owner, sub.ClassName, sub.DisplayName, sub.GUID, copy) { isEnabled = sub.isEnabled, state = sub.state });
      CustomizationListView.InsertBefore(this, copy, insertBefore);
      return copy;
    }

    private static void CopyProperties(PropertyCollection from, PropertyCollection to, PostProcessable parent)
    {
      foreach (ObjectPropertyBase p in from)
      {
        if (p is ObjectPropertyCategory c)
        {
          ObjectPropertyCategory copy = parent is ObjectType t
            ? new ObjectPropertyCategory(t, c.Name, c.categoryId)
            : new ObjectPropertyCategory((ObjectPropertyCategory)parent, c.Name, c.categoryId);
          copy.state = c.state;
          CopyProperties(c.PropertyList, copy.PropertyList, copy);
          to.Add(copy);
        }
        else
        {
          ObjectProperty op = (ObjectProperty)p;
          ObjectProperty copy = parent is ObjectType t ? new ObjectProperty(t, op.Name) : new ObjectProperty((ObjectPropertyCategory)parent, op.Name);
          copy.state = op.state;
          copy.categoryId = op.categoryId;
          copy.guid = op.guid;
          copy.dispid = op.dispid;
          copy.compareByGuid = op.compareByGuid;
          to.Add(copy);
        }
      }
    }
  }
}
