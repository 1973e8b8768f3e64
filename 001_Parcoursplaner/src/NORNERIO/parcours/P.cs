/*
 * Each click handler here adds one course element as a new row through biso_tab_element. It fills
 * the row from constants, option defaults and the last click position held in klick_koo_x and
 * klick_koo_y. Every handler follows the same path: it requires biso_tab_parcours to have rows and
 * a current Position, calls AddNew, writes the columns between BeginEdit and EndEdit, passes the
 * committed row to HOERA and then resets both click coordinates to 0. The handlers differ in the
 * element code, the class text in BEZ_PLATZKLASSE, the depth, the guide-line width option and how
 * the place number is derived. Four of them also set check_elemente_gangartlinie_zeichnen and call
 * karte_aktualisieren_Click themselves.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace NORNERIO.parcours
{
    public sealed partial class P : Form
    {
        #region

        /// <summary>
        /// Places a PLATZHOCHSPRUNG element at the last click position. Its place number is built
        /// on pfl_PLATZNUMMER_REITBAHN, unlike the obstacle handlers further down, which build on
        /// pfl_PLATZNUMMER_SPRINGFORM_STANDARD.
        /// </summary>
        private void PLATZHOCHSPRUNG_Click(object sender, EventArgs e)
        {
            // Nothing is added when biso_tab_parcours is empty or has no current row (Position
            // -1). The new element needs a parcours value to copy into its id column. The &&
            // short-circuits, so Position is only read when Count is above 0.
            if (biso_tab_parcours.Count > 0 && biso_tab_parcours.Position > -1)
            {
                // AddNew creates a pending row that is not yet part of the table. The cast to
                // DataRowView throws InvalidCastException if the list behind biso_tab_element
                // yields other item types.
                DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                // Guid.NewGuid().ToString() gives the 36-character hyphenated form. It is stored
                // in BEZ_KATEGORIE, so two elements placed with identical settings and positions
                // still get different values there.
                string element_guid = Guid.NewGuid().ToString();
                // All column writes happen inside one edit, so the row is committed as a whole at
                // EndEdit. If any assignment below throws, for example on a type the column
                // rejects, EndEdit and HOERA are never reached and the row stays uncommitted.
                current_element.BeginEdit();
                // Copies the value that C.datenbank.feldwert_holen returns for
                // pfl_TAB_STANDARD_FEIDBEZ_ID from biso_tab_parcours into the column of the same
                // name on the new element row.
                current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                // X and Y come from the last recorded click. The reset at the end of the handler
                // means that a second call without a new click places the element at 0,0.
                current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                // Every handler here starts new elements with the same orientation,
                // pfl_ELEMENTE_DREHWINKEL_WEST.
                current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                // Place elements store an empty display type. The obstacle handlers instead derive
                // it from the tens option.
                current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = string.Empty;
                // Place number = tens option + pfl_PLATZNUMMER_REITBAHN. For example, option 3
                // yields REITBAHN + 3 and option 9 yields REITBAHN + 9.
                int aktueller_platz = Convert.ToInt32(C.option_platznummer_zehner_standard_platzhochsprung) + C.pfl_PLATZNUMMER_REITBAHN;
                // Keeps the number within REITBAHN + 0 to REITBAHN + 9 from above only. Option 10
                // would give REITBAHN + 10, which exceeds the limit and falls back to REITBAHN
                // itself. A negative option passes through unchanged.
                if (aktueller_platz > C.pfl_PLATZNUMMER_REITBAHN + 9)
                { aktueller_platz = C.pfl_PLATZNUMMER_REITBAHN; }
                current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = aktueller_platz;
                // The guide-line column receives the clean width option. EINFACH_Click through
                // DREIFACH_Click and LIEWEN_Click use option_hindernisbreite_standard here
                // instead.
                current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                // Depth is the fixed TYP.PFL.ELEMENTE_LPLATZ.HINDERNISBREITE, which is also used
                // by PLATZLANGSPRUNG_Click.
                current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_LPLATZ.HINDERNISBREITE;
                // The element code is stored as the integer value of Elementtyp.L_PLATZ. Rows of
                // this code are told apart by the class text written next.
                current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_PLATZ);
                // Enum ToString returns the member name, so the complete text "PLATZHOCHSPRUNG" is
                // stored. PLATZLANGSPRUNG_Click and SPLANK_Click cut a prefix from their names
                // instead.
                current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.PLATZHOCHSPRUNG.ToString();
                current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                // EndEdit commits the pending row to the underlying table. HOERA is called only
                // after this, so it always receives a committed row with every column above
                // already set.
                current_element.EndEdit();
                HOERA(current_element);
                // Clears the stored click position only after a successful placement. If an
                // earlier line throws, the old coordinates remain for the next attempt.
                klick_koo_x = klick_koo_y = 0;
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same sequence as PLATZHOCHSPRUNG_Click, but it takes the place number from the
        /// PLATZLANGSPRUNG tens option and stores a shortened class text.
        /// </summary>
        private void PLATZLANGSPRUNG_Click(object sender, EventArgs e)
        {
            // The nested checks here and in the following handlers are equivalent to the combined
            // condition in PLATZHOCHSPRUNG_Click. An empty list or a Position of -1 adds nothing.
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The row only becomes part of the table at EndEdit. Until then it exists only
                    // as the pending AddNew row.
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = string.Empty;
                    // Same derivation as in PLATZHOCHSPRUNG_Click, but read from
                    // option_platznummer_zehner_standard_platzlangsprung. Option 4, for example,
                    // gives REITBAHN + 4.
                    int aktueller_platz = Convert.ToInt32(C.option_platznummer_zehner_standard_platzlangsprung) + C.pfl_PLATZNUMMER_REITBAHN;
                    // Same upper limit: any result above REITBAHN + 9 becomes REITBAHN.
                    if (aktueller_platz > C.pfl_PLATZNUMMER_REITBAHN + 9)
                    { aktueller_platz = C.pfl_PLATZNUMMER_REITBAHN; }
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = aktueller_platz;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_LPLATZ.HINDERNISBREITE;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_PLATZ);
                    // Substring drops the first pfl_PLATZKLASSE_PRAEFIXLAENGE characters of the
                    // enum name. If that length were 5, "PLATZLANGSPRUNG" would become
                    // "LANGSPRUNG". A length greater than the name throws
                    // ArgumentOutOfRangeException before EndEdit, so the row is then never
                    // committed.
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.PLATZLANGSPRUNG.ToString().Substring(C.pfl_PLATZKLASSE_PRAEFIXLAENGE);
                    // The GUID is created inline here rather than in a local, with the same
                    // result: a new unique text per row.
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = Guid.NewGuid().ToString();
                    current_element.EndEdit();
                    // As in every handler, HOERA receives the row only after EndEdit.
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Places a PLANKE element. It is stored with the STAENDER element code and a place number
        /// taken from the plank tens option.
        /// </summary>
        private void SPLANK_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = string.Empty;
                    // Place number from option_platznummer_zehner_standard_planke on the REITBAHN
                    // base, with the same wrap to REITBAHN above REITBAHN + 9.
                    int aktueller_platz = Convert.ToInt32(C.option_platznummer_zehner_standard_planke) + C.pfl_PLATZNUMMER_REITBAHN;
                    if (aktueller_platz > C.pfl_PLATZNUMMER_REITBAHN + 9)
                    { aktueller_platz = C.pfl_PLATZNUMMER_REITBAHN; }
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = aktueller_platz;
                    // Both this column and the depth on the next line receive the same clean width
                    // option.
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    // Unlike the two place handlers, the depth is not a fixed type constant. It
                    // follows the current clean width option at the moment of the click.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = C.option_hindernisbreite_standard_clean;
                    // The element code is STAENDER while the class text names PLANKE. Both columns
                    // together identify this element.
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.STAENDER);
                    // Uses the same prefix cut as PLATZLANGSPRUNG_Click, so
                    // pfl_PLATZKLASSE_PRAEFIXLAENGE must not exceed the six characters of
                    // "PLANKE", or Substring throws.
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.PLANKE.ToString().Substring(C.pfl_PLATZKLASSE_PRAEFIXLAENGE);
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = Guid.NewGuid().ToString();
                    current_element.EndEdit();
                    HOERA(current_element);
                    // Resets the click position, as the other handlers do.
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Places an obstacle with class text SPRINGPLATZ, element code L_HINDERNIS and depth 0.
        /// The handlers down to LIEWEN_Click vary this pattern mainly in depth and class text.
        /// </summary>
        private void EINFACH_Click(object sender, EventArgs e)
        {
            // Requires at least one parcours row, as in the place handlers.
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option is read once and used for both the display type and the
                    // place number, so both follow the same option. Unlike the place handlers, no
                    // upper limit is applied to the result.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    // A unique text for BEZ_KATEGORIE, as in PLATZHOCHSPRUNG_Click.
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    // Copies the feldwert_holen value from biso_tab_parcours, as in every handler.
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    // Display type = platz_zehner + pfl_ANZEIGETYP_HINDERNIS. The place handlers
                    // above leave this column empty instead.
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    // Place number = tens value + pfl_PLATZNUMMER_SPRINGFORM_STANDARD. For
                    // example, a tens value of 2 gives SPRINGFORM_STANDARD + 2.
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    // Obstacles from here through LIEWEN_Click write the unmodified standard width
                    // option into the guide-line column.
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard;
                    // Depth is 0 for this element. Most other obstacle handlers take a
                    // type-specific INITIALWERT, and DREIFACH_Click computes its depth from the
                    // width.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = 0;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The full member name "SPRINGPLATZ" is stored, with no prefix cut.
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.SPRINGPLATZ.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    // The committed row goes to HOERA.
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as EINFACH_Click except for the class text FLIESSENDERWASSERGRABEN and its own
        /// initial depth.
        /// </summary>
        private void FLIESST_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // Tens value shared by display type and place number, as in EINFACH_Click.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard;
                    // Depth starts at TYP.PFL.ELEMENTE_FLIESSENDERWASSERGRABEN.INITIALWERT rather
                    // than 0.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_FLIESSENDERWASSERGRABEN.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The stored class text is the full enum name "FLIESSENDERWASSERGRABEN".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.FLIESSENDERWASSERGRABEN.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    // Resets the click position after placement.
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as EINFACH_Click, with the OXER class text and ELEMENTE_OXER.INITIALWERT as the
        /// starting depth.
        /// </summary>
        private void OXER_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option drives both display type and place number.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard;
                    // Starting depth comes from TYP.PFL.ELEMENTE_OXER.INITIALWERT.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_OXER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The class text is the enum name "OXER".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.OXER.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as EINFACH_Click, with the SCHLANGENLINIE class text and its INITIALWERT as depth.
        /// </summary>
        private void SCHLANG_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option drives both display type and place number.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard;
                    // Starting depth from TYP.PFL.ELEMENTE_SCHLANGENLINIE.INITIALWERT.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_SCHLANGENLINIE.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The class text is the enum name "SCHLANGENLINIE".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.SCHLANGENLINIE.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as EINFACH_Click, except that the depth is computed from the current width option
        /// rather than taken from a constant.
        /// </summary>
        private void DREIFACH_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option drives both display type and place number.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard;
                    // Depth = standard width × TYP.PFL.ELEMENTE_DREIFACH.ANZAHL. For example,
                    // width 4 and ANZAHL 3 give 12. A later change of the width option does not
                    // touch rows already placed.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = C.option_hindernisbreite_standard * TYP.PFL.ELEMENTE_DREIFACH.ANZAHL;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The class text is the enum name "DREIFACH".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.DREIFACH.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Places a LIEWEN element. It follows the EINFACH_Click pattern but stores a different
        /// element code.
        /// </summary>
        private void LIEWEN_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option drives both display type and place number.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard;
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_SCHLANGENLINIE.INITIALWERT;
                    // This is the only handler here that stores Elementtyp.DH_HINDERNIS as the
                    // element code. All other obstacles use L_HINDERNIS.
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.DH_HINDERNIS);
                    // The class text is the enum name "LIEWEN".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.LIEWEN.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Places a USCHI_TURNIER element. The stored element code is the integer value of L_HINDERNIS.
        /// </summary>
        private void USCHI_Click(object sender, EventArgs e)
        {
            // Same guard as the other handlers: no row is added without a current parcours.
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option drives both display type and place number.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    // From this handler to the end, the guide-line column receives the clean width
                    // option instead of option_hindernisbreite_standard.
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    // Starting depth from TYP.PFL.ELEMENTE_USCHI_TURNIER.INITIALWERT.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_USCHI_TURNIER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The class text is the enum name "USCHI_TURNIER".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.USCHI_TURNIER.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Places a STABOXER element. It writes no display type, and after HOERA it sets
        /// check_elemente_gangartlinie_zeichnen and calls karte_aktualisieren_Click.
        /// </summary>
        private void STABOXER_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // Here the tens value feeds only the place number, because the display type is
                    // not written.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    // ANZEIGETYP is not assigned in this handler, so the row keeps whatever the
                    // column gives a new row from AddNew.
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    // Starting depth from TYP.PFL.ELEMENTE_STABOXER.INITIALWERT.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_STABOXER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The class text is the enum name "STABOXER".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.STABOXER.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                    // Set before the redraw call, so karte_aktualisieren_Click runs with this
                    // option already on.
                    check_elemente_gangartlinie_zeichnen.Checked = true;
                    // Calls the refresh handler directly with null sender and null arguments. It
                    // runs right after the new row is committed and handed to HOERA, without
                    // waiting for the user.
                    this.karte_aktualisieren_Click(null, null);
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same sequence as STABOXER_Click, including the missing display type, the forced option
        /// and the redraw, but with the DURCHSPRUNG class text.
        /// </summary>
        private void DURCHSPRUNG_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // Only the place number uses the tens value here.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_STABOXER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The class text is the enum name "DURCHSPRUNG".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.DURCHSPRUNG.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                    check_elemente_gangartlinie_zeichnen.Checked = true;
                    // Direct redraw with null arguments, as in STABOXER_Click.
                    this.karte_aktualisieren_Click(null, null);
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as STABOXER_Click, storing the enum name "VIERFACH_EINGERADE" as class text.
        /// </summary>
        private void VIERFACH_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // Only the place number uses the tens value here.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_STABOXER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The full member name is stored without the prefix cut, so the text includes
                    // "_EINGERADE".
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.VIERFACH_EINGERADE.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                    check_elemente_gangartlinie_zeichnen.Checked = true;
                    // The redraw follows the option change, as in STABOXER_Click.
                    this.karte_aktualisieren_Click(null, null);
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as STABOXER_Click, storing "FUENF_VIERVIERTEL_EINGERADE" as class text.
        /// </summary>
        private void FUENF_VIERVIERTEL_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // Only the place number uses the tens value here.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_STABOXER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The full enum member name becomes the class text.
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = Elementtyp.FUENF_VIERVIERTEL_EINGERADE.ToString();
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    klick_koo_x = klick_koo_y = 0;
                    check_elemente_gangartlinie_zeichnen.Checked = true;
                    // The redraw runs after the checked state is set, as in the other three
                    // handlers of this group.
                    this.karte_aktualisieren_Click(null, null);
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Places an element whose class text comes from SWF.TEXTKERAMIKEN rather than from an enum
        /// name. It writes a display type like EINFACH_Click and makes no redraw call afterwards.
        /// </summary>
        private void FlArTe_Oeffnung_Blauer_Punk_Click(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > 0)
            {
                if (biso_tab_parcours.Position > -1)
                {
                    // The tens option drives both display type and place number here.
                    int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                    DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                    string element_guid = Guid.NewGuid().ToString();
                    current_element.BeginEdit();
                    current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                    current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                    current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                    current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                    // Unlike the STABOXER group, this handler writes the display type.
                    current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                    current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                    current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                    // Starting depth from TYP.PFL.ELEMENTE_STABOXER.INITIALWERT.
                    current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_STABOXER.INITIALWERT;
                    current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                    // The text held by this member is stored as it is, with no Substring applied.
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = SWF.TEXTKERAMIKEN.pfl_ELEMENTE_FlArTe_OEFFNUNG_BLAUER_PUNK;
                    current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                    current_element.EndEdit();
                    HOERA(current_element);
                    // No call to karte_aktualisieren_Click follows, unlike the STABOXER group.
                    klick_koo_x = klick_koo_y = 0;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Same as FlArTe_Oeffnung_Blauer_Punk_Click with the ROSA_PUNK text, using a single
        /// combined guard instead of nested ifs.
        /// </summary>
        private void FlArTe_Oeffnung_Rosa_Punk_Click(object sender, EventArgs e)
        {
            // The short-circuit && means Position is read only when Count is above 0. The
            // behaviour matches the nested form.
            if (biso_tab_parcours.Count > 0 && biso_tab_parcours.Position > -1)
            {
                // The tens option drives both display type and place number.
                int platz_zehner = Convert.ToInt32(C.option_platznummer_zehner_standard_hindernis);
                DataRowView current_element = (DataRowView)biso_tab_element.AddNew();
                string element_guid = Guid.NewGuid().ToString();
                current_element.BeginEdit();
                current_element[C.pfl_TAB_STANDARD_FEIDBEZ_ID] = C.datenbank.feldwert_holen(biso_tab_parcours, C.pfl_TAB_STANDARD_FEIDBEZ_ID);
                current_element[C.pfl_TAB_ELEMENTE_X_POSITION] = klick_koo_x;
                current_element[C.pfl_TAB_ELEMENTE_Y_POSITION] = klick_koo_y;
                current_element[C.pfl_TAB_ELEMENTE_RICHTUNG] = C.pfl_ELEMENTE_DREHWINKEL_WEST;
                current_element[C.pfl_TAB_ELEMENTE_ANZEIGETYP] = platz_zehner + C.pfl_ANZEIGETYP_HINDERNIS;
                current_element[C.pfl_TAB_ELEMENTE_PLATZNUMMER] = platz_zehner + C.pfl_PLATZNUMMER_SPRINGFORM_STANDARD;
                current_element[C.pfl_TAB_ELEMENTE_HILFSLINIE_ANZEIGEN] = C.option_hindernisbreite_standard_clean;
                current_element[C.pfl_TAB_ELEMENTE_TIEFE] = TYP.PFL.ELEMENTE_STABOXER.INITIALWERT;
                current_element[C.pfl_TAB_ELEMENTE_ELEMENT] = Convert.ToInt32(Elementtyp.L_HINDERNIS);
                // The class text is the only column value that differs from the blue handler.
                current_element[C.pfl_TAB_ELEMENTE_BEZ_PLATZKLASSE] = SWF.TEXTKERAMIKEN.pfl_ELEMENTE_FlArTe_OEFFNUNG_ROSA_PUNK;
                current_element[C.pfl_TAB_ELEMENTE_BEZ_KATEGORIE] = element_guid;
                current_element.EndEdit();
                HOERA(current_element);
                // The reset happens only on the success path. If any earlier line throws, the old
                // click position is kept for the next attempt.
                klick_koo_x = klick_koo_y = 0;
            }
        }

        #endregion
    }
}
