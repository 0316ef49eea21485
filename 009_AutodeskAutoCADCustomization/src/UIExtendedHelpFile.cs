/*
 * Lists help ids in a sorted list box, with each id's resource-dictionary entry shown as its
 * tooltip, and lets the user pick one. button1 or a double-click stores the trimmed selection in
 * HelpId and closes with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using Autodesk.AutoCAD.Internal.Forms;

using Autodesk.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

public partial class UIExtendedHelpFile : Form
{
	public string HelpId
	{
		get
		{
			return msHelpId;
		}
		set
		{
			msHelpId = value;
		}
	}

	public UIExtendedHelpFile(ResourceDictionary dictionary, ICollection ids)
	{
		InitializeComponent();
		mHelpProvider = new Autodesk.AutoCAD.Internal.Forms.HelpProvider();
		mHelpProvider.SetToolTip(listBox1);
		foreach (object id in ids)
		{
			// Because the list is sorted, Add returns the position the item landed at, so it is
			// read back at once, before later adds shift it.
			int index = listBox1.Items.Add(id.ToString());
			object obj = dictionary[id];
			DependencyObject dependencyObject = obj as DependencyObject;
			if (dependencyObject != null)
			{
				dependencyObject.SetValue(FrameworkElement.MarginProperty, new Thickness(5.0));
			}
			mHelpProvider.SetToolTip(listBox1.Items[index], obj);
		}
	}

	protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
	{
		base.ScaleControl(factor, specified);
		this.OnScaleControl(factor);
	}

	private void button1_Click(object sender, EventArgs e)
	{
		// With no selection, or text that is blank after trimming, the dialog stays open. msHelpId
		// has still been overwritten with the trimmed text by then.
		if (listBox1.SelectedIndex != -1)
		{
			msHelpId = listBox1.SelectedItem.ToString();
			msHelpId = msHelpId.TrimStart();
			msHelpId = msHelpId.TrimEnd();
			if (!string.IsNullOrEmpty(msHelpId))
			{
				base.DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}
	}

	private void button3_Click(object sender, EventArgs e)
	{
		mHelpProvider.InvokeHelp("ExtendedHelpFileDialog");
	}

	private void UIExtendedHelpFile_HelpRequested(object sender, HelpEventArgs hlpevent)
	{
		mHelpProvider.InvokeHelp("ExtendedHelpFileDialog");
	}

	private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
	{
		// A double-click runs the same checks and close as button1.
		button1_Click(sender, e);
	}
}
