/*
 * Finishes the form's setup and handles its load, mouse wheel and closing events. P_einrichten
 * fixes the user-folder and program-folder paths and makes sure a database file exists under the
 * user's application-data folder, either by migrating an older file or by copying the shipped one.
 * It then runs the configuration and wires the thread-exception, Enter-key and mouse-wheel
 * handlers. Form1_Load backs up the database, resets view defaults, reads the registration state
 * from config.db, fills the combo boxes for C.modus and draws the map. The marked-element list
 * created in P_einrichten must exist before Form1_Load or the wheel handler touch it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using ClassLibGlobal;
using System.Threading;


namespace A
{
    public sealed partial class P : Form
    {
        #region Konstruktor
        /// <summary>
        /// Second half of the constructor in P.cs, run there after InitializeComponent.
        /// </summary>
        private void P_einrichten()
        {
            #region globale Variablen und Konstanten

            // These are kept in fields because Verwaltungsmodus_umschalten adds them to the combo
            // box and Form1_Load writes one of them into the text box.
            text_ueberhoehen_hindernisbreite_1 = "Überhöhung 1";
            text_ueberhoehen_hindernisbreite_15 = "Überhöhung 15";
            text_ueberhoehen_hindernisbreite_2 = "Überhöhung 2";
            text_ueberhoehen_hindernisbreite_25 = "Überhöhung 25";
            text_ueberhoehen_hindernisbreite_3 = "Überhöhung 3";


            letzter_schrittpunkt_verschiebung = new DRAROVEL_Point(0, 0);

            klick_koo_x = 0;
            klick_koo_y = 0;

            #endregion

            #region globale Klassen

            // This is created before the database steps because the migration branch calls
            // SPf_neue_SQLite_Datenbank on it and Form1_Load calls entschluesseln on it.
            C.cgw = new ClassGlobalWinF("Parcoursplaner");

            #endregion

            #region Datenbankpfad bestimmen, verankern

            #region Nutzerordner

                // Path.Combine adds no trailing separator, and C.teilpfad_db and the other partial
                // paths are appended to this folder by plain string concatenation.
                C.pfad_db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Parcoursplaner");

            // The connection string always points at the user-folder file, never at the program
            // folder.
            C.connstring = C.connstring_sqlite_rumpf + C.pfad_db + C.teilpfad_db;

            #endregion

            #region Programmordner

            C.pfad_programm = Application.StartupPath;
            // Cuts the startup path just before the first "Parcoursplaner\" segment, so for
            // D:\Apps\Parcoursplaner\bin index 8 gives D:\Apps\. If the segment is absent, i
            // becomes the full length and the whole startup path is kept.
            int i = C.pfad_programm.IndexOf(@"Parcoursplaner\", 0);
            if (i < 0)
            {
                i = C.pfad_programm.Length;
            }
            if (i < 0)
            {
                DialogResult dr = MessageBox.Show("Der Pfad zum Programmordner von 'Parcoursplaner' konnte nicht bestimmt werden. Das Programm bricht ab.", "FEHLER!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            C.pfad_programm = C.pfad_programm.Substring(0, i);

            #endregion

            #region Datenbank im Programmordner vorhanden? Datenbankordner im Nutzerordner vorhanden? Soll Datenbank migriert werden?

            // Fehlt die Datenbank im Nutzerordner (%appdata%), wird sie aus dem Programmordner übernommen:
            // Liegt im Nutzerordner eine Datenbank der Vorgängerversion, wird diese migriert und übernommen,
            // sonst wird die Datenbank aus dem Programmordner kopiert.
            // Fehlt die Datenbank auch im Programmordner, wird ein Fehler gemeldet.

            if (!File.Exists(C.pfad_db + C.teilpfad_db))
            {
                // This runs only when the user folder lacks the current database file, so an
                // existing user database is never replaced.
                if (File.Exists(C.pfad_programm + C.teilpfad_db))
                {
                    if (!Directory.Exists(C.pfad_db))
                    {
                        Directory.CreateDirectory(C.pfad_db);
                    }

                    // An older-format file in the user folder takes precedence over the shipped
                    // database. Its table "parcour" is migrated, then renamed to "parcours" with
                    // key "parcours_id", and the result is copied under the current name while the
                    // older file stays in place.
                    if (File.Exists(C.pfad_db + C.teilpfad_db_vorgaenger))
                    {
                        clsDAZ_Datenbankmigration.Migration(C.connstring_sqlite_rumpf + C.pfad_db + C.teilpfad_db_vorgaenger, "parcour");
                        clsDAZ_Datenbankumbenennung.Umbenennung(C.connstring_sqlite_rumpf + C.pfad_db + C.teilpfad_db_vorgaenger, "parcour", "parcours", "parcours_id");
                        GC.Collect();
                        C.cgw.SPf_neue_SQLite_Datenbank(1000);
                        GC.Collect();
                        // This copies without overwrite, which is fine because the outer check
                        // already showed the target is absent.
                        File.Copy(C.pfad_db + C.teilpfad_db_vorgaenger, C.pfad_db + C.teilpfad_db);
                    }
                    else
                    {
                        File.Copy(C.pfad_programm + C.teilpfad_db, C.pfad_db + C.teilpfad_db, true);
                    }
                }
                else
                {
                    // This only reports the problem; the method then goes on with configuration
                    // and event wiring.
                    DialogResult dr = MessageBox.Show("Es konnte keine Datenbank gefunden werden. Wurde das Programm korrekt installiert? Das Programm bricht ab.", "FEHLER!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            #endregion

            #endregion

            #region Programm konfigurieren

            Programm_konfigurieren();

            #endregion

            #region Events anmelden

            // From here on, exceptions on Windows Forms threads go to
            // RENNORIX_Application_ThreadException instead of the default dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(RENNORIX_Application_ThreadException);
            GC.Collect();

            // (char)13 is the carriage return that the Enter key produces.
            C.SetzeKeyField(this, (char)13);

            MouseWheel += new MouseEventHandler(this.Form1_MouseWheel);

            #endregion

            #region Splitterabstand setzen

            // Moves the splitter 60 pixels toward the first panel, relative to the designer value.
            splitContainer1.SplitterDistance = splitContainer1.SplitterDistance - 60;

            #endregion

            // The list is created here rather than in Form1_Load because Form1_Load only clears it
            // and the wheel handler reads its Count.
            liste_guid_elemente_markiert = new List<string>();

        }
        #endregion
        #region Hilfsfunktionen

        #region Eigene Exceptions - Handling für Threads
        /// <summary>
        /// Wraps the thread exception in YP and hands it to C.ExceptionMsg. If reporting itself
        /// throws, that exception is swallowed and a generic stop message is shown, so the handler
        /// never rethrows.
        /// </summary>
        private static void RENNORIX_Application_ThreadException(Object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                C.ExceptionMsg(new YP(t.Exception));
            }
            catch
            {
                DialogResult result = MessageBox.Show("Eine unerwartete Fehlermeldung ist aufgetreten", "FEHLER!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion

        #region Mausrad Events
        /// <summary> 
        /// Mausrad: zoomt die markierten Hindernisse
        /// </summary>
        private void Form1_MouseWheel(Object sender, MouseEventArgs e)
        {
            // There is nothing to zoom when the map holds no files.
            if (C.GIS_Keine_Dateien(GIS))
            {
                return;
            }

            if (e.Delta != 0)
            {
                if (liste_guid_elemente_markiert.Count > 1)
                {
                    // One wheel notch reports a Delta of 120, so 120 gives a step of 1 and -240
                    // gives -2. The division is integer, so any magnitude below 120 gives 0.
                    // Zooming happens only when more than one element is marked.
                    zoom_hindernisse((int)Math.Round((double)(e.Delta / 120)));
                }
            }

        }
        #endregion

        #region Verwaltungsmodus

        /// <summary>
        /// Refills the three combo boxes for the given mode, and clearing them first keeps repeated
        /// calls from stacking entries. "Einfach" fills all three boxes, while "Erweitert" leaves
        /// the rule-set box empty and offers only the first elevation text. Any other string leaves
        /// all three boxes empty.
        /// </summary>
        private void Verwaltungsmodus_umschalten(string modus)
        {
            c1Combo_regelwerk.ClearItems();
            c1Combo_parcours_tempo.ClearItems();
            c1Combo_ueberhoehung_hindernisbreite.ClearItems();

            if (modus == "Einfach")
            {
                c1Combo_regelwerk.AddItem("Regelwerk 1");
                c1Combo_regelwerk.AddItem("Regelwerk 2");
                c1Combo_regelwerk.AddItem("Regelwerk 3");
                c1Combo_regelwerk.AddItem("Regelwerk 4");
                c1Combo_regelwerk.AddItem("Regelwerk 5");
                c1Combo_regelwerk.AddItem("Regelwerk 6");

                c1Combo_parcours_tempo.AddItem("Tempo 1");
                c1Combo_parcours_tempo.AddItem("Tempo 2");
                c1Combo_parcours_tempo.AddItem("Tempo 3");
                c1Combo_parcours_tempo.AddItem("Tempo 4");
                c1Combo_parcours_tempo.AddItem("Tempo 5");
                c1Combo_parcours_tempo.AddItem("Tempo 6");
                c1Combo_parcours_tempo.AddItem("Tempo 7");
                c1Combo_parcours_tempo.AddItem("Tempo 8");
                c1Combo_parcours_tempo.AddItem("Tempo 9");

                c1Combo_ueberhoehung_hindernisbreite.AddItem(text_ueberhoehen_hindernisbreite_1);
                c1Combo_ueberhoehung_hindernisbreite.AddItem(text_ueberhoehen_hindernisbreite_15);
                c1Combo_ueberhoehung_hindernisbreite.AddItem(text_ueberhoehen_hindernisbreite_2);
                c1Combo_ueberhoehung_hindernisbreite.AddItem(text_ueberhoehen_hindernisbreite_25);
                c1Combo_ueberhoehung_hindernisbreite.AddItem(text_ueberhoehen_hindernisbreite_3);
            }
            else if (modus == "Erweitert")
            {
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 1");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 2");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 3");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 4");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 5");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 6");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 7");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 8");
                c1Combo_parcours_tempo.AddItem("Tempo erweitert 9");

                c1Combo_ueberhoehung_hindernisbreite.AddItem(text_ueberhoehen_hindernisbreite_1);
            }
        }

        #endregion

        #endregion

        #region Events

        #region Event Formular_Load

        private void Form1_Load(Object sender, EventArgs e)
        {
            #region Sicherungskopie der Datenbank anlegen

            if (File.Exists(C.pfad_db + C.teilpfad_db))
            {
                try
                {
                    // The overwrite flag is false, so once a backup exists, Copy throws and the
                    // catch keeps the older backup. A backup is therefore written only on a load
                    // where none exists yet, and any other copy failure is ignored the same way.
                    File.Copy(C.pfad_db + C.teilpfad_db, C.pfad_db + C.teilpfad_db_sicherung, false);
                }
                catch
                {
                    // nichts tun
                }
            }

            #endregion

            #region globale Variablen

            // These defaults are reset on every load: elevation text 15, label size 4, scale
            // factor 0.02 and no current parcours.
            txt_ueberhoehung_hindernisbreite.Text = text_ueberhoehen_hindernisbreite_15;
            groesse_hindernisbeschriftung = 4;
            skalierungsfaktor = 0.02;

            guid_id_parcours_aktuell = string.Empty;

            liste_guid_elemente_markiert.Clear();

            #endregion

            #region Formular-Elemente


            // This sets the base title, and the registration branches below append a suffix to
            // this.Text.
            C.NewForm(this, "Parcoursplaner " + C.program_version + " Alpha");

            // Registrierungsstatus aus Config-Datei lesen
            if (File.Exists(C.pfad_db + @"\" + "config.db"))
            {
                StreamReader fp = File.OpenText(C.pfad_db + @"\" + "config.db");
                string input = string.Empty;
                try
                {
                    // Only the first line is read, and it is decrypted with C.key.
                    input = C.cgw.entschluesseln(fp.ReadLine(), C.key);
                }
                catch
                {
                    fp.Close();
                    DialogResult result_helpme = MessageBox.Show("'Parcoursplaner' hat die Konfigurationsdatei " + C.pfad_db + @"\config.db nicht öffnen können, da sie nicht bearbeitet werden kann, weil sie mit einer anderen ('älteren') Version von 'Parcoursplaner' generiert wurde. Ihre Einstellungen dieser alten Version von 'Parcoursplaner' konnten deshalb nicht übernommen werden." + C.NewLineString() + C.NewLineString() + "Sollte dies ein erneutes Problem sein, wenden Sie sich an das Supportteam unter: www.support.example - Vielen Dank!", "HINWEIS!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // A file that cannot be decrypted is deleted, so the existence check below is
                    // skipped and the unregistered state set here stays.
                    File.Delete(C.pfad_db + @"\" + "config.db");

                    C.registriert = false;
                    C.registrierter_nutzername = string.Empty;

                    C.NewForm(this, this.Text + " (Nicht registriert)");

                }
                finally
                {
                    fp.Close();
                }

                // The file is still present only when decryption succeeded, since the catch
                // deletes it.
                if (File.Exists(C.pfad_db + @"\" + "config.db"))
                {
                    // The machine name is expected after the first '|' and the user name from two
                    // characters past the last ':' up to the last '|'. For "Lizenz: Muster|HOST"
                    // on machine HOST the check passes, and the name starts at index 8 and is cut
                    // at '|', giving "Muster".
                    if (input.Substring(input.IndexOf('|') + 1) == Environment.MachineName)
                    {
                        C.registriert = true;
                        C.registrierter_nutzername = input.Substring(input.LastIndexOf(':') + 2);
                        C.registrierter_nutzername = C.registrierter_nutzername.Substring(0, C.registrierter_nutzername.LastIndexOf('|'));
                        C.NewForm(this, this.Text + " (Registriert bei: " + C.registrierter_nutzername);
                    }
                    else
                    {
                        C.registriert = false;
                        C.registrierter_nutzername = string.Empty;
                        C.NewForm(this, this.Text + " (Nicht registriert)");
                        // A config whose machine part differs from this machine is treated as
                        // unreadable: the user is told and the file is deleted, so the next start
                        // runs unregistered without a message.
                        DialogResult result_helpme = MessageBox.Show("'Parcoursplaner' hat die Konfigurationsdatei " + C.pfad_db + @"\config.db nicht korrekt lesen können. Ihre Einstellungen wurden auf die Stardardwerte zurückgesetzt." + C.NewLineString() + C.NewLineString() + "Sollte dies ein erneutes Problem sein, wenden Sie sich an das Supportteam unter: www.support.example - Vielen Dank!", "HINWEIS!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        
                        File.Delete(C.pfad_db + @"\" + "config.db");
                    }

                }
            }
            else
            {
                // When no config file exists, the program runs unregistered and shows no message.
                C.registriert = false;
                C.registrierter_nutzername = string.Empty;
                C.NewForm(this, this.Text + " (Nicht registriert)");
            }

            c1OutBar1.SelectedIndex = 0;

            // The map is emptied before the areas are set and drawn.
            C.GIS_Dateien_entfernen(GIS);

            Bereichsverwaltung_setzen();

            FormularelementeSetzen_aktualisieren();
            Verwaltungsmodus_umschalten(C.modus);

            // The parameter parcour_id with value "-1" serves as a marker. When GetParam returns
            // null, this one-time step runs and SetParam writes the marker, so later loads skip
            // the block.
            if (C.GetParam(C.connstring, "parcour", "parcour_id", "-1") == null)
            {
                if (C.modus == "Erweitert")
                {
                    // In "Erweitert" mode the table "parcour" in the current database is migrated
                    // and the form refreshed before the notice; in other modes only the marker is
                    // written.
                    int result_id_parcour = clsDAZ_Datenbankmigration.Migration(C.connstring, "parcour");
                    C.SetParam(C.connstring, "parcour", "parcour_id", "-1");
                    FormularelementeSetzen_aktualisieren();

                    DialogResult result_cp_and_tempo_count = MessageBox.Show("Es wurden alle notwendigen Änderungen an der Datenbank vorgenommen, damit Programfunktionen unterstützt werden, die in vorangegangenen Programmversionen noch nicht vorhanden waren." + C.NewLineString() + C.NewLineString() + "Es wird nun dringend empfohlen, anwenderdefinierte Schaltstellen und Überhöhungen zu prüfen und zurückzusetzen. Es wurden eine Standardschaltstelle 50 cm/s hinzugefügt, sowie ein Standardüberhöhung 15 cm definiert.", "HINWEIS!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    int result_id_parcour = C.SetParam(C.connstring, "parcour", "parcour_id", "-1");
                }
                
            }

            Bereichsverwaltung_zeichnen(false);

            // The handler is called directly with a null sender and null args, so it may not rely
            // on either.
            button_parcour_aktualisieren_Click(null, null);

            C.GIS_Neuzeichnen(GIS);

            // The viewer is set up after the parcours has been loaded: nearest-point editor mode,
            // transparency offset -5, block layer updates off, select mode and default extents.
            C.SetzeRendererTyp(GIS.Viewer, DRAROVEL_EditorMode.NearestPoint);
            C.SetzeElementeTransparenzProzentualOffset(GIS.Viewer, -5);
            C.SetzeBlockLayerUpdateAktiv(c1Command_selectmodus, false);
            C.SetzeAnzeigemodus(GIS, DRAROVEL_ViewerMode.Select);
            C.SetzeDefaultExtents(GIS, C.GetGISDefaultExtents());

            // Like the refresh above, this is invoked with nulls to apply the current layer
            // selection once at startup.
            ablauf_nach_click_layerauswahl(null, null);


            #endregion
        }

        #endregion

        #region Event Formular_FormClosing

        private void Form1_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // schliessen_ohne_frage skips the confirmation, and in both branches
            // form_schliessen(true) runs whenever closing goes ahead.
            if (!schliessen_ohne_frage)
            {
                // The default button is No, so pressing Enter at the prompt keeps the application
                // open by setting e.Cancel.
                if (MessageBox.Show("Wollen Sie die Anwendung beenden?", "FRAGE!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    form_schliessen(true);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                form_schliessen(true);
            }
        }

        #endregion
        #endregion
    }
}
