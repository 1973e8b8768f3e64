/*
 * Handles the parcours part of a planning form, where every parcours row belongs to one exam
 * (Prüfung) row through the shared pruefungsid. When the exam position changes, the parcours
 * binding source is filtered to that exam and the captions, buttons and rule-set combo are
 * updated. The parcours buttons create, delete and re-find rows, compute speed and duration from a
 * size and a tempo value, save through daten_speichern, and switch the map to edit mode for
 * drawing a riding line. The flag automatische_navigation_aktiv is set around programmatic moves
 * so that the exam position handler skips its refresh while they run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
namespace Breitensportplaner_WinF_Cloud
{
    public sealed partial class frm_parcours : Form
    {
        private void biso_tab_pruefung_PositionChanged(object sender, EventArgs e)
        {
            // The whole refresh is skipped while automatische_navigation_aktiv is true, including
            // the anzeige_aktualisieren call at the end.
            if (automatische_navigation_aktiv == false)
            {
                // Both checks are needed: a non-empty list can still have no current row (Position
                // -1), and then there is no exam row to read.
                if (biso_tab_pruefung.Count > 0 && biso_tab_pruefung.Position > -1)
                {
                    DataRowView aktuelle_zeile_pruefung = main.cgw.aktuelle_zeile(biso_tab_pruefung);
                    // The caption shows the zero-based position over Count - 1, so with three
                    // exams and the first one selected it reads "Prüfung 0 / 2".
                    galdaTia_pruefungen.Caption = string.Format("Prüfung {1} / {0}", biso_tab_pruefung.Count - 1, biso_tab_pruefung.Position);
                    this.c1OutPage_pruefungen.Text = "Prüfung: " + aktuelle_zeile_pruefung["pruefungname"];
                    // Only in mode "2" is the rule-set combo loaded from the exam row. The
                    // TextChanged handler is then called directly, with a string as sender.
                    if (main.modus == "2")
                    {
                        this.c1Combo_regelwerk.Text = Convert.ToString(aktuelle_zeile_pruefung["regelwerk"]);
                        c1Combo_regelwerk_TextChanged("biso_tab_pruefung", null);
                    }
                    b_pruefung_loeschen.Enabled = true;
                    b_pruefung_ok.Enabled = true;
                    // Without a pruefungsid the parcours view is filtered to id<0 and not left
                    // unfiltered, so it does not show every exam's parcours.
                    if (main.cgw.ist_null(aktuelle_zeile_pruefung["pruefungsid"]) == false)
                    {
                        biso_tab_parcours.Filter = "pruefungsid=" + aktuelle_zeile_pruefung["pruefungsid"];
                    }
                    else
                    {
                        biso_tab_parcours.Filter = "id<0";
                    }
                    if (biso_tab_parcours.Count > 0)
                    {
                        this.c1OutPage_parcours.Text = "Aktuelle Parcours: " + biso_tab_parcours.Count;
                    }
                    else
                    {
                        this.c1OutPage_parcours.Text = "Neuer Parcours";
                    }
                    // The event manager is notified only when a form named "MM" is open, the
                    // outbar is on page 1 and that form's connection box is checked.
                    if (Application.OpenForms["MM"] != null && c1OutBar1.SelectedIndex == 1)
                    {
                        frm_eventmanager f = (frm_eventmanager)Application.OpenForms["MM"];
                        if (f.check_verbunden.Checked == true)
                        {
                            // id and pruefungsid are joined without a separator; id 3 with
                            // pruefungsid 12 sends "Eventmanager_updaterecord:312".
                            f.GetMessage("Eventmanager_updaterecord:" + Convert.ToString(aktuelle_zeile_pruefung["id"]) + "" + Convert.ToString(aktuelle_zeile_pruefung["pruefungsid"]));
                        }
                    }
                }
                else
                {
                    // With no current exam, the form is reset to its empty state: captions go back
                    // to defaults, both exam buttons are disabled, the parcours view is filtered
                    // to id<0 and the rule set is cleared through its handler.
                    galdaTia_pruefungen.Caption = "Prüfungen";
                    this.c1OutPage_pruefungen.Text = "Prüfung";
                    this.c1OutPage_parcours.Text = "Neuer Parcours";
                    b_pruefung_loeschen.Enabled = false;
                    b_pruefung_ok.Enabled = false;
                    biso_tab_parcours.Filter = "id<0";
                    this.c1Combo_regelwerk.Text = string.Empty;
                    c1Combo_regelwerk_TextChanged("biso_tab_pruefung", null);
                }
                anzeige_aktualisieren(null, null);
            }
        }
        private void b_parcours_neu_Click(object sender, EventArgs e)
        {
            // A parcours needs a current exam for its pruefungsid, so nothing happens when the
            // exam list is empty.
            if (biso_tab_pruefung.Count > 0)
            {
                // The flag keeps biso_tab_pruefung_PositionChanged from refreshing while the new
                // row is added, saved and found again.
                this.automatische_navigation_aktiv = true;
                // A fresh GUID is stored in the row so that it can be found again by
                // position_suchen after daten_speichern.
                string gen_guid = Guid.NewGuid().ToString();
                DataRowView neuer_datensatz = (DataRowView)biso_tab_parcours.AddNew();
                neuer_datensatz.BeginEdit();
                neuer_datensatz["pruefungsid"] = main.cgw.aktuelle_zeile(biso_tab_pruefung)["pruefungsid"];
                // The new id is one above the highest id that bgu returns for this exam; with a
                // maximum of 4 the new row gets 5, and with no visible parcours it gets 1.
                neuer_datensatz["id"] = bgu() + 1;
                // Field size starts from the program's default options, while parcours size and
                // dauerdh start at 0 until the user enters them.
                neuer_datensatz["platzbreite"] = main.option_platzbreite_standard;
                neuer_datensatz["platztiefe"] = main.option_platztiefe_standard;
                neuer_datensatz["parcoursbreite"] = 0;
                neuer_datensatz["parcourstiefe"] = 0;
                neuer_datensatz["dauerdh"] = 0;
                neuer_datensatz["guid"] = gen_guid;
                neuer_datensatz.EndEdit();
                daten_speichern(false);
                // The row is found again by its GUID rather than by its old position, so the new
                // parcours stays current after the save.
                main.cgw.position_suchen(biso_tab_parcours, "guid", gen_guid);
                this.automatische_navigation_aktiv = false;
                anzeige_aktualisieren(null, null);
                txt_parcours_bemerkungen.Focus();
            }
        }
        private void b_parcours_loeschen_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count < 1)
            {
                return;
            }
            // The dialog defaults to "No" (Button2), so pressing Enter does not delete the row.
            if (MessageBox.Show("Möchten Sie den aktuellen Parcours wirklich löschen?", "Parcours löschen?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                biso_tab_parcours.RemoveCurrent();
                daten_speichern(false);
            }
            // These steps run whether the user confirmed or not, but they are skipped when there
            // was no parcours to delete.
            anzeige_aktualisieren(null, null);
            c1OutBar1.SelectedIndex = 1;
            txt_pruefung_pruefungname.Focus();
        }
        private void b_parcours_dublizieren_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The current row's GUID is read before saving so the same row can be selected
                    // again after daten_speichern.
                    string gen_guid = Convert.ToString(main.cgw.feldwert(biso_tab_parcours, "guid"));
                    biso_tab_parcours.EndEdit();
                    daten_speichern(false);
                    // position_suchen runs under the navigation flag, so the exam handler does no
                    // refresh while the selection is restored.
                    this.automatische_navigation_aktiv = true;
                    main.cgw.position_suchen(biso_tab_parcours, "guid", gen_guid);
                    this.automatische_navigation_aktiv = false;
                    anzeige_aktualisieren(null, null);
                }
            }
        }
        /// <summary>
        /// Returns the base for a new parcours id: 0 when the filtered parcours view is empty,
        /// otherwise the database maximum of tab_parcours.id for the current exam's pruefungsid.
        /// </summary>
        private int bgu()
        {
            if (biso_tab_parcours.Count < 1)
            {
                return 0;
            }
            else
            {
                // The maximum comes from the database, not the filtered view, so rows saved for
                // this exam but not visible still count.
                return datenbank.max_wert(main.connstring, "tab_parcours", "id", "pruefungsid=" + main.cgw.feldwert(biso_tab_pruefung, "pruefungsid"));
            }
        }
        private void b_parcours_ok_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The calculation needs at least one of parcoursbreite and parcourstiefe, and
                    // a parcourszeit above 0. Otherwise one of the two "Das Abspeichern ist nicht
                    // möglich" messages appears.
                    if (main.cgw.ist_null(main.cgw.feldwert(biso_tab_parcours, "parcoursbreite")) == false || main.cgw.ist_null(main.cgw.feldwert(biso_tab_parcours, "parcourstiefe")) == false)
                    {
                        if (main.cgw.ist_null(main.cgw.feldwert(biso_tab_parcours, "parcourszeit")) == false)
                        {
                            if (Convert.ToSingle(main.cgw.feldwert(biso_tab_parcours, "parcourszeit")) > 0)
                            {
                                // breite and tiefe stay 0 when their field is null, and tiefe
                                // stays 0 outside mode "2", so the jump check below then compares
                                // against only the sizes that were read.
                                float breite = 0;
                                float tiefe = 0;
                                float geschw = 0;
                                float dauer = 0;
                                if (main.cgw.ist_null(main.cgw.feldwert(biso_tab_parcours, "parcoursbreite")) == false)
                                {
                                    breite = Convert.ToSingle(main.cgw.feldwert(biso_tab_parcours, "parcoursbreite"));
                                    // Speed is width / parcourszeit * 60, rounded to two decimals,
                                    // and dauer is four times that speed. Width 120 with
                                    // parcourszeit 10 gives geschwindigkeit 720 and dauer 2880.
                                    geschw = (float)Math.Round(breite / Convert.ToSingle(main.cgw.feldwert(biso_tab_parcours, "parcourszeit")) * 60f, 2);
                                    main.cgw.feldwert_setzen(biso_tab_parcours, "geschwindigkeit", geschw);
                                    main.cgw.feldwert_setzen(biso_tab_parcours, "dauer", geschw * 4f);
                                    biso_tab_parcours.EndEdit();
                                }
                                // The depth values (the "dh" fields) are computed only in mode
                                // "2", with the same formula as the width: depth 60 with
                                // parcourszeit 10 gives geschwindigkeitdh 360 and dauerdh 1440.
                                if (main.modus == "2")
                                {
                                    if (main.cgw.ist_null(main.cgw.feldwert(biso_tab_parcours, "parcourstiefe")) == false)
                                    {
                                        tiefe = Convert.ToSingle(main.cgw.feldwert(biso_tab_parcours, "parcourstiefe"));
                                        dauer = (float)Math.Round(tiefe / Convert.ToSingle(main.cgw.feldwert(biso_tab_parcours, "parcourszeit")) * 60f, 2);
                                        main.cgw.feldwert_setzen(biso_tab_parcours, "geschwindigkeitdh", dauer);
                                        main.cgw.feldwert_setzen(biso_tab_parcours, "dauerdh", dauer * 4f);
                                        biso_tab_parcours.EndEdit();
                                    }
                                }
                                // Each jump counts for 15 units of length. The warning appears
                                // only in mode "2" with rule set "3", and only when jumps * 15
                                // falls short of width plus depth; with 4 jumps, 60 is under 120 +
                                // 60 = 180. A non-numeric jump text shows no warning.
                                int spruenge_anzahl;
                                if (main.modus == "2" && this.c1Combo_regelwerk.Text == "3" && int.TryParse(this.txt_parcours_spruenge.Text, out spruenge_anzahl) && spruenge_anzahl * 15 < breite + tiefe)
                                {
                                    // The message shows the required length (width plus depth),
                                    // the jump count as typed and that count times 15. The first
                                    // and last are formatted with two decimals in the current
                                    // culture.
                                    string meldungstext = "es sind {0} erforderlich." + Environment.NewLine + "Gesichert wurden {1} Sprünge = {2}";
                                    float gesamtlaenge = breite + tiefe;
                                    string gesamtlaenge_text = gesamtlaenge.ToString("0.00");
                                    string spruenge_text = this.txt_parcours_spruenge.Text;
                                    int laenge_spruenge = Convert.ToInt32(this.txt_parcours_spruenge.Text) * 15;
                                    MessageBox.Show(string.Format(meldungstext, gesamtlaenge_text, spruenge_text, laenge_spruenge.ToString("0.00")), "Überschreitung der Gesamtlänge", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                                // Both paths end here without calling daten_speichern; the
                                // computed fields are only written to the current row and
                                // committed with EndEdit.
                                return;
                            }
                            else
                            {
                                // Reached when parcourszeit is present but 0 or negative.
                                MessageBox.Show("Das Abspeichern ist nicht möglich", "Berechnung Geschwindigkeit / Dauer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }
                    // Reached when both sizes are null or parcourszeit is null.
                    MessageBox.Show("Das Abspeichern ist nicht möglich", "Berechnung Geschwindigkeit / Dauer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        private void b_pruefung_ok_Click(object sender, EventArgs e)
        {
            // SendAll is called before the row checks, so the status text is sent even when there
            // is no current parcours.
            SendAll("Parcours abspeichern", string.Empty);
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // feld_pruefen runs on the four width-related fields before the edit is
                    // committed and saved.
                    main.cgw.feld_pruefen(biso_tab_parcours, "tempo");
                    main.cgw.feld_pruefen(biso_tab_parcours, "parcoursbreite");
                    main.cgw.feld_pruefen(biso_tab_parcours, "dauer");
                    main.cgw.feld_pruefen(biso_tab_parcours, "geschwindigkeit");
                    biso_tab_parcours.EndEdit();
                    daten_speichern(false);
                    InfoB(true);
                }
            }
        }
        private void b_pruefung_2_ok_Click(object sender, EventArgs e)
        {
            SendAll("Dressursviereck abspeichern", string.Empty);
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // Same sequence as b_pruefung_ok_Click, but for the depth-related "dh" fields
                    // and parcourstiefe.
                    main.cgw.feld_pruefen(biso_tab_parcours, "tempodh");
                    main.cgw.feld_pruefen(biso_tab_parcours, "parcourstiefe");
                    main.cgw.feld_pruefen(biso_tab_parcours, "dauerdh");
                    main.cgw.feld_pruefen(biso_tab_parcours, "geschwindigkeitdh");
                    biso_tab_parcours.EndEdit();
                    daten_speichern(false);
                    InfoB(true);
                }
            }
        }
        private void b_reitlinie_zeichnen_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The button toggles: when checked, the plan is rebuilt and saved and the map
                    // switches to editing; when unchecked, only an empty status text is sent.
                    if (b_reitlinie_zeichnen.Checked == true)
                    {
                        // Marked elements are cleared and the plan is refilled from the parcours
                        // table before b_pruefung_ok_Click saves the row.
                        liste_guid_elemente_markiert.Clear();
                        fill_parcoursplan_from_m_tab_parcours();
                        this.b_pruefung_ok_Click(null, null);
                        // The button is set back to checked and repainted after the save call,
                        // before the editor is set up.
                        this.b_reitlinie_zeichnen.Checked = true;
                        this.b_reitlinie_zeichnen.Refresh();
                        SendAll("Start Reitlinie zeichnen", "REITLINIE AUS ELEMENTEN ZUSAMMENFÜGEN");
                        // The editor is set with no snap layer, no dragging track,
                        // AfterActivePoint mode and a snap distance of 62, then pointed at the
                        // "reitlinie" layer with cached painting off before the viewer enters edit
                        // mode.
                        GIS.Editor.SnapLayer = null;
                        GIS.Editor.ShowDraggingTrack = false;
                        GIS.Editor.Mode = DRAROVEL_EditorMode.AfterActivePoint;
                        GIS.Editor.SnapDistance = 62;
                        edit_layer = (DRAROVEL_Layer)GIS.Get("reitlinie");
                        edit_layer.CachedPaint = false;
                        GIS.Mode = DRAROVEL_ViewerMode.Edit;
                        return;
                    }
                    else
                    {
                        SendAll("Start Reitlinie zeichnen", string.Empty);
                        return;
                    }
                }
            }
            // Reached only when there is no current parcours; the toggle is unchecked so no
            // drawing mode starts.
            this.b_reitlinie_zeichnen.Checked = false;
            this.b_reitlinie_zeichnen.Refresh();
        }
        /// <summary>
        /// Same flow as b_reitlinie_zeichnen_Click, but it saves through b_pruefung_2_ok_Click and
        /// edits the "reitlinie_p2" layer.
        /// </summary>
        private void b_reitlinie_zeichnen_p2_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    if (this.b_reitlinie_zeichnen_p2.Checked == true)
                    {
                        this.liste_guid_elemente_markiert.Clear();
                        fill_parcoursplan_from_m_tab_parcours();
                        this.b_pruefung_2_ok_Click(null, null);
                        this.b_reitlinie_zeichnen_p2.Checked = true;
                        this.b_reitlinie_zeichnen_p2.Refresh();
                        SendAll("Start Reitlinie zeichnen", "REITLINIE AUS ELEMENTEN ZUSAMMENFÜGEN");
                        GIS.Editor.SnapLayer = null;
                        GIS.Editor.ShowDraggingTrack = false;
                        GIS.Editor.Mode = DRAROVEL_EditorMode.AfterActivePoint;
                        GIS.Editor.SnapDistance = 62;
                        this.edit_layer = (DRAROVEL_Layer)GIS.Get("reitlinie_p2");
                        this.edit_layer.CachedPaint = false;
                        GIS.Mode = DRAROVEL_ViewerMode.Edit;
                        return;
                    }
                    else
                    {
                        SendAll("Start Reitlinie zeichnen", string.Empty);
                        return;
                    }
                }
            }
            this.b_reitlinie_zeichnen_p2.Checked = false;
            this.b_reitlinie_zeichnen_p2.Refresh();
        }
        /// <summary>
        /// Sets the parcours buttons from the current binding state on every paint. This handler
        /// only ever enables b_parcours_neu and never disables it. Delete and OK are enabled only
        /// with an exam, at least one parcours and a current parcours row.
        /// </summary>
        private void frm_parcours_Paint(object sender, PaintEventArgs e)
        {
            if (biso_tab_pruefung.Count > 0)
            {
                b_parcours_neu.Enabled = true;
                if (biso_tab_parcours.Count > 0)
                {
                    if (biso_tab_parcours.Position > -1)
                    {
                        b_parcours_loeschen.Enabled = true;
                        b_parcours_ok.Enabled = true;
                    }
                    else
                    {
                        b_parcours_loeschen.Enabled = false;
                        b_parcours_ok.Enabled = false;
                    }
                }
                else
                {
                    b_parcours_loeschen.Enabled = false;
                    b_parcours_ok.Enabled = false;
                }
            }
            else
            {
                b_parcours_loeschen.Enabled = false;
                b_parcours_ok.Enabled = false;
            }
        }
        private void b_parcours_2_neu_Click(object sender, EventArgs e)
        {
            // Calls the paint handler directly to update the button states; that handler does not
            // use its PaintEventArgs, so passing null works.
            this.frm_parcours_Paint(null, null);
        }
        private void set_b_parcours_spruenge2_regelwerk(string text)
        {
            // Looks up the id of the tab_regelwerke row whose regelwerk equals the given text and
            // writes it into the jump text box. Single quotes are doubled for the SQL literal, and
            // null is treated as an empty string.
            this.txt_parcours_spruenge.Text = datenbank.int_wert(main.connstring, "tab_regelwerke", "id", "regelwerk='" + (text ?? string.Empty).Replace("'", "''") + "'").ToString();
        }
        private void b_doppel_Click_1(object sender, EventArgs e)
        {
            panel_pruefungsauswahl.BringToFront();
        }
        /// <summary>
        /// Maps the tempo combo index to a parcourszeit value for the current parcours, with a
        /// different table for each mode; in any other mode nothing is set.
        /// </summary>
        private void c1Combo_parcours_tempo_TextChanged(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    string pruefungstyp = main.modus;
                    if (pruefungstyp == "2")
                    {
                        // Mode "2" maps index 0–8 to 5, 7, 8, 10, 15, 16, 18, 19, 20; any other
                        // index, including -1 for no selection, leaves parcourszeit unchanged.
                        switch (this.c1Combo_parcours_tempo.SelectedIndex)
                        {
                            case 0:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 5);
                                break;
                            case 1:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 7);
                                break;
                            case 2:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 8);
                                break;
                            case 3:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 10);
                                break;
                            case 4:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 15);
                                break;
                            case 5:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 16);
                                break;
                            case 6:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 18);
                                break;
                            case 7:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 19);
                                break;
                            case 8:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 20);
                                break;
                        }
                    }
                    else if (pruefungstyp == "3")
                    {
                        // Mode "3" maps index 0–7 to 5, 7, 9, 11, 13, 15, 17, 18 and returns;
                        // index 2 gives 9. Index 8 breaks out of the switch to the assignment of
                        // 20 below, and any other index returns without a change.
                        switch (this.c1Combo_parcours_tempo.SelectedIndex)
                        {
                            case 0:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 5);
                                return;
                            case 1:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 7);
                                return;
                            case 2:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 9);
                                return;
                            case 3:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 11);
                                return;
                            case 4:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 13);
                                return;
                            case 5:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 15);
                                return;
                            case 6:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 17);
                                return;
                            case 7:
                                main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 18);
                                return;
                            case 8:
                                break;
                            default:
                                return;
                        }
                        main.cgw.feldwert_setzen(biso_tab_parcours, "parcourszeit", 20);
                    }
                }
            }
        }
    }
}
