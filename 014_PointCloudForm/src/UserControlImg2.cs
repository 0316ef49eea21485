/*
 * A WinForms control that shows a bitmap centred on the control, zoomed by ScalaDisegno and panned
 * by dragging with the middle mouse button. Left clicks and mouse moves are turned into bitmap
 * pixel coordinates by GetImgCoords and raised as events. In pick mode the same left clicks are
 * also stored, in view coordinates, as single points or as polylines, depending on DrawPoint and
 * Newline. The paint handler shares one transform for everything it draws: the origin is moved to
 * the control centre, then scaled. The bitmap, the stored picks and the crosshairs therefore all
 * move together when the zoom changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PointCloudForm
{
    [System.Drawing.ToolboxBitmap(typeof(UserControlImg))]
    public class UserControlImg2 : UserControl
    {
        public delegate void LeftButtonClick(object sender, MyEventArgs args);
        [Browsable(true)]
        public event LeftButtonClick EventLeftButtonClick;

        public delegate void MouseMoveimg(object sender, MyEventArgs args);
        [Browsable(true)]
        public event MouseMoveimg EventMouseMove;
        
        float _scalaDisegno = 1;
        private bool newline = true;
        /// <summary>
        /// The setter stores the negated value, so the getter returns the opposite sign: setting 10
        /// reads back as -10.
        /// </summary>
        public float XOriginImg {get { return xOriginImg;} set {xOriginImg =-value;}}
        public float YOriginImg { get { return yOriginImg; } set { yOriginImg = - value; } }
        public Bitmap Zfbmp
        {
            get { return zfbmp; }
            // A non-null bitmap re-centres both the drawn origin and the drag snapshot at minus
            // half its size, using integer division. A 201-pixel-wide image gives -100. A null
            // value leaves the stored bitmap unchanged.
            set
            {                
                if (value != null)
                {
                    zfbmp = value;                    
                    xOriginImg = -zfbmp.Width / 2;
                    yOriginImg = -zfbmp.Height / 2;
                    xOriginCur = -zfbmp.Width / 2;
                    yOriginCur = -zfbmp.Height / 2;
                }
                pictureBox1.Image = zfbmp;
            }

        }
        public PictureBox PbImg
        {
            get { return pbImg; }
            set { pbImg = value;}
        }
        [Browsable(true)]
        
        public float ScalaDisegno
        {
            get
            {
                return _scalaDisegno;
            }
            set
            {
                _scalaDisegno = value;
                this.Invalidate();
            }
        }

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox1;
        /// <summary>
        /// Position of the last left click in view units, measured from the control centre and
        /// divided by the zoom. The crosshair is drawn here and pick points are built from it.
        /// </summary>
        private int mouseXPos, mouseYPos;
        private int deltaX, deltaY;
        private System.Drawing.Point originalLocation;
        /// <summary>
        /// Top-left corner of the drawn bitmap, in the scaled space set up by the paint transform.
        /// </summary>
        private float xOriginImg, yOriginImg;
        /// <summary>
        /// Snapshot of the image origin taken when the middle button goes down; it is the base that
        /// each drag delta is added to.
        /// </summary>
        private float xOriginCur, yOriginCur;
        private Bitmap zfbmp;
        private PictureBox pbImg;
        private bool isPickpoint;
        private ArrayList _pts = new ArrayList();
        private ArrayList _lines = new ArrayList();
        private bool drawPoint;
        /// <summary>
        /// The polyline currently being extended; it is created only on the Newline branch of a
        /// pick click.
        /// </summary>
        private ArrayList _linepts;

        public bool IsPickpoint
        {
            get
            {
                return isPickpoint;
            }
            set
            {
                isPickpoint = value;
            }
        }
        public bool DrawPoint
        {
            get
            {
                return drawPoint;
            }
            set
            {
                drawPoint = value;
            }
        }

        public bool Newline
        {
            get
            {
                return newline;
            }
            set
            {
                newline = value;
            }
        } 

             

        public UserControlImg2()
        {
            InitializeComponent();

            pictureBox1.Top = 0;
            pictureBox1.Left = 0;
            // Replaces the designer's CenterImage mode. Normal mode keeps the image at the
            // top-left, so it does not conflict with the custom drawing.
            pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
            pbImg = pictureBox1;

            // Double buffering avoids flicker from the repeated redraws during panning.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(147, 144);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // UserControlImg2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Name = "UserControlImg2";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

       private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
       {
           if (Zfbmp == null) { return; }
           // The left-click work, including storing picked points, runs only when something
           // subscribes to EventLeftButtonClick.
           if (e.Button == MouseButtons.Left)
           {
               if (EventLeftButtonClick != null)
               {
                   MyEventArgs arg = new MyEventArgs();
                   float xPosOut = 0;
                   float yPosOut = 0;
                   GetImgCoords(e.Location.X, e.Location.Y, ref xPosOut, ref yPosOut);

                   arg.XPos = (int)xPosOut;
                   arg.YPos = (int)yPosOut;

                   // Example: a width of 400, e.X of 260 and a zoom of 2 give (260 - 200) / 2 =
                   // 30. This is the same space the paint transform draws in, so the marker lands
                   // under the cursor.
                   float mouseX = e.X - ClientRectangle.Width / 2;
                   mouseX = (int)((mouseX) / (ScalaDisegno));
                   mouseXPos = (int)mouseX;

                   float mouseY = e.Y - ClientRectangle.Height / 2;
                   mouseY = (int)((mouseY) / (ScalaDisegno));
                   mouseYPos = (int)mouseY;

                   if (isPickpoint)
                   {
                       Point linePoint = new Point(mouseXPos, mouseYPos);

                       if (drawPoint)
                       {
                           _pts.Add(linePoint);
                       }
                       else
                       {
                           // A polyline keeps growing until the caller sets Newline back to true.
                           // The first click after that starts a fresh list and clears the flag
                           // again.
                           if (newline)
                           {
                               _linepts = new ArrayList();
                               _linepts.Add(linePoint);
                               _lines.Add(_linepts);
                               newline = false;
                           }
                           else
                           {
                               _linepts.Add(linePoint);
                           }
                       }
                   }

                   EventLeftButtonClick(this, arg);
               }
           }
           else if (e.Button == MouseButtons.Middle)
           {
               // Records where the drag starts and the origin at that moment, so MouseMove can add
               // the offset from this point.
               originalLocation = e.Location;

               xOriginCur = xOriginImg;
               yOriginCur = yOriginImg;
           }
       }

       /// <summary>
       /// Works out the result as (mouse - centre) / zoom - xOriginImg; the two half-width terms
       /// cancel. Example: width 400, zoom 1, a 200-pixel bitmap at origin -100, click at x 200:
       /// arrow is 0, so mouseX is 100, the middle column.
       /// </summary>
       private void GetImgCoords(int eLocationX, int eLocationY, ref float mouseX, ref float mouseY)
       {
           float arrow;
           float mouseYarrow;

           arrow = (ClientRectangle.Width / 2 - eLocationX) / ScalaDisegno;
           mouseYarrow = (ClientRectangle.Height / 2 - eLocationY) / ScalaDisegno;

           mouseX = -xOriginImg - this.ClientRectangle.Width / 2 + this.ClientRectangle.Width / 2 - arrow;
           mouseY = -yOriginImg - this.ClientRectangle.Height / 2 + this.ClientRectangle.Height / 2 - mouseYarrow;
       }

       private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
       {
           if (Zfbmp == null) { return; }
           if (EventMouseMove != null)
           {
               MyEventArgs arg = new MyEventArgs();
               float xPosOut = 0;
               float yPosOut = 0;
               GetImgCoords(e.Location.X, e.Location.Y, ref xPosOut, ref yPosOut);
               arg.XPos = (int)xPosOut;
               arg.YPos = (int)yPosOut;
               EventMouseMove(this, arg);
           }

           // The drag offset is in screen pixels but the origin is in scaled units. At zoom 2, a
           // 10-pixel drag moves the image 20 pixels on screen.
           if (e.Button == MouseButtons.Middle)
           {
               deltaX = e.Location.X - originalLocation.X;
               deltaY = e.Location.Y - originalLocation.Y;

               xOriginImg = xOriginCur + deltaX;
               yOriginImg = yOriginCur + deltaY;

               // Passing true also invalidates child controls, so the picture box that owns the
               // paint handler is redrawn.
               this.Invalidate(true);
           }
       }
       
       private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
       {
       }

       private void pictureBox1_Paint(object sender, PaintEventArgs e)
       {            
           e.Graphics.ResetTransform();
           // Makes the control centre the drawing origin and applies the zoom, which matches the
           // maths in GetImgCoords and MouseDown.
           e.Graphics.TranslateTransform(ClientRectangle.Width / 2, ClientRectangle.Height / 2);          
           e.Graphics.ScaleTransform(ScalaDisegno, ScalaDisegno);

           e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

           if (Zfbmp != null)
           {
               // If DrawImage throws OutOfMemoryException, the image is not drawn but the markers
               // below still are.
               try
               {
                   e.Graphics.DrawImage(Zfbmp, xOriginImg, yOriginImg, Zfbmp.Width, Zfbmp.Height);
               }
               catch (OutOfMemoryException)
               {
               }

               // Outside pick mode, draws a green crosshair at the last click with a one-unit gap
               // at its centre, plus a red 40-unit cross at the control centre.
               if (!isPickpoint)
               {
                   e.Graphics.DrawLine(new Pen(Color.Green, 1), new Point(mouseXPos - 15, mouseYPos), new Point(mouseXPos - 1, mouseYPos));
                   e.Graphics.DrawLine(new Pen(Color.Green, 1), new Point(mouseXPos + 1, mouseYPos), new Point(mouseXPos + 15, mouseYPos));
                   e.Graphics.DrawLine(new Pen(Color.Green, 1), new Point(mouseXPos, mouseYPos - 15), new Point(mouseXPos, mouseYPos - 1));
                   e.Graphics.DrawLine(new Pen(Color.Green, 1), new Point(mouseXPos, mouseYPos + 1), new Point(mouseXPos, mouseYPos + 15));

                   e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(-20, 0), new Point(20, 0));
                   e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(0, -20), new Point(0, 20));
               }
               else
               {
                   // Each stored point gets a red cross of 5 units per arm, scaled with the zoom.
                   for (int i = 0; i < _pts.Count; i++)
                   {
                       e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(((Point)_pts[i]).X - 5, ((Point)_pts[i]).Y),
                       new Point(((Point)_pts[i]).X, ((Point)_pts[i]).Y));
                       e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(((Point)_pts[i]).X, ((Point)_pts[i]).Y),
                       new Point(((Point)_pts[i]).X + 5, ((Point)_pts[i]).Y));
                       e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(((Point)_pts[i]).X, ((Point)_pts[i]).Y - 5),
                       new Point(((Point)_pts[i]).X, ((Point)_pts[i]).Y));
                       e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(((Point)_pts[i]).X, ((Point)_pts[i]).Y),
                       new Point(((Point)_pts[i]).X, ((Point)_pts[i]).Y + 5));
                   }

                   for (int i = 0; i < _lines.Count; i++)
                   {
                       ArrayList lineTemp = (ArrayList)_lines[i];
                       // A polyline with a single point draws nothing; from two points on,
                       // consecutive points are joined.
                       if (lineTemp.Count >= 2)
                       {
                           for (int j = 0; j < lineTemp.Count; j++)
                           {
                               if (j + 1 < lineTemp.Count)
                               {
                                   e.Graphics.DrawLine(new Pen(Color.Red, 1), new Point(((Point)lineTemp[j]).X, ((Point)lineTemp[j]).Y),
                                   new Point(((Point)lineTemp[j + 1]).X, ((Point)lineTemp[j + 1]).Y));
                               }
                           }
                       }
                   }
               }

               this.Invalidate();
           }
       }
    }
}
