/*
 * Adds constructors, UID prefixes, post-load linking and property-grid support to the workspace
 * element classes. After loading, each root's PostProcess runs its base step with the Workspace,
 * replaces a null list with an empty one, then calls PostProcess on every child with itself, and
 * each child casts that argument back to its own root type. WSESW and WSToolbar build PropertyBag
 * objects whose specs name members of the element, and building them also rewrites some stored
 * values as a side effect. OrientationProperty and TransparencyAmountProperty give the grid single
 * values that keep paired fields consistent.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;
using Autodesk.AutoCAD;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
	public partial class WSESW
	{
		public WSESW(WSESWRoot par, string className)
			: base(par)
		{
			// Each assignment goes through a property setter, so building the element also calls
			// UpdateRevision for every value that differs from its default.
			ClassName =  className;
			Name = null;
		}
		
		/// <summary>
		/// Builds an entry for a newly discovered extension window, as PopulateFromRegistry does;
		/// all toggles end as ignore, positions as int.MinValue and sizes as 0, while
		/// TransparencyAmount stays 0 with its Specified flag false.
		/// </summary>
		public WSESW(WSESWRoot par, string className, string name, string command)
			: base(par)
		{
			ClassName = className;
			Name = name;
            CommandName = command;
            Display = YesNoIgnoreToggle.no;
            Orientation = ESWOrient.ignore;
            DockFloat = DockedFloatingIgnoreToggle.ignore;
            AllowDock = YesNoIgnoreToggle.ignore;
            AutoHide = OnOffIgnoreToggle.ignore;
            UseTransparency = YesNoIgnoreToggle.ignore;
            Display = YesNoIgnoreToggle.ignore;
            xval = int.MinValue;
            yval = int.MinValue;
            Height = 0;
            Width = 0;
            dockxval = int.MinValue;
            dockyval = int.MinValue;
            dockwidth = 0;
            dockheight = 0;
            DefaultGroup = "";
            CommandPosition = 0;
		}

        /// <summary>
        /// Copies every stored field of ws onto a new element under par; Orientation and DockFloat
        /// are copied raw, not through OrientationProperty, so their pairing is kept exactly as it
        /// was.
        /// </summary>
        public WSESW(WSESWRoot par, WSESW ws)
            : base(par)
        {
            ClassName = ws.ClassName; 
            // Name goes through its setter, so the copy's XlateString comes from
            // XlateString.Assign rather than sharing ws's field.
            Name = ws.Name;
            CommandName = ws.CommandName;
            Display = ws.Display;
            Orientation = ws.Orientation; 
            AllowDock = ws.AllowDock; 
            AutoHide = ws.AutoHide; 
            DockFloat = ws.DockFloat; 
            UseTransparency = ws.UseTransparency; 
            TransparencyAmount = ws.TransparencyAmount; 
            TransparencyAmountSpecified = ws.TransparencyAmountSpecified; 
            xval = ws.xval; 
            yval = ws.yval; 
            Height = ws.Height; 
            Width = ws.Width; 
            dockxval = ws.dockxval; 
            dockyval = ws.dockyval; 
            dockwidth = ws.dockwidth; 
            dockheight = ws.dockheight; 
            DefaultGroup = ws.DefaultGroup; 
            CommandPosition = ws.CommandPosition; 
        }

        /// <summary>
        /// The UID prefix starts with WSE, against WST for toolbars and WSP for pop entries, then
        /// appends UserPrefix().
        /// </summary>
        public override string GetUIDPrefix()
        {
            return "WSE" + UserPrefix();
        }

        /// <summary>
        /// The cast throws InvalidCastException if anything but a WSESWRoot is passed; the base
        /// step runs first, then the name's XlateString goes to the UID table that GetCUI()
        /// returns.
        /// </summary>
        public override void PostProcess(PostProcessable wseswroot)
        {
            base.PostProcess((WSESWRoot)wseswroot);
            UIDTable uidTable = GetCUI().UIDTable;
            uidTable.PostProcessXlateString(m_name);
        }
		
        private bool isCommandLine()
        {
            // Compares ClassName with one fixed identifier; GetPropertyBag uses the answer to pick
            // the orientation converter.
            return (ClassName == "{D5CF410D-3E11-4D0C-AE69-A75C9B788C47}");
        }

        /// <summary>
        /// Grid-facing wrapper around TransparencyAmount that also keeps
        /// TransparencyAmountSpecified in step. Setting 40 stores 40 with the flag true; setting 0
        /// stores 0 with the flag false, so a zero amount counts as unspecified.
        /// </summary>
        [XmlIgnore]
        public int TransparencyAmountProperty
        {
            get
            {
                return TransparencyAmount;
            }
            set
            {
                TransparencyAmount = value;
                if (value == 0)
                {
                    TransparencyAmountSpecified = false;
                    return;
                }
                TransparencyAmountSpecified = true;

            }
        }

        /// <summary>
        /// This Control the orientation and the floating and must be in sync
        /// </summary>
        [XmlIgnore]
        public ESWOrient OrientationProperty
        {
            // Derives the shown orientation from DockFloat first: floating gives floating whatever
            // Orientation holds, docked gives the stored Orientation, and ignore gives ignore.
            get
            {
                if (DockFloat == DockedFloatingIgnoreToggle.floating)
                {
                    return ESWOrient.floating;
                }
                if (DockFloat == DockedFloatingIgnoreToggle.docked)
                {
                    return Orientation;
                }
                return ESWOrient.ignore;
            }
            // Writes both fields in one step. Setting floating stores floating in Orientation and
            // DockFloat; setting ignore stores ignore in both; any other value is stored and
            // DockFloat becomes docked.
            set
            {
                Orientation = value;
                if (value == ESWOrient.floating)
                {
                    DockFloat = DockedFloatingIgnoreToggle.floating;
                }
                else if (value == ESWOrient.ignore)
                {
                    DockFloat = DockedFloatingIgnoreToggle.ignore;
                }
                else
                {
                    DockFloat = DockedFloatingIgnoreToggle.docked;
                }
            }
        }

        /// <summary>
        /// Builds the property-grid description of this window. Each spec's first argument names
        /// the member of this object it is tied to, which is why orientation and transparency go
        /// through the paired-field wrappers instead of the raw fields.
        /// </summary>
        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObject bag = new PropertyBagWithObject(this, resolver);

            bag.Properties.Add(new PropertySpecWithMemberName("Display",
                                                              LocalResources.GetString("PROP_Name_Show"),
                                                              typeof(YesNoIgnoreToggle),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_Show"),
                                                              Display,
                                                              "",
                                                              typeof(EnumDescConverter)));

            // For the window isCommandLine matches, the general EnumDescConverter is used; every
            // other window gets EnumDescConverterESWOrientLeftRight.
            bag.Properties.Add(new PropertySpecWithMemberName("OrientationProperty",
                                                              LocalResources.GetString("PROP_Name_Orientation"),
                                                              typeof(ESWOrient),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_WS_Dockable_Orientation"),
                                                              this.OrientationProperty,
                                                              "",
                                                              isCommandLine() ? typeof(EnumDescConverter) : typeof(EnumDescConverterESWOrientLeftRight)));

            bag.Properties.Add(new PropertySpecWithMemberName("AllowDock",
                                                              LocalResources.GetString("PROP_Name_AllowDock"),
                                                              typeof(YesNoIgnoreToggle),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_AllowDock"),
                                                              AllowDock,
                                                              "",
                                                              typeof(EnumDescConverter)));

            bag.Properties.Add(new PropertySpecWithMemberName("AutoHide",
                                                               LocalResources.GetString("PROP_Name_AutoHide"),
                                                               typeof(OnOffIgnoreToggle),
                                                               Util.PROP_CAT_Appearance,
                                                               LocalResources.GetString("PROP_Description_AutoHide"),
                                                               AutoHide,
                                                               "",
                                                               typeof(EnumDescConverter)));
            // True for four fixed class identifiers; for them transparency is switched off below
            // and the same flag is passed into both transparency specs.
            bool dimTransparency = "{6D32A2D9-832E-11D2-A83C-0060B0872C0B}" == ClassName
                                    ||
                                    "{B371F8AA-7FF7-11D2-BA58-0060B0B5E151}" == ClassName
                                    ||
                                    "{B6BCB9F4-84B2-11D2-A127-0060B0CE2DA0}" == ClassName
                                    ||
                                    "{BEBBB318-2898-4C03-ADA2-360DC6B7AA69}" == ClassName;

            // Calling GetPropertyBag therefore changes the model for these classes: the setters
            // store no and 0 and call UpdateRevision if the values differed.
            if (dimTransparency)
            {
                UseTransparency = YesNoIgnoreToggle.no;
                TransparencyAmount = 0;
            }

            bag.Properties.Add(new PropertySpecWithMemberName("UseTransparency",
                                                               LocalResources.GetString("PROP_Name_UseTransparency"),
                                                               typeof(YesNoIgnoreToggle),
                                                               Util.PROP_CAT_Appearance,
                                                               LocalResources.GetString("PROP_Description_UseTransparency"),
                                                               UseTransparency,
                                                               "",
                                                               typeof(EnumDescConverter),
                                                               dimTransparency));

            // Its last flag is also set when UseTransparency is no, so an element with
            // transparency turned off passes true here even outside the four classes.
            bag.Properties.Add(new PropertySpecWithMemberName("TransparencyAmountProperty",
                                                              LocalResources.GetString("PROP_Name_TransparencyAmount"),
                                                              typeof(Int32),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_TransparencyAmount"),
                                                              TransparencyAmountProperty,
                                                              "",
                                                              typeof(NumberErrorReflector),
                                                              dimTransparency || UseTransparency==YesNoIgnoreToggle.no));

            // One validator instance is shared by the Height and Width specs.
            WidthHeightValidator val = new WidthHeightValidator();
            PropertySpecWithMemberName item = new PropertySpecWithMemberName("Height",
                                                                             LocalResources.GetString("PROP_Name_Height"),
                                                                             typeof(Int32),
                                                                             Util.PROP_CAT_Size,
                                                                             LocalResources.GetString("PROP_Description_Height"),
                                                                             Height,
                                                                             "",
                                                                             typeof(NumberErrorReflector));
            item.Validator = val;
            bag.Properties.Add(item);

            item = new PropertySpecWithMemberName("Width",
                                                      LocalResources.GetString("PROP_Name_Width"),
                                                      typeof(Int32),
                                                      Util.PROP_CAT_Size,
                                                      LocalResources.GetString("PROP_Description_Width"),
                                                      Width,
                                                      "",
                                                      typeof(NumberErrorReflector));
            item.Validator = val;
            bag.Properties.Add(item);


            // The DefaultGroup spec, with its custom editor and converter, appears only for this
            // single class identifier.
            if ("{B17B40A6-2761-4BCC-BC48-2B8A465AA5EB}" == ClassName)
            {
                bag.Properties.Add(new PropertySpecWithMemberName("DefaultGroup",
                                                                  LocalResources.GetString("PROP_Name_DefaultGroup"),
                                                                  typeof(string),
                                                                  Util.PROP_CAT_DefaultGroup,
                                                                  LocalResources.GetString("PROP_Description_DefaultGroup"),
                                                                  DefaultGroup,
                                                                  typeof(DefaultGroupEditor),
                                                                  typeof(DefaultGroupConverter)));
            }
            return bag;
        }
	}
	
	public partial class WSToolbar
	{
		public WSToolbar(string puid, WSToolbarRoot par) : base(par)
		{
			pUID = puid;
		}
		
		public WSToolbar(Toolbar tb, string menuGrp, WSToolbarRoot par) : base(par)
		{
			// Copies placement from an existing Toolbar: Display becomes 1 only when
			// ToolbarVisible is show, otherwise 0, and docking starts at row 1, column 1.
			pUID = tb.UID;
			MenuGroup = menuGrp;
			Display = tb.ToolbarVisible == ToolbarVisible.show ? 1 : 0 ;
			ToolbarOrient = tb.ToolbarOrient;
			xval = tb.xval ;
			yval = tb.yval ;
			rows = tb.rows;
			dockrow = 1;
			dockcolumn = 1;
			Parent = par;
		}
		/// <summary>
		/// Copies every stored field of from; each setter calls UpdateRevision for values that
		/// differ from the defaults.
		/// </summary>
		public WSToolbar(WSToolbarRoot par, WSToolbar from) : base(par)
		{
			pUID = from.pUID;
			MenuGroup = from.MenuGroup;
			Display = from.Display;
			ToolbarOrient = from.ToolbarOrient;
			xval = from.xval;
			yval = from.yval;
			rows = from.rows;
			dockrow = from.dockrow;
			dockcolumn = from.dockcolumn;
		}

		public override string GetUIDPrefix ()
		{
			return "WST"+ UserPrefix();
		}
		
		
		
        /// <summary>
        /// The cast throws InvalidCastException if anything but a WSToolbarRoot is passed.
        /// </summary>
        public override void PostProcess(PostProcessable wstroot)
        {
            base.PostProcess((WSToolbarRoot)wstroot);
        }
		
		
		public string getUid()
		{
			return UID;
		}


		
		/// <summary>
		/// Update the Views - cause the view to refresh
		/// </summary>
		public void UpdateViews(IUidResolver resolver)
		{
			resolver.makeDirty();
            PropertyBag bag = GetPropertyBag(resolver);
            MainForm.mainTab.CustPagePropertyControl.SetProperties2(bag);
		}

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            PropertyBagWithObject bag = new PropertyBagWithObject(this, resolver);

            bag.Properties.Add(new PropertySpecWithMemberName("ToolbarOrient",
                                                              LocalResources.GetString("PROP_Name_Orientation"),
                                                              typeof(ToolbarOrient),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_WSToolbar_Orientation"),
                                                              this.ToolbarOrient,
                                                              "",
                                                              typeof(EnumDescConverter)));

            // Computed once from the current orientation and passed as the last flag of the x, y
            // and rows specs.
            bool notFloating = ToolbarOrient.floating != this.ToolbarOrient;

            // Rewrites an unset position of int.MinValue to 0 through the setter, so merely
            // showing the grid updates the model and may call UpdateRevision.
            if (int.MinValue == xval)
            {
                xval = 0;
            }

            if (int.MinValue == yval)
            {
                yval = 0;
            }

            // This one fixed value in rows is likewise replaced with 0 before display.
            if (-842150451 == rows)
            {
                rows = 0;
            }

            bag.Properties.Add(new PropertySpecWithMemberName("xval",
                                                              LocalResources.GetString("PROP_Name_Default_X_Location"),
                                                              typeof(int),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_Default_X_Location"),
                                                              xval,
                                                              "",
                                                              typeof(NumberErrorReflector),
                                                              notFloating));

            bag.Properties.Add(new PropertySpecWithMemberName("yval",
                                                              LocalResources.GetString("PROP_Name_Default_Y_Location"),
                                                              typeof(int),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_Default_Y_Location"),
                                                              yval,
                                                              "",
                                                              typeof(NumberErrorReflector),
                                                              notFloating));

            bag.Properties.Add(new PropertySpecWithMemberName("rows",
                                                              LocalResources.GetString("PROP_Name_Rows"),
                                                              typeof(int),
                                                              Util.PROP_CAT_Appearance,
                                                              LocalResources.GetString("PROP_Description_Rows"),
                                                              rows,
                                                              "",
                                                              typeof(NumberErrorReflector),
                                                              notFloating));


            return bag;
        }
	}
	
	
	public partial class WSToolbarRoot
	{
		/// <summary>
		/// Creates the list at once, unlike the parameterless constructor, so toolbars can be added
		/// without waiting for PostProcess.
		/// </summary>
		public WSToolbarRoot(Workspace par) : base(par)
		{
			Parent = par;
			WSToolbars = new ArrayList();
		}	

        /// <summary>
        /// The cast throws if the argument is not a Workspace. A null list becomes empty so the
        /// loop and later callers can use it, and each toolbar then receives this root; a
        /// non-WSToolbar item in the list makes the foreach cast throw.
        /// </summary>
        public override void PostProcess(PostProcessable ws)
        {
            base.PostProcess((Workspace)ws);
            if (WSToolbars == null)
            {
                WSToolbars = new ArrayList();
            }
            foreach (WSToolbar wstb in WSToolbars)
            {
                wstb.PostProcess(this);
            }
        }
	}
	public partial class WSPop
	{
		public WSPop(WSPopRoot par,string puid) : base(par)
		{
			pUID = puid;
		}
		
		/// <summary>
		/// Copies the three public fields; RevisionLabel is not copied.
		/// </summary>
		public WSPop(WSPopRoot par, WSPop from) : base(par)
		{
			pUID = from.pUID;
			MenuGroup = from.MenuGroup;
			Display = from.Display;
		}
		
        public override void PostProcess(PostProcessable wsproot)
        {
            base.PostProcess((WSPopRoot)wsproot);
        }
		
		public override string GetUIDPrefix ()
		{
			return "WSP"+ UserPrefix();
		}
		
		public string getUid()
		{
			return UID;
		}
		/// <summary>
		/// Only marks the resolver dirty; unlike WSToolbar.UpdateViews it does not rebuild or push
		/// a property bag.
		/// </summary>
		public void UpdateViews(IUidResolver resolver)
		{
			resolver.makeDirty();
		}		
	}
	public partial class WSPopRoot
	{
		public WSPopRoot(Workspace par) : base(par)
		{
			WSPops = new ArrayList();
		}		

        /// <summary>
        /// Same order as the other roots: base step with the Workspace, null list replaced with an
        /// empty one, then each child post-processed with this root.
        /// </summary>
        public override void PostProcess(PostProcessable ws)
        {
            base.PostProcess((Workspace)ws);
            if (WSPops == null)
            {
                WSPops = new ArrayList();
            }
            foreach (WSPop wspop in WSPops)
            {
                wspop.PostProcess(this);
            }
        }
	}


    public partial class WSESWRoot
    {

        public WSESWRoot(Workspace par)
            : base(par)
        {
            Parent = par;
            WSESWs = new ArrayList();
        }

        /// <summary>
        /// Same order as the other roots; each WSESW then hands its name to the UID table in its
        /// own PostProcess.
        /// </summary>
        public override void PostProcess(PostProcessable ws)
        {
            base.PostProcess((Workspace)ws);
            if (WSESWs == null)
            {
                WSESWs = new ArrayList();
            }
            foreach (WSESW esw in WSESWs)
            {
                esw.PostProcess(this);
            }
        }
    }

}
