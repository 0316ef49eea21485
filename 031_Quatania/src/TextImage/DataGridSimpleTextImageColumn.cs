using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TextImage
{
	/// <summary>
	/// A column whose cells hold the name of a bitmap ("green.bmp") and show that bitmap. The
	/// bitmaps are manifest resources of this assembly under "&lt;prefix&gt;.&lt;name&gt;"; a cell
	/// naming no bitmap that can be found shows the default one.
	/// </summary>
	public class DataGridSimpleTextImageColumn : DataGridTextBoxColumn
	{
		private readonly string _prefisso;
		private readonly string _predefinita;
		private readonly Dictionary<string, Bitmap> _bitmaps = new Dictionary<string, Bitmap>();

		public DataGridSimpleTextImageColumn(string defaultBitmap, string resourcePrefix)
		{
			_prefisso = resourcePrefix;
			_predefinita = defaultBitmap;
			AddBitmap(defaultBitmap);
			ReadOnly = true;
		}

		public void AddBitmap(string nome)
		{
			GetBitmap(nome);
		}

		private Bitmap GetBitmap(string nome)
		{
			Bitmap bmp;
			if (!_bitmaps.TryGetValue(nome, out bmp))
			{
				System.IO.Stream s = typeof(DataGridSimpleTextImageColumn).Assembly.GetManifestResourceStream(_prefisso + "." + nome);
				bmp = s == null ? null : new Bitmap(s);
				_bitmaps[nome] = bmp;
			}
			return bmp;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly,
			string instantText, bool cellIsVisible)
		{
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			object valore = GetColumnValueAtRow(source, rowNum);
			Bitmap bmp = (valore is string ? GetBitmap((string)valore) : null) ?? GetBitmap(_predefinita);
			if (bmp != null)
				g.DrawImage(bmp, bounds.X + (bounds.Width - bmp.Width) / 2, bounds.Y + (bounds.Height - bmp.Height) / 2,
					bmp.Width, bmp.Height);
		}
	}
}
