/*
 * Declares the XML-serializable model for a workspace's extension windows, toolbars and pop
 * entries, each held in the ArrayList of a root class, whose XmlElement attribute writes every
 * item as a repeated child element. WSESW and WSToolbar keep their state in private fields behind
 * properties whose setters compare first and call UpdateRevision only when the value really
 * changes, so writing the same value again records nothing. WSPop instead exposes public fields,
 * so assigning them never reaches UpdateRevision. Every parameterless constructor passes null to
 * its base, since XmlSerializer needs such a constructor, and each typed Parent property casts the
 * base Parent to its owning root or Workspace.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization {
    // WARNING CODE GENERATED FILE
    // This file is Auto Generated.
    // WARNING CODE GENERATED FILE

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute()]
    [XmlRootAttribute(IsNullable=false)]
    public partial class WSESW : AcCustElement,IPropertyProvider {
        /// <summary>
        /// Holds the translatable name; SerializedName hands the XlateString object itself to XML,
        /// while Name converts it to and from a plain string.
        /// </summary>
        XlateString m_name;
        /// <summary>
        /// Getter and setter touch only the field and skip UpdateRevision, so replacing the
        /// XlateString here is not recorded as a change.
        /// </summary>
        public XlateString SerializedName
        {
            get {return m_name;}
            set {m_name = value;}
        }
        /// <summary>
        /// Name stays out of XML because its content already travels through SerializedName.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get { return XlateString.ToString(m_name);}
            set {
                // Compares against the current plain string rather than the XlateString, so
                // setting the text it already shows leaves m_name and the revision untouched.
                if ( Name != value ) {
                    // XlateString.Assign gets this element and the old value, and its result
                    // replaces m_name before the revision update.
                    m_name = XlateString.Assign(this,m_name,value);
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// Three-state toggle; beside yes and no, the ignore value is what the four-argument
        /// constructor in the partial class leaves in every toggle.
        /// </summary>
        YesNoIgnoreToggle m_display;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoIgnoreToggle Display {
            get { return m_display; }
            set {
                if (m_display != value) {
                    m_display = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// Paired with Orientation: OrientationProperty reads both and writes both, so a maintainer
        /// changing one directly must keep the other consistent.
        /// </summary>
        DockedFloatingIgnoreToggle m_dockFloat;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DockedFloatingIgnoreToggle DockFloat {
            get { return m_dockFloat; }
            set {
                if (m_dockFloat != value) {
                    m_dockFloat = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// Raw stored orientation; the grid shows OrientationProperty instead, which returns
        /// floating or ignore from DockFloat and returns this value only when DockFloat is docked.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        ESWOrient m_orientation;
        /// <remarks/>
        public ESWOrient Orientation {
            get { return m_orientation; }
            set {
                if (m_orientation != value) {
                    m_orientation = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        YesNoIgnoreToggle m_allowDock;
        /// <remarks/>
        public YesNoIgnoreToggle AllowDock {
            get { return m_allowDock; }
            set {
                if (m_allowDock != value) {
                    m_allowDock = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        OnOffIgnoreToggle m_autoHide;
        /// <remarks/>
        public OnOffIgnoreToggle AutoHide {
            get { return m_autoHide; }
            set {
                if (m_autoHide != value) {
                    m_autoHide = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// GetPropertyBag forces this to no, and TransparencyAmount to 0, for four fixed class
        /// identifiers.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        YesNoIgnoreToggle m_useTransparency;
        /// <remarks/>
        public YesNoIgnoreToggle UseTransparency {
            get { return m_useTransparency; }
            set {
                if (m_useTransparency != value) {
                    m_useTransparency = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// TransparencyAmount pairs with TransparencyAmountSpecified; under XmlSerializer's
        /// Specified naming convention the flag decides whether the amount is written at all.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_transparencyAmount;
        /// <remarks/>
        public int TransparencyAmount {
            get { return m_transparencyAmount; }
            set {
                if (m_transparencyAmount != value) {
                    m_transparencyAmount = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// TransparencyAmountProperty sets this false for an amount of 0 and true for any other
        /// amount.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        bool m_transparencyAmountSpecified;
        /// <remarks/>
        public bool TransparencyAmountSpecified {
            get { return m_transparencyAmountSpecified; }
            set {
                if (m_transparencyAmountSpecified != value) {
                    m_transparencyAmountSpecified = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// Floating position and size; the four-argument constructor starts xval and yval at
        /// int.MinValue but Height and Width at 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_xval;
        /// <remarks/>
        public int xval {
            get { return m_xval; }
            set {
                if (m_xval != value) {
                    m_xval = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_yval;
        /// <remarks/>
        public int yval {
            get { return m_yval; }
            set {
                if (m_yval != value) {
                    m_yval = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_height;
        /// <remarks/>
        public int Height {
            get { return m_height; }
            set {
                if (m_height != value) {
                    m_height = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_width;
        /// <remarks/>
        public int Width {
            get { return m_width; }
            set {
                if (m_width != value) {
                    m_width = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// Docked geometry is kept apart from the floating values, with dockxval and dockyval also
        /// starting at int.MinValue and dockwidth and dockheight at 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_dockxval;
        /// <remarks/>
        public int dockxval {
            get { return m_dockxval; }
            set {
                if (m_dockxval != value) {
                    m_dockxval = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_dockyval;
        /// <remarks/>
        public int dockyval {
            get { return m_dockyval; }
            set {
                if (m_dockyval != value) {
                    m_dockyval = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_dockwidth;
        /// <remarks/>
        public int dockwidth {
            get { return m_dockwidth; }
            set {
                if (m_dockwidth != value) {
                    m_dockwidth = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_dockheight;
        /// <remarks/>
        public int dockheight {
            get { return m_dockheight; }
            set {
                if (m_dockheight != value) {
                    m_dockheight = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// Only offered in the grid for one fixed ClassName, where it gets its own editor and
        /// converter.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        string m_defaultGroup;
        /// <remarks/>
        public string DefaultGroup {
            get { return m_defaultGroup; }
            set {
                if (m_defaultGroup != value) {
                    m_defaultGroup = value;
                    UpdateRevision();
                }
            }
        }
        /// <summary>
        /// ClassName is the key for this element: WSESWRoot.IndexOf and Compare match on it, and
        /// GetPropertyBag picks its converters and extra specs by comparing it with fixed
        /// identifiers.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        string m_className;
        /// <remarks/>
        public string ClassName {
            get { return m_className; }
            set {
                if (m_className != value) {
                    m_className = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        string m_commandName;
        /// <remarks/>
        public string CommandName {
            get { return m_commandName; }
            set {
                if (m_commandName != value) {
                    m_commandName = value;
                    UpdateRevision();
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        int m_commandPosition;
        /// <remarks/>
        public int CommandPosition {
            get { return m_commandPosition; }
            set {
                if (m_commandPosition != value) {
                    m_commandPosition = value;
                    UpdateRevision();
                }
            }
        }

        /// <summary>
        /// Hides the base Parent with a typed view; the getter casts, so null comes back as null
        /// but a base parent of another type throws InvalidCastException.
        /// </summary>
        [XmlIgnore]
        public new WSESWRoot Parent
        {
            get { return (WSESWRoot)base.Parent;}
            set {base.Parent = value;}
        }

		/// <summary>
		/// Leaves ClassName, Name and every other field at default; the element is tied to its root
		/// when the root's PostProcess passes itself in.
		/// </summary>
		public WSESW() : base(null){}
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute()]
    public partial class WSESWRoot : PostProcessable {
        /// <remarks/>
        [XmlElement("WSESW", typeof(WSESW))]
        public ArrayList WSESWs;
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name;
        /// <summary>
        /// Typed view of the base parent; the setter stores into base.Parent, so both views always
        /// share one value.
        /// </summary>
        [XmlIgnore]
        public new Workspace Parent
        {
            get { return (Workspace)base.Parent;}
            set {base.Parent = value;}
        }

		/// <summary>
		/// WSESWs stays null here; PostProcess replaces a null list with an empty one before
		/// iterating it.
		/// </summary>
		public WSESWRoot() : base(null){}
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute()]
    [XmlRootAttribute(IsNullable=false)]
    public partial class WSToolbar : AcCustElement,IPropertyProvider {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private string m_menuGroup;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private string m_pUID;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private string m_revisionLabel;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private int m_display;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private ToolbarOrient m_toolbarOrient;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private int m_xval;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private int m_yval;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private int m_rows;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private int m_dockrow;
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        private int m_dockcolumn;
		
		/// <summary>
		/// The fields above are private, so these properties are the only way to change them, and
		/// each calls UpdateRevision only on an actual change.
		/// </summary>
		public string MenuGroup {
            get { return m_menuGroup; }
            set {
                if (m_menuGroup != value) {
                    m_menuGroup = value;
                    UpdateRevision();
                }
            }
        }
		
        /// <summary>
        /// Together with MenuGroup this locates the toolbar: FindWSTB needs both to match, IndexOf
        /// matches pUID alone.
        /// </summary>
        public string pUID {
            get { return m_pUID; }
            set {
                if (m_pUID != value) {
                    m_pUID = value;
                    UpdateRevision();
                }
            }
        }
		
        public string RevisionLabel {
            get { return m_revisionLabel; }
            set {
                if (m_revisionLabel != value) {
                    m_revisionLabel = value;
                    UpdateRevision();
                }
            }
        }
		
        /// <summary>
        /// An int flag; the constructor built from a Toolbar stores 1 when that toolbar is shown
        /// and 0 otherwise.
        /// </summary>
        public int Display {
            get { return m_display; }
            set {
                if (m_display != value) {
                    m_display = value;
                    UpdateRevision();
                }
            }
        }
		
        public ToolbarOrient ToolbarOrient {
            get { return m_toolbarOrient; }
            set {
                if (m_toolbarOrient != value) {
                    m_toolbarOrient = value;
                    UpdateRevision();
                }
            }
        }
		
        /// <summary>
        /// GetPropertyBag rewrites an int.MinValue here, and in yval, to 0 before showing it.
        /// </summary>
        public int xval {
            get { return m_xval; }
            set {
                if (m_xval != value) {
                    m_xval = value;
                    UpdateRevision();
                }
            }
        }
		
        public int yval {
            get { return m_yval; }
            set {
                if (m_yval != value) {
                    m_yval = value;
                    UpdateRevision();
                }
            }
        }
		
        /// <summary>
        /// GetPropertyBag rewrites one fixed constant here to 0 before showing it.
        /// </summary>
        public int rows {
            get { return m_rows; }
            set {
                if (m_rows != value) {
                    m_rows = value;
                    UpdateRevision();
                }
            }
        }
		
        /// <summary>
        /// The constructor built from a Toolbar starts both dockrow and dockcolumn at 1.
        /// </summary>
        public int dockrow {
            get { return m_dockrow; }
            set {
                if (m_dockrow != value) {
                    m_dockrow = value;
                    UpdateRevision();
                }
            }
        }
		
        public int dockcolumn {
            get { return m_dockcolumn; }
            set {
                if (m_dockcolumn != value) {
                    m_dockcolumn = value;
                    UpdateRevision();
                }
            }
        }

        /// <summary>
        /// Typed view of the owning root; a base parent of another type makes the getter throw
        /// InvalidCastException.
        /// </summary>
        [XmlIgnore]
        public new WSToolbarRoot Parent
        {
            get { return (WSToolbarRoot)base.Parent;}
            set {base.Parent = value;}
        }

        /// <remarks/>
		public WSToolbar() : base(null){}
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute()]
    public partial class WSToolbarRoot : PostProcessable, IAcCustContainer {
        /// <remarks/>
        [XmlElement("WSToolbar", typeof(WSToolbar))]
        public ArrayList WSToolbars;

        /// <summary>
        /// Typed view of the owning Workspace, sharing storage with base.Parent.
        /// </summary>
        [XmlIgnore]
        public new Workspace Parent
        {
            get { return (Workspace)base.Parent;}
            set {base.Parent = value;}
        }

		/// <summary>
		/// WSToolbars stays null until the Workspace constructor overload or PostProcess creates a
		/// list.
		/// </summary>
		public WSToolbarRoot() : base(null){}
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute()]
    [XmlRootAttribute(IsNullable=false)]
    public partial class WSPop : AcCustElement {
		
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MenuGroup;
		
        /// <summary>
        /// These are plain public fields with no change check, so assigning them never calls
        /// UpdateRevision.
        /// </summary>
        [XmlAttributeAttribute()]
        public string pUID;
		
        [XmlAttributeAttribute()]
        public string RevisionLabel;
		
        /// <summary>
        /// An int flag copied unchanged by WSPop's copy constructor.
        /// </summary>
        [XmlAttributeAttribute()]
        public int Display;

        /// <summary>
        /// Typed view of the owning root; a base parent of another type makes the getter throw
        /// InvalidCastException.
        /// </summary>
        [XmlIgnore]
        public new WSPopRoot Parent
        {
            get { return (WSPopRoot)base.Parent;}
            set {base.Parent = value;}
        }

        /// <remarks/>
		public WSPop() : base(null){}
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute()]
    public partial class WSPopRoot : PostProcessable, IAcCustContainer {
        /// <remarks/>
        [XmlElement("WSPop", typeof(WSPop))]
        public ArrayList WSPops;

        [XmlIgnore]
        public new Workspace Parent
        {
            get { return (Workspace)base.Parent;}
            set {base.Parent = value;}
        }

		/// <summary>
		/// WSPops stays null until the Workspace constructor overload or PostProcess creates a
		/// list.
		/// </summary>
		public WSPopRoot() : base (null){}
    }
}
