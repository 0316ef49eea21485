/*
 * Looks up embedded resources by name and falls back to a second resource set when the first has
 * no entry. It also builds 32-bit image lists whose images come from packaged .tif files or,
 * failing that, from icon resources.
 */
using System;
using System.Resources;
using System.Globalization;
using Autodesk.Windows.Forms;
using System.Drawing;

namespace Autodesk.AutoCAD.Customization
{
	internal class GlobalResources
	{
		//The following static variables are used in the static method GetObject
		static ResourceManager rm_;

		public static object GetObject(string name)
		{
			// The manager is created on first use and then shared by every later call.
			if (rm_ == null)
			{
				rm_ = new ResourceManager(typeof(GlobalResources) ); 
			}

			object result = rm_.GetObject(name, CultureInfo.InvariantCulture);
			if (result == null)
			{
				result = GlobalResources2.GetObject(name);
			}

			return result;
		}

		public static Bitmap GetImage(string name)
		{
            return AdaptiveImage.Bitmap(new Uri(FormattableString.Invariant($"pack://application:,,,/AcCustomize;component/Resources/{name}.tif")));
		}


        public static System.Windows.Forms.ImageList GetImageList(System.ComponentModel.IContainer container, params string[] name)
        {
            System.Windows.Forms.ImageList imgList = container == null ? new System.Windows.Forms.ImageList() : new System.Windows.Forms.ImageList(container);
            imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // The image size is 16x16, scaled by the system scale factor.
            imgList.ImageSize = Autodesk.Windows.Forms.ScaleFactorExtensions.Scale(Autodesk.Windows.ScaleFactor2D.System, new System.Drawing.Size(16, 16));

            foreach (string name2 in name)
            {
                try
                {
                    imgList.Images.Add(GlobalResources.GetImage(name2));
                }
                catch (System.IO.IOException)
                {
                    System.Drawing.Icon icon = GlobalResources.GetObject(name2) as System.Drawing.Icon;
                    if (icon != null)
                    {
                        imgList.Images.Add(icon);
                        icon.Dispose();
                    }
                }
            }

            return imgList;
        }
	}
}
