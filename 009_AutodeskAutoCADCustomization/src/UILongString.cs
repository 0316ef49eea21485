/*
 * Dialog for editing one long string. LongString reads and writes the text box directly, so text
 * set before showing is what the user edits.
 */
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

public partial class UILongString : Form
{
	public string LongString
	{
		get
		{
			return LongStringTextBox.Text;
		}
		set
		{
			LongStringTextBox.Text = value;
		}
	}

	public UILongString()
	{
		InitializeComponent();
	}

	protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
	{
		base.ScaleControl(factor, specified);
		this.OnScaleControl(factor);
	}
}
