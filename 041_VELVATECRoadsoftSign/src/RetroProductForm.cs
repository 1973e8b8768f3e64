/*
 * Runs a dialog for adding or editing a retro product through a property grid. In add mode the
 * grid holds standalone rows with empty defaults. In edit mode the rows are tied to an existing
 * RetroProduct by property name. On save, each value is read back from the grid by its
 * ProductFields id and the required fields are checked. A stored procedure then checks for a
 * duplicate, and the form either ends the edit on the bound object or inserts a new row and builds
 * a RetroProduct from the returned ID. Cancel rolls back pending edits on the object and closes
 * the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VisualHint.SmartPropertyGrid;

using Font = System.Drawing.Font;

namespace VELVATEC.Roadsoft.Sign
{
    internal class RetroProductForm : RSLDCBaseForm
    {
        #region Members

        /// <summary>
        /// Null means add mode; it is set by the editing constructor or after a successful insert,
        /// and callers read it through the RetroProduct property.
        /// </summary>
        private RetroProduct _RetroProduct = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SaveButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        #endregion

        #region Constructors
        /// <summary>
        /// Add mode: _RetroProduct stays null, so save takes the insert path and the duplicate
        /// check receives ID 0.
        /// </summary>
        public RetroProductForm()
        {
            InitializeComponent();

            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.accept;
                        
            PopulateRetroProductDataNew();
        }
        /// <summary>
        /// Edit mode: the grid rows are tied to retroProduct's own properties, which is why save
        /// only calls EndEdit on it instead of copying grid values back.
        /// </summary>
        public RetroProductForm(RetroProduct retroProduct)
        {
            InitializeComponent();

            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.accept;

            // This must be assigned before PopulateRetroProductDataExisting, which dereferences it
            // for the root category id and every bound row.
            _RetroProduct = retroProduct;
            
            PopulateRetroProductDataExisting();
        }
        #endregion

        #region Properties
        /// <summary>
        /// After an OK result, this holds the edited object or the newly inserted one. In add mode
        /// it stays null if the insert returned an ID of zero or less, yet the dialog still closes
        /// with OK.
        /// </summary>
        public RetroProduct RetroProduct
        {
            get
            {
                return _RetroProduct;
            }
            set
            {
                // The field is replaced only when a different reference is assigned.
                if (_RetroProduct != value)
                {
                    _RetroProduct = value;
                }
            }
        }
        #endregion

        #region Events

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // In add mode there is no object to roll back, and the grid's standalone values are
            // dropped with the form.
            if (_RetroProduct != null)
                _RetroProduct.CancelEdit();
            // The designer sets this button's DialogResult to Cancel, so a modal caller sees
            // Cancel.
            this.Close();
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            // test for valid input
            
            // manufacturer
            string manufacturer = (string) _SmartPropertyGrid.FindProperty((int)ProductFields.Manufacturer).Property.Value.GetValue();
            // Only an empty string is rejected; a value of "   " passes this check.
            if (manufacturer.Length == 0)
            {
                MessageBox.Show(this, "Please enter a Manufacturer.", "Enter Manufacturer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // brand name
            string brandName = (string)_SmartPropertyGrid.FindProperty((int)ProductFields.BrandName).Property.Value.GetValue();
            if (brandName.Length == 0)
            {
                MessageBox.Show(this, "Please enter a Brand Name.", "Enter Brand Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // series number
            string seriesNumber = (string)_SmartPropertyGrid.FindProperty((int)ProductFields.SeriesNumber).Property.Value.GetValue();

            // duplicate detection
            short retroProductID = 0;
            // The duplicate procedure receives 0 in add mode and the record's own ID in edit mode.
            if (_RetroProduct != null)
                retroProductID = _RetroProduct.ID;
            // This database round trip runs before the ASTM type check, so a duplicate is reported
            // first even when the type is still unset.
            if (DuplicateData(retroProductID, manufacturer, brandName, seriesNumber))
            {
                MessageBox.Show(this, "Record already exists.", "Duplicate Record", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
                        
            // ASTM type
            RetroTypeLookupValue retroType = (RetroTypeLookupValue) _SmartPropertyGrid.FindProperty((int)ProductFields.RetroType).Property.Value.GetValue();
            // ID 0 is the lookup entry that add mode preselects through GetByID(0), so it counts
            // as "not chosen".
            if (retroType.ID == 0)
            {
                MessageBox.Show(this, "Please choose a valid ASTM Type.", "Choose ASTM Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // warranty
            short warranty = (short)_SmartPropertyGrid.FindProperty((int)ProductFields.Warranty).Property.Value.GetValue();
            
            // current lot #
            string currentLotNumber = (string)_SmartPropertyGrid.FindProperty((int)ProductFields.CurrentLotNumber).Property.Value.GetValue();
            
            // memo
            string memo = (string)_SmartPropertyGrid.FindProperty((int)ProductFields.Memo).Property.Value.GetValue();

            // In edit mode the edits are committed to the bound object only; this form itself
            // writes nothing to the database on this path.
            if (_RetroProduct != null)
            {
                _RetroProduct.EndEdit();
            }
            else
            {
                short newRetroProductID = 0;

                // The global connection info is cast to SqlServerConnectionInfo; any other kind
                // throws InvalidCastException here.
                using (SqlConnection newConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    newConn.Open();

                    using (SqlCommand newCommand = newConn.CreateCommand())
                    {
                        newCommand.CommandType = CommandType.StoredProcedure;
                        newCommand.CommandText = "SIGN_InsertRetroProduct";
                        newCommand.Parameters.Add("@RetroType", SqlDbType.SmallInt).Value = retroType.ID;
                        // ADO.NET cuts input values to the declared Size, so a 30-character
                        // manufacturer is sent as its first 25 characters.
                        newCommand.Parameters.Add("@Manufacturer", SqlDbType.VarChar, 25).Value = manufacturer;
                        newCommand.Parameters.Add("@BrandName", SqlDbType.VarChar, 50).Value = brandName;
                        newCommand.Parameters.Add("@SeriesNumber", SqlDbType.VarChar, 50).Value = seriesNumber;
                        newCommand.Parameters.Add("@Warranty", SqlDbType.SmallInt).Value = warranty;
                        newCommand.Parameters.Add("@CurrentLotNumber", SqlDbType.VarChar, 25).Value = currentLotNumber;
                        newCommand.Parameters.Add("@Memo", SqlDbType.Text).Value = memo;               
                        // The stored procedure returns the new key through this output parameter.
                        SqlParameter idParam = new SqlParameter("@ID", SqlDbType.SmallInt);
                        idParam.Direction = ParameterDirection.Output;
                        newCommand.Parameters.Add(idParam);

                        newCommand.ExecuteNonQuery();
                        // If the procedure leaves @ID as DBNull, ToString yields "" and
                        // short.Parse throws FormatException.
                        newRetroProductID = short.Parse(newCommand.Parameters["@ID"].Value.ToString());
                    }
                    newConn.Close();

                    // If the ID is zero or less, no object is built and _RetroProduct remains
                    // null.
                    if (newRetroProductID > 0)
                    {
                        _RetroProduct = new PCL.OM.RetroProduct(newRetroProductID, retroType, manufacturer, brandName, seriesNumber, warranty, currentLotNumber, memo);
                    }
                }
            }
                                                                                                                
            // Setting DialogResult on a modal form already ends the dialog; Close covers a
            // modeless display.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion

        #region Private Methods

        private void PopulateRetroProductDataNew()
        {
            // page title
            this.Text = "Add New Retro Product";

            // The root category id is 0 here and the record's ID in edit mode.
            var productRoot = _SmartPropertyGrid.AppendRootCategory(0, "Retro Product Information");
            _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.Manufacturer, "Manufacturer", typeof(string), "", "");
            _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.BrandName, "Brand Name", typeof(string), "", "");
            _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.SeriesNumber, "Series Number", typeof(string), "", "");
            _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.Warranty, "Warranty", typeof(Int16), (Int16)0, "");
            // ASTM Type is shown as a pick list of every lookup value, and it starts on the ID 0
            // entry that save rejects until it is changed.
            _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.RetroType, "ASTM Type", typeof(RetroTypeLookupValue), Lookups.RetroTypeLookup.GetByID(0), "", new PropertyValueDisplayedAsAttribute(false, Lookups.RetroTypeLookup.ToArray()));
            _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.CurrentLotNumber, "Current Lot #", typeof(string), "", "");
            // Memo gets a text box editor, a multi-line look and three times the row height,
            // matching the edit-mode layout.
            var memoProperty = _SmartPropertyGrid.AppendManagedProperty(productRoot, (int)ProductFields.Memo, "Memo", typeof(string), "", "",
                new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });
            memoProperty.Property.Look = new PropertyMultilineEditLook();
            memoProperty.Property.HeightMultiplier = 3;
        }

        private void PopulateRetroProductDataExisting()
        {
            // page title
            this.Text = "Edit Retro Product";

            // The ProductFields ids below must match those used by FindProperty in the save
            // handler, or the lookups there fail.
            var productRoot = _SmartPropertyGrid.AppendRootCategory((int)_RetroProduct.ID, "Retro Product Information");
            _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.Manufacturer, "Manufacturer", _RetroProduct, nameof(RetroProduct.Manufacturer), "");
            _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.BrandName, "Brand Name", _RetroProduct, nameof(RetroProduct.BrandName), "");
            _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.SeriesNumber, "Series Number", _RetroProduct, nameof(RetroProduct.SeriesNumber), "");
            _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.Warranty, "Warranty", _RetroProduct, nameof(RetroProduct.Warranty), "");
            _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.RetroType, "ASTM Type", _RetroProduct, nameof(RetroProduct.RetroType), "");
            _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.CurrentLotNumber, "Current Lot #", _RetroProduct, nameof(RetroProduct.CurrentLotNumber), "");
            var memoProperty = _SmartPropertyGrid.AppendProperty(productRoot, (int)ProductFields.Memo, "Memo", _RetroProduct, nameof(RetroProduct.Memo), "");
            memoProperty.Property.Look = new PropertyMultilineEditLook();
            memoProperty.Property.HeightMultiplier = 3;
        }

        /// <summary>
        /// Returns true when the procedure's scalar result is 1 or more. A null result, meaning no
        /// row was returned, counts as no duplicate.
        /// </summary>
        private bool DuplicateData(short retroProductID, string manufacturer, string brandName, string seriesNumber)
        {
            using (SqlConnection newConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                newConn.Open();
                
                using (SqlCommand newCommand = newConn.CreateCommand())
                {
                    newCommand.CommandText = "SIGN_GetRetroProductDuplicate";
                    newCommand.CommandType = CommandType.StoredProcedure;
                    newCommand.Parameters.Add("@ID", SqlDbType.SmallInt).Value = retroProductID;
                    newCommand.Parameters.Add("@Manufacturer", SqlDbType.VarChar, 25).Value = manufacturer;
                    newCommand.Parameters.Add("@BrandName", SqlDbType.VarChar, 50).Value = brandName;
                    newCommand.Parameters.Add("@SeriesNumber", SqlDbType.VarChar, 50).Value = seriesNumber;

                    // The cast requires a smallint result or null; a DBNull or other numeric type
                    // throws InvalidCastException.
                    short? duplicateCount = (short?)newCommand.ExecuteScalar();
                    if (duplicateCount != null && duplicateCount >= 1)
                    {
                        // Returning inside the using blocks still disposes the connection, so the
                        // explicit Close below is reached only on the false path.
                        return true;
                    }
                }

                newConn.Close();
            }
            return false;
        }
        #endregion

        #region Designer

        /// <summary>
        /// This is the standard designer disposal: owned components are released only when called
        /// from Dispose, not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Cancel button carries DialogResult.Cancel, and the grid restores
        /// the prior value when an entered value is invalid (IgnoreAndRestore). The buttons are
        /// anchored bottom-right, and the grid is anchored to every side so it fills the resized
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetroProductForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(285, 446);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 13;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(204, 446);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveButton.Size = new System.Drawing.Size(75, 27);
            this._SaveButton.TabIndex = 12;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(1, 1);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(365, 439);
            this._SmartPropertyGrid.TabIndex = 11;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyWithAutoFocus;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.ValueNotValidBehaviorMode = VisualHint.SmartPropertyGrid.PropertyGrid.ValueNotValidBehaviorModes.IgnoreAndRestore;
            // 
            // RetroProductForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 475);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._SaveButton);
            this.Controls.Add(this._SmartPropertyGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RetroProductForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Retro Product";
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Subclasses
        /// <summary>
        /// These serve as property ids in the grid. Each value is distinct, so every FindProperty
        /// call in the save handler resolves to exactly one row.
        /// </summary>
        private enum ProductFields
        {
            Manufacturer = -3,
            BrandName = -1,
            SeriesNumber = -6,
            Warranty = -7,
            RetroType = -5,
            CurrentLotNumber = -2,
            Memo = -4
        }
        #endregion
    }
}
