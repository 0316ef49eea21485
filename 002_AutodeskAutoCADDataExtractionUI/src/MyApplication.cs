/*
 * Hooks the data-extraction UI into AutoCAD's load and unload cycle. Initialize starts the
 * DxApplication and the tray item, refreshes the current DxDocument if it is active, and registers
 * a context menu for Table objects. Terminate removes that same menu.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.DataExtractionUI
{
    public class MyApplication : Autodesk.AutoCAD.Runtime.IExtensionApplication
    {
        /// <summary>
        /// The menu is static, so repeated Initialize calls register it only once, and Terminate
        /// can unregister the same instance.
        /// </summary>
        static AcDxTableMenu m_menu;

        public void Initialize()
        {
            String str = LocalResources.GetString("IDS_PROMPT_SELECT_TABLE");

            DxApplication.App();
            DxNotifyTrayItem.TrayItem();

            DxDocument dxDoc = DxApplication.CurrentDocument();
            // OnChanged is called only when a current document exists and is active.
            if(dxDoc != null && dxDoc.IsActive)
            {
                dxDoc.OnChanged();    
            }

            // Add our context menu for tables
            if(m_menu == null)
            {
                m_menu = new AcDxTableMenu();
                Application.AddObjectContextMenuExtension(RXObject.GetClass(typeof(Autodesk.AutoCAD.DatabaseServices.Table)), m_menu);
            }
        }

        public void Terminate()
        {
            Application.RemoveObjectContextMenuExtension(RXObject.GetClass(typeof(Autodesk.AutoCAD.DatabaseServices.Table)), m_menu);
        }
    }

}
