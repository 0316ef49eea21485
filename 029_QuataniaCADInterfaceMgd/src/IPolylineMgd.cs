namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Contract for polyline helpers; 030 hands it out, and no caller uses a member of it yet.
    /// </summary>
    public interface IPolylineMgd
    {
    };
}
