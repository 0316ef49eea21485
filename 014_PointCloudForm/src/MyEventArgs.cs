/*
 * Carries a mouse position and a scale value with the image control's click, move and wheel
 * events; PointCloud_zf reads XPos and YPos, and only the sign of ImgScale.
 */
using System;

namespace PointCloudForm
{
	#region | MyEventArgs class |

	public class MyEventArgs : EventArgs
	{
		#region | Private Members |

		private int xPos;
		private int yPos;
		/// <summary>
		/// Starts at 1, so a sender that sets only the position never reports a zero scale, which
		/// the wheel handler ignores.
		/// </summary>
		private float imgScale = 1;

		#endregion | Private Members |
		
		#region | Constructors |

		public MyEventArgs()
		{}

		#endregion | Constructors |

		#region | Public Members |

		public int XPos
		{
			get{return xPos;}
			set{xPos = value;}

		}
		
		public int YPos
		{
			get{return yPos;}
			set{yPos = value;}
		}

		public float ImgScale
		{
			get{return imgScale;}
			set{imgScale = value;}
		}
		#endregion | Public Members |
	}

	#endregion | MyEventArgs class |
}
