/*
 * Builds and drives a four-level navigation tree of Turniere, Prüfungen, Parcours and Elemente in
 * a C1FlexGrid, and moves the main form's binding sources to whatever node the user clicks. Load
 * and the refresh button both call Y(), which hands the four table adapters' strings to H.Y and
 * then rebuilds the grid from the nested, filtered binding sources over dset_parcours1. Every node
 * key is built from the marker constants in C. The click handlers split a key back into its IDs,
 * and Y(string) uses it to re-expand the path to a node. The field key_selected holds the key of
 * the node last chosen by a click, double-click or search.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Data;
using Devart.Data.Universal;
using C1.Win.C1Input;
using LorlaRel.RENNORIX;
using ClassLibGlobal;

namespace zalleren
{
    public sealed partial class J : Form
    {
        /// <summary>
        /// Key of the node last chosen: set from the current row on click and double-click while
        /// check_verbunden is checked, and by Y(string) when it finds a match.
        /// </summary>
        internal string key_selected;
        private ClassLibGlobal.ClassGlobalWinF cgw = new ClassLibGlobal.ClassGlobalWinF("");

        public J()
        {
            InitializeComponent();
        }

        /// <summary>
        /// After the form is first shown, pending window messages are processed so the grid built
        /// during Load is painted.
        /// </summary>
        private void J_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
        }

        /// <summary>
        /// The tree is built once when the form loads; the refresh button repeats the same call.
        /// </summary>
        private void J_Load(object sender, EventArgs e)
        {
            this.Y();
        }

        private void b_refresh_Click(object sender, EventArgs e)
        {
            this.Y();
        }

        /// <summary>
        /// navigationsbaum wieder befüllen
        /// </summary>
        internal void Y()
        {

            // Maps each of the four table names to the string B.P returns for that table's
            // adapter; Add throws on a duplicate name, so each name may appear only once.
            Dictionary<string, string> dict_table_versions = new Dictionary<string, string>();
            dict_table_versions.Add("tab_turnier", B.P(tab_turnierTableAdapter));
            dict_table_versions.Add("tab_pruefung", B.P(tab_pruefungTableAdapter));
            dict_table_versions.Add("tab_parcours", B.P(tab_parcoursTableAdapter));
            dict_table_versions.Add("tab_element", B.P(tab_elementTableAdapter));



            // H.Y receives the dataset bound to all four binding sources, the dictionary and the
            // connection string; only after that call returns is the grid rebuilt from those
            // binding sources.
            H.Y(dset_parcours1, dict_table_versions, C.connstring);

            this.navigationsbaum_aufbauen();



        }

        /// <summary>
        /// alle Knoten aufklappen
        /// </summary>
        private void b_aufklappen_Click(object sender, EventArgs e)
        {
            // Redraw stays off while every node is toggled, so the grid repaints once at the end
            // instead of once per node.
            this.c1FlexGrid_treeview.Redraw = false;
            // First pass collapses every node and the second expands every node, so each node ends
            // expanded whatever its earlier state.
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid_treeview.Rows)
            {
                if (row.IsNode)
                {
                    row.Node.Expanded = false;
                }
            }
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid_treeview.Rows)
            {
                if (row.IsNode)
                {
                    row.Node.Expanded = true;
                }
            }
            this.c1FlexGrid_treeview.Redraw = true;
        }

        /// <summary>
        /// Turniere und Prüfungen aufklappen, die Parcours bleiben zu (ohne Elemente)
        /// </summary>
        private void b_aufklappen_ohne_elemente_Click(object sender, EventArgs e)
        {
            this.c1FlexGrid_treeview.Redraw = false;
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid_treeview.Rows)
            {
                if (row.IsNode)
                {
                    row.Node.Expanded = false;
                }
            }
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid_treeview.Rows)
            {
                if (row.IsNode)
                {
                    // Parcours and element keys both contain the parcours marker, so those nodes
                    // stay collapsed while Turnier and Prüfung nodes open; the Parcours rows show,
                    // but their elements stay hidden.
                    if (row.Node.Key.ToString().Contains(C.str_marke_parcours) == false)
                    {
                        row.Node.Expanded = true;
                    }
                }
            }
            this.c1FlexGrid_treeview.Redraw = true;
        }

        /// <summary>
        /// alle Knoten einklappen
        /// </summary>
        private void b_einklappen_Click(object sender, EventArgs e)
        {
            this.c1FlexGrid_treeview.Redraw = false;
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid_treeview.Rows)
            {
                if (row.IsNode)
                {
                    row.Node.Expanded = false;
                }
            }
            this.c1FlexGrid_treeview.Redraw = true;
        }

        /// <summary>
        /// sucht in der BindingSource den Datensatz mit dem Wert in der Spalte und setzt die Position darauf
        /// </summary>
        private bool datensatz_positionieren(BindingSource biso, string spalte, string wert)
        {
            // Compares the column value as text, so numeric or Guid columns match their string
            // form; for values 4, 7, 7 and wert "7" the position becomes 1 and the method returns
            // true. Only rows in the current filtered view are searched, and on no match the
            // position is left unchanged.
            for (int i = 0; i < biso.Count; i++)
            {
                DataRowView drv = (DataRowView)biso[i];
                if (drv[spalte].ToString() == wert)
                {
                    biso.Position = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Navigationsbaum aus Turnieren, Prüfungen, Parcours und Elementen aufbauen
        /// </summary>
        private void navigationsbaum_aufbauen()
        {
            // Holds the display text of the node being added; it is reassigned for each row before
            // AddItem.
            string text;
            // The key of the selected row is saved before the grid is cleared, so the same node
            // can be searched for and selected again once the tree is rebuilt.
            string key_selected_vorher = string.Empty;
            int curserzeile = this.c1FlexGrid_treeview.Row;
            if (curserzeile > -1)
            {
                if (this.c1FlexGrid_treeview.Rows[curserzeile].IsNode)
                {
                    key_selected_vorher = this.c1FlexGrid_treeview.Rows[curserzeile].Node.Key.ToString();
                }

            }
            DataRowView dtrvtur  = null;
            DataRowView dtrvprue = null;
            DataRowView dtrvpar  = null;
            DataRowView dtrvele  = null;
            if (this.c1FlexGrid_treeview.Rows.Count > 0)
            {
                // All rows are removed before rebuilding; with no Turnier rows the method returns
                // right after this and leaves the grid empty, without restoring the cursor.
                this.c1FlexGrid_treeview.Rows.RemoveRange(0, this.c1FlexGrid_treeview.Rows.Count);

            }
            if (this.biso_tab_turnier.Count < 1)
            {
                return;
            }
            this.c1FlexGrid_treeview.Redraw = false;
            // The count is read once, and the loop steps through the records with MoveFirst,
            // Current and MoveNext; the inner loops follow the same pattern for each child level.
            int imax_tur = this.biso_tab_turnier.Count;
            this.biso_tab_turnier.MoveFirst();
            for (int i_tur = 0; i_tur < imax_tur; i_tur++)
            {
                dtrvtur = (DataRowView)this.biso_tab_turnier.Current;
                text = string.Format(C.str_format_turnier, dtrvtur[C.strnr], dtrvtur[C.strbezeichnung]);
                // The gueltigbis date is appended only when the column is not DBNull, in the short
                // date format of the current culture.
                if (!Convert.IsDBNull(dtrvtur[C.strgueltigbis]))
                {
                    DateTime gueltigbis = Convert.ToDateTime(dtrvtur[C.strgueltigbis]);
                    text = text + C.strgu + gueltigbis.ToShortDateString();
                }
                C1.Win.C1FlexGrid.Row row_turnier = this.c1FlexGrid_treeview.AddItem(text);
                row_turnier.IsNode = true;
                row_turnier.Style = this.c1FlexGrid_treeview.Styles[C.str_style_turnier];
                // Every level uses the same height derived from C.n_tw; for example a value of 456
                // gives 456 / 22.8 = 20 pixels, with Convert.ToInt32 rounding any fraction to the
                // nearest integer.
                row_turnier.Height = Convert.ToInt32(C.n_tw / 22.8f);
                row_turnier.AllowEditing = false;
                C1.Win.C1FlexGrid.Node node_turnier = row_turnier.Node;
                node_turnier.Level = 0;
                node_turnier.Image = this.imageList_explorer.Images[0];
                // Each key is built by extending the parent's IDs with the marker constants; the
                // parsing in the click handlers and the prefix search in Y(string) depend on this
                // layout.
                node_turnier.Key = C.str_key_turnier + dtrvtur[C.strid];
                // Narrows the Prüfung source to the current Turnier before its loop; the filter
                // set for the last Turnier is still in place after the method ends.
                this.biso_tab_pruefung.Filter = C.str_filter_turnier + dtrvtur[C.strid];
                if (this.biso_tab_pruefung.Count > 0)
                {
                    this.biso_tab_pruefung.MoveFirst();
                    int imax_prue = this.biso_tab_pruefung.Count;
                    for (int i_prue = 0; i_prue < imax_prue; i_prue++)
                    {
                        dtrvprue = (DataRowView)this.biso_tab_pruefung.Current;
                        text = string.Format(C.str_format_pruefung, dtrvprue[C.strnummer], dtrvprue[C.strname], dtrvprue[C.strtermin]);
                        C1.Win.C1FlexGrid.Row row_vor = this.c1FlexGrid_treeview.AddItem(text);
                        row_vor.IsNode = true;
                        row_vor.Style = this.c1FlexGrid_treeview.Styles[C.str_style_pruefung];
                        row_vor.Height = Convert.ToInt32(C.n_tw / 22.8f);
                        row_vor.AllowEditing = false;
                        C1.Win.C1FlexGrid.Node node_pruefung = row_vor.Node;
                        node_pruefung.Level = 1;
                        node_pruefung.Image = this.imageList_explorer.Images[2];
                        node_pruefung.Key = string.Format(C.str_key_pruefung, dtrvtur[C.strid], dtrvprue[C.strpruefungnr]);

                        // The Parcours source is filtered by the Prüfung number of the current
                        // Prüfung row, and the element source below is filtered by each Parcours
                        // ID in the same way.
                        this.biso_tab_parcours.Filter = C.str_filter_pruefung + dtrvprue[C.strpruefungnr];
                        if (this.biso_tab_parcours.Count  > 0)
                        {
                            this.biso_tab_parcours.MoveFirst();
                            int imax_par = this.biso_tab_parcours.Count;
                            for (int i_par = 0; i_par < imax_par; i_par++)
                            {
                                dtrvpar = (DataRowView)this.biso_tab_parcours.Current;
                                text = dtrvpar[C.strparcoursnr].ToString() + C.str_trenner_parcours;
                                if (!Convert.IsDBNull(dtrvpar[C.strparcoursname]))
                                {
                                    text = text + C.str_trenner_name;
                                    // Names longer than 20 characters are cut to their first 20,
                                    // so a 25-character name shows only its first 20 characters.
                                    if (dtrvpar[C.strparcoursname].ToString().Length > 20)
                                    {
                                        text = text + dtrvpar[C.strparcoursname].ToString().Substring(0, 20);
                                    }
                                    else
                                    {
                                        text = text + dtrvpar[C.strparcoursname].ToString();
                                    }
                                }
                                C1.Win.C1FlexGrid.Row row_parcours = this.c1FlexGrid_treeview.AddItem(text);
                                row_parcours.IsNode = true;
                                row_parcours.Style = this.c1FlexGrid_treeview.Styles[C.str_style_parcours];
                                row_parcours.Height = Convert.ToInt32(C.n_tw / 22.8f);
                                row_parcours.AllowEditing = false;
                                C1.Win.C1FlexGrid.Node node_parcours = row_parcours.Node;
                                node_parcours.Level = 2;
                                node_parcours.Image = this.imageList_explorer.Images[2];
                                // The Prüfung number in the Parcours key comes from the Parcours
                                // row, while the Turnier ID comes from the enclosing Turnier row.
                                node_parcours.Key = string.Format(C.str_key_parcours, dtrvtur[C.strid], dtrvpar[C.strpruefungnr], dtrvpar[C.strparcoursid]);

                                this.biso_tab_element.Filter = C.str_filter_parcours + dtrvpar[C.strparcoursid];

                                if (this.biso_tab_element.Count > 0)
                                {
                                    this.biso_tab_element.MoveFirst();
                                    int imax_ele = this.biso_tab_element.Count;
                                    for (int i_ele = 0; i_ele < imax_ele; i_ele++)
                                    {
                                        dtrvele = (DataRowView)this.biso_tab_element.Current;
                                        text = string.Format(C.str_format_element, dtrvele[C.strelementnr], dtrvele[C.strelementsuffix], dtrvele[C.strnr]);
                                        // The element number and the element name are each
                                        // appended only if their text is not empty; DBNull
                                        // converts to an empty string here, so null columns add
                                        // nothing.
                                        if (!string.IsNullOrEmpty(dtrvele[C.strelementnummer].ToString()))
                                        {
                                            text = text + C.strn + dtrvele[C.strelementnummer];
                                        }
                                        if (!string.IsNullOrEmpty(dtrvele[C.strelementname].ToString()))
                                        {
                                            text = text + C.strpu + dtrvele[C.strelementname];
                                        }
                                        C1.Win.C1FlexGrid.Row row_element = this.c1FlexGrid_treeview.AddItem(text);
                                        row_element.IsNode = true;
                                        row_element.Style = this.c1FlexGrid_treeview.Styles[C.str_style_element];
                                        row_element.Height = Convert.ToInt32(C.n_tw / 22.8f);
                                        row_element.AllowEditing = false;
                                        C1.Win.C1FlexGrid.Node node_element = row_element.Node;
                                        node_element.Level = 3;
                                        node_element.Image = this.imageList_explorer.Images[3];
                                        node_element.Key = string.Format(C.str_key_element, dtrvtur[C.strid], dtrvprue[C.strpruefungnr], dtrvele[C.strparcoursid], dtrvele[C.strelementid]);
                                       
                                        this.biso_tab_element.MoveNext();
                                    }
                                }
                                this.biso_tab_parcours.MoveNext();
                            }
                        }
                        this.biso_tab_pruefung.MoveNext();
                    }
                }
                this.biso_tab_turnier.MoveNext();
            }

            // If the old cursor row index still exists in the rebuilt grid, the cursor goes back
            // to it; otherwise it moves to row 0.
            if (curserzeile < this.c1FlexGrid_treeview.Rows.Count)
            {
                this.c1FlexGrid_treeview.Row = curserzeile;

            }
            else 
            {
                curserzeile = 1;
                this.c1FlexGrid_treeview.Row = 0;
            }
            // The whole tree is collapsed, and the Y(string) call below then opens only the path
            // to the node that was selected before.
            this.b_einklappen_Click(null, null);
            
            this.c1FlexGrid_treeview.Redraw = true;
            if (key_selected_vorher.Length > 0)
            {
                this.Y(key_selected_vorher);
            }
        }
        /// <summary>
        /// nach einem key im Baum suchen und diesen markieren
        /// </summary>
        /// <param name="ke"></param>
        internal void Y(string ke)
        {
            // Any exception in the search is shown in a message box with the exception text; the
            // finally block turns Redraw back on even after the early return on a match.
            try
            {

                string key_turnier = string.Empty;
                string key_pruefung = string.Empty; 
                string key_parcours = string.Empty;
                // Each ancestor key is the part of ke before the next marker. A Prüfung key thus
                // yields its Turnier's key, and an element key yields its Parcours' key. When a
                // marker is absent, the variable gets ke itself.
                if (ke.Contains(C.str_marke_pruefung) == true)
                {
                    key_turnier = ke.Substring(0, ke.IndexOf(C.str_marke_pruefung));
                }
                else
                {
                    key_turnier = ke;
                }
                if (ke.Contains(C.str_marke_parcours) == true)
                { 
                    key_pruefung = ke.Substring(0, ke.IndexOf(C.str_marke_parcours));
                }
                else
                {
                    key_pruefung = ke;
                }
                if (ke.Contains(C.str_marke_element) == true)
                {
                    key_parcours = ke.Substring(0, ke.IndexOf(C.str_marke_element));
                }
                else
                {
                    key_parcours = ke;
                }
      
                int imax1 = 0;
                this.c1FlexGrid_treeview.Redraw = false;
                // The row count is read once before the loop. Every row here was created as a node
                // by navigationsbaum_aufbauen, so Node is not null.
                int imax = this.c1FlexGrid_treeview.Rows.Count;
                for (; imax1 < imax; imax1++)
                {

                    // A row whose key equals one of the ancestor keys (or ke itself) is expanded
                    // if still collapsed, opening the path from the Turnier down to the searched
                    // node.
                    if (this.c1FlexGrid_treeview.Rows[imax1].Node.Key.ToString() == key_turnier
                        || this.c1FlexGrid_treeview.Rows[imax1].Node.Key.ToString() == key_pruefung
                           || this.c1FlexGrid_treeview.Rows[imax1].Node.Key.ToString() == key_parcours)
                    {
                        if (this.c1FlexGrid_treeview.Rows[imax1].Node.Expanded == false)
                        {
                            this.c1FlexGrid_treeview.Rows[imax1].Node.Expanded = true;
                            // After expanding, the index goes back by one so the loop revisits
                            // this row, now expanded; in that iteration it is compared with ke.
                            imax1 = imax1 - 1;
                        }

                    }
                    // The guard covers the case where row 0 was just expanded and the index is now
                    // -1.
                    if (imax1 > -1)
                    {
                        if (this.c1FlexGrid_treeview.Rows[imax1].Node.Key.ToString() == ke)
                        {
                            // On a match the node is selected, key_selected is set and the method
                            // returns; with no match the tree stays expanded along the path and
                            // nothing is selected.
                            this.c1FlexGrid_treeview.Rows[imax1].Node.Select();
                            this.key_selected = ke;
                            return;
                        }
                    }
                }
                return;
            }
            catch (Exception exp)
            {
                DialogResult diare = MessageBox.Show("" +
"" +
"   " + exp.ToString());
            }
            finally
            {
                this.c1FlexGrid_treeview.Redraw = true;
            }
        }

        /// <summary>
        /// zum aktuell markiertem Element springen
        /// d.h. vor und zurück in der Liste geht das Programm automatisch zum markierten Element
        /// richtet sich danach welcher Datensatz in der BindingSource gefunden wird
        /// also wird ggf. auch zur anderen Prüfung oder zu einem anderen Parcours gesprungen
        /// von der Effektivilität kompliziert, aber für das Programm sinnvoll, weil man direkt zu zugehörigen Datenzeile springen kann.
        /// </summary>
        private void c1FlexGrid_treeview_Click(object sender, EventArgs e)
        {
            if (this.c1FlexGrid_treeview.Rows.Count > 0)
            {
                if (this.check_verbunden.Checked == true)
                {
                    // The clicked row's key is split into up to four IDs. Each ID is the text
                    // between its marker and the next marker, or the rest of the key when no later
                    // marker follows.
                    this.key_selected = this.c1FlexGrid_treeview.Rows[this.c1FlexGrid_treeview.Row].Node.Key.ToString();
                    string key_turnier = string.Empty;
                    string key_pruefung = string.Empty;
                    string key_parcours = string.Empty;
                    string key_element = string.Empty;
                    if (this.key_selected.Contains(C.str_marke_turnier) == true)
                    {
                        if (this.key_selected.Contains(C.str_marke_pruefung) == true)
                        {
                            // The Turnier ID starts right after the leading Turnier marker, so
                            // this relies on every key beginning with that marker.
                            key_turnier = this.key_selected.Substring(C.str_marke_turnier.Length, this.key_selected.IndexOf(C.str_marke_pruefung) - C.str_marke_turnier.Length);
                        }
                        else
                        {
                            key_turnier = this.key_selected.Substring(C.str_marke_turnier.Length);
                        }
                    }
                    if (this.key_selected.Contains(C.str_marke_pruefung) == true)
                    {
                        if (this.key_selected.Contains(C.str_marke_parcours) == true)
                        {
                            key_pruefung = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_pruefung) + C.str_marke_pruefung.Length, this.key_selected.IndexOf(C.str_marke_parcours) - this.key_selected.IndexOf(C.str_marke_pruefung) - C.str_marke_pruefung.Length);
                        }
                        else
                        {
                            key_pruefung = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_pruefung) + C.str_marke_pruefung.Length);
                        }
                    }
                    if (this.key_selected.Contains(C.str_marke_parcours) == true)
                    {
                        if (this.key_selected.Contains(C.str_marke_element) == true)
                        {
                            key_parcours = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_parcours) + C.str_marke_parcours.Length, this.key_selected.IndexOf(C.str_marke_element) - this.key_selected.IndexOf(C.str_marke_parcours) - C.str_marke_parcours.Length);
                        }
                        else
                        {
                            key_parcours = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_parcours) + C.str_marke_parcours.Length);
                        }
                    }
                    if (this.key_selected.Contains(C.str_marke_element) == true)
                    {
                        key_element = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_element) + C.str_marke_element.Length);
                    }

                    // The main form is looked up by name among the open forms and cast to P.
                    P fff = (P)Application.OpenForms[C.str_name_hauptformular];
            
                    // automatische_navigation_aktiv stays false while the binding sources of the
                    // main form are repositioned, and is set true again before ZP is called.
                    fff.automatische_navigation_aktiv = false;
                    // The deepest non-empty ID picks the outbar page: 3 for an element, 2 for a
                    // Parcours, 1 for a Prüfung and 0 for a Turnier.
                    if (!string.IsNullOrEmpty(key_element))
                    {
                        fff.c1OutBar1.SelectedIndex = 3;
                        bool b = fff.b_element_ok.Focus();
                        // Each child source is filtered by its parent's ID before it is searched,
                        // since datensatz_positionieren only sees rows in the current filtered
                        // view; the positions are found top-down in that order.
                        bool bb = this.datensatz_positionieren(fff.biso_tab_turnier, C.strid, key_turnier);
                        fff.biso_tab_pruefung.Filter = C.str_filter_turnier + key_turnier;
                        bool bbb = this.datensatz_positionieren(fff.biso_tab_pruefung, C.strpruefungnr, key_pruefung);
                        fff.biso_tab_parcours.Filter = C.str_filter_pruefung + key_pruefung;
                        bool bbbb = this.datensatz_positionieren(fff.biso_tab_parcours, C.strparcoursid, key_parcours);
                        fff.biso_tab_element.Filter = C.str_filter_parcours + key_parcours;
                        bool bbbbb = this.datensatz_positionieren(fff.biso_tab_element, C.strelementid, key_element);
                        fff.B();
                    }
                    else if (!string.IsNullOrEmpty(key_parcours))
                    {
                        fff.c1OutBar1.SelectedIndex = 2;
                        bool b = fff.b_parcours_ok.Focus();
                        this.datensatz_positionieren(fff.biso_tab_turnier, C.strid, key_turnier);
                        fff.biso_tab_pruefung.Filter = C.str_filter_turnier + key_turnier;
                        bool bbb = this.datensatz_positionieren(fff.biso_tab_pruefung, C.strpruefungnr, key_pruefung);
                        fff.biso_tab_parcours.Filter = C.str_filter_pruefung + key_pruefung;
                        bool bbbb = this.datensatz_positionieren(fff.biso_tab_parcours, C.strparcoursid, key_parcours);
                    }
                    else if (!string.IsNullOrEmpty(key_pruefung))
                    {
                        fff.c1OutBar1.SelectedIndex = 1;
                        bool b = fff.b_pruefung_ok.Focus();
                        bool bb = this.datensatz_positionieren(fff.biso_tab_turnier, C.strid, key_turnier);
                        fff.biso_tab_pruefung.Filter = C.str_filter_turnier + key_turnier;
                        bool bbb = this.datensatz_positionieren(fff.biso_tab_pruefung, C.strpruefungnr, key_pruefung);
                    }
                    else if (!string.IsNullOrEmpty(key_turnier))
                    {
                        fff.c1OutBar1.SelectedIndex = 0;
                        fff.b_turnier_ok.Focus();
                        bool bb = this.datensatz_positionieren(fff.biso_tab_turnier, C.strid, key_turnier);
                    }
            
                    fff.automatische_navigation_aktiv = true;
                    fff.ZP(null, null);

                    // Any element marks on the main form are cleared after navigation, and then M
                    // and I(true) are called.
                    if (fff.liste_guid_elemente_markiert.Count > 0)
                    {
                        fff.liste_guid_elemente_markiert.Clear();
                        fff.M();
                        fff.I(true);
                    }
                }
            }
        }

        /// <summary>
        /// wirkt nur wenn der Schalter verbunden aktiv ist!
        /// damit die Map ggf. an die Stelle springt und auch selektiert
        /// </summary>
        private void c1FlexGrid_treeview_DoubleClick(object sender, EventArgs e)
        {
            if (this.c1FlexGrid_treeview.Rows.Count > 0)
            {
                C1.Win.C1FlexGrid.Node nde = this.c1FlexGrid_treeview.Rows[this.c1FlexGrid_treeview.Row].Node;
                // Double-clicking a collapsed node below the Turnier level expands it, whether or
                // not check_verbunden is checked.
                if (nde.Level > 0 && nde.Expanded == false)
                {
                    nde.Expanded = true;
                }
                if (this.check_verbunden.Checked == true)
                {
                    this.key_selected = nde.Key.ToString();

                    string key_turnier = string.Empty;
                    string key_pruefung = string.Empty;
                    string key_parcours = string.Empty;
                    string key_element = string.Empty;
                    if (this.key_selected.Contains(C.str_marke_turnier) == true)
                    {
                        if (this.key_selected.Contains(C.str_marke_pruefung) == true)
                        {
                            key_turnier = this.key_selected.Substring(C.str_marke_turnier.Length, this.key_selected.IndexOf(C.str_marke_pruefung) - C.str_marke_turnier.Length);
                        }
                        else
                        {
                            key_turnier = this.key_selected.Substring(C.str_marke_turnier.Length);
                        }
                    }
                    if (this.key_selected.Contains(C.str_marke_pruefung) == true)
                    {
                        if (this.key_selected.Contains(C.str_marke_parcours) == true)
                        {
                            key_pruefung = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_pruefung) + C.str_marke_pruefung.Length, this.key_selected.IndexOf(C.str_marke_parcours) - this.key_selected.IndexOf(C.str_marke_pruefung) - C.str_marke_pruefung.Length);
                        }
                        else
                        {
                            key_pruefung = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_pruefung) + C.str_marke_pruefung.Length);
                        }
                    }
                    if (this.key_selected.Contains(C.str_marke_parcours) == true)
                    {
                        if (this.key_selected.Contains(C.str_marke_element) == true)
                        {
                            key_parcours = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_parcours) + C.str_marke_parcours.Length, this.key_selected.IndexOf(C.str_marke_element) - this.key_selected.IndexOf(C.str_marke_parcours) - C.str_marke_parcours.Length);
                        }
                        else
                        {
                            key_parcours = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_parcours) + C.str_marke_parcours.Length);
                        }
                    }
                    // Only element keys go on past this point. For Turnier, Prüfung and Parcours
                    // nodes the double-click does nothing beyond the expansion above.
                    if (this.key_selected.Contains(C.str_marke_element) == true)
                    {
                        key_element = this.key_selected.Substring(this.key_selected.IndexOf(C.str_marke_element) + C.str_marke_element.Length);
                    }
                    else
                    {
                        return;
                    }
                    P fff = (P)Application.OpenForms[C.str_name_hauptformular];

                    if (!string.IsNullOrEmpty(key_element))
                    {
                        fff.automatische_navigation_aktiv = false;
                        fff.c1OutBar1.SelectedIndex = 3;
                        // Here only the Turnier and element sources are positioned. The Prüfung,
                        // Parcours and element sources just get their filters from the parsed IDs
                        // before the element is searched.
                        bool bb = this.datensatz_positionieren(fff.biso_tab_turnier, C.strid, key_turnier);
                        fff.biso_tab_pruefung.Filter = C.str_filter_turnier + key_turnier;
                        fff.biso_tab_parcours.Filter = C.str_filter_pruefung + key_pruefung;
                        fff.biso_tab_element.Filter = C.str_filter_parcours + key_parcours;
                        this.datensatz_positionieren(fff.biso_tab_element, C.strelementid, key_element);
                        fff.c1OutBar1.SelectedIndex = 3;
                        // The marked element list is replaced by this single element only if it
                        // does not already contain it, and M is called only then; I(true) runs in
                        // both cases.
                        if (!fff.liste_guid_elemente_markiert.Contains(key_element))
                        {
                            fff.liste_guid_elemente_markiert.Clear();
                            fff.liste_guid_elemente_markiert.Add(key_element);
                            fff.M();
                        }
                        fff.I(true);
                        // G is called only when the main form's select-mode command is not
                        // checked; after that the flag is set back to true and focus moves to the
                        // main form's toolbar.
                        if (!fff.c1Command_selectmodus.Checked)
                        {
                            fff.G(null, null);
                        }
                        fff.automatische_navigation_aktiv = true;
                        bool b = fff.c1ToolBar1.Focus();
                    }
                }

            }
        }







    }
}
