// Stands in for gma.System.Windows.UserActivityHook (a Win32 global mouse/keyboard hook, not served by any
// registry) where 007 calls it: while started it reports the mouse activity of this process's windows
// (the host stand-in's windows) through OnMouseActivity, read from the WinForms message loop.
using System.Windows.Forms;

namespace gma.System.Windows
{
	public class UserActivityHook : IMessageFilter
	{
		private bool _attivo;

		public event MouseEventHandler OnMouseActivity;

		public UserActivityHook(bool InstallMouseHook, bool InstallKeyboardHook)
		{
			Start(InstallMouseHook, InstallKeyboardHook);
		}

		/// <summary>Starts the mouse hook; no keyboard events are reported.</summary>
		public void Start(bool InstallMouseHook, bool InstallKeyboardHook)
		{
			if (InstallMouseHook && !_attivo)
				Application.AddMessageFilter(this);
			_attivo |= InstallMouseHook;
		}

		public void Stop()
		{
			if (_attivo)
				Application.RemoveMessageFilter(this);
			_attivo = false;
		}

		/// <summary>Mouse messages (WM_MOUSEMOVE..WM_MOUSEWHEEL) are reported in screen coordinates and left to their window.</summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg >= 0x200 && m.Msg <= 0x20A && OnMouseActivity != null)
				OnMouseActivity(this, new MouseEventArgs(Control.MouseButtons, Control.MouseButtons == MouseButtons.None ? 0 : 1, Control.MousePosition.X, Control.MousePosition.Y, m.Msg == 0x20A ? (short)((long)m.WParam >> 16) : 0));
			return false;
		}
	}
}
