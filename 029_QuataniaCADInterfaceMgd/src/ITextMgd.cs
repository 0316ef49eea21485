namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Contract for text helpers; 030 hands it out, and no caller uses a member of it yet.
    /// </summary>
    public interface ITextMgd
    {
    };
}
