using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Serie
{
    public interface IDataPoint : ICDObjectMgd
    {
        /// <summary>
        /// One-byte bool marshalling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
    }
}
