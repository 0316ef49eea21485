/*
 * Wraps a native point-cloud engine, reached through the static Module1 type, in small managed
 * classes that callers create and dispose. Each wrapper keeps at most a little state of its own: a
 * model name, a selector handle, a flag or a matrix pointer. It forwards nearly every call to
 * Module1 and passes that state along as the first argument. Most calls return a ushort status
 * that the wrapper passes through unchanged, while wrapper-only setters return 1. Destroy methods
 * finalize an object eagerly through FinalizerHelper, and Dispose methods call a Module1 routine
 * instead. Fixed-size structs at the end reserve memory layouts so that pointers and stack values
 * of those types have the right size.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Runs an object's Finalize method on demand, outside the garbage collector's finalizer queue.
/// </summary>
internal static class FinalizerHelper
{
    /// <summary>
    /// Finalize is protected on object, so only a reflection lookup with the NonPublic and Instance
    /// flags finds it; it is looked up once and shared by every call.
    /// </summary>
    private static readonly MethodInfo FinalizeMethod =
        typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic);

    public static void Run(object target)
    {
        // Invoke dispatches virtually, so an override on the target's runtime type runs, not just
        // the body declared on object.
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

        /// <summary>
        /// SuppressFinalize comes first so the collector will not finalize this object again after
        /// the manual Finalize call below.
        /// </summary>
        public void Destroy()
        {
            GC.SuppressFinalize(this);
            FinalizerHelper.Run(this);
        }
    }
}

/// <summary>
/// Reserves 128 bytes with sequential layout so that stack values and pointers of this type have
/// the full size, although only one double field is declared.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 128)]
public struct AcGeMatrix3d
{
    private double m_data;

    /// <summary>
    /// Takes the target pointer first and the source pointer second and forwards both to
    /// Module1.ec; callers must pass valid, non-null pointers.
    /// </summary>
    [SpecialName]
    public static unsafe void Assign(AcGeMatrix3d* t, AcGeMatrix3d* @as)
    {
        Module1.ec(t, @as);
    }
}

namespace PointCloudModel
{
    public class CManagedModel
    {
        /// <summary>
        /// A null assignment is ignored and leaves the previous name, so the value stays null only
        /// if it was never set; string.Copy stores a separate string instance.
        /// </summary>
        public string Name
        {
            get { return m_pName; }
            set { if (value != null) m_pName = string.Copy(value); }
        }

        /// <summary>
        /// Follows the same rule as Name: null is ignored, and any other value is copied.
        /// </summary>
        public string Path
        {
            get { return m_pPath; }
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
        /// <summary>
        /// Held per instance; it is false until SetIsInImportationMgd changes it.
        /// </summary>
        private bool m_isInImportation;

        public CLoader()
        {
            m_isInImportation = false;
        }

        /// <summary>
        /// Maps the flag to 1 or 0 so callers receive the state as a ushort rather than a bool.
        /// </summary>
        public ushort GetIsInImportationMgd()
        {
            if (m_isInImportation)
                return 1;

            return 0;
        }

        /// <summary>
        /// MarshalAs U1 marshals the bool as one byte; the method always reports 1.
        /// </summary>
        public ushort SetIsInImportationMgd([MarshalAs(UnmanagedType.U1)] bool val)
        {
            m_isInImportation = val;
            return 1;
        }

        /// <summary>
        /// Writes a static field of Module1, so the mode is shared by all CLoader instances rather
        /// than stored in this one.
        /// </summary>
        public ushort SetDialogSaveRamMgd([MarshalAs(UnmanagedType.U1)] bool mode)
        {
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

        /// <summary>
        /// Holds the single instance; it stays null until the first GetInstance call and again
        /// after DestroyInstance.
        /// </summary>
        private static CRenderer m_pRenderer = null;

        /// <summary>
        /// Creates the instance lazily on the first call and returns that same object on later
        /// calls.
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
        /// Finalizes the current instance directly and clears the field, so the next GetInstance
        /// call builds a new renderer; it returns 1 whether or not an instance existed.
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
        /// <summary>
        /// Created by a field initializer, so the handle exists before the constructor body runs
        /// and lives as long as this wrapper.
        /// </summary>
        private readonly PointCloudEngine.PcSelector m_selector = Module1.NewSelector();

        public CSelector()
        {
        }

        public string SelectEntityMgd() { return Module1.SelectorEntity(m_selector); }
        /// <summary>
        /// Passes the selector's Model, unlike the other calls here, which pass the selector
        /// itself.
        /// </summary>
        public ushort RefreshMgd() { return Module1.Refresh(m_selector.Model); }
        public string[] GetSelectionNameMgd(string modelName) { return Module1.GetSelectionNames(modelName); }
        public ushort SaveSelectionMgd() { return Module1.SaveSelection(m_selector); }
        public ushort Set3PointPlaneMgd(int box) { return Module1.Set3PointPlane(m_selector, box); }
        public ushort SetActiveBoxMgd(int box) { return Module1.SetActiveBox(m_selector, box); }
        public ushort SetBoxNewOriginMgd(int box, int value, double range) { return Module1.SetNewOrigin(m_selector, box, value, range); }
        public ushort SetDialogOnOffSelectionMgd([MarshalAs(UnmanagedType.U1)] bool on) { return Module1.SetOnOff(m_selector, on); }
        public ushort SetThicknessMgd(int box, double thickness) { return Module1.SetThickness(m_selector, box, thickness); }
        public ushort SetTrackBarBoxMgd(int box, int value, double range) { return Module1.SetTrackBar(m_selector, box, value, range); }

        /// <summary>
        /// Calls only Module1.ea and does not release m_selector.
        /// </summary>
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
        /// <summary>
        /// Stays null until CreateRoTransMatrixMgd allocates it; AddEnt2CadMgd passes it on even
        /// while it is still null.
        /// </summary>
        public unsafe AcGeMatrix3d* _cur_matrix;
        /// <summary>
        /// Name of the cloud that every per-model call below uses; it starts empty and is changed
        /// only by SelectEntityDataMgd.
        /// </summary>
        private string m_model = "";

        public unsafe CSetter()
        {
            _cur_matrix = null;
        }

        /// <summary>
        /// Returns whatever Module1.SelectCloud gives, but stores it only when it is not empty, so
        /// a cancelled or empty pick keeps the previously selected model.
        /// </summary>
        public string SelectEntityDataMgd()
        {
            string name = Module1.SelectCloud();
            if (name != "")
                m_model = name;
            return name;
        }

        public ushort RefreshMgd() { return Module1.Refresh(m_model); }
        public ushort ResetSelectionMgd() { return Module1.ResetSelection(m_model); }
        public string GetModelPathMgd() { return Module1.GetModelPath(m_model); }
        /// <summary>
        /// Settings use fixed slot indices: 0 dynamic zoom, 1 view mode, 2 point color, 3 triangle
        /// color, 4 maximum points in the viewport; the getters read the same slots back.
        /// </summary>
        public ushort SetDynamicZoomMgd([MarshalAs(UnmanagedType.U1)] bool zoom) { return Module1.SetSetting(m_model, 0, zoom ? 1 : 0); }
        /// <summary>
        /// Any nonzero stored value reads as true, so a stored value of 1 from SetDynamicZoomMgd
        /// comes back as true.
        /// </summary>
        public bool GetDynamicZoomMgd() { return Module1.GetSetting(m_model, 0) != 0; }
        /// <summary>
        /// The enum is widened to long for storage; for example, kAll is stored as 2 and cast back
        /// to kAll by GetPointTriModeMgd.
        /// </summary>
        public ushort SetPointTriModeMgd(CommonStructMgd.CloudViewMode mode) { return Module1.SetSetting(m_model, 1, (long)mode); }
        public CommonStructMgd.CloudViewMode GetPointTriModeMgd() { return (CommonStructMgd.CloudViewMode)Module1.GetSetting(m_model, 1); }
        public ushort SetPointColorMgd(CommonStructMgd.CloudColorMode mode) { return Module1.SetSetting(m_model, 2, (long)mode); }
        public CommonStructMgd.CloudColorMode GetPointColorMgd() { return (CommonStructMgd.CloudColorMode)Module1.GetSetting(m_model, 2); }
        public ushort SetTriangleColorMgd(CommonStructMgd.CloudColorMode mode) { return Module1.SetSetting(m_model, 3, (long)mode); }
        public CommonStructMgd.CloudColorMode GetTriangleColorMgd() { return (CommonStructMgd.CloudColorMode)Module1.GetSetting(m_model, 3); }
        /// <summary>
        /// The uint widens to long on the way in and is cast back to uint on the way out.
        /// </summary>
        public ushort SetMaxNumPointsInsideVportMgd(uint num) { return Module1.SetSetting(m_model, 4, num); }
        public uint GetMaxNumPointsInsideVportMgd() { return (uint)Module1.GetSetting(m_model, 4); }
        public string[] GetSelectionNameMgd(string modelName) { return Module1.GetSelectionNames(modelName); }
        public ushort SetNullSelectionMgd() { return Module1.SetNullSelection(m_model); }
        public ushort ActivateSelectionMgd(string name) { return Module1.ActivateSelection(m_model, name); }
        public ushort ModifySelectionNameMgd(string oldName, string newName) { return Module1.RenameSelection(m_model, oldName, newName); }
        public ushort WriteASCIISelectionMgd(string fileName) { return Module1.WriteSelection(m_model, fileName); }

        public ushort GetPixFromWcsMgd(double horFrom, double vertFrom, double horPerPixel, double vertPerPixel, double[] laser1, double[] laser2, double[] sta, int imgWidth, ref int x, ref int y)
        {
            return Module1.GetPixFromWcs(horFrom, vertFrom, horPerPixel, vertPerPixel, laser1, laser2, sta, imgWidth, ref x, ref y);
        }

        public ushort GetLocalPtFromzfsMgd(int pixel, int line, string zfsFile, double[] point)
        {
            return Module1.GetLocalPtFromZfs(pixel, line, zfsFile, point);
        }

        /// <summary>Georeferences the selected cloud.</summary>
        public unsafe ushort SetPC_RotTranslaMgd(double horFrom, double[] laser1, double[] laser2, double[] sta, double[] target)
        {
            // The matrix lives on the stack for this call only and is filled by RoTransMatrix
            // before Transform applies it to the current model.
            AcGeMatrix3d matrix;
            Module1.RoTransMatrix(horFrom, laser1, laser2, sta, target, &matrix);
            return Module1.Transform(m_model, &matrix);
        }

        public ushort SetGeoRefinement2(double[] localPoint, double[] sta, string zfsFile)
        {
            return Module1.GeoRefinement(m_model, localPoint, sta);
        }

        /// <summary>Keeps the station rototranslation that AddEnt2CadMgd applies with useStaPoints.</summary>
        public unsafe ushort CreateRoTransMatrixMgd(double horFrom, double[] laser1, double[] laser2, int pixel, int line, double[] sta, double[] target)
        {
            // The native matrix is allocated once and reused, so repeated calls overwrite the same
            // matrix rather than allocating new ones.
            if (_cur_matrix == null)
                _cur_matrix = (AcGeMatrix3d*)Module1.NewMatrix();
            Module1.RoTransMatrix(horFrom, laser1, laser2, sta, target, _cur_matrix);
            return 1;
        }

        public unsafe ushort AddEnt2CadMgd(int pixel, int line, string zfsFile, int cmd, int applyMatrix, int ximg, int yimg, double[] point)
        {
            return Module1.AddEnt2Cad(m_model, _cur_matrix, pixel, line, zfsFile, cmd, applyMatrix, point);
        }

        /// <summary>
        /// Calls Module1.ep first and then frees the stored matrix.
        /// </summary>
        public unsafe void Dispose()
        {
            Module1.ep();

            AcGeMatrix3d* _ptr = _cur_matrix;
            if (_ptr != null)
            {
                Module1.delete(_ptr);
                // Clearing the pointer keeps a second Dispose call from freeing the same matrix
                // twice and lets a later CreateRoTransMatrixMgd allocate a fresh one.
                _cur_matrix = null;
            }
        }
    }
}

namespace CommonStructMgd
{
    /// <summary>
    /// The numeric values are what the setting slots store, so the setter and getter casts depend
    /// on them staying fixed.
    /// </summary>
    public enum CloudViewMode { kNoTexture = 0, kNoPoints = 1, kAll = 2 }
    public enum CloudColorMode { kFromLayer = 0, kFromFile = 1 }
}

namespace PointCloudTriangulator
{
    public class CTriangulator
    {
        public CTriangulator()
        {
        }

        /// <summary>
        /// Unlike CSetter, it keeps no model name and returns the picked name directly, including
        /// an empty one.
        /// </summary>
        public string SelectEntityDataMgd() { return Module1.SelectCloud(); }

        public string[] GetSelectionNameMgd(string modelName) { return Module1.GetSelectionNames(modelName); }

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

        /// <summary>
        /// Forwards the model name and the list of selection names to Module1.Triangulate
        /// unchanged.
        /// </summary>
        public ushort TriangulateSelectionMgd(string modelName, System.Collections.ArrayList selectionNames)
        {
            return Module1.Triangulate(modelName, selectionNames);
        }

        public ushort DestroyTriangulateSelectionMgd(string modelName, System.Collections.ArrayList selectionNames)
        {
            return Module1.DestroyTriangulation(modelName);
        }
    }
}

/// <summary>
/// This and the following structs declare one private field but set an explicit Size, so sizeof and
/// pointer arithmetic use the reserved byte count; no shown member reads their fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AcApDocManager
{
    private long m_data;

    /// <summary>
    /// Nested inside AcApDocManager and reserves 64 bytes; CLSCompliant(false) marks it as outside
    /// the Common Language Specification.
    /// </summary>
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

/// <summary>
/// Reserves 4 bytes, backed by a single int field rather than a long.
/// </summary>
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
