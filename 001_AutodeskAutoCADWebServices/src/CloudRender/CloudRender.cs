/*
 * Declares the handler signature for events that carry RenderJobEventArgs.
 */
namespace Autodesk.AutoCAD.WebServices.CloudRender
{
    public delegate void RenderJobEventHandler(object sender, RenderJobEventArgs e);
}
