/*
 * Handles mouse interaction with the GIS map control: the wheel zooms around the cursor, each zoom
 * change switches vector layers on or off by per-layer zoom thresholds, and mouse down and move
 * track two corner points while showing the cursor position in projected coordinates. The shared
 * fields ll, old_rectPos, old_rectPos2, inPoint_system and outPoint_system carry state between
 * handlers. GIS_MouseDown must run before GIS_MouseMove in a drag, because it seeds both corners
 * that the move handler then updates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using System.Xml.Linq;

namespace PreciseConverter
{
    public partial class Form1 : Form
    {
        #region Panning and zooming time
        // Panning and Zooming using mouse!

        #region Event open file
        private void openFileDialog4_FileOk(object sender, CancelEventArgs e)
        {
        }

        private void openFileDialog1_FileOk_1(object sender, CancelEventArgs e)
        {
        }

        #endregion
        #region Events for panning and zooming
        private void GIS_MouseWheel(object sender, MouseEventArgs e)
        {
            // Without loaded data there is nothing to zoom.
            if (GIS.IsEmpty) return;

            // Any non-positive delta, including zero, takes the zoom-out branch. The factors 1.25
            // and 0.80 multiply to 1.0, so one notch forward and one back restore the starting
            // zoom.
            if (e.Delta > 0)
            {
                // Passing the cursor position keeps the map point under the mouse fixed while the
                // scale changes.
                GIS.ZoomBy(1.25, e.X, e.Y);
            }
            else
            {
                GIS.ZoomBy(0.80, e.X, e.Y);
            }

        }

        private void GIS_ZoomChangeEvent(object sender, EventArgs e)
        {

            // Uses the current culture's number format, unlike the coordinate readout.
            label20.Text = GIS.Zoom.ToString();

            // Assumes the first AMOUNT_of_open_files entries of GIS.Items exist and are vector
            // layers. A larger count, or an item of another type, throws at the cast below.
            for (int i = 0; i < AMOUNT_of_open_files; i++)
            {
                // When radiobtn_Area is checked, the thresholds are bypassed and every layer is
                // shown.
                if (radiobtn_Area.Checked == false)
                {
                    ll = (DRAROVEL_LayerVector)(GIS.Items[i]);
                    // Each case turns a layer on only when the zoom is strictly greater than its
                    // threshold. For example, at zoom 1500 BATIMETRIA (above 1000) and DUTO_RIGIDO
                    // (above 200) are shown, while EQ_ANM (above 5000) and POCOS (above 10000) are
                    // hidden. At exactly 1000, BATIMETRIA is still hidden.
                    switch (ll.Name)
                    {
                        case "AEROPORTOS":
                            ll.Active = true;
                            break;
                        case "ANC_EVENTO":
                        case "ANC_ACESSORIOS":
                        case "ANC_FIXACAO":
                            if (GIS.Zoom > 10000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "ANC_LINHA":
                            if (GIS.Zoom > 500)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "AREA_ATENCAO_NAVEGACAO":
                        case "BACIAS":
                            ll.Active = true;
                            break;
                        case "BATIMETRIA":
                            if (GIS.Zoom > 1000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "BLOCO_AVALIACAO":
                        case "BLOCO_EXPLORACAO_BR":
                        case "BLOCO_EXPLORACAO_OE":
                        case "BLOCO_PRODUCAO_BR":
                        case "BLOCO_PRODUCAO_OE":
                            ll.Active = true;
                            break;
                        case "BOIA_ABASTECIMENTO":
                            if (GIS.Zoom > 10000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "CABO_FIBRA_OTICA":
                            if (GIS.Zoom > 1000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "DUTO_ACESSORIO":
                        case "DUTO_EVENTO":
                        case "DUTO_CRUZAMENTO":
                        case "DUTO_CONEXAO":
                            if (GIS.Zoom > 10000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "DUTO_RIGIDO":
                        case "DUTO_FLEXIVEL_UMBILICAL":
                            if (GIS.Zoom > 200)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "EQ_ANM":
                            if (GIS.Zoom > 5000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "EQ_PLANTAS":
                        case "EQ_OUTROS":
                            if (GIS.Zoom > 5000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "OBSTACULO_AREA":
                            ll.Active = true;
                            break;
                        case "OBSTACULO_LINEAR":
                            if (GIS.Zoom > 1000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "OBSTACULO_PONTUAL":
                            if (GIS.Zoom > 10000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "POCOS":
                            if (GIS.Zoom > 10000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "POCOS_RESTRICAO":
                            ll.Active = true;
                            break;
                        case "POCOS_SINALIZACAO":
                            if (GIS.Zoom > 10000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "PORTOS":
                            ll.Active = true;
                            break;
                        case "PROJETOS":
                            if (GIS.Zoom > 200)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        case "UF":
                            ll.Active = true;
                            break;
                        case "UM_PLANTA":
                            if (GIS.Zoom > 1000)
                            {
                                ll.Active = true;
                            }
                            else
                            {
                                ll.Active = false;
                            }
                            break;
                        // Layers whose names match no case are always shown, so newly added layer
                        // names stay visible at every zoom.
                        default:
                            ll.Active = true;
                            break;
                    }
                    // Selection is cleared only on the threshold path, so a layer that has just
                    // been hidden keeps no selected features.
                    ll.DeselectAll();
                }
                else
                {
                    ll = (DRAROVEL_LayerVector)(GIS.Items[i]);
                    ll.Active = true;
                }

            }
            // A single full repaint after the loop shows all the visibility changes at once,
            // rather than one repaint per layer.
            GIS.InvalidateWholeMap();
        }


        // Mouse Down
        private void GIS_MouseDown(object sender, MouseEventArgs e)
        {
            if (GIS.IsEmpty) return;

            // Right clicks do not start a rectangle, so both corners keep their previous values.
            if (e.Button == MouseButtons.Right)
                return;

            // Both corners start at the same point, so the rectangle begins with zero size until
            // the mouse moves.
            old_rectPos = new Point(e.X, e.Y);
            old_rectPos2 = new Point(e.X, e.Y);

        }

        // Mouse Move
        private void GIS_MouseMove(object sender, MouseEventArgs e)
        {

            // Position
            Point pt_new = new Point(e.X, e.Y);
            // The map position under the cursor is read in the map's own coordinates, which the
            // next lines treat as SIRGAS 2000 geographic (EPSG 4674).
            DRAROVEL_Point ptg_new = GIS.ScreenToMap(pt_new);
            // Both coordinate systems are rebuilt on every mouse move and overwrite the shared
            // fields each time.
            inPoint_system = DRAROVEL_CSFactory.ByEPSG(4674); // WE ARE USING SIRGAS 2000
            outPoint_system = DRAROVEL_CSFactory.ByEPSG(31984); // WE WANT THIS SYSTEM UTM 24S
            // The geographic point is reprojected into UTM zone 24S (EPSG 31984), so the readout
            // is in projected units rather than degrees.
            DRAROVEL_Point toNew = outPoint_system.FromCS(inPoint_system, ptg_new);
            // The invariant culture with "F2" gives two decimals and always a dot as the
            // separator, whatever the machine's locale.
            label17.Text = " X = " + toNew.X.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " Y = " + toNew.Y.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);



            // CHECK IF THE FILE IS NOT EMPTY OR IF WE CANT TAKE THE DATA 
            if (GIS.IsEmpty) return;
            // These guards come after the readout, so the coordinates update on every move, but
            // the corner is tracked only for left-button drags in Select mode on a non-empty map.
            if (GIS.Mode != DRAROVEL_ViewerMode.Select) return;
            if (e.Button != MouseButtons.Left)
                return;

            // Only the moving corner changes, while old_rectPos stays at the press point set in
            // GIS_MouseDown.
            old_rectPos2 = new Point(e.X, e.Y);
            // Requesting a repaint here lets the control redraw with the new corner on each move.
            GIS.Invalidate();
        }





        #endregion
        #endregion
    }
}
