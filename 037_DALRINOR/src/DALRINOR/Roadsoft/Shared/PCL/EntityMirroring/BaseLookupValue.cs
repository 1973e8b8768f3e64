/*
 * Generic base for database-backed lookup values, where T is the concrete lookup type itself. Each
 * closed T keeps its own static Undefined instance and its own lazily built static DBSet, because
 * static fields of a generic type are separate per type argument. Concrete subclasses pass
 * DBSetInternal to the base constructor, and the persistence methods then route through the
 * instance DBSet. InitializeStorageContext can rebind that DBSet, either directly or by resolving
 * it from a storage context and table attribute. Save chooses Create or Update from the ID, so new
 * rows are expected to carry a negative ID.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
	[DebuggerDisplay("Description={Description}, Abbreviation={Abbreviation}, ID={ID}")]
	public abstract class BaseLookupValue<T> : EntityMirrorLookupValue<T>, IEntityModel, IDatabaseEntity
		where T : BaseLookupValue<T>, IEntityModel, IDatabaseEntity, new()
	{
		[Browsable(false)]
		public T Default
		{
			get
			{
				// Default is the same shared Undefined object, not a fresh copy, so changes to it
				// are seen by every caller.
				return UndefinedInternal;
			}
		}

		#region Undefined
		static T _Undefined;

		[Browsable(false)]
		protected static T UndefinedInternal
		{
			get
			{
				var e = _Undefined;

				// Built on first access and then cached for this T. Every later read returns the
				// same instance with ID 0.
				if (e == null)
				{
					e = new T();
					e.ID = 0;
					e.Description = "Undefined";
					e.Abbreviation = "Undef";

					_Undefined = e;
				}

				return e;
			}
		}
		#endregion

		public override IEnumerable<LookupValue> SeedValues()
		{
			// The base seed list holds only the Undefined row; subclasses override it to add their
			// real values.
			return new List<LookupValue>() { UndefinedInternal };
		}


		#region Protected Properties/Fields
		static DBSet<T> _DBSet;

		protected static DBSet<T> DBSetInternal
		{
			get
			{
				// Created once per T from the shared connection provider and its language service,
				// then reused by every instance constructed with DBSetInternal.
				return _DBSet ?? (_DBSet = new DBSet<T>(SharedDAL.OM.ConnectionProvider, SharedDAL.OM.ConnectionProvider.LanguageService));
			}
		}
		#endregion

		#region Constructors
		protected BaseLookupValue(DBSet<T> dbset) : base(dbset)
		{
		}

		protected BaseLookupValue()
		{
		}
		#endregion

		#region Inheritted
		#region Id
		[Browsable(false)]
		[Key]
		[Identity(true)]
		[Column("ID", SqlDbType.Int)]
		public override int ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.ID = value;
			}
		}
		#endregion
		#region Name
		[Column("Description", SqlDbType.VarChar, 100)]
		[StringLength(100, MinimumLength = 1)]
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
			}
		}
		#endregion

		#region Abbreviation
		[Browsable(true)]
		[StringLength(20, MinimumLength = 0)]
		[Column("Abbreviation", SqlDbType.VarChar, 20)]
		[DisplayName("Abbreviation")]
		[Description("Short abbreviation for reports, max 20 characters.  Abbreviation will be applied to empty name and description.")]
		[Display(Order = 3)]
		public override string Abbreviation
		{
			get
			{
				return base.Abbreviation;
			}
			set
			{
				base.Abbreviation = value;
			}
		}
		#endregion
		#endregion

		public event EventHandler Saved;

		public void Save()
		{
			Save(null);
		}

		public void Save(DbTransaction transaction)
		{
			// A negative ID marks an entity that has not been inserted. For example, ID -1 is
			// created, while ID 0 (Undefined) or ID 5 is updated.
			if (ID <= -1)
			{
				DBSet.Create(this, transaction);
			}
			else
			{
				DBSet.Update(this, transaction);
			}
		}

		public void Create()
		{
			DBSet.Create(this);
		}

		public void Delete()
		{
			DBSet.Delete(this);
		}

		public void Undo()
		{
			// not ( currently ) implemented
		}

		public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
		{
			DBSet = dbSet;
		}

		public void InitializeStorageContext(IDBSet dbSet)
		{
			DBSet = dbSet;
		}

		public void InitializeStorageContext(IStorageContext storageContext)
		{
			// Looks up the TableAttribute on the runtime type, so the table declared on the
			// concrete subclass picks the DBSet.
			DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
		}
		public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
		{
			DBSet = storageContext.GetDBSet(table);
		}

		public void Update()
		{
			// Unlike Save, this never inserts, so it rejects IDs that Save would treat as new.
			if (ID <= -1)
			{
				throw new Exception($"Couldn't save entity because it hasn't been created yet.");
			}
			else
			{
				DBSet.Update(this);
			}
		}




		#region IEntityModel implementation
		[Browsable(false)]
		public bool IsDirty { get; }

		[Browsable(false)]
		public IStorageContext StorageContext { get { return this.DBSet.DBContext; } }

		public virtual void DatabaseStateInitialized()
		{
		}
		#endregion

		#region IDisplayModel
		[Browsable(false)]
		public string DisplayValue
		{
			get
			{
				// Lookups display their Description text.
				return Description;
			}
		}
		#endregion

		public void Dispose()
		{
		}

		bool IDatabaseEntity.ShowNonEditWindowFeatures { get { return base.ShowNonEditWindowFeatures; } set { base.ShowNonEditWindowFeatures = value; } }
	}
}
