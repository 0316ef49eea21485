/*
 * Checks the value typed for an image property and tells the user why a value was refused. An
 * empty value, a name that BitmapCache knows as a resource id, or a name that MenuPackage classes
 * as a resource image passes at once. Any other name must be resolved to a file by the host
 * services, and that file must be under 50 KB. A rejection shows the size dialog only when the
 * file was found but too large, and the invalid-name dialog in every other case.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Internal;
using System;
using System.Drawing;
using static Autodesk.AutoCAD.Internal.Utils;
using System.IO;

namespace Autodesk.AutoCAD.Customization
{
    // This class is used to validate image file name entered in Toolbar Image control.
    // It checks if the file exists and is not too large.
    //
    internal class ImageFileNameValidator : IValidator
    {
        // Description:
        // Overridden method to validate an EventArgs.
        //
        // Arguments:
        // e - EventArgs object.
        //
        // Return Value:
        // bool - true, if valid
        //
        bool IValidator.isValid(PropertySpecEventArgs e)
        {
            bool valid = false;
            bool isLarge = false;
            PropertySpecEventArgs args = e as PropertySpecEventArgs;
            if (args == null)
            {
                valid = false;
            }
            else
            {
                string value = args.Value as string;
                // Only names that pass neither test go on to the resource-type and file checks
                // below.
                valid = string.IsNullOrEmpty(value) || BitmapCache.HasResourceId(value);
                if (!valid)
                {
                    // When HostServices is null, a name that is not a resource stays invalid.
                    if ( MenuPackage.GetImageType(value) == MenuPackage.ImageType.Resource)
                    {
                        valid = true;
                    }
                    else if (CustomizationSection.HostServices != null)
                    {
                        // A null or empty result from FindFile means the name was not resolved, so
                        // the value is rejected.
                        string fullFileName = CustomizationSection.HostServices.FindFile(value);
                        valid = !string.IsNullOrEmpty(fullFileName);
                        if (valid)
                        {
                            try
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(fullFileName);
                                // 51200 bytes is 50 KB, and the test is strictly less than, so a
                                // file of exactly 51200 bytes is already too large.
                                valid = fileInfo.Length < 51200L;
                                if (!valid)
                                {
                                    isLarge = true;
                                }
                            }
                            catch
                            {
                                // An error while reading the length rejects the value without
                                // setting isLarge, so the invalid-name dialog is shown.
                                valid = false;
                            }
                        }
                    }
                }
            }
            if (!valid)
            {
                if (isLarge)
                {
                    Autodesk.Windows.TaskDialog.CreateFromFile( AcadTaskDialogs.Source(), "CUI.IconSizeTooLarge" ).Show( Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle );
                }
                else
                {
                    Autodesk.Windows.TaskDialog.CreateFromFile( AcadTaskDialogs.Source(), "CUI.ImageNameInvalid" ).Show( Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle );
                }
            }
            return valid;
        }
    }
}
