/*
 * Handles C1 command clicks on the partial form P in two groups: copying rows held behind
 * biso_tab_pruefung, biso_tab_parcours and biso_tab_element into new rows with new ids, and
 * passing file paths built from C.pfad_db or C.pfad_programm joined with C.teilpfad_db or
 * C.teilpfad_db_sicherung to BI.Y. N and D clear liste_guid_elemente_markiert, call M() and hand a
 * key to d(string) or I(string). Those two read the source rows through filtered DataViews over
 * dset_parcours1, fill each new row between WH.Y and LH.Y, switch automatische_navigation_aktiv
 * around the copy and then reselect the copies with HH.Y. U and A only fill a selection binding
 * source and call XB.Y on a panel, and YP copies the current element by itself. The file handlers
 * share one retry pattern: an exception from BI.Y is shown in a Retry/Cancel MessageBox, and each
 * handler then resets c1Command_undo and c1Command_redo at its end.
 */
using C1.Win.C1Command;
using System.Data;
using System.Windows.Forms;


namespace A
{
    public sealed partial class P : Form
    {
        /// <summary>
        /// Clears liste_guid_elemente_markiert and calls M() before the guard, so both run even
        /// when the guard fails. When BH.Y(biso_tab_turnier) exceeds the XP.Y(2176) threshold, the
        /// OQ.Y value of the current biso_tab_turnier row under the EP.Y(7312) key is passed
        /// through KQ.Y and becomes the turnier_guid argument of d(string). d(string) itself clears
        /// the list and calls M() again, so the second pass works on the state left by the first.
        /// </summary>
        private void N(object sender, ClickEventArgs e)
        {
            // Markierung Setzen aufheben
            global::A.KR.Y(liste_guid_elemente_markiert);

            // änderungen in DataGridView übernehmen
            M();

            // prüfung, ob mindestens eine Veranstaltung vorhanden ist
            if (BH.Y(biso_tab_turnier) > global::A.XP.Y(2176))
            {

                // aktuelle Prüfung in die aktuelle Veranstaltung kopieren
                d(KQ.Y(OQ.Y(global::A.C.cgw, biso_tab_turnier, global::A.EP.Y(7312))));

                // Runs only after d(string) has returned, which means after d has already made its
                // closing GI.Y call, whether that call used the success text or the failure text.
                global::A.JK.Y(c1OutBar1, global::A.XP.Y(2180));

            }

        }

        /// <summary>
        /// Copies nothing itself. Under the same kind of BH.Y guard as N, it fills
        /// biso_tab_turnier_auswahl through WM.Y with a PH.Y value built from EP.Y(10396) and the
        /// current turnier key. It then calls XB.Y on panel_turnierauswahl and ZM.Y on
        /// c1Combo_turnierauswahl. Unlike N, it leaves liste_guid_elemente_markiert untouched and
        /// does not call M().
        /// </summary>
        private void U(object sender, ClickEventArgs e)
        {

            // prüfung, ob mindestens einr Veranstaltung vorhanden ist
            if (BH.Y(biso_tab_turnier) > global::A.XP.Y(2184))
            {

                // BindingSource-Objekt Auswahl beschicken
                WM.Y(biso_tab_turnier_auswahl, PH.Y(global::A.EP.Y(10396), OQ.Y(global::A.C.cgw, biso_tab_turnier, global::A.EP.Y(7312))));

                // Auswahl-Panel einblenden
                global::A.XB.Y(panel_turnierauswahl);
                // Combobnox Focus ggfs. setzen
                ZM.Y(c1Combo_turnierauswahl, global::A.XP.Y(2188) != 0);

            }

        }


        /// <summary>
        /// Copies the row found under the current pruefung key, together with all its parcours rows
        /// and their element rows, under turnier_guid. The chain of keys is rewritten on the way:
        /// the new pruefung row gets pruefung_guid_neu, each new parcours row points to
        /// pruefung_guid_neu, and each new element row points to the parcours_guid_neu of its own
        /// loop pass. For example, with two source parcours rows of three and zero elements, the
        /// call creates one pruefung row, two parcours rows and three element rows, each with its
        /// own CH.Y id.
        /// </summary>
        private void d(string turnier_guid)
        {
            // Markierung löschen
            global::A.KR.Y(liste_guid_elemente_markiert);

            // änderungen in DataGridView übernehmen
            M();

            // erfolgreich is reassigned only at the end of the inner block. If either guard (BH.Y
            // or QH.Y) fails, it keeps this starting value, and the message at the end of the
            // method is chosen from it.
            var erfolgreich = (byte)global::A.XP.Y(2192) != 0;

            // The bool overload of d is called here, before any row is created. Its matching call
            // with XP.Y(2272) comes only after all DataViews have been released. If an exception
            // leaves the nested try blocks, that second call and the reset of
            // automatische_navigation_aktiv do not run, because neither sits in a finally.
            d(global::A.XP.Y(2196) != 0);

            // prüfung, ob mindestens eine Prüfung vorhanden ist
            if (BH.Y(biso_tab_pruefung) > global::A.XP.Y(2200))
            {

                // prüfung, ob prüfungsneuanlage möglich
                if (QH.Y(biso_tab_pruefung) > global::A.XP.Y(2204))
                {

                    // Navigation abschalten
                    automatische_navigation_aktiv = global::A.XP.Y(2208) != 0;

                    // Variablen-Deklaration
                    DataRowView quelle_parcours = null, quelle_element = null;

                    // The pruefung id is created once for each call. The parcours and element ids
                    // are created inside the loops, so no two copied rows share an id.
                    var pruefung_guid_neu = CH.Y().ToString();
                    // Overwritten on each outer loop pass and read by the inner loop as the
                    // foreign key of every element copied in that pass.
                    var parcours_guid_neu = string.Empty;
                    var element_guid_neu = string.Empty;

                    // Holds the current biso_tab_pruefung row from GH.Y only long enough to read
                    // its EP.Y(7414) value for both DataView filters. At 107 the same variable is
                    // reused for the new row, so after that the source row is reachable only
                    // through dv_pruefungen.
                    var pruefung = GH.Y(global::A.C.cgw, biso_tab_pruefung);

                    {

                        // Three DataViews are opened in nested try/finally blocks, so SQ.Y runs on
                        // dv_elemente, then dv_parcours, then dv_pruefungen, in that order, even
                        // when copying throws part way through.
                        var dv_pruefungen = AQ.Y(KH.Y(dset_parcours1));
                        try
                        {
                            // Dataview der Prüfungen filtern
                            DQ.Y(dv_pruefungen, PH.Y(global::A.EP.Y(10435), XQ.Y(pruefung, global::A.EP.Y(7414))));

                            // Dataview der Parcours filtern
                            var dv_parcours = AQ.Y(IH.Y(dset_parcours1));
                            try
                            {
                                // Uses the same PH.Y(EP.Y(10435), ...) filter and the same source
                                // key as dv_pruefungen, so the pruefung view and the parcours view
                                // are both restricted by the EP.Y(7414) value of the source row.
                                DQ.Y(dv_parcours, PH.Y(global::A.EP.Y(10435), XQ.Y(pruefung, global::A.EP.Y(7414))));

                                // Dataview der Elemente
                                var dv_elemente = AQ.Y(YH.Y(dset_parcours1));
                                // dv_elemente is created here without a filter. It is filtered
                                // again for each parcours inside the outer loop.
                                try
                                {

                                    // When this count check fails, no row is added, but the code
                                    // below still runs: the bool d call, the navigation reset,
                                    // HH.Y with pruefung_guid_neu and the setting of erfolgreich
                                    // at 240. The success branch is therefore chosen even though
                                    // nothing was copied.
                                    if (CQ.Y(dv_pruefungen) > global::A.XP.Y(2212))
                                    {

                                        // neuen Datensatz in biso_tab_pruefung anlegen
                                        pruefung = (DataRowView)SH.Y(biso_tab_pruefung);

                                        // gefilterten Datensatz aus der DataView übernehmen
                                        SM.Y(XM.Y(pruefung), CM.Y(EM.Y(XM.Y(NQ.Y(dv_pruefungen, global::A.XP.Y(2216)))), global::A.XP.Y(2220), global::A.XP.Y(2224)));

                                        // Pruefung in der BindingSource anlegen
                                        WH.Y(pruefung);

                                        // Prüfungs-Datensatz beschicken
                                        TH.Y(pruefung, global::A.EP.Y(7414), pruefung_guid_neu);
                                        // The copy is attached to the turnier_guid argument, not
                                        // to the turnier of the source row, which lets N place it
                                        // under the current turnier.
                                        TH.Y(pruefung, global::A.EP.Y(7312), turnier_guid);

                                        // Rebuilds the EP.Y(7437) field from the source row in
                                        // dv_pruefungen, at the index XP.Y(2228), through KQ.Y and
                                        // then QI.Y with EP.Y(10470). The new row does not simply
                                        // keep the value it received from SM.Y.
                                        TH.Y(pruefung, global::A.EP.Y(7437), global::A.QI.Y(KQ.Y(XQ.Y(NQ.Y(dv_pruefungen, global::A.XP.Y(2228)), global::A.EP.Y(7437))), global::A.EP.Y(10470)));

                                        // The EP.Y(7491) field of the copy is set to null, so it
                                        // does not carry over whatever SM.Y placed there.
                                        TH.Y(pruefung, global::A.EP.Y(7491), null);

                                        // Reads the EP.Y(7549) value from the new row, which holds
                                        // whatever SM.Y copied into it at 110.
                                        var feature = XQ.Y(pruefung, global::A.EP.Y(7549));
                                        // The null check keeps KQ.Y from being called on a missing
                                        // value. In that case QI.Y receives null together with
                                        // EP.Y(10470).
                                        TH.Y(pruefung, global::A.EP.Y(7549), global::A.QI.Y(feature == null ? null : KQ.Y(feature), global::A.EP.Y(10470)));

                                        // Pruefungs-Datensatz in der DataTable anlegen
                                        LH.Y(pruefung);


                                        // Schleife, um Parcours in der DataTable anzulegen

                                        var i_parcours = global::A.XP.Y(2232);
                                        // i_element is given a value here, but the inner loop sets
                                        // it again at 164 before each pass, so only that later
                                        // value is used.
                                        var i_element = global::A.XP.Y(2236);
                                        // The parcours count is read once. Rows that the loop adds
                                        // to biso_tab_parcours do not change it, because
                                        // dv_parcours was created from IH.Y(dset_parcours1) and
                                        // filtered before the loop began.
                                        var anzahl_parcours = CQ.Y(dv_parcours);
                                        // Like i_element, this is replaced at 165 on every outer
                                        // pass.
                                        var anzahl_elemente = global::A.XP.Y(2240);

                                        // Walks dv_parcours by index from the XP.Y(2232) start,
                                        // moving by the XP.Y(2268) step on each pass.
                                        for (; i_parcours < anzahl_parcours; i_parcours += global::A.XP.Y(2268))
                                        {

                                            // eindeutige ID erzeugen
                                            parcours_guid_neu = CH.Y().ToString();

                                            // neuen Datensatz in biso_tab_parcours anlegen
                                            var parcours = (DataRowView)SH.Y(biso_tab_parcours);

                                            quelle_parcours = NQ.Y(dv_parcours, i_parcours);
                                            // The new parcours row is filled from the source row's
                                            // values through EM.Y, CM.Y with two XP.Y arguments,
                                            // and SM.Y. This is done before WH.Y and before the
                                            // key fields are overwritten by TH.Y.
                                            SM.Y(XM.Y(parcours), CM.Y(EM.Y(XM.Y(quelle_parcours)), global::A.XP.Y(2244), global::A.XP.Y(2248)));

                                            // in der Bindingsource anlegen
                                            WH.Y(parcours);

                                            // Parcours Datensatz beschicken
                                            TH.Y(parcours, global::A.EP.Y(7771), parcours_guid_neu);
                                            // The new parcours row points to pruefung_guid_neu and
                                            // not to the source pruefung, so the copied parcours
                                            // belong to the copied pruefung.
                                            TH.Y(parcours, global::A.EP.Y(7414), pruefung_guid_neu);

                                            // Parcours-Datensatz in der DataTable anlegen
                                            LH.Y(parcours);

                                            // Schleife, um Elemente in der BindingSource anzulegen

                                            // Dataview der Elemente auf den Parcours filtern
                                            DQ.Y(dv_elemente, PH.Y(global::A.EP.Y(10487), XQ.Y(NQ.Y(dv_parcours, i_parcours), global::A.EP.Y(7771))));

                                            // dv_elemente has just been filtered by the source
                                            // parcours key under EP.Y(10487). The counter is reset
                                            // here so that every parcours starts its element loop
                                            // at the XP.Y(2252) start.
                                            i_element = global::A.XP.Y(2252);
                                            // Element count for the current source parcours only.
                                            // A parcours with no matching elements leaves this at
                                            // a value that makes the inner loop skip.
                                            anzahl_elemente = CQ.Y(dv_elemente);

                                            // Steps through the filtered dv_elemente by index,
                                            // moving by the XP.Y(2264) step.
                                            for (; i_element < anzahl_elemente; i_element += global::A.XP.Y(2264))
                                            {

                                                // eindeutige ID erzeugen
                                                element_guid_neu = CH.Y().ToString();

                                                // Datensatz in der Bindingsource anlegen
                                                var element = (DataRowView)SH.Y(biso_tab_element);

                                                // The source element row is taken from the view as
                                                // it is filtered for this parcours pass.
                                                quelle_element = NQ.Y(dv_elemente, i_element);
                                                // Fills the new element row in the same way as the
                                                // parcours row at 147, before the key fields are
                                                // overwritten.
                                                SM.Y(XM.Y(element), CM.Y(EM.Y(XM.Y(quelle_element)), global::A.XP.Y(2256), global::A.XP.Y(2260)));

                                                // The order here matches the pruefung and parcours
                                                // rows: SH.Y creates the row, SM.Y fills it, WH.Y is
                                                // called, TH.Y sets the key fields, and LH.Y comes
                                                // last. All field values are therefore set before
                                                // LH.Y.
                                                WH.Y(element);

                                                // Element_guid beschicken
                                                TH.Y(element, global::A.EP.Y(8530), element_guid_neu);

                                                // Fremdschlüssel Parcours beschicken
                                                TH.Y(element, global::A.EP.Y(7771), parcours_guid_neu);

                                                // Element-Datensatz in der DataTable anlegen
                                                LH.Y(element);

                                            }

                                        }

                                    }

                                }

                                finally
                                {
                                    // The null checks let the finally blocks run even if AQ.Y
                                    // returned null, without calling SQ.Y on a null view.
                                    if (dv_elemente != null)
                                    {
                                        SQ.Y(dv_elemente);
                                    }
                                }

                            }

                            finally
                            {
                                if (dv_parcours != null)
                                {
                                    SQ.Y(dv_parcours);
                                }
                            }

                        }

                        finally
                        {
                            if (dv_pruefungen != null)
                            {
                                SQ.Y(dv_pruefungen);
                            }
                        }

                        // This is the second call to the bool overload of d, made after all three
                        // DataViews have been released.
                        d(global::A.XP.Y(2272) != 0);

                        // Navigationen wieder aktivieren
                        automatische_navigation_aktiv = global::A.XP.Y(2276) != 0;

                        // Auswahl Drop-Down-Auswahl setzen -- konnte nicht nach oben verschoben werden, da die Filter noch auf dem gleichen Stand waren
                        HH.Y(global::A.C.cgw, biso_tab_turnier, global::A.EP.Y(7312), turnier_guid);
                        // HH.Y is called first for biso_tab_turnier with turnier_guid and then for
                        // biso_tab_pruefung with pruefung_guid_neu. Both calls use keys the method
                        // already holds, so the source rows are not needed here.
                        HH.Y(global::A.C.cgw, biso_tab_pruefung, global::A.EP.Y(7414), pruefung_guid_neu);

                        // eine der CellEnter Events manuell auslösen
                        this.NP(null, null);

                        // NP(null, null) has just run. YQ.Y is then called on
                        // txt_pruefung_pruefungname as the last step before erfolgreich is set.
                        YQ.Y(txt_pruefung_pruefungname);

                        // Reached whenever both guards passed, whether or not the dv_pruefungen
                        // count check at 103 let any rows be copied.
                        erfolgreich = (byte)global::A.XP.Y(2280) != 0;

                    }

                }

            }

            // Both messages use EP.Y(10694) as the second argument. Only the first text and the
            // casts to MessageBoxButtons and MessageBoxIcon differ between the two.
            if (erfolgreich)
            {
                global::A.GI.Y(global::A.EP.Y(10522), global::A.EP.Y(10694), (MessageBoxButtons)global::A.XP.Y(2284), (MessageBoxIcon)global::A.XP.Y(2288));
            }
            else
            {
                global::A.GI.Y(global::A.EP.Y(10729), global::A.EP.Y(10694), (MessageBoxButtons)global::A.XP.Y(2292), (MessageBoxIcon)global::A.XP.Y(2296));
            }
        }

        /// <summary>
        /// Follows the same pattern as N one level down. When BH.Y(biso_tab_pruefung) passes its
        /// threshold, the EP.Y(7414) value of the current pruefung row from GH.Y becomes the
        /// pruefung_guid argument of I(string). Unlike N, nothing runs after the copy returns.
        /// </summary>
        private void D(object sender, ClickEventArgs e)
        {
            // Markierung löschen
            global::A.KR.Y(liste_guid_elemente_markiert);

            // änderungen in DataGridView übernehmen
            M();

            // prüfung, ob mindestens eine Prüfung vorhanden ist
            if (BH.Y(biso_tab_pruefung) > global::A.XP.Y(2300))
            {

                // aktuellen Parcours in die aktuelle Prüfung kopieren
                I(KQ.Y(XQ.Y(GH.Y(global::A.C.cgw, biso_tab_pruefung), global::A.EP.Y(7414))));

            }

        }

        /// <summary>
        /// Follows the same pattern as U one level down. It fills biso_tab_pruefung_auswahl through
        /// VH.Y with EP.Y(10838) and the current turnier and pruefung keys, then calls XB.Y on
        /// panel_pruefungsauswahl and ZM.Y on c1Combo_pruefungsauswahl. Unlike U, it first clears
        /// liste_guid_elemente_markiert and calls M().
        /// </summary>
        private void A(object sender, ClickEventArgs e)
        {
            // Markierung setzen aufheben
            global::A.KR.Y(liste_guid_elemente_markiert);

            // änderungen in DataGridView übernehmen
            M();

            // prüfung, ob mindestens eine Prüfung vorhanden ist
            if (BH.Y(biso_tab_pruefung) > global::A.XP.Y(2304))
            {
                // BindingSource-Objekt Auswahl beschicken
                WM.Y(biso_tab_pruefung_auswahl, VH.Y(global::A.EP.Y(10838), OQ.Y(global::A.C.cgw, biso_tab_turnier, global::A.EP.Y(7312)), OQ.Y(global::A.C.cgw, biso_tab_pruefung, global::A.EP.Y(7414))));

                // Auswahl-Panel Pruefung einblenden
                global::A.XB.Y(panel_pruefungsauswahl);
                // Combobnox Focus ggfs. setzen
                ZM.Y(c1Combo_pruefungsauswahl, global::A.XP.Y(2308) != 0);

            }

        }

        /// <summary>
        /// Copies the current parcours row and its element rows under pruefung_guid. It follows the
        /// same structure as d(string) with one level less: a single new parcours row gets
        /// parcours_guid_neu and the foreign key pruefung_guid, and every copied element gets a new
        /// id and points to parcours_guid_neu.
        /// </summary>
        private void I(string pruefung_guid)
        {
            // Markierung setzen aufheben
            global::A.KR.Y(liste_guid_elemente_markiert);

            // änderungen in DataGridView übernehmen
            M();

            // erfolgreich works as it does in d(string): it changes only at 444, after both guards
            // have passed.
            var erfolgreich = (byte)global::A.XP.Y(2312) != 0;

            // The bool overload of d brackets the copy here as well, with the closing call at 429
            // made after the DataViews are released.
            d(global::A.XP.Y(2316) != 0);

            // prüfung, ob mindestens ein Parcours vorhanden ist
            if (BH.Y(biso_tab_parcours) > global::A.XP.Y(2320))
            {

                // prüfung, ob parcoursneuanlage möglich
                if (QH.Y(biso_tab_parcours) > global::A.XP.Y(2324))
                {

                    // Navigation abschalten
                    automatische_navigation_aktiv = global::A.XP.Y(2328) != 0;

                    // A single parcours id is created for each call, because only one parcours row
                    // is copied.
                    var parcours_guid_neu = CH.Y().ToString();


                    // quelle_parcours and quelle_element keep only the last source rows read.
                    // Nothing after the loops reads them.
                    DataRowView parcours = null, quelle_parcours = null, quelle_element = null;

                    {

                        // DataView-Objekt Parcours filtern
                        var dv_parcours = AQ.Y(IH.Y(dset_parcours1));

                        // There are two nested try/finally blocks instead of three, so SQ.Y runs
                        // on dv_elemente and then on dv_parcours.
                        try
                        {
                            // Both views are filtered by the key of the current biso_tab_parcours
                            // row under EP.Y(7771), using the same EP.Y(10487) filter, so
                            // dv_elemente holds exactly the elements of the source parcours.
                            DQ.Y(dv_parcours, PH.Y(global::A.EP.Y(10487), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771))));

                            // DataView-Objekt Elements filtern
                            var dv_elemente = AQ.Y(YH.Y(dset_parcours1));

                            try
                            {
                                // Because this filter does not change inside the element loop,
                                // anzahl_elemente at 377 can be read once.
                                DQ.Y(dv_elemente, PH.Y(global::A.EP.Y(10487), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771))));


                                // prüfung, ob mindestens ein Parcours vorhanden ist

                                if (CQ.Y(dv_parcours) > global::A.XP.Y(2332))
                                {

                                    // neuen Datensatz in biso_tab_parcours anlegen
                                    parcours = (DataRowView)SH.Y(biso_tab_parcours);

                                    // Only the row at the XP.Y(2336) index of dv_parcours is
                                    // copied, even if the filter matches more than one row.
                                    quelle_parcours = NQ.Y(dv_parcours, global::A.XP.Y(2336));

                                    // gefilterten Datensatz aus der DataView übernehmen
                                    SM.Y(XM.Y(parcours), CM.Y(EM.Y(XM.Y(quelle_parcours)), global::A.XP.Y(2340), global::A.XP.Y(2344)));

                                    // in der Bindingsource anlegen
                                    WH.Y(parcours);

                                    // Parcours Datensatz beschicken

                                    // neue parcours_guid
                                    TH.Y(parcours, global::A.EP.Y(7771), parcours_guid_neu);

                                    // Fremdschlüssel Prüfung
                                    TH.Y(parcours, global::A.EP.Y(7414), pruefung_guid);

                                    // Feature kopieren
                                    TH.Y(parcours, global::A.EP.Y(7549), global::A.QI.Y(KQ.Y(XQ.Y(parcours, global::A.EP.Y(7549))), global::A.EP.Y(10470)));

                                    // Parcours-Datensatz in der DataTable anlegen
                                    LH.Y(parcours);

                                    // Schleife, um Elemente anzulegen
                                    var i_element = global::A.XP.Y(2348);
                                    // The count is taken after the new parcours row is added. New
                                    // element rows go through biso_tab_element and not through
                                    // this view, so the loop bound stays fixed.
                                    var anzahl_elemente = CQ.Y(dv_elemente);

                                    // Overwritten on every loop pass. Only the value of the
                                    // current pass is used, at 402.
                                    var element_guid_neu = string.Empty;

                                    // Steps through dv_elemente by index, moving by the XP.Y(2360)
                                    // step.
                                    for (; i_element < anzahl_elemente; i_element += global::A.XP.Y(2360))
                                    {

                                        // eindeutige ID erzeugen
                                        element_guid_neu = CH.Y().ToString();

                                        // neuen Datensatz in biso_tab_element anlegen
                                        var element = (DataRowView)SH.Y(biso_tab_element);

                                        // The source element is read by the loop index from the
                                        // view filtered at 342.
                                        quelle_element = NQ.Y(dv_elemente, i_element);

                                        // gefilterten Datensatz aus der DataView übernehmen
                                        SM.Y(XM.Y(element), CM.Y(EM.Y(XM.Y(quelle_element)), global::A.XP.Y(2352), global::A.XP.Y(2356)));


                                        // in der Bindingsource anlegen
                                        WH.Y(element);

                                        // Datensatz beschicken

                                        TH.Y(element, global::A.EP.Y(8530), element_guid_neu);

                                        // Points every copied element at the new parcours and not
                                        // at the source parcours.
                                        TH.Y(element, global::A.EP.Y(7771), parcours_guid_neu);
                                        // LH.Y comes after both TH.Y calls, the same order
                                        // d(string) uses.
                                        LH.Y(element);

                                    }
                                }

                            }

                            finally
                            {
                                // The same null-guarded release as in d(string), innermost view
                                // first.
                                if (dv_elemente != null)
                                {
                                    SQ.Y(dv_elemente);
                                }
                            }

                        }

                        finally
                        {
                            // dv_parcours is released last, after dv_elemente.
                            if (dv_parcours != null)
                            {
                                SQ.Y(dv_parcours);
                            }
                        }

                        // This closing call to the bool overload of d is skipped if the copy
                        // throws, because it sits after the finally blocks.
                        d(global::A.XP.Y(2364) != 0);

                        // Navigationen wieder aktivieren
                        automatische_navigation_aktiv = global::A.XP.Y(2368) != 0;

                        // Auswahl Drop-Down-Auswahl setzen -- konnte nicht nach oben verschoben werden, da die Filter noch auf dem gleichen Stand waren
                        HH.Y(global::A.C.cgw, biso_tab_pruefung, global::A.EP.Y(7414), pruefung_guid);
                        // biso_tab_pruefung is reselected with pruefung_guid before
                        // biso_tab_parcours is reselected with parcours_guid_neu.
                        HH.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771), parcours_guid_neu);

                        // eine der CellEnter Events manuell auslösen
                        this.HI(null, null);

                        // Focus auf "txt_parcours_bemerkungen" setzen
                        YQ.Y(txt_parcours_bemerkungen);

                        // Set whenever both guards passed, even if the dv_parcours count check at
                        // 347 copied nothing.
                        erfolgreich = (byte)global::A.XP.Y(2372) != 0;

                    }

                }

            }

            // The same pair of messages as in d(string): the EP.Y(10522) text on success and the
            // EP.Y(10729) text otherwise.
            if (erfolgreich)
            {
                // Success message. It uses the same text arguments as d(string), with this
                // method's own XP.Y values for the button and icon casts.
                global::A.GI.Y(global::A.EP.Y(10522), global::A.EP.Y(10694), (MessageBoxButtons)global::A.XP.Y(2376), (MessageBoxIcon)global::A.XP.Y(2380));
            }
            else
            {
                // Failure message. It shares EP.Y(10694) with the success message.
                global::A.GI.Y(global::A.EP.Y(10729), global::A.EP.Y(10694), (MessageBoxButtons)global::A.XP.Y(2384), (MessageBoxIcon)global::A.XP.Y(2388));
            }
        }


        /// <summary>
        /// Duplicates the current biso_tab_element row. The values read through GH.Y and then
        /// EM.Y(XM.Y(...)) are passed to IL.Y together with a new row from SH.Y. PL.Y gives the new
        /// row a fresh EP.Y(8530) id, and YL.Y and this.Y(biso_tab_element) follow before HH.Y
        /// selects the copy. After that, the EP.Y(8636) field is set, the new id becomes the only
        /// entry in liste_guid_elemente_markiert, and M() and I(bool) run.
        /// </summary>
        private void YP(object sender, ClickEventArgs e)
        {
            // Markierung Setzen aufheben
            global::A.KR.Y(liste_guid_elemente_markiert);

            // änderungen in DataGridView übernehmen
            M();

            // Unlike d(string) and I(string), the bool d call comes before erfolgreich is set. Its
            // closing call at 515 sits inside the guard, so when the guard fails only this first
            // call runs.
            d(global::A.XP.Y(2392) != 0);
            // erfolgreich keeps this XP.Y(2396)-derived value when the BH.Y guard fails. In that
            // case the method ends with the GI.Y message.
            var erfolgreich = (byte)global::A.XP.Y(2396) != 0;

            // prüfung, ob mindestens ein Element vorhanden ist
            if (BH.Y(biso_tab_element) > global::A.XP.Y(2400))
            {

                // Werte des aktuellen Elements
                var werte_element = EM.Y(XM.Y(GH.Y(global::A.C.cgw, biso_tab_element)));

                // eindeutige ID erzeugen
                var element_guid_neu = CH.Y().ToString();

                // The new row is created before IL.Y runs, and IL.Y receives it as its target,
                // together with the values of the source row.
                var neues_element = XM.Y((DataRowView)SH.Y(biso_tab_element));

                // IL.Y is called with C.cgw, the source values, the new row and two XP.Y
                // arguments, before PL.Y replaces the EP.Y(8530) id.
                IL.Y(global::A.C.cgw, werte_element, neues_element, global::A.XP.Y(2404), global::A.XP.Y(2408));

                // Element eindeutige ID zuweisen
                PL.Y(neues_element, global::A.EP.Y(8530), element_guid_neu);

                // YL.Y runs after the new id is set, and this.Y(biso_tab_element) runs only after
                // that.
                YL.Y(neues_element);

                // This runs before HH.Y looks up the copy by element_guid_neu at 495.
                this.Y(biso_tab_element);

                // Selects the new row by its fresh EP.Y(8530) id. The DM.Y calls below then write
                // to the current biso_tab_element row.
                HH.Y(global::A.C.cgw, biso_tab_element, global::A.EP.Y(8530), element_guid_neu);

                // Check, ob DataBinding vorhanden ist

                var databinding = AM.Y(OQ.Y(global::A.C.cgw, biso_tab_element, global::A.EP.Y(8765)));

                if (d(databinding) && I(databinding))
                {

                    // Default-Text in txt_beschriftung schreiben
                    var anzahl = bgv(global::A.XP.Y(2412) != 0);

                    // The EP.Y(8636) field gets bgv's result combined with XP.Y(2416) through the
                    // + operator.
                    DM.Y(global::A.C.cgw, biso_tab_element, global::A.EP.Y(8636), anzahl + global::A.XP.Y(2416));

                }
                else
                {
                    // If either check fails, the field is cleared to string.Empty, so it does not
                    // keep the text copied from the source element.
                    DM.Y(global::A.C.cgw, biso_tab_element, global::A.EP.Y(8636), string.Empty);
                }

                // The bool d call that closes the one at 471. It runs before the marking list is
                // rebuilt.
                d(global::A.XP.Y(2420) != 0);

                // Markieren...
                global::A.KR.Y(liste_guid_elemente_markiert);
                // The list is cleared at 518 and then gets the new id, so only the copy is marked
                // before M() runs.
                UM.Y(liste_guid_elemente_markiert, element_guid_neu);
                // M() runs again, this time after the marking list holds the new id.
                M();

                I(global::A.XP.Y(2424) != 0);

                // Reached only when the guard passed and no exception was thrown.
                erfolgreich = (byte)global::A.XP.Y(2428) != 0;

            }

            // On success YP calls VM.Y(NM.Y()) rather than GI.Y. Only the failure path shows the
            // EP.Y(10729) text.
            if (erfolgreich)
            {
                // The success branch calls VM.Y on the result of NM.Y().
                VM.Y(NM.Y());
            }
            else
            {
                // Failure message, with the same text arguments as the copy methods.
                global::A.GI.Y(global::A.EP.Y(10729), global::A.EP.Y(10694), (MessageBoxButtons)global::A.XP.Y(2432), (MessageBoxIcon)global::A.XP.Y(2436));
            }
        }

        /// <summary>
        /// Calls the bool overload of this.Y with the XP.Y(2440) result. IP calls the same overload
        /// with XP.Y(2444).
        /// </summary>
        private void PP(object sender, ClickEventArgs e)
        {
            // The bool argument is the only thing that sets this handler apart from IP.
            this.Y(global::A.XP.Y(2440) != 0);
        }

        /// <summary>
        /// Same shape as PP, with the XP.Y(2444) value as its argument.
        /// </summary>
        private void IP(object sender, ClickEventArgs e)
        {
            // Only the XP.Y argument differs from PP.
            this.Y(global::A.XP.Y(2444) != 0);
        }

        /// <summary>
        /// Calls MB.Y(GIS), IT.Y(GIS), PT.Y(GIS) and MB.Y(GIS) again, in that order. It then calls
        /// HR.Y with casts to MessageBoxButtons, MessageBoxIcon and MessageBoxDefaultButton, and
        /// finally IK.Y on the form and then on c1ToolBar1, each with YT.Y().
        /// </summary>
        private void GP(object sender, ClickEventArgs e)
        {

            // The first of the two MB.Y(GIS) calls that come before and after IT.Y and PT.Y.
            global::A.MB.Y(GIS);

            // IT.Y(GIS) runs between the two MB.Y calls, before PT.Y.
            IT.Y(GIS);

            // PT.Y(GIS) runs after IT.Y and before the second MB.Y call.
            PT.Y(GIS);

            // The second MB.Y(GIS) call, made after IT.Y and PT.Y.
            global::A.MB.Y(GIS);

            // Unlike the GI.Y calls elsewhere, this call also passes a MessageBoxDefaultButton
            // cast.
            global::A.HR.Y(global::A.EP.Y(13447), global::A.EP.Y(13554), (MessageBoxButtons)global::A.XP.Y(2912), (MessageBoxIcon)global::A.XP.Y(2916), (MessageBoxDefaultButton)global::A.XP.Y(2920));

            // IK.Y is called twice, first for the form and then for c1ToolBar1, each time with a
            // fresh YT.Y() result.
            global::A.IK.Y(this, YT.Y());
            // The second IK.Y call, for c1ToolBar1.
            global::A.IK.Y(c1ToolBar1, YT.Y());

        }

        /// <summary>
        /// OK.Y(GIS) is called at the start and MK.Y(GIS) at the end. MK.Y is reached on every path
        /// that does not throw. The first branch passes the teilpfad_db_sicherung path first and
        /// the teilpfad_db path second to BI.Y, which is the reverse of QP's order. It then calls
        /// d(), I(bool) and B(null, null). The else-if branch shows a GI.Y text first and then
        /// makes the same call as QP.
        /// </summary>
        private void BP(object sender, ClickEventArgs e)
        {
            // Paired with MK.Y(GIS) at 655. An exception that escapes this handler would skip that
            // second call.
            global::A.OK.Y(GIS);

            // prüft, ob Sicherung vorhanden ist
            if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db_sicherung)))
            {

                // A failed copy, such as a locked file, is reported; the user may retry it or
                // cancel the restore.
                var kopiert = (byte)global::A.XP.Y(2924) != 0;

                // so lange wiederholen, bis das Kopieren gelingt
                while (!kopiert)
                {
                    // The loop ends when the assignment after BI.Y makes kopiert true, or when the
                    // user chooses Cancel in the error box.
                    try
                    {

                        // Sicherung über die Datenbank kopieren
                        global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db_sicherung),
                            global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                            global::A.XP.Y(2928) != 0);

                        // Reached only if BI.Y returned without throwing.
                        kopiert = (byte)global::A.XP.Y(2932) != 0;
                    }

                    catch (System.Exception ex)
                    {
                        // Shows the exception text with the form's Text as the caption. Cancel
                        // leaves kopiert at its starting value.
                        if (MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            // This break leaves the while loop only, so d(), I(bool) and B(null,
                            // null) below still run after a cancelled copy.
                            break;
                        }
                        // This runs only when the user chooses Retry. MI.Y is called with C.cgw
                        // and XP.Y(2936) before the next attempt.
                        global::A.MI.Y(global::A.C.cgw, global::A.XP.Y(2936));
                    }

                }

                // Statusmeldung
                if (kopiert)
                global::A.GI.Y(global::A.EP.Y(13583), global::A.EP.Y(13735), (MessageBoxButtons)global::A.XP.Y(2940), (MessageBoxIcon)global::A.XP.Y(2944));

                // Relogin der Database
                d();

                // Und wieder neu laden...
                I(global::A.XP.Y(2948) != 0);

                // B is called with null sender and null arguments, after the reload done through
                // I(bool).
                B(null, null);

            }

            else if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db)))
            {

                // This GI.Y message comes before the copy in this branch. In the first branch the
                // message comes after the copy.
                global::A.GI.Y(global::A.EP.Y(13780), global::A.EP.Y(13946), (MessageBoxButtons)global::A.XP.Y(2952), (MessageBoxIcon)global::A.XP.Y(2956));

                // Same retry pattern as above, with the paths in QP's order: the teilpfad_db path
                // first and the teilpfad_db_sicherung path second.
                var kopiert = (byte)global::A.XP.Y(2960) != 0;

                // so lange wiederholen, bis das Kopieren gelingt
                while (!kopiert)
                {
                    // An exception from BI.Y is caught and shown in the same Retry/Cancel box as
                    // in the first branch.
                    try
                    {

                        // Datenbank-Sicherungsfile beschreiben
                        global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                            global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db_sicherung),
                            global::A.XP.Y(2964) != 0);

                        // Set only when BI.Y returned without throwing.
                        kopiert = (byte)global::A.XP.Y(2968) != 0;
                    }

                    catch (System.Exception ex)
                    {
                        // Cancel ends the retry loop. This branch makes no d() or reload call
                        // afterwards.
                        if (MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            break;
                        }
                        // Called before each retry, the same way as at 598.
                        global::A.MI.Y(global::A.C.cgw, global::A.XP.Y(2972));
                    }
                }
            }


            //  UI-Dinge

            global::A.HB.Y(c1Command_undo, global::A.XP.Y(2976) != 0);
            // c1Command_undo and c1Command_redo are set through HB.Y on every path, whichever
            // branch ran.
            global::A.HB.Y(c1Command_redo, global::A.XP.Y(2980) != 0);

            // Closes the OK.Y(GIS) call from the start of the handler.
            global::A.MK.Y(GIS);

        }

        /// <summary>
        /// When OI.Y is true for the teilpfad_db path under C.pfad_db, that path is passed to BI.Y
        /// as the first path and the teilpfad_db_sicherung path as the second, inside the retry
        /// loop. Otherwise, if OI.Y is true for the path under C.pfad_programm, the handler shows a
        /// message, calls JI.Y on C.pfad_db when ZI.Y is false for it, and makes two BI.Y calls
        /// without a retry loop. It then calls d(), ZP(null, null) and I(bool).
        /// </summary>
        private void QP(object sender, ClickEventArgs e)
        {

            // prüft, ob die Datenbank vorhanden ist
            if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db)))
            {

                // This uses the same retry loop as the restore: a failure is reported and the user
                // may retry or cancel.
                var kopiert = (byte)global::A.XP.Y(2984) != 0;

                // so lange wiederholen, bis das Kopieren gelingt
                while (!kopiert)
                {
                    // This is the same try/catch retry body used in BP.
                    try
                    {
                        // Datenbank-Sicherungsfile beschreiben
                        global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                            global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db_sicherung),
                            global::A.XP.Y(2988) != 0);

                        // Reached only after BI.Y succeeds.
                        kopiert = (byte)global::A.XP.Y(2992) != 0;
                    }

                    catch (System.Exception ex)
                    {
                        // Error box with Retry and Cancel. Cancel leaves the loop, and only the
                        // HB.Y calls at the end follow.
                        if (MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        {
                            // Leaves the loop with kopiert still at its starting value.
                            break;
                        }
                        // Runs between a failed attempt and the next one.
                        global::A.MI.Y(global::A.C.cgw, global::A.XP.Y(2996));
                    }
                }

            }

            else if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_programm, global::A.C.teilpfad_db)))
            {

                // Statusmeldung
                global::A.GI.Y(global::A.EP.Y(14007), global::A.EP.Y(14173), (MessageBoxButtons)global::A.XP.Y(3000), (MessageBoxIcon)global::A.XP.Y(3004));

                // JI.Y is called on C.pfad_db only when ZI.Y is false for it. This happens before
                // the first BI.Y call, whose second path lies under C.pfad_db.
                if (!global::A.ZI.Y(global::A.C.pfad_db))
                {
                    // Ziel hinlegen, wenn es noch nicht existiert
                    global::A.JI.Y(global::A.C.pfad_db);

                }

                // Datenbank von Programm in Output kopieren
                global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_programm, global::A.C.teilpfad_db),
                    global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                    global::A.XP.Y(3008) != 0);

                // Datenbank-Sicherungsfile beschreiben
                global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                    global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db_sicherung),
                    global::A.XP.Y(3012) != 0);

                // Relogin der Datenbank
                d();

                // The two BI.Y calls above run outside any try block, so an exception from either
                // one leaves the handler before d(), ZP and I(bool). The second call uses the
                // first call's second path as its first path, so the two calls must stay in this
                // order.
                ZP(null, null);

                // Und wieder neu laden...
                I(global::A.XP.Y(3016) != 0);

            }

            //  UI-Dinge

            global::A.HB.Y(c1Command_undo, global::A.XP.Y(3020) != 0);
            // As in BP, the undo and redo commands are set on every path through the handler.
            global::A.HB.Y(c1Command_redo, global::A.XP.Y(3024) != 0);

        }

        /// <summary>
        /// When OI.Y is true for the teilpfad_db path under C.pfad_db, RT.Y gives
        /// folderBrowserDialog1 a TI.Y text. If the QM.Y result, cast to int, equals XP.Y(3032),
        /// that path is passed to BI.Y together with the chosen folder joined with C.teilpfad_db,
        /// inside the retry loop. The else-if branch matches QP's else-if branch step for step and
        /// uses the same EP.Y texts.
        /// </summary>
        private void HP(object sender, ClickEventArgs e)
        {
            // prüft, ob die Datenbank vorhanden ist
            if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db)))
            {

                // Verzeichnis suchen
                RT.Y(folderBrowserDialog1, global::A.TI.Y(global::A.EP.Y(14222), global::A.VK.Y(global::A.C.teilpfad_db, global::A.XP.Y(3028)), global::A.EP.Y(14343)));

                // QM.Y's result is cast to int before it is compared with the XP.Y(3032) value.
                // Any other result skips the copy without a message.
                if ((int)QM.Y(folderBrowserDialog1) == global::A.XP.Y(3032))
                {

                    // The retry flag starts from XP.Y(3036), as in the other handlers.
                    var kopiert = (byte)global::A.XP.Y(3036) != 0;

                    // so lange wiederholen, bis das Kopieren gelingt
                    while (!kopiert)
                    {
                        // The second path is built from KT.Y(folderBrowserDialog1), so it depends
                        // on the folder the dialog returned.
                        try
                        {
                            // Datenbank in das gewählte Verzeichnis kopieren
                            global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                                global::A.QI.Y(KT.Y(folderBrowserDialog1), global::A.C.teilpfad_db),
                                global::A.XP.Y(3040) != 0);

                            // Set only after a BI.Y call that did not throw.
                            kopiert = (byte)global::A.XP.Y(3044) != 0;
                        }

                        catch (System.Exception ex)
                        {
                            // The Retry/Cancel error box, with the same layout as in BP and QP.
                            if (MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                            {
                                // After Cancel, the kopiert check at 773 keeps the success message
                                // from showing.
                                break;
                            }
                            // Called before each retry.
                            global::A.MI.Y(global::A.C.cgw, global::A.XP.Y(3048));
                        }

                    }

                    // The EP.Y(14392) message appears only when the copy succeeded. A cancelled
                    // copy ends silently after its error box.
                    if (kopiert)
                    global::A.GI.Y(global::A.EP.Y(14392), global::A.EP.Y(14501), (MessageBoxButtons)global::A.XP.Y(3052), (MessageBoxIcon)global::A.XP.Y(3056));

                }

            }

            else if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_programm, global::A.C.teilpfad_db)))
            {
                // Statusmeldung
                global::A.GI.Y(global::A.EP.Y(14007), global::A.EP.Y(14173), (MessageBoxButtons)global::A.XP.Y(3060), (MessageBoxIcon)global::A.XP.Y(3064));

                // As in QP, JI.Y is called on C.pfad_db only when ZI.Y is false for it, and before
                // any BI.Y call that targets it.
                if (!global::A.ZI.Y(global::A.C.pfad_db))
                {
                    // Ziel hinlegen, wenn es noch nicht existiert
                    global::A.JI.Y(global::A.C.pfad_db);

                }

                // Datenbank von Programm in Output kopieren
                global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_programm, global::A.C.teilpfad_db),
                        global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                        global::A.XP.Y(3068) != 0);


                // Datenbank-Sicherungsfile beschreiben
                global::A.BI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                    global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db_sicherung),
                    global::A.XP.Y(3072) != 0);

                // Relogin der Datenbank
                d();

                // Same order as in QP. An exception from either BI.Y call above leaves the handler
                // before this call and before the HB.Y calls at the end.
                ZP(null, null);

                // Und wieder neu laden...
                I(global::A.XP.Y(3076) != 0);

            }

            // UI-Dinge
            global::A.HB.Y(c1Command_undo, global::A.XP.Y(3080) != 0);
            // The undo and redo commands are set through HB.Y on every path, including when the
            // dialog result did not match.
            global::A.HB.Y(c1Command_redo, global::A.XP.Y(3084) != 0);

        }

        /// <summary>
        /// When OI.Y is true for the teilpfad_db path under C.pfad_db, GI.Y is called with a TI.Y
        /// text that includes BT.Y(C.cgw), and its result, cast to int, must equal XP.Y(3096).
        /// openFileDialog1 is then set up through HM.Y, FM.Y and GT.Y. If the QM.Y result matches,
        /// the file from BM.Y is passed to BI.Y as the first path and the teilpfad_db path under
        /// C.pfad_db as the second, inside the retry loop. d(), ZP(null, null) and I(bool) follow,
        /// whether the copy succeeded or was cancelled.
        /// </summary>
        private void MP(object sender, ClickEventArgs e)
        {
            // prüft, ob die Datenbank vorhanden ist
            if (global::A.OI.Y(global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db)))
            {

                // Only the GI.Y result that equals XP.Y(3096) goes on. Any other answer leads
                // straight to the HB.Y calls at the end.
                if ((int)global::A.GI.Y(global::A.TI.Y(global::A.EP.Y(14538), BT.Y(global::A.C.cgw), global::A.EP.Y(14782)), global::A.EP.Y(14833), (MessageBoxButtons)global::A.XP.Y(3088), (MessageBoxIcon)global::A.XP.Y(3092)) == global::A.XP.Y(3096))
                {
                    // Datei-Dialog vorbereiten
                    HM.Y(openFileDialog1, global::A.TI.Y(global::A.EP.Y(14900), global::A.VK.Y(global::A.C.teilpfad_db, global::A.XP.Y(3100)), global::A.EP.Y(15005)));
                    // FM.Y gets QI.Y of EP.Y(15016) and VK.Y(C.teilpfad_db, XP.Y(3104)), while
                    // HM.Y above used a TI.Y text built from the same VK.Y call with XP.Y(3100).
                    FM.Y(openFileDialog1, global::A.QI.Y(global::A.EP.Y(15016), global::A.VK.Y(global::A.C.teilpfad_db, global::A.XP.Y(3104))));

                    // GT.Y is given string.Empty before QM.Y is called, so the dialog does not
                    // start from an earlier value set through GT.Y.
                    GT.Y(openFileDialog1, string.Empty);

                    // If the QM.Y result does not match, the else branch shows the EP.Y(15276)
                    // message and nothing is copied.
                    if ((int)QM.Y(openFileDialog1) == global::A.XP.Y(3108))
                    {
                        // Starts the same retry loop used by the other file handlers.
                        var kopiert = (byte)global::A.XP.Y(3112) != 0;

                        // so lange wiederholen, bis das Kopieren gelingt
                        while (!kopiert)
                        {
                            // The first path comes from the dialog through BM.Y. The second is the
                            // teilpfad_db path under C.pfad_db.
                            try
                            {
                                // gewählte Datei über die Datenbank kopieren
                                global::A.BI.Y(BM.Y(openFileDialog1),
                                    global::A.QI.Y(global::A.C.pfad_db, global::A.C.teilpfad_db),
                                    global::A.XP.Y(3116) != 0);

                                // Reached only when BI.Y did not throw.
                                kopiert = (byte)global::A.XP.Y(3120) != 0;
                            }

                            catch (System.Exception ex)
                            {
                                // Cancel leaves the loop, and the d(), ZP and I(bool) calls below
                                // still run.
                                if (MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                {
                                    // Breaks out of the while loop only, not out of the handler.
                                    break;
                                }
                                // MI.Y is called before the next attempt, with the XP.Y(3124)
                                // value.
                                global::A.MI.Y(global::A.C.cgw, global::A.XP.Y(3124));
                            }

                        }

                        // Relogin der Datenbank
                        d();
                        // ZP(null, null) runs after d() and before I(bool), the same order QP and
                        // HP use.
                        ZP(null, null);
                        // I(bool) runs before the success message, so the handler finishes that
                        // reload step before showing it.
                        I(global::A.XP.Y(3128) != 0);

                        // The EP.Y(15071) message is shown only after a copy that succeeded.
                        if (kopiert)
                        global::A.GI.Y(global::A.EP.Y(15071), global::A.EP.Y(15239), (MessageBoxButtons)global::A.XP.Y(3132), (MessageBoxIcon)global::A.XP.Y(3136));

                    }
                    else
                    {
                        // Shown when the QM.Y result for openFileDialog1 does not match
                        // XP.Y(3108).
                        global::A.GI.Y(global::A.EP.Y(15276), global::A.EP.Y(15414), (MessageBoxButtons)global::A.XP.Y(3140), (MessageBoxIcon)global::A.XP.Y(3144));

                    }

                }

            }

            // UI-Dinge
            global::A.HB.Y(c1Command_undo, global::A.XP.Y(3148) != 0);
            // The HB.Y calls are reached on every path, including when GI.Y's answer does not
            // match.
            global::A.HB.Y(c1Command_redo, global::A.XP.Y(3152) != 0);
        }

        /// <summary>
        /// Creates a new W on each click and passes it to XB.Y, the same call that U and A make on
        /// their panels. The instance is held in a local variable only.
        /// </summary>
        private void LP(object sender, ClickEventArgs e)
        {

            // The instance is not stored in a field, so the handler keeps no reference to it after
            // it returns.
            var splash = new W();

            // XB.Y receives the new W instance.
            global::A.XB.Y(splash);

        }
    }
}
