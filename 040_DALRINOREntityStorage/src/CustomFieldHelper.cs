/*
 * Manages the user-defined columns of one entity table: it finds that table's custom-fields set,
 * lets users add, rename and delete columns through dialogs, and writes the changes to the
 * database. Helpers are created through the GetCustomFieldHelper factories and kept in a static
 * list with at most one helper per table. Both static members, the helper list and
 * InstanceColumnsChanged, are separate for each closed type T. Each edit path builds a working
 * collection of CustomColumn rows, validates new names with CanAddColumn, and passes the
 * collection to ApplyCustomFieldChanges. That method runs the row writes, the ALTER TABLE and the
 * lookup-table scripts in one transaction, then replaces the set's column list and raises the
 * change events.
 */
namespace DALRINOR.Entity.Storage
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using DALRINOR.Common.DB.PCL;
	using DALRINOR.Common.Extensions.PCL;
	using DALRINOR.Common.PCL;
	using DALRINOR.Entity.View.Core;
	using DALRINOR.Common.DB.PCL.DAL;
	using DALRINOR.Common.DB.PCL.CustomFields;
	using System.Data.Common;
	using System.Linq;
	using System.Reflection;
	using System.Threading.Tasks;
	
	/// <summary>
	/// The debugger shows the schema and name of the custom-fields table and the number of custom
	/// columns.
	/// </summary>
	[DebuggerDisplay("Entity={CustomFieldsDBSet.EntityInitializer.Table.Schema}.{CustomFieldsDBSet.EntityInitializer.Table.Name}, Count={Count}")]
	public class CustomFieldHelper<T> : CustomFieldHelperBase, ICustomFieldHelper
	where T : IEntityModel, new()
	{
		private readonly DBSetInternal<T> _OwnerDBSet;
		private readonly ISQLLanguageService _LanguageService;

		public IDBSet HostDBSet { get { return _OwnerDBSet; } }
		private static readonly List<CustomFieldHelper<T>> _CreatedHelpers = new List<CustomFieldHelper<T>>();
		private static event EventHandler InstanceColumnsChanged;
		private ICustomFieldsDBSet _CustomFieldsDBSet;
		private bool _LastChangesApplied;

		private CustomFieldHelper(DBSetInternal<T> ownerDBSet, ISQLLanguageService languageService)
		{
			var type = typeof(T);
			var fullname = type.FullName;
			System.Diagnostics.Trace.WriteLine("CustomFieldHelper Created For Type: " + typeof(T).FullName);
			
			_OwnerDBSet = ownerDBSet;
			_LanguageService = languageService;

			// DBContextManager creates the custom-field database only when all three hold: the
			// owner's connection string differs from the custom-field context's, that context does
			// not exist yet, and the owner's SQL implementation is known.
			if (_OwnerDBSet.ConnectionProvider.ADONETConnectionString != EntityStorageManager.CustomFieldDBContext.ConnectionProvider.ADONETConnectionString &&!EntityStorageManager.CustomFieldDBContext.Exists() && _OwnerDBSet.ConnectionProvider.Implementation != SqlImplementation.Unknown)
			{
				DBContextManager manager = new DBContextManager(EntityStorageManager.CustomFieldDBContext, languageService);
				manager.EnsureDBContextExists();
			}

			// An entity that holds custom data, in a table that keeps custom fields, reads them through the set over its
			// custom-fields table (its initializer's CustomFieldsInitializer).
			IEntityDBInitializer customFieldsInitializer = (_OwnerDBSet.EntityInitializer as EntityDBInitializer)?.CustomFieldsInitializer;
			// If there is no CustomFieldsInitializer, or T is not an IInstanceDataEntity,
			// CustomFieldsDBSet stays null. HasCustomFields is then false and EditCustomFields
			// throws at its guard.
			if (customFieldsInitializer != null && typeof(IInstanceDataEntity).IsAssignableFrom(typeof(T)))
				CustomFieldsDBSet = Storage.CustomFieldsDBSet.GetCustomFieldsDBSet(_OwnerDBSet.ConnectionProvider, languageService, customFieldsInitializer);

			// Every helper of this T subscribes to the shared static event, so a committed change
			// in any one of them makes all of them reinitialize their custom-fields sets.
			InstanceColumnsChanged += (sender, args) =>
				{
					System.Diagnostics.Trace.WriteLine("Consistency Handler Called For Type: " + typeof(T).FullName);
					this.CustomFieldsDBSet.ReInitialize();
				};

			// Tables are matched with ==. A second helper for a table already in the list throws,
			// which is why both factories search the list before constructing.
			if (_CreatedHelpers.Count != 0 && _CreatedHelpers.Any(cust => cust.HostDBSet.EntityInitializer.Table == ownerDBSet.EntityInitializer.Table))
			{
				var error = "There should only be one custom helper per type and table: " + typeof(T).FullName + " with table " + ownerDBSet.EntityInitializer.Table.Schema + "." + ownerDBSet.EntityInitializer.Table.Name + ".";
				throw new Exception(error);
			}
			_CreatedHelpers.Add(this);
		}

		[Obsolete("Use LanguageService implementation")]
		public static CustomFieldHelper<T> GetCustomFieldHelper(DBSetInternal<T> ownerDBSet)
		{
			// Takes the language service from the owner's connection provider and otherwise
			// follows the same lookup-or-create steps as the overload below.
			ISQLLanguageService languageService = ownerDBSet.ConnectionProvider.LanguageService;
			CustomFieldHelper<T> h = null;
			// Locking on ownerDBSet only serializes callers that pass this same set instance.
			lock (ownerDBSet)
			{
				h = _CreatedHelpers.FirstOrDefault(cust => cust.HostDBSet.EntityInitializer.Table == ownerDBSet.EntityInitializer.Table);
				if (h == null)
				{
					h = new CustomFieldHelper<T>(ownerDBSet, languageService);
				}
			}
			return h;
		}
			
		public static CustomFieldHelper<T> GetCustomFieldHelper(DBSetInternal<T> ownerDBSet, ISQLLanguageService languageService)
		{
			CustomFieldHelper<T> h = null;
			lock (ownerDBSet)
			{
				h = _CreatedHelpers.FirstOrDefault(cust => cust.HostDBSet.EntityInitializer.Table == ownerDBSet.EntityInitializer.Table);
				if (h == null)
				{
					h = new CustomFieldHelper<T>(ownerDBSet, languageService);
				}
			}
			return h;
		}

		public int Count
		{
			get
			{
				// Enumerates the custom-fields set's current column list each time it is read.
				return CustomFieldsDBSet.CustomColumns.Count();
			}
		}
		public ICustomFieldsDBSet CustomFieldsDBSet { get { return _CustomFieldsDBSet; } set { _CustomFieldsDBSet = value; _CustomFieldsDBSet = value; } }
		public bool HasCustomFields { get { return (CustomFieldsDBSet != null); } }

		public async Task EditCustomFields() {
			try {
				// Without a custom-fields set there is no table to edit, so the call stops here
				// and the exception is shown by the catch at the end.
				if(!HasCustomFields)
					throw new NotImplementedException("Custom fields are not available for this type.");
				var customFieldsTA = CustomFieldsDBSet.EntityInitializer.Table;
				// Keeps every stored CustomColumn row whose Table and Schema match the
				// custom-fields table. Unlike AddCustomField, this does not filter on IsActive.
				var filteredCols = ((GenericDAL<CustomColumn>)EntityStorageManager.CustomFieldDBContext.CustomColumns).Retrieve()
					.Where(cc => cc.Table == customFieldsTA.Name && cc.Schema == customFieldsTA.Schema);
				// An ObservableCollection lets the list view show columns that the save command
				// adds.
				var cols = new ObservableCollection<CustomColumn>(filteredCols);
				// Each run of this command builds a fresh column and reopens the edit dialog until
				// the input is valid or the dialog is cancelled. Its can-execute delegate always
				// returns true.
				var saveCommand = new WinCommand(async (o) => {
					try
					{
						var newCol = new CustomColumn() { IsNew = true };
						newCol.InitializeStorageContext(EntityStorageManager.CustomFieldDBContext);
						var newColResult = DialogResult.Cancel;
						bool isValidOrCancelled = false;
						// An OK or Yes result that fails validation shows a warning and reopens
						// the dialog with the values entered. Any other result ends the loop.
						while (!isValidOrCancelled)
						{
							newColResult = await UIHelper.EditItem(newCol);
							if (newColResult == DialogResult.OK || newColResult == DialogResult.Yes)
							{
								string reason;
								// newCol is not in cols yet, so it is only compared with the
								// columns already listed.
								if (CanAddColumn(cols, newCol, out reason))
								{
									newCol.Schema = CustomFieldsDBSet.EntityInitializer.Table.Schema;
									newCol.Table = CustomFieldsDBSet.EntityInitializer.Table.Name;
									cols.Add(newCol);
									isValidOrCancelled = true;

									// The new column is written at once, in its own transaction,
									// without waiting for the list dialog's OK.
									this.ApplyCustomFieldChanges(cols, CustomFieldsDBSet.EntityInitializer.Table);

									newCol.DeleteRequested += (deleteSender, deleteArgs) =>
									{
										this.ApplyCustomFieldChanges(cols, CustomFieldsDBSet.EntityInitializer.Table);
									};
									// This name is captured once, so a rejected rename of this
									// column always reverts to its name at creation.
									var displayName = newCol.DisplayName;
									newCol.PropertyChanged += (propSender, propArgs) =>
									{
										if (propArgs.PropertyName == "DisplayName" && cols.Where(column => column.DisplayName == ((CustomColumn)propSender).DisplayName
												&& column.ID != ((CustomColumn)propSender).ID).ToList().Any())
										{
											UIHelper.MessageBox.Show("Label \"" + ((CustomColumn)propSender).DisplayName + "\" is being used by another custom field.", "Invalid Display Name", DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxButtons.OK, DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxIcon.Warning);
											((CustomColumn)propSender).DisplayName = displayName;
										}
									};
									// Resets the host set's cache so its rows are read again with
									// the new column.
									CustomFieldsDBSet.CustomFieldHelper.HostDBSet.Cache.Reset();
								}
								else
								{
									string message = "Column name is invalid for " + HostDBSet.EntityInitializer.Type.DisplayName() + "." + Environment.NewLine;
									message += reason + Environment.NewLine + "Please change the field name in order to save the new field.";
									UIHelper.MessageBox.Show(message, "Invalid Column Name", DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxButtons.OK, DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxIcon.Warning);
								}
							}
							else
							{
								isValidOrCancelled = true;
							}
						}
					}
					catch (Exception ex)
					{
						// The command's async lambda has no caller to rethrow to, so failures are
						// only displayed.
						PortableUtils.DisplayException(ex);
					}
				}, (o) => true);
				// Register to the delete requested
				EventHandler deleteHandler = (deleteSender, deleteArgs) => {
					this.ApplyCustomFieldChanges(cols, CustomFieldsDBSet.EntityInitializer.Table);
				};
				foreach (var col in cols)
				{
					col.DeleteRequested += deleteHandler;
					// Kept per column and updated after every accepted rename, so a rejected
					// rename goes back to the last accepted label. Example: renaming "Width" to
					// "Size" while another column is "Size" warns and sets "Width" back. The
					// handler runs again, finds no clash and stores "Width".
					var prevDisplayName = col.DisplayName;
					col.PropertyChanged += (propSender, propArgs) =>
					{
						// notify re displayname changes for custom columns
						if (propArgs.PropertyName == "DisplayName")
						{
							if (cols.ToList().Where(column => column.DisplayName == ((CustomColumn)propSender).DisplayName
									&& column.ID != ((CustomColumn)propSender).ID).Any())
							{
								UIHelper.MessageBox.Show("\"" + ((CustomColumn)propSender).DisplayName + "\" is the label for another custom field.", "Invalid Label", DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxButtons.OK, DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxIcon.Warning);
								((CustomColumn)propSender).DisplayName = prevDisplayName; //reset the display name if invalid
								return;
							}
							else
							{
								prevDisplayName = ((CustomColumn)propSender).DisplayName;
							}
						}
					};
				}
				var model = new ModelListViewModel<CustomColumn>(cols, saveCommand);
				var result = await UIHelper.EditModelList<CustomColumn>("Edit " + _OwnerDBSet.EntityInitializer.Type.DisplayName() + " Custom Fields", model);
				// Only OK applies the collection here. Columns already added or deleted through
				// the command or delete handlers stay applied even after a cancel.
				if (result == DialogResult.OK)
				{
					this.ApplyCustomFieldChanges(cols, customFieldsTA);
				}
			}
			catch (Exception ex)
			{
				PortableUtils.DisplayException(ex);
			}

		}

		private async Task<DialogResult> ShowCustomColumnEditWindow(CustomColumn customCol, ObservableCollection<CustomColumn> columnCollection)
		{
			// Follows the same validate-and-retry loop as the save command in EditCustomFields and
			// returns the last dialog result. On success it adds the column, applies the
			// collection and attaches a delete handler.
			var result = DialogResult.Cancel;
			bool isValidOrCancelled = false;
            while (!isValidOrCancelled)
			{
				result = await UIHelper.EditItem(customCol);
				if (result == DialogResult.OK || result == DialogResult.Yes)
				{
					string reason;
					if (CanAddColumn(columnCollection, customCol, out reason))
					{
						customCol.Schema = CustomFieldsDBSet.EntityInitializer.Table.Schema;
						customCol.Table = CustomFieldsDBSet.EntityInitializer.Table.Name;
						columnCollection.Add(customCol);
						isValidOrCancelled = true;

						// This applies the change right away; AddCustomField applies the
						// collection a second time when this returns OK or Yes.
						this.ApplyCustomFieldChanges(columnCollection, CustomFieldsDBSet.EntityInitializer.Table);

						EventHandler deleteHandler = (deleteSender, deleteArgs) =>
                        {
                            ApplyCustomFieldChanges(columnCollection, CustomFieldsDBSet.EntityInitializer.Table);
						};
						customCol.DeleteRequested += deleteHandler;
					}
					else
					{
						string message = "Column name is invalid for " + _OwnerDBSet.EntityInitializer.Type.DisplayName() + "." + Environment.NewLine;
						message += reason + Environment.NewLine + "Please change the field name in order to save the new field.";
						UIHelper.MessageBox.Show(message, "Invalid Column Name", DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxButtons.OK, DALRINOR.Entity.View.Core.MessageHelpers.MessageBoxIcon.Warning);
					}
				}
				else
				{
					isValidOrCancelled = true;
				}
				
			}
			return result;
		}

		public async Task<ICustomColumn> AddCustomField(string seedName, bool noInterface = false)
		{
			// The seed name becomes the display name, and the column is bound to the custom-field
			// context before the shared overload runs.
			var newColumn = new CustomColumn(true) { DisplayName = seedName };
			newColumn.InitializeStorageContext(EntityStorageManager.CustomFieldDBContext);
			var result = await this.AddCustomField(newColumn, noInterface);
			return result;
		}

		public async Task<ICustomColumn> AddCustomField(ICustomColumn newColumn, bool noInterface = false)
		{
			try
			{
				// IsNew makes ApplyCustomFieldChanges create the row and include the column in the
				// ALTER TABLE script.
				newColumn.IsNew = true;
				TableAttribute customFieldsTA = CustomFieldsDBSet.EntityInitializer.Table;
				// Only active rows of this custom-fields table are loaded, so inactive columns are
				// not part of the name checks or of the ALTER script built from this collection.
				var filteredCols = ((GenericDAL<CustomColumn>)EntityStorageManager.CustomFieldDBContext.CustomColumns).Retrieve()
					.Where(cc => cc.Table == customFieldsTA.Name && cc.Schema == customFieldsTA.Schema && cc.IsActive);
				var cols = new ObservableCollection<CustomColumn>(filteredCols);
				if (noInterface == false)
				{
					// The cast requires a CustomColumn; any other ICustomColumn raises an
					// exception that is wrapped below.
					var result = await ShowCustomColumnEditWindow((CustomColumn)newColumn, cols);
					if (result == DialogResult.OK || result == DialogResult.Yes)
					{
						this.ApplyCustomFieldChanges(cols, customFieldsTA);
						// If ShowCustomColumnEditWindow already committed, IsNew has been cleared,
						// so this pass only rewrites rows and raises the events again. The column
						// is returned only if this last apply committed, otherwise null.
						return _LastChangesApplied ? newColumn : null;
					}
				}
				else
				{
					// Adds the column without the dialog and without the CanAddColumn name checks.
					cols.Add((CustomColumn)newColumn);
					ApplyCustomFieldChanges(cols, customFieldsTA);
					return _LastChangesApplied ? newColumn : null;
				}
				
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to create the custom field.", ex);
			}

			// Reached when the dialog is cancelled or returns something other than OK or Yes.
			return null;
		}

		private void ApplyCustomFieldChanges(IList<CustomColumn> cols, TableAttribute customFieldsTA)
		{
			try
			{
				// Cleared first, so callers such as AddCustomField read false on every failure
				// path, including the outer catch.
				_LastChangesApplied = false;
				IEnumerable<ICustomColumn> newCols = new List<ICustomColumn>();
				// The connection comes from the custom-fields set's provider. The custom-field
				// context calls made with this transaction run on it as well.
				using (var conn = ((IDAL)this.CustomFieldsDBSet).ConnectionProvider.CreateConnection())
				{
					conn.Open();
					using (var trans = conn.BeginTransaction())
					{
						try
						{
							newCols = ApplyCustomFieldChanges(cols, customFieldsTA, trans);
							trans.Commit();
							_LastChangesApplied = true;
						}
						catch (Exception ex)
						{
							// After a rollback the method returns early: the set's column list is
							// not replaced and no events are raised.
							trans.Rollback();
							PortableUtils.DisplayException(ex);
							UIHelper.MessageBox.Show("Please close the module and reopen it to avoid further errors.");
							return;
						}
						// Runs only after a successful commit.
						this.CustomFieldsDBSet.CustomColumns = cols.ToList();
					}	
				}

				// Listeners are notified only when the transaction was committed.
				if (CustomFieldsDBSet.DisableInitialize == false)
				{
					// The static event makes every helper of this T reinitialize its custom-fields
					// set. The instance event then reports the columns created in this pass.
					OnInstanceColumnsChanged();
					OnCustomFieldsDefinitionChanged(newCols);
				}
			}
			catch (Exception ex)
			{
				PortableUtils.DisplayException(ex);
			}
		}

		private IEnumerable<ICustomColumn> ApplyCustomFieldChanges(IList<CustomColumn> cols, TableAttribute customFieldsTA, DbTransaction dbTransaction)
		{
			try
			{
				// Every row in the collection is first written with Update inside the transaction,
				// before new and deleted rows are handled.
				foreach (var col in cols)
				{
					((GenericDAL<CustomColumn>)EntityStorageManager.CustomFieldDBContext.CustomColumns).Update(col, dbTransaction);
				}

                // Both lists are taken before any flag or membership changes, so later steps all
                // work on the same snapshot.
                var newCols = cols.Where(col => col.IsNew).ToList();
				var removedCols = cols.Where(col => col.IsDeleted).ToList();

				foreach (var newCol in newCols)
                {
                    // For a foreign-entity column, the lookup table attribute is built before
                    // Create so the stored row includes it.
                    if (newCol.CustomType.IsForeignEntity)
                    {
                        newCol.LookupTable = newCol.CustomType.BuildForeignTableAttribute(customFieldsTA, newCol);
                    }
					EntityStorageManager.CustomFieldDBContext.CustomColumns.Create((CustomColumn)newCol, dbTransaction);
				}

				foreach(var deletedCol in removedCols)
				{
					EntityStorageManager.CustomFieldDBContext.CustomColumns.Delete((CustomColumn)deletedCol, dbTransaction);
				}

				// Lookup tables of deleted foreign-entity columns are dropped in the same
				// transaction as the row deletes.
				foreach (var dropCol in removedCols.Where(col => col.CustomType.IsForeignEntity))
                {
                    RemoveTableForLookup(dropCol, dbTransaction);
                }

				if (cols.Any(col => col.IsDeleted || col.IsNew))
				{
					// The script is built from the whole collection, including rows flagged new or
					// deleted, and runs only when at least one such row exists. A failure is
					// rethrown with the script text, so the caller rolls back.
					var alterTableScript = _LanguageService.CreateAlterTable(CustomFieldsDBSet.EntityInitializer, cols);
					try
					{
						DALUtils.Inline.ExecuteNonQuery(dbTransaction, alterTableScript);
					}
					catch (Exception ex)
					{
						throw new Exception("Failed to alter the custom field table: " + CustomFieldsDBSet.EntityInitializer.TableKey + " in script '" + alterTableScript + "'", ex);
					}
				}
				
				// Lookup tables for new foreign-entity columns are created only after the
				// custom-fields table has been altered.
				foreach (var lookupField in newCols.Where(col => col.CustomType.IsForeignEntity))
				{
					CreateTableForLookup(lookupField, dbTransaction);
                }

                // Handlers get the open transaction and can do their own work in it; an exception
                // from a handler rolls back everything above.
                this.OnCustomFieldsDefinitionChanging(newCols, removedCols, dbTransaction);

				foreach (var removeCol in removedCols)
				{
					cols.Remove(removeCol);
				}

				// IsNew is cleared and written back, so a later apply of the same collection does
				// not create the row or alter the table again.
				foreach(var notNew in newCols)
				{
					notNew.IsNew = false;
					((GenericDAL<CustomColumn>)EntityStorageManager.CustomFieldDBContext.CustomColumns).Update(notNew, dbTransaction);
				}

				// Iterates over a copy because the loop removes inactive columns from the list it
				// reads.
				foreach (var deletedCol in cols.ToList())
                {
					if (!deletedCol.IsActive)
					{
						cols.Remove(deletedCol);
					}
				}


				return newCols;
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to create custom field.", ex);
			}
		}

        private void CreateTableForLookup(ICustomColumn newLookupField, DbTransaction dbTransaction)
        {
            // Gets an initializer for CustomLookupValue bound to the column's LookupTable, runs
            // its create script, and inserts the Undefined row through the set's internal Create
            // in the same transaction.
            var lookupInitializer = EntityDBInitializer.GetOrCreate(typeof (CustomLookupValue), _LanguageService,
                null, newLookupField.LookupTable);

			DALUtils.Inline.ExecuteNonQuery(dbTransaction, lookupInitializer.CreateSqlScript);
			DBSet<CustomLookupValue> customLookupDBSet = new DBSet<CustomLookupValue>(((IDAL)CustomFieldsDBSet).ConnectionProvider, _LanguageService, lookupInitializer);
			IDBSetInternal internalLookupDBSet = (IDBSetInternal)customLookupDBSet;
            internalLookupDBSet.Create(dbTransaction, CustomLookupValue.Undefined(), true);
		}

        private void RemoveTableForLookup(ICustomColumn removedLookupField, DbTransaction dbTransaction)
        {
            var customColumnsTA = CustomFieldsDBSet.EntityInitializer.Table;
            TableAttribute lookupTable = removedLookupField.LookupTable;
            var lookupInitializer = EntityDBInitializer.GetOrCreate(typeof(CustomLookupValue), _LanguageService, null, lookupTable);
			// Drops the lookup table named in the removed column's LookupTable, using the same
			// transaction.
			DALUtils.Inline.ExecuteNonQuery(dbTransaction, lookupInitializer.DropSqlScript);
		}

		public event EventHandler<CustomFieldsDefinitionChangingEventArgs> CustomFieldsDefinitionChanging;

        public event EventHandler<CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged
        {
            // Subscriptions are forwarded to a private event, which
            // OnCustomFieldsDefinitionChanged raises.
            add { PrivateCustomFieldsDefinitionChanged += value; }
            remove { PrivateCustomFieldsDefinitionChanged -= value; }
        }
		private event EventHandler<CustomFieldsDefinitionChangedEventArgs> PrivateCustomFieldsDefinitionChanged;

		private bool CanAddColumn(IList<CustomColumn> columnCollection, ICustomColumn customCol, out string reason)
		{
			// An empty display name returns false at once with its own reason. The later checks
			// all run to the end, and reason keeps the message of the last check that failed.
			bool doesNotBreakRules = !customCol.DisplayName.IsNullOrEmpty();
			if (!doesNotBreakRules)
			{
				reason = "Column name cannot be empty.";
				return doesNotBreakRules;
			}

			reason = "";
			//Design time checks
			foreach (PropertyInfo pInfo in _OwnerDBSet.EntityInitializer.ColumnAttributes.Keys)
			{
				// Built-in properties are compared by display name with the new column's
				// DisplayName.
				if (customCol.DisplayName == pInfo.DisplayName())
				{
					doesNotBreakRules = false;
					reason = "Column name cannot be a duplicate of built in column names.";
				}
			}

			foreach (var relRes in _OwnerDBSet.EntityInitializer.RelationshipResolvers)
			{
				if (relRes.RelData.HasForeignColumnsInHostTable)
				{
					foreach (var hCol in relRes.RelData.RelationshipColumns)
					{
						// Foreign-key columns stored in the host table are compared by Name, not
						// by DisplayName.
						if (customCol.Name == hCol.Name)
						{
							doesNotBreakRules = false;
							reason = "Column name cannot be a duplicate of built in column names.";
						}
					}
				}
			}

			//Run time checks
			foreach (var col in columnCollection)
			{
				// Any column already in the collection with the same display name rejects the new
				// one. Example: "Price" fails when a listed custom column is also labelled
				// "Price".
				if (col.DisplayName == customCol.DisplayName)
				{
					doesNotBreakRules = false;
					reason = "Column name cannot be a duplicate of built in column names.";
				}
			}
			return doesNotBreakRules;
		}

		
		public void CallCustomFieldUpdateTriggers() {
			// Raises both events with an empty list of new columns and, unlike
			// ApplyCustomFieldChanges, does not check DisableInitialize.
			OnInstanceColumnsChanged();
			this.OnCustomFieldsDefinitionChanged(new List<ICustomColumn>());
		}

		public bool HasCustomField(PropertyInfo propi, out ICustomColumn cust)
		{
			// A property matches a custom column only when both its name and its type agree with
			// the column's PropertyName and ImitationType; the first match is returned.
			cust = CustomFieldsDBSet.CustomColumns.FirstOrDefault(cc => propi.Name == (cc.PropertyName) && propi.PropertyType == cc.CustomType.ImitationType);
			return (cust != null);
		}


		protected virtual void OnCustomFieldsDefinitionChanged(IEnumerable<ICustomColumn> newCols)
		{
			PrivateCustomFieldsDefinitionChanged?.Invoke(this, new CustomFieldsDefinitionChangedEventArgs(newCols));
		}
		protected virtual void OnCustomFieldsDefinitionChanging(IEnumerable<ICustomColumn> newColumns, IEnumerable<ICustomColumn> removedColumns, DbTransaction dbTransaction)
		{
			// The event args carry the transaction and this helper, so handlers can act on the
			// pending change before commit.
			CustomFieldsDefinitionChanging?.Invoke(this, new CustomFieldsDefinitionChangingEventArgs(newColumns, removedColumns, dbTransaction, this));
		}

		private static void OnInstanceColumnsChanged()
		{
			// The event is static, so it is raised with a null sender and reaches the helpers of
			// every table for this T.
			InstanceColumnsChanged?.Invoke(null, EventArgs.Empty);
		}
	}
}
