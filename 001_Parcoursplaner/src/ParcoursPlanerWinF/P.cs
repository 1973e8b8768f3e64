/*
 * Drives the element panel of the parcours planner form: it moves, turns and reorders the marked
 * elements held in biso_tab_element, and puts the GIS editor into or out of drawing or editing the
 * extra arc line of the current element. The press-and-hold buttons share the taste_gedrueckt
 * flag. Each mouse-down handler sets it and runs a do-while loop that repeats one step and pumps
 * messages, and the paired mouse-up handler clears it so the loop ends after the current pass.
 * Reordering renumbers the "guid" column and swaps numbers between neighbouring rows. edit_layer
 * holds the layer being edited, from the moment editing starts until the edit is ended.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlLibWinF;
using DatenzugriffSQLite;
using LorlaRel.RENNORIX;

namespace ParcoursPlanerWinF
{
    public sealed partial class P : Form
    {
        /// <summary>
        /// Prepares the element panel each time it is opened. It turns off double-clicks on the
        /// move controls and text fields, shows the arc-line panel at a fixed position and, if an
        /// edit is still running, ends it and resets the arc-line controls.
        /// </summary>
        private void oeffne_panel_elemente()
            {
                // The four step buttons run hold loops that are driven by mouse-down and mouse-up
                // events, so double-clicks are switched off on them and on the element text
                // fields.
                AntdreAllg.disable_mouse_double_click(b_plusx);
                AntdreAllg.disable_mouse_double_click(b_plusy);
                AntdreAllg.disable_mouse_double_click(b_minusx);
                AntdreAllg.disable_mouse_double_click(b_minusy);

                AntdreAllg.disable_mouse_double_click(lbl_element_beschreibung);
                AntdreAllg.disable_mouse_double_click(txt_element_beschreibung);
                AntdreAllg.disable_mouse_double_click(lbl_element_verschiebung);
                AntdreAllg.disable_mouse_double_click(txt_mittelpunkt_x);
                AntdreAllg.disable_mouse_double_click(txt_mittelpunkt_y);
                AntdreAllg.disable_mouse_double_click(txt_rotationswinkel);

                SteuerelementAllg.ControlVisible(panel_elemente_gangartlinie, true);
                SteuerelementAllg.ControlZeigePosition(panel_elemente_gangartlinie, new Point(5948, 5952));

                // An edit still open from before is closed here. The editing box is unchecked, the
                // editor's edit is ended and only then is edit_layer cleared. The draw and delete
                // controls are disabled and the hint field is emptied.
                if (edit_layer != null)
                {
                    check_elemente_gangartlinie_bearbeiten.Checked = false;
                    if (edit_layer != null)
                    {
                        DRAROVEL_ShapeArc aa = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
                        GIS.Editor.EndEdit();
                        edit_layer = null;
                    }

                    SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, false);
                    SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                    zeige_hinweis("txt_arc_extra_eweiterung", string.Empty);
                    v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                }
            }

        /// <summary>
        /// Returns 15 when there is no current element row or when the lookup yields no usable
        /// text. Otherwise it parses the looked-up value and lowers it by 2 when it is above 17.
        /// </summary>
        private int parcoursplaner_element_mittelpunkt(bool mit_adresse)
        {
            int i_mittelpunkt = 15;
            if (biso_tab_element.Position < 0)
            {
                return i_mittelpunkt;
            }

            // The current row's data_region_id_ref value is appended directly to the SQL text as
            // the gangart_guid to match.
            string sqltabelleBuchungsart = "select gangart_id_wco_absolut_ref from tab_regionaldatenbank_gangart where gangart_guid = "
                                           + DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "data_region_id_ref");

            // When mit_adresse is true, only rows with gangart_spezifikumausschluss = 0 are
            // considered.
            if (mit_adresse)
            {
                sqltabelleBuchungsart = string.Concat(sqltabelleBuchungsart,
                    " and gangart_spezifikumausschluss = 0");
            }

            // The lookup is always limited to rows that carry the highest gangart_db_ref in the
            // table.
            sqltabelleBuchungsart = string.Concat(sqltabelleBuchungsart,
                " and gangart_db_ref = (select max(gangart_db_ref) from tab_regionaldatenbank_gangart)");
            object o_et_reg = Databasesqlite.ReadFirstField(Globale.connstring,
                "tab_regionaldatenbank_gangart",
                "guid",
                sqltabelleBuchungsart);
            // If the read returns null, the text stays empty, so the default of 15 is kept unless
            // evaluateString accepts empty text.
            string string_et_reg = string.Empty;
            if (o_et_reg != null)
            {
                string_et_reg = Convert.ToString(o_et_reg);
            }

            if (Globale.c1DbConnectionWss.evaluateString(string_et_reg))
            {
                i_mittelpunkt = int.Parse(string_et_reg);
                // Worked values: a stored 20 gives 18, a stored 18 gives 16, and a stored 17 or 12
                // is returned unchanged.
                if (i_mittelpunkt > 17)
                {
                    i_mittelpunkt = i_mittelpunkt - 2;
                }
            }

            return i_mittelpunkt;
        }

        /// <summary>
        /// Returns true only for values from 100 through 198. 99 and 199 both give false. The
        /// renumbering and swap code uses it to pick out element types in that band.
        /// </summary>
        private bool v_element_vonbis_die_werte_gleich_null(int i_wert)
        {
            if (i_wert > 99)
            {
                if (i_wert < 199)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Integer overload: returns true only when i_erweiterung is exactly 1.
        /// </summary>
        private bool v_aktualisieren_control_txt_arc_extra_erweiterung(int i_erweiterung)
        {
            if (i_erweiterung == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes an order number into the "guid" column of every row. A row whose main_element_typ
        /// lies in 100..198 gets its row index, and any other row gets its row index plus 1.
        /// Example: types 5, 150, 7 in rows 0, 1, 2 give 1, 1, 3.
        /// </summary>
        private void biso_tab_element_reihenfolge_nummerieren(BindingSource biso)
        {
            int row = 0;
            while (row < biso.Count)
            {
                if (v_element_vonbis_die_werte_gleich_null(IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row, "main_element_typ"))))
                {
                    string mySqlIns = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)row, row);
                }
                else
                {
                    string mySqlIns = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)(row + 1), row);
                }

                row += 1;
            }

            // Commits the renumbered values to the bound data once every row has been written.
            biso.EndEdit();
        }

        /// <summary>
        /// Mouse-down handler for the west button. The flag is set before the loop starts because
        /// the loop repeats until the matching mouse-up handler clears it. Passing 1 selects the
        /// fourfold step.
        /// </summary>
        private void v_element_verschieben_west(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            v_element_verschieben_west(1);
        }

        /// <summary>
        /// The mouse-up handlers only clear the flag. The running hold loop sees this at the end of
        /// its current pass, after doEvents.
        /// </summary>
        private void v_element_verschieben_west_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        private void v_element_verschieben_ost(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            v_element_verschieben_ost(1);
        }

        private void v_element_verschieben_ost_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        private void v_element_verschieben_nord(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            v_element_verschieben_nord(1);
        }

        private void v_element_verschieben_nord_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        private void v_element_verschieben_sued(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            v_element_verschieben_sued(1);
        }

        private void v_element_verschieben_sued_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        /// <summary>
        /// Moves every marked element west by lowering attr_industry_point_x_ref. With onclick 1
        /// the step is 4 × option_schrittweite_verschiebung, and any other value uses a single
        /// step. Example: a step of 0.5 moves x from 10 to 8. The do-while runs at least one pass
        /// even if the button has already been released.
        /// </summary>
        private void v_element_verschieben_west(int onclick)
        {
            Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 2);
            do
            {
                // GUIDs der markierten Elemente
                foreach (string _guid in liste_guid_elemente_markiert)
                {
                    // GUID positions the binding source on the row whose attr_guid matches. When
                    // it returns false, that marked element is skipped for this pass.
                    if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                    {
                        if (onclick == 1)
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref")) - 2*2*
                                Globale.option_schrittweite_verschiebung);
                        }
                        else
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref")) - Globale.option_schrittweite_verschiebung);
                        }

                        // Element-Bild legen
                        v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                    }
                }

                // Pumping messages here is what lets the mouse-up handler run and clear
                // taste_gedrueckt. Without it the loop would keep the UI thread busy and never
                // end.
                Messageboxen.doEvents();
            } while (taste_gedrueckt);
        }

        /// <summary>
        /// Mirror of the west move: it adds the same step to attr_industry_point_x_ref, again four
        /// times the option value when onclick is 1.
        /// </summary>
        private void v_element_verschieben_ost(int onclick)
        {
            Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 3);
            do
            {
                // GUIDs der markierten Elemente
                foreach (string _guid in liste_guid_elemente_markiert)
                {
                    if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                    {
                        if (onclick == 1)
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref")) + 2*2*
                                Globale.option_schrittweite_verschiebung);
                        }
                        else
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref")) + Globale.option_schrittweite_verschiebung);
                        }

                        // Element-Bild legen
                        v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                    }
                }

                Messageboxen.doEvents();
            } while (taste_gedrueckt);
        }

        /// <summary>
        /// Moves marked elements south by lowering attr_industry_point_y_ref, with the same step
        /// rule and the same hold loop as the west move.
        /// </summary>
        private void v_element_verschieben_sued(int onclick)
        {
            Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 3);
            do
            {
                // GUIDs der markierten Elemente
                foreach (string _guid in liste_guid_elemente_markiert)
                {
                    if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                    {
                        if (onclick == 1)
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref")) - 2*2*
                                Globale.option_schrittweite_verschiebung);
                        }
                        else
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref")) - Globale.option_schrittweite_verschiebung);
                        }

                        // Element-Bild legen
                        v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                    }
                }

                Messageboxen.doEvents();
            } while (taste_gedrueckt);
        }

        /// <summary>
        /// Moves marked elements north by raising attr_industry_point_y_ref, with the same step
        /// rule and the same hold loop.
        /// </summary>
        private void v_element_verschieben_nord(int onclick)
        {
            Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 3);
            do
            {
                // GUIDs der markierten Elemente
                foreach (string _guid in liste_guid_elemente_markiert)
                {
                    if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                    {
                        if (onclick == 1)
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref")) + 2*2*
                                Globale.option_schrittweite_verschiebung);
                        }
                        else
                        {
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref",
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref")) + Globale.option_schrittweite_verschiebung);
                        }

                        // Element-Bild legen
                        v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                    }
                }

                Messageboxen.doEvents();
            } while (taste_gedrueckt);
        }

        /// <summary>
        /// Mouse-down handler that turns by -1 degree per pass. The passive handler below turns by
        /// +1. With a step of ±1, i_min is 0, so the snap rule only matches the exact right angles.
        /// </summary>
        private void v_element_rotieren_aktiv(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            v_element_rotieren(-1);
        }

        private void v_element_rotieren_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        private void v_element_rotieren_passiv(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            v_element_rotieren(+1);
        }

        private void v_element_rotieren_passiv_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        /// <summary>
        /// Each pass turns every marked element's orientation by i_winkel degrees, keeps it within
        /// 0..359, and then snaps it to the nearest right angle when it lies within i_min degrees
        /// of one. i_min is |i_winkel| - 1 but never less than 0, so the snap band stays narrower
        /// than the step and a step of ±1 can always turn away from a right angle.
        /// </summary>
        private void v_element_rotieren(int i_winkel)
        {
            short sh_new;
            int i_min = Math.Abs(i_winkel) - 1;
            if (i_min < 0)
            {
                i_min = 0;
            }

            do
            {
                foreach (string _guid in liste_guid_elemente_markiert)
                {
                    if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                    {
                        // The stored orientation plus the step, cast to short. Because the stored
                        // value is kept in 0..359 and the step is small, one wrap in either
                        // direction is enough.
                        sh_new = (short)(IntegerAllg.ToInt(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_point_orientation")) +
                                         i_winkel); // aktiver Wert +i_winkel
                        // Wrap examples: 359 + 1 = 360 becomes 0, and 0 - 1 = -1 becomes 359.
                        if (sh_new > 359)
                        {
                            sh_new = (short)(sh_new - 360);
                        }

                        if (sh_new < 0)
                        {
                            sh_new = (short)(sh_new + 360);
                        }

                        // Snap bands with i_winkel 5, so i_min 4: values 0..4 give 0, 86..94 give
                        // 90, 176..184 give 180 and 266..274 give 270. The last branch catches
                        // 356..359 and also gives 0.
                        if (sh_new <= 0 + i_min) // 0°
                        {
                            sh_new = 0;
                        }
                        else if ((sh_new <= 90 + i_min) && (sh_new >= 90 - i_min))
                        {
                            sh_new = 90;
                        }
                        else if ((sh_new <= 180 + i_min) && (sh_new >= 180 - i_min))
                        {
                            sh_new = 180;
                        }
                        else if ((sh_new <= 270 + i_min) && (sh_new >= 270 - i_min))
                        {
                            sh_new = 270;
                        }
                        else if ((sh_new <= 360 + i_min) && (sh_new >= 360 - i_min))
                        {
                            sh_new = 0;
                        }

                        // The snapped value is written back to the row that GUID just positioned.
                        DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_point_orientation", sh_new);
                    }
                }

                // Runs only while the shift key flag is set. After the orientations are turned,
                // the positions of all marked elements are also turned around the middle of their
                // bounding box.
                if (shifttaste_gedrueckt) // mit Umschalttaste werden alle markierten Elemente um ihren gemeinsamen Mittelpunkt gedreht
                {
                    // The minima start very high and the maxima very low, so the first element
                    // that is read replaces all four.
                    float minx1 = +180000000000;
                    float miny1 = +180000000000;
                    float minx2 = -180000000000;
                    float miny2 = -180000000000;
                    foreach (string _guid in liste_guid_elemente_markiert) // GUIDs der markierten Elemente
                    {
                        if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                        {
                            // Any exception while reading an element's coordinates is caught and
                            // ignored, so that element leaves the box unchanged.
                            try
                            {
                                float dx1 = DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref"));
                                float dy1 =
                                    DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref"));
                                if (minx1 > dx1)
                                {
                                    minx1 = dx1;
                                }

                                if (miny1 > dy1)
                                {
                                    miny1 = dy1;
                                }

                                if (minx2 < dx1)
                                {
                                    minx2 = dx1;
                                }

                                if (miny2 < dy1)
                                {
                                    miny2 = dy1;
                                }
                            }
                            catch
                            {
                            }

                            if ((minx1 == -180000000000.0) || (minx2 == -180000000000.0) || (miny1 == -180000000000.0) ||
                                (miny2 == -180000000000.0))
                            {
                                v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                                return;
                            }
                        }
                    }

                    // The centre is the midpoint of the box. Example: x values 10 and 30 give cx =
                    // 20.
                    float cx = minx1 + (minx2 - minx1) / 2;
                    float cy = miny1 + (miny2 - miny1) / 2;
                    foreach (string _guid in liste_guid_elemente_markiert) // GUIDs der markierten Elemente
                    {
                        if (DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _guid))
                        {
                            // Each marked element's position is rotated by i_winkel around (cx,
                            // cy), and the resulting x and y are written back to that element's
                            // row.
                            MathAllg.PointRotate(DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref")),
                                DoubleAllg.ToFloat(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref")), cx, cy, i_winkel,
                                out float x, out float y);
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_x_ref", x);
                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_industry_point_y_ref", y);
                        }
                    }
                }

                v_aktualisieren_control_txt_arc_extra_erweiterung(false); // Element-Bild legen
                // Cursor state and message pumping happen once per pass, and that lets the
                // mouse-up handler end the loop.
                Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 2);
                Messageboxen.doEvents();
            } while (taste_gedrueckt);
        }

        /// <summary>
        /// Holding this button moves the current record one row further down the order on each
        /// pass. The Position &lt; Count - 1 check stops swapping at the last row, but the loop
        /// keeps running until the button is released.
        /// </summary>
        private void v_element_einen_tab_nach_links(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            gr.Selektieren.Add_Id(liste_guid_elemente_markiert);
            v_element_ist_element_im_blatt();
            v_aktualisieren_control_txt_arc_extra_erweiterung(false);
            do
            {
                if (biso_tab_element.Position < biso_tab_element.Count - 1)
                {
                    galdaTia_elemente.BeginUpdate();
                    biso_tab_element_datensatz_vertauschen_nach_links(biso_tab_element);
                    galdaTia_elemente.EndUpdate();
                    v_refresh_layer_element(null, null);
                }

                Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 2);
                Messageboxen.doEvents();
            } while (taste_gedrueckt);

            // Runs once after the hold loop ends, not once per swap.
            biso_tax_element_datensatz_bei_position(false);
        }

        private void v_element_einen_tab_nach_klinks_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        /// <summary>
        /// Swaps the current record with the next row and returns whether another swap is possible.
        /// The current attr_guid is saved first because renumbering runs before the swap, and the
        /// record is then found again by that key. The swap writes 0 into the current row, the
        /// row's old number into the next row, and that number + 1 into the current row. The
        /// position then moves to row + 1. Example: row 2 with number 3 ends with row 3 = 3 and row
        /// 2 = 4, and the position becomes 3. The next row must exist, so callers check Position
        /// &lt; Count - 1 before the first call.
        /// </summary>
        private bool biso_tab_element_datensatz_vertauschen_nach_links(BindingSource biso)
        {
            string sqlKey = Convert.ToString(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "attr_guid"));
            biso_tab_element_reihenfolge_nummerieren(biso);
            bool result = DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso, "attr_guid", sqlKey);
            int row = biso.Position;
            int index = IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row, "guid"));

            // A record whose type is in 100..198 swaps only with a next row that is also in that
            // band. Otherwise false is returned and repeated swapping stops.
            if (v_element_vonbis_die_werte_gleich_null(IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row, "main_element_typ"))))
            {
                if (v_element_vonbis_die_werte_gleich_null(IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row + 1, "main_element_typ"))))
                {
                    string mySqlIns = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)0, row);
                    string mySqlIns1 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)index, row + 1);
                    string mySqlIns2 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)(index + 1), row);
                    biso.Position = row + 1;
                    // Reaching the last row returns false, so the caller's repeat loop ends there.
                    if (biso.Position == biso.Count - 1)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                string mySqlIns = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)0, row);
                string mySqlIns1 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)index, row + 1);
                string mySqlIns2 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)(index + 1), row);
                biso.Position = row + 1;
                if (biso.Position == biso.Count - 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Holding this button moves the current record one row up per pass through the right-swap,
        /// and swapping stops once the position is 0.
        /// </summary>
        private void v_element_einen_tab_nach_rechts(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = true;
            gr.Selektieren.Add_Id(liste_guid_elemente_markiert);
            v_element_ist_element_im_blatt();
            v_aktualisieren_control_txt_arc_extra_erweiterung(false);

            do
            {
                if (biso_tab_element.Position > 0)
                {
                    galdaTia_elemente.BeginUpdate();
                    biso_tax_element_datensatz_vertauschen_nach_rechts(biso_tab_element);
                    galdaTia_elemente.EndUpdate();
                    v_refresh_layer_element(null, null);
                }

                Messageboxen.MousecursorWait(Globale.c1DbConnectionWss, 2);
                Messageboxen.doEvents();
            } while (taste_gedrueckt);

            biso_tax_element_datensatz_bei_position(false);
        }

        private void v_element_einen_tab_nach_rechts_stop(object sender, MouseEventArgs e)
        {
            taste_gedrueckt = false;
        }

        /// <summary>
        /// Swaps the current record with the previous row. A record in the 100..198 band always
        /// swaps. A record outside the band swaps only when the previous row is also outside it. It
        /// returns false when no swap happens or when the position reaches 0. The previous row must
        /// exist, so callers check Position &gt; 0 first.
        /// </summary>
        private bool biso_tax_element_datensatz_vertauschen_nach_rechts(BindingSource biso)
        {
            string sqlKey = Convert.ToString(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "attr_guid"));
            biso_tab_element_reihenfolge_nummerieren(biso);
            bool result = DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso, "attr_guid", sqlKey);
            int row = biso.Position;
            int index = IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row, "guid"));

            if (v_element_vonbis_die_werte_gleich_null(IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row, "main_element_typ"))))
            {
                string mySqlIns = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)0, row);
                string mySqlIns1 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)index, row - 1);
                string mySqlIns2 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)(index - 1), row);
                biso.Position = row - 1;
                if (biso.Position == 0)
                {
                    return false;
                }
            }
            else if (!v_element_vonbis_die_werte_gleich_null(IntegerAllg.ToInt(DatatablesAllg.CellsRow(Globale.c1DbConnectionWss, biso, row - 1, "main_element_typ"))))
            {
                string mySqlIns = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)0, row);
                string mySqlIns1 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)index, row - 1);
                string mySqlIns2 = DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso, "guid", (object)(index - 1), row);
                biso.Position = row - 1;
                if (biso.Position == 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the current record all the way up with a single click. The right-swap is repeated
        /// until it returns false, and the record is then found again by its saved attr_guid.
        /// </summary>
        private void bb_einen_tab_nach_oben(object sender, EventArgs e)
        {
            gr.Selektieren.Add_Id(liste_guid_elemente_markiert);
            v_element_ist_element_im_blatt();
            v_aktualisieren_control_txt_arc_extra_erweiterung(false);
            if (biso_tab_element.Position > 0)
            {
                string _databaseID = Convert.ToString(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid"));
                galdaTia_elemente.BeginUpdate();

                // The loop body is empty because the swap call in the condition does the work. The
                // loop ends when the top is reached or a swap is refused.
                do
                {
                } while (biso_tax_element_datensatz_vertauschen_nach_rechts(biso_tab_element));

                bool result2 = DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _databaseID);
                biso_tax_element_datensatz_bei_position(false);
                galdaTia_elemente.EndUpdate();
                v_refresh_layer_element(null, null);
            }
        }

        /// <summary>
        /// Moves the current record all the way down by repeating the left-swap until it returns
        /// false, then returns to the record by its saved attr_guid.
        /// </summary>
        private void bb_einen_tab_nach_unten(object sender, EventArgs e)
        {
            gr.Selektieren.Add_Id(liste_guid_elemente_markiert);
            v_element_ist_element_im_blatt();
            v_aktualisieren_control_txt_arc_extra_erweiterung(false);
            if (biso_tab_element.Position < biso_tab_element.Count - 1)
            {
                string _databaseID = Convert.ToString(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid"));
                galdaTia_elemente.BeginUpdate();
                bool tmpBool;
                do
                {
                    tmpBool = this.biso_tab_element_datensatz_vertauschen_nach_links(biso_tab_element);
                } while (tmpBool);

                bool result2 = DatatablesAllg.GUID(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid", _databaseID);
                biso_tax_element_datensatz_bei_position(false);
                galdaTia_elemente.EndUpdate();
                v_refresh_layer_element(null, null);
            }
        }

        /// <summary>
        /// Handler for the draw box. With a current row and the box checked, it first clears the
        /// row's existing arc line, then sets the editor to nearest-point mode with snapping off
        /// and a snap distance of 10. It makes the coloured-line layer edit_layer and switches the
        /// viewer to edit mode. Without a current row, the box is unchecked.
        /// </summary>
        private void BB_letzten_Elemente(object sender, EventArgs e)
        {
            if (biso_tab_element.Position > -1)
            {
                if (biso_tab_element.Count > 0)
                {
                    if (check_elemente_gangartlinie_zeichnen.Checked)
                    {
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_bearbeiten, false);
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                        // The delete handler re-enables and resets these controls, so the draw box
                        // is checked again afterwards and focus is put back on it.
                        v_element_gangartlinie_loeschen(null, null);
                        check_elemente_gangartlinie_zeichnen.Checked = true;
                        Steuerelemente.Focus_Control_Mit_Nachricht(check_elemente_gangartlinie_zeichnen);
                        zeige_hinweis(pub.pub_genieerteelemente_zeichnenaktivieren, pub.pub_genieerteelemente_bearbeitensinddeaktiviert);

                        GIS.Editor.SnapLayer = null;
                        GisAllg.editor_einrasten(GIS.Editor, false);
                        GIS.Editor.Mode = DRAROVEL_EditorMode.NearestPoint;
                        GisAllg.editor_einrastabstand(GIS.Editor, 10);
                        edit_layer = (DRAROVEL_Layer)GIS.Get("mainElementfarbigeGangartlinien");
                        GisAllg.layer_bearbeitbar(edit_layer, true);
                        GIS.Mode = DRAROVEL_ViewerMode.Edit;
                    }
                    else
                    {
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                        zeige_hinweis(pub.pub_genieerteelemente_zeichnenaktivieren, string.Empty);
                    }

                    GIS.Invalidate();
                    return;
                }
            }

            check_elemente_gangartlinie_zeichnen.Checked = false;
            Steuerelemente.Focus_Control_Mit_Nachricht(check_elemente_gangartlinie_zeichnen);
            GIS.Invalidate();
        }

        /// <summary>
        /// Handler for the editing box. If the current element has no type, or its type maps to
        /// none of the four named layers, the controls are disabled and the box is unchecked. When
        /// the box is checked, the element's shape is looked up by attr_guid and editing starts on
        /// it. When the box is cleared while its layer is still being edited, the edited arc is
        /// stored and editing ends. Finally the controls are enabled according to whether
        /// attr_arc_extra is set.
        /// </summary>
        private void BB_Elemente(object sender, EventArgs e)
        {
            if (biso_tab_element.Position > -1)
            {
                if (biso_tab_element.Count > 0)
                {
                    string begriff_element = string.Empty;
                    if (DatatablesAllg.IsNull(Globale.c1DbConnectionWss,
                        DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "main_element_typ")))
                    {
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, false);
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                        check_elemente_gangartlinie_bearbeiten.Checked = false;
                        Steuerelemente.Focus_Control_Mit_Nachricht(check_elemente_gangartlinie_bearbeiten);
                        return;
                    }

                    CGlobalEnumeration.EnumParcoursElementtyp elementtyp =
                        (CGlobalEnumeration.EnumParcoursElementtyp)DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "main_element_typ");
                    switch (elementtyp)
                    {
                        case CGlobalEnumeration.EnumParcoursElementtyp.farbigeGangartlinien:
                            {
                            begriff_element = "mainElementfarbigeGangartlinien";
                            break;
                        }
                        case CGlobalEnumeration.EnumParcoursElementtyp.verdickterGangartlinienAnfang:
                            {
                            begriff_element = "mainElementverdickterGangartlinienanfang";
                            break;
                        }
                        case CGlobalEnumeration.EnumParcoursElementtyp.verdickterGangartlinienEnde:
                            {
                            begriff_element = "mainElementverdickterGangartlinienende";
                            break;
                        }
                        case CGlobalEnumeration.EnumParcoursElementtyp.Elementspfad:
                            {
                            begriff_element = "Elementspfade";
                            break;
                        }
                    }

                    // Element types other than the four listed leave the name empty and end here.
                    if (string.IsNullOrEmpty(begriff_element))
                    {
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, false);
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                        check_elemente_gangartlinie_bearbeiten.Checked = false;
                        Steuerelemente.Focus_Control_Mit_Nachricht(check_elemente_gangartlinie_bearbeiten);
                        return;
                    }

                    if (check_elemente_gangartlinie_bearbeiten.Checked)
                    {
                        Steuerelemente.Focus_Control_Mit_Nachricht(check_elemente_gangartlinie_bearbeiten);
                        gr.Selektieren.Add_Id(liste_guid_elemente_markiert);
                        v_element_ist_element_im_blatt();
                        zeige_hinweis("txt_arc_extra_eweiterung", pub.pub_genieerteelemente_bearbeitenaktiviert);
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, false);
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                        DRAROVEL_Shape shape = MathAllg.finde_shape(DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_guid"),
                            (DRAROVEL_LayerVector)GIS.Get(begriff_element));
                        // If no shape in that layer belongs to this element, the method returns
                        // without switching the viewer to edit mode.
                        if (shape == null)
                        {
                            return;
                        }

                        GisAllg.shape_vorbereiten(shape, 0.0, true);
                        edit_layer = (DRAROVEL_Layer)GIS.Get(begriff_element);
                        GisAllg.layer_bearbeitbar(edit_layer, true);
                        GisAllg.editor_bearbeitung_starten(GIS.Editor, shape, 0);
                        GIS.Editor.SnapLayer = null;
                        GisAllg.editor_einrasten(GIS.Editor, false);
                        GIS.Editor.Mode = DRAROVEL_EditorMode.NearestPoint;
                        GisAllg.editor_einrastabstand(GIS.Editor, 10);
                        GIS.Mode = DRAROVEL_ViewerMode.Edit;
                        bool fokus = GIS.Focus();
                        return;
                    }

                    // The layers are compared by uid, so the finish step runs only when the layer
                    // being edited belongs to the current element's type.
                    if (edit_layer != null)
                    {
                        if (InterfacenAllg.DRAROVEL_Layer_Uid(edit_layer) ==
                            InterfacenAllg.DRAROVEL_Layer_Uid((DRAROVEL_Layer)GIS.Get(begriff_element)))
                        {
                            // The arc is taken from the editor before EndEdit. The value derived
                            // from it is written to attr_arc_extra and committed before the arc is
                            // deleted and the layer is removed.
                            DRAROVEL_ShapeArc arc = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
                            DRAROVEL_Shape arcb = AMain.apg_getLayerInGISParcours(arc, 1, false);

                            DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_arc_extra",
                                AMain.apg_getLayerInGISParcours(arc));
                            biso_tab_element.EndEdit();
                            GIS.Editor.EndEdit();
                            Destroypointer.Pointer_Delete(arc);
                            Savefile.Vectorlayer_Delete(edit_layer);
                            edit_layer = null;

                            // Called with null sender and args once the edit has been stored.
                            f_parcoursplaner_element_gebe_mir_mittelpunkt((object)null, (C1.Win.C1Command.ClickEventArgs)null);
                        }
                    }

                    // The edit and delete controls are enabled only when the element already has a
                    // stored arc line. The draw control is enabled in both cases.
                    if (!DatatablesAllg.IsNull(Globale.c1DbConnectionWss, DatatablesAllg.Cells(Globale.c1DbConnectionWss, biso_tab_element, "attr_arc_extra")))
                    {
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, true);
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_bearbeiten, true);
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, true);
                    }
                    else
                    {
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, true);
                        SteuerelementAllg.Enabled(check_elemente_gangartlinie_bearbeiten, false);
                        SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                    }

                    zeige_hinweis("txt_arc_extra_eweiterung", string.Empty);
                    v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                    return;
                }
            }

            check_elemente_gangartlinie_bearbeiten.Checked = false;
            Steuerelemente.Focus_Control_Mit_Nachricht(check_elemente_gangartlinie_bearbeiten);
        }

        /// <summary>
        /// Handler for deleting the arc line: it sets attr_arc_extra of the current row to null and
        /// commits it. Drawing is then allowed again, while editing and deleting are disabled
        /// because there is no line left. The view is redrawn even when no row is current.
        /// </summary>
        private void v_element_gangartlinie_loeschen(object sender, EventArgs e)
        {
            zeige_hinweis(pub.pub_genieerteelemente_gangartlinieloeschen, string.Empty);
            if (biso_tab_element.Position > -1)
            {
                if (biso_tab_element.Count > 0)
                {
                    bool geloescht = DatatablesAllg.SetNull(Globale.c1DbConnectionWss, biso_tab_element, "attr_arc_extra");
                    biso_tab_element.EndEdit();
                    SteuerelementAllg.Enabled(check_elemente_gangartlinie_zeichnen, true);
                    SteuerelementAllg.Enabled(check_elemente_gangartlinie_bearbeiten, false);
                    SteuerelementAllg.Enabled(b_elemente_gangartlinie_loeschen, false);
                    biso_tax_element_datensatz_bei_position(false);
                    v_aktualisieren_control_txt_arc_extra_erweiterung(false);
                }
            }

            GIS.Invalidate();
        }
    }
}
