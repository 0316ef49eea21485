// Stands in for the CAD host's palette windows (Autodesk.AutoCAD.Windows): a PaletteSet is a WinForms
// window holding one tab per added control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
	[Flags]
	public enum PaletteSetStyles { NameEditable = 1, ShowPropertiesMenu = 2, ShowAutoHideButton = 4, ShowCloseButton = 8, Snappable = 16, ShowTabForSingle = 64, UsePaletteNameAsTitleForSingle = 128 }
	[Flags]
	public enum DockSides { None = 0, Left = 0x1000, Right = 0x2000, Top = 0x4000, Bottom = 0x8000 }
	public enum StateEventIndex { Show = 0, ThemeChange = 1, Hide = 2 }

	public partial class Palette
	{
		public string Name { get; internal set; }
	}

	public partial class PaletteActivatedEventArgs : EventArgs
	{
		public Palette Activated { get; internal set; }
	}
	public delegate void PaletteActivatedEventHandler(object sender, PaletteActivatedEventArgs e);

	public partial class PaletteSetStateEventArgs : EventArgs
	{
		public StateEventIndex NewState { get; internal set; }
	}
	public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

	public partial class PaletteSet
	{
		private readonly Form _finestra = new Form { ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.SizableToolWindow };
		private readonly TabControl _schede = new TabControl { Dock = DockStyle.Fill };

		public event PaletteActivatedEventHandler PaletteActivated;
		public event PaletteSetStateEventHandler StateChanged;

		public PaletteSet(string name)
		{
			Name = name;
			_finestra.Controls.Add(_schede);
			_schede.SelectedIndexChanged += (s, e) => PaletteActivated?.Invoke(this, new PaletteActivatedEventArgs { Activated = new Palette { Name = _schede.SelectedTab?.Text } });
			_finestra.VisibleChanged += (s, e) => StateChanged?.Invoke(this, new PaletteSetStateEventArgs { NewState = _finestra.Visible ? StateEventIndex.Show : StateEventIndex.Hide });
			_finestra.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; _finestra.Hide(); } };
		}

		public string Name { get { return _finestra.Text; } set { _finestra.Text = value; } }
		public Icon Icon { get { return _finestra.Icon; } set { _finestra.Icon = value; } }
		public Size Size { get { return _finestra.Size; } set { _finestra.Size = value; } }
		public Size MinimumSize { get { return _finestra.MinimumSize; } set { _finestra.MinimumSize = value; } }
		public bool Visible { get { return _finestra.Visible; } set { _finestra.Visible = value; } }
		public int Count => _schede.TabCount;
		/// <summary>
		/// Style, KeepFocus, DockEnabled and Dock are only stored in this stub and change nothing
		/// on the window, unlike AutoCAD, where they set the palette set's buttons, its focus and
		/// its docking.
		/// </summary>
		public PaletteSetStyles Style { get; set; }
		public bool KeepFocus { get; set; }
		public DockSides DockEnabled { get; set; }
		public DockSides Dock { get; set; }
		public IntPtr UnmanagedObject => _finestra.Handle;

		public Palette Add(string name, Control control)
		{
			TabPage scheda = new TabPage(name) { Size = _schede.DisplayRectangle.Size };
			control.Dock = DockStyle.Fill;
			scheda.Controls.Add(control);
			_schede.TabPages.Add(scheda);
			return new Palette { Name = name };
		}
	}
}
