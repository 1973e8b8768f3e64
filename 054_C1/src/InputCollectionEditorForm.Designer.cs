partial class InputCollectionEditorForm
{
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        if (disposing)
        {
            _imgInsertBefore.Dispose();
            _imgInsertAfter.Dispose();
            _imgMoveUp.Dispose();
            _imgMoveUpDisabled.Dispose();
            _imgMoveDown.Dispose();
            _imgMoveDownDisabled.Dispose();
            _imgDelete.Dispose();
            _imgDeleteDisabled.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.btnOK = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.itemTypesComboBox = new System.Windows.Forms.ComboBox();
        this.btnAdd = new System.Windows.Forms.Button();
        this.btnMoveUp = new System.Windows.Forms.Button();
        this.btnMoveDown = new System.Windows.Forms.Button();
        this.btnDelete = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.typeNameLabel = new System.Windows.Forms.Label();
        this.componentLabel = new System.Windows.Forms.Label();
        this._grid = new ResettablePropertyGrid();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.btnInsertBefore = new System.Windows.Forms.Button();
        this.btnInsertAfter = new System.Windows.Forms.Button();
        this.itemsListBox = new System.Windows.Forms.ListBox();
        this.label2 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // btnOK
        // 
        this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnOK.Location = new System.Drawing.Point(439, 357);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(84, 26);
        this.btnOK.TabIndex = 10;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(9, 13);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(162, 13);
        this.label1.TabIndex = 12;
        this.label1.Text = "&Select item and add to list below:";
        // 
        // itemTypesComboBox
        // 
        this.itemTypesComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.itemTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.itemTypesComboBox.FormattingEnabled = true;
        this.itemTypesComboBox.ItemHeight = 18;
        this.itemTypesComboBox.Location = new System.Drawing.Point(11, 32);
        this.itemTypesComboBox.Name = "itemTypesComboBox";
        this.itemTypesComboBox.Size = new System.Drawing.Size(180, 24);
        this.itemTypesComboBox.TabIndex = 13;
        this.itemTypesComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ItemTypeComboBox_DrawItem);
        // 
        // btnAdd
        // 
        this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnAdd.Location = new System.Drawing.Point(197, 31);
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new System.Drawing.Size(79, 26);
        this.btnAdd.TabIndex = 14;
        this.btnAdd.Text = "&Add";
        this.btnAdd.UseVisualStyleBackColor = true;
        this.btnAdd.Click += new System.EventHandler(this.OnButtonInsertBefore);
        // 
        // btnMoveUp
        // 
        this.btnMoveUp.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.btnMoveUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
        this.btnMoveUp.Location = new System.Drawing.Point(282, 161);
        this.btnMoveUp.Name = "btnMoveUp";
        this.btnMoveUp.Size = new System.Drawing.Size(29, 26);
        this.btnMoveUp.TabIndex = 4;
        this.btnMoveUp.TabStop = false;
        this.toolTip1.SetToolTip(this.btnMoveUp, "Move Up");
        this.btnMoveUp.UseVisualStyleBackColor = true;
        this.btnMoveUp.Click += new System.EventHandler(this.OnButtonMoveUp2);
        // 
        // btnMoveDown
        // 
        this.btnMoveDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.btnMoveDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
        this.btnMoveDown.Location = new System.Drawing.Point(282, 194);
        this.btnMoveDown.Name = "btnMoveDown";
        this.btnMoveDown.Size = new System.Drawing.Size(29, 26);
        this.btnMoveDown.TabIndex = 5;
        this.btnMoveDown.TabStop = false;
        this.toolTip1.SetToolTip(this.btnMoveDown, "Move Down");
        this.btnMoveDown.UseVisualStyleBackColor = true;
        this.btnMoveDown.Click += new System.EventHandler(this.OnButtonMoveDown);
        // 
        // btnDelete
        // 
        this.btnDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
        this.btnDelete.Location = new System.Drawing.Point(282, 240);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new System.Drawing.Size(29, 26);
        this.btnDelete.TabIndex = 6;
        this.btnDelete.TabStop = false;
        this.toolTip1.SetToolTip(this.btnDelete, "Remove");
        this.btnDelete.UseVisualStyleBackColor = true;
        this.btnDelete.Click += new System.EventHandler(this.OnButtonDelete);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.btnCancel.Location = new System.Drawing.Point(529, 357);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(84, 26);
        this.btnCancel.TabIndex = 11;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // typeNameLabel
        // 
        this.typeNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.typeNameLabel.Location = new System.Drawing.Point(8, 354);
        this.typeNameLabel.Name = "typeNameLabel";
        this.typeNameLabel.Size = new System.Drawing.Size(426, 30);
        this.typeNameLabel.TabIndex = 7;
        this.typeNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // componentLabel
        // 
        this.componentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.componentLabel.Location = new System.Drawing.Point(316, 13);
        this.componentLabel.Name = "componentLabel";
        this.componentLabel.Size = new System.Drawing.Size(299, 16);
        this.componentLabel.TabIndex = 8;
        this.componentLabel.Text = "properties:";
        this.componentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _grid
        // 
        this._grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this._grid.CommandsVisibleIfAvailable = false;
        this._grid.Location = new System.Drawing.Point(332, 27);
        this._grid.Name = "grid";
        this._grid.Size = new System.Drawing.Size(282, 319);
        this._grid.TabIndex = 9;
        // 
        // btnInsertBefore
        // 
        this.btnInsertBefore.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.btnInsertBefore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
        this.btnInsertBefore.Location = new System.Drawing.Point(282, 82);
        this.btnInsertBefore.Name = "btnInsertBefore";
        this.btnInsertBefore.Size = new System.Drawing.Size(29, 26);
        this.btnInsertBefore.TabIndex = 2;
        this.btnInsertBefore.TabStop = false;
        this.toolTip1.SetToolTip(this.btnInsertBefore, "Insert Before");
        this.btnInsertBefore.UseVisualStyleBackColor = true;
        this.btnInsertBefore.Click += new System.EventHandler(this.OnButtonMoveUp);
        // 
        // btnInsertAfter
        // 
        this.btnInsertAfter.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.btnInsertAfter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
        this.btnInsertAfter.Location = new System.Drawing.Point(282, 115);
        this.btnInsertAfter.Name = "btnInsertAfter";
        this.btnInsertAfter.Size = new System.Drawing.Size(29, 26);
        this.btnInsertAfter.TabIndex = 3;
        this.btnInsertAfter.TabStop = false;
        this.toolTip1.SetToolTip(this.btnInsertAfter, "Insert After");
        this.btnInsertAfter.UseVisualStyleBackColor = true;
        this.btnInsertAfter.Click += new System.EventHandler(this.OnButtonMoveNext);
        // 
        // itemsListBox
        // 
        this.itemsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left)));
        this.itemsListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.itemsListBox.FormattingEnabled = true;
        this.itemsListBox.ItemHeight = 20;
        this.itemsListBox.Location = new System.Drawing.Point(12, 82);
        this.itemsListBox.Name = "itemsListBox";
        this.itemsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        this.itemsListBox.Size = new System.Drawing.Size(264, 264);
        this.itemsListBox.TabIndex = 1;
        this.itemsListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ItemsListBox_DrawItem);
        this.itemsListBox.SelectedIndexChanged += new System.EventHandler(this.OnListSelectedIndexChanged);
        this.itemsListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListKeyDown);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(9, 63);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(53, 13);
        this.label2.TabIndex = 0;
        this.label2.Text = "&Members:";
        // 
        // InputCollectionForm
        // 
        this.AcceptButton = this.btnOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(626, 394);
        this.Controls.Add(this.componentLabel);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.itemsListBox);
        this.Controls.Add(this._grid);
        this.Controls.Add(this.typeNameLabel);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnDelete);
        this.Controls.Add(this.btnMoveDown);
        this.Controls.Add(this.btnInsertBefore);
        this.Controls.Add(this.btnInsertAfter);
        this.Controls.Add(this.btnMoveUp);
        this.Controls.Add(this.btnAdd);
        this.Controls.Add(this.itemTypesComboBox);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.btnOK);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(626, 410);
        this.Name = "InputCollectionForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "InputCollectionForm";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox itemTypesComboBox;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.Button btnMoveUp;
    private System.Windows.Forms.Button btnMoveDown;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label typeNameLabel;
    private System.Windows.Forms.Label componentLabel;
    private ResettablePropertyGrid _grid;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Button btnInsertBefore;
    private System.Windows.Forms.Button btnInsertAfter;
    private System.Windows.Forms.ListBox itemsListBox;
    private System.Windows.Forms.Label label2;
}
