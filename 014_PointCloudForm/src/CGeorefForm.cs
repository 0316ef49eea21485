/*
 * Lets the user pick a point-cloud entity, enter or load from a text file the coordinates of three
 * reference points (Laser1, Laser2 and a support point), and then apply a rotation-translation to
 * that cloud through a CSetter. The constructor fills the grid with those three rows and reads the
 * prism elevation difference from an ini file in the assembly folder. LoadParam copies the grid
 * and text box values into _param and subtracts that elevation from both laser Z values. The OK
 * handler reads the model's .zfs data through IDizf and can open a PointCloud_zf dialog to pick a
 * target pixel, which GetImg2ZfMap turns into zfs line and pixel numbers before
 * SetPC_RotTranslaMgd is called. The form registers itself in CRunningFormReference and with the
 * shared list view subject, and undoes both when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PointCloudSetter;
using Quatania.CDTranslatorMgd;
using Dizfs_namespaceMgd;

namespace PointCloudForm
{
    //---------------------------------------------------------------------------
    //---------------------------------------------------------------------------
    public partial class CGeorefForm : Form, IObserver
    {
        //-----------------------------------------------------------------------
        //                            A T T R I B U T I
        //-----------------------------------------------------------------------
        private CSetter _entitySetter;
        /// <summary>
        /// Set only by button_SelectEntity_Click; null means no cloud has been chosen, and both
        /// georeference handlers stop with a message while it is null.
        /// </summary>
        private string _modelName;
        private Quatania.CDTranslatorMgd.IDizionarioMgd _diz;
        /// <summary>
        /// Created on first use by LoadParam and overwritten with the grid values on every call;
        /// public, so code outside the form can read the last loaded values.
        /// </summary>
        public Zfscloud.ProcessingParam _param;
        private Dizfs_namespaceMgd.IDizf _idizf;
        /// <summary>
        /// After a file is picked, this holds the folder of that file without a trailing separator,
        /// and it is used as InitialDirectory for the next dialog.
        /// </summary>
        private string _lastOpenFilePath = "";
        /// <summary>
        /// Folder of the model's .zfs file with a trailing separator, set in toolStripOk_Click;
        /// while it is empty, the target-picking dialog is skipped.
        /// </summary>
        private string _zf_pathname = "";
        /// <summary>
        /// Model path returned by CSetter with ".zfs" appended; buttongeoref2_Click also relies on
        /// it being non-empty.
        /// </summary>
        private string _zf_fullpathname = "";
        /// <summary>
        /// Model file name without its folder, handed to PointCloud_zf.
        /// </summary>
        private string _fileName = "";
        //-----------------------------------------------------------------------
        //                M E T H O D  - public - 
        //-----------------------------------------------------------------------

        //---------------------------------------------------------
        //Constructor public
        //---------------------------------------------------------
        public CGeorefForm()
        {
            // The dictionary has to exist before AddData runs, because AddData translates the
            // cloud text box placeholder through it.
            _diz = (Quatania.CDTranslatorMgd.IDizionarioMgd)
                    IDizionarioFactoryMgd.getFactory()
                    .getDizionario("PointCloudInterface.dll");
            
            // InitializeComponent must come before AddData, which adds rows to the grid and writes
            // textBoxprysmelev; neither control exists until this call.
            InitializeComponent();
            translateStrings();
            AddData();
        }
        //---------------------------------------------------------
        //Caption translator public
        //---------------------------------------------------------
        private void translateStrings()
        {
        }
        //---------------------------------------------------------
        //Event handler triggered by Execute button
        //---------------------------------------------------------
        private void toolStripOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            if( _modelName == null )
            {
                MessageBox.Show("Nessuna nuvola selezionata!");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            Dizfs_namespaceMgd.IDizfFactoryMgd ZFSfactory = IDizfFactoryMgd.getFactory();
            _idizf = ZFSfactory.getDizf();

            // Trace with a Windows path: GetModelPathMgd returning C:\d\m gives Substring "\m",
            // Remove(0, 1) gives "m", and the full name becomes C:\d\m.zfs.
            _zf_fullpathname = _entitySetter.GetModelPathMgd();

            // An empty model path leaves _zf_pathname unchanged, which is empty on a first run, so
            // the picking step below is skipped.
            if (_zf_fullpathname.Length > 0)
            {
                _fileName = _zf_fullpathname.Substring(_zf_fullpathname.LastIndexOf(Path.DirectorySeparatorChar));
                _fileName = _fileName.Remove(0, 1);
                _zf_fullpathname += ".zfs";

                // A zero return from GetGeneralData counts as a read failure; returning here
                // leaves the form open.
                if (_idizf.GetGeneralData(_zf_fullpathname) == 0)
                {
                    MessageBox.Show("Error in zfs data reading.");
                    return;
                }
                // Removes the separator, the file name and ".zfs" (1 + length + 4 = length + 5
                // characters) from the last separator on, so C:\d\m.zfs loses "\m.zfs" and becomes
                // C:\d, and then a separator is added back.
                _zf_pathname = _zf_fullpathname.Remove(_zf_fullpathname.LastIndexOf(Path.DirectorySeparatorChar), _fileName.Length + 5);
                _zf_pathname += Path.DirectorySeparatorChar;
            }

            // LoadParam has to run here so that getStaX below sees the support point the user
            // entered.
            LoadParam();
            if (_modelName != null)
            {
                double[] laser1Original = new double[3];
                // Picking happens only when zfs data was read and the support point X is non-zero;
                // otherwise laser1Original stays at zero for SetPC_RotTranslaMgd.
                if (_zf_pathname.Length > 0 && _param.getStaX() != 0)
                {
                    int localImgX = -1, localImgY = -1;

                    // Fills localImgX and localImgY, which start at -1, from the scan's angle and
                    // per-pixel values, the two laser points and the support point; PointCloud_zf
                    // receives them as its starting position.
                    _entitySetter.GetPixFromWcsMgd(_idizf.GetHorFromAngle(), _idizf.GetVertFromAnglerad(),
                    _idizf.GetHorPerPixel(), _idizf.GetVertPerPixel(), _param.getLaser1(), _param.getLaser2(),
                     _param.getSta(), _idizf.GetImgWidth(), ref localImgX, ref localImgY);
                    
                    int startfromzfleft = 0;
                    int startfromzftop = 0;
                    int start = 0;
                    int maxPixel = _idizf.GetImgWidth();
                    int minLine = 0;
                    int maxLine = _idizf.GetImgHeight();

                    Form _pointRef = new PointCloud_zf(start, maxPixel, minLine, maxLine,
                         _zf_pathname, _fileName, startfromzfleft, startfromzftop, localImgX, localImgY);

                    // Only a confirmed dialog maps Xtarget and Ytarget to zfs coordinates and
                    // fills laser1Original through GetLocalPtFromzfsMgd; on cancel the array stays
                    // at zero.
                    if (_pointRef.ShowDialog() == DialogResult.OK)
                    {
                        int xsta, ysta;
                        xsta = ysta = 0;
                        // xsta receives zfPixel and ysta receives zfLine, following the parameter
                        // order of GetImg2ZfMap.
                        GetImg2ZfMap(((PointCloud_zf)_pointRef).Xtarget, ((PointCloud_zf)_pointRef).Ytarget, 
                            _idizf, ref xsta, ref ysta);
                        _entitySetter.GetLocalPtFromzfsMgd(xsta, ysta, _zf_fullpathname, laser1Original);
                    }
                }

                // Runs whether or not the picking step happened, with laser1Original either filled
                // or still at zero.
                _entitySetter.SetPC_RotTranslaMgd(_idizf.GetHorFromAngle(), _param.getLaser1(),
                            _param.getLaser2(), _param.getSta(), laser1Original);
            }
            else
            {
                MessageBox.Show("Nessuna nuvola selezionata!");
            }
            Cursor.Current = Cursors.Default;
            // Closing raises CGeorefForm_FormClosed, which releases the setter and unregisters the
            // form.
            Close();
        }

        public static void GetImg2ZfMap(int imgX, int imgY, Dizfs_namespaceMgd.IDizf _idizf, ref int zfPixel, ref int zfLine)
        {
            int maxWidth, maxHeight;
            maxWidth = _idizf.Getlinenum();
            maxHeight = _idizf.Getpixnum();

            if (imgX < maxWidth)
            {
                zfLine = imgX;
                zfPixel = _idizf.Getpixnum() / 2 - imgY;
            }
            else
            {
                zfLine = imgX - _idizf.Getlinenum();
                zfPixel = imgY + _idizf.Getpixnum() / 2+1;
            }
        }
        public static void GetZf2ImgMap(int zfPixel, int zfLine, Dizfs_namespaceMgd.IDizf _idizf, ref int imgX, ref int imgY)
        {
            int maxWidth, maxHeight;
            maxWidth = _idizf.Getlinenum();
            maxHeight = _idizf.Getpixnum();

            if (zfPixel < _idizf.Getpixnum()/2)
            {
                imgX = zfLine;
                imgY = _idizf.Getpixnum() / 2 - zfPixel;
            }
            else
            {
                imgX = zfLine + _idizf.Getlinenum();
                imgY = zfPixel - _idizf.Getpixnum() / 2-1;
            }
        }
        //---------------------------------------------------------
        //Add data to dialog form
        //---------------------------------------------------------
        private void AddData()
        {
            // Each form instance creates its own setter here and disposes it in
            // CGeorefForm_FormClosed.
            _entitySetter = new CSetter();

            // Makes this the running instance, so GetIfCreated returns 1; FormClosed sets it back
            // to null.
            CRunningFormReference.georefForm = this;
            CRunningFormReference.listViewSubject.RegisterObserver(this);

            cloudtbox.Text = _diz.TrMsg("Nessuna Entita' Selezionata");

            // initialize Input Data points
            int nrow = dataGridViewgeo.Rows.Add();
            // The three rows are added in a fixed order: index 0 Laser1, 1 Laser2, 2 support
            // point. LoadParam and buttonselfile_Click address them by index, so that order must
            // stay.
            DataGridViewRow dr = dataGridViewgeo.Rows[nrow];
            dr.Cells[0].Value = "Laser1";
            dr.Cells[1].Value = 0.0; dr.Cells[2].Value = 0.0; dr.Cells[3].Value = 0.0;

            nrow = dataGridViewgeo.Rows.Add();
            dr = dataGridViewgeo.Rows[nrow];
            dr.Cells[0].Value = "Laser2";
            dr.Cells[1].Value = 0.0; dr.Cells[2].Value = 0.0; dr.Cells[3].Value = 0.0;

            nrow = dataGridViewgeo.Rows.Add();
            dr = dataGridViewgeo.Rows[nrow];
            dr.Cells[0].Value = "Punto di supporto";
            dr.Cells[1].Value = 0.0; dr.Cells[2].Value = 0.0; dr.Cells[3].Value = 0.0;

            // Only the first value line after the prism elevation tag is used; when reading fails,
            // ReadInifile adds the current static value (0.16 unless changed). Setting the text
            // raises textBoxprysmelev_TextChanged, which stores the parsed value in Prysmelev.
            ArrayList list = new ArrayList();
            ReadInifile(zf_prysmelevtag, ref list);
            textBoxprysmelev.Text = (string)list[0];
        }
        //---------------------------------------------------------
        //Method returns true if values are valid
        //---------------------------------------------------------
        public bool LoadParam()
        {
            // Each non-null cell is parsed into its _param field, and a cell that fails to parse
            // stores 0 because TryParse sets its out value to 0; a null cell keeps the previous
            // value. The method returns true in every case.
            if (_param == null)
            {
                _param = new Zfscloud.ProcessingParam();
            }
            double valueTemp;
            if (dataGridViewgeo.Rows[0].Cells[1].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[0].Cells[1].Value.ToString(), out valueTemp);
                    _param.setLaser1X(valueTemp);
            }
            if (dataGridViewgeo.Rows[0].Cells[2].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[0].Cells[2].Value.ToString(), out valueTemp);
                    _param.setLaser1Y(valueTemp);
            }
            if (dataGridViewgeo.Rows[0].Cells[3].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[0].Cells[3].Value.ToString(), out valueTemp);
                    _param.setLaser1Z(valueTemp);
            }
            if (dataGridViewgeo.Rows[1].Cells[1].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[1].Cells[1].Value.ToString(), out valueTemp);
                    _param.setLaser2X(valueTemp);
            }
            if (dataGridViewgeo.Rows[1].Cells[2].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[1].Cells[2].Value.ToString(), out valueTemp);
                    _param.setLaser2Y(valueTemp);
            }
            if(dataGridViewgeo.Rows[1].Cells[3].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[1].Cells[3].Value.ToString(), out valueTemp);
                    _param.setLaser2Z(valueTemp);
            }
            if(dataGridViewgeo.Rows[2].Cells[1].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[2].Cells[1].Value.ToString(), out valueTemp);
                _param.setStaX(valueTemp);
            }
            if(dataGridViewgeo.Rows[2].Cells[2].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[2].Cells[2].Value.ToString(), out valueTemp);
                _param.setStaY(valueTemp);
            }
            if(dataGridViewgeo.Rows[2].Cells[3].Value != null)
            {
                Double.TryParse(dataGridViewgeo.Rows[2].Cells[3].Value.ToString(), out valueTemp);
                _param.setStaZ(valueTemp);
            }
            
            // The prism elevation is taken off both laser Z values but not the support point; for
            // example, Laser1 Z 10.5 with 0.16 becomes 10.34.
            Double.TryParse(textBoxprysmelev.Text, out valueTemp);
             _prysmelev = valueTemp;
             _param.setLaser1Z(_param.getLaser1Z() - _prysmelev);
             _param.setLaser2Z(_param.getLaser2Z() - _prysmelev);

            return true;
        }

        /// <summary>
        /// Looks for the file named by Pczfini in the executing assembly's folder and creates it
        /// with the tag, the current _prysmelev and formattag if it is missing. It then collects
        /// the non-empty lines after a line exactly equal to tag, up to the next line starting with
        /// "&lt;". For the lines "&lt;zf_prysmelev&gt;", "0.16", "&lt;input_format&gt;" with tag
        /// "&lt;zf_prysmelev&gt;", list receives "0.16".
        /// </summary>
        public static bool ReadInifile(string tag, ref ArrayList list)
        {
            try
            {
                String settFileName = Pczfini;
                Assembly asm = Assembly.GetExecutingAssembly();
                String path = asm.Location;
                int i = path.LastIndexOf(Path.DirectorySeparatorChar);
                // Remove(i + 1) keeps the trailing separator, so the file name can be appended
                // directly.
                path = path.Remove(i + 1);
                //se non esiste scrivilo
                if (!File.Exists(path + settFileName))
                {
                    using (var sw = new StreamWriter(path + settFileName))
                    {
                        sw.WriteLine(zf_prysmelevtag);
                        sw.WriteLine(_prysmelev);
                        sw.WriteLine(formattag);
                    }
                }
                using (var sr = new StreamReader(path + settFileName))
                {
                    bool found = false;
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.Length == 0)
                            continue;
                        if (line == tag)
                        {
                            found = true;
                            continue;
                        }
                        else if (line.Substring(0, 1).Equals("<"))
                        {
                            found = false;
                            continue;
                        }
                        if (found)
                            list.Add(line);
                    }//while (line)
                }//StreamReader
            }//try
            catch (Exception)
            {
                // On any exception, the current static value is supplied as text, so callers still
                // get one entry; true is returned either way.
                list.Add(_prysmelev.ToString());
                return true;
            }
            return true;
        }
        //---------------------------------------------------------
        //Listview update
        //---------------------------------------------------------
        public void UpdateListView(String modelName,
                                   String[] pointsSelectionName)
        {
            // IObserver callback, called by CListViewSubject.NotifyObservers; it reacts only when
            // the notified model is the one selected in this form.
            if (_modelName == modelName)
            {
                foreach (string point in pointsSelectionName)
                {
                    if (point != "")
                    {
                        bool found = false;
                    }
                }
            }
        }
        //--------------------------------------------------------
        //is Created?
        //--------------------------------------------------------
        public static int GetIfCreated()
        {
            // Returns 1 from AddData until FormClosed clears the reference, and 0 otherwise.
            if (CRunningFormReference.georefForm == null)
                return 0;
            return 1;
        }
        private void toolStripCancel_Click(object sender, EventArgs e)
        {
            // No, not Cancel, marks this exit apart from the OK handler's DialogResult.OK.
            DialogResult = DialogResult.No;
            Close();
        }
        //-----------------------------------------------------------------
        //  toolStriphelp_Click
        //-----------------------------------------------------------------
        private void toolStriphelp_Click(object sender, EventArgs e)
        {
            String exeFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The help file is looked up in a Help subfolder of the assembly folder, and the topic
            // name is passed through the dictionary.
            string path = exeFolder + "\\Help\\CDHelp.chm";
            Help.ShowHelp(this, path, _diz.TrMsg("Capitolo_06_Georeferenziazione_nuvola_punti_da_file_zfs_cd_zfgeo_.htm"));
        }
        //-----------------------------------------------------------------
        //  button_SelectEntity_Click
        //-----------------------------------------------------------------
        private void button_SelectEntity_Click(object sender, EventArgs e)
        {
          // The form is hidden while SelectEntityDataMgd runs and shown again afterwards; an empty
          // result leaves any earlier selection in place.
          this.Visible = false;
          string selectedEntity = _entitySetter.SelectEntityDataMgd();
            if( selectedEntity != "" )
            {
                _modelName = selectedEntity;
                cloudtbox.Text = _modelName;
            }
          this.Visible = true;
        }
        //---------------------------------------------------------
        //  CGeorefForm_FormClosed
        //---------------------------------------------------------
        private void CGeorefForm_FormClosed( object sender, FormClosedEventArgs e )
        {        
          // Selection reset and refresh must come before Dispose; removing the observer stops
          // further UpdateListView calls, and clearing georefForm makes GetIfCreated return 0.
          _entitySetter.ResetSelectionMgd();
          _entitySetter.RefreshMgd();
          _entitySetter.Dispose();
          CRunningFormReference.listViewSubject.RemoveObserver(this);
          CRunningFormReference.georefForm = null;
        }

        private void buttonselfile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Binary Files (*.txt)|*.TXT|All files (*.*)|*.*";
            ofd.CheckFileExists = true;
            ofd.InitialDirectory = _lastOpenFilePath;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                _lastOpenFilePath = ofd.FileName;

                // A local variable hides the _fileName field, which stays unchanged. For
                // C:\p\pts.txt, the name becomes "pts.txt" and _lastOpenFilePath becomes C:\p.
                string _fileName = _lastOpenFilePath.Substring(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar));
                _fileName = _fileName.Remove(0, 1);

                _lastOpenFilePath = _lastOpenFilePath.Remove(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar), _fileName.Length + 1);
                textBoxptfile.Text = ofd.FileName;
                String[] laser1=new String[3];
                String[] laser2=new String[3];
                String[] supPt=new String[3];
                // The cells receive strings; LoadParam parses every cell through ToString, so
                // string and double cell values both work.
                if(ReadPointsFile(ofd.FileName, ref laser1, ref laser2, ref supPt))
                {
                    int nrow = 0;
                    DataGridViewRow dr = dataGridViewgeo.Rows[nrow];                    
                    dr.Cells[1].Value = laser1[0];
                    dr.Cells[2].Value = laser1[1]; 
                    dr.Cells[3].Value = laser1[2];
                    nrow++;
                    dr = dataGridViewgeo.Rows[nrow];
                    dr.Cells[1].Value = laser2[0];
                    dr.Cells[2].Value = laser2[1]; 
                    dr.Cells[3].Value = laser2[2];
                    nrow++;
                    dr = dataGridViewgeo.Rows[nrow];
                    dr.Cells[1].Value = supPt[0];
                    dr.Cells[2].Value = supPt[1]; 
                    dr.Cells[3].Value = supPt[2];    
                }
            }
        }

        /// <summary>
        /// Skips the first line as a header and also skips empty lines. Each later line is read as
        /// name, X, Y, Z split by tab, semicolon, comma, asterisk or bar, so a decimal comma would
        /// count as a separator. The first three data lines fill laser1, laser2 and supPt. Returns
        /// false only when the file does not exist.
        /// </summary>
        public static bool ReadPointsFile(string fullPath, ref String[] laser1, ref String[] laser2, ref String[] supPt)
        {
            if (!File.Exists(fullPath))
            {
                Console.WriteLine("{0} does not exist.", fullPath);
                return false;
            }
            using (StreamReader file = File.OpenText(fullPath))
            {
                int row = 0; 
                string line;
                char[] del={'\t',';',',','*','|'};
                while ((line = file.ReadLine()) != null)
                {
                    if( row == 0)
                    {
                        row++;
                        continue;
                    }
                    if (line.Length == 0)
                        continue;
                    int ictemp=0;
                    // Example: "L1;100.5;200.25;10" gives name "L1", X "100.5", Y "200.25", and Z
                    // "10", taken as the rest of the line because no fourth separator follows.
                    ictemp = line.IndexOfAny(del, ictemp);
                    int firstknown = ictemp;
                    String name=line.Substring(0, firstknown);
                    ictemp = line.IndexOfAny(del, ictemp + 1);
                    
                    String xvalue =line.Substring(firstknown+1, ictemp-(firstknown+1));
                    switch (row)
                    {
                        case 1:
                            laser1[0] = xvalue;
                            break;
                        case 2:
                            laser2[0] = xvalue;
                            break;
                        case 3:
                            supPt[0] = xvalue;
                            break;
                    }

                    firstknown = ictemp;
                    ictemp = line.IndexOfAny(del, ictemp + 1);

                    String yvalue =line.Substring(firstknown+1, ictemp- (firstknown + 1));
                    switch (row)
                    {
                        case 1:
                            laser1[1] = yvalue;
                            break;
                        case 2:
                            laser2[1] = yvalue;
                            break;
                        case 3:
                            supPt[1] = yvalue;
                            break;
                    }
                    String zvalue = "";
                    firstknown = ictemp;
                    ictemp = line.IndexOfAny(del, ictemp + 1);
                    // Z may end the line or be followed by further fields, which are ignored.
                    if(ictemp== -1)
                    {
                        zvalue = line.Substring(firstknown+1);
                    }
                    else
                    {
                        zvalue = line.Substring(firstknown + 1, ictemp - (firstknown + 1));
                    }
                    switch (row)
                    {
                        case 1:
                            laser1[2] = zvalue;
                            break;
                        case 2:
                            laser2[2] = zvalue;
                            break;
                        case 3:
                            supPt[2] = zvalue;
                            break;
                    }
                    row++;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Static, so all instances share it: it is written by the text box handler and LoadParam,
        /// and goes into a newly created ini file.
        /// </summary>
        private static double _prysmelev = 0.16;
        /// <summary>
        /// Ini file name, resolved in the executing assembly's folder by ReadInifile.
        /// </summary>
        static string _pczfini = "pcloud.ini";
        public static double Prysmelev
        {
            get { return PointCloudForm.CGeorefForm._prysmelev; }
            set { PointCloudForm.CGeorefForm._prysmelev = value; }
        }

        public static string Pczfini
        {
            get { return PointCloudForm.CGeorefForm._pczfini; }
            set { PointCloudForm.CGeorefForm._pczfini = value; }
        }
        
        /// <summary>
        /// Section marker; in ReadInifile, any line starting with "&lt;" ends the current section.
        /// </summary>
        private static string zf_prysmelevtag= "<zf_prysmelev>";
        public static string Zf_prysmelevtag
        {
            get { return PointCloudForm.CGeorefForm.zf_prysmelevtag; }
        }

        private static string formattag = "<input_format>";
        public static string Formattag
        {
            get { return PointCloudForm.CGeorefForm.formattag; }
            set { PointCloudForm.CGeorefForm.formattag = value; }
        }
        

        /// <summary>
        /// Empty or invalid text sets Prysmelev to 0.
        /// </summary>
        private void textBoxprysmelev_TextChanged(object sender, EventArgs e)
        {
            double valueTemp;
            Double.TryParse(textBoxprysmelev.Text, out valueTemp);
            Prysmelev = valueTemp;
        }

        /// <summary>
        /// Requires _zf_fullpathname, which toolStripOk_Click or Getzfs set; laser1Original is
        /// passed to SetGeoRefinement2 still at zero.
        /// </summary>
        private void buttongeoref2_Click(object sender, EventArgs e)
        {
            if (_modelName == null)
            {
                MessageBox.Show("Nessuna nuvola selezionata!");
                return;
            }

            LoadParam(); 
            double[] laser1Original = new double[3];

            if (_zf_fullpathname.Length > 0)
            {
                _entitySetter.SetGeoRefinement2(laser1Original, _param.getSta(), _zf_fullpathname);
            }
            else
            {
                MessageBox.Show("Selezionare prima il file zfs di dati.", "Civil Design");
            }
            Close();
        }

        /// <summary>
        /// Returns true and sets _zf_fullpathname only when the user confirms a .zfs file;
        /// _lastOpenFilePath becomes that file's folder.
        /// </summary>
        private bool Getzfs()
        {
            bool result = false;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Binary Files (*.zfs)|*.ZFS";
            ofd.CheckFileExists = true;
            ofd.InitialDirectory = _lastOpenFilePath;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                _zf_fullpathname = ofd.FileName;
                _lastOpenFilePath = ofd.FileName;
                string _fileName = _lastOpenFilePath.Substring(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar));
                _fileName = _fileName.Remove(0, 1);
                _lastOpenFilePath = _lastOpenFilePath.Remove(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar), _fileName.Length + 1);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Reads an executable path from the first line of pointcloudinterface.ini in the assembly
        /// folder and starts it, passing datafilefullpath in quotes when it is non-empty. A start
        /// failure shows its message, and other exceptions are caught with no action.
        /// </summary>
        private void Product_exe(string datafilefullpath)
        {
            StringBuilder file = new StringBuilder("pointcloudinterface.ini");
            String inifile = file.ToString();
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                String path = asm.Location;
                int i = path.LastIndexOf(Path.DirectorySeparatorChar);
                path = path.Remove(i + 1);

                StringBuilder exefile = new StringBuilder("");
                if (!readfromfile(path + inifile, ref exefile))
                {
                    MessageBox.Show("Error in reading file: " + path + inifile, "Civil Design Warning");
                    return;
                }

                if (!File.Exists(exefile.ToString()))
                {
                    MessageBox.Show("Not found file " + exefile );
                    return;
                }
                String command = "\"" + exefile + "\"";
                String args="";
                if (datafilefullpath.Length > 0)
                {
                    args = "\"" + datafilefullpath + "\"";
                }
                
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(command);
                startInfo.Arguments = args;
                System.Diagnostics.Process p;
                try
                {
                    p = System.Diagnostics.Process.Start(startInfo);
                }
                catch (Exception eTemp)
                {
                    MessageBox.Show(eTemp.Message + " " + command);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends the file's first line to exefile; returns false with a message when the file is
        /// missing or that line is empty, and on an exception appends the file path instead and
        /// returns false.
        /// </summary>
        static bool readfromfile(string strFile , ref StringBuilder exefile)
        {
            try
            {
                if (!File.Exists(strFile))
                {
                    MessageBox.Show("Not found ini file " + strFile);
                    return false;
                }
                StreamReader sr = new StreamReader(strFile);
                string strInput = sr.ReadLine();
                if (strInput.Length == 0)
                {
                    MessageBox.Show("Not found data in " + strFile);
                    return false;
                }
                strInput.Trim();
                exefile.Append(strInput);
            }
            catch (Exception)
            {
                exefile.Append(strFile);
                return false;
            }
            return true;
        }
    }
}
