/*
 * Lets the user edit three sets of integer weights (condition, obstruction and category), each
 * shown in its own property grid tab and saved back to the database. On load, each Populate method
 * reads its weight table, adds one grid row per record with the record's code in Tag, and keeps a
 * (code, weight) pair in a matching array. Save and Set to Defaults act only on the selected tab,
 * which they pick by the tab's Text, and they send an update procedure call only for codes whose
 * weight differs from the current one. Controls are disabled during Save and enabled again in its
 * finally block.
 */
using System;
using System.Data;
using System.Windows.Forms;

using VisualHint.SmartPropertyGrid;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;


namespace VELVATEC.Roadsoft.Sign
{
	public partial class SignWeightsForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
	{
		/// <summary>
		/// Size of each snapshot array below; the Populate methods write one slot per returned row,
		/// so a 21st row would index past the array and its exception would go to DisplayException.
		/// </summary>
		private const int MaxItems = 20;

		/// <summary>
		/// Column 0 holds a record code and column 1 the weight last loaded or saved for it; unused
		/// slots stay 0. The Condition and Obstruction queries skip code 0, so an empty slot never
		/// matches one of their rows.
		/// </summary>
		private int[,]_OldCondition =new int[MaxItems,2];
		private int[,]_OldObstruction =new int[MaxItems,2];
		private int[,]_OldCategory =new int[MaxItems,2];

		public SignWeightsForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			//
			// Apply Images
			//
			this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			// The images are set here, after InitializeComponent has created the buttons.
			this._SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			this._DefaultsButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh;
			_PropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
			_PropertyGrid_Category.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
			_PropertyGrid_Obstruct.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
		}

		/// <summary>
		/// Each Populate method catches its own exceptions, so one failing table does not stop the
		/// other tabs from loading.
		/// </summary>
		private void SignWeightsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.PopulateCondition();
				this.PopulateObstruction();
				this.PopulateCategory();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Setting DialogResult tells a caller using ShowDialog that nothing was confirmed; saves
		/// already made by Save stay in the database.
		/// </summary>
		private void _Cancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Works in two passes over the selected grid: the first checks every weight, and the
		/// second sends changes only if all weights passed.
		/// </summary>
		private void _Save_Click(object sender, System.EventArgs e)
		{
			PropertyEnumerator rootEnum;
			try
			{
				bool valid = true;

				// Disabled so the tab or values cannot change between the two passes; the finally
				// block enables them again even if a pass throws.
				ToggleControls(false);
				Cursor = Cursors.WaitCursor;

				// Chosen by the tab's Text, so these strings must match the designer's tab
				// captions; any unknown caption falls to the Category grid here.
				switch (this._WeightsTabControl.SelectedTab.Text)
				{
					case "Condition":
						// Property id 1 is the first weight row, because the Populate methods give
						// the root category id 0 and the rows ids from 1 upward.
						rootEnum = this._PropertyGrid.FindProperty(1);
						break;
					case "Obstruction":
						rootEnum = this._PropertyGrid_Obstruct.FindProperty(1);
						break;
					default:
						rootEnum = this._PropertyGrid_Category.FindProperty(1);
						break;
				}

				if (rootEnum != null)
				{
					// Keeps MoveNext within the root category's subtree, so the loop ends at
					// RightBound after the last weight row.
					rootEnum.RestrictedToThisLevelAndUnder = true;

					while (rootEnum != rootEnum.RightBound)
					{
						int weight = (int)rootEnum.Property.Value.GetValue();

						// Accepts 1 through 200 inclusive. A message is shown for each bad value,
						// but the loop keeps going, so several bad values give several messages.
						if ((weight<=0) || (weight>200))
						{
							valid = false;
							MessageBox.Show("Weight must be a whole number greater than zero and under 200."
											, "Incorrect Weight"
											, MessageBoxButtons.OK
											, MessageBoxIcon.Asterisk);
						}
						rootEnum.MoveNext();
					}
				}

				if (valid)
				{
					// The enumerator was used up by the check above, so it is fetched again from
					// the first weight row.
					switch (this._WeightsTabControl.SelectedTab.Text)
					{
						case "Condition":
							rootEnum = this._PropertyGrid.FindProperty(1);
							break;
						case "Obstruction":
							rootEnum = this._PropertyGrid_Obstruct.FindProperty(1);
							break;
						case "Category":
							rootEnum = this._PropertyGrid_Category.FindProperty(1);
							break;
					}

					if (rootEnum != null)
					{
						bool status = false;
						rootEnum.RestrictedToThisLevelAndUnder = true;

						while (rootEnum != rootEnum.RightBound)
						{
							int weight = (int)rootEnum.Property.Value.GetValue();
							// Tag holds the record code set by the Populate method, which links
							// the grid row to its snapshot slot.
							int id = (int)rootEnum.Property.Tag;

							switch (this._WeightsTabControl.SelectedTab.Text)
							{
								case "Condition":
									// A linear search of all 20 slots by code; a code found in
									// more than one slot would be compared against each.
									for (int i = 0; i < MaxItems; i++)
									{
										if (id == this._OldCondition[i, 0])
										{
											int oldWeight = this._OldCondition[i, 1];

											// Unchanged rows send no call. Example: code 5 loaded
											// as 10 and edited to 15 calls the procedure with
											// @Code 5, @NewWeight 15, @OldWeight 10.
											if (weight != oldWeight)
											{
                                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, 
                                                                          "SIGN_UpdateConditionWeight",
                                                                          90,
                                                                          "@Code", id,
                                                                          "@NewWeight", weight,
                                                                          "@OldWeight", oldWeight);

											    // Updating the snapshot keeps a second Save without
											    // further edits from sending the same change again.
											    this._OldCondition[i, 1] = weight;
											    status = true;
											}
										}
									}
									break;
								case "Obstruction":
									for (int i = 0; i < MaxItems; i++)
									{
										if (id == this._OldObstruction[i, 0])
										{
											int oldWeight = this._OldObstruction[i, 1];

											if (weight != oldWeight)
											{
                                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, 
                                                                          "SIGN_UpdateObstructionWeight",
                                                                          90,
                                                                          "@Code", id,
                                                                          "@NewWeight", weight,
                                                                          "@OldWeight", oldWeight);

											    this._OldObstruction[i, 1] = weight;
											    status = true;
											}
										}
									}
									break;
								case "Category":
									for (int i = 0; i < MaxItems; i++)
									{
										if (id == this._OldCategory[i, 0])
										{
											int oldWeight = this._OldCategory[i, 1];

											if (weight != oldWeight)
											{
                                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, 
                                                                          "SIGN_UpdateCategoryWeight",
                                                                          90,
                                                                          "@Code", id,
                                                                          "@NewWeight", weight,
                                                                          "@OldWeight", oldWeight);

											    this._OldCategory[i, 1] = weight;
											    status = true;
											}
										}
									}
									break;
							}
							rootEnum.MoveNext();
						}
						// The success message appears only when at least one call was made; a save
						// with no edits shows nothing.
						if (status)
						{
							MessageBox.Show("Weights saved successfully."
											, "Weights Saved"
											, MessageBoxButtons.OK
											, MessageBoxIcon.Asterisk);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				ToggleControls(true);
				Cursor = Cursors.Default;
			}
		}

		private void _Defaults_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Answering No returns before any query, so no weights change.
				if (MessageBox.Show(this, "Priorities will be recalculated.  Set weights to default values?"
								, "Set Weights to Default Values?", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
								== DialogResult.No)
				{
					return;
				}

				bool isChanged = false;
				// Like Save, only the weights of the visible tab are reset.
				string tabPage = this._WeightsTabControl.SelectedTab.Text;

                DataTable defaultsData;
                short code;
                short oldWeight;
                byte newWeight;

				switch (tabPage)
				{
					case "Condition":
                        // The inner join pairs each code's default weight with its current weight,
                        // so codes missing from either table are ignored.
                        defaultsData = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                               "Select zlkSIGN_Condition.Code, zlkSIGN_Condition.CondWeight, SIGN_CondWt.CondWeight as OldWeight from zlkSIGN_Condition inner join SIGN_CondWt on zlkSIGN_Condition.Code = SIGN_CondWt.Code");
						
						foreach (DataRow row in defaultsData.Rows)
						{
                            // Unboxing casts require the column's exact stored type; a column of
                            // another type throws InvalidCastException, which goes to
                            // DisplayException.
                            code = (short)row["Code"];
                            oldWeight = (short)row["OldWeight"];
                            newWeight = (byte)row["CondWeight"];


                            // Only codes whose current weight differs from the default are
                            // updated; if none differ, no call, reload or message follows.
                            if (oldWeight != newWeight)
                            {
                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGN_UpdateConditionWeight",
                                                          "@Code", code,
                                                          "@OldWeight", oldWeight,
                                                          "@NewWeight", newWeight);
                                isChanged = true;
                            }

						}

						if (isChanged)
						{
							// Reloading the grid also refreshes the snapshot array, so a later
							// Save compares against the reset values.
							this.PopulateCondition();

							MessageBox.Show("Condition weights have been reset to defaults."
								, "Reset to Defaults"
								, MessageBoxButtons.OK
								, MessageBoxIcon.Asterisk);
						}
						break;
					case "Obstruction":
                        defaultsData = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                               "Select zlkSIGN_Obstruction.Code, zlkSIGN_Obstruction.ObstrWeight, SIGN_ObstrWt.ObstrWeight as OldWeight from zlkSIGN_Obstruction inner join SIGN_ObstrWt on zlkSIGN_Obstruction.Code = SIGN_ObstrWt.Code");

						foreach (DataRow row in defaultsData.Rows)
						{
                            code = (short)row["Code"];
                            oldWeight = (short)row["OldWeight"];
						    newWeight = (byte)row["ObstrWeight"];


                            if (oldWeight != newWeight)
                            {
                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGN_UpdateObstructionWeight",
                                                          "@Code", code,
                                                          "@OldWeight", oldWeight,
                                                          "@NewWeight", newWeight);
                                isChanged = true;
                            }

						}

						if (isChanged)
						{
							this.PopulateObstruction();

							MessageBox.Show("Obstruction weights have been reset to defaults."
											, "Reset to Defaults"
											, MessageBoxButtons.OK
											, MessageBoxIcon.Asterisk);
						}
						break;
					case "Category":
                        defaultsData = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                               "Select zlkSIGN_FuncCat.Code, zlkSIGN_FuncCat.CategWeight, SIGN_CategoryWt.CategWeight as OldWeight from zlkSIGN_FuncCat inner join SIGN_CategoryWt on zlkSIGN_FuncCat.Code = SIGN_CategoryWt.Code");

						foreach (DataRow row in defaultsData.Rows)
						{
						    // Here the code is read as a byte and both weights as short, unlike
						    // the other two tabs.
						    byte categoryCode = (byte) row["Code"];
                            oldWeight = (short)row["OldWeight"];
                            short categoryWeight = (short)row["CategWeight"];
    		

                            if (oldWeight != categoryWeight)
                            {
                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGN_UpdateCategoryWeight",
                                                          "@Code", categoryCode,
                                                          "@NewWeight", categoryWeight,
                                                          "@OldWeight", oldWeight);
                                isChanged = true;
                            }

						}

						if (isChanged)
						{
							this.PopulateCategory();

							MessageBox.Show("Category weights have been reset to defaults."
											, "Reset to Defaults"
											, MessageBoxButtons.OK
											, MessageBoxIcon.Asterisk);
						}
						break;
				}

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#region Private Methods

		/// <summary>
		/// Rebuilds the Condition grid from SIGN_CondWt: column 1 is the label, column 3 the
		/// integer value and column 0 the code kept in Tag.
		/// </summary>
		private void PopulateCondition()
		{
			try
			{
				// Clearing first means a reload after Set to Defaults replaces the old rows
				// instead of adding to them.
				_PropertyGrid.Clear();

				int id = 1;
				// The root category takes id 0, so the weight rows, which take ids 1 upward, can
				// be found by Save through FindProperty(1).
				PropertyEnumerator rootEnum = _PropertyGrid.AppendRootCategory(0, "Condition Settings");
				rootEnum.Property.Comment = "This section contains condition  information.";

				DataTable table = null;
                // The query runs inside the delegate passed to ExecuteDbTransaction; the table
                // variable is set in the delegate.
                DALBase.ExecuteDbTransaction(delegate(System.Data.Common.DbTransaction transaction)
				    {
				        using (table = DAL.Inline.GetDataTable(transaction, "Select * from SIGN_CondWt Where Code <> 0"))
				        {
				            foreach (DataRow row in table.Rows)
				            {
				                _PropertyGrid.AppendManagedProperty(rootEnum,
				                                                    id,
				                                                    row[1].ToString(),
				                                                    typeof (int),
				                                                    int.Parse(row[3].ToString()),
				                                                    string.Empty).Property.Tag = int.Parse(row[0].ToString());

				                // Slot id - 1 lines up with grid property id, so the first row
				                // fills slot 0.
				                this._OldCondition[id - 1, 0] = int.Parse(row[0].ToString());
				                this._OldCondition[id - 1, 1] = int.Parse(row[3].ToString());
				                id++;
				            }
				        }
				    }, CoreUtils.GlobalUserInfo.ConnectionInfo, null);

				// Sizes the label column to the loaded labels before the grid is redrawn.
				_PropertyGrid.AdjustLabelColumn();
				_PropertyGrid.Refresh();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}

		}

		/// <summary>
		/// Same steps as PopulateCondition, reading SIGN_ObstrWt into the Obstruction grid and
		/// snapshot.
		/// </summary>
		private void PopulateObstruction()
		{
			try
			{
				_PropertyGrid_Obstruct.Clear();

				int id = 1;
				PropertyEnumerator rootEnum = _PropertyGrid_Obstruct.AppendRootCategory(0, "Obstruction Settings");
				rootEnum.Property.Comment = "This section contains obstruction information.";

			    DataTable table = null;
                DALBase.ExecuteDbTransaction(delegate(System.Data.Common.DbTransaction transaction)
				    {
				        using (table = DAL.Inline.GetDataTable(transaction, "Select * from SIGN_ObstrWt Where Code <> 0"))
				        {
				            foreach (DataRow row in table.Rows)
				            {
				                _PropertyGrid_Obstruct.AppendManagedProperty(rootEnum,
				                                                             id,
				                                                             row[1].ToString(),
				                                                             typeof (int),
				                                                             int.Parse(row[3].ToString()),
				                                                             string.Empty).Property.Tag =
				                    int.Parse(row[0].ToString());

				                this._OldObstruction[id - 1, 0] = int.Parse(row[0].ToString());
				                this._OldObstruction[id - 1, 1] = int.Parse(row[3].ToString());
				                id++;
				            }
				        }
				    }, CoreUtils.GlobalUserInfo.ConnectionInfo, null);

				_PropertyGrid_Obstruct.AdjustLabelColumn();
				_PropertyGrid_Obstruct.Refresh();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Same steps as PopulateCondition, reading SIGN_CategoryWt, but rows are filtered on a
		/// nonzero weight rather than a nonzero code.
		/// </summary>
		private void PopulateCategory()
		{
			try
			{
				_PropertyGrid_Category.Clear();

				int id = 1;
				PropertyEnumerator rootEnum = _PropertyGrid_Category.AppendRootCategory(0, "Category Settings");
				rootEnum.Property.Comment = "This section contains category information.";

                DataTable table = null;
			    DALBase.ExecuteDbTransaction(delegate(System.Data.Common.DbTransaction transaction)
				    {
                        using (table = DAL.Inline.GetDataTable(transaction, "SELECT * FROM SIGN_CategoryWt WHERE SIGN_CategoryWt.CategWeight <> 0"))
				        {
				            foreach (DataRow row in table.Rows)
				            {
				                // The code is also passed as a PropertyIdAttribute on this grid
				                // only.
				                int code = int.Parse(row[0].ToString());
				                _PropertyGrid_Category.AppendManagedProperty(rootEnum,
				                                                             id,
				                                                             row[1].ToString(),
				                                                             typeof (int),
				                                                             int.Parse(row[3].ToString()),
				                                                             string.Empty,
				                                                             new PropertyIdAttribute(code)).Property.Tag =
				                    int.Parse(row[0].ToString());

				                this._OldCategory[id - 1, 0] = int.Parse(row[0].ToString());
				                this._OldCategory[id - 1, 1] = int.Parse(row[3].ToString());
				                id++;
				            }
				        }
				    }, CoreUtils.GlobalUserInfo.ConnectionInfo, null);

				_PropertyGrid_Category.AdjustLabelColumn();
				_PropertyGrid_Category.Refresh();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}

		}

		/// <summary>
		/// Enables or disables every button, the tab control and all three grids together; Save
		/// calls it with false before its work and with true in finally.
		/// </summary>
		private void ToggleControls(bool enable)
		{
			this._SaveButton.Enabled = enable;
			this._DefaultsButton.Enabled = enable;
			this._CancelButton.Enabled = enable;

			this._WeightsTabControl.Enabled = enable;
			this._PropertyGrid.Enabled = enable;
			this._PropertyGrid_Category.Enabled = enable;
			this._PropertyGrid_Obstruct.Enabled = enable;
		}

		#endregion

	}
}
