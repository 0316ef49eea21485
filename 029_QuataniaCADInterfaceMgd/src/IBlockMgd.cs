/*
 * Declares two block operations, each returning a bool: importing a named block from given paths
 * and setting an attribute's text.
 */
namespace Quatania.CADInterfaceMgd
{
    public interface IBlockMgd
    {
        bool ImportaBloccoNelDBCorrente(string blkName, IObjectIdMgd blockId, string path, string pathCD);
        bool setBlockAttrText(IObjectIdMgd blockId, string attrTag, string attrval);
    };
    
}
