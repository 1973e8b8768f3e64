/*
 * Holds program-wide static state that other classes read and write directly, with no instance
 * ever needed: database file paths and the SQLite connection-string template, registration status,
 * the colour theme and plan-drawing options.
 */
namespace A {
    using ClassLibGlobal;
    using System;
    internal sealed class C {
        internal static string inputboxinhalt = string.Empty;
        internal static string pfad_programm = string.Empty;
        internal static string pfad_db = string.Empty;
        /// <summary>
        /// The {0} placeholder takes a database file path; the other settings enable foreign-key
        /// enforcement, culture-dependent date formatting and a connection pool capped at 25.
        /// </summary>
        internal static string connstring_sqlite_rumpf = "Data Source={0};Version=3; foreign keys=true; datetimeformat=CurrentCulture; Pooling=true; Max Pool Size=25";
        internal static string connstring = string.Empty;
        /// <summary>
        /// Each teilpfad_ value starts with a backslash, so appending it to a directory path that
        /// has no trailing separator gives a full file path.
        /// </summary>
        internal static string teilpfad_db = @"\db_PferdeParcoursplaner.sqlite";
        internal static string teilpfad_db_sicherung = @"\zu_db_PferdeParcoursplaner.sqlite";
        internal static string teilpfad_db_undo = @"\undo_db_PferdeParcoursplaner.sqlite";
        internal static string teilpfad_db_temp = @"\temp_db_PferdeParcoursplaner.sqlite";
        internal static string teilpfad_db_vorgaenger = @"\last_db_PferdeParcoursplaner.sqlite";
        internal static string teilpfad_hilfedokument_pdf = @"\Hilfedokument.pdf";

        internal static string modus = MainForm.EX_DCOLON;
        /// <summary>
        /// W passes this key to cgw.RC4 both to read a registration number and to encode the record
        /// it writes to reg.txt.
        /// </summary>
        internal static string key = "1234567890ABCDEF";

        /// <summary>
        /// Farbthema des Programms
        /// </summary>
        internal static string c1themenname = "Office2010Silver";

        /// <summary>
        /// Programm registriert?
        /// </summary>
        internal static bool registriert = false;
        /// <summary>
        /// Name des registrierten Nutzers
        /// </summary>
        internal static string registrierter_nutzername = string.Empty;

        // Folgende sind Optionen:
        /// <summary>
        /// Richtungspfeil im Geländeplan?
        /// </summary>
        internal static bool richtungspfeil_anzeigen = false;
        internal static float option_hindernisbreite_standard = 2; 
        internal static float option_platzbreite_standard = 20; 
        internal static float option_platztiefe_standard = 40; 
        internal static float option_schrittweite_verschiebung = 0.5f;
        /// <summary>
        /// Grid spacing in centimetres, so 100 means one metre between grid lines.
        /// </summary>
        internal static short option_rasterweite = 100; //cm
        internal static bool option_rasterweite_automatisch = false;

        /// <summary>
        /// Not initialised here, so it stays null until other code assigns it; W uses its own
        /// ClassGlobalWinF field rather than this one.
        /// </summary>
        internal static ClassGlobalWinF cgw;
    }
}
