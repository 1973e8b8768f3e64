using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

using C1.Win.BeldaTor;
using C1.Win.FlexReport;
using C1.Win.C1FlexGrid;
using LorlaRel.RENNORIX;
using C1.Win.C1TileControl;

namespace zalleren
{
    public sealed partial class P : Form
    {
        /// <summary>
        /// Ends the pending edits, asks the user to confirm, writes the dataset through
        /// global_speichern, and rebinds all sources. It then reloads every application setting
        /// from the settings table; a setting that is missing is inserted as a new row and given
        /// its default. Finally it restores the previously selected tournament, class, course and
        /// element, and turns undo and redo off.
        /// </summary>
        private void daten_speichern()
        {
            string turnier_id = string.Empty;
            String pruefung_id = string.Empty;
            String parcours_id = string.Empty;
            String element_id = string.Empty;

            // The IDs are read before the save and the ResetBindings calls, because the positions
            // are lost after rebinding. An empty ID means that level had no current row.
            if (biso_tab_turnier.Count > 0)
            {
                if (biso_tab_turnier.Position > -1)
                {
                    turnier_id = Convert.ToString(((DataRowView)biso_tab_turnier.Current)[Tabellenname_Turnier_Turnier_ID]);
                }
            }

            if (biso_tab_pruefung.Count > 0)
            {
                if (biso_tab_pruefung.Position > -1)
                {
                    pruefung_id = Convert.ToString(((DataRowView)biso_tab_pruefung.Current)[Tabellenname_Turnier_Pruefung_ID]);
                }
            }

            if ((biso_tab_parcours.Count > 0) && (biso_tab_parcours.Position > -1))
            {
                parcours_id = Convert.ToString(((DataRowView)biso_tab_parcours.Current)[Tabellenname_Turnier_Parcours_ID]);
            }

            if (biso_tab_element.Count > 0)
            {
                if (biso_tab_element.Position > -1)
                {
                    element_id = Convert.ToString(((DataRowView)biso_tab_element.Current)[Tabellenname_Turnier_Element_ID]);
                }
            }

            // Validate first pushes the value of the focused control into its binding, so the
            // EndEdit calls below pick it up.
            this.Validate();

            try
            {
                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                biso_tab_turnier.EndEdit();

                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                biso_tab_pruefung.EndEdit();

                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                biso_tab_parcours.EndEdit();

                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                biso_tab_element.EndEdit();
            }
            catch (System.Exception ex)
            {
                // If an edit cannot be ended, nothing is saved and the rest of the method,
                // including the reload of settings, is skipped.
                System.Windows.Forms.DialogResult dialogresult = MessageBox.Show(ex.Message, "Save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The user is asked only when the dataset has changes. If they cancel, the settings
            // are not reloaded and the selection is not restored either.
            if (dset_parcours1.HasChanges())
            {
                // Daten speichern, wenn der Benutzer zustimmt
                if (MessageBox.Show("The data needs to be saved to the temporary database." + Environment.NewLine + "Should the saving procedure be continued?", "Save data", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }


            Dictionary<string, string> dict_data_adapter = new Dictionary<string, string>();
            dict_data_adapter.Add("tab_turnier", tab_turnierTableAdapter.Connection.ConnectionString);
            dict_data_adapter.Add("tab_pruefung", tab_pruefungTableAdapter.Connection.ConnectionString);
            dict_data_adapter.Add("tab_parcours", tab_parcoursTableAdapter.Connection.ConnectionString);
            dict_data_adapter.Add("tab_element", tab_elementTableAdapter.Connection.ConnectionString);


            //  Voreinstellung Code_RowState der Tabellendaten
            dset_parcours1.global_setzen_code_RowState();

            // The result is not checked; the rebinding and the reload of settings run whether the
            // save succeeded or not.
            bool brgebnis = dset_parcours1.global_speichern(dict_data_adapter, Globale_Daten.connstring);


            // Both the main source and the selection source of tournament and class are reset, so
            // that the lists built on them show the saved rows.
            biso_tab_turnier.ResetBindings(true);
            biso_tab_turnier_auswahl.ResetBindings(true);

            biso_tab_pruefung.ResetBindings(true);
            biso_tab_pruefung_auswahl.ResetBindings(true);

            biso_tab_parcours.ResetBindings(true);

            biso_tab_element.ResetBindings(true);


            //  Sportart aus der Datenbank einlesen
            var wert_profil_projektname = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Sportart + "'");

            string wert_string = string.Empty;

            if (wert_profil_projektname != null)
            {
                wert_string = Convert.ToString(wert_profil_projektname).Trim();
            }

            // A stored value other than the driving value selects riding, so an unknown value
            // behaves like riding.
            if (StringFunktionen.ist_nicht_leer(wert_string))
            {
                //  Wenn "Fahrsport" gespeichert wurde, dann "True" eintragen
                radio_fahrsport.Checked = WerteFunktionen.ist_gleich(wert_string, Sportart_Fahren);

                //  Andernfalls wird "Reitsport" ausgewählt
                radio_reitsport.Checked = radio_fahrsport.Checked == false;


                //  Sportarteinstellungen nach der Auswahl laden
                if (radio_fahrsport.Checked == true)
                {
                    Sportart_Fahren_auswaehlen();
                }
                else
                {
                    Sportart_Reiten_auswaehlen();
                }
            }
            else
            {
                //  Wenn das Programm zum ersten Mal gestartet wird, die Reitsporteinstellungen einstellen.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Sportart + "'");

                radio_reitsport.Checked = true;

                radio_fahrsport.Checked = false;
                Sportart_Reiten_auswaehlen();
            }

            // Navigation is off during the restore, so that moving each level does not also drive
            // the dependent sources.
            this.automatische_navigation_aktiv = false;

            // Navigieren in der Tabelle entsprechend der Vorauswahl:
            if (StringFunktionen.ist_nicht_leer(element_id))
            {
                biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                biso_tab_pruefung.Filter = Tabellenname_Turnier_Turnier_ID + " = '" + turnier_id + "'";

                biso_tab_pruefung.Position = biso_tab_pruefung.Find(Tabellenname_Turnier_Pruefung_ID, pruefung_id);

                biso_tab_parcours.Filter = Tabellenname_Turnier_Pruefung_ID + " = '" + pruefung_id + "'";

                biso_tab_parcours.Position = biso_tab_parcours.Find(Tabellenname_Turnier_Parcours_ID, parcours_id);

                biso_tab_element.Filter = Tabellenname_Turnier_Parcours_ID + " = '" + parcours_id + "'";

                biso_tab_element.Position = biso_tab_element.Find(Tabellenname_Turnier_Element_ID, element_id);
            }
            else if (StringFunktionen.ist_nicht_leer(parcours_id))
            {
                biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                biso_tab_pruefung.Filter = Tabellenname_Turnier_Turnier_ID + " = '" + turnier_id + "'";

                biso_tab_pruefung.Position = biso_tab_pruefung.Find(Tabellenname_Turnier_Pruefung_ID, pruefung_id);

                biso_tab_parcours.Filter = Tabellenname_Turnier_Pruefung_ID + " = '" + pruefung_id + "'";

                biso_tab_parcours.Position = biso_tab_parcours.Find(Tabellenname_Turnier_Parcours_ID, parcours_id);

                c1OutBar1.SelectedIndex = 2;
            }
            else if (StringFunktionen.ist_nicht_leer(pruefung_id))
            {
                biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                biso_tab_pruefung.Filter = Tabellenname_Turnier_Turnier_ID + " = '" + turnier_id + "'";

                biso_tab_pruefung.Position = biso_tab_pruefung.Find(Tabellenname_Turnier_Pruefung_ID, pruefung_id);

                c1OutBar1.SelectedIndex = 1;
            }
            else if (StringFunktionen.ist_nicht_leer(turnier_id))
            {
                biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                c1OutBar1.SelectedIndex = 0;
            }

            this.automatische_navigation_aktiv = true;

            // The display is refreshed only once the restore is finished and navigation is back
            // on.
            anzeige_aktualisieren(null, null);



            //  Datenbankeinstellungen laden

            //  Der Menüpunkt "Reitwege bzw. Fahrwege anzeigen" wird je nach Einstellung in der Datenbank angezeigt.
            wert_string = string.Empty;

            var wert_reitweg_anzeigen = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Reitweg_anzeigen + "'");

            if (wert_reitweg_anzeigen != null)
            {
                wert_string = Convert.ToString(wert_reitweg_anzeigen);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                //  Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Reitweg_anzeigen + "'");

                //  Standardmäßig wird der Menüpunkt "Reitwege anzeigen" nicht angezeigt.
                check_reitweg_anzeigen.Checked = false;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_reitweg_anzeigen.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); //  Wenn wahr, dann wird der Menüpunkt "Reitwege anzeigen" angezeigt
            }



            //  Wert für die Skalierung der Hindernisbreite einlesen
            var wert_hindernisbreite_skalierungsfaktor = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Hindernisbreite_Skalierungsfaktor + "'");

            wert_string = string.Empty;

            if (wert_hindernisbreite_skalierungsfaktor != null)
            {
                wert_string = Convert.ToString(wert_hindernisbreite_skalierungsfaktor);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Hindernisbreite_Skalierungsfaktor + "'");

                //  Ohne gespeicherte Einstellung wird die Hindernisbreite im erzeugten Parcoursbild nicht skaliert
                skalierungsfaktor = 0;
            }
            else
            {
                // A decimal comma is turned into a point so that invariant parsing accepts values
                // saved under a comma culture, for example "2,5" becomes 2.5. Thousands separators
                // are not handled, and a text that is not a number throws.
                wert_string = wert_string.Replace(",", ".");

                skalierungsfaktor = Convert.ToDouble(wert_string, System.Globalization.CultureInfo.InvariantCulture);
            }


            //  Der Menüstil wird je nach Einstellung in der Datenbank eingestellt.
            var wert_menuestil = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Menuestil + "'");

            wert_string = string.Empty;

            if (wert_menuestil != null)
            {
                wert_string = Convert.ToString(wert_menuestil);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Menuestil + "'");

                //  Standardmäßig wird der dunkle Menüstil verwendet.
                menuestil_anwenden(Menuestil_Dunkel);
                radio_menuestil_dunkel.Checked = true;
            }
            else if (WerteFunktionen.ist_gleich(wert_string, Menuestil_Hell))
            {
                radio_menuestil_hell.Checked = true;
                menuestil_anwenden(wert_string);
            }
            else if (WerteFunktionen.ist_gleich(wert_string, Menuestil_Dunkel))
            {
                radio_menuestil_dunkel.Checked = true;
                menuestil_anwenden(wert_string);
            }
            else
            {
                radio_menuestil_dunkel.Checked = true;
                menuestil_anwenden(Menuestil_Dunkel);
            }


            //  Das Textfeld txt_ueberhoehung_hindernisbreite wird an den Skalierungsfaktor angepasst
            string text_skalierungsfaktor = skalierungsfaktor.ToString("F2", CultureInfo.InvariantCulture);

            if (WerteFunktionen.ist_gleich(text_skalierungsfaktor, "0.00"))
            {
                txt_ueberhoehung_hindernisbreite.Value = text_ueberhoehen_hindernisbreite_1;
            }
            else if (WerteFunktionen.ist_gleich(text_skalierungsfaktor, "1.00"))
            {
                txt_ueberhoehung_hindernisbreite.Value = text_ueberhoehen_hindernisbreite_1;
            }
            else if (WerteFunktionen.ist_gleich(text_skalierungsfaktor, "2.00"))
            {
                txt_ueberhoehung_hindernisbreite.Value = text_ueberhoehen_hindernisbreite_2;
            }
            else if (WerteFunktionen.ist_gleich(text_skalierungsfaktor, "2.50"))
            {
                txt_ueberhoehung_hindernisbreite.Value = text_ueberhoehen_hindernisbreite_25;
            }
            else if (WerteFunktionen.ist_gleich(text_skalierungsfaktor, "3.00"))
            {
                txt_ueberhoehung_hindernisbreite.Value = text_ueberhoehen_hindernisbreite_3;
            }


            //  Wert für die Hindernisbeschriftungsgröße einlesen und im Textfeld txt_schriftgroesse_hindernisbeschriftung anzeigen.
            var wert_schriftgroesse_hindernisbeschriftung = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Hindernisbeschriftung_Groesse + "'");

            wert_string = string.Empty;

            if (wert_schriftgroesse_hindernisbeschriftung != null)
            {
                wert_string = Convert.ToString(wert_schriftgroesse_hindernisbeschriftung);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Hindernisbeschriftung_Groesse + "'");

                //  Standardgröße der Hindernisbeschriftung
                groesse_hindernisbeschriftung = 10;
            }
            else
            {
                // Int16 parsing rejects decimals and values over 32767. Unlike the dimension
                // settings, no comma replacement is made here, so "10,0" throws.
                groesse_hindernisbeschriftung = Convert.ToInt16(wert_string, System.Globalization.CultureInfo.InvariantCulture);
            }

            txt_schriftgroesse_hindernisbeschriftung.Value = groesse_hindernisbeschriftung;


            //  Der Menüpunkt "Hindernisnamen anzeigen" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_hindernisname_anzeigen = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Hindernisname_anzeigen + "'");

            wert_string = string.Empty;

            if (wert_hindernisname_anzeigen != null)
            {
                wert_string = Convert.ToString(wert_hindernisname_anzeigen);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                //  Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Hindernisname_anzeigen + "'");

                // Standardmäßig wird der Menüpunkt "Hindernisnamen anzeigen" angezeigt.
                check_hindernisname_anzeigen.Checked = true;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_hindernisname_anzeigen.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); //  Wenn wahr, dann wird der Menüpunkt "Hindernisnamen anzeigen" angezeigt
            }


            //  Der Menüpunkt "Eigenschaften beschriften" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_eigenschaften_beschriften = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Eigenschaften_Beschriften + "'");

            wert_string = string.Empty;

            if (wert_eigenschaften_beschriften != null)
            {
                wert_string = Convert.ToString(wert_eigenschaften_beschriften);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                //  Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Anwendung_Eigenschaften_Beschriften + "'");

                //  Standardmäßig wird der Menüpunkt "Eigenschaften beschriften" nicht angezeigt.
                check_eigenschaften_beschriften.Checked = false;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_eigenschaften_beschriften.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); //  Wenn wahr, dann wird der Menüpunkt "Eigenschaften beschriften" angezeigt
            }


            //  Der Menüpunkt "Hindernisliste einbeziehen" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_hindernistabelle_einbeziehen = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Auswertung_Hindernisliste_einbeziehen + "'");

            wert_string = string.Empty;

            if (wert_hindernistabelle_einbeziehen != null)
            {
                wert_string = Convert.ToString(wert_hindernistabelle_einbeziehen);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                //  Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Auswertung_Hindernisliste_einbeziehen + "'");

                //  Standardmäßig wird der Menüpunkt "Hindernisliste einbeziehen" angezeigt.
                check_hindernistabelle_einbeziehen.Checked = true;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_hindernistabelle_einbeziehen.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); //  Wenn wahr, dann wird der Menüpunkt "Hindernisliste einbeziehen" angezeigt
            }


            //  Der Menüpunkt "Massstabbalken anzeigen" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_massstabbalken_anzeigen = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Auswertung_Massstabbalken_anzeigen + "'");

            wert_string = string.Empty;

            if (wert_massstabbalken_anzeigen != null)
            {
                wert_string = Convert.ToString(wert_massstabbalken_anzeigen);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                // Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Auswertung_Massstabbalken_anzeigen + "'");

                // Standardmäßig wird der Menüpunkt "Massstabbalken anzeigen" angezeigt.
                check_massstabbalken_anzeigen.Checked = true;
            }
            else
            {
                // Die Einstellung aus der Datenbank hat Vorrang.
                check_massstabbalken_anzeigen.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); // Wenn wahr, dann wird der Menüpunkt "Massstabbalken anzeigen" angezeigt
            }


            //  Der Menüpunkt "Platzbemassung anzeigen" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_platzbemassung_anzeigen = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Auswertung_Platzbemassung_anzeigen + "'");

            wert_string = string.Empty;

            if (wert_platzbemassung_anzeigen != null)
            {
                wert_string = Convert.ToString(wert_platzbemassung_anzeigen);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                // Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Auswertung_Platzbemassung_anzeigen + "'");

                // Standardmäßig wird der Menüpunkt "Platzbemassung anzeigen" nicht angezeigt.
                check_platzbemassung_anzeigen.Checked = false;
            }
            else
            {
                // Die Einstellung aus der Datenbank hat Vorrang.
                check_platzbemassung_anzeigen.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); // Wenn wahr, dann wird der Menüpunkt "Platzbemassung anzeigen" angezeigt
            }


            //  Der Menüpunkt "Richtungspfeile anzeigen" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_richtungspfeile_anzeigen = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Auswertung_Richtungspfeile_anzeigen + "'");

            wert_string = string.Empty;

            if (wert_richtungspfeile_anzeigen != null)
            {
                wert_string = Convert.ToString(wert_richtungspfeile_anzeigen);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                // Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Auswertung_Richtungspfeile_anzeigen + "'");

                // Standardmäßig wird der Menüpunkt "Richtungspfeile anzeigen" nicht angezeigt.
                check_richtungspfeile_anzeigen.Checked = false;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_richtungspfeile_anzeigen.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); // Wenn wahr, dann wird der Menüpunkt "Richtungspfeile anzeigen" angezeigt
            }

            // The direction-arrow flag is copied to the global state, so that drawing code outside
            // this form sees the loaded value.
            Globale_Daten.richtungspfeil_anzeigen = check_richtungspfeile_anzeigen.Checked;


            //  Der Menüpunkt "Reitlinie drucken" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_reitlinie_drucken = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Druckausgabe_Reitlinie_drucken + "'");

            wert_string = string.Empty;

            if (wert_reitlinie_drucken != null)
            {
                wert_string = Convert.ToString(wert_reitlinie_drucken);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                //  Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Druckausgabe_Reitlinie_drucken + "'");

                //  Standardmäßig wird der Menüpunkt "Reitlinie drucken" angezeigt.
                check_reitlinie_drucken.Checked = true;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_reitlinie_drucken.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); //  Wenn wahr, dann wird der Menüpunkt "Reitlinie drucken" angezeigt
            }


            //  Der Menüpunkt "Koordinaten in die Hindernislisten aufnehmen" wird je nach Einstellung in der Datenbank angezeigt.
            var wert_koordinaten_in_bauliste = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Auswertung_Koordinaten_in_Auswertung_aufnehmen + "'");

            wert_string = string.Empty;

            if (wert_koordinaten_in_bauliste != null)
            {
                wert_string = Convert.ToString(wert_koordinaten_in_bauliste);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                //  Der Eintrag für die Einstellung wird in der Datenbank erzeugt.
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Auswertung_Koordinaten_in_Auswertung_aufnehmen + "'");

                //  Standardmäßig wird der Menüpunkt "Koordinaten in die Hindernislisten aufnehmen" angezeigt.
                check_koordinaten_in_bauliste.Checked = true;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_koordinaten_in_bauliste.Checked = StringFunktionen.in_wahr_umwandeln(wert_string); //  Wenn wahr, dann wird der Menüpunkt "Koordinaten in die Hindernislisten aufnehmen" angezeigt
            }

            //  Menüpunkt "Hindernisbreite" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_option_hindernisbreite = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Parcoursplaner_Hindernisbreite_Standard + "'");

            wert_string = string.Empty;

            if (wert_option_hindernisbreite != null)
            {
                wert_string = Convert.ToString(wert_option_hindernisbreite);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Parcoursplaner_Hindernisbreite_Standard + "'");

                //  Standardwert für die Hindernisbreite:
                txt_hindernisbreite_standard.Value = Globale_Daten.option_hindernisbreite_standard = 300;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                wert_string = wert_string.Replace(",", ".");
                // The comma is replaced, but Int16 still rejects a fraction such as "300.5", and
                // the call throws instead of rounding.
                txt_hindernisbreite_standard.Value = Globale_Daten.option_hindernisbreite_standard = Convert.ToInt16(wert_string, System.Globalization.CultureInfo.InvariantCulture);
            }


            //  Menüpunkt "Platzbreite" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_option_platzbreite = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Parcoursplaner_Platzbreite_Standard + "'");

            wert_string = string.Empty;

            if (wert_option_platzbreite != null)
            {
                wert_string = Convert.ToString(wert_option_platzbreite);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Parcoursplaner_Platzbreite_Standard + "'");

                //  Standardwert für die Platzbreite:
                txt_platzbreite_standard.Value = Globale_Daten.option_platzbreite_standard = 200;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                wert_string = wert_string.Replace(",", ".");
                txt_platzbreite_standard.Value = Globale_Daten.option_platzbreite_standard = Convert.ToInt16(wert_string, System.Globalization.CultureInfo.InvariantCulture);
            }


            //  Menüpunkt "Platztiefe" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_option_platztiefe = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Parcoursplaner_Platztiefe_Standard + "'");

            wert_string = string.Empty;

            if (wert_option_platztiefe != null)
            {
                wert_string = Convert.ToString(wert_option_platztiefe);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Parcoursplaner_Platztiefe_Standard + "'");

                //  Standardwert für die Platztiefe:
                txt_platztiefe_standard.Value = Globale_Daten.option_platztiefe_standard = 200;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                wert_string = wert_string.Replace(",", ".");
                txt_platztiefe_standard.Value = Globale_Daten.option_platztiefe_standard = Convert.ToInt16(wert_string, System.Globalization.CultureInfo.InvariantCulture);
            }


            //  Menüpunkt "Schrittweite Verschiebung" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_schrittweite_verschiebung = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Parcoursplaner_Schrittweite_Verschiebung + "'");

            wert_string = string.Empty;

            if (wert_schrittweite_verschiebung != null)
            {
                wert_string = Convert.ToString(wert_schrittweite_verschiebung);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Parcoursplaner_Schrittweite_Verschiebung + "'");

                //  Standardwert für die Schrittweite Verschiebung:
                txt_schrittweite_verschiebung.Value = Globale_Daten.option_schrittweite_verschiebung = 10;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                wert_string = wert_string.Replace(",", ".");
                txt_schrittweite_verschiebung.Value = Globale_Daten.option_schrittweite_verschiebung = Convert.ToInt16(wert_string, System.Globalization.CultureInfo.InvariantCulture);
            }


            //  Menüpunkt "Rasterweite" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_rasterweite = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Parcoursplaner_Rasterweite + "'");

            wert_string = string.Empty;

            if (wert_rasterweite != null)
            {
                wert_string = Convert.ToString(wert_rasterweite);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Parcoursplaner_Rasterweite + "'");

                //  Standardwert für die Rasterweite:
                txt_rasterweite.Value = Globale_Daten.option_rasterweite = 10;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                txt_rasterweite.Value = Globale_Daten.option_rasterweite = Convert.ToInt16(wert_string);
            }


            //  Menüpunkt "Rasterweite_automatisch" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_rasterweite_automatisch = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Parcoursplaner_Rasterweite_automatisch + "'");

            wert_string = string.Empty;

            if (wert_rasterweite_automatisch != null)
            {
                wert_string = Convert.ToString(wert_rasterweite_automatisch);
            }

            if (StringFunktionen.ist_leer(wert_string))
            {
                DatenbankFunktionen.datensatz_einfuegen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Name, "'" + Einstellung_Parcoursplaner_Rasterweite_automatisch + "'");

                //  Standardwert für die automatische Rasterweite:
                check_rasterweite_automatisch.Checked = Globale_Daten.option_rasterweite_automatisch = true;
                // When the grid width is automatic, the manual grid width field is hidden; the two
                // settings stay mutually exclusive in the UI.
                txt_rasterweite.Visible = false;
            }
            else
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                check_rasterweite_automatisch.Checked = Globale_Daten.option_rasterweite_automatisch = StringFunktionen.in_wahr_umwandeln(wert_string);
                txt_rasterweite.Visible = check_rasterweite_automatisch.Checked == false;
            }


            //  Menüpunkt "Parcourschef_Name" wird je nach Einstellung in der Datenbank angezeigt:
            var wert_parcourschef_name = DatenbankFunktionen.wert_lesen(Globale_Daten.connstring, Tabellenname_Anwendung, Spaltenname_Anwendungseinstellung_Wert, Spaltenname_Anwendungseinstellung_Name + " = '" + Einstellung_Anwendung_Parcourschef_Name + "'");

            wert_string = string.Empty;

            if (wert_parcourschef_name != null)
            {
                wert_string = Convert.ToString(wert_parcourschef_name);
            }

            // The course designer name has no default and no row is inserted. An empty value
            // leaves the text box as it was.
            if (StringFunktionen.ist_nicht_leer(wert_string))
            {
                //  Die Einstellung aus der Datenbank hat Vorrang.
                txt_parcourschef_name.Value = wert_string;
            }

            //  Ist die Bauliste geöffnet und verbunden, wird sie aktualisiert.
            if (Application.OpenForms["rimparcours_3_bauliste"] != null)
            {
                rimparcours_3_bauliste cwf_bauliste = (rimparcours_3_bauliste)Application.OpenForms["rimparcours_3_bauliste"];

                if (cwf_bauliste.check_verbunden.Checked)
                {
                    cwf_bauliste.aktualisieren();
                }

                cwf_bauliste = null;
            }

            //  Noch nichts rückgängig zu machen.
            c1Command_undo.Enabled = false;
            c1Command_redo.Enabled = false;
        }

        /// <summary>
        /// Writes the pending dataset changes to the current database and then restores the
        /// previous selection. With mit_sicherung the database file is first copied to the undo
        /// file, and after a successful write daten_speichern runs, which saves again and reloads
        /// every setting. Undo and redo are enabled at the end even when nothing was written.
        /// </summary>
        private void aenderung_uebernehmen(bool mit_sicherung)
        {
            // Lets pending UI messages run before the backup and the reading of the current rows,
            // so that edits still queued in the message loop are included.
            Application.DoEvents();

            //  Datenbankvorbereitung:
            if (mit_sicherung == true)
            {
                // The backup must come before the write below; otherwise the undo copy would
                // already hold the new state.
                this.datenbank_sichern();
            }

            string turnier_id = string.Empty;
            String pruefung_id = string.Empty;
            String parcours_id = string.Empty;
            String element_id = string.Empty;

            // Unlike daten_speichern, Count is not checked here; a Position above -1 is treated as
            // enough to read Current.
            if (biso_tab_turnier.Position > -1)
            {
                turnier_id = Convert.ToString(((DataRowView)biso_tab_turnier.Current)[Tabellenname_Turnier_Turnier_ID]);
            }

            if (biso_tab_pruefung.Position > -1)
            {
                pruefung_id = Convert.ToString(((DataRowView)biso_tab_pruefung.Current)[Tabellenname_Turnier_Pruefung_ID]);
            }

            if (biso_tab_parcours.Position > -1)
            {
                parcours_id = Convert.ToString(((DataRowView)biso_tab_parcours.Current)[Tabellenname_Turnier_Parcours_ID]);
            }

            if (biso_tab_element.Position > -1)
            {
                element_id = Convert.ToString(((DataRowView)biso_tab_element.Current)[Tabellenname_Turnier_Element_ID]);
            }

            // Automatic navigation is switched off while the bindings are ended and repositioned,
            // so that position changes do not fire the dependent navigation. The previous state is
            // restored on both the error path and the normal path.
            bool brStatusNavigation = automatische_navigation_aktiv;

            automatische_navigation_aktiv = false;

            this.Validate();

            try
            {
                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                if (biso_tab_turnier.Count > 0)
                {
                    if (biso_tab_turnier.Position > -1)
                    {
                        biso_tab_turnier.EndEdit();
                    }
                }

                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                if ((biso_tab_pruefung.Count > 0) && (biso_tab_pruefung.Position > -1))
                {
                    biso_tab_pruefung.EndEdit();
                }

                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                if (biso_tab_parcours.Count > 0)
                {
                    if (biso_tab_parcours.Position > -1)
                    {
                        biso_tab_parcours.EndEdit();
                    }
                }

                // DataBinding beenden (damit sortiert auch neu eingegebene Datensätze)
                if ((biso_tab_element.Count > 0) && (biso_tab_element.Position > -1))
                {
                    biso_tab_element.EndEdit();
                }
            }
            catch (System.Exception ex)
            {
                // Restore the navigation state before returning; otherwise it would stay off after
                // a failed EndEdit.
                automatische_navigation_aktiv = brStatusNavigation;

                MessageBox.Show(ex.Message, "Save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // Without pending changes nothing is written and the selection is not restored. Only
            // the navigation flag and the undo and redo buttons are reset.
            if (dset_parcours1.HasChanges())
            {
                // Bearbeitung neu hinzugefügter Datensätze abschließen.
                using (DataView dataView = new DataView(dset_parcours1.tab_turnier, string.Empty, string.Empty, DataViewRowState.Added))
                {
                    // Only rows in the Added state of tab_turnier are ended here. Rows added in
                    // the other tables rely on the EndEdit calls on their binding sources above.
                    foreach (DataRowView dataRowView in dataView)
                    {
                        dataRowView.EndEdit();
                    }
                }


                Dictionary<string, string> dict_data_adapter = new Dictionary<string, string>();
                dict_data_adapter.Add("tab_turnier", tab_turnierTableAdapter.Connection.ConnectionString);
                dict_data_adapter.Add("tab_pruefung", tab_pruefungTableAdapter.Connection.ConnectionString);
                dict_data_adapter.Add("tab_parcours", tab_parcoursTableAdapter.Connection.ConnectionString);
                dict_data_adapter.Add("tab_element", tab_elementTableAdapter.Connection.ConnectionString);

                // The connection strings are keyed by table name, and those keys must match the
                // table names the dataset expects.
                string verbindung_db_aktuell = dset_parcours1.global_datenverbindung_erstellen(dict_data_adapter, Globale_Daten.connstring);

                // The selection is restored and the list refreshed only when the statement returns
                // true. On false the method falls through without any message.
                if (Globale_Daten.funktionen.sql_ausfuehren_WR(verbindung_db_aktuell) == true)
                {
                    //  Bei einer Sicherung werden die Daten gespeichert und die Einstellungen neu geladen.
                    if (mit_sicherung == true)
                    {
                        // daten_speichern itself resets the bindings and navigates to the
                        // selection it reads on entry. The navigation below then repeats this with
                        // the IDs taken before the write.
                        this.daten_speichern();
                    }

                    //  Navigieren zur vorherigen Auswahl.
                    if (!StringFunktionen.ist_leer(element_id))
                    {
                        biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                        biso_tab_pruefung.Filter = Tabellenname_Turnier_Turnier_ID + " = '" + turnier_id + "'";
                        biso_tab_pruefung.Position = biso_tab_pruefung.Find(Tabellenname_Turnier_Pruefung_ID, pruefung_id);

                        biso_tab_parcours.Filter = Tabellenname_Turnier_Pruefung_ID + " = '" + pruefung_id + "'";
                        biso_tab_parcours.Position = biso_tab_parcours.Find(Tabellenname_Turnier_Parcours_ID, parcours_id);

                        biso_tab_element.Filter = Tabellenname_Turnier_Parcours_ID + " = '" + parcours_id + "'";
                        biso_tab_element.Position = biso_tab_element.Find(Tabellenname_Turnier_Element_ID, element_id);
                    }
                    else if (!StringFunktionen.ist_leer(parcours_id))
                    {
                        biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                        biso_tab_pruefung.Filter = Tabellenname_Turnier_Turnier_ID + " = '" + turnier_id + "'";
                        biso_tab_pruefung.Position = biso_tab_pruefung.Find(Tabellenname_Turnier_Pruefung_ID, pruefung_id);

                        biso_tab_parcours.Filter = Tabellenname_Turnier_Pruefung_ID + " = '" + pruefung_id + "'";
                        biso_tab_parcours.Position = biso_tab_parcours.Find(Tabellenname_Turnier_Parcours_ID, parcours_id);

                        c1OutBar1.SelectedIndex = 2;
                    }
                    else if (!StringFunktionen.ist_leer(pruefung_id))
                    {
                        biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                        biso_tab_pruefung.Filter = Tabellenname_Turnier_Turnier_ID + " = '" + turnier_id + "'";
                        biso_tab_pruefung.Position = biso_tab_pruefung.Find(Tabellenname_Turnier_Pruefung_ID, pruefung_id);

                        c1OutBar1.SelectedIndex = 1;
                    }
                    else if (!StringFunktionen.ist_leer(turnier_id))
                    {
                        biso_tab_turnier.Position = biso_tab_turnier.Find(Tabellenname_Turnier_Turnier_ID, turnier_id);

                        c1OutBar1.SelectedIndex = 0;
                    }


                    if (Application.OpenForms["rimparcours_3_bauliste"] != null)
                    {
                        rimparcours_3_bauliste cwf_bauliste = (rimparcours_3_bauliste)Application.OpenForms["rimparcours_3_bauliste"];

                        if (cwf_bauliste.check_verbunden.Checked)
                        {
                            cwf_bauliste.aktualisieren();
                        }

                        cwf_bauliste = null;
                    }

                }
            }

            automatische_navigation_aktiv = brStatusNavigation;

            c1Command_undo.Enabled = true;
            c1Command_redo.Enabled = true;
        }

        /// <summary>
        /// Copies the database file over the undo copy before a change is applied. If the main file
        /// does not exist, no backup is made and the method returns at once. A failed copy (for
        /// example a file locked by another handle) is reported, and the user may retry it after
        /// 100 ms with the message loop kept running, or cancel and continue without a backup.
        /// </summary>
        private void datenbank_sichern()
        {
            // Die Datenbank wird vor einer Aktion gesichert.
            if (File.Exists(Path.Combine(Globale_Daten.pfad_db, Globale_Daten.teilpfad_db)))
            {
                bool blnErgebnis = false;

                while (blnErgebnis == false)
                {
                    try
                    {
                        // The third argument true overwrites the previous undo copy, so only one
                        // undo step is ever held on disk.
                        File.Copy(Path.Combine(Globale_Daten.pfad_db, Globale_Daten.teilpfad_db), Path.Combine(Globale_Daten.pfad_db, Globale_Daten.teilpfad_db_undo), true);
                        blnErgebnis = true;
                    }
                    catch (System.Exception ex)
                    {
                        if (MessageBox.Show(ex.Message, "Backup error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }

                        Application.DoEvents();
                        Globale_Daten.funktionen.warten(100);
                    }
                }
            }
        }
    }
}
