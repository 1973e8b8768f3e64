/*
 * Lists retro products in a read-only grid and tracks one chosen product in _RetroProduct, which
 * callers read through RetroProduct after the dialog closes. Clicking a row sets that field, and
 * New, Edit and Delete act on it through RetroProductForm or stored procedures. After each change,
 * PopulateGrid reloads the whole list from RetroProduct.GetRetroProducts and reselects the tracked
 * product.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Sign {
	/// <summary>
	/// Form to display a list of available Retro Products.
	/// </summary>
	internal partial class RetroProductListForm : RSLDCBaseForm {

		/// <summary>
		/// Rebuilt by every PopulateGrid call, so row indexes match this list only until the next
		/// reload.
		/// </summary>
		private BindingList<RetroProduct> _RetroProducts;
		/// <summary>
		/// The chosen product, shared by the click handler, the buttons and PopulateGrid; null
		/// means no selection.
		/// </summary>
		private RetroProduct _RetroProduct;

		/// <summary>
		/// Constructor for the RetroProductListForm class.
		/// </summary>
		public RetroProductListForm() {
			InitializeComponent();

			_CancelButton.Image = Resources.cancel;
			_OKButton.Image = Resources.accept;
			_EditButton.Image = Resources.edit;
			_NewButton.Image = Resources.add;
			_DeleteButton.Image = Resources.delete;
			// Turned off so the grid shows only the designer columns, each bound through its
			// DataPropertyName.
			_ProductDataGridView.AutoGenerateColumns = false;
			Utilities.SetDataGridViewDefaults(_ProductDataGridView);

		}

		/// <summary>
		/// Constructor for the RetroProductListForm class.
		/// </summary>
		/// <param name="retroProduct"></param>
		public RetroProductListForm(RetroProduct retroProduct)
			: this() {
			// Preselects this product when the grid first loads, since PopulateGrid runs on Load.
			_RetroProduct = retroProduct;
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the current RetroProduct for the form.
		/// </summary>
		public RetroProduct RetroProduct {
			get {
				return _RetroProduct;
			}
			set {
				if (_RetroProduct != value) {
					_RetroProduct = value;
				}
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Load the Retro Product data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RetroProductListForm_Load(object sender, EventArgs e) {
			PopulateGrid();
		}

		/// <summary>
		/// Select the row containing the current Retro Product.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _ProductDataGridView_MouseDown(object sender, MouseEventArgs e) {
			try {
				// Mouse clicks are ignored while the grid has no selected row.
				if (_ProductDataGridView.SelectedRows.Count < 1)
					return;

				var hit = _ProductDataGridView.HitTest(e.X, e.Y);
				// A row index of -1 means the click hit a header or empty space rather than a data
				// row.
				if (hit.RowIndex == -1)
					return;

				_ProductDataGridView.ClearSelection();
				_ProductDataGridView.Rows[hit.RowIndex].Selected = true;

				DataGridViewRow dgvr = _ProductDataGridView.SelectedRows[0];
				// The bound item is the RetroProduct object from _RetroProducts, so the field now
				// refers to an entry of the current list.
				_RetroProduct = (RetroProduct)dgvr.DataBoundItem;
			}
			catch (Exception ex) {
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
		}

		private void _OKButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _CancelButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _EditButton_Click(object sender, EventArgs e) {
			// An ID of zero or less is treated as a product not yet stored, so it cannot be
			// edited.
			if (_RetroProduct != null && _RetroProduct.ID > 0) {
				RetroProduct.BeginEdit();
				using (RetroProductForm form = new RetroProductForm(RetroProduct)) {
					// The list is refreshed only when the edit dialog returns OK with a product,
					// and that product becomes the one reselected.
					if (form.ShowDialog(this) == DialogResult.OK && form.RetroProduct != null) {
						_RetroProduct = form.RetroProduct;
						PopulateGrid();
					}
				}
			}
			else {
				MessageBox.Show(this, "Select a product to edit.", "Select Product", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void _NewButton_Click(object sender, EventArgs e) {
			using (RetroProductForm form = new RetroProductForm()) {
				if (form.ShowDialog(this) == DialogResult.OK && form.RetroProduct != null) {
					_RetroProduct = form.RetroProduct;
					PopulateGrid();
				}
			}
		}

		private void _DeleteButton_Click(object sender, EventArgs e) {
			if (_RetroProduct != null && _RetroProduct.ID > 0) {
				if (MessageBox.Show(this, "Delete the selected Retro Product:\n\n" + _RetroProduct.RetroType.Description + "\n" + _RetroProduct.Manufacturer + "\n" + _RetroProduct.BrandName + "\n" + _RetroProduct.SeriesNumber , "Delete Retro Product?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
					// This check runs only after the user confirms, and a product still in use is
					// never removed.
					if (RetroProductUsed(_RetroProduct.ID)) {
						MessageBox.Show(this, "This Retro Product is currently in use and unable to be deleted.", "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGN_DeleteRetroProduct", "@ID", _RetroProduct.ID);
					// Cleared so that the reload after deletion does not try to reselect the
					// removed product.
					_RetroProduct = null;
					PopulateGrid();
				}
			}
			else {
				MessageBox.Show(this, "Select a product to delete.", "Delete Product", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		#endregion

		/// <summary>
		/// Gets the list of Retro Products and loads the grid.
		/// </summary>
		private void PopulateGrid() {
			_RetroProducts = new BindingList<RetroProduct>(RetroProduct.GetRetroProducts());
			_ProductDataGridView.DataSource = _RetroProducts;

			if (_RetroProduct != null) {
				_ProductDataGridView.ClearSelection();
				// IndexOf searches the freshly loaded list, so the match depends on how
				// RetroProduct compares for equality.
				var index = _RetroProducts.IndexOf(_RetroProduct);
				_ProductDataGridView.Rows[index].Selected = true;

				// Scrolls only when the row is off screen, bringing it to the top of the visible
				// rows.
				if (!_ProductDataGridView.Rows[index].Displayed) {
					_ProductDataGridView.FirstDisplayedScrollingRowIndex = _ProductDataGridView.Rows[index].Index;
				}
			}
		}

		private bool RetroProductUsed(short retroProductID) {
			// The product counts as in use when the procedure's scalar result, read as an int, is
			// 1 or more.
			return Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGN_RetroProductUsed", "@ID", retroProductID).ToValueOrDefault<int>() >= 1;
		}
	}
}
