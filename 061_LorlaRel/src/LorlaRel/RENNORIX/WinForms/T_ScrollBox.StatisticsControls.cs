/*
 * Creates the caption and read-only value box for one statistic of one field, as
 * InitiateStatistics needs on its first pass. The names combine the statistic and the field index,
 * so the boxes can be found again through setFieldNameStat when the statistics are refreshed.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
    internal partial class T_ScrollBox : Panel
    {
        /// <summary>
        /// Adds a caption named lbl plus the statistic plus the field index. Its text fills NewName
        /// into the template for avg, min, max or sum; any other statistic leaves the text empty.
        /// It goes to the left panel in two columns and to the right panel otherwise, with the same
        /// mouse handlers as field captions.
        /// </summary>
        internal Label addLabelStat(int _fld_no, DRAROVEL_FieldInfo _fld, String _func)
        {
            Label      lbl;


            lbl      = new Label();
            lbl.Name = "lbl" + _func + _fld_no.ToString();

            if (_func == "avg")
                lbl.Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_AVG, new object[] { _fld.NewName });
            else if (_func == "min")
                lbl.Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_MIN, new object[] { _fld.NewName });
            else if (_func == "max")
                lbl.Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_MAX, new object[] { _fld.NewName });
            else if (_func == "sum")
                lbl.Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_SUM, new object[] { _fld.NewName });

            lbl.Left     = 6;
            lbl.AutoSize = true;

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                lbl.TextAlign = ContentAlignment.MiddleLeft;
                oPanelLeft.Controls.Add(lbl);
            }
            else
            {
                lbl.TextAlign = ContentAlignment.BottomLeft;
                oPanelRight.Controls.Add(lbl);
            }

            if (this.RightToLeft == RightToLeft.Yes)
                lbl.Anchor   = AnchorStyles.Top |
                                  AnchorStyles.Right;
            else
                lbl.Anchor   = AnchorStyles.Top |
                                  AnchorStyles.Left;

            lbl.Click             += new EventHandler(doLabelClick);
            lbl.DoubleClick       += new EventHandler(doLabelDoubleClick);
            lbl.MouseDown         += new MouseEventHandler(doLabelMouseDown);
            lbl.MouseMove         += new MouseEventHandler(doLabelMouseMove);
            lbl.MouseUp           += new MouseEventHandler(doLabelMouseUp);

            return lbl;
        }


        /// <summary>
        /// For example, index 3 with "avg" gives valavg3, the name getStatTextBox looks for.
        /// </summary>
        internal String setFieldNameStat(int _index, String _func)
        {
            String result = "val" + _func + LorlaRel.RTL.__Global.IntToStr(_index);
            return result;
        }

        /// <summary>
        /// The caption is added before the box to keep the panels paired by index. The box is
        /// read-only, borderless when the parent is read-only, and forwards only its click.
        /// </summary>
        internal TextBox addTextBoxStat(int _fld_no, DRAROVEL_FieldInfo _fld, String _func, ref int _order)
        {
            TextBox    txt;
            Label      lbl ;

            T_ScrollBox self = this;

            txt      = new TextBox();
            txt.Name = self.setFieldNameStat(_fld_no, _func);
            txt.ReadOnly = true;

            lbl = self.addLabelStat(_fld_no, _fld, _func);

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                txt.AutoSize = false;

                if (lbl.Height > txt.Height)
                    txt.Height = lbl.Height;
            }

            txt.Text     = "";
            txt.Anchor   = AnchorStyles.Top |
                           AnchorStyles.Left |
                           AnchorStyles.Right;

            if (((DRAROVEL_ControlAttributes)self.Parent).ReadOnly)
                txt.BorderStyle = BorderStyle.None;

            oPanelRight.Controls.Add(txt);

            txt.Click += new EventHandler(doValueClick);


            return txt;
        }
    }
}
#pragma warning restore 1591
