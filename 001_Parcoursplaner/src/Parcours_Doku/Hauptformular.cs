/*
 * Handles the main form's option, theme and record-navigation events. Most option handlers follow
 * one pattern: call changed(), write the control's state through Einstellungen.Speichern under the
 * shared first key Texte.Get(2105), then call changed(flag) to close the change. Tournament rows
 * in biso_tab_turnier and test rows in biso_tab_pruefung are added, committed or removed here and
 * then found again by their GUID column. During those moves automatische_navigation_aktiv is set,
 * and galdaTia_turniere_RowColChange returns at once while it is true. RowColChange re-filters the
 * test lists to the current tournament, updates captions and then calls
 * c1OutBar1_AfterOutlookBarTabChanged.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using C1.Win.C1Input;
using C1.Win.C1Command;
using C1.Win.CybeLor;
using C1.Win.GaldaTia;
using C1.Win.C1FlexGrid;
using C1.Win.BeldaTor;
using C1.Win.C1Themes;
using ControlLibWinF;
using Devart.Data.Universal;


namespace Parcours_Doku
{
    public sealed partial class Hauptformular : System.Windows.Forms.Form
    {

        #region CONFIGURATION SICHTBARKEIT UND EINGABEWERTE ELEMENTE



        /// <summary>
        /// Sets the global mode and rewrites the window title. If the title already holds the
        /// marker text, Substring keeps the part that starts at a Werte index and runs for as many
        /// characters as the marker's position, then adds one suffix. Otherwise the other suffix is
        /// appended to the whole title. It then sets grid column visibility and shows or hides the
        /// option and test-detail controls.
        /// </summary>
        private void initKonfigurationSichtbarkeitUndEingabewerteElemente()
        {
            Globals.modus = Texte.Get(3131);

            if (Text.Contains(Texte.Get(21119)))
            {
                Text = Text.Substring(Werte.Int(4544), Text.IndexOf(Texte.Get(21119))) + Texte.Get(21272);
            }
            else
            {
                Text = Text + Texte.Get(21313);
            }
            // Whether each of these two grid columns shows depends only on a Werte flag being
            // non-zero, not on any data.
            galdaTia_elemente.Splits[Werte.Int(4548)].DisplayColumns[Werte.Int(4552)].Visible = Werte.Int(4556) != 0;
            galdaTia_elemente.Splits[Werte.Int(4560)].DisplayColumns[Werte.Int(4564)].Visible = Werte.Int(4568) != 0;

            check_reitweg_anzeigen.Show();
            check_hindernistabelle_einbeziehen.Show();
            lbl_pruefung_hoehe.Show();
            txt_hoehe.Show();

            lbl_pruefung_fei_rg.Hide();
            txt_pruefung_fei_rg.Hide();

            c1Label31.Show();
            c1Combo_regelwerk.Show();

            // The null sender makes the rule handler only adjust visibility: its write-back of the
            // rule field needs a non-null sender. It also does nothing when there are no test rows
            // or the test position is not above its threshold.
            c1Combo_pruefungsklasse_SelectedValueChanged(null, null);


            // These four Hide calls run after the rule handler, so they override any Show it made
            // on the same controls. The height label and field stay as the handler left them.
            lbl_regelwerk_nr.Hide();
            txt_lpo_paragraph.Hide();
            txt_pruefung_richtverfahren.Hide();
            lbl_richtverfahren.Hide();


            // The group box heights and caption come from Werte and Texte entries, so the layout
            // for this mode is set by those tables, not by the designer.
            groupBox1.Height = Werte.Int(4572);
            groupBox1.Text = Texte.Get(21374);
            groupBox2.Height = Werte.Int(4576);

            c1Label6.Show();


            txt_parcours_anzahl_kombinationen.Show();
            lbl_parcours_spruenge.Show();
            txt_parcours_spruenge.Show();

            c1Label16.Text = Texte.Get(21389);

            
            c1Label27.Hide();
            c1Label32.Hide();
            c1Label33.Hide();
            txt_parcours_hindernisbreite.Hide();
            txt_parcours_hindernisfehler.Hide();
            txt_parcours_zuschlag.Hide();
                
            lbl_ueberhoehung_hindernisbreite.Show();
            txt_ueberhoehung_hindernisbreite.Show();
            c1Combo_ueberhoehung_hindernisbreite.Show();
        }





        #endregion

        #region Menüstile

        /// <summary>
        /// Acts only when the light radio is still checked, so clicking dark while dark is already
        /// active does nothing. It also requires the outlook bar to be on the tab index from Werte.
        /// It saves the setting first and then applies the theme.
        /// </summary>
        private void radio_menuestil_dunkel_Click(object sender, EventArgs e)
        {
            if (radio_menuestil_hell.Checked)
            {
                if (c1OutBar1.SelectedIndex == Werte.Int(4580))
                {
                    // Both theme handlers save under the same setting key, Texte.Get(21463). Only
                    // the stored value differs.
                    Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(21410), Texte.Get(21463));
                    onl_themewechsel(Texte.Get(16610));
                }
            }
        }

        /// <summary>
        /// Mirror of the dark handler: it acts only when dark is currently checked and the same tab
        /// is selected. It stores the other value under the shared key and applies the other theme.
        /// </summary>
        private void radio_menuestil_hell_Click(object sender, EventArgs e)
        {
            if (radio_menuestil_dunkel.Checked)
            {
                if (c1OutBar1.SelectedIndex == Werte.Int(4584))
                {
                    int r2 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(21504), Texte.Get(21463));
                    onl_themewechsel(Texte.Get(16569));
                }
            }
        }

        /// <summary>
        /// Stores the theme name in Globals so other code can read it, then applies it to each
        /// listed control in turn. Controls that are not listed here keep their current theme.
        /// </summary>
        private void onl_themewechsel(string farbthema)
        {
            Globals.c1themenname = farbthema;

            c1ThemeController1.SetTheme(c1ToolBar1, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1OutBar1, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1ContextMenu_drucken, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1ContextMenu_extras, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1ContextMenu_gis, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1ContextMenu_grid_pruefungen, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1ContextMenu_grid_elemente, Globals.c1themenname);
            c1ThemeController1.SetTheme(c1ContextMenu_grid_parcours, Globals.c1themenname);
            c1ThemeController1.SetTheme(panel_fusszeile, Globals.c1themenname);
            c1ThemeController1.SetTheme(lbl_zeigerkoordinaten, Globals.c1themenname);
            c1ThemeController1.SetTheme(lbl_kartenmassstab, Globals.c1themenname);

        }


        #endregion

        #region Überhöhung ändern

        #region combo

        /// <summary>
        /// The enabled state comes only from a Werte flag. The combo's own checked state is not
        /// read.
        /// </summary>
        private void c1Combo_ueberhoehung_hindernisbreite_CheckedChanged(object sender, EventArgs e)
        {
            c1Combo_ueberhoehung_hindernisbreite.Enabled = Werte.Int(4588) != 0;
        }

        /// <summary>
        /// When the combo is left, the current skalierungsfaktor is mapped back to a combo index.
        /// This keeps the displayed choice in step with the factor held in the field.
        /// </summary>
        private void c1Combo_ueberhoehung_hindernisbreite_onExit(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Invariant culture fixes the decimal separator, so the text comparisons below do not
            // depend on the user's locale.
            string faktor = skalierungsfaktor.ToString(CultureInfo.InvariantCulture);

            // For factor texts of this length, one character is taken, an offset from Werte is
            // subtracted from its code, and the result picks index 0 to 3. Any other result falls
            // through to the fallback at the end.
            if (faktor.Length == Werte.Int(4592))
            {
                switch (faktor[Werte.Int(4600)] - Werte.Int(4604))
                {
                    case 0:
                        c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4616);
                        return;
                    case 1:
                        c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4624);
                        return;
                    case 2:
                        c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4632);
                        return;
                    case 3:
                        c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4640);
                        return;
                }
            }
            else if (faktor.Length == Werte.Int(4596))
            {
                if (faktor == Texte.Get(16649))
                {
                    c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4620);
                    return;
                }
                if (faktor == Texte.Get(16659))
                {
                    c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4628);
                    return;
                }
                if (faktor == Texte.Get(21559))
                {
                    c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4636);
                    return;
                }
            }
            // Fallback index for any factor the checks above do not match, including both lengths
            // with unmatched content.
            c1Combo_ueberhoehung_hindernisbreite.SelectedIndex = Werte.Int(4644);
        }

        /// <summary>
        /// Reacts only when the index is above the Werte threshold. For indexes 0 to 4 it sets
        /// skalierungsfaktor and the display text, and stores a per-index value under key
        /// Texte.Get(20866). An index above 4 still gets the changed() and changed(flag) pair but
        /// nothing else.
        /// </summary>
        private void c1Combo_ueberhoehung_hindernisbreite_SelectedValueChanged(object sender, EventArgs e)
        {
            if (c1Combo_ueberhoehung_hindernisbreite.SelectedIndex > Werte.Int(4648))
            {
                // Opens the change before the field is written. The closing changed(flag) after
                // the switch runs for every index that passes the threshold.
                changed();

                switch (c1Combo_ueberhoehung_hindernisbreite.SelectedIndex)
                {
                    case 0:
                        {
                            // This factor must match what the exit handler maps back to index 0,
                            // or the combo will jump to another entry when focus leaves it.
                            skalierungsfaktor = Werte.Double(4652);
                            txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_1;

                            int r29 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(20866));
                        }
                        break;
                    case 1:
                        {
                            skalierungsfaktor = Werte.Double(4660);
                            txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_15;

                            int r28 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(21566), Texte.Get(20866));
                        }
                        break;
                    case 2:
                        {
                            skalierungsfaktor = Werte.Double(4668);
                            txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_2;

                            int r27 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(21587), Texte.Get(20866));
                        }
                        break;
                    case 3:
                        {
                            skalierungsfaktor = Werte.Double(4676);
                            txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_25;

                            int r26 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(21604), Texte.Get(20866));
                        }
                        break;
                    case 4:
                        {
                            skalierungsfaktor = Werte.Double(4684);
                            txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_3;

                            int r25 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(21625), Texte.Get(20866));
                        }
                        break;
                }
                changed(Werte.Int(4692) != 0);
            }
        }

        #endregion

        #region drehfeld
        /// <summary>
        /// Marks the form as changed. Nothing is saved on value change.
        /// </summary>
        private void txt_ueberhoehung_hindernisbreite_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }


        #endregion

        #endregion
        #region Schriftgröße Hindernisbeschriftung


        /// <summary>
        /// Saves on focus loss, not on every value change. The size is converted to an int and kept
        /// in groesse_hindernisbeschriftung before it is stored. It is written as text through the
        /// format entry Texte.Get(21642).
        /// </summary>
        private void txt_schriftgroesse_hindernisbeschriftung_LostFocus(object sender, EventArgs e)
        {
            changed();
            groesse_hindernisbeschriftung = Convert.ToInt32(txt_schriftgroesse_hindernisbeschriftung.Value);
            int r23 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), groesse_hindernisbeschriftung), Texte.Get(21663));
            changed(Werte.Int(4696) != 0);
        }

        #endregion
        #region Reitweg anzeigen

        /// <summary>
        /// Same on/off pattern as the other checkboxes: Texte.Get(20849) is stored when checked and
        /// Texte.Get(20945) when unchecked, under this option's key Texte.Get(20962).
        /// </summary>
        private void check_reitweg_anzeigen_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_reitweg_anzeigen.Checked)
            {
                int r21 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(20962));
            }
            else
            {
                int r20 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(20962));
            }
            changed(Werte.Int(4700) != 0);
        }



        #endregion

        #region Hindernisnamen anzeigen


        /// <summary>
        /// Stores the on or off value under key Texte.Get(21744), inside the changed() and
        /// changed(flag) pair.
        /// </summary>
        private void check_hindernisname_anzeigen_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_hindernisname_anzeigen.Checked)
            {
                int r18 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21744));
            }
            else
            {
                int r17 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21744));
            }
            changed(Werte.Int(4704) != 0);
        }


        #endregion

        #region Eigenschaften beschriften

        /// <summary>
        /// Stores the on or off value under key Texte.Get(21795), inside the changed() and
        /// changed(flag) pair.
        /// </summary>
        private void check_eigenschaften_beschriften_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_eigenschaften_beschriften.Checked)
            {
                int r16 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21795));
            }
            else
            {
                int r15 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21795));
            }
            changed(Werte.Int(4708) != 0);
        }

        #endregion

        #region Platzbemassung_anzeigen

        /// <summary>
        /// Stores the on or off value under key Texte.Get(21862), inside the changed() and
        /// changed(flag) pair.
        /// </summary>
        private void check_platzbemassung_anzeigen_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_platzbemassung_anzeigen.Checked)
            {
                int r13 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21862));
            }
            else
            {
                int r12 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21862));
            }
            changed(Werte.Int(4712) != 0);
        }

        #endregion

        #region Maßstabsbalken anzeigen

        /// <summary>
        /// Besides saving the setting, this changes the map at once. Checking adds the scale
        /// display through GisHelfer, and unchecking removes the layer named by Texte.Get(20086).
        /// </summary>
        private void check_massstabbalken_anzeigen_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_massstabbalken_anzeigen.Checked)
            {
                Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21913));
                GisHelfer.MassstabAnzeigen(GIS);
            }
            else
            {
                Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21913));
                GisHelfer.LayerEntfernen(Texte.Get(20086), GIS);
            }
            changed(Werte.Int(4716) != 0);
        }

        #endregion

        #region Hindernistabelle einbeziehen


        /// <summary>
        /// Unlike most toggles, this handler calls only changed() and never the closing
        /// changed(flag), on either path. The checked path returns right after saving.
        /// </summary>
        private void check_hindernistabelle_einbeziehen_CheckedChanged(object sender, EventArgs e)
        {
            changed();
            if (check_hindernistabelle_einbeziehen.Checked)
            {
                int r6 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21064));
                return;
            }
            int r5 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21064));

        }

  
        #endregion

        #region Richtungspfeile anzeigen

        /// <summary>
        /// The global richtungspfeil_anzeigen is set from the checkbox after the save, so code
        /// reading Globals sees the new state before changed(flag) runs.
        /// </summary>
        private void check_richtungspfeile_anzeigen_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_richtungspfeile_anzeigen.Checked)
            {
                Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21964));
            }
            else
            {
                int r4 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21964));
            }
            Globals.richtungspfeil_anzeigen = check_richtungspfeile_anzeigen.Checked;

            changed(Werte.Int(4720) != 0);
        }

        #endregion

        #region Reitlinie drucken

        /// <summary>
        /// Like the obstacle-table option, there is no closing changed(flag) here. The checked
        /// branch returns right after saving.
        /// </summary>
        private void check_reitlinie_drucken_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_reitlinie_drucken.Checked)
            {
                Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(21005));
                return;
            }
            int r3 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(21005));

        }



        #endregion

        #region Koordinaten in der Bauliste


        /// <summary>
        /// Saves under key Texte.Get(22017) and returns early on the checked path. As above, only
        /// changed() is called.
        /// </summary>
        private void check_koordinaten_in_bauliste_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_koordinaten_in_bauliste.Checked)
            {
                int r2 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(22017));
                return;
            }
            Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(22017));

        }


        #endregion


        #region Rasterweite automatisch

        /// <summary>
        /// Besides saving, this sets whether the grid-width field is enabled and sets
        /// Globals.option_rasterweite_automatisch. Both values come from Werte flags, one pair per
        /// branch.
        /// </summary>
        private void check_rasterweite_automatisch_CheckedChanged(object sender, EventArgs e)
        {
            changed();

            if (check_rasterweite_automatisch.Checked)
            {
                int on = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20849), Texte.Get(22086));
                txt_rasterweite.Enabled = Werte.Int(4724) != 0;
                Globals.option_rasterweite_automatisch = Werte.Int(4728) != 0;
            }
            else
            {
                int bjw = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), Texte.Get(20945), Texte.Get(22086));
                txt_rasterweite.Enabled = Werte.Int(4732) != 0;
                Globals.option_rasterweite_automatisch = Werte.Int(4736) != 0;
            }
            changed(Werte.Int(4740) != 0);
        }
        #endregion

        #region standardwert hindernisbreite

        private void txt_hindernisbreite_standard_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }

        /// <summary>
        /// Converts the field value and stores it in Globals before saving it as formatted text.
        /// Any exception is swallowed. A failed conversion leaves both the global and the stored
        /// setting unchanged, but a failed save after the assignment leaves the global updated and
        /// not stored.
        /// </summary>
        private void txt_hindernisbreite_standard_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Globals.option_hindernisbreite_standard = Convert.ToDouble(txt_hindernisbreite_standard.Value);
                int r8 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), Globals.option_hindernisbreite_standard), Texte.Get(22155));

            }
            catch 
            {

            }
        }

        #endregion standardwert hindernisbreite
        #region standardwert platzbreite

        private void txt_platzbreite_standard_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }

        /// <summary>
        /// Same convert, assign and save sequence for the default place width, under key
        /// Texte.Get(22226). Exceptions are swallowed in the same way.
        /// </summary>
        private void txt_platzbreite_standard_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Globals.option_platzbreite_standard = Convert.ToDouble(txt_platzbreite_standard.Value);
                int r7 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), Globals.option_platzbreite_standard), Texte.Get(22226));

            }
            catch 
            {
            }
        }


        #endregion
        #region standardwert platztiefe


        private void txt_platztiefe_standard_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }


        /// <summary>
        /// Same sequence for the default place depth, under key Texte.Get(22289).
        /// </summary>
        private void txt_platztiefe_standard_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Globals.option_platztiefe_standard = Convert.ToDouble(txt_platztiefe_standard.Value);
                Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), Globals.option_platztiefe_standard), Texte.Get(22289));

            }
            catch 
            {
            }
        }



        #endregion
        #region standardwert Verschiebung



        private void txt_schrittweite_verschiebung_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }


        /// <summary>
        /// Same sequence for the move step width, under key Texte.Get(22350).
        /// </summary>
        private void txt_schrittweite_verschiebung_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Globals.option_schrittweite_verschiebung = Convert.ToDouble(txt_schrittweite_verschiebung.Value);
                int r = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), Globals.option_schrittweite_verschiebung), Texte.Get(22350));

            }
            catch 
            {
            }
        }


        #endregion

        #region Parcourschef



        private void txt_parcourschef_name_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }

        /// <summary>
        /// Saves the text as typed, through the same format entry, under key Texte.Get(12170). It
        /// is not copied to any global.
        /// </summary>
        private void txt_parcourschef_name_LostFocus(object sender, EventArgs e)
        {
            try
            {
                int r10 = Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), txt_parcourschef_name.Text), Texte.Get(12170));

            }
            catch 
            {
            }
        }



        #endregion Parcourschef



        #region rasterweite


        /// <summary>
        /// Converts to int, stores the value in Globals and saves it. changed(flag) is reached only
        /// if both the conversion and the save succeed; otherwise the exception is swallowed and
        /// the change stays open.
        /// </summary>
        private void txt_rasterweite_LostFocus(object sender, EventArgs e)
        {
            try
            {
                Globals.option_rasterweite = Convert.ToInt32(txt_rasterweite.Value);

                Einstellungen.Speichern(Globals.connstring, Texte.Get(2105), string.Format(Texte.Get(21642), Globals.option_rasterweite), Texte.Get(22423));
                changed(Werte.Int(4744) != 0);

            }
            catch (Exception)
            {

            }
        }


        private void txt_rasterweite_ValueChanged(object sender, EventArgs e)
        {
            changed();
        }
        #endregion

        #region Navigation

        /// <summary>
        /// Adds a new tournament row with a default name, the current time and a fresh GUID, and
        /// commits it through ok_aktiviert. It then finds the row again by that GUID, the one value
        /// known to belong only to this row.
        /// </summary>
        private void c1OutBar1_BeforeOutlookBarTabRelease(object sender, EventArgs e)
        {
            // The navigation flag is set from Werte around the add-and-search. RowColChange
            // returns at once whenever the flag is true.
            automatische_navigation_aktiv = Werte.Int(4748) != 0;
            string guid = Guid.NewGuid().ToString();
            DataRowView drv = (DataRowView)biso_tab_turnier.AddNew();
            drv.BeginEdit();
            drv[Texte.Get(7333)] = Texte.Get(22468);
            drv[Texte.Get(7349)] = DateTime.Now;
            drv[Texte.Get(7312)] = guid;
            drv.EndEdit();
            ok_aktiviert(Werte.Int(4752) != 0);
            bool navi_ok = Datensatz.Suchen(Globals.cgw, biso_tab_turnier, Texte.Get(7312), guid);

            automatische_navigation_aktiv = Werte.Int(4756) != 0;
            // Called explicitly after the flag is reset, so the captions, filters and tab refresh
            // are rebuilt once for the final position.
            galdaTia_turniere_RowColChange(null, null);


            bool plz_focus_ok = txt_name.Focus();
        }



        /// <summary>
        /// Returns when no valid row is current. Otherwise it asks a yes/no question with No as the
        /// default, and only Yes removes the current tournament row and commits. The refresh, tab
        /// selection and name focus follow whatever the answer.
        /// </summary>
        private void btn_turnier_neu_Click(object sender, EventArgs e)
        {
            if (biso_tab_turnier.Position < Werte.Int(4760))
            {
                return;
            }

            if (MessageBox.Show(Texte.Get(22523), Texte.Get(22663), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                biso_tab_turnier.RemoveCurrent();
                ok_aktiviert(Werte.Int(4780) != 0);
            }


            galdaTia_turniere_RowColChange(null, null);

            c1OutBar1.SelectedIndex = Werte.Int(4784);
            bool plz_focus_ok = txt_name.Focus();

        }

        /// <summary>
        /// Reads the current row's GUID before EndEdit and ok_aktiviert commit the row. It then
        /// finds the row again by that GUID with navigation events suppressed, and refreshes once
        /// at the end.
        /// </summary>
        private void btn_turnier_loeschen_Click(object sender, EventArgs e)
        {
            if (biso_tab_turnier.Position > Werte.Int(4788))
            {
                string guid = Convert.ToString(Datensatz.Wert(Globals.cgw, biso_tab_turnier, Texte.Get(7312)));

                biso_tab_turnier.EndEdit();
                ok_aktiviert(Werte.Int(4792) != 0);

                automatische_navigation_aktiv = Werte.Int(4796) != 0;

                Datensatz.Suchen(Globals.cgw, biso_tab_turnier, Texte.Get(7312), guid);
                automatische_navigation_aktiv = Werte.Int(4800) != 0;
                galdaTia_turniere_RowColChange(null, null);
            }
        }

        /// <summary>
        /// Hides the selection panel and activates the chosen tournament only when a value is
        /// selected. The outlook bar tab is set either way.
        /// </summary>
        private void c1combo_turnierauswahl_Click(object sender, EventArgs e)
        {

            if (c1Combo_turnierauswahl.Value != null)
            {
                panel_turnierauswahl.Hide();
                ok_aktiviert(Convert.ToString(c1Combo_turnierauswahl.Value));
            }
            c1OutBar1.SelectedIndex = Werte.Int(4804);
        }

        private void btn_turnierauswahl_classicstyle_Click_1(object sender, EventArgs e)
        {
            panel_turnierauswahl.Hide();
        }



        #endregion

        #region Turnierliste
        /// <summary>
        /// Asks Datensatz.LoeschenPruefen whether deleting the current tournament must be blocked.
        /// The answer cancels the delete only when the event args are CancelEventArgs; with other
        /// args it is dropped.
        /// </summary>
        private void galdaTia_turniere_BeforeDelete(object sender, EventArgs e)
        {
            bool bCancel = Datensatz.LoeschenPruefen(Globals.cgw, biso_tab_turnier, Texte.Get(7349));
            CancelEventArgs ce = e as CancelEventArgs;
            if (ce != null) ce.Cancel = bCancel;
        }


        /// <summary>
        /// Rebuilds the tournament-dependent state from the current row of biso_tab_turnier. It is
        /// skipped while automatische_navigation_aktiv is true, so programmatic moves do not
        /// trigger it repeatedly.
        /// </summary>
        internal void galdaTia_turniere_RowColChange(object sender, EventArgs e)
        {
            if (automatische_navigation_aktiv) return;

            // Needs both a position and a row count above their Werte thresholds. Otherwise the
            // else branch resets captions, disables delete and applies the fallback filter.
            if (biso_tab_turnier.Position > Werte.Int(4808) && biso_tab_turnier.Count > Werte.Int(4812))
            {
                DataRowView drv = Datensatz.Aktuell(Globals.cgw, biso_tab_turnier);
                // The caption shows the position, shifted by a Werte offset, and the total count
                // through a format entry.
                galdaTia_turniere.Caption = string.Format(Texte.Get(22696), biso_tab_turnier.Position + Werte.Int(4816), biso_tab_turnier.Count);
                c1OutPage_turniere.Text = string.Format(Texte.Get(22761), drv[Texte.Get(7333)]);
                b_turnier_loeschen.Enabled = Werte.Int(4820) != 0;


                // The test list and the test selection list are both filtered to the tournament's
                // GUID. When the GUID is empty both get the fallback filter, so tests from other
                // tournaments never stay visible.
                if (false == Datensatz.IstLeer(Globals.cgw, drv[Texte.Get(7312)]))
                {
                    biso_tab_pruefung.Filter = string.Format(Texte.Get(15973), drv[Texte.Get(7312)]);
                    biso_tab_pruefung_auswahl.Filter = string.Format(Texte.Get(15973), drv[Texte.Get(7312)]);
                }
                else
                {
                    biso_tab_pruefung.Filter = Texte.Get(22786);
                    biso_tab_pruefung_auswahl.Filter = Texte.Get(22786);
                }
                // Only when an open form with this name exists, the first outlook tab is selected
                // and that form's connected box is checked, the tournament GUID is sent to it as a
                // command.
                Form online = Application.OpenForms[Texte.Get(6588)];
                if (online != null)
                {
                    if (c1OutBar1.SelectedIndex == 0)
                    {
                        OnlineFormular form_online = (OnlineFormular)online;
                        if (form_online.check_verbunden.Checked)
                        {
                            form_online.befehl_senden(Texte.Get(22823) + Convert.ToString(drv[Texte.Get(7312)]));
                        }
                    }
                }
            }
            else
            {
                galdaTia_turniere.Caption = Texte.Get(22826);
                c1OutPage_turniere.Text = Texte.Get(22863);
                b_turnier_loeschen.Enabled = Werte.Int(4824) != 0;
                biso_tab_pruefung.Filter = Texte.Get(22786);
                biso_tab_pruefung_auswahl.Filter = Texte.Get(22786);
            }



            // Runs after either branch, so the outlook bar pages always refresh against the new
            // filter.
            c1OutBar1_AfterOutlookBarTabChanged(null, null);
        }



        /// <summary>
        /// A grid filter can change which row is current, so the same refresh runs.
        /// </summary>
        private void galdaTia_turniere_FilterChange(object sender, C1.Win.GaldaTia.FilterEventArgs e)
        {
            galdaTia_turniere_RowColChange(null, null);
        }
        #endregion

        #region Turnierdaten
        /// <summary>
        /// Despite its name, this adds a new test row linked to the current tournament's GUID, with
        /// a default name, a fresh GUID and Texte.Get(3144) as the rule value. That is one of the
        /// rule values the rule handler recognises. It then finds the row by GUID and focuses the
        /// name field.
        /// </summary>
        private void btn_turnier_speichern_Click(object sender, EventArgs e)
        {
            if (biso_tab_turnier.Position > Werte.Int(4828))
            {
                automatische_navigation_aktiv = Werte.Int(4832) != 0;

                string guid = Guid.NewGuid().ToString();
                DataRowView drv = (DataRowView)biso_tab_pruefung.AddNew();
                drv.BeginEdit();
                drv[Texte.Get(7312)] = Datensatz.Wert(Globals.cgw, biso_tab_turnier, Texte.Get(7312));
                drv[Texte.Get(7437)] = Texte.Get(22880);
                drv[Texte.Get(7414)] = guid;
                drv[Texte.Get(7610)] = Texte.Get(3144);
                drv.EndEdit();

                ok_aktiviert(Werte.Int(4836) != 0);
                bool navi_ok = Datensatz.Suchen(Globals.cgw, biso_tab_pruefung, Texte.Get(7414), guid);

                automatische_navigation_aktiv = Werte.Int(4840) != 0;

                c1OutBar1_AfterOutlookBarTabChanged(null, null);
                bool plz_focus_ok = txt_pruefung_pruefungname.Focus();
            }
        }


        /// <summary>
        /// Returns when no valid test row is current. Otherwise the current test is removed only
        /// after a Yes answer (No is the default), while the tab refresh, tab selection and focus
        /// run in all cases.
        /// </summary>
        private void btn_pruefung_loeschen_Click(object sender, EventArgs e)
        {
            if (biso_tab_pruefung.Position < Werte.Int(4844))
            {
                return;
            }
            if (MessageBox.Show(Texte.Get(22937), Texte.Get(23073), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                biso_tab_pruefung.RemoveCurrent();
                ok_aktiviert(Werte.Int(4864) != 0);
            }

            c1OutBar1_AfterOutlookBarTabChanged(null, null);
            c1OutBar1.SelectedIndex = Werte.Int(4868);
            bool plz_focus_ok = txt_pruefung_pruefungname.Focus();

        }

        /// <summary>
        /// Reads the current test's GUID, commits it with EndEdit and ok_aktiviert, then finds it
        /// again by GUID with navigation suppressed. Finally it selects a tab and refreshes it.
        /// </summary>
        private void btn_pruefung_loeschen2_Click(object sender, EventArgs e)
        {
            if (biso_tab_pruefung.Position > Werte.Int(4872))
            {
                string guid = Convert.ToString(Datensatz.Wert(Globals.cgw, biso_tab_pruefung, Texte.Get(7414)));
                biso_tab_pruefung.EndEdit();
                ok_aktiviert(Werte.Int(4876) != 0);

                automatische_navigation_aktiv = Werte.Int(4880) != 0;
                bool navi_ok = Datensatz.Suchen(Globals.cgw, biso_tab_pruefung, Texte.Get(7414), guid);
                automatische_navigation_aktiv = Werte.Int(4884) != 0;

                c1OutBar1.SelectedIndex = Werte.Int(4888);
                c1OutBar1_AfterOutlookBarTabChanged(null, null);


            }
        }

        #endregion

        #region Prüfungs- und Parcoursdetails

        /// <summary>
        /// Hides the panel and activates the selected test only when the combo has a value. Unlike
        /// the tournament selection, the tab is left as it is.
        /// </summary>
        private void c1combo_pruefungsauswahl_Click(object sender, EventArgs e)
        {

            if (c1Combo_pruefungsauswahl.Value != null)
            {
                panel_pruefungsauswahl.Hide();
                pruefung_aktiviert(Convert.ToString(c1Combo_pruefungsauswahl.Value));
            }
        }

        /// <summary>
        /// Shows or hides the rule number, judging method and height controls according to the rule
        /// text in c1Combo_regelwerk. A rule text that matches none of the cases leaves visibility
        /// unchanged. Example: with rule Texte.Get(3154) the number label gets its own text and the
        /// field shows, the judging-method controls hide, and the height controls show.
        /// </summary>
        private void c1Combo_pruefungsklasse_SelectedValueChanged(object sender, EventArgs e)
        {
            if (biso_tab_pruefung.Count > Werte.Int(4892))
            {
                if (biso_tab_pruefung.Position > Werte.Int(4896))
                {
                    string regelwerk = c1Combo_regelwerk.Text;

                    if (regelwerk == Texte.Get(3147))
                    {
                        lbl_regelwerk_nr.Show();
                        lbl_regelwerk_nr.Text = Texte.Get(21238);
                        txt_lpo_paragraph.Show();
                        txt_pruefung_richtverfahren.Show();
                        lbl_richtverfahren.Show();
                        lbl_pruefung_hoehe.Show();
                        txt_hoehe.Show();
                    }
                    else if (regelwerk == Texte.Get(3154))
                    {
                        lbl_regelwerk_nr.Show();
                        lbl_regelwerk_nr.Text = Texte.Get(23106);
                        txt_lpo_paragraph.Show();
                        txt_pruefung_richtverfahren.Hide();
                        lbl_richtverfahren.Hide();
                        lbl_pruefung_hoehe.Show();
                        txt_hoehe.Show();
                    }
                    else if (regelwerk == Texte.Get(3161))
                    {
                        // In this case the label is shown without setting its text, so it keeps
                        // the text from the last case that set it.
                        lbl_regelwerk_nr.Show();
                        txt_lpo_paragraph.Show();
                        txt_pruefung_richtverfahren.Hide();
                        lbl_richtverfahren.Hide();
                        lbl_pruefung_hoehe.Show();
                        txt_hoehe.Show();
                    }
                    else if (regelwerk == Texte.Get(3144))
                    {
                        lbl_regelwerk_nr.Hide();
                        txt_lpo_paragraph.Hide();
                        txt_pruefung_richtverfahren.Hide();
                        lbl_richtverfahren.Hide();
                        lbl_pruefung_hoehe.Show();
                        txt_hoehe.Show();
                    }
                    else if (regelwerk == Texte.Get(3168) || regelwerk == Texte.Get(3175))
                    {
                        lbl_regelwerk_nr.Hide();
                        txt_lpo_paragraph.Hide();
                        txt_pruefung_richtverfahren.Hide();
                        lbl_richtverfahren.Hide();
                        lbl_pruefung_hoehe.Hide();
                        txt_hoehe.Hide();
                    }

                    // The rule is written back to the test row only when a sender is given and its
                    // string form starts with the Texte prefix. Calls with a null sender, such as
                    // the one in the mode setup, only change visibility.
                    if (sender != null)
                    {
                        if (Convert.ToString(sender).StartsWith(Texte.Get(23113)))
                        {
                            string r57 = Datensatz.Setzen(Globals.cgw, biso_tab_pruefung, Texte.Get(7610), c1Combo_regelwerk.Text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the test buttons' enabled state from the current positions of both binding sources,
        /// using Werte flags for each case. New-test is enabled only when a tournament is current.
        /// Without a current tournament, delete and OK are set and new-test is left unchanged.
        /// </summary>
        private void groupBox2_Paint(object sender, PaintEventArgs e)
        {
            if (biso_tab_turnier.Position > Werte.Int(4900))
            {
                b_pruefung_neu.Enabled = Werte.Int(4904) != 0;
                if (biso_tab_pruefung.Position > Werte.Int(4908))
                {
                    b_pruefung_loeschen.Enabled = Werte.Int(4912) != 0;
                    b_pruefung_ok.Enabled = Werte.Int(4916) != 0;
                }
                else
                {
                    b_pruefung_loeschen.Enabled = Werte.Int(4920) != 0;
                    b_pruefung_ok.Enabled = Werte.Int(4924) != 0;
                }
            }
            else
            {
                b_pruefung_loeschen.Enabled = Werte.Int(4928) != 0;
                b_pruefung_ok.Enabled = Werte.Int(4932) != 0;
            }
        }
        #endregion



        /// <summary>
        /// Reuses the button logic on layout. Passing nulls works because groupBox2_Paint never
        /// reads its sender or event args.
        /// </summary>
        private void c1DockingTabPage1_Layout(object sender, EventArgs e)
        {
            groupBox2_Paint(null, null);
        }

    }
}
