/*
 * Handles mouse and view events of the map control GIS for the parcours planner form. A left
 * mouse-down either starts a shape in edit_layer for the active drawing or measuring tool, or runs
 * a hit test that marks a shape for deleting a measurement or selecting elements. gis_MouseUp then
 * finishes that shape: measurements get a label on the map, while parcours lines, outlines and
 * gait lines are written to the database as WKT and removed from the layer. gis_MouseMove shows
 * the pointer coordinates and, while space and the left button are held, moves every selected
 * element by shifting its stored coordinates. The handlers share the selection list
 * liste_guid_elemente_markiert, the marked shape in grafik_markiert_layer and
 * tag_grafik_markiert_shape, and edit_layer, which mouse-up sets to null once a shape is finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using C1.Win.C1Input;
using C1.Win.GaldaTia;
using C1.Win.C1Command;
using C1.Win.CybeLor;

using LorlaRel.RENNORIX;

namespace ParcoursPlaner
{
	public sealed partial class FormParcoursPlaner : Form
	{


		/// <summary>
		/// Left clicks act on the first checked tool in a fixed order: measuring, deleting a
		/// measurement, drawing, then selecting. Right clicks either finish the shape being edited
		/// or unmark an element or open the context menu.
		/// </summary>
		void gis_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (liste_guid_elemente_markiert.Count > 5000) { bool test = lbl_kartenmassstab.Focus(); }


			// With nothing loaded there is nothing to convert or hit, so every tool is skipped.
			if(GIS.IsEmpty) { return; }
            DRAROVEL_Point PunktGIS = GIS.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// A shape is created only when the editor has none in progress, so later clicks
				// while drawing do not start a second shape here.
				if(c1Command_laengenmessung.Checked || c1Command_massband.Checked)
				{
					if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape == null) 
					{ GIS.Editor.CreateShape(edit_layer, PunktGIS, DRAROVEL_ShapeType.Arc); }
					return;
				}

				if(c1Command_flaechenmessung.Checked)
				{
					if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape == null) 
					{ GIS.Editor.CreateShape(edit_layer, PunktGIS, DRAROVEL_ShapeType.Polygon); }
					return;
				}

				// This path finds a measurement shape near the click, highlights it and asks
				// whether to delete it.
				if(c1Command_messung_loeschen.Checked)
				{
					bool ausgabe_meldung = false;
					int suchkreis_start_pixel_DM = 4;

                    // Any earlier selection and graphic marking are cleared first, so only the
                    // shape found by this search stays highlighted.
                    if (liste_guid_elemente_markiert.Count > 0)
                    {
                        ((DRAROVEL_LayerVector)GIS.Get(pub_reitlinie_layer)).RevertAll();
                        liste_guid_elemente_markiert.Clear();
                        anzeigen_markierung();
                    }

                    if (!String.IsNullOrEmpty(grafik_markiert_layer))
                    {
                        ((DRAROVEL_LayerVector)GIS.Get(grafik_markiert_layer)).RevertAll();
                        grafik_markiert_layer = String.Empty;
                    }
                    tag_grafik_markiert_shape = (IntPtr)0;

					DRAROVEL_Point suchkreis_mittelpunkt_KO = GIS.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
					DRAROVEL_LayerVector suchkreis_layer = (DRAROVEL_LayerVector)GIS.Get(pub_suchkreis_layer);

					// The search square grows in steps of 4 pixels, from 4 up to 32, which gives
					// at most 8 tries, and the search stops at the first hit.
					while(suchkreis_start_pixel_DM < 36 && ausgabe_meldung == false)
					{
						// The pixel size is turned into map units at the current zoom, so the
						// search area stays the same size on screen.
						double suchkreis_radius_KO = DRAROVELTools.pixel2ko(GIS, suchkreis_start_pixel_DM);

						// A temporary square of side 2r is built around the click, with corners
						// added from top-left clockwise, and is used only for the overlap test.
						DRAROVEL_Shape suchkreis_shape = suchkreis_layer.CreateShape(DRAROVEL_ShapeType.Arc);
						suchkreis_shape.Lock(DRAROVEL_Lock.Extent);
						suchkreis_shape.AddPart();
						suchkreis_shape.AddPoint(new DRAROVEL_Point((suchkreis_mittelpunkt_KO.X - suchkreis_radius_KO), (suchkreis_mittelpunkt_KO.Y + suchkreis_radius_KO)));
						suchkreis_shape.AddPoint(new DRAROVEL_Point((suchkreis_mittelpunkt_KO.X + suchkreis_radius_KO), (suchkreis_mittelpunkt_KO.Y + suchkreis_radius_KO)));
						suchkreis_shape.AddPoint(new DRAROVEL_Point((suchkreis_mittelpunkt_KO.X + suchkreis_radius_KO), (suchkreis_mittelpunkt_KO.Y - suchkreis_radius_KO)));
						suchkreis_shape.AddPoint(new DRAROVEL_Point((suchkreis_mittelpunkt_KO.X - suchkreis_radius_KO), (suchkreis_mittelpunkt_KO.Y - suchkreis_radius_KO)));
						suchkreis_shape.Unlock();

						// Items are scanned from the highest index down, so the overlapping item
						// with the highest index is the one that gets marked.
						int counter = suchkreis_layer.Items.Count - 1;

						while(counter >= 0 && ausgabe_meldung == false)
						{
							if(suchkreis_layer.Items[counter] != null)
							{
								// Arc items are skipped, and this also skips the temporary search
								// square, which was just added to this same layer as an Arc.
								if(suchkreis_layer.Items[counter].ShapeType != DRAROVEL_ShapeType.Arc)
								{
									if(suchkreis_layer.Items[counter].Overlaps(suchkreis_shape))
									{
										DRAROVEL_Shape shape;
										shape = suchkreis_layer.Items[counter];

										// The shape is highlighted by making it editable with
										// lines shown, and the RevertAll calls later in this
										// method undo that.
										shape.MakeEditable();
										shape.Lines = true;
										shape.InvalidateWholeShape();

										grafik_markiert_layer = pub_suchkreis_layer;
										IntPtr uid = shape.Uid;
										// A positive Uid is kept; otherwise one above the largest
										// Uid in the layer is assigned, so the shape can be found
										// again by id below.
										if (uid.ToInt32() > 0)
										{
											tag_grafik_markiert_shape = shape.Uid;
										}
										else
										{ tag_grafik_markiert_shape = shape.Uid = naechste_freie_uid(suchkreis_layer);
										}

										suchkreis_shape.Delete();
										// Setting the flag ends both the item scan and the growing
										// search.
										ausgabe_meldung = true;
									}
								}
							}
							--counter;
						}
						suchkreis_shape.Delete();

                        // The layer is saved after the temporary square has been deleted.
                        suchkreis_layer.SaveData();

						if(ausgabe_meldung)
						{
							// The question and caption texts come from get_sybenix_dat_31subb, and
							// only a Yes answer deletes anything.
							if (MessageBox.Show(get_sybenix_dat_31subb(8783), get_sybenix_dat_31subb(7854), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
							{
								if(tag_grafik_markiert_shape.ToInt32() > 0) // hat der Eintrag eine Eintrags-ID (was zu erwarten ist !!!) 
								{

                                    // The marked shape is found again by the Uid stored above, in
                                    // the layer recorded in grafik_markiert_layer, which is the
                                    // search layer itself.
                                    DRAROVEL_Shape shape_temp = DRAROVELTools.GetShapeFromId(tag_grafik_markiert_shape, (DRAROVEL_LayerVector)GIS.Get(grafik_markiert_layer));
                                    // Arc items whose Tag equals the marked shape's Tag are
                                    // deleted along with it, which links a measurement shape to
                                    // the arcs sharing its Tag, as set for tape measures in
                                    // gis_MouseUp.
                                    if (shape_temp.Tag != null)
                                    {
                                        counter = suchkreis_layer.Items.Count - 1;

                                        while (counter >= 0)
                                        {
                                            if (suchkreis_layer.Items[counter] != null)
                                            {
                                                if (suchkreis_layer.Items[counter].ShapeType == DRAROVEL_ShapeType.Arc)
                                                {
                                                    if (suchkreis_layer.Items[counter].Tag == shape_temp.Tag) // beide Datensaetze haben die exakt gleiche Eintrags-ID
                                                    {
                                                        suchkreis_layer.Items[counter].Delete();
                                                    }
                                                }
                                            }

                                            --counter;
                                        }
                                    }

									// After the deletion the layer is saved, its highlight is
									// reverted and the whole map is redrawn.
									shape_temp.Delete();
									((DRAROVEL_LayerVector)GIS.Get(grafik_markiert_layer)).SaveData();
									((DRAROVEL_LayerVector)GIS.Get(grafik_markiert_layer)).RevertAll();

									GIS.InvalidateWholeMap();
								}
								return;
							}

                            // On No, the highlight and the stored marking are cleared and nothing
                            // is deleted.
                            if (!String.IsNullOrEmpty(grafik_markiert_layer))
                            {
                                ((DRAROVEL_LayerVector)GIS.Get(grafik_markiert_layer)).RevertAll();
                                grafik_markiert_layer = String.Empty;
                            }
                            tag_grafik_markiert_shape = (IntPtr)0;
							return;
                        }

                        suchkreis_start_pixel_DM = suchkreis_start_pixel_DM + 4;
					}
					return;
				}

				// The drawing tools start a shape on the first click only, in the same way as the
				// measuring tools.
				if(b_reitlinie_zeichnen.Checked || b_reitlinie_zeichnen_p2.Checked)
				{
					if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape == null) 
					{ GIS.Editor.CreateShape(edit_layer, PunktGIS, DRAROVEL_ShapeType.Arc); }
					return;
				}

				if(check_parcours_umriss_zeichnen.Checked)
				{
					if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape == null) 
					{ GIS.Editor.CreateShape(edit_layer, PunktGIS, DRAROVEL_ShapeType.Polygon); }
					return;
				}

				if(check_elemente_gangartlinie_zeichnen.Checked)
				{
					if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape == null) 
					{ GIS.Editor.CreateShape(edit_layer, PunktGIS, DRAROVEL_ShapeType.Arc); }
					return;
				}

				// Selection runs only while space is not held, because space combined with a left
				// drag moves the selection in gis_MouseMove.
				if(GIS.Mode == DRAROVEL_ViewerMode.Select && c1Command_selectmodus.Checked && leertaste_gedrueckt == false)
				{
					// The hit tolerance is 10 divided by GIS.Zoom. For example, Zoom 2 gives 5 map
					// units and Zoom 0.5 gives 20.
					DRAROVEL_Shape MarkierterPunktIm_GIS_Shape = ((DRAROVEL_LayerVector)GIS.Get(pub_reitlinie_layer)).Locate(PunktGIS, 10 / GIS.Zoom);
					if(MarkierterPunktIm_GIS_Shape != null)
					{
                        if (MarkierterPunktIm_GIS_Shape.Tag != null)
                        {
                            string shape_temp = MarkierterPunktIm_GIS_Shape.Tag.ToString();
                            // With Shift held, the element is added to the selection if it is not
                            // yet in it, and its record is looked up in the element table.
                            if (shifttaste_gedrueckt)
                            {
                                if (liste_guid_elemente_markiert.Contains(shape_temp) == false)
                                {
                                    liste_guid_elemente_markiert.Add(shape_temp);
                                    anzeigen_markierung();
                                    Programm.datenbank.datensatz_suchen(obrano_tab_element, DM4(8530), shape_temp);
                                }
                            }
                            else
                            {
                                // Without Shift, the selection is replaced by this element alone.
                                // If the element is already selected, the whole selection is left
                                // unchanged.
                                if (liste_guid_elemente_markiert.Contains(shape_temp) == false)
                                {
                                    liste_guid_elemente_markiert.Clear();
                                    liste_guid_elemente_markiert.Add(shape_temp);
                                    anzeigen_markierung();
                                }
                            }

                            c1ToolBar1.Focus();

                            anzeige_infofenster(false);
                            return;
                        }
					}

                    // The four layers are tried in this order, and the first one reporting a hit
                    // stops the chain. Each call clears the selection first, and if no layer hits,
                    // the selection ends up empty.
                    if(pruefe_parzellennummer_vergeben(pub_prognoseumring_layer, PunktGIS) == false)
                        if (pruefe_parzellennummer_vergeben(pub_vorhabenumring_layer, PunktGIS) == false)
                            if (pruefe_parzellennummer_vergeben(pub_gangart_linie_layer, PunktGIS) == false)
                                if (pruefe_parzellennummer_vergeben(pub_center_ellipse_layer, PunktGIS) == false)
                                {
                                    liste_guid_elemente_markiert.Clear();
                                    anzeigen_markierung();
                                }

					anzeige_infofenster(false);
				}
				return;
			}

			// Buttons other than left and right are ignored.
			if(e.Button != System.Windows.Forms.MouseButtons.Right) { return; }

			if(GIS.Mode == DRAROVEL_ViewerMode.Edit)
			{
				// A right click in edit mode finishes the current shape, and gis_MouseUp reads
				// neither of its parameters, so passing null is accepted.
				gis_MouseUp(null, null);
			}
			else if(GIS.Mode == DRAROVEL_ViewerMode.Select)
			{
				if(c1Command_selectmodus.Checked && leertaste_gedrueckt == false)
				{
					DRAROVEL_Shape MarkierterPunktIm_GIS_Shape = ((DRAROVEL_LayerVector)GIS.Get(pub_reitlinie_layer)).Locate(PunktGIS, 10 / GIS.Zoom);
					if(MarkierterPunktIm_GIS_Shape != null)
					{
                        if (MarkierterPunktIm_GIS_Shape.Tag != null)
                        {
                            string shape_temp = MarkierterPunktIm_GIS_Shape.Tag.ToString();
                            // A right click on a selected element removes it from the selection,
                            // and a right click on an unselected one changes nothing.
                            if (liste_guid_elemente_markiert.Contains(shape_temp))
                            {
                                liste_guid_elemente_markiert.Remove(shape_temp);
                                anzeigen_markierung();
                            }

                            c1ToolBar1.Focus();

                            anzeige_infofenster(false);
                            return;
                        }
					}

                    // The click position is stored as short for the context menu, so the
                    // fractional part is dropped. For example, 123.8 becomes 123.
                    klick_koo_x = (short)PunktGIS.X;
                    klick_koo_y = (short)PunktGIS.Y;

                    c1ContextMenu_gis.ShowContextMenu(GIS, new System.Drawing.Point(e.X, e.Y));
				}
			}
		}

        // Returns a Uid one above the largest Uid found in the layer.
        private static IntPtr naechste_freie_uid(DRAROVEL_LayerVector layer)
        {
            // Starts at 0 and skips null items, so an empty layer yields 1 and a layer holding
            // Uids 3 and 7 yields 8.
            long max_uid = 0;
            for (int i = 0; i < layer.Items.Count; i++)
            {
                if (layer.Items[i] != null && layer.Items[i].Uid.ToInt64() > max_uid) { max_uid = layer.Items[i].Uid.ToInt64(); }
            }
            return (IntPtr)(max_uid + 1);
        }

        // Methode: wird von gis_MouseDown() im Falle der Auswahl einer ueber das Overlay abgebildeten GIS-Information verwendet
        // kein Alert / keine Messagebox
        private bool pruefe_parzellennummer_vergeben(string layer_name, DRAROVEL_Point pruefung_koordinaten)
        {
            // Runs the same growing square search as the delete-measurement path, but on the given
            // layer and for any shape type. It marks the first tagged hit as the only selected
            // element and returns whether one was found.
            bool anzeige_aktualisieren = false;
            int suchkreis_start_pixel_DM = 4;

            // Clears the selection and any graphic marking on every call, so gis_MouseDown's chain
            // of calls always starts each layer with an empty selection.
            if (liste_guid_elemente_markiert.Count > 0)
            {
                ((DRAROVEL_LayerVector)GIS.Get(pub_reitlinie_layer)).RevertAll();
                liste_guid_elemente_markiert.Clear();
                anzeigen_markierung();
            }

            if (!String.IsNullOrEmpty(grafik_markiert_layer))
            {
                ((DRAROVEL_LayerVector)GIS.Get(grafik_markiert_layer)).RevertAll();
                grafik_markiert_layer = String.Empty;
            }
            tag_grafik_markiert_shape = (IntPtr)0;

            DRAROVEL_LayerVector suchkreis_layer = (DRAROVEL_LayerVector)GIS.Get(layer_name);

            while (suchkreis_start_pixel_DM < 36 && anzeige_aktualisieren == false)
            {
                double suchkreis_radius_KO = DRAROVELTools.pixel2ko(GIS, suchkreis_start_pixel_DM);

                DRAROVEL_Shape suchkreis_shape = suchkreis_layer.CreateShape(DRAROVEL_ShapeType.Arc);
                suchkreis_shape.Lock(DRAROVEL_Lock.Extent);
                suchkreis_shape.AddPart();
                suchkreis_shape.AddPoint(new DRAROVEL_Point((pruefung_koordinaten.X - suchkreis_radius_KO), (pruefung_koordinaten.Y + suchkreis_radius_KO)));
                suchkreis_shape.AddPoint(new DRAROVEL_Point((pruefung_koordinaten.X + suchkreis_radius_KO), (pruefung_koordinaten.Y + suchkreis_radius_KO)));
                suchkreis_shape.AddPoint(new DRAROVEL_Point((pruefung_koordinaten.X + suchkreis_radius_KO), (pruefung_koordinaten.Y - suchkreis_radius_KO)));
                suchkreis_shape.AddPoint(new DRAROVEL_Point((pruefung_koordinaten.X - suchkreis_radius_KO), (pruefung_koordinaten.Y - suchkreis_radius_KO)));
                suchkreis_shape.Unlock();

                int counter = suchkreis_layer.Items.Count - 1;

                while (counter >= 0 && anzeige_aktualisieren == false)
                {
                    if (suchkreis_layer.Items[counter] != null)
                    {
                        // No shape type is filtered here, so any overlapping item can be a hit,
                        // including arcs.
                        if (suchkreis_layer.Items[counter].Overlaps(suchkreis_shape))
                        {
                            DRAROVEL_Shape shape;
                            shape = suchkreis_layer.Items[counter];

                            // The layer is recorded as marked on any overlap, even when the shape
                            // has no Tag and the search goes on.
                            grafik_markiert_layer = layer_name;
                            if (shape.Tag != null)
                            {
                                // The list was cleared at the start of the method, so the first
                                // tagged hit is always added.
                                if (liste_guid_elemente_markiert.Contains(shape.Tag.ToString()) == false)
                                {
                                    liste_guid_elemente_markiert.Clear();
                                    liste_guid_elemente_markiert.Add(shape.Tag.ToString());
                                    anzeigen_markierung();
                                    suchkreis_shape.Delete();

                                    anzeige_aktualisieren = true;
                                }
                            }
                        }
                    }
                    --counter;
                }

                // On a hit the temporary square was already deleted inside the scan, so it is
                // deleted here only on a miss.
                if (anzeige_aktualisieren == false)
                {
                    suchkreis_shape.Delete();
                }

                suchkreis_start_pixel_DM = suchkreis_start_pixel_DM + 4;
            }

            return anzeige_aktualisieren;
        }

		/// <summary>
		/// Finishes the shape started in gis_MouseDown for the active tool. Measurements stay on
		/// the map with a label, while drawn parcours and element geometry is written to the
		/// database and removed from the layer.
		/// </summary>
		void gis_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (c1Command_laengenmessung.Checked)
			{
                if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
				{
					DRAROVEL_ShapeArc shape;
					shape = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
					// The edit is ended and the layer reverted before edit_layer is set to null.
					// The null then makes the edit-mode checks of every later branch in this
					// method fail.
					GIS.Editor.EndEdit();
					((DRAROVEL_LayerVector)edit_layer).RevertAll();
					edit_layer = null;
					float rundungs_wert_entfernung;
					string beschriftung;
					// Above 200 units the length is shown in thousandths with one decimal, and
					// otherwise with three decimals. For example, 1250 gives Math.Round(12.5) = 12
					// (ties round to even), so 1.2, and 123.45678 gives 123.457.
					if(shape.Length() > 200)
					{
							rundungs_wert_entfernung = (float)Math.Round(shape.Length() / 100) / 10;
							beschriftung = get_sybenix_dat_31subb(19800) + rundungs_wert_entfernung.ToString(get_sybenix_dat_31subb(8827)) + get_sybenix_dat_31subb(8834);
					}
                    else
                    {
                        rundungs_wert_entfernung = (float)Math.Round(shape.Length() * 1000) / 1000;
                        beschriftung = get_sybenix_dat_31subb(19800) + rundungs_wert_entfernung.ToString(get_sybenix_dat_31subb(8827)) + get_sybenix_dat_31subb(8877);
                    }

					shape.Params.Labels.Value = beschriftung;
					shape.Params.Labels.Visible = true;

                    // When the shape has more than one part, part 2 is removed and the rest of the
                    // shape is kept.
                    if (shape.GetNumParts() > 1)
                    {
                        DRAROVEL_Shape shape_temp2 = shape.RemovePart(2, true);
                    }

                    // Calling the select command's handler returns the map to select mode after
                    // each finished shape.
                    c1Command_selectmodus_Click(null, null);

					anzeige_infofenster(false);
				}
			}

            // This is a plain if rather than an else-if, so it is also reached after the length
            // branch. By then edit_layer is null, so its condition fails.
            if (c1Command_massband.Checked)
            {
                if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
				{
                    DRAROVEL_ShapeArc shape;
					shape = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
					GIS.Editor.EndEdit();
					((DRAROVEL_LayerVector)edit_layer).RevertAll();

                    if (shape.GetNumParts() > 1)
                    {
                        DRAROVEL_Shape shape_temp2 = shape.RemovePart(2, true);
                    }

                    // A new Guid is given as the Tag. The delete-measurement path in gis_MouseDown
                    // compares Tags to remove arcs together with their shape.
                    shape.Tag = Guid.NewGuid();
                    // This call must come before edit_layer is set to null, because it receives
                    // the layer.
                    massband_beschriften(shape, (DRAROVEL_LayerVector)edit_layer, 2f, 5f, 10f);
                    edit_layer = null;

                    c1Command_selectmodus_Click(null, null);

					anzeige_infofenster(false);
					return;
				}
			}
            else if (c1Command_flaechenmessung.Checked)
			{
                if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
				{
					DRAROVEL_ShapePolygon shape;
					shape = (DRAROVEL_ShapePolygon)GIS.Editor.CurrentShape;
					GIS.Editor.EndEdit();
					((DRAROVEL_LayerVector)edit_layer).RevertAll();
					float rundungs_wert_flaeche;
					string beschriftung;
					// From 100000 square units upward the area is divided by one million and shown
					// with four decimals, and below that it is shown unchanged. For example,
					// 123456 gives Math.Round(1234.56) = 1235, so 0.1235.
					if(shape.Area() / 100 >= 1000) 
					{
                        rundungs_wert_flaeche = (float)Math.Round(shape.Area() / 100) / 10000;
                        beschriftung = rundungs_wert_flaeche.ToString(get_sybenix_dat_31subb(8827)) + get_sybenix_dat_31subb(8889);
					}
					else
					{
                        rundungs_wert_flaeche = (float)shape.Area();
                        beschriftung = rundungs_wert_flaeche.ToString(get_sybenix_dat_31subb(8827)) + get_sybenix_dat_31subb(8899);
					}

                    shape.Params.Labels.Value = beschriftung;
                    // The area label is drawn in yellow, while the length label keeps its default
                    // colour.
                    shape.Params.Labels.Color = DRAROVEL_Color.FromRGB((uint)System.Drawing.Color.Yellow.ToArgb());
					shape.Params.Labels.Visible = true;
					edit_layer = null;

                    c1Command_selectmodus_Click(null, null);

					anzeige_infofenster(false);
					return;
				}
			}
            else if (b_reitlinie_zeichnen.Checked == true)
			{
				if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
				{ 
					DRAROVEL_ShapeArc shape = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
					GIS.Editor.EndEdit();

					// The cast applies to the rounded value before the division, so the division
					// is integer division and drops all decimals. For example, 123.4567 gives
					// 123457 / 1000 = 123.
					int wert_pixel_gruppe = (int)Math.Round(shape.Length() * 1000) / 1000;
                    String abfrage = Programm.datenbank.wert_schreiben(obrano_tab_parcours, DM4(8003), wert_pixel_gruppe);

                    if(shape.GetNumParts() > 1)
					{
                        DRAROVEL_Shape shape_temp2 = shape.RemovePart(2, true);
					}

                    // The geometry is stored in the parcours table as WKT, and the drawn shape is
                    // then deleted from the layer and the layer saved.
                    String sybenix_parcours_id = Programm.datenbank.wert_schreiben(obrano_tab_parcours, DM4(8266), shape.ExportToWKT());

                    aktualisiere_datenbanktabelle(obrano_tab_parcours);

					shape.Delete();
					edit_layer.SaveData();

					// The tool is switched off, so the next click does not start another parcours
					// line.
					b_reitlinie_zeichnen.Checked = false;
					SteuerelementHelfer.aktualisieren(check_parcours_umriss_zeichnen);
					((DRAROVEL_LayerVector)edit_layer).RevertAll();
					edit_layer = null;

                    c1Command_selectmodus_Click(null, null);

					anzeige_infofenster(false);
					return;
				}
			}
            else if (b_reitlinie_zeichnen_p2.Checked == true)
            {
                if (GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
                {
                    DRAROVEL_ShapeArc shape = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
                    GIS.Editor.EndEdit();

                    // Uses the same whole-unit rounding as the first parcours line, but writes to
                    // different fields.
                    int wert_pixel_gruppe = (int)Math.Round(shape.Length() * 1000) / 1000;
                    Programm.datenbank.wert_schreiben(obrano_tab_parcours, DM4(8043), wert_pixel_gruppe);

                    if (shape.GetNumParts() > 1)
                    {
                        DRAROVEL_Shape shape_temp2 = shape.RemovePart(2, true);
                    }

                    Programm.datenbank.wert_schreiben(obrano_tab_parcours, DM4(8293), shape.ExportToWKT());

                    aktualisiere_datenbanktabelle(obrano_tab_parcours);

                    shape.Delete();
                    edit_layer.SaveData();

                    b_reitlinie_zeichnen_p2.Checked = false;
                    SteuerelementHelfer.aktualisieren(check_parcours_umriss_zeichnen);
                    ((DRAROVEL_LayerVector)edit_layer).RevertAll();
                    edit_layer = null;

                    c1Command_selectmodus_Click(null, null);

                    anzeige_infofenster(false);
                    return;
                }
            }
            else
            {
                // The outline tool and its related buttons are reset even when no shape was
                // finished, so a mouse-up with this tool active always leaves outline drawing.
                if (check_parcours_umriss_zeichnen.Checked == true)
                {
                    if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
                    { 
                        DRAROVEL_ShapePolygon shape = (DRAROVEL_ShapePolygon)GIS.Editor.CurrentShape;
                        GIS.Editor.EndEdit();

                        Programm.datenbank.wert_schreiben(obrano_tab_parcours, DM4(8455), shape.ExportToWKT());

                        aktualisiere_datenbanktabelle(obrano_tab_parcours);

                        shape.Delete();
                        edit_layer.SaveData();
                        ((DRAROVEL_LayerVector)edit_layer).RevertAll();
                        edit_layer = null;

                        c1Command_selectmodus_Click(null, null);

                        anzeige_infofenster(false);
                    }

                    check_parcours_umriss_zeichnen.Checked = false;
                    SteuerelementHelfer.aktualisieren(check_parcours_umriss_zeichnen);
                    check_parcours_umriss_bearbeiten.Checked = false;
                    b_parcours_platzdaten_kopieren.Checked = false;
                    b_parcours_platzdaten_einfuegen.Checked = false;
                    b_parcours_umriss_loeschen.Checked = false;
                    return;
                }

                if (check_elemente_gangartlinie_zeichnen.Checked == true)
                {
                    if(GIS.Mode == DRAROVEL_ViewerMode.Edit && edit_layer != null && GIS.Editor.CurrentShape != null && GIS.Editor.InEdit)
                    { 
                        DRAROVEL_ShapeArc shape = (DRAROVEL_ShapeArc)GIS.Editor.CurrentShape;
                        GIS.Editor.EndEdit();

                        DRAROVEL_Shape shape_temp2 = shape.RemovePart(2, true);

                        // The gait line geometry goes to the element table rather than the
                        // parcours table.
                        String sybenix_element_id = Programm.datenbank.wert_schreiben(obrano_tab_element, DM4(8836), shape.ExportToWKT());

                        aktualisiere_datenbanktabelle(obrano_tab_element);

                        shape.Delete();
                        edit_layer.SaveData();
                        ((DRAROVEL_LayerVector)edit_layer).RevertAll();
                        edit_layer = null;

                        c1Command_selectmodus_Click(null, null);

                        anzeige_infofenster(false);
                    }

                    // As with the outline tool, the gait line tool and its buttons are reset
                    // whether or not a shape was finished.
                    check_elemente_gangartlinie_zeichnen.Checked = false;
                    SteuerelementHelfer.aktualisieren(check_elemente_gangartlinie_zeichnen);
                    check_elemente_gangartlinie_bearbeiten.Checked = false;
                    b_elemente_gangartlinie_loeschen.Checked = false;
                }
            }
		}

        /// <summary>
        /// Runs on every pan or zoom. The info window is hidden unless printing is active, and the
        /// scale label is updated.
        /// </summary>
        void gis_VisibleExtentChange(object sender, EventArgs e)
		{
            if (druck_aktiv == false) { anzeige_infofenster(false); }
            int kartenmassstab = DRAROVELTools.get_kartenmassstab(GIS);

            // Below scale 5000 the zoom command is switched off through its click handler and
            // disabled. At 5000 or more it is enabled again.
            if (kartenmassstab < 5000) { if (c1Command_zoom.Checked) { c1Command_zoom_Click(null, null); } c1Command_zoom.Enabled = false; }
            else { c1Command_zoom.Enabled = true; }

            lbl_kartenmassstab.Text = DM4(9552) + kartenmassstab.ToString(get_sybenix_dat_31subb(12790));
		}

		/// <summary>
		/// Always shows the pointer's map coordinates. While space and the left button are held in
		/// select mode, it drags all selected elements.
		/// </summary>
		void gis_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(GIS.IsEmpty) { return; }

            DRAROVEL_Point PunktGIS = GIS.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
			lbl_zeigerkoordinaten.Text = DM4(10042) + PunktGIS.X.ToString(get_sybenix_dat_31subb(8827)) + DM4(9458) + PunktGIS.Y.ToString(get_sybenix_dat_31subb(8827)) + Pub_koordinatenangabe_einheit;
            if (e.Button == MouseButtons.Left)
			{
                if (leertaste_gedrueckt)
				{
                    if (liste_guid_elemente_markiert.Count > 0)
					{
						if(c1Command_selectmodus.Checked)
						{
							if(GIS.Mode == DRAROVEL_ViewerMode.Select)
							{
                                maus_links_gedrueckt_in_bewegung = true;
								// An X of 0 marks the drag start as unset, and the current point
								// becomes the origin of the first step, so a pointer at exactly X
								// = 0 also counts as unset.
								if(letzter_schrittpunkt_verschiebung.X == 0) { letzter_schrittpunkt_verschiebung.X = PunktGIS.X; letzter_schrittpunkt_verschiebung.Y = PunktGIS.Y; }

								// Each selected element's stored coordinates are moved by the step
								// since the last event. For example, a last point of (100, 50) and
								// a pointer at (103, 48) move every element by +3 and −2.
								foreach(string guid in liste_guid_elemente_markiert)
								{
									if(Programm.datenbank.datensatz_suchen(obrano_tab_element, get_sybenix_dat_31subb(8530), guid))
									{
										double wert_koordinate_x = Convert.ToDouble(Programm.datenbank.wert_lesen(obrano_tab_element, get_sybenix_dat_31subb(8551)));
										double wert_koordinate_y = Convert.ToDouble(Programm.datenbank.wert_lesen(obrano_tab_element, get_sybenix_dat_31subb(8578)));
                                        String restultat111 = Programm.datenbank.wert_schreiben(obrano_tab_element, get_sybenix_dat_31subb(8551), wert_koordinate_x + (PunktGIS.X - letzter_schrittpunkt_verschiebung.X));
                                        String restultat222 = Programm.datenbank.wert_schreiben(obrano_tab_element, get_sybenix_dat_31subb(8578), wert_koordinate_y + (PunktGIS.Y - letzter_schrittpunkt_verschiebung.Y));

                                        aktualisiere_datenbanktabelle(obrano_tab_element);
									}
								}

								// The step origin is moved to the pointer after each event, so the
								// next move adds only the new step rather than the whole drag
								// distance again.
								letzter_schrittpunkt_verschiebung.X = PunktGIS.X;
								letzter_schrittpunkt_verschiebung.Y = PunktGIS.Y;

								// The map is redrawn once after all selected elements have been
								// moved.
								gis_aktualisieren();
							}
						}
					}
				}
			}
		}
    }
}
