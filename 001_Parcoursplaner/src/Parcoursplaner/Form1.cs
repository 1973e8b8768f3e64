/*
 * Form code that builds the styled vector layers of the GIS viewer and handles toolbar commands
 * for closing, context menus, undo and redo, select mode and fitting the view. finit_einstellung
 * adds each layer only when the GIS lookup returns null, then recalculates the viewer's extent.
 * Undo locks GIS and swaps the working database file with the undo file through a temp copy. It
 * then reloads the data, refreshes the view and undo list, refits the map through
 * AU_einstellungen_Click and unlocks GIS. Redo runs that same swap again, and both handlers toggle
 * the undo and redo commands so the opposite action becomes available.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

using System.IO;
using C1.Win.C1Themes;
using C1.Win.C1Input;
using C1.Win.GaldaTia;

using Devart.Data.Universal;
using C1.Win.C1Command;
using C1.Win.FlexReport;
using C1.Win.BeldaTor;

using C1.Win.C1FlexGrid;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using DatenzugriffSQLite;
using ControlLibWinF;

namespace Parcoursplaner
{
    public sealed partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Creates the map's vector layers and registers each with GIS, one guarded block per
        /// layer; the blocks differ in which line, marker, area and label settings they apply, and
        /// the method ends with one extent recalculation.
        /// </summary>
        private void finit_einstellung()
        {
            // A layer is built and added only when the lookup returns null; a layer the lookup
            // already finds is left as it is and keeps its current styling. Every following block
            // repeats this check.
            if (GIS.Get("") == null)
            {
                // Polygon layer: new shapes default to polygons, with a solid fill pattern and a
                // solid red outline.
                DRAROVEL_LayerVector Laydigitalisierung = new DRAROVEL_LayerVector();
                Laydigitalisierung.Name = "";
                Laydigitalisierung.DefaultShapeType = DRAROVEL_ShapeType.Polygon;

                Laydigitalisierung.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                // ToArgb returns a signed int with alpha in the top byte, so opaque red is
                // 0xFFFF0000, a negative int; in the default unchecked context the cast to uint
                // keeps those bits, so the library color gets the same ARGB value. Every FromARGB
                // call in this method converts colors the same way.
                Laydigitalisierung.Params.Area.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Red.ToArgb());
                Laydigitalisierung.Params.Area.OutlineWidthAsText = "";
                //
                Laydigitalisierung.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid;
                Laydigitalisierung.Params.Area.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                //
                Laydigitalisierung.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());

                Laydigitalisierung.Params.Labels.FontColor = DRAROVEL_Color.Black;
                Laydigitalisierung.Params.Labels.Font.Name = "";
                Laydigitalisierung.Params.Labels.FontSizeAsText = "";
                Laydigitalisierung.Params.Labels.WidthAsText = "";

                Laydigitalisierung.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                Laydigitalisierung.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;

                Laydigitalisierung.Params.Marker.Size = 100;

                GIS.Add(Laydigitalisierung);
            }


            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Outline-only area layer: Pattern Clear leaves the area unfilled, so only the
                // solid black outline is drawn.
                DRAROVEL_LayerVector LayKarteRahmen = new DRAROVEL_LayerVector();
                LayKarteRahmen.Name = "";

                LayKarteRahmen.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                LayKarteRahmen.Params.Area.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Black.ToArgb());
                LayKarteRahmen.Params.Area.OutlineWidthAsText = "";
                LayKarteRahmen.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                LayKarteRahmen.Params.Area.OutlinePattern = DRAROVEL_BrushStyle.Solid;

                LayKarteRahmen.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());

                LayKarteRahmen.Params.Labels.FontColor = DRAROVEL_Color.Black;
                LayKarteRahmen.Params.Labels.Font.Name = "";
                LayKarteRahmen.Params.Labels.FontSizeAsText = "";
                LayKarteRahmen.Params.Labels.WidthAsText = "";

                LayKarteRahmen.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LayKarteRahmen.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;

                LayKarteRahmen.Params.Marker.Size = 100;

                GIS.Add(LayKarteRahmen);
            }

            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Line layer whose lines get a white outline and whose markers are black; no line
                // color is set here, so the line color stays at the new layer's default.
                DRAROVEL_LayerVector LayEWstrecken = new DRAROVEL_LayerVector();

                LayEWstrecken.Name = "";

                LayEWstrecken.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayEWstrecken.Params.Marker.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Black.ToArgb());
                LayEWstrecken.Params.Marker.SizeAsText = "";

                LayEWstrecken.Params.Line.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayEWstrecken.Params.Line.OutlineWidthAsText = "";

                LayEWstrecken.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayEWstrecken.Params.Labels.FontColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Black.ToArgb());
                LayEWstrecken.Params.Labels.FontSizeAsText = "";

                GIS.Add(LayEWstrecken);
            }


            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Blue solid line layer drawn at transparency 50; the next block applies the same
                // line settings and transparency to a second, separate layer object.
                DRAROVEL_LayerVector LayEWstreckenLinie = new DRAROVEL_LayerVector();
                LayEWstreckenLinie.Name = "";

                LayEWstreckenLinie.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayEWstreckenLinie.Params.Line.Color = DRAROVEL_Color.Blue;
                LayEWstreckenLinie.Params.Line.WidthAsText = "";
                LayEWstreckenLinie.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayEWstreckenLinie.Transparency = 50;

                GIS.Add(LayEWstreckenLinie);
            }

            //
            //
            //

            if (GIS.Get("") == null)
            {
                DRAROVEL_LayerVector LayWalld = new DRAROVEL_LayerVector();
                LayWalld.Name = "";

                LayWalld.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayWalld.Params.Line.Color = DRAROVEL_Color.Blue;
                LayWalld.Params.Line.WidthAsText = "";
                LayWalld.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayWalld.Transparency = 50;

                GIS.Add(LayWalld);
            }

            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Black line layer with centered labels, black text on a white label color.
                DRAROVEL_LayerVector LayWalllabel = new DRAROVEL_LayerVector();

                LayWalllabel.Name = "";

                LayWalllabel.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayWalllabel.Params.Line.Color = DRAROVEL_Color.Black;
                LayWalllabel.Params.Line.WidthAsText = "";
                LayWalllabel.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayWalllabel.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayWalllabel.Params.Labels.FontColor = DRAROVEL_Color.Black;
                LayWalllabel.Params.Labels.Font.Name = "";
                LayWalllabel.Params.Labels.FontSizeAsText = "";
                LayWalllabel.Params.Labels.WidthAsText = "";

                LayWalllabel.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LayWalllabel.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;

                GIS.Add(LayWalllabel);
            }


            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Red line layer whose label text is red as well, so labels take the color of
                // their lines.
                DRAROVEL_LayerVector LayArbSt = new DRAROVEL_LayerVector();

                LayArbSt.Name = "";

                LayArbSt.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayArbSt.Params.Line.Color = DRAROVEL_Color.Red;
                LayArbSt.Params.Line.WidthAsText = "";
                LayArbSt.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayArbSt.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayArbSt.Params.Labels.FontColor = DRAROVEL_Color.Red;
                LayArbSt.Params.Labels.Font.Name = "";
                LayArbSt.Params.Labels.FontSizeAsText = "";
                LayArbSt.Params.Labels.WidthAsText = "";

                LayArbSt.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LayArbSt.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;

                GIS.Add(LayArbSt);
            }


            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Laid out like the previous block, but with green lines and green label text.
                DRAROVEL_LayerVector LayArbStRahmen = new DRAROVEL_LayerVector();

                LayArbStRahmen.Name = "";

                LayArbStRahmen.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayArbStRahmen.Params.Line.Color = DRAROVEL_Color.Green;
                LayArbStRahmen.Params.Line.WidthAsText = "";
                LayArbStRahmen.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayArbStRahmen.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayArbStRahmen.Params.Labels.FontColor = DRAROVEL_Color.Green;
                LayArbStRahmen.Params.Labels.Font.Name = "";
                LayArbStRahmen.Params.Labels.FontSizeAsText = "";
                LayArbStRahmen.Params.Labels.WidthAsText = "";

                LayArbStRahmen.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LayArbStRahmen.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;

                GIS.Add(LayArbStRahmen);

            }

            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Black lines with black label text, otherwise set up like the two blocks before
                // it.
                DRAROVEL_LayerVector LayAPaar = new DRAROVEL_LayerVector();
                 
                LayAPaar.Name = "";

                LayAPaar.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayAPaar.Params.Line.Color = DRAROVEL_Color.Black;
                LayAPaar.Params.Line.WidthAsText = "";
                LayAPaar.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayAPaar.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayAPaar.Params.Labels.FontColor = DRAROVEL_Color.Black;
                LayAPaar.Params.Labels.Font.Name = "";
                LayAPaar.Params.Labels.FontSizeAsText = "";
                LayAPaar.Params.Labels.WidthAsText = "";

                LayAPaar.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LayAPaar.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;

                GIS.Add(LayAPaar);

            }

            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Gray line layer drawn at transparency 70 with marker size 120; unlike the
                // earlier line layers, its labels are switched on explicitly and also get a height
                // setting.
                DRAROVEL_LayerVector LayAlpstart = new DRAROVEL_LayerVector();

                LayAlpstart.Name = "";

                LayAlpstart.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayAlpstart.Params.Line.Color = DRAROVEL_Color.Gray;
                LayAlpstart.Params.Line.WidthAsText = "";
                LayAlpstart.Params.Line.Symbol = DRAROVEL_Utils.SymbolList.Prepare("");

                LayAlpstart.Transparency = 70;
                LayAlpstart.Params.Marker.Size = 120;

                LayAlpstart.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                LayAlpstart.Params.Labels.Color = DRAROVEL_Color.White;
                LayAlpstart.Params.Labels.FontColor = DRAROVEL_Color.Black;
                LayAlpstart.Params.Labels.Font.Name = "";
                LayAlpstart.Params.Labels.FontSizeAsText = "";
                LayAlpstart.Params.Labels.WidthAsText = "";
                LayAlpstart.Params.Labels.HeightAsText = "";
                LayAlpstart.Params.Labels.Visible = true;

                GIS.Add(LayAlpstart);

            }

            //
            //
            //
            if (GIS.Get("") == null)
            {
                // The most fully styled layer: it sets line, marker, area and label parameters, so
                // lines and markers get blue outlines, areas a red outline, and labels a solid
                // black border.
                DRAROVEL_LayerVector LayAscheibe = new DRAROVEL_LayerVector();

                LayAscheibe.Name = "";

                LayAscheibe.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayAscheibe.Params.Line.Color = DRAROVEL_Color.Black;
                LayAscheibe.Params.Line.WidthAsText = "";
                LayAscheibe.Params.Line.OutlineWidthAsText = "";
                LayAscheibe.Params.Line.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Blue.ToArgb());

                LayAscheibe.Params.Marker.OutlineWidthAsText = "";
                LayAscheibe.Params.Marker.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Blue.ToArgb());
                LayAscheibe.Params.Marker.Size = 80;

                LayAscheibe.Params.Area.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                LayAscheibe.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                LayAscheibe.Params.Area.OutlineWidthAsText = "";
                LayAscheibe.Params.Area.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Red.ToArgb());

                LayAscheibe.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                LayAscheibe.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LayAscheibe.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LayAscheibe.Params.Labels.FontColor = DRAROVEL_Color.Black;
                LayAscheibe.Params.Labels.Font.Name = "";
                LayAscheibe.Params.Labels.FontSizeAsText = "";
                LayAscheibe.Params.Labels.WidthAsText = "";
                LayAscheibe.Params.Labels.HeightAsText = "";
                LayAscheibe.Params.Labels.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                LayAscheibe.Params.Labels.Visible = true;
                LayAscheibe.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Solid;
                LayAscheibe.Params.Labels.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Black.ToArgb());
                LayAscheibe.Params.Labels.OutlineWidthAsText = "";

                GIS.Add(LayAscheibe);

            }


            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Only line parameters are set here, black lines with a blue outline; markers,
                // areas and labels keep the new layer's defaults.
                DRAROVEL_LayerVector LayAadresse = new DRAROVEL_LayerVector();

                LayAadresse.Name = "";

                LayAadresse.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LayAadresse.Params.Line.Color = DRAROVEL_Color.Black;
                LayAadresse.Params.Line.WidthAsText = "";
                LayAadresse.Params.Line.OutlineWidthAsText = "";
                LayAadresse.Params.Line.OutlineColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.Blue.ToArgb());

                GIS.Add(LayAadresse);

            }

            //
            //
            //
            if (GIS.Get("") == null)
            {
                // Transparency 80 layer combining thin dark-blue lines with their outline turned
                // off, light-yellow filled areas with a black border, and visible dark-blue labels
                // on white.
                DRAROVEL_LayerVector LAdressdaten = new DRAROVEL_LayerVector();

                LAdressdaten.Transparency = 80;
                LAdressdaten.Name = "";

                LAdressdaten.Params.Labels.WidthAsText = "";
                LAdressdaten.Params.Labels.HeightAsText = "";
                LAdressdaten.Params.Labels.Font.Name = "";
                LAdressdaten.Params.Labels.FontSizeAsText = "";
                LAdressdaten.Params.Labels.FontColor = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.DarkBlue.ToArgb());
                LAdressdaten.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.White.ToArgb());
                LAdressdaten.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
                LAdressdaten.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                LAdressdaten.Params.Labels.Visible = true;

                LAdressdaten.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                LAdressdaten.Params.Line.Width = 1;
                LAdressdaten.Params.Line.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.DarkBlue.ToArgb());
                LAdressdaten.Params.Line.OutlineStyle = DRAROVEL_PenStyle.Clear;

                LAdressdaten.Params.Area.Color = DRAROVEL_Color.FromARGB((uint)System.Drawing.Color.LightYellow.ToArgb());
                LAdressdaten.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
                LAdressdaten.Params.Area.OutlineWidthAsText = "";
                LAdressdaten.Params.Area.OutlineColor = DRAROVEL_Color.Black;

                GIS.Add(LAdressdaten);

            }

            // Recalculated once, after all blocks, so the viewer's overall extent takes in every
            // layer just added.
            GIS.RecalcExtent();
        }


        /// <summary>
        /// Leaves the form; automatische_navigation_aktiv is cleared first, so it is already false
        /// while Close runs the form's closing sequence.
        /// </summary>
        private void internettabelleRibbonButton_Click(object sender, ClickEventArgs e)
        {
            automatische_navigation_aktiv = false;
            Close();
        }

        /// <summary>
        /// Opens the extras context menu anchored to the toolbar at offset (0, 30) from the
        /// toolbar's top-left corner.
        /// </summary>
        private void internettabelleRibbonButton_Click_1(object sender, ClickEventArgs e)
        {
            c1ContextMenu_extras.ShowContextMenu(c1ToolBar1, new System.Drawing.Point(0, 30));

        }

        /// <summary>
        /// Undo by swapping files: the working database is copied to temp, the undo file is copied
        /// over the working database, and the temp copy becomes the new undo file. Running the swap
        /// a second time swaps back, which is how redo works.
        /// </summary>
        private void undoRibbonButton_Click(object sender, ClickEventArgs e)
        {
            // Without an undo file there is nothing to swap; the user only gets an information
            // box, yet the undo and redo commands at the end are still toggled.
            if (File.Exists(Path.Combine(globals.pfad_db, globals.teilpfad_db_undo)) == true)
            {
                // GIS stays locked for the whole swap and reload; the finally block unlocks it on
                // every exit, including the early return on Cancel and an exception from the later
                // copies or the reload.
                GIS.Lock();
                try
                {
                var fertig = false;
                // Only this first copy is retried. A failure is reported, and the user may retry
                // it after 100 ms, for example once the database file is no longer held open, or
                // cancel the undo.
                while (fertig == false)
                {
                    try
                    {
                        // This copy must succeed before anything else: it saves the current
                        // database, which the next copy overwrites. With overwrite set to true, an
                        // existing temp file is replaced.
                        File.Copy(Path.Combine(globals.pfad_db, globals.teilpfad_db), Path.Combine(globals.pfad_db, globals.teilpfad_db_temp), true);
                        fertig = true;
                    }
                    catch (System.Exception ex)
                    {
                        // Cancel returns before any file has been changed, since only the temp
                        // copy was attempted; the command states at the end of the method stay as
                        // they were.
                        if (MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return;
                        }
                        globals.cgw.WaitOne(100);
                    }
                }
                // Not retried: an exception here propagates out of the handler after the finally
                // block has unlocked GIS.
                File.Copy(Path.Combine(globals.pfad_db, globals.teilpfad_db_undo), Path.Combine(globals.pfad_db, globals.teilpfad_db), true);
                // Worked swap: with the working file holding state B and the undo file state A
                // beforehand, the working file now holds A, the undo file B, and temp still holds
                // B.
                File.Copy(Path.Combine(globals.pfad_db, globals.teilpfad_db_temp), Path.Combine(globals.pfad_db, globals.teilpfad_db_undo), true);


                // The database is reloaded from the swapped file before the view is refreshed;
                // then the undo list is refreshed and the map is refitted, with the handlers
                // called directly using null arguments.
                datenbank_neu_laden();
                ansicht_aktualisieren_Click(null, null);

                undo_liste_aktualisieren(true);

                AU_einstellungen_Click(null, null);

                }
                finally
                {
                GIS.Unlock();
                }

            }
            else
            {
                // The result is not read; the box only informs the user.
                System.Windows.Forms.DialogResult result = MessageBox.Show("", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Reached both after a swap and when no undo file exists: undo is disabled and redo
            // enabled, since another swap would restore the state just left.
            c1Command_undo.Enabled = false;
            c1Command_redo.Enabled = true;
        }


        /// <summary>
        /// Redo reruns the same file swap, which restores the database from before the last undo,
        /// then flips the commands back so undo is available again.
        /// </summary>
        private void redoRibbonButton_Click(object sender, ClickEventArgs e)
        {
            undoRibbonButton_Click(null, null);
            // These assignments override the states the undo handler has just set.
            c1Command_undo.Enabled = true;
            c1Command_redo.Enabled = false;
        }

        private void drucken_undRuecknahme_Click(object sender, ClickEventArgs e)
        {
            c1ContextMenu_drucken.ShowContextMenu(c1ToolBar1, new System.Drawing.Point(0, 30));
        }

        /// <summary>
        /// Toggles select mode: checking the command switches GIS to Select mode with the default
        /// cursor; unchecking deselects everything on a layer, empties liste_guid_elemente_markiert
        /// and redraws.
        /// </summary>
        internal void c1Command_selectmodus_Click(object sender, ClickEventArgs e)
        {

            statusmeldung_setzen("", "");
            // Inverts the check state; the branch below reads the new state.
            c1Command_selectmodus.Checked = c1Command_selectmodus.Checked == false;

            if (c1Command_selectmodus.Checked == true)
            {
                GIS.Mode = DRAROVEL_ViewerMode.Select;
                GIS.Cursor = Cursors.Default;

            }
            else
            {
                ((DRAROVEL_LayerVector)GIS.Get("")).DeselectAll();
                // The layer's selection and liste_guid_elemente_markiert are both cleared before
                // markierung_aktualisieren runs, and the whole map is then invalidated so the
                // deselected shapes are redrawn.
                liste_guid_elemente_markiert.Clear();
                markierung_aktualisieren();
                GIS.InvalidateWholeMap();


            }
        }

        /// <summary>
        /// Fits the view to one layer's extent with a small margin; the undo handler also calls it
        /// directly with null arguments.
        /// </summary>
        private void AU_einstellungen_Click(object sender, ClickEventArgs e)
        {


            // An empty viewer has nothing to fit, so the method returns without touching the
            // extent or the zoom.
            if (GIS.IsEmpty)
            {
                return;
            }

            GIS.VisibleExtent = GIS.Get("").Extent;



            // Dividing the zoom by 1.1 zooms out slightly after the fit, so the layer's edges do
            // not sit flush with the window: a zoom of 2.2 becomes 2.0.
            GIS.Zoom = GIS.Zoom / 1.1;


        }
    }
}
