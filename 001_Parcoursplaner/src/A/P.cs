/*
 * Holds the main window's state and controls. The constructor first runs InitializeComponent, then
 * sets an application-wide theme, opens a project file in the GIS viewer and finally calls
 * P_einrichten, so that last call runs after every control exists and the project is loaded. The
 * plain fields keep element selection, mouse and key state, the current course GUID and print and
 * navigation flags as instance state, so they are shared by every method of this partial class.
 * Data comes from one typed dataset, dset_parcours1, through four table adapters and six binding
 * sources. Members of two Global classes are imported with using static, so a name that exists in
 * both makes any unqualified use of it ambiguous and stops compilation.
 */
using C1.Win.C1Command;
using C1.Win.C1Themes;
using Datenzugriff;
using GemeinsamenDll;
using LadeSpeicherVorgang;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using static GemeinsamenDll.Global;
using static zalleren.Global;
using C1.Win.C1Input;
using System.Runtime.CompilerServices;


namespace A
{
    public sealed partial class P : Form
    {   //Global

        /// <summary>
        /// Starts at 1. Because it is internal, any type in the assembly can replace it, and
        /// nothing here limits its range, so zero or negative values are not rejected at this
        /// point.
        /// </summary>
        internal double skalierungsfaktor = 1;

        //Variablen









        string text_ueberhoehen_hindernisbreite_1;
        /// <summary>
        /// Like the field just above, this string and the next three have no initializer, so each
        /// is null until it is assigned; concatenating or measuring one of them earlier has to
        /// allow for null.
        /// </summary>
        string text_ueberhoehen_hindernisbreite_15;
        string text_ueberhoehen_hindernisbreite_2;
        string text_ueberhoehen_hindernisbreite_25;
        string text_ueberhoehen_hindernisbreite_3;
        /// <summary>
        /// The default size is 10. As a short it holds -32768 to 32767, so a value from an int or a
        /// C1NumericEdit needs an explicit cast before it can be stored here.
        /// </summary>
        internal short groesse_hindernisbeschriftung = 10;

        //Elemente verschieben
        LorlaRel.RENNORIX.DRAROVEL_Layer edit_layer;
        /// <summary>
        /// Starts false and keeps its value between event calls because it is a field, so whatever
        /// sets it must also clear it, or later handlers still see true.
        /// </summary>
        bool maus_links_gedrueckt_in_bewegung = false;
        /// <summary>
        /// Created together with the form, so it is empty but never null at first.
        /// List&lt;String&gt; keeps insertion order and allows duplicates, so a GUID added twice
        /// appears twice unless the caller checks Contains first. Because it is internal, other
        /// types in the assembly can change it as well.
        /// </summary>
        internal List<String> liste_guid_elemente_markiert = new List<String>();


        /// <summary>
        /// Has no initializer, so it is null until a value is assigned; comparisons made before
        /// then get null, not an empty string.
        /// </summary>
        internal string guid_id_parcours_aktuell;


        /// <summary>
        /// Starts false and is internal, so other types in the assembly can read or switch it.
        /// </summary>
        internal bool automatische_navigation_aktiv = false;


        /// <summary>
        /// Starts false and is internal, like the navigation flag above.
        /// </summary>
        internal bool druck_aktiv = false;


        /// <summary>
        /// A null string until it is assigned, and it is kept alongside the pointer-sized tag on
        /// the next line.
        /// </summary>
        string grafik_markiert_layer;
        /// <summary>
        /// An IntPtr starts as IntPtr.Zero, and its width follows the process: 4 bytes in a 32-bit
        /// process and 8 bytes in a 64-bit one.
        /// </summary>
        IntPtr tag_grafik_markiert_shape;



        /// <summary>
        /// Starts false, so closing follows the default path until some code sets it.
        /// </summary>
        bool schliessen_ohne_frage = false;

        /// <summary>
        /// These four key and selection flags all start false. As fields they outlive a single key
        /// event, so a flag set on key-down stays set until some code clears it.
        /// </summary>
        bool taste_gedrueckt = false;
        bool leertaste_gedrueckt = false;
        bool shifttaste_gedrueckt = false;
        bool elementauswahl_geaendert = false;

        /// <summary>
        /// Has no initializer, so its starting value is the default of the DRAROVEL_Point type:
        /// null if that type is a class, or a zeroed value if it is a struct.
        /// </summary>
        LorlaRel.RENNORIX.DRAROVEL_Point letzter_schrittpunkt_verschiebung;

        /// <summary>
        /// WinForms mouse coordinates are int, so storing them in a short needs a cast, and in C#'s
        /// default unchecked context a value past the range wraps. For example, 40000 becomes 40000
        /// - 65536 = -25536.
        /// </summary>
        short klick_koo_x;
        short klick_koo_y;
        private C1.Win.C1Input.C1Label c1Label1;
        /// <summary>
        /// Internal, unlike most designer controls here, so other types in the assembly can read
        /// its value directly.
        /// </summary>
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_parcourshoehe;
        /// <summary>
        /// Follows the standard designer pattern: components created with this container are added
        /// to it so that they can be disposed together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A single ToolTip provider for the form. Each control gets its text through SetToolTip on
        /// this one instance rather than through a property of its own.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;

        public P()
        {
            // Must run first. GIS has no field initializer and is used two lines below, so it has
            // to be created in InitializeComponent; calling Open before this line would throw a
            // NullReferenceException.
            InitializeComponent();
            // The theme is set through the C1ThemeController type rather than through the
            // c1ThemeController1 instance, so the setting is application-wide and not limited to
            // this form.
            C1.Win.C1Themes.C1ThemeController.ApplicationTheme = "MetroDark";
            // The verbatim string keeps the backslash literal. The path is relative, so where the
            // file is found depends on how the viewer resolves it; standard .NET file access
            // resolves against the current working directory, which can differ from the startup
            // folder logged below.
            GIS.Open(@"shapes\hintergrund.ttkproject");

            // Debug.WriteLine is marked Conditional("DEBUG"), so release builds drop the whole
            // call, including the read of Application.StartupPath.
            Debug.WriteLine(Application.StartupPath);

            // Runs last, so it can rely on the controls created above, the theme already being set
            // and the project already being open.
            P_einrichten();
        }
        /// <summary>
        /// The designer constructs and configures the panels and buttons from here on inside
        /// InitializeComponent, so renaming one of them by hand, without the designer, breaks the
        /// references there.
        /// </summary>
        private System.Windows.Forms.Panel panel_neue_elemente;
        private C1.Win.C1Input.C1Button b_steilsprung_neu;
        private C1.Win.C1Input.C1Button b_oxer_neu;
        private C1.Win.C1Input.C1Button b_natur_neu;
        private C1.Win.C1Input.C1Button b_wall_neu;
        private C1.Win.C1Input.C1Button b_hecke_neu;
        private C1.Win.C1Input.C1Button b_graben_neu;
        private C1.Win.C1Input.C1Button b_mauer_neu;
        private C1.Win.C1Input.C1Button b_ziellinie_neu;
        private C1.Win.C1Input.C1Button b_startlinie_neu;
        private C1.Win.C1Input.C1Button b_richterturm_neu;
        private C1.Win.C1Input.C1Button b_einritt_neu;
        private System.Windows.Forms.Panel panel_elemente_tasten;
        private System.Windows.Forms.Panel panel_parcours_felder;
        private System.Windows.Forms.Panel panel_elemente_felder;
        private C1.Win.C1Input.C1Button b_element_loeschen;
        private C1.Win.C1Input.C1Button b_text_neu;
        /// <summary>
        /// galdaTia_elemente, galdaTia_parcours, galdaTia_turniere and galdaTia_pruefungen are four
        /// instances of the same GaldaTia type.
        /// </summary>
        private C1.Win.GaldaTia.GaldaTia galdaTia_elemente;
        private C1.Win.GaldaTia.GaldaTia galdaTia_parcours;
        private C1.Win.C1Input.C1Label c1Label3;
        private C1.Win.C1Input.C1Label c1Label5;
        /// <summary>
        /// txt_datum is a C1TextBox, not a date control, so its value arrives as text and has to be
        /// parsed before date calculations.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_datum;
        private C1.Win.C1Input.C1Label c1Label4;
        private C1.Win.C1Input.C1TextBox txt_ort;
        private C1.Win.C1Input.C1Button b_turnier_neu;
        private C1.Win.C1Input.C1Button b_turnier_loeschen;
        private C1.Win.GaldaTia.GaldaTia galdaTia_turniere;
        private System.Windows.Forms.Panel panel_turnier_felder;
        /// <summary>
        /// C1Command objects declared further down are placed in menus and toolbars through
        /// C1CommandLink objects, so one command can be reached from several places while keeping
        /// one handler.
        /// </summary>
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1OutPage c1OutPage_elementliste;
        private C1.Win.C1Command.C1OutPage c1OutPage_steuerung;
        private System.Windows.Forms.Label lbl_ueberhoehung_hindernisbreite;
        private System.Windows.Forms.CheckBox check_hindernisname_anzeigen;
        private System.Windows.Forms.CheckBox check_reitweg_anzeigen;
        private C1.Win.C1Command.C1OutPage c1OutPage_parcours;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_element_name;
        private C1.Win.C1Input.C1TextBox txt_element_name;
        /// <summary>
        /// txt_element_hoehe and txt_element_breite are text boxes, unlike the C1NumericEdit course
        /// fields, so their contents are strings that need parsing and can be empty or non-numeric.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_element_hoehe;
        private C1.Win.C1Input.C1TextBox txt_element_breite;
        private System.Windows.Forms.Label lbl_element_breite;
        private C1.Win.C1Input.C1TextBox txt_element_farbe;
        private System.Windows.Forms.Label lbl_element_farbe;
        /// <summary>
        /// The phase, sort and number fields of an element are also C1TextBox controls, so numbers
        /// in them are text until they are converted.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_element_nummer_phase;
        private System.Windows.Forms.Label lbl_element_phase;
        private C1.Win.C1Input.C1TextBox txt_element_nummer_sortierung;
        private System.Windows.Forms.Label lbl_element_nr;
        private C1.Win.C1Input.C1TextBox txt_element_nummer;
        private C1.Win.C1Input.C1Button b_element_neu;
        private C1.Win.C1Input.C1TextBox txt_element_beschreibung;
        private System.Windows.Forms.Label lbl_element_beschreibung;
        private System.Windows.Forms.Panel panel_turnier_tasten;
        private System.Windows.Forms.Panel panel_parcours_tasten;
        private C1.Win.C1Input.C1Button b_parcours_loeschen;
        private C1.Win.C1Input.C1Button b_parcours_neu;
        private C1.Win.C1Input.C1TextBox txt_parcours_parcoursnummer;
        private C1.Win.C1Input.C1Label c1Label9;
        private C1.Win.C1Input.C1Label c1Label11;
        /// <summary>
        /// Internal, as are the length, minimum time and tempo edits around it, so other types in
        /// the assembly can read these values directly.
        /// </summary>
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_anzahl_hindernisse;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_parcourslaenge;
        private C1.Win.C1Input.C1Label c1Label10;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_minzeit_sec;
        private C1.Win.C1Input.C1TextBox txt_parcours_bemerkungen;
        private C1.Win.C1Input.C1Label c1Label13;
        private C1.Win.C1Input.C1Button b_zeit_ausrechnen;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_tempo;
        private C1.Win.C1Input.C1Label c1Label14;
        private System.Windows.Forms.Label lbl_element_art;
        private C1.Win.CybeLor.C1Combo combo_elementart;
        private C1.Win.C1Input.C1Button b_elementeingabe_abbrechen;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// The grids for pruefungen, elemente and parcours each have their own context menu, and
        /// each menu's commands are attached through the C1CommandLink fields declared next to it.
        /// </summary>
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu_grid_pruefungen;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1Command c1Command_pruefung_duplizieren;
        private C1.Win.C1Command.C1Command c1Command_zeile_einfuegen;
        private System.Windows.Forms.Panel panel_turnierauswahl;
        private System.Windows.Forms.Label label4;
        private C1.Win.CybeLor.C1Combo c1Combo_turnierauswahl;
        private C1.Win.C1Input.C1Button b_turnierauswahl_abbrechen;
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu_grid_elemente;
        private C1.Win.C1Command.C1CommandLink c1CommandLink4;
        private C1.Win.C1Command.C1Command c1Command_element_duplizieren;
        private C1.Win.C1Command.C1CommandLink c1CommandLink3;
        private C1.Win.C1Command.C1Command c1Command_pruefung_kopie_zu_turnier;
        private C1.Win.C1Command.C1OutPage c1OutPage_pruefungen;
        private C1.Win.GaldaTia.GaldaTia galdaTia_pruefungen;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1Input.C1TextBox txt_pruefung_bemerkungen;
        private C1.Win.C1Input.C1Label c1Label15;
        private C1.Win.C1Input.C1TextBox txt_pruefung_richtverfahren;
        private C1.Win.C1Input.C1Label lbl_richtverfahren;
        private C1.Win.C1Input.C1TextBox txt_pruefung_pruefungnummer;
        private C1.Win.C1Input.C1Label c1Label18;
        private C1.Win.C1Input.C1TextBox txt_pruefung_pruefungklasse;
        private C1.Win.C1Input.C1Label c1Label19;
        private C1.Win.C1Input.C1TextBox txt_pruefung_pruefungname;
        private C1.Win.C1Input.C1Label c1Label20;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Input.C1Button b_pruefung_loeschen;
        private C1.Win.C1Input.C1Button b_pruefung_neu;
        private C1.Win.C1Input.C1Label c1Label6;
        private C1.Win.C1Input.C1Label c1Label2;
        private C1.Win.C1Input.C1Label c1Label7;
        private C1.Win.C1Input.C1Label lbl_parcours_spruenge;
        private C1.Win.C1Input.C1Label c1Label8;
        private System.Windows.Forms.Panel panel_pruefungsauswahl;
        private C1.Win.CybeLor.C1Combo c1Combo_pruefungsauswahl;
        private C1.Win.C1Input.C1Button b_pruefungsauswahl_abbrechen;
        private System.Windows.Forms.Label label5;
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu_grid_parcours;
        private C1.Win.C1Command.C1CommandLink c1CommandLink6;
        private C1.Win.C1Command.C1Command c1Command_parcours_duplizieren;
        private C1.Win.C1Command.C1CommandLink c1CommandLink5;
        private C1.Win.C1Command.C1Command c1Command_parcours_kopieren;
        /// <summary>
        /// txt_parcours_parcoursbreite and txt_parcours_maxzeit_sec are private, while most other
        /// course numeric edits are internal, so only code in this class reaches these two.
        /// </summary>
        private C1.Win.C1Input.C1NumericEdit txt_parcours_parcoursbreite;
        private C1.Win.C1Input.C1NumericEdit txt_parcours_maxzeit_sec;
        /// <summary>
        /// Unlike the counts around it, txt_parcours_spruenge is a text box, so its content is free
        /// text.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_parcours_spruenge;
        private C1.Win.C1Command.C1CommandMenu c1CommandMenu_dummy;
        private C1.Win.C1Command.C1CommandLink c1CommandLink16;
        /// <summary>
        /// The centre coordinates are entered as text, so they must be parsed before any
        /// arithmetic.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_mittelpunkt_x;
        private C1.Win.C1Input.C1TextBox txt_mittelpunkt_y;
        private System.Windows.Forms.Label lbl_element_verschiebung;
        /// <summary>
        /// These movement, rotation and layer-order buttons are plain System.Windows.Forms.Button
        /// controls, a different type from the C1Button controls around them.
        /// </summary>
        private System.Windows.Forms.Button b_minusy;
        private System.Windows.Forms.Button b_minusx;
        private System.Windows.Forms.Button b_plusy;
        private System.Windows.Forms.Button b_plusx;
        private System.Windows.Forms.Button b_rotation_links;
        private System.Windows.Forms.Button b_rotation_rechts;
        private System.Windows.Forms.Button b_element_nachunten;
        private System.Windows.Forms.Button b_element_nachoben;
        /// <summary>
        /// The rotation angle is a C1TextBox, so it is read as text and converted before use.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_rotationswinkel;
        private C1.Win.C1Input.C1Button b_reitlinie_loeschen;
        private C1.Win.C1Input.C1Label c1Label16;
        /// <summary>
        /// Despite its b_ prefix this is a CheckBox, so it keeps a Checked state between clicks
        /// instead of only triggering a single action.
        /// </summary>
        private System.Windows.Forms.CheckBox b_reitlinie_zeichnen;
        private System.Windows.Forms.Button b_element_ganznachunten;
        private System.Windows.Forms.Button b_element_ganznachoben;
        private System.Windows.Forms.CheckBox check_platzbemassung_anzeigen;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private C1.Win.C1Command.C1Command c1Command_parcours_drucken;
        private C1.Win.C1Input.C1NumericEdit txt_parcours_anzahl_kombinationen;
        private C1.Win.C1Input.C1Button b_rechteck_neu;
        private C1.Win.C1Input.C1Button b_kreis_neu;
        private C1.Win.C1Input.C1Button b_linie_neu;
        private C1.Win.C1Input.C1Button b_huegel_neu;
        private C1.Win.C1Input.C1Button b_flusslauf_neu;
        private System.Windows.Forms.CheckBox check_massstabbalken_anzeigen;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// The _p2 controls repeat the riding line and course figure fields with their own
        /// instances, so an event wired to one set does not affect the other.
        /// </summary>
        private System.Windows.Forms.CheckBox b_reitlinie_zeichnen_p2;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_parcourslaenge_p2;
        private C1.Win.C1Input.C1Button b_reitlinie_loeschen_p2;
        private C1.Win.C1Input.C1Label c1Label21;
        private C1.Win.C1Input.C1Label c1Label22;
        private C1.Win.C1Input.C1NumericEdit txt_parcours_maxzeit_sec_p2;
        private C1.Win.C1Input.C1Label c1Label23;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_minzeit_sec_p2;
        private C1.Win.C1Input.C1Label c1Label24;
        private C1.Win.C1Input.C1Label c1Label25;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_anzahl_hindernisse_p2;
        private C1.Win.C1Input.C1Label c1Label26;
        private C1.Win.C1Input.C1NumericEdit txt_parcours_anzahl_kombinationen_p2;
        private C1.Win.C1Command.C1Command c1Command_register;
        private C1.Win.C1Input.C1Button b_triplebarre_neu;
        private C1.Win.C1Input.C1Button b_blumeninsel_neu;
        private C1.Win.C1Input.C1TextBox txt_hoehe;
        private C1.Win.C1Input.C1Label lbl_pruefung_hoehe;
        private C1.Win.C1Input.C1TextBox txt_lpo_paragraph;
        private C1.Win.C1Input.C1Label lbl_regelwerk_nr;
        private System.Windows.Forms.CheckBox check_hindernistabelle_einbeziehen;
        private C1.Win.C1Command.C1Command c1Command_zuruecksetzen_auf_sicherung;
        private C1.Win.C1Command.C1Command c1Command_sichern;
        /// <summary>
        /// Despite the c1Command_ prefix, this is a C1CommandMenu, a container for commands, not a
        /// single command.
        /// </summary>
        private C1.Win.C1Command.C1CommandMenu c1Command_menu_sicherung;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Internal, so other types in the assembly can reach the outbar and its pages.
        /// </summary>
        internal C1.Win.C1Command.C1OutBar c1OutBar1;
        private C1.Win.C1Command.C1OutPage c1OutPage_turniere;
        internal System.Windows.Forms.CheckBox check_richtungspfeile_anzeigen;
        private C1.Win.C1Input.C1Button b_staender_neu;
        private C1.Win.C1Input.C1Button b_bodenstange_neu;
        private C1.Win.C1Input.C1Button b_cavaletti_neu;
        private C1.Win.C1Command.C1Command c1Command_turnier_exportieren;
        private C1.Win.C1Command.C1Command c1Command_turnier_importieren;
        /// <summary>
        /// A single dialog instance kept for the life of the form, so settings such as the last
        /// file name stay on it between calls to ShowDialog.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.CheckBox check_reitlinie_drucken;
        private System.Windows.Forms.Label lbl_element_hoehe;
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu_extras;
        private C1.Win.C1Command.C1CommandLink c1CommandLink30;
        private C1.Win.C1Command.C1CommandLink c1CommandLink31;
        private C1.Win.C1Command.C1CommandLink c1CommandLink32;
        private C1.Win.C1Command.C1CommandLink c1CommandLink33;
        private C1.Win.C1Command.C1CommandLink c1CommandLink34;
        /// <summary>
        /// The four OK buttons for turnier, element, parcours and pruefung are internal, unlike the
        /// matching new and delete buttons.
        /// </summary>
        internal C1.Win.C1Input.C1Button b_turnier_ok;
        internal C1.Win.C1Input.C1Button b_element_ok;
        internal C1.Win.C1Input.C1Button b_parcours_ok;
        internal C1.Win.C1Input.C1Button b_pruefung_ok;
        private C1.Win.C1Command.C1Command c1Command_drucken_bauliste;
        private C1.Win.C1Input.C1Button b_baum_neu;
        /// <summary>
        /// txt_element_elementart is a text box that exists alongside the combo_elementart combo
        /// declared above.
        /// </summary>
        private C1.Win.C1Input.C1TextBox txt_element_elementart;
        private C1.Win.C1Input.C1Button b_kreuz_neu;
        private C1.Win.C1Input.C1Label c1Label29;
        private C1.Win.C1Input.C1Label c1Label30;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// The map viewer control. The constructor opens the project through it right after
        /// InitializeComponent.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd GIS;
        /// <summary>
        /// The standard obstacle width and arena size are numeric edits, so their values come typed
        /// rather than as text.
        /// </summary>
        private C1.Win.C1Input.C1NumericEdit txt_hindernisbreite_standard;
        private C1.Win.C1Input.C1NumericEdit txt_platzbreite_standard;
        private C1.Win.C1Input.C1NumericEdit txt_platztiefe_standard;
        private C1.Win.C1Input.C1NumericEdit txt_schrittweite_verschiebung;
        private C1.Win.CybeLor.C1Combo c1Combo_parcours_tempo;
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu_gis;
        private C1.Win.C1Command.C1CommandLink c1CommandLink25;
        private C1.Win.C1Command.C1Command c1Command_element_neu;
        private C1.Win.C1Input.C1Label c1Label31;
        private C1.Win.CybeLor.C1Combo c1Combo_regelwerk;
        private C1.Win.C1Input.C1TextBox txt_parcourschef_name;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox check_koordinaten_in_bauliste;
        private C1.Win.C1Command.C1ContextMenu c1ContextMenu_drucken;
        private C1.Win.C1Command.C1CommandLink c1CommandLink26;
        private C1.Win.C1Command.C1CommandLink c1CommandLink28;
        private C1.Win.C1Command.C1CommandLink c1CommandLink29;
        private C1.Win.C1Command.C1Command c1Command_druck_plan;
        private C1.Win.C1Command.C1CommandLink c1CommandLink35;
        private C1.Win.C1Command.C1Command c1Command_kopieren_plan;
        private C1.Win.C1Command.C1Command c1Command_druckmenue;
        private C1.Win.C1Input.C1Button b_trabstangen_neu;
        private C1.Win.C1Input.C1Button b_kreuz_stange_neu;
        private C1.Win.C1Input.C1Button b_symbol_neu;
        private C1.Win.C1Input.C1Button b_fahr02_neu;
        private C1.Win.C1Input.C1Button b_fahr03_neu;
        private C1.Win.C1Input.C1Button b_fahr01_neu;
        private System.Windows.Forms.Panel panel_neue_elemente_fahren;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// The designer-numbered c1Button controls carry no meaning in their names; what each one
        /// does is set only by the handlers wired to it.
        /// </summary>
        private C1.Win.C1Input.C1Button c1Button4;
        private C1.Win.C1Input.C1Button c1Button9;
        private C1.Win.C1Input.C1Button c1Button10;
        private C1.Win.C1Input.C1Button c1Button11;
        private C1.Win.C1Input.C1Button c1Button12;
        private C1.Win.C1Input.C1Button c1Button13;
        private C1.Win.C1Input.C1Button c1Button14;
        private C1.Win.C1Input.C1Button b_elementeingabe_fahren_abbrechen;
        private System.Windows.Forms.Label label15;
        private C1.Win.C1Input.C1Button c1Button16;
        private C1.Win.C1Input.C1Button c1Button18;
        private C1.Win.C1Input.C1Button c1Button20;
        private C1.Win.C1Input.C1Button c1Button23;
        private C1.Win.C1Input.C1Button c1Button27;
        private C1.Win.C1Input.C1Button b_fahr_einfahrt_neu;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// If these two radio buttons share the group_modus container, WinForms lets only one of
        /// them be checked at a time.
        /// </summary>
        private System.Windows.Forms.RadioButton radio_fahrsport;
        private System.Windows.Forms.RadioButton radio_reitsport;
        private System.Windows.Forms.GroupBox group_modus;
        private C1.Win.C1Input.C1Button b_fahr07_neu;
        private C1.Win.C1Input.C1Button b_fahr06_neu;
        private C1.Win.C1Input.C1Button b_fahr05_neu;
        private C1.Win.C1Input.C1Button b_richtungspfeil_neu;
        private C1.Win.C1Input.C1Button c1Button1;
        private C1.Win.C1Input.C1TextBox txt_pruefung_fei_rg;
        private C1.Win.C1Input.C1Label lbl_pruefung_fei_rg;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_hindernisfehler;
        private C1.Win.C1Input.C1Label c1Label33;
        internal C1.Win.C1Input.C1NumericEdit txt_parcours_zuschlag;
        private C1.Win.C1Input.C1Label c1Label32;
        private C1.Win.C1Input.C1TextBox txt_parcours_hindernisbreite;
        private C1.Win.C1Input.C1Label c1Label27;
        private C1.Win.C1Input.C1Button b_fahr09_neu;
        private C1.Win.C1Input.C1Button b_fahr08_neu;
        private C1.Win.C1Command.C1CommandLink c1CommandLink19;
        private C1.Win.C1Command.C1Command c1Command_druck_plan_prufungsbemerkungen;
        /// <summary>
        /// The combo and the text box for ueberhoehung are separate controls; nothing in their
        /// types keeps them in sync.
        /// </summary>
        private C1.Win.CybeLor.C1Combo c1Combo_ueberhoehung_hindernisbreite;
        private C1.Win.C1Input.C1TextBox txt_ueberhoehung_hindernisbreite;
        private C1.Win.C1Input.C1NumericEdit txt_schriftgroesse_hindernisbeschriftung;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox check_eigenschaften_beschriften;
        private System.Windows.Forms.Panel panel_parcours_platz;
        internal C1.Win.C1Input.C1Button b_parcours_platzmenue_schliessen;
        private System.Windows.Forms.Label lbl_parcourspanel_titel;
        private C1.Win.C1Input.C1Label c1Label38;
        private C1.Win.C1Input.C1Label c1Label36;
        private C1.Win.C1Input.C1Label c1Label35;
        private C1.Win.C1Input.C1Label c1Label34;
        /// <summary>
        /// Drawing and editing the outline are two independent CheckBoxes, so nothing in the
        /// control types stops both from being checked at once.
        /// </summary>
        private System.Windows.Forms.CheckBox check_parcours_umriss_zeichnen;
        private System.Windows.Forms.CheckBox check_parcours_umriss_bearbeiten;
        internal C1.Win.C1Input.C1Button b_parcours_umriss_loeschen;
        internal C1.Win.C1Input.C1Button b_parcours_platzdaten_kopieren;
        internal C1.Win.C1Input.C1Button b_parcours_platzdaten_einfuegen;
        private C1.Win.C1Input.C1Button b_parcours_platzmenue_oeffnen;
        private C1.Win.C1Input.C1Button b_western_pylon;
        private C1.Win.C1Input.C1Button b_western_tonne;
        private C1.Win.C1Input.C1Button b_western_box;
        private C1.Win.C1Input.C1Button b_western_tor;
        private C1.Win.C1Input.C1Button b_western_bruecke;
        private C1.Win.C1Input.C1Button b_western_rückwaerts;
        private C1.Win.C1Input.C1Button b_western_kuh;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Input.C1Button b_turnier_datum_loeschen;

        /// <summary>
        /// txt_rasterweite and check_rasterweite_automatisch are separate controls, so the numeric
        /// value stays editable whatever the check box shows.
        /// </summary>
        private C1.Win.C1Input.C1NumericEdit txt_rasterweite;
        private System.Windows.Forms.CheckBox check_rasterweite_automatisch;
        private C1.Win.C1Input.C1Button b_abstandslinie_neu;
        private C1.Win.C1Input.C1Button c1Button2;
        private System.Windows.Forms.Panel panel_fusszeile;
        private System.Windows.Forms.Label lbl_kartenmassstab;
        private System.Windows.Forms.Label lbl_zeigerkoordinaten;
        /// <summary>
        /// The typed dataset that every table adapter and binding source below works against.
        /// </summary>
        private zalleren.dset_parcours dset_parcours1;
        private zalleren.dset_parcoursTableAdapters.tab_turnierTableAdapter tab_turnierTableAdapter;
        internal System.Windows.Forms.BindingSource biso_tab_turnier;
        private zalleren.dset_parcoursTableAdapters.tab_pruefungTableAdapter tab_pruefungTableAdapter;
        internal System.Windows.Forms.BindingSource biso_tab_pruefung;
        private zalleren.dset_parcoursTableAdapters.tab_parcoursTableAdapter tab_parcoursTableAdapter;
        internal System.Windows.Forms.BindingSource biso_tab_parcours;
        private zalleren.dset_parcoursTableAdapters.tab_elementTableAdapter tab_elementTableAdapter;
        /// <summary>
        /// A BindingSource keeps its own current position, so moving through
        /// biso_tab_turnier_auswahl or biso_tab_pruefung_auswahl does not by itself move
        /// biso_tab_turnier or biso_tab_pruefung.
        /// </summary>
        private System.Windows.Forms.BindingSource biso_tab_turnier_auswahl;
        private System.Windows.Forms.BindingSource biso_tab_pruefung_auswahl;
        /// <summary>
        /// biso_tab_element is internal, like the turnier, pruefung and parcours binding sources,
        /// so other types in the assembly can change the current record.
        /// </summary>
        internal System.Windows.Forms.BindingSource biso_tab_element;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage_ansicht;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage_masze;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage_druck;
        private C1.Win.C1Input.C1Label c1Label39;
        /// <summary>
        /// This theme controller instance exists next to the application-wide theme that the
        /// constructor sets through the static property.
        /// </summary>
        private C1.Win.C1Themes.C1ThemeController c1ThemeController1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1Command c1Command_schliessen;
        /// <summary>
        /// Undo and redo are separate commands, each placed in menus through its own command links.
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command_undo;
        private C1.Win.C1Command.C1Command c1Command_redo;
        private C1.Win.C1Command.C1CommandLink c1CommandLink7;
        private C1.Win.C1Command.C1CommandLink c1CommandLink8;
        private C1.Win.C1Command.C1CommandLink c1CommandLink9;
        private C1.Win.C1Command.C1CommandLink c1CommandLink10;
        /// <summary>
        /// Internal, so other types in the assembly can read or change this command's state.
        /// </summary>
        internal C1.Win.C1Command.C1Command c1Command_selectmodus;
        private C1.Win.C1Command.C1Command c1Command_extras;
        private C1.Win.C1Command.C1Command c1Command_welt;
        private C1.Win.C1Command.C1Command c1Command_zoom;
        private C1.Win.C1Command.C1Command c1Command_zoomin;
        private C1.Win.C1Command.C1Command c1Command_zoomout;
        private C1.Win.C1Command.C1Command c1Command_pan;
        private C1.Win.C1Command.C1Command c1Command_laengenmessung;
        private C1.Win.C1Command.C1Command c1Command_flaechenmessung;
        private C1.Win.C1Command.C1Command c1Command_messung_loeschen;
        private C1.Win.C1Command.C1Command c1Command_neuzeichnen;
        private C1.Win.C1Command.C1Command c1Command_treeview;
        private C1.Win.C1Command.C1Command c1Command_hilfe;
        private C1.Win.C1Command.C1Command c1Command_outbar_umschalten;
        private C1.Win.C1Command.C1CommandLink c1CommandLink11;
        private C1.Win.C1Command.C1CommandLink c1CommandLink12;
        private C1.Win.C1Command.C1CommandLink c1CommandLink13;
        private C1.Win.C1Command.C1CommandLink c1CommandLink14;
        private C1.Win.C1Command.C1Command c1Command_massband;
        private C1.Win.C1Command.C1Command c1Command_markierungen_loeschen;
        private C1.Win.C1Command.C1CommandLink c1CommandLink15;
        private C1.Win.C1Command.C1CommandLink c1CommandLink17;
        private C1.Win.C1Command.C1CommandLink c1CommandLink18;
        private C1.Win.C1Command.C1CommandLink c1CommandLink20;
        private C1.Win.C1Command.C1CommandLink c1CommandLink22;
        private C1.Win.C1Command.C1CommandLink c1CommandLink21;
        private C1.Win.C1Command.C1CommandLink c1CommandLink23;
        private C1.Win.C1Command.C1CommandLink c1CommandLink24;
        private C1.Win.C1Command.C1CommandLink c1CommandLink27;
        private C1.Win.C1Command.C1CommandLink c1CommandLink36;
        private C1.Win.C1Command.C1CommandLink c1CommandLink37;
        /// <summary>
        /// Internal, so code outside this class can reach the toolbar and its command links.
        /// </summary>
        internal C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private System.Windows.Forms.GroupBox group_menuestil;
        /// <summary>
        /// If both style radio buttons sit in group_menuestil, checking one clears the other.
        /// </summary>
        private System.Windows.Forms.RadioButton radio_menuestil_hell;
        private System.Windows.Forms.RadioButton radio_menuestil_dunkel;
        private C1.Win.C1Input.C1Label c1Label37;
        private C1.Win.C1Input.C1Button b_fahr11_neu;
        private System.Windows.Forms.Panel panel_elemente_gangartlinie;
        internal C1.Win.C1Input.C1Button b_elemente_gangartlinie_loeschen;
        /// <summary>
        /// Editing and drawing the gait line are separate CheckBoxes, so both states are held
        /// independently.
        /// </summary>
        private System.Windows.Forms.CheckBox check_elemente_gangartlinie_bearbeiten;
        private C1.Win.C1Input.C1Label c1Label42;
        private C1.Win.C1Input.C1Label c1Label43;
        private C1.Win.C1Input.C1Label c1Label44;
        private System.Windows.Forms.CheckBox check_elemente_gangartlinie_zeichnen;
        private C1.Win.C1Input.C1Button b_gangart_rueckwaerts;
        private C1.Win.C1Input.C1Button b_gangart_galopp;
        private C1.Win.C1Input.C1Button b_gangart_trab;
        private C1.Win.C1Input.C1Button b_gangart_schritt;
        private System.Windows.Forms.Label label18;
        private C1.Win.C1Input.C1TextBox txt_name;
        private C1.Win.C1Input.C1TextBox c1TextBox1;
        private C1.Win.C1Input.C1TextBox c1TextBox2;
        /// <summary>
        /// A plain TextBox among the C1 inputs; as a standard control it can take keyboard focus
        /// like any other text box.
        /// </summary>
        private System.Windows.Forms.TextBox dummy_fuer_fokus;
        private C1.Win.C1Input.C1TextBox c1TextBox3;
        private C1.Win.C1Input.C1TextBox c1TextBox4;
        private C1.Win.C1Input.C1Button b_fahr13_neu;
        private C1.Win.C1Input.C1Button b_fahr12_neu;
        private C1.Win.C1Input.C1Button b_fahr14_neu;
        private C1.Win.C1Input.C1Button b_fahr15_neu;
        private C1.Win.C1Input.C1Button b_fahr10_neu;
        private C1.Win.C1Input.C1Button b_fahr16_neu;
        private System.Windows.Forms.Label label6;
        private C1.Win.C1Input.C1Button b_we_tonne;
        /// <summary>
        /// The many panels from here on are designer containers; their child controls and their
        /// visibility are set in InitializeComponent and anywhere else that changes them.
        /// </summary>
        private System.Windows.Forms.Panel panel_sonderelemente1;
        private System.Windows.Forms.Panel panel_sonderelemente2;
        private System.Windows.Forms.Panel panel_we;
        private System.Windows.Forms.Panel panel_western;
        private System.Windows.Forms.Panel panel_springreiten;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel12;
        private C1.Win.C1Input.C1Button b_we_slalom_einfach;
        private C1.Win.C1Input.C1Button b_we_2tonne;
        private C1.Win.C1Input.C1Button b_we_3tonne;
        private C1.Win.C1Input.C1Button b_we_slalom_rueckw;
        private C1.Win.C1Input.C1Button b_we_tor;
        private C1.Win.C1Input.C1Button b_we_steilsprung;
        private C1.Win.C1Input.C1Button b_we_bruecke;
        private C1.Win.C1Input.C1Button b_we_kegel_re;
        private C1.Win.C1Input.C1Button b_we_kegel_li;
        private C1.Win.C1Input.C1Button b_we_pferch;
        private C1.Win.C1Input.C1Button b_we_plane;
        private C1.Win.C1Input.C1Button b_we_wall;
        private C1.Win.C1Input.C1Button b_we_graben;
        private C1.Win.C1Input.C1Button b_we_glockengasse_gerade;
        private C1.Win.C1Input.C1Button b_we_stier;
        private C1.Win.C1Input.C1Button b_we_krug;
        private C1.Win.C1Input.C1Button b_we_becher_umsetzen;
        private C1.Win.C1Input.C1Button b_we_garrocha;
        private C1.Win.C1Input.C1Button b_we_stange;
        private C1.Win.C1Input.C1Button b_parallelslalom5;
        private C1.Win.C1Input.C1Button b_parallelslalom7;
        private C1.Win.C1Input.C1Button b_we_glockengasse_winkel_re;
        private C1.Win.C1Input.C1Button b_we_seitw_stangen_par;
        private C1.Win.C1Input.C1Button b_we_seitw_stange_winkel_re;
        /// <summary>
        /// panel_we2 is a second panel for the we element buttons, in addition to panel_we.
        /// </summary>
        private System.Windows.Forms.Panel panel_we2;
        private C1.Win.C1Input.C1Button b_we_glockengasse_winkel_li;
        private C1.Win.C1Input.C1Button b_we_seitw_stange_winkel_li;
        private C1.Win.C1Command.C1CommandLink c1CommandLink39;
        /// <summary>
        /// Database export and import are separate commands, each placed in menus through its own
        /// command link.
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command_db_export;
        private C1.Win.C1Command.C1CommandLink c1CommandLink38;
        private C1.Win.C1Command.C1Command c1Command_db_import;
        /// <summary>
        /// Kept for the form's lifetime, so the SelectedPath chosen last stays on the instance and
        /// is shown again the next time ShowDialog is called.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// The three panels reiten_tasten_sonder_we, _western and _springreiten are separate
        /// containers, so each one can be shown or hidden on its own.
        /// </summary>
        private System.Windows.Forms.Panel panel_reiten_tasten_sonder_we;
        private System.Windows.Forms.Panel panel_reiten_tasten_western;
        private System.Windows.Forms.Panel panel_reiten_tasten_springreiten;
    }
}
