/*
 * Hands callers an abstract factory that builds managed wrappers by interface type. getFactory
 * returns a new CDFactory whatever number it gets. getObject answers only OT_ICSEZIONETIPO: it
 * passes a fresh native object from ICDObject.factory to getICDObjectWrapper. Every other type
 * value yields null, so callers must check the result.
 */
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;

using Quatania.CDGeomMgd.TopoDB;

using Quatania.CDGeomMgd.DatiTable;

using Quatania.CDGeomMgd.Sezione;

using Quatania.CDGeomMgd.Profilo;

using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDGeomMgd.DatoViewProperty;

using DATOVIEWPROPERTY;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.Norma;
using NORME_NAMESPACE;

namespace Quatania.CDGeomMgd
{
	public unsafe abstract class ICDFactory
	{
		public abstract object getObject(ICDObjectMgd.CdInterfaceTypes type);
		public static ICDFactory getFactory(int type)
		{
	
			
			return (ICDFactory) new CDFactory();

		}
	
	}
    internal unsafe partial class CDFactory : ICDFactory
    {

        public override object getObject(ICDObjectMgd.CdInterfaceTypes type)
        {

            switch (type)
            {
                case ICDObjectMgd.CdInterfaceTypes.OT_ICSEZIONETIPO:
                    return getICDObjectWrapper((ICDObject*)ICDObject.factory());
                default:
                    return null;

            }

        }
    }
}
