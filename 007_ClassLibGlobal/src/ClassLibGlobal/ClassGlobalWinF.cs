using System;
using System.Drawing;

namespace ClassLibGlobal
{
	/// <summary>
	/// Hilfsfunktionen für WinForms-Programme; jedes Programm hält eine Instanz mit seinem Namen.
	/// </summary>
	public class ClassGlobalWinF
	{
		/// <summary>
		/// Name des Programms, das die Instanz hält
		/// </summary>
		public string programmname { get; }

		public ClassGlobalWinF(string programmname)
		{
			this.programmname = programmname ?? string.Empty;
		}

		/// <summary>
		/// Verkleinertes Bild, dessen längere Seite groesse Pixel misst; das Seitenverhältnis bleibt.
		/// Das Quellbild wird freigegeben.
		/// </summary>
		public Image thumbnail_erzeugen(int groesse, Bitmap bild)
		{
			using (bild)
			{
				double faktor = (double)groesse / Math.Max(bild.Width, bild.Height);
				int breite = Math.Max(1, (int)Math.Round(bild.Width * faktor));
				int hoehe = Math.Max(1, (int)Math.Round(bild.Height * faktor));
				Bitmap ergebnis = new Bitmap(breite, hoehe);
				using (Graphics g = Graphics.FromImage(ergebnis))
				{
					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					g.DrawImage(bild, 0, 0, breite, hoehe);
				}
				return ergebnis;
			}
		}
	}
}
