namespace cdexif
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Quatania.CDTranslatorMgd;
    using Quatania.ProjectManager;

    /// <summary>
    /// Chooses a photo and shows its preview, turned as its EXIF orientation says, beside the
    /// texts ExifImageInfo yields (name, datum, longitude, latitude, altitude, rotation).
    /// </summary>
    public class Form1 : Form
    {
    	private IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("cdexif.dll");
    	private Button buttonOpen = new Button();
    	private PictureBox pictureBoxPreview = new PictureBox();
    	private Label labelInfo = new Label();
    	private OpenFileDialog openFileDialog1 = new OpenFileDialog();

    	public Form1()
    	{
    		this.Text = "cdexif";
    		this.ClientSize = new Size(560, 300);
    		buttonOpen.Text = diz.TrMsg("Apri foto...");
    		buttonOpen.SetBounds(12, 12, 120, 25);
    		buttonOpen.Click += new EventHandler(buttonOpen_Click);
    		pictureBoxPreview.SetBounds(12, 48, 240, 240);
    		pictureBoxPreview.SizeMode = PictureBoxSizeMode.Zoom;
    		labelInfo.SetBounds(264, 48, 284, 240);
    		openFileDialog1.Filter = "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg";
    		this.Controls.AddRange(new Control[] { buttonOpen, pictureBoxPreview, labelInfo });
    	}

    	private void buttonOpen_Click(object sender, EventArgs e)
    	{
    		if (openFileDialog1.ShowDialog() == DialogResult.OK)
    			ShowPhoto(openFileDialog1.FileName);
    	}

    	public void ShowPhoto(string fileName)
    	{
    		// The language of the "not available" texts comes from Language.set in the product
    		// folder ("ENG" for English), as in the other modules; anything else is Italian.
    		string languageFile = CDProjectManager.Utils().GetCDPath() + "Language.set";
    		Language language = File.Exists(languageFile) && File.ReadAllText(languageFile).ToUpper() == "ENG" ? Language.English : Language.Italian;
    		ExifImageInfo info;
    		try
    		{
    			info = new ExifImageInfo(fileName, language);
    		}
    		catch
    		{
    			MessageBox.Show(diz.TrMsg("Impossibile leggere la foto") + " " + fileName);
    			return;
    		}

    		string[] captions = { "Nome", "Datum", "Longitudine", "Latitudine", "Altitudine", "Rotazione" };
    		StringBuilder text = new StringBuilder();
    		int i = 0;
    		foreach (object value in info)
    			text.AppendLine(diz.TrMsg(captions[i++]) + ": " + value);
    		labelInfo.Text = text.ToString();

    		Bitmap preview;
    		using (Image img = Image.FromFile(fileName))
    			preview = new Bitmap(img);
    		if (!string.IsNullOrEmpty(info.PreviewRotation))
    			preview.RotateFlip((RotateFlipType)Enum.Parse(typeof(RotateFlipType), info.PreviewRotation));
    		pictureBoxPreview.Image = preview;
    	}
    }
}
