namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Reflection;

  /// <summary>
  /// The rows (PropertySpec, pecontrol.cs) that the property pane shows for the selected element: the grid sees each
  /// row as a property (ICustomTypeDescriptor). A row with a member name reads and writes that field or property of
  /// the object it edits; a row without one keeps its value in the row (an "internal" value), which the pane's
  /// handlers fill and take through AfterGetInternalValue and AfterSetInternalValue. An edit passes BeforeSetValue and
  /// the row's validator first, and marks the file modified after.
  /// </summary>
  public partial class PropertyBag : ICustomTypeDescriptor
  {
    public class PropertySpecCollection : List<PropertySpec>
    {
      /// <summary>The row of the member (or, failing that, of the shown name), or null.</summary>
      public PropertySpec GetProperty(string name)
      {
        int index = IndexOfMemberName(name);
        return index >= 0 ? this[index] : Find(spec => spec.Name == name);
      }

      public int IndexOfMemberName(string memberName) => FindIndex(spec => (spec as PropertySpecWithMemberName)?.MemberName == memberName);
    }

    private readonly PropertySpecCollection properties = new PropertySpecCollection();
    private readonly IUidResolver resolver;

    public PropertyBag(IUidResolver resolver)
    {
      this.resolver = resolver;
    }

    public PropertySpecCollection Properties => properties;

    /// <summary>The file the shown element belongs to.</summary>
    public CustomizationSection UidResolver => resolver as CustomizationSection;

    internal IUidResolver Resolver => resolver;

    /// <summary>The member name (or shown name) of the row the grid selects first.</summary>
    public string DefaultProperty { get; set; }

    public event PropertySpecEventHandler BeforeSetValue;
    public event PropertySpecEventHandler SetValue;
    public event PropertySpecEventHandler AfterSetValue;
    public event PropertySpecEventHandler AfterGetInternalValue;
    public event PropertySpecEventHandler AfterSetInternalValue;

    /// <summary>The object the rows without their own object edit: none here.</summary>
    protected virtual object DefaultObject => null;

    private object ObjectOf(PropertySpec spec) => (spec as PropertySpecWithMemberNameAndObject)?.Obj ?? DefaultObject;

    public bool BagContainsType(Type type) => properties.Exists(spec => type.IsInstanceOfType(ObjectOf(spec)));

    /// <summary>Adds the rows of an element's own bag, each row with a member name bound to the object it edits.</summary>
    internal void AddRowsOf(PropertyBag rows, object element)
    {
      object obj = rows.DefaultObject ?? element;
      foreach (PropertySpec spec in rows.Properties)
      {
        PropertySpecWithMemberName m = spec as PropertySpecWithMemberName;
        if (m == null || m is PropertySpecWithMemberNameAndObject)
        {
          properties.Add(spec);
          continue;
        }
        PropertySpecWithMemberNameAndObject bound = new PropertySpecWithMemberNameAndObject(obj, m.MemberName, m.Name,
          Type.GetType(m.TypeName), m.Category, m.Description, m.DefaultValue, m.ReadOnly);
        bound.EditorTypeName = m.EditorTypeName;
        bound.ConverterTypeName = m.ConverterTypeName;
        bound.Validator = m.Validator;
        bound.Attributes = m.Attributes;
        properties.Add(bound);
      }
    }

    private static MemberInfo MemberOf(object obj, string memberName)
    {
      MemberInfo[] members = obj.GetType().GetMember(memberName, MemberTypes.Field | MemberTypes.Property,
        BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
      return members.Length > 0 ? members[0] : null;
    }

    internal object GetValueOf(PropertySpec spec)
    {
      object obj = ObjectOf(spec);
      string memberName = (spec as PropertySpecWithMemberName)?.MemberName;
      MemberInfo member = obj == null || memberName == null ? null : MemberOf(obj, memberName);
      if (member is PropertyInfo property)
        return property.GetValue(obj, null);
      if (member is FieldInfo field)
        return field.GetValue(obj);
      PropertySpecEventArgs e = new PropertySpecEventArgs(spec, spec.DefaultValue, this);
      AfterGetInternalValue?.Invoke(this, e);
      return e.Value;
    }

    /// <summary>Sets a row's value unless a BeforeSetValue handler or the row's validator refuses it.</summary>
    internal bool SetValueOf(PropertySpec spec, object value)
    {
      PropertySpecEventArgs e = new PropertySpecEventArgs(spec, value, this);
      BeforeSetValue?.Invoke(this, e);
      if (e.Invalid || !spec.isValid(e))
        return false;
      SetValue?.Invoke(this, e);
      object obj = ObjectOf(spec);
      string memberName = (spec as PropertySpecWithMemberName)?.MemberName;
      MemberInfo member = obj == null || memberName == null ? null : MemberOf(obj, memberName);
      if (member is PropertyInfo property)
        property.SetValue(obj, e.Value, null);
      else if (member is FieldInfo field)
        field.SetValue(obj, e.Value);
      // the row keeps the value it shows, which the search (searchFor) reads
      spec.DefaultValue = e.Value;
      if (member == null)
        AfterSetInternalValue?.Invoke(this, e);
      AfterSetValue?.Invoke(this, e);
      markDirtyAndUpdate(obj);
      return true;
    }

    /// <summary>Marks the file modified and lets the edited element update what shows it.</summary>
    public void markDirtyAndUpdate(object obj)
    {
      if (obj is IPropertyProvider provider && resolver != null)
        provider.UpdateViews(resolver);
      else
        resolver?.makeDirty();
    }

    /// <summary>
    /// The rows whose text holds searchString, as pairs: the row, then the list of the positions found (see
    /// PropertySpec.searchFor); null when none does. Read-only rows are searched only with includeRetainedSpecs.
    /// </summary>
    public ArrayList searchFor(string searchString, bool ignoreCase, bool includeRetainedSpecs)
    {
      ArrayList hits = null;
      foreach (PropertySpec spec in properties)
      {
        if (!(spec is PropertySpecWithMemberName) || (spec.ReadOnly && !includeRetainedSpecs))
          continue;
        ArrayList positions = spec.searchFor(searchString, ignoreCase);
        if (positions == null)
          continue;
        if (hits == null)
          hits = new ArrayList();
        hits.Add(spec);
        hits.Add(positions);
      }
      return hits;
    }

    /// <summary>
    /// Replaces findString by replaceString in the text of row index: at the hit hitIndex of hitPositions only, or at
    /// all of them; the positions after a single replacement are moved by the change of length. The new text is set as
    /// an edit is (handlers and validator); false when it is refused.
    /// </summary>
    public bool replaceIn(string findString, string replaceString, int index, int hitIndex, ArrayList hitPositions, bool single)
    {
      PropertySpec spec = properties[index];
      string text = spec.ConvertToString(GetValueOf(spec));
      if (text == null)
        return false;
      int delta = replaceString.Length - findString.Length;
      if (single)
      {
        int at = (int)hitPositions[hitIndex];
        text = text.Substring(0, at) + replaceString + text.Substring(at + findString.Length);
        for (int i = hitIndex + 1; i < hitPositions.Count; i++)
          hitPositions[i] = (int)hitPositions[i] + delta;
      }
      else
      {
        for (int i = hitPositions.Count - 1; i >= 0; i--)
        {
          int at = (int)hitPositions[i];
          text = text.Substring(0, at) + replaceString + text.Substring(at + findString.Length);
        }
      }
      return SetValueOf(spec, spec.ConvertFromString(text));
    }

    #region ICustomTypeDescriptor: the rows as the grid's properties

    AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
    string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
    string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
    TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
    EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
    object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
    EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
    EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
    object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;
    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);

    PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
    {
      PropertySpec spec = DefaultProperty == null ? null : properties.GetProperty(DefaultProperty);
      return spec == null ? null : new PropertySpecDescriptor(spec, this);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
    {
      PropertyDescriptorCollection rows = new PropertyDescriptorCollection(null);
      foreach (PropertySpec spec in properties)
        rows.Add(new PropertySpecDescriptor(spec, this));
      return rows;
    }

    /// <summary>One row as the grid sees it: its name, category, help text, type, editor and converter.</summary>
    private class PropertySpecDescriptor : PropertyDescriptor
    {
      private readonly PropertySpec spec;
      private readonly PropertyBag bag;

      public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag) : base(spec.Name, AttributesOf(spec))
      {
        this.spec = spec;
        this.bag = bag;
      }

      private static Attribute[] AttributesOf(PropertySpec spec)
      {
        List<Attribute> attributes = new List<Attribute>(spec.Attributes ?? new Attribute[0]);
        if (spec.Category != null)
          attributes.Add(new CategoryAttribute(spec.Category));
        if (spec.Description != null)
          attributes.Add(new DescriptionAttribute(spec.Description));
        if (spec.ReadOnly)
          attributes.Add(ReadOnlyAttribute.Yes);
        return attributes.ToArray();
      }

      public override Type ComponentType => bag.GetType();
      public override bool IsReadOnly => spec.ReadOnly;
      public override Type PropertyType => Type.GetType(spec.TypeName) ?? typeof(string);

      public override TypeConverter Converter => string.IsNullOrEmpty(spec.ConverterTypeName)
        ? base.Converter : (TypeConverter)CreateInstance(Type.GetType(spec.ConverterTypeName));

      public override object GetEditor(Type editorBaseType)
      {
        Type editor = string.IsNullOrEmpty(spec.EditorTypeName) ? null : Type.GetType(spec.EditorTypeName);
        return editor != null && editorBaseType.IsAssignableFrom(editor) ? Activator.CreateInstance(editor) : base.GetEditor(editorBaseType);
      }

      public override bool CanResetValue(object component) => false;
      public override void ResetValue(object component) { }
      public override bool ShouldSerializeValue(object component) => false;
      public override object GetValue(object component) => bag.GetValueOf(spec);
      public override void SetValue(object component, object value) => bag.SetValueOf(spec, value);
    }

    #endregion
  }

  /// <summary>A bag whose rows each carry the object they edit.</summary>
  public class PropertyBagWithObjects : PropertyBag
  {
    public PropertyBagWithObjects(IUidResolver resolver) : base(resolver) { }
  }

  /// <summary>A bag for one element, which the rows without their own object edit.</summary>
  public class PropertyBagWithObject : PropertyBagWithObjects
  {
    public PropertyBagWithObject(object obj, IUidResolver resolver) : base(resolver)
    {
      Object = obj;
    }

    public object Object { get; }

    protected override object DefaultObject => Object;
  }

  /// <summary>A bag for one element whose title is made with a format string.</summary>
  public class PropertyBagWithObjectAndFormat : PropertyBagWithObject
  {
    public PropertyBagWithObjectAndFormat(object obj, IUidResolver resolver, string format) : base(obj, resolver)
    {
      Format = format;
    }

    public string Format { get; }
  }

  /// <summary>The converter a PropertySpec row uses (mapped to a converter type in pecontrol.cs).</summary>
  public enum PropertyConverters
  {
    eNone, eStringCollection, eGroupEditor, eEnumConverter, eEnumConverterESLeftRight, eEnumConverterToolbar,
    eEnumConverterControl, eIntOnOffConverter, eNumberErrorReflector, eControlConverter, eFlyoutStyleConverter,
    eButtonStyleConverter, eOrientatonConverter, eVisibilityConverter, eRibbonSeparatorStlyeConverter,
    eRibbonPanelResizeStyleConverter, eRibbonPanelOrientConverter, eRibbonFoldPanelResizeStyleConverter,
    eRibbonFoldPanelItemSizeConverter, eRibbonFoldRowPanelResizeStyleConverter, eYesNoIgnoreToggleConverter,
    eRibbonSplitButtonListStyleConverter, eRibbonImageSizeConverter, eRibbonSplitButtonBehaviorConverter,
    eRibbonButtonStyleConverter, eGalleryDisplayModeConverter, eContextualTabDisplayTypeConverter, eUpdateTypeConverter
  }

  /// <summary>A drop-down list of the values in valueList, the only values accepted.</summary>
  public class DropdownListConvert : TypeConverter
  {
    protected ArrayList valueList = new ArrayList();

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => new StandardValuesCollection(valueList);
  }
}

namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Resources;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>The texts of the customization API (converters' values, messages).</summary>
  internal class LocalAPIResources
  {
    static ResourceManager rm_;

    public static string GetString(string name)
    {
      if (rm_ == null)
        rm_ = new ResourceManager(typeof(LocalAPIResources));
      return rm_.GetString(name);
    }
  }

  /// <summary>A yes/no value shown in the user's language.</summary>
  public class LocalizedBooleanConverter : BooleanConverter
  {
    protected static string TrueString => LocalResources.GetString("PROP_Value_Yes");

    protected static string FalseString => LocalResources.GetString("PROP_Value_No");

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && (value is bool || value is int))
        return Convert.ToBoolean(value) ? TrueString : FalseString;
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      if (value is string s && string.Compare(s.Trim(), TrueString, true, culture) == 0)
        return true;
      if (value is string f && string.Compare(f.Trim(), FalseString, true, culture) == 0)
        return false;
      return base.ConvertFrom(context, culture, value);
    }
  }

  /// <summary>Aliases shown as one comma-separated text.</summary>
  internal class AliasConverter : StringCollectionConverter { }

  /// <summary>The drop-downs of the ribbon, toolbar and workspace properties, one value an enumeration member.</summary>
  public class RibbonSeparatorStyleConverter : CommonEnumConverter<RibbonSeparatorStyle> { }
  public class RibbonSplitButtonListStyleConverter : CommonEnumConverter<RibbonSplitButtonListStyle> { }
  public class RibbonImageSizeConverter : CommonEnumConverter<RibbonImageSize> { }
  public class GalleryDisplayModeConverter : CommonEnumConverter<GalleryDisplayMode> { }
  public class ContextualTabDisplayTypeConverter : CommonEnumConverter<ContextualTabDisplayType> { }
  public class UpdateTypeConverter : CommonEnumConverter<UpdateType> { }
  public class RibbonPanelResizeStyleConverter : CommonEnumConverter<RibbonPanelResizeStyle> { }
  public class RibbonPanelOrientConverter : CommonEnumConverter<RibbonPanelOrient> { }
  public class YesNoIgnoreToggleConverter : CommonEnumConverter<YesNoIgnoreToggle> { }
  public class OrientationConverter : CommonEnumConverter<ToolbarOrient> { }
  public class VisibilityConverter : CommonEnumConverter<ToolbarVisible> { }

  public class EnumDescConverterToolbarControlType : EnumDescConverter
  {
    public EnumDescConverterToolbarControlType() : base(typeof(ToolbarControlType)) { }
  }

  public class EnumDescConverterKnownControlType : EnumDescConverter
  {
    public EnumDescConverterKnownControlType() : base(typeof(ControlType)) { }
  }

  /// <summary>The editor of a long macro text: a dialog of its own (LongStringEditor.cs).</summary>
  internal partial class LongStringEditor : UITypeEditor { }

  /// <summary>
  /// The editor of a palette window's default group, typed in a box that drops down from the row (the row takes no
  /// typed text, DefaultGroupConverter); DefaultGroup is the group given last.
  /// </summary>
  internal class DefaultGroupEditor : UITypeEditor
  {
    public static string DefaultGroup;

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      IWindowsFormsEditorService service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
      if (service == null)
        return value;
      TextBox box = new TextBox { Text = value as string ?? "" };
      box.KeyDown += (s, e) =>
      {
        if (e.KeyCode == Keys.Enter)
          service.CloseDropDown();
      };
      service.DropDownControl(box);
      DefaultGroup = box.Text.Trim();
      return DefaultGroup;
    }
  }
}
