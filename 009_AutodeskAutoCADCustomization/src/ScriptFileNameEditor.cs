using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Autodesk.AutoCAD.Customization
{
    // This class is used to edit script file name using open file dialog.
    // 
    public class ScriptFileNameEditor : FileNameEditor
    {
        /// <summary>
        /// Static, so only the first dialog in the session starts in the menu file's folder.
        /// </summary>
        private static bool initDialog = true;

        // Description:
        // Overridden method, custom dialog box to allow only
        // script files to be selected.
        //
        // Arguments:
        // openFileDialog - OpenFileDialog
        //
        // Return Value:
        // None
        //
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            openFileDialog.Filter = "SCR(*.scr)|*.SCR";
            openFileDialog.Title = LocalResources.GetString("DLG_Get_Script_File_Title");

            if ( initDialog )
            {
                // default directory to the current menu file.
                string scriptFilePath = ( ( Autodesk.AutoCAD.Interop.AcadPreferences )Autodesk.AutoCAD.ApplicationServices.Application.Preferences ).Files.MenuFile;
                if ( !Util.IsEmpty( scriptFilePath ) && scriptFilePath != "." )
                {
                    string file = scriptFilePath;
                    // Ordinal search for the last backslash strips the file name and leaves its
                    // directory.
                    int idx = scriptFilePath.LastIndexOf( "\\", StringComparison.Ordinal );
                    // With no backslash, or one only at index 0, the whole path is used as the
                    // directory.
                    if ( idx > 0 )
                    {
                        file = scriptFilePath.Remove( idx );
                    }

                    openFileDialog.InitialDirectory = file;
                }

                initDialog = false;
            }
        }
    }
}
