/*
 * Redraws the map control GIS from the form's parcours and element tables, and handles dragging,
 * focus, splitter and sport-switch events. I(bool) clears GIS, re-adds named layers through Z.bhc
 * and draws the arena outline, the element rows through X.Y, the ride lines, grid markers and a
 * notice. Then it fits the view. K() is a shorter redraw that passes only the element rows to X.Y.
 * The mouse-move handler R shifts the marked elements by the map-space step since the previous
 * move and calls I(false); I(object, EventArgs) ends the drag. Y places distance marks along a
 * line, and R() switches the form's visible controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using LorlaRel.RENNORIX;
using C1.Win.C1Input;

namespace A {
	public sealed partial class P : Form {
        /// <summary>
        /// Runs on every mouse move but does work only between the drag flag being set and
        /// I(object, EventArgs) clearing it.
        /// </summary>
        private void R(object sender, MouseEventArgs e) {
			if (maus_links_gedrueckt_in_bewegung) {
				if (liste_guid_elemente_markiert.Count > 0) {
					Boolean fokussiert = c1ToolBar1.Focus();
				}
				// With an empty map this returns before ScreenToMap, so
				// letzter_schrittpunkt_verschiebung keeps its older value.
				if (GIS.IsEmpty) {
					return;
				}
				// Converts the pixel position to map coordinates, so the step below is measured in
				// the same units as the stored east and north values.
				DRAROVEL_Point kartenpunkt = GIS.ScreenToMap(new Point(e.X, e.Y));
				if (liste_guid_elemente_markiert.Count > 0) {
					if (c1Command_selectmodus.Checked) {
						// Elements move only in select mode and while leertaste_gedrueckt is set;
						// in all other cases only the reference point below is updated.
						if (GIS.Mode == DRAROVEL_ViewerMode.Select && leertaste_gedrueckt) {
							double ostwert;
							double nordwert;
							// Every marked element gets the same step, so their positions relative
							// to each other stay the same. For example, a previous point of (10,
							// 20) and a current point of (12, 19) add 2 to each east value and
							// subtract 1 from each north value. A guid that FindRecord does not
							// report as found is skipped.
							foreach (String guid in liste_guid_elemente_markiert) {
								if (C.cgw.FindRecord(biso_tab_element, "<m_guid>", guid)) {
									ostwert = Convert.ToDouble(C.cgw.Fields(biso_tab_element, "<m_ostwert>"));
									nordwert = Convert.ToDouble(C.cgw.Fields(biso_tab_element, "<m_nordwert>"));
									C.cgw.Fields(biso_tab_element, "<m_ostwert>", ostwert + (kartenpunkt.X - letzter_schrittpunkt_verschiebung.X));
									String st = C.cgw.Fields(biso_tab_element, "<m_nordwert>", nordwert + (kartenpunkt.Y - letzter_schrittpunkt_verschiebung.Y));
									// Each element's edit is committed with AcceptChanges right
									// after both of its fields are written.
									biso_tab_element.AcceptChanges();
								}
							}
							maus_links_gedrueckt_in_bewegung = true;
							// Redraws the whole map after each step so the moved elements appear
							// at once; while druck_aktiv is set, I(false) returns without drawing.
							I(false);
						}
					}
				}
				// Updated on every move, even when nothing was shifted, so the next step counts
				// only movement since this event and not everything since the drag began.
				letzter_schrittpunkt_verschiebung.X = kartenpunkt.X;
				letzter_schrittpunkt_verschiebung.Y = kartenpunkt.Y;
			}
		}
        private void I(object sender, EventArgs e) {
			maus_links_gedrueckt_in_bewegung = false;
		}
        /// <summary>
        /// Marks distances along linie in three passes. In the first pass, dots go every
        /// abstand_punkte except at multiples of abstand_klein or abstand_gross. In the second
        /// pass, labelled large markers go from 0 every abstand_gross. In the third pass, labelled
        /// small markers go every abstand_klein, skipping multiples of abstand_gross. For length 25
        /// with steps 1, 5 and 10, this gives dots at 1–4, 6–9, 11–14, 16–19 and 21–24, large
        /// markers at 0, 10 and 20, and small markers at 5 and 15. A position counts as a multiple
        /// only when the float remainder is exactly zero.
        /// </summary>
        private void Y(DRAROVEL_ShapeArc linie, DRAROVEL_LayerVector layer, float abstand_punkte, float abstand_klein, float abstand_gross) {
			DRAROVEL_Shape a;
			DRAROVEL_Shape t;
			DRAROVEL_Shape k1;
			float laenge = (float)linie.Length();
			float a2 = abstand_punkte;
			// Both pen patterns are cleared, so the line itself is not drawn and only the markers
			// placed along it show.
			linie.Params.Line.Pattern = DRAROVEL_PenStyle.Clear;
			linie.Params.Line.OutlinePattern = DRAROVEL_PenStyle.Clear;
			layer.RecalcExtent();
			Color farbe;
			for (; a2 < laenge; a2 += abstand_punkte) {
				if (a2 % abstand_gross != 0f) {
					if (a2 % abstand_klein != 0f) {
						a = layer.CreateShape(DRAROVEL_ShapeType.Point);
						a.AddPart();
						a.AddPoint(linie.GetPointOnArc(a2, 0));
						farbe = Color.Black;
						a.Params.Marker.Color = DRAROVEL_Color.FromARGB((uint)farbe.ToArgb());
						a.Params.Marker.SizeAsText = "<groesse_punkt>";
						a.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
						a.Tag = linie.Tag;
					}
				}
			}
			// This pass starts at 0, so the start of the line always carries a large labelled
			// marker.
			a2 = 0f;
			for (; a2 < laenge; a2 += abstand_gross) {
				t = layer.CreateShape(DRAROVEL_ShapeType.Point);
				t.AddPart();
				t.AddPoint(linie.GetPointOnArc(a2, 0));
				t.Params.Labels.Value = a2.ToString("<format_gross>");
				farbe = Color.White;
				t.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)farbe.ToArgb());
				t.Params.Labels.FontColor = DRAROVEL_Color.Black;
				t.Params.Labels.Font.Name = "<schriftart>";
				t.Params.Labels.FontSizeAsText = "<schriftgroesse_gross>";
				t.Params.Labels.WidthAsText = "<beschriftung_breite>";
				t.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
				t.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleRight;
				t.Params.Labels.Visible = true;
				t.Params.Marker.Color = DRAROVEL_Color.Black;
				t.Params.Marker.SizeAsText = "<groesse_marker_gross>";
				t.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
				t.Tag = linie.Tag;
			}
			// This pass starts at abstand_klein rather than 0 because position 0 already has its
			// large marker.
			a2 = abstand_klein;
			for (; a2 < laenge; a2 += abstand_klein) {
				if (a2 % abstand_gross != 0f) {
					k1 = layer.CreateShape(DRAROVEL_ShapeType.Point);
					k1.AddPart();
					k1.AddPoint(linie.GetPointOnArc(a2, 0));
					k1.Params.Labels.Value = a2.ToString("<format_klein>");
					farbe = Color.White;
					k1.Params.Labels.Color = DRAROVEL_Color.FromARGB((uint)farbe.ToArgb());
					farbe = Color.Black;
					k1.Params.Labels.FontColor = DRAROVEL_Color.FromARGB((uint)farbe.ToArgb());
					k1.Params.Labels.Font.Name = "<schriftart>";
					k1.Params.Labels.FontSizeAsText = "<schriftgroesse_klein>";
					k1.Params.Labels.WidthAsText = "<beschriftung_breite>";
					k1.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
					k1.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleRight;
					k1.Params.Labels.Visible = true;
					k1.Params.Marker.Color = DRAROVEL_Color.Black;
					k1.Params.Marker.SizeAsText = "<groesse_marker_klein>";
					k1.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
					k1.Tag = linie.Tag;
				}
			}
			// Recalculated again so the layer extent includes the newly created points.
			layer.RecalcExtent();
		}
        /// <summary>
        /// While druck_aktiv is set, only a call with drucken true redraws; any other call leaves
        /// the map as it is.
        /// </summary>
        internal void I(Boolean drucken) {
			if (druck_aktiv) {
				if (!drucken) {
					return;
				}
			}
			// Later steps fetch layers by name through GIS.Get, so the names used there must be
			// among those added here.
			GIS.Close();
			Z.bhc("<l_ebene_1>", GIS);
			Z.bhc("<l_ebene_2>", GIS);
			Z.bhc("<l_ebene_3>", GIS);
			Z.bhc("<l_text>", GIS);
			Z.bhc("<l_umfang>", GIS);
			Z.bhc("<l_reitlinie>", GIS);
			Z.bhc("<l_richtweg>", GIS);
			Z.bhc("<l_bemassung>", GIS);
			Z.bhc("<l_ebene_4>", GIS);
			Z.bhc("<l_ebene_5>", GIS);
			Z.bhc("<l_ebene_6>", GIS);
			Z.bhc("<l_ebene_7>", GIS);
			Z.bhc("<l_ebene_8>", GIS);
			DRAROVEL_LayerVector layer_umfang = (DRAROVEL_LayerVector)GIS.Get("<l_umfang>");
			// The outline, element, ride-line, grid and notice steps all run only when GIS.Get
			// returns a layer for the outline name.
			if (layer_umfang != null) {
				DRAROVEL_Shape nur_fuer_umfang = layer_umfang.CreateShape(DRAROVEL_ShapeType.Arc);
				float platzbreite = C.option_platzbreite_standard;
				float platztiefe = C.option_platztiefe_standard;
				// The option defaults stay in effect when the parcours table is empty or when
				// either width or depth is empty; one field alone never replaces its default.
				if (biso_tab_parcours.Columns.Count > 0 && biso_tab_parcours.Rows.Count > 0) {
					if (!C.cgw.IsNullOrEmpty(C.cgw.Fields(biso_tab_parcours, "<m_platzbreite>"))) {
						if (!C.cgw.IsNullOrEmpty(C.cgw.Fields(biso_tab_parcours, "<m_platztiefe>"))) {
							platzbreite = Convert.ToSingle(C.cgw.Fields(biso_tab_parcours, "<m_platzbreite>"));
							platztiefe = Convert.ToSingle(C.cgw.Fields(biso_tab_parcours, "<m_platztiefe>"));
						}
					}
					// Creates the outline as a rectangle from the origin. For a width of 40 and a
					// depth of 20, the corners are (0,0), (40,0), (40,20) and (0,20).
					nur_fuer_umfang.AddPart();
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(0, 0));
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(platzbreite, 0.0));
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(platzbreite, platztiefe));
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(0.0, platztiefe));
					String name_parcours = Convert.ToString(C.cgw.Fields(biso_tab_parcours, "<m_name>"));
					if (!String.IsNullOrEmpty(name_parcours)) {
						// The variable is reused for shapes on other layers, so after this point
						// it no longer refers to the outline shape.
						nur_fuer_umfang = ((DRAROVEL_LayerVector)GIS.Get("<l_text>")).CreateShape(DRAROVEL_ShapeType.Point);
						nur_fuer_umfang.ImportFromWKT(name_parcours);
					}
					String linie;
					for (int index = 0; index < biso_tab_element.Rows.Count; index += 1) {
						X.Y(GIS, Convert.ToString(C.cgw.Row(biso_tab_element, index)), check_reitweg_anzeigen.Checked, check_hindernisname_anzeigen.Checked, check_eigenschaften_beschriften.Checked, skalierungsfaktor, groesse_hindernisbeschriftung, liste_guid_elemente_markiert);
					}
					linie = Convert.ToString(C.cgw.Fields(biso_tab_parcours, "<m_reitlinie>"));
					if (!String.IsNullOrEmpty(linie)) {
						// On screen the ride line is always drawn; when printing, it is drawn only
						// if check_reitlinie_drucken is checked.
						if ((drucken && check_reitlinie_drucken.Checked) || !drucken) {
							nur_fuer_umfang = ((DRAROVEL_LayerVector)GIS.Get("<l_reitlinie>")).CreateShape(DRAROVEL_ShapeType.Arc);
							nur_fuer_umfang.ImportFromWKT(linie);
						}
					}
					if (C.modus == "<modus_2>") {
						linie = Convert.ToString(C.cgw.Fields(biso_tab_parcours, "<m_richtweg>"));
						// This second line follows the same check_reitlinie_drucken rule as the
						// ride line.
						if (!String.IsNullOrEmpty(linie) && ((drucken && check_reitlinie_drucken.Checked) || !drucken)) {
							// A failure while creating or importing this line is swallowed, so the
							// line is simply left out and the redraw continues.
							try {
								nur_fuer_umfang = ((DRAROVEL_LayerVector)GIS.Get("<l_richtweg>")).CreateShape(DRAROVEL_ShapeType.Arc);
								nur_fuer_umfang.ImportFromWKT(linie);
							}
							catch {
							}
						}
					}
				}
				else {
					// Without parcours data, the outline uses the option defaults for width and
					// depth.
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(0, 0));
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(platzbreite, 0.0));
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(platzbreite, platztiefe));
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(0.0, platztiefe));
				}
				layer_umfang.RecalcExtent();
				if (check_platzbemassung_anzeigen.Checked) {
					Int32 position = 0;
					Int32 rasterweite;
					if (C.option_rasterweite_automatisch) {
						// The automatic grid step is round(XMax / 100) * 10, with a minimum of 5.
						// XMax 60 gives 10, XMax 40 gives 0 and is raised to 5, and XMax 250 gives
						// 20 because Math.Round rounds 2.5 to the even number 2.
						rasterweite = (int)Math.Round(((DRAROVEL_LayerVector)GIS.Get("<l_umfang>")).Extent.XMax / 100.0, 0) * 10;
						if (rasterweite < 5) {
							rasterweite = 5;
						}
					}
					else {
						// A manual step below 1 is replaced by 10; a step of 0 would never advance
						// position, and the loops below would not end.
						rasterweite = C.option_rasterweite;
						if (rasterweite < 1) {
							rasterweite = 10;
						}
					}
					DRAROVEL_Extent ausdehnung = ((DRAROVEL_LayerVector)GIS.Get("<l_umfang>")).Extent;
					// The limit is XMax + 1, so a mark falls exactly on the edge when the step
					// divides it. With XMax 40 and step 10, marks go at 0, 10, 20, 30 and 40.
					Double grenze = ausdehnung.XMax + 1.0;
					Color farbe;
					while (position < grenze) {
						DRAROVEL_LayerVector layer_bemassung = (DRAROVEL_LayerVector)GIS.Get("<l_bemassung>");
						DRAROVEL_Shape nur_fuer_tors = layer_bemassung.CreateShape(DRAROVEL_ShapeType.Point);
						nur_fuer_tors.AddPart();
						// The negated value from Z.Y places the x-axis marks on the negative side,
						// below the outline.
						nur_fuer_tors.AddPoint(new DRAROVEL_Point(Convert.ToDouble(position), Z.Y(GIS, 15) * -1.0));
						nur_fuer_tors.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
						nur_fuer_tors.Params.Labels.Value = position.ToString() + "<einheit>";
						nur_fuer_tors.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
						nur_fuer_tors.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
						// Dashed grid lines are drawn only strictly inside the width, because the
						// outline's own edges lie at 0 and at platzbreite.
						if (position > 0 && position < platzbreite) {
							nur_fuer_tors = layer_bemassung.CreateShape(DRAROVEL_ShapeType.Arc);
							nur_fuer_tors.AddPart();
							nur_fuer_tors.AddPoint(new DRAROVEL_Point(position, 0));
							nur_fuer_tors.AddPoint(new DRAROVEL_Point(Convert.ToDouble(position), Convert.ToDouble(platztiefe)));
							nur_fuer_tors.Params.Line.WidthAsText = "<linienbreite>";
							nur_fuer_tors.Params.Line.Pattern = DRAROVEL_PenStyle.Dash;
							farbe = Color.LightGreen;
							nur_fuer_tors.Params.Line.Color = DRAROVEL_Color.FromARGB((uint)farbe.ToArgb());
							nur_fuer_tors.Params.Line.OutlinePattern = DRAROVEL_PenStyle.Solid;
						}
						position = position + rasterweite;
					}
					position = 0;
					if (C.option_rasterweite_automatisch) {
						// Same step rule as for x, but based on YMax.
						rasterweite = (int)Math.Round(((DRAROVEL_LayerVector)GIS.Get("<l_umfang>")).Extent.YMax / 100.0, 0) * 10;
						if (rasterweite < 5) {
							rasterweite = 5;
						}
					}
					else {
						rasterweite = C.option_rasterweite;
						if (rasterweite < 1) {
							rasterweite = 10;
						}
					}
					grenze = ((DRAROVEL_LayerVector)GIS.Get("<l_umfang>")).Extent.YMax + 1.0;
					while (position < grenze) {
						DRAROVEL_LayerVector layer_bemassung = (DRAROVEL_LayerVector)GIS.Get("<l_bemassung>");
						DRAROVEL_Shape nur_fuer_tors = layer_bemassung.CreateShape(DRAROVEL_ShapeType.Point);
						nur_fuer_tors.AddPart();
						nur_fuer_tors.AddPoint(new DRAROVEL_Point(Z.Y(GIS, 15) * -1.0, Convert.ToDouble(position)));
						nur_fuer_tors.Params.Marker.Style = DRAROVEL_MarkerStyle.Cross;
						// Only the x-axis row labels position 0, so the y-axis row leaves its
						// first mark without a label.
						if (position > 0) {
							nur_fuer_tors.Params.Labels.Value = position.ToString() + "<einheit>";
							nur_fuer_tors.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
							nur_fuer_tors.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
						}
						// Horizontal dashed lines appear only strictly inside the depth and run
						// across the full width.
						if (position > 0 && position < platztiefe) {
							nur_fuer_tors = layer_bemassung.CreateShape(DRAROVEL_ShapeType.Arc);
							nur_fuer_tors.AddPart();
							nur_fuer_tors.AddPoint(new DRAROVEL_Point(0, position));
							nur_fuer_tors.AddPoint(new DRAROVEL_Point(Convert.ToDouble(platzbreite), Convert.ToDouble(position)));
							nur_fuer_tors.Params.Line.WidthAsText = "<linienbreite>";
							nur_fuer_tors.Params.Line.Pattern = DRAROVEL_PenStyle.Dash;
							farbe = Color.LightGreen;
							nur_fuer_tors.Params.Line.Color = DRAROVEL_Color.FromARGB((uint)farbe.ToArgb());
							nur_fuer_tors.Params.Line.OutlinePattern = DRAROVEL_PenStyle.Solid;
						}
						position = position + rasterweite;
					}
					// Both branches set the outline layer's Transparency to 100.
					layer_umfang.Transparency = 100;
				}
				else {
					layer_umfang.Transparency = 100;
				}
				// When C.registriert is false, a two-line text is placed at the offset returned by
				// Z.Y for 10 on both axes.
				if (!C.registriert) {
					nur_fuer_umfang = ((DRAROVEL_LayerVector)GIS.Get("<l_text>")).CreateShape(DRAROVEL_ShapeType.Point);
					nur_fuer_umfang.AddPart();
					nur_fuer_umfang.AddPoint(new DRAROVEL_Point(Z.Y(GIS, 10), Z.Y(GIS, 10)));
					nur_fuer_umfang.Params.Labels.Value = "<hinweis_demo_1>" + Environment.NewLine + "<hinweis_demo_2>";
					nur_fuer_umfang.Params.Labels.WidthAsText = "<hinweis_breite>";
					nur_fuer_umfang.Params.Labels.HeightAsText = "<hinweis_hoehe>";
				}
				layer_umfang.RecalcExtent();
			}
			if (check_massstabbalken_anzeigen.Checked) {
				Z.bhb(GIS);
			}
			// The extent is recalculated first, so FullExtent fits the view to everything drawn
			// above, and Invalidate then repaints the control.
			GIS.RecalcExtent();
			GIS.FullExtent();
			GIS.Invalidate();
		}
        /// <summary>
        /// Adds only the first three layers and passes the element rows to X.Y. Unlike I(bool), it
        /// does not check druck_aktiv and does not call FullExtent.
        /// </summary>
        internal void K() {
			GIS.Close();
			Z.bhc("<l_ebene_1>", GIS);
			Z.bhc("<l_ebene_2>", GIS);
			Z.bhc("<l_ebene_3>", GIS);
			for (int index = 0; index < biso_tab_element.Rows.Count; index += 1) {
				X.Y(GIS, Convert.ToString(C.cgw.Row(biso_tab_element, index)), check_reitweg_anzeigen.Checked, check_hindernisname_anzeigen.Checked, check_eigenschaften_beschriften.Checked, skalierungsfaktor, groesse_hindernisbeschriftung, liste_guid_elemente_markiert);
			}
			GIS.RecalcExtent();
			GIS.Invalidate();
		}
        private void K(object sender, EventArgs e) {
			Boolean fokussiert = c1OutBar1.Focus();
		}
        /// <summary>
        /// Each event moves the splitter 20 pixels toward the first panel.
        /// </summary>
        private void R(object sender, EventArgs e) {
			splitContainer1.SplitterDistance = (splitContainer1.SplitterDistance - 20);
		}
        /// <summary>
        /// Acts only when the radio button is checked and the first c1OutBar1 page is selected. The
        /// LI.Y write happens before the question, whatever the answer. No is the default button.
        /// On Yes, schliessen_ohne_frage is set before Application.Exit, and then B\B.exe is
        /// started from the startup path.
        /// </summary>
        private void G(object sender, EventArgs e) {
			if (radio_reitsport.Checked == true) {
				if (c1OutBar1.SelectedIndex == 0) {
					I();
					int ergebnis = LI.Y(C.connstring, "<datenbank>", "<befehl_reitsport>", "<wert_sportart>");
					if (MessageBox.Show("<meldung_neustart_1>" + Environment.NewLine + "<meldung_neustart_2>", "<titel_neustart>", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes) {
						schliessen_ohne_frage = true;
						Application.Exit();
						System.Diagnostics.Process.Start(Application.StartupPath + "\\B\\B.exe");
					}
				}
			}
		}
        /// <summary>
        /// Follows the same flow as the handler above, but with five LI.Y writes before the restart
        /// question.
        /// </summary>
        private void B(object sender, EventArgs e) {
			if (radio_fahrsport.Checked == true) {
				if (c1OutBar1.SelectedIndex == 0) {
					I();
					int ergebnis = LI.Y(C.connstring, "<datenbank>", "<befehl_fahrsport>", "<wert_sportart>");
					LI.Y(C.connstring, "<datenbank>", "<befehl_fahrsport_2>", "<wert_fahrsport_2>");
					int ergebnis_1 = LI.Y(C.connstring, "<datenbank>", "<befehl_fahrsport_3>", "<wert_fahrsport_3>");
					int ergebnis_2 = LI.Y(C.connstring, "<datenbank>", "<befehl_fahrsport_3>", "<wert_fahrsport_4>");
					LI.Y(C.connstring, "<datenbank>", "<befehl_fahrsport_3>", "<wert_fahrsport_5>");
					if (MessageBox.Show("<meldung_neustart_1>" + Environment.NewLine + "<meldung_neustart_2>", "<titel_neustart>", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes) {
						schliessen_ohne_frage = true;
						Application.Exit();
						System.Diagnostics.Process l = System.Diagnostics.Process.Start(Application.StartupPath + "\\B\\B.exe");
					}
				}
			}
		}
        /// <summary>
        /// Sets C.modus to a value that I(bool) compares against when it decides whether to draw
        /// the second line.
        /// </summary>
        private void R() {
			C.modus = "<modus_1>";
			// When the title already contains the separator, the text after its first occurrence
			// is replaced by the suffix, so the title keeps a single suffix.
			if (this.Text.Contains("<titel_trenner>")) {
				this.Text = this.Text.Substring(0, this.Text.IndexOf("<titel_trenner>")) + "<titel_zusatz_1>";
			}
			else {
				this.Text = this.Text + "<titel_zusatz_2>";
			}
			// The grid columns are hidden by index, so this depends on the grid keeping its column
			// order.
			galdaTia_elemente.Splits[0].DisplayColumns[5].Visible = false;
			galdaTia_elemente.Splits[0].DisplayColumns[6].Visible = false;
			check_reitweg_anzeigen.Hide();
			check_hindernistabelle_einbeziehen.Hide();
			lbl_pruefung_hoehe.Hide();
			txt_hoehe.Hide();
			lbl_pruefung_fei_rg.Show();
			txt_pruefung_fei_rg.Show();
			c1Label31.Hide();
			c1Combo_regelwerk.Hide();
			lbl_regelwerk_nr.Show();
			lbl_regelwerk_nr.Text = "<text_regelwerk_nr>";
			txt_lpo_paragraph.Show();
			txt_pruefung_richtverfahren.Show();
			lbl_richtverfahren.Show();
			groupBox1.Height = 120;
			groupBox1.Text = string.Empty;
			groupBox2.Height = 120;
			b_zeit_ausrechnen.Show();
			c1Label14.Show();
			c1Combo_parcours_tempo.Show();
			txt_parcours_tempo.Show();
			c1Label10.Show();
			txt_parcours_minzeit_sec.Show();
			c1Label8.Show();
			txt_parcours_maxzeit_sec.Show();
			c1Label11.Show();
			txt_parcours_anzahl_hindernisse.Show();
			c1Label6.Hide();
			txt_parcours_anzahl_kombinationen.Hide();
			lbl_parcours_spruenge.Hide();
			txt_parcours_spruenge.Hide();
			c1Label16.Text = "<text_hindernisabstaende>";
			c1Label27.Show();
			c1Label32.Show();
			c1Label33.Show();
			txt_parcours_hindernisbreite.Show();
			txt_parcours_hindernisfehler.Show();
			txt_parcours_zuschlag.Show();
			// Resets the scale factor that later redraws pass to X.Y for every element.
			skalierungsfaktor = 1.0;
			txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_1;
			lbl_ueberhoehung_hindernisbreite.Show();
			txt_ueberhoehung_hindernisbreite.Show();
			c1Combo_ueberhoehung_hindernisbreite.Hide();
		}
	}
}
