/*
 * Combines an optional horizontal part and an optional vertical part into one law text. Two
 * fixed-choice combos decide which child control sits in each panel. The four children are created
 * once and kept, so switching away and back shows their earlier entries. Child changes are
 * forwarded only for the child currently selected, and every combo change or forwarded change
 * raises LeggeChanged with the concatenated text.
 */
using System;
using System.Windows.Forms;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// The XY law panel: the horizontal part of the point (none, X on a polyline, XR from a point) and its
	/// vertical part (none, Y on the heights, YR from a point), each shown by its own law control. The law
	/// is the X part followed by the Y part, e.g. XR(P1;2)Y(PROGETTO).
	/// </summary>
	public class XYControl : System.Windows.Forms.UserControl, ILeggeControl
	{
		private System.ComponentModel.Container components = null;
		public XControl _xControl;
		public XRControl _xrControl;
		public YControl _yControl;
		public YRControl _yrControl;
		/// <summary>Index 0 no X, 1 X, 2 XR.</summary>
		public System.Windows.Forms.ComboBox comboBoxX;
		/// <summary>Index 0 no Y, 1 Y, 2 YR.</summary>
		public System.Windows.Forms.ComboBox comboBoxY;
		private System.Windows.Forms.Panel panelX;
		private System.Windows.Forms.Panel panelY;

		public XYControl()
		{
			// Children are subscribed before the combos get index 0. That assignment runs the
			// combo handlers, which leave both panels empty and build an empty law text while no
			// listener is attached.
			InitializeComponent();
			this._xControl.LeggeChanged += new LeggeControlEventHandler(this.parte_LeggeChanged);
			this._xrControl.LeggeChanged += new LeggeControlEventHandler(this.parte_LeggeChanged);
			this._yControl.LeggeChanged += new LeggeControlEventHandler(this.parte_LeggeChanged);
			this._yrControl.LeggeChanged += new LeggeControlEventHandler(this.parte_LeggeChanged);
			this.comboBoxX.SelectedIndex = 0;
			this.comboBoxY.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this._xControl = new XControl();
			this._xrControl = new XRControl();
			this._yControl = new YControl();
			this._yrControl = new YRControl();
			this.comboBoxX = new System.Windows.Forms.ComboBox();
			this.comboBoxY = new System.Windows.Forms.ComboBox();
			this.panelX = new System.Windows.Forms.Panel();
			this.panelY = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// comboBoxX
			// 
			this.comboBoxX.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxX.Items.AddRange(new object[] { "-", "X", "XR" });
			this.comboBoxX.Location = new System.Drawing.Point(3, 3);
			this.comboBoxX.Name = "comboBoxX";
			this.comboBoxX.Size = new System.Drawing.Size(60, 21);
			this.comboBoxX.TabIndex = 0;
			this.comboBoxX.SelectedIndexChanged += new System.EventHandler(this.comboBoxX_SelectedIndexChanged);
			// 
			// comboBoxY
			// 
			this.comboBoxY.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxY.Items.AddRange(new object[] { "-", "Y", "YR" });
			this.comboBoxY.Location = new System.Drawing.Point(153, 3);
			this.comboBoxY.Name = "comboBoxY";
			this.comboBoxY.Size = new System.Drawing.Size(60, 21);
			this.comboBoxY.TabIndex = 1;
			this.comboBoxY.SelectedIndexChanged += new System.EventHandler(this.comboBoxY_SelectedIndexChanged);
			// 
			// panelX, panelY: the law control of each part
			// 
			this._xControl.Dock = this._xrControl.Dock = this._yControl.Dock = this._yrControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelX.Location = new System.Drawing.Point(3, 27);
			this.panelX.Name = "panelX";
			this.panelX.Size = new System.Drawing.Size(145, 155);
			this.panelY.Location = new System.Drawing.Point(153, 27);
			this.panelY.Name = "panelY";
			this.panelY.Size = new System.Drawing.Size(145, 155);
			// 
			// XYControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.comboBoxX, this.comboBoxY, this.panelX, this.panelY });
			this.Name = "XYControl";
			this.Size = new System.Drawing.Size(300, 195);
			this.ResumeLayout(false);
		}
		#endregion

		private void comboBoxX_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clear only detaches the shown child without disposing it, so its entries survive.
			// Index 0 leaves the panel empty.
			this.panelX.Controls.Clear();
			if (this.comboBoxX.SelectedIndex == 1)
				this.panelX.Controls.Add(this._xControl);
			else if (this.comboBoxX.SelectedIndex == 2)
				this.panelX.Controls.Add(this._xrControl);
			OnLeggeChanged();
		}

		private void comboBoxY_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.panelY.Controls.Clear();
			if (this.comboBoxY.SelectedIndex == 1)
				this.panelY.Controls.Add(this._yControl);
			else if (this.comboBoxY.SelectedIndex == 2)
				this.panelY.Controls.Add(this._yrControl);
			OnLeggeChanged();
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||, so each sender and index pair is tested on its own.
		/// For example, an edit in the XR control while comboBoxX is at 1 raises nothing.
		/// </summary>
		private void parte_LeggeChanged(object sender, LeggeControlEventArgs e)
		{
			// Only the part the combos show is part of the law.
			if (sender == this._xControl && this.comboBoxX.SelectedIndex == 1 || sender == this._xrControl && this.comboBoxX.SelectedIndex == 2
				|| sender == this._yControl && this.comboBoxY.SelectedIndex == 1 || sender == this._yrControl && this.comboBoxY.SelectedIndex == 2)
				OnLeggeChanged();
		}

		#region ILeggeControl Members

		public event LeggeControlEventHandler LeggeChanged;

		private void OnLeggeChanged()
		{
			LeggeControlEventArgs args = new LeggeControlEventArgs(this.getStringa());
			if (LeggeChanged != null)
				LeggeChanged(this, args);
		}

		public string getStringa()
		{
			// Index 0, or -1 with no selection, gives an empty half. With X(CDX) chosen and Y at 0
			// the result is just X(CDX), and with both at 0 it is an empty string.
			string x = this.comboBoxX.SelectedIndex == 1 ? this._xControl.getStringa() : this.comboBoxX.SelectedIndex == 2 ? this._xrControl.getStringa() : "";
			string y = this.comboBoxY.SelectedIndex == 1 ? this._yControl.getStringa() : this.comboBoxY.SelectedIndex == 2 ? this._yrControl.getStringa() : "";
			return x + y;
		}
		#endregion
	}
}
