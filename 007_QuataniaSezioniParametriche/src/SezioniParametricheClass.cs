/*
 * Builds and shows a floating AutoCAD palette that hosts a LeggiParametricheControl, but only when
 * the project manager reports it is initialized. The control's focus requests are routed to
 * SetFocusToActiveDocument, and its screen-update requests to AutoCAD's UpdateScreen. Hiding the
 * palette makes the control release its unmanaged pointer. The palette, hook and ready flag are
 * static, so each construction replaces the ones shared by every instance.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using gma.System.Windows;

using Autodesk.AutoCAD.Windows;
using Quatania.CDTranslatorMgd;
using Quatania.ProjectManager;

namespace Quatania.SezioniParametriche
{
    [ExcludeFromCodeCoverage]
    public class SezioniParametricheClass
    {
        LeggiParametricheControl _leggiParCtrl;
        public static UserActivityHook _mouseHook;
        /// <summary>
        /// Stays false until the constructor finishes, so _palSet_StateChanged ignores any state
        /// change raised while the palette is being set up, such as by Visible = true.
        /// </summary>
        static bool _paletteShowedOk;
        static PaletteSet _palSet;

        /// <summary>
        /// The new instance is not kept; its palette and hook stay reachable through the static
        /// fields and event subscriptions.
        /// </summary>
        public static void Start()
        {
            new SezioniParametricheClass();
        }

        public SezioniParametricheClass()
        {
            // When not initialized nothing is built, and the static fields keep whatever an
            // earlier construction left in them.
            if(CDProjectManager.IsCDInizializzato())
            {
                IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
                _paletteShowedOk = false;
                _leggiParCtrl = new LeggiParametricheControl();
                _leggiParCtrl.SetFocusToMainWindow += new EventHandler(_leggiParCtrl_SetFocusToMainWindow);
                _leggiParCtrl.UpdateScreen += new System.EventHandler(_leggiParCtrl_UpdateScreen);
                _palSet = new PaletteSet(dizionario.TrMsg("Sezioni Parametriche"));
                _palSet.StateChanged += new PaletteSetStateEventHandler(_palSet_StateChanged);
                _mouseHook = new UserActivityHook(true, false);
                // Stopped right after creation, so its handler runs only once some code starts the
                // public static hook again.
                _mouseHook.Stop();
                _mouseHook.OnMouseActivity += new MouseEventHandler(_palSet_mouseHook_OnMouseActivity);
                _palSet.Style = PaletteSetStyles.ShowCloseButton | PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowAutoHideButton;
                _palSet.KeepFocus = false;
                _palSet.DockEnabled = DockSides.None;
                _palSet.MinimumSize = new System.Drawing.Size(800, 300);
                _palSet.Size = new System.Drawing.Size(1000, 300);
                _palSet.Add(_leggiParCtrl.Name, _leggiParCtrl);
                _palSet.Visible = true;
                _palSet.Dock = DockSides.None;
                _leggiParCtrl.Dock = DockStyle.Fill; // sennò non ridimensiona i suoi componenti
                // Set a second time after the palette is shown and undocked, so 1000x300 is the
                // size in effect after those steps.
                _palSet.Size = new System.Drawing.Size(1000, 300);
                _paletteShowedOk = true;
            }
        }

        void _palSet_StateChanged(object sender, PaletteSetStateEventArgs e)
        {
            if (!_paletteShowedOk)
                return;
            if (e.NewState == StateEventIndex.Show)
            {
                // Showing needs no work; only Hide below frees resources, and the same control is
                // shown again on reopen.
                return;
            }
            if (e.NewState == StateEventIndex.Hide)
                _leggiParCtrl.liberaUnmanagedPtr();
        }

        void _palSet_mouseHook_OnMouseActivity(object sender, MouseEventArgs e)
        {
            _leggiParCtrl.OnSetFocusToMainWindow();
        }

        [DllImport("user32.dll")]
        static extern IntPtr SetActiveWindow(IntPtr hwnd);
        /// <summary>
        /// Exposes a raw window handle as an IWin32Window, for calls that expect a WinForms owner
        /// window.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }

            public IntPtr Handle
            {
                get { return _hwnd; }
            }
            private IntPtr _hwnd;
        }
        /// <summary>
        /// Activates the process's main window through user32's SetActiveWindow; its return value
        /// is ignored.
        /// </summary>
        private void SetFocusToActiveDocument()
        {
                Process currentProcess = Process.GetCurrentProcess();
                IntPtr handle = currentProcess.MainWindowHandle;
                SetActiveWindow(handle);
        }

        void _leggiParCtrl_SetFocusToMainWindow(object sender, EventArgs e)
        {
            SetFocusToActiveDocument();
        }

        private void _leggiParCtrl_UpdateScreen(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.ApplicationServices.Application.UpdateScreen();
        }
    }
}
