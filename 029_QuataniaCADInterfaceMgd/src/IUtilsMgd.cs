namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Contract for reading drawing settings and asking the user for input.
    /// </summary>
    public interface IUtilsMgd
    {
        // legge il numero di decimali attualmente settati a AutoCAD
        int GetDecimals();
        
        // ritorna un punto 3d selezionato a partire da un punto passato come parametro
        int GetPoint(IPoint3DMgd pt, string msg, IPoint3DMgd result);
    };
}
