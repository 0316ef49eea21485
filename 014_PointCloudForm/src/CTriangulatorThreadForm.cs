using System;
using System.IO;
using System.Diagnostics; // Accesso ai parametri di sistema
using System.Threading;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Quatania.CDTranslatorMgd;
using PointCloudTriangulatorThread;
using Dizfs_namespaceMgd;

namespace PointCloudForm
{
	/// <summary>
	/// Runs TriangulateSelectionMgd on one background thread and loops the progress bar on another.
	/// While this form is open, loaderForm and triangulatorForm are disabled, and Closed enables
	/// them again.
	/// </summary>
	public class CTriangulatorThreadForm : System.Windows.Forms.Form
	{
		#region | Private Members |

		// Thread di triangolazione
		private PointCloudTriangulatorThread.CTriangulatorThread triangulatorThread;
		// Selezione
		private string modelName;
		private ArrayList nameSelList;
		// Threads di triangolazione e di aggiornamento grafica della progressBar
		private Thread triangulationThread;
		private Thread progressThread;

		// Stato del form. Emette un messaggio diverso a seconda
		// dello stato con cui viene chiuso il thread
		enum FormCloseType {NORMAL_CLOSE = 0, ABORT_CLOSE = 1};
		// Oggetto per traduzioni, dizionario
		// Accede ai dizionari multilingua
		private IDizionarioMgd diz;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_StopThread;
		private System.Windows.Forms.TextBox textBox_File;
		private System.Windows.Forms.TextBox textBox_Triangulation;
		private System.Windows.Forms.ProgressBar progressBar_Triangulation;

		#endregion | Private Members |

		#region | Delegate |
		// Delegate per la scrittura di una property da un altro thread.
		private delegate void SetControlPropertyCallback(Control oControl, string propName, object propValue);
		/// <summary>
		/// Sets a property by name on the UI thread. Names match case-insensitively, so "text" sets
		/// Text, and the first match wins. An unknown name does nothing. A value whose type differs
		/// from the property's type makes SetValue throw.
		/// </summary>
		private void SetControlProperty(Control oControl, string propName, object propValue)
		{
			// Se è necessario usare un invoke per evitare cross-thread
			if (oControl.InvokeRequired)
			{
				// Crea un delegate per settare la property nel namespace di questo thread
				// e si auto-chiama passando un'istanza di delegate.
				SetControlPropertyCallback delLocalRef = new SetControlPropertyCallback(SetControlProperty);
				// Invoke waits until the UI thread runs the call. While a worker is inside it, the
				// UI thread must not be blocked waiting on that worker.
				oControl.Invoke(delLocalRef, new object[]{oControl, propName, propValue});
			}
			else
			{
				// Cerca la property per nome e ne imposta il valore
				Type oType = oControl.GetType(); 
				PropertyInfo[] aPropInfo = oType.GetProperties();

				foreach (PropertyInfo oPropInfo in aPropInfo)	
					if (oPropInfo.Name.ToUpper() == propName.ToUpper())
					{
						oPropInfo.SetValue(oControl, propValue, null);
						break;
					}
			}
		}
		// Delegate per l'update della progress bar da un altro thread.
		private delegate void SetProgressBarCallback(Control oControl);
		/// <summary>
		/// Each call adds Step (1). When Value reaches Maximum (1000) it drops back to 0, so the
		/// bar loops every 1000 calls.
		/// </summary>
		private void SetProgressBar(Control oControl)
		{
			// Se è necessario usare un invoke per evitare cross-thread
			if (oControl.InvokeRequired)
			{
				// Delegate per aggiornare la grafica della progress bar
				// Si auto-chiama.
				SetProgressBarCallback delLocalRef = new SetProgressBarCallback(SetProgressBar);
				oControl.Invoke(delLocalRef, new object[]{oControl});
			}
			else
			{
				((ProgressBar)oControl).PerformStep();

				if (((ProgressBar)oControl).Value == ((ProgressBar)oControl).Maximum)
					((ProgressBar)oControl).Value = 0;
			}
		}
		// Delegate per la chiusura dal form da un altro thread
		private delegate void CloseFormCallback(Form oForm);
		/// <summary>
		/// Terminating may run on the triangulation thread, so Close is marshalled to the thread
		/// that owns the form.
		/// </summary>
		private void CloseForm(Form oForm)
		{
			// Se è necessario usare un invoke per evitare cross-thread
			if (oForm.InvokeRequired)
			{
				// Delegate per chiudere la form.
				// Si auto-chiama.
				CloseFormCallback delLocalRef = new CloseFormCallback(CloseForm);
				oForm.Invoke(delLocalRef, new object[]{oForm});
			}
			else
				oForm.Close();
		}
		#endregion | Delegate |

		#region | Threads |

		// Worker-thread per la triangolazione
		public void WorkerThread1()
		{
			// Prima triangolazione
			triangulatorThread.TriangulateSelectionMgd(modelName, nameSelList);	
			// This runs on the triangulation thread, so every control change inside Terminating
			// goes through the Invoke helpers.
			Terminating(FormCloseType.NORMAL_CLOSE);
		}
		// Thread di update della progressBar
		public void WorkerThread2()
		{
			// Nothing in the loop ends it. Terminating stops it with Abort.
			while(true)
			{
				// Tempo di attesa tra gli scatti della progress bar
				for(int i=0;i<10000000;i++);

				// The pause before this call is 10,000,000 empty iterations, so its length in time
				// varies with the machine.
				SetProgressBar(progressBar_Triangulation);
			}
		}

		#endregion | Threads |

		#region | Deactivation |

		/// <summary>
		/// Undoes what Load set up: clears the running reference and enables the other forms again.
		/// </summary>
		private void CTriangulatorThreadForm_Closed(object sender, System.EventArgs e)
		{
			CRunningFormReference.triangulatorThreadForm = null;
			if (CRunningFormReference.loaderForm != null)
			{
				CRunningFormReference.loaderForm.ControlAbilitation(true);
			}
			if(CRunningFormReference.triangulatorForm!= null)
			{
				CRunningFormReference.triangulatorForm.ControlAbilitation(true);
			}
		}
		#endregion | Deactivation |

		#region | Event handlers |

		private void button_StopThread_Click(object sender, System.EventArgs e)
		{
			Terminating(FormCloseType.ABORT_CLOSE);
		}

		#endregion | Event handlers |

		// Sub-terminazione thread. Chiude form triangolationDialogInterface
		//Aggiunto CloseType in modo da poter avvisare l'utente di differenti cause
		//di chiusura (es. Se si e' preso il comando di chiusura perche' la triangolazione
		//è andata a buon fine)
		private void Terminating(FormCloseType closeType)
		{
			// NORMAL_CLOSE arrives from the triangulation thread and ABORT_CLOSE from the UI
			// thread. The form closes only when result is OK. If the user cancels the abort
			// prompt, both threads keep running.
			string message = "";
			// dichiarazione del messagebox.. errore se risposdente a button1 è ...
			string caption = "";
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
			MessageBoxButtons buttons = MessageBoxButtons.OK;
			switch (closeType)
			{
				case FormCloseType.NORMAL_CLOSE:
					//Abortisco il thread della progress bar
					progressThread.Abort();
					SetControlProperty(progressBar_Triangulation, "text", diz.TrMsg("Triangolazione terminata!"));
					// Through reflection the value must be a boxed Int32 to match
					// ProgressBar.Value.
					SetControlProperty(progressBar_Triangulation, "value", (Int32)progressBar_Triangulation.Maximum);
					// dichiarazione del messagebox.. errore se risposdente a button1 è ...
					message = diz.TrMsg("Triangolazione terminata!");
					caption = diz.TrMsg("Triangolazioni");
					result = MessageBox.Show(message,caption, buttons, MessageBoxIcon.Exclamation);
					break;

				case FormCloseType.ABORT_CLOSE:
					// dichiarazione del messagebox.. .
					message = diz.TrMsg("Sospendere la triangolazione?");
					caption = diz.TrMsg("Triangolazioni");
					buttons = MessageBoxButtons.OKCancel;
					// Mostra la messagebox.
					// In base al risultato abortisce o chiude la triangolazione
					result = MessageBox.Show(message,caption, buttons, MessageBoxIcon.Exclamation);
					if (result == DialogResult.OK)
					{
						SetControlProperty(button_StopThread, "enabled", false);
						SetControlProperty(textBox_Triangulation, "text", diz.TrMsg("Triangolazione in sospensione!..."));
						SetControlProperty(progressBar_Triangulation, "value", (Int32)progressBar_Triangulation.Maximum);
						// The order matters. The progress thread stops first, then the
						// triangulation thread is aborted and joined, so
						// DestroyTriangulateSelectionMgd never runs while the triangulation is
						// still running. Join blocks the UI thread until the abort completes.
						progressThread.Abort();
						triangulationThread.Abort();
						triangulationThread.Join();
						//Settaggio dello stato a Dirty per le object
						triangulatorThread.DestroyTriangulateSelectionMgd(modelName, nameSelList);
					}
					break;
			}

			// Se OK o NORMAL_CLOSE
			if(result == DialogResult.OK)
				// Si chiude il form 
				CloseForm(this);
		}

		public CTriangulatorThreadForm()
		{
			// recupero il dizionario multi-lingua
			diz = IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");
			InitializeComponent();
			// This must follow InitializeComponent, because it writes into the controls created
			// there, and it also needs diz.
			StringTraduction();
		}

		public CTriangulatorThreadForm(string selModel, ArrayList indexList)
		{
			// recupero il dizionario multi-lingua
			diz = IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");
			InitializeComponent();
			StringTraduction();
			// inizializzo modelname e indexList
			modelName = selModel;
			// The list is kept by reference. The same object goes to both TriangulateSelectionMgd
			// and DestroyTriangulateSelectionMgd. The parameterless constructor leaves both fields
			// null.
			nameSelList = indexList;
		}

		~CTriangulatorThreadForm()
		{}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTriangulatorThreadForm));
			this.label1 = new System.Windows.Forms.Label();
			this.button_StopThread = new System.Windows.Forms.Button();
			this.textBox_File = new System.Windows.Forms.TextBox();
			this.textBox_Triangulation = new System.Windows.Forms.TextBox();
			this.progressBar_Triangulation = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(9, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "File :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button_StopThread
			// 
			this.button_StopThread.BackColor = System.Drawing.SystemColors.Control;
			this.button_StopThread.Location = new System.Drawing.Point(110, 96);
			this.button_StopThread.Name = "button_StopThread";
			this.button_StopThread.TabIndex = 1;
			this.button_StopThread.Text = "Annulla";
			this.button_StopThread.Click += new System.EventHandler(this.button_StopThread_Click);
			// 
			// textBox_File
			// 
			this.textBox_File.BackColor = System.Drawing.SystemColors.Control;
			this.textBox_File.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox_File.Location = new System.Drawing.Point(48, 12);
			this.textBox_File.Name = "textBox_File";
			this.textBox_File.Size = new System.Drawing.Size(236, 13);
			this.textBox_File.TabIndex = 3;
			this.textBox_File.Text = "Nome File";
			// 
			// textBox_Triangulation
			// 
			this.textBox_Triangulation.BackColor = System.Drawing.SystemColors.Control;
			this.textBox_Triangulation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox_Triangulation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox_Triangulation.Location = new System.Drawing.Point(11, 36);
			this.textBox_Triangulation.Name = "textBox_Triangulation";
			this.textBox_Triangulation.Size = new System.Drawing.Size(273, 13);
			this.textBox_Triangulation.TabIndex = 6;
			this.textBox_Triangulation.Text = "Triangolazione in corso!...";
			// 
			// progressBar_Triangulation
			// 
			this.progressBar_Triangulation.BackColor = System.Drawing.Color.Silver;
			this.progressBar_Triangulation.Location = new System.Drawing.Point(12, 60);
			this.progressBar_Triangulation.Maximum = 1000;
			this.progressBar_Triangulation.Name = "progressBar_Triangulation";
			this.progressBar_Triangulation.Size = new System.Drawing.Size(272, 16);
			this.progressBar_Triangulation.Step = 1;
			this.progressBar_Triangulation.TabIndex = 13;
			// 
			// CTriangulatorThreadForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(294, 132);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.progressBar_Triangulation,
			this.textBox_File,
			this.label1,
			this.textBox_Triangulation,
			this.button_StopThread});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(150, 150);
			this.Name = "CTriangulatorThreadForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Triangolazione Nuvole Punti";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.TriangulationDialogInterface_Load);
			this.Closed += new System.EventHandler(this.CTriangulatorThreadForm_Closed);
			this.ResumeLayout(false);
		}

		// funzione per la traduzione delle stringhe utilizzando
		// il file XML
		private void StringTraduction()
		{
			button_StopThread.Text = diz.TrMsg("Annulla");
			textBox_File.Text = diz.TrMsg("Nome File");
			textBox_Triangulation.Text = diz.TrMsg("Triangolazione in corso!...");
			this.Text = diz.TrMsg("Triangolazione Nuvole Punti");
		}

		// Impostazioni display al caricamento del form
		private void TriangulationDialogInterface_Load(object sender, System.EventArgs e)
		{
			// Inizializzo il CTriangulatorThread
			triangulatorThread = new CTriangulatorThread();

			// Bloccare lo user-interface durante la triangolazione
			CRunningFormReference.triangulatorThreadForm = this;
			// Disables the other forms during triangulation. CTriangulatorThreadForm_Closed
			// enables them again.
			if(CRunningFormReference.loaderForm != null)
			{
				CRunningFormReference.loaderForm.ControlAbilitation(false);
			}
			if(CRunningFormReference.triangulatorForm != null)
			{
				CRunningFormReference.triangulatorForm.ControlAbilitation(false);
			}

			// Nomi del file e di progresso
			textBox_File.Text = modelName;
			textBox_Triangulation.Text = diz.TrMsg("Triangolazione in corso!...");

			// I form di triangolation e progress-bar sono su threads distinti
			progressThread = new Thread(new ThreadStart(WorkerThread2));
			// triangulatorThread and both thread fields are set before either thread starts.
			// WorkerThread1 uses the former, and Terminating may abort either thread.
			triangulationThread = new Thread(new ThreadStart(WorkerThread1));

			// I threads vengono settati a priorità basse in modo che
			// l'utente possa switchare tra applicazioni.
			progressThread.Priority = ThreadPriority.Lowest;
			triangulationThread.Priority = ThreadPriority.BelowNormal;
			
			// I threads vengono startati
			progressThread.Start();
			triangulationThread.Start();
		}
	}
}
