using C1.Win.C1Input;
using C1.Win.CybeLor;
using Devart.Data.Universal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace A
{
	public sealed partial class P : Form
	{
		/// <summary>
		/// Runs only when IS.Y accepts galdaTia_elemente; otherwise the list and
		/// elementauswahl_geaendert keep their previous values. The CancelEventArgs P is never read
		/// or set here, so this handler cannot cancel the event.
		/// </summary>
		private void Y(object Y, global::C1.Win.GaldaTia.CancelEventArgs P)
		{
			if (IS.Y(galdaTia_elemente))
			{
				// The list is handed to KR.Y before any row is processed. M later enumerates this
				// same list, so what M sees is whatever this sequence leaves in it.
				global::A.KR.Y(liste_guid_elemente_markiert);
				// The start index and the step both come from XP.Y lookups, and the loop stops
				// below the count NW.Y gives for UW.Y(galdaTia_elemente). That bound is
				// re-evaluated on every pass, so the loop follows the count if it changes while
				// the loop runs.
				for (int zeile = global::A.XP.Y(6680); zeile < NW.Y(UW.Y(galdaTia_elemente)); zeile += global::A.XP.Y(6684))
				{
					// For each row, the column for key EP.Y(8530) is resolved through YS.Y on PS.Y
					// of the grid, and its value at the row from AW.Y is read through DW.Y. That
					// value goes with the list into UM.Y. The same key is used by M, by IK for the
					// element value it sends, and by the row-building handlers for the new row's
					// GUID.
					UM.Y(liste_guid_elemente_markiert, DW.Y(YS.Y(PS.Y(galdaTia_elemente), global::A.EP.Y(8530)), AW.Y(UW.Y(galdaTia_elemente), zeile)));
				}
				// The flag comes from an XP.Y lookup compared with zero, not from the loop's
				// outcome. It therefore gets the same value whether or not any row was processed.
				elementauswahl_geaendert = (global::A.XP.Y(6688) != 0);
			}
		}

		/// <summary>
		/// Does nothing unless elementauswahl_geaendert is set, so the body runs once for each time
		/// Y sets the flag.
		/// </summary>
		private void V(object Y, MouseEventArgs P)
		{
			if (elementauswahl_geaendert)
			{
				elementauswahl_geaendert = (global::A.XP.Y(6692) != 0);
				bool toolbar_status = YQ.Y(c1ToolBar1);
				I(global::A.XP.Y(6696) != 0);
			}
		}

		/// <summary>
		/// Passes each GUID in liste_guid_elemente_markiert, with the key EP.Y(8530), to X.Y. This
		/// happens after the grid has gone through QS.Y, GS.Y and MB.Y. On an empty list the loop
		/// body never runs and only those preceding calls take effect.
		/// </summary>
		internal void M()
		{
			if (HS.Y(galdaTia_elemente))
			{
				bool toolbar_status = YQ.Y(c1ToolBar1);
			}
			// These three calls run before the list is walked, so the X.Y calls below act on the
			// grid as these calls leave it. Moving the loop above them would change what X.Y works
			// against.
			QS.Y(UW.Y(galdaTia_elemente));
			GS.Y(BS.Y(galdaTia_elemente));
			global::A.MB.Y(galdaTia_elemente);
			// The List<string> enumerator is a struct, so it is kept in a local and passed by ref
			// to GJ.Y and QJ.Y. Passing it by value would let each call work on its own copy and
			// leave this local unchanged. If the list is modified while this loop runs, the
			// enumerator throws InvalidOperationException on its next advance.
			List<string>.Enumerator aufzaehler = HJ.Y(liste_guid_elemente_markiert);
			try
			{
				while (GJ.Y(ref aufzaehler))
				{
					string guid = QJ.Y(ref aufzaehler);
					// The last argument is a flag from one XP.Y lookup and is the same for every
					// GUID in the loop.
					global::A.X.Y(galdaTia_elemente, global::A.EP.Y(8530), guid, global::A.XP.Y(6700) != 0);
					int position = KS.Y(UW.Y(galdaTia_elemente), RS.Y(galdaTia_elemente));
				}
			}
			finally
			{
				// Dispose sits in finally so the enumerator is released even when X.Y throws
				// partway through the list.
				aufzaehler.Dispose();
			}
		}

		/// <summary>
		/// Does nothing while automatische_navigation_aktiv is set. Otherwise the first branch runs
		/// only when both BH.Y and QH.Y of biso_tab_element exceed their lookups. Any other case
		/// resets the grid text, txt_parcours_spruenge, both buttons and the page caption.
		/// </summary>
		private void IK(object Y, EventArgs P)
		{
			if (!automatische_navigation_aktiv)
			{
				if (BH.Y(biso_tab_element) > global::A.XP.Y(6704) && QH.Y(biso_tab_element) > global::A.XP.Y(6708))
				{
					// anzahl is a local because SJ.Y takes it by ref, and the return value of QH.Y
					// cannot be passed by ref directly.
					int anzahl = QH.Y(biso_tab_element);
					// QQ.Y composes the grid text from four parts: two EP.Y strings, the BH.Y
					// value shifted by a lookup and formatted by MS.Y, and the count as returned
					// by SJ.Y.
					CZ.Y(galdaTia_elemente, QQ.Y(global::A.EP.Y(28709), MS.Y(BH.Y(biso_tab_element) + global::A.XP.Y(6712)), global::A.EP.Y(28756), SJ.Y(ref anzahl)));
					// Both buttons get their state through CO.Y from lookups. The else branch uses
					// different lookups, so the two branches can leave the buttons in different
					// states.
					CO.Y(b_element_ok, global::A.XP.Y(6716) != 0);
					CO.Y(b_element_loeschen, global::A.XP.Y(6720) != 0);
					// B runs after the buttons are set and before the caption is chosen, so the
					// caption tests below read QH.Y as it stands after B.
					B();
					// Three-way caption choice on QH.Y. A count equal to one lookup gets a fixed
					// EP.Y string. A count above another lookup gets the count joined with a
					// suffix by QI.Y. Anything else gets EP.Y(24947), the same text the outer else
					// branch sets. The equality test comes first, so a count matching it never
					// reaches the greater-than test.
					if (QH.Y(biso_tab_element) == global::A.XP.Y(6724))
					{
						global::A.ZK.Y(c1OutPage_elementliste, global::A.EP.Y(28763));
					}
					else if (QH.Y(biso_tab_element) > global::A.XP.Y(6728))
					{
						// anzahl is reloaded before the second ref call, so the caption uses the
						// current count and not what the earlier SJ.Y call left in the variable.
						anzahl = QH.Y(biso_tab_element);
						global::A.ZK.Y(c1OutPage_elementliste, global::A.QI.Y(SJ.Y(ref anzahl), global::A.EP.Y(28782)));
					}
					else
					{
						global::A.ZK.Y(c1OutPage_elementliste, global::A.EP.Y(24947));
					}
					// Sending happens only when an object is stored under EP.Y(6588) in the
					// collection from UB.Y and DJ.Y(c1OutBar1) equals a lookup. The same lookup is
					// repeated for the cast below rather than kept from this test.
					if (global::A.NB.Y(global::A.UB.Y(), global::A.EP.Y(6588)) != null && DJ.Y(c1OutBar1) == global::A.XP.Y(6732))
					{
						// The cast assumes the stored object is a J; any other type throws
						// InvalidCastException here.
						J verbindung = (J)global::A.NB.Y(global::A.UB.Y(), global::A.EP.Y(6588));
						// check_verbunden, passed through NL.Y, gates the send; when the test
						// fails, nothing is built or sent.
						if (NL.Y(verbindung.check_verbunden))
						{
							// In code order the eight assignments alternate an EP.Y label string
							// with a value read by OQ.Y from C.cgw and a data source. The sources
							// are biso_tab_pruefung twice, then biso_tab_parcours, then
							// biso_tab_element under key EP.Y(8530). The array size and every slot
							// index are XP.Y lookups, so the size must exceed the largest slot or
							// an IndexOutOfRangeException follows.
							string[] texte = new string[global::A.XP.Y(6736)];
							texte[global::A.XP.Y(6740)] = global::A.EP.Y(22823);
							texte[global::A.XP.Y(6744)] = KQ.Y(OQ.Y(global::A.C.cgw, biso_tab_pruefung, global::A.EP.Y(7312)));
							texte[global::A.XP.Y(6748)] = global::A.EP.Y(23353);
							texte[global::A.XP.Y(6752)] = KQ.Y(OQ.Y(global::A.C.cgw, biso_tab_pruefung, global::A.EP.Y(7414)));
							texte[global::A.XP.Y(6756)] = global::A.EP.Y(24907);
							texte[global::A.XP.Y(6760)] = KQ.Y(OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
							texte[global::A.XP.Y(6764)] = global::A.EP.Y(28801);
							texte[global::A.XP.Y(6768)] = KQ.Y(OQ.Y(global::A.C.cgw, biso_tab_element, global::A.EP.Y(8530)));
							// CK.Y turns the whole array into one value, which goes to the
							// connection in a single call.
							verbindung.Y(global::A.CK.Y(texte));
						}
					}
				}
				else
				{
					// H runs before the grid text, the text box, the buttons and the caption are
					// reset.
					this.H();
					CZ.Y(galdaTia_elemente, global::A.EP.Y(28804));
					global::A.ZK.Y(txt_parcours_spruenge, global::A.EP.Y(28841));
					CO.Y(b_element_ok, global::A.XP.Y(6772) != 0);
					CO.Y(b_element_loeschen, global::A.XP.Y(6776) != 0);
					global::A.ZK.Y(c1OutPage_elementliste, global::A.EP.Y(24947));
				}
			}
		}

		private void KK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_element) > global::A.XP.Y(6780))
			{
				PF.Y(biso_tab_element);
				I(global::A.XP.Y(6784) != 0);
			}
		}

		/// <summary>
		/// Same body as KK, with its own lookup indices for the threshold and for I's flag.
		/// </summary>
		private void RK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_element) > global::A.XP.Y(6788))
			{
				PF.Y(biso_tab_element);
				I(global::A.XP.Y(6792) != 0);
			}
		}

		/// <summary>
		/// Same body as KK, with its own lookup indices.
		/// </summary>
		private void GK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_element) > global::A.XP.Y(6796))
			{
				PF.Y(biso_tab_element);
				I(global::A.XP.Y(6800) != 0);
			}
		}

		/// <summary>
		/// Same body as KK, with its own lookup indices.
		/// </summary>
		private void BK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_element) > global::A.XP.Y(6804))
			{
				PF.Y(biso_tab_element);
				I(global::A.XP.Y(6808) != 0);
			}
		}

		/// <summary>
		/// Same body as KK, with its own lookup indices.
		/// </summary>
		private void QK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_element) > global::A.XP.Y(6812))
			{
				PF.Y(biso_tab_element);
				I(global::A.XP.Y(6816) != 0);
			}
		}

		/// <summary>
		/// LS.Y sets c1OutBar1 from TS.Y applied to FS.Y(c1OutBar1) and a lookup. SI is then called
		/// with a null sender and null args, so SI cannot depend on either.
		/// </summary>
		private void TP(object Y, global::C1.Win.C1Command.ClickEventArgs P)
		{
			LS.Y(c1OutBar1, TS.Y(FS.Y(c1OutBar1), global::A.XP.Y(6820)));
			this.SI(null, null);
		}

		/// <summary>
		/// HK and the eleven handlers after it each add one element row. Both BH.Y and QH.Y of
		/// biso_tab_parcours must exceed lookups. Otherwise nothing is written, and klick_koo_x and
		/// klick_koo_y keep their values. nummer comes from bgv and feeds two numeric columns.
		/// </summary>
		private void HK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(6824))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(6828))
				{
					int nummer = this.bgv(global::A.XP.Y(6832) != 0);
					// SH.Y(biso_tab_element) must return a DataRowView; anything else throws
					// InvalidCastException before any column is touched. guid is taken before
					// WH.Y, so it is ready when its column is written.
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					// Every TH.Y column write falls between WH.Y and LH.Y, and the row reaches
					// this.Y only after LH.Y. All twelve handlers keep this order.
					WH.Y(zeile);
					// The EP.Y(7771) column is copied from the current biso_tab_parcours row into
					// the new row under the same key. This is the same value that IK sends from
					// biso_tab_parcours.
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					// The stored click coordinates are written as they stand; they are reset only
					// at the end of a run that passes both guards.
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(6836));
					// Column EP.Y(7333) receives the string that tells the twelve handlers apart;
					// each one passes its own EP.Y index here.
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28844));
					// Both columns derive from the same nummer, each offset by its own lookup, so
					// both follow any change in bgv's result.
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(6840));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(6844));
					// The default comes from C.option_hindernisbreite_standard; SK is the only one
					// of the twelve that writes a lookup here instead.
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(6848));
					// A lookup is cast to short and then to E. Column 8765 gets XL.Y of that
					// value, and column 8792 gets its ToString, which is the member name, or the
					// plain number when no member of E has that value.
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(6852)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(6856)).ToString());
					// The GUID string goes under EP.Y(8530), the key Y reads back from the grid
					// and M passes to X.Y.
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					// Both coordinates get the same start value cast to short; a value outside the
					// short range wraps, so 70000 would become 4464.
					int startwert = global::A.XP.Y(6860);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK; only the EP.Y string for column 7333 and the XP.Y indices differ.
		/// </summary>
		private void MK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(6864))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(6868))
				{
					int nummer = this.bgv(global::A.XP.Y(6872) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(6876));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28867));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(6880));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(6884));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(6888));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(6892)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(6896)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(6900);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void LK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(6904))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(6908))
				{
					int nummer = this.bgv(global::A.XP.Y(6912) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(6916));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28876));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(6920));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(6924));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(6928));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(6932)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(6936)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(6940);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void TK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(6944))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(6948))
				{
					int nummer = this.bgv(global::A.XP.Y(6952) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(6956));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28899));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(6960));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(6964));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(6968));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(6972)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(6976)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(6980);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void FK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(6984))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(6988))
				{
					int nummer = this.bgv(global::A.XP.Y(6992) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(6996));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28910));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7000));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7004));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7008));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7012)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7016)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7020);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void OK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7024))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7028))
				{
					int nummer = this.bgv(global::A.XP.Y(7032) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7036));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28923));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7040));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7044));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7048));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7052)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7056)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7060);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void JK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7064))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7068))
				{
					int nummer = this.bgv(global::A.XP.Y(7072) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7076));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28934));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7080));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7084));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7088));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7092)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7096)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7100);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void ZK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7104))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7108))
				{
					int nummer = this.bgv(global::A.XP.Y(7112) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7116));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28943));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7120));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7124));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7128));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7132)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7136)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7140);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void WK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7144))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7148))
				{
					int nummer = this.bgv(global::A.XP.Y(7152) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7156));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28972));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7160));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7164));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7168));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7172)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7176)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7180);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, except that column EP.Y(8745) takes an XP.Y lookup rather than
		/// C.option_hindernisbreite_standard.
		/// </summary>
		private void SK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7184))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7188))
				{
					int nummer = this.bgv(global::A.XP.Y(7192) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7196));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(28995));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7200));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7204));
					// Unlike the other eleven handlers, this value is a fixed lookup, so changing
					// C.option_hindernisbreite_standard has no effect on rows created by SK.
					TH.Y(zeile, global::A.EP.Y(8745), global::A.XP.Y(7208));
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7212));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7216)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7220)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7224);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void CK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7228))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7232))
				{
					int nummer = this.bgv(global::A.XP.Y(7236) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7240));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(29010));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7244));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7248));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7252));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7256)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7260)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					this.Y(zeile);
					int startwert = global::A.XP.Y(7264);
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}

		/// <summary>
		/// Same steps as HK, with its own EP.Y string for column 7333 and its own lookup indices.
		/// </summary>
		private void EK(object Y, EventArgs P)
		{
			if (BH.Y(biso_tab_parcours) > global::A.XP.Y(7268))
			{
				if (QH.Y(biso_tab_parcours) > global::A.XP.Y(7272))
				{
					int nummer = this.bgv(global::A.XP.Y(7276) != 0);
					DataRowView zeile = (DataRowView)SH.Y(biso_tab_element);
					string guid = CH.Y().ToString();
					WH.Y(zeile);
					TH.Y(zeile, global::A.EP.Y(7771), OQ.Y(global::A.C.cgw, biso_tab_parcours, global::A.EP.Y(7771)));
					TH.Y(zeile, global::A.EP.Y(8551), klick_koo_x);
					TH.Y(zeile, global::A.EP.Y(8578), klick_koo_y);
					TH.Y(zeile, global::A.EP.Y(8605), global::A.XP.Y(7280));
					TH.Y(zeile, global::A.EP.Y(7333), global::A.EP.Y(29029));
					TH.Y(zeile, global::A.EP.Y(8636), nummer + global::A.XP.Y(7284));
					TH.Y(zeile, global::A.EP.Y(8649), nummer + global::A.XP.Y(7288));
					TH.Y(zeile, global::A.EP.Y(8745), global::A.C.option_hindernisbreite_standard);
					TH.Y(zeile, global::A.EP.Y(7599), global::A.XP.Y(7292));
					TH.Y(zeile, global::A.EP.Y(8765), XL.Y((E)(short)global::A.XP.Y(7296)));
					TH.Y(zeile, global::A.EP.Y(8792), ((E)(short)global::A.XP.Y(7300)).ToString());
					TH.Y(zeile, global::A.EP.Y(8530), guid);
					LH.Y(zeile);
					// The row goes to this.Y only after LH.Y, matching the order in the other
					// eleven handlers.
					this.Y(zeile);
					int startwert = global::A.XP.Y(7304);
					// As in HK, the coordinates are reset only on this path, so a call that fails
					// either guard leaves them for the next handler.
					this.klick_koo_y = (short)startwert;
					this.klick_koo_x = (short)startwert;
				}
			}
		}
	}
}
