/*
 * A series of data points. AddDataPoint appends an IDataPoint, getData returns the list, and
 * isValido returns a one-byte bool.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Serie
{
    public interface ISerie : Quatania.CDGeomMgd.ICDObjectMgd
    {
        System.Collections.ArrayList getData();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
        void AddDataPoint(IDataPoint dp);
    }
}
