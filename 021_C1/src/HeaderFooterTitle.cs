/*
 * Draws a header or footer title through the owning chart's visual effect presets whenever one of
 * them is enabled. The preset key comes from the title's style name: "Header" when that name
 * starts with Header, "Footer" otherwise, and the text preset key adds ".Text". Each of the two
 * presets, background and text, is drawn through the effects only when it is enabled. Otherwise
 * that part uses the plain chart style. When neither preset is enabled, or the owner is not a
 * C1Chart, base.Draw does the work.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Printing;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using C1.Util.Styles;

// Header/footer title that draws its shaded background and its text through
// the chart's visual effects when these are enabled for the title.
internal class HeaderFooterTitle : baseChartTitle
{
    public HeaderFooterTitle( baseChartStyle style, iChartRect obj, C1.Win.C1ChartBase.CompassEnum compass ) : base( style, obj, compass )
    {
    }

    public override void Draw( Graphics dc, Rectangle rc ) 
    {
        C1Chart c1chart = m_owner as C1Chart;
        if( c1chart == null )
        {
            base.Draw( dc, rc );
            return;
        }

        // The drawing area comes from the title's own location and size rather than from rc; when
        // it has no width or height, nothing at all is drawn.
        Rectangle rect = new Rectangle( m_location, m_size );
        string styleKey = StyleReference.GetStyleName().StartsWith( "Header" ) ? "Header" : "Footer";
        if( rect.Width > 0 && rect.Height > 0 )
        {
            EffectPreset itStyle = c1chart.VisualEffectsData2.GetPreset(styleKey);
            string textStyleKey = styleKey + ".Text";
            EffectPreset itTextStyle = c1chart.VisualEffectsData2.GetPreset( textStyleKey );
            bool IsStyleOn = ( itStyle != null && itStyle.Enabled );
            bool IsTextOn = (itTextStyle != null && itTextStyle.Enabled );

            if ( IsStyleOn || IsTextOn )
            {
                if (IsStyleOn)
                {
                    // The effect background is painted only for an opaque style, so a transparent
                    // title keeps whatever lies beneath it.
                    if (StyleReference.Opaque)
                    {
                        c1chart.VisualEffectsData2.DrawPreset(dc, StyleReference.BackColor, rect, styleKey);
                    }
                }
                else
                {
                    // Draw the background with the title's chart style.
                    m_ChartStyle.Draw(dc, rect, "", null);
                }

                if (IsTextOn)
                {
                    // Any image is drawn before the text so that the text ends up on top of it.
                    if (m_ChartStyle.Image != null)
                    {
                        m_ChartStyle.DrawContent(dc, rect, "", m_ChartStyle.Image);
                    }
                    if (Text.Length > 0)
                    {
                        StringFormat strFmt = m_ChartStyle.GetStyleNode().CreateStringFormat(Text, dc, StyleReference.Font);
                        C1.Util.Styles.RotationEnum rotation = m_ChartStyle.TextRotation;

                        // Unrotated text goes straight into rect, and the return skips the shared
                        // draw call below.
                        if (rotation == C1.Util.Styles.RotationEnum.Rotate0)
                        {
                            c1chart.VisualEffectsData2.DrawTextPreset(dc, Text, StyleReference.Font, StyleReference.ForeColor, rect, textStyleKey, strFmt, 0);
                            return;
                        }

                        #region Rotated Text

                        // For 90 and 270 degrees the box swaps width and height around the same
                        // centre: a 200x40 rect at the origin has centre (100,20) and becomes a
                        // 40x200 box at (80,-80).
                        RectangleF rf = rect;

                        PointF pt = new PointF(	rf.X + 0.5f*rf.Width, 
                                                rf.Y + 0.5f*rf.Height);

                        float angle = 0;

                        switch (rotation)
                        {
                            case C1.Util.Styles.RotationEnum.Rotate90:
                                angle = 90;
                                rf.Width = rect.Height;
                                rf.X = pt.X - rf.Width / 2;
                                rf.Height = rect.Width;
                                rf.Y = pt.Y - rf.Height / 2;
                                // When the format requests vertical text direction, the box is
                                // nudged by a few pixels.
                                if ((strFmt.FormatFlags & StringFormatFlags.DirectionVertical) == StringFormatFlags.DirectionVertical)
                                {
                                    rf.Y += 2;
                                }
                                break;
                            // A half turn keeps the box's original size and position.
                            case C1.Util.Styles.RotationEnum.Rotate180:
                                angle = 180;
                                if ((strFmt.FormatFlags & StringFormatFlags.DirectionVertical) == StringFormatFlags.DirectionVertical)
                                {
                                    rf.X -= 3;
                                }
                                break;
                            case C1.Util.Styles.RotationEnum.Rotate270:
                                angle = 270;
                                rf.Width = rect.Height;
                                rf.X = pt.X - rf.Width / 2;
                                rf.Height = rect.Width;
                                rf.Y = pt.Y - rf.Height / 2;
                                if ((strFmt.FormatFlags & StringFormatFlags.DirectionVertical) == StringFormatFlags.DirectionVertical)
                                {
                                    rf.X -= 1;
                                    rf.Y += 1;
                                }
                                break;
                        }

                        c1chart.VisualEffectsData2.DrawTextPreset(dc, Text, StyleReference.Font, StyleReference.ForeColor, rf, textStyleKey, strFmt, angle);
                        #endregion

                    }
                }
                else
                {
                    // With the background preset on but the text preset off, the content is drawn
                    // the ordinary way inside rc.
                    DrawContentOnly(dc, rc);
                }
                // The return prevents base.Draw from painting the title a second time.
                return;
            }
            base.Draw(dc, rc);
        }
    } // End of Draw		
}
