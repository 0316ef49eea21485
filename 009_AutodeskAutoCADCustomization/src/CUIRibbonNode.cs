using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;
