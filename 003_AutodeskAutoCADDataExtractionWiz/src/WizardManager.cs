using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// Builds the wizard's pages and moves between them by their previous/next names: the drawings page,
	/// the blocks and properties page, and the page that shows the extracted data and writes it.
	/// </summary>
	public class WizardManager
	{
		private readonly Dictionary<string, WizardPanelWithNavigation> m_pages = new Dictionary<string, WizardPanelWithNavigation>();
		private WizardPanelWithNavigation m_current;

		public WizardManager()
		{
			DataExtractionManager = new ExtractionManager();
			WizardBase = new WizardBase();
			WizardBase.NavigatePrevious.Click += (s, e) => { if (m_current.TryPrevious()) ShowPage(m_current.Previous); };
			WizardBase.NavigateNext.Click += (s, e) => { if (m_current.TryNext()) ShowPage(m_current.Next); };
			WizardBase.NavigateFinish.Click += (s, e) =>
			{
				if (m_current.TryNext() && DataExtractionManager.Finish(false))
					WizardBase.DialogResult = DialogResult.OK;
			};
			WizardBase.NavigateCancel.Click += (s, e) => { if (m_current.TryCancel()) WizardBase.DialogResult = DialogResult.Cancel; };
			Add(new SelectDrawingsPanel(this, "SelectDrawings", null, "SelectAttributes", false, true));
			Add(new SelectAttributesPanel(this, "SelectAttributes", "SelectDrawings", "ReviewData", false, true));
			Add(new ReviewDataPanel(this, "ReviewData", "SelectAttributes", null, true, true));
			ShowPage("SelectDrawings");
		}

		public ExtractionManager DataExtractionManager { get; }
		public WizardBase WizardBase { get; }

		private void Add(WizardPanelWithNavigation page) { m_pages[page.PageName] = page; }

		/// <summary>Puts the page in the window; the buttons follow its names, and the page may then change Next.</summary>
		private void ShowPage(string name)
		{
			WizardPanelWithNavigation page = m_pages[name];
			WizardBase.NavigatePrevious.Enabled = page.Previous != null;
			WizardBase.NavigateNext.Enabled = page.Next != null;
			WizardBase.NavigateFinish.Enabled = page.Finish;
			WizardBase.UIRoot.Controls.Clear();
			m_current = page;
			page.Dock = DockStyle.Fill;
			WizardBase.UIRoot.Controls.Add(page);
		}

		/// <summary>Extracts the data of the drawings page's choices.</summary>
		public bool DoExtraction()
		{
			DataExtractionManager.DrawingDataSet.Extract(true);
			return DataExtractionManager.DrawingDataSet.Extracted;
		}

		/// <summary>Shows the wizard modally over the host.</summary>
		public DialogResult Run() => Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(null, WizardBase);
	}

	/// <summary>The wizard's window: the page area (UIRoot) over the navigation buttons.</summary>
	public class WizardBase : Form
	{
		public Panel UIRoot { get; } = new Panel { Dock = DockStyle.Fill };
		public Button NavigatePrevious { get; } = new Button { Text = LocalResources.GetString("Wizard.Back") };
		public Button NavigateNext { get; } = new Button { Text = LocalResources.GetString("Wizard.Next") };
		public Button NavigateFinish { get; } = new Button { Text = LocalResources.GetString("Wizard.Finish") };
		public Button NavigateCancel { get; } = new Button { Text = LocalResources.GetString("Wizard.Cancel") };

		public WizardBase()
		{
			Text = LocalResources.GetString("AppName");
			ClientSize = new Size(580, 420);
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
			buttons.Controls.AddRange(new Control[] { NavigateCancel, NavigateFinish, NavigateNext, NavigatePrevious });
			Controls.Add(UIRoot);
			Controls.Add(buttons);
		}
	}

	/// <summary>A wizard page with the names of the pages before and after it (the window shows no banner).</summary>
	public class WizardPanelWithNavigation : UserControl
	{
		protected WizardManager wizardManager;

		public WizardPanelWithNavigation(WizardManager wManager, string name, string previous, string next, bool finish, bool banner)
		{
			wizardManager = wManager;
			PageName = name;
			Previous = previous;
			Next = next;
			Finish = finish;
		}

		public string PageName { get; }
		public string Previous { get; }
		public string Next { get; }
		/// <summary>Finish is offered on this page.</summary>
		public bool Finish { get; }

		public virtual bool TryNext() => true;
		public virtual bool TryPrevious() => true;
		public virtual bool TryCancel() => true;
	}
}
