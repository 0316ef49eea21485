using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using static Autodesk.AutoCAD.Internal.Utils;

namespace Autodesk.AutoCAD.Customization
{
    // This class is used to edit icon file name using open file dialog.
    // 
    public class ImageFileNameEditor : FileNameEditor
    {
        /// <summary>
        /// Static, so it is shared by every instance of this editor; the preference override
        /// applies only to the first dialog opened in the session.
        /// </summary>
        private static bool initDialog = true;

        // Description:
        // Overridden method, custom dialog box to allow only
        // icon files to be selected.
        //
        // Arguments:
        // openFileDialog - OpenFileDialog
        //
        // Return Value:
        // None
        //
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            openFileDialog.Filter = LocalResources.GetString("DLG_Get_Image_File_Filter");
            openFileDialog.Title = LocalResources.GetString("DLG_Get_Image_File_Title");
            // Default start folder, used every time unless the custom icon path preference
            // replaces it on the first opening.
            openFileDialog.InitialDirectory = IconFilePath();

            // Only the first dialog is seeded from preferences; later dialogs keep the icon folder
            // default set just above.
            if (initDialog)
            {
                Autodesk.AutoCAD.Interop.AcadPreferences preferences = (Interop.AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;
                // dialog is going to start from the last value we used
                if (
                    !Util.IsEmpty(preferences.Files.CustomIconPath) &&      /* custom icon path is specified and is not empty */
                    preferences.Files.CustomIconPath != ".")                /* custom icon path is not current directory */
                {
                    // use Files.CustomIconPath first to set the browse location
                    openFileDialog.InitialDirectory = preferences.Files.CustomIconPath;
                }
                // reset it so we do not do this every time
                initDialog = false;
            }
        }
    }
}
