/*
 * Exposes the product's project manager and its property palette set to managed code through
 * interfaces. The factory always builds the NET_WRAPPER variant. That variant wraps
 * CDProjectManagerNative: its project-manager wrapper reports the manager's state and converts the
 * active object into a CAD object id, while its palette wrapper maps the shared palette state to
 * int-returning getters and bool setters.
 */
using System;
using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;

namespace Quatania.projectManagerWrapper
{
    /// <summary>
    /// The product's project manager as the managed parts see it.
    /// </summary>
    public interface ICDProjectManagerWrapper
    {
        bool isInizializzato();
        /// <summary>
        /// The product folder, ending with a separator.
        /// </summary>
        string getCdPath();
        IObjectIdMgd getOggettoAttivo();
    }

    /// <summary>
    /// State of the property palette set shared by its tabs: the selected object and the lock.
    /// </summary>
    public interface IPropertyPaletteSetWrapper
    {
        int getComboSelectionIndex();
        void setComboSelectionIndex(int index);
        int isLocked();
        void setLocked(bool locked);
        int isVisible();
        void setVisible(bool visible);
    }

    public abstract class ICDProjectManagerWrapperFactory
    {
        public enum wrapperType { NET_WRAPPER }

        /// <summary>
        /// type is not examined; every call returns a new NetWrapperFactory.
        /// </summary>
        public static ICDProjectManagerWrapperFactory getFactory(wrapperType type)
        {
            return new NetWrapperFactory();
        }

        public abstract ICDProjectManagerWrapper getCDProjectManagerWrapper(IntPtr projManagerPtr);
        public abstract IPropertyPaletteSetWrapper getCDPropertyPaletteSetWrapper(IntPtr propertyPalSetPtr);
    }

    /// <summary>
    /// Wraps the project manager behind the pointer (here always the one of this process).
    /// </summary>
    internal class NetWrapperFactory : ICDProjectManagerWrapperFactory
    {
        public override ICDProjectManagerWrapper getCDProjectManagerWrapper(IntPtr projManagerPtr)
        {
            return new CDProjectManagerWrapper(CDProjectManagerNative.Da(projManagerPtr));
        }

        public override IPropertyPaletteSetWrapper getCDPropertyPaletteSetWrapper(IntPtr propertyPalSetPtr)
        {
            // The palette state is the PaletteSet of the manager obtained for IntPtr.Zero;
            // propertyPalSetPtr is not passed on.
            return new PropertyPaletteSetWrapper(CDProjectManagerNative.Da(IntPtr.Zero).PaletteSet);
        }
    }

    internal class CDProjectManagerWrapper : ICDProjectManagerWrapper
    {
        private readonly CDProjectManagerNative _pm;

        public CDProjectManagerWrapper(CDProjectManagerNative pm)
        {
            _pm = pm;
            // inizializza runs on every construction, so each getCDProjectManagerWrapper call
            // repeats it.
            _pm.inizializza();
        }

        public bool isInizializzato() { return _pm.Inizializzato; }
        public string getCdPath() { return _pm.CDPath; }

        public IObjectIdMgd getOggettoAttivo()
        {
            // A fresh AutoCAD-type id is filled from the manager's 64-bit active-object value, so
            // each call returns a new id object.
            IObjectIdMgd id = CADFactoryClass.GetFactory(CadType.Autocad).GetNewCADObjectId();
            id.setFromInt64(_pm.OggettoAttivo);
            return id;
        }
    }

    internal class PropertyPaletteSetWrapper : IPropertyPaletteSetWrapper
    {
        /// <summary>
        /// Assigning members through this readonly field compiles only for a reference type. Writes
        /// therefore go to the shared PaletteSetState that other wrappers of the same manager also
        /// see.
        /// </summary>
        private readonly CDProjectManagerNative.PaletteSetState _ps;

        public PropertyPaletteSetWrapper(CDProjectManagerNative.PaletteSetState ps) { _ps = ps; }

        public int getComboSelectionIndex() { return _ps.ComboIndex; }
        public void setComboSelectionIndex(int index) { _ps.ComboIndex = index; }
        /// <summary>
        /// The flag becomes 1 or 0, matching the int return of the interface.
        /// </summary>
        public int isLocked() { return _ps.Locked ? 1 : 0; }
        public void setLocked(bool locked) { _ps.Locked = locked; }
        public int isVisible() { return _ps.Visible ? 1 : 0; }
        public void setVisible(bool visible) { _ps.Visible = visible; }
    }
}
