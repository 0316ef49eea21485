// Stands in for the parts of the CAD host API that 009's customize editor (its tree nodes, lists, property pane and
// dialogs) calls, beside what its model calls (Part009.cs): the host's task dialogs, the tooltip of its controls, the
// owner-drawn combo box, the toolbar renderer, the window scaling helpers and the adaptive images of Autodesk.Windows,
// the ribbon that the host shows (none here: no ribbon is drawn, so no running ribbon control is found), the
// property inspector's lookups over the stand-in's own entity classes, and the runtime class dictionary of those
// classes; and the host side of the native user32 stand-in's edit-control messages (CadHost.Part009Editor). Only
// the members called; plain behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Windows
{
	/// <summary>What a task dialog reports to its callback (the values of the Windows task dialog's notifications).</summary>
	public enum TaskDialogNotification { Created = 0, VerificationClicked = 8 }

	public class TaskDialogCallbackArgs
	{
		public TaskDialogNotification Notification { get; internal set; }
		public bool VerificationFlagChecked { get; internal set; }
	}

	public delegate bool TaskDialogCallback(ActiveTaskDialog taskDialog, TaskDialogCallbackArgs args, object callbackData);

	/// <summary>The task dialog while it is shown, as its callback sees it.</summary>
	public class ActiveTaskDialog
	{
		private readonly Dictionary<int, Button> _pulsanti;
		internal ActiveTaskDialog(Dictionary<int, Button> pulsanti) { _pulsanti = pulsanti; }

		public void EnableButton(int buttonId, bool enable)
		{
			Button b;
			if (_pulsanti.TryGetValue(buttonId, out b)) b.Enabled = enable;
		}
	}

	/// <summary>A dialog made from a named template of a template source: a text with %Name% variables, a row of
	/// buttons each answering its id, and an optional check box. Closing it answers Cancel (2).</summary>
	public class TaskDialog
	{
		private readonly string _testo;
		private readonly List<KeyValuePair<int, string>> _pulsanti = new List<KeyValuePair<int, string>>();
		private readonly string _verifica;

		private readonly string _titolo;

		public TaskDialogCallback Callback { get; set; }

		private TaskDialog(string title, string template, IDictionary<string, string> variables)
		{
			_titolo = title;
			string[] parti = template.Split('|');
			_testo = parti[0];
			if (variables != null)
				foreach (KeyValuePair<string, string> v in variables) _testo = _testo.Replace("%" + v.Key + "%", v.Value);
			foreach (string p in parti.Skip(1))
			{
				if (p.StartsWith("?")) { _verifica = p.Substring(1); continue; }
				int spazio = p.IndexOf(' ');
				_pulsanti.Add(new KeyValuePair<int, string>(int.Parse(p.Substring(0, spazio)), p.Substring(spazio + 1)));
			}
		}

		/// <summary>The template of that name in the source (a file of "[name]" lines each followed by one template line:
		/// "text|id label|id label|?check box text"); a name the source lacks throws, as a missing template does.</summary>
		public static TaskDialog CreateFromFile(string source, string templateName, Dictionary<string, string> variables = null)
		{
			string[] righe = File.ReadAllLines(source);
			int i = Array.IndexOf(righe, "[" + templateName + "]");
			if (i < 0 || i + 1 >= righe.Length) throw new ArgumentException("No task dialog template " + templateName + " in " + source);
			return new TaskDialog(templateName, righe[i + 1], variables);
		}

		public int Show() => Show(IntPtr.Zero);

		/// <summary>Shows the dialog modally over the window of that handle; returns the id of the button pressed.</summary>
		public int Show(IntPtr owner)
		{
			int risposta = 2;
			using (Form f = new Form { Text = _titolo, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false })
			{
				FlowLayoutPanel colonna = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
				colonna.Controls.Add(new Label { Text = _testo, AutoSize = true, MaximumSize = new Size(420, 0) });
				Dictionary<int, Button> pulsanti = new Dictionary<int, Button>();
				ActiveTaskDialog attivo = new ActiveTaskDialog(pulsanti);
				if (_verifica != null)
				{
					CheckBox c = new CheckBox { Text = _verifica, AutoSize = true };
					c.CheckedChanged += (s, e) => Callback?.Invoke(attivo, new TaskDialogCallbackArgs { Notification = TaskDialogNotification.VerificationClicked, VerificationFlagChecked = c.Checked }, null);
					colonna.Controls.Add(c);
				}
				FlowLayoutPanel riga = new FlowLayoutPanel { AutoSize = true };
				foreach (KeyValuePair<int, string> p in _pulsanti)
				{
					Button b = new Button { Text = p.Value, AutoSize = true };
					int id = p.Key;
					b.Click += (s, e) => { risposta = id; f.Close(); };
					pulsanti[id] = b;
					riga.Controls.Add(b);
				}
				colonna.Controls.Add(riga);
				f.Controls.Add(colonna);
				f.Load += (s, e) => Callback?.Invoke(attivo, new TaskDialogCallbackArgs { Notification = TaskDialogNotification.Created }, null);
				Control proprietario = Control.FromHandle(owner);
				if (proprietario != null) f.ShowDialog(proprietario); else f.ShowDialog();
			}
			return risposta;
		}
	}

	/// <summary>The scale of a window against the 96 dpi it was laid out at, on each axis.</summary>
	public struct ScaleFactor2D
	{
		public ScaleFactor X { get; }
		public ScaleFactor Y { get; }
		public ScaleFactor2D(double x, double y) { X = new ScaleFactor(x); Y = new ScaleFactor(y); }

		/// <summary>The scale of the screen.</summary>
		public static ScaleFactor2D System
		{
			get { using (Graphics g = Graphics.FromHwnd(IntPtr.Zero)) return new ScaleFactor2D(g.DpiX / 96.0, g.DpiY / 96.0); }
		}
	}

	/// <summary>One axis of a scale: a whole number of pixels times it gives whole pixels (rounded), a fraction gives a fraction.</summary>
	public struct ScaleFactor
	{
		private readonly double _valore;
		public ScaleFactor(double value) { _valore = value; }
		public float ToSingle() => (float)_valore;
		public double ToDouble() => _valore;
		public static int operator *(int pixels, ScaleFactor factor) => (int)Math.Round(pixels * factor._valore);
		public static float operator *(float length, ScaleFactor factor) => (float)(length * factor._valore);
	}

	public enum ScaleFactorRounding { Round }

	public enum RibbonItemSize { Standard, Large, Medium }
	public enum GalleryDisplayMode { ImagesOnly, ImagesWithText, ImagesWithTextAndKeys, List }
	public enum GalleryControlMode { None, Window, ComboBox }

	/// <summary>A control of the ribbon the host shows.</summary>
	public class RibbonItem
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Text { get; set; }
		public bool ShowText { get; set; } = true;
		public RibbonItemSize Size { get; set; }
		public bool AllowInToolBar { get; set; } = true;
	}

	public class RibbonButton : RibbonItem { }
	public class RibbonToggleButton : RibbonButton { }
	public class RibbonSplitButton : RibbonButton { }

	public class RibbonGallery : RibbonItem
	{
		public GalleryDisplayMode DisplayMode { get; set; }
	}

	public static class ComponentManager
	{
		/// <summary>The clipboard format of ribbon items dragged between the host's windows.</summary>
		public const string RibbonItemDragFormat = "Autodesk.Windows.RibbonItem";
	}
}

namespace Autodesk.Windows.Forms
{
	using Autodesk.Windows;

	/// <summary>Sizes scaled by a window's scale factor, and the scale factor of a window.</summary>
	public static class ScaleFactorExtensions
	{
		/// <param name="relativeTo">a factor already applied to the value (default: none)</param>
		public static Size Scale(this ScaleFactor2D factor, Size size, ScaleFactor2D relativeTo = default, ScaleFactorRounding rounding = ScaleFactorRounding.Round)
		{
			double x = factor.X.ToDouble() / (relativeTo.X.ToDouble() == 0 ? 1 : relativeTo.X.ToDouble());
			double y = factor.Y.ToDouble() / (relativeTo.Y.ToDouble() == 0 ? 1 : relativeTo.Y.ToDouble());
			return new Size((int)Math.Round(size.Width * x), (int)Math.Round(size.Height * y));
		}

		public static Rectangle Scale(this ScaleFactor2D factor, Rectangle rectangle, ScaleFactor2D relativeTo = default, ScaleFactorRounding rounding = ScaleFactorRounding.Round)
			=> new Rectangle(new Point(factor.Scale(new Size(rectangle.Location), relativeTo, rounding)), factor.Scale(rectangle.Size, relativeTo, rounding));

		/// <summary>The images of the list at their size scaled by the factor.</summary>
		public static void Scale(this ImageList imageList, ScaleFactor2D factor) { imageList.ImageSize = factor.Scale(imageList.ImageSize); }

		public static ScaleFactor2D ToScaleFactor2D(this SizeF factor) => new ScaleFactor2D(factor.Width, factor.Height);

		/// <summary>The scale of the screen the control is drawn on.</summary>
		public static ScaleFactor2D GetAbsoluteScaleFactor(this Control control)
		{
			using (Graphics g = control.CreateGraphics()) return new ScaleFactor2D(g.DpiX / 96.0, g.DpiY / 96.0);
		}

		/// <summary>The scale of the form holding the control: that of its screen.</summary>
		public static ScaleFactor2D FindContainerAbsoluteScaleFactor(this Control control) => (control.FindForm() ?? control).GetAbsoluteScaleFactor();

		/// <summary>Widens the list's columns with the form as it scales.</summary>
		public static void EnableAutoScaleColumnHeader(this ListView listView, Form form)
		{
			SizeF prima = form.CurrentAutoScaleDimensions;
			form.Layout += (s, e) =>
			{
				SizeF ora = form.CurrentAutoScaleDimensions;
				if (prima.Width == 0 || ora == prima) return;
				foreach (ColumnHeader c in listView.Columns) c.Width = (int)Math.Round(c.Width * ora.Width / prima.Width);
				prima = ora;
			};
		}

		/// <summary>Draws the image at its own size in pixels, whatever the resolution recorded in it.</summary>
		public static void DrawImagePixelSize(this Graphics graphics, Image image, int x, int y) { graphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height)); }
	}

	/// <summary>The images of the host's assemblies, named by pack URI
	/// ("pack://application:,,,/Assembly;component/Path"): the assembly's WPF resources (Assembly.g.resources) hold
	/// each under its path in lower case, escaped as in a URI.</summary>
	public static class AdaptiveImage
	{
		public static Bitmap Bitmap(Uri uri)
		{
			string percorso = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
			int punto = percorso.IndexOf(";component/", StringComparison.Ordinal);
			string assembly = percorso.Substring(0, punto), nome = percorso.Substring(punto + ";component/".Length).ToLowerInvariant();
			System.Reflection.Assembly a = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == assembly) ?? System.Reflection.Assembly.Load(assembly);
			using (Stream risorse = a.GetManifestResourceStream(assembly + ".g.resources"))
			{
				if (risorse != null)
					using (ResourceReader r = new ResourceReader(risorse))
						foreach (DictionaryEntry e in r)
							if (Uri.UnescapeDataString((string)e.Key) == nome) return new Bitmap((Stream)e.Value);
			}
			throw new IOException("Cannot locate resource '" + nome + "'.");
		}
	}
}

namespace Autodesk.Internal.Windows
{
	public static class ToolStripExtensions
	{
		extension(ToolStrip toolStrip)
		{
			/// <summary>A click on a tool strip of a window that is not active acts on the item at once: WinForms
			/// already passes that click through, nothing is left to set.</summary>
			public bool AllowClickThrough { get => true; set { } }
		}
	}

	/// <summary>The tooltip of a control or of the items of a tool strip; it can also be shown at the pointer with a given content.</summary>
	public class ControlToolTip
	{
		private readonly ToolTip _tooltip = new ToolTip();
		private Control _mostrato;

		public object Content { get; set; }
		public bool IsOpen => _mostrato != null;

		public void SetToolTip(Control control, string text) { _tooltip.SetToolTip(control, text); }

		/// <summary>A tool-strip item shows its own ToolTipText.</summary>
		public void SetToolTip(object item)
		{
			ToolStripItem i = item as ToolStripItem;
			if (i?.Owner != null) i.Owner.ShowItemToolTips = true;
		}

		public void SetToolTipForChildItems(ToolStrip toolStrip) { toolStrip.ShowItemToolTips = true; }

		/// <summary>Shows the content beside the pointer, over the control under it.</summary>
		public void Show()
		{
			Control sotto = Form.ActiveForm;
			if (sotto == null) return;
			Close(false);
			_mostrato = sotto;
			Point p = sotto.PointToClient(Cursor.Position);
			_tooltip.Show(Content?.ToString() ?? "", sotto, p.X + 16, p.Y + 16);
		}

		public void Close(bool immediately)
		{
			if (_mostrato != null) _tooltip.Hide(_mostrato);
			_mostrato = null;
		}
	}
}

namespace Autodesk.AutoCAD.Internal
{
	/// <summary>The host's task dialog templates (the file returned by Source, beside the host) and its name dialogs.</summary>
	public static class AcadTaskDialogs
	{
		public const string CUIReset = "CUI.Reset";
		public const string CUIRestoreBackup = "CUI.RestoreBackup";
		public const string CustomizationComfirmCopytoRibbonPanels = "CUI.ConfirmCopyToRibbonPanels";
		public const string QPRestoreDefault = "CUI.QPRestoreDefault";
		public const int QPRestoreDefault_RestorQPeSettingsButon = 1001;
		public const int QPRestoreDefault_KeepQPCustomButon = 1002;
		public const string RollOverRestoreDefault = "CUI.RollOverRestoreDefault";
		public const int RollOverRestoreDefault_KeepCustomButon = 1002;
		public const string QPSyncWithTooptip = "CUI.QPSyncWithTooltip";

		public static string Source() => Path.Combine(Path.GetDirectoryName(typeof(AcadTaskDialogs).Assembly.Location), "cadhost.taskdialogs");

		public static int ShowInvalidNameUnsupportedCharactersTD(string kind, string name, IntPtr owner) => Mostra("Name.UnsupportedCharacters", kind, name, owner);
		public static int ShowDuplicateNameErrorTD(string kind, string name, IntPtr owner) => Mostra("Name.Duplicate", kind, name, owner);
		public static int ShowInvalidNameEmptyNameTD(string kind, string name, IntPtr owner) => Mostra("Name.Empty", kind, name, owner);

		private static int Mostra(string template, string kind, string name, IntPtr owner)
			=> Autodesk.Windows.TaskDialog.CreateFromFile(Source(), template, new Dictionary<string, string> { { "Kind", kind }, { "Name", name } }).Show(owner);
	}

	/// <summary>The answers of a task dialog: the standard buttons' ids and, from 1001, its own buttons in order.</summary>
	public enum AcTaskDialogResult
	{
		AcTaskDialogResult_Cancel = 2,
		AcTaskDialogResult_Yes = 6,
		AcTaskDialogResult_CommandLink2 = 1002,
		AcTaskDialogResult_CommandLink3 = 1003,
	}

	/// <summary>A combo box whose items its owner draws; it tells whether an item is drawn in the edit field and
	/// whether the combo box has the Vista look (drawn by the system's visual styles).</summary>
	public class OwnerDrawComboBox : ComboBox
	{
		protected bool VistaTheme => Application.RenderWithVisualStyles && Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
		protected static bool IsInEdit(DrawItemState state) => (state & DrawItemState.ComboBoxEdit) != 0;
	}

	public static partial class Utils
	{
		/// <summary>Whether a command of that name is registered with the host.</summary>
		public static bool IsCommandDefined(string name) => CadHost.Host.ComandoDefinito(name);

		/// <summary>The host's feature flags: none is set, so each answers its default.</summary>
		public static bool IsFlagOn(string flag, bool defaultValue) => defaultValue;
		public static bool IsFlagOn(uint flag, bool defaultValue) => defaultValue;

		/// <summary>A button image of an open customization file from the host's image cache: the stand-in keeps no
		/// images (CUIBitmapAdd), so none is found.</summary>
		public static Bitmap CUIBitmapGet(string cuiFile, string resourceId, bool small) => null;

		/// <summary>Whether the screen point is over one of the host's toolbars: the stand-in shows none.</summary>
		public static bool IsPointOverToolbar(int x, int y) => false;

		/// <summary>Starts dragging commands onto the host's toolbars: with none shown (IsPointOverToolbar), nothing takes the drop.</summary>
		public static void StartToolbarDragDrop(StringCollection groupNames, StringCollection names, StringCollection uids, StringCollection commands, StringCollection helpStrings, StringCollection smallImages, StringCollection largeImages, StringCollection fileFullPaths) { }
	}
}

namespace Autodesk.AutoCAD.Internal.Forms
{
	/// <summary>The renderer of the host's tool strips.</summary>
	public static class ToolStripDefaultRenderer
	{
		/// <summary>The renderer of tool strips in dialogs.</summary>
		public static ToolStripRenderer Dialog { get; } = new ToolStripProfessionalRenderer { RoundedEdges = false };
	}
}

namespace Autodesk.AutoCAD.Internal.Windows
{
	/// <summary>The ribbon the host shows, with its quick-access toolbar: the stand-in draws no ribbon, so it holds no
	/// controls and no contextual-tab rules.</summary>
	public static class RibbonContent
	{
		private static readonly List<Autodesk.Windows.RibbonItem> _controlli = new List<Autodesk.Windows.RibbonItem>();
		private static readonly List<Autodesk.Windows.RibbonItem> _barraRapida = new List<Autodesk.Windows.RibbonItem>();

		public static Autodesk.Windows.RibbonItem GetRibbonControl(string id, bool searchQuickAccessToolbar)
			=> _controlli.Concat(searchQuickAccessToolbar ? _barraRapida : Enumerable.Empty<Autodesk.Windows.RibbonItem>()).FirstOrDefault(c => c.Id == id);

		public static Autodesk.Windows.RibbonItem GetNonZeroDocumentQATControl(string id) => _barraRapida.FirstOrDefault(c => c.Id == id);

		public static IEnumerable<Autodesk.Windows.RibbonItem> GetAllRibbonControls() => _controlli;

		/// <summary>The quick-access toolbar shown while a drawing is open.</summary>
		public static IEnumerable<Autodesk.Windows.RibbonItem> NonZeroDocQAT => _barraRapida;

		public static Ribbon.ContextualTabEvaluator ContextualTabEvaluator => null;

		/// <summary>The macros of the commands being dragged onto the ribbon, which a drop there runs.</summary>
		public static IList DragDropMenuMacros { get; private set; }
		public static void setDragDropMenuMacros(IList macros) { DragDropMenuMacros = macros; }
	}

	public static class QuickAccessToolbarService
	{
		/// <summary>Whether the item is one of the quick-access toolbar's own: the stand-in's toolbar has none.</summary>
		public static bool IsDefaultItem(string id) => RibbonContent.GetNonZeroDocumentQATControl(id) != null;
	}
}

namespace Autodesk.AutoCAD.Ribbon
{
	public enum GalleryControlItemSize { Standard, Large }

	public class RibbonCommandButton : Autodesk.Windows.RibbonButton { }
	public class RibbonDataBoundDropDown : Autodesk.Windows.RibbonItem { }

	/// <summary>A rule that shows a contextual ribbon tab.</summary>
	public class Rule
	{
		public string Uid { get; set; }
		public string DisplayName { get; set; }
	}

	public class ContextualTabEvaluator
	{
		public IEnumerable<Rule> Rules { get; } = new List<Rule>();
	}
}

namespace Autodesk.AutoCAD.ApplicationServices
{
	public static partial class Application
	{
		/// <summary>Shows the form modally over the window of that handle (none: the stand-in's main window).</summary>
		public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow)
		{
			Control proprietario = Control.FromHandle(owner);
			return proprietario != null ? formToShow.ShowDialog(proprietario) : formToShow.ShowDialog();
		}
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	public static partial class Application
	{
		/// <summary>The host's main window: the stand-in runs at a command line and has none (a zero handle).</summary>
		public static Windows.Window MainWindow { get; } = new Windows.Window();
	}
}

namespace Autodesk.AutoCAD.Windows
{
	/// <summary>A window of the host.</summary>
	public class Window
	{
		public IntPtr Handle { get; internal set; }
	}
}

namespace Autodesk.AutoCAD.Interop
{
	public partial class AcadPreferencesFiles
	{
		/// <summary>The main customization file, without its extension: the host's own, beside it.</summary>
		public string MenuFile => Path.Combine(Path.GetDirectoryName(typeof(AcadPreferencesFiles).Assembly.Location), "cadhost");
	}
}

namespace Autodesk.AutoCAD.Runtime
{
	public partial class RegistryKey
	{
		public void Close() { _chiave.Close(); }
	}

	/// <summary>A runtime class: one for each of the stand-in's entity classes, named as the host names it ("AcDb" and
	/// the class name).</summary>
	public partial class RXClass : RXObject
	{
		private static readonly Dictionary<Type, RXClass> _classi = new Dictionary<Type, RXClass>();
		internal Type Tipo { get; }
		private RXClass(Type tipo) { Tipo = tipo; }
		internal static RXClass Di(Type tipo) { RXClass c; if (!_classi.TryGetValue(tipo, out c)) _classi[tipo] = c = new RXClass(tipo); return c; }

		public string Name => "AcDb" + (Tipo.Name.StartsWith("DB") ? Tipo.Name.Substring(2) : Tipo.Name);
		public string DxfName => Tipo.IsAbstract ? "" : Name.Substring(4).ToUpperInvariant();
		public bool IsDerivedFrom(RXClass other) => other != null && other.Tipo.IsAssignableFrom(Tipo);

		/// <summary>The protocol extension of that class on this one: the stand-in's classes have none.</summary>
		public IntPtr QueryX(RXClass protocolClass) => IntPtr.Zero;

		/// <summary>A new object of the class, out of any database; none for a class that makes no object by itself
		/// (an abstract class, or one made only from its parts).</summary>
		public RXObject Create() => Tipo.IsAbstract || Tipo.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null : (RXObject)Activator.CreateInstance(Tipo, true);
	}

	public abstract partial class RXObject : IDisposable
	{
		public static RXClass GetClass(Type type) => RXClass.Di(type);
		public void Dispose() { }
	}

	/// <summary>The host's dictionaries of runtime classes and of services.</summary>
	public static partial class SystemObjects
	{
		public static Dictionary ClassDictionary { get; } = new Dictionary(typeof(Entity).Assembly.GetTypes().Where(t => typeof(Entity).IsAssignableFrom(t) && t.IsPublic).Select(RXClass.Di));
		public static Dictionary ServiceDictionary { get; } = new Dictionary(Enumerable.Empty<RXClass>());
	}

	/// <summary>A dictionary of the host's runtime objects by name.</summary>
	public class Dictionary : IEnumerable
	{
		internal List<RXClass> Classi { get; }
		internal Dictionary(IEnumerable<RXClass> classi) { Classi = classi.ToList(); }
		public int Count => Classi.Count;
		public bool Contains(string name) => At(name) != null;
		public RXObject At(string name) => Classi.FirstOrDefault(c => c.Name == name);

		/// <summary>The index-th entry, counted from 1.</summary>
		public RXObject At(int index) => index >= 1 && index <= Classi.Count ? Classi[index - 1] : null;
		public IEnumerator GetEnumerator() => Classi.GetEnumerator();
	}

	/// <summary>Loads the host's native modules: the stand-in has none to load.</summary>
	public partial class DynamicLinker
	{
		public bool LoadModule(string fileName, bool printIt, bool asCmd) => false;
	}
}

namespace Autodesk.AutoCAD.DatabaseServices
{
	public partial class Transaction
	{
		/// <summary>Opens the object; an erased one too when openErased.</summary>
		public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
		{
			DBObject obj = id.Oggetto;
			if (!openErased || obj == null || !obj.IsErased) return GetObject(id, mode);
			if (mode == OpenMode.ForWrite && !_aperti.Contains(obj)) _aperti.Add(obj);
			return obj;
		}
	}

	public abstract partial class DBObject : RXObject
	{
		public ObjectId Id => ObjectId;
	}

	public abstract partial class Entity
	{
		/// <summary>The stand-in opens no object for read or write: every object can be changed while a transaction holds it.</summary>
		public void UpgradeOpen() { }
		public void DowngradeOpen() { }
	}

	public partial class Database
	{
		/// <summary>A scratch database with the default tables.</summary>
		public Database() : this(true, true) { }
	}

	/// <summary>A vertex of a polyline (the host's class; the stand-in's polylines keep their points themselves).</summary>
	public abstract partial class Vertex : Entity { }
}

namespace Autodesk.AutoCAD.Internal.PropertyInspector
{
	/// <summary>The state of a property of the quick properties' lists: off or on.</summary>
	public static class StateValues { public const int ValueOff = 0; public const int ValueOn = 1; }

	/// <summary>The property inspector's view of object classes: the display name of an object is its class's name
	/// without the "AcDb"; the stand-in's classes have no subtypes, dynamic properties or categories of their own,
	/// and every object reports its name outside a database.</summary>
	public static class ObjectPropertyManagerProperties
	{
		public static string GetDisplayName(ObjectId id) => GetDisplayName(id.Oggetto as Entity);
		public static string GetDisplayName(Entity entity) => entity == null ? null : RXObject.GetClass(entity.GetType()).Name.Substring(4);

		/// <summary>No class makes its own sample object: the caller creates it from the class.</summary>
		public static ObjectId GiveClassChanceToCreate(RXClass rxClass, Database database, ref Entity entity, string layer) => ObjectId.Null;

		public static void ConvertBlkrefToXref(ObjectId id) { }
		public static bool GetSubtypes(RXClass rxClass, StringCollection subtypeIds, StringCollection displayNames) => false;
		public static bool ClassIsVetoed(RXClass rxClass, bool rollover) => false;
		public static Dictionary<string, StringCollection> GetNonEntityObjectTypes(bool rollover) => new Dictionary<string, StringCollection>();
		public static bool IsDynamicProperty(CustomProperty.PropertyCollectable property, StringCollection guid) => false;
		public static int GetCategoryId(CustomProperty.PropertyCollectable property) => property.CategoryId;

		/// <summary>The properties the inspector shows for objects of the class: its public readable properties, in
		/// one General category.</summary>
		public static CustomProperty.CollectionVector GetProperties(RXClass rxClass)
		{
			CustomProperty.CategoryCollectable general = new CustomProperty.CategoryCollectable { Name = "General" };
			foreach (System.Reflection.PropertyInfo p in rxClass.Tipo.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).OrderBy(p => p.Name))
				general.Properties.Add(new CustomProperty.PropertyCollectable { Name = p.Name });
			CustomProperty.CollectionVector all = new CustomProperty.CollectionVector();
			all.Add(general);
			return all;
		}
	}

	public static class ObjectPropertyManagerPropertyUtility
	{
		public static bool ObjectSupportsNonDBResidency(DBObject obj) => true;
	}
}

namespace Autodesk.AutoCAD.Internal.CustomProperty
{
	/// <summary>An entry of the property inspector's tree: a category or a property.</summary>
	public abstract class CollectableObject
	{
		public string Name { get; set; }
	}

	public class PropertyCollectable : CollectableObject
	{
		public int Visible { get; set; } = 1;
		public int dispid { get; set; }
		public int CategoryId { get; set; }
	}

	public class CategoryCollectable : CollectableObject
	{
		public int CategoryId { get; set; }
		public CollectionVector Properties { get; } = new CollectionVector();
	}

	public class CollectionVector
	{
		private readonly List<CollectableObject> _voci = new List<CollectableObject>();
		public int Count() => _voci.Count;
		public CollectableObject Item(int index) => _voci[index];
		internal void Add(CollectableObject item) => _voci.Add(item);
	}
}

// Namespaces of the host that 009's editor files import without calling a member in them.
namespace Autodesk.AutoCAD.Colors.Internal { internal static class ImportedBy009Editor { } }
namespace Autodesk.AutoCAD.CAL { internal static class ImportedBy009Editor { } }
namespace Autodesk.AutoCAD.Configuration { internal static class ImportedBy009Editor { } }
namespace Autodesk.AutoCAD.Internal.Customization { internal static class ImportedBy009Editor { } }
namespace Autodesk.AutoCAD.Internal.Customize { internal static class ImportedBy009Editor { } }
namespace Autodesk.AutoCAD.Internal.DatabaseServices { internal static class ImportedBy009Editor { } }

namespace CadHost
{
	/// <summary>Called by the native user32 stand-in (stubs/native/user32.c) through the runtime.</summary>
	public static class Part009Editor
	{
		/// <summary>The text of the WinForms control of that handle as WinForms itself holds it (its first WinForms
		/// class's Text, called past the overrides, which may themselves ask user32); null for no control.</summary>
		public static string TestoControllo(IntPtr handle)
		{
			Control c = Control.FromHandle(handle);
			if (c == null) return null;
			Type t = c.GetType();
			while (t.Assembly != typeof(Control).Assembly) t = t.BaseType;
			System.Reflection.Emit.DynamicMethod m = new System.Reflection.Emit.DynamicMethod("Testo", typeof(string), new[] { typeof(Control) }, typeof(Part009Editor).Module, true);
			System.Reflection.Emit.ILGenerator il = m.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
			il.Emit(System.Reflection.Emit.OpCodes.Call, t.GetProperty("Text").GetGetMethod());
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			return (string)m.Invoke(null, new object[] { c });
		}
	}
}
