using System;
using System.Xml.Serialization;
using System.Collections;
using System.Diagnostics;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// A class representing the container for all menu element lists
    /// </summary>
    [XmlTypeAttribute]
    public class MenuRoot : PostProcessable
    {
        public MenuRoot() : base(null) { }
        public MenuRoot(MenuGroup par) : base(par)
        {            
            // A new root starts with every sub-root present; PostProcess restores the same set for
            // roots read from XML, where missing elements stay null.
            AcceleratorRoot = new AcceleratorRoot(this);
            OverrideRoot = new OverrideRoot(this);
            MouseButtonRoot = new ButtonRoot(this, "MB_Root", BUTTONPREFIX.AUX);
            DigitizerButtonRoot = new ButtonRoot(this, "DB_Root", BUTTONPREFIX.BUTTONS);
            PopMenuRoot = new PopMenuRoot(this);
            ToolbarRoot = new ToolbarRoot(this);
            ScreenMenuRoot = new ScreenMenuRoot(this);
            ImageMenuRoot = new ImageMenuRoot(this);
            TabletMenuRoot = new TabletMenuRoot(this);
            LSPFiles = new ArrayList();
        }

        /// <summary>
        /// Gets or sets the parent object of type MenuGroup that contains this MenuRoot object
        /// </summary>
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
        /// Gets or sets the String that is the name of the MenuRoot object
        /// </summary>
        [XmlAttribute]
        public String Name;

        /// <summary>
        /// Gets or sets the object that represents the accelerators element node of the menuroot object.
        /// </summary>
        public AcceleratorRoot AcceleratorRoot;

        /// <summary>
        /// Gets or sets the object that represents the overrides element node of the menuroot object.
        /// </summary>
        public OverrideRoot OverrideRoot;

        /// <summary>
        /// Gets or sets the object that represents the aux1 element node of the menuroot object.
        /// </summary>
        public ButtonRoot MouseButtonRoot;

        /// <summary>
        /// Gets or sets the object that represents the buttons element node of the menuroot object.
        /// </summary>
        public ButtonRoot DigitizerButtonRoot;

        /// <summary>
        /// Gets or sets the object that represents the pop menus element node of the menuroot object.
        /// </summary>
        public PopMenuRoot PopMenuRoot;

        /// <summary>
        /// Gets or sets the object that represents the toolbars element node of the menuroot object.
        /// </summary>
        public ToolbarRoot ToolbarRoot;

        /// <summary>
        /// Gets or sets the object that represents the screen element node of the menuroot object.
        /// </summary>
        public ScreenMenuRoot ScreenMenuRoot;

        /// <summary>
        /// Gets or sets the object that represent the image menu element node of the menuroot object.
        /// </summary>
        public ImageMenuRoot ImageMenuRoot;

        /// <summary>
        /// Gets or sets the object that represents the tablet menus element node of the menuroot object.
        /// </summary>
        public TabletMenuRoot TabletMenuRoot;

        /// <summary>
        /// Gets or sets the collection of LSP files that are members of the menuroot node.
        /// </summary>
        [XmlElementAttribute("LSPFile", typeof(string))]
        public ArrayList LSPFiles;

		/// <summary>
		///    Process the MenuRoot container 
		/// </summary>
		/// <param name="mg">Object containing this object</param>
        public override void PostProcess(PostProcessable mg)
        {
            base.PostProcess(((MenuGroup)mg));
            if (AcceleratorRoot == null)
                AcceleratorRoot = new AcceleratorRoot(this); ;
            AcceleratorRoot.PostProcess(this);
            if (OverrideRoot == null)
                OverrideRoot = new OverrideRoot(this);
            OverrideRoot.PostProcess(this);
            // The button prefix is not trusted from the file: a loaded mouse root is always reset
            // to AUX and a loaded digitizer root to BUTTONS, so the two roots can never share a
            // prefix.
            if (MouseButtonRoot == null)
                MouseButtonRoot = new ButtonRoot(this, "MB_Root", BUTTONPREFIX.AUX);
            else
                MouseButtonRoot.Prefix = BUTTONPREFIX.AUX;
            MouseButtonRoot.PostProcess(this);

            if (DigitizerButtonRoot == null)
                DigitizerButtonRoot = new ButtonRoot(this, "DB_Root", BUTTONPREFIX.BUTTONS);
            else
                DigitizerButtonRoot.Prefix = BUTTONPREFIX.BUTTONS;
            DigitizerButtonRoot.PostProcess(this);

            if (PopMenuRoot == null) 
                PopMenuRoot = new PopMenuRoot(this);
            PopMenuRoot.PostProcess(this);
            if (ToolbarRoot == null) 
                ToolbarRoot = new ToolbarRoot(this);
            ToolbarRoot.PostProcess(this);
            if (ScreenMenuRoot == null) 
                ScreenMenuRoot = new ScreenMenuRoot(this);
            ScreenMenuRoot.PostProcess(this);
            if (ImageMenuRoot == null) 
                ImageMenuRoot = new ImageMenuRoot(this);
            ImageMenuRoot.PostProcess(this);
            if (TabletMenuRoot == null) 
                TabletMenuRoot = new TabletMenuRoot(this);
            TabletMenuRoot.PostProcess(this);
            // LSPFiles gets no PostProcess call; it only needs to be non-null after loading.
            if (LSPFiles == null)
                LSPFiles = new ArrayList();
        }

    }
}
