/*
 * A modal dialog in which the user picks a field from a list and, optionally, a numeric scale
 * factor with its unit. initForm sizes and titles the form. initControls builds the controls from
 * the top down, advancing a running vertical offset after each row and scaling every offset
 * through ppiFix. Callers fill both lists with FillFields and FillUnits, then call Execute, which
 * shows the form modally and returns the DialogResult; the chosen values are read afterwards from
 * the public controls. The nested MetaClass lets the form be created through a shared singleton
 * instead of calling its constructors directly.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace LorlaRel.RENNORIX.WinForms
{
    public class DRAROVEL_ControlFieldFactor : DRAROVEL_ModalForm
    {
        public System.Windows.Forms.ComboBox cmbFields;
        public System.Windows.Forms.Label lblFields;
        public System.Windows.Forms.Label lblFactor;
        public System.Windows.Forms.Label lblUnits;
        public System.Windows.Forms.TextBox edtFactor;
        /// <summary>
        /// Validator attached to edtFactor in initControls; the field stays null until initControls
        /// has run.
        /// </summary>
        public IGIS_ValueValidator vvedtFactor;
        public System.Windows.Forms.ComboBox cmbUnits;

        #region Controls' Generator
        /// <summary>
        /// Sets the client area to 280 by 150 logical pixels scaled by ppiFix, makes the OK button
        /// the initially active control and takes the caption from the resource table.
        /// </summary>
        override protected internal void initForm()
        {
            DRAROVEL_ControlFieldFactor self = this;

                self.ClientSize = new System.Drawing.Size(
                self.ppiFix(280), self.ppiFix(150));
            self.ActiveControl = this.btnOK;
            self.Name = "DRAROVEL_ControlFieldFactor";
            Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR);
        }

        /// <summary>
        /// Creates the six dialog controls and adds them to the form. It then positions them row by
        /// row: the field label, the field combo, the factor and units labels side by side, and
        /// finally the factor edit beside the units combo.
        /// </summary>
        override protected internal void initControls()
        {
            DRAROVEL_ControlFieldFactor self = this;

            lblFields = new System.Windows.Forms.Label();
            lblFactor = new System.Windows.Forms.Label();
            lblUnits = new System.Windows.Forms.Label();
            cmbFields = new System.Windows.Forms.ComboBox();
            edtFactor = new System.Windows.Forms.TextBox();
            cmbUnits = new System.Windows.Forms.ComboBox();
            self.Controls.Add(lblFields);
            self.Controls.Add(lblFactor);
            self.Controls.Add(lblUnits);
            self.Controls.Add(cmbFields);
            self.Controls.Add(edtFactor);
            self.Controls.Add(cmbUnits);

            // All offsets go through ppiFix, so the layout keeps its proportions on high-DPI
            // screens.
            int top = self.ppiFix(8);

            lblFields.Top = top;
            lblFields.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_FIELD);
            lblFields.Size = lblFields.PreferredSize;
            __Global.PlaceControl(RightToLeft, null,
                                   lblFields, self.ppiFix(8), -1
                                  );

            // Each row starts below the previous control's actual height plus a scaled gap, so
            // larger text or fonts push later rows down instead of making them overlap.
            top = top + lblFields.Height + self.ppiFix(2);

            cmbFields.Top = top;
            __Global.PlaceControl(RightToLeft, null,
                                   cmbFields, self.ppiFix(8), -1
                                  );
            // DropDownList forbids free text, so the selection can only be one of the filled field
            // names.
            cmbFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbFields.DropDownHeight = self.ppiFix(105);
            // Sorted reorders items alphabetically, so combo indices need not match the order of
            // the list passed to FillFields.
            cmbFields.Sorted = true;
            cmbFields.TabIndex = 0;

            top = top + cmbFields.Height + self.ppiFix(10);

            lblFactor.Top = top;
            lblFactor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_FACTOR);
            lblFactor.Size = lblFactor.PreferredSize;
            __Global.PlaceControl(RightToLeft, null,
                                  lblFactor, self.ppiFix(8), self.ppiFix(115)
                                 );

            // The units label shares the factor label's top and is placed with lblFactor as its
            // reference, which keeps both labels on one row.
            lblUnits.Top = top;
            lblUnits.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_UNITS);
            lblUnits.Size = lblUnits.PreferredSize;
            __Global.PlaceControl(RightToLeft, lblFactor,
                                   lblUnits, self.ppiFix(6), self.ppiFix(144)
                                  );

            top = top + lblFactor.Height + self.ppiFix(2);

            edtFactor.Top = top;
            __Global.PlaceControl(RightToLeft, null,
                                   edtFactor, self.ppiFix(8), self.ppiFix(115)
                                  );
            edtFactor.TabIndex = 1;
            // A default factor of 1 leaves values unscaled if the user changes nothing.
            edtFactor.Text = "1";

            vvedtFactor = new DRAROVEL_ValueValidatorEditHelper(edtFactor);
            // These are the bounds handed to the validator: -100,000,000,000 to 100,000,000,000.
            vvedtFactor.MinVal = -100000000000;
            vvedtFactor.MaxVal = 100000000000;

            cmbUnits.Top = top;
            __Global.PlaceControl(RightToLeft, edtFactor,
                                   cmbUnits, self.ppiFix(6), self.ppiFix(144)
                                  );
            cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbUnits.TabIndex = 2;
            // Matches the edit's height to the combo's so the two controls on the shared row line
            // up.
            edtFactor.Height = cmbUnits.Height;

            // With these indices, the tab order runs fields, factor, units, Help, OK, Cancel.
            btnHelp.TabIndex = 3;
            btnCancel.TabIndex = 5;
            btnOK.TabIndex = 4;
        }

        #endregion Controls' Generator

        /// <summary>
        /// Rebuilds the unit list for the given kind of value, then shows or hides the factor row
        /// to match.
        /// </summary>
        public void FillUnits(DRAROVEL_FieldFactorUnitsType _unitsType)
        {
            // BeginUpdate and EndUpdate suspend repainting while the list is rebuilt; the finally
            // block resumes repainting even if an Add throws.
            cmbUnits.BeginUpdate();
            try
            {
                cmbUnits.Items.Clear();

                // Size lists 13 units, Measure 9 and Angular 2; any other value, including
                // NoScale, leaves the list empty.
                switch (_unitsType)
                {
                    case DRAROVEL_FieldFactorUnitsType.Size: // linear: device, metric and US units
                        // device
                        cmbUnits.Items.Add("px"); // pixel
                        cmbUnits.Items.Add("dip"); // device independent pixel
                        cmbUnits.Items.Add("twips"); // twip
                        cmbUnits.Items.Add("pt"); // point
                        // metric
                        cmbUnits.Items.Add("mm");
                        cmbUnits.Items.Add("cm");
                        cmbUnits.Items.Add('m');
                        cmbUnits.Items.Add("km");
                        // US
                        cmbUnits.Items.Add("in");
                        cmbUnits.Items.Add("ft");
                        cmbUnits.Items.Add("yd");
                        cmbUnits.Items.Add("mi");
                        cmbUnits.Items.Add("nm");
                        break;
                    case DRAROVEL_FieldFactorUnitsType.Measure: // distance: US and metric units
                        // US
                        cmbUnits.Items.Add("in");
                        cmbUnits.Items.Add("ft");
                        cmbUnits.Items.Add("yd");
                        cmbUnits.Items.Add("mi");
                        // metric
                        cmbUnits.Items.Add("mm");
                        cmbUnits.Items.Add("cm");
                        cmbUnits.Items.Add('m');
                        cmbUnits.Items.Add("km");
                        cmbUnits.Items.Add("nm");
                        break;
                    case DRAROVEL_FieldFactorUnitsType.Angular: // angular: deg, rad
                        cmbUnits.Items.Add("deg");
                        cmbUnits.Items.Add("rad");
                        break;
                }
            }
            finally
            {
                cmbUnits.EndUpdate();
            }

            // NoScale hides both factor and units, so only the field choice remains visible.
            if (_unitsType == DRAROVEL_FieldFactorUnitsType.NoScale)
            {
                lblFactor.Visible = false;
                edtFactor.Visible = false;

                lblUnits.Visible = false;
                cmbUnits.Visible = false;
            }
            else
            {
                lblFactor.Visible = true;
                edtFactor.Visible = true;

                lblUnits.Visible = true;
                cmbUnits.Visible = true;

                // Selects the first unit, for example px for Size or deg for Angular; with an
                // empty list nothing is selected.
                if (cmbUnits.Items.Count > 0)
                {
                    cmbUnits.SelectedIndex = 0;
                }
            }
        }

        public void FillFields(TStringList _list)
        {
            // The same BeginUpdate/EndUpdate pattern as in FillUnits keeps repainting suspended
            // while the items are replaced.
            cmbFields.BeginUpdate();
            try
            {
                cmbFields.Items.Clear();

                int i;
                for (i = 0; i <= _list.Count - 1; i++)
                    cmbFields.Items.Add(_list[i]);
            }
            finally
            {
                cmbFields.EndUpdate();
            }

            // Because the combo is sorted, index 0 is the alphabetically first field, not
            // necessarily _list[0]; an empty list leaves no selection.
            if (cmbFields.Items.Count > 0)
            {
                cmbFields.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Open a dialog form.
        /// </summary>
        /// <param name="_onhelp">
        /// event raised by the Help button
        /// </param>
        /// <returns>
        /// system.Windows.Forms.DialogResult
        /// </returns>
        public System.Windows.Forms.DialogResult Execute(DRAROVEL_HelpEvent _onhelp)
        {
            DRAROVEL_ControlFieldFactor self = this;

            // The handler is stored in the inherited helpEvent field, and the Help button is shown
            // only when a handler is given.
            helpEvent = _onhelp;
            btnHelp.Visible = helpEvent != null;

            // ShowDialog blocks until the form closes, so control values should be read after it
            // returns.
            System.Windows.Forms.DialogResult result = self.ShowDialog();
            return result;
        }

        /// <summary>
        /// Open a dialog form.
        /// </summary>
        /// <returns>
        /// system.Windows.Forms.DialogResult
        /// </returns>
        public System.Windows.Forms.DialogResult Execute()
        { 
            DRAROVEL_ControlFieldFactor self = this;

            // Delegates with a null handler, so the Help button is hidden.
            System.Windows.Forms.DialogResult res =
                self.Execute((DRAROVEL_HelpEvent)(null)); 
            return res;
        }

        /// <exclude/>
        public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
        {
            // Returns the shared MetaClass singleton rather than a new object.
            return DRAROVEL_ControlFieldFactor.MetaClass.Instance;
        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        public DRAROVEL_ControlFieldFactor()
            : base()
        {
        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="_sizeable">
        /// is form sizeable?
        /// </param>
        public DRAROVEL_ControlFieldFactor(bool _sizeable)
            : base(_sizeable)
        {
        }

        #region implicit Meta

        // This is an implicit part of the class to support it's definition
        /// <exclude/>
        public new class MetaClass : DRAROVEL_ModalForm.MetaClass
        {
            /// <exclude/>
            public static new readonly DRAROVEL_ControlFieldFactor.MetaClass Instance;


            /// <exclude/>
            protected internal MetaClass()
            { 
            }


            /// <exclude/>
            static
    MetaClass()
    { 
                // The static constructor runs once, so every reader of Instance sees the same
                // object.
                Instance = new DRAROVEL_ControlFieldFactor.MetaClass();
            }

            /// <summary>
            /// Returns type represented by current MetaClass.
            /// </summary>
            /// <returns>
            /// represented type.
            /// </returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlFieldFactor);
            }

            /// <summary>
            /// Creates new instance of type represented by current MetaClass.
            /// </summary>
            /// <returns>
            /// new instance.
            /// </returns>
            public override Object @new()
            {
                return
                    new DRAROVEL_ControlFieldFactor() as Object;
            }

            /// <summary>
            /// Creates new instance of type represented by current MetaClass.
            /// </summary>
            /// <param name="_sizeable">
            /// is form sizeable?
            /// </param>
            /// <returns>
            /// new instance.
            /// </returns>
            public override Object @new(bool _sizeable)
            {
                // Passes _sizeable through to the matching form constructor.
                return
                    new DRAROVEL_ControlFieldFactor(_sizeable) as Object;
            }
        }
        #endregion //class MetaClass
    }
}
