/*
 * Reads an XML file chosen through openFileDialog1 and rebuilds it as a nested set of rows in four
 * tables: biso_tab_turnier, biso_tab_pruefung, biso_tab_parcours and biso_tab_element. A version
 * string read from the document selects one of three near-identical branches that differ in how
 * optional fields are guarded and converted. Each branch creates one turnier row, then walks
 * numbered pruefung, parcours and element entries with counters. Each new row stores its own key
 * from CH.Y() and its parent's key, so a parent row must be finished before its children are
 * written. On success the form reloads, filters to the new turnier row and reports its name.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;
using A;
using Devart.Data.Universal;
using SqliteWrapper;
using LorlaRel.RENNORIX;
using static ClassLibGlobalWinF.GlobVar;
using static ClassLibGlobalWinF.GlobVar.PublicVariables;

namespace A
{
    public sealed partial class P : System.Windows.Forms.Form
    {
        /// <summary>
        /// Click handler for the import command; neither sender nor clickArgs is read, so the
        /// method can also be called directly with any arguments of these types.
        /// </summary>
        private void V(object sender, C1.Win.C1Command.ClickEventArgs clickArgs)
        {
            // Holds the import outcome; only the three version branches overwrite it, so a version
            // matching none of them keeps this starting value through the final message choice.
            bool import_erfolgreich = (byte)XP.Y(792) != 0;


            // Runs KR.Y on the marked-element list and then M() before the dialog opens; the same
            // two calls are repeated after a successful import.
            KR.Y(liste_guid_elemente_markiert);
            M();


            // Called before the file dialog is set up; the success path calls d again, both with
            // an argument and without one.
            d(XP.Y(796) != 0);


            // Seven calls configure openFileDialog1 before it is shown; they must stay ahead of
            // QM.Y, which reads the dialog's result.
            JM.Y(openFileDialog1, XP.Y(800) != 0);
            OM.Y(openFileDialog1, EP.Y(9263));
            FM.Y(openFileDialog1, EP.Y(9270));
            TM.Y(openFileDialog1, XP.Y(804) != 0);
            LM.Y(openFileDialog1, XP.Y(808) != 0);
            MM.Y(openFileDialog1, XP.Y(812) != 0);
            HM.Y(openFileDialog1, EP.Y(9321));
            // Everything below runs only when the dialog result, cast to int, equals XP.Y(816);
            // any other result leaves the method without touching the tables.
            if ((int)QM.Y(openFileDialog1) == XP.Y(816))
            {
                // Set before any parsing, so the early return for a rejected file leaves this flag
                // changed even though nothing was imported.
                automatische_navigation_aktiv = XP.Y(820) != 0;


                // The file name is read once from the dialog and reused for loading and for the
                // rejection message.
                string dateiname = BM.Y(openFileDialog1);
                // The four row views start as null and are reassigned for every new row, so each
                // holds only the most recently created row of its level.
                System.Data.DataRowView zeile_turnier = default;
                System.Data.DataRowView zeile_pruefung = default;
                System.Data.DataRowView zeile_parcours = default;
                System.Data.DataRowView zeile_element = default;
                // This starting value is overwritten in every version branch before the pruefung
                // loop starts.
                int index_pruefung = XP.Y(824);
                // One key is produced for the whole import; the turnier row stores it, every
                // pruefung row links to it, and the success path filters by it.
                string turnier_guid = CH.Y().ToString();
                string pruefung_guid, parcours_guid, element_guid;


                // Starting as string.Empty means that a failed load still leaves a defined value
                // for the XH.Y test below.
                string xml_inhalt = string.Empty;
                // The document object comes from GM.Y() and is only used to produce xml_inhalt;
                // all later reads go through the string.
                System.Xml.XmlDocument xml_dokument = GM.Y();


                
                // Any exception from RM.Y or KM.Y is dropped, and xml_inhalt then keeps
                // string.Empty, so the XH.Y test below decides with that value.
                try
                {
                    RM.Y(xml_dokument, dateiname);
                    xml_inhalt = KM.Y(xml_dokument);
                }
                catch
                {
                }


                // When XH.Y returns true for the content, the else branch at the end shows a
                // message and import_erfolgreich keeps its starting value.
                if (!XH.Y(xml_inhalt))
                {
                    // The content must pass MH.Y with EP.Y(7257) first; otherwise a message naming
                    // dateiname is shown and the method returns before X.Y is called below.
                    if (!MH.Y(EP.Y(7257), xml_inhalt))
                    {
                        // The returned answer is not read; the return that follows ends the
                        // handler whatever the user clicks.
                        var antwort_format = GI.Y(TI.Y(EP.Y(9473), dateiname, EP.Y(9536)), EP.Y(9619), (MessageBoxButtons)XP.Y(828), (MessageBoxIcon)XP.Y(832));
                        return;
                    }


                    // Called once the content is accepted; X.K() is called before each later X.Y
                    // call and again after the import.
                    X.Y(EP.Y(9656), EP.Y(9683), XP.Y(836), XP.Y(840));


                    // The version text is taken from the document with UH.Y and then passed
                    // through IM.Y twice before the comparisons below.
                    string version = IM.Y(IM.Y(UH.Y(EP.Y(7272), xml_inhalt)));
                    // Three version branches follow; each writes the same columns in the same
                    // order, but they differ in how optional fields are checked and which
                    // converters are applied.
                    if (TK.Y(version, EP.Y(9738)))
                    {
                        // A new turnier row is taken from SH.Y on biso_tab_turnier and cast to
                        // DataRowView; the cast throws InvalidCastException if SH.Y returns
                        // anything else.
                        zeile_turnier = (System.Data.DataRowView)SH.Y(biso_tab_turnier);
                        WH.Y(zeile_turnier);
                        TH.Y(zeile_turnier, EP.Y(7333), UH.Y(EP.Y(7333), xml_inhalt));
                        TH.Y(zeile_turnier, EP.Y(7342), UH.Y(EP.Y(7342), xml_inhalt));
                        // The EP.Y(7349) field is written only when CI.Y of its text exceeds
                        // XP.Y(844); otherwise the column is left untouched.
                        if (CI.Y(UH.Y(EP.Y(7349), xml_inhalt)) > XP.Y(844))
                        {
                            TH.Y(zeile_turnier, EP.Y(7349), PM.Y(UH.Y(EP.Y(7349), xml_inhalt)));
                        }
                        // The turnier row stores turnier_guid under EP.Y(7312), the same column
                        // name that each pruefung row uses to link back to it.
                        TH.Y(zeile_turnier, EP.Y(7312), turnier_guid);
                        // LH.Y closes the turnier row before any pruefung row is created, so child
                        // rows are only added after their parent has been finished.
                        LH.Y(zeile_turnier);
                        // The pruefung counter is reset here; it is advanced only at the end of
                        // the loop body, so adding a continue in this while loop would repeat the
                        // same entry forever.
                        index_pruefung = XP.Y(848);
                        // The loop runs as long as MH.Y accepts the path built by QI.Y from
                        // EP.Y(7388) and the counter; UQ.Y gets the counter by ref, so it may
                        // change the counter while building the text.
                        while (MH.Y(QI.Y(EP.Y(7388), UQ.Y(ref index_pruefung, EP.Y(7407))), xml_inhalt))
                        {
                            // KI.Y() is called once per pruefung entry, before that entry's row is
                            // created.
                            KI.Y();
                            // The node list for this entry is fetched with the same path
                            // expression as the loop condition, so both must be kept in step when
                            // the path format changes.
                            System.Xml.XmlNodeList knoten_pruefung = EH.Y(QI.Y(EP.Y(7388), UQ.Y(ref index_pruefung, EP.Y(7407))), xml_inhalt);
                            // A fresh key per pruefung entry; it must be assigned before the
                            // parcours loop, because every parcours row below links to it through
                            // EP.Y(7414).
                            pruefung_guid = CH.Y().ToString();
                            zeile_pruefung = (System.Data.DataRowView)SH.Y(biso_tab_pruefung);
                            WH.Y(zeile_pruefung);
                            TH.Y(zeile_pruefung, EP.Y(7414), pruefung_guid);
                            TH.Y(zeile_pruefung, EP.Y(7312), turnier_guid);
                            // Six fields are copied as text through OH.Y and FH.Y with no guard,
                            // so these columns are always written for each pruefung row.
                            TH.Y(zeile_pruefung, EP.Y(7437), FH.Y(OH.Y(knoten_pruefung, XP.Y(852))));
                            TH.Y(zeile_pruefung, EP.Y(7462), FH.Y(OH.Y(knoten_pruefung, XP.Y(856))));
                            TH.Y(zeile_pruefung, EP.Y(7491), FH.Y(OH.Y(knoten_pruefung, XP.Y(860))));
                            TH.Y(zeile_pruefung, EP.Y(7520), FH.Y(OH.Y(knoten_pruefung, XP.Y(864))));
                            TH.Y(zeile_pruefung, EP.Y(7549), FH.Y(OH.Y(knoten_pruefung, XP.Y(868))));
                            TH.Y(zeile_pruefung, EP.Y(7572), FH.Y(OH.Y(knoten_pruefung, XP.Y(872))));
                            // The EP.Y(7599) field is written only when CI.Y of the node text
                            // exceeds XP.Y(880), and it is converted with AH.Y in this branch.
                            if (CI.Y(FH.Y(OH.Y(knoten_pruefung, XP.Y(876)))) > XP.Y(880))
                            {
                                TH.Y(zeile_pruefung, EP.Y(7599), AH.Y(FH.Y(OH.Y(knoten_pruefung, XP.Y(884)))));
                            }


                            // If reading or writing the EP.Y(7610) field throws, the exception is
                            // dropped and the row is still closed by LH.Y below.
                            try
                            {
                                TH.Y(zeile_pruefung, EP.Y(7610), FH.Y(OH.Y(knoten_pruefung, XP.Y(888))));
                            }
                            catch
                            {
                            }


                            // The pruefung row is closed before its parcours rows are created, in
                            // the same parent-before-child order as the turnier row.
                            LH.Y(zeile_pruefung);


                            // The parcours counter restarts for every pruefung entry and, like the
                            // outer counter, is advanced only at the end of its loop body.
                            int index_parcours = XP.Y(892);
                            // The parcours path combines EP.Y(7749), the pruefung counter,
                            // EP.Y(7768) and the parcours counter through QQ.Y; both counters go
                            // by ref to UQ.Y.
                            while (MH.Y(QQ.Y(EP.Y(7749), UQ.Y(ref index_pruefung, EP.Y(7407)), EP.Y(7768), UQ.Y(ref index_parcours, EP.Y(7407))), xml_inhalt))
                            {
                                // For each parcours entry X.K() runs and then X.Y gets a text from
                                // VH.Y built from both counters, each shifted by an XP.Y value.
                                X.K();
                                X.Y(EP.Y(9656), VH.Y(EP.Y(9769), (object)(index_parcours + XP.Y(896)), index_pruefung + XP.Y(900)), XP.Y(904), XP.Y(908));
                                // Uses the same QQ.Y path as the loop condition; both must change
                                // together.
                                System.Xml.XmlNodeList knoten_parcours = EH.Y(QQ.Y(EP.Y(7749), UQ.Y(ref index_pruefung, EP.Y(7407)), EP.Y(7768), UQ.Y(ref index_parcours, EP.Y(7407))), xml_inhalt);
                                parcours_guid = CH.Y().ToString();
                                zeile_parcours = (System.Data.DataRowView)SH.Y(biso_tab_parcours);
                                WH.Y(zeile_parcours);
                                TH.Y(zeile_parcours, EP.Y(7771), parcours_guid);
                                TH.Y(zeile_parcours, EP.Y(7414), pruefung_guid);
                                // Most parcours fields follow one pattern in this branch: written
                                // only when CI.Y of the node text exceeds an XP.Y threshold, and
                                // converted with DH.Y.
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(912)))) > XP.Y(916))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7794), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(920)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(924)))) > XP.Y(928))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7823), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(932)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(936)))) > XP.Y(940))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7864), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(944)))));
                                }
                                // The EP.Y(7549) field is the only parcours field written here
                                // without a guard.
                                TH.Y(zeile_parcours, EP.Y(7549), FH.Y(OH.Y(knoten_parcours, XP.Y(948))));


                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(952)))) > XP.Y(956))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7901), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(960)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(964)))) > XP.Y(968))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7924), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(972)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(976)))) > XP.Y(980))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7947), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(984)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(988)))) > XP.Y(992))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7976), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(996)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1000)))) > XP.Y(1004))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8003), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1008)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1012)))) > XP.Y(1016))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8032), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1020)))));
                                }


                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1024)))) > XP.Y(1028))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8043), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1032)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1036)))) > XP.Y(1040))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8086), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1044)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1048)))) > XP.Y(1052))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8123), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1056)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1060)))) > XP.Y(1064))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8160), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1068)))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1072)))) > XP.Y(1076))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8215), DH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1080)))));
                                }


                                // These two fields are copied as text, without a converter, under
                                // the same CI.Y threshold test.
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1084)))) > XP.Y(1088))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8266), FH.Y(OH.Y(knoten_parcours, XP.Y(1092))));
                                }
                                if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1096)))) > XP.Y(1100))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8293), FH.Y(OH.Y(knoten_parcours, XP.Y(1104))));
                                }
                                // A failure in any of the four guarded fields below is dropped and
                                // the fields after it in this block are skipped, while the row is
                                // still closed by LH.Y.
                                try
                                {
                                    if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1108)))) > XP.Y(1112))
                                    {
                                        TH.Y(zeile_parcours, EP.Y(8334), FH.Y(OH.Y(knoten_parcours, XP.Y(1116))));
                                    }
                                    if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1120)))) > XP.Y(1124))
                                    {
                                        TH.Y(zeile_parcours, EP.Y(8365), FH.Y(OH.Y(knoten_parcours, XP.Y(1128))));
                                    }
                                    if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1132)))) > XP.Y(1136))
                                    {
                                        TH.Y(zeile_parcours, EP.Y(8410), FH.Y(OH.Y(knoten_parcours, XP.Y(1140))));
                                    }
                                    if (CI.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1144)))) > XP.Y(1148))
                                    {
                                        TH.Y(zeile_parcours, EP.Y(8455), FH.Y(OH.Y(knoten_parcours, XP.Y(1152))));
                                    }
                                }
                                catch
                                {
                                }


                                // The parcours row is closed before its elements are written, so
                                // each element can link to a finished parent.
                                LH.Y(zeile_parcours);


                                // Unlike the outer loops, the element counter advances in the for
                                // header, so a continue here still moves on; the path adds
                                // EP.Y(8513) and the element counter to the two outer counters.
                                for (int index_element = XP.Y(1156); MH.Y(EP.Y(8513) + UQ.Y(ref index_pruefung, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_parcours, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_element, EP.Y(7407)), xml_inhalt); index_element += XP.Y(1280))
                                {
                                    // The node list is built from the same long concatenation as
                                    // the loop condition; all three counters pass through UQ.Y by
                                    // ref again.
                                    System.Xml.XmlNodeList knoten_element = EH.Y(EP.Y(8513) + UQ.Y(ref index_pruefung, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_parcours, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_element, EP.Y(7407)), xml_inhalt);
                                    element_guid = CH.Y().ToString();
                                    zeile_element = (System.Data.DataRowView)SH.Y(biso_tab_element);
                                    WH.Y(zeile_element);
                                    // Each element row stores its own key under EP.Y(8530) and
                                    // links to parcours_guid under EP.Y(7771), the column that
                                    // holds the parcours row's key.
                                    TH.Y(zeile_element, EP.Y(8530), element_guid);
                                    TH.Y(zeile_element, EP.Y(7771), parcours_guid);
                                    // The first six element fields are always written; three use
                                    // AH.Y or DH.Y as converters in this branch and three are
                                    // copied as text.
                                    TH.Y(zeile_element, EP.Y(8551), AH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1188)))));
                                    TH.Y(zeile_element, EP.Y(8578), AH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1192)))));
                                    TH.Y(zeile_element, EP.Y(8605), DH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1196)))));
                                    TH.Y(zeile_element, EP.Y(7333), FH.Y(OH.Y(knoten_element, XP.Y(1200))));
                                    TH.Y(zeile_element, EP.Y(8636), FH.Y(OH.Y(knoten_element, XP.Y(1204))));
                                    TH.Y(zeile_element, EP.Y(8649), DH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1208)))));
                                    // The EP.Y(8684) field in this branch is guarded by a CI.Y
                                    // threshold and converted with YM.Y, a converter no other
                                    // branch uses.
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1212)))) > XP.Y(1216))
                                    {
                                        TH.Y(zeile_element, EP.Y(8684), YM.Y(FH.Y(OH.Y(knoten_element, XP.Y(1220)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8709), FH.Y(OH.Y(knoten_element, XP.Y(1224))));
                                    TH.Y(zeile_element, EP.Y(8720), FH.Y(OH.Y(knoten_element, XP.Y(1228))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1232)))) > XP.Y(1236))
                                    {
                                        TH.Y(zeile_element, EP.Y(8745), AH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1240)))));
                                    }
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1244)))) > XP.Y(1248))
                                    {
                                        TH.Y(zeile_element, EP.Y(7599), AH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1252)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8758), FH.Y(OH.Y(knoten_element, XP.Y(1256))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1260)))) > XP.Y(1264))
                                    {
                                        TH.Y(zeile_element, EP.Y(8765), DH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1268)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8792), FH.Y(OH.Y(knoten_element, XP.Y(1272))));
                                    // If the EP.Y(8813) field throws, only that field is skipped;
                                    // the element row is still closed by LH.Y.
                                    try
                                    {
                                        TH.Y(zeile_element, EP.Y(8813), FH.Y(OH.Y(knoten_element, XP.Y(1276))));
                                    }
                                    catch
                                    {
                                    }
                                    // Each element row is closed inside the loop, so a failure in
                                    // a later element leaves the earlier rows already written.
                                    LH.Y(zeile_element);
                                }
                                // Advancing here at the end of the body is the only step that lets
                                // the parcours while loop finish.
                                index_parcours += XP.Y(1312);
                            }
                            // Advancing here at the end of the body is the only step that lets the
                            // pruefung while loop finish.
                            index_pruefung += XP.Y(1316);
                        }


                        // Reached only when all three nested loops finish without an unhandled
                        // exception; any uncaught throw above leaves the handler without setting
                        // this flag.
                        import_erfolgreich = (byte)XP.Y(1320) != 0;
                    }
                    else if (TK.Y(version, EP.Y(9743)))
                    {
                        // The second version branch repeats the turnier step of the first, except
                        // that the EP.Y(7349) field uses NH.Y instead of PM.Y.
                        zeile_turnier = (System.Data.DataRowView)SH.Y(biso_tab_turnier);
                        WH.Y(zeile_turnier);
                        TH.Y(zeile_turnier, EP.Y(7333), UH.Y(EP.Y(7333), xml_inhalt));
                        TH.Y(zeile_turnier, EP.Y(7342), UH.Y(EP.Y(7342), xml_inhalt));
                        // Same threshold pattern as the first branch, with NH.Y as the converter.
                        if (CI.Y(UH.Y(EP.Y(7349), xml_inhalt)) > XP.Y(1324))
                        {
                            TH.Y(zeile_turnier, EP.Y(7349), NH.Y(UH.Y(EP.Y(7349), xml_inhalt)));
                        }
                        TH.Y(zeile_turnier, EP.Y(7312), turnier_guid);
                        LH.Y(zeile_turnier);
                        // Counter reset for this branch; the loop structure and path building
                        // match the first branch.
                        index_pruefung = XP.Y(1328);
                        while (MH.Y(QI.Y(EP.Y(7388), UQ.Y(ref index_pruefung, EP.Y(7407))), xml_inhalt))
                        {
                            KI.Y();
                            System.Xml.XmlNodeList knoten_pruefung = EH.Y(QI.Y(EP.Y(7388), UQ.Y(ref index_pruefung, EP.Y(7407))), xml_inhalt);
                            pruefung_guid = CH.Y().ToString();
                            zeile_pruefung = (System.Data.DataRowView)SH.Y(biso_tab_pruefung);
                            WH.Y(zeile_pruefung);
                            TH.Y(zeile_pruefung, EP.Y(7414), pruefung_guid);
                            TH.Y(zeile_pruefung, EP.Y(7312), turnier_guid);
                            TH.Y(zeile_pruefung, EP.Y(7437), FH.Y(OH.Y(knoten_pruefung, XP.Y(1332))));
                            TH.Y(zeile_pruefung, EP.Y(7462), FH.Y(OH.Y(knoten_pruefung, XP.Y(1336))));
                            TH.Y(zeile_pruefung, EP.Y(7491), FH.Y(OH.Y(knoten_pruefung, XP.Y(1340))));
                            TH.Y(zeile_pruefung, EP.Y(7520), FH.Y(OH.Y(knoten_pruefung, XP.Y(1344))));
                            TH.Y(zeile_pruefung, EP.Y(7549), FH.Y(OH.Y(knoten_pruefung, XP.Y(1348))));
                            TH.Y(zeile_pruefung, EP.Y(7572), FH.Y(OH.Y(knoten_pruefung, XP.Y(1352))));
                            if (CI.Y(FH.Y(OH.Y(knoten_pruefung, XP.Y(1356)))) > XP.Y(1360))
                            {
                                TH.Y(zeile_pruefung, EP.Y(7599), ZH.Y(FH.Y(OH.Y(knoten_pruefung, XP.Y(1364)))));
                            }
                            // Unlike the first branch, the EP.Y(7610) field is written without a
                            // try block, so a failure here ends the whole import.
                            TH.Y(zeile_pruefung, EP.Y(7610), FH.Y(OH.Y(knoten_pruefung, XP.Y(1368))));
                            LH.Y(zeile_pruefung);


                            // From here on, optional parcours fields are guarded by a negated XH.Y
                            // test on the node text instead of a CI.Y threshold.
                            int index_parcours = XP.Y(1372);
                            while (MH.Y(QQ.Y(EP.Y(7749), UQ.Y(ref index_pruefung, EP.Y(7407)), EP.Y(7768), UQ.Y(ref index_parcours, EP.Y(7407))), xml_inhalt))
                            {
                                X.K();
                                X.Y(EP.Y(9656), VH.Y(EP.Y(9769), (object)(index_parcours + XP.Y(1376)), index_pruefung + XP.Y(1380)), XP.Y(1384), XP.Y(1388));
                                System.Xml.XmlNodeList knoten_parcours = EH.Y(QQ.Y(EP.Y(7749), UQ.Y(ref index_pruefung, EP.Y(7407)), EP.Y(7768), UQ.Y(ref index_parcours, EP.Y(7407))), xml_inhalt);
                                parcours_guid = CH.Y().ToString();
                                zeile_parcours = (System.Data.DataRowView)SH.Y(biso_tab_parcours);
                                WH.Y(zeile_parcours);
                                TH.Y(zeile_parcours, EP.Y(7771), parcours_guid);
                                TH.Y(zeile_parcours, EP.Y(7414), pruefung_guid);
                                // Each guarded parcours field is converted with JH.Y or ZH.Y,
                                // depending on the column, and left untouched when XH.Y returns
                                // true.
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1392)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7794), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1396)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1400)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7823), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1404)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1408)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7864), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1412)))));
                                }
                                // As in the first branch, EP.Y(7549) is always written as plain
                                // text.
                                TH.Y(zeile_parcours, EP.Y(7549), FH.Y(OH.Y(knoten_parcours, XP.Y(1416))));


                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1420)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7901), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1424)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1428)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7924), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1432)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1436)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7947), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1440)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1444)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7976), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1448)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1452)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8003), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1456)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1460)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8032), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1464)))));
                                }


                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1468)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8043), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1472)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1476)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8086), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1480)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1484)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8123), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1488)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1492)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8160), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1496)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1500)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8215), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1504)))));
                                }


                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1508)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8266), FH.Y(OH.Y(knoten_parcours, XP.Y(1512))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1516)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8293), FH.Y(OH.Y(knoten_parcours, XP.Y(1520))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1524)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8334), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1528)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1532)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8365), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1536)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1540)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8410), FH.Y(OH.Y(knoten_parcours, XP.Y(1544))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1548)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8455), FH.Y(OH.Y(knoten_parcours, XP.Y(1552))));
                                }


                                // All parcours fields in this branch sit outside any try block, so
                                // a failure ends the import instead of skipping the field.
                                LH.Y(zeile_parcours);


                                // Element loop with the same path layout as in the first branch;
                                // only the XP.Y offsets and the converters differ.
                                for (int index_element = XP.Y(1556); MH.Y(EP.Y(8513) + UQ.Y(ref index_pruefung, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_parcours, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_element, EP.Y(7407)), xml_inhalt); index_element += XP.Y(1680))
                                {
                                    System.Xml.XmlNodeList knoten_element = EH.Y(EP.Y(8513) + UQ.Y(ref index_pruefung, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_parcours, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_element, EP.Y(7407)), xml_inhalt);
                                    element_guid = CH.Y().ToString();
                                    zeile_element = (System.Data.DataRowView)SH.Y(biso_tab_element);
                                    WH.Y(zeile_element);
                                    TH.Y(zeile_element, EP.Y(8530), element_guid);
                                    TH.Y(zeile_element, EP.Y(7771), parcours_guid);
                                    // ZH.Y and JH.Y take the place of AH.Y and DH.Y from the first
                                    // branch for these always-written element fields.
                                    TH.Y(zeile_element, EP.Y(8551), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1588)))));
                                    TH.Y(zeile_element, EP.Y(8578), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1592)))));
                                    TH.Y(zeile_element, EP.Y(8605), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1596)))));
                                    TH.Y(zeile_element, EP.Y(7333), FH.Y(OH.Y(knoten_element, XP.Y(1600))));
                                    TH.Y(zeile_element, EP.Y(8636), FH.Y(OH.Y(knoten_element, XP.Y(1604))));
                                    TH.Y(zeile_element, EP.Y(8649), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1608)))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1612)))) > XP.Y(1616))
                                    {
                                        TH.Y(zeile_element, EP.Y(8684), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1620)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8709), FH.Y(OH.Y(knoten_element, XP.Y(1624))));
                                    TH.Y(zeile_element, EP.Y(8720), FH.Y(OH.Y(knoten_element, XP.Y(1628))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1632)))) > XP.Y(1636))
                                    {
                                        TH.Y(zeile_element, EP.Y(8745), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1640)))));
                                    }
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1644)))) > XP.Y(1648))
                                    {
                                        TH.Y(zeile_element, EP.Y(7599), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1652)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8758), FH.Y(OH.Y(knoten_element, XP.Y(1656))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(1660)))) > XP.Y(1664))
                                    {
                                        TH.Y(zeile_element, EP.Y(8765), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1668)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8792), FH.Y(OH.Y(knoten_element, XP.Y(1672))));
                                    // Written without a try block in this branch, unlike the first
                                    // branch.
                                    TH.Y(zeile_element, EP.Y(8813), FH.Y(OH.Y(knoten_element, XP.Y(1676))));
                                    LH.Y(zeile_element);
                                }
                                // Moving this step into a conditional path would stop the loop
                                // from reaching its end.
                                index_parcours += XP.Y(1712);
                            }
                            index_pruefung += XP.Y(1716);
                        }


                        // Success flag for the second version branch, set only after every
                        // pruefung entry has been processed.
                        import_erfolgreich = (byte)XP.Y(1720) != 0;
                    }
                    else if (TK.Y(version, EP.Y(9756)))
                    {
                        // The third version branch matches the second in its turnier, pruefung and
                        // parcours steps; its element rows carry two extra fields.
                        zeile_turnier = (System.Data.DataRowView)SH.Y(biso_tab_turnier);
                        WH.Y(zeile_turnier);
                        TH.Y(zeile_turnier, EP.Y(7333), UH.Y(EP.Y(7333), xml_inhalt));
                        TH.Y(zeile_turnier, EP.Y(7342), UH.Y(EP.Y(7342), xml_inhalt));
                        // The EP.Y(7349) field again uses NH.Y under a CI.Y threshold.
                        if (CI.Y(UH.Y(EP.Y(7349), xml_inhalt)) > XP.Y(1724))
                        {
                            TH.Y(zeile_turnier, EP.Y(7349), NH.Y(UH.Y(EP.Y(7349), xml_inhalt)));
                        }
                        TH.Y(zeile_turnier, EP.Y(7312), turnier_guid);
                        LH.Y(zeile_turnier);
                        index_pruefung = XP.Y(1728);
                        while (MH.Y(QI.Y(EP.Y(7388), UQ.Y(ref index_pruefung, EP.Y(7407))), xml_inhalt))
                        {
                            KI.Y();
                            System.Xml.XmlNodeList knoten_pruefung = EH.Y(QI.Y(EP.Y(7388), UQ.Y(ref index_pruefung, EP.Y(7407))), xml_inhalt);
                            pruefung_guid = CH.Y().ToString();
                            zeile_pruefung = (System.Data.DataRowView)SH.Y(biso_tab_pruefung);
                            WH.Y(zeile_pruefung);
                            TH.Y(zeile_pruefung, EP.Y(7414), pruefung_guid);
                            TH.Y(zeile_pruefung, EP.Y(7312), turnier_guid);
                            TH.Y(zeile_pruefung, EP.Y(7437), FH.Y(OH.Y(knoten_pruefung, XP.Y(1732))));
                            TH.Y(zeile_pruefung, EP.Y(7462), FH.Y(OH.Y(knoten_pruefung, XP.Y(1736))));
                            TH.Y(zeile_pruefung, EP.Y(7491), FH.Y(OH.Y(knoten_pruefung, XP.Y(1740))));
                            TH.Y(zeile_pruefung, EP.Y(7520), FH.Y(OH.Y(knoten_pruefung, XP.Y(1744))));
                            TH.Y(zeile_pruefung, EP.Y(7549), FH.Y(OH.Y(knoten_pruefung, XP.Y(1748))));
                            TH.Y(zeile_pruefung, EP.Y(7572), FH.Y(OH.Y(knoten_pruefung, XP.Y(1752))));
                            if (CI.Y(FH.Y(OH.Y(knoten_pruefung, XP.Y(1756)))) > XP.Y(1760))
                            {
                                TH.Y(zeile_pruefung, EP.Y(7599), ZH.Y(FH.Y(OH.Y(knoten_pruefung, XP.Y(1764)))));
                            }
                            TH.Y(zeile_pruefung, EP.Y(7610), FH.Y(OH.Y(knoten_pruefung, XP.Y(1768))));
                            LH.Y(zeile_pruefung);


                            int index_parcours = XP.Y(1772);
                            while (MH.Y(QQ.Y(EP.Y(7749), UQ.Y(ref index_pruefung, EP.Y(7407)), EP.Y(7768), UQ.Y(ref index_parcours, EP.Y(7407))), xml_inhalt))
                            {
                                X.K();
                                X.Y(EP.Y(9656), VH.Y(EP.Y(9769), (object)(index_parcours + XP.Y(1776)), index_pruefung + XP.Y(1780)), XP.Y(1784), XP.Y(1788));
                                System.Xml.XmlNodeList knoten_parcours = EH.Y(QQ.Y(EP.Y(7749), UQ.Y(ref index_pruefung, EP.Y(7407)), EP.Y(7768), UQ.Y(ref index_parcours, EP.Y(7407))), xml_inhalt);
                                parcours_guid = CH.Y().ToString();
                                zeile_parcours = (System.Data.DataRowView)SH.Y(biso_tab_parcours);
                                WH.Y(zeile_parcours);
                                TH.Y(zeile_parcours, EP.Y(7771), parcours_guid);
                                TH.Y(zeile_parcours, EP.Y(7414), pruefung_guid);
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1792)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7794), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1796)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1800)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7823), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1804)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1808)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7864), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1812)))));
                                }
                                TH.Y(zeile_parcours, EP.Y(7549), FH.Y(OH.Y(knoten_parcours, XP.Y(1816))));


                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1820)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7901), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1824)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1828)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7924), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1832)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1836)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7947), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1840)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1844)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(7976), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1848)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1852)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8003), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1856)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1860)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8032), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1864)))));
                                }


                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1868)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8043), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1872)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1876)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8086), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1880)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1884)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8123), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1888)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1892)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8160), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1896)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1900)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8215), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1904)))));
                                }


                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1908)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8266), FH.Y(OH.Y(knoten_parcours, XP.Y(1912))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1916)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8293), FH.Y(OH.Y(knoten_parcours, XP.Y(1920))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1924)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8334), ZH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1928)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1932)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8365), JH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1936)))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1940)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8410), FH.Y(OH.Y(knoten_parcours, XP.Y(1944))));
                                }
                                if (!XH.Y(FH.Y(OH.Y(knoten_parcours, XP.Y(1948)))))
                                {
                                    TH.Y(zeile_parcours, EP.Y(8455), FH.Y(OH.Y(knoten_parcours, XP.Y(1952))));
                                }
                                LH.Y(zeile_parcours);


                                // Same element walk as before; the fields written per row extend
                                // those of the second branch.
                                for (int index_element = XP.Y(1956); MH.Y(EP.Y(8513) + UQ.Y(ref index_pruefung, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_parcours, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_element, EP.Y(7407)), xml_inhalt); index_element += XP.Y(2088))
                                {
                                    System.Xml.XmlNodeList knoten_element = EH.Y(EP.Y(8513) + UQ.Y(ref index_pruefung, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_parcours, EP.Y(7407)) + EP.Y(7768) + UQ.Y(ref index_element, EP.Y(7407)), xml_inhalt);
                                    element_guid = CH.Y().ToString();
                                    zeile_element = (System.Data.DataRowView)SH.Y(biso_tab_element);
                                    WH.Y(zeile_element);
                                    TH.Y(zeile_element, EP.Y(8530), element_guid);
                                    TH.Y(zeile_element, EP.Y(7771), parcours_guid);
                                    TH.Y(zeile_element, EP.Y(8551), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1988)))));
                                    TH.Y(zeile_element, EP.Y(8578), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1992)))));
                                    TH.Y(zeile_element, EP.Y(8605), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(1996)))));
                                    TH.Y(zeile_element, EP.Y(7333), FH.Y(OH.Y(knoten_element, XP.Y(2000))));
                                    TH.Y(zeile_element, EP.Y(8636), FH.Y(OH.Y(knoten_element, XP.Y(2004))));
                                    TH.Y(zeile_element, EP.Y(8649), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(2008)))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(2012)))) > XP.Y(2016))
                                    {
                                        TH.Y(zeile_element, EP.Y(8684), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(2020)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8709), FH.Y(OH.Y(knoten_element, XP.Y(2024))));
                                    TH.Y(zeile_element, EP.Y(8720), FH.Y(OH.Y(knoten_element, XP.Y(2028))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(2032)))) > XP.Y(2036))
                                    {
                                        TH.Y(zeile_element, EP.Y(8745), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(2040)))));
                                    }
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(2044)))) > XP.Y(2048))
                                    {
                                        TH.Y(zeile_element, EP.Y(7599), ZH.Y(FH.Y(OH.Y(knoten_element, XP.Y(2052)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8758), FH.Y(OH.Y(knoten_element, XP.Y(2056))));
                                    if (CI.Y(FH.Y(OH.Y(knoten_element, XP.Y(2060)))) > XP.Y(2064))
                                    {
                                        TH.Y(zeile_element, EP.Y(8765), JH.Y(FH.Y(OH.Y(knoten_element, XP.Y(2068)))));
                                    }
                                    TH.Y(zeile_element, EP.Y(8792), FH.Y(OH.Y(knoten_element, XP.Y(2072))));
                                    // These element fields, including EP.Y(8836) and EP.Y(8855),
                                    // are copied as text with no guard; only this branch writes
                                    // the last two.
                                    TH.Y(zeile_element, EP.Y(8813), FH.Y(OH.Y(knoten_element, XP.Y(2076))));
                                    TH.Y(zeile_element, EP.Y(8836), FH.Y(OH.Y(knoten_element, XP.Y(2080))));
                                    TH.Y(zeile_element, EP.Y(8855), FH.Y(OH.Y(knoten_element, XP.Y(2084))));
                                    LH.Y(zeile_element);
                                }
                                // Advances the parcours counter for the third branch; required for
                                // the loop to end.
                                index_parcours += XP.Y(2120);
                            }
                            // Advances the pruefung counter for the third branch; required for the
                            // loop to end.
                            index_pruefung += XP.Y(2124);
                        }


                        // Success flag for the third version branch.
                        import_erfolgreich = (byte)XP.Y(2128) != 0;
                    }
                }
                else
                {
                    // Shown when XH.Y returns true for the content; the handler then skips all
                    // table writes and falls through to the failure message below, unless
                    // import_erfolgreich already started out true.
                    GI.Y(EP.Y(9836), EP.Y(9953), (MessageBoxButtons)XP.Y(2132), (MessageBoxIcon)XP.Y(2136));
                }


                // X.K() runs on both outcomes, before the result is reported.
                X.K();
                // Only the branch taken for a matching version sets this flag after a full walk;
                // an unknown version or an uncaught failure reaches the else part, unless the
                // starting value was already true.
                if (import_erfolgreich)
                {
                    X.Y(EP.Y(9656), EP.Y(10002), XP.Y(2140), XP.Y(2144));
                    // The two d calls run before the filter and the list reset, in the same order
                    // as the setup at the start of the handler.
                    d(XP.Y(2148) != 0);
                    d();
                    // Filters biso_tab_turnier on EP.Y(7312) equal to turnier_guid, the key given
                    // to the new turnier row; the returned bool is not read afterwards.
                    bool ergebnis_filter = HH.Y(global::A.C.cgw, biso_tab_turnier, EP.Y(7312), turnier_guid);
                    // Repeats the KR.Y and M() calls from the start of the handler once the new
                    // rows are in place.
                    KR.Y(liste_guid_elemente_markiert);
                    M();
                    // automatische_navigation_aktiv is set again from XP.Y(2152), after having
                    // been set from XP.Y(820) before parsing.
                    automatische_navigation_aktiv = XP.Y(2152) != 0;
                    // ZP is called with null for both arguments, so it must not depend on sender
                    // or event data.
                    ZP(null, null);
                    // I(...) and X.K() complete the refresh before the name is read for the
                    // message.
                    I(XP.Y(2156) != 0);
                    X.K();
                    // The name is read from the current biso_tab_turnier row through OQ.Y; a null
                    // result is passed to TI.Y as null instead of through KQ.Y.
                    object turnier_name = OQ.Y(global::A.C.cgw, biso_tab_turnier, EP.Y(7333));
                    // The success message embeds the name between EP.Y(10091) and EP.Y(10140); its
                    // answer is not read afterwards.
                    DialogResult antwort_erfolg = GI.Y(TI.Y(EP.Y(10091), turnier_name == null ? null : KQ.Y(turnier_name), EP.Y(10140)), EP.Y(10205), (MessageBoxButtons)XP.Y(2160), (MessageBoxIcon)XP.Y(2164));
                }
                else
                {
                    // Failure message for both the XH.Y rejection and a version that none of the
                    // three branches handled.
                    DialogResult antwort_fehler = GI.Y(EP.Y(10242), EP.Y(9953), (MessageBoxButtons)XP.Y(2168), (MessageBoxIcon)XP.Y(2172));
                }
            }
        }
    }
}
