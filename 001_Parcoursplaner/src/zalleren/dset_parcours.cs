using System.ComponentModel;
using System.Data;
using System.Data.SQLite;

namespace zalleren
{
    /// <summary>
    /// Datensatz des Parcoursplaners: Turniere, Prüfungen, Parcours und ihre Elemente.
    /// Die Spalten der vier Haupttabellen kommen beim Füllen aus der Datenbank; die Tabellen des
    /// Exports tragen die Spalten, die der Export liest.
    /// </summary>
    [DesignerCategory("code")]
    public partial class dset_parcours : DataSet
    {
        /// <summary>
        /// Created without columns; Fill adds the columns of the query result, because the adapter
        /// adds missing columns by default.
        /// </summary>
        public DataTable tab_turnier { get; }
        public DataTable tab_pruefung { get; }
        public DataTable tab_parcours { get; }
        public DataTable tab_element { get; }
        public DataTable tab_turnier_parcours { get; }
        public DataTable tab_streckenabschnitt { get; }
        public DataTable tab_elemente { get; }

        public dset_parcours()
        {
            DataSetName = "dset_parcours";
            tab_turnier = tabelle("tab_turnier", "id_turnier", "bezeichnung", "ort", "datum");
            tab_pruefung = tabelle("tab_pruefung");
            tab_parcours = tabelle("tab_parcours");
            tab_element = tabelle("tab_element");
            tab_turnier_parcours = tabelle("tab_turnier_parcours", "id_turnier_parcours", "id_turnier", "bahn", "bahnname",
                "dokumenttyp", "dokumenttypangezeigt", "turniertag", "fb_tag", "name_bearb", "streckenart");
            tab_streckenabschnitt = tabelle("tab_streckenabschnitt", "id_streckenabschnitt", "id_turnier_parcours", "sektor",
                "id_sektor", "streckenabschnitt", "id_strecken", "strnr", "strnr_bis", "von", "bis", "turniertag", "bahnlaenge",
                "geschwindigkeit", "zeit", "teit", "rang", "zahl_hindernisse", "hindernisart", "kategorie", "kennung",
                "nennzahl_bezeichnung", "schwierigkeit", "bemerkung");
            tab_elemente = tabelle("tab_elemente", "id_element", "id_streckenabschnitt", "guid", "elementname", "elementtyp",
                "bezeichnung", "nummer", "pos_x", "pos_y", "rotation", "breite", "hoehe", "laenge", "farbe", "layer", "symbol",
                "status", "name_bearb", "datum_geaendert");
        }

        private DataTable tabelle(string name, params string[] spalten)
        {
            // Tables.Add throws if the set already holds a table of that name, so each name may be
            // used once per instance.
            DataTable tabelle = Tables.Add(name);
            foreach (string spalte in spalten)
            {
                // Every export column is typed string; values put into these tables must be text
                // or convert to it.
                tabelle.Columns.Add(spalte, typeof(string));
            }
            return tabelle;
        }
    }
}

namespace zalleren.dset_parcoursTableAdapters
{
    /// <summary>
    /// Liest und schreibt eine Tabelle des dset_parcours über ihre SQLite-Verbindung.
    /// </summary>
    [DesignerCategory("code")]
    public abstract class tab_TableAdapter : Component
    {
        private readonly string tabellenname;

        protected tab_TableAdapter(string tabellenname)
        {
            this.tabellenname = tabellenname;
        }

        /// <summary>Verbindung zur Datenbankdatei</summary>
        public SQLiteConnection Connection { get; set; } = new SQLiteConnection();

        /// <summary>Leert die Tabelle vor dem Füllen</summary>
        public bool ClearBeforeFill { get; set; } = true;

        public int Fill(DataTable tabelle)
        {
            if (ClearBeforeFill)
            {
                // Without clearing, Fill merges: rows matching a primary key are refreshed and all
                // others appended, so a table without a key collects duplicates on each fill.
                tabelle.Clear();
            }
            // The name is used verbatim as the table in the SELECT of both Fill and Update.
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM " + tabellenname, Connection))
            {
                return adapter.Fill(tabelle);
            }
        }

        public int Update(DataTable tabelle)
        {
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM " + tabellenname, Connection))
            using (SQLiteCommandBuilder befehle = new SQLiteCommandBuilder(adapter))
            {
                return adapter.Update(tabelle);
            }
        }
    }

    public class tab_turnierTableAdapter : tab_TableAdapter
    {
        public tab_turnierTableAdapter() : base("tab_turnier") { }
    }

    public class tab_pruefungTableAdapter : tab_TableAdapter
    {
        public tab_pruefungTableAdapter() : base("tab_pruefung") { }
    }

    public class tab_parcoursTableAdapter : tab_TableAdapter
    {
        public tab_parcoursTableAdapter() : base("tab_parcours") { }
    }

    public class tab_elementTableAdapter : tab_TableAdapter
    {
        public tab_elementTableAdapter() : base("tab_element") { }
    }
}
