using System;
using System.Collections;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.DataExtractionUI
{
    /// <summary>
    /// The module's items on the context menu of tables. They are shown only when the pick-first
    /// selection holds extraction tables: one updates them, the other narrows the selection to them.
    /// </summary>
    public class AcDxTableMenu : ContextMenuExtension
    {
        public AcDxTableMenu()
        {
            m_menuUpdate = new DxMenuItem();
            m_menuUpdate.Text = LocalResources.GetString("TableMenu.Update.Text");
            m_menuUpdate.Click += new EventHandler(menuUpdate_Click);

            m_menuSelect = new DxMenuItem();
            m_menuSelect.Text = LocalResources.GetString("TableMenu.Select.Text");
            m_menuSelect.Click += new EventHandler(menuSelect_Click);

            MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_menuUpdate, m_menuSelect });
            Popup += new EventHandler(menu_Popup);
        }

        private void menu_Popup(object sender, EventArgs e)
        {
            ArrayList tables = Commands.SelectDxTables();
            bool hasDxTables = tables != null && tables.Count > 0;
            m_menuUpdate.Visible = hasDxTables;
            m_menuSelect.Visible = hasDxTables;
            // Tables are not updated from inside the block editor.
            m_menuUpdate.Enabled = !Convert.ToBoolean(Application.GetSystemVariable("BLOCKEDITOR"));
        }

        private void menuUpdate_Click(object sender, EventArgs e)
        {
            // The update command acts on the extraction tables of the pick-first selection.
            if (SelectTables())
            {
                Application.DocumentManager.MdiActiveDocument.SendStringToExecute("_EATTEXTUPDATE\n", true, false, false);
            }
        }

        private void menuSelect_Click(object sender, EventArgs e)
        {
            SelectTables();
        }

        /// <summary>
        /// Makes the extraction tables of the pick-first selection the whole selection; false when
        /// it holds none.
        /// </summary>
        private static bool SelectTables()
        {
            ArrayList tables = Commands.SelectDxTables();
            if (tables == null || tables.Count == 0)
            {
                return false;
            }
            return Utils.SelectObjects((ObjectId[])tables.ToArray(typeof(ObjectId)));
        }

        private DxMenuItem m_menuUpdate;
        private DxMenuItem m_menuSelect;
    }
}
