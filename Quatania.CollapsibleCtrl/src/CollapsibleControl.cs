using System.Collections.Generic;
using System.Windows.Forms;

namespace Quatania.CollapsibleCtrl
{
	/// <summary>A titled section of a CollapsibleControl: a header button over its control.</summary>
	public class CollapsibleControlSection
	{
		internal readonly Button Header;
		internal readonly Control Content;
		internal bool Expanded = true;

		public CollapsibleControlSection(string title, Control content)
		{
			Header = new Button();
			Header.Text = title;
			Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Header.Dock = DockStyle.Top;
			Content = content;
			Content.Dock = DockStyle.Top;
		}
	}

	/// <summary>
	/// A scrolling column of titled sections; clicking a title expands or collapses its section.
	/// </summary>
	public class CollapsibleControl : UserControl
	{
		private readonly List<CollapsibleControlSection> _sections = new List<CollapsibleControlSection>();

		public CollapsibleControl()
		{
			AutoScroll = true;
		}

		public void AddSection(CollapsibleControlSection section)
		{
			_sections.Add(section);
			section.Header.Click += delegate { Expand(_sections.IndexOf(section), !section.Expanded); };
			// Docking lays out from the back of the z-order: each new control goes to the front, below the others.
			Controls.Add(section.Header);
			section.Header.BringToFront();
			Controls.Add(section.Content);
			section.Content.BringToFront();
		}

		public void Expand(int index, bool expanded)
		{
			_sections[index].Expanded = expanded;
			_sections[index].Content.Visible = expanded;
		}

		public bool Expand(int index)
		{
			return _sections[index].Expanded;
		}

		public void Reset()
		{
			_sections.Clear();
			Controls.Clear();
		}
	}
}
