/*
 * Wraps System.Data.SQLite in static methods that build SQL text from caller-supplied table names,
 * field lists and where clauses, run it, and return row counts, scalars, byte arrays or filled
 * DataTables. Most methods open their own connection after normalizing the connection string with
 * connstring_pruefen; overloads taking a SQLiteConnection use the caller's connection as it is.
 * The DataSet methods fill tables and write them back through SQLiteDataAdapter and
 * SQLiteCommandBuilder, and their string overloads pass the DataSet through xml_in_dataset and
 * dataset_in_xml. Many paths swallow exceptions and signal failure with 0, null, false or an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;


namespace datenzugriff
{
    /// <summary>
    /// Has no fields, so no state survives between calls. Each method either owns its connection
    /// from open to close, or borrows one passed in by the caller and never calls Open or Close on
    /// it.
    /// </summary>
    public static class datenzugriff_sqlite
    {
        #region Verbindungsbetreffende Funktionen

        /// <summary>
        /// vereinheitlicht den übergebenen Connection-String (Kleinschreibung, Kennzeichen, Leerzeichen)
        /// </summary>
        public static string connstring_pruefen(string connstring)
        {
             // The whole string is lowercased and trimmed first, so key names and also values such
             // as file names or passwords come out in lowercase. Every later step in this method
             // matches lowercase text only.
             string rueckgabewert = connstring.ToLower().Trim();
             // Only this exact spelling with a single space is found; 'data  source' with two
             // spaces is left as it is.
             string Kennzeichen = @"data source";

            // Example: 'Data Source = app.db;Pooling=True' has become 'data source =
            // app.db;pooling=true' and now turns into 'datasource = app.db;pooling=true'.
            if (rueckgabewert.Contains(Kennzeichen))
                rueckgabewert = rueckgabewert.Replace(Kennzeichen, @"datasource");

            // The loop is needed because one Replace pass shortens '=  x' (two spaces) only to '=
            // x', removing one space per pass. Spaces before '=' are kept, so the example
            // continues as 'datasource =app.db;pooling=true'.
            while (rueckgabewert.Contains(@"= "))
                rueckgabewert = rueckgabewert.Replace(@"= ", "=");

            // A space is added after semicolons only when no semicolon is already followed by one;
            // mixed input such as 'a=1;b=2; c=3' stays unchanged. The example ends as 'datasource
            // =app.db; pooling=true'.
            if (rueckgabewert.Contains(@";"))
            {
                if (!rueckgabewert.Contains(@"; "))
                    rueckgabewert = rueckgabewert.Replace(@";", @"; ");
            }
            return rueckgabewert;
        }
        #endregion

        #region select-Befehle

        /// <summary>
        /// Splits a SELECT statement into its SELECT, FROM, WHERE, GROUP BY and ORDER BY parts,
        /// each returned in lowercase with its keyword in front; clauses that are absent stay
        /// empty. table_adapter_filtern rebuilds a statement from exactly these five parts.
        /// </summary>
        public static void select_aufsplitten(string sql, out string sql_select, out string sql_from, out string sql_where, out string sql_groupby, out string sql_orderby)
        {
            // All outputs are assigned first because out parameters must be set before the early
            // return on null or empty input.
            sql_select  = string.Empty;
            sql_from    = string.Empty;
            sql_where   = string.Empty;
            sql_groupby = string.Empty;
            sql_orderby = string.Empty;

            if (string.IsNullOrEmpty(sql))
                return;

            // Lowercasing makes the separator search case-insensitive, but it also lowercases the
            // returned parts as a whole, including literals and identifiers.
            sql = sql.ToLower().Trim();
            // The flags record which optional clauses exist, because the split pieces lose their
            // keywords and piece 2 or 3 could hold WHERE, GROUP BY or ORDER BY text.
            bool laenge_where   = sql.Contains(" where ");
            bool laenge_groupby = sql.Contains(" group by ");
            // Each separator needs a space on both sides, so a keyword preceded by a line break or
            // tab is not recognized. The split is purely textual and also cuts at these words
            // inside subqueries or string literals.
            string[] zerlegeZeichen = new string[] { " from ", 
                                                     " where ",
                                                     " group by ",
                                                     " order by " };

            // At most five pieces are produced: select list, table part and up to three clauses.
            // Example: 'select a from t where x=1 order by a' gives ['select a', 't', 'x=1', 'a'],
            // so WHERE is piece 2 and ORDER BY piece 3.
            string[] ausdruecke = sql.Split(zerlegeZeichen, 5, StringSplitOptions.None);
            sql_select = ausdruecke.GetValue(0).ToString();
            // The statement must contain ' from '. Without it the split yields a single piece, and
            // GetValue(1) throws IndexOutOfRangeException.
            sql_from = string.Format(@"from {0}", ausdruecke.GetValue(1));
            if (ausdruecke.Length > 2)
            {
                // Piece 2 is the first clause after FROM, judged in the fixed order WHERE, GROUP
                // BY, ORDER BY; this relies on the clauses appearing in that order in the input.
                if (laenge_where)
                    sql_where = string.Format(@"where {0}", ausdruecke.GetValue(2));
                else if (laenge_groupby)
                {
                    sql_groupby = string.Format(@"group by {0}", ausdruecke.GetValue(2));
                    laenge_groupby = true;
                }
                else
                    sql_orderby = string.Format(@"order by {0}", ausdruecke.GetValue(2));
            }
            if (ausdruecke.Length > 3)
            {
                // Piece 3 is GROUP BY only when both WHERE and GROUP BY exist; otherwise it
                // follows a single earlier clause and is taken as ORDER BY. For 'select a from t
                // group by a order by a' the pieces are ['select a', 't', 'a', 'a'], giving GROUP
                // BY from piece 2 and ORDER BY from piece 3.
                if (laenge_where && laenge_groupby)
                    sql_groupby = string.Format(@"group by {0}", ausdruecke.GetValue(3));
                else
                    sql_orderby = string.Format(@"order by {0}", ausdruecke.GetValue(3));
            }
            // With the clauses in the usual order, a fifth piece only arises when WHERE, GROUP BY
            // and ORDER BY are all present, so it is taken as the ORDER BY text.
            if (ausdruecke.Length > 4)
                sql_orderby = string.Format(@"order by {0}", ausdruecke.GetValue(4));
        }

        /// <summary>
        /// teilt einen übergebenen SQL-Select-Befehl in seine zwei Teile auf:
        /// 1:   "SELECT Felder FROM Tabelle"
        /// 2:   "WHERE Filterkriterien GROUP BY Gruppierung ORDER BY Sortierung"
        /// </summary>
        /// <param name="sql">der SQL-Befehl</param>
        /// <param name="sql1">der erste Teil bis WHERE, GROUP BY, ORDER BY</param>
        /// <param name="sql2">der zweite Teil ab WHERE, GROUP BY, ORDER BY</param>
        public static void select_aufsplitten(string sql, out string sql1, out string sql2)
        {
            // Only ' where ' is searched for. A statement with GROUP BY or ORDER BY but no WHERE
            // goes entirely into sql1, and sql2 stays empty.
            sql1 = string.Empty;
            sql2 = string.Empty;

            if (!string.IsNullOrEmpty(sql))
            {
                // The search runs on lowercased text, and both outputs are returned in lowercase.
                sql = sql.ToLower();
                int position_where = sql.IndexOf(" where ");
                // IndexOf returns -1 when the keyword is absent, and only positive positions
                // split. Example: 'select * from t where id=1 order by id' gives sql1 'select *
                // from t' and sql2 ' where id=1 order by id', which keeps its leading space.
                if (position_where > 0)
                {
                    sql1 = sql.Substring(0, position_where).Trim();
                    sql2 = sql.Substring(position_where);
                }
                else
                    sql1 = sql.Trim();
            }
        }

        #endregion

        #region SQLite-Datenbankbefehle

        /// <summary>
        /// löscht einen Datensatz aus der übergebenen Tabelle, der dem genannten Filter entspricht
        /// </summary>
        /// <param name="tabellenname">Name der Tabelle</param>
        /// <param name="whereklausel">Filter</param>
        /// <returns>die Anzahl der gelöschten Datensätze, bei Fehler 0</returns>
        public static int ds_loeschen(string connstring, string tabellenname, string whereklausel)
        {
            // Starts at 0, which is also returned when the DELETE fails, so a failure cannot be
            // told apart from a filter that matched no rows.
            int ergebnis = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                // ParseViaFramework false selects the provider's own connection-string parser
                // rather than the framework's; the other methods that call connstring_pruefen set
                // it the same way.
                connection.ParseViaFramework    = false;
                // Open runs outside the try below, so a connection that cannot be opened throws to
                // the caller instead of producing 0.
                connection.Open();

                using (SQLiteCommand loeschbefehl = connection.CreateCommand())
                {
                    // The table name is placed into the text verbatim, so it must already be a
                    // valid SQLite table name.
                    string loesch_sql = string.Format(@"DELETE FROM {0}", tabellenname);
                    // A null or empty filter leaves the statement as 'DELETE FROM t', which
                    // removes every row of the table.
                    if (!string.IsNullOrEmpty(whereklausel))
                    {
                        // A filter not starting with 'where' gets the keyword added. Example: 'id
                        // = 5' gives 'DELETE FROM t  where id = 5 ', while 'WHERE id = 5' is used
                        // as given.
                        if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                            whereklausel = @" where " + whereklausel + @" ";
                        loesch_sql = loesch_sql + @" " + whereklausel;
                    }
                    loeschbefehl.CommandText = loesch_sql;

                    try
                    {
                        // ExecuteNonQuery reports the number of deleted rows; any exception here
                        // is swallowed by the catch, which sets 0.
                        ergebnis = loeschbefehl.ExecuteNonQuery();
                    }
                    catch
                    {
                        ergebnis = 0;
                    }
                }
                connection.Close();
            }
            return ergebnis;
        }

        /// <summary>
        /// fügt einen neuen Datensatz in die Datenbank vom Typ SQLITE ein
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="feldliste">Felder, in die geschrieben wird</param>
        /// <param name="werteliste">Werte, in die Felder geschrieben werden</param>
        /// <returns>die Anzahl der eingefügten Datensätze</returns>
        public static int ds_einfuegen(string connstring, string tabellenname, string feldliste, string werteliste)
        {
            // Returns 0 without running anything when the value list is empty. There is no try in
            // this overload, so SQL errors and connection failures propagate.
            int ergebnis = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand insertbefehl = connection.CreateCommand())
                {
                    string insert_sql = string.Format(@"INSERT INTO {0}", tabellenname);
                    // An empty field list omits the column part, so the values must then follow
                    // the table's column order. Example: feldliste 'a, b' and werteliste "1, 'x'"
                    // give "INSERT INTO t ( a, b ) VALUES ( 1, 'x' );".
                    if (!string.IsNullOrEmpty(feldliste))
                        insert_sql = string.Format(@"{0} ( {1} )", insert_sql, feldliste);

                    if (!string.IsNullOrEmpty(werteliste))
                    {
                        insert_sql = string.Format(@"{0} VALUES ( {1} );", insert_sql, werteliste);
                        insertbefehl.CommandText = insert_sql;
                        ergebnis = insertbefehl.ExecuteNonQuery();
                    }
                }
                connection.Close();
            }
            return ergebnis;
        }

        /// <summary>
        /// fügt einen neuen Datensatz in die Datenbank vom Typ SQLITE ein
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="die_data_row">Werte, in die Felder geschrieben werden</param>
        /// <returns>die Anzahl der eingefügten Datensätze, bei Fehler 0</returns>
        public static int ds_einfuegen(string connstring, string tabellenname, System.Data.DataRow die_data_row)
        {
            // Column names in the statement are feld0, feld1 and so on, by position in the row's
            // ItemArray, not the DataRow's own column names; the target table must therefore have
            // columns named that way, in the row's order.
            int ergebnis = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand insertbefehl = connection.CreateCommand())
                {
                    string insert_sql = string.Format(@"INSERT INTO {0}", tabellenname);

                    try
                    {
                        // A null row skips all work, and 0 is returned.
                        if (die_data_row != null)
                        {
                            insert_sql = insert_sql + " (";
                            // Example: a row with three items builds 'INSERT INTO t ( feld0,
                            // feld1, feld2 )  values ( @feld0, @feld1, @feld2 ) '.
                            int felder = die_data_row.ItemArray.GetLength(0);
                            for (int i = 0; i < felder; i = i + 1)
                                insert_sql = insert_sql + string.Format(@"feld{0}, ", i);
                            // Cuts the ', ' that the loop appended after the last column name.
                            insert_sql = insert_sql.Substring(0, (insert_sql.Length - 2));
                            insert_sql = insert_sql + " ) ";
                            insert_sql = insert_sql + " values (";
                            for (int i = 0; i < felder; i = i + 1)
                                insert_sql = insert_sql + string.Format(@"@feld{0}, ", i);
                            // The same cut removes the ', ' after the last placeholder.
                            insert_sql = insert_sql.Substring(0, (insert_sql.Length - 2));
                            insert_sql = insert_sql + " ) ";

                            SQLiteParameter parameter;
                            for (int i = 0; i < felder; i = i + 1)
                            {
                                // String items are bound as their ToString value and all others,
                                // DBNull included, as the raw object, leaving type conversion to
                                // the provider. Parameter i is named @feld{i}, matching
                                // placeholder i in the values list.
                                if (die_data_row.ItemArray[i].GetType().FullName == 
                                    "System.String")
                                    parameter = new SQLiteParameter(string.Format(@"@feld{0}", i), 
                                                                    die_data_row.ItemArray[i].ToString());
                                else
                                    parameter = new SQLiteParameter(string.Format(@"@feld{0}", i), 
                                                                    die_data_row.ItemArray[i]);
                                int rueckgabewert = insertbefehl.Parameters.Add(parameter);
                            }
                            insertbefehl.CommandText = insert_sql;
                            // Any exception from building parameters or executing is swallowed by
                            // the empty catch, leaving 0. Open above is outside it and still
                            // throws.
                            ergebnis = insertbefehl.ExecuteNonQuery();
                        }
                    }
                    catch { }
                }
                connection.Close();
            }
            return ergebnis;
        }

        /// <summary>
        /// fügt einen neuen Datensatz in die Datenbank vom Typ SQLITE ein
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="die_data_row">Werte, in die Felder geschrieben werden</param>
        /// <returns>die Anzahl der eingefügten Datensätze, bei Fehler 0</returns>
        public static int ds_einfuegen(SQLiteConnection db_conn, string tabellenname, 
                                       System.Data.DataRow die_data_row)
        {
            // Uses the caller's connection without opening, closing or disposing it, so it must
            // already be open, and several inserts can reuse one connection. Statement and
            // parameters are built exactly as in the overload taking a connection string, and any
            // failure inside the try yields 0.
            int ergebnis = 0;
            using (SQLiteCommand insertbefehl = db_conn.CreateCommand())
            {
                string insert_sql = string.Format(@"INSERT INTO {0}", tabellenname);

                try
                {
                    // A null row returns 0 without creating any SQL on the connection.
                    if (die_data_row != null)
                    {
                        insert_sql = insert_sql + " (";
                        int felder = die_data_row.ItemArray.GetLength(0);
                        for (int i = 0; i < felder; i = i + 1)
                            insert_sql = insert_sql + string.Format(@"feld{0}, ", i);
                        insert_sql = insert_sql.Substring(0, (insert_sql.Length - 2));
                        insert_sql = insert_sql + " ) ";
                        insert_sql = insert_sql + " values (";
                        for (int i = 0; i < felder; i = i + 1)
                            insert_sql = insert_sql + string.Format(@"@feld{0}, ", i);
                        insert_sql = insert_sql.Substring(0, (insert_sql.Length - 2));
                        insert_sql = insert_sql + " ) ";

                        SQLiteParameter parameter;
                        for (int i = 0; i < felder; i = i + 1)
                        {
                            if (die_data_row.ItemArray[i].GetType().FullName == 
                                "System.String")
                                parameter = new SQLiteParameter(string.Format(@"@feld{0}", i), 
                                                                die_data_row.ItemArray[i].ToString());
                            else
                                parameter = new SQLiteParameter(string.Format(@"@feld{0}", i), 
                                                                die_data_row.ItemArray[i]);
                            insertbefehl.Parameters.Add(parameter);
                        }
                        insertbefehl.CommandText = insert_sql;
                        ergebnis = insertbefehl.ExecuteNonQuery();
                    }
                }
                catch { }
            }
            return ergebnis;
        }

        /// <summary>
        /// ändert einen Datensatz in der SQLite-Datenbank
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="updateliste">Liste der zu ändernden Felder mit Werten</param>
        /// <param name="whereklausel">diese WHERE-Klausel identifiziert den entsprechenden Datensatz</param>
        /// <returns>die Anzahl der gefundenen/geänderten Datenbankzeilen</returns>
        public static int ds_editieren(string connstring, string tabellenname, 
                                       string updateliste, string whereklausel)
        {
            // No try surrounds execution here, so SQL errors and connection failures reach the
            // caller; 0 is returned without an exception only for an empty update list.
            int ergebnis = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand aenderungsbefehl = connection.CreateCommand())
                {
                    string aenderung_sql = string.Format(@"UPDATE {0}", tabellenname);
                    // An empty updateliste skips the statement entirely. Otherwise it is inserted
                    // after SET exactly as written, for example "name = 'x', wert = 2".
                    if (!string.IsNullOrEmpty(updateliste))
                    {
                        aenderung_sql = string.Format(@"{0} SET {1}", aenderung_sql, updateliste);
                        // Without a filter the UPDATE applies to every row. Example: updateliste
                        // "name = 'x'" and filter 'id = 3' give "UPDATE t SET name = 'x'  where id
                        // = 3 ".
                        if (!string.IsNullOrEmpty(whereklausel))
                        {
                            if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                                whereklausel = @" where " + whereklausel + @" ";
                            aenderung_sql = aenderung_sql + @" " + whereklausel;
                        }
                        aenderungsbefehl.CommandText = aenderung_sql;
                        // Returns the number of rows SQLite reports as changed by the statement.
                        ergebnis = aenderungsbefehl.ExecuteNonQuery();
                    }
                }
                connection.Close();
            }
            return ergebnis;
        }

        /// <summary>
        /// ändert einen Datensatz in der SQLite-Datenbank
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="updateliste">Liste der zu ändernden Felder mit Werten</param>
        /// <param name="whereklausel">diese WHERE-Klausel identifiziert den entsprechenden Datensatz</param>
        /// <returns>die Anzahl der gefundenen/geänderten Datenbankzeilen</returns>
        public static int ds_editieren(SQLiteConnection db_conn, string tabellenname, 
                                       string updateliste, string whereklausel)
        {
            // Runs on the caller's open connection, which stays open afterwards. Like the
            // connection-string overload, it lets exceptions propagate and returns 0 only for an
            // empty update list.
            int ergebnis = 0;
            using (SQLiteCommand aenderungsbefehl = db_conn.CreateCommand())
            {
                string aenderung_sql = string.Format(@"UPDATE {0}", tabellenname);
                if (!string.IsNullOrEmpty(updateliste))
                {
                    aenderung_sql = string.Format(@"{0} SET {1}", aenderung_sql, updateliste);
                    if (!string.IsNullOrEmpty(whereklausel))
                    {
                        if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                            whereklausel = @" where " + whereklausel + @" ";
                        aenderung_sql = aenderung_sql + @" " + whereklausel;
                    }
                    aenderungsbefehl.CommandText = aenderung_sql;
                    ergebnis = aenderungsbefehl.ExecuteNonQuery();
                }
            }
            return ergebnis;
        }

        /// <summary>
        /// ändert einen Datensatz in der SQLite-Datenbank
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="updateliste_mit_parametern">zu ändernde Felder mit den Platzhaltern der Parameter</param>
        /// <param name="whereklausel">diese WHERE-Klausel identifiziert den entsprechenden Datensatz</param>
        /// <param name="liste_parameterwerte">Datenliste mit den Parameterwerten an der Stelle ihrer Indizes</param>
        /// <returns>die Anzahl der gefundenen/geänderten Datenbankzeilen</returns>
        public static int ds_editieren(string connstring, string tabellenname, 
                                       string updateliste_mit_parametern, string whereklausel, 
                                       System.Collections.Generic.List<object> liste_parameterwerte)
        {
            // Values travel as command parameters, while table name, SET list and filter are still
            // inserted as text.
            int ergebnis = 0;

            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand aenderungsbefehl = connection.CreateCommand())
                {
                    string aenderung_sql = string.Format(@"UPDATE {0}", tabellenname);
                    if (!string.IsNullOrEmpty(updateliste_mit_parametern))
                    {
                        aenderung_sql = string.Format(@"{0} SET {1}", aenderung_sql, updateliste_mit_parametern);
                        if (!string.IsNullOrEmpty(whereklausel))
                        {
                            if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                                whereklausel = @" where " + whereklausel + @" ";
                            aenderung_sql = aenderung_sql + @" " + whereklausel;
                        }
                        // The text is set before the parameters are added. Both apply to the whole
                        // statement, so placeholders may appear in the SET list and in the filter
                        // alike.
                        aenderungsbefehl.CommandText = aenderung_sql;

                        // A null or empty list runs the statement without any parameters.
                        if (liste_parameterwerte != null)
                        { 
                            if (liste_parameterwerte.Count > 0)
                            { 
                                SQLiteParameter parameter;
                                // The loop covers indices 0 to Count - 1, one parameter per
                                // element.
                                int index_letzter = liste_parameterwerte.Count;
                                for (int i = 0; i < index_letzter; i = i + 1)
                                {
                                    // Element i becomes a parameter named ?feld{i}?, so
                                    // placeholder text in the SQL must use these names by list
                                    // position, e.g. 'name = ?feld0?, wert = ?feld1?' with the
                                    // list {"x", 2}. GetType is called on every element, so a null
                                    // element throws NullReferenceException; strings are bound as
                                    // ToString, other values as the object.
                                    if (liste_parameterwerte[i].GetType().FullName == "System.String")
                                        parameter = new SQLiteParameter(string.Format(@"?feld{0}?", i),
                                                                        liste_parameterwerte[i].ToString());
                                    else
                                        parameter = new SQLiteParameter(string.Format(@"?feld{0}?", i), 
                                                                        liste_parameterwerte[i]);
                                    int rueckgabewert = aenderungsbefehl.Parameters.Add(parameter);
                                }
                            }
                        }

                        // No try here: SQL errors and binding errors propagate to the caller.
                        ergebnis = aenderungsbefehl.ExecuteNonQuery();
                    }
                }
                connection.Close();
            }
            return ergebnis;
        }

        /// <summary>
        /// ändert einen Datensatz in der SQLite-Datenbank
        /// </summary>
        /// <param name="tabellenname">Name der Datenbanktabelle</param>
        /// <param name="updateliste_mit_parametern">zu ändernde Felder mit den Platzhaltern der Parameter</param>
        /// <param name="whereklausel">diese WHERE-Klausel identifiziert den entsprechenden Datensatz</param>
        /// <param name="liste_parameterwerte">Datenliste mit den Parameterwerten an der Stelle ihrer Indizes</param>
        /// <returns>die Anzahl der gefundenen/geänderten Datenbankzeilen</returns>
        public static int ds_editieren(SQLiteConnection db_conn, string tabellenname, 
                                       string updateliste_mit_parametern, string whereklausel, 
                                       System.Collections.Generic.List<object> liste_parameterwerte)
        {
            // Same statement and parameter building as the connection-string overload, on the
            // caller's open connection, which is left open.
            int ergebnis = 0;
            using (SQLiteCommand aenderungsbefehl = db_conn.CreateCommand())
            {
                string aenderung_sql = string.Format(@"UPDATE {0}", tabellenname);
                if (!string.IsNullOrEmpty(updateliste_mit_parametern))
                {
                    aenderung_sql = string.Format(@"{0} SET {1}", aenderung_sql, updateliste_mit_parametern);
                    if (!string.IsNullOrEmpty(whereklausel))
                    {
                        if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                            whereklausel = @" where " + whereklausel + @" ";
                        aenderung_sql = aenderung_sql + @" " + whereklausel;
                    }
                    aenderungsbefehl.CommandText = aenderung_sql;

                    if (liste_parameterwerte != null)
                    { 
                        if (liste_parameterwerte.Count > 0)
                        { 
                            SQLiteParameter parameter;
                            int index_letzter = liste_parameterwerte.Count;
                            for (int i = 0; i < index_letzter; i = i + 1)
                            {
                                // A null element throws at GetType, and no try catches it in this
                                // overload.
                                if (liste_parameterwerte[i].GetType().FullName == "System.String")
                                    parameter = new SQLiteParameter(string.Format(@"?feld{0}?", i), 
                                                                    liste_parameterwerte[i].ToString());
                                else
                                    parameter = new SQLiteParameter(string.Format(@"?feld{0}?", i), 
                                                                    liste_parameterwerte[i]);
                                int rueckgabewert = aenderungsbefehl.Parameters.Add(parameter);
                            }
                        }
                    }

                    ergebnis = aenderungsbefehl.ExecuteNonQuery();
                }
            }
            return ergebnis;
        }

        /// <summary>
        /// Runs 'Select feld from tabelle' plus an optional filter, and returns ExecuteScalar's
        /// result, the first column of the first row, as an object that callers convert themselves.
        /// </summary>
        public static object execute_scalar(string connstring, string tabellenname, 
                                            string feldname, string whereklausel)
        {
            // Stays null when execution throws, because the empty catch leaves it unchanged.
            object rueckgabewert = null;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand skalarbefehl = connection.CreateCommand())
                {
                    // feldname is inserted verbatim, so it may be an expression such as 'count(*)'
                    // or 'max(id)' as well as a column name.
                    string abfragebefehl = string.Format(@"Select {0} from {1}", 
                                                         feldname, tabellenname);
                    if (!string.IsNullOrEmpty(whereklausel))
                    {
                        if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                            whereklausel = @" where " + whereklausel + @" ";
                        abfragebefehl = abfragebefehl + @" " + whereklausel;
                    }
                    skalarbefehl.CommandText = abfragebefehl;

                    try
                    {
                        rueckgabewert = skalarbefehl.ExecuteScalar();
                    }
                    catch { }
                }
                connection.Close();
            }
            return rueckgabewert;
        }

        public static object execute_scalar(SQLiteConnection db_conn, string tabellenname, 
                                            string feldname, string whereklausel)
        {
            // Starts as string.Empty, but a successful ExecuteScalar always replaces it. There is
            // no try, so failures propagate instead of yielding a default.
            object rueckgabewert = string.Empty;
            using (SQLiteCommand skalarbefehl = db_conn.CreateCommand())
            {
                string abfragebefehl = string.Format(@"Select {0} from {1}", 
                                                     feldname, tabellenname);
                if (!string.IsNullOrEmpty(whereklausel))
                {
                    if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                        whereklausel = @" where " + whereklausel + @" ";
                    abfragebefehl = abfragebefehl + @" " + whereklausel;
                }
                skalarbefehl.CommandText = abfragebefehl;
                rueckgabewert = skalarbefehl.ExecuteScalar();
            }
            return rueckgabewert;
        }

        public static object execute_scalar(string connstring, string abfrage)
        {
            // Runs any SQL text on its own connection and returns the first value of the result;
            // null is returned when execution throws.
            object rueckgabewert = null;
            SQLiteConnection connection = new SQLiteConnection();
            // try/finally takes the place of using: Dispose in the finally also runs when setting
            // the connection string or Open throws, and that exception still reaches the caller
            // because there is no catch at this level.
            try
            { 
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand skalarbefehl = connection.CreateCommand())
                {
                    // abfrage is passed unchanged; connstring_pruefen is applied to the connection
                    // string only.
                    skalarbefehl.CommandText = abfrage;
                    try
                    {
                        rueckgabewert = skalarbefehl.ExecuteScalar();
                    }
                    catch { }
                }
                connection.Close();
            }
            finally
            {
                if (connection != null) 
                    connection.Dispose();
            }
            return rueckgabewert;
        }
        #endregion

        #region Funktionen mit Tabellen
        /// <summary>
        /// liest die Anzahl der Zeilendatensätze aus einer Tabelle aus
        /// </summary>
        /// <param name="tabellenname">Name der Tabelle</param>
        /// <param name="feldname_fuer_anzahl">Name des Feldes für die Anzahl-Erstellung</param>
        /// <param name="whereklausel">evtl. Where-Argument für die Menge der Datensätze</param>
        /// <returns>Anzahl der Datensätze bzw. 0 bei Fehler</returns>
        public static int anzahl_datensaetze(string connstring, string tabellenname, 
                                             string feldname_fuer_anzahl, string whereklausel)
        {
            // Starts at -1, but the try either stores the count or the catch sets 0, so callers
            // receive the count or 0.
            int rueckgabewert = -1;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                // The command is created on the still closed connection; only its text is prepared
                // before the connection opens.
                using (SQLiteCommand abfragebefehl = connection.CreateCommand())
                {
                    // count(feld) counts rows whose field is not NULL, while '*' counts all rows.
                    // Example: field '*' and filter 'aktiv = 1' give 'Select count(*) from t
                    // where aktiv = 1 '.
                    string abfragetext = string.Format(@"Select count({0}) from {1}", 
                                                       feldname_fuer_anzahl, tabellenname);
                    if (!string.IsNullOrEmpty(whereklausel))
                    {
                        if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                            whereklausel = @" where " + whereklausel + @" ";
                        abfragetext = abfragetext + @" " + whereklausel;
                    }
                    abfragebefehl.CommandText = abfragetext;
                    try
                    {
                        // Opening inside the try means a failed connection also results in 0, the
                        // same value as an empty count.
                        connection.Open();
                        // Convert.ToInt32 turns SQLite's 64-bit integer count into an int; a count
                        // beyond int range throws OverflowException, which also ends as 0.
                        rueckgabewert = System.Convert.ToInt32(abfragebefehl.ExecuteScalar());
                    }
                    catch
                    {
                        rueckgabewert = 0;
                    }
                    // Close runs on both paths, since the catch falls through to this line.
                    connection.Close();
                }
            }
            return rueckgabewert;
        }

        public static int maximalwert(string connstring, string tabellenname, 
                                      string feldname_fuer_max, string whereklausel)
        {
            // The raw connstring goes to the constructor without connstring_pruefen and without
            // setting ParseViaFramework. Returns 0 when the query throws or its result cannot be
            // converted.
            int rueckgabewert = 0;
            using (SQLiteConnection connection = new SQLiteConnection(connstring))
            {
                // Open is outside the try, so connection errors propagate to the caller.
                connection.Open();

                using (SQLiteCommand abfragebefehl = connection.CreateCommand())
                {
                    // Example: field 'nr' and filter 'gruppe = 2' give 'Select MAX(nr) from t
                    // where gruppe = 2 '.
                    string abfragetext = @"Select MAX(" + feldname_fuer_max + @") from " +  tabellenname;
                    if (!string.IsNullOrEmpty(whereklausel))
                    {
                        if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                            whereklausel = @" where " + whereklausel + @" ";
                        abfragetext = abfragetext + @" " + whereklausel;
                     }
                    abfragebefehl.CommandText = abfragetext;
                    try
                    {
                        // On an empty table, or when no row matches, MAX yields NULL and
                        // ExecuteScalar returns DBNull; Convert.ToInt32 then throws
                        // InvalidCastException and the catch leaves 0. A REAL maximum is rounded
                        // to the nearest integer, with halves going to the even neighbour (2.5
                        // becomes 2, 3.5 becomes 4).
                        rueckgabewert = System.Convert.ToInt32(abfragebefehl.ExecuteScalar());
                    }
                    catch { }
                }
                connection.Close();
            }
            return rueckgabewert;
        }

        /// <summary>
        /// ermittelt den nächsten verfügbaren Index-Wert eines Feldes einer Datentabelle 
        /// (nächsthöchste Zahl)
        /// </summary>
        /// <param name="connstring">der Connection-String</param>
        /// <param name="tabelle">der Tabellenname</param>
        /// <param name="feldname">Name des Indexfeldes</param>
        /// <returns>die nächsthöchste noch nicht verwendete Zahl</returns>
        public static int getnextindex(string connstring, string tabelle, string feldname)
        {
            // Returns MAX(feld) + 1, 1 for an empty table, and 2 when the query or conversion
            // throws. The connection string is used exactly as passed, without connstring_pruefen.
            int rueckgabewert = 1;
            string sql = @"SELECT MAX(" + feldname + ") FROM " + tabelle;

            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring;
                connection.ParseViaFramework = false;
                // Open is outside the try, so a connection failure propagates instead of returning
                // 2.
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    try
                    {
                        // Example: MAX 41 gives 42. On an empty table MAX returns NULL, which
                        // arrives here as DBNull, so the result is 1.
                        object sqlwert = command.ExecuteScalar();
                        if (!(System.Convert.IsDBNull(sqlwert)))
                            rueckgabewert = System.Convert.ToInt32(sqlwert.ToString()) + 1;
                        else
                            rueckgabewert = 1;
                    }
                    catch (System.Exception)
                    {
                        rueckgabewert = 2;
                    }
                    finally
                    {
                        // The finally closes the connection on success and on the caught failure
                        // alike, before the using block disposes it.
                        connection.Close();
                    }
                }
            }
            return rueckgabewert;
        }

        /// <summary>
        /// liest die übergebene Tabelle aus und 
        /// erstellt ein DataTable aus den aktuellen Datenbankfeldern
        /// </summary>
        /// <param name="connstring">der Connection-String auf die Datenbank</param>
        /// <param name="tabellenname">der Name der Datenbanktabelle</param>
        /// <param name="feldnamen">die Namen der auszulesenden Felder</param>
        /// <param name="whereklausel">die where-Klausel für Einschränkung</param>
        /// <returns>die neue Datentabelle</returns>
        public static System.Data.DataTable tabelle(string connstring, string tabellenname, 
                                                    System.Collections.Generic.List<string> feldnamen, 
                                                    string whereklausel)
        {
            // The DataTable takes the database table's name. Columns are added from feldnamen
            // before any query runs, so a duplicate name throws DuplicateNameException at once.
            System.Data.DataTable rueckgabewert = new System.Data.DataTable(tabellenname);
            string abfragetext = "Select ";

            // Example: feldnamen {"id", "name"} builds 'Select id, name, ', which the trimming
            // below turns into 'Select id, name' before ' from t' is added. An empty list leaves
            // 'Select from t', which fails in ExecuteReader and propagates.
            foreach (string feldname in feldnamen)
            {
                // Columns.Add(name) creates a string column; its real type is set from the reader
                // after the query.
                System.Data.DataColumn feldliste = rueckgabewert.Columns.Add(feldname);
                abfragetext = abfragetext + feldname + @", ";
            }
            // Trim removes the trailing space first so that EndsWith can see the final comma.
            abfragetext = abfragetext.Trim();
            if (abfragetext.EndsWith(@","))
                abfragetext = abfragetext.Substring(0, abfragetext.Length - 1);
            abfragetext = abfragetext + " from " + tabellenname;

            if (!string.IsNullOrEmpty(whereklausel)) 
            {
                if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                    whereklausel = @" where " + whereklausel + @" ";
                abfragetext = abfragetext + @" " + whereklausel;
            }

            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                connection.Open();

                using (SQLiteCommand abfragebefehl = connection.CreateCommand())
                {
                    abfragebefehl.CommandText = abfragetext;

                    // ExecuteReader runs outside the try, so SQL errors such as an unknown column
                    // reach the caller.
                    using (SQLiteDataReader datenlieferant = abfragebefehl.ExecuteReader())
                    {
                        try
                        {
                            System.Data.DataRow neue_zeile;
                            int anz_felder = datenlieferant.FieldCount;

                            // Column types are replaced by the reader's field types by position,
                            // which DataTable allows only while the table holds no rows, as here.
                            // Field i goes to column i, so each name must yield exactly one result
                            // field; a name such as '*' producing more fields than columns makes
                            // Columns[i] throw, and the table returns without rows.
                            for (int i = 0; i < anz_felder; i = i + 1)
                            {
                                rueckgabewert.Columns[i].DataType = datenlieferant.GetFieldType(i);
                            }

                            while (datenlieferant.Read())
                            {
                                neue_zeile = rueckgabewert.NewRow();
                                for (int i = 0; i < anz_felder; i = i + 1)
                                {
                                    // GetValue returns DBNull for SQL NULL, and the row stores it
                                    // as is.
                                    neue_zeile[i] = datenlieferant.GetValue(i);
                                }
                                neue_zeile.EndEdit();
                                rueckgabewert.Rows.Add(neue_zeile);
                            }
                            // AcceptChanges marks the loaded rows Unchanged so later GetChanges or
                            // adapter updates do not treat them as inserts. If copying throws
                            // midway, this step is skipped and the rows added so far stay in the
                            // Added state.
                            rueckgabewert.AcceptChanges();
                        }
                        catch { }
                        finally
                        {
                            // The reader is closed before the connection; the using blocks would
                            // dispose both anyway.
                            datenlieferant.Close();
                            connection.Close();
                        }
                    }
                }
            }
            return rueckgabewert;
        }

        /// <summary>
        /// liest die übergebene Tabelle aus und 
        /// erstellt ein DataTable aus den aktuellen Datenbankfeldern
        /// </summary>
        /// <param name="connstring">der Connection-String auf die Datenbank</param>
        /// <param name="tabellenname">der Name der Datenbanktabelle</param>
        /// <param name="whereklausel">die where-Klausel für Einschränkung</param>
        /// <returns>die neue Datentabelle</returns>
        public static System.Data.DataTable tabelle(string connstring, 
                                                    string tabellenname, string whereklausel)
        {
            // Reads all columns with 'Select * from tabelle' plus an optional filter; column names
            // and types come from the reader instead of from the caller.
            System.Data.DataTable rueckgabewert= new System.Data.DataTable(tabellenname);

            string abfragetext = @"Select * from " + tabellenname;
            if (!string.IsNullOrEmpty(whereklausel)) 
            {
                if (!whereklausel.ToLower().Trim().StartsWith(@"where"))
                    whereklausel = @" where " + whereklausel + @" ";
                abfragetext = abfragetext + @" " + whereklausel;
            }

            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString     = connstring_pruefen(connstring);
                connection.ParseViaFramework    = false;
                connection.Open();

                using (SQLiteCommand abfragebefehl = connection.CreateCommand())
                {
                    abfragebefehl.CommandText = abfragetext;

                    using (SQLiteDataReader datenlieferant = abfragebefehl.ExecuteReader())
                    {
                        System.Data.DataRow neue_zeile;
                        // Columns are created before the try, so a failure here propagates, while
                        // errors during row reading are swallowed and leave the rows read so far.
                        for (int count = 0; count < datenlieferant.FieldCount; count = count + 1)
                        {
                            System.Data.DataColumn feldliste = 
                                        rueckgabewert.Columns.Add(datenlieferant.GetName(count), 
                                                                  datenlieferant.GetFieldType(count));
                        }
                        try
                        {
                            int anz_felder = datenlieferant.FieldCount;
                            while (datenlieferant.Read())
                            {
                                neue_zeile = rueckgabewert.NewRow();
                                for (int i = 0; i < anz_felder; i = i + 1)
                                    neue_zeile[i] = datenlieferant.GetValue(i);
                                neue_zeile.EndEdit();
                                rueckgabewert.Rows.Add(neue_zeile);
                            }
                            // As in the other overload, AcceptChanges leaves the loaded rows
                            // Unchanged and is skipped when reading fails.
                            rueckgabewert.AcceptChanges();
                        }
                        catch { }
                        finally
                        {
                            datenlieferant.Close();
                            connection.Close();
                        }
                    }
                }
            }
            return rueckgabewert;
        }

        /// <summary>
        /// liest aus der Datenbank mit Hilfe des übergebenen SQL-Commands einen DataTable aus
        /// </summary>
        public static System.Data.DataTable abfrage(string connstring, string sql_abfrage, 
                                                    string name_ergebnistabelle)
        {
            // Runs arbitrary SQL text and copies its result into a new DataTable named
            // name_ergebnistabelle; empty SQL returns a table with neither columns nor rows.
            System.Data.DataTable rueckgabewert = new System.Data.DataTable(name_ergebnistabelle);

            if (!string.IsNullOrEmpty(sql_abfrage))
            {
                using (SQLiteConnection connection = new SQLiteConnection())
                {
                    connection.ConnectionString     = connstring_pruefen(connstring);
                    connection.ParseViaFramework    = false;
                    // Open and ExecuteReader run outside the try, so connection and SQL errors
                    // propagate; only errors while building columns or copying rows are swallowed.
                    connection.Open();

                    using (SQLiteCommand abfragebefehl = connection.CreateCommand())
                    {
                        abfragebefehl.CommandText = sql_abfrage;

                        using (SQLiteDataReader datenlieferant = abfragebefehl.ExecuteReader())
                        {
                            try
                            {
                                System.Data.DataRow neue_zeile;
                                int anz_felder = datenlieferant.FieldCount;

                                // Columns take names and types from the reader. A result with two
                                // fields of the same name, as a join can produce, makes
                                // Columns.Add throw DuplicateNameException; the catch then returns
                                // the table without rows.
                                for (int i = 0; i < anz_felder; i = i + 1)
                                {
                                    System.Data.DataColumn feldliste = 
                                                rueckgabewert.Columns.Add(datenlieferant.GetName(i), 
                                                                          datenlieferant.GetFieldType(i));
                                }
                                while (datenlieferant.Read())
                                {
                                    neue_zeile = rueckgabewert.NewRow();
                                    for (int i = 0; i < anz_felder; i = i + 1)
                                    {
                                        // Values are copied by column name; the Contains check
                                        // guards the indexer, which throws for a name not in the
                                        // table.
                                        if (rueckgabewert.Columns.Contains(datenlieferant.GetName(i)))
                                            neue_zeile[datenlieferant.GetName(i)] = datenlieferant.GetValue(i);
                                    }
                                    neue_zeile.EndEdit();
                                    rueckgabewert.Rows.Add(neue_zeile);
                                }
                                rueckgabewert.AcceptChanges();
                            }
                            catch { }
                            finally
                            {
                                // The finally closes the reader; the connection is closed after
                                // the reader's using block ends.
                                datenlieferant.Close();
                            }
                        }
                    }
                    connection.Close();
                }
            }
            return rueckgabewert;
        }

        #endregion

        #region SQL-Datenbank-Funktionen
        /// <summary>
        /// Runs any non-query SQL on a connection of its own and returns ExecuteNonQuery's count,
        /// or 0 when execution throws; Open is outside the try and throws to the caller.
        /// </summary>
        public static int execute_nonquery(string connstring, string sql_command)
        {
            int rueckgabewert = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                connection.Open();

                using (SQLiteCommand abfragebefehl = connection.CreateCommand())
                {
                    abfragebefehl.CommandText = sql_command;
                    try
                    {
                        rueckgabewert = abfragebefehl.ExecuteNonQuery();
                    }
                    catch { }
                }
                connection.Close();
            }
            return rueckgabewert;
        }

        /// <summary>
        /// Runs the SQL on the caller's open connection, returns 0 when execution throws, and
        /// leaves the connection open.
        /// </summary>
        public static int execute_nonquery(SQLiteConnection db_conn, string sql_command)
        {
            int rueckgabewert = 0;
            using (SQLiteCommand abfragebefehl = db_conn.CreateCommand())
            {
                abfragebefehl.CommandText = sql_command;
                try
                {
                    rueckgabewert = abfragebefehl.ExecuteNonQuery();
                }
                catch { }
            }
            return rueckgabewert;
        }
        #endregion

        #region blob-Funktionen
        /// <summary>
        /// fügt einen blob-Datensatz (Bild, Datei) zur angegebenen Datenbank ein
        /// </summary>
        /// <param name="id_blob">die ebene verwendbare ID-Nummer</param>
        /// <param name="blob">der Byte-Array mit den Dateiendaten</param>
        /// <param name="dateiname">der Dateiname</param>
        /// <param name="dateityp">der Dateityp</param>
        /// <param name="connstring">Connection-String zur Datenbank</param>
        /// <returns>die Anzahl der eingefügten Datensätze</returns>
        public static int blob_einfuegen(string id_blob, byte[] blob, 
                                         string dateiname, string dateityp, 
                                         string connstring)
        {
            // Writes into the fixed table blob_data with the columns id_blob, blob, dateityp,
            // dateiname and dateigroesse; only the connection string selects the database.
            int rueckgabewert = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                connection.Open();
                
                using (SQLiteCommand datenbefehl = connection.CreateCommand())
                {
                    // All five values are bound as parameters, so the byte content never appears
                    // in the SQL text.
                    datenbefehl.CommandText =
                            @"INSERT INTO blob_data ( id_blob, 
                                                      blob, 
                                                      dateityp, 
                                                      dateiname, 
                                                      dateigroesse) 
                                           values ( @id_blob, 
                                                    @blob, 
                                                    @dateityp, 
                                                    @dateiname, 
                                                    @dateigroesse )";

                    datenbefehl.Parameters.Add(@"@id_blob",      System.Data.DbType.String, 255).Value  =    id_blob;
                    // blob must not be null: its Length is read here and again for dateigroesse,
                    // and a null array throws NullReferenceException before anything runs.
                    datenbefehl.Parameters.Add(@"@blob",         System.Data.DbType.Binary, 
                                                                             blob.Length).Value         =    blob;
                    datenbefehl.Parameters.Add(@"@dateityp",     System.Data.DbType.String, 255).Value  =    dateityp;
                    datenbefehl.Parameters.Add(@"@dateiname",    System.Data.DbType.String, 255).Value  =  dateiname;
                    // dateigroesse is derived rather than passed in: a 2048-byte array stores
                    // 2048.
                    datenbefehl.Parameters.Add(@"@dateigroesse", System.Data.DbType.Int32).Value        =  blob.Length;

                    // No try: SQL errors, such as a constraint violation on blob_data, propagate
                    // to the caller.
                    rueckgabewert = datenbefehl.ExecuteNonQuery();
                    datenbefehl.Parameters.Clear();
                }
                connection.Close();
            }
            return rueckgabewert;
        }

        public static int blob_aendern(string id_blob, byte[] blob, string dateiname, string dateityp, 
                                       string connstring)
        {
            // Overwrites blob, type, name and size of the blob_data row whose id_blob matches;
            // returns the number of updated rows, which is 0 when no row has that id.
            int rueckgabewert = 0;
            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                connection.Open();

                // Hinweis: es wird davon ausgegangen, dass die verwendeten Datentypen 
                //          nicht geändert wurden !!!!
                using (SQLiteCommand datenbefehl = connection.CreateCommand())
                {
                    // Every column except id_blob is replaced, so a caller changing only the name
                    // must still pass the current bytes.
                    datenbefehl.CommandText = @"UPDATE blob_data 
                                                       SET blob = @blob, 
                                                           dateityp = @dateityp, 
                                                           dateiname = @dateiname, 
                                                           dateigroesse = @dateigroesse
                                                       WHERE id_blob = @id_blob";
                    datenbefehl.Parameters.Add(@"@blob",         System.Data.DbType.Binary, blob.Length).Value =  blob;
                    datenbefehl.Parameters.Add(@"@dateityp",     System.Data.DbType.String, 255).Value         =  dateityp;
                    datenbefehl.Parameters.Add(@"@dateiname",    System.Data.DbType.String, 255).Value         =  dateiname;
                    // dateigroesse is recomputed from the new array's length.
                    datenbefehl.Parameters.Add(@"@dateigroesse", System.Data.DbType.Int32).Value               =  blob.Length;
                    datenbefehl.Parameters.Add(@"@id_blob",      System.Data.DbType.String, 255).Value         =  id_blob;

                    rueckgabewert = datenbefehl.ExecuteNonQuery();
                    datenbefehl.Parameters.Clear();
                }
                connection.Close();
            }
            return rueckgabewert;
        }

        /// <summary>
        /// holt die übergebene Datei aus der Datenbank mit der ID num_id heraus
        /// </summary>
        /// <param name="tabellenname">aus welcher Tabelle es gelesen werden soll</param>
        /// <param name="blobfeldname">in welchem Feld der Blob steht</param>
        /// <param name="idfeldname">in welchem Feld die ID steht</param>
        /// <param name="id_datensatz">die ID des Datensatzes in Form eines Strings, 
        ///                            in dem der Wert in einfacher Apostrophierung steht</param>
        /// <param name="connstring">der Connection-String für den Zugriff auf die Datenbank</param>
        /// <param name="dateiname">der vorher beim Speichern übergebene Dateiname</param>
        /// <param name="dateityp">der Dateityp</param>
        /// <param name="dateigroesse">die Größe der Datei in Bytes</param>
        /// <returns>die ausgelesene Datei eines gesuchten Blobs</returns>
        public static byte[] blob_geben(string tabellenname, string blobfeldname, string idfeldname, 
                                        string id_datensatz, string connstring, 
                                        out string dateiname, out string dateityp, out int dateigroesse)
        {
            // Looks up the row through the 'Select *' overload of tabelle, so it reuses that
            // method's connection handling and error behaviour.
            byte[] rueckgabewert    = null;
            dateiname               = dateityp = string.Empty;
            dateigroesse            = 0;
            // The filter is built as idfeldname + ' = ' + id_datensatz and inserted verbatim, so
            // text ids must arrive already in single quotes. Example: 'id_blob' and "'a17'" give
            // "id_blob = 'a17' ", to which tabelle adds ' where '.
            using (System.Data.DataTable blobtabelle = tabelle(connstring, 
                                                               tabellenname,
                                                               idfeldname + @" = " + id_datensatz + @" "   ))
            { 
                // Only the first matching row is read; further matches are ignored.
                if (blobtabelle.Rows.Count > 0)
                {
                    try
                    {
                        // The blob column name is a parameter, but dateiname, dateityp and
                        // dateigroesse are fixed column names. A DBNull blob makes the cast throw
                        // InvalidCastException, so null is returned and all outputs keep their
                        // defaults; if only a later column is missing, the bytes are returned
                        // while the remaining outputs stay empty or 0.
                        rueckgabewert   = (byte[])blobtabelle.Rows[0][blobfeldname];
                        dateiname       = blobtabelle.Rows[0][@"dateiname"].ToString();
                        dateityp        = blobtabelle.Rows[0][@"dateityp"].ToString();
                        // A NULL size keeps dateigroesse at 0.
                        if (!System.Convert.IsDBNull(blobtabelle.Rows[0][@"dateigroesse"]))
                            dateigroesse    = System.Convert.ToInt32(blobtabelle.Rows[0][@"dateigroesse"]);
                    }
                    catch { }
                }
            }
            return rueckgabewert;
        }

        #endregion

        #region dataset-funktionen

        public static bool dataset_tabelle_fuellen(System.Data.DataSet das_dataset, string dset_tabelle_name, 
                                                   string sql_command, string connstring)
        {
            // Opens a connection for this call and delegates to the overload taking a
            // SQLiteConnection; exceptions from Open pass through after the finally disposes the
            // connection.
            bool rueckgabewert = false;

            SQLiteConnection connection = new SQLiteConnection();
            try
            { 
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                connection.Open();            
                // Delegation happens only when the connection reports Open; otherwise false is
                // returned.
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    rueckgabewert = dataset_tabelle_fuellen(das_dataset, dset_tabelle_name, sql_command, 
                                                            connection);
                    connection.Close();
                }
                else
                    rueckgabewert = false;
            }
            finally
            {
                if (connection != null) 
                    connection.Dispose();
            }
            return rueckgabewert;
        }

        public static bool dataset_tabelle_fuellen(System.Data.DataSet das_dataset, string dset_tabelle_name, 
                                                   string sql_command, SQLiteConnection db_conn)
        {
            // Replaces the rows of one DataSet table with the result of sql_command. The table
            // must already exist in the DataSet: Tables[name] is null otherwise, Clear throws, and
            // the exception leaves the method because the outer try has no catch.
            bool rueckgabewert = true;

            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            try
            { 
                // Fill opens a closed connection and closes it again afterwards, but leaves an
                // already open one open, so this overload works with either state.
                adapter.SelectCommand = new SQLiteCommand(sql_command, db_conn);
                // Clearing first makes Fill replace the table contents instead of adding the new
                // rows to the old ones.
                das_dataset.Tables[dset_tabelle_name].Clear();

                try
                {
                    int ergebnis = adapter.Fill(das_dataset, dset_tabelle_name);
                    das_dataset.Tables[dset_tabelle_name].AcceptChanges();
                }
                catch (System.Exception meldung)
                {
                    // A message containing 'SqlDateTime overflow' counts as success: whatever the
                    // table holds at that point is accepted and true is returned. Any other error
                    // returns false without AcceptChanges.
                    if (meldung.Message.Contains(@"SqlDateTime overflow"))
                        das_dataset.Tables[dset_tabelle_name].AcceptChanges();
                    else
                        rueckgabewert = false;
                }
            }
            finally
            {
                // The adapter is disposed in the finally, also when Clear throws.
                if (adapter != null) 
                    adapter.Dispose();
            }
            return rueckgabewert;
        }

        /// <summary>
        /// füllt die übergebene XML-Datentabelle innerhalb des DataSets neu aus der SQLite-Datenbank
        /// </summary>
        /// <param name="das_dataset_als_xml">Dataset als XML in einem string übergeben</param>
        /// <param name="dset_tabelle_name">Tabellenname im DataSet</param>
        /// <param name="sql_command">SQL-Befehl zum Auffüllen</param>
        /// <param name="connstring_auf_dem_server">Connection-String zur Datenbank</param>
        /// <returns>leer, wenn nicht erfolgreich, sonst den aktuellen Dataset als XML</returns>
        public static string dataset_tabelle_fuellen(string das_dataset_als_xml, string dset_tabelle_name, 
                                                     string sql_command, string connstring_auf_dem_server)
        {
            // Rebuilds a DataSet from XML, refills one table from the database and returns the
            // DataSet as XML again, or an empty string when the XML cannot be read or filling
            // fails with another error.
            string rueckgabewert = string.Empty;

            System.Data.DataSet quelldataset = xml_in_dataset(das_dataset_als_xml);

            if (quelldataset != null)
            {
                using (SQLiteConnection connection = new SQLiteConnection())
                {
                    connection.ConnectionString = connstring_pruefen(connstring_auf_dem_server);
                    connection.ParseViaFramework = false;
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                    {
                        adapter.SelectCommand = new SQLiteCommand(sql_command, connection);
                        // Clear and Open run outside the inner try, so a table name missing from
                        // the rebuilt DataSet, or a failed connection, throws to the caller.
                        quelldataset.Tables[dset_tabelle_name].Clear();
                        connection.Open();
                        try
                        {
                            int ergebnis = adapter.Fill(quelldataset, dset_tabelle_name);
                            quelldataset.Tables[dset_tabelle_name].AcceptChanges();
                            // Success returns DiffGram XML, while the overflow path below returns
                            // schema-plus-data XML, so callers can receive either format.
                            rueckgabewert = dataset_in_xml(quelldataset, true);
                        }
                        catch (System.Exception meldung)
                        {
                            if (meldung.Message.Contains(@"SqlDateTime overflow"))
                            {
                                quelldataset.Tables[dset_tabelle_name].AcceptChanges();
                                rueckgabewert = dataset_in_xml(quelldataset, false);
                            }
                            else
                                rueckgabewert = string.Empty;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
            return rueckgabewert;
        }

        public static bool dataset_fuellen(System.Data.DataSet das_dataset, 
                                           System.Collections.Generic.Dictionary<string, string> dict_tabellen_sql, 
                                           string connstring)
        {
            // Refills several DataSet tables on one open connection; each key names a DataSet
            // table and each value is the SELECT that fills it.
            bool rueckgabewert = true;

            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                {
                    // Open is outside the try: a connection failure throws rather than returning
                    // false.
                    connection.Open();
                    try
                    {
                        string dset_tabellenname;
                        // Tables are handled in dictionary enumeration order, each cleared just
                        // before its own Fill, so a break on error leaves later tables untouched
                        // and earlier ones already refilled.
                        foreach (System.Collections.Generic.KeyValuePair<string, string> eintrag in dict_tabellen_sql)
                        {
                            dset_tabellenname = eintrag.Key;

                            // Vorbereitung: DataSet-Tabelle leeren
                            das_dataset.Tables[dset_tabellenname].Clear();
                            // SQL-Befehl aus Dictionary holen
                            adapter.SelectCommand = new SQLiteCommand(eintrag.Value, connection);
                            try
                            {
                                // Fill adds the rows the SELECT returns to the freshly cleared
                                // table.
                                int ergebnis = adapter.Fill(das_dataset, dset_tabellenname);
                            }
                            catch (System.Exception zugriff_fehler)
                            {
                                // Overflow errors are ignored and the table is still accepted; any
                                // other error sets false and stops the loop, which skips
                                // AcceptChanges for the failing table.
                                if (!zugriff_fehler.Message.Contains(@"SqlDateTime overflow"))
                                {
                                    rueckgabewert = false;
                                    break;
                                }
                            }
                            das_dataset.Tables[dset_tabellenname].AcceptChanges();
                        }
                    }
                    catch
                    {
                        // Reached for example when a key names no table in the DataSet, so Clear
                        // is called on null; the finally still closes the connection.
                        rueckgabewert = false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            return rueckgabewert;
        }

        /// <summary>
        /// liest in ein übergebenes DataSet sämtliche Tabellen aus der SQLite-Datenbank 
        /// </summary>
        /// <param name="array_tabellen_sql">2-dimensionales Array mit Tabellenname und select-Statement</param>
        /// <param name="connstring">Connection-String zur Datenbank</param>
        public static bool dataset_fuellen(System.Data.DataSet das_dataset, 
                                           string[,] array_tabellen_sql, 
                                           string connstring)
        {
            // Same as the dictionary overload, but row i of the array holds the DataSet table name
            // at [i, 0] and its SELECT at [i, 1], and tables are handled in array order.
            bool rueckgabewert = true;

            using (SQLiteConnection connection = new SQLiteConnection())
            {
                connection.ConnectionString = connstring_pruefen(connstring);
                connection.ParseViaFramework = false;
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                {
                    // GetLength(0) counts the array's rows. Example: {{"kunden", "select * from
                    // kunden"}, {"orte", "select * from orte"}} gives two passes.
                    int anzahl_index = array_tabellen_sql.GetLength(0);
                    connection.Open();
                    try
                    {
                        string dset_tabellenname;
                        for (int i = 0; i < anzahl_index; i = i + 1)
                        {
                            // A null entry makes ToString throw; this and a missing table both
                            // land in the outer catch and return false.
                            dset_tabellenname = array_tabellen_sql.GetValue(i, 0).ToString();

                            // Vorbereitung: DataSet-Tabelle leeren
                            das_dataset.Tables[dset_tabellenname].Clear();
                            // SQL-Befehl aus Array holen
                            adapter.SelectCommand = new SQLiteCommand(array_tabellen_sql.GetValue(i, 1).ToString(), 
                                                                      connection);
                            try
                            {
                                int ergebnis = adapter.Fill(das_dataset, dset_tabellenname);
                            }
                            catch (System.Exception zugriff_fehler)
                            {
                                if (!zugriff_fehler.Message.Contains(@"SqlDateTime overflow"))
                                {
                                    rueckgabewert = false;
                                    break;
                                }
                            }
                            das_dataset.Tables[dset_tabellenname].AcceptChanges();
                        }
                    }
                    catch
                    {
                        rueckgabewert = false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            return rueckgabewert;
        }

        /// <summary>
        /// liest ab einem übergebenen XML-Dataset sämtliche Tabellen aus der SQLite-Datenbank 
        /// </summary>
        /// <param name="das_dataset_als_xml">Tabelle als XmL-Dataset</param>
        /// <param name="array_tabellen_sql">2-dimensionales Array mit Tabellenname und select-Statement</param>
        /// <param name="connstring_auf_dem_server">Connection-String zur Datenbank</param>
        /// <returns>Tabelle als XmL-Dataset</returns>
        public static string dataset_fuellen(string das_dataset_als_xml, 
                                             string[,] array_tabellen_sql, 
                                             string connstring_auf_dem_server)
        {
            // Runs the same loop as the array overload on a DataSet rebuilt from XML; the result
            // is DiffGram XML, or an empty string when the XML cannot be read or an exception
            // reaches the outer catch.
            string rueckgabewert = string.Empty;

            System.Data.DataSet quelldataset = xml_in_dataset(das_dataset_als_xml);
            if (quelldataset != null)
            { 
                using (SQLiteConnection connection = new SQLiteConnection())
                {
                    connection.ConnectionString = connstring_pruefen(connstring_auf_dem_server);
                    connection.ParseViaFramework = false;
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                    {
                        int anzahl_index = array_tabellen_sql.GetLength(0);
                        connection.Open();
                        try
                        {
                            string dset_tabellenname;
                            for (int i = 0; i < anzahl_index; i = i + 1)
                            {
                                dset_tabellenname = array_tabellen_sql.GetValue(i, 0).ToString();

                                // Vorbereitung: DataSet-Tabelle leeren
                                quelldataset.Tables[dset_tabellenname].Clear();
                                // SQL-Befehl aus Array holen
                                adapter.SelectCommand = new SQLiteCommand(array_tabellen_sql.GetValue(i, 1).ToString(), 
                                                                          connection);
                                try
                                {
                                    int ergebnis = adapter.Fill(quelldataset, dset_tabellenname);
                                }
                                catch (System.Exception zugriff_fehler)
                                {
                                    if (!zugriff_fehler.Message.Contains(@"SqlDateTime overflow"))
                                    {
                                        rueckgabewert = string.Empty;
                                        break;
                                    }
                                }
                                quelldataset.Tables[dset_tabellenname].AcceptChanges();
                            }
                            // DiffGram output carries current and original row values together
                            // with the row states.
                            rueckgabewert = dataset_in_xml(quelldataset, true);
                        }
                        catch
                        {
                            rueckgabewert = string.Empty;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
            return rueckgabewert;
        }

        /// <summary>
        /// aktualisiert die Datenbank aus der übergebenen Datentabelle
        /// </summary>
        /// <param name="das_dataset">das DataSet in Strukturform</param>
        /// <param name="dset_tabelle_name">der Name der Tabelle im Dataset</param>
        /// <param name="sql_command">der sql-Befehl für die Datenbanktabelle</param>
        /// <param name="connstring">die Connection zur Datenbank</param>
        /// <returns>Hinweis auf fehlende Änderungen bzw. Fehlermeldung</returns>
        public static string dataset_tabelle_update(System.Data.DataSet das_dataset, 
                                                    string dset_tabelle_name, 
                                                    string sql_command, string connstring)
        {
            // Writes the pending changes of one DataSet table to the database. Returns 'keine
            // Änderungen vorhanden' when nothing is pending, the unchanged 'keine Änderungen'
            // after a successful update, and an error message otherwise.
            string rueckgabewert = "keine Änderungen";

            bool fehler_aufgetreten = false;

            // Checks the whole DataSet, so pending changes in other tables also lead past this
            // point, although only dset_tabelle_name is written.
            if (!das_dataset.HasChanges())
            { 
                rueckgabewert = "keine Änderungen vorhanden";
                return rueckgabewert;
            }

            // GetChanges returns a separate DataSet with only added, modified and deleted rows;
            // the update runs on this copy, and the original is touched only after success.
            System.Data.DataSet geaenderte_daten = das_dataset.GetChanges();

            if (geaenderte_daten != null)
            {
                try
                {
                    using (SQLiteConnection connection = new SQLiteConnection())
                    {
                        connection.ConnectionString = connstring_pruefen(connstring);
                        connection.ParseViaFramework = false;
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                        {
                            // ------------- SQLAdapter-Select-Command bestimmen ------------

                            adapter.SelectCommand = new SQLiteCommand(sql_command, connection);

                            // enthält ein zusammengesetzter Primärschlüssel bzw. ein Indexfeld ?
                            // Hinweis: Der Index sollte im DataSet ebenfalls angelegt werden!

                            // Zeilen, die dem Query auf die Datenbank entsprechen sollen,
                            // können nicht im DataSet vorhanden sein; es wird ein neuer Datensatz 
                            // hinzugefügt, falls die Zeile gefunden wird !
                            adapter.MissingSchemaAction = System.Data.MissingSchemaAction.Add;

                            // --------------  SQLAdapter-Command-Builder -------------------
                            using (SQLiteCommandBuilder erzeuger = new SQLiteCommandBuilder(adapter))
                            {
                                // The command builder derives INSERT, UPDATE and DELETE commands
                                // from the adapter's SELECT, which therefore has to read one table
                                // including its key columns. OverwriteChanges makes the generated
                                // UPDATE and DELETE find rows by primary key only, not by
                                // comparing all original values.
                                erzeuger.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                                connection.Open();
                                try
                                {
                                    // Only the rows of dset_tabelle_name in the copy are written.
                                    int ergebnis = adapter.Update(geaenderte_daten, dset_tabelle_name);
                                }
                                catch (System.Data.DBConcurrencyException zugriff_fehler)
                                {
                                    // DBConcurrencyException arises when a generated UPDATE or
                                    // DELETE affects no row, for example when the keyed row no
                                    // longer exists; the message gets a German explanation in
                                    // front.
                                    rueckgabewert = @"Eine Tabelle konnte nicht aktualisiert werden." +
                                                    @" Es ist keine übereinstimmende Datenzeile in der" + 
                                                    @" zu ändernden Tabelle vorhanden." + @" " + 
                                                    zugriff_fehler.Message;
                                    fehler_aufgetreten = true;
                                }
                                catch (System.Exception meldung)
                                {
                                    rueckgabewert = meldung.Message;
                                    fehler_aufgetreten = true;
                                }
                                connection.Close();
                            }

                            // Only after a successful update are the copy's rows merged back and
                            // the table's changes accepted, leaving its rows Unchanged; after an
                            // error das_dataset still shows them as pending.
                            if (!fehler_aufgetreten)
                            {
                                das_dataset.Merge(geaenderte_daten.Tables[dset_tabelle_name]);
                                das_dataset.Tables[dset_tabelle_name].AcceptChanges();
                            }
                        }
                    }
                }
                catch (System.Exception meldung)
                {
                    // Catches failures outside the Update call, such as from Open or command
                    // generation, and returns their message.
                    rueckgabewert = meldung.Message;
                }
            }
            else
                rueckgabewert = "keine Änderungen";

            return rueckgabewert;
        }

        /// <summary>
        /// aktualisiert die Datenbank aus der übergebenen Datentabelle
        /// </summary>
        /// <param name="das_dataset_als_xml">das DataSet in Strukturform</param>
        /// <param name="dset_tabelle_name">der Name der Tabelle im Dataset</param>
        /// <param name="sql_command">der sql-Befehl für die Datenbanktabelle</param>
        /// <param name="connstring_auf_dem_server">die Connection zur Datenbank auf dem Server</param>
        /// <returns>das DataSet als XML oder leer wenn nicht erfolgreich</returns>
        public static string dataset_tabelle_update(string das_dataset_als_xml, 
                                                    string dset_tabelle_name, string sql_command, 
                                                    string connstring_auf_dem_server)
        {
            // XML counterpart of the one-table update: returns the input XML when nothing is
            // pending, DiffGram XML of the merged DataSet after success, and an empty string on
            // any error or unreadable XML.
            bool fehler_aufgetreten = false;
            string rueckgabewert = string.Empty;

            System.Data.DataSet quelldataset = xml_in_dataset(das_dataset_als_xml);

            if (quelldataset != null)
            { 
                // With no pending rows the input string is returned as it came, not serialized
                // again.
                if (!quelldataset.HasChanges())
                    return das_dataset_als_xml;

                System.Data.DataSet geaenderte_daten = quelldataset.GetChanges();

                if (geaenderte_daten != null)
                {
                    try
                    {
                        using (SQLiteConnection connection = new SQLiteConnection())
                        {
                            connection.ConnectionString = connstring_pruefen(connstring_auf_dem_server);
                            connection.ParseViaFramework = false;
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                            {
                                // ------------- SQLAdapter-Select-Command bestimmen ------------

                                adapter.SelectCommand = new SQLiteCommand(sql_command, connection);

                                // enthält ein zusammengesetzter Primärschlüssel bzw. ein Indexfeld ?
                                // Hinweis: Der Index sollte im DataSet ebenfalls angelegt werden!

                                // Zeilen, die dem Query auf die Datenbank entsprechen sollen,
                                // können nicht im DataSet vorhanden sein; es wird ein neuer Datensatz hinzugefügt, falls 
                                // die Zeile gefunden wird !
                                adapter.MissingSchemaAction = System.Data.MissingSchemaAction.Add;

                                // --------------  SQLAdapter-Command-Builder -------------------
                                using (SQLiteCommandBuilder erzeuger = new SQLiteCommandBuilder(adapter))
                                {
                                    // Same generated commands and key-only conflict handling as
                                    // the DataSet overload.
                                    erzeuger.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                                    connection.Open();
                                    try
                                    {
                                        int ergebnis = adapter.Update(geaenderte_daten, dset_tabelle_name);
                                    }
                                    catch (System.Data.DBConcurrencyException)
                                    {
                                        // Both catches only set the flag; the error text is
                                        // dropped and the caller receives an empty string.
                                        fehler_aufgetreten = true;
                                    }
                                    catch (System.Exception)
                                    {
                                        fehler_aufgetreten = true;
                                    }
                                    connection.Close();
                                }

                                if (!fehler_aufgetreten)
                                {
                                    quelldataset.Merge(geaenderte_daten.Tables[dset_tabelle_name]);
                                    quelldataset.Tables[dset_tabelle_name].AcceptChanges();
                                    rueckgabewert = dataset_in_xml(quelldataset, true);
                                }
                                else
                                    rueckgabewert = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                        rueckgabewert = string.Empty;
                    }
                }
                else
                    rueckgabewert = das_dataset_als_xml;
            }
            return rueckgabewert;
        }

        /// <summary>
        /// aktualisiert die Datenbank aus der übergebenen Datentabelle
        /// </summary>
        /// <param name="das_dataset">das DataSet in Strukturform</param>
        /// <param name="dict_tabellen_sql">Dictionary von Datentabellenname und Sql-Befehl</param>
        /// <param name="connstring">die Connection zur Datenbank</param>
        /// <returns>Hinweis auf fehlende Änderungen bzw. Fehlermeldung</returns>
        public static string dataset_update(System.Data.DataSet das_dataset, 
                                            System.Collections.Generic.Dictionary<string, string> dict_tabellen_sql, 
                                            string connstring)
        {
            // Writes pending changes of several DataSet tables on one open connection, with a
            // fresh command builder per table; the return strings follow the one-table overload.
            string rueckgabewert = "keine Änderungen";
            bool fehler_aufgetreten = false;

            if (!das_dataset.HasChanges())
            { 
                rueckgabewert = "keine Änderungen vorhanden";
                return rueckgabewert;
            }

            System.Data.DataSet geaenderte_daten = das_dataset.GetChanges();

            if (geaenderte_daten != null)
            {
                try
                {
                    using (SQLiteConnection connection = new SQLiteConnection())
                    {
                        connection.ConnectionString = connstring_pruefen(connstring);
                        connection.ParseViaFramework = false;
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                        {
                            // The connection is opened once for all tables, so each adapter.Update
                            // uses it as it is and leaves it open until the Close after the loop.
                            connection.Open();

                            string dset_tabelle_name;
                            foreach (System.Collections.Generic.KeyValuePair<string, string> eintrag in dict_tabellen_sql)
                            {
                                dset_tabelle_name = eintrag.Key;

                                // GetChanges keeps the schema of every table, so tables without
                                // changes are present but empty and are skipped here. A key naming
                                // no table makes Tables[...] null, and the outer catch returns
                                // that exception's message.
                                if (geaenderte_daten.Tables[dset_tabelle_name].Rows.Count > 0)
                                { 
                                    // ------------- SQLAdapter-Select-Command bestimmen ------------

                                    adapter.SelectCommand = new SQLiteCommand(eintrag.Value, connection);

                                    // enthält ein zusammengesetzter Primärschlüssel bzw. ein Indexfeld ?
                                    // Hinweis: Der Index sollte im DataSet ebenfalls angelegt werden!

                                    // Zeilen, die dem Query auf die Datenbank entsprechen sollen,
                                    // können nicht im DataSet vorhanden sein; es wird ein neuer Datensatz hinzugefügt, falls 
                                    // die Zeile gefunden wird !
                                    adapter.MissingSchemaAction = System.Data.MissingSchemaAction.Add;

                                    // --------------  SQLAdapter-Command-Builder -------------------
                                    using (SQLiteCommandBuilder erzeuger = new SQLiteCommandBuilder(adapter))
                                    {
                                        // A failing table sets the flag and stores its message but
                                        // does not stop the loop; later tables are still written,
                                        // and only the last error message is returned.
                                        erzeuger.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                                        try
                                        {
                                            int ergebnis = adapter.Update(geaenderte_daten, dset_tabelle_name);
                                        }
                                        catch (System.Data.DBConcurrencyException zugriff_fehler)
                                        {
                                            rueckgabewert = @"Eine Tabelle konnte nicht aktualisiert werden." + @" " +
                                                            @"Es ist keine übereinstimmende Datenzeile in der " + @"" +
                                                            @"zu ändernden Tabelle vorhanden." + @" " + 
                                                            zugriff_fehler.Message;
                                            fehler_aufgetreten = true;
                                        }
                                        catch (System.Exception meldung)
                                        {
                                            rueckgabewert = meldung.Message;
                                            fehler_aufgetreten = true;
                                        }
                                    }
                                }
                            }
                            connection.Close();

                            // Changes are merged and accepted only when every table succeeded.
                            // After an error, tables already written to the database still appear
                            // as pending in das_dataset.
                            if (!fehler_aufgetreten)
                            {
                                // Every listed table is merged and accepted, including those that
                                // had no changes.
                                foreach (System.Collections.Generic.KeyValuePair<string, string> eintrag in dict_tabellen_sql)
                                {
                                    das_dataset.Merge(geaenderte_daten.Tables[eintrag.Key]);
                                    das_dataset.Tables[eintrag.Key].AcceptChanges();
                                }
                            }
                        }
                    }
                }
                catch (System.Exception meldung)
                {
                    rueckgabewert = meldung.Message;
                }
            }
            else
                rueckgabewert = "keine Änderungen";

            return rueckgabewert;
        }

        /// <summary>
        /// aktualisiert die Datenbank aus der übergebenen Datentabelle
        /// </summary>
        /// <param name="das_dataset">das DataSet in Strukturform</param>
        /// <param name="array_tabellen_sql">2-dimensionales Array von Datentabellenname und Sql-Befehl</param>
        /// <param name="connstring">die Connection zur Datenbank</param>
        /// <returns>Hinweis auf fehlende Änderungen bzw. Fehlermeldung</returns>
        public static string dataset_update(System.Data.DataSet das_dataset,     
                                            string[,] array_tabellen_sql, 
                                            string connstring)
        {
            // Array counterpart of the dictionary overload: row i of array_tabellen_sql names the
            // DataSet table at [i, 0] and gives its SELECT at [i, 1], and tables are written in
            // array order.
            string rueckgabewert = "keine Änderungen";
            bool fehler_aufgetreten = false;

            if (!das_dataset.HasChanges())
            { 
                rueckgabewert = "keine Änderungen vorhanden";
                return rueckgabewert;
            }

            System.Data.DataSet geaenderte_daten = das_dataset.GetChanges();

            if (geaenderte_daten != null)
            {
                try
                {
                    using (SQLiteConnection connection = new SQLiteConnection())
                    {
                        connection.ConnectionString = connstring_pruefen(connstring);
                        connection.ParseViaFramework = false;
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                        {
                            int anzahl_index = array_tabellen_sql.GetLength(0);
                            connection.Open();

                            string dset_tabelle_name;
                            for (int i = 0; i < anzahl_index; i = i + 1)
                            {
                                dset_tabelle_name = array_tabellen_sql.GetValue(i, 0).ToString();

                                if (geaenderte_daten.Tables[dset_tabelle_name].Rows.Count > 0)
                                {
                                    // ----- SQLAdapter-Select-Command bestimmen -------

                                    adapter.SelectCommand = 
                                                    new SQLiteCommand(array_tabellen_sql.GetValue(i, 1).ToString(), 
                                                                      connection);

                                    // enthält ein zusammengesetzter Primärschlüssel bzw. ein Indexfeld ?
                                    // Hinweis: Der Index sollte im DataSet ebenfalls angelegt werden!

                                    // Zeilen, die dem Query auf die Datenbank entsprechen sollen,
                                    // können nicht im DataSet vorhanden sein; es wird ein neuer Datensatz hinzugefügt,
                                    // falls die Zeile gefunden wird !
                                    adapter.MissingSchemaAction = System.Data.MissingSchemaAction.Add;

                                    // --------------  SQLAdapter-Command-Builder -------------------
                                    using (SQLiteCommandBuilder erzeuger = new SQLiteCommandBuilder(adapter))
                                    {
                                        erzeuger.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                                        try
                                        {
                                            // The connection opened before the loop stays open
                                            // across all Update calls.
                                            int ergebnis = adapter.Update(geaenderte_daten, dset_tabelle_name);
                                        }
                                        catch (System.Data.DBConcurrencyException zugriff_fehler)
                                        {
                                            rueckgabewert = @"Eine Tabelle konnte nicht aktualisiert werden." + 
                                                            @" Es ist keine übereinstimmende Datenzeile in der" + 
                                                            @" zu ändernden Tabelle vorhanden." + @" " + 
                                                            zugriff_fehler.Message;
                                            fehler_aufgetreten = true;
                                        }
                                        catch (System.Exception meldung)
                                        {
                                            rueckgabewert = meldung.Message;
                                            fehler_aufgetreten = true;
                                        }
                                    }
                                }
                            }
                            connection.Close();

                            if (!fehler_aufgetreten)
                            {
                                // The merge pass skips entries whose table name is empty.
                                for (int i = 0; i < array_tabellen_sql.GetLength(0); i = i + 1)
                                {
                                    dset_tabelle_name = array_tabellen_sql.GetValue(i, 0).ToString();
                                    if (!string.IsNullOrEmpty(dset_tabelle_name))
                                    {
                                        das_dataset.Merge(geaenderte_daten.Tables[dset_tabelle_name]);
                                        das_dataset.Tables[dset_tabelle_name].AcceptChanges();
                                    }
                                } 
                            }
                        }
                    }
                }
                catch (System.Exception meldung)
                {
                    rueckgabewert = meldung.Message;
                }
            }
            else
                rueckgabewert = "keine Änderungen";

            return rueckgabewert;
        }

        /// <summary>
        /// aktualisiert die Datenbank aus der übergebenen Datentabelle
        /// </summary>
        /// <param name="das_dataset_als_xml">das DataSet in Strukturform</param>
        /// <param name="array_tabellen_sql">2-dimensionales Array von Datentabellenname und Sql-Befehl</param>
        /// <param name="connstring_auf_dem_server">die Connection zur Datenbank auf dem Server</param>
        /// <returns>das DataSet als XML oder leer wenn nicht erfolgreich</returns>
        public static string dataset_update(string das_dataset_als_xml, 
                                            string[,] array_tabellen_sql, 
                                            string connstring_auf_dem_server)
        {
            // XML counterpart of the array overload: the input XML comes back when nothing is
            // pending, DiffGram XML after every table succeeded, and an empty string after any
            // error, with error texts dropped.
            bool fehler_aufgetreten = false;
            string rueckgabewert = string.Empty;

            System.Data.DataSet quelldataset = xml_in_dataset(das_dataset_als_xml);

            if (quelldataset != null)
            { 
                if (!quelldataset.HasChanges())
                    return das_dataset_als_xml;

                System.Data.DataSet geaenderte_daten = quelldataset.GetChanges();

                if (geaenderte_daten != null)
                {
                    try
                    {
                        using (SQLiteConnection connection = new SQLiteConnection())
                        {
                            connection.ConnectionString = connstring_pruefen(connstring_auf_dem_server);
                            connection.ParseViaFramework = false;
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter())
                            {
                                int anzahl_index = array_tabellen_sql.GetLength(0);
                                connection.Open();

                                string dset_tabelle_name;
                                for (int i = 0; i < anzahl_index; i = i + 1)
                                {
                                    dset_tabelle_name = array_tabellen_sql.GetValue(i, 0).ToString();

                                    if (geaenderte_daten.Tables[dset_tabelle_name].Rows.Count > 0)
                                    {
                                        // ----- SQLAdapter-Select-Command bestimmen -------

                                        adapter.SelectCommand = 
                                                    new SQLiteCommand(array_tabellen_sql.GetValue(i, 1).ToString(), 
                                                                      connection);

                                        // enthält ein zusammengesetzter Primärschlüssel bzw. ein Indexfeld ?
                                        // Hinweis: Der Index sollte im DataSet ebenfalls angelegt werden!

                                        // Zeilen, die dem Query auf die Datenbank entsprechen sollen,
                                        // können nicht im DataSet vorhanden sein; es wird ein neuer Datensatz hinzugefügt, 
                                        // falls die Zeile gefunden wird !
                                        adapter.MissingSchemaAction = System.Data.MissingSchemaAction.Add;

                                        // --------------  SQLAdapter-Command-Builder -------------------
                                        using (SQLiteCommandBuilder erzeuger = new SQLiteCommandBuilder(adapter))
                                        {
                                            erzeuger.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                                            try
                                            {
                                                int ergebnis = adapter.Update(geaenderte_daten, dset_tabelle_name);
                                            }
                                            catch (System.Data.DBConcurrencyException)
                                            {
                                                // Errors do not stop the loop; later tables are
                                                // still written before the flag is checked.
                                                fehler_aufgetreten = true;
                                            }
                                            catch (System.Exception)
                                            {
                                                fehler_aufgetreten = true;
                                            }
                                        }
                                    }
                                }
                                connection.Close();

                                if (!fehler_aufgetreten)
                                {
                                    for (int i = 0; i < array_tabellen_sql.GetLength(0); i = i + 1)
                                    {
                                        dset_tabelle_name = array_tabellen_sql.GetValue(i, 0).ToString();
                                        if (!string.IsNullOrEmpty(dset_tabelle_name))
                                        {
                                            quelldataset.Merge(geaenderte_daten.Tables[dset_tabelle_name]);
                                            quelldataset.Tables[dset_tabelle_name].AcceptChanges();
                                        }
                                    }
                                    // The whole DataSet is serialized, not only the updated
                                    // tables.
                                    rueckgabewert = dataset_in_xml(quelldataset, true);
                                }
                                else
                                    rueckgabewert = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                        rueckgabewert = string.Empty;
                    }
                }
                else
                    rueckgabewert = das_dataset_als_xml;
            }
            return rueckgabewert;
        }

        /// <summary>
        /// wandelt das übergebene DataSet in einen XML-String um
        /// </summary>
        /// <param name="das_dataset">DataSet</param>
        /// <param name="mit_aenderungen">Änderungen</param>
        /// <returns>der String aus einem DataSet im XML-Format</returns>
        private static string dataset_in_xml(System.Data.DataSet das_dataset, bool mit_aenderungen)
        {
            // Serializes a DataSet into a string through an in-memory UTF-16 XML writer; an
            // exception while writing leaves the empty string.
            string rueckgabewert = string.Empty;

            System.Xml.XmlTextWriter textwriter = null;
            try
            {
                System.IO.MemoryStream speicher = new System.IO.MemoryStream();
                textwriter = new System.Xml.XmlTextWriter(speicher, Encoding.Unicode);
                // With changes, a copy is written as a DiffGram, which keeps original and current
                // values and row states; without changes, the schema is written together with the
                // current data.
                if (mit_aenderungen)
                    das_dataset.Copy().WriteXml(textwriter, System.Data.XmlWriteMode.DiffGram);
                else
                    das_dataset.WriteXml(textwriter, System.Data.XmlWriteMode.WriteSchema);
                // The buffer is decoded with the same UTF-16 encoding the writer used.
                byte[] bytespeicher = speicher.ToArray();
                rueckgabewert = new UnicodeEncoding().GetString(bytespeicher).Trim();

                // The string is parsed only as a check. If LoadXml throws, the first two
                // characters are removed and the shortened text is returned without a second
                // check.
                System.Xml.XmlDocument pruefung = new System.Xml.XmlDocument();
                try
                {
                    pruefung.LoadXml(rueckgabewert);
                }
                catch
                {
                    rueckgabewert = rueckgabewert.Substring(2);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // The writer is closed on every path, including after a swallowed exception.
                if (textwriter != null)
                    textwriter.Close();
            }

            return rueckgabewert;
        }

        /// <summary>
        /// wandelt den übergebenen XML-String in ein DataSet um
        /// </summary>
        /// <param name="das_dataset_als_xml">der String im XML-Format</param>
        /// <returns>DataSet</returns>
        private static System.Data.DataSet xml_in_dataset(string das_dataset_als_xml)
        {
            // Parses an XML string into a new DataSet; any failure returns null, which every
            // caller here tests for.
            System.IO.StringReader stringreader = null;
            System.Data.DataSet rueckgabewert   = new System.Data.DataSet();
            try
            {
                // A null string makes the StringReader constructor throw ArgumentNullException,
                // which lands in the catch and returns null.
                stringreader = new System.IO.StringReader(das_dataset_als_xml);
                System.Xml.XmlReaderSettings einstellungen = new System.Xml.XmlReaderSettings();
                // DTD processing is prohibited and no resolver is set, so a document with a
                // DOCTYPE raises an exception, null is returned, and no external resources are
                // fetched.
                einstellungen.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                einstellungen.XmlResolver = null;
                using (System.Xml.XmlReader xmlleser = System.Xml.XmlReader.Create(stringreader, einstellungen))
                {
                    // XmlReadMode.Auto chooses DiffGram, schema-plus-data or inferred reading from
                    // the document's content.
                    System.Data.XmlReadMode ergebnis = rueckgabewert.ReadXml(xmlleser, 
                                                                             System.Data.XmlReadMode.Auto);
                }
                // AcceptChanges marks every row read from the XML as Unchanged before the DataSet
                // is returned.
                rueckgabewert.AcceptChanges();
                return rueckgabewert;
            }
            catch (System.Exception)
            {
                return null;
            }
            finally
            {
                if (stringreader != null)
                    stringreader.Close();
            }
        }
        #endregion

        #region Funktionen für DataTableAdapter

        /// <summary>
        /// erstellt einen nicht zu überprüfenden Select-Befehl für Table-Adapter mit Mehrfach-Joins
        /// ! Achtung: alle Groß/Kleinschreibungen werden ignoriert, die gesamte 
        ///            Zeichenkette wird in Kleinbuchstaben verwandelt !
        /// </summary>
        /// <param name="select_command">der ursprüngliche Select-Befehl</param>
        /// <param name="filter_whereklausel">der neue Whereklausel-Code</param>
        /// <param name="vorhandene_whereklausel_ersetzen">soll der vorhandende Whereklausel ersetzt werden?</param>
        /// <returns>der neue Select-Befehl</returns>
        public static string table_adapter_filtern(string select_command, 
                                                    string filter_whereklausel, 
                                                    bool vorhandene_whereklausel_ersetzen)
        {
            // Rebuilds a SELECT with an extra filter. The parts come from the five-part
            // select_aufsplitten, so the statement comes back lowercased, and the filter becomes a
            // new WHERE or is ANDed to the existing one.
            string rueckgabewert = string.Empty;

            string sql_select, sql_from, sql_where, sql_groupby, sql_orderby;
            select_aufsplitten(select_command, out sql_select, out sql_from, out sql_where, out sql_groupby, out sql_orderby);

            // Replacing drops the original WHERE before the filter is applied; with an empty
            // filter the statement then comes back without any WHERE.
            if (vorhandene_whereklausel_ersetzen)
                sql_where = string.Empty;

            // The filter is used as given, without lowercasing, and must not start with 'where'
            // because the templates add the keyword.
            if (!string.IsNullOrEmpty(filter_whereklausel))
            {
                if (string.IsNullOrEmpty(sql_where))
                {
                    // vorhandenen Where-Ausdruck bzw. Filter-Ausdruck einbauen
                    string neuer_select_command = @"{0} {1} where {2} {3} {4}";
                    // Example: 'SELECT a FROM t ORDER BY a' with filter 'y = 2' gives 'select a
                    // from t where y = 2  order by a'.
                    rueckgabewert = string.Format(neuer_select_command, sql_select, 
                                                                        sql_from, 
                                                                        filter_whereklausel, 
                                                                        sql_groupby, 
                                                                        sql_orderby);
                }
                else
                {
                    // Strips the keyword and wraps the old condition in parentheses so that an OR
                    // inside it cannot bind with the new filter. Example: existing 'where x=1 or
                    // z=3' and filter 'y=2' give 'select a from t  where (x=1 or z=3)  and (y=2)'
                    // followed by the GROUP BY and ORDER BY parts.
                    sql_where = sql_where.ToLower().Substring(sql_where.IndexOf(@"where") + 5).Trim();
                    sql_where = @" where (" + sql_where + @") ";

                    string neuer_select_command = @"{0} {1} {2} and ({3}) {4} {5}";
                    rueckgabewert = string.Format(neuer_select_command, sql_select, 
                                                                        sql_from, 
                                                                        sql_where, 
                                                                        filter_whereklausel, 
                                                                        sql_groupby,
                                                                        sql_orderby);
                }
            }
            else if (string.IsNullOrEmpty(sql_where))
            {
                // No filter and no WHERE: the parts are joined again, leaving extra spaces where
                // GROUP BY or ORDER BY are empty.
                string neuer_select_command = @"{0} {1} {2} {3}";
                rueckgabewert = string.Format(neuer_select_command, sql_select, 
                                                                    sql_from, 
                                                                    sql_groupby, 
                                                                    sql_orderby);
            }
            else
            {
                // No filter but a kept WHERE: the original clause is reused unchanged.
                string neuer_select_command = @"{0} {1} {2} {3} {4}";
                rueckgabewert = string.Format(neuer_select_command, sql_select, 
                                                                    sql_from, 
                                                                    sql_where, 
                                                                    sql_groupby, 
                                                                    sql_orderby);
            }
            return rueckgabewert;
        }

        /// <summary>
        /// kopiert nur einzelne Felder einer Quellzeile in eine neue Datenzeile
        /// </summary>
        /// <param name="zeile_quelle_itemarray">Zeiledaten im ItemArray-Format</param>
        /// <param name="index_startfeld">Anfang des Feldes</param>
        /// <param name="index_endfeld">Ende des Feldes</param>
        public static object[] zeile_kopieren(object[] zeile_quelle_itemarray, 
                                              int index_startfeld, 
                                              int index_endfeld)
        {
            // Returns an array as long as the source in which only the positions from
            // index_startfeld to index_endfeld are copied; all other positions stay null.
            object[] rueckgabewert = new object[zeile_quelle_itemarray.Length];

            int j = 0;
            int anz_zeile = zeile_quelle_itemarray.Length;
            // Start values of zero or below become 0, and values past the end become the last
            // index.
            if (index_startfeld > 0)
            {
                if (index_startfeld > (anz_zeile - 1))
                    index_startfeld = anz_zeile - 1;
            }
            else
                index_startfeld = 0;
            j = index_startfeld;
            // An end of zero or below means up to the last field; larger values are capped at the
            // last index and raised to the start if smaller. With five fields: start 1, end 3
            // copies positions 1 to 3; start 7, end 2 becomes 4 to 4; start 0, end 0 copies
            // everything.
            if (index_endfeld > 0)
            {
                if (index_endfeld > (anz_zeile - 1))
                    index_endfeld = anz_zeile - 1;
                if (index_endfeld < index_startfeld)
                    index_endfeld = index_startfeld;
            }
            else
                index_endfeld = anz_zeile - 1;

            // Each value keeps its own index instead of moving to the front of the result.
            for (int i = j; i < index_endfeld + 1; i = i + 1)
                rueckgabewert.SetValue(zeile_quelle_itemarray.GetValue(i), i);

            return rueckgabewert;
        }

        /// <summary>
        /// prüft in einem DataRow/DataRowView den Text in einer Spalte auf '
        /// </summary>
        /// <param name="die_zeile">entprechende Datenzeile</param>
        public static void datarow_textfelder_pruefen(System.Data.DataRowView die_zeile)
        {
            // Rewrites text in the editable string columns of one DataRowView: single quotes
            // become double quotes, and opening script, object and iframe tags are replaced with
            // asterisks. A column is written back only when one of these rewrites happened.
            string text = string.Empty;
            System.Data.DataColumnCollection feldnamen  = die_zeile.Row.Table.Columns;
            bool zeile_neu                              = false;
            for (int i = 0; i < feldnamen.Count; i = i + 1)
            {
                // The column comes from the DataView's table by the same index that walks the
                // row's columns.
                using (System.Data.DataColumn feld = die_zeile.DataView.Table.Columns[i])
                { 
                    // Read-only columns are skipped because assigning to them would throw.
                    if (!feld.ReadOnly)
                    { 
                        // The check matches any DataType whose name contains 'string', in practice
                        // System.String.
                        if (feld.DataType.ToString().ToLower().Contains(@"string"))
                        { 
                            // Text is trimmed before the checks; when a rewrite follows, the
                            // trimmed text is what gets stored.
                            text = die_zeile[i].ToString().Trim();
                            if (!string.IsNullOrEmpty(text))
                            { 
                                zeile_neu = false;
                                if (text.Contains(@"'"))
                                {
                                    // Example: O'Neil becomes O"Neil.
                                    text        = text.Replace('\'', '\"');
                                    zeile_neu   = true;
                                }
                                // If any of the three tags occurs in any letter case, the whole
                                // text is lowercased, because the replacements below match
                                // lowercase only. Lowercasing alone does not set zeile_neu, but
                                // each of these tags sets it in its own branch, so the lowercased
                                // text is always stored.
                                if (text.ToLower().Contains(@"<script") || text.ToLower().Contains(@"<object") ||
                                    text.ToLower().Contains(@"<iframe"))
                                    text = text.ToLower();
                                // 'javascript:' is masked only when the text also contains an
                                // opening script tag; on its own it stays.
                                if (text.Contains(@"javascript:"))
                                {
                                    if (text.ToLower().Contains(@"<script"))
                                    {
                                        text        = text.Replace(@"javascript:", @"******:");
                                        zeile_neu   = true;
                                    }
                                }
                                // Example: '<SCRIPT>alert(1)</SCRIPT>' is lowercased and becomes
                                // '******>alert(1)</script>'; closing tags do not contain
                                // '<script' and remain.
                                if (text.Contains(@"<script"))
                                {
                                    if (text.ToLower().Contains(@"<script"))
                                    {
                                        text = text.Replace(@"<script", @"******");
                                        zeile_neu = true;
                                    }
                                }
                                if (text.Contains(@"<object"))
                                {
                                    if (text.ToLower().Contains(@"<object"))
                                    {
                                        text = text.Replace(@"<object", @"******");
                                        zeile_neu = true;
                                    }
                                }
                                // '<iframe' gets three asterisks, while the other two tags get
                                // six.
                                if (text.Contains(@"<iframe"))
                                {
                                    text = text.Replace(@"<iframe", @"***");
                                    zeile_neu = true;
                                }
                                if (zeile_neu)
                                {
                                    // BeginEdit and EndEdit around the assignment commit the value
                                    // to the underlying row at once.
                                    die_zeile.BeginEdit();
                                    die_zeile[i] = text;
                                    die_zeile.EndEdit();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// setzt in der Datenzeile den Bearbeitungsvermerk: Erstellung, falls noch nicht vorhanden, sonst Änderung
        /// </summary>
        /// <param name="die_zeile">die betreffende Datenzeile</param>
        /// <param name="nutzername">der Name des bearbeitenden Nutzers</param>
        /// <param name="feldname_erstellt_von">bezeichneter Name des Datenbankfeldes</param>
        /// <param name="feldname_erstellt_am">bezeichneter Name des Datenbankfeldes</param>
        public static void bearbeitungsvermerk_setzen(System.Data.DataRowView die_zeile, 
                                                      string nutzername,
                                                      string feldname_erstellt_von, 
                                                      string feldname_erstellt_am, 
                                                      string feldname_geaendert_von, 
                                                      string feldname_geaendert_am)
        {
            // All four column names must exist in the row's table; if any is missing, nothing is
            // written.
            if (die_zeile.Row.Table.Columns.Contains(feldname_erstellt_am))
            {
                if (die_zeile.Row.Table.Columns.Contains(feldname_erstellt_von))
                {
                    if (die_zeile.Row.Table.Columns.Contains(feldname_geaendert_von))
                    {
                        if (die_zeile.Row.Table.Columns.Contains(feldname_geaendert_am))
                        {
                            die_zeile.BeginEdit();
                            // An empty creation date decides between a first and a later edit.
                            // Example: a new row with DBNull in erstellt_am gets the current local
                            // time there and nutzername in erstellt_von; a later call finds
                            // erstellt_am set and fills geaendert_am and geaendert_von instead,
                            // leaving the creation fields unchanged.
                            if (System.Convert.IsDBNull(die_zeile[feldname_erstellt_am]))
                            {
                                die_zeile[feldname_erstellt_am] = System.DateTime.Now;
                                die_zeile[feldname_erstellt_von] = nutzername;
                            }
                            else
                            {
                                die_zeile[feldname_geaendert_am] = System.DateTime.Now;
                                die_zeile[feldname_geaendert_von] = nutzername;
                            }
                            die_zeile.EndEdit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// setzt in der Datenzeile das Erstellungsdatum, falls noch nicht vorhanden, sonst das Änderungsdatum
        /// </summary>
        /// <param name="die_zeile">die betreffende Datenzeile</param>
        /// <param name="feldname_erstellt_am">bezeichneter Name des Datenbankfeldes</param>
        public static void bearbeitungsvermerk_setzen(System.Data.DataRowView die_zeile, 
                                                      string feldname_erstellt_am, 
                                                      string feldname_geaendert_am)
        {
            // Same rule with dates only: both columns must exist. DBNull in erstellt_am receives
            // DateTime.Now; otherwise geaendert_am does.
            if (die_zeile.Row.Table.Columns.Contains(feldname_erstellt_am))
            {
                if (die_zeile.Row.Table.Columns.Contains(feldname_geaendert_am))
                {
                    die_zeile.BeginEdit();
                    if (System.Convert.IsDBNull(die_zeile[feldname_erstellt_am]))
                        die_zeile[feldname_erstellt_am] = System.DateTime.Now;
                    else
                        die_zeile[feldname_geaendert_am] = System.DateTime.Now;
                    // EndEdit commits the date to the underlying row.
                    die_zeile.EndEdit();
                }
            }
        }
        #endregion
    }
}
