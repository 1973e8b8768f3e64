/*
 * Part of form P that adds new element rows at the stored click position, switches the GIS viewer
 * between modes, and reacts to keys and to several events that act on the marked elements. Eight
 * insert handlers each pass two guards on biso_tab_parcours, fill a row from
 * SH.Y(biso_tab_element) between WH.Y and LH.Y, hand it to Y(DataRowView), and then reset
 * klick_koo_x and klick_koo_y. Y reads the row's GUID column back and adds that text to
 * liste_guid_elemente_markiert after passing the list to KR.Y. T sets the viewer state from a mode
 * string, the key handlers read and write leertaste_gedrueckt and shifttaste_gedrueckt, and F with
 * its ten callers works on the "elemente" layer and the marked list.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using C1.Win.FlexReport;
using LorlaRel.RENNORIX.WinForms;

namespace A
{
    public sealed partial class P : Form
    {
        /// <summary>
        /// Insert handler. The two early returns compare the BH.Y and QH.Y results for
        /// biso_tab_parcours against thresholds from XP.Y, so nothing is created unless both exceed
        /// them. The GUID string is taken before WH.Y, and the same text lands in the GUID column
        /// that Y later reads back. Orientierung comes from C.option_hindernisbreite_standard here,
        /// not from XP as in the other insert handlers.
        /// </summary>
        private void QB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10084))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10088))
            {
                return;
            }
            // The result of bgv is the shared base for BreiteCopy and LaengeCopy below; for
            // instance, a result of 3 with offsets of 2 and 4 would give 5 and 7.
            int i = bgv(global::A.XP.Y(10092) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            // All TH.Y writes sit between WH.Y and LH.Y, so any new column should be set inside
            // that bracket, before the row reaches Y.
            WH.Y(zeile);
            // Passes C.cgw, biso_tab_parcours and the name "Y" to OQ.Y, and stores the result in
            // the element's own Y column.
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            // The stored click position is copied as is and is reset only at the end of the
            // handler.
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10096));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10100));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10104));
            TH.Y(zeile, "Orientierung", global::A.C.option_hindernisbreite_standard);
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10108));
            // The XP value is narrowed to short and then cast to E, so only its low 16 bits count;
            // the enum is boxed before XL.Y receives it.
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10112)));
            // Bereich is built from the name of the E value (ToString of the cast) and a second XP
            // value, both passed to VK.Y.
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10116)).ToString(), global::A.XP.Y(10120)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            // Y runs only after LH.Y, so it receives the fully written row, including its GUID.
            Y(zeile);
            // The chained assignment gives both coordinates one Int16 value, so the next insert
            // sees this reset value, not the old click, unless new coordinates are stored first.
            klick_koo_x = (klick_koo_y = (Int16)global::A.XP.Y(10124));
        }

        /// <summary>
        /// Same sequence as QB, except that Orientierung comes from XP.Y and the coordinates are
        /// reset in the other assignment order, to the same single value.
        /// </summary>
        private void HB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10128))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10132))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10136) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10140));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10144));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10148));
            TH.Y(zeile, "Orientierung", global::A.XP.Y(10152));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10156));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10160)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10164)).ToString(), global::A.XP.Y(10168)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            Y(zeile);
            klick_koo_y = (klick_koo_x = (Int16)global::A.XP.Y(10172));
        }

        /// <summary>
        /// Same sequence as HB, except that the GUID is produced by CH.Y inside the TH.Y call,
        /// after the other columns are written.
        /// </summary>
        private void MB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10176))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10180))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10184) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10188));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10192));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10196));
            TH.Y(zeile, "Orientierung", global::A.XP.Y(10200));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10204));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10208)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10212)).ToString(), global::A.XP.Y(10216)));
            TH.Y(zeile, "GUID", CH.Y().ToString());
            LH.Y(zeile);
            Y(zeile);
            klick_koo_y = (klick_koo_x = (Int16)global::A.XP.Y(10220));
        }

        /// <summary>
        /// Same sequence as HB with its own XP keys; global::A.LB elsewhere in this class refers to
        /// the type, not to this handler.
        /// </summary>
        private void LB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10224))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10228))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10232) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10236));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10240));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10244));
            TH.Y(zeile, "Orientierung", global::A.XP.Y(10248));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10252));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10256)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10260)).ToString(), global::A.XP.Y(10264)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            Y(zeile);
            klick_koo_y = (klick_koo_x = (Int16)global::A.XP.Y(10268));
        }

        /// <summary>
        /// Same sequence as HB with its own XP keys, using the x-first reset order of QB;
        /// global::A.TB refers to the type, not to this handler.
        /// </summary>
        private void TB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10272))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10276))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10280) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10284));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10288));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10292));
            TH.Y(zeile, "Orientierung", global::A.XP.Y(10296));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10300));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10304)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10308)).ToString(), global::A.XP.Y(10312)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            Y(zeile);
            klick_koo_x = (klick_koo_y = (Int16)global::A.XP.Y(10316));
        }

        /// <summary>
        /// Same sequence as TB, but Orientierung is taken from XP.bhg instead of XP.Y.
        /// </summary>
        private void FB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10320))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10324))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10328) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10332));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10336));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10340));
            TH.Y(zeile, "Orientierung", global::A.XP.bhg(10344));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10352));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10356)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10360)).ToString(), global::A.XP.Y(10364)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            Y(zeile);
            klick_koo_x = (klick_koo_y = (Int16)global::A.XP.Y(10368));
        }

        /// <summary>
        /// Same sequence as HB, differing only in the XP keys.
        /// </summary>
        private void OB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10372))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10376))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10380) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10384));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10388));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10392));
            TH.Y(zeile, "Orientierung", global::A.XP.Y(10396));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10400));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10404)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10408)).ToString(), global::A.XP.Y(10412)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            Y(zeile);
            klick_koo_y = (klick_koo_x = (Int16)global::A.XP.Y(10416));
        }

        /// <summary>
        /// Same sequence as HB, differing only in the XP keys.
        /// </summary>
        private void JB(object sender, EventArgs e)
        {
            if (BH.Y(biso_tab_parcours) <= global::A.XP.Y(10420))
            {
                return;
            }
            if (QH.Y(biso_tab_parcours) <= global::A.XP.Y(10424))
            {
                return;
            }
            int i = bgv(global::A.XP.Y(10428) != 0);
            DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
            string guid = CH.Y().ToString();
            WH.Y(zeile);
            TH.Y(zeile, "Y", OQ.Y(global::A.C.cgw, biso_tab_parcours, "Y"));
            TH.Y(zeile, "XKoordinateGIS", klick_koo_x);
            TH.Y(zeile, "YKoordinateGIS", klick_koo_y);
            TH.Y(zeile, "Anzahl", global::A.XP.Y(10432));
            TH.Y(zeile, "BreiteCopy", i + global::A.XP.Y(10436));
            TH.Y(zeile, "LaengeCopy", i + global::A.XP.Y(10440));
            TH.Y(zeile, "Orientierung", global::A.XP.Y(10444));
            TH.Y(zeile, "MaxAnzahl", global::A.XP.Y(10448));
            TH.Y(zeile, "HindernisartCopy", XL.Y((object)(E)(short)global::A.XP.Y(10452)));
            TH.Y(zeile, "Bereich", global::A.VK.Y(((E)(short)global::A.XP.Y(10456)).ToString(), global::A.XP.Y(10460)));
            TH.Y(zeile, "GUID", guid);
            LH.Y(zeile);
            Y(zeile);
            klick_koo_y = (klick_koo_x = (Int16)global::A.XP.Y(10464));
        }

        /// <summary>
        /// Takes over a freshly written element row. It passes panel_neue_elemente and
        /// panel_neue_elemente_fahren to RW.Y and then works with the row's GUID text. The
        /// marked-GUID list goes through KR.Y before UM.Y adds this GUID, so M() and I() run on the
        /// updated list.
        /// </summary>
        private void Y(DataRowView zeile)
        {
            RW.Y(panel_neue_elemente, global::A.XP.Y(10468) != 0);
            RW.Y(panel_neue_elemente_fahren, global::A.XP.Y(10472) != 0);
            // KQ.Y turns the GUID cell read by XQ.Y into the text used both for HH.Y and for the
            // marked list.
            string text = KQ.Y(XQ.Y(zeile, "GUID"));
            // The flag is set before HH.Y and set again right after it, so the first value holds
            // only while HH.Y runs.
            automatische_navigation_aktiv = (global::A.XP.Y(10476) != 0);
            HH.Y(global::A.C.cgw, biso_tab_element, "GUID", text);
            automatische_navigation_aktiv = (global::A.XP.Y(10480) != 0);
            // EI is called directly as a handler, with a null sender and null arguments.
            EI(null, null);
            global::A.KR.Y(liste_guid_elemente_markiert);
            UM.Y(liste_guid_elemente_markiert, text);
            M();
            I(global::A.XP.Y(10484) != 0);
            // G runs only when TB.Y reports false for c1Command_selectmodus; the global::A prefix
            // is needed because TB is also a handler of this form.
            if (!global::A.TB.Y(c1Command_selectmodus))
            {
                G(null, null);
            }
        }

        /// <summary>
        /// Passes panel_neue_elemente to AJ.Y.
        /// </summary>
        private void ZB(object sender, EventArgs e)
        {
            AJ.Y(panel_neue_elemente);
        }

        /// <summary>
        /// Makes the same WB.Y call on QK.Y(GIS) that T makes in its else branch; global::A picks
        /// the type over this form's WB handler.
        /// </summary>
        private void L()
        {
            global::A.WB.Y(global::A.QK.Y(GIS));
        }

        /// <summary>
        /// Sets up the viewer for a mode string. Modes for which XH.Y is true are routed to the
        /// select command. Otherwise WB.Y runs only if EF.Y returns non-null and VO.Y is true.
        /// Then, for every mode, edit_layer is cleared and the viewer mode and the KK.Y value are
        /// applied, before the per-mode checks.
        /// </summary>
        private void T(string vorheriger_modus, string modus)
        {
            if (XH.Y(modus))
            {
                global::A.GK.Y(c1Command_selectmodus, global::A.XP.Y(10488) != 0);
            }
            else if (EF.Y(global::A.QK.Y(GIS)) != null)
            {
                if (VO.Y(global::A.QK.Y(GIS)))
                {
                    global::A.WB.Y(global::A.QK.Y(GIS));
                }
            }
            // Cleared on each mode change, whichever branch ran above.
            edit_layer = null;
            global::A.RK.Y(GIS, (DRAROVEL_ViewerMode)global::A.XP.Y(10492));
            global::A.IK.Y(GIS, global::A.KK.Y());
            // The mode checks are independent ifs, each setting one command or control through
            // GK.Y, or through VL.Y followed by X.Y.
            if (EZ.Y(modus, "zoom"))
            {
                global::A.GK.Y(c1Command_zoom, global::A.XP.Y(10496) != 0);
            }
            if (EZ.Y(modus, "pan"))
            {
                global::A.GK.Y(c1Command_pan, global::A.XP.Y(10500) != 0);
            }
            if (EZ.Y(modus, "select"))
            {
                // Skipped when XH.Y was true, because the first branch already set
                // c1Command_selectmodus.
                if (!XH.Y(modus))
                {
                    global::A.GK.Y(c1Command_selectmodus, global::A.XP.Y(10504) != 0);
                }
            }
            if (EZ.Y(modus, "measurelayer"))
            {
                global::A.GK.Y(c1Command_laengenmessung, global::A.XP.Y(10508) != 0);
            }
            if (EZ.Y(modus, "measurearea"))
            {
                global::A.GK.Y(c1Command_flaechenmessung, global::A.XP.Y(10512) != 0);
            }
            if (EZ.Y(modus, "measuretape"))
            {
                global::A.GK.Y(c1Command_massband, global::A.XP.Y(10516) != 0);
            }
            if (EZ.Y(modus, "deletemeasurements"))
            {
                global::A.GK.Y(c1Command_messung_loeschen, global::A.XP.Y(10520) != 0);
            }
            if (EZ.Y(modus, "centeraxes"))
            {
                VL.Y(b_reitlinie_zeichnen, global::A.XP.Y(10524) != 0);
                global::A.X.Y(b_reitlinie_zeichnen);
            }
            if (EZ.Y(modus, "tipcourthirds"))
            {
                VL.Y(b_reitlinie_zeichnen_p2, global::A.XP.Y(10528) != 0);
                global::A.X.Y(b_reitlinie_zeichnen_p2);
            }
            if (EZ.Y(modus, "courtlayer"))
            {
                VL.Y(check_parcours_umriss_zeichnen, global::A.XP.Y(10532) != 0);
                global::A.X.Y(check_parcours_umriss_zeichnen);
            }
            if (EZ.Y(modus, "EditCourtOutline"))
            {
                VL.Y(check_parcours_umriss_bearbeiten, global::A.XP.Y(10536) != 0);
                global::A.X.Y(check_parcours_umriss_bearbeiten);
            }
            if (EZ.Y(modus, "ElementGangartlinieDraw"))
            {
                VL.Y(check_elemente_gangartlinie_zeichnen, global::A.XP.Y(10540) != 0);
                global::A.X.Y(check_elemente_gangartlinie_zeichnen);
            }
            // Inverted test with an early return: any check appended after this point runs only
            // for "ElementGangartlinieAlter", so new modes belong above it.
            if (!EZ.Y(modus, "ElementGangartlinieAlter"))
            {
                return;
            }
            VL.Y(check_elemente_gangartlinie_bearbeiten, global::A.XP.Y(10544) != 0);
            global::A.X.Y(check_elemente_gangartlinie_bearbeiten);
        }

        /// <summary>
        /// Key-down handler. The first key value passes the elemente layer to LB.Y, passes the
        /// marked list to KR.Y, calls M() and MB.Y(GIS), and then returns, which also skips the
        /// flag updates at the end. The next block runs only when YK.Y of the marked list exceeds a
        /// threshold and DJ.Y(c1OutBar1) matches a value.
        /// </summary>
        private void Y(object sender, KeyEventArgs e)
        {
            if (CS.Y(e) == global::A.XP.Y(10548))
            {
                global::A.LB.Y((LorlaRel.RENNORIX.DRAROVEL_LayerVector)global::A.FG.Y(GIS, "elemente"));
                global::A.KR.Y(liste_guid_elemente_markiert);
                M();
                global::A.MB.Y(GIS);
                return;
            }
            if (global::A.YK.Y(liste_guid_elemente_markiert) > global::A.XP.Y(10552) && DJ.Y(c1OutBar1) == global::A.XP.Y(10556))
            {
                // When VS.Y(e) is false, keys lead to bgw, Y(int), K or bgx. Within each pair the
                // XS.Y(e) test comes first, so it wins whenever both tests would match.
                if (!VS.Y(e))
                {
                    if (CS.Y(e) == global::A.XP.Y(10576) && XS.Y(e))
                    {
                        bgw(global::A.XP.Y(10580));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10584))
                    {
                        bgw(global::A.XP.Y(10588));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10592) && XS.Y(e))
                    {
                        // this.Y with an int argument selects that overload, not the row handler
                        // or the key handler.
                        this.Y(global::A.XP.Y(10596));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10600))
                    {
                        this.Y(global::A.XP.Y(10604));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10608) && XS.Y(e))
                    {
                        this.K(global::A.XP.Y(10612));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10616))
                    {
                        this.K(global::A.XP.Y(10620));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10624) && XS.Y(e))
                    {
                        bgx(global::A.XP.Y(10628));
                    }
                    else if (CS.Y(e) == global::A.XP.Y(10632))
                    {
                        bgx(global::A.XP.Y(10636));
                    }
                }
                else if (CS.Y(e) == global::A.XP.Y(10640))
                {
                    // When VS.Y(e) is true, only two key values are handled, both through R.
                    R(global::A.XP.Y(10644));
                }
                else if (CS.Y(e) == global::A.XP.Y(10648))
                {
                    R(global::A.XP.Y(10652));
                }
                // ES.Y runs for every key that reaches this block, handled or not.
                ES.Y(e, global::A.XP.Y(10656) != 0);
            }
            // These flag updates run on every key down except the one that returned early above.
            if (CS.Y(e) == global::A.XP.Y(10660))
            {
                leertaste_gedrueckt = (global::A.XP.Y(10664) != 0);
            }
            if (CS.Y(e) == global::A.XP.Y(10668))
            {
                shifttaste_gedrueckt = (global::A.XP.Y(10672) != 0);
            }
        }

        /// <summary>
        /// Key-up handler. It returns before touching the flags when YK.Y of the marked list is at
        /// or below a threshold, so in that case a release leaves leertaste_gedrueckt and
        /// shifttaste_gedrueckt as the key-down handler set them.
        /// </summary>
        private void d(object sender, KeyEventArgs e)
        {
            if (global::A.YK.Y(liste_guid_elemente_markiert) <= global::A.XP.Y(10676))
            {
                return;
            }
            if (CS.Y(e) == global::A.XP.Y(10680))
            {
                leertaste_gedrueckt = (global::A.XP.Y(10684) != 0);
            }
            if (CS.Y(e) == global::A.XP.Y(10688))
            {
                shifttaste_gedrueckt = (global::A.XP.Y(10692) != 0);
            }
        }

        /// <summary>
        /// Passes the elemente layer, cast to DRAROVEL_LayerVector, to LB.Y, then the marked list
        /// to KR.Y, then calls M(). The cast throws InvalidCastException if FG.Y returns an object
        /// of another type. The key-down handler repeats these three calls and adds MB.Y(GIS).
        /// </summary>
        private void F()
        {
            global::A.LB.Y((LorlaRel.RENNORIX.DRAROVEL_LayerVector)global::A.FG.Y(GIS, "elemente"));
            global::A.KR.Y(liste_guid_elemente_markiert);
            M();
        }

        /// <summary>
        /// Ten handlers, from this one through AB, do nothing but call F.
        /// </summary>
        private void WB(object sender, EventArgs e)
        {
            F();
        }

        private void SB(object sender, EventArgs e)
        {
            F();
        }

        private void CB(object sender, EventArgs e)
        {
            F();
        }

        private void EB(object sender, EventArgs e)
        {
            F();
        }

        private void XB(object sender, EventArgs e)
        {
            F();
        }

        private void VB(object sender, EventArgs e)
        {
            F();
        }

        private void NB(object sender, EventArgs e)
        {
            F();
        }

        private void UB(object sender, EventArgs e)
        {
            F();
        }

        private void DB(object sender, EventArgs e)
        {
            F();
        }

        private void AB(object sender, EventArgs e)
        {
            F();
        }

        /// <summary>
        /// components is disposed only when disposing is true and it is not null; base.Dispose is
        /// called in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
