/*
 * Creates the caption and value controls for each kind of field and for the header row, and wires
 * their events to the scroll box and to the parent. In two columns a caption goes into the left
 * panel and its value into the right; in one column both go into the right panel, caption above
 * value. Each add method adds its caption before its value, which keeps the panels paired by
 * index. Value controls are named val plus the field index, joined columns valdb plus the column
 * index, and virtual fields by their own name; getFieldId and the loops in the other parts find
 * them again by these names.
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
        /// Adds the header row: a bold caption and a value label describing either the shape's UID
        /// or, when there is no shape, the number of selected shapes. In two columns the caption
        /// goes left and the number right. In one column both go right, with the caption carrying
        /// the full text and the value label left empty.
        /// </summary>
        internal void addHeader()
        {
            Label     lbl ;
            Label     lblV ;
            // bool0 is true in statistics mode, where oShape is null.
            bool bool0 = !(oShape != null );

            lbl = new Label();

            if (bool0)
                lbl.Name = "lblGIS_SELECTED";
            else
                lbl.Name = "lblGIS_UID";

            lbl.Top  = 6;
            lbl.Font = new Font(lbl.Font.Name, lbl.Font.Size, FontStyle.Bold);

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                lbl.AutoSize  = true;
                lbl.TextAlign = ContentAlignment.MiddleLeft;

                if (bool0)
                    lbl.Text =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_COUNT );
                else
                    lbl.Text =  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_UID );

                oPanelLeft.Controls.Add(lbl);
            }
            else
            {
                lbl.AutoSize  = false;
                lbl.TextAlign = ContentAlignment.BottomLeft;
                lbl.Text      = getHeaderCaption(bool0);
                oPanelRight.Controls.Add(lbl);
            }


            // Right-to-left anchors the header to the right edge, and its TextAlign becomes
            // BottomLeft here even in the two-column layout.
            if ( this.RightToLeft == RightToLeft.Yes)
            {
                lbl.Anchor   = AnchorStyles.Top |
                               AnchorStyles.Right;
                lbl.TextAlign = ContentAlignment.BottomLeft;
            }
            else
            {
                lbl.Anchor   = AnchorStyles.Top |
                               AnchorStyles.Left;
            }

            // Only mouse-down is wired on the header caption, which lets it open the right-click
            // menu.
            lbl.MouseDown   += new MouseEventHandler(doLabelMouseDown);

            lblV = new Label();

            if (bool0)
                lblV.Name = "GIS_SELECTED";
            else
                lblV.Name = "GIS_UID";


            // The value label is added after the caption, so it takes index 0 of the right panel
            // in two columns and index 1 in one column.
            oPanelRight.Controls.Add(lblV);

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                if (bool0)
                    lblV.Text = LorlaRel.RTL.__Global.IntToStr(oLayer.SelectedList.Count);
                else
                    lblV.Text = LorlaRel.RTL.__Global.IntToStr(oShape.Uid);

                lblV.AutoSize = true;
                lblV.Font = new Font(lblV.Font.Name, lblV.Font.Size, FontStyle.Bold);
            }
            else
            {
                lblV.Text = "";
            }

            if (this.RightToLeft == RightToLeft.Yes)
                lblV.Anchor = AnchorStyles.Top |
                                 AnchorStyles.Right;
            else
                lblV.Anchor = AnchorStyles.Top |
                                 AnchorStyles.Left;

            lblV.Top = 6;
        }

        /// <summary>
        /// Produces the header text. In two columns it is just the number; in one column it is the
        /// caption and number joined by " : ", with the number first when right-to-left.
        /// getClickedFieldName matches these forms, and _stat selects the selected count rather
        /// than the UID.
        /// </summary>
        internal String getHeaderCaption(bool _stat)
        {
            String result ;

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                if (_stat)
                    result = LorlaRel.RTL.__Global.IntToStr(oLayer.SelectedList.Count);
                else
                    result = LorlaRel.RTL.__Global.IntToStr(oShape.Uid);
            }
            else if (this.RightToLeft == RightToLeft.Yes)
            {
                if (_stat)
                    result = LorlaRel.RTL.__Global.Format("%s : %s", new object[] {
                                             LorlaRel.RTL.__Global.IntToStr(oLayer.SelectedList.Count),
                                             LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_COUNT)
                                            });
                else
                    result = LorlaRel.RTL.__Global.Format("%s : %s", new object[] {
                                             LorlaRel.RTL.__Global.IntToStr(oShape.Uid),
                                             LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_UID)
                                            });
            }
            else
            {
                if (_stat)
                    result = LorlaRel.RTL.__Global.Format("%s : %s", new object[] {
                                             LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_COUNT),
                                             LorlaRel.RTL.__Global.IntToStr(oLayer.SelectedList.Count)
                                            });
                else
                    result = LorlaRel.RTL.__Global.Format("%s : %s", new object[] {
                                             LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTRIBUTES_DLG_UID),
                                             LorlaRel.RTL.__Global.IntToStr(oShape.Uid)
                                            });
            }

            return result;
        }

        /// <summary>
        /// Rewrites index 0 of the right panel: the number label in two columns, or the full
        /// caption in one column, matching what getHeaderCaption returns for each layout.
        /// </summary>
        internal void setHeader()
        {
            bool bool0;
            Label lblV;

            bool0 = !(oShape != null);

            lblV = ( oPanelRight.Controls[0] as Label );
            lblV.Text = getHeaderCaption(bool0);
        }

        /// <summary>
        /// Adds a caption named lbl plus the field index, using the rule caption when it is not
        /// empty and NewName otherwise. Its mouse handlers let it open the right-click menu and
        /// forward events to the parent.
        /// </summary>
        internal Label addLabel(int _fld_no, DRAROVEL_FieldInfo _fld, DRAROVEL_FieldRule _rule)
        {
            Label lbl;

            lbl = new Label();
            lbl.Name = "lbl" + _fld_no.ToString();

            if ((_rule != null) &&
                (!LorlaRel.RTL.__Global.IsStringEmpty(_rule.Caption))
               )
            {
                lbl.Text = _rule.Caption;
            }
            else
            {
                lbl.Text = _fld.NewName;
            }
            lbl.Left = 6;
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
                lbl.Anchor = AnchorStyles.Top |
                                AnchorStyles.Right;
            else
                lbl.Anchor = AnchorStyles.Top |
                                AnchorStyles.Left;

            lbl.Click             += new EventHandler(doLabelClick);
            lbl.DoubleClick       += new EventHandler(doLabelDoubleClick);
            lbl.MouseDown         += new MouseEventHandler(doLabelMouseDown);
            lbl.MouseMove         += new MouseEventHandler(doLabelMouseMove);
            lbl.MouseUp           += new MouseEventHandler(doLabelMouseUp);

            return lbl;
        }

        /// <summary>
        /// Returns a fixed height of 40 pixels (20 doubled) for multi-line boxes; no PPI scaling is
        /// applied.
        /// </summary>
        internal int getMemoHeight()
        {
            int result = 20;

            result *= 2;
            return result;
        }

        /// <summary>
        /// Adds a caption and a text box that is always read-only, whatever the parent's setting.
        /// Only its click is forwarded; no change, focus or key handlers are attached.
        /// </summary>
        internal void addTextBoxStd(int _fld_no, DRAROVEL_FieldInfo _fld, DRAROVEL_FieldRule _rule,
                                    bool _multiline, ref int _order
                                   )
        {
            T_ScrollBox self = this;

            TextBox    txt;
            Label      lbl;

            txt          = new TextBox();
            txt.Name     = self.setFieldName(_fld_no);
            txt.ReadOnly = true;

            if (_multiline)
            {
                txt.Multiline = true;
                txt.WordWrap  = true;
            }

            lbl = self.addLabel(_fld_no, _fld, _rule);

            // In two columns the box stops sizing itself and is made at least as tall as its
            // caption, so the caption and value rows line up.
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

            // Left is 0 in two columns because the right panel starts at the splitter, and 6 in
            // one column to match the caption indent.
            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
                txt.Left = 0;
            else
                txt.Left = 6;

            if (txt.Multiline)
            {
                txt.Height     = self.getMemoHeight();
                txt.ScrollBars = ScrollBars.Vertical;
            }

            // A read-only parent shows the values without borders.
            if (((DRAROVEL_ControlAttributes)Parent).ReadOnly)
                txt.BorderStyle = BorderStyle.None;

            oPanelRight.Controls.Add(txt);

            txt.Click += new EventHandler(doValueClick);
        }

        /// <summary>
        /// Adds a text box whose read-only state follows the parent. When the box is editable,
        /// focus and text changes go to the parent's doControlEnter and doValueChanged and key
        /// events are forwarded. The click is forwarded in both cases.
        /// </summary>
        internal void addTextBox(int _fld_no, DRAROVEL_FieldInfo _fld, DRAROVEL_FieldRule _rule,
                                 bool _multiline, ref int _order
                                )
        {
            // Parent must be a DRAROVEL_ControlAttributes. A T_ScrollBox placed under any other parent
            // makes these add methods fail.
            DRAROVEL_ControlAttributes parent = (Parent as DRAROVEL_ControlAttributes);

            TextBox    txt;
            Label      lbl;

            txt          = new TextBox();
            txt.Name     = setFieldName(_fld_no);
            txt.ReadOnly = parent.ReadOnly;

            if (_multiline)
            {
                txt.Multiline = true;
                txt.WordWrap  = true;
            }

            lbl = addLabel(_fld_no, _fld, _rule);

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                txt.AutoSize = false;
                if (lbl.Height > txt.Height)
                    txt.Height = lbl.Height;
            }

            txt.Anchor   = AnchorStyles.Top |
                           AnchorStyles.Left |
                           AnchorStyles.Right;

            if (txt.Multiline)
            {
                txt.Height     = getMemoHeight();
                txt.ScrollBars = ScrollBars.Vertical;
            }

            if (!parent.ReadOnly)
            {
                txt.GotFocus    += new EventHandler(parent.doControlEnter);
                txt.TextChanged += new EventHandler(parent.doValueChanged);
            }

            txt.Click += new EventHandler(doValueClick);

            if (!txt.ReadOnly)
            {
                txt.KeyDown          += new KeyEventHandler(doValueKeyDown);
                txt.KeyPress         += new KeyPressEventHandler(doValueKeyPress);
                txt.KeyUp            += new KeyEventHandler(doValueKeyUp);
            }

            if (parent.ReadOnly)
                txt.BorderStyle = BorderStyle.None;

            oPanelRight.Controls.Add(txt);
        }


        /// <summary>
        /// Adds a drop-down list holding the rule's value items. The DropDownList style means only
        /// those items can be chosen, and setControlText and setControlValue select among them by
        /// exact string match. _rule must be non-null; InitiateFieldsForEditing only calls this in
        /// the rule branch.
        /// </summary>
        internal void addComboBox(int _fld_no, DRAROVEL_FieldInfo _fld, DRAROVEL_FieldRule _rule, ref int _order)
        {
            T_ScrollBox self = this;

            DRAROVEL_ControlAttributes parent = (Parent as DRAROVEL_ControlAttributes);

            ComboBox   cmb ;
            Label      lbl ;

            cmb = new ComboBox();
            cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb.FormattingEnabled = true;

            // A null item list leaves the combo box empty.
            var oValues = _rule.Values.Items;

            if (oValues != null)
            {
                foreach (var valID in oValues)
                {
                    cmb.Items.Add(valID);
                }
            }


            cmb.Name = self.setFieldName(_fld_no);
            lbl      = self.addLabel(_fld_no, _fld, _rule);

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                cmb.AutoSize = false;

                if (lbl.Height > cmb.Height)
                    cmb.Height = lbl.Height;
            }

            // A read-only parent disables the combo box, since ComboBox has no read-only flag.
            cmb.Enabled   = !(parent.ReadOnly);

            if (!parent.ReadOnly)
            {
                cmb.GotFocus         += new EventHandler(parent.doControlEnter);
                // SelectedIndexChanged is the change signal, so selecting an item from code, as
                // CancelChanges does, can also reach doValueChanged.
                cmb.SelectedIndexChanged += new EventHandler(parent.doValueChanged);
            }

            cmb.Anchor   = AnchorStyles.Top |
                           AnchorStyles.Left |
                           AnchorStyles.Right;

            oPanelRight.Controls.Add(cmb);
            cmb.Click += new EventHandler(doValueClick);

            if (!parent.ReadOnly)
            {
                cmb.KeyDown          += new KeyEventHandler(doValueKeyDown);
                cmb.KeyPress         += new KeyPressEventHandler(doValueKeyPress);
                cmb.KeyUp            += new KeyEventHandler(doValueKeyUp);
            }
        }

        /// <summary>
        /// Adds a date-time picker showing the current culture's short date pattern followed by its
        /// long time pattern, for example "M/d/yyyy h:mm:ss tt" under en-US.
        /// </summary>
        internal void addDateTime(int _fld_no, DRAROVEL_FieldInfo _fld, DRAROVEL_FieldRule _rule, ref int _order)
        {
            T_ScrollBox self = this;
            DRAROVEL_ControlAttributes parent = (DRAROVEL_ControlAttributes)Parent;

            DateTimePicker dat;
            Label       lbl ;
            System.Globalization.DateTimeFormatInfo dtf;

            dat        = new DateTimePicker();
            dat.Name   = self.setFieldName(_fld_no);
            dat.Format = DateTimePickerFormat.Custom;

            dtf = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            dat.CustomFormat = dtf.ShortDatePattern + " " + dtf.LongTimePattern;

            lbl        = self.addLabel(_fld_no, _fld, _rule);

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                dat.AutoSize = false;

                if (lbl.Height > dat.Height)
                    dat.Height = lbl.Height;
            }

            // As with the combo box, the picker is disabled rather than made read-only when the
            // parent is read-only.
            dat.Enabled = !(parent.ReadOnly);

            if (!parent.ReadOnly)
            {
                dat.GotFocus     += new EventHandler(parent.doControlEnter);
                dat.ValueChanged += new EventHandler(parent.doValueChanged);
            }

            dat.Anchor   = AnchorStyles.Top |
                           AnchorStyles.Left |
                           AnchorStyles.Right;

            oPanelRight.Controls.Add(dat);
            dat.Click += new EventHandler(doValueClick);

            if (!parent.ReadOnly)
            {
                dat.KeyDown      += new KeyEventHandler(doValueKeyDown);
                dat.KeyPress     += new KeyPressEventHandler(doValueKeyPress);
                dat.KeyUp        += new KeyEventHandler(doValueKeyUp);
            }
        }

        /// <summary>
        /// Adds a caption and a check box with empty text. The parent's doValueChanged is bound to
        /// Click, so setting Checked from code, as CancelChanges does, does not call it.
        /// </summary>
        internal void addCheckBox(int _fld_no, DRAROVEL_FieldInfo _fld, DRAROVEL_FieldRule _rule, ref int _order)
        {
            T_ScrollBox self = this;

            DRAROVEL_ControlAttributes parent   = (DRAROVEL_ControlAttributes)Parent;

            CheckBox   chk    ;

            self.addLabel(_fld_no, _fld, _rule);

            chk         = new CheckBox();
            chk.Enabled = !parent.ReadOnly;
            chk.Name    = self.setFieldName(_fld_no);
            chk.Text    = "";
            chk.UseVisualStyleBackColor = true;

            if (!parent.ReadOnly)
            {
                chk.GotFocus += new EventHandler(parent.doControlEnter);
                chk.Click    += new EventHandler(parent.doValueChanged);
            }

            oPanelRight.Controls.Add(chk);
            chk.Click += new EventHandler(doValueClick);

            if (!parent.ReadOnly)
            {
                chk.KeyDown          += new KeyEventHandler(doValueKeyDown);
                chk.KeyPress         += new KeyPressEventHandler(doValueKeyPress);
                chk.KeyUp            += new KeyEventHandler(doValueKeyUp);
            }
        }

        /// <summary>
        /// Matches only the exact, case-sensitive names GIS_AREA and GIS_LENGTH.
        /// </summary>
        internal bool isPredefined(String _fld_name)
        {
            bool result;

            if (
                (_fld_name == "GIS_AREA") ||
                (_fld_name == "GIS_LENGTH")
               )
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Adds a read-only caption and text box for a virtual field. The text box is named by the
        /// field itself rather than val plus an index; CancelChanges, UpdateLayer and
        /// validateFields use that name to tell it apart. The caption is named lbl plus the field
        /// and shows the bare field name.
        /// </summary>
        internal void addPredefined(string _field, ref int _order)
        {
            T_ScrollBox self = this;

            Label      lbl;
            TextBox    txt;


            lbl          = new Label();
            lbl.Name     = "lbl" + _field;
            lbl.Text     = _field;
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
                lbl.Anchor = AnchorStyles.Top |
                                AnchorStyles.Right;
            else
                lbl.Anchor = AnchorStyles.Top |
                                AnchorStyles.Left;


            lbl.Click             += new EventHandler(doLabelClick);
            lbl.DoubleClick       += new EventHandler(doLabelDoubleClick);
            lbl.MouseDown         += new MouseEventHandler(doLabelMouseDown);
            lbl.MouseMove         += new MouseEventHandler(doLabelMouseMove);
            lbl.MouseUp           += new MouseEventHandler(doLabelMouseUp);

            txt      = new TextBox();
            txt.Name = _field;

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                txt.AutoSize = false;

                if (lbl.Height > txt.Height)
                    txt.Height = lbl.Height;
            }

            txt.ReadOnly = true ;
            txt.Text     = "";
            txt.Anchor   = AnchorStyles.Top |
                            AnchorStyles.Left |
                            AnchorStyles.Right;

            if (((DRAROVEL_ControlAttributes)self.Parent).ReadOnly)
                txt.BorderStyle = BorderStyle.None;

            oPanelRight.Controls.Add(txt);

            txt.Click += new EventHandler(doValueClick);
        }

        /// <summary>
        /// Adds a read-only row for one column of the layer's join table. The text box is named
        /// valdb plus the column index, which getFieldId recognises while JoinNET is set. The
        /// caption shows the column name converted by ToJoinFieldName.
        /// </summary>
        internal void addJoinNET(int _fld_no, ref int _order)
        {
            String str = LorlaRel.RENNORIX.__Global.ToJoinFieldName(((System.Data.DataTable)oLayer.JoinNET)
                                 .Columns[_fld_no].ColumnName
                                );

            Label    lbl;
            TextBox  txt;

            lbl      = new Label();
            lbl.Name = "lbldb" + _fld_no.ToString();
            lbl.Text = str;
            lbl.Left = 6;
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

            lbl.Click             += new EventHandler(doLabelClick);
            lbl.DoubleClick       += new EventHandler(doLabelDoubleClick);
            lbl.MouseDown         += new MouseEventHandler(doLabelMouseDown);
            lbl.MouseMove         += new MouseEventHandler(doLabelMouseMove);
            lbl.MouseUp           += new MouseEventHandler(doLabelMouseUp);

            txt           = new TextBox();
            txt.Name      = "valdb" + _fld_no.ToString();
            txt.ReadOnly  = true;

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
            {
                txt.AutoSize = false;

                if (lbl.Height > txt.Height)
                    txt.Height = lbl.Height;
            }

            txt.Text      = "";
            txt.Anchor    = AnchorStyles.Top |
                            AnchorStyles.Left |
                            AnchorStyles.Right;

            if (eLayout == DRAROVEL_LayoutType.TwoColumns)
                txt.Left = 0;
            else
                txt.Left = 6;

            txt.Click += new EventHandler(doValueClick);

            oPanelRight.Controls.Add(txt);
        }
    }
}

#pragma warning restore 1591
