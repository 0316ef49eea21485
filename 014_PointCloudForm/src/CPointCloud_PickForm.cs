/*
 * Drives a window for picking points and 3D polylines on an image made from a zfs scan file, and
 * sends them to CAD through a CSetter. The user first picks the zfs file. They can then choose a
 * reference frame, either a selected point cloud or a text file of laser and station points.
 * Building the bitmap fixes the coordinate-transform mode in _applymatrix and switches to the
 * image tab. Each left click on the image is mapped to zfs indices with CGeorefForm.GetImg2ZfMap
 * and passed to AddEnt2CadMgd with a command chosen by the mode radio buttons, while _inEditpoly
 * carries an open polyline across clicks until a closeEntity call ends it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Quatania.CDTranslatorMgd;
using PointCloudSetter;
using System.Reflection;
using Dizfs_namespaceMgd;

namespace PointCloudForm
{
    public partial class CPointCloud_PickForm : Form
    {
        

        /// <summary>
        /// Sets the starting state: point cloud reference chosen, geo file controls disabled, point
        /// mode on, and both the polyline close button and image creation disabled until a zfs file
        /// is chosen.
        /// </summary>
        public CPointCloud_PickForm()
        {
            // The dictionary is obtained before InitializeComponent; the help button later uses it
            // to translate the help topic name.
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("PointCloudInterface.dll");
            InitializeComponent();

            // _idizf is the shared zfs reader; handlers call GetGeneralData on it before asking
            // for image width, height, angles and per-pixel resolution.
            IDizfFactoryMgd factory = IDizfFactoryMgd.getFactory();
            _idizf = factory.getDizf();

            radioBut_matrixfile.Checked = false;
            textBoxgeofile.Enabled = false;
            textBoxprysmelev.Enabled = false;
            but_selgeofile.Enabled = false;
            radioBut_selpc.Checked = true;
            cloudtbox.Enabled = true;
            button_SelectEntity.Enabled = true;
            radioButPoint.Checked = true;
            userControlImg1.DrawPoint = true;
            userControlImg1.Newline = false;
            buttonclosepoly.Enabled = false;
            buttonCreateBmp.Enabled = false;
            _entitySetter = new CSetter();

            userControlImg1.IsPickpoint = true;
            ///inizializza Prismalevata
            ArrayList statable = new ArrayList();
            // Fills statable from the ini entry named by CGeorefForm.Zf_prysmelevtag; its first
            // entry becomes the default height difference text, so the list must hold at least one
            // string or the indexing below throws.
            CGeorefForm.ReadInifile(CGeorefForm.Zf_prysmelevtag, ref statable);

            textBoxprysmelev.Text = (string)statable[0];
        }

        /// <summary>
        /// gestisce folder iniziale per ricerca file zf
        /// </summary>
        private string _lastOpenFilePath = "";
        /// <summary>
        /// memorizza percorso file corrrente punti
        /// </summary>
        private string _zf_pathname = "";
        /// <summary>
        /// memorizza percorso file con nomefile corrente punti
        /// </summary>
        private string _zf_fullpathname = "";
        /// <summary>
        /// nomefile corrente punti
        /// </summary>
        private string _fileName = "";
        /// <summary>
        /// matrice geo
        /// </summary>
        private Zfscloud.ProcessingParam _param = new Zfscloud.ProcessingParam();
        /// <summary>
        /// target laser
        /// </summary>
        private double[] _target_lasercenter = new double[3];

        /// <summary>
        /// Seleziona File zfs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonselfile_Click(object sender, EventArgs e)
        {
            
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "Binary Files (*.zfs)|*.ZFS";
            file.CheckFileExists = true;
            // This folder is shared with the coordinate-file dialog, so each dialog opens where
            // the last file of either kind was picked.
            file.InitialDirectory = _lastOpenFilePath;
            if (file.ShowDialog() == DialogResult.OK)
            {
                _lastOpenFilePath = file.FileName;
                // Splits the chosen path into folder and base name; for example D:\scans\s1.zfs
                // gives _lastOpenFilePath D:\scans, _zf_pathname D:\scans\ and _fileName s1, while
                // _zf_fullpathname keeps the whole path.
                _fileName = _lastOpenFilePath.Substring(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar));
                _fileName = _fileName.Remove(0, 1);
                _lastOpenFilePath = _lastOpenFilePath.Remove(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar), _fileName.Length + 1);
                textBoxptfile.Text = file.FileName;
                _zf_fullpathname = file.FileName;
                _zf_pathname = _lastOpenFilePath;
                _zf_pathname += Path.DirectorySeparatorChar;
                // Removes the last dot and the three characters after it, so the base name is
                // right only for a three-letter extension such as .zfs; the bitmap is later looked
                // for as _fileName plus .bmp in the same folder.
                _fileName = _fileName.Remove(_fileName.LastIndexOf('.'), 4);
                // Image creation needs a known zfs file, so the button is enabled only here.
                buttonCreateBmp.Enabled = true;
            }
        }
        /// <summary>
        /// uscita dalla Maschera
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonexit_Click(object sender, EventArgs e)
        {
            // An open polyline is first sent closeEntity, the same call made by
            // buttonclosepoly_Click and by a point-mode click, so leaving the form does not skip
            // the closing step.
            if(_inEditpoly)
            {
                _inEditpoly = false;
                int ximg = 0;
                int yimg = 0;
                double[] point = new double[3];
                _entitySetter.AddEnt2CadMgd(10, 10, _zf_fullpathname, (int)CmdType.closeEntity,
                                            (int)_applymatrix, ximg, yimg, point);
            }
            this.Close();
        }
        /// <summary>
        /// Seleziona Entità
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_SelectEntity_Click(object sender, EventArgs e)
        {
            // rende la maschera invisibile
            this.Visible = false;

            // The form is hidden while SelectEntityDataMgd runs, then shown again; an empty result
            // leaves the previous model name and text unchanged.
            String modelname = _entitySetter.SelectEntityDataMgd();
            if (modelname != "")
            {
                _modelName = modelname;
                // A non-empty cloudtbox is what makes GetRototranslationMatrix choose
                // usePointcloud.
                cloudtbox.Text = _modelName;
            }

            // rende la maschera visibile
            this.Visible = true;
        }
        /// <summary>
        /// Seleziona file coordinate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void but_selgeofile_Click(object sender, EventArgs e)
        {
            // Loads the laser and station points file into _param. If a station is present, it
            // lets the user mark the laser center on the scan image and builds the
            // roto-translation matrix from it.
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "Binary Files (*.txt)|*.TXT|All files (*.*)|*.*";
            file.CheckFileExists = true;
            file.InitialDirectory = _lastOpenFilePath;
            if (file.ShowDialog() == DialogResult.OK)
            {

                // Only the folder is kept, as in the zfs dialog; the name part is computed just to
                // cut it off the path.
                _lastOpenFilePath = file.FileName;
                string nome = _lastOpenFilePath.Substring(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar));
                nome = nome.Remove(0, 1);
                _lastOpenFilePath = _lastOpenFilePath.Remove(_lastOpenFilePath.LastIndexOf(Path.DirectorySeparatorChar), nome.Length + 1);

                textBoxgeofile.Text = file.FileName;

                string[] laser1 = new string[3] {"","",""};
                string[] laser2 = new string[3] {"","",""};
                string[] sta = new string[3] {"","",""};

                // When reading fails and the arrays stay empty strings, the station check below
                // also skips the image step.
                if (CGeorefForm.ReadPointsFile(file.FileName, ref laser1, ref laser2, ref sta))
                {
                    // setta Parametri
                    double t;
                    // TryParse writes 0 on failure, so a missing or malformed coordinate becomes 0
                    // instead of raising an error.
                    double.TryParse(laser1[0], out t); _param.setLaser1X(t);
                    double.TryParse(laser1[1], out t); _param.setLaser1Y(t);
                    double.TryParse(laser1[2], out t); _param.setLaser1Z(t);

                    double.TryParse(laser2[0], out t); _param.setLaser2X(t);
                    double.TryParse(laser2[1], out t); _param.setLaser2Y(t);
                    double.TryParse(laser2[2], out t); _param.setLaser2Z(t);

                    double.TryParse(sta[0], out t); _param.setStaX(t);
                    double.TryParse(sta[1], out t); _param.setStaY(t);
                    double.TryParse(sta[2], out t); _param.setStaZ(t);

                    // The height difference is read from the text box at this moment; non-numeric
                    // text gives 0 and leaves the laser heights unchanged.
                    double prismelev;
                    double.TryParse(textBoxprysmelev.Text, out prismelev);
                    Prysmelev = prismelev;

                    // Only the two laser Z values are lowered by the height difference; the
                    // station Z stays as read. For example, laser Z 12.50 with a difference of
                    // 1.60 becomes 10.90.
                    _param.setLaser1Z(_param.getLaser1Z() - Prysmelev);
                    _param.setLaser2Z(_param.getLaser2Z() - Prysmelev);
                }
                ///seleziona centro laser su immagine
                if (sta[0].Length > 0 && sta[1].Length > 0 && sta[2].Length > 0)
                {
                    // Reads the currently chosen zfs file, so it should be selected before the
                    // coordinate file; on failure the method returns before any matrix is built.
                    if (_idizf.GetGeneralData(_zf_fullpathname) == 0)
                    {
                        MessageBox.Show("Error in zfs data reading.");
                        return;
                    }
                    int xssta = 0;
                    xssta = -1;
                    int yssta = 0;
                    yssta = -1;
                    // Projects the station into image pixel indices xssta and yssta from the scan
                    // angles and per-pixel resolutions, so the picking dialog can mark it.
                    _entitySetter.GetPixFromWcsMgd(_idizf.GetHorFromAngle(),
                                                    _idizf.GetVertFromAnglerad(),
                                                    _idizf.GetHorPerPixel(),
                                                    _idizf.GetVertPerPixel(),
                                                    _param.getLaser1(),
                                                    _param.getLaser2(),
                                                    _param.getSta(),
                                                    _idizf.GetImgWidth(),
                                                    ref xssta, 
                                                    ref yssta);
                    // The picking dialog gets the whole image: columns from 0 to the image width
                    // and rows from 0 to the image height, with no offset.
                    int sx = 0;
                    int sy = 0;
                    int dx = 0;
                    int limitwidth = _idizf.GetImgWidth();
                    int limitup = 0;
                    int limitdown = _idizf.GetImgHeight();
                    PointCloud_zf selimg = new PointCloud_zf(dx, limitwidth, limitup, limitdown,
                                                            _zf_pathname, _fileName, sx, sy, xssta, yssta);
                    int x = 0;
                    int y = 0;
                    // On OK the picked pixel is mapped to zfs indices, and the local point found
                    // there is written into _target_lasercenter.
                    if (selimg.ShowDialog() == DialogResult.OK)
                    {
                        CGeorefForm.GetImg2ZfMap(selimg.Xtarget,selimg.Ytarget, _idizf, ref x, ref y);

                        _entitySetter.GetLocalPtFromzfsMgd(x, y, _zf_fullpathname, _target_lasercenter);
                    }

                    // This also runs when the dialog is cancelled; _target_lasercenter then keeps
                    // its last values, which are zeros until a pick succeeds.
                    _entitySetter.CreateRoTransMatrixMgd(_idizf.GetHorFromAngle(),
                                                          _param.getLaser1(),
                                                          _param.getLaser2(),
                                                          0, 0,
                                                          _param.getSta(),
                                                          _target_lasercenter
                                                          );
                }
            }
        }
        /// <summary>
        /// Identifica tipo di trasformazione di coordinate
        /// </summary>
        private void GetRototranslationMatrix()
        {
            // Chooses the transform from the active radio button and whether that source's text
            // box is filled; an empty source falls back to noMatrix. It is called only when the
            // image is created, so a later change of reference frame applies only after the image
            // is created again.
            if(radioBut_matrixfile.Checked)
            {
                if(textBoxgeofile.Text.Length > 0)
                {
                    _applymatrix = ApplyRoTraMatrix.useStaPoints;
                }
                else
                {
                    _applymatrix = ApplyRoTraMatrix.noMatrix;
                }
            }
            else
            {
                if(cloudtbox.Text.Length > 0)
                {
                    _applymatrix = ApplyRoTraMatrix.usePointcloud;
                }
                else
                {
                    _applymatrix = ApplyRoTraMatrix.noMatrix;
                }
            }
        }

        /// <summary>
        /// crea immagine bmp da file zf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCreateBmp_Click(object sender, EventArgs e)
        {
            ///se file aperto
            if(textBoxptfile.Text.Length > 0)
            {
                 // The transform mode is fixed here, before any click sends points with it.
                 GetRototranslationMatrix();
                 if (_zf_fullpathname.Length > 0)
                {
                    // Loads the general data of this zfs file, so the width and height below and
                    // the later click mapping refer to it.
                    if (_idizf.GetGeneralData(_zf_fullpathname) == 0)
                    {
                        MessageBox.Show("Error in zfs data reading.");
                        return;
                    }
                }
                string _fileNamebmp = _fileName;
                _fileNamebmp += ".bmp";
                // salva il bmp
                if (!File.Exists(_zf_pathname + _fileNamebmp))
                {
                    int top = 0;
                    int offset = 0;
                    int endpoint = _idizf.GetImgWidth();
                    int startpoint = 0;
                    int imgheight = _idizf.GetImgHeight();
                    IDizf factory = IDizfFactoryMgd.getFactory().getDizf();
                    // Writes the bitmap over the full range: columns from startpoint to endpoint
                    // (the whole width), rows over the whole height, with zero offset and top.
                    factory.GetBmpFromRangePoint(_zf_pathname, _fileName, 5,
                                                    startpoint, imgheight, offset, endpoint, top);
                }
                // The previous bitmap is dropped and a collection forced before the new one is
                // loaded from disk.
                userControlImg1.Zfbmp = null;
                GC.Collect();
                userControlImg1.Zfbmp = new Bitmap(_zf_pathname + _fileNamebmp);
                // Shows the image tab at index 1.
                tabControl1.SelectTab(1);
            }   
       }

        /// <summary>
        /// button per help
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonhelp_Click(object sender, EventArgs e)
        {
            // The help file is looked for in a Help folder next to the running assembly; the topic
            // name goes through the dictionary so it can be translated.
            string path = Path.GetDirectoryName(
                          System.Reflection.Assembly.GetExecutingAssembly().Location);
            path += @"\Help\CDHelp.chm";
            Help.ShowHelp(this, path, _diz.TrMsg("Disegno_entit_da_file_zfs_cd_zfpic_.htm "));
        
        }

        /// <summary>
        /// gestisce il fattore di scala del disegno
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // The spin box allows 0.1 to 10 in steps of 0.1, so the drawing scale stays in that
            // range.
            userControlImg1.ScalaDisegno = (float)numericUpDown1.Value;
        }
        /// <summary>
        /// gestisce la pressione del pulsante sx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void userControlImg1_EventLeftButtonClick(object sender, MyEventArgs args)
        {
            // Clicks made before an image is loaded are ignored.
            if(userControlImg1.Zfbmp == null)
            {
                return; 
            }
            
            int x = 0;
            int y = 0;
            // Converts the click position on the image into the zfs indices x and y that
            // AddEnt2CadMgd takes.
            CGeorefForm.GetImg2ZfMap(args.XPos, args.YPos, _idizf, ref x, ref y);

            int ximg = 0;
            int yimg = 0;
            // point is shown after the call with three decimals per coordinate, separated by two
            // spaces.
            double[] point = new double[3];
            // Point and vertex modes send one entity per click, using the command held in
            // _entType.
            if (radioButPoint.Checked || radioButvertex.Checked)
            {
                // A polyline still open from line mode is closed first, so switching to point or
                // vertex mode ends it on the next click.
                if (_inEditpoly)
                {
                    _inEditpoly = false;
                    _entitySetter.AddEnt2CadMgd(10, 10, _zf_fullpathname, (int)CmdType.closeEntity,
                                                (int)_applymatrix, ximg, yimg, point);
                }
                userControlImg1.DrawPoint = true;
                _entitySetter.AddEnt2CadMgd(x, y, _zf_fullpathname, (int)_entType, 
                                            (int)_applymatrix, ximg, yimg, point);
                textBox_xyz.Text = point[0].ToString("N3") + "  " + point[1].ToString("N3") + "  " + point[2].ToString("N3");
            }
            else if(radioButLine.Checked)
            {
                // In line mode the first click starts a new 3D polyline and sets _inEditpoly;
                // later clicks add vertices until a closeEntity call clears the flag.
                userControlImg1.DrawPoint = false;
                if(!_inEditpoly)
                {
                    _inEditpoly = true;
                    var status = _entitySetter.AddEnt2CadMgd(x, y, _zf_fullpathname, (int)CmdType.newPoly3D, 
                                                (int)_applymatrix, ximg, yimg, point);
                }
                else
                {
                    var status = _entitySetter.AddEnt2CadMgd(x, y, _zf_fullpathname, (int)CmdType.addvertex,
                                                (int)_applymatrix, ximg, yimg, point);   
                }
                textBox_xyz.Text = point[0].ToString("N3") + "  " + point[1].ToString("N3") + "  " + point[2].ToString("N3");
            }
           
        }

        /// <summary>
        /// gestisce la pressione tasto draw
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButPoint_CheckedChanged(object sender, EventArgs e)
        {
            // Sets _entType to addpt for point clicks and disables the close button, because this
            // mode builds no polyline.
            if(radioButPoint.Checked)
            {
                userControlImg1.DrawPoint = true;
                buttonclosepoly.Enabled = false;
                _entType = CmdType.addpt;
            }
            else
            {
                userControlImg1.DrawPoint = false;
            }
        }
        /// <summary>
        /// gestisce la pressione tasto newline
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButLine_CheckedChanged(object sender, EventArgs e)
        {
            // Line mode enables the close button and sets _entType to newPoly3D, although the
            // click handler chooses newPoly3D or addvertex from _inEditpoly on its own.
            if(radioButLine.Checked)
            {
                userControlImg1.Newline = true;
                userControlImg1.DrawPoint = false;
                buttonclosepoly.Enabled = true;
                _entType = CmdType.newPoly3D;
            }
            else 
            {
                buttonclosepoly.Enabled = false;
                userControlImg1.Newline = false;
            }
        }

        /// <summary>
        /// gestisce la pressione tasto vertice
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButvertex_CheckedChanged(object sender, EventArgs e)
        {
            // There is no branch for unchecking; the handler of whichever mode button becomes
            // checked sets the new state.
            if(radioButvertex.Checked)
            {
                userControlImg1.DrawPoint = true;
                userControlImg1.Newline = false;
                buttonclosepoly.Enabled = false;
                _entType = CmdType.entVertex;
            }
        }
        /// <summary>
        /// gestisce abilitazione controlli coordinate device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioBut_matrixfile_CheckedChanged(object sender, EventArgs e)
        {
            // The geo file name, its browse button and the height difference can be edited only
            // while the points-file reference is chosen.
            if (radioBut_matrixfile.Checked)
            {
                textBoxgeofile.Enabled = true;
                textBoxprysmelev.Enabled = true;
                but_selgeofile.Enabled = true;
            }
            else
            {
                textBoxgeofile.Enabled = false;
                textBoxprysmelev.Enabled = false;
                but_selgeofile.Enabled = false;
            }
        }
        /// <summary>
        /// gestisce abilitazione controlli coordinate device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioBut_selpc_CheckedChanged(object sender, EventArgs e)
        {
            // Turns the point cloud name box and its selection button on or off together with this
            // radio button.
            if (radioBut_selpc.Checked)
            {
                cloudtbox.Enabled = true;
                button_SelectEntity.Enabled = true;
            }
            else
            {
                cloudtbox.Enabled = false;
                button_SelectEntity.Enabled = false;
                but_selgeofile.Enabled = false;
            }
        }

        /// <summary>
        /// chiude polilinea
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonclosepoly_Click(object sender, EventArgs e)
        {
            // Does nothing unless a polyline is open; after closing, Newline is set so the image
            // control starts a fresh line.
            if (_inEditpoly)
            {
                _inEditpoly = false;
                int ximg = 0;
                int yimg = 0;
                double[] point = new double[3];
                var status = _entitySetter.AddEnt2CadMgd(10, 10, _zf_fullpathname, (int)CmdType.closeEntity,
                                                (int)_applymatrix, ximg, yimg, point);
                userControlImg1.Newline = true;
            }
        }

        /// <summary>
        /// Gestisce evento mousemove dalla classe immagine
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void userControlImg1_EventMouseMove(object sender, MyEventArgs args)
        {
            // Shows the raw pointer position reported by the image control, without the zfs
            // mapping used on clicks.
            textBox_ximg.Text = args.XPos.ToString();
            textBox_yimg.Text = args.YPos.ToString();
        }

        /// <summary>
        /// gestisce Button Cancella entità
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void but_erasedraw_Click(object sender, EventArgs e)
        {
            // Only raises the flag on the image control; the actual clearing is done by that
            // control.
            userControlImg1.DeleteDraw = true;
        }
        /// <summary>
        /// gestisce evento di zoom da Rotellina
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void userControlImg1_EventMouseImgWheel(object sender, MyEventArgs args)
        {
            // A zero wheel value is ignored; a positive value zooms in and a negative one zooms
            // out by one Increment step.
            if (args.ImgScale == 0)
            {
                return;
            }
            if (args.ImgScale > 0)
            {
                // The bound check keeps Value within Minimum and Maximum, since NumericUpDown
                // throws ArgumentOutOfRangeException outside them. For example, from 9.9 one step
                // up reaches 10, and further steps up are ignored.
                if(numericUpDown1.Value < numericUpDown1.Maximum)
                {
                    numericUpDown1.Value += numericUpDown1.Increment;
                    userControlImg1.ScalaDisegno = (float)numericUpDown1.Value;
                }
            }
            else if (args.ImgScale < 0)  
            {
                // Symmetric lower bound: from 0.2 one step down reaches 0.1, the Minimum, and
                // further steps down are ignored.
                if (numericUpDown1.Value > numericUpDown1.Minimum)
                {
                    numericUpDown1.Value -= numericUpDown1.Increment;
                    userControlImg1.ScalaDisegno = (float)numericUpDown1.Value;
                }
            }
        }
    }
}
