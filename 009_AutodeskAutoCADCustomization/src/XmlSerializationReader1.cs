namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Reflection;
  using System.Xml;
  using System.Xml.Linq;
  using System.Xml.Serialization;

  /// <summary>
  /// The reader paired with XmlSerializationWriter1: builds the CustSection that the writer wrote. Each element and
  /// attribute sets the member the writer took it from: the member whose XmlElement/XmlAttribute names it so, else
  /// the "Serialized" form of its name (Name: SerializedName, Revision: SerializedRevision), else the member of that
  /// name. A list
  /// member takes the items its XmlElement attributes name (an array is set once all its items are read); a
  /// MenuItem/MacroRef element holds the element's MacroID; an element that names no member (Accelerator) wraps
  /// members of the element itself; a Name attribute alone is the text of an image; a list member with no item starts
  /// empty, as the framework's readers leave it. The elements are made with their
  /// parameterless constructors and linked afterwards by CustSection.PostProcess, as CustWrap.Open does.
  /// </summary>
  public class XmlSerializationReader1 : XmlSerializationReader
  {
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    public object Read65_CustSection()
    {
      XElement root = XDocument.Load(Reader).Root;
      if (root == null || root.Name.LocalName != "CustSection")
        throw new InvalidOperationException("The document is no customization file (its root is not CustSection).");
      return ReadObject(root, typeof(CustSection));
    }

    protected override void InitCallbacks() { }

    protected override void InitIDs() { }

    internal static object ReadObject(XElement e, Type type)
    {
      object o = Activator.CreateInstance(type, true);
      Fill(o, e);
      return o;
    }

    private static void Fill(object o, XElement e)
    {
      Type type = o.GetType();
      // As the framework's readers do, a list member starts empty even when the element holds no item of it.
      for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        foreach (MemberInfo m in t.GetMembers(Members).Where(m => (m is FieldInfo || m is PropertyInfo) && m.IsDefined(typeof(XmlElementAttribute))))
          if (typeof(IList).IsAssignableFrom(TypeOf(m)) && !TypeOf(m).IsArray && Settable(m) && Get(o, m) == null)
            Set(o, m, Activator.CreateInstance(TypeOf(m)));
      foreach (XAttribute a in e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None))
      {
        MemberInfo m = Member(type, a.Name.LocalName, false);
        if (m != null && Settable(m))
          Set(o, m, Convert(a.Value, TypeOf(m)));
      }
      Dictionary<MemberInfo, ArrayList> arrays = new Dictionary<MemberInfo, ArrayList>();
      foreach (XElement c in e.Elements())
      {
        string name = c.Name.LocalName;
        MemberInfo m = Member(type, name, true);
        if (m == null)
        {
          if (name == "MenuItem" && Member(type, "MacroID", false) is MemberInfo id)
            Set(o, id, c.Element("MacroRef")?.Attribute("MenuMacroID")?.Value);
          else
            Fill(o, c);
          continue;
        }
        Type memberType = TypeOf(m);
        if (memberType.IsArray)
        {
          if (!arrays.ContainsKey(m))
            arrays[m] = new ArrayList();
          arrays[m].Add(ReadValue(c, ItemType(m, name) ?? memberType.GetElementType()));
        }
        else if (typeof(IList).IsAssignableFrom(memberType))
        {
          IList list = (IList)Get(o, m);
          if (list == null)
            Set(o, m, list = (IList)Activator.CreateInstance(memberType));
          list.Add(ReadValue(c, ItemType(m, name) ?? typeof(string)));
        }
        else if (Settable(m))
          Set(o, m, ReadValue(c, memberType));
      }
      foreach (KeyValuePair<MemberInfo, ArrayList> a in arrays)
        Set(o, a.Key, a.Value.ToArray(TypeOf(a.Key).GetElementType()));
      // As XmlSerializer reads them, element lists that the file leaves out are empty, not null (CommonItems.PartialMenuFiles).
      foreach (FieldInfo f in type.GetFields(Members).Where(f => f.FieldType == typeof(ArrayList) && f.IsDefined(typeof(XmlElementAttribute)) && f.GetValue(o) == null))
        f.SetValue(o, new ArrayList());
      MemberInfo text = Member(type, "Text", false);
      if (!e.HasElements && e.Attribute("Text") == null && text != null && Settable(text) && TypeOf(text) == typeof(string))
        Set(o, text, e.Value);
    }

    private static object ReadValue(XElement e, Type type)
    {
      if (type == typeof(string))
        return !e.HasElements && e.Value.Length == 0 && e.Attribute("Name") != null ? e.Attribute("Name").Value : e.Value;
      if (type.IsEnum || type.IsPrimitive)
        return Convert(e.Value, type);
      return ReadObject(e, type);
    }

    private static object Convert(string text, Type type)
    {
      if (type == typeof(string))
        return text;
      if (type == typeof(bool))
        return XmlConvert.ToBoolean(text);
      if (type.IsEnum)
        return Enum.Parse(type, text.Replace("+", ""), true);
      return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The public member an element (or attribute) of the given name sets, or null.</summary>
    private static MemberInfo Member(Type type, string xmlName, bool element)
    {
      for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        foreach (MemberInfo m in t.GetMembers(Members).Where(m => m is FieldInfo || m is PropertyInfo))
          if (element ? m.GetCustomAttributes<XmlElementAttribute>().Any(x => x.ElementName == xmlName)
                      : m.GetCustomAttributes<XmlAttributeAttribute>().Any(x => x.AttributeName == xmlName))
            return m;
      foreach (string name in new[] { "Serialized" + xmlName, xmlName })
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
          MemberInfo m = t.GetMembers(Members).FirstOrDefault(x => x.Name == name && (x is FieldInfo || x is PropertyInfo));
          if (m != null && (Settable(m) || typeof(IList).IsAssignableFrom(TypeOf(m)) && !TypeOf(m).IsArray))
            return m;
        }
      return null;
    }

    private static Type ItemType(MemberInfo m, string xmlName) =>
      m.GetCustomAttributes<XmlElementAttribute>().FirstOrDefault(x => x.ElementName == xmlName && x.Type != null)?.Type;

    private static Type TypeOf(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;

    private static bool Settable(MemberInfo m) => m is FieldInfo f ? !f.IsInitOnly : ((PropertyInfo)m).GetSetMethod() != null;

    private static object Get(object o, MemberInfo m) => m is FieldInfo f ? f.GetValue(o) : (((PropertyInfo)m).GetGetMethod() != null ? ((PropertyInfo)m).GetValue(o) : null);

    private static void Set(object o, MemberInfo m, object value)
    {
      if (m is FieldInfo f)
        f.SetValue(o, value);
      else
        ((PropertyInfo)m).SetValue(o, value);
    }
  }
}
