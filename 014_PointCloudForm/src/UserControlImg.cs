/*
 * Shows a bitmap centred in the control at the zoom in ScalaDisegno, lets the middle button drag
 * it, and records left clicks as marks drawn over it. Marks are stored in the same
 * centre-relative, scaled space that Paint draws in, either as single points in _pts or as
 * polylines in _lines, chosen by DrawPoint and Newline. A middle press snapshots the image origin
 * and every mark; each middle drag then rebuilds them from that snapshot plus the drag offset.
 * Clicks, moves and wheel turns are passed on through events carrying bitmap-pixel coordinates
 * computed by GetImgCoords. Wheel turns are only reported; the zoom changes only when a holder
 * sets ScalaDisegno.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections;

namespace PointCloudForm
{
	[ToolboxBitmap(typeof(UserControlImg))]
	public class UserControlImg : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Last left-click position, relative to the control centre and divided by the zoom.
		/// </summary>
		private int mouseXPos, mouseYPos;
		private bool isPickpoint,drawPoint, newline=true, deleteDraw;

		/// <summary>
		/// The polyline being extended; it is the same object stored last in _lines, so appending
		/// to it grows that line.
		/// </summary>
		private System.Collections.ArrayList _linepts;
		private System.Collections.Generic.List<System.Drawing.Point> _pts= new System.Collections.Generic.List<System.Drawing.Point>(); 
		/// <summary>
		/// Copies of the marks taken on middle press, so each drag step starts from the press-time
		/// positions instead of piling up offsets.
		/// </summary>
		private System.Collections.Generic.List<System.Drawing.Point> _pts_save = new System.Collections.Generic.List<System.Drawing.Point>();
		private System.Collections.ArrayList _lines=new System.Collections.ArrayList();
		private System.Collections.ArrayList _lines_save =new System.Collections.ArrayList();

		private int xTarget=-1, yTarget=-1;
		/// <summary>
		/// Top-left of the bitmap relative to the control centre in scaled space; -width/2,
		/// -height/2 centres it.
		/// </summary>
		private float xOriginImg,yOriginImg; 
		/// <summary>
		/// Image origin saved on middle press, the base that each drag offset is added to.
		/// </summary>
		private float xOriginCur,yOriginCur;
		/// <summary>
		/// Pixel offset of the mouse from the middle-press location, applied to both the image
		/// origin and every mark.
		/// </summary>
		private int deltaX,deltaY;

		private Point originalLocation;
		private float _scalaDisegno=1.0f;
		

		//dichiaro il delegate
		public delegate void LeftButtonClick(object sender, MyEventArgs	args); 
		public delegate void MouseMoveimg(object sender, MyEventArgs args);
		public delegate void MouseImgWheel(object sender, MyEventArgs args);

		//dichiaro l'event
		[Browsable(true)]public event LeftButtonClick EventLeftButtonClick;
		[Browsable(true)]public event MouseMoveimg EventMouseMove;
		[Browsable(true)]public event MouseImgWheel EventMouseImgWheel;

		public bool IsPickpoint
		{
			get{return isPickpoint;}
			set{isPickpoint=value;}
		}

		public bool DrawPoint
		{
			get{return drawPoint;}
			set{drawPoint=value;}
		}

		public bool Newline
		{
			get{return newline;}
			set{newline=value;}
		}

		/// <summary>
		/// Setting true clears all points and polylines, makes the next left click start a new line
		/// and repaints; setting false only stores the flag.
		/// </summary>
		public bool DeleteDraw
		{
			get{return deleteDraw;}
			set
			{
				deleteDraw=value;
				if(deleteDraw)
				{
					_pts.Clear();
					_lines.Clear();
					newline=true;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Replacing the list does not touch the snapshot in _pts_save.
		/// </summary>
		public System.Collections.Generic.List<Point> Pts
		{
			get{return _pts;}
			set{_pts=value;}
		}

		public int XTarget
		{
			get { return xTarget; }
			set { xTarget = value; }
		}

		public int YTarget
		{
			get { return yTarget; }
			set { yTarget = value; }
		}

		public float XOriginImg
		{
			get{return xOriginImg;}
			// The value is stored negated, so setting 100 makes the getter return -100.
			set{xOriginImg=-value;}
		}

		public float YOriginImg
		{
			get{return yOriginImg;}
			set{yOriginImg=-value;}
		}

		private Bitmap zfbmp; //dichiarazione variabili

		public Bitmap Zfbmp
		{
			get
			{
				return zfbmp;
			}
			set
			{
				// A null bitmap is ignored. Otherwise both origins are centred: a 400x300 bitmap
				// gives (-200, -150), and with the centre translation in Paint its middle lands on
				// the control's middle.
				if(value!=null)
				{
					zfbmp = value;
					xOriginImg=-zfbmp.Width/2;
					yOriginImg=-zfbmp.Height/2;
					xOriginCur=-zfbmp.Width/2;
					yOriginCur=-zfbmp.Height/2;
				}
			}
		}

		[Browsable(true)]
		public float ScalaDisegno
		{
			get{return _scalaDisegno;}
			set
			{
				_scalaDisegno=value;
				Invalidate();
			}
		}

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
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UserControlImg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "UserControlImg";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UserControlImg_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControlImg_MouseMove);
			this.Leave += new System.EventHandler(this.UserControlImg_Leave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UserControlImg_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UserControlImg_MouseUp);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Legge o scrive il costruttore dell'oggetto
		/// </summary>
		public UserControlImg(bool pickPoint):this()
		{
			this.IsPickpoint=pickPoint;
			
		}
		
		public UserControlImg()
		{
			InitializeComponent();
			// Double buffering is enabled so the repaint during every drag step does not flicker.
			SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer|ControlStyles.AllPaintingInWmPaint,true);
			// MouseWheel is attached here because the designer code does not wire it.
			this.MouseWheel += new MouseEventHandler(UserControlImg_MouseWheel);
		}

		private void UserControlImg_MouseWheel(object sender, MouseEventArgs e)
		{

			if(this.EventMouseImgWheel!=null)
			{
				MyEventArgs args = new MyEventArgs();
				// The raw wheel delta, positive when rolled away from the user, is passed on.
				args.ImgScale=e.Delta;
				EventMouseImgWheel(this,args);
			}						
		}

		private void UserControlImg_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Without a bitmap nothing is drawn, not even the marks.
			if(zfbmp==null) return;
			e.Graphics.ResetTransform();
			e.Graphics.TranslateTransform(ClientRectangle.Width/2, ClientRectangle.Height/2);
			// After this transform, coordinates are relative to the control centre and multiplied
			// by the zoom, the space the marks are stored in.
			e.Graphics.ScaleTransform(ScalaDisegno, ScalaDisegno);
			e.Graphics.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.None;
			try
			{
				e.Graphics.DrawImage(Zfbmp,xOriginImg,yOriginImg,this.Zfbmp.Width, this.Zfbmp.Height);
			}
			catch(OutOfMemoryException)
			{
			}

			if(isPickpoint==false)//se non è la modalità "pickpoint" ho una sola immagine, con traiettorie
			{
				// With one point nothing is drawn; from two on, the last point gets a green cross
				// with a 1-pixel gap at its centre and the first gets a larger red cross.
				if(this._pts.Count>1)//se ho una traiettoria scelta
				{
					int i =this._pts.Count-1;
					 e.Graphics.DrawLine(new Pen(Color.Green,1),new Point(this._pts[i].X-15,this._pts[i].Y),new Point(this._pts[i].X-1,this._pts[i].Y));
					 e.Graphics.DrawLine(new Pen(Color.Green,1),new Point(this._pts[i].X+1,this._pts[i].Y),new Point(this._pts[i].X+15,this._pts[i].Y));
					 e.Graphics.DrawLine(new Pen(Color.Green,1),new Point(this._pts[i].X,this._pts[i].Y-15),new Point(this._pts[i].X,this._pts[i].Y-1));
					 e.Graphics.DrawLine(new Pen(Color.Green,1),new Point(this._pts[i].X,this._pts[i].Y+1),new Point(this._pts[i].X,this._pts[i].Y+15));

					 i=0;
					 e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(this._pts[i].X-20,this._pts[i].Y),new Point(this._pts[i].X+20,this._pts[i].Y));
					 e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(this._pts[i].X,this._pts[i].Y-20),new Point(this._pts[i].X,this._pts[i].Y+20));

					
				}
			}
			else //è la modalità pickpoint, ho 2 immagini da sovrapporre
			{
                
				//draw pts
				for(int i =0; i<this._pts.Count;i++)
				{
					// Each point is drawn as a red cross with 5-unit arms.
					e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(this._pts[i].X-5,this._pts[i].Y),new Point(this._pts[i].X,this._pts[i].Y));
					e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(this._pts[i].X,this._pts[i].Y),new Point(this._pts[i].X+5,this._pts[i].Y));
					e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(this._pts[i].X,this._pts[i].Y-5),new Point(this._pts[i].X,this._pts[i].Y));
					e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(this._pts[i].X,this._pts[i].Y),new Point(this._pts[i].X,this._pts[i].Y+5));

				}

				//draw segments
				for(int i =0; i<this._lines.Count;i++)
				{
					ArrayList ptstemp = (ArrayList)this._lines[i];//in oggetto è del tipo ArrayList
					// A polyline with a single vertex draws nothing; N vertices give N-1 joined
					// segments.
					if(ptstemp.Count>=2)
					{
						for(int j=0;j<ptstemp.Count;j++)
						{
							if(j+1<ptstemp.Count)
							{
								e.Graphics.DrawLine(new Pen(Color.Red,1),new Point(((System.Drawing.Point)ptstemp[j]).X, ((System.Drawing.Point)ptstemp[j]).Y), new Point(((System.Drawing.Point)ptstemp[j+1]).X,((System.Drawing.Point)ptstemp[j+1]).Y));
							}
						}
					}
				}
			}
		}

		private void UserControlImg_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (zfbmp==null)return;
			if(e.Button == MouseButtons.Left)//left
			{
				// Marks are recorded only when a handler is attached to EventLeftButtonClick.
				if(this.EventLeftButtonClick!=null)//se ho gestito l'evento (passato dalla maska)
				{
					MyEventArgs args = new MyEventArgs();
					float xCoord=0;
					float yCoord=0;
					GetImgCoords(e.Location.X,e.Location.Y,ref xCoord, ref yCoord);
					args.XPos=(int)xCoord;
					args.YPos=(int)yCoord;
					//capturo la posizione

					float xtemp = e.X-(ClientRectangle.Width/2);
					// Example: width 400, click at x 250, zoom 2 gives (250-200)/2 = 25, truncated
					// to an int.
					mouseXPos = (int)(xtemp/ScalaDisegno);
					
					float ytemp = e.Y- (ClientRectangle.Height/2);
					mouseYPos = (int)(ytemp/ScalaDisegno);
					Point ptmouseXYPos = new Point(mouseXPos,mouseYPos);
			
					if(drawPoint)
					{
						this.Pts.Add(ptmouseXYPos);													


					}
					else
					{
						// Newline true starts a new polyline and adds it to _lines; later clicks
						// extend it until Newline or DeleteDraw sets the flag back to true.
						if(newline==true)
						{
							_linepts=new ArrayList();
							_linepts.Add(ptmouseXYPos);

							_lines.Add(_linepts);
							newline=false;

						}
						else //aggiungo un punto ai punti del segmento esistente
						{
							_linepts.Add(new Point(mouseXPos,mouseYPos));

						}
					}

					EventLeftButtonClick(this,args);
					Invalidate();
				}

			}
			else if (e.Button == MouseButtons.Middle)//middle
			{
				// Press location and current positions are saved so MouseMove can measure the drag
				// from here.
				originalLocation=e.Location;
				this.xOriginCur=xOriginImg;
				this.yOriginCur=yOriginImg;

				this._pts_save.Clear();
				foreach(Point p in this._pts)
				{
					this._pts_save.Add(p);//questo è un array di punti che indicano l'origine dei punti temporanei
				}

				this._lines_save.Clear(); //che indicano l'origine delle spezzate temporanee
				
				for(int i =0; i< this._lines.Count;i++)
				{
					ArrayList ptemp = new ArrayList();
					foreach(Point p in (ArrayList)this._lines[i])
					{
						ptemp.Add(p);
					}
					this._lines_save.Add(ptemp);
				}
			}
		}

		private void UserControlImg_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (zfbmp==null)return;

			// Bitmap coordinates are reported on every move while a handler is attached, whether
			// or not a button is held.
			if(this.EventMouseMove!=null)
			{
				MyEventArgs args = new MyEventArgs();
				float xCoord=0;
				float yCoord=0;
				GetImgCoords(e.Location.X,e.Location.Y,ref xCoord, ref yCoord);
				args.XPos=(int)xCoord;
				args.YPos=(int)yCoord;
				EventMouseMove(this,args);					
			}
			
			if (e.Button == MouseButtons.Middle)
			{
				deltaX=e.Location.X-originalLocation.X;
				deltaY=e.Location.Y-originalLocation.Y;

				// The marks and the image origin get the same offset, so they move together with
				// the image.
				UpdateEntsPosition();
				xOriginImg=xOriginCur+deltaX;
				yOriginImg=yOriginCur+deltaY;
				Invalidate();
			}
		}

		private void UpdateEntsPosition()
		{
			// Indices follow the snapshot taken on middle-button press, so marks added between
			// press and drag are left where they are.
			for(int i =0; i<this._pts.Count && i<this._pts_save.Count;i++)
			{
				Point save =this._pts_save[i];
				Point update = new Point(save.X+deltaX,this._pts_save[i].Y+deltaY);
				this._pts[i]=update;
			}
			//mi riprendo la lunghezza del segmento originale (prima che il ciclo gli aggiunga la lunghezza del mouse)
			for(int i =0; i<this._lines.Count && i<this._lines_save.Count;i++)
			{
				ArrayList ptstemp = ( ArrayList)this._lines_save[i];//in oggetto è del tipo ArrayList
				for(int j=0;j<ptstemp.Count;j++)
				{					
					Point save =(Point)ptstemp[j];
					Point update = new Point(save.X+deltaX,((Point)ptstemp[j]).Y+deltaY);
					((ArrayList)this._lines[i])[j]=update;				
				}
			}
		}

		private void UserControlImg_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		private void GetImgCoords(int eLocationX, int eLocationY,ref float mouseX, ref float mouseY)
		{
			// The half-width terms in the next line cancel, so mouseX is -xOriginImg + (x -
			// width/2) / zoom. Example: width 400, x 250, zoom 2, xOriginImg -200: mouseXPos = -25
			// and mouseX = 225, the bitmap column counted from its left edge.
			float mouseXPos=(this.ClientRectangle.Width/2-eLocationX)/ScalaDisegno;
			float mouseYPos=(this.ClientRectangle.Height/2-eLocationY)/ScalaDisegno;
			mouseX = (-xOriginImg-this.ClientRectangle.Width/2+this.ClientRectangle.Width/2) - mouseXPos;
			mouseY = (-yOriginImg-this.ClientRectangle.Height/2+this.ClientRectangle.Height/2) - mouseYPos;
		}

		private void UserControlImg_Leave(object sender, System.EventArgs e)
		{

		}
	}
}
