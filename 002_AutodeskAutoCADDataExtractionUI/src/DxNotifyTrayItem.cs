/*
 * Shows a status-bar tray icon that tells the user when data-extraction tables in the current
 * drawing need updating, and lets them update those tables from a bubble or a right-click menu.
 * The first call to TrayItem() builds one shared instance that listens for document change and
 * close events, and all the UI objects and state flags are static fields shared by every handler.
 * DxApplication_DocChanged compares cached flags with the document to add or remove the icon, swap
 * icons and show the bubble once. The bubble link and the menu both lead to UpdateAll, which
 * selects the tables and runs the update command.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Windows;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;


namespace Autodesk.AutoCAD.DataExtractionUI
{
    public class DxNotifyTrayItem
    {
        /// <summary>
        /// TrackPopupMenu is imported directly rather than shown through ContextMenu so that
        /// TPM_RETURNCMD can return the chosen item's ID synchronously to trayMouseDown.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "TrackPopupMenu", SetLastError = true)]
        public static extern int TrackPopupMenu(IntPtr hmenu, TPM fuFlags, int x, int y, int nReserved, IntPtr hwnd, IntPtr rect);

        [DllImport("User32.dll", EntryPoint = "SetFocus")]
        private static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// Protected, so TrayItem() is the only path to an instance; the instance exists just to
        /// hold these event subscriptions, which all later state changes depend on.
        /// </summary>
        protected DxNotifyTrayItem()
        {
            DxApplication.App().DocChanged += new DxDocumentChangedEventHandler(DxApplication_DocChanged);
            DxApplication.App().DocClosing += new DxDocumentChangedEventHandler(DxApplication_DocClosing);
        }

        /// <summary>
        /// Lazily creates the singleton, icons, tray item, bubble and menu on first call and
        /// returns the same tray item afterwards. The event handlers also call it, so whichever
        /// caller comes first triggers construction.
        /// </summary>
        public static Autodesk.AutoCAD.Windows.TrayItem TrayItem()
        {
            if (m_dxTrayItem == null)
            {
                m_dxTrayItem = new DxNotifyTrayItem();
                m_iconClean = (Icon)GlobalResources.GetObject("attext_table.ico");
                m_iconDirty = (Icon)GlobalResources.GetObject("attext_table_alert.ico");

                m_trayItem = new Autodesk.AutoCAD.Windows.TrayItem();
                m_trayItem.Visible = true;
                m_trayItem.ToolTipText = LocalResources.GetString("TrayItem.ToolTipText");
                // If the clean icon resource is missing, the tray item keeps its default icon
                // instead of being given null.
                if (m_iconClean != null)
                {
                    m_trayItem.Icon = m_iconClean;
                }
                m_trayItem.MouseDown += new StatusBarMouseDownEventHandler(trayMouseDown);

                m_bubble = new TrayItemBubbleWindow();
                m_bubble.Title = LocalResources.GetString("BubbleNotification.Title");
                m_bubble.Text = LocalResources.GetString("BubbleNotification.Text");
                m_bubble.HyperText = LocalResources.GetString("BubbleNotification.HyperText");
                m_bubble.Closed += new TrayItemBubbleWindowClosedEventHandler(bubbleClosed);

                m_menuUpdateAll = new DxMenuItem();
                m_menuUpdateAll.Index = 0;
                m_menuUpdateAll.Text = LocalResources.GetString("NotifyTray.menuUpdateAll.Text");
                m_menuUpdateAll.Click += new EventHandler(menuUpdateAll_Click);

                m_menuEnableNotifications = new DxMenuItem();
                m_menuEnableNotifications.Index = 0;
                m_menuEnableNotifications.Text = LocalResources.GetString("NotifyTray.menuEnableNotifications.Text");
                m_menuEnableNotifications.Click += new EventHandler(menuEnableNotifications_Click);

                m_contextMenu = new System.Windows.Forms.ContextMenu();
                // Both items must be in a real ContextMenu so that its Handle can be passed to
                // TrackPopupMenu.
                m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { m_menuUpdateAll, m_menuEnableNotifications });
            }
            return m_trayItem;
        }

        private static void menuUpdateAll_Click(object sender, EventArgs e)
        {
        }

        private static void menuEnableNotifications_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Left and right clicks both open the menu. Item states are recomputed on every click from
        /// the current document, so the menu never shows stale state.
        /// </summary>
        public static void trayMouseDown(object o, StatusBarMouseDownEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right && e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            Autodesk.AutoCAD.Windows.TrayItem trayItem = (Autodesk.AutoCAD.Windows.TrayItem)o;
            // Closes any open bubble so it does not overlap the popup menu.
            trayItem.CloseBubbleWindows();
            // Mouse coordinates arrive relative to the tray item and must be converted to screen
            // coordinates for TrackPopupMenu.
            Point screenPoint = trayItem.PointToScreen(new Point(e.X, e.Y));

            DxDocument doc = DxApplication.CurrentDocument();
            bool inBlockEditor = Convert.ToBoolean(AcadApp.GetSystemVariable("BLOCKEDITOR"));
            // Update All is enabled only when all three hold: outside the block editor,
            // notifications on, and the document reports dirty tables.
            m_menuUpdateAll.Enabled = !inBlockEditor && doc.ShowNotification && doc.IsDirty(false);
            m_menuEnableNotifications.Checked = doc.ShowNotification;
            m_menuEnableNotifications.Enabled = !inBlockEditor;

            // With TPM_RETURNCMD the call blocks until the menu closes and returns the chosen
            // item's ID, or 0 if it is dismissed. So the ID is compared here, and the Click
            // handlers are not used on this path.
            int command = TrackPopupMenu(m_contextMenu.Handle,
                TPM.TPM_RETURNCMD | TPM.TPM_NONOTIFY | TPM.TPM_RIGHTBUTTON,
                screenPoint.X, screenPoint.Y, 0, Utils.GetAcadFrameHandle(), IntPtr.Zero);

            if (command == m_menuUpdateAll.MenuId)
            {
                UpdateAll();
                return;
            }
            if (command == m_menuEnableNotifications.MenuId)
            {
                // Turning notifications on asks the document to recheck its tables, and the
                // resulting change events restore the icon and bubble state.
                doc.ShowNotification = !doc.ShowNotification;
                if (doc.ShowNotification)
                {
                    doc.RefreshTableMonitors();
                    return;
                }
                // Turning notifications off resets the document flag, the icon, the tooltip and
                // all cached flags. This lets the next DocChanged compare against a clean
                // baseline.
                doc.WasNotified = false;
                trayItem.Icon = m_iconClean;
                trayItem.ToolTipText = LocalResources.GetString("TrayItem.ToolTipText");
                m_bShow = false;
                m_bDirty = false;
                m_bBubbleDisplayed = false;
                UpdateStatusBar();
            }
        }

        /// <summary>
        /// Updates only dirty tables whose AutoUpdate is set. For example, 3 dirty monitors with
        /// AutoUpdate set on one leads to that one table being selected. If there are none, it
        /// returns without touching focus or the editor.
        /// </summary>
        public static void UpdateAll()
        {
            DxDocument doc = DxApplication.CurrentDocument();
            ArrayList dirtyList = doc.DirtyList(false);
            if (dirtyList.Count == 0)
            {
                return;
            }

            ArrayList tables = new ArrayList();
            foreach (DxTableMonitor monitor in dirtyList)
            {
                if (monitor.DxTable.AutoUpdate)
                {
                    tables.Add(monitor.Table);
                }
            }
            if (tables.Count == 0)
            {
                return;
            }

            // Focus moves to the main frame first so the strings sent next go to the drawing
            // editor, not the tray or the bubble.
            SetFocus(Utils.GetAcadFrameHandle());
            if (!doc.Document.Editor.IsQuiescent)
            {
                // A control string is queued only while the editor is busy, so the selection and
                // update command that follow start from an idle state.
                doc.Document.SendStringToExecute("\u0003", true, false, false);
            }
            // The update command acts on the pickfirst selection, so the tables must be selected
            // first; if selection fails, no command is sent.
            if (!Utils.SelectObjects((ObjectId[])tables.ToArray(typeof(ObjectId))))
            {
                DebugUtil.Assert(false, "Failed to add dirty tables to pickfirst set");
                return;
            }
            // The trailing newline submits the command.
            doc.Document.SendStringToExecute("_EATTEXTUPDATE\n", true, false, false);
        }

        /// <summary>
        /// Runs the update from the bubble's link unless the block editor is active. A timeout or
        /// explicit close marks the document as notified, so DocChanged will not show the bubble
        /// again until the document becomes clean.
        /// </summary>
        public static void bubbleClosed(object o, TrayItemBubbleWindowClosedEventArgs e)
        {
            DxDocument doc = DxApplication.CurrentDocument();
            if (doc == null)
            {
                return;
            }

            switch (e.CloseReason)
            {
                case TrayItemBubbleWindowCloseReason.HyperlinkClicked:
                    bool inBlockEditor = Convert.ToBoolean(AcadApp.GetSystemVariable("BLOCKEDITOR"));
                    if (!inBlockEditor)
                    {
                        UpdateAll();
                    }
                    break;
                case TrayItemBubbleWindowCloseReason.TimedOut:
                case TrayItemBubbleWindowCloseReason.ClosedByUser:
                    doc.WasNotified = true;
                    break;
            }
        }

        /// <summary>
        /// When the icon was shown, removes it from the status bar and restores the clean icon and
        /// tooltip. The cached flags are then cleared so the next document's DocChanged starts
        /// fresh.
        /// </summary>
        private void DxApplication_DocClosing(object sender, EventArgs e)
        {
            if (m_bShow)
            {
                TrayItemCollection trayItems = AcadApp.StatusBar.TrayItems;
                Autodesk.AutoCAD.Windows.TrayItem trayItem = TrayItem();
                if (trayItems.Contains(trayItem))
                {
                    trayItem.CloseBubbleWindows();
                    trayItems.Remove(trayItem);
                    UpdateStatusBar();
                }
                trayItem.Icon = m_iconClean;
                trayItem.ToolTipText = LocalResources.GetString("TrayItem.ToolTipText");
            }
            // A count of 1 means the drawing being closed is the last one, so the once-per-session
            // bubble guard is reset.
            if (AcadApp.DocumentManager.Count == 1)
            {
                m_bBubbleDisplayed = false;
            }
            m_bShow = false;
            m_bDirty = false;
        }

        /// <summary>
        /// Refreshes the status bar and then gives focus back to the main frame.
        /// </summary>
        internal static void UpdateStatusBar()
        {
            AcadApp.StatusBar.Update();
            SetFocus(Utils.GetAcadFrameHandle());
        }

        /// <summary>
        /// Every check below compares cached static state with the document and acts only on a
        /// difference. The status bar is refreshed only when the icon's presence or look changed.
        /// </summary>
        private void DxApplication_DocChanged(object sender, EventArgs e)
        {
            DxDocument doc = (DxDocument)sender;
            bool inBlockEditor = Convert.ToBoolean(AcadApp.GetSystemVariable("BLOCKEDITOR"));
            // Nothing is updated while the block editor is active, so the cached flags keep their
            // earlier values until a later change event.
            if (inBlockEditor)
            {
                return;
            }

            bool changed = false;
            Autodesk.AutoCAD.Windows.TrayItem trayItem = TrayItem();

            if (m_bShow != doc.HasTables)
            {
                m_bShow = doc.HasTables;
                TrayItemCollection trayItems = AcadApp.StatusBar.TrayItems;
                if (m_bShow)
                {
                    if (!trayItems.Contains(trayItem))
                    {
                        trayItems.Add(trayItem);
                    }
                }
                else if (trayItems.Contains(trayItem))
                {
                    trayItems.Remove(trayItem);
                }
                changed = true;
            }

            // The icon and tooltip follow IsDirty(true), while the bubble logic below uses
            // IsDirty(false).
            if (m_bDirty != doc.IsDirty(true))
            {
                m_bDirty = doc.IsDirty(true);
                if (m_bDirty)
                {
                    trayItem.Icon = m_iconDirty;
                    trayItem.ToolTipText = LocalResources.GetString("BubbleNotification.Text");
                }
                else
                {
                    trayItem.Icon = m_iconClean;
                    trayItem.ToolTipText = LocalResources.GetString("TrayItem.ToolTipText");
                }
                changed = true;
            }

            // A clean document closes the bubble and clears both notified flags, so the bubble can
            // show again when the document becomes dirty.
            if (!doc.IsDirty(false))
            {
                trayItem.CloseBubbleWindows();
                doc.WasNotified = false;
                m_bBubbleDisplayed = false;
            }

            // Shows the bubble at most once per dirty period. It is skipped when the user turned
            // notifications off or already dismissed it for this document.
            if (doc.IsDirty(false) && doc.ShowNotification && !doc.WasNotified && !m_bBubbleDisplayed)
            {
                trayItem.ShowBubbleWindow(m_bubble);
                m_bBubbleDisplayed = true;
            }

            if (changed)
            {
                UpdateStatusBar();
            }
        }

        /// <summary>
        /// Flag values for TrackPopupMenu, combined with bitwise OR. Several names share 0, which
        /// is the default for their group.
        /// </summary>
        public enum TPM : uint
        {
            TPM_LEFTBUTTON = 0u,
            TPM_RIGHTBUTTON = 2u,
            TPM_LEFTALIGN = 0u,
            TPM_CENTERALIGN = 4u,
            TPM_RIGHTALIGN = 8u,
            TPM_TOPALIGN = 0u,
            TPM_VCENTERALIGN = 16u,
            TPM_BOTTOMALIGN = 32u,
            TPM_HORIZONTAL = 0u,
            TPM_VERTICAL = 64u,
            TPM_NONOTIFY = 128u,
            TPM_RETURNCMD = 256u,
            TPM_RECURSE = 1u,
            TPM_HORPOSANIMATION = 1024u,
            TPM_HORNEGANIMATION = 2048u,
            TPM_VERPOSANIMATION = 4096u,
            TPM_VERNEGANIMATION = 8192u,
            TPM_NOANIMATION = 16384u,
            TPM_LAYOUTRTL = 32768u,
        }

        private static DxNotifyTrayItem m_dxTrayItem;
        private static Autodesk.AutoCAD.Windows.TrayItem m_trayItem;
        private static TrayItemBubbleWindow m_bubble;
        /// <summary>
        /// Caches the dirty state last applied to the icon.
        /// </summary>
        private static bool m_bDirty;
        /// <summary>
        /// Caches whether the tray item was last added to the status bar.
        /// </summary>
        private static bool m_bShow;
        /// <summary>
        /// Set once the bubble is shown and cleared when the document turns clean or the last
        /// document closes.
        /// </summary>
        private static bool m_bBubbleDisplayed;
        private static Icon m_iconClean;
        private static Icon m_iconDirty;
        private static System.Windows.Forms.ContextMenu m_contextMenu;
        private static DxMenuItem m_menuUpdateAll;
        private static DxMenuItem m_menuEnableNotifications;
    }
}
