/*
 * Click handlers on the form P, each of which fills one row obtained from biso_tab_element and
 * hands it on. Every handler first checks two values that BH.Y and QH.Y compute from
 * biso_tab_parcours against thresholds, and does nothing when either check fails. Past the checks,
 * each handler takes a DataRowView from SH.Y, calls WH.Y on it, and writes fields one by one
 * through TH.Y under keys from EP.Y. It then passes the row to LH.Y and to this.Y, and finally
 * sets klick_koo_x and klick_koo_y to one shared value. The handlers differ in their constants and
 * in which fields they fill. The last handler first reads text from C.inputboxinhalt and adds its
 * row only if XH.Y returns false for that text.
 */
#pragma warning disable 1591

namespace A
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed partial class P : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Fills a row from fixed constants and the stored click position. Here bgv's offset shifts
        /// two numeric fields, EP.Y(8636) and EP.Y(8649), and the width field takes
        /// C.option_hindernisbreite_standard.
        /// </summary>
        private void menu_section_ueberholverboten_Click(object sender, System.EventArgs e)
        {
            // The first guard reads BH.Y's result for biso_tab_parcours. If that result is not
            // above the threshold, the handler returns without touching any row or the click
            // coordinates.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7308)))
            {
                // The second guard is nested, so QH.Y is called only after BH.Y's check has
                // passed. Failing it also leaves the click coordinates unchanged.
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7312)))
                {
                    // bgv receives the result of comparing a constant with zero. Its int result is
                    // added to the constants of both EP.Y(8636) and EP.Y(8649) below, so one
                    // offset moves both fields by the same amount.
                    int offset = @bgv((global::A.XP.Y(7316) != 0));
                    // The explicit cast throws InvalidCastException if SH.Y returns something
                    // other than a DataRowView. A null result passes the cast as null.
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    // The string is produced before WH.Y runs and before any field is written, and
                    // it is stored near the end under key EP.Y(8530).
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    // Field EP.Y(7771) is the only value in the row drawn from biso_tab_parcours.
                    // OQ.Y reads it with C.cgw under the same key, and every handler in this file
                    // writes it this way.
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    // The coordinates are read here, before the reset at the end of the handler,
                    // so the row keeps the position stored when the click arrives.
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    // Field EP.Y(8605) takes a constant read from this handler's own XP.Y index.
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7320))));
                    // Field EP.Y(7333) gets an EP.Y string here. Some handlers below write an
                    // empty string to it, and some do not write it at all.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29040));
                    // If offset were 1 and the constant 5, the field would hold 6. Neither field
                    // is clamped here, unlike the single clamped field in later handlers.
                    @TH.Y(row, global::A.EP.Y(8636), ((object)((offset + global::A.XP.Y(7324)))));
                    @TH.Y(row, global::A.EP.Y(8649), ((object)((offset + global::A.XP.Y(7328)))));
                    // The width field takes the shared standard option, not a per-handler
                    // constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.C.option_hindernisbreite_standard)));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7332))));
                    // Field EP.Y(8765) gets XL.Y's result for a constant cast first to short and
                    // then to E, boxed as object.
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7336))))))));
                    // Field EP.Y(8792) stores the string form of a second E value built the same
                    // way, not the E value itself.
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7340))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    // The row goes to LH.Y first and then to this.Y, and only after every field
                    // has been written. Every handler in this file keeps this order.
                    @LH.Y(row);
                    this.Y(row);
                    // Both coordinates get the same short value after the row has been built. A
                    // later handler that runs before anything sets a new position therefore stores
                    // this value rather than the old click.
                    short koo = ((short)(global::A.XP.Y(7344)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Follows the same steps as the handler above with its own constants. It also fills one
        /// extra field, EP.Y(8720), with an EP.Y string.
        /// </summary>
        private void menu_section_engstelle_Click(object sender, System.EventArgs e)
        {
            // If this guard fails, no row is built and the click coordinates keep their values.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7348)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7352)))
                {
                    // As above, the one offset is added to both EP.Y(8636) and EP.Y(8649).
                    int offset = @bgv((global::A.XP.Y(7356) != 0));
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    // The parcours value is copied through OQ.Y with C.cgw, as in every handler
                    // here.
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7360))));
                    // Field EP.Y(7333) receives this handler's own EP.Y string.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29087));
                    // Offset plus this handler's constant, unclamped. With offset 0 the field
                    // holds the constant alone.
                    @TH.Y(row, global::A.EP.Y(8636), ((object)((offset + global::A.XP.Y(7364)))));
                    @TH.Y(row, global::A.EP.Y(8649), ((object)((offset + global::A.XP.Y(7368)))));
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.C.option_hindernisbreite_standard)));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7372))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7376))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7380))).ToString());
                    // Only this handler writes field EP.Y(8720).
                    @TH.Y(row, global::A.EP.Y(8720), global::A.EP.Y(29110));
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    // LH.Y and then this.Y receive the row only after all fields are written,
                    // including the extra EP.Y(8720) field.
                    @LH.Y(row);
                    this.Y(row);
                    // The coordinates are reset only after they have been copied into the row
                    // above.
                    short koo = ((short)(global::A.XP.Y(7384)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Differs from the two handlers above in three ways. EP.Y(8636) gets an EP.Y string
        /// instead of a number, EP.Y(7333) is set to an empty string, and only EP.Y(8649) gets
        /// bgv's offset, which is clamped.
        /// </summary>
        private void menu_section_kurvenradius_Click(object sender, System.EventArgs e)
        {
            // Same two-step guard on biso_tab_parcours, with this handler's own thresholds.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7388)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7392)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7396))));
                    // Field EP.Y(7333) is written explicitly with an empty string rather than left
                    // out.
                    @TH.Y(row, global::A.EP.Y(7333), "");
                    // Field EP.Y(8636) holds a string from EP.Y here, not a number with an offset.
                    @TH.Y(row, global::A.EP.Y(8636), global::A.EP.Y(29149));
                    // If bgv's result plus the base came to 12 with a limit of 10, the value from
                    // XP.Y(7412) would be written instead. The limit and the replacement come from
                    // different indices, so the written value need not equal the limit.
                    int by = (@bgv((global::A.XP.Y(7400) != 0)) + global::A.XP.Y(7404));
                    if ((by > global::A.XP.Y(7408)))
                    {
                        by = global::A.XP.Y(7412);
                    }
                    // The value is boxed into field EP.Y(8649) whether or not it was clamped.
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // This handler still uses the standard width option.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.C.option_hindernisbreite_standard)));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7416))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7420))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7424))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The reset is the last step, so a failed guard above leaves both coordinates
                    // as they were.
                    short koo = ((short)(global::A.XP.Y(7428)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same shape as the handler above. The differences are that EP.Y(8745) takes a constant
        /// from XP.Y(7460) instead of the standard width option, and EP.Y(8636) takes its own EP.Y
        /// string.
        /// </summary>
        private void menu_section_eisenbahn_Click(object sender, System.EventArgs e)
        {
            // Same nested guards; nothing happens unless both pass.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7432)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7436)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7440))));
                    // Field EP.Y(7333) is emptied, as in the handler above.
                    @TH.Y(row, global::A.EP.Y(7333), "");
                    @TH.Y(row, global::A.EP.Y(8636), global::A.EP.Y(29178));
                    // Clamped the same way. A sum above the limit from XP.Y(7452) is replaced by
                    // the value from XP.Y(7456).
                    int by = (@bgv((global::A.XP.Y(7444) != 0)) + global::A.XP.Y(7448));
                    if ((by > global::A.XP.Y(7452)))
                    {
                        by = global::A.XP.Y(7456);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width comes from this handler's own constant, not the standard option.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7460))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7464))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7468))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7472))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // Both coordinates get the same value after the row is built.
                    short koo = ((short)(global::A.XP.Y(7476)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same steps as the handler above, with its own constants for the guards, the clamp, the
        /// width and the E values.
        /// </summary>
        private void menu_section_flugstrecke_Click(object sender, System.EventArgs e)
        {
            // Nothing happens unless both guards on biso_tab_parcours pass.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7480)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7484)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7488))));
                    @TH.Y(row, global::A.EP.Y(7333), "");
                    // Field EP.Y(8636) gets this handler's own EP.Y string.
                    @TH.Y(row, global::A.EP.Y(8636), global::A.EP.Y(29193));
                    // The sum is capped: if it exceeds XP.Y(7500), the value from XP.Y(7504) is
                    // stored instead.
                    int by = (@bgv((global::A.XP.Y(7492) != 0)) + global::A.XP.Y(7496));
                    if ((by > global::A.XP.Y(7500)))
                    {
                        by = global::A.XP.Y(7504);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant, as in the handler above.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7508))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7512))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7516))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7520))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The coordinates are reset after the row has been handed on.
                    short koo = ((short)(global::A.XP.Y(7524)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Follows the same steps as the two handlers above, again with its own constants. The
        /// width is per-handler, and EP.Y(7333) is written as an empty string.
        /// </summary>
        private void menu_section_strassenbahn_Click(object sender, System.EventArgs e)
        {
            // The guards decide whether anything happens at all, including the coordinate reset.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7528)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7532)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7536))));
                    @TH.Y(row, global::A.EP.Y(7333), "");
                    // Field EP.Y(8636) gets this handler's own EP.Y string.
                    @TH.Y(row, global::A.EP.Y(8636), global::A.EP.Y(29204));
                    // If the sum exceeds XP.Y(7548), it is replaced by the value from XP.Y(7552).
                    int by = (@bgv((global::A.XP.Y(7540) != 0)) + global::A.XP.Y(7544));
                    if ((by > global::A.XP.Y(7548)))
                    {
                        by = global::A.XP.Y(7552);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7556))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7560))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7564))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7568))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // Resetting the coordinates here means a further handler run without a new
                    // position stores this value.
                    short koo = ((short)(global::A.XP.Y(7572)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Reverses the string fields of the handlers above: EP.Y(7333) gets an EP.Y string and
        /// EP.Y(8636) is emptied. The width goes back to the standard option.
        /// </summary>
        private void menu_section_typ7_Click(object sender, System.EventArgs e)
        {
            // Same two-step guard; when it fails, no field is written.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7576)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7580)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7584))));
                    // Field EP.Y(7333) receives this handler's EP.Y string.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29213));
                    // Field EP.Y(8636) is written as an empty string instead of a number or text.
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7596), it is replaced by the value from XP.Y(7600).
                    int by = (@bgv((global::A.XP.Y(7588) != 0)) + global::A.XP.Y(7592));
                    if ((by > global::A.XP.Y(7596)))
                    {
                        by = global::A.XP.Y(7600);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The standard width option is used here, as in the first three handlers.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.C.option_hindernisbreite_standard)));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7604))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7608))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7612))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The reset follows the hand-off to LH.Y and this.Y.
                    short koo = ((short)(global::A.XP.Y(7616)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same field layout as the handler above, except that the width comes from XP.Y(7648)
        /// instead of the standard option.
        /// </summary>
        private void menu_section_typ8_Click(object sender, System.EventArgs e)
        {
            // No row and no coordinate reset unless both guards pass.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7620)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7624)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7628))));
                    // Field EP.Y(7333) gets this handler's own EP.Y string.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29236));
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7640), the value from XP.Y(7644) is stored instead.
                    int by = (@bgv((global::A.XP.Y(7632) != 0)) + global::A.XP.Y(7636));
                    if ((by > global::A.XP.Y(7640)))
                    {
                        by = global::A.XP.Y(7644);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7648))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7652))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7656))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7660))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The coordinates are reset after they were copied into the row.
                    short koo = ((short)(global::A.XP.Y(7664)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same layout as the handler above, with its own constants and its own EP.Y string for
        /// EP.Y(7333).
        /// </summary>
        private void menu_section_typ9_Click(object sender, System.EventArgs e)
        {
            // Both guards must pass before any row is built.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7668)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7672)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7676))));
                    // Field EP.Y(7333) receives this handler's EP.Y string.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29253));
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7688), it is replaced by the value from XP.Y(7692).
                    int by = (@bgv((global::A.XP.Y(7680) != 0)) + global::A.XP.Y(7684));
                    if ((by > global::A.XP.Y(7688)))
                    {
                        by = global::A.XP.Y(7692);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7696))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7700))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7704))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7708))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // Both coordinates get the same reset value.
                    short koo = ((short)(global::A.XP.Y(7712)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same layout as the handler above, with its own constants and EP.Y string.
        /// </summary>
        private void menu_section_typ10_Click(object sender, System.EventArgs e)
        {
            // Both guards must pass before any row is built.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7716)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7720)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7724))));
                    // Field EP.Y(7333) gets this handler's EP.Y string.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29262));
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7736), it is replaced by the value from XP.Y(7740).
                    int by = (@bgv((global::A.XP.Y(7728) != 0)) + global::A.XP.Y(7732));
                    if ((by > global::A.XP.Y(7736)))
                    {
                        by = global::A.XP.Y(7740);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7744))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7748))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7752))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7756))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The reset happens only on the path that built a row.
                    short koo = ((short)(global::A.XP.Y(7760)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same layout as the handler above, with its own constants and EP.Y string.
        /// </summary>
        private void menu_section_typ11_Click(object sender, System.EventArgs e)
        {
            // Both guards must pass before any row is built.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7764)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7768)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7772))));
                    // Field EP.Y(7333) gets this handler's EP.Y string.
                    @TH.Y(row, global::A.EP.Y(7333), global::A.EP.Y(29281));
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7784), it is replaced by the value from XP.Y(7788).
                    int by = (@bgv((global::A.XP.Y(7776) != 0)) + global::A.XP.Y(7780));
                    if ((by > global::A.XP.Y(7784)))
                    {
                        by = global::A.XP.Y(7788);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7792))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7796))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7800))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7804))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The coordinates are reset after the row is handed on.
                    short koo = ((short)(global::A.XP.Y(7808)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Like the handler above, except that no TH.Y call here writes EP.Y(7333). EP.Y(8636) is
        /// still emptied, and EP.Y(8649) is still clamped.
        /// </summary>
        private void menu_section_typ12_Click(object sender, System.EventArgs e)
        {
            // Both guards must pass before any row is built.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7812)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7816)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7820))));
                    // Field EP.Y(8636) is written as an empty string. Field EP.Y(7333) is not
                    // written in this handler.
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7832), it is replaced by the value from XP.Y(7836).
                    int by = (@bgv((global::A.XP.Y(7824) != 0)) + global::A.XP.Y(7828));
                    if ((by > global::A.XP.Y(7832)))
                    {
                        by = global::A.XP.Y(7836);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7840))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7844))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7848))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7852))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // Both coordinates get the same reset value.
                    short koo = ((short)(global::A.XP.Y(7856)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same layout as the handler above: EP.Y(7333) is not written, and only its constants
        /// differ.
        /// </summary>
        private void menu_section_typ13_Click(object sender, System.EventArgs e)
        {
            // Both guards must pass before any row is built.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7860)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7864)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7868))));
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7880), it is replaced by the value from XP.Y(7884).
                    int by = (@bgv((global::A.XP.Y(7872) != 0)) + global::A.XP.Y(7876));
                    if ((by > global::A.XP.Y(7880)))
                    {
                        by = global::A.XP.Y(7884);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7888))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7892))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7896))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7900))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // The coordinates are reset after the row is handed on.
                    short koo = ((short)(global::A.XP.Y(7904)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Same layout as the two handlers above, with its own constants. EP.Y(7333) is not
        /// written.
        /// </summary>
        private void menu_section_typ14_Click(object sender, System.EventArgs e)
        {
            // Both guards must pass before any row is built.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7908)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7912)))
                {
                    System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                    string kennung = @CH.Y().ToString();
                    @WH.Y(row);
                    @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                    @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                    @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                    @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7916))));
                    @TH.Y(row, global::A.EP.Y(8636), "");
                    // If the sum exceeds XP.Y(7928), it is replaced by the value from XP.Y(7932).
                    int by = (@bgv((global::A.XP.Y(7920) != 0)) + global::A.XP.Y(7924));
                    if ((by > global::A.XP.Y(7928)))
                    {
                        by = global::A.XP.Y(7932);
                    }
                    @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                    // The width is a per-handler constant.
                    @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7936))));
                    @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7940))));
                    @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(7944))))))));
                    @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(7948))).ToString());
                    @TH.Y(row, global::A.EP.Y(8530), kennung);
                    @LH.Y(row);
                    this.Y(row);
                    // Both coordinates get the same reset value.
                    short koo = ((short)(global::A.XP.Y(7952)));
                    this.klick_koo_y = koo;
                    this.klick_koo_x = koo;
                }
            }
        }
        
        /// <summary>
        /// Collects text first and builds a row only if XH.Y returns false for that text. That row
        /// has the same layout as the handler above, plus the text stored under key EP.Y(8813).
        /// </summary>
        private void menu_section_eingabe_Click(object sender, System.EventArgs e)
        {
            // Both guards run before the text is requested, so a failed guard skips the input step
            // as well.
            if ((@BH.Y(this.biso_tab_parcours) > global::A.XP.Y(7956)))
            {
                if ((@QH.Y(this.biso_tab_parcours) > global::A.XP.Y(7960)))
                {
                    // Cleared first, so that text left from an earlier call cannot be taken as
                    // this call's input.
                    global::A.C.inputboxinhalt = "";
                    A eingabeDialog = new A();
                    // position is passed by ref to WS.Y, which could change it. For that reason it
                    // is fetched again from ZS.Y before JS.Y reads it.
                    System.Drawing.Point position = @ZS.Y(this);
                    // posX is WS.Y's result plus a constant offset.
                    int posX = (@WS.Y(ref position) + global::A.XP.Y(7964));
                    position = @ZS.Y(this);
                    // OS.Y receives the new A object and a point built from posX and from JS.Y's
                    // result plus a second offset.
                    @OS.Y(eingabeDialog, new System.Drawing.Point(posX, (@JS.Y(ref position) + global::A.XP.Y(7968))));
                    // C.inputboxinhalt is read only after NI.Y has returned for the A object.
                    System.Windows.Forms.DialogResult ergebnis = global::A.NI.Y(eingabeDialog);
                    // If XH.Y returns true for the text, nothing is written and the click
                    // coordinates keep their values.
                    if ((@XH.Y(global::A.C.inputboxinhalt) == false))
                    {
                        // The text is copied to a local before the row is built. It is written
                        // under key EP.Y(8813), which only this handler sets.
                        string eingabe = global::A.C.inputboxinhalt;
                        System.Data.DataRowView row = ((System.Data.DataRowView)(@SH.Y(this.biso_tab_element)));
                        string kennung = @CH.Y().ToString();
                        @WH.Y(row);
                        @TH.Y(row, global::A.EP.Y(7771), @OQ.Y(global::A.C.cgw, this.biso_tab_parcours, global::A.EP.Y(7771)));
                        @TH.Y(row, global::A.EP.Y(8551), ((object)(this.klick_koo_x)));
                        @TH.Y(row, global::A.EP.Y(8578), ((object)(this.klick_koo_y)));
                        @TH.Y(row, global::A.EP.Y(8605), ((object)(global::A.XP.Y(7972))));
                        @TH.Y(row, global::A.EP.Y(8636), "");
                        // If the sum exceeds XP.Y(7984), it is replaced by the value from
                        // XP.Y(7988).
                        int by = (@bgv((global::A.XP.Y(7976) != 0)) + global::A.XP.Y(7980));
                        if ((by > global::A.XP.Y(7984)))
                        {
                            by = global::A.XP.Y(7988);
                        }
                        @TH.Y(row, global::A.EP.Y(8649), ((object)(by)));
                        @TH.Y(row, global::A.EP.Y(8745), ((object)(global::A.XP.Y(7992))));
                        @TH.Y(row, global::A.EP.Y(7599), ((object)(global::A.XP.Y(7996))));
                        @TH.Y(row, global::A.EP.Y(8765), ((object)(XL.Y(((object)((E)((short)global::A.XP.Y(8000))))))));
                        @TH.Y(row, global::A.EP.Y(8792), ((E)((short)global::A.XP.Y(8004))).ToString());
                        // The entered text goes in as is, after the E fields and before the
                        // EP.Y(8530) string.
                        @TH.Y(row, global::A.EP.Y(8813), eingabe);
                        @TH.Y(row, global::A.EP.Y(8530), kennung);
                        // The row is handed on only after the text field is set.
                        @LH.Y(row);
                        this.Y(row);
                        // The coordinates are reset only when a row was built from non-rejected
                        // text.
                        short koo = ((short)(global::A.XP.Y(8008)));
                        this.klick_koo_y = koo;
                        this.klick_koo_x = koo;
                    }
                }
            }
        }
    }
}
