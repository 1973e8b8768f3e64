/*
 * When the form loads, every file in the program's Symbole folder becomes a tile in the first tile
 * group, replacing the tiles set up in the designer. Clicking a tile writes its file name to
 * C.inputboxinhalt and closes the form, so the caller reads the choice from there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C1.Win.C1Tile;

namespace Parcoursplaner
{
    public sealed partial class Symbole_einfuegen : Form
    {
        public Symbole_einfuegen()
        {
            InitializeComponent();
        }

        private void Symbol_anzeigen(object sender, EventArgs e)
        {
            string[] dateien = Directory.GetFiles(Path.Combine(C.pfad_programm, "Symbole"));
            c1TileControl_symbole.Groups[0].Tiles.Clear();

            Tile kachel;
            for (int i = 0; i < dateien.Length; i++)
            {
                kachel = new Tile();
                kachel.Image = Image.FromFile(dateien[i]);
                // Only the bare file name is kept, e.g. "Pfeil.png" for a file inside the folder.
                kachel.Tag = Path.GetFileName(dateien[i]);
                kachel.IntValue = i;
                kachel.Name = string.Format("kachel{0}", i);
                c1TileControl_symbole.Groups[0].Tiles.Add(kachel);
            }
        }

        private void Datei_anzeigen(object sender, TileEventArgs e)
        {
            if (e.Tile.Tag != null)
            {
                C.inputboxinhalt = e.Tile.Tag.ToString();
                this.Close();
            }
        }
    }
}
