using System;

namespace Quatania.CADInterfaceMgd
{
    /// <summary>
    /// Wraps a drawing object identifier so callers can store it as a long or hand it across as a
    /// raw pointer.
    /// </summary>
    public interface IObjectIdMgd
    {
        bool isNull();
        bool isValid();
        void setFromInt64(long n);
        /// <summary>
        /// Paired with setFromInt64, so an id can be kept as a number and restored later.
        /// </summary>
        long asInt64();
        IntPtr ToUnmanagedPtr(); // serve per fare il cast tra l'entid e l'AcDbObjectId
        void SetUnmanagedPtr(IntPtr ptr); // valore dell'AcDbObjectId nell'IObjectId
    };
}
