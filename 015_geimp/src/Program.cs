/*
 * Gets a dictionary for geimp.dll and returns without showing anything when
 * CDProjectManager.IsCDInizializzato() is false; otherwise it opens Form1.
 */
using System.Windows.Forms;
using Quatania.ProjectManager;
using Quatania.CDTranslatorMgd;
using KMLimport;

namespace geimp
{
	public class Program
	{
		public static void Start()
		{
			IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("geimp.dll")
                                as IDizionarioMgd;
			if (CDProjectManager.IsCDInizializzato() == false)
			{
				return;
			}
			
			Application.EnableVisualStyles();

            Form1 form_empty = new Form1();
            // ShowDialog keeps Start blocked until the form closes.
            form_empty.ShowDialog();
		}
	}
}
