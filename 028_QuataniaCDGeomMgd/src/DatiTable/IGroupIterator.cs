/*
 * Uses new to redeclare getTipo, hiding the one inherited from IDatiRecord.
 */
namespace Quatania.CDGeomMgd.DatiTable
{
    public interface IGroupIterator : IDatiRecord
    {
        new int getTipo();
    }
}
