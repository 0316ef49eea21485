/*
 * Declares the delegate type for handlers that receive ImageSelectorEventArgs from a sender.
 */
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public delegate void ImageSelectorEventHandler(object sender, ImageSelectorEventArgs isea);
}
