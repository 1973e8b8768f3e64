/*
 * Menu handlers for the map view and a tournament export. The tool buttons (zoom, pan, length,
 * area and tape measure, delete measurement) share one pattern: Deselect_Buttons, flip the
 * button's Checked state, and only when checked set GIS.Mode and, for measuring, prepare
 * GIS.Measure on the "Messungen" layer. The measuring handlers store that layer in the shared
 * field edit_layer and clear it again when the tool is switched off. Other handlers zoom by a
 * factor of two, manage single instances of the info and help windows, and collapse the side
 * panel. The export walks the current tournament row, its courses, their sections and their
 * elements, builds one text through Exporttext.Eintrag_anfuegen, and writes it to a timestamped
 * file in the common documents folder.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using C1.Win.C1Command;
using System.IO;
using C1.Win.CybeLor;
using C1.Win.C1TileControl;
using C1.Win.Ribbon;
using C1.Win.BeldaTor;
using C1.Win.C1Command;
using C1.Win.FlexReport;
using ControlLibWinF;
using ClassLibGlobalWinF;
using System.Data;
using System.Diagnostics;
using DatenzugriffSQLite;


namespace A
{
	public sealed partial class P : Form
	{

		#region KARTENMENÜ


		private void c1Command_zoom_Click(object sender, ClickEventArgs e)
		{
			// Deselect_Buttons runs before the toggle, with the name pair for this tool, so the
			// toggle below acts on this button after the others have been handled.
			Deselect_Buttons("Zoom", "ZoomTool");
			// ===================================
			c1Command_zoom.Checked = (c1Command_zoom.Checked == false) ? true : false;
			// ===================================
			if (c1Command_zoom.Checked)
			{
				GIS.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Zoom;
			}
		}


		private void mniKartenvergr_Click(object sender, ClickEventArgs e)
		{
			// Each click doubles the current zoom value, for example 1.5 becomes 3.
			GIS.Zoom = GIS.Zoom * 2;
		}

		private void mniKartenverkl_Click(object sender, ClickEventArgs e)
		{
			// Each click halves the current zoom value, for example 3 becomes 1.5. This undoes
			// exactly one click of the enlarge handler above.
			GIS.Zoom = GIS.Zoom / 2;
		}

		private void c1Command_pan_Click(object sender, ClickEventArgs e)
		{
			// Same toggle pattern as zoom. Only the checked state switches the viewer to Pan, and
			// unchecking changes no mode here.
			Deselect_Buttons("PAN", "PanTool");
			c1Command_pan.Checked = (c1Command_pan.Checked == false) ? true : false;

			// ===================================
			if (c1Command_pan.Checked)
			{
				GIS.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Pan;
			}
		}



		private void c1Command_laengenmessung_Click(object sender, ClickEventArgs e)
		{
			// This is the first of three measuring handlers that differ only in the MeasureType
			// they set. Each calls Deselect_Buttons with its own name pair before toggling.
			Deselect_Buttons("LaengeMessung", "LaengenMessungTool");
			c1Command_laengenmessung.Checked = (c1Command_laengenmessung.Checked == false) ? true : false;
			// *********************************************************
			StyleControllerClicked_common(liste_guid_elemente_markiert);
			Visibility_Buttons_Edit_Selection();
			// *********************************************************
			if (c1Command_laengenmessung.Checked)
			{
				// Clearing first removes any earlier measurement, so a new measurement does not
				// continue from an old one.
				GIS.Measure.Clear();
				GIS.Measure.Options.MeasureType = DRAROVEL_MeasureType.Length;
				GIS.Measure.IsOpened = true;
				GIS.Measure.Options.ShowResults = true;
				// This expects a layer named "Messungen" to exist, because the next line
				// dereferences the result. Activating it keeps measurement shapes on that layer.
				edit_layer = (LorlaRel.RENNORIX.DRAROVEL_Layer)this.GIS.FindLayer("Messungen");
				edit_layer.Active = true;
				// The mode is set last, after the measure options and the active layer are in
				// place.
				GIS.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Measure;
			}
			else
			{
				// When the tool is switched off, the shared edit_layer field is released, the
				// measurement is cleared and any selected shape is deselected.
				edit_layer = null;
				GIS.Measure.Clear();
				GIS.ActiveShape = null;
			}
		}


		private void c1Command_flaechenmessung_Click(object sender, ClickEventArgs e)
		{
			// Same sequence as the length measurement, but with MeasureType.Area.
			Deselect_Buttons("FlaechenMessung", "FlaechenMessungTool");
			c1Command_flaechenmessung.Checked = (c1Command_flaechenmessung.Checked == false) ? true : false;
			// *********************************************************
			StyleControllerClicked_common(liste_guid_elemente_markiert);
			Visibility_Buttons_Edit_Selection();
			// *********************************************************
			if (c1Command_flaechenmessung.Checked)
			{
				// As with the length tool, the old measurement is cleared before the type is set
				// and the measure is opened.
				GIS.Measure.Clear();
				GIS.Measure.Options.MeasureType = DRAROVEL_MeasureType.Area;
				GIS.Measure.IsOpened = true;
				GIS.Measure.Options.ShowResults = true;
				// The same "Messungen" layer is used, so this tool also needs that layer to be
				// present.
				edit_layer = (LorlaRel.RENNORIX.DRAROVEL_Layer)this.GIS.FindLayer("Messungen");
				edit_layer.Active = true;
				GIS.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Measure;
			}
			else
			{
				// Switching off resets the same shared state as the other measuring tools.
				edit_layer = null;
				GIS.Measure.Clear();
				GIS.ActiveShape = null;
			}
		}



		private void c1Command_massband_Click(object sender, ClickEventArgs e)
		{
			// Same sequence as the other measuring tools. Only the name pair and the MeasureType
			// set below differ.
			Deselect_Buttons("maßband", "maßbandTool");
			c1Command_massband.Checked = (c1Command_massband.Checked == false) ? true : false;
			// *********************************************************
			StyleControllerClicked_common(liste_guid_elemente_markiert);
			Visibility_Buttons_Edit_Selection();
			// *********************************************************
			if (c1Command_massband.Checked)
			{
				GIS.Measure.Clear();
				// This tool sets MeasureType to Age and otherwise follows the length and area
				// handlers step by step.
				GIS.Measure.Options.MeasureType = DRAROVEL_MeasureType.Age;
				GIS.Measure.IsOpened = true;
				GIS.Measure.Options.ShowResults = true;
				edit_layer = (LorlaRel.RENNORIX.DRAROVEL_Layer)this.GIS.FindLayer("Messungen");
				edit_layer.Active = true;
				GIS.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Measure;
			}
			else
			{
				// Switching off mirrors the other measuring tools: edit_layer is released, the
				// measure is cleared and no shape stays active.
				edit_layer = null;
				GIS.Measure.Clear();
				GIS.ActiveShape = null;
			}
		}




		private void c1Command_messung_loeschen_Click(object sender, ClickEventArgs e)
		{
			// Unlike the measuring handlers, this one sets no viewer mode and touches no layer. It
			// only toggles its button and refreshes the selection styling and visibility.
			Deselect_Buttons("Messung_Loeschen", "MessungLoeschenTool");
			c1Command_messung_loeschen.Checked = (c1Command_messung_loeschen.Checked == false) ? true : false;
			// *********************************************************
			StyleControllerClicked_common(liste_guid_elemente_markiert);
			Visibility_Buttons_Edit_Selection();
		}

		private void mni_combomitmessungenloeschen_Click(object sender, ClickEventArgs e)
		{
			// Both the clearing and the deletion are skipped when no "Messungen" layer exists, so
			// the call to MessungenLoeschen.Loeschen never gets a missing layer.
			if (this.GIS.FindLayer("Messungen") != null)
			{
				GIS.Measure.Clear();
				MessungenLoeschen.Loeschen("Messungen", GIS);
			}

			// The active shape is reset whether or not the layer was found.
			GIS.ActiveShape = null;
		}




		private void mniKartenSchließen_Click(object sender, ClickEventArgs e)
		{
			// Closes this form.
			Close();
		}



		private void mniInfo_Click(object sender, ClickEventArgs e)
		{
			// The form is looked up by the name "fv_info", which keeps a single instance. An open
			// one is only activated, and the method returns before a second one is created.
			if (Application.OpenForms["fv_info"] != null)
			{
				((fv_info)Application.OpenForms["fv_info"]).Activate();
				return;
			}
			new fv_info().Show();
		}



		private void mniHilfe_Click(object sender, ClickEventArgs e)
		{
			// The path is plain string concatenation, so any separator between folder and file
			// must already be part of one of the two settings.
			string pfad_hilfe = Programmeinstellungen.pfad_programm + Programmeinstellungen.teilpfad_hilfedokument_pdf;
			if (!File.Exists(pfad_hilfe))
			{
				// The method stops here when the file is missing, so neither the external program
				// nor the built-in viewer is tried.
				MessageBox.Show("Das Hilfedokument " + Programmeinstellungen.pfad_programm + Programmeinstellungen.teilpfad_hilfedokument_pdf + " wurde nicht gefunden.",
					"Hilfe", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Process.Start returns null when the shell hands the PDF to an already running viewer
			// and no new process is started. In that case, or when no application can open the
			// file, the code falls back to the built-in viewer.
			Process prozess_hilfe = null;
			try
			{
				// A Win32Exception, for example when no program is registered for the file, is
				// caught and leads to the same fallback as a null result.
				prozess_hilfe = Process.Start(pfad_hilfe);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				prozess_hilfe = null;
			}
			// Lets pending window messages be processed before the fallback decision.
			Application.DoEvents();
			if (prozess_hilfe == null)
			{
				try
				{
					// The built-in viewer is reused rather than opened twice. If a viewer exists
					// but none of the open forms is tagged "Hilfe", the loop finds nothing and no
					// help window is shown.
					if (Application.OpenForms["fv_dokumentviewer"] != null)
					{
						for (int i = 0; i < Application.OpenForms.Count; i++)
						{
							// The Tag is checked for null before ToString, so forms without a Tag
							// are skipped.
							if (Application.OpenForms[i].Tag != null && Application.OpenForms[i].Tag.ToString() == "Hilfe")
							{
								Application.OpenForms[i].Activate();
								// The window is restored to normal size, so a minimized help
								// viewer becomes visible again.
								Application.OpenForms[i].WindowState = FormWindowState.Normal;
								Application.OpenForms[i].BringToFront();
								break;
							}
						}
					}
					else
					{
						// The viewer gets only the path. The stream, the report and the extra text
						// are left empty, and the theme comes from the program settings.
						fv_dokumentviewer viewer_hilfe = new fv_dokumentviewer("Hilfe", pfad_hilfe, (Stream)null, (C1FlexReport)null, string.Empty, true, Programmeinstellungen.c1themenname);
						// This tag is what the search loop above matches on the next help request.
						viewer_hilfe.Tag = "Hilfe";
						viewer_hilfe.Show();
					}
				}
				catch
				{
					// Any exception while finding or creating the viewer ends in this single error
					// message.
					MessageBox.Show("Das Hilfedokument konnte nicht angezeigt werden.", "Hilfe", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}




		private void c1Command_outbar_umschalten_Click(object sender, ClickEventArgs e)
		{
			// Toggles the left panel. Afterwards the splitter is placed 5 pixels from the right
			// edge, for example at 995 for a width of 1000.
			splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
			splitContainer1.SplitterDistance = splitContainer1.Width - 5;
			if (splitContainer1.Panel1Collapsed)
			{
				// The arrow image follows the new state: left arrow when the panel is collapsed,
				// right arrow when it is shown.
				c1Command_outbar_umschalten.Image = global::zalleren.Properties.Resources.Arrow_Left_Alt_1_25px;
			}
			else
				c1Command_outbar_umschalten.Image = global::zalleren.Properties.Resources.Arrow_Right_Alt_1_25px;
		}



		#endregion




		/// <summary>
		/// The export needs a current tournament row. With an empty binding source or no position,
		/// the method returns before navigation or the loading display is touched.
		/// </summary>
		private void natürliche_bahnen_csv_ausgeben(object sender, ClickEventArgs e)
		{
			// ========================================
			// test eventuelle Fehlerursachen -> sonst Abbruch
			// ========================================
			if (biso_tab_turnier.Position < 0 || this.biso_tab_turnier.Count < 1)
			{
				return;
			}

			// Automatic navigation is turned off for the duration of the export and turned on
			// again only after the file has been written. The progress display is started under
			// the same identifier that the loop below updates.
			automatische_navigation_aktiv = false;
			C1ComponentUtilitiesWinF.auto_navigation_thread.auto_navi_start(
			  "POS_0_EAB625BE30894ED09B9885D1825CE4D6",
			  "ganze_kachel_aendern",
			  0,
			  4);

			// The export text starts empty. Each Eintrag_anfuegen call receives the text so far,
			// together with a parent node, a key and a value, and returns the extended text.
			string csv_export_text = string.Empty;
			StyleControllerClicked_common(liste_guid_elemente_markiert);
			Visibility_Buttons_Edit_Selection();
			// This flag stays false unless the file write succeeds, and it alone decides which
			// message is shown at the end.
			bool Dokument_erzeugt = false;
			Ladeanzeige_einblenden(true);

			// These node names link the levels: every entry is attached to the node of its parent.
			string knoten_parcours = string.Empty;
			string knoten_abschnitt = string.Empty;
			string knoten_element = string.Empty;

			// ========================================
			// Kopfdaten des gewählten Turniers
			// ========================================
			DataRowView zeile_turnier = (DataRowView)biso_tab_turnier.Current;
			// The root entry links "export" to "turnier", and the tournament's header fields
			// follow under "turnier", including the fixed format value "1.0".
			csv_export_text = Exporttext.Eintrag_anfuegen("export", "turnier", "", csv_export_text);
			csv_export_text = Exporttext.Eintrag_anfuegen("turnier", "format", "1.0", csv_export_text);
			csv_export_text = Exporttext.Eintrag_anfuegen("turnier", "id_turnier", zeile_turnier["id_turnier"].ToString(), csv_export_text);
			csv_export_text = Exporttext.Eintrag_anfuegen("turnier", "bezeichnung", zeile_turnier["bezeichnung"].ToString(), csv_export_text);
			csv_export_text = Exporttext.Eintrag_anfuegen("turnier", "ort", zeile_turnier["ort"].ToString(), csv_export_text);
			csv_export_text = Exporttext.Eintrag_anfuegen("turnier", "datum", Convert.ToString(zeile_turnier["datum"]), csv_export_text);

			// ========================================
			// Parcours des Turniers
			// ========================================
			using (DataView dv_parcours = new DataView(dset_parcours1.tab_turnier_parcours))
			{
				// The id is quoted as a string literal in the filter, so only courses whose
				// id_turnier matches the current tournament's id text are kept.
				dv_parcours.RowFilter = "id_turnier = '" + zeile_turnier["id_turnier"].ToString() + "'";
				for (int i_parcours = 0; i_parcours < dv_parcours.Count; i_parcours++)
				{
					Application.DoEvents();
					DataRowView zeile_parcours = dv_parcours[i_parcours];
					// The course index is padded to two digits, for example index 3 gives
					// "parcours_03". From index 100 on, the name has three digits.
					knoten_parcours = "parcours_" + i_parcours.ToString("00");
					// An entry with an empty value attaches the course node to "turnier". The
					// course's fields then follow under its own node.
					csv_export_text = Exporttext.Eintrag_anfuegen("turnier", knoten_parcours, "", csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "id_turnier_parcours", zeile_parcours["id_turnier_parcours"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "id_turnier", zeile_parcours["id_turnier"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "bahn", zeile_parcours["bahn"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "bahnname", zeile_parcours["bahnname"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "dokumenttyp", zeile_parcours["dokumenttyp"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "dokumenttypangezeigt", zeile_parcours["dokumenttypangezeigt"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "turniertag", zeile_parcours["turniertag"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "fb_tag", zeile_parcours["fb_tag"].ToString(), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "name_bearb", Convert.ToString(zeile_parcours["name_bearb"]), csv_export_text);
					csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, "streckenart", zeile_parcours["streckenart"].ToString(), csv_export_text);

					// ========================================
					// Streckenabschnitte des Parcours
					// ========================================
					using (DataView dv_abschnitte = new DataView(dset_parcours1.tab_streckenabschnitt))
					{
						// Sections are filtered by the current course's id, so each course lists
						// only its own sections.
						dv_abschnitte.RowFilter = "id_turnier_parcours = '" + zeile_parcours["id_turnier_parcours"].ToString() + "'";
						for (int i_abschnitt = 0; i_abschnitt < dv_abschnitte.Count; i_abschnitt++)
						{
							C1ComponentUtilitiesWinF.auto_navigation_thread.auto_navi_stop();
							// Progress is reported per section as index and count, labeled with
							// the 1-based course number, for example the first course shows
							// "Parcours 1".
							C1ComponentUtilitiesWinF.auto_navigation_thread.auto_navi_fortschritt(
							  "POS_0_EAB625BE30894ED09B9885D1825CE4D6",
							  string.Format("Parcours {0}", i_parcours + 1),
							  i_abschnitt,
							  dv_abschnitte.Count,
							  0,
							  4);
							DataRowView zeile_abschnitt = dv_abschnitte[i_abschnitt];
							// The section node carries both indices, for example the second
							// section of the first course is "abschnitt_00_01". This keeps the
							// name unique across courses.
							knoten_abschnitt = "abschnitt_" + i_parcours.ToString("00") + "_" + i_abschnitt.ToString("00");
							// The section is linked to its course node before its own fields
							// follow.
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_parcours, knoten_abschnitt, "", csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "id_streckenabschnitt", zeile_abschnitt["id_streckenabschnitt"].ToString(), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "id_turnier_parcours", zeile_abschnitt["id_turnier_parcours"].ToString(), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "sektor", Convert.ToString(zeile_abschnitt["sektor"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "streckenabschnitt", Convert.ToString(zeile_abschnitt["streckenabschnitt"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "von", Convert.ToString(zeile_abschnitt["von"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "turniertag", zeile_abschnitt["turniertag"].ToString(), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "bis", Convert.ToString(zeile_abschnitt["bis"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "bahnlaenge", Convert.ToString(zeile_abschnitt["bahnlaenge"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "geschwindigkeit", Convert.ToString(zeile_abschnitt["geschwindigkeit"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "zeit", Convert.ToString(zeile_abschnitt["zeit"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "teit", Convert.ToString(zeile_abschnitt["teit"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "rang", Convert.ToString(zeile_abschnitt["rang"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "zahl_hindernisse", Convert.ToString(zeile_abschnitt["zahl_hindernisse"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "nennzahl_bezeichnung", Convert.ToString(zeile_abschnitt["nennzahl_bezeichnung"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "strnr", Convert.ToString(zeile_abschnitt["strnr"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "strnr_bis", Convert.ToString(zeile_abschnitt["strnr_bis"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "bemerkung", Convert.ToString(zeile_abschnitt["bemerkung"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "id_sektor", zeile_abschnitt["id_sektor"].ToString(), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "id_strecken", zeile_abschnitt["id_strecken"].ToString(), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "schwierigkeit", Convert.ToString(zeile_abschnitt["schwierigkeit"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "hindernisart", Convert.ToString(zeile_abschnitt["hindernisart"]), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "kategorie", zeile_abschnitt["kategorie"].ToString(), csv_export_text);
							csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, "kennung", zeile_abschnitt["kennung"].ToString(), csv_export_text);

							// ========================================
							// Elemente des Streckenabschnitts
							// ========================================
							using (DataView dv_elemente = new DataView(dset_parcours1.tab_elemente))
							{
								// Elements are filtered by the current section's id, so each
								// element is exported exactly once, under its own section.
								dv_elemente.RowFilter = "id_streckenabschnitt = '" + zeile_abschnitt["id_streckenabschnitt"].ToString() + "'";
								for (int i_element = 0; i_element < dv_elemente.Count; i_element++)
								{
									// Processing window messages on every element keeps the window
									// responsive during a long export.
									Application.DoEvents();
									// The element node combines all three indices, for example the
									// third element of that section is "element_00_01_02".
									knoten_element = "element_" + i_parcours.ToString("00") + "_" + i_abschnitt.ToString("00") + "_" + i_element.ToString("00");
									DataRowView zeile_element = dv_elemente[i_element];
									// The element is linked to its section node before its own
									// fields follow.
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_abschnitt, knoten_element, "", csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "id_element", zeile_element["id_element"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "id_streckenabschnitt", zeile_element["id_streckenabschnitt"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "elementtyp", Convert.ToString(zeile_element["elementtyp"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "elementname", Convert.ToString(zeile_element["elementname"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "nummer", Convert.ToString(zeile_element["nummer"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "bezeichnung", zeile_element["bezeichnung"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "pos_x", zeile_element["pos_x"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "pos_y", Convert.ToString(zeile_element["pos_y"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "rotation", Convert.ToString(zeile_element["rotation"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "laenge", zeile_element["laenge"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "breite", zeile_element["breite"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "hoehe", Convert.ToString(zeile_element["hoehe"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "name_bearb", Convert.ToString(zeile_element["name_bearb"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "farbe", zeile_element["farbe"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "datum_geaendert", Convert.ToString(zeile_element["datum_geaendert"]), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "symbol", zeile_element["symbol"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "layer", zeile_element["layer"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "guid", zeile_element["guid"].ToString(), csv_export_text);
									csv_export_text = Exporttext.Eintrag_anfuegen(knoten_element, "status", zeile_element["status"].ToString(), csv_export_text);
								}
							}
						}
					}
				}
			}

			// ========================================
			// Datei mit Zeitstempel schreiben
			// ========================================
			string ordner_export = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			// The name starts with a backslash because the special folder path is returned without
			// a trailing separator.
			string dateiname_export = @"\csv_detail_export_";
			DateTime zeitpunkt_export = DateTime.Now;
			// The timestamp has the form year, month, day, underscore, then hours, minutes and
			// seconds on a 24-hour clock. Two exports within the same second get the same name,
			// and the second overwrites the first.
			string pfadmitdatei = ordner_export + dateiname_export + zeitpunkt_export.ToString("yyyyMMdd_HHmmss") + ".csv";
			try
			{
				// The whole text is written in one call only after all loops have finished. Any
				// exception during writing is caught and reported through the flag.
				File.WriteAllText(pfadmitdatei, csv_export_text);
				Dokument_erzeugt = true;
			}
			catch
			{
				Dokument_erzeugt = false;
			}

			// Progress is stopped and automatic navigation is restored before either message box,
			// so both outcomes leave navigation enabled.
			C1ComponentUtilitiesWinF.auto_navigation_thread.auto_navi_stop();
			automatische_navigation_aktiv = true;

			if (Dokument_erzeugt)
			{
				// The tournament name is read again from the current row for the message text. The
				// success path returns here, so the error message below appears only when the file
				// was not written.
				MessageBox.Show("Der Export für " + ((DataRowView)biso_tab_turnier.Current)["bezeichnung"]?.ToString() + " wurde erstellt:"
					+ Environment.NewLine + pfadmitdatei + " "
					+ Environment.NewLine + "Die Datei kann jetzt weiterverwendet werden.",
					"Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Shown when the file write failed. Nothing else in the export path sets the flag to
			// false.
			MessageBox.Show("Der Export für " + ((DataRowView)biso_tab_turnier.Current)["bezeichnung"]?.ToString() + " konnte nicht erstellt werden.",
				"Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

	}

}
