/*
 * Event handlers on the map form, each of which fills the element row currently selected in the
 * element binding source as a parcours element of one fixed type, placed at the last clicked map
 * coordinates. Every handler runs only when the parcours binding source has rows and a current
 * position. It derives a one-based sequence index from that position, writes default angle and
 * distance values for its type, and copies the colour and width defaults of matching application
 * settings entries. It then assigns a new GUID as element_id. The assignments sit between
 * BeginEdit and EndEdit on the DataRowView. After that the handler raises the modified event and
 * resets the shared click coordinates klick_koo_x and klick_koo_y to zero, so a new click must set
 * them before the next insert lands anywhere other than the origin.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using RcControlLib;
using SqliteDatenzugriff;
using ZalleRen.ParLib;

namespace RcControlLibWinF
{
    public sealed partial class control_map : Form
    {
        #region eventhandler

        /// <summary>
        /// Hindernis vor
        /// </summary>
        private void btn_hi_v_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the parcours list has at least one row and a current item;
            // Position is -1 when no item is current, so both checks are needed before Current is
            // cast and read below.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    // Index starts at the current parcours position, narrowed to Int16, so
                    // positions are expected to stay within that type's range.
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;
                    // Index moves one past the current position, except when the current parcours
                    // row is already the last one; with Count 5, Position 2 gives Index 3, while
                    // Position 4 leaves Index at 4.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    // The handler fills the element row the element binding source currently
                    // points at; every assignment below overwrites a field of that row.
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    // BeginEdit holds the following assignments as one pending edit, which EndEdit
                    // commits together.
                    dvdr.BeginEdit();

                    // par_id takes the value returned by datenhilfe_parcours_datareader for the
                    // current parcours row and the column name "par_id", which ties the element to
                    // the selected parcours.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    // Position comes from the coordinates stored by the last map click; after a
                    // reset they are still 0.
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // typ is stored as the integer value of the enum member, and the settings loop
                    // below compares each entry's Typ with this stored value.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Hindernis;
                    // Both index columns are stored one-based from Index; with Count 5 and
                    // Position 2 they become 4, and at the last position 4 they become 5, the same
                    // as for position 3.
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // Default geometry for this type is an angle of 90 and a distance of 200.
                    dvdr["element_winkel"] = 90;
                    dvdr["element_strecke"] = 200;

                    // The loop visits every settings entry, and each entry whose Typ equals the
                    // element type overwrites colour and width; with several matches the last one
                    // wins, and with none both columns keep the values the row already had.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }
                    // Each insert gets a fresh GUID string as element_id, so two elements at
                    // identical coordinates still differ by id.
                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    // EndEdit commits all pending values to the underlying row in one step.
                    dvdr.EndEdit();

                    // Listeners are told about the change only after the commit, so they read the
                    // finished row.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The click coordinates are cleared after use; pressing another button without
                    // clicking the map again places that element at (0,0).
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Slalomposten
        /// </summary>
        private void btn_e_r_Click(object sender, EventArgs e)
        {
            // The same guard applies here: no rows or no current parcours item means the handler
            // does nothing.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    // The sequence index is derived from the parcours position, not from the
                    // element binding source.
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances by one unless the current parcours row is the last; with
                    // Count 3 and Position 2 it stays 2.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    // The current element row is overwritten in place; whatever it held before is
                    // replaced field by field.
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    dvdr.BeginEdit();

                    // The parcours link is read from the currently selected parcours row at the
                    // moment of the click.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Eintrittsrichtung type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Eintrittsrichtung;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The defaults for this type are an angle of 0 and a distance of 0.
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;

                    // The colour and width defaults are looked up by the Eintrittsrichtung value
                    // just written; a later matching entry replaces an earlier one.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // A new GUID is generated at assignment time inside the edit.
                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    dvdr.EndEdit();

                    // The modified event fires after EndEdit, once the row holds all of its new
                    // values.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The click position is consumed by this insert and reset to the origin.
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Slalomgassen
        /// </summary>
        private void btn_e_l_Click(object sender, EventArgs e)
        {
            // The handler proceeds only for a non-empty parcours list with a valid current
            // position.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;
                    // For a single parcours row (Count 1, Position 0) the condition 0 < 0 fails,
                    // so Index stays 0 and both index columns become 1.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);

                    // The element row is taken from the element binding source's current item.
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    dvdr.BeginEdit();

                    // The par_id value comes from the current parcours row via the data helper
                    // call.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Austrittsrichtung type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Austrittsrichtung;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The angle is 0, and the distance is not a fixed number but the value of
                    // option_hindernisbreite_standard, so changing that option changes the
                    // inserted distance.
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = Clp.option_hindernisbreite_standard;

                    // The settings lookup runs after typ is set, because the comparison reads typ
                    // back from the row.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // The element id is a newly generated GUID string.
                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    // EndEdit commits the pending values to the row.
                    dvdr.EndEdit();

                    // Listeners are notified after the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The click coordinates are reset so the next insert needs a new click.
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Stangen
        /// </summary>
        private void btn_st_v_Click(object sender, EventArgs e)
        {
            // Same guard as the other handlers: rows must exist and Position must not be -1.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;
                    // The index steps one past the current position unless the last parcours row
                    // is selected.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);

                    // The element row currently selected in the element binding source receives
                    // the values.
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;

                    // The edit begins before any field is assigned, so every assignment lands in
                    // the same pending edit.
                    dvdr.BeginEdit();

                    // The element is linked to the selected parcours through par_id.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Stange type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Stange;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The defaults for this type are an angle of 0 and a distance of 0.
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;

                    // Each settings entry whose Typ equals Stange sets colour and width, and a
                    // later match overwrites an earlier one.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // A new GUID string is assigned as element_id.
                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    dvdr.EndEdit();

                    // The change notification follows the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The shared click coordinates return to zero after the insert.
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Drehhilfen
        /// </summary>
        private void btn_d_v_Click(object sender, EventArgs e)
        {
            // Nothing happens without a current parcours item.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the current parcours row is the last one.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    // The current element row is filled in place.
                    DataRowView dvdr5 = (DataRowView)this.biso_tab_element.Current;

                    // The assignments below are grouped into one edit.
                    dvdr5.BeginEdit();

                    // par_id is taken from the selected parcours row.
                    dvdr5["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr5["element_koox"] = klick_koo_x;
                    dvdr5["element_kooy"] = klick_koo_y;
                    // This handler writes the Drehhilfe type.
                    dvdr5["typ"] = (int)G.GeoParElement.E_Typ.Drehhilfe;
                    dvdr5["index_parcours"] = Index + 1;
                    dvdr5["index_stecken"] = Index + 1;
                    // The defaults for this type are an angle of 90 and a distance of 200, the
                    // same as for Hindernis.
                    dvdr5["element_winkel"] = 90;
                    dvdr5["element_strecke"] = 200;
                    // Colour and width are taken from the settings entries whose Typ equals
                    // Drehhilfe; the last match wins.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr5["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr5["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr5["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }
                    // The element id is a newly generated GUID.
                    dvdr5["element_id"] = Guid.NewGuid().ToString();
                    // EndEdit commits the edit.
                    dvdr5.EndEdit();

                    // The modified event fires after the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The click position is cleared for the next insert.
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Weiche
        /// </summary>
        private void btn_wei_Click(object sender, EventArgs e)
        {
            // The handler proceeds only with a non-empty parcours list and a current position.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the last parcours row is selected.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    // The element binding source's current row is overwritten.
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;

                    dvdr.BeginEdit();

                    // par_id is read for the current parcours row.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Weiche type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Weiche;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The defaults for this type are an angle of 90 and a distance of 200.
                    dvdr["element_winkel"] = 90;
                    dvdr["element_strecke"] = 200;
                    // Colour and width are copied from the settings entries whose Typ equals
                    // Weiche, with the last match winning.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }
                    // The element id is a fresh GUID string.
                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    dvdr.EndEdit();

                    // Listeners are notified after EndEdit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The click coordinates are reset to zero.
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Rundparcours
        /// </summary>
        private void btn_e_p_Click(object sender, EventArgs e)
        {
            // Nothing happens without rows or without a current position.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the current parcours row is the last one.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;

                    dvdr.BeginEdit();

                    // par_id is read from the selected parcours row.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Rundparcours type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Rundparcours;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The defaults for this type are an angle of 0 and a distance of 0.
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;

                    // Colour and width are taken from the settings entries whose Typ equals
                    // Rundparcours.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    dvdr.EndEdit();

                    // The event fires after the row edit is committed.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Rampe
        /// </summary>
        private void btn_ra_Click(object sender, EventArgs e)
        {
            // The same parcours guard applies.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the last parcours row is selected.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;

                    dvdr.BeginEdit();

                    // par_id is read from the selected parcours row.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Rampe type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Rampe;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The angle is 0, and the distance comes from option_hindernisbreite_standard,
                    // as in the Austrittsrichtung handler.
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = Clp.option_hindernisbreite_standard;

                    // Colour and width are copied from the settings entries whose Typ equals
                    // Rampe.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    dvdr.EndEdit();

                    // Listeners are notified once the row is committed.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Ideallinie (über Nullpunkt)
        /// </summary>
        private void btn_idl_Click(object sender, EventArgs e)
        {
            // The handler proceeds only with a current parcours item.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the current parcours row is the last one.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    // The GUID is created before the edit starts and assigned at the end; the
                    // stored id is the same as when it is generated inline.
                    string ggrid = Guid.NewGuid().ToString();
                    dvdr.BeginEdit();

                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Ideallinie type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Ideallinie;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The defaults for this type are an angle of 0 and a distance of 0.
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;

                    // Colour and width are taken from the settings entries whose Typ equals
                    // Ideallinie, with the last match winning.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // The GUID generated before BeginEdit becomes element_id.
                    dvdr["element_id"] = ggrid;
                    dvdr.EndEdit();

                    // The event fires after the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Ast (Winkel/Strecke)
        /// </summary>
        private void btn_ast_Click(object sender, EventArgs e)
        {
            // The same guard against an empty list or a missing position applies.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the last parcours row is selected.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    // The element id is generated up front and written just before EndEdit.
                    string ggrid = Guid.NewGuid().ToString();

                    dvdr.BeginEdit();

                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Ast type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Ast;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The angle is 90, and the distance comes from
                    // option_hindernisbreite_standard.
                    dvdr["element_winkel"] = 90;
                    dvdr["element_strecke"] = Clp.option_hindernisbreite_standard;
                    // Colour and width are copied from the settings entries whose Typ equals Ast.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }
                    dvdr["element_id"] = ggrid;
                    dvdr.EndEdit();

                    // Listeners see the committed Ast row.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Randpunkt mit Winkel
        /// </summary>
        private void btn_pnt_w_Click(object sender, EventArgs e)
        {
            // The handler proceeds only with parcours rows and a current position.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the current parcours row is the last one.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    string ggrid = Guid.NewGuid().ToString();

                    dvdr.BeginEdit();

                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes Randpunkt with an angle and distance of 0; the two
                    // handlers that follow write exactly the same field values, so rows from the
                    // three buttons differ only in coordinates, index and id.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Randpunkt;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;
                    // Colour and width are taken from the settings entries whose Typ equals
                    // Randpunkt.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }
                    // The GUID created before the edit becomes element_id.
                    dvdr["element_id"] = ggrid;
                    dvdr.EndEdit();

                    // The change event fires after the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Randpunkt mit Kreuz
        /// </summary>
        private void btn_pnt_xy_Click(object sender, EventArgs e)
        {
            // The same parcours guard applies.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    string ggrid = Guid.NewGuid().ToString();

                    dvdr.BeginEdit();

                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // The type, angle and distance are identical to those of the preceding
                    // Randpunkt handler.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Randpunkt;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;
                    // This is the same Randpunkt settings lookup, so the colour and width match
                    // those of the other Randpunkt inserts.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }
                    dvdr["element_id"] = ggrid;
                    dvdr.EndEdit();

                    // Listeners are notified after EndEdit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Freie Randlinie
        /// </summary>
        private void btn_pline_Click(object sender, EventArgs e)
        {
            // The handler proceeds only when a parcours item is current.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the current parcours row is the last one.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);

                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;
                    string ggrid = Guid.NewGuid().ToString();

                    dvdr.BeginEdit();

                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This is again Randpunkt with an angle and distance of 0, the same values the
                    // two preceding handlers write.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Randpunkt;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    dvdr["element_winkel"] = 0;
                    dvdr["element_strecke"] = 0;
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // The element id is the GUID generated before BeginEdit.
                    dvdr["element_id"] = ggrid;
                    dvdr.EndEdit();

                    // The event fires after the commit, and the coordinates are cleared next.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Koppelbogen (über Winkel)
        /// </summary>
        private void btn_b_Click(object sender, EventArgs e)
        {
            // The same guard applies to this Bogen insert.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the last parcours row is selected.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    // The current element row receives the Bogen values.
                    DataRowView dvdr7 = (DataRowView)this.biso_tab_element.Current;

                    dvdr7.BeginEdit();

                    dvdr7["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr7["element_koox"] = klick_koo_x;
                    dvdr7["element_kooy"] = klick_koo_y;
                    // This handler writes the Bogen type.
                    dvdr7["typ"] = (int)G.GeoParElement.E_Typ.Bogen;
                    dvdr7["index_parcours"] = Index + 1;
                    dvdr7["index_stecken"] = Index + 1;
                    // The angle is 90 and the distance is 205; the other Bogen handler below
                    // writes 200, so the two Bogen buttons differ only in this distance.
                    dvdr7["element_winkel"] = 90;
                    dvdr7["element_strecke"] = 205;

                    // Colour and width are copied from the settings entries whose Typ equals
                    // Bogen.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr7["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr7["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr7["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // A fresh GUID is assigned as element_id.
                    dvdr7["element_id"] = Guid.NewGuid().ToString();
                    dvdr7.EndEdit();

                    // Listeners are notified after the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Koppelbogen (über Kreuz)
        /// </summary>
        private void btn_bk_Click(object sender, EventArgs e)
        {
            // The handler proceeds only with a current parcours item.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the current parcours row is the last one.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    // The current element row is filled with Bogen values.
                    DataRowView dvdr9 = (DataRowView)this.biso_tab_element.Current;

                    dvdr9.BeginEdit();

                    dvdr9["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr9["element_koox"] = klick_koo_x;
                    dvdr9["element_kooy"] = klick_koo_y;
                    // This handler writes the same Bogen type as the previous handler.
                    dvdr9["typ"] = (int)G.GeoParElement.E_Typ.Bogen;
                    dvdr9["index_parcours"] = Index + 1;
                    dvdr9["index_stecken"] = Index + 1;
                    // The angle is 90 and the distance is 200, compared with 205 in the previous
                    // handler.
                    dvdr9["element_winkel"] = 90;
                    dvdr9["element_strecke"] = 200;

                    // This is the same Bogen settings lookup, so colour and width match those of
                    // the other Bogen handler.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr9["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr9["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr9["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // Each Bogen insert receives its own GUID.
                    dvdr9["element_id"] = Guid.NewGuid().ToString();
                    dvdr9.EndEdit();

                    // The event fires after EndEdit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }

        /// <summary>
        /// Geometriepunkt B
        /// </summary>
        private void btn_gpb_Click(object sender, EventArgs e)
        {
            // Nothing is written without parcours rows and a current position.
            if (biso_tab_parcours.Count > 0)
                if (biso_tab_parcours.Position > -1)
                {
                    Int16 Index = (Int16)this.biso_tab_parcours.Position;

                    // The index advances unless the last parcours row is selected.
                    if (Index < biso_tab_parcours.Count - 1)
                        Index = (Int16)(Index + 1);
                    DataRowView dvdr = (DataRowView)this.biso_tab_element.Current;

                    dvdr.BeginEdit();

                    // par_id is read from the selected parcours row.
                    dvdr["par_id"] = Clp.DatenHilfe.datenhilfe_parcours_datareader(Clp.connDB, (DataRowView)this.biso_tab_parcours.Current, "par_id");
                    dvdr["element_koox"] = klick_koo_x;
                    dvdr["element_kooy"] = klick_koo_y;
                    // This handler writes the Geometriepunkt_B type.
                    dvdr["typ"] = (int)G.GeoParElement.E_Typ.Geometriepunkt_B;
                    dvdr["index_parcours"] = Index + 1;
                    dvdr["index_stecken"] = Index + 1;
                    // The angle is 180 and the distance is 200; this is the only handler here that
                    // uses an angle of 180.
                    dvdr["element_winkel"] = 180;
                    dvdr["element_strecke"] = 200;

                    // Colour and width are copied from the settings entries whose Typ equals
                    // Geometriepunkt_B, with the last match winning.
                    for (int i = 0; i < ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen.Count; i++)
                    {
                        if ((int)dvdr["typ"] == ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].Typ)
                        {
                            dvdr["hindernisfarbe"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisfarbeStandard;
                            dvdr["bh_element"] = ControlLibWinF.ProZuDaDa.P.Global_Anwendungseinstellungen[i].HindernisbreiteStandard;
                        }
                    }

                    // A new GUID is assigned as element_id.
                    dvdr["element_id"] = Guid.NewGuid().ToString();
                    dvdr.EndEdit();

                    // Listeners are notified after the commit.
                    this.eventParcoursMapControlModified(this, new EventArgs());
                    // The click coordinates are reset, as in every other handler.
                    this.klick_koo_x = 0;
                    this.klick_koo_y = 0;
                }
        }
        #endregion

    }
}
