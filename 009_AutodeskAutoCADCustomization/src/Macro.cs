/*
 * Holds one version of a command macro: display name, command string, localizable help string,
 * small and large image names, and macro type. Public setters compare against the current value
 * and, on a real change, call UpdateRevision, while the Serialized properties give the XML
 * serializer direct access to the stored XlateString objects without checks or revision changes.
 * Image changes also raise ImageUpdated, and name changes reach the owning MenuGroup through the
 * MenuMacro and MacroGroup parents. After loading, PostProcess fills in migrated help strings and
 * hands both XlateStrings to the UID table. The property-bag methods describe the macro to a
 * property grid whose edits return through the same setters.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// A class representing macros used thorougout the application
    /// </summary>
    [XmlTypeAttribute]
    public partial class Macro : Versionable, IPropertyProvider, IImageContainer
    {
        public Macro() : base(null) { }
        /// <summary>
        /// Name, Command and type go through their setters, so an empty name falls back to the
        /// command text and the Name setter throws if both are empty; the image names are written
        /// straight to their fields, so no ImageUpdated event is raised here.
        /// </summary>
        public Macro(string name, string command, string helpStr, MacroType mType, string smlImage, string lgImage, string labelID, MenuMacro par) : base(par)
        {
            if (name == null || name.Length == 0)
                name = command;

            Name = name;
            Command = command;
            // The help string is stored only when both the text and the label ID are given; with
            // either null the macro starts without one.
            if (helpStr != null && labelID != null)
                SerializedHelpString = new XlateString(helpStr, labelID);
            m_smallImage = smlImage;
            m_largeImage = lgImage;
            type = mType;
            Parent = par;
        }
        public Macro(Macro macIn, MenuMacro par) : this(macIn, par, false) { }
        /// <summary>
        /// With preserveRevision the copy starts at the source's revision, which lets
        /// MenuMacro.duplicateMe keep an unchanged snapshot; otherwise the base receives a null
        /// revision.
        /// </summary>
        public Macro(Macro macIn, MenuMacro par, bool preserveRevision) : base(par, (preserveRevision)?macIn.Revision:null)
        {
            if (macIn == null)
                return;
            // Values go straight into the backing fields, so no setter checks, revision updates or
            // events run; name and help string are wrapped in new XlateString objects instead of
            // sharing the source's references.
            m_name = new XlateString(macIn.m_name);
            m_command = macIn.m_command;
            if (macIn.m_helpstring != null)
                m_helpstring = new XlateString(macIn.m_helpstring);
            m_smallImage = macIn.SmallImage;
            m_largeImage = macIn.LargeImage;
            m_type = macIn.type;
        }

        // Macros don't prefix UIDS and can't have MacroIDs (which are in refs), so can't
        // be localized. So we only support name for Menu Macros.
        [XmlIgnore]
        public string Name
        {
            get
            {
                return XlateString.ToString(m_name);
            }
            set
            {
                // Compares the text, so assigning the same text again changes nothing and leaves
                // the revision as it was.
                if (Name != value)
                {
                    if (value == null || value.Length == 0)
                    {
                        string txt = LocalResources.GetString("ERROR_Command_Name_cannot_be_null");
                        throw new ArgumentOutOfRangeException("Name", value, txt);
                    }
                    // Assign receives this macro and the old XlateString and returns the one to
                    // keep. The revision is updated next, and the owning MenuGroup is told last; a
                    // missing parent anywhere in that chain just skips the notice.
                    m_name = XlateString.Assign(this, m_name, value);
                    UpdateRevision();
                    (Parent?.Parent?.Parent as MenuGroup)?.OnMacroNameChanged(this);
                }
            }
        }
        
        // intent of this is to be used only by serialization
        [XmlElement("Name")]
        public XlateString SerializedName
        {
            get
            {
                return m_name;
            }
            // Sets the field directly, bypassing the empty-name check and the revision update, as
            // deserialization needs.
            set
            {
                m_name = value;
            }
        }

        public string Command
        {
            get
            {
                return m_command;
            }
            set
            {
                // Any value, null or empty included, is accepted; only an actual change updates
                // the revision.
                if (m_command != value)
                {
                    m_command = value;
                    UpdateRevision();
                }
            }
        }

        [XmlIgnore]
        public string HelpString
        {
            get
            {
                return XlateString.ToString(m_helpstring);
            }
            set
            {
                // Same text means no change and no revision update.
                if (HelpString != value)
                {
                    // This allows us to override existing menu Item help strings
                    m_helpstring = XlateString.Assign(this, m_helpstring, value);
                    UpdateRevision();
                }
            }
        }

        [XmlElement("HelpString")]
        public XlateString SerializedHelpString
        {
            get
            {
                return m_helpstring;
            }
            // Also used by PostProcess and MenuMacro.SetHelpString to place a help string without
            // a revision update.
            set
            {
                m_helpstring = value;
            }
        }

        public string SmallImage
        {
            get
            {
                return m_smallImage;
            }
            set
            {
                if (m_smallImage != value)
                {
                    // The old name is captured before overwriting so the event can report both;
                    // handlers run after the field and the revision are updated, so reading
                    // SmallImage inside a handler gives the new name.
                    string oldValue = m_smallImage;
                    m_smallImage = value;
                    UpdateRevision();
                    FireImageUpdated(oldValue, value);
                }
            }
        }

        public string LargeImage
        {
            get
            {
                return m_largeImage;
            }
            set
            {
                if (m_largeImage != value)
                {
                    // Same order as SmallImage: store, update the revision, then raise the event
                    // with the old and new names.
                    string oldValue = m_largeImage;
                    m_largeImage = value;
                    UpdateRevision();
                    FireImageUpdated(oldValue, value);
                }
            }
        }

        // IImageContainer event - raised when an image value changes
        public event ImageUpdatedEventHandler ImageUpdated;
        private void FireImageUpdated(string oldImage, string newImage)
        {
            // With no subscribers the delegate is null, and this check keeps the raise from
            // throwing.
            if (this.ImageUpdated != null)
                this.ImageUpdated(this, new ImageUpdatedEventArgs(oldImage, newImage));
        }

        // This MUST be here so that serialization happens in a consistent order.
        [XmlAttribute]
        private MacroType m_type;
        public MacroType type
        {
            get
            {
                return m_type;
            }
            set
            {
                // The macro type follows the same rule: only a different value updates the
                // revision.
                if (m_type != value)
                {
                    m_type = value;
                    UpdateRevision();
                }
            }
        }

        [XmlIgnore]
        public new MenuMacro Parent
        {
            get
            {
                // A base parent of any other type makes this cast throw InvalidCastException on
                // read; a null parent reads as null.
                return (MenuMacro)base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        internal void RenameMenuGroup(string oldGroupName, string newGroupName)
        {
            // Example: renaming "G1" to "G2" turns each "=G1." in the command into "=G2."; string
            // Replace changes every occurrence, and a command without "=G1." is left untouched and
            // the file is not marked dirty.
            string oldRefName = "=" + oldGroupName + ".";
            string newRefName = "=" + newGroupName + ".";
            if (Command.IndexOf(oldRefName) > -1)
            {
                // Assigning through Command updates the revision before the CUI is marked dirty.
                Command = Command.Replace(oldRefName, newRefName);
                GetCUI().makeDirty();
            }
        }

        public override void prepForUpdate() 
        {
            // Before this macro is changed, the owning MenuMacro inserts a copy keeping the
            // current revision right after it and then updates this macro's revision; Parent must
            // be set.
            Parent.duplicateMe(this);
        }

        public override void PostProcess(PostProcessable mmac)
        {
            // The container is cast to MenuMacro so the base post-processing receives the right
            // parent.
            base.PostProcess((MenuMacro)mmac);
            CustWrap wrap = GetCUI();
            UIDTable uidtbl = GetCUI().UIDTable;

            if (wrap.IsMigratingHelpStrings())
            {
                // Currently, this is only used for migration of LOADs, so limit scope 
                //
                // Check to see if helpstring is null or empty. If so, check for a migrated helpstring label
                if (Parent != null && (HelpString == null || HelpString.Length == 0))
                {
                    // The lookup is keyed by the parent MenuMacro's UID; a null result leaves the
                    // help string empty.
                    XlateString migratedXlate = wrap.LookupMigratedHelpString(Parent.UID);
                    if (migratedXlate != null) 
                    {
                        // Set through SerializedHelpString so the revision is not touched.
                        SerializedHelpString = migratedXlate;

                        // Don't need to update revision, we are migrating and
                        // will save the cui.
                    }
                }
            }

            // Runs after any migrated help string is in place, so that one is processed too;
            // either string may be null here.
            uidtbl.PostProcessXlateString(m_helpstring);
            uidtbl.PostProcessXlateString(m_name);
        }

        //IPropertyProvider implementation
        public string getUid()
        {
            return "blabla";
        }

        public void addCommandProperty(PropertyBag.PropertySpecCollection propertySpecs, IUidResolver resolver, bool isShortcut, bool isDownKey)
        {
            // Example: isShortcut true with isDownKey true picks the "Macro1" name and description
            // keys in the shortcut category, isDownKey false picks "Macro2", and isShortcut false
            // ignores isDownKey and picks the plain macro keys.
            string dispname = isShortcut ? (isDownKey ? "PROP_Name_Macro1" : "PROP_Name_Macro2") : "PROP_Name_Macro";
            string catname = isShortcut ? Util.PROP_CAT_Shortcut : Util.PROP_CAT_Macro;
            string desc = isShortcut ? (isDownKey ? "PROP_Description_Macro1" : "PROP_Description_Macro2") : "PROP_Description_Macro";
            
            // The spec names the "Command" member of this object, so a grid edit goes through the
            // Command setter; read-only follows the resolver.
            propertySpecs.Add(new PropertySpecWithMemberNameAndObject(this, "Command", LocalResources.GetString(dispname), typeof(string), catname, LocalResources.GetString(desc), Command, resolver.isReadOnly(), typeof(LongStringEditor)));
        }

        public PropertyBag GetPropertyBag(IUidResolver resolver)
        {
            string fmt = LocalResources.GetString("PROP_Name_Macro_Format");
            // Unlike addProperties, this bag includes no name, and its help string spec carries no
            // read-only flag.
            PropertyBagWithObjectAndFormat bag = new PropertyBagWithObjectAndFormat(this, resolver, fmt);
            // Description
            string desc = string.Format(LocalResources.GetString("PROP_DESC_Description"), LocalResources.GetString("NAME_MenuItem"));
            bag.Properties.Add(new PropertySpecWithMemberName("HelpString", LocalResources.GetString("PROP_Name_Description"), typeof(string), Util.PROP_CAT_General,  desc, HelpString));

            // The command is added as a plain macro, not as a shortcut key.
            addCommandProperty(bag.Properties, resolver, false, false);

            // Small image
            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "SmallImage", LocalResources.GetString("PROP_Name_Small_image"), 
                typeof(string), LocalResources.GetString("PROP_Category_Small_image"), LocalResources.GetString("PROP_Description_Small_image"), 
                SmallImage, typeof(ImageFileNameEditor)));

            // Large image
            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "LargeImage", LocalResources.GetString("PROP_Name_Large_image"), 
                typeof(string), LocalResources.GetString("PROP_Category_Large_image"), LocalResources.GetString("PROP_Description_Large_image"), 
                LargeImage, typeof(ImageFileNameEditor)));

            return bag;
        }

        /// <summary>
        /// Adds property specs (including help string and command)
        /// </summary>
        public void addProperties(PropertyBagWithObjects bag, IUidResolver resolver, bool includeImages, bool includeName)
        {            
            // The name spec appears only when includeName is set and the images only when
            // includeImages is set; the help string and the command are always added, in that
            // order, after them.
            if (includeName)
                // General
                bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "Name", 
                    LocalResources.GetString("PROP_Name_Name"), typeof(string), Util.PROP_CAT_General, 
                    LocalResources.GetString("PROP_Description_MenuItem_Name"), this.Name));
            if (includeImages)
            {
                // Small image
                bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "SmallImage", LocalResources.GetString("PROP_Name_Small_image"), 
                    typeof(string), LocalResources.GetString("PROP_Category_Small_image"), LocalResources.GetString("PROP_Description_Small_image"), 
                    SmallImage, typeof(ImageFileNameEditor)));
                // Large image
                bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "LargeImage", LocalResources.GetString("PROP_Name_Large_image"), 
                    typeof(string), LocalResources.GetString("PROP_Category_Large_image"), LocalResources.GetString("PROP_Description_Large_image"), 
                    LargeImage, typeof(ImageFileNameEditor)));
            }
            
            string desc = string.Format(LocalResources.GetString("PROP_DESC_Description"), LocalResources.GetString("NAME_MenuItem"));
            // Description
            bag.Properties.Add(new PropertySpecWithMemberNameAndObject(this, "HelpString", LocalResources.GetString("PROP_Name_Description"), typeof(string), 
                Util.PROP_CAT_General, desc, this.HelpString, resolver.isReadOnly()));

            addCommandProperty(bag.Properties, resolver, false, false);
        }

        /// <summary>
        /// Updates the display values in the UI after a property has been changed in the properties grid
        /// </summary>
        public void UpdateViews(IUidResolver resolver)
        {
            // The parent's views are refreshed first, then the resolver is marked dirty.
            Parent.UpdateViews(resolver);

            resolver.makeDirty();
        }

        /// <summary>
        /// Clean up string references
        /// </summary>
        public void Kill()
        {
            // Destroy string references so garbage collection will work
            // (that goes for truly dead strings, e.g., those not in any uid tables)
            m_command = null;
            m_name = null;
            m_smallImage = null;
            m_largeImage = null;
            m_helpstring = null;
        }

        /// <summary>
        /// Name and help string are XlateString so they can carry a label ID for localization;
        /// command and image names are plain strings.
        /// </summary>
        private XlateString m_name;
        private string m_command;
        private XlateString m_helpstring;
        private string m_smallImage;
        private string m_largeImage;
    }

    /// <summary>
    /// Passed along with the ImageUpdated event
    /// </summary>
    public sealed class ImageUpdatedEventArgs
    {
        /// <summary>
        /// Both values are fixed at construction; the properties below only read them.
        /// </summary>
        private string m_oldImage;
        private string m_newImage;

        /// <summary>
        /// Creates a new ImageUpdatedEventArgs object
        /// </summary>
        /// <param name="oldImage">Previous image, or null if new image, if previous was set to null</param>
        /// <param name="newImage">New image, or null if image is empty in this instance</param>
        public ImageUpdatedEventArgs(string oldImage, string newImage)
        {
            m_oldImage = oldImage;
            m_newImage = newImage;
        }

        /// <summary>
        /// Gets the <b>previous</b> source image value (from before change)
        /// </summary>
        public string OldImageName
        {
            get
            {
                return m_oldImage;
            }
        }

        /// <summary>
        /// Gets the <b>current</b> (and new) source image value
        /// </summary>
        public string NewImageName
        {
            get
            {
                return m_newImage;
            }
        }
    }
}
