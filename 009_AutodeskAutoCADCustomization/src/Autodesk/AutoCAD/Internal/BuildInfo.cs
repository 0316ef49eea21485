/*
 * Holds one internal constant giving the file name of a native DLL.
 */
namespace Autodesk.AutoCAD.Internal
{
    internal static class BuildInfo
    {
        public const string DllName_AcDb = "acdb26.dll";
    }
}
