/*
 * Fills combo_elementart each time it is about to open and, when it closes, writes the chosen row
 * back into biso_tab_element. BeforeOpen clears the items and then picks one fixed list. The
 * choice depends on C.modus, on the value read from biso_tab_pruefung under EP.Y(7610), and on d
 * applied to the biso_tab_element value under EP.Y(8765). Close stores the selected row's text
 * from column EP.Y(8765) under that same key, and SelectedText under EP.Y(8792), then calls B and
 * EI. Because Close writes the key that BeforeOpen tests, a selection can change which list the
 * next opening shows.
 */
using C1.Win.CybeLor;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace A
{
    public sealed partial class P : Form
    {
        /// <summary>
        /// e is never read, so e.Cancel keeps its incoming value and this handler never stops the
        /// drop-down from opening.
        /// </summary>
        void combo_elementart_BeforeOpen(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The combo is cleared on every opening, so lists do not pile up across openings. When
            // no branch below matches, the combo stays empty.
            combo_elementart.ClearItems();
            // Only two C.modus values fill the combo. Any other mode leaves it empty, though the
            // two chains at the end still run.
            if (C.modus == EP.Y(3131))
            {
                        // These four biso_tab_pruefung values share the same pair of lists. The
                        // same KQ.Y(OQ.Y(...)) expression is evaluated again for each comparison
                        // here and in the later else-if tests. The first comparison that matches
                        // decides the branch.
                        if (KQ.Y(OQ.Y(C.cgw, biso_tab_pruefung, EP.Y(7610))) == EP.Y(3144) ||
                            KQ.Y(OQ.Y(C.cgw, biso_tab_pruefung, EP.Y(7610))) == EP.Y(3147) ||
                            KQ.Y(OQ.Y(C.cgw, biso_tab_pruefung, EP.Y(7610))) == EP.Y(3154) ||
                            KQ.Y(OQ.Y(C.cgw, biso_tab_pruefung, EP.Y(7610))) == EP.Y(3161))
                    {
                        // In every branch, the result of d on the current biso_tab_element value
                        // picks between a branch-specific list and a fallback list.
                        if (d(AM.Y(OQ.Y(C.cgw, biso_tab_element, EP.Y(8765)))))
                        {
                            // This list has 14 entries, added in this order, so a row's index in
                            // the combo follows this order.
                            combo_elementart.AddItem(EP.Y(25569));
                            combo_elementart.AddItem(EP.Y(25596));
                            combo_elementart.AddItem(EP.Y(25609));
                            combo_elementart.AddItem(EP.Y(25636));
                            combo_elementart.AddItem(EP.Y(25651));
                            combo_elementart.AddItem(EP.Y(25668));
                            combo_elementart.AddItem(EP.Y(25683));
                            combo_elementart.AddItem(EP.Y(25696));
                            combo_elementart.AddItem(EP.Y(25729));
                            combo_elementart.AddItem(EP.Y(25756));
                            combo_elementart.AddItem(EP.Y(25785));
                            combo_elementart.AddItem(EP.Y(25804));
                            combo_elementart.AddItem(EP.Y(25829));
                            combo_elementart.AddItem(EP.Y(25846));
                        }
                        else                    
                        {
                            // This 15-entry fallback list is repeated entry for entry in the two
                            // later mode-3131 branches. The copies must be edited together to stay
                            // in step.
                            combo_elementart.AddItem(EP.Y(25891));
                            combo_elementart.AddItem(EP.Y(25918));
                            combo_elementart.AddItem(EP.Y(25943));
                            combo_elementart.AddItem(EP.Y(25964));
                            combo_elementart.AddItem(EP.Y(25993));
                            combo_elementart.AddItem(EP.Y(26022));
                            combo_elementart.AddItem(EP.Y(26037));
                            combo_elementart.AddItem(EP.Y(26054));
                            combo_elementart.AddItem(EP.Y(26079));
                            combo_elementart.AddItem(EP.Y(26096));
                            combo_elementart.AddItem(EP.Y(26129));
                            combo_elementart.AddItem(EP.Y(26146));
                            combo_elementart.AddItem(EP.Y(26169));
                            combo_elementart.AddItem(EP.Y(26188));
                            combo_elementart.AddItem(EP.Y(26223));
                        }

                             }
                    else if (KQ.Y(OQ.Y(C.cgw, biso_tab_pruefung, EP.Y(7610))) == EP.Y(3168))
                    {
                         // The list for this biso_tab_pruefung value has 11 entries.
                         if (d(AM.Y(OQ.Y(C.cgw, biso_tab_element, EP.Y(8765)))))
                         {
                              combo_elementart.AddItem(EP.Y(26246));
                              combo_elementart.AddItem(EP.Y(26263));
                              combo_elementart.AddItem(EP.Y(26290));
                              combo_elementart.AddItem(EP.Y(26311));
                              combo_elementart.AddItem(EP.Y(26326));
                              combo_elementart.AddItem(EP.Y(26345));
                              combo_elementart.AddItem(EP.Y(26364));
                              combo_elementart.AddItem(EP.Y(26379));
                              combo_elementart.AddItem(EP.Y(26418));
                              combo_elementart.AddItem(EP.Y(26451));
                              combo_elementart.AddItem(EP.Y(26488));
                         }
                         else
                         {
                             // This list is the same as the 15-entry fallback of the first branch.
                             combo_elementart.AddItem(EP.Y(25891));
                             combo_elementart.AddItem(EP.Y(25918));
                             combo_elementart.AddItem(EP.Y(25943));
                             combo_elementart.AddItem(EP.Y(25964));
                             combo_elementart.AddItem(EP.Y(25993));
                             combo_elementart.AddItem(EP.Y(26022));
                             combo_elementart.AddItem(EP.Y(26037));
                             combo_elementart.AddItem(EP.Y(26054));
                             combo_elementart.AddItem(EP.Y(26079));
                             combo_elementart.AddItem(EP.Y(26096));
                             combo_elementart.AddItem(EP.Y(26129));
                             combo_elementart.AddItem(EP.Y(26146));
                             combo_elementart.AddItem(EP.Y(26169));
                             combo_elementart.AddItem(EP.Y(26188));
                             combo_elementart.AddItem(EP.Y(26223));
                         }
                    }
                    else if (KQ.Y(OQ.Y(C.cgw, biso_tab_pruefung, EP.Y(7610))) == EP.Y(3175))
                    {
                        if (d(AM.Y(OQ.Y(C.cgw, biso_tab_element, EP.Y(8765)))))
                        {
                            // With 27 entries, this is the longest list in the method.
                            combo_elementart.AddItem(EP.Y(26531));
                            combo_elementart.AddItem(EP.Y(26550));
                            combo_elementart.AddItem(EP.Y(26577));
                            combo_elementart.AddItem(EP.Y(26604));
                            combo_elementart.AddItem(EP.Y(26635));
                            combo_elementart.AddItem(EP.Y(26668));
                            combo_elementart.AddItem(EP.Y(26689));
                            combo_elementart.AddItem(EP.Y(26720));
                            combo_elementart.AddItem(EP.Y(26735));
                            combo_elementart.AddItem(EP.Y(26768));
                            combo_elementart.AddItem(EP.Y(26785));
                            combo_elementart.AddItem(EP.Y(26822));
                            combo_elementart.AddItem(EP.Y(26861));
                            combo_elementart.AddItem(EP.Y(26900));
                            combo_elementart.AddItem(EP.Y(26921));
                            combo_elementart.AddItem(EP.Y(26938));
                            combo_elementart.AddItem(EP.Y(26963));
                            combo_elementart.AddItem(EP.Y(26994));
                            combo_elementart.AddItem(EP.Y(27027));
                            combo_elementart.AddItem(EP.Y(27078));
                            combo_elementart.AddItem(EP.Y(27127));
                            combo_elementart.AddItem(EP.Y(27168));
                            combo_elementart.AddItem(EP.Y(27223));
                            combo_elementart.AddItem(EP.Y(27278));
                            combo_elementart.AddItem(EP.Y(27299));
                            combo_elementart.AddItem(EP.Y(27342));
                            combo_elementart.AddItem(EP.Y(27403));
                        }
                        else
                        {
                            // This is again the same 15-entry fallback list.
                            combo_elementart.AddItem(EP.Y(25891));
                            combo_elementart.AddItem(EP.Y(25918));
                            combo_elementart.AddItem(EP.Y(25943));
                            combo_elementart.AddItem(EP.Y(25964));
                            combo_elementart.AddItem(EP.Y(25993));
                            combo_elementart.AddItem(EP.Y(26022));
                            combo_elementart.AddItem(EP.Y(26037));
                            combo_elementart.AddItem(EP.Y(26054));
                            combo_elementart.AddItem(EP.Y(26079));
                            combo_elementart.AddItem(EP.Y(26096));
                            combo_elementart.AddItem(EP.Y(26129));
                            combo_elementart.AddItem(EP.Y(26146));
                            combo_elementart.AddItem(EP.Y(26169));
                            combo_elementart.AddItem(EP.Y(26188));
                            combo_elementart.AddItem(EP.Y(26223));
                        }
                    }
            }
            else if (C.modus == EP.Y(2206))
            {
                        // In this mode biso_tab_pruefung is not consulted; only d on the
                        // biso_tab_element value chooses the list, and this one has 15 entries.
                        if (d(AM.Y(OQ.Y(C.cgw, biso_tab_element, EP.Y(8765)))))
                        {
                            combo_elementart.AddItem(EP.Y(27462));
                            combo_elementart.AddItem(EP.Y(27511));
                            combo_elementart.AddItem(EP.Y(27562));
                            combo_elementart.AddItem(EP.Y(27589));
                            combo_elementart.AddItem(EP.Y(27612));
                            combo_elementart.AddItem(EP.Y(27669));
                            combo_elementart.AddItem(EP.Y(27698));
                            combo_elementart.AddItem(EP.Y(27729));
                            combo_elementart.AddItem(EP.Y(27760));
                            combo_elementart.AddItem(EP.Y(27793));
                            combo_elementart.AddItem(EP.Y(27814));
                            combo_elementart.AddItem(EP.Y(27837));
                            combo_elementart.AddItem(EP.Y(27856));
                            combo_elementart.AddItem(EP.Y(27877));
                            combo_elementart.AddItem(EP.Y(27894));
                        }
                        else
                        {
                            // This fallback matches the mode-3131 fallback except for its third
                            // entry.
                            combo_elementart.AddItem(EP.Y(25891));
                            combo_elementart.AddItem(EP.Y(25918));
                            // EP.Y(27915) replaces the EP.Y(25943) used as the third entry of the
                            // other fallback lists.
                            combo_elementart.AddItem(EP.Y(27915));
                            combo_elementart.AddItem(EP.Y(25964));
                            combo_elementart.AddItem(EP.Y(25993));
                            combo_elementart.AddItem(EP.Y(26022));
                            combo_elementart.AddItem(EP.Y(26037));
                            combo_elementart.AddItem(EP.Y(26054));
                            combo_elementart.AddItem(EP.Y(26079));
                            combo_elementart.AddItem(EP.Y(26096));
                            combo_elementart.AddItem(EP.Y(26129));
                            combo_elementart.AddItem(EP.Y(26146));
                            combo_elementart.AddItem(EP.Y(26169));
                            combo_elementart.AddItem(EP.Y(26188));
                            combo_elementart.AddItem(EP.Y(26223));
                        }
            }
            // Both chains start from combo_elementart and differ only in their three XP arguments.
            // They run after the items are rebuilt, including when the list stayed empty.
            QW.Y(HW.Y(MW.Y(LW.Y(TW.Y(combo_elementart), XP.Y(5852))), XP.Y(5856)), XP.Y(5860));
            QW.Y(HW.Y(MW.Y(LW.Y(TW.Y(combo_elementart), XP.Y(5864))), XP.Y(5868)), XP.Y(5872));
        }

        /// <summary>
        /// Runs when the drop-down closes and copies the current selection into the current
        /// biso_tab_element row.
        /// </summary>
        private void combo_elementart_Close(Object sender, EventArgs e)
        {
            // When the biso_tab_element position is below XP.Y(5876), the handler returns before
            // touching the data, so neither write happens and B and EI are not called.
            if (biso_tab_element.Position < XP.Y(5876))
            {
                return;
            }
            else if (combo_elementart.SelectedIndex > XP.Y(5880))
            {
               // The column is looked up with the same EP.Y(8765) key that it is stored under. It
               // is also the value BeforeOpen passes to d. The cell is read at SelectedIndex, so
               // the combo's row order must match the order in which the items were added.
               DM.Y(C.cgw, biso_tab_element, EP.Y(8765),
                   combo_elementart.Columns[EP.Y(8765)].CellText(combo_elementart.SelectedIndex));
                // The displayed text goes into a second key, EP.Y(8792). This keeps it next to the
                // value written just above for the same row.
                DM.Y(C.cgw, biso_tab_element, EP.Y(8792), combo_elementart.SelectedText);
                // B and then EI run only after both writes, and only when the selection test
                // passed. EI gets null for both of its arguments.
                B();
                this.EI(null, null);
            }
        }
     }
}
