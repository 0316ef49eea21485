/*
 * Lists the stages and end states of a render job.
 */
namespace Autodesk.AutoCAD.WebServices.CloudRender.Data
{
    public enum RenderJobStatus
    {
        Created,
        Converting,
        Uploading,
        Rendering,
        /// <summary>
        /// Numbering restarts at 10, so Failed is 11, Cancelled 12 and UserLoggedOut 13.
        /// </summary>
        Completed = 10,
        Failed,
        Cancelled,
        UserLoggedOut,
    }
}
