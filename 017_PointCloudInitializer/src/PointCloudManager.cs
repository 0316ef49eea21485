using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static class FinalizerHelper
{
    private static readonly MethodInfo FinalizeMethod =
        typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic);

    public static void Run(object target)
    {
        // Calls the finalizer Object exposes through reflection, so a class that overrides
        // Finalize gets its own override run, as if the collector had run it; the target stays a
        // live object afterwards.
        FinalizeMethod.Invoke(target, null);
    }
}

namespace PointCloudInitializer
{
    public class CInitializer
    {
        public CInitializer()
        {
        }

        public static void InitializeMgd()
        {
            Module1.di();
        }

        public static void FinalizeMgd()
        {
            Module1.dj();
        }

        public void Destroy()
        {
            // Suppressing first keeps the collector from running the finalizer a second time after
            // this explicit run.
            GC.SuppressFinalize(this);
            FinalizerHelper.Run(this);
        }
    }
}

/// <summary>
/// Opaque native-sized block: only the 128-byte size matters to the runtime, and the single field
/// just gives the struct a member. Copies must go through Assign rather than field-by-field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 128)]
public struct AcGeMatrix3d
{
    private double m_data;

    [SpecialName]
    public static unsafe void Assign(AcGeMatrix3d* t, AcGeMatrix3d* @as)
    {
        // Delegates the copy to native code, so both pointers must reference valid 128-byte
        // blocks.
        Module1.ec(t, @as);
    }
}

namespace PointCloudModel
{
    public class CManagedModel
    {
        public string Name
        {
            get { return m_pName; }
            // A null value is ignored rather than stored, so a name once set can never be cleared
            // back to null through this setter.
            set { if (value != null) m_pName = string.Copy(value); }
        }

        public string Path
        {
            get { return m_pPath; }
            // As with Name, null leaves the previous path in place.
            set { if (value != null) m_pPath = string.Copy(value); }
        }

        public int ByFile
        {
            get { return m_byFile; }
            set { m_byFile = value; }
        }

        public uint PointsNum
        {
            get { return m_pointsNum; }
            set { m_pointsNum = value; }
        }

        private string m_pName;
        private string m_pPath;
        private int m_byFile;
        private uint m_pointsNum;

        public CManagedModel()
        {
        }

        public void Destroy()
        {
            GC.SuppressFinalize(this);
            FinalizerHelper.Run(this);
        }
    }
}

namespace PointCloudLoader
{
    public class CLoader
    {
        private bool m_isInImportation;

        public CLoader()
        {
            m_isInImportation = false;
        }

        /// <summary>
        /// Returns 1 while an import is flagged and 0 otherwise, a numeric flag in place of a bool.
        /// </summary>
        public ushort GetIsInImportationMgd()
        {
            if (m_isInImportation)
                return 1;

            return 0;
        }

        /// <summary>
        /// Always reports 1; the value only signals that the call completed, not that the state
        /// changed.
        /// </summary>
        public ushort SetIsInImportationMgd([MarshalAs(UnmanagedType.U1)] bool val)
        {
            m_isInImportation = val;
            return 1;
        }

        public ushort SetDialogSaveRamMgd([MarshalAs(UnmanagedType.U1)] bool mode)
        {
            // Writes process-wide state, so the mode affects every loader, not just this instance.
            Module1.bn = mode;
            return 1;
        }

        public ushort ResetGlobalElistMgd()
        {
            Module1.ResetElist();
            return 1;
        }

        public void Destroy()
        {
            GC.SuppressFinalize(this);
            FinalizerHelper.Run(this);
        }
    }
}

namespace PointCloudLoaderThread
{
    public class CLoaderThread
    {
        public CLoaderThread()
        {
        }

        public void Destroy()
        {
            GC.SuppressFinalize(this);
            FinalizerHelper.Run(this);
        }
    }
}

namespace PointCloudRenderer
{
    public class CPointMgd
    {
        public double x_coord;
        public double y_coord;
        public double z_coord;

        public CPointMgd()
        {
        }
    }

    public class CRenderer
    {
        private CRenderer()
        {
        }

        private static CRenderer m_pRenderer = null;

        /// <summary>
        /// Lazily creates the single renderer. The check and the assignment are not synchronized,
        /// so concurrent first calls could each create an instance.
        /// </summary>
        public static CRenderer GetInstance()
        {
            if (m_pRenderer == null)
            {
                m_pRenderer = new CRenderer();
            }

            return m_pRenderer;
        }

        /// <summary>
        /// Safe to call when no instance exists; it still returns 1. A later GetInstance builds a
        /// fresh renderer.
        /// </summary>
        public static ushort DestroyInstance()
        {
            if (m_pRenderer != null)
            {
                var _this = m_pRenderer;

                if (_this != null)
                {
                    GC.SuppressFinalize(_this);
                    FinalizerHelper.Run(_this);
                }

                // Clearing the field makes the finalized instance unreachable through GetInstance,
                // so it is never handed out again.
                m_pRenderer = null;
            }

            return 1;
        }

        public void Destroy()
        {
            GC.SuppressFinalize(this);
            FinalizerHelper.Run(this);
        }
    }
}

namespace PointCloudSelector
{
    public class CSelector
    {
        public CSelector()
        {
        }

        public void Dispose()
        {
            Module1.ea();
        }
    }
}

namespace PointCloudSetter
{
    public class CSetter
    {
        public unsafe AcGeMatrix3d* _cur_matrix;

        public unsafe CSetter()
        {
            _cur_matrix = null;
        }

        /// <summary>
        /// The native cleanup runs before the matrix is freed, whether or not a matrix was ever
        /// assigned.
        /// </summary>
        public unsafe void Dispose()
        {
            Module1.ep();

            AcGeMatrix3d* _ptr = _cur_matrix;
            if (_ptr != null)
            {
                Module1.delete(_ptr);
                // Nulling the pointer after freeing it means a repeated Dispose skips the free
                // instead of deleting the same block twice.
                _cur_matrix = null;
            }
        }
    }
}

namespace PointCloudTriangulator
{
    public class CTriangulator
    {
        public CTriangulator()
        {
        }

        public void Dispose()
        {
            Module1.er();
        }
    }
}

namespace PointCloudTriangulatorThread
{
    public class CTriangulatorThread
    {
        public CTriangulatorThread()
        {
        }
    }
}

/// <summary>
/// The following structs are opaque placeholders for native types. Each fixes only the byte size so
/// pointers and embedded values line up with native layout; the lone field carries no meaning.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcApDocManager
{
    private long m_data;

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [CLSCompliant(false)]
    public struct DocOpenParams
    {
        private long m_data;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcApDocument
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AcDbObject
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcDbObjectId
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct AcGePoint3d
{
    private double m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct AcGeVector3d
{
    private double m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcRxObject
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 224)]
internal struct CCDPointCloud
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CPCModelManager
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CPCPointIndexList
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__
{
    private int m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ICPointCloudModel
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPC3PointSelectionPlane
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPCEntityData
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPCPointSelection
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IPCTriangulation
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TPUNTI
{
    private double m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct j
{
    private long m_data;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tCellList
{
    private long m_data;
}

namespace b
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport
    {
        private long m_data;
    }
}

namespace Dizfs_namespace
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ICDizf
    {
        private long m_data;
    }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct _Fac_node
    {
        private long m_data;
    }
}
