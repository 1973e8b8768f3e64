/*
 * Shows a fixed reference window of 60 longitude zones, each 6 degrees wide, from the 180°W date
 * line east to 180°E. The constructor only builds the three labels through InitializeComponent,
 * and Form2_Load, attached to the Load event in the designer part, fills them in before the form
 * is first shown. The table is split into three columns of twenty zones, placed side by side at x
 * positions 12, 308 and 593 across the 905-pixel client area. Zone n covers 180°W + 6(n−1) to
 * 180°W + 6n, so zone 31 starts at 0°.
 */
using System;
using System.Windows.Forms;

namespace PreciseConverter
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Creates the labels and wires the Load handler; their text is set later, in Form2_Load.
        /// </summary>
        public Form2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the placeholder label texts, such as "label_zonetable1", with the zone lists.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            // Zones 1 to 20, all west of 60°W; each line ends with "\n" and AutoSize lets the
            // label grow to fit all of them.
            label_zonetable.Text =
                "Zone 1 = 180°W to 174°W (Date Line)\n" +
                "Zone 2 = 174°W to 168°W\n" +
                "Zone 3 = 168°W to 162°W\n" +
                "Zone 4 = 162°W to 156°W\n" +
                "Zone 5 = 156°W to 150°W\n" +
                "Zone 6 = 150°W to 144°W\n" +
                "Zone 7 = 144°W to 138°W\n" +
                "Zone 8 = 138°W to 132°W\n" +
                "Zone 9 = 132°W to 126°W\n" +
                "Zone 10 = 126°W to 120°W\n" +
                "Zone 11 = 120°W to 114°W\n" +
                "Zone 12 = 114°W to 108°W\n" +
                "Zone 13 = 108°W to 102°W\n" +
                "Zone 14 = 102°W to 96°W\n" +
                "Zone 15 = 96°W to 90°W\n" +
                "Zone 16 = 90°W to 84°W\n" +
                "Zone 17 = 84°W to 78°W\n" +
                "Zone 18 = 78°W to 72°W\n" +
                "Zone 19 = 72°W to 66°W\n" +
                "Zone 20 = 66°W to 60°W\n";

            // Zones 21 to 40, crossing Greenwich between zone 30 and zone 31.
            label_zonetable2.Text =
                 "Zone 21 = 60°W to 54°W\n" +
                "Zone 22 = 54°W to 48°W\n" +
                "Zone 23 = 48°W to 42°W\n" +
                "Zone 24 = 42°W to 36°W\n" +
                "Zone 25 = 36°W to 30°W\n" +
                "Zone 26 = 30°W to 24°W\n" +
                "Zone 27 = 24°W to 18°W\n" +
                "Zone 28 = 18°W to 12°W\n" +
                "Zone 29 = 12°W to 6°W\n" +
                "Zone 30 = 6°W to 0° (Greenwich)\n" +
                "Zone 31 = 0° to 6°E\n" +
                "Zone 32 = 6°E to 12°E\n" +
                "Zone 33 = 12°E to 18°E\n" +
                "Zone 34 = 18°E to 24°E\n" +
                "Zone 35 = 24°E to 30°E\n" +
                "Zone 36 = 30°E to 36°E\n" +
                "Zone 37 = 36°E to 42°E\n" +
                "Zone 38 = 42°E to 48°E\n" +
                "Zone 39 = 48°E to 54°E\n" +
                "Zone 40 = 54°E to 60°E\n";
       
            // Zones 41 to 60; the last line has no trailing "\n" because nothing follows it.
            label_zonetable3.Text =
                 "Zone 41 = 60°E to 66°E\n" +
                "Zone 42 = 66°E to 72°E\n" +
                "Zone 43 = 72°E to 78°E\n" +
                "Zone 44 = 78°E to 84°E\n" +
                "Zone 45 = 84°E to 90°E\n" +
                "Zone 46 = 90°E to 96°E\n" +
                "Zone 47 = 96°E to 102°E\n" +
                "Zone 48 = 102°E to 108°E\n" +
                "Zone 49 = 108°E to 114°E\n" +
                "Zone 50 = 114°E to 120°E\n" +
                "Zone 51 = 120°E to 126°E\n" +
                "Zone 52 = 126°E to 132°E\n" +
                "Zone 53 = 132°E to 138°E\n" +
                "Zone 54 = 138°E to 144°E\n" +
                "Zone 55 = 144°E to 150°E\n" +
                "Zone 56 = 150°E to 156°E\n" +
                "Zone 57 = 156°E to 162°E\n" +
                "Zone 58 = 162°E to 168°E\n" +
                "Zone 59 = 168°E to 174°E\n" +
                "Zone 60 = 174°E to 180°E (Date Line)";
        }
    }
}
