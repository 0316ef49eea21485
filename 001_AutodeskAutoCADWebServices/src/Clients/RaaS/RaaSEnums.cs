/*
 * Defines the status, render setting, worker, user, kernel and storage kinds; each enum uses zero
 * for its unknown member, so a default value reads as unknown.
 */
namespace Autodesk.AutoCAD.WebServices.Clients.RaaS
{
    public enum RaaSStatus
    {
        Unknown = 0,
        Queued,
        InProgress,
        Complete,
        Canceled,
        Error
    }

    public enum RaaSRenderSetting
    {
        Unkown = 0,
        Draft = 1,
    }
    public enum RaaSWorkerType
    {
        Unkown = 0,
        Neon,
        HS,
        HS_Thumb,
        BlueGlue,
        Acad,
    }

    public enum RaaSUserType
    {
        Unknown = 0,
        Neon = 1,
        HS = 2,
        /// <summary>
        /// Values are explicit and skip numbers: Acad converts to 5, not 3.
        /// </summary>
        Acad = 5,
    }
    public enum RaaSKernelType
    {
        Unknown = 0,
        RapidRT_Native = 2,
        RapidRT_PR = 3,
    }

    public enum RaaSStorageType
    {
        Unknown = 0,
        Nitrogen = 1,
        S3 = 2,
        NFS = 3,
    }
}
