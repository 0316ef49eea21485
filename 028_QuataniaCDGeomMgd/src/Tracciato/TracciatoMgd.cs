/*
 * Wraps a native ICTRACCIATO pointer and adds short overloads that fill in default arguments. The
 * factory hands out wrappers from a typed pointer, from an IntPtr or by type. The by-type form
 * ignores its argument and leaves the pointer null.
 */
using System;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;




using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDGeomMgd.Tracciato
{
    internal unsafe partial class TracciatoMgd : ITracciato_0810
    {
        private ICTRACCIATO* trac;


        public TracciatoMgd(ICTRACCIATO* pObj)
        {
            trac = pObj;
        }

        public TracciatoMgd()
        {
            trac = null;
        }

        new public ICTRACCIATO* getPtr()
        {
            return trac;
        }

        /// <summary>
        /// Exposes the pointer as an IntPtr so that code without unsafe pointers can hold it.
        /// getTracciato(IntPtr) turns it back into a new wrapper over the same native object.
        /// </summary>
        public virtual IntPtr getUnmanagedPtr()
        {
            return new IntPtr(trac);
        }
        /// <summary>
        /// Passes null as the second argument of the two-argument overload.
        /// </summary>
        public virtual int AssociaProfiliProgetto(IPolilinea profiloMgd)
        {
            return AssociaProfiliProgetto(profiloMgd, null);
        }
        /// <summary>
        /// The overloads chain together: no argument gives -1, then enum_tipo_modifica 0, then
        /// CM_DEFAULT. So aggiornaDisegnoAltro() reaches the full form as (-1, 0, CM_DEFAULT), and
        /// aggiornaDisegnoAltro(5) reaches it as (5, 0, CM_DEFAULT).
        /// </summary>
        public virtual int aggiornaDisegnoAltro()
        {
            return aggiornaDisegnoAltro(-1);
        }
        public virtual int aggiornaDisegnoAltro(long enumCDUpdate)
        {
            return aggiornaDisegnoAltro(enumCDUpdate, 0);
        }
        public virtual int aggiornaDisegnoAltro(long enumCDUpdate, int enum_tipo_modifica)
        {
            return aggiornaDisegnoAltro(enumCDUpdate, enum_tipo_modifica, (int)CDCommand.CM_DEFAULT);
        }
        /// <summary>
        /// Only suppresses the wrapper's finalizer; the native trac pointer is left as it is.
        /// </summary>
        public void Rilascia()
        {
            System.GC.SuppressFinalize(this);
        }
    }

    public abstract class ITracciatoFactoryMgd
    {
        public abstract object getTracciato(IntPtr UnManagedPointer);
        public abstract object getTracciato(int type);
        public abstract ITracciato_0810 selezionaTracciato(string messaggioMgd, int seldia, int acceptC3DAlign);
        /// <summary>
        /// The type parameter defaults to 0 and is never read.
        /// </summary>
        public static ITracciatoFactoryMgd getFactory(int type = 0)
        {
            return new TracciatoFactoryMgd();
        }
    }

    internal unsafe partial class TracciatoFactoryMgd : ITracciatoFactoryMgd
    {
        public object getTracciato(ICTRACCIATO* pObj)
        {
            return new TracciatoMgd(pObj);
        }
        /// <summary>
        /// Casts the raw address straight to ICTRACCIATO*, so it must come from getUnmanagedPtr or
        /// point to such an object.
        /// </summary>
        public unsafe override object getTracciato(System.IntPtr UnmanagedPointer)
        {
            return (object)getTracciato((ICTRACCIATO*)UnmanagedPointer.ToPointer());
        }
        /// <summary>
        /// The type is not read, and the returned wrapper holds a null pointer.
        /// </summary>
        public override object getTracciato(int type)
        {
            return new TracciatoMgd();
        }
    }
}
