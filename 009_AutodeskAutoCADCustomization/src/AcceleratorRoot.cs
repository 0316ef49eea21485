using System;
using System.Xml.Serialization;
using System.Collections;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// Represents app specfic shortcut Keys
    /// </summary>
    [XmlTypeAttribute]
    public class AcceleratorRoot : PostProcessable, IAcCustContainer
    {
        public AcceleratorRoot() : base(null) { }        
        public AcceleratorRoot(MenuRoot par) : base(par) { MenuAccelerators = new ArrayList(); }

        /// <summary>
        /// Gets or sets the parent menu root object 
        /// </summary>
        [XmlIgnore]
        public new MenuRoot Parent
        {
            get
            {
                return (MenuRoot)base.Parent;
            }
            set
            {
                base.Parent = value;
            }
        }

        /// <summary>
        /// Add's the menu accelerator to the collection
        /// </summary>
        /// <param name="mac">The menu accelerator object to add</param>
        /// <param name="accelKeys">The accelerator key string combo</param>
        /// <param name="key">The application specific key</param>
        /// <param name="bUseV">bool to determine if we're virtual key</param>
        /// <returns>The underlying menu accelerator object created</returns>
        public MenuAccelerator AddAccelerator(MenuMacro mac, string accelKeys, string key, bool bUseV)
        {
            return AddAccelerator(mac, accelKeys, key, bUseV, null);
        }

        /// <summary>
        /// Add's the menu accelerator to the collection
        /// </summary>
        /// <param name="mac">The menu accelerator object to add</param>
        /// <param name="accelKeys">The accelerator key string combo</param>
        /// <param name="key">The application specific key</param>
        /// <param name="bUseV">bool to determine if we're virtual key</param>
        /// <param name="insertBefore">The item to insert the create menu accelerator object before</param>
        /// <returns>The underlying menu accelerator object created</returns>
        public MenuAccelerator AddAccelerator(MenuMacro mac, string accelKeys, string key, bool bUseV, object insertBefore)
        {
            // A root built by the parameterless constructor has no list until PostProcess or the
            // first add, so it is created on demand.
            if (MenuAccelerators == null)
                MenuAccelerators = new ArrayList();

            MenuAccelerator res = new MenuAccelerator(mac, accelKeys, key, bUseV, this);
            // put the accelerator in without moving other ones.
            int n = -1;
            if (insertBefore != null)
                n = MenuAccelerators.IndexOf(insertBefore);
            if (n != -1)
                MenuAccelerators.Insert(n, res);
            else
                MenuAccelerators.Add(res);

            return res;
        }

        /// <summary>
        /// Deletes a menu accelerator object from its underlying collection
        /// </summary>
        /// <param name="item">The constituent item of the collection to delete</param>
        /// <returns>bool to determine if the object has been successfully deleted</returns>
        public bool deleteElement(object item)
        {
            // Only a MenuAccelerator already in this list is removed; anything else returns false
            // without changing the list.
            if (item is MenuAccelerator && MenuAccelerators.Contains(item))
            {
                MenuAccelerators.Remove(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves a set of items before a specified insertion point within the collection
        /// </summary>
        /// <param name="insertBefore">The item to insert before</param>
        /// <param name="movedItems">The items to be moved</param>
        /// <returns>The list of moved items</returns>
        public ArrayList moveItems(object insertBefore, ArrayList movedItems)
        {
            // The list is reordered in place and the same instance is returned, so callers holding
            // it see the new order.
            Util.moveItems(MenuAccelerators, insertBefore, movedItems);
            return MenuAccelerators;
        }

        /// <summary>
        /// ArrayList of MenuAccelerator objects that can be serialized
        /// </summary>
        [XmlElementAttribute("MenuAccelerator", typeof(MenuAccelerator))]
        public ArrayList MenuAccelerators;

		/// <summary>
		///    Process the AcceleratorRoot container 
		/// </summary>
		/// <param name="mr">Object containing this object</param>
        public override void PostProcess(PostProcessable mr)
        {
            base.PostProcess(((MenuRoot)mr));
            // A file with no accelerator elements deserializes with a null list; it is replaced
            // with an empty one so later loops need no null checks.
            if (MenuAccelerators == null)
                MenuAccelerators = new ArrayList();
            foreach (MenuAccelerator ma in MenuAccelerators)
            {
                // Each accelerator is post-processed with this root as its parent, after the root
                // itself.
                ma.PostProcess(this);
            }
        }

    }
}
