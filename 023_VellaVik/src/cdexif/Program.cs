/*
 * Start returns early when CDProjectManager.IsCDInizializzato() is false. Otherwise it enables
 * visual styles and shows Form1 modally, blocking until the form closes.
 */
namespace cdexif
{
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using Quatania.CDTranslatorMgd;
    using Quatania.ProjectManager;
    using VellaVik.Exif;

    public class Program
    {	
    	public static void Start()
    	{
     		IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdexif.dll");
			if (!CDProjectManager.IsCDInizializzato())
				return;

			Application.EnableVisualStyles();
			Form1 f = new Form1();
			f.ShowDialog();   		
		}
	}
}
