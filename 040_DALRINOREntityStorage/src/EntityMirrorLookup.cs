namespace DALRINOR.Entity.Storage
{
	using DALRINOR.Common.DB.PCL;
	using DALRINOR.Common.Extensions.PCL;
	using System;
	using System.Linq;
	using System.Collections.Generic;

	/// <summary>
	/// Class EntityMirrorLookup.
	/// </summary>
	/// <seealso cref="EnhancedLookup{T}" />
	/// <seealso cref="System.IEquatable{EntityMirrorLookup{T}}" />
	[System.Diagnostics.DebuggerDisplay("Lookup={LookupName}, Type={TypeName}")]
	public class EntityMirrorLookup<T> : EnhancedLookup<T>, IEquatable<EntityMirrorLookup<T>> where T : EntityMirrorLookupValue<T>, IEntityModel, IDatabaseEntity, new()
	{
		/// <summary>
		/// The database set.
		/// </summary>
		/// <value>The database set.</value>
		public IDBSet DBSet
		{
			get;
		}

		private readonly DBSet<T> _Set;

		/// <summary>
		/// Loads the values of the set's table, ordered by description with the undefined and
		/// unknown values last.
		/// </summary>
		public EntityMirrorLookup(DBSet<T> dbSet)
		{
			_Set = dbSet;
			DBSet = dbSet;
			Table = dbSet.EntityInitializer.TableKey;
			Refreshed += EntityMirrorLookup_Refreshed;
			Refresh();
		}

		protected override IEnumerable<T> Load() => _Set.Retrieve("1=1" + Format(_Set), new List<object>());

		/// <summary>
		/// Gets the undefined.
		/// </summary>
		/// <value>The undefined.</value>
		public static T Undefined
		{
			get
			{
				// A new instance is built on every read, so reference comparison between two reads
				// of Undefined is always false.
				T tValue = new T
				{
					Description = "Undefined",
					ID = 0
				};
				return tValue;
			}
		}

		/// <summary>
		/// Gets the full name of the value type.
		/// </summary>
		private string TypeName
		{
			get
			{
				return typeof(T).FullName;
			}
		}

		/// <summary>
		/// Formats the specified database set.
		/// </summary>
		/// <param name="dbSet">The database set.</param>
		/// <returns>The formatted text.</returns>
		private static string Format(DBSet<T> dbSet)
		{
			// The column is matched on either the mapped column name or the property name being
			// "Description". If neither matches, description is null and the next line throws.
			var description = dbSet.EntityInitializer.ColumnAttributes.FirstOrDefault(kvp => kvp.Value.Name == "Description" || kvp.Key.Name == "Description").Value;
			// Sorts by description but pushes 'Undefined', '[Undefined]' and 'Unknown' after all
			// other values. For example, A, Unknown, B sorts as A, B, Unknown.
			var formatted = " ORDER BY CASE WHEN [" + description.Name + "] = 'Undefined' THEN 2 ELSE 1 END, CASE WHEN [" + description.Name + "] = '[Undefined]' THEN 2 ELSE 1 END, CASE WHEN [" + description.Name + "] = 'Unknown' THEN 2 ELSE 1 END, [" + description.Name + "]"; ;
			return formatted;
		}

		/// <summary>
		/// Handles the Refreshed event of the EntityMirrorLookup control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void EntityMirrorLookup_Refreshed(object sender, EventArgs e)
		{
			// The value objects are rebuilt on refresh, so each one is given the lookup's set
			// again.
			foreach (var value in this)
			{
				value.DBSet = DBSet;
			}
		}

		/// <summary>
		/// Gets the table to select data from.
		/// </summary>
		/// <value>The table name.</value>
		public override string Table { get; }

		/// <summary>
		/// Ensures the value exists.
		/// </summary>
		/// <param name="value">The value.</param>
		public void EnsureValueExists(T value)
		{
			if (!Contains(value))
			{
				// The new ID is one above the current highest. For IDs 1, 2 and 5 it gets 6; for
				// an empty lookup, 1 if MaxOrDefault gives 0.
				value.ID = this.Select(w => w.ID).MaxOrDefault() + 1;
				DBSet.Create(value);
				// Refresh reloads the list so that Contains sees the new value next time.
				Refresh();
			}
		}

		/// <summary>
		/// Creates the specified val.
		/// </summary>
		/// <param name="val">The val.</param>
		/// <returns>The created value.</returns>
		public override T Create(ref T val)
		{
			bool keepId = false;

			// An ID of -1 marks a value without an ID; any other ID, including 0, is kept and
			// passed to the set as is.
			if (val.ID != -1)
			{
				keepId = true;
			}

			if (val.ID == -1)
			{
				// The ID is chosen from the values loaded in memory, so rows added by others since
				// the last refresh can give a clash.
				val.ID = this.MaxOrDefault(v => v.ID) + 1;
			}

			((IDBSetInternal)DBSet).Create(val, keepId);
			// The lookup is reloaded after the insert so that it contains the new value.
			Refresh();
			return val;
		}

		/// <summary>
		/// Defaults this instance.
		/// </summary>
		/// <returns>The default.</returns>
		public override T Default()
		{
			// The default value carries the set so that later calls on the value can reach the
			// database.
			T val = new T
			{
				DBSet = DBSet
			};
			return val;
		}

		/// <summary>
		/// Deletes the specified val.
		/// </summary>
		/// <param name="val">The val.</param>
		public override void Delete(T val)
		{
			DBSet.Delete(val);
			Refresh();
			// After reloading, the set is handed to each value again, as the refresh handler also
			// does.
			foreach (var value in this)
			{
				value.DBSet = DBSet;
			}
		}

		/// <summary>
		/// Lookups the value in use.
		/// </summary>
		/// <param name="eLookupValue">The lookup value.</param>
		/// <returns><c>true</c> if lookup value in use, <c>false</c> otherwise.</returns>
		public override bool LookupValueInUse(EnhancedLookupValue eLookupValue)
		{
			// The cast throws if the value is not an EntityMirrorLookupValue of T.
			return ((EntityMirrorLookupValue<T>)eLookupValue).IsInUse();
		}

		/// <summary>
		/// Updates the lookup value.
		/// </summary>
		/// <param name="val">The lookup value.</param>
		public override void Update(T val)
		{
			// Unlike Create and Delete, no Refresh follows, so the loaded list keeps the objects
			// as they are.
			DBSet.Update(val);
		}

		#region IEquatable support

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public virtual bool Equals(EntityMirrorLookup<T> other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// Two lookups are equal only when they share an equal set and the same table name; the
			// loaded values are not compared.
			if (!object.Equals(DBSet, other.DBSet))
			{
				return false;
			}
			return string.Equals(Table, other.Table);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Exact type match, so a subclass is never equal to its base lookup even with the same
			// set and table.
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((EntityMirrorLookup<T>)obj);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// The hash includes the base hash, which Equals does not compare, so equal lookups
				// can hash differently if the base hash varies per instance.
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ (DBSet != null ? DBSet.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Table != null ? Table.GetHashCode() : 0);
				return hashCode;
			}
		}

		/// <summary>
		/// Implements the == operator.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(EntityMirrorLookup<T> left, EntityMirrorLookup<T> right)
		{
			// object.Equals handles nulls first, so two null lookups compare equal and one null
			// never equals an instance.
			return object.Equals(left, right);
		}

		/// <summary>
		/// Implements the != operator.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(EntityMirrorLookup<T> left, EntityMirrorLookup<T> right)
		{
			return !object.Equals(left, right);
		}
		#endregion

	}
}
