/*
 * Exposes some bool fields of one target object as labeled entries, so each can be read or written
 * by index and the set shown as text. Each item pairs a field name with a label. The collection
 * stores no values; every read and write goes through reflection on the target. ToString lists the
 * labels of the fields that are true, separated by commas.
 */
using System.Reflection;
using System;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

public class BooleanCollection : CollectionBase
{
    private object m_obj;

    private const BindingFlags memberAccess = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase;

    public BooleanCollection(object obj)
    {
        m_obj = obj;
    }

    public void Add(string memberName, string label)
    {
        BooleanCollectionItem value = new BooleanCollectionItem
        {
            memberName = memberName,
            label = label
        };
        base.List.Add(value);
    }

    public BooleanCollectionItem this[int index] => (BooleanCollectionItem)base.List[index];

    /// <summary>
    /// Example: items for fields A labeled "Snap" and B labeled "Grid" give "Grid" when only B is
    /// true, and "Snap,Grid" when both are.
    /// </summary>
    public override string ToString()
    {
        string text = "";
        int num = ((this == null) ? 0 : base.Count);
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                if (GetValue(i))
                {
                    if (text.Length > 0)
                    {
                        text += ",";
                    }

                    text += this[i].label;
                }
            }
        }

        return text;
    }

    /// <summary>
    /// The member is looked up by name case-insensitively, including non-public and static members,
    /// and the first match is used; it must be a bool field, since the result is cast to FieldInfo
    /// and bool.
    /// </summary>
    public bool GetMemberValue(string memberName)
    {
        return (bool)((FieldInfo)m_obj.GetType().GetMember(memberName, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase)[0]).GetValue(m_obj);
    }

    private void SetMemberValue(string memberName, object newValue)
    {
        ((FieldInfo)m_obj.GetType().GetMember(memberName, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase)[0]).SetValue(m_obj, newValue);
    }

    public bool GetValue(int i)
    {
        return GetMemberValue(this[i].memberName);
    }

    /// <summary>
    /// Writes straight into the target's field, so the change is visible to anything holding that
    /// object.
    /// </summary>
    public void SetValue(int i, bool newValue)
    {
        SetMemberValue(this[i].memberName, newValue);
    }
}
