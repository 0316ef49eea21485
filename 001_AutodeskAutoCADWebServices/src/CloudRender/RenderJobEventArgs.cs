/*
 * An empty event-argument type for cloud render job events.
 */
using System;

namespace Autodesk.AutoCAD.WebServices.CloudRender
{
    public class RenderJobEventArgs : EventArgs
    {
    }
}
