/*
 * Builds every table as a Group that wraps the native object ICDObject_Group.factory makes for the
 * given type.
 */
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;


namespace Quatania.CDGeomMgd.DatiTable
{
	internal unsafe class DatiTableFactory : IDatiTableFactory
	{
		public override IDatiTable getDatiTable(int type)
		{
			return new Group((ICDObject_Group*)ICDObject_Group.factory(type));
		}
	}
}
