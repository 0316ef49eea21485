using System;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Drawing;
using Autodesk.AutoCAD.ApplicationServices.Core;


namespace Autodesk.AutoCAD.Customization


{
    /// <summary>
    /// APIs related to customize CUI
    /// </summary>
    public class CustomizationAPI
    {
       /// <summary>
       ///  This class facilitate the access of CUI APIs from the COM client
       ///  App residing AcCustomizationObjects.rll 
       /// </summary>
        internal class CustomizationBridge : IAcCustomization
        {
 
            /// <summary>
            /// Add a partial menu file to the Main menu file
            /// </summary>
            /// <param name="fileIn">
            /// The source CUIS/CUIX/MNS/MNU file to be added to the main file.
            /// </param>
            /// <returns>
            /// The CUIX/MNC file if loading of file successful.
            /// </returns>
            public string AddPartialMenu ( string fileIn)
            {
                string strFileToLoad = fileIn;
                string strExtension = Path.GetExtension (fileIn);

                // A path with no extension or the compiled extension is swapped for its
                // source-extension sibling. If that file does not exist, the template-extension
                // sibling is used instead, and the check below verifies it exists.
                if (strExtension == null || strExtension.Length == 0 || string.Compare(strExtension, CustomizationSection.EXTENSION_COMPILED, true, CultureInfo.InvariantCulture) == 0)
                { // if the fileIn is a CUI or MNC file, convert it to a CUIS file
                    strFileToLoad = Path.ChangeExtension(fileIn, CustomizationSection.EXTENSION_SOURCE);

                    if (File.Exists(strFileToLoad) == false)
                    { // no CUIS file exists, try MNS file
                        strFileToLoad = Path.ChangeExtension (fileIn, CustomizationSection.EXTENSION_TEMPLATE);
                    }

                }

                // A null return tells the native caller that nothing was added.
                if (File.Exists (strFileToLoad) == false)
                    return null;

                // AddPartialMenu function doesn't take in an OPC file. So
                // Unwrap the OPC file to get the cui or cuix file inside.
                if(0 != string.Compare(strExtension, CustomizationSection.EXTENSION_OPC,
                    true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // The file is opened as a Document and its CUIFileName is used, so the path
                    // loaded below can differ from fileIn.
                    Document fileInDoc = new Document(strFileToLoad);
                    strFileToLoad = fileInDoc.CUIFile.CUIFileName;
                }

                if (strFileToLoad == null)
                    return null;

                // Load the source menu into Document
                Document doc = new Document(ExtensionApplication.MainCUIPath);

                if (doc != null)
                {
                    // If AddPartialMenu fails, the main file is not saved and null is returned.
                    if (false == doc.CUIFile.AddPartialMenu(strFileToLoad))
                    {
                        return null;
                    }

                    // save the changes by calling Save method, which writes out the modified UI to a CUIS file
                    doc.Save();
                }

                // The partial file's path is returned, not the main file's path.
                return strFileToLoad;
            }

            /// <summary>
            /// Remove a partial menu file
            /// </summary>
            /// <param name="fileIn">partial menu file to be removed</param>
            public void RemovePartialMenu ( string fileIn)
            {
                // With no main file path set, this does nothing.
                if (ExtensionApplication.MainCUIPath == null || ExtensionApplication.MainCUIPath == string.Empty) 
                    return;

                // Load the source menu into Document
                Document doc = new Document(ExtensionApplication.MainCUIPath);
                if (doc != null)
                {
                    doc.CUIFile.RemovePartialMenu(fileIn, null);

                    // save the changes by calling Save method, which writes out the modified UI to a CUIS file
                    doc.Save();
                }
            }
            
            /// <summary>
            /// Only FileSaveException is caught here and shown as an alert; any other exception
            /// propagates to the caller.
            /// </summary>
            private void saveDoc(Document doc)
            {
                try
                {
                    // save the changes by calling Save method, which writes out the modified UI to a CUIS file
                    doc.CUIFile.Save();
                }
                catch (FileSaveException fsEx)
                {
                    MainForm.ShowAlert (fsEx.Message);
                }
            }

            /// <summary>
            /// Convert a MNU file to a CUIX file
            /// </summary>
            /// <param name="fileIn">MNU file to be converted to a CUIS file</param>
            /// <param name="bShowMsgBox">true to show message box if there are warnings</param>
            /// <returns>the saved file path</returns>
            public string ConvertMainMenu(string fileIn, bool bShowMsgBox)
            {
                string strExtension = Path.GetExtension (fileIn);
                // A file with the OPC extension is returned unchanged, without loading or saving.
                if (string.Compare(strExtension, CustomizationSection.EXTENSION_OPC, true, CultureInfo.InvariantCulture) == 0)
                {
                    return fileIn;
                }

                string strMainMenuPath = fileIn;

                // This uses the same source-then-template fallback as AddPartialMenu.
                if (strExtension == null || strExtension.Length == 0 || string.Compare(strExtension, CustomizationSection.EXTENSION_COMPILED, true, CultureInfo.InvariantCulture) == 0)
                { // if the fileIn is a CUI or MNC file, convert it to a CUIS file
                    strMainMenuPath = Path.ChangeExtension(fileIn, CustomizationSection.EXTENSION_SOURCE);

                    if (File.Exists(strMainMenuPath) == false)
                    { // no CUIS file exists, try MNS file
                        strMainMenuPath = Path.ChangeExtension (fileIn, CustomizationSection.EXTENSION_TEMPLATE);
                    }

                }

                if (File.Exists(strMainMenuPath) == false)
                    strMainMenuPath = null;
                else
                {
                    try
                    {
                        // Load the source menu into Document
                        // display a message about warnings(from converting menu) to users
                        Document doc = new Document(strMainMenuPath, false, bShowMsgBox);
                        // CUIFileName is read only after Save, because the name that was written
                        // is what gets returned.
                        doc.CUIFile.Save(true);

                        strMainMenuPath = doc.CUIFile.CUIFileName;
                    }
                    catch (FileSaveException fsEx)
                    {
                        // Any failure returns null. The message goes to a dialog, or, when
                        // bShowMsgBox is false, to the active document's command line.
                        strMainMenuPath = null;
                        if (bShowMsgBox)
                            MainForm.ShowAlert (fsEx.Message);
                        else
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage (fsEx.Message);
                    }
                    catch (FileOpenException foEx)
                    {
                        strMainMenuPath = null;
                        if (bShowMsgBox)
                            MainForm.ShowAlert (foEx.Message);
                        else
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage (foEx.Message);

                    }
                }

                return strMainMenuPath;
            }

            /// <summary>
            /// Start updating for configWorkSpaces
            /// </summary>
            /// <returns>handle to the support wrapper, not the 
            /// document. This handle is passed to subsequent functions. Returns 0 if failed</returns>
            public IntPtr startWorkspaceConfigRoot()
            {
               Document doc = new Document(ExtensionApplication.MainCUIPath);
               // On failure no handle is allocated, so the zero return needs no matching end call.
               if (false == doc.CUIFile.startWorkspaceConfigRoot())
                    return new IntPtr(0);

               // GCHandle.Alloc keeps the CustomizationSection alive while native code holds only
               // the IntPtr. The value is an opaque handle, not an object address. The caller owns
               // it and must pass it to exactly one endWorkspaceConfigRoot, which frees it.
               return (IntPtr)GCHandle.Alloc (doc.CUIFile);
            }
            
            /// <summary>
            /// End updating for configWorkSpaces
            /// </summary>
            /// <param name="ipCustWrap">Pointer to customization wrapper which is passed to subsequent functions. This pointer was returned from startWorkspaceConfigRoot</param>
            /// <param name="bFullSave"> operation settings for saving configuration
            ///    full save vs modification 
            /// </param>
            /// <returns>0 if processing completed, -1 if there is a problem</returns>
            public int endWorkspaceConfigRoot( IntPtr ipCustWrap,
                                                     int bFullSave )
            {
                // A zero handle is rejected before the GCHandle cast. The assert fires in builds
                // where Trace is enabled, and -1 is returned.
                if (ipCustWrap == IntPtr.Zero)
                {
                    Trace.Assert(false, "ipCustWrap == IntPtr.Zero");
                    return -1;
                }

                // This must be a handle from startWorkspaceConfigRoot that has not yet been freed.
                GCHandle hNew = (GCHandle)ipCustWrap;

                CustomizationSection cui = (CustomizationSection)hNew.Target;
                // The target is already held in cui, so freeing the handle here does not stop the
                // save below. From this point the IntPtr is dead for the caller, whatever this
                // method returns.
                hNew.Free();
                
                try
                {
                    // A nonzero bFullSave means a full Save; zero saves only the modifications.
                    if (bFullSave != 0)
                        cui.Save();
                    else
                        cui.SaveModifications();
                }
                catch (FileSaveException fsEx)
                {
                    // The handle is already freed on this path. Saving again needs a fresh
                    // startWorkspaceConfigRoot.
                    MainForm.ShowAlert (fsEx.Message);
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Add a workspace to configWorkspaces
            /// </summary>
            /// <param name="ipCustWrap">Pointer to customization wrapper which is passed to subsequent functions. This pointer was returned from startWorkspaceConfigRoot</param>
            /// <param name="name">name of the workspace</param>
            /// <param name="display">true if Workspace should be displayed in the Workspace list, false if hidden</param>
            /// <param name="myWorkspaceFlag">Identifies a custom workspace created by user</param>
            /// <returns>0 if processing completed, -1 if there is a problem</returns>
            public int addWorkspaceConfig(IntPtr ipCustWrap,  string name, bool display,
                                                bool myWorkspaceFlag )
            {
                // The handle is only borrowed and never freed here. The same handle serves every
                // addWorkspaceConfig call until endWorkspaceConfigRoot.
                if ( ((CustomizationSection)((GCHandle)ipCustWrap).Target).
                         UpdateWorkspaceConfig(name, display, myWorkspaceFlag) == false )
                    return -1;
                
                return 0;
            }

            /// <summary>
            /// Begin the updating process on a workspace by passing in attributes of the workspace. 
            /// </summary>
            /// <remarks>
            /// After calling this function, call the configWorkspaces member functions addESW,
            /// addToolbar, and addPop for all menu groups either to add more into the CUI file or
            /// to modify the existing components. Next, call endUpdateWorkspace to notify the CUI object model 
            /// that all updating actions are complete.
            /// </remarks>
            /// <param name="Name">name of the workspace</param>
            /// <param name="UID">UID of the workspace</param>
            /// <param name="scrollBars"> display status of the scroll bars within the AutoCAD application</param>
            /// <param name="screenMenus">display status of the AutoCAD big button menu board (see the screenMenu system variable)</param>
            /// <param name="layoutModelTabs">display status of the layout model tabs to be displayed in the AutoCAD editor</param>
            /// <param name="startOn">command to execute after loading the workspace; can be a pull-down menu or pop-up menu defined in the main menu</param>
            /// <param name="statusBar">display status of the status bar in the AutoCAD editor (see the ststusBarm system variable)</param>
            /// <param name="navigationBar">Specifies if the navigation bar appears while in the editor (1) or not (0)</param> 
            /// <param name="menuBar">display status of the menu bar at the top of the AutoCAD application window when the RIBBON command is not active (see the menuBarm system variable)</param> 
            /// <param name="script">path name to a script file. This script is run whenever the this workspace is initialized.
            /// A semicolon must be used to separate multiple scripts.  If lisp functions are required,
            /// see the general information on lisp read above</param>
            /// <returns>Pointer to customization wrapper if a new workspace is successfully added or an existing one is updated. This pointer value should be passed to 
            /// the corresponding addESW, addToolbar, addPop and EndWorkspace functions.</returns>
            /// <returns>all 0 and null string */ value will be returned in case of error.</returns>
            public IntPtr StartWorkspace (string Name, 
                                            string UID, 
                                            string scrollBars, 
                                            string screenMenus, 
                                            string layoutModelTabs, 
                                            string startOn, 
                                            string statusBar, 
                                            string navigationBar, 
                                            string menuBar, 
                                            string script)
            {
                // create a customization file object, which wraps the XML structure of the UI
                Document doc = new Document (ExtensionApplication.MainCUIPath);

                // UpdateWorkspace either updates a workspace or creates one. When it returns null,
                // no handle is allocated and zero is returned.
                Workspace ws = doc.CUIFile.UpdateWorkspace ( Name, UID, scrollBars, screenMenus, layoutModelTabs, startOn, statusBar, navigationBar, menuBar, script);

                // The handle returned here must be passed to the AddESW, AddToolbar and AddPopMenu
                // calls, then freed by one EndWorkspace.
                if (ws != null)
                    return (IntPtr)GCHandle.Alloc (doc.CUIFile);

                return new IntPtr(0);
            }

            /// <summary>
            /// to indicate to the CUI object model that all operations to add
            /// and/or update the workspace are complete in a menugroup are complete including the
            /// creation of all sub-objects.
            /// </summary>
            /// <param name="ipCustWrap">Pointer to an object that wraps a customizatio object model. The value must be obtained first from calling StartWorkspace</param>
            /// <returns>
            /// S_OK is returned if the input is valid, else</returns>
            public int EndWorkspace ( IntPtr ipCustWrap)
            {
                // EndWorkspace always frees the handle, even when it returns -1. Callers must not
                // use it afterwards.
                GCHandle hNew = (GCHandle)ipCustWrap;

                CustomizationSection cui = (CustomizationSection)hNew.Target;
                hNew.Free();

                try
                {
                    // A false result and a FileSaveException both fall through to -1.
                    if (cui.UpdateWorkspaceComplete() == true)
                        return 0; //S_OK;
                }
                catch (FileSaveException fsEx)
                {
                    MainForm.ShowAlert (fsEx.Message);
                }

                return -1; // E_FAIL;
            }

            /// <summary>
            /// Begin the updating process on a ESW by passing in attributes of the ESW. This is func should be called before
            /// the call of EndWorkspace(). If the ESW exists, update its properties; otherwise, create a new ESW.
            /// </summary>
            /// <param name="ipCustWrap">Pointer to workspace </param>
            /// <param name="Name">Name of the ESW</param>
            /// <param name="UID">UID of the ESW</param>
            /// <param name="display">display status of the docking window</param>
            /// <param name="dockFloat">Indicates if the docking window can be float or dock</param> 
            /// <param name="allowDock">Indicates the orientation in which this docking window can dock</param>
            /// <param name="autoHide">Indicates the state of the docking window - auto hide or always show</param>
            /// <param name="useTransparency">The docking window uses transparency when it has lost focus</param>
            /// <param name="transparencyAmount">The amount of transparency used by the docking window</param>
            /// <param name="orientation">Identifies if the window is floating, docking horizontal or docking vertical</param>
            /// <param name="float_x"> screen x coordinate when in the floating state</param>
            /// <param name="float_y"> screen y coordinate when in the floating state</param>
            /// <param name="float_dx">width of the docking window when in the floating state</param>
            /// <param name="float_dy">height of the docking window when in the floating state</param>
            /// <param name="dock_x">screen x coordinate when in the docking state</param>
            /// <param name="dock_y">screen y coordinate when in the docking state</param>
            /// <param name="dock_dx">width of the docking window when in the docking state</param>
            /// <param name="dock_dy">height of the docking window when in the docking state</param>
            /// <param name="defaultGroup">Identifies the default docking group this window is a part of. This should match one of the AllowDock entries</param>
            /// <param name="className">Name of the COM class</param>
            /// <param name="commandName">Command to start the docking window</param>
            /// <param name="commandPosition">Default position of the docking group</param>
            /// <returns>return S_OK if the call succeeds, E_FAIL otherwise</returns>
            public int AddESW (IntPtr ipCustWrap, 
                                string Name, 
                                string UID, 
                                int display, 
                                string dockFloat, 
                                string allowDock, 
                                string autoHide, 
                                string useTransparency, 
                                int transparencyAmount, 
                                string orientation, 
                                int float_x, 
                                int float_y, 
                                int float_dx, 
                                int float_dy, 
                                int dock_x, 
                                int dock_y, 
                                int dock_dx, 
                                int dock_dy, 
                                string defaultGroup, 
                                string className, 
                                string commandName, 
                                int commandPosition)
            {
                // The handle is borrowed, not freed, so several AddESW calls can share it before
                // EndWorkspace.
                GCHandle hNew = (GCHandle)ipCustWrap;

                CustomizationSection cui = (CustomizationSection)hNew.Target;

                WorkspaceDockableWindow wsESW = cui.UpdateESW ( Name, UID, display, dockFloat, allowDock, autoHide,
                                                              useTransparency, transparencyAmount, orientation,
                                                              float_x, float_y, float_dx, float_dy, dock_x, dock_y,
                                                              dock_dx, dock_dy, defaultGroup, className, commandName, commandPosition);

                if ( wsESW == null)
                    return -1;
                
                return 0;
            }

            /// <summary>
            /// Begin the updating process on a toolbar by passing in attributes of the toolbar. This func should be called before
            /// the call of EndWorkspace(). If the toolbar exists in the workspace, update its properties; otherwise, create a new Toolbar.
            /// </summary>
            /// <param name="ipCustWrap">Pointer to workspace </param>
            /// <param name="UID">UID of the toolbar</param> 
            /// <param name="menuGroup">Menu group which owns the toolbar</param>
            /// <param name="pUID">parent UID. If no parent UID, should be an empty string</param> 
            /// <param name="display">display status of the toolbar</param>
            /// <param name="toolbarOrient">Indicate toolbar orientation: floating(0), docking horizontal(1) or docking vertical(2)</param>
            /// <param name="float_x">If the toolbar is floating, x coordinate of the toolbar</param>
            /// <param name="float_y">If the toolbar is floating, y coordinate of the toolbar</param>
            /// <param name="rows">Rows in the floating toolbar</param>
            /// <param name="dock_row">If the toolbar is docking, the dock_row value in CUI</param>
            /// <param name="dock_column">If the toolbar is docking, the dock_column value in CUI</param>
            /// <returns>return S_OK if the call succeeds, E_FAIL otherwise</returns>
            public int AddToolbar (IntPtr ipCustWrap, 
                                    string UID, 
                                    string menuGroup, 
                                    string pUID, 
                                    int display, 
                                    int toolbarOrient, 
                                    int float_x, 
                                    int float_y, 
                                    int rows, 
                                    int dock_row, 
                                    int dock_column)
            {
                // The handle is borrowed, not freed; EndWorkspace releases it.
                GCHandle hNew = (GCHandle)ipCustWrap;

                CustomizationSection cui = (CustomizationSection)hNew.Target;

                WorkspaceToolbar wsToolbar = cui.UpdateWSToolbar(UID, menuGroup, pUID, display, toolbarOrient, float_x, float_y, rows, dock_row, dock_column);

                if ( wsToolbar == null)
                    return -1;
               
                return 0;
            }

            /// <summary>
            /// Begin the updating process on a Shortcut Menu by passing in attributes of the pop-up menu. This func should be called before
            /// the call of EndWorkspace(). If the pop-up menu exists in the workspace, update its properties; otherwise, create a 
            /// new 
            /// Pop-up menu item.
            /// </summary>
            /// <param name="ipCustWrap">Pointer to workspace </param>
            /// <param name="UID">UID of the pop-up </param>
            /// <param name="menuGroup">menu gorup which owns the Shortcut Menu</param>
            /// <param name="pUID">UID of the parent of the Shortcut Menu</param>
            /// <param name="display">Display status of shortcut menu  </param>
            /// <returns>return S_OK if the call succeeds, E_FAIL otherwise</returns>
            public int AddPopMenu (IntPtr ipCustWrap, 
                                    string UID, 
                                    string menuGroup, 
                                    string pUID, 
                                    int display)
            {
                // The handle is borrowed, not freed; EndWorkspace releases it.
                GCHandle hNew = (GCHandle)ipCustWrap;

                CustomizationSection cui = (CustomizationSection)hNew.Target;

                WorkspacePopMenu wsPopMenu = cui.UpdateWSPop(UID, menuGroup, pUID, display);

                if (wsPopMenu == null)
                    return -1;

                return 0;

            }

            /// <summary>
            /// Save the workspace as a project (not supported)
            /// </summary>
            /// <param name="filename">filepath</param>
            public void SaveMenuAs (string filename)
            {
                // The exception crosses COM as a failure HRESULT.
                throw new NotImplementedException ("SaveMenuAs is not supported");
            }


            /// <summary>
            /// Add an image into the cache. 
            /// </summary>
            /// <remarks>
            /// The image pointed  can be a button image or a icon for the application, etc and can be referenced by name.
            /// If the resource ID or IDs are provided, AutoCAD will load images from current application icresource with the IDs.
            /// If the resource ID==resource id of the image strip with compound images, AutoCAD will load images from the current
            /// application resource automatically. IDs need to be specified otherwise.
            /// </remarks>
            /// <param name="hBitmap">The handle of the imagepointed</param>
            /// <param name="resID">the unique resource id</param>
            public void AddImage (int hBitmap, string resID)
            {
                // There are three cases. With a resID and no bitmap, only the resource id is
                // registered. With both, the bitmap is cached under resID. With a bitmap and no
                // resID, it is treated as a whole strip. A null resID with a zero bitmap does
                // nothing.
                if (resID != null  && hBitmap == 0)
                { // the resource id of the image strip with compound images
                    BitmapCache.AddResourceId (resID );
                }
                else if (resID != null && hBitmap != 0)
                {
                   // The image pointed  can be a button image or a icon for the application etc and can be referenced by name
                    BitmapCache.AddImage ( Image.FromHbitmap ( (IntPtr)hBitmap), resID);
                }
                else if (hBitmap != 0 && resID == null)
                { // if no resource id, add image into the cache with auto generated resource id,
                  // and send the resource id back to the app.
                    TransferImage (hBitmap);
                }

            }

            /// <summary>
            /// Allow the user to customize toolbar buttons.
            /// </summary>
            /// <param name="menuGrp">name of the menu group</param>
            /// <param name="tbUID">Universal ID of a toolbar</param>
            public void CustomizeToolbar (string menuGrp, string tbUID)
            {
                MainForm.InitForCustomizeToolbar ( menuGrp,  tbUID);
            }


          /// <summary>
          /// Allow the user to customize the tool palettes
          /// </summary>
            public void CustomizeToolpalettes()
            {
                MainForm.InitForCustomizeToolpalettes();
            }



           /// <summary>
           /// Open the current MainMenu
           /// </summary>
           /// <returns>the document that is opened</returns>
            private Document openMainCuiDoc()
            {
               return new Document( ExtensionApplication.MainCUIPath);
            }

           /// <summary>
           /// Delete a workspace from the CUI object model
           /// </summary>
           /// <param name="workspaceName">the name of the workspace to be deleted</param>
           /// <returns>return 1 if the call succeeds otherwise 0</returns>
            public int DeleteWorkspace(  string workspaceName)
            {
                // Every exception is swallowed, so the COM caller sees only 1 or 0, never an
                // exception.
                try
                {
                    Document doc = openMainCuiDoc();
                    
                    // If the document or its CUIFile is null, 0 is returned and nothing is saved.
                    if ( doc == null || doc.CUIFile == null)
                        return 0; // we can't modify this CUI document
                
                    doc.CUIFile.deleteWorkspace(workspaceName);
                    doc.Save();
                    
                    return 1;
                }
                catch ( Exception )
                {
                }
                
                return 0;
            }
            

            /// <summary>
            /// Rename a workspace from the CUI object model
            /// </summary>
            /// <param name="oldName">the old name</param>
            /// <param name="newName">the new name</param>
            /// <returns>return 1 if the call succeeds otherwise 0</returns>
            public int RenameWorkspace( string oldName, 
                                        string newName )
            {
                // Every exception is swallowed, so the COM caller sees only 1 or 0.
                try
                {
                    Document doc = openMainCuiDoc();
                    
                    if ( doc == null || doc.CUIFile == null)
                        return 0; // we can't modify this CUI document
                
                    doc.CUIFile.renameWorkspace(oldName, newName);
                    doc.Save();
                    
                    return 1;
                }
                catch ( Exception )
                {
                }
                
                return 0;
            }
            
            /// <summary>
            /// Add an image into the cache. 
            /// </summary>
            /// <remarks>
            /// This function is used to add an image strip of all the CUI images in 
            /// MenuWizard. The image strips contain all the buttons in Autocad used in 
            /// Customize UI. The strip will be added into the cache as  it is and access to 
            /// an individual image button is available through the CUI object model
            /// </remarks>
            /// <param name="hBitmap">image strip, instead of an individual image</param>
            public void TransferImage (int hBitmap)
            {
                    // image strip, not individual image
                    BitmapCache.AddImageStrip ( Image.FromHbitmap ( (IntPtr)hBitmap));
            }


           /// <summary>
           /// Move button on the toolbar to another slot
           /// </summary>
           /// <param name="groupName">the group the toolbar belongs to</param>
           /// <param name="toolbarId">tool bar id of the tool bar containing the buttons</param>
           /// <param name="index">the index of the button to be moved</param>
           /// <param name="destIndex">the destination index to be moved to</param>
            public void MoveToolbarButton(string groupName, string toolbarId, int index, int destIndex)
            {
                Toolbar tb = MainForm.FindToolbar(groupName, toolbarId);

                if (tb == null)
                    return;

                // index must be below Count. destIndex may equal Count, which leaves no anchor
                // item below.
                if (index >= tb.ToolbarItems.Count || destIndex > tb.ToolbarItems.Count)
                {
                    return;
                }

                //move button
                ArrayList al = new ArrayList();
                al.Add(tb.ToolbarItems[index]);
                ToolbarItemBase tbtnBase = null;
                // When destIndex equals Count, tbtnBase stays null and MoveItems receives no
                // anchor.
                if (destIndex < tb.ToolbarItems.Count)
                    tbtnBase = tb.ToolbarItems[destIndex];

                // The same collection is both source and target, so the items are reordered within
                // the toolbar.
                tb.CustomizationSection.MoveItems((IList)tb.ToolbarItems, (IList)tb.ToolbarItems, tbtnBase, al);

                //update button preview
                MainForm.updateToolbarPreview(tb);
            }
           
            /// <summary>
            /// This runs after an item has been removed at index, so every index refers to the list
            /// as it is after removal. It drops the separators left next to the gap. Example: with
            /// [A, sep, B], deleting B at 2 leaves a count of 2, which equals index, so the loop
            /// walks back and removes the sep at 1, leaving [A]. With [A, B, sep, C], deleting B at
            /// 1 leaves [A, sep, C]; the sep now at 1 is removed, leaving [A, C].
            /// </summary>
            private void removeSeparators(Toolbar tb, int index)
            {
               
            	// remove invisible button from currently toolbar
                int tbCount = tb.ToolbarItems.Count;
                int i = index;
                // A count equal to index means the removed item was the last one, so only
                // separators before the gap can be trailing.
                if (tbCount == index)
                {
                    // we are removing the last button.  We need to remove the separator before the button and after the button
                    while (--i > -1)
                    {
                        if (tb.ToolbarItems[i] is ToolbarButton  && ((ToolbarButton)tb.ToolbarItems[i]).IsSeparator)
                        {
                            // The count is kept in step with the list as it shrinks.
                            tbCount--;
                            tb.ToolbarItems.Remove(i);
                        }
                        else
                            break;
                    }
                    return;
                }

                // i never advances. Each removal shifts the next item into slot i, and the loop
                // stops at the first non-separator.
                while (i < tbCount)
                {
                    if (tb.ToolbarItems[i] is ToolbarButton  && ((ToolbarButton)tb.ToolbarItems[i]).IsSeparator)
                    {
                        tbCount--;
                        tb.ToolbarItems.Remove(i);
                    }
                    else
                        break;
                }
                
            
            }
            /// <summary>
            /// Copy button to another slot
            /// </summary>
            /// <param name="srcGroupName">the group the toolbar belongs to</param>
           /// <param name="srcToolbarId">tool bar id of the src tool bar containing the buttons</param>
           /// <param name="srcIndex">the index of the button to be copied</param>
           /// <param name="destGroupName">the group the toolbar belongs to</param>
           /// <param name="destToolbarId">tool bar id of the destination tool bar</param>
           /// <param name="destIndex">the destination index to be moved to</param>
            public void CopyToolbarButton(string srcGroupName, string srcToolbarId, int srcIndex, string destGroupName, string destToolbarId, int destIndex)
            {
                Toolbar tb = MainForm.FindToolbar(srcGroupName, srcToolbarId);
                Toolbar destTb = MainForm.FindToolbar(destGroupName, destToolbarId);

                if (tb == null || destTb == null)
                    return;

                // destIndex may equal the destination Count, which places the copy after the last
                // item.
                if (destIndex > destTb.ToolbarItems.Count || srcIndex >= tb.ToolbarItems.Count)
                {
                    return;
                }

                //copy button
                ToolbarItemBase btn = tb.ToolbarItems[srcIndex];
                if (btn == null)
                    return;

                // Only flyouts and buttons are copied; any other item type is ignored. The
                // constructor that takes the target toolbar and index adds the copy, and the new
                // object is not kept.
                if (btn is ToolbarFlyout)
                {
                    new ToolbarFlyout(btn as ToolbarFlyout, destTb, destIndex);
                }
                else if (btn is ToolbarButton)
                {
                    new ToolbarButton(btn as ToolbarButton, destTb, destIndex);
                }

                //update button preview
                MainForm.updateToolbarPreview(destTb);
            }

            /// <summary>
            /// Insert a invisible button
            /// </summary>
            /// <param name="groupName">the group the toolbar belongs to</param>
            /// <param name="toolbarId">tool bar id of the tool bar containing the buttons</param>
            /// <param name="index">index of the invisible button in the toolbar</param>
            public void InsertSeparator(string groupName, string toolbarId, int index)
            {
                Toolbar tb = MainForm.FindToolbar(groupName, toolbarId);
                if (tb == null)
                {
                    return;
                }

                // An index equal to Count adds the separator at the end.
                if (index > tb.ToolbarItems.Count)
                {
                    return;
                }

                //add button to Toolbar
                new ToolbarButton(tb, index);

                //update button preview
                MainForm.updateToolbarPreview(tb);
            }

           /// <summary>
           /// Delete a button from toolbar preview 
           /// </summary>
           /// <param name="groupName">the group the toolbar belongs to</param>
           /// <param name="toolbarId">tool bar id of the tool bar containing the buttons</param>
           /// <param name="index">button index to be deleted</param>
            public void DeleteButton(string groupName, string toolbarId, int index)
            {
                Toolbar tb = MainForm.FindToolbar(groupName, toolbarId);
                if (tb == null)
                {
                    return;
                }

                // Only an index below Count refers to an existing item.
                if (index >= tb.ToolbarItems.Count)
                {
                    return;
                }

                // The removal must come before removeSeparators, because that method reads the
                // shifted indices and the reduced count.
                tb.ToolbarItems.Remove(index);
                removeSeparators(tb, index);

                //update button preview
                MainForm.updateToolbarPreview(tb);
            }

            /// <summary>
            /// indicate dragging  a button ended on toolbar.
            /// </summary>
            /// <param name="groupName">the group the toolbar belongs to</param>
            /// <param name="toolbarId">tool bar id of the tool bar containing the buttons</param>
            /// <param name="index">index of the invisible button in the toolbar</param>
            public void HandleDropToolbarButton(string groupName, string toolbarId, int index)
            {
                MainForm.HandleDropToolbarButtons(groupName, toolbarId, index);
            }

            /// <summary>
            /// Allow the user to customize the quick properties.
            /// </summary>
            /// <param name="objectClassName">The className of the object</param>
            /// <param name="objectDisplayName">the displayName of the object</param>
            /// <param name="subtypeDisplayName">the displayName of the custom quick properties</param>
            /// <param name="subtypeGUID">The guid of the custom quick properties</param>
            public void CustomizeQuickProperties(string objectClassName, string objectDisplayName, string subtypeDisplayName, string subtypeGUID)
            {
                MainForm.InitForCustomizeQuickProperties(objectClassName, objectDisplayName, subtypeDisplayName, subtypeGUID);
            }

          
           /// <summary>
           /// Set contents of the QuickAccessToolbar class to be the same as 
           /// that of another workspace
           /// </summary>
           /// <param name="ipCustWrap">Pointer to customization wrapper which is passed to subsequent functions. This pointer was returned from startWorkspaceConfigRoot</param>
           /// <param name="srcWorkspace">the source workspace we want to copy from</param>
           /// <param name="desWorkspace">the destination workspace we pasted to</param>
           /// <returns>If some commands were cut from the source quick access toolbar, Return a String with list of commands/toolbars removed</returns>
            public string CopyQATForWorkSpace(IntPtr ipCustWrap, string srcWorkspace, string desWorkspace)
            {
                return MainForm.CopyQATForWorkSpace(ipCustWrap, srcWorkspace, desWorkspace);
            }

            /// <summary>
            /// Creates a new QuickAccessToolbar for specified Workspace
            /// </summary>
            /// <param name="groupName">the group name</param>
            /// <param name="workspaceName">the target workspace</param>
            /// <returns>If some commands were cut from the source quickaccess toolbar,Returns a string with list of commands/toolbars removed.</returns>
            public string CreateQATForWorkspace(string groupName, string workspaceName)
            {
                return MainForm.CreateQATForWorkspace(groupName, workspaceName);
            }

            /// <summary>
            /// to return the handle of the CUIFile associate with the given menugroup name
            /// </summary>
            /// <param name="menuGroupName">The name of the menugroup</param>
            /// <returns>return the handle of the CUIFile</returns>
            public IntPtr GetCustomizationSectionHandle(string menuGroupName)
            {
                CustomizationSection cs = MainForm.GetCUIFileFromGroup(menuGroupName);
                if (cs == null)
                    return IntPtr.Zero;

                // The caller owns this handle and must release it with
                // FreeCustomizationSectionHandle, or the section stays rooted.
                return (IntPtr)GCHandle.Alloc(cs);
            }
            
            /// <summary>
            ///  to free the handle of the CUIFile
            /// </summary>
            /// <param name="ipCustWrap">the handle of the CUIFile to free</param>
            /// <returns>return S_OK if the call succeeds, E_FAIL otherwise</returns>
            public int FreeCustomizationSectionHandle(IntPtr ipCustWrap)
            {
                // Only the handle is released here. The section itself is neither saved nor
                // changed.
                GCHandle hNew = (GCHandle)ipCustWrap;
                CustomizationSection cui = (CustomizationSection)hNew.Target;
                hNew.Free();
                return 0;
            }
        }

        /// <summary>
        /// Interface used by the Com Client 
        /// It must be defined for using COM interop
        /// It must be defined in CustomizationAPI as ByRef APIs are not allowed in nested object
        /// </summary>
        /// 
        [ComImport, Guid ("9BFE898D-8D59-4772-B140-FE86023C0027"), 
        InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IAcCustomization
        {
               /// <summary>
               /// The interface is IUnknown-based, so member order sets the vtable slots. It must
               /// match the native declaration exactly, and members must not be reordered or
               /// inserted.
               /// </summary>
               string AddPartialMenu ( string fileIn);

               void RemovePartialMenu ( string fileIn);

               string ConvertMainMenu(string fileIn, bool bShowMsgBox);

                /// <summary>
                /// LPWStr passes each string as a null-terminated UTF-16 pointer.
                /// </summary>
                IntPtr StartWorkspace  (
                                    [ In, MarshalAs(UnmanagedType.LPWStr)]   string  Name,  
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  UID,
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  scrollBars,
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  screenMenus,
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  layoutModelTabs, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  startOn,
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  statusBar, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  navigationBar, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  menuBar, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)]    string  script
                                    );



               int EndWorkspace(IntPtr ipCustWrap);

               int AddESW (
                            IntPtr ipCustWrap, 
                                [In, MarshalAs(UnmanagedType.LPWStr)] string  Name,  
                                [In, MarshalAs(UnmanagedType.LPWStr)] string  UID,
                                    int display,
                                [In, MarshalAs(UnmanagedType.LPWStr)] string dockfloat,
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string  allowDock,
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string  autoHide,
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string  useTransparency,
                                    int transparencyAmount, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string  orientation, 
                                    int float_x, 
                                    int float_y, 
                                    int float_dx, 
                                    int float_dy, 
                                    int dock_x, 
                                    int dock_y, 
                                    int dock_dx, 
                                    int dock_dy,
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string defaultGroup,
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string className, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)] string commandName,
                                    int commandPosition
                            );

               int AddToolbar (IntPtr ipCustWrap,
                                [In, MarshalAs(UnmanagedType.LPWStr)]   string  UID,
                                [In, MarshalAs(UnmanagedType.LPWStr)]   string  menuGroup,
                                [In, MarshalAs(UnmanagedType.LPWStr)]   string  pUID, 
                                int display,   
                                int toolbarOrient,
                                int float_x,
                                int float_y,
                                int rows,
                                int dock_row,
                                int dock_column
                                );

               int AddPopMenu (IntPtr ipCustWrap,                        
                                [In, MarshalAs(UnmanagedType.LPWStr)]   string  UID, 
                                [In, MarshalAs(UnmanagedType.LPWStr)]   string  menuGroup,
                                [In, MarshalAs(UnmanagedType.LPWStr)]    string  pUID,
                                int display
                                );

                void SaveMenuAs ( string filename);

                void AddImage  (
                                int  hBitmap, 
                                [In, MarshalAs(UnmanagedType.LPWStr)]   string resID
                               );


               IntPtr startWorkspaceConfigRoot();

               int endWorkspaceConfigRoot( IntPtr ipCustWrap,
                                                 int bFullSave );


               /// <summary>
               /// By default a bool parameter here marshals as a 4-byte Win32 BOOL.
               /// </summary>
               int addWorkspaceConfig( IntPtr ipCustWrap, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)]   string name,
                                    bool     display, 
                                    bool     myWorkspaceFlag );

               void CustomizeToolbar ( 
                                        [In, MarshalAs(UnmanagedType.LPWStr)]   string menuGrp,
                                        [In, MarshalAs(UnmanagedType.LPWStr)]   string tbUID
                                     );

               void CustomizeToolpalettes();
               
               int DeleteWorkspace( [In, MarshalAs(UnmanagedType.LPWStr)]   string workspaceName);
               int RenameWorkspace( [In, MarshalAs(UnmanagedType.LPWStr)]   string oldName, 
                                    [In, MarshalAs(UnmanagedType.LPWStr)]   string newName );

               void TransferImage  ( int  hBitmap );
               
               
               void MoveToolbarButton(  [In, MarshalAs(UnmanagedType.LPWStr)] string groupName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string toolbarAlias,
                                        int index, 
                                        int destIndex
                                       );
               void CopyToolbarButton( 
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string srcGroupName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string srcToolbarAlias,
                                        int srcIndex,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string destGroupName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string destToolbarAlias,
                                        int destIndex
                                        );

               void InsertSeparator  (
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string groupName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string toolbarAlias,
                                        int index
                                        );
               void DeleteButton  (
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string groupName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string toolbarAlias,
                                        int index
                                        );
               void HandleDropToolbarButton  (
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string groupName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string toolbarAlias,
                                        int index
                                        );
               void CustomizeQuickProperties  (
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string objectClassName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string objectDisplayName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string subtypeDisplayName,
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string subtypeGUID
                                        );
 
               string CopyQATForWorkSpace(  IntPtr ipCustWrap,
                                     [In, MarshalAs(UnmanagedType.LPWStr)] string srcWorkspace, 
                                   [In, MarshalAs(UnmanagedType.LPWStr)] string desWorkspace

                                        );

               string CreateQATForWorkspace( [In, MarshalAs(UnmanagedType.LPWStr)] string groupName, 
                                        [In, MarshalAs(UnmanagedType.LPWStr)] string workspaceName);

                IntPtr GetCustomizationSectionHandle([In, MarshalAs(UnmanagedType.LPWStr)] string menuGroupName);

                /// <summary>
                /// A handle from GetCustomizationSectionHandle must come back through this call to
                /// be freed.
                /// </summary>
                int FreeCustomizationSectionHandle(IntPtr ipCustWrap);
        }
    }
}
