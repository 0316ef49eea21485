/*
 * Loads placemarks from a KML or KMZ file through the native geKML library, shows them as a
 * checkable tree with a property grid, and inserts the checked ones into the CAD drawing as points
 * or 3D polylines. Form1_Load must run first: it creates the translation dictionary, sets cdpath,
 * the WGS84 input system and the output system, and reads or creates the ini file.
 * buttonOpen_Click copies the native placemark block into placemarkList and builds the tree from
 * it, storing each PlacemarkMgd in its node's Tag. buttonImport_Click walks that tree, transforms
 * coordinates from sistemaIn to sistemaOut with the native transform library and creates the CAD
 * entities through the CAD factory. The output system and last folder are saved to the ini file.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.ProjectManager;
using Quatania.CDTranslatorMgd;

namespace KMLimport
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Managed copy of one placemark, built in buttonOpen_Click from a native Placemark record,
        /// with the coordinates already copied into a managed PtMgd array; this is what every tree
        /// node's Tag holds.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PlacemarkMgd
        {
            /// <summary>
            /// Marshaled as a 4-byte Win32 BOOL to match the native record.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool isFolder;
            /// <summary>
            /// Number of records directly below a folder; populateTreeView relies on it to know how
            /// many subtrees follow the folder in the flat list.
            /// </summary>
            public int childrenNum;
            public DrawingType type;
            public PlacemarkGeometry pl_geometry;
            public PlacemarkAltitudeMode altitudeMode;
            public int altitude_offset;
            public int altitude;
            public string name;			//descrizione del segnalibro
            public string layer;
            //Tratto
            //"width_normal" e' relativo allo stile di linea "normal" adottato in questo Placemark
            public double width_normal;	//larghezza in punti video standard
            //Colore
            public double red_normal;  //componente rossa del colore
            public double green_normal;	//componente verde del colore
            public double blue_normal;	//componente blu del colore
            //Proprieta' specifiche delle linee
            [MarshalAs(UnmanagedType.Bool)]
            public bool closedLine;	//TRUE se la linea deve essere chiusa
            //Coordinate
            //Per Placemark di tipo DT_FOLDER il numero dei punti è sempre 0
            public int pointsNum;
            /// <summary>
            /// Length equals pointsNum; a zero-length array marks a placemark without coordinates,
            /// which is shown in red and skipped at import.
            /// </summary>
            public PtMgd[] coordinates;	//coordinate dei punti
        }

        //strutture di lavoro
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Placemark
        {
            [MarshalAs(UnmanagedType.Bool)]
            public bool isFolder;
            public int childrenNum;
            public DrawingType type;
            public PlacemarkGeometry pl_geometry;
            public PlacemarkAltitudeMode altitudeMode;
            public int altitude_offset;
            public int altitude;
            public string name;			//descrizione del segnalibro
            public string layer;
            //Tratto
            //"width_normal" e' relativo allo stile di linea "normal" adottato in questo Placemark
            public double width_normal;	//larghezza in punti video standard
            //Colore
            public double red_normal;  //componente rossa del colore
            public double green_normal;	//componente verde del colore
            public double blue_normal;	//componente blu del colore
            //Proprieta' specifiche delle linee
            [MarshalAs(UnmanagedType.Bool)]
            public bool closedLine;	//TRUE se la linea deve essere chiusa
            //Coordinate
            //Per Placemark di tipo DT_FOLDER il numero dei punti è sempre 0
            public int pointsNum;
            /// <summary>
            /// Points to pointsNum consecutive PtMgd values in native memory.
            /// </summary>
            [MarshalAs(UnmanagedType.SysUInt)]
            public IntPtr coordinates;	//coordinate dei punti
        }

        /// <summary>
        /// The explicit numeric values must match the integers the native library stores, because
        /// these enum fields are read straight from the record: pl_folder is -1, pl_point 0,
        /// pl_LineString 1, pl_Polygon 2.
        /// </summary>
        public enum PlacemarkGeometry { pl_folder = -1, pl_point, pl_LineString, pl_Polygon };
        /// <summary>
        /// Values 0 to 4 in declaration order; insertPlacemarks keeps Z only for relativeToGround,
        /// absolute and relativeToSeaFloor.
        /// </summary>
        public enum PlacemarkAltitudeMode { clampToGround, relativeToGround, absolute, clampToSeaFloor, relativeToSeaFloor };
        /// <summary>
        /// insertPlacemarks only handles point and polyline; folder records (-1) are never drawn.
        /// </summary>
        public enum DrawingType { folder = -1, point, polyline };

        /// <summary>
        /// Header returned by GetPlacemarksFromKML: the record count and a pointer to the first of
        /// numEl consecutive Placemark records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct param
        {
            public int numEl;
            [MarshalAs(UnmanagedType.SysUInt)]
            public IntPtr placemarks;
        }

        /// <summary>
        /// Three doubles (24 bytes) per point; used both to read native coordinates and as the
        /// in/out buffer that TrasformaPtArray rewrites in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PtMgd
        {
            [MarshalAs(UnmanagedType.R8)]
            public double val_X;
            [MarshalAs(UnmanagedType.R8)]
            public double val_Y;
            [MarshalAs(UnmanagedType.R8)]
            public double val_Z;
        }

        /// <summary>
        /// Both paths are passed as ANSI strings; structPtr comes back zero when the library
        /// produces no header.
        /// </summary>
        [DllImport("geKML.dll")]
        public static extern void GetPlacemarksFromKML([MarshalAs(UnmanagedType.LPStr)] string kmlFileFullPath, [MarshalAs(UnmanagedType.LPStr)] string kmlFileNameOnly, out IntPtr structPtr);
        /// <summary>
        /// Fills three caller-allocated wide-character buffers with code, description and
        /// projection code; requestSystemCoord treats a zero return as no selection.
        /// </summary>
        [DllImport("GestSistCoordinate.dll", CharSet = CharSet.Unicode)]
        public static extern int InizializzaDesc([MarshalAs(UnmanagedType.LPWStr)] StringBuilder Codice, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Descrizione, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder cod_proj);

        /// <summary>
        /// Converts one coordinate in place from sistemaIn to sistemaOut; the three ref values come
        /// back holding the converted X, Y and height.
        /// </summary>
        [DllImport("TestDll2005.dll", CharSet = CharSet.Unicode)]
        private static extern void Trasforma([MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaIn, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaOut,
            [In, Out, MarshalAs(UnmanagedType.R8)] ref double Lon, [In, Out, MarshalAs(UnmanagedType.R8)] ref double Lat, [In, Out, MarshalAs(UnmanagedType.R8)] ref double Quota);
        /// <summary>
        /// The [In, Out] array is copied back after the call, so the converted coordinates replace
        /// the originals in the managed array.
        /// </summary>
        [DllImport("TestDll2005.dll", CharSet = CharSet.Unicode)]
        private static extern void TrasformaPtArray([MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaIn, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaOut,
            [MarshalAs(UnmanagedType.I4)] int arraylen, [In, Out] PtMgd[] ptArray);

        /// <summary>
        /// Flat pre-order list: each folder record is followed by its childrenNum subtrees. Rebuilt
        /// on every successful open.
        /// </summary>
        private PlacemarkMgd[] placemarkList;
        enum Language { Italian = 1, English = 2 }
        /// <summary>
        /// Set from SelectLanguage; decides the default output system and the file dialog filter.
        /// </summary>
        private Language lang;
        /// <summary>
        /// Used as dictionary DLL name, ini file name and message box caption.
        /// </summary>
        private string product;
        /// <summary>
        /// Directory from the project manager; product names are appended with no separator, so it
        /// must already end with one.
        /// </summary>
        private string cdpath;
        /// <summary>
        /// Initial folder for the open dialog; replaced with the folder of each opened file and
        /// saved in the ini file.
        /// </summary>
        private string kmlOpenPath;
        /// <summary>
        /// Fallback output system and description, chosen by language, used when no ini exists or
        /// readIni fails.
        /// </summary>
        private string defaultSys;
        private string defaultSysDesc;
        private string sistOutDesc;
        /// <summary>
        /// Appended to the ini read error; it is set before readIni runs so the message is
        /// complete.
        /// </summary>
        private string msgContinue;
        private string fileIni;
        /// <summary>
        /// sistemaIn is fixed at WGS84, the system of KML coordinates; sistemaOut holds the code of
        /// the target system. Both are passed to the native transform calls.
        /// </summary>
        private StringBuilder sistemaIn;
        private StringBuilder sistemaOut;
        /// <summary>
        /// Translates the Italian source strings; it must exist before any TrMsg call, which is why
        /// Form1_Load creates it before everything else.
        /// </summary>
        private IDizionarioMgd diz;

        /// <summary>
        /// Only builds the controls; all working state is set in Form1_Load.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the whole content of Language.set and maps exactly "ITA" or "ENG", in any case, to
        /// a language. Anything else, including a trailing newline after the code, gives Italian.
        /// </summary>
        private Language SelectLanguage()
        {
            StringBuilder settingsPath = new StringBuilder("Language.set");
            string line;
            try
            {
                StreamReader sr = new StreamReader(cdpath + settingsPath);
                line = sr.ReadToEnd();
            }
            catch
            {
                // A missing or unreadable file also falls back to Italian.
                return Language.Italian;
            }

            Language lang = Language.Italian;
            if (line.ToUpper() == "ITA")
                lang = Language.Italian;
            else if (line.ToUpper() == "ENG")
                lang = Language.English;
            return lang;
        }

        /// <summary>
        /// Passes each designer caption through the dictionary once at load; the designer texts are
        /// the Italian keys.
        /// </summary>
        private void translateLabels()
        {
            this.Text = diz.TrMsg(this.Text);
            buttonOpen.Text = diz.TrMsg(buttonOpen.Text);
            sistemaToolStripMenuItem.Text = diz.TrMsg(sistemaToolStripMenuItem.Text);
            selezionaAltroToolStripMenuItem.Text = diz.TrMsg(selezionaAltroToolStripMenuItem.Text);
            checkBox_currentLayer.Text = diz.TrMsg(checkBox_currentLayer.Text);
            label2.Text = diz.TrMsg(label2.Text);
            buttonImport.Text = diz.TrMsg(buttonImport.Text);
            buttonHelp.ToolTipText = diz.TrMsg(buttonHelp.ToolTipText);
            buttonExit.Text = diz.TrMsg(buttonExit.Text);
        }

        /// <summary>
        /// Order matters: language, dictionary, captions, then cdpath, grid rows, defaults and
        /// finally the ini file, whose error message needs msgContinue and the defaults.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            lang = SelectLanguage();
            product = "KMLimport";
            diz = IDizionarioFactoryMgd.getFactory().getDizionario(product + ".dll");
            translateLabels();

            cdpath = CDProjectManager.Utils().GetCDPath();
            fileIni = cdpath + product + ".ini";

            // Capacity 64 leaves room in the buffer handed to the native code.
            sistemaIn = new StringBuilder("WGS84", 64);

            // Builds the six label rows in column 0; showPlacemarkData fills column 1 and depends
            // on this order: 0 name, 1 type, 2 layer, 3 altitude mode, 4 altitude, 5 altitude
            // offset.
            for (int i = 0; i < 6; i++)
            {
                switch (i)       //prende il valore di index
                {
                    case 0:
                        DataGridViewRow row00 = new DataGridViewRow();
                        dataGridView2.Rows.Add(row00);
                        dataGridView2[0, i].Value = diz.TrMsg("NOME");
                        break;
                    case 1:
                        DataGridViewRow row01 = new DataGridViewRow();
                        dataGridView2.Rows.Add(row01);
                        dataGridView2[0, i].Value = diz.TrMsg("TIPO");
                        break;
                    case 2:
                        DataGridViewRow row02 = new DataGridViewRow();
                        dataGridView2.Rows.Add(row02);
                        dataGridView2[0, i].Value = diz.TrMsg("LAYER");
                        break;
                    case 3:
                        DataGridViewRow row03 = new DataGridViewRow();
                        dataGridView2.Rows.Add(row03);
                        dataGridView2[0, i].Value = diz.TrMsg("MODO ALTITUDINE");
                        break;
                    case 4:
                        DataGridViewRow row04 = new DataGridViewRow();
                        dataGridView2.Rows.Add(row04);
                        dataGridView2[0, i].Value = diz.TrMsg("ALTITUDINE");
                        break;
                    case 5:
                        DataGridViewRow row05 = new DataGridViewRow();
                        dataGridView2.Rows.Add(row05);
                        dataGridView2[0, i].Value = diz.TrMsg("OFFSET ALTITUDINE");
                        break;
                }
            }
            if (lang == Language.Italian)
            {
                defaultSys = "ITALY-E";
                defaultSysDesc = "Italy, Gauss-Boaga, Fuso Est";
                openFileDialog1.Filter = "File KML (*.kml)|*.kml|File KMZ (*.kmz)|*.kmz";
            }
            else
            {
                defaultSys = "WGS84-UTM";
                defaultSysDesc = "WGS84,UTM";
                openFileDialog1.Filter = "KML files(*.kml)|*.kml|KMZ files(*.kmz)|*.kmz";
            }

            msgContinue = diz.TrMsg("E' possibile proseguire normalmente il proprio lavoro.");
            // With an ini file the saved system is used; a file lacking a locsys line leaves
            // sysOut empty.
            if (File.Exists(fileIni))
            {
                string sysOut = null;
                readIni(fileIni, out kmlOpenPath, out sysOut, out sistOutDesc);
                sistemaOut = new StringBuilder(sysOut, 64);
                toolStripTextBox2.Text = sistOutDesc;
            }
            else
            {
                // Without an ini file, defaults are used and written at once so the next run finds
                // them; the trailing backslash is trimmed from the folder.
                kmlOpenPath = cdpath.Trim('\\');
                sistemaOut = new StringBuilder(defaultSys, 64);
                sistOutDesc = defaultSysDesc;
                // The stream from File.Create is disposed immediately so writeIni can open the
                // file for writing.
                using (File.Create(fileIni)) { }
                writeIni(fileIni, sistemaOut.ToString(), sistOutDesc, kmlOpenPath);
                toolStripTextBox2.Text = sistOutDesc;
            }
        }

        /// <summary>
        /// Fills column 1 of the six-row grid for one placemark. Row 0 always gets the name. For a
        /// folder, rows 2 onward are blanked and row 1 reads the folder label. Otherwise row 1
        /// shows the geometry, row 2 the layer, and rows 3 to 5 depend on the altitude mode:
        /// absolute with altitude 120 shows "120" plus the translated metres word in row 4 and
        /// "n.d." in row 5, while every other mode shows "n.d." in row 4 and the offset in row 5.
        /// An unknown mode leaves rows 3 to 5 as they were.
        /// </summary>
        private void showPlacemarkData(PlacemarkMgd plmrk, DataGridView grid)
        {
            grid[1, 0].Value = plmrk.name;

            if (plmrk.isFolder)
            {
                for (int i = 2; i < grid.RowCount; i++)
                {
                    grid[1, i].Value = "";
                }
                grid[1, 1].Value = diz.TrMsg("Cartella");
            }
            else
            {
                switch (plmrk.pl_geometry)
                {
                    case PlacemarkGeometry.pl_folder:
                        grid[1, 1].Value = diz.TrMsg("Cartella");
                        break;
                    case PlacemarkGeometry.pl_point:
                        grid[1, 1].Value = diz.TrMsg("Punto");
                        break;
                    case PlacemarkGeometry.pl_LineString:
                        grid[1, 1].Value = diz.TrMsg("Linea");
                        break;
                    case PlacemarkGeometry.pl_Polygon:
                        grid[1, 1].Value = diz.TrMsg("Poligono");
                        break;
                }
                grid[1, 2].Value = plmrk.layer;

                switch (plmrk.altitudeMode)
                {
                    case PlacemarkAltitudeMode.absolute:
                        grid[1, 3].Value = diz.TrMsg("Assoluta");
                        grid[1, 4].Value = plmrk.altitude.ToString() + " " + diz.TrMsg("metri");
                        grid[1, 5].Value = diz.TrMsg("n.d.");
                        break;
                    case PlacemarkAltitudeMode.clampToGround:
                        grid[1, 3].Value = diz.TrMsg("Al suolo");
                        grid[1, 4].Value = diz.TrMsg("n.d.");
                        grid[1, 5].Value = plmrk.altitude_offset.ToString() + " " + diz.TrMsg("metri");
                        break;
                    case PlacemarkAltitudeMode.relativeToGround:
                        grid[1, 3].Value = diz.TrMsg("Rispetto al terreno");
                        grid[1, 4].Value = diz.TrMsg("n.d.");
                        grid[1, 5].Value = plmrk.altitude_offset.ToString() + " " + diz.TrMsg("metri");
                        break;
                    case PlacemarkAltitudeMode.clampToSeaFloor:
                        grid[1, 3].Value = diz.TrMsg("Collegato al fondale marino");
                        grid[1, 4].Value = diz.TrMsg("n.d.");
                        grid[1, 5].Value = plmrk.altitude_offset.ToString() + " " + diz.TrMsg("metri");
                        break;
                    case PlacemarkAltitudeMode.relativeToSeaFloor:
                        grid[1, 3].Value = diz.TrMsg("Rispetto al fondale marino");
                        grid[1, 4].Value = diz.TrMsg("n.d.");
                        grid[1, 5].Value = plmrk.altitude_offset.ToString() + " " + diz.TrMsg("metri");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Selecting the clicked node makes a right click also select it. Only the root node lacks
        /// a parent; it has no Tag, so it shows the file name in row 0 and blanks the rest.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            e.Node.TreeView.SelectedNode = e.Node;  //select node on right click
            if (e.Node.Parent != null)      //it's a placemark or a subfolder content
            {
                PlacemarkMgd pl = (PlacemarkMgd)e.Node.Tag;
                showPlacemarkData(pl, dataGridView2);
            }
            else                            //it's the file
            {
                for (int i = 0; i < dataGridView2.RowCount; i++)
                {
                    if (i == 0)
                        dataGridView2[1, i].Value = e.Node.Text;
                    else dataGridView2[1, i].Value = "";
                }
            }
        }

        /// <summary>
        /// Cascades a user check down to all descendants, then recomputes every ancestor's check
        /// state.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The code only executes if the user caused the checked state to change.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Nodes.Count > 0)
                {
                    /* Calls the CheckAllChildNodes method, passing in the current 
                    Checked value of the TreeNode whose checked state changed. */
                    this.CheckAllChildNodes(e.Node, e.Node.Checked);
                }
            }
            // The handler is detached while ancestors are set, so setting a parent's Checked does
            // not re-enter this method for each level; it is reattached afterwards.
            treeView1.AfterCheck -= new TreeViewEventHandler(treeView1_AfterCheck);
            testAllParentNodes(e.Node);
            treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
        }

        /// <summary>
        /// Same display logic as treeView1_NodeMouseClick, run when selection changes by keyboard
        /// or code.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            e.Node.TreeView.SelectedNode = e.Node;  //select node on right click
            if (e.Node.Parent != null)      //it's a placemark or a subfolder content
            {
                PlacemarkMgd pl = (PlacemarkMgd)e.Node.Tag;
                showPlacemarkData(pl, dataGridView2);
            }
            else                            //it's the file
            {
                for (int i = 0; i < dataGridView2.RowCount; i++)
                {
                    if (i == 0)
                        dataGridView2[1, i].Value = e.Node.Text;
                    else dataGridView2[1, i].Value = "";
                }
            }
        }

        //checks recursively all nodes of the currentNode
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            // Each assignment raises AfterCheck with Action Unknown, so the handler does not
            // cascade again for that child but does run the ancestor test.
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    // If the current node has child nodes, call the CheckAllChildsNodes method recursively.
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        //checks if the parent node has to be checked or unchecked
        private void testAllParentNodes(TreeNode currentNode)
        {
            int countChecked = 0;
            TreeNode currentParent = currentNode.Parent;
            if (currentParent != null)
            {
                foreach (TreeNode node in currentParent.Nodes)
                {
                    if (node.Checked) countChecked++;
                }
                if (countChecked == currentParent.Nodes.Count)
                {
                    currentParent.Checked = true;
                }
                else    //force unchecked
                {
                    currentParent.Checked = false;
                }
                testAllParentNodes(currentParent);
            }
        }

        /// <summary>
        /// Consumes placemarkList in pre-order, with startAtIndex as a cursor shared across the
        /// recursion. A leaf adds one node and advances by one; a folder adds its node, advances,
        /// then recurses childrenNum times, each call consuming one whole subtree. Example: list
        /// F(2), A, G(1), B, C gives F containing A and G, G containing B; the cursor ends at 4, so
        /// the caller's loop continues with C at top level.
        /// </summary>
        private void populateTreeView(PlacemarkMgd[] placemarks, PlacemarkMgd placemark, TreeNode currentParent, ref int startAtIndex)
        {
            if (placemark.isFolder == false)
            {
                // Reads placemarkList at the cursor, which is the same element passed in as
                // placemark.
                TreeNode placemarkNode = new TreeNode(placemarkList[startAtIndex].name);
                placemarkNode.Tag = placemarkList[startAtIndex];

                // Placemarks without coordinates are flagged in red with a tooltip;
                // insertPlacemarks skips them.
                if (((PlacemarkMgd)placemarkNode.Tag).coordinates.Length == 0)
                {
                    placemarkNode.BackColor = Color.Red;
                    placemarkNode.ForeColor = Color.White;
                    placemarkNode.ToolTipText = diz.TrMsg("L'entita' non contiene dati relativi alle coordinate");
                }
                currentParent.Nodes.Add(placemarkNode);
                startAtIndex++;
            }
            else
            {
                TreeNode node = new TreeNode(placemarkList[startAtIndex].name);
                node.Tag = placemarkList[startAtIndex];
                currentParent.Nodes.Add(node);
                startAtIndex++;
                for (int i = 0; i < placemark.childrenNum; i++)
                {
                    populateTreeView(placemarks, placemarks[startAtIndex], node, ref startAtIndex);
                }
            }
        }

        /// <summary>
        /// Lets the user pick a file, resets the tree and grid, parses the file natively, copies
        /// the results into placemarkList and rebuilds the tree.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = kmlOpenPath;
            DialogResult result = openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                string path = openFileDialog1.FileName;
                // The file name is the text after the last backslash or slash. It becomes the root node
                // text and is passed to geKML alongside the full path.
                string nameOnly = path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                treeView1.Nodes.Clear();
                treeView1.Refresh();
                for (int i = 0; i < dataGridView2.RowCount; i++)
                {
                    dataGridView2[1, i].Value = "";
                }
                textBox1.Text = path;
                // Repaints the cleared tree and path before the native parse blocks the UI thread.
                Application.DoEvents();
                // The folder is kept even if the parse below yields nothing, but it is only
                // written to the ini file after a successful parse.
                kmlOpenPath = path.Substring(0, path.LastIndexOfAny(new[] { '\\', '/' })); //save new path

                IntPtr structPtr;
                GetPlacemarksFromKML(path, nameOnly, out structPtr);

                // A zero pointer leaves the tree empty and the import button as it was.
                if (structPtr.ToInt64() == 0) //geKML returned header == NULL
                    return;

                // Reads the header, then walks numEl native records starting at placemarks.
                param retrievedParams = (param)Marshal.PtrToStructure(structPtr, typeof(param));
                placemarkList = new PlacemarkMgd[retrievedParams.numEl];

                IntPtr placemarksPtr = retrievedParams.placemarks;

                //copy of the placemark list without marshaling string fields
                for (int i = 0; i < retrievedParams.numEl; i++)
                {
                    // Marshals one native record, converting its ANSI string pointers into managed
                    // strings.
                    Placemark pmInfile = (Placemark)Marshal.PtrToStructure(placemarksPtr, typeof(Placemark));
                    IntPtr coordsPtr = pmInfile.coordinates;
                    placemarkList[i].isFolder = pmInfile.isFolder;
                    placemarkList[i].childrenNum = pmInfile.childrenNum;
                    placemarkList[i].blue_normal = pmInfile.blue_normal;
                    placemarkList[i].closedLine = pmInfile.closedLine;
                    placemarkList[i].green_normal = pmInfile.green_normal;
                    placemarkList[i].layer = pmInfile.layer;
                    placemarkList[i].name = pmInfile.name;
                    placemarkList[i].pointsNum = pmInfile.pointsNum;
                    placemarkList[i].red_normal = pmInfile.red_normal;
                    placemarkList[i].width_normal = pmInfile.width_normal;
                    placemarkList[i].type = pmInfile.type;
                    placemarkList[i].pl_geometry = pmInfile.pl_geometry;
                    placemarkList[i].altitudeMode = pmInfile.altitudeMode;
                    placemarkList[i].altitude_offset = pmInfile.altitude_offset;
                    placemarkList[i].altitude = pmInfile.altitude;
                    // Points are copied one by one, stepping coordsPtr by the size of a PtMgd, 24
                    // bytes.
                    placemarkList[i].coordinates = new PtMgd[pmInfile.pointsNum];
                    for (int j = 0; j < pmInfile.pointsNum; j++)
                    {
                        PtMgd temp = (PtMgd)Marshal.PtrToStructure(coordsPtr, typeof(PtMgd));
                        placemarkList[i].coordinates[j] = temp;
                        coordsPtr = (IntPtr)((long)coordsPtr + Marshal.SizeOf(temp));
                    }
                    placemarksPtr = (IntPtr)((long)placemarksPtr + Marshal.SizeOf(placemarkList[i]));	//aggiorna puntatore
                }

                treeView1.CheckBoxes = true;
                checkBox_currentLayer.Enabled = true;
                // Root node named after the file; the loop lets populateTreeView advance index, so
                // each iteration adds one top-level subtree.
                TreeNode node = treeView1.Nodes.Add(nameOnly);
                int index = 0;
                for (int i = 0; i < placemarkList.Length; i = index)
                {
                    populateTreeView(placemarkList, placemarkList[i], node, ref index);
                }

                // An empty file is shown as a red root node with a tooltip.
                if (placemarkList.Length == 0)
                {
                    treeView1.Nodes[0].BackColor = Color.Red;
                    treeView1.Nodes[0].ForeColor = Color.White;
                    treeView1.Nodes[0].ToolTipText = diz.TrMsg("Il file KML/KMZ non contiene alcuna entita'");
                }


                // From here on, checking and selecting nodes drive the check cascade and the grid.
                treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
                treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);
                treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
                treeView1.ExpandAll();

                // Saves the new folder together with the current output system.
                writeIni(fileIni, sistemaOut.ToString(), sistOutDesc, kmlOpenPath);

                // The root node has just been added, so import becomes available.
                if (treeView1.Nodes.Count > 0)
                {
                    buttonImport.Enabled = true;
                    label2.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows the native system picker. Buffers hold 20, 500 and 10 characters for code,
        /// description and projection code; the projection code is not used. On a zero return the
        /// current system stays unchanged.
        /// </summary>
        public bool requestSystemCoord()
        {
            StringBuilder a = new StringBuilder("", 20);
            StringBuilder b = new StringBuilder("", 500);
            StringBuilder c = new StringBuilder("", 10);
            int ret = InizializzaDesc(a, b, c);
            if (ret == 0)
                return false;

            sistemaOut = new StringBuilder("" + a, 64);
            sistOutDesc = b.ToString();

            return true;
        }

        /// <summary>
        /// Shows the newly chosen system; it is written to the ini file only on the next successful
        /// open.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            if (!requestSystemCoord())
            {
                return;
            }
            toolStripTextBox2.Clear();
            toolStripTextBox2.Text = sistOutDesc;
        }


        /// <summary>
        /// Recurses into every node with children, whether checked or not, and inserts each checked
        /// leaf that is not a folder and has coordinates.
        /// </summary>
        private void insertPlacemarks(TreeNode treeNode, bool insertOnCurrentLayer)
        {
            CADFactoryClass cadFactory = null;
            cadFactory = CADFactoryClass.GetFactory(CadType.Autocad);
            IEntMgd cadEntity = cadFactory.GetEntityUtils();
            IUtilsMgd cadGeneral = cadFactory.GetGeneralUtils();
            // Zero pointer passed for the three pointer arguments of Create3Dpoly.
            IntPtr ptr = (IntPtr)0;

            foreach (TreeNode node in treeNode.Nodes)
            {
                if (node.Nodes.Count > 0) //folder
                {
                    insertPlacemarks(node, insertOnCurrentLayer);
                }
                else if (node.Checked)      //insert checked placemarks
                {
                    PlacemarkMgd plMark = (PlacemarkMgd)node.Tag;
                    if (!plMark.isFolder && plMark.coordinates.Length > 0)
                    {
                        // Create3Dpoly takes the closed flag as a short, 1 or 0.
                        short closed;
                        if (plMark.closedLine)
                            closed = 1;
                        else closed = 0;

                        switch (plMark.type)    //Placemark can only contain points and lines
                        {
                            case DrawingType.point:
                                // plMark is a struct copy, but its coordinates array is the same
                                // object held by the node's Tag and placemarkList, so the
                                // converted values are written there too.
                                Trasforma(sistemaIn, sistemaOut,ref plMark.coordinates[0].val_X, ref plMark.coordinates[0].val_Y, ref plMark.coordinates[0].val_Z);
                                IPoint3DMgd pt = cadFactory.GetNewCADPoint3D();
                                pt.x = plMark.coordinates[0].val_X;
                                pt.y = plMark.coordinates[0].val_Y;
                                // Z is kept only for modes with a meaningful height; clampToGround
                                // and clampToSeaFloor put the point at 0.
                                switch(plMark.altitudeMode)
                                {
                                    case PlacemarkAltitudeMode.relativeToGround:
                                    case PlacemarkAltitudeMode.absolute:
                                    case PlacemarkAltitudeMode.relativeToSeaFloor:
                                        pt.z = plMark.coordinates[0].val_Z;
                                        break;
                                    default:
                                        pt.z = 0.0;
                                        break;
                                }
                                IObjectIdMgd plMarkID = cadFactory.GetNewCADObjectId();
                                // Points always use the placemark's own layer, whatever the
                                // current-layer check box says.
                                cadEntity.addBlockCDPUNTO(pt, plMark.layer, 2.0, "a", plMark.name, "", "", plMarkID, 2);
                                break;
                            case DrawingType.polyline:
                                IColorMgd colorIface = cadFactory.GetColorUtils();
                                // Converts the placemark's RGB line color to the nearest indexed
                                // CAD color; Convert.ToInt32 rounds each double to the nearest
                                // integer.
                                int kmlColor = colorIface.getNearestACI(Convert.ToInt32(plMark.red_normal), Convert.ToInt32(plMark.green_normal), Convert.ToInt32(plMark.blue_normal));

                                // Converts every vertex in place before they are copied into CAD
                                // points.
                                TrasformaPtArray(sistemaIn, sistemaOut, plMark.coordinates.Length, plMark.coordinates);

                                //transfer points to array of pGeoPoint for cadEntity.Create3Dpoly
                                System.Collections.ArrayList pointArray = new System.Collections.ArrayList();
                                for (int i = 0; i < plMark.coordinates.Length; i++)
                                {
                                    IPoint3DMgd point = cadFactory.GetNewCADPoint3D();
                                    point.x = plMark.coordinates[i].val_X;
                                    point.y = plMark.coordinates[i].val_Y;
                                    switch (plMark.altitudeMode)
                                    {
                                        case PlacemarkAltitudeMode.relativeToGround:
                                        case PlacemarkAltitudeMode.absolute:
                                        case PlacemarkAltitudeMode.relativeToSeaFloor:
                                            point.z = plMark.coordinates[i].val_Z;
                                            break;
                                        default:
                                            point.z = 0.0;
                                            break;
                                    }
                                    pointArray.Add(point);
                                }

                                // An empty layer name is passed when everything goes on the
                                // current layer.
                                if (!insertOnCurrentLayer)
                                    cadEntity.Create3Dpoly(pointArray, kmlColor, plMark.layer, closed, "", ptr, ptr, ptr, null);
                                else
                                    cadEntity.Create3Dpoly(pointArray, kmlColor, "", closed, "", ptr, ptr, ptr, null);

                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets result to false at the first checked leaf found in the subtree; folders are
        /// searched recursively. The break only leaves the current level, but result stays false
        /// for the callers.
        /// </summary>
        private void checkImportChecked(TreeNode node, ref bool result)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Nodes.Count > 0)
                {
                    checkImportChecked(child, ref result);
                }
                else if (child.Checked)
                {
                    result = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Both controls are disabled while importing; the form closes after a successful insert,
        /// otherwise a warning is shown and the controls are enabled again.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            buttonImport.Enabled = false;
            label2.Enabled = false;

            bool notSelected = true;
            foreach (TreeNode node in treeView1.Nodes)
            {
                checkImportChecked(node, ref notSelected);
                if (notSelected == false)
                    break;
            }

            if (!notSelected)
            {
                foreach (TreeNode node in treeView1.Nodes)
                {
                    insertPlacemarks(node, checkBox_currentLayer.Checked);
                }
                MessageBox.Show(diz.TrMsg("Inserimento completato"), product);
                Close();
                return;
            }
            MessageBox.Show(diz.TrMsg("Nessuna entita' selezionata per l'importazione") + "\n" + diz.TrMsg("Selezionare almeno un'entita' da importare.") + "\n", product, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            buttonImport.Enabled = true;
            label2.Enabled = true;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The help file sits under cdpath; the topic name is itself passed through the
            // dictionary.
            string path = cdpath + "Help\\CDHelp.chm";
            Help.ShowHelp(this, path, diz.TrMsg("Importa_file_KML_di_Google_Earth_cdkmlimp_.htm"));
        }

        /// <summary>
        /// Overwrites the file with three "key: value" lines: output system code, its description
        /// and the last KML folder. Any write error is ignored.
        /// </summary>
        private void writeIni(string file, string sysOut, string sysDescription, string kmlPath)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(file, false))
                {
                    sw.WriteLine("locsys: " + sysOut);
                    sw.WriteLine("locsysDesc: " + sysDescription);
                    sw.WriteLine("kmlPath: " + kmlPath);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Parses the three keys by prefix, trimming the values. A key that is absent leaves its
        /// value empty. The first unrecognized line, including a blank one, stops the parse and
        /// resets all three values to cdpath and the language defaults. A read error resets the
        /// system and description to defaults, keeps whatever kmlPath held, and shows a message.
        /// </summary>
        private void readIni(string file, out string kmlPath, out string sysOut, out string sysDescription)
        {
            kmlPath = "";
            sysOut = "";
            sysDescription = "";
            kmlPath = "";
            bool flag = true;
            try
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    string read;
                    while ((read = sr.ReadLine()) != null && flag != false)
                    {
                        if (read.StartsWith("locsys:"))
                        {
                            read = (read.Substring("locsys:".Length)).Trim();
                            sysOut = read;
                        }
                        else if (read.StartsWith("locsysDesc:"))
                        {
                            read = (read.Substring("locsysDesc:".Length)).Trim();
                            sysDescription = read;
                        }
                        else if (read.StartsWith("kmlPath:"))
                        {
                            read = (read.Substring("kmlPath:".Length)).Trim();
                            kmlPath = read;
                        }
                        else
                        {
                            kmlPath = cdpath;
                            sysOut = defaultSys;
                            sysDescription = defaultSysDesc;
                            flag = false;
                        }
                    }
                }
            }
            catch
            {
                sysOut = defaultSys;
                sysDescription = defaultSysDesc;
                flag = false;
                MessageBox.Show(diz.TrMsg("Errore in fase di lettura del file:") + " " + fileIni + "\n" + msgContinue, product);
            }
        }
        /// <summary>
        /// Disposes the form, then closes it.
        /// </summary>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            Dispose();
            Close();
        }
    }
}
