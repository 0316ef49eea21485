/*
 * Wraps drawing objects and their ids for the IObjectMgd and IObjectIdMgd interfaces.
 * AcadObjectMgd holds a type code and an unmanaged pointer, and counts as null until that pointer
 * is set. AcadObjectIdMgd holds an ObjectId and passes it to and from a 64-bit number through its
 * OldIdPtr.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Quatania.CADInterfaceMgd;

namespace Quatania.CADManager
{
    /// <summary>
    /// A drawing object handed across as a type code and a raw pointer.
    /// </summary>
    public class AcadObjectMgd : IObjectMgd
    {
        private int _type;
        private IntPtr _ptr = IntPtr.Zero;

        public AcadObjectMgd(int type) { _type = type; }
        public int getObjectType() { return _type; }
        /// <summary>
        /// Always returns 1 after storing the new code.
        /// </summary>
        public int setObjectType(int type) { _type = type; return 1; }
        /// <summary>
        /// Returns an int, 1 while no pointer has been set and 0 after one has.
        /// </summary>
        public int isNull() { return _ptr == IntPtr.Zero ? 1 : 0; }
        public IntPtr ToUnmanagedPtr() { return _ptr; }
        public void SetUnmanagedPtr(IntPtr ptr) { _ptr = ptr; }
    }

    /// <summary>
    /// The drawing's ObjectId behind IObjectIdMgd; its number is the one asInt64 gives.
    /// </summary>
    public class AcadObjectIdMgd : IObjectIdMgd
    {
        internal ObjectId Id;

        public bool isNull() { return Id.IsNull; }
        public bool isValid() { return Id.IsValid; }
        public void setFromInt64(long n) { Id = new ObjectId(new IntPtr(n)); }
        public long asInt64() { return Id.OldIdPtr.ToInt64(); }
        public IntPtr ToUnmanagedPtr() { return Id.OldIdPtr; }
        public void SetUnmanagedPtr(IntPtr ptr) { Id = new ObjectId(ptr); }
        /// <summary>
        /// Only another AcadObjectIdMgd with an equal ObjectId matches; null or any other type is
        /// unequal.
        /// </summary>
        public override bool Equals(object obj) { return obj is AcadObjectIdMgd && ((AcadObjectIdMgd)obj).Id == Id; }
        public override int GetHashCode() { return Id.GetHashCode(); }
    }

    public class AcadPolylineMgd : IPolylineMgd { }
    public class AcadTextMgd : ITextMgd { }
}
