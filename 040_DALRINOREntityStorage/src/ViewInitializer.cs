using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	public abstract class ViewInitializer : SQLInitializer
	{
		protected readonly List<JoinTable> _InnerJoinedEntities = new List<JoinTable>();
		protected readonly List<JoinTable> _LeftJoinedEntities = new List<JoinTable>();
		private readonly List<SelectField> _SelectFields = new List<SelectField>();
		private JoinTable _FromTable;

		/// <summary>
		/// All the view accessors go through EnsureInitialized, so the table and field lists are
		/// filled lazily on first read.
		/// </summary>
		public JoinTable FromTable
		{
			get
			{
				EnsureInitialized();
				return _FromTable;
			}
			protected set { _FromTable = value; }
		}

		public List<JoinTable> InnerJoinedEntities
		{
			get
			{
				EnsureInitialized();
				return _InnerJoinedEntities;
			}
		}

		public List<JoinTable> LeftJoinedEntities
		{
			get
			{
				EnsureInitialized();
				return _LeftJoinedEntities;
			}
		}

		public List<SelectField> SelectFields
		{
			get
			{
				EnsureInitialized();
				return _SelectFields;
			}
		}

		public IEnumerable<ColumnAttribute> IncludedColumns { get; protected set; }

		public class JoinTable
		{
			public JoinTable(EntityDBInitializer initializer, EntityDBInitializer foreignInitializer, IRelationshipResolver foreignRelationship)
			{
				Initializer = initializer;
				ForeignRelationship = foreignRelationship;
				ForeignInitializer = foreignInitializer;
			}

			public JoinTable(EntityDBInitializer initializer)
			{
				Initializer = initializer;
			}

			public JoinTable(IEntityDBInitializer initializer, IEntityDBInitializer foreignInitializer)
			{
				Initializer = initializer;
				ForeignInitializer = foreignInitializer;
			}

			public IEntityDBInitializer ForeignInitializer { get; }

			public IRelationshipResolver ForeignRelationship { get; }
			public IEntityDBInitializer Initializer { get; }
			public List<SelectField> SelectFields { get; } = new List<SelectField>();

			public void AddProperty(PropertyInfo pi, ColumnAttribute colAttr, string displayName, IEnumerable<DBViewArgument> arguments)
			{
				SelectFields.Add(new SelectField(pi, colAttr, displayName, arguments));
			}

			/// <summary>
			/// This overload adds nothing to SelectFields, and the field passed in is dropped.
			/// </summary>
			public void AddProperty(SelectField selectField)
			{

			}
		}

		/// <summary>
		/// Represents a field on the view
		/// </summary>
		public class SelectField
		{
			private readonly string _DisplayName;

			/// <summary>
			/// Creates a new field for the view
			/// </summary>
			/// <param name="propertyInfo">The CLR Property in the entity this field knows about</param>
			/// <param name="column">The attributes of the column on the physical table</param>
			/// <param name="displayName">The presentation name of the field</param>
			/// <param name="arguments">The arguments to the view.</param>
			public SelectField(PropertyInfo propertyInfo, ColumnAttribute column, string displayName, IEnumerable<DBViewArgument> arguments)
			{
				PropertyInfo = propertyInfo;
				Column = column;
				_DisplayName = displayName;
				Arguments = arguments;
			}

			/// <summary>
			/// The name that will be displayed in an ad-hoc request (something like grid column headings)
			/// </summary>
			public string DisplayName
			{
				get
				{
					// Only an empty string falls back to the column name. A null display name is
					// returned as null.
					if (_DisplayName == "")
						return Column.Name;
					return _DisplayName;
				}
			}

			/// <summary>
			/// The arguments passed to the view column definition.
			/// </summary>
			public IEnumerable<DBViewArgument> Arguments { get; }

			/// <summary>
			/// Nothing shown here sets Order, so it stays 0.
			/// </summary>
			public int Order { get; private set; }

			public ColumnAttribute Column { get; }
			public PropertyInfo PropertyInfo { get; }
		}
	}

public class ViewInitializer<T> : ViewInitializer
		where T : Attribute, IDBViewInitializerAttribute<T>
	{
		private readonly EntityDBInitializer _Initializer;


		public ViewInitializer(EntityDBInitializer initializer)
		{
			_Initializer = initializer;
		}

		/// <summary>
		/// Step order decides the order of _InnerJoinedEntities. Direct relationships come first,
		/// then each base layer from the nearest outward. Only properties carrying T become select
		/// fields, and a table with no such properties is still joined.
		/// </summary>
		protected override void Initialize()
		{
			
			var fromColumns = new List<SelectField>();
			foreach (var pair in _Initializer.ColumnAttributes)
			{
				var pi = pair.Key;
				var viewAttribute = pi.GetCustomAttribute<T>(true);

				if (viewAttribute != null)
					fromColumns.Add(new SelectField(pi, pair.Value, viewAttribute.DisplayName, viewAttribute.Arguments));
			}
			var fromTable = new JoinTable(_Initializer);
			fromTable.SelectFields.AddRange(fromColumns);
			FromTable = fromTable;
			// Each direct relationship is joined back to this entity. Deeper relationships of
			// those tables are pulled in recursively.
			foreach (var relationship in _Initializer.RelationshipResolvers)
			{
				// A foreign initializer that is already joined, here or on a deeper path, is skipped.
				if (_InnerJoinedEntities.Any(jt => jt.Initializer == relationship.ForeignInitializer)) continue;
				InitializeEntityLayer(_InnerJoinedEntities, _LeftJoinedEntities, relationship.ForeignInitializer, _Initializer);
			}
			var layer = _Initializer.BaseInitializer;
			IEntityDBInitializer currentInitializer = _Initializer;
			// This walks the inheritance chain. Each base layer is joined to the layer just below
			// it, not to the root. For example, Product -> NamedItem -> LongId gives the joins
			// NamedItem-to-Product and LongId-to-NamedItem.
			while (layer != null)
			{
				InitializeEntityLayer(_InnerJoinedEntities, _LeftJoinedEntities, layer, currentInitializer);
				currentInitializer = layer;
				layer = layer.BaseInitializer;
			}
		}

		/// <summary>
		/// Every table reached is inner joined. leftJoinedEntities is passed along but never filled
		/// here.
		/// </summary>
		private void InitializeEntityLayer(List<JoinTable> innerJoinedEntities, List<JoinTable> leftJoinedEntities, IEntityDBInitializer initializer, IEntityDBInitializer relatedInitializer)
		{
			var childColumns = new List<SelectField>();
			foreach (var childPair in initializer.ColumnAttributes)
			{
				var pi = childPair.Key;
				var viewAttribute = pi.GetCustomAttribute<T>(true);
				if (viewAttribute != null)
					childColumns.Add(new SelectField(pi, childPair.Value, viewAttribute.DisplayName, viewAttribute.Arguments));
			}

			var childTable = new JoinTable(initializer, relatedInitializer);
			childTable.SelectFields.AddRange(childColumns);

			// The table is added before its relationships are walked, so a cycle back to it is
			// skipped by the duplicate check instead of recursing forever.
			innerJoinedEntities.Add(childTable);
			// Example: fromTable Product has a join to ProductType, ProductType inherits from NamedCoreEntity migh join to NamedItem,
			// Which might join to LongId.  
			//Should that case persist, which it will if we don't grab it here with recursion, in this case we wouldn't get the LongID fields :(
			foreach (var foreignRelationship in initializer.RelationshipResolvers)
			{
				// We have already joined this table because of an earlier path
				if (foreignRelationship.ForeignInitializer == _Initializer || innerJoinedEntities.Any(jt => jt.Initializer == foreignRelationship.ForeignInitializer)) continue;
				InitializeEntityLayer(innerJoinedEntities, leftJoinedEntities, foreignRelationship.ForeignInitializer, initializer);
			}
		}
	}
}
