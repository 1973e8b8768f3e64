/*
 * Holds the state and helpers that the scroll box's other parts share, and builds its panel
 * structure. The constructor creates an inner panel holding a docked caption panel, a splitter and
 * a value panel, and the Initiate methods fill them. The helpers here map control names back to
 * field indexes, scale sizes by PPI and validate text against field types. The parent control is
 * used as a DRAROVEL_ControlAttributes throughout, supplying the layout, read-only and rule
 * settings.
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
        /// The layer whose fields are shown; set by the Initiate methods and cleared by
        /// ClearFields.
        /// </summary>
        internal DRAROVEL_LayerVector oLayer       ;
        internal String           oLayerName   ;
        /// <summary>
        /// The shape being shown or edited. It is null in statistics mode, which is how addHeader
        /// and the right-click menu tell the modes apart.
        /// </summary>
        internal DRAROVEL_Shape       oShape       ;
        /// <summary>
        /// Caption of the row last right-clicked, used by the modify and delete handlers; it is
        /// cleared on each mouse-down.
        /// </summary>
        internal String           oField       ;

        internal IGIS_Viewer      oViewer      ;
        internal DRAROVEL_LayoutType  eLayout      ;
        /// <summary>
        /// True after InitiateFieldsForViewing and false after the editing path; when true,
        /// UpdateLayout adds space at the bottom.
        /// </summary>
        internal bool             bReadOnly    ;
        /// <summary>
        /// Multiplier for the caption column width and the one-column base width.
        /// </summary>
        internal int              scaleFactor  ;
        /// <summary>
        /// Inner panel that UpdateLayout sizes and the scroll box scrolls over.
        /// </summary>
        internal Panel            oPanel       ;
        internal Panel            oPanelLeft   ;
        internal Panel            oPanelRight  ;
        internal Splitter         oSplitter    ;
        internal ContextMenuStrip oPopup       ;

        internal DRAROVEL_HelpEvent   pOnHelp      ;
        /// <summary>
        /// Pixels per inch used by apScale; 96 by default.
        /// </summary>
        internal int              iPPI         ;

        public IGIS_Viewer Viewer
        {
            get { return oViewer; }
        }

        public DRAROVEL_LayerVector Layer
        {
            get { return oLayer; }
        }

        public String LayerName
        {
            get { return oLayerName; }
        }

        public DRAROVEL_Shape Shape
        {
            get { return oShape; }
        }

        public DRAROVEL_LayoutType LayoutType
        {
            get { return eLayout; }
        }

        public int PPI
        {
            get { return iPPI; }
            set { iPPI = value; }
        }

        /// <summary>
        /// Scales a 96-PPI size to iPPI, rounding down: 10 at 144 PPI gives 15, and 5 at 120 PPI
        /// gives 6.
        /// </summary>
        internal int apScale(int _size)
        {
            int result = Convert.ToInt32(Math.Floor(_size * iPPI / 96d));
            return result;
        }

        /// <summary>
        /// Recovers the field index from a control name by dropping a three-letter prefix, so val12
        /// and lbl12 both give 12. While a join table is set, names starting with valdb drop five
        /// letters instead and set _join, so valdb3 gives column 3. A name whose remainder is not a
        /// number makes Convert.ToInt32 throw.
        /// </summary>
        internal int getFieldId(string _name, ref bool _join)
        {
            int result = 0 ;
            string str ;
            bool bool0 = false;


            if (!(bool0) && (oLayer.JoinNET != null))
            {
              if (_name.Length >= 5)
                str = _name.Substring(0, 5);
              else
                str = _name;


              if (str == "valdb")
                bool0 = true;
            }

            if (!(bool0))
                result = Convert.ToInt32(_name.Substring(3));
            else
                result = Convert.ToInt32(_name.Substring(5));

            _join = bool0;
            return result;
        }

        /// <summary>
        /// Returns the layer field name for a control name. When the index refers to a join column,
        /// the result is the column name from the join table.
        /// </summary>
        internal String getFieldName(String _name)
        {
            int int0;
            bool bool0 = false;
            String result = "";

            int0 = getFieldId(_name, ref bool0);
            if (!(bool0))
                result = oLayer.FieldInfo(int0).NewName;

            else if ((bool0) && (oLayer.JoinNET != null))
                result = ((System.Data.DataTable)oLayer.JoinNET).Columns[int0].ColumnName;

            return result;
        }

        /// <summary>
        /// Returns the rule's ValueFormat for the control's field. It returns an empty string when
        /// the field has no rule or any step throws, such as for a name without a numeric index.
        /// </summary>
        internal String getFieldFormat(String _name)
        {
            int int0;
            bool bool0 = false;
            String result = "";

            try
            {
                int0 = getFieldId(_name, ref bool0);

                if (oLayer.FieldInfo(int0).Rules != null)
                    result = ((DRAROVEL_FieldRule)oLayer.FieldInfo(int0).Rules).ValueFormat;
            }
            catch (Exception)
            { }

            return result;
        }

        /// <summary>
        /// For example, 12 gives val12, the form getFieldId reads back.
        /// </summary>
        internal String setFieldName(int _index)
        {
            String result = "val" + _index.ToString();
            return result;
        }

        /// <summary>
        /// Returns whether _value can be stored in the field's type. When a conversion throws, the
        /// exception is caught and _msg is set to the type's message with the field name filled in.
        /// </summary>
        internal bool checkValue(DRAROVEL_FieldInfo _info, String _value,
                                 DRAROVEL_FieldValueCheckMode _mode, ref String _msg
                                )
        {
            Object o0;
            Object o1;
            long   int64_0 ;
            String str0    ;

            bool bool0 = false;

            char char0;

            try
            {
                switch (_info.FieldType)
                {
                    case DRAROVEL_FieldType.String:
                        bool0 = true;
                        break;

                    case DRAROVEL_FieldType.Number:

                        // Empty text passes for Number and Float; UpdateLayer stores it as DBNull.
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(_value))
                        {
                            o0 = LorlaRel.RTL.__Global.DotStrToFloat(_value);
                            o1 = (double)o0;

                            // With no decimals, a fractional value such as 2.5 reaches Abort.
                            // Whole values are converted to Int64 or Int32 only as a check; the
                            // result is not kept.
                            if (_info.NewDecimal == 0)
                            {
                                if (LorlaRel.RTL.__Global.Frac(LorlaRel.RTL.__Global.VarToDouble(o1)) != 0)
                                    LorlaRel.RTL.__Global.Abort();

                                int64_0 = LorlaRel.RTL.__Global.VarToInt64(o0);

                                if (LorlaRel.RTL.__Global.Abs(int64_0) > LorlaRel.RTL.__Global.Abs(int.MaxValue))
                                {
                                    o1 = int64_0;
                                }
                                else
                                {
                                    o1 = LorlaRel.RTL.__Global.VarToInt32(o0);
                                }
                            }
                        }

                        bool0 = true;
                        break;

                    case DRAROVEL_FieldType.Float:

                        if (!LorlaRel.RTL.__Global.IsStringEmpty(_value))
                        {
                            o0 = LorlaRel.RTL.__Global.DotStrToFloat(_value);
                            o0 = (double)o0;
                        }

                        bool0 = true;
                        break;

                    case DRAROVEL_FieldType.Boolean:

                        // A Boolean passes when its first character, upper-cased, is T, 1, Y, F, 0
                        // or N, so "yes" and "false" pass. "x" or empty text fails without an
                        // exception, which leaves _msg unchanged.
                        if ((_value != null) && (_value.Length >= 1))
                        {
                            char0 = LorlaRel.RTL.__Global.UpCase(_value[0]);

                            if (((char0 == 'T')) || ((char0 == '1')) || ((char0 == 'Y')))
                            {
                                bool0 = true;
                            }
                            else if (((char0 == 'F')) || ((char0 == '0')) || ((char0 == 'N')))
                            {
                                bool0 = true;
                            }
                        }

                        break;

                    case DRAROVEL_FieldType.Date:
                        // Date type code 7 is used for the conversion here and in InitiateStatistics.
                        // A string that cannot be converted throws and yields the invalid-date
                        // message.
                        o0 = LorlaRel.RTL.__Global.VarAsType(_value, 7);
                        bool0 = true;
                        break;
                }
            }
            catch (Exception)
            {
                switch (_info.FieldType)
                {
                    case DRAROVEL_FieldType.Number:
                        str0 = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTR_INVALID_FLOAT);
                        break;

                    case DRAROVEL_FieldType.Float:

                        str0 = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTR_INVALID_NUMERIC);
                        break;

                    case DRAROVEL_FieldType.Boolean:
                        str0 = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTR_INVALID_LOGICAL);
                        break;

                    case DRAROVEL_FieldType.Date:
                        str0 = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTR_INVALID_DATE);
                        break;

                    default:
                        str0 = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ATTR_INVALID_ALPHANUM);
                        break;
                }

                _msg = LorlaRel.RTL.__Global.Format(str0, new object[] { _info.NewName });
            }


            return bool0;
        }

        /// <summary>
        /// Parent is set first so its right-to-left setting can be copied before the children are
        /// built.
        /// </summary>
        public T_ScrollBox(Control _parent)
        {
            Anchor      = AnchorStyles.Top |
                          AnchorStyles.Left |
                          AnchorStyles.Right
                          ;
            AutoScroll  = true;
            BorderStyle = BorderStyle.None;
            Parent      = _parent;

            if (Parent != null)
                RightToLeft = Parent.RightToLeft;

            iPPI        = 96;

            oPanel = new Panel();
            oPanel.Parent      = this;
            oPanel.BorderStyle = BorderStyle.None;
            oPanel.Size        = new Size(200, 200);
            oPanel.Left        = 0;
            oPanel.Top         = 0;

            oSplitter = new Splitter();
            oSplitter.Parent  = oPanel;

            if (oSplitter.RightToLeft == RightToLeft.Yes)
                oSplitter.Dock = DockStyle.Right;
            else
                oSplitter.Dock = DockStyle.Left;

            oSplitter.SplitPosition   = 30;
            oSplitter.SplitterMoved  += new SplitterEventHandler(doSplitterMoved);


            oPanelLeft          = new Panel();


            if (RightToLeft == RightToLeft.Yes)
                oPanelLeft.Dock = DockStyle.Right;
            else
                oPanelLeft.Dock = DockStyle.Left;

            oPanelLeft.MouseDown  += new MouseEventHandler(doLabelMouseDown);

            oPanelRight         = new Panel();
            oPanelRight.Width   = 100;
            oPanelRight.Dock    = DockStyle.Fill;

            // WinForms docks children from the last added backwards. The left panel and splitter
            // therefore claim their edges before the fill panel takes the rest; in another order
            // the fill panel would cover them.
            oPanel.Controls.Add(oPanelRight);
            oPanel.Controls.Add(oSplitter);
            oPanel.Controls.Add(oPanelLeft);

            oPopup = new ContextMenuStrip();

            // The box stays hidden until the parent shows it. Double buffering reduces flicker
            // while many child controls are moved.
            Visible = false;
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            // Two columns is the default until an Initiate call copies the parent's LayoutType.
            eLayout    = DRAROVEL_LayoutType.TwoColumns;
            bReadOnly  = false;
            oLayer     = null;
            oShape     = null;
            scaleFactor = 1;
            pOnHelp    = null;
        }


        /// <summary>
        /// Validates every editable value control and returns false when any of them fails. Every
        /// control is checked so each gets its colour, but _msg keeps only the first message.
        /// Captions, virtual fields, read-only fields and check boxes are not validated.
        /// </summary>
        internal bool validateFields(ref String _msg)
        {
            int i;
            Control cntrl;

            DRAROVEL_FieldInfo      fld;
            String              strMsg = null;
            bool                bool1  = false;

            bool bool0   = true;
            _msg = "";


            for (i = 0; i <= oPanelRight.Controls.Count - 1;  i++)
            {
                cntrl = oPanelRight.Controls[i];

                if (cntrl is Label)
                {}
                else if ((cntrl.Name == "GIS_AREA") ||
                         (cntrl.Name == "GIS_LENGTH")
                        )
                { }
                else
                {
                    fld = oLayer.FieldInfo(getFieldId(cntrl.Name, ref bool1));

                    if (fld.ReadOnly)
                        continue;

                    if (cntrl is TextBox)
                    {
                        if (!validateTextBox(cntrl as TextBox, DRAROVEL_FieldValueCheckMode.Both, ref strMsg))
                        {
                            bool0 = false;
                            if (LorlaRel.RTL.__Global.IsStringEmpty(_msg))
                                _msg = strMsg;
                        }
                    }
                    else if (cntrl is ComboBox)
                    {
                        if (!validateTextBox(cntrl as ComboBox, DRAROVEL_FieldValueCheckMode.Both, ref strMsg))
                        {
                            bool0 = false;
                            if (LorlaRel.RTL.__Global.IsStringEmpty(_msg))
                                _msg = strMsg;
                        }
                    }
                    else if (cntrl is DateTimePicker)
                    {
                        if (!validateTextBox(cntrl as DateTimePicker, DRAROVEL_FieldValueCheckMode.Both, ref strMsg))
                        {
                            bool0 = false;
                            if (LorlaRel.RTL.__Global.IsStringEmpty(_msg))
                                _msg = strMsg;
                        }
                    }
                }
            }

            return bool0;
        }
    }
}

#pragma warning restore 1591
