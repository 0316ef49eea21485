/*
 * Defines the macro part of a customization group. MenuMacro keeps every stored version of one
 * command macro as Macro objects. MacroGroup holds MenuMacros under a name and a citizen marker,
 * and MenuGroup owns the macro groups together with the MenuRoot, ribbon, quick access toolbars
 * and object type lists. The current version of a MenuMacro is the Macro with the highest
 * Revision, and duplicateMe keeps an older revision as a copy beside the edited one. After XML
 * parsing, PostProcess runs top-down from MenuGroup through MacroGroup and MenuMacro to Macro,
 * giving each object its parent and filling in lists left null; isCitizenA and the UID handling
 * depend on that having run, and MenuGroup finally strips the first '&' from each current macro
 * name.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Diagnostics;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// A class representing a menu macro
    /// </summary>
    [XmlTypeAttribute]
    public class MenuMacro : AcCustElement, IPropertyProvider
    {
        /// <summary>
        /// Parameterless form for the XML serializer; Macros stays null until PostProcess replaces
        /// it with an empty list.
        /// </summary>
        public MenuMacro() : base(null) { }
        /// <summary>
        /// The shorter overloads all chain to the full constructor below, defaulting the help
        /// string, images and label ID to null and the type to MacroType.Any unless given.
        /// </summary>
        public MenuMacro(MacroGroup par, string name, string command, string tag) : this(par, name, command, tag, null, MacroType.Any, null, null, null) { }
        public MenuMacro(MacroGroup par, string name, string command, string tag, string labelID) : this(par, name, command, tag, null, MacroType.Any, null, null, labelID) { }
        public MenuMacro(MacroGroup par, string name, string command, string tag, MacroType mType) : this(par, name, command, tag, null, mType, null, null, null) { }
        public MenuMacro(MacroGroup par, string name, string command, string tag, MacroType mType, string labelID) : this(par, name, command, tag, null, mType, null, null, labelID) { }
        public MenuMacro(MacroGroup par, string name, string command, string tag, string smImage, string lgImage, string labelID) : this(par, name, command, tag, null, MacroType.Any, smImage, lgImage, labelID) { }
        /// <summary>
        /// A non-null tag becomes the UID; otherwise the base keeps whatever UID it assigned. Every
        /// new MenuMacro starts with exactly one Macro, whose parent is this MenuMacro.
        /// </summary>
        public MenuMacro(MacroGroup par, string name, string command, string tag, string helpStr, MacroType mType, string smlImage, string lgImage, string labelID) : base (par)
        {
            if (tag != null) UID = tag;
            Macros = new ArrayList();
            Macro newMac = new Macro(name, command, helpStr, mType, smlImage, lgImage, labelID, this);
            Macros.Add(newMac);
        }
        /// <summary>
        /// Copies the UID and clones only the current (highest-revision) Macro, so older versions
        /// are not carried over; the two-argument Macro constructor is used, so the clone does not
        /// keep the source's revision.
        /// </summary>
        public MenuMacro(MenuMacro menuMacIn, MacroGroup par) : base(par)
        {
            if (UID != menuMacIn.UID)
                UID = menuMacIn.UID;
            Macros = new ArrayList();
            Macro macClone = new Macro(menuMacIn.macro, this);
            Macros.Add(macClone);
        }

        [XmlElementAttribute("Macro", typeof(Macro))]
        public ArrayList Macros;
        /// <summary>
        /// A MenuMacro has no revision of its own: Revision always reads null and
        /// SerializedRevision discards anything assigned, since versions live on each Macro.
        /// </summary>
        public Revision Revision { get { return null; } }
        public Revision SerializedRevision { set { } }
        [XmlIgnore]
        public new MacroGroup Parent
        {
            get
            {
                return (MacroGroup)base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        /// <summary>
        /// Scans all versions and keeps the one whose Revision is greater by the Revision &lt;
        /// operator; ties keep the earlier entry. Example: revisions ordered second &gt; third &gt;
        /// first give the second Macro. With an empty Macros list, Macros[0] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [XmlIgnore]
        public Macro macro
        {
            get
            {
                // return the last one
                Macro bestyet = (Macro)Macros[0];
                int nMacs = Macros.Count;
                for (int i = 1; i < nMacs; i++)
                {
                    Macro testm = (Macro)Macros[i];
                    if (bestyet.Revision < testm.Revision)
                        bestyet = testm;
                }
                return bestyet;
            }
        }

        // We never update the revision of a menu macro, always the macro.

        public override void setRev()
        {
            // No version for a menu macro; we always keep the maximum
            // version of any of the submacros.
        }

        /// <summary>
        /// Preserves the pre-edit state of mac. Only when mac is in this list and its revision
        /// differs from CustWrap.GetRev(), a copy keeping mac's old revision is inserted right
        /// after it, so [mac] becomes [mac, copy]. Then mac's revision is updated, so a second edit
        /// in the same session finds the revisions equal and adds no further copy. A mac not in the
        /// list only gets its revision updated.
        /// </summary>
        public void duplicateMe(Macro mac)
        {
            if (Macros.Contains(mac) && mac.Revision != CustWrap.GetRev())
            {
                int pos = Macros.IndexOf(mac);
                Macro dupMac = new Macro(mac, this, true);
                Macros.Insert(pos + 1, dupMac);
            }
            mac.UpdateRevision();
        }

        /// <summary>
        /// Fills only what the current version lacks: the name when it is empty and the incoming
        /// name is non-null, the help string when it is empty, the type when it is still Any and
        /// the incoming one is not, and each image when it is empty. Each assignment goes through
        /// Macro's setters, so a real change updates that Macro's revision and, for images, raises
        /// ImageUpdated. The result is always true.
        /// </summary>
        public bool Merge(string name, string helpString, MacroType type, string smlImage, string lrgImage)
        {
            // NOTE: since we may want to localize what was empty, check for both the newly set and current
            // value being null or empty

            // Preserve pre-existing overrides for new content (3.0 feature of the CUI)
            if ((macro.Name == null || macro.Name.Length == 0) && name != null)
                macro.Name = name; // Only override default if it isn't localized
            if (macro.HelpString == null || macro.HelpString.Length == 0)
                macro.HelpString = helpString; // Non-conflicting case: Add helpstring
            // Prefer the 'Any' type ONLY if it has not been explicitly set
            if (macro.type == MacroType.Any && type != MacroType.Any) 
                macro.type = type; // Non-conflicting case: Add type
            if (Util.IsEmpty(macro.SmallImage))
                macro.SmallImage = smlImage; // Non-conflicting case: Add image
            if (Util.IsEmpty(macro.LargeImage))
                macro.LargeImage = lrgImage; // Non-conflicting case: Add image
            // don't care if some or all of the above values is preserved
            return true;
        }
        /// <summary>
        /// Copies the name, help string, type and both image names from newMac's current version
        /// onto this one's current version through the setters; the command string is not copied.
        /// The result is always true.
        /// </summary>
        public bool Replace(MenuMacro newMac)
        {
            // Just replace the first macro for now. We should only ever be
            // bringing in new user content, so we shouldn't ever get into a
            // situation where we're replacing a macro which has as multiple
            // sub-macros. (The only sub-macro is added by the a-side mgd code).
            macro.Name = newMac.macro.Name;
            macro.HelpString = newMac.macro.HelpString;
            macro.type = newMac.macro.type;
            macro.SmallImage = newMac.macro.SmallImage;
            macro.LargeImage = newMac.macro.LargeImage;
            return true;
        }

        /// <summary>
        /// Writes through SerializedHelpString, so no change check and no revision update happen.
        /// </summary>
        public void SetHelpString(string help, string helpID)
        {
            macro.SerializedHelpString = new XlateString(help, helpID);
        }

        /// <summary>
        /// Only class A macros can be reset; user macro groups throw InvalidOperationException.
        /// </summary>
        public void ResetToDefault()
        {
            if (!isCitizenA())
                throw new InvalidOperationException("Cannot reset user MenuMacros to default.");

            // Else: Remove only those versions that are not user customized
            int end = Macros.Count;
            // remove in reverse order; ok to leave out at end
            // must remove in descending order so as not to muck up the loop.
            for (int i = end - 1; i >= 0 ; --i)
            {
                // The loop runs from the end so RemoveAt does not shift entries not yet visited.
                // An entry is killed and removed when its major and minor versions are at or below
                // CustWrap's current ones and its user version is nonzero. Example: with current
                // version 1.0, [rev 1.0 user 0, rev 1.0 user 2] keeps only the first.
                Macro testm = (Macro)Macros[i];
                Revision rev = testm.Revision;
                if (rev.MajorVersion <= CustWrap.CurrMajorVer &&
                    rev.MinorVersion <= CustWrap.CurrMinorVer &&
                    rev.UserVersion != 0)
                {
                    testm.Kill();
                    Macros.RemoveAt(i);
                }
                // don't worry about overrides--we will destroy it in the Parent
            }
        }

        /// <summary>
        /// Passes the rename to every stored version, not just the current one, so older revisions
        /// keep matching command references.
        /// </summary>
        internal void RenameMenuGroup(string oldGroupName, string newGroupName)
        {
            foreach (Macro m in Macros)
            {
                m.RenameMenuGroup(oldGroupName, newGroupName);
            }
        }

        /// <summary>
        /// Marked Conditional("DEBUG"), so calls to it are left out of non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        public void AssertConsistency()
        {
            foreach (Macro a in Macros)
            {
                foreach(Macro b in Macros)
                {
                }
            }
        }

        // CAN ONLY CALL AFTER PARSING!
        // (Parser does cleanup.)
        public override void PostProcess(PostProcessable macGrp)
        {
            // Gives the base its MacroGroup parent before the Macros are processed, so each Macro
            // can reach the group chain through this object.
            base.PostProcess(((MacroGroup)macGrp));
            if (Macros == null) Macros = new ArrayList();
            foreach (Macro m in Macros)
            {
                m.PostProcess(this);
            }
        }

        /// <summary>
        /// UIDs of menu macros begin with "MM" followed by the user prefix.
        /// </summary>
        public override string GetUIDPrefix()
        {
            return "MM" + UserPrefix();
        }

        // IPropertyProvider implementation
        public string getUid()
        {
            return UID;
        }

        /// <summary>
        /// UID at the time the property bag was built; UpdateViews compares against it to detect a
        /// UID edited in the grid.
        /// </summary>
        private string previous_prvtUID;

        /// <summary>
        /// Records the UID first, then adds the current version's properties with images but
        /// without the name, since GetPropertyBag adds the name itself.
        /// </summary>
        private void addProperties(PropertyBagWithObjects bag, IUidResolver resolver)
        {
            previous_prvtUID = UID;
            macro.addProperties(bag, resolver, /* images */ true, /* name */ false);

            // UID-General-ReadOnly-Output
            string desc = string.Format(LocalResources.GetString("PROP_Description_UID"), LocalResources.GetString("NAME_MenuMacro"));
            // UID is read-only for class A macros outside the build environment, or whenever the
            // resolver is read-only.
            bool readOnly = (isCitizenA() && !CustWrap.IsBldEnv()) || resolver.isReadOnly();
            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this,
                "UID", LocalResources.GetString("PROP_Name_UID"), typeof(string),
                Util.PROP_CAT_Advanced, desc, UID, readOnly));
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            bool readonlyF = resolver.isReadOnly();
            PropertyBagWithObjects bag = new PropertyBagWithObjects(resolver);
            // The name spec is bound to the current Macro, not to this MenuMacro, so a grid edit
            // goes through Macro.Name with its empty-name check and revision update.
            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(macro, "Name", LocalResources.GetString("PROP_Name_Name"), typeof(string),
                Util.PROP_CAT_General, LocalResources.GetString("PROP_Description_Macro_Name"), macro.Name, readonlyF));
            addProperties(bag, resolver);
            return bag;
        }

        /// <summary>
        /// When the UID changed since the bag was built and the resolver is a CustWrap, the
        /// resolver's UID entry is renamed before the views refresh, because later lookups go by
        /// the new UID. The stored UID is then reset, so the rename happens only once per change.
        /// </summary>
        public void UpdateViews(IUidResolver resolver)
        {
            if (previous_prvtUID != null && previous_prvtUID != UID && resolver is CustWrap)
            {
                // later removals won't find this entry since they're done
                // based on the UID of the macro.
                ((CustWrap) resolver).updateMenuMacroUid(previous_prvtUID, UID);

                previous_prvtUID = UID;
            }
            Autodesk.AutoCAD.Customization.MainForm.mainTab.updateMenuMacroValuesInCommandList(resolver, this);
            resolver.makeDirty();
        }
        /// <summary>
        /// Depends on Parent having been set by construction or by MacroGroup.PostProcess; a null
        /// parent throws NullReferenceException.
        /// </summary>
        public bool isCitizenA()
        {
            // assumes MacroGroup.PostProcess has been called, and the MenuMacro calls 
            // PostProcess, which it does.
            return Parent.IsClassA();
        }
        /// <summary>
        /// A MenuMacro counts as modified when its current version has a user version above zero.
        /// </summary>
        public bool isModified()
        {
            return (macro.Revision.UserVersion > 0);
        }
        public bool isUserSource()
        {
            return (!isCitizenA());
        }
    }

    /// <summary>
    /// Named list of MenuMacros; the Citizen value "A" marks a group as class A, which makes its
    /// macros non-resettable user content impossible and locks their UIDs outside the build
    /// environment.
    /// </summary>
    [XmlTypeAttribute]
    public class MacroGroup : PostProcessable
    {
        public MacroGroup() : base(null) { }
        /// <summary>
        /// A null name falls back to CustWrap.UserMacroGrp; Citizen is set only for class A, so
        /// other groups keep a null Citizen.
        /// </summary>
        public MacroGroup(string name, bool classA, MenuGroup parent) : base(parent) 
        {
            if (name == null)
            {
                Name = CustWrap.UserMacroGrp;
            }
            else
                Name = name;
            if (classA)
            {
                this.Citizen = "A";
            }
            MenuMacros = new MacroCollection();
        }

        [XmlElementAttribute("MenuMacro", typeof(MenuMacro))]
        public MacroCollection MenuMacros;
        [XmlAttributeAttribute(DataType="ID")]
        private string m_name;
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
        [XmlAttributeAttribute()]
        private string m_citizen;
        public string Citizen
        {
            get
            {
                return m_citizen;
            }
            set
            {
                m_citizen = value;
            }
        }
        [XmlIgnore]
        public new MenuGroup Parent
        {
            get
            {
                return (MenuGroup)base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }
        /// <summary>
        /// Creates the collection on first use and sets the macro's Parent after adding it, so
        /// isCitizenA on the macro reflects this group.
        /// </summary>
        public void AddMacro(MenuMacro menuMac)
        {
            if (MenuMacros == null)
                MenuMacros = new MacroCollection();
            MenuMacros.Add(menuMac);
            menuMac.Parent = this;
        }
        public MenuMacro CreateMenuMacro(string name, string command, string tag)
        {
            return CreateMenuMacro(name, command, tag, null, MacroType.Any, null, null, null);
        }
        public MenuMacro CreateMenuMacro(string name, string command, string tag, string labelID)
        {
            return CreateMenuMacro(name, command, tag, null, MacroType.Any, null, null, labelID);
        }
        /// <summary>
        /// The shorter CreateMenuMacro overloads chain here with MacroType.Any and null help and
        /// images; this group is passed as the new MenuMacro's parent.
        /// </summary>
        public MenuMacro CreateMenuMacro(string name, string command, string tag, string helpStr, MacroType mType, string smlImage, string lgImage, string labelID)
        {
            return new MenuMacro(this, name, command, tag, helpStr, mType, smlImage, lgImage, labelID);
        }

        /// <summary>
        /// Only the exact, case-sensitive string "A" counts; null or any other value gives false.
        /// </summary>
        public bool IsClassA()
        {
            if (this.Citizen != null && this.Citizen == "A")
                return true;
            return false;
        }

        public override void PostProcess(PostProcessable mg)
        {
            // The container is cast to MenuGroup, then a missing list is replaced and each
            // MenuMacro is processed with this group as its container.
            base.PostProcess((MenuGroup)mg);
            if (MenuMacros == null)
            {
                MenuMacros = new MacroCollection();
            }
            foreach (MenuMacro mm in MenuMacros)
            {
                mm.PostProcess(this);
            }
        }
    }

    [XmlTypeAttribute]
    public class MenuGroup : PostProcessable
    {
        /// <summary>
        /// Deserialization form: MenuRoot and MacroGroups stay null here and are created in
        /// PostProcess; the lists get their owner at once.
        /// </summary>
        public MenuGroup() : base(null)
        {
            OwnLists();
            RibbonRoot = new RibbonRoot(this);
            QuickAccessToolbars = new QuickAccessToolbarCollection(this);
        }
        public MenuGroup(CustSection par) : this(null, par) { }
        /// <summary>
        /// Builds a complete group: MenuRoot first, then an empty macro group list owned by this
        /// group, then the owned lists, ribbon and quick access toolbars.
        /// </summary>
        public MenuGroup(string name, CustSection par)
            : base(par)
        {
            this.Name = name;
            MenuRoot = new MenuRoot(this);
            MacroGroups = new MacroGroupCollection { Owner = this };
            OwnLists();
            RibbonRoot = new RibbonRoot(this);
            QuickAccessToolbars = new QuickAccessToolbarCollection(this);
        }

        public RibbonRoot RibbonRoot;

        [XmlElement("QuickAccessToolbar", typeof(QuickAccessToolbar))]
        public QuickAccessToolbarCollection QuickAccessToolbars;

        [XmlElementAttribute("MacroGroup", typeof(MacroGroup))]
        public MacroGroupCollection MacroGroups;

        private string m_name;
        [XmlAttributeAttribute(DataType="ID")]
        public string Name
        {
            // Reads uppercase while storing the text as set, so a name set to "acad" reads back as
            // "ACAD"; null stays null.
            get
            {
                if (m_name != null)
                    return m_name.ToUpper();
                else
                    return null;
            }
            set
            {
                m_name = value;
            }
        }
        // this field is initialized after the MenuRoot is inserted to the MenuGroup
        public MenuRoot MenuRoot;

        [XmlIgnore]
        public ToolPanelCollection ToolPanels = new ToolPanelCollection();
        [XmlIgnore]
        public PanelCollection Panels = new PanelCollection();

        /// <summary>The pull-down menus of the group.</summary>
        [XmlIgnore]
        public PopMenuCollection PopMenus => MenuRoot.PopMenuRoot.PopMenus;

        [XmlIgnore]
        public ToolbarCollection Toolbars => MenuRoot.ToolbarRoot.Toolbars;

        /// <summary>
        /// These collection properties build a new wrapper on every read, so two reads give
        /// different objects over the same group data.
        /// </summary>
        [XmlIgnore]
        public AcceleratorCollection Accelerators => new AcceleratorCollection(this);

        [XmlIgnore]
        public TemporaryOverrideCollection TemporaryOverrides => new TemporaryOverrideCollection(this);

        [XmlIgnore]
        public ImageMenuCollection ImageMenus => new ImageMenuCollection(this);

        [XmlIgnore]
        public ScreenMenuCollection ScreenMenus => new ScreenMenuCollection(this);

        [XmlIgnore]
        public TabletMenuCollection TabletMenus => new TabletMenuCollection(this);

        [XmlIgnore]
        public MouseButtonGroupCollection MouseButtons => new MouseButtonGroupCollection(MenuRoot.MouseButtonRoot);

        [XmlIgnore]
        public ButtonGroupCollection DigitizerButtons => new ButtonGroupCollection(MenuRoot.DigitizerButtonRoot);

        [XmlIgnore]
        public LspFileCollection LspFiles => new LspFileCollection(this);

        [XmlIgnore]
        public PanelSet DashboardPanelSet => new PanelSet(this);

        /// <summary>The kinds of items of a group that SetModifiedItems marks changed.</summary>
        public enum ItemsCollection { All, RibbonPanelSource, kLspFiles }

        /// <summary>Marks the group's file modified (it is saved whole, whichever kind of item changed).</summary>
        public void SetModifiedItems(ItemsCollection items)
        {
            // The items argument is not consulted; the whole file is marked dirty, and nothing
            // happens when the group has no parent section.
            if (Parent != null)
                Parent.CUI.makeDirty();
        }

        public event ShortcutKeyChangedEventHandler ShortcutKeyChanged;
        public event MacroNameChangedEventHandler MacroNameChanged;

        /// <summary>
        /// Raised by the Macro.Name setter after a real change of a macro name.
        /// </summary>
        internal void OnMacroNameChanged(Macro macro) => MacroNameChanged?.Invoke(this, new MacroNameChangedEventArgs(macro));
        public event MenuGroupNameChangedEventHandler MenuGroupNameChanged;
        public event DoubleClickDxfNameChangedEventHandler DoubleClickDxfNameChanged;

        internal void OnDoubleClickDxfNameChanged(DoubleClickAction action) =>
            DoubleClickDxfNameChanged?.Invoke(this, new DoubleClickDxfNameChangedEventArgs(action));

        [XmlElement("DoubleClickAction", typeof(DoubleClickAction))]
        public DoubleClickCollection DoubleClickActions = new DoubleClickCollection();

        /// <summary>The object types whose properties the quick properties show.</summary>
        [XmlElement("QuickPropertiesObjectType", typeof(ObjectType))]
        public ObjectTypeCollection QuickPropertiesObjectTypes = new ObjectTypeCollection();

        /// <summary>The object types whose properties the rollover tooltips show.</summary>
        [XmlElement("RolloverTooltipObjectType", typeof(ObjectType))]
        public ObjectTypeCollection RolloverTooltipObjectTypes = new ObjectTypeCollection();

        /// <summary>Gives the group's own lists their owner.</summary>
        private void OwnLists()
        {
            DoubleClickActions.Owner = this;
            QuickPropertiesObjectTypes.Owner = this;
            RolloverTooltipObjectTypes.Owner = this;
        }

        [XmlIgnore]
        public new CustSection Parent
        {
            get
            {
                return (CustSection)base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        public override void PostProcess(PostProcessable cs)
        {
            base.PostProcess((CustSection)cs);
            // Without a parsed macro group list a single group is created, named after this menu
            // group's uppercase Name and class A only in the build environment; it is built fresh,
            // so it is not post-processed.
            if (MacroGroups == null)
            {
                MacroGroups = new MacroGroupCollection();
                MacroGroup macros = new MacroGroup(Name, CustWrap.IsBldEnv(), this);
                // use the actual menuname.
                MacroGroups.Add(macros);
            }
            else
            {
                foreach (MacroGroup m in MacroGroups)
                {
                    m.PostProcess(this);
                }
            }

            // Set in both branches because the list created above has no owner, and parsed lists
            // get theirs here.
            MacroGroups.Owner = this;
            OwnLists();
            if (MenuRoot == null)
                MenuRoot = new MenuRoot(this);
            // MenuRoot and the ribbon are processed after the macro groups, so references there
            // can resolve against macros already set up.
            MenuRoot.PostProcess(this);
            RibbonRoot.PostProcess(this);
            foreach (PostProcessable action in DoubleClickActions)
                action.PostProcess(this);
            foreach (PostProcessable type in QuickPropertiesObjectTypes)
                type.PostProcess(this);
            foreach (PostProcessable type in RolloverTooltipObjectTypes)
                type.PostProcess(this);
            foreach (PostProcessable qat in QuickAccessToolbars)
                qat.PostProcess(this);

            // Now that we've created our Macros, remove all & since we don't
            // support accelerator locations in this container. (If we did,
            // we could create a new macro (or modify the command if they
            // matched the uid.)
            if (MacroGroups != null)
            {
                foreach (MacroGroup mg in MacroGroups)
                {
                    foreach (MenuMacro mm in mg.MenuMacros)
                    {
                        if (mm.macro.Name != null)
                        {
                            string origString = mm.macro.Name;
                            // Removes only the first '&' and only when text remains: "&Open"
                            // becomes "Open", "A&&B" becomes "A&B", and a name of just "&" is left
                            // alone. The assignment goes through Macro.Name, so it updates that
                            // version's revision and raises MacroNameChanged.
                            int and = origString.IndexOf("&");
                            if (and != -1)
                            {
                                string stripString = origString.Remove(and, 1);
                                if (stripString.Length > 0)
                                    mm.macro.Name = stripString;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first macro group whose name matches exactly and case-sensitively, or null
        /// when there is no list or no match.
        /// </summary>
        public MacroGroup GetMacroGrp(string grpName) 
        {
            if (MacroGroups != null)
            {
                foreach (MacroGroup mg in MacroGroups)
                {
                    if (mg.Name == grpName)
                    {
                        return mg;
                    }
                }
            }
            return null;
        }

    }
}
