/*
 * Runs a dialog that kept on top of other windows and is used to build point-cloud surfaces. The
 * user picks a model through the triangulator, the model's point-selection names fill a checkbox
 * list, and the ticked names collect in nameSelectionList. The triangulate button passes those
 * names and the model name to a CTriangulatorThreadForm. Load creates the triangulator and the
 * list, stores the form in CRunningFormReference.triangulatorForm and registers it as an observer.
 * Closed undoes all three, so the static reference is set only while a form is open.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Quatania.CDTranslatorMgd;

namespace PointCloudForm
{
	/// <summary>
	/// Summary description for CTriangulatorForm.
	/// </summary>
	public class CTriangulatorForm : System.Windows.Forms.Form, IObserver
	{
		/// <summary>
		/// Created in Load and disposed in Closed; every entity pick and selection-name query goes
		/// through it.
		/// </summary>
		private PointCloudTriangulator.CTriangulator triangulator;

		private string modelName;					//nome del modello su cui lavorare
		/// <summary>
		/// Kept in step with ticked items by the ItemCheck handler and rebuilt by UpdateListView;
		/// it is null until Load runs, so both depend on Load having happened.
		/// </summary>
		private ArrayList nameSelectionList;		//lista di nomi di tutte le selezioni che hanno servito a creare una superficie
		/// <summary>
		/// Only TrMsg is used, to translate the column header and window title in StringTraduction.
		/// </summary>
		private IDizionarioMgd diz;
		private System.Windows.Forms.Button button_SelectEntity;
		private System.Windows.Forms.ListView listView_Selection;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button button_Help;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.TextBox textBox_EntityName;
		private System.Windows.Forms.Button button_Triangulate;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		protected override void Dispose( bool disposing )
		{
			if( disposing ) 
				if(components != null)
					components.Dispose();
		
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTriangulatorForm));
			this.button_SelectEntity = new System.Windows.Forms.Button();
			this.listView_Selection = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.button_Help = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Triangulate = new System.Windows.Forms.Button();
			this.textBox_EntityName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// button_SelectEntity
			// 
			this.button_SelectEntity.BackColor = System.Drawing.SystemColors.Control;
			this.button_SelectEntity.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_SelectEntity.Image = ((System.Drawing.Image)(resources.GetObject("button_SelectEntity.Image")));
			this.button_SelectEntity.Location = new System.Drawing.Point(12, 12);
			this.button_SelectEntity.Name = "button_SelectEntity";
			this.button_SelectEntity.Size = new System.Drawing.Size(28, 28);
			this.button_SelectEntity.TabIndex = 30;
			this.button_SelectEntity.Click += new System.EventHandler(this.button_SelectEntity_Click);
			// 
			// listView_Selection
			// 
			this.listView_Selection.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.listView_Selection.BackColor = System.Drawing.SystemColors.Window;
			this.listView_Selection.CheckBoxes = true;
			this.listView_Selection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.columnHeader1});
			this.listView_Selection.FullRowSelect = true;
			this.listView_Selection.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_Selection.Location = new System.Drawing.Point(12, 56);
			this.listView_Selection.Name = "listView_Selection";
			this.listView_Selection.Size = new System.Drawing.Size(244, 140);
			this.listView_Selection.TabIndex = 11;
			this.listView_Selection.View = System.Windows.Forms.View.Details;
			this.listView_Selection.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_Selection_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Lista di Selezioni di Punti";
			this.columnHeader1.Width = 240;
			// 
			// button_Help
			// 
			this.button_Help.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_Help.BackColor = System.Drawing.SystemColors.Control;
			this.button_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_Help.Location = new System.Drawing.Point(180, 216);
			this.button_Help.Name = "button_Help";
			this.button_Help.TabIndex = 34;
			this.button_Help.Text = "?";
			this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.button_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_Cancel.Location = new System.Drawing.Point(96, 216);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.TabIndex = 33;
			this.button_Cancel.Text = "Annulla";
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// button_OK
			// 
			this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button_OK.BackColor = System.Drawing.SystemColors.Control;
			this.button_OK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button_OK.Location = new System.Drawing.Point(12, 216);
			this.button_OK.Name = "button_OK";
			this.button_OK.TabIndex = 32;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Triangulate
			// 
			this.button_Triangulate.BackColor = System.Drawing.SystemColors.Control;
			this.button_Triangulate.Image = ((System.Drawing.Image)(resources.GetObject("button_Triangulate.Image")));
			this.button_Triangulate.Location = new System.Drawing.Point(40, 12);
			this.button_Triangulate.Name = "button_Triangulate";
			this.button_Triangulate.Size = new System.Drawing.Size(28, 28);
			this.button_Triangulate.TabIndex = 35;
			this.button_Triangulate.Click += new System.EventHandler(this.button_Triangulate_Click);
			// 
			// textBox_EntityName
			// 
			this.textBox_EntityName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox_EntityName.BackColor = System.Drawing.SystemColors.Control;
			this.textBox_EntityName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_EntityName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F);
			this.textBox_EntityName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBox_EntityName.Location = new System.Drawing.Point(88, 12);
			this.textBox_EntityName.Name = "textBox_EntityName";
			this.textBox_EntityName.ReadOnly = true;
			this.textBox_EntityName.Size = new System.Drawing.Size(168, 13);
			this.textBox_EntityName.TabIndex = 31;
			this.textBox_EntityName.Text = "";
			// 
			// CTriangulatorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(268, 250);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.button_Triangulate,
																		   this.button_Help,
																		   this.button_Cancel,
																		   this.button_OK,
																		   this.button_SelectEntity,
																		   this.textBox_EntityName,
																		   this.listView_Selection});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CTriangulatorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Superfici Nuvole Punti";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CTriangulatorForm_Load);
			this.Closed += new System.EventHandler(this.CTriangulatorForm_Closed);
			this.Activated += new System.EventHandler(this.CTriangulatorForm_Activated);
			this.ResumeLayout(false);

		}
	
		/// <summary>
		/// Returns 1 while a form is stored in the static reference (set in Load, cleared in
		/// Closed), otherwise 0.
		/// </summary>
		public static int GetIfCreated() 
		{
			if (CRunningFormReference.triangulatorForm == null) return 0;
			else					return 1;
		}

 		public CTriangulatorForm()
		{
			//recupero del Dizionario
			this.diz=IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");

			// StringTraduction must follow InitializeComponent, because it overwrites texts that
			// the designer code assigns and needs the dictionary fetched just above.
			InitializeComponent();
		
			StringTraduction();
		}

		~CTriangulatorForm()
		{
		}

		/********************
		*	AUXILIARY
		********************/

		//traduzione di stringhe personalizzate
		private void StringTraduction()
		{
			this.columnHeader1.Text= this.diz.TrMsg("Lista di Selezioni di Punti");

			//form
			this.Text = this.diz.TrMsg("Superfici Nuvole Punti");

		}//end

		/********************
		*	EVENT 
		********************/
		private void CTriangulatorForm_Load(object sender, System.EventArgs e)
		{
			//inizializzazioni
			this.triangulator = new PointCloudTriangulator.CTriangulator();
			// Publishing the instance here rather than in the constructor means GetIfCreated
			// reports 1 only once the form has loaded.
			CRunningFormReference.triangulatorForm = this;

			//mi registro come osservatore dell'observable
			CRunningFormReference.listViewSubject.RegisterObserver(this);
			this.nameSelectionList = new ArrayList();
		}	

		private void CTriangulatorForm_Closed(object sender, System.EventArgs e)
		{
			//disposed del triangolatore
			this.triangulator.Dispose();

			//mi cancello dagli osservatori
			CRunningFormReference.listViewSubject.RemoveObserver(this);
			CRunningFormReference.triangulatorForm = null;
		}
		
		//abilitazione dei controlli
		public void ControlAbilitation(bool abilitation)
		{
			// OK, Cancel and Help are never touched, so the dialog can still be closed while the
			// picking controls are disabled.
			if (abilitation == false)
			{
				this.button_SelectEntity.Enabled = false;
				this.button_Triangulate.Enabled = false;
				this.textBox_EntityName.Enabled = false;
				this.listView_Selection.Enabled = false;
			}
			else
			{
				this.button_SelectEntity.Enabled = true;
				this.button_Triangulate.Enabled = true;
				this.textBox_EntityName.Enabled = true;
				this.listView_Selection.Enabled = true;
			}	

		}

		/********************
		*	EVENTI
		********************/
		private void button_SelectEntity_Click(object sender, System.EventArgs e)
		{
			// The form is hidden while the triangulator's picking runs and is shown again
			// afterwards, whether or not a model came back.
			this.Visible = false;

			string selectedModelName = this.triangulator.SelectEntityDataMgd();
			// An empty name leaves the model, text box and list exactly as they were.
			if (selectedModelName != "")	
			{
				this.modelName = selectedModelName;
				this.textBox_EntityName.Text = this.modelName;
				//mi prendo i nomi dale selezioni del modello
				string[] ptsSelectionNames = this.triangulator.GetSelectionNameMgd(this.modelName);

				//aggiornamento della listView
				this.listView_Selection.Items.Clear();
				// The items were just cleared, so CheckedItems is empty and UpdateListView empties
				// nameSelectionList; picking a model therefore drops every earlier tick.
				UpdateListView(this.modelName, ptsSelectionNames);
			}

			this.Visible = true;
		}	

		private void listView_Selection_ItemCheck(Object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// CurrentValue is the state before the click: Unchecked means the item is being ticked
			// and its text is appended, Checked means it is being unticked and the first equal
			// name is removed, Indeterminate changes nothing.
			ListView.ListViewItemCollection listItems = this.listView_Selection.Items;

			//trovato da attivare
			if (e.CurrentValue == CheckState.Unchecked)
			{
				// The loop only finds the item whose Index equals e.Index, then stops.
				foreach(ListViewItem item in listItems)
				{
					if(item.Index == e.Index)
					{
						this.nameSelectionList.Add(item.Text);
						break;
					}
				}
			}
			else if (e.CurrentValue == CheckState.Checked)
			{
				foreach(ListViewItem item in listItems)
				{
					if(item.Index == e.Index)
					{
						int cancIndex = this.nameSelectionList.IndexOf(item.Text);
						// A name that is no longer in the list removes nothing.
						if (cancIndex < 0) break;
						this.nameSelectionList.RemoveAt(cancIndex);
						break;
					}
				}		
			}
		}

		public void UpdateListView(string modelName, string[] pointsSelectionName)
		{
			// Chosen names are rebuilt from the ticked items on every call, even for another model.
			// Tick marks already shown are not reset.
			this.nameSelectionList.Clear();
			foreach(ListViewItem checkedItem in this.listView_Selection.CheckedItems)
				this.nameSelectionList.Add(checkedItem.Text);

			// New names are added only when the argument matches the form's current model; a call
			// for another model only rebuilds the ticked list. Empty names and names already shown
			// are skipped, so calling twice with the same array adds nothing the second time.
			if (this.modelName == modelName)
			{
				foreach(string ptsName in pointsSelectionName)
				{
					if (ptsName != "")
					{
						bool esiste = false;
						//vedo il valore
						foreach(ListViewItem item in this.listView_Selection.Items)
						{
							if (item.Text == ptsName)
							{
								esiste = true;
								break;
							}
						}
                		
						if (esiste == false)
						{
							this.listView_Selection.Items.Add(ptsName);
						}
					}
				}
			}
		}

		private void button_Triangulate_Click(object sender, System.EventArgs e)
		{
		
			// if is initialize the model
			if (this.modelName != null)
			{
				// Nothing happens until a model has been picked; the thread form gets the current
				// model name and the ticked-name list.
				CTriangulatorThreadForm triangulatorAccept = new CTriangulatorThreadForm(this.modelName, this.nameSelectionList);
				triangulatorAccept.Owner = this.ParentForm;
				triangulatorAccept.Show();
			}
		}

		private void CTriangulatorForm_Activated(object sender, System.EventArgs e)
		{
			// TopMost is set again on every activation so the dialog stays above other windows.
			this.TopMost = true;
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void button_Help_Click(object sender, System.EventArgs e)
		{		
			// The help file is looked up in a Help folder next to the running assembly and opened
			// at a fixed topic page.
			string manualHelp = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); 			
			manualHelp += "\\Help\\CDHelp.chm";
			Help.ShowHelp(this, manualHelp, "Triangolazione_nuvole_Punti_cd_pclt_.htm");
		}
	}
}
