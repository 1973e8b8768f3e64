/*
 * Hosts two filter editors for one grid column, a value-list editor and a condition editor, and
 * lets a tool strip switch between them. Initialize localizes the control and reads the column's
 * value type. That type sets the split button's caption and image and which operator items show.
 * Each child editor then gets its own part of the composite filter, and the condition editor is
 * shown if its part is already active. ApplyChanges goes to whichever editor is visible and clears
 * the other part. Once the control sits on a form, its tool strip items move onto that form's
 * first tool strip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.Localization;
using C1.Win.GaldaTia.Localization;
using System.Drawing;

namespace C1.Win.GaldaTia
{
    internal class ColumnFilterEditor : UserControl, IFilterEditor
    {
        /// <summary>
        /// The filter given to Initialize must be a CompositeFilter; any other type leaves this
        /// null, and the ListPart and TextPart accesses that follow would fail.
        /// </summary>
        private CompositeFilter _filter;

        private IContainer components;
        private ValueFilterEditor _valueFilterEditor;
        private ConditionFilterEditor _conditionFilterEditor;
        private ToolStrip _toolStrip;
        private ToolStripSplitButton _btnTextFilter;
        private ToolStripSplitButton _btnDateTimeFilter;
        private ToolStripSplitButton _btnNumericFilter;
        private ToolStripButton _btnValueFilter;
        private ToolStripMenuItem _mnuEquals;
        private ToolStripMenuItem _mnuDoesNotEqual;
        private ToolStripSeparator _mnuSep1;
        private ToolStripMenuItem _mnuLessThanOrEqualTo;
        private ToolStripMenuItem _mnuLessThan;
        private ToolStripMenuItem _mnuGreaterThanOrEqualTo;
        private ToolStripMenuItem _mnuGreaterThan;
        private ToolStripSeparator _mnuSep2;
        private ToolStripMenuItem _mnuDoesNotContain;
        private ToolStripMenuItem _mnuContains;
        private ToolStripMenuItem _mnuBeginsWith;
        private ToolStripMenuItem _mnuEndsWith;
        private ToolStripMenuItem _mnuBetween;

        public ColumnFilterEditor()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        void IFilterEditor.Initialize(IGridContext grid, int columnIndex, IFilterContext filter)
        {
            // The wait cursor is set, and later restored, only when the default cursor is showing,
            // so a cursor some caller already set is left alone.
            Cursor saveCursor = Cursor.Current;
            if (saveCursor == Cursors.Default)
            {
                Cursor.Current = Cursors.WaitCursor;
            } // if

            StringsManager.LocalizeControl(typeof(Strings), this, typeof(ColumnFilterEditor));

            _filter = filter as CompositeFilter;

            Type fieldType = FilterManager.GetValueType(grid.GetColumnByIndex(columnIndex));

            // One split button serves every column type: for a numeric column it takes the caption
            // and image of the hidden numeric button, for DateTime those of the hidden date/time
            // button, and otherwise it keeps its text look.
            if (ValueHelper.IsNumericType(fieldType))
            {
                _btnTextFilter.Text = _btnNumericFilter.Text;
                _btnTextFilter.Image = _btnNumericFilter.Image;
            }
            else if (fieldType == typeof(DateTime))
            {
                _btnTextFilter.Text = _btnDateTimeFilter.Text;
                _btnTextFilter.Image = _btnDateTimeFilter.Image;
            } // if

            // String columns get the begins, ends and contains items, other types the comparison
            // and Between items; Equals, Does Not Equal and the first separator stay visible for
            // every type, while the second separator is always hidden.
            _mnuBeginsWith.Visible = _mnuEndsWith.Visible = _mnuContains.Visible = _mnuDoesNotContain.Visible = (fieldType == typeof(string));
            _mnuGreaterThan.Visible = _mnuLessThanOrEqualTo.Visible = _mnuLessThan.Visible = _mnuGreaterThanOrEqualTo.Visible = _mnuBetween.Visible = (fieldType != typeof(string));
            _mnuSep2.Visible = false;

            // Initialize is implemented explicitly on the child editors too, so they must be
            // called through the interface.
            IFilterEditor valueFilterEditor = _valueFilterEditor;
            IFilterEditor conditionFilterEditor = _conditionFilterEditor;

            valueFilterEditor.Initialize(grid, columnIndex, _filter.ListPart);
            conditionFilterEditor.Initialize(grid, columnIndex, _filter.TextPart);
            // If the text part is not active, the value editor is shown, including on a filter
            // that has never been set.
            ActiveEditor = _filter.TextPart.IsActive ? conditionFilterEditor : valueFilterEditor;

            if (saveCursor == Cursors.Default)
            {
                Cursor.Current = saveCursor;
            } // if
        } // IFilterEditor.Initialize()

        void IFilterEditor.ApplyChanges()
        {
            // The part of the inactive editor is cleared after the active one applies, so only one
            // part of the composite filter stays in effect.
            ActiveEditor.ApplyChanges();
            if (ActiveEditor == _valueFilterEditor)
            {
                _filter.TextPart.ClearFilter();
            }
            else
            {
                _filter.ListPart.ClearFilter();
            }
        } // IFilterEditor.ApplyChanges()

        bool IFilterEditor.KeepFormOpen
        {
            get { return ActiveEditor.KeepFormOpen; }
        } // IFilterEditor.KeepFormOpen

        public IFilterEditor ActiveEditor
        {
            // The active editor is not stored but read from the value editor's visibility, so the
            // setter must keep exactly one of the two visible.
            get { return _valueFilterEditor.Visible ? (IFilterEditor)_valueFilterEditor : (IFilterEditor)_conditionFilterEditor; }
            set
            {
                this.SuspendLayout();
                bool valueEditorActive = value == _valueFilterEditor;
                _valueFilterEditor.Visible = valueEditorActive;
                _conditionFilterEditor.Visible = !valueEditorActive;

                // The designer leaves the condition editor undocked, so both are set to fill here
                // whichever one is shown.
                _valueFilterEditor.Dock = DockStyle.Fill;
                _conditionFilterEditor.Dock = DockStyle.Fill;

                // The toolbar shows only the button that switches to the other editor.
                _btnTextFilter.Visible = valueEditorActive;
                _btnValueFilter.Visible = !valueEditorActive;
                this.ResumeLayout();
            } // set
        } // ActiveEditor

        protected override void OnParentChanged(EventArgs e)
        {
            // move buttons to the parent form's toolStrip
            Form parentForm = this.TopLevelControl as Form;
            if (parentForm != null)
            {
                foreach (Control ctl in parentForm.Controls)
                {
                    ToolStrip toolStrip = ctl as ToolStrip;
                    if (toolStrip != null)
                    {
                        _toolStrip.Visible = false;
                        // Items are taken from index 0 until the strip is empty, because moving an
                        // item removes it from this collection; each takes the target strip's
                        // font.
                        while (_toolStrip.Items.Count > 0)
                        {
                            ToolStripItem item = _toolStrip.Items[0];
                            _toolStrip.Items.RemoveAt(0);
                            item.Font = toolStrip.Font;
                            toolStrip.Items.Add(item);
                        } // while
                        break;
                    } // if
                } // foreach

                // The handler is added on each parent change that finds a form; it closes the
                // operator drop-down when the form loses focus.
                parentForm.Deactivate += new EventHandler(parentForm_Deactivate);
            } // if

            base.OnParentChanged(e);
        } // OnParentChanged()

        private void parentForm_Deactivate(object sender, EventArgs e)
        {
            _btnTextFilter.DropDown.Close();
        } // parentForm_Deactivate()

        private void _btnTextFilter_ButtonClick(object sender, EventArgs e)
        {
            ActiveEditor = _conditionFilterEditor;
        } // _btnTextFilter_ButtonClick()

        private void _btnTextFilter_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int op;
            // Each menu Tag holds the operator number as text, so Contains with "7" becomes
            // operator 7 and Between passes its "-1" unchanged; items with no numeric Tag, such as
            // separators, are ignored.
            if (int.TryParse(e.ClickedItem.Tag as string, out op))
            {
                _conditionFilterEditor.ApplyOperator((ConditionOperator)op);
                ActiveEditor = _conditionFilterEditor;
            }
        } // _btnTextFilter_DropDownItemClicked()

        private void _btnValueFilter_Click(object sender, EventArgs e)
        {
            ActiveEditor = _valueFilterEditor;
        } // _btnValueFilter_Click()

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnFilterEditor));
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._btnTextFilter = new System.Windows.Forms.ToolStripSplitButton();
            this._mnuEquals = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuDoesNotEqual = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
            this._mnuBeginsWith = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuEndsWith = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuContains = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuDoesNotContain = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuSep2 = new System.Windows.Forms.ToolStripSeparator();
            this._mnuGreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuGreaterThanOrEqualTo = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuLessThan = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuLessThanOrEqualTo = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuBetween = new System.Windows.Forms.ToolStripMenuItem();
            this._btnDateTimeFilter = new System.Windows.Forms.ToolStripSplitButton();
            this._btnNumericFilter = new System.Windows.Forms.ToolStripSplitButton();
            this._btnValueFilter = new System.Windows.Forms.ToolStripButton();
            this._conditionFilterEditor = new C1.Win.GaldaTia.ConditionFilterEditor();
            this._valueFilterEditor = new C1.Win.GaldaTia.ValueFilterEditor();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnTextFilter,
            this._btnDateTimeFilter,
            this._btnNumericFilter,
            this._btnValueFilter});
            this._toolStrip.Location = new System.Drawing.Point(0, 169);
            this._toolStrip.Name = "_toolStrip";
            this._toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._toolStrip.Size = new System.Drawing.Size(489, 25);
            this._toolStrip.TabIndex = 2;
            // 
            // _btnTextFilter
            // 
            this._btnTextFilter.AutoToolTip = false;
            this._btnTextFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuEquals,
            this._mnuDoesNotEqual,
            this._mnuSep1,
            this._mnuBeginsWith,
            this._mnuEndsWith,
            this._mnuContains,
            this._mnuDoesNotContain,
            this._mnuSep2,
            this._mnuGreaterThan,
            this._mnuGreaterThanOrEqualTo,
            this._mnuLessThan,
            this._mnuLessThanOrEqualTo,
            this._mnuBetween});
            this._btnTextFilter.Image = ((System.Drawing.Image)(resources.GetObject("_btnTextFilter.Image")));
            this._btnTextFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnTextFilter.Name = "_btnTextFilter";
            this._btnTextFilter.Size = new System.Drawing.Size(106, 22);
            this._btnTextFilter.Text = "Text &Filter";
            this._btnTextFilter.ButtonClick += new System.EventHandler(this._btnTextFilter_ButtonClick);
            this._btnTextFilter.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._btnTextFilter_DropDownItemClicked);
            // 
            // _mnuEquals
            // 
            this._mnuEquals.Name = "_mnuEquals";
            this._mnuEquals.Size = new System.Drawing.Size(249, 22);
            this._mnuEquals.Tag = "1";
            this._mnuEquals.Text = "&Equals...";
            // 
            // _mnuDoesNotEqual
            // 
            this._mnuDoesNotEqual.Name = "_mnuDoesNotEqual";
            this._mnuDoesNotEqual.Size = new System.Drawing.Size(249, 22);
            this._mnuDoesNotEqual.Tag = "2";
            this._mnuDoesNotEqual.Text = "Does &Not Equal...";
            // 
            // _mnuSep1
            // 
            this._mnuSep1.Name = "_mnuSep1";
            this._mnuSep1.Size = new System.Drawing.Size(246, 6);
            // 
            // _mnuBeginsWith
            // 
            this._mnuBeginsWith.Name = "_mnuBeginsWith";
            this._mnuBeginsWith.Size = new System.Drawing.Size(249, 22);
            this._mnuBeginsWith.Tag = "9";
            this._mnuBeginsWith.Text = "Begins W&ith...";
            // 
            // _mnuEndsWith
            // 
            this._mnuEndsWith.Name = "_mnuEndsWith";
            this._mnuEndsWith.Size = new System.Drawing.Size(249, 22);
            this._mnuEndsWith.Tag = "10";
            this._mnuEndsWith.Text = "Ends Wi&th...";
            // 
            // _mnuContains
            // 
            this._mnuContains.Name = "_mnuContains";
            this._mnuContains.Size = new System.Drawing.Size(249, 22);
            this._mnuContains.Tag = "7";
            this._mnuContains.Text = "Cont&ains...";
            // 
            // _mnuDoesNotContain
            // 
            this._mnuDoesNotContain.Name = "_mnuDoesNotContain";
            this._mnuDoesNotContain.Size = new System.Drawing.Size(249, 22);
            this._mnuDoesNotContain.Tag = "8";
            this._mnuDoesNotContain.Text = "&Does Not Contain...";
            // 
            // _mnuSep2
            // 
            this._mnuSep2.Name = "_mnuSep2";
            this._mnuSep2.Size = new System.Drawing.Size(246, 6);
            // 
            // _mnuGreaterThan
            // 
            this._mnuGreaterThan.Name = "_mnuGreaterThan";
            this._mnuGreaterThan.Size = new System.Drawing.Size(249, 22);
            this._mnuGreaterThan.Tag = "3";
            this._mnuGreaterThan.Text = "&Greater than...";
            // 
            // _mnuGreaterThanOrEqualTo
            // 
            this._mnuGreaterThanOrEqualTo.Name = "_mnuGreaterThanOrEqualTo";
            this._mnuGreaterThanOrEqualTo.Size = new System.Drawing.Size(249, 22);
            this._mnuGreaterThanOrEqualTo.Tag = "5";
            this._mnuGreaterThanOrEqualTo.Text = "Greater than &or Equal to...";
            // 
            // _mnuLessThan
            // 
            this._mnuLessThan.Name = "_mnuLessThan";
            this._mnuLessThan.Size = new System.Drawing.Size(249, 22);
            this._mnuLessThan.Tag = "4";
            this._mnuLessThan.Text = "&Less than...";
            // 
            // _mnuLessThanOrEqualTo
            // 
            this._mnuLessThanOrEqualTo.Name = "_mnuLessThanOrEqualTo";
            this._mnuLessThanOrEqualTo.Size = new System.Drawing.Size(249, 22);
            this._mnuLessThanOrEqualTo.Tag = "6";
            this._mnuLessThanOrEqualTo.Text = "Less than or E&qual to...";
            // 
            // _mnuBetween
            // 
            this._mnuBetween.Name = "_mnuBetween";
            this._mnuBetween.Size = new System.Drawing.Size(249, 22);
            this._mnuBetween.Tag = "-1";
            this._mnuBetween.Text = "Bet&ween...";
            // 
            // _btnDateTimeFilter
            // 
            this._btnDateTimeFilter.AutoToolTip = false;
            this._btnDateTimeFilter.Image = ((System.Drawing.Image)(resources.GetObject("_btnDateTimeFilter.Image")));
            this._btnDateTimeFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnDateTimeFilter.Name = "_btnDateTimeFilter";
            this._btnDateTimeFilter.Size = new System.Drawing.Size(145, 22);
            this._btnDateTimeFilter.Text = "Date/Time &Filter";
            this._btnDateTimeFilter.Visible = false;
            this._btnDateTimeFilter.ButtonClick += new System.EventHandler(this._btnTextFilter_ButtonClick);
            // 
            // _btnNumericFilter
            // 
            this._btnNumericFilter.AutoToolTip = false;
            this._btnNumericFilter.Image = ((System.Drawing.Image)(resources.GetObject("_btnNumericFilter.Image")));
            this._btnNumericFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnNumericFilter.Name = "_btnNumericFilter";
            this._btnNumericFilter.Size = new System.Drawing.Size(128, 22);
            this._btnNumericFilter.Text = "Numeric &Filter";
            this._btnNumericFilter.Visible = false;
            this._btnNumericFilter.ButtonClick += new System.EventHandler(this._btnTextFilter_ButtonClick);
            // 
            // _btnValueFilter
            // 
            this._btnValueFilter.AutoToolTip = false;
            this._btnValueFilter.Image = ((System.Drawing.Image)(resources.GetObject("_btnValueFilter.Image")));
            this._btnValueFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnValueFilter.Name = "_btnValueFilter";
            this._btnValueFilter.Size = new System.Drawing.Size(98, 22);
            this._btnValueFilter.Text = "&Value Filter";
            this._btnValueFilter.Click += new System.EventHandler(this._btnValueFilter_Click);
            // 
            // _conditionFilterEditor
            // 
            this._conditionFilterEditor.AutoSize = true;
            this._conditionFilterEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._conditionFilterEditor.BackColor = System.Drawing.Color.Transparent;
            this._conditionFilterEditor.Location = new System.Drawing.Point(0, 10);
            this._conditionFilterEditor.Margin = new System.Windows.Forms.Padding(0);
            this._conditionFilterEditor.Name = "_conditionFilterEditor";
            this._conditionFilterEditor.Size = new System.Drawing.Size(391, 117);
            this._conditionFilterEditor.TabIndex = 1;
            // 
            // _valueFilterEditor
            // 
            this._valueFilterEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._valueFilterEditor.Location = new System.Drawing.Point(0, 0);
            this._valueFilterEditor.Margin = new System.Windows.Forms.Padding(2);
            this._valueFilterEditor.Name = "_valueFilterEditor";
            this._valueFilterEditor.Size = new System.Drawing.Size(489, 169);
            this._valueFilterEditor.TabIndex = 0;
            // 
            // ColumnFilterEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._conditionFilterEditor);
            this.Controls.Add(this._valueFilterEditor);
            this.Controls.Add(this._toolStrip);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ColumnFilterEditor";
            this.Size = new System.Drawing.Size(489, 194);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    } // ColumnFilterEditor
} // C1.Win.GaldaTia
