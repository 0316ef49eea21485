using System;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization {

  /// <summary>
  ///	ToolbarFlyout provides the specific structure and context for a toolbar flyout
  /// </summary> 
  [XmlType, XmlRoot(IsNullable=false)]
  public class ToolbarFlyout : AcCustElement, IPropertyProvider, ToolbarItemBase
  {
    XlateString m_flyoutName;
    XlateString m_description;
    string m_smallImage;
    string m_largeImage;
	/// <summary>
	/// Tracks whether the flyout uses its own images rather than the source toolbar's.
	/// </summary>
	bool m_bUseOwnIcon;

    // Indicates we already saw this flyout 
	// while recursing childed flyouts.  
	bool m_bIsCircularReference = false;

    string m_pTargetAlias;

	[XmlIgnore]
	public string FlyoutName {
		get {
			return XlateString.ToString(m_flyoutName);
		}
		set {
			if(FlyoutName != value) {
				m_flyoutName = XlateString.Assign(this, m_flyoutName, value);
				UpdateRevision();
			}
		}
	}
	[XmlElement("FlyoutName")]
	public XlateString SerializedFlyoutName { 
		get {
			return m_flyoutName;
		} 
		set {
			m_flyoutName = value;
		} 
	}
    [XmlIgnore]
    public string Description {
      get {
        return XlateString.ToString(m_description);
      }
      set {
        if(Description != value) {
          m_description = XlateString.Assign(this, m_description, value);
          UpdateRevision();
        }
      }
    }
    [XmlElement("Description")]
    public XlateString SerializedDescription { 
      get {
        return m_description;
      }
      set {
        m_description = value;
      }
    }
    public string SmallImage { 
      get {
        return m_smallImage;
      } 
      set {
        if(m_smallImage!=value) {
          String old = m_smallImage;
          m_smallImage = value;
          UpdateRevision();
          // Handlers receive the old and new names and are told after the revision has been
          // updated.
          FireImageUpdated(old, value);
        }
      } 
    }
    public string LargeImage { 
      get {
        return m_largeImage;
      } 
      set {
        if(m_largeImage!=value) {
          String old = m_largeImage;
          m_largeImage = value;
          UpdateRevision();
          FireImageUpdated(old, value);
        }
      } 
    }
    public event ImageUpdatedEventHandler ImageUpdated;
    
    private void FireImageUpdated(String oldImage, String newImage) {
      if(ImageUpdated!=null) {
        ImageUpdated(this, new ImageUpdatedEventArgs(oldImage, newImage));
      }
    }
    
    //Attribute Method
    [XmlAttribute]
    public bool UseOwnIcon { 
      get {
        return(m_bUseOwnIcon);
      } 
      set {
        if(m_bUseOwnIcon!=value) {
          m_bUseOwnIcon = value;
          UpdateRevision();
        }
      } 
    }

  	public bool IsCircular
  	{
  		get
  		{
  			return(m_bIsCircularReference);
  		}
  		set
  		{
  			m_bIsCircularReference = value;
  		}
  	}


	[XmlAttribute]
	public string pTargetAlias
	{
		get
		{
			return(m_pTargetAlias);
		}
		set
		{
			string previousValue = m_pTargetAlias;

			// set the member
			m_pTargetAlias = value;
			
			// While the XML is being read, Parent is not yet set, so qualifying is deferred to
			// PostProcess.
			if( Parent != null)
			{
				UnqualifyTarget();
			} 

			// A value that only lost its own group prefix through UnqualifyTarget still counts as
			// changed, because the comparison uses the stored result.
			if( previousValue != m_pTargetAlias )
			{
				// fire the update
				UpdateRevision();
			} 

	    } 

	}

	void UnqualifyTarget()
	{

		// Climbs four levels to the owning menu group; every level must have its parent set or
		// this throws.
		MenuGroup menu = Parent.Parent.Parent.Parent;

		// Ordinal comparison, while MenuGrp upper-cases a parsed prefix, so the match holds only
		// when menu.Name uses the same case. For a group named ACAD, "acad.TB" becomes "TB".
		if( string.CompareOrdinal( menu.Name, this.MenuGrp ) == 0 )
		{
			// we do not want the menu group qualifier for this menu, since it
			// it this menu
			this.m_pTargetAlias = this.UnqualifiedAlias;
		}
	}



  	/// <summary>
   	/// This is a virtual RW property mapping to the management of the cooresponding "pTargetAlias".
   	/// </summary>
  	[XmlIgnore]
  	public string MenuGrp 
  	{ 
  		get 
  		{ 
  			// get the parsed out part, if there is no '.', then it is simply 
  			// not qualified and the owning menu group's name is returned
  			int index = pTargetAlias.IndexOf( "." );
  			if( index != -1 )
  			{
  				return(pTargetAlias.Substring(0, index).ToUpper() );
  			}
  			else
  			{
  				MenuGroup menu = Parent.Parent.Parent.Parent;
  				return (menu.Name) ;
  			}
  		
  		} 
  		set 
  		{
			// set the new qualifier here, retaining, the alias name.
			
			int index = pTargetAlias.IndexOf( "." );
  			if( index != -1 )
  			{
				// Only the text before the first dot is replaced: a value of "G" turns "A.TB" into
				// "G.TB".
				pTargetAlias = value + "." + pTargetAlias.Substring(index+1);
  			}
			else
			{
				// Setting the value back to the owning group is undone by the pTargetAlias setter,
				// which strips the prefix again.
				pTargetAlias = value + "." + pTargetAlias;
			}
  		}

	} // MenuGrp

	/// <summary>
	/// This property allows us to extract just the alias from the Fully Qualified CUIInternalName.  
	/// </summary>
	[XmlIgnore]
	public string UnqualifiedAlias
	{
		get
		{
			// returns the unqualified name of the pTargetAlias/macroSource.
			int index = pTargetAlias.IndexOf( "." );

			if( index != -1 )
			{
				// Everything after the first dot is kept, so "A.B.C" gives "B.C".
				return(pTargetAlias.Substring(index + 1));
			}
			else // does not presently contain menu group
			{
				return( pTargetAlias );
			}

		}

	}


    [XmlIgnore]
    public new Toolbar Parent { 
      get {
        return (Toolbar)base.Parent;     
      }
      set {
        base.Parent = value;
      }
    }

    /// <summary>
    /// Creates a new CUIToolbarFlyout instance
    /// </summary>
    public ToolbarFlyout() : base(null) {}
    public ToolbarFlyout(Toolbar par) : base(par) {}

    public ToolbarFlyout(string name, string desc, string menuGrp, string alias, Toolbar par) : base(par) {
      FlyoutName = name;
      Description = desc;
      UseOwnIcon = false;
      // Parent is set by the base constructor, so the group prefix is removed at once when menuGrp
      // names the owning group.
      pTargetAlias = menuGrp + "." + alias;
    }
    

    /// <summary>A flyout showing no toolbar yet, placed at index of par's items (last when out of range).</summary>
    public ToolbarFlyout(Toolbar par, int index) : this(par) {
      par.ToolbarItems.Place(this, index);
    }

    /// <summary>A copy of flyIn placed at index of par's items (last when out of range).</summary>
    public ToolbarFlyout(ToolbarFlyout flyIn, Toolbar par, int index) : this(flyIn, par) {
      par.ToolbarItems.Place(this, index);
    }

    /// <summary>A flyout of the toolbar alias of menuGrp, placed at index of par's items (last when out of range).</summary>
    public ToolbarFlyout(string name, string desc, string menuGrp, string alias, Toolbar par, int index) : this(name, desc, menuGrp, alias, par) {
      par.ToolbarItems.Place(this, index);
    }

    /// <summary>The alias of the toolbar the flyout shows, without its menu group.</summary>
    [XmlIgnore]
    public string ToolbarReference
    {
      get { return UnqualifiedAlias; }
      set { pTargetAlias = value; }
    }

    [XmlIgnore]
    public string MenuGroup => MenuGrp;

    public ToolbarFlyout(ToolbarFlyout flyIn,Toolbar par) : base(par) {
      UID=flyIn.UID;
 	  // Set first so that the setters after it run with the target known; the image setters fire
 	  // ImageUpdated for any non-null image.
 	  pTargetAlias = flyIn.pTargetAlias;
      FlyoutName=flyIn.FlyoutName;
      Description=flyIn.Description;
      UseOwnIcon=flyIn.UseOwnIcon;
      SmallImage=flyIn.SmallImage;
      LargeImage=flyIn.LargeImage;
    }

    // Overriden to handle template restoration
    public override void PostProcess(PostProcessable tb) {
      base.PostProcess((Toolbar)tb);

      CustWrap o = GetCUI();
      // A description is taken from migrated help strings only when none is present, so one that
      // was already loaded is kept.
      if(o.IsMigratingHelpStrings() && UID != null) {
        if(Description == null || Description.Length == 0) {
          XlateString s = o.LookupMigratedHelpString(UID);
          if(s != null)
            SerializedDescription = s;
        }
      }

      if(!Util.IsEmpty(FlyoutName)) {
        o.UIDTable.PostProcessXlateString( m_flyoutName );
      }
      
      // Runs after the base PostProcess, which is expected to set Parent so that the four-level
      // climb can succeed.
      UnqualifyTarget();
    }

    //overload AcCustElement.GetUIDPrefix to provide context specific behavior
    public override string GetUIDPrefix() {
      return("TBF" + UserPrefix());
    }

    public string getUid() 
    {
      return(UID);
    }

    /*********************************************************************/
    /*  IPropertyProvider methods                                        */
    /*********************************************************************/
    public PropertyBag GetPropertyBag(IUidResolver resolver)
    {
      PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);

      bag.Properties.Add( new PropertySpecWithMemberNameAndObject(this, "FlyoutName", 
                             LocalResources.GetString("PROP_Name_Name"),
                             typeof(string),
                             Util.PROP_CAT_General,
                             LocalResources.GetString("PROP_DESC_Toolbar_Name"),
                             FlyoutName));

      String toolbarName = LocalResources.GetString("NAME_ToolbarFlyout");
      String s = String.Format(LocalResources.GetString("PROP_DESC_Description"), toolbarName);
      bag.Properties.Add( new PropertySpecWithMemberNameAndObject(this, "Description",
                             LocalResources.GetString("PROP_Name_Description"),
                             typeof(string),
                             Util.PROP_CAT_General,
                             s,
                             Description));
	
	  bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this,
		  "SmallImage",
		  LocalResources.GetString("PROP_Name_Small_image"),
		  typeof(string),
		  LocalResources.GetString("PROP_Category_Small_image"),
		  LocalResources.GetString("PROP_Description_Small_image"),
		  this.SmallImage,
		  typeof(ImageFileNameEditor)));

      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this,
                      "LargeImage",
                      LocalResources.GetString("PROP_Name_Large_image"),
                      typeof(string),
                      LocalResources.GetString("PROP_Category_Large_image"),
                      LocalResources.GetString("PROP_Description_Large_image"),
                      this.LargeImage, 
					  typeof(ImageFileNameEditor)));

      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this,
                    "UseOwnIcon",
                      LocalResources.GetString("PROP_Name_UseOwnIcon"),
                      typeof(bool),
                      Util.PROP_CAT_Appearance,
                      LocalResources.GetString("PROP_Description_UseOwnIcon"),
                      this.UseOwnIcon,
                      false,
                      "",
              		  typeof(LocalizedBooleanConverter)));

      // pTargetAlias is shown as read-only; it changes only through code.
      bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, 
		  "pTargetAlias",
		  LocalResources.GetString("PROP_Name_SourceToolbar"),
		  typeof(XlateString),
		  Util.PROP_CAT_General,
		  LocalResources.GetString("PROP_Description_SourceToolbar"),
		  this.pTargetAlias,
		  true));
	  

      return bag;
    }

    public void UpdateViews(IUidResolver resolver) {
      // Since AllowViewSwitch is False, nothing to do here.
      resolver.makeDirty();
    }
  } 
}
