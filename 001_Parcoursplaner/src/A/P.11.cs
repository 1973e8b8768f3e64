/*
 * Event handlers that fill the current row of biso_tab_element from the stored click position
 * (klick_koo_x, klick_koo_y), plus two handlers for panel_neue_elemente_fahren. Each row-filling
 * handler first checks biso_tab_parcours against two limits from XP.Y. It then opens an edit on
 * the current DataRowView, writes a set of columns, commits the edit, hands the row to this.Y and
 * resets both click coordinates. The handlers differ in which columns they write and where the
 * values come from: fixed XP.Y values, C.option_hindernisbreite_standard, text from A.EP.Y or an E
 * member name, and offsets added to what bgv returns. The remaining two handlers hide
 * panel_neue_elemente_fahren or keep its left edge level with panel_neue_elemente.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using LorlaRel.RENNORIX;
using C1.Win.C1Command;
using C1.Win.GaldaTia;
using C1.Win.C1Themes;
using C1.Win.C1Input;
using C1.Win.FlexViewer;
using C1.Win.C1FlexGrid;
using Devart.Data.Universal;
using DatenzugriffSQLite;


//Funktionen für neue Elemente.
namespace A
{
    public sealed partial class P : Form
    {
        //Klick-Event für Buttons

        private void AR(object sender, EventArgs e)
        {
            // Writes fixed XP.Y values into the columns named by A.EP.Y(8745) and A.EP.Y(7599),
            // and a text from A.EP.Y into the A.EP.Y(8792) column. Nothing is written unless
            // biso_tab_parcours holds more items than the first limit and QH.Y of it exceeds the
            // second, so a click without a qualifying parcours leaves the row untouched.
            if (biso_tab_parcours.Count > XP.Y(8708))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(8712))
                {
                    // bgv runs before the edit opens, and its argument is true when XP.Y returns
                    // nonzero. The result is the base for both offset columns below.
                    int Letzte_Lauf_Nr = bgv(XP.Y(8716) != 0);
                    // The handler needs biso_tab_element to have a current item that is a
                    // DataRowView; the cast makes it write into that existing row, and no row is
                    // added here.
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    // BeginEdit groups every column write below into one edit. EndEdit commits
                    // them together, so nothing sees a half-filled row.
                    zeile.BeginEdit();
                    // Column names come from A.EP.Y, and in every row-filling handler of this file
                    // the same number names the same column. This column takes what OQ.Y returns
                    // for C.cgw, biso_tab_parcours and that same column name.
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    // The stored click position is copied unchanged; it only holds for this click,
                    // because the handler overwrites both fields at its end.
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(8720);
                    // Both columns derive from one bgv result plus separate XP.Y offsets, so their
                    // difference is fixed. For example, if bgv returned 12, each column holds 12
                    // plus its own offset.
                    zeile[A.EP.Y(8636)] = Letzte_Lauf_Nr + XP.Y(8724);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8728);
                    zeile[A.EP.Y(8745)] = XP.Y(8732);
                    zeile[A.EP.Y(7599)] = XP.Y(8736);
                    // The XP.Y number is narrowed to short, then cast to E before XL.Y gets it. A
                    // C# enum cast does not check that E defines that value.
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8740));
                    zeile[A.EP.Y(8792)] = A.EP.Y(29358);
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    // The row goes to this.Y only after EndEdit, so this.Y works with committed
                    // values.
                    this.Y(zeile);
                    // In this chained assignment klick_koo_y gets the short value first, and
                    // klick_koo_x then gets the same value. Until something sets them again, any
                    // later handler would store that value as its position.
                    klick_koo_x = (klick_koo_y = (short)XP.Y(8744));
                }
            }
        }

        /// <summary>
        /// Same steps as AR with its own XP.Y values and A.EP.Y text, but both limits sit in one
        /// condition; with &amp;&amp; QH.Y is not called when the count check already fails.
        /// </summary>
        private void YG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8748) && QH.Y(biso_tab_parcours) > XP.Y(8752))
            {
                int Letzte_Lauf_Nr = bgv(XP.Y(8756) != 0);
                DataRowView zeile = (DataRowView)biso_tab_element.Current;
                string bearbeiter = CH.Y().ToString();
                zeile.BeginEdit();
                zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                zeile[A.EP.Y(8551)] = klick_koo_x;
                zeile[A.EP.Y(8578)] = klick_koo_y;
                zeile[A.EP.Y(8605)] = XP.Y(8760);
                zeile[A.EP.Y(8636)] = Letzte_Lauf_Nr + XP.Y(8764);
                zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8768);
                zeile[A.EP.Y(8745)] = XP.Y(8772);
                zeile[A.EP.Y(7599)] = XP.Y(8776);
                zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8780));
                zeile[A.EP.Y(8792)] = A.EP.Y(29403);
                zeile[A.EP.Y(8530)] = bearbeiter;
                zeile.EndEdit();
                this.Y(zeile);
                klick_koo_x = (klick_koo_y = (short)XP.Y(8784));
            }
        }

        /// <summary>
        /// Like AR, but the A.EP.Y(8745) column takes C.option_hindernisbreite_standard and the
        /// text column gets the name of an E member.
        /// </summary>
        private void PG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8788))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(8792))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(8796) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(8800);
                    zeile[A.EP.Y(8636)] = Letzte_Lauf_Nr + XP.Y(8804);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8808);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = XP.Y(8812);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8816));
                    // Enum.ToString gives the member name, or the number as text when E has no
                    // member with that value.
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(8820)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(8824));
                }
            }
        }

        /// <summary>
        /// Uses the standard value like PG, but the text column takes a fixed string from A.EP.Y
        /// instead of an enum name.
        /// </summary>
        private void IG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8828))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(8832))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(8836) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(8840);
                    zeile[A.EP.Y(8636)] = Letzte_Lauf_Nr + XP.Y(8844);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8848);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = XP.Y(8852);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8856));
                    zeile[A.EP.Y(8792)] = A.EP.Y(29428);
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(8860));
                }
            }
        }

        /// <summary>
        /// Only the second offset column is written. The column that AR fills from Letzte_Lauf_Nr
        /// plus an offset keeps whatever the current row already held.
        /// </summary>
        private void KG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8864))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(8868))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(8872) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(8876);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8880);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = XP.Y(8884);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8888));
                    zeile[A.EP.Y(8792)] = A.EP.Y(29479);
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(8892));
                }
            }
        }

        /// <summary>
        /// Same column set as KG; only the XP.Y values and the A.EP.Y text differ.
        /// </summary>
        private void RG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8896))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(8900))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(8904) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(8908);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8912);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = XP.Y(8916);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8920));
                    zeile[A.EP.Y(8792)] = A.EP.Y(29504);
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(8924));
                }
            }
        }

        /// <summary>
        /// Writes one offset column, the standard value, and a value derived from it in the
        /// A.EP.Y(7599) column. Like YG, both limits are in one &amp;&amp; condition.
        /// </summary>
        private void GG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8928) && QH.Y(biso_tab_parcours) > XP.Y(8932))
            {
                int Letzte_Lauf_Nr = bgv(XP.Y(8936) != 0);
                DataRowView zeile = (DataRowView)biso_tab_element.Current;
                string bearbeiter = CH.Y().ToString();
                zeile.BeginEdit();
                zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                zeile[A.EP.Y(8551)] = klick_koo_x;
                zeile[A.EP.Y(8578)] = klick_koo_y;
                zeile[A.EP.Y(8605)] = XP.Y(8940);
                zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8944);
                zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                // Taken from the same setting as the column above, divided by what XP.bhf returns,
                // so changing C.option_hindernisbreite_standard changes both columns.
                zeile[A.EP.Y(7599)] = C.option_hindernisbreite_standard / XP.bhf(8948);
                zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8952));
                zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(8956)).ToString();
                zeile[A.EP.Y(8530)] = bearbeiter;
                zeile.EndEdit();
                this.Y(zeile);
                klick_koo_x = (klick_koo_y = (short)XP.Y(8960));
            }
        }


        /// <summary>
        /// Writes both offset columns like AR and uses the standard value, but the A.EP.Y(7599)
        /// column takes its value from XP.bhg rather than XP.Y.
        /// </summary>
        private void BG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(8964))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(8968))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(8972) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(8976);
                    zeile[A.EP.Y(8636)] = Letzte_Lauf_Nr + XP.Y(8980);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(8984);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = XP.bhg(8988);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(8996));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9000)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9004));
                }
            }
        }

        /// <summary>
        /// Writes nothing into the A.EP.Y(7599) column, so that column keeps what the current row
        /// held. Otherwise it follows KG, with an E member name as text.
        /// </summary>
        private void QG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9008))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9012))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(9016) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9020);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(9024);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9028));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9032)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9036));
                }
            }
        }

        /// <summary>
        /// Both the A.EP.Y(8745) and A.EP.Y(7599) columns receive C.option_hindernisbreite_standard
        /// unchanged, next to a single offset column.
        /// </summary>
        private void HG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9040))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9044))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(9048) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9052);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(9056);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9060));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9064)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9068));
                }
            }
        }

        /// <summary>
        /// Same columns and sources as HG; only the XP.Y numbers differ.
        /// </summary>
        private void MG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9072))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9076))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(9080) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9084);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(9088);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9092));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9096)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9100));
                }
            }
        }

        /// <summary>
        /// Same shape as GG, including the divided value in the A.EP.Y(7599) column, but the two
        /// limits are checked in nested ifs.
        /// </summary>
        private void LG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9104))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9108))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(9112) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9116);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(9120);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = C.option_hindernisbreite_standard / XP.bhf(9124);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9128));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9132)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9136));
                }
            }
        }

        /// <summary>
        /// Same columns and sources as HG and MG, with its own XP.Y numbers.
        /// </summary>
        private void TG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9140))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9144))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(9148) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9152);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(9156);
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9160));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9164)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9168));
                }
            }
        }
        /// <summary>
        /// Computes no bgv base before the edit. It calls bgv while the edit is open and limits the
        /// result before storing it in the single offset column.
        /// </summary>
        private void FG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9172))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9176))
                {
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9180);
                    // Example: if bgv returns 12, Laufnr starts as 12 plus the XP.Y offset.
                    int Laufnr = bgv(XP.Y(9184) != 0) + XP.Y(9188);
                    // When that sum exceeds the limit, the column gets a separate replacement
                    // value from XP.Y instead, which need not equal the limit.
                    if (Laufnr > XP.Y(9192))
                    {
                        Laufnr = XP.Y(9196);
                    }
                    zeile[A.EP.Y(8649)] = Laufnr;
                    zeile[A.EP.Y(8745)] = XP.Y(9200);
                    zeile[A.EP.Y(7599)] = XP.Y(9204);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9208));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9212)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9216));
                }
            }
        }

        /// <summary>
        /// Like FG with the same limit rule, but it uses the standard value and also writes a text
        /// into a column no other handler here touches.
        /// </summary>
        private void OG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9220))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9224))
                {
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    string bearbeiter = CH.Y().ToString();
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9228);
                    // Only this handler in the file writes the A.EP.Y(7333) column.
                    zeile[A.EP.Y(7333)] = A.EP.Y(29531);
                    // Set to string.Empty where other handlers store Letzte_Lauf_Nr plus an
                    // offset, so no earlier value is kept in this column.
                    zeile[A.EP.Y(8636)] = string.Empty;
                    // Same rule as in FG: a sum above the XP.Y limit is replaced by another XP.Y
                    // value before it is stored.
                    int Laufnr = bgv(XP.Y(9232) != 0) + XP.Y(9236);
                    if (Laufnr > XP.Y(9240))
                    {
                        Laufnr = XP.Y(9244);
                    }
                    zeile[A.EP.Y(8649)] = Laufnr;
                    zeile[A.EP.Y(8745)] = C.option_hindernisbreite_standard;
                    zeile[A.EP.Y(7599)] = XP.Y(9248);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9252));
                    zeile[A.EP.Y(8792)] = ((E)(short)XP.Y(9256)).ToString();
                    zeile[A.EP.Y(8530)] = bearbeiter;
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9260));
                }
            }
        }

        /// <summary>
        /// Hides panel_neue_elemente_fahren when it is shown; if it is already hidden, the handler
        /// does nothing.
        /// </summary>
        private void JG(object sender, EventArgs e)
        {
            if (this.panel_neue_elemente_fahren.Visible)
            {
                this.panel_neue_elemente_fahren.Visible = false;
            }
        }

        private void ZG(object sender, EventArgs e)
        {
            //Panel flüssig mitbewegen
            if (this.panel_neue_elemente_fahren.Visible)
            {
                // Only the Left edge is copied, so the vertical position of
                // panel_neue_elemente_fahren stays as it is.
                this.panel_neue_elemente_fahren.Left = this.panel_neue_elemente.Left;
            }
        }

        /// <summary>
        /// Follows AR's column set with fixed XP.Y values, but it reads CH.Y() inside the open edit
        /// instead of beforehand. It also passes the enum name through VK.Y for the text column.
        /// </summary>
        private void WG(object sender, EventArgs e)
        {
            if (biso_tab_parcours.Count > XP.Y(9264))
            {
                if (QH.Y(biso_tab_parcours) > XP.Y(9268))
                {
                    int Letzte_Lauf_Nr = bgv(XP.Y(9272) != 0);
                    DataRowView zeile = (DataRowView)biso_tab_element.Current;
                    zeile.BeginEdit();
                    zeile[A.EP.Y(7771)] = OQ.Y(C.cgw, biso_tab_parcours, A.EP.Y(7771));
                    zeile[A.EP.Y(8551)] = klick_koo_x;
                    zeile[A.EP.Y(8578)] = klick_koo_y;
                    zeile[A.EP.Y(8605)] = XP.Y(9276);
                    zeile[A.EP.Y(8636)] = Letzte_Lauf_Nr + XP.Y(9280);
                    zeile[A.EP.Y(8649)] = Letzte_Lauf_Nr + XP.Y(9284);
                    zeile[A.EP.Y(8745)] = XP.Y(9288);
                    zeile[A.EP.Y(7599)] = XP.Y(9292);
                    zeile[A.EP.Y(8765)] = XL.Y((E)(short)XP.Y(9296));
                    // VK.Y receives the E member name and a further XP.Y number, and its result is
                    // stored unchanged.
                    zeile[A.EP.Y(8792)] = VK.Y(((E)(short)XP.Y(9300)).ToString(), XP.Y(9304));
                    zeile[A.EP.Y(8530)] = CH.Y().ToString();
                    zeile.EndEdit();
                    this.Y(zeile);
                    klick_koo_x = (klick_koo_y = (short)XP.Y(9308));
                }
            }
        }
    }
}
