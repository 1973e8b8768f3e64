/*
 * Event handlers of the parcours editor form P react to selection changes in the Prüfung, Parcours
 * and Element binding sources and show or hide input fields according to the test type in
 * pruef_art. They also let the user draw, edit, delete, export and re-import a parcours outline on
 * the GIS layer "Platz". Selection changes run through HI, which filters the element source by the
 * parcours guid and keeps the last chosen guid in guid_id_parcours_aktuell to detect a real
 * change. Several fields are shared between handlers: EI raises automatische_navigation_aktiv so
 * that HI skips its work, FI and OI both set edit_layer, and ZI writes C.inputboxinhalt, which WI
 * parses back. While one outline checkbox is active, it disables the other outline controls.
 */
namespace A {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using Devart.Data.Universal;
    using C1.Win.CybeLor;
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.WinForms;
    using C1.Win.GaldaTia;
    using System.Linq;
    using C1.Win.C1Input;
    using C1.Win.C1Tile;
    using C1.Win.C1Command;

    #region Form P
    public sealed partial class P : System.Windows.Forms.Form {  // Parcourseditor

        /// <summary>
        /// Runs the selection logic only while automatische_navigation_aktiv is false; with the
        /// flag set it does nothing, not even the closing T and I(true) calls. A Prüfung position
        /// of 0 counts as no selection. So does a parcours position of 0 or an empty parcours
        /// source, and both cases reset the grid, titles, buttons, element filter and
        /// guid_id_parcours_aktuell.
        /// </summary>
        private void HI(object sender, EventArgs e) {

            if (!automatische_navigation_aktiv) {
                if (biso_tab_pruefung.Position > 0) {
                    if (biso_tab_parcours.Position > 0 && biso_tab_parcours.Count > 0) {
                        DataRowView pruefung = GH.Y(global::A.C.cgw, biso_tab_pruefung);
                        DataRowView parcours = GH.Y(global::A.C.cgw, biso_tab_parcours);

                        // Filters the parcours grid by the one-based position: position 3 gives
                        // "id_parcours = '4'". Only the first format argument appears in the
                        // filter.
                        CZ.Y(galdaTia_parcours, string.Format("id_parcours = '{0}'", biso_tab_parcours.Position + 1, biso_tab_parcours.Count));

                        this.c1OutPage_parcours.Text = "Parcours " + parcours["parcs_nummer"];
                        b_parcours_loeschen.Enabled = true;
                        b_parcours_ok.Enabled = true;

                        // If GQ.Y returns false for the guid, the element list is filtered to this
                        // parcours; otherwise it gets the same fixed filter value used by the
                        // branches without a selected parcours.
                        if (!GQ.Y(global::A.C.cgw, parcours["guid_id_parcours"])) {
                            biso_tab_element.Filter = "guid_id_parcours = '" + parcours["guid_id_parcours"] + "'";
                        } else {
                            biso_tab_element.Filter = "guid_id_parcours = 'lkha87hpek0ha'";
                        }

                        // The field layout changes only in edit mode; in other modes the controls
                        // keep the visibility they already had.
                        if (global::A.C.modus == "edit") {
                            // Trimmed and lowercased, so " A " takes the same branch as "a".
                            string pruefungsart = Convert.ToString(pruefung["pruef_art"]).Trim().ToLower();

                            if (pruefungsart == "a" || pruefungsart == "e" || pruefungsart == "p" || pruefungsart == "l") {
                                // Only this branch calls R and shows txt_parcours_spruenge, whose
                                // visibility CI and EI later test before calling R again.
                                R(Convert.ToString(parcours["guid_id_parcours"]));
                                this.groupBox2.Show();
                                this.groupBox1.Text = "Parcoursdaten";

                                // From branch to branch the field panel moves down by another 42
                                // pixels (0, 42, 84, 126) as fewer fields stay visible.
                                panel_parcours_felder.Top = 0;

                                this.b_zeit_ausrechnen.Show();
                                this.c1Label14.Show();
                                this.c1Combo_parcours_tempo.Show();
                                this.txt_parcours_tempo.Show();
                                this.lbl_parcours_spruenge.Show();         // Springen
                                this.txt_parcours_spruenge.Show();
                                this.c1Label10.Show();           // Mindest-Soll
                                this.txt_parcours_minzeit_sec.Show();
                                this.c1Label8.Show();           // Höchstzeit
                                this.txt_parcours_maxzeit_sec.Show();
                                this.c1Label11.Show();           // Anzahl Hindernisse
                                this.txt_parcours_anzahl_hindernisse.Show();
                                this.c1Label6.Show();           // Anzahl Kombinationen
                                this.txt_parcours_anzahl_kombinationen.Show();
                            } else if (pruefungsart == "d") {
                                this.groupBox2.Hide();
                                this.groupBox1.Text = string.Empty;

                                panel_parcours_felder.Top = 42;

                                this.b_zeit_ausrechnen.Show();
                                this.c1Label14.Show();
                                this.c1Combo_parcours_tempo.Show();
                                this.txt_parcours_tempo.Show();
                                this.lbl_parcours_spruenge.Hide();         // Springen
                                this.txt_parcours_spruenge.Hide();
                                this.c1Label10.Show();           // Mindest-Soll
                                this.txt_parcours_minzeit_sec.Show();
                                this.c1Label8.Hide();           // Höchstzeit
                                this.txt_parcours_maxzeit_sec.Hide();
                                this.c1Label11.Hide();           // Anzahl Hindernisse
                                this.txt_parcours_anzahl_hindernisse.Hide();
                                this.c1Label6.Hide();           // Anzahl Kombinationen
                                this.txt_parcours_anzahl_kombinationen.Hide();
                            } else if (pruefungsart == "r") {
                                this.groupBox2.Hide();
                                this.groupBox1.Text = string.Empty;

                                panel_parcours_felder.Top = 84;

                                this.b_zeit_ausrechnen.Hide();
                                this.c1Label14.Hide();
                                this.c1Combo_parcours_tempo.Hide();
                                this.txt_parcours_tempo.Hide();
                                this.lbl_parcours_spruenge.Hide();         // Springen
                                this.txt_parcours_spruenge.Hide();
                                this.c1Label10.Hide();           // Mindest-Soll
                                this.txt_parcours_minzeit_sec.Hide();
                                this.c1Label8.Hide();           // Höchstzeit
                                this.txt_parcours_maxzeit_sec.Hide();
                                this.c1Label11.Hide();           // Anzahl Hindernisse
                                this.txt_parcours_anzahl_hindernisse.Hide();
                                this.c1Label6.Hide();           // Anzahl Kombinationen
                                this.txt_parcours_anzahl_kombinationen.Hide();
                            } else {
                                this.groupBox2.Hide();
                                this.groupBox1.Text = "Parcoursdaten";

                                panel_parcours_felder.Top = 126;

                                this.b_zeit_ausrechnen.Hide();
                                this.c1Label14.Hide();
                                this.c1Combo_parcours_tempo.Hide();
                                this.txt_parcours_tempo.Hide();
                                this.lbl_parcours_spruenge.Hide();         // Springen
                                this.txt_parcours_spruenge.Hide();
                                this.c1Label10.Hide();           // Mindest-Soll
                                this.txt_parcours_minzeit_sec.Hide();
                                this.c1Label8.Hide();           // Höchstzeit
                                this.txt_parcours_maxzeit_sec.Hide();
                                this.c1Label11.Hide();           // Anzahl Hindernisse
                                this.txt_parcours_anzahl_hindernisse.Hide();
                                this.c1Label6.Hide();           // Anzahl Kombinationen
                                this.txt_parcours_anzahl_kombinationen.Hide();
                            }
                        }

                        // Looks for an open form of type J; if none is open, nothing is sent.
                        J verbunden = Application.OpenForms.OfType<J>().FirstOrDefault();
                        if (verbunden != null) {
                            if (c1OutBar1.SelectedIndex == 0) {
                                if (verbunden.check_verbunden.Checked) {
                                    // The parts are joined without separators: number 12,
                                    // Abteilung 2 and guid g give "Prüfung:12Abt.:2Parcours:g".
                                    // Sent only while the first outbar page is selected and the J
                                    // form's check_verbunden box is ticked.
                                    verbunden.Y("Prüfung:" + Convert.ToString(pruefung["pruef_nummer"]) + "Abt.:" + Convert.ToString(pruefung["pruef_abteil"]) + "Parcours:" + Convert.ToString(parcours["guid_id_parcours"]));
                                }
                            }
                        }

                        // Compared before guid_id_parcours_aktuell is updated below, so this reset
                        // block runs only for a different parcours. Reselecting the same parcours
                        // keeps the markings and the GIS editor state.
                        if (this.guid_id_parcours_aktuell != Convert.ToString(parcours["guid_id_parcours"])) {
                            // anderer Parcours gewählt => Layer neu darstellen
                            check_parcours_umriss_bearbeiten.Enabled = true;
                            check_parcours_umriss_zeichnen.Enabled = true;
                            b_parcours_platzdaten_kopieren.Enabled = true;
                            b_parcours_platzdaten_einfuegen.Enabled = true;

                            this.liste_guid_elemente_markiert.Clear();

                            M();

                            this.IK(null, null);

                            if (GIS.Items.Count > 0) {

                                // An open editor session is ended before I(false) and B run, so a
                                // shape being edited is not carried across a parcours change.
                                if (GIS.Editor.CurrentShape != null) {
                                    if (GIS.Editor.InEdit) {
                                        GIS.Editor.EndEdit();
                                    }
                                }

                                I(false);
                                B(null, null);
                            }
                        }

                        // Must stay after the comparison above; if it came first, the change test
                        // could never be true.
                        guid_id_parcours_aktuell = Convert.ToString(parcours["guid_id_parcours"]);
                    } else {
                        // "1=2" matches no row, so the parcours grid is left empty.
                        CZ.Y(galdaTia_parcours, "1=2");

                        this.c1OutPage_parcours.Text = "Parcours";
                        this.c1OutPage_elementliste.Text = "Liste der Elemente des aktuell gewählten Parcours";
                        b_parcours_loeschen.Enabled = false;
                        b_parcours_ok.Enabled = false;
                        biso_tab_element.Filter = "guid_id_parcours = 'lkha87hpek0ha'";

                        this.liste_guid_elemente_markiert.Clear();

                        M();

                        // Emptied so that the next real selection differs from it and runs the
                        // reset block in the first branch.
                        guid_id_parcours_aktuell = string.Empty;

                        this.IK(null, null);

                        if (GIS.Items.Count > 0) {

                            if (GIS.Editor.CurrentShape != null) {
                                if (GIS.Editor.InEdit) {
                                    GIS.Editor.EndEdit();
                                }
                            }

                            I(false);

                            B(null, null);
                        }
                    }
                } else {
                    // Same reset as the branch above, here because no Prüfung is selected.
                    CZ.Y(galdaTia_parcours, "1=2");

                    this.c1OutPage_parcours.Text = "Parcours";
                    this.c1OutPage_elementliste.Text = "Liste der Elemente des aktuell gewählten Parcours";
                    b_parcours_loeschen.Enabled = false;
                    b_parcours_ok.Enabled = false;
                    biso_tab_element.Filter = "guid_id_parcours = 'lkha87hpek0ha'";

                    this.liste_guid_elemente_markiert.Clear();

                    M();

                    guid_id_parcours_aktuell = string.Empty;

                    this.IK(null, null);

                    if (GIS.Items.Count > 0) {

                        if (GIS.Editor.CurrentShape != null) {
                            if (GIS.Editor.InEdit) {
                                GIS.Editor.EndEdit();
                            }
                        }

                        I(false);

                        B(null, null);
                    }
                }

                // Runs after every branch above, but only while the navigation flag is off.
                T("Parcoursauswahl", string.Empty);

                I(true);     // Status aktualisieren
            }
        }

        /// <summary>
        /// Shows the Platzdaten panel at a fixed place and calls DoEvents so the panel is painted
        /// before the S animation call. Enables outline editing afterwards.
        /// </summary>
        private void MI(object sender, EventArgs e) {

            this.panel_parcours_platz.Location = new Point(3, 34);
            this.panel_parcours_platz.Top = 34;

            this.panel_parcours_platz.Show();

            Application.DoEvents();

            S animation = new S();
            animation.Y(this.panel_parcours_platz, "Platzdaten bearbeiten", 840, 370, 6);

            check_parcours_umriss_bearbeiten.Enabled = true;
        }

        /// <summary>
        /// Makes the same animation call as MI, then hides the panel, lets it repaint and calls AP;
        /// TI only forwards here.
        /// </summary>
        private void LI(object sender, EventArgs e) {
            S animation = new S();
            animation.Y(this.panel_parcours_platz, "Platzdaten bearbeiten", 840, 370, 6);

            this.panel_parcours_platz.Hide();

            Application.DoEvents();

            this.AP(null, null);
        }

        private void TI(object sender, EventArgs e) {
            this.LI(null, null);
        }

        /// <summary>
        /// Handler for drawing a new outline. It proceeds only with a selected parcours (position
        /// above 0, non-empty source); otherwise it unticks its box again.
        /// </summary>
        private void FI(object sender, EventArgs e) {
            if (biso_tab_parcours.Position > 0) {
                if (biso_tab_parcours.Count > 0) {
                    if (check_parcours_umriss_zeichnen.Checked) {
                        check_parcours_umriss_bearbeiten.Enabled = false;
                        b_parcours_platzdaten_kopieren.Enabled = false;
                        b_parcours_platzdaten_einfuegen.Enabled = false;
                        b_parcours_umriss_loeschen.Enabled = false;

                        // The controls for editing, copying, pasting and deleting the outline are
                        // disabled above and stay so until other code enables them again.
                        liste_guid_elemente_markiert.Clear();

                        M();

                        // JI clears the stored outline first, so drawing starts with an empty
                        // parcs_umriss. The T call below comes after JI, so its title replaces the
                        // one JI sets.
                        this.JI(null, null);

                        check_parcours_umriss_zeichnen.Checked = true;
                        this.check_parcours_umriss_zeichnen.Update();

                        T("Parcoursumriss zeichnen", "Kopie des Parcoursumrisses zwecks Bearbeitung.");

                        GIS.Editor.SnapLayer = null;
                        GIS.Editor.SnapToTopology = false;
                        // Uses AfterActivePoint with no snap layer and topology snapping off; OI
                        // uses NearestPoint when editing an existing outline.
                        GIS.Editor.Mode = DRAROVEL_EditorMode.AfterActivePoint;
                        GIS.Editor.SnapMargin = 10;

                        // edit_layer is shared with OI, whose save branch needs it to be the Platz
                        // layer.
                        edit_layer = (DRAROVEL_Layer)GIS.Get("Platz");
                        edit_layer.Active = true;
                        GIS.Mode = DRAROVEL_ViewerMode.Edit;  // ohne diese Zeile kann der User keinen Polygon erstellen
                    } else {
                        T("Parcoursumriss zeichnen", string.Empty);
                    }
                } else {
                    check_parcours_umriss_zeichnen.Checked = false;
                    this.check_parcours_umriss_zeichnen.Update();
                }
            } else {
                check_parcours_umriss_zeichnen.Checked = false;
                this.check_parcours_umriss_zeichnen.Update();
            }

            this.GIS.Refresh();
        }

        /// <summary>
        /// Handler for editing the existing outline. Ticking starts an editor session on the Platz
        /// polygon; unticking writes the edited polygon back to parcs_umriss as WKT and ends the
        /// session.
        /// </summary>
        private void OI(object sender, EventArgs e) {
            if ((biso_tab_parcours.Position > 0) && (biso_tab_parcours.Count > 0)) {
                if (check_parcours_umriss_bearbeiten.Checked) {
                    check_parcours_umriss_bearbeiten.Update();

                    liste_guid_elemente_markiert.Clear();

                    M();       // löscht alle Markierungen

                    T("Parcoursumriss bearbeiten", "Um den Parcoursumriss anzupassen, drücken Sie den Knopf, um im Parcourseditor alle in der Prüfung stehenden Elemente in den Bagbereich der Elementliste zu ziehen. Auf die gleiche Weise können Sie alle eventuell neu erstellte Elemente im Parcourseditor aus dem Bagbereich des Parcourseditors in die Prüfung holen.");

                    check_parcours_umriss_zeichnen.Enabled = false;
                    b_parcours_platzdaten_kopieren.Enabled = false;
                    b_parcours_platzdaten_einfuegen.Enabled = false;
                    b_parcours_umriss_loeschen.Enabled = false;

                    ((DRAROVEL_LayerVector)GIS.Get("Platz")).Params.Labels.Value = "Parcoursplaner";
                    this.GIS.Refresh();

                    // If Z.Y returns null, no edit session starts, and the other outline controls
                    // stay disabled until the box is unticked.
                    DRAROVEL_Shape umriss = global::A.Z.Y(DRAROVEL_ShapeType.Polygon, (DRAROVEL_LayerVector)GIS.Get("Platz"));

                    if (umriss != null) {
                        edit_layer = (DRAROVEL_Layer)GIS.Get("Platz");
                        edit_layer.Active = true;

                        GIS.Editor.StartEdit(umriss, 0);

                        GIS.Editor.SnapLayer = null;
                        GIS.Editor.SnapToTopology = false;
                        GIS.Editor.Mode = DRAROVEL_EditorMode.NearestPoint;
                        GIS.Editor.SnapMargin = 10;

                        GIS.Mode = DRAROVEL_ViewerMode.Edit;

                        GIS.Focus();
                    }
                } else {
                    if (edit_layer != null) {
                        // Saves only if the active edit layer is still the Platz layer and the
                        // editor holds a shape; otherwise only the controls below are enabled
                        // again.
                        if (edit_layer.Name == GIS.Get("Platz").Name && GIS.Editor.CurrentShape != null) {

                            DRAROVEL_ShapePolygon sh = (DRAROVEL_ShapePolygon)GIS.Editor.CurrentShape;

                            // The WKT is written and committed with EndEdit on the binding source
                            // before the editor session ends and the shape is disposed.
                            DM.Y(global::A.C.cgw, biso_tab_parcours, "parcs_umriss", sh.ExportToWKT());

                            biso_tab_parcours.EndEdit();

                            GIS.Editor.EndEdit();

                            sh.Dispose();

                            edit_layer.Dispose();
                            // Set to null so that a later untick without a new session does not
                            // save again.
                            edit_layer = null;

                            G(null, null);

                            ((DRAROVEL_LayerVector)GIS.Get("Platz")).Params.Labels.Value = "Platz";

                            I(false);
                        }
                    }

                    check_parcours_umriss_zeichnen.Enabled = true;
                    b_parcours_platzdaten_kopieren.Enabled = true;
                    b_parcours_platzdaten_einfuegen.Enabled = true;
                    b_parcours_umriss_loeschen.Enabled = true;

                    T("Parcoursumriss bearbeiten", string.Empty);
                }
            } else {
                check_parcours_umriss_bearbeiten.Checked = false;
                this.check_parcours_umriss_bearbeiten.Update();
            }

            this.GIS.Refresh();
        }

        /// <summary>
        /// Clears parcs_umriss of the selected parcours and commits it; FI calls this before a new
        /// outline is drawn.
        /// </summary>
        private void JI(object sender, EventArgs e) {

            T("Umriss des Parcours löschen", string.Empty);

            if (biso_tab_parcours.Position > 0) {
                if (biso_tab_parcours.Count > 0) {

                    SZ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_umriss");
                    biso_tab_parcours.EndEdit();

                    d(true);
                    I(false);     // Status aktualisieren
                }
            }

            this.GIS.Refresh();
        }

        /// <summary>
        /// Writes both speeds and the outline of the selected parcours into C.inputboxinhalt in the
        /// layout that WI reads back. Without a selected parcours the text is left unchanged.
        /// </summary>
        private void ZI(object sender, EventArgs e) {
            if (biso_tab_parcours.Position > 0) {
                if (biso_tab_parcours.Count > 0) {
                    // This prefix is nine characters long. WI checks for it and strips it with
                    // Substring(9).
                    global::A.C.inputboxinhalt = "1;250 400";

                    float tempo;
                    if (OQ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_schritt") != null) {
                        string bisher = global::A.C.inputboxinhalt;
                        tempo = Convert.ToSingle(OQ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_schritt"));
                        // Each speed has two decimals (decimal separator from the current culture)
                        // and ends in ';'. With Schritt 3.5, no Trab and outline P the text
                        // becomes "1;250 4003.50;nichts eingetragen; P".
                        global::A.C.inputboxinhalt = bisher + tempo.ToString("0.00") + ";";
                    } else {
                        // A missing speed is written as text. WI then clears the speed instead of
                        // converting it back into a number.
                        global::A.C.inputboxinhalt = global::A.C.inputboxinhalt + "nichts eingetragen; ";
                    }
                    if (OQ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_trab") != null) {
                        string bisher = global::A.C.inputboxinhalt;
                        tempo = Convert.ToSingle(OQ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_trab"));
                        global::A.C.inputboxinhalt = bisher + tempo.ToString("0.00") + ";";
                    } else {
                        global::A.C.inputboxinhalt = global::A.C.inputboxinhalt + "nichts eingetragen; ";
                    }
                    // The outline comes last and has no closing ';', so WI takes everything after
                    // the second ';' as the outline.
                    if (OQ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_umriss") != null) {
                        global::A.C.inputboxinhalt = global::A.C.inputboxinhalt + OQ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_umriss").ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Parses text in the layout ZI writes: the prefix at the start, then two fields each
        /// closed by ';', then the outline text.
        /// </summary>
        private void WI(object sender, EventArgs e) {
            if (biso_tab_parcours.Position > 0) {
                if (biso_tab_parcours.Count > 0) {
                    // Text without the prefix changes nothing in the record and only shows a
                    // message.
                    if (global::A.C.inputboxinhalt.Contains("1;250 400")) {
                        // Worked trace for "1;250 4003.50;nichts eingetragen; P": this leaves
                        // "3.50;nichts eingetragen; P", "3.50" is stored as Schritt, the Trab
                        // field fails to parse, and " P" becomes the outline.
                        string strContent = global::A.C.inputboxinhalt.Substring(9);
                        double tempo_wert;
                        if (double.TryParse(strContent.Substring(0, strContent.IndexOf(";")), out tempo_wert)) {
                            DM.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_schritt", tempo_wert);
                        } else {
                            SZ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_schritt");
                        }

                        strContent = strContent.Substring(strContent.IndexOf(";") + 1);
                        if (double.TryParse(strContent.Substring(0, strContent.IndexOf(";")), out tempo_wert)) {
                            DM.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_trab", tempo_wert);
                        } else {
                            SZ.Y(global::A.C.cgw, biso_tab_parcours, "parcs_tempo_trab");
                        }

                        strContent = strContent.Substring(strContent.IndexOf(";") + 1);
                        // The remaining text is passed to DM.Y as is, whether it is empty or not.
                        DM.Y(global::A.C.cgw, biso_tab_parcours, "parcs_umriss", strContent);

                        // The commit comes before I(false) and B, so these run on the updated
                        // record.
                        biso_tab_parcours.EndEdit();

                        I(false);

                        B(null, null);
                    } else {
                        global::A.GI.Y("Änderung der Parcours-Geschwindigkeiten unterdrückt", "Die Dateninhalte sind Ihnen fremd, weswegen die etwaigen von Ihnen gewünschten Geschwindigkeiten nicht in die Datenbank eingetragen wurden.", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    }
                }
            }

            this.GIS.Refresh();
        }

        /// <summary>
        /// Opens the panel for new elements. In edit mode the key panels depend on pruef_art, read
        /// here without the Trim and ToLower that HI applies; in new mode only the driving panel is
        /// shown.
        /// </summary>
        private void SI(object sender, EventArgs e) {
            if (biso_tab_parcours.Position > 0) {
                if (biso_tab_parcours.Count > 0) {
                    string modus = global::A.C.modus;

                    if (modus == "edit") {
                        string pruefungsart = Convert.ToString(OQ.Y(global::A.C.cgw, biso_tab_pruefung, "pruef_art"));

                        // Types l, s, k and g share the jumping panel, while w and t get their
                        // own. With any other type the key panels stay as they were, yet
                        // panel_neue_elemente is still shown.
                        if (pruefungsart == "l" || pruefungsart == "s" || pruefungsart == "k" || pruefungsart == "g") {
                            panel_reiten_tasten_springreiten.Show();
                            panel_we.Hide();
                            panel_we2.Hide();
                            panel_reiten_tasten_western.Hide();
                            // panel_reiten_tasten_sonder_we moves down 42 pixels per branch (0,
                            // 42, 84), in step with the panels shown above it.
                            panel_reiten_tasten_sonder_we.Top = 0;
                        } else if (pruefungsart == "w") {
                            panel_reiten_tasten_springreiten.Hide();
                            panel_we.Hide();
                            panel_we2.Hide();
                            panel_reiten_tasten_western.Show();
                            panel_reiten_tasten_sonder_we.Top = 42;
                        } else if (pruefungsart == "t") {
                            panel_reiten_tasten_springreiten.Hide();
                            panel_we.Show();
                            panel_we2.Show();
                            panel_reiten_tasten_western.Hide();
                            panel_reiten_tasten_sonder_we.Top = 84;
                        }

                        panel_neue_elemente.Location = new Point(3, 34);
                        panel_neue_elemente.Visible = true;
                    } else if (modus == "new") {
                        panel_neue_elemente_fahren.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the current element and then selects the row before it, so deleting at position
        /// 4 leaves position 3. At position 0 nothing is removed, but IK still runs and the outbar
        /// still switches to page 1.
        /// </summary>
        private void CI(object sender, EventArgs e) {
            if (biso_tab_element.Position > 0) {
                int position = biso_tab_element.Position;
                biso_tab_element.RemoveCurrent();

                // this.Y and d(true) run right after the removal, before the markings are cleared
                // and the status is refreshed.
                this.Y(biso_tab_element);

                d(true);

                liste_guid_elemente_markiert.Clear();

                M();  // löscht alle Markierungen in Gis

                I(false);     // Status aktualisieren

                GIS.Refresh();

                // txt_parcours_spruenge is visible only after HI's a/e/p/l branch, so R is
                // recalculated only for those test types.
                if (txt_parcours_spruenge.Visible) {
                    R(Convert.ToString(OQ.Y(global::A.C.cgw, biso_tab_parcours, "guid_id_parcours")));
                }

                if (position > 0) biso_tab_element.Position = position - 1;
            }

            this.IK(null, null);

            c1OutBar1.SelectedIndex = 1;
        }

        /// <summary>
        /// Commits the current element. Element_ID is read before EndEdit so that HH.Y can be
        /// called with it afterwards.
        /// </summary>
        private void EI(object sender, EventArgs e) {
            if (biso_tab_element.Position > 0) {
                string element_id = Convert.ToString(OQ.Y(global::A.C.cgw, biso_tab_element, "Element_ID"));

                biso_tab_element.EndEdit();
                d(true);

                // While this flag is true, HI returns at once, so any HI run caused during the
                // HH.Y call skips the parcours selection logic. It must be reset right after HH.Y;
                // left true, HI would ignore every later selection change.
                automatische_navigation_aktiv = true;
                HH.Y(global::A.C.cgw, biso_tab_element, "Element_ID", element_id);
                automatische_navigation_aktiv = false;

                if (txt_parcours_spruenge.Visible) {
                    R(Convert.ToString(OQ.Y(global::A.C.cgw, biso_tab_parcours, "guid_id_parcours")));
                }

                this.IK(null, null);

                I(false);     // Status aktualisieren
            }
        }

        /// <summary>
        /// Delete and OK are enabled only when a tournament, a parcours and an element each have a
        /// position above 0.
        /// </summary>
        private void I(object sender, PaintEventArgs e) {
            // Logik der Knöpfe in Abhängigkeit davon, welches Turnier, welcher Parcours und welches Element ausgewählt wurde

            if (biso_tab_turnier.Position > 0) {
                if (biso_tab_parcours.Position > 0) {
                    b_element_neu.Enabled = true;

                    if (biso_tab_element.Position > 0) {
                        this.b_element_loeschen.Enabled = true;
                        b_element_ok.Enabled = true;
                    } else {
                        this.b_element_loeschen.Enabled = false;
                        b_element_ok.Enabled = false;
                    }
                } else {
                    this.b_element_loeschen.Enabled = false;
                    b_element_ok.Enabled = false;
                }
            } else {
                this.b_element_loeschen.Enabled = false;
                b_element_ok.Enabled = false;
            }
        }

        private void XI(object sender, EventArgs e) {
            I(null, null);
        }

        private void VI(object sender, EventArgs e) {
            combo_elementart.Enabled = false;
        }
    }
    #endregion Form P
}
