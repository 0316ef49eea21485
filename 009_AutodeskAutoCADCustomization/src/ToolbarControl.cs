/*
 * Represents a toolbar item that shows a built-in control of a given ControlType rather than
 * running a command; its only own state is that type, and changing it bumps the revision. The
 * placing constructors insert the new control into the toolbar's item list themselves. Both
 * property bags hold the single Control entry; GetReadOnlyPropertyBag passes one extra trailing
 * true argument to it.
 */
using System.Xml.Serialization;
using Autodesk.AutoCAD.Windows.ToolPalette;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// ToolbarControl
    /// </summary>
    [XmlType]
    public class ToolbarControl : AcCustElement, IPropertyProvider, ToolbarItemBase
    {
        ControlType m_control;

        [XmlAttribute]
        public ControlType Control
        {
            get { return m_control; }
            set
            {
                // Setting the current type again does nothing and counts no revision.
                if (m_control != value)
                {
                    m_control = value;
                    UpdateRevision();
                }
            }
        }

        //
        // XML don't use
        //
        [XmlIgnore]
        public Toolbar Parent
        {
            get { return (Toolbar)base.Parent; }
            set { base.Parent = value; }
        }

        /// <summary>
        /// Does XLUID creation, XLUID table registration.
        /// </summary>
        public override void PostProcess(PostProcessable tb)
        {
            // Only the base step runs, with the parent cast to Toolbar; the cast throws for any
            // other parent.
            base.PostProcess((Toolbar)tb);
        }

        public ToolbarControl()
            : base(null)
        {
        }

        public ToolbarControl(ControlType ct)
            : base(null)
        {
            // Sets the field directly, so building a control this way counts no revision, and the
            // control has no parent until one is assigned.
            m_control = ct;
        }

        /// <summary>A control placed at index of the toolbar's items (last when index is out of range).</summary>
        public ToolbarControl(ControlType ct, Toolbar parent, int index)
            : this(ct, parent)
        {
            // The chained constructor has already set the parent and the type when Place runs.
            parent.ToolbarItems.Place(this, index);
        }

        [XmlIgnore]
        public ControlType ControlType => Control;

        /// <summary>A copy of src placed at index of the toolbar's items (last when index is out of range).</summary>
        public ToolbarControl(ToolbarControl src, Toolbar parent, int index)
            : this(src.Control, parent, index)
        {
        }

        public ToolbarControl(ControlType ct, Toolbar parent)
            : base(parent)
        {
            m_control = ct;
        }

        public override string GetUIDPrefix()
        {
            return "TBC" + UserPrefix();
        }

        #region IPropertyProvider interface
        public string getUid()
        {
            return UID;
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObject pbag = new PropertyBagWithObject(this, resolver);
            pbag.Properties.Add(new PropertySpecWithMemberName("Control", LocalResources.GetString("PROP_Name_Control"), typeof(ControlType), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Control"), Control, "", typeof(EnumDescConverter)));

            return pbag;
        }

        public PropertyBag GetReadOnlyPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObject pbag = new PropertyBagWithObject(this, resolver);
            // Builds the same entry as GetPropertyBag, with an extra trailing true argument.
            pbag.Properties.Add(new PropertySpecWithMemberName("Control", LocalResources.GetString("PROP_Name_Control"),
                typeof(ControlType), Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Control"),
                Control, "", typeof(EnumDescConverter), true));

            return pbag;
        }

        public void UpdateViews(IUidResolver resolver)
        {
            resolver.makeDirty();
        }
        #endregion
    }
}
