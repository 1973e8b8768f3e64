/*
 * A flat WinForms button whose border, hover and pressed colours are derived from its background
 * colour. The constructor applies designer defaults; OnCreateControl then reapplies the flat style
 * and computes the derived colours from BackColor. Two saturating helpers shift one channel by a
 * given amount, clamped to 0..255, and randfarbe combines them to pick a border shade within a
 * brightness band set by the background.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibWinF
{
    public class taste_flat : Button
    {
        #region Felder

        private System.ComponentModel.IContainer components;

        #endregion

        #region Konstruktoren / Destruktoren

        public taste_flat()
        {
            InitializeComponent();
        }

        #endregion

        #region Methoden

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// Adds betrag but clamps at 255, and the test runs in int so the byte never wraps; for
        /// example, 240 plus 20 fails 240 &lt; 236 and returns 255.
        /// </summary>
        private byte farbanteil_aufhellen(byte farbanteil, byte betrag)
        {
            if (farbanteil < 256 - betrag)
            {
                farbanteil += betrag;
            }
            else
            {
                farbanteil = 255;
            }
            return farbanteil;
        }

        /// <summary>
        /// Subtracts betrag but floors at 0; for example, 30 minus 40 fails 30 &gt; 39 and returns
        /// 0.
        /// </summary>
        private byte farbanteil_abdunkeln(byte farbanteil, byte betrag)
        {
            if (farbanteil > (betrag - 1))
            {
                farbanteil -= betrag;
            }
            else
            {
                farbanteil = 0;
            }
            return farbanteil;
        }

        /// <summary>
        /// Starts from the background darkened by 40 per channel, then steps by 5 until the mean
        /// brightness y1 lies in a band chosen by the background mean x2. For white, 215 per
        /// channel is darkened until the mean drops below 160, giving 155, 155, 155.
        /// </summary>
        private Color randfarbe(Color hintergrundfarbe)
        {
            bool test1 = true, test2 = true, test3 = true;
            int y1 = 0;

            Color ergebnisfarbe = Color.FromArgb
                (farbanteil_abdunkeln(hintergrundfarbe.R, 40),
                farbanteil_abdunkeln(hintergrundfarbe.G, 40),
                farbanteil_abdunkeln(hintergrundfarbe.B, 40));

            int x2 = (hintergrundfarbe.R + hintergrundfarbe.G + hintergrundfarbe.B) / 3;

            // Halves any channel lying more than 200 from the mean until none does, and leaves y1
            // as the mean of the darkened colour for the loops below.
            while (test1 | test2 | test3)
            {
                y1 = (ergebnisfarbe.R + ergebnisfarbe.G + ergebnisfarbe.B) / 3;
                if (Math.Abs(ergebnisfarbe.R - y1) > 200)
                {
                    ergebnisfarbe = Color.FromArgb((ergebnisfarbe.R / 2), ergebnisfarbe.G, ergebnisfarbe.B);
                    test1 = true;
                }
                else
                {
                    test1 = false;
                }

                y1 = (ergebnisfarbe.R + ergebnisfarbe.G + ergebnisfarbe.B) / 3;
                if (Math.Abs(ergebnisfarbe.G - y1) > 200)
                {
                    ergebnisfarbe = Color.FromArgb(ergebnisfarbe.R, (ergebnisfarbe.G / 2), ergebnisfarbe.B);
                    test2 = true;
                }
                else
                {
                    test2 = false;
                }

                y1 = (ergebnisfarbe.R + ergebnisfarbe.G + ergebnisfarbe.B) / 3;
                if (Math.Abs(ergebnisfarbe.B - y1) > 200)
                {
                    ergebnisfarbe = Color.FromArgb(ergebnisfarbe.R, ergebnisfarbe.G, (ergebnisfarbe.B / 2));
                    test3 = true;
                }
                else
                {
                    test3 = false;
                }
            }

            // Darkens while too bright: it stops below 160 when the background mean is 200 or
            // more, and at 120 or less otherwise.
            while ((x2 >= 200 && y1 >= 160) || (x2 < 200 && y1 > 120))
            {
                ergebnisfarbe = Color.FromArgb(
                    farbanteil_abdunkeln(ergebnisfarbe.R, 5),
                    farbanteil_abdunkeln(ergebnisfarbe.G, 5),
                    farbanteil_abdunkeln(ergebnisfarbe.B, 5));
                y1 = (ergebnisfarbe.R + ergebnisfarbe.G + ergebnisfarbe.B) / 3;
            }

            // Lightens while too dark: it stops above 50 when the background mean is 80 or more,
            // and at 200 or more otherwise, so very dark buttons get a lighter border.
            while ((x2 >= 80 && y1 <= 50) | (x2 < 80 && y1 < 200))
            {
                ergebnisfarbe = Color.FromArgb(
                    farbanteil_aufhellen(ergebnisfarbe.R, 5),
                    farbanteil_aufhellen(ergebnisfarbe.G, 5),
                    farbanteil_aufhellen(ergebnisfarbe.B, 5));
                y1 = (ergebnisfarbe.R + ergebnisfarbe.G + ergebnisfarbe.B) / 3;
            }

            return ergebnisfarbe;
        }

        /// <summary>
        /// Runs once when the control is first created, so the derived colours follow BackColor at
        /// that moment and not later changes.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Cursor = Cursors.Hand;
            FlatStyle = FlatStyle.Flat;
            UseVisualStyleBackColor = false;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            FlatAppearance.BorderSize = 1;
            FlatAppearance.BorderColor = randfarbe(BackColor);
            FlatAppearance.CheckedBackColor = Color.DarkOrange;
            // The pressed colour raises red by 20 and lowers green and blue by 20, tinting it
            // towards red, while the hover colour lightens every channel by 30.
            FlatAppearance.MouseDownBackColor = Color.FromArgb
                (farbanteil_aufhellen(BackColor.R, 20),
                farbanteil_abdunkeln(BackColor.G, 20),
                farbanteil_abdunkeln(BackColor.B, 20));
            FlatAppearance.MouseOverBackColor = Color.FromArgb
                (farbanteil_aufhellen(BackColor.R, 30),
                farbanteil_aufhellen(BackColor.G, 30),
                farbanteil_aufhellen(BackColor.B, 30));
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
            this.SuspendLayout();
            // 
            // taste_flat
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(46)))), ((int)(((byte)(46)))));
            this.Size = new System.Drawing.Size(30, 24);
            this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.UseVisualStyleBackColor = false;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
