namespace Quatania.CDGeomMgd.DatiTable
{
	/// <summary>
	/// A group of records (the native ICDObject_Group) seen as a data table.
	/// </summary>
	public interface IGroup : IDatiTable
	{
	}
}
