/*
 * Declares an object wrapper with a settable integer type code, an int-valued null check and a
 * settable unmanaged pointer.
 */
using System;

namespace Quatania.CADInterfaceMgd
{
    public interface IObjectMgd
    {
        int getObjectType();
        int setObjectType(int type);
        int isNull();
        IntPtr ToUnmanagedPtr();
        void SetUnmanagedPtr(IntPtr ptr);
    }
}
