/*
 * A BindingList that shows nested properties of its items as flat, dotted columns and can sort on
 * any of them. GetItemProperties walks the DeepPropertyRoot tree through AddProperties and builds
 * one DeepPropertyDescriptor per column; each descriptor reads through its chain of parents.
 * ApplySortCore sorts the backing list in place with PropertyComparer. It records the property and
 * direction that the IsSorted, SortProperty and SortDirection overrides report, then raises a
 * Reset so bound views reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{
    public class DeepSortableBindingList<T> : BindingList<T>, ITypedList
    {
        /// <summary>
        /// The property tree that defines the columns; it is read again on each GetItemProperties
        /// call.
        /// </summary>
        private readonly DeepPropertyRoot _Root;
        private ListSortDirection _Direction;
        private PropertyDescriptor _Sort;

        /// <summary>
        /// Adds the items one by one in the given order; the list starts with no sort recorded.
        /// </summary>
        public DeepSortableBindingList( DeepPropertyRoot root, IEnumerable<T> items )
        {
            _Root = root;
            foreach( var item in items )
            {
                Add( item );
            }
        }

        protected override bool IsSortedCore { get { return _Sort != null; } }

        protected override ListSortDirection SortDirectionCore { get { return _Direction; } }

        protected override PropertyDescriptor SortPropertyCore { get { return _Sort; } }

        protected override bool SupportsSortingCore { get { return true; } }

        /// <summary>
        /// Finds the property by name among the TypeDescriptor properties of its declaring type.
        /// </summary>
        public static PropertyDescriptor PropertyDescriptor( PropertyInfo propertyInfo )
        {
            return TypeDescriptor.GetProperties( propertyInfo.DeclaringType )[propertyInfo.Name];
        }

        /// <summary>
        /// A depth-first walk. A map with HasColumn adds a column, and its children are walked
        /// whether or not it has a column. For example, Owner with no column and a child Name with
        /// a column gives one column, Owner.Name, which reads item.Owner and then .Name.
        /// </summary>
        private void AddProperties(
         IEnumerable<DeepPropertyMap> properties,
         List<PropertyDescriptor> list, PropertyDescriptor parent = null )
        {
            foreach( var prop in properties )
            {
                var pd = PropertyDescriptor( prop.Property );

                if( prop.HasColumn )
                    list.Add( new DeepPropertyDescriptor( pd, parent ) );

                // The parent passed down is this level's descriptor chained to its own parent, so
                // at three levels a grandchild reads through the whole path and its name carries
                // every prefix.
                if( prop.ChildProperties.Any() )
                    AddProperties( prop.ChildProperties, list, new DeepPropertyDescriptor( pd, parent ) );
            }
        }

        protected override void ApplySortCore( PropertyDescriptor pd, ListSortDirection direction )
        {
            // Only a List<T> backing store is reordered, but the sort and the Reset below happen
            // in every case.
            if( Items is List<T> list )
            {
                PropertyComparer<T> comparer = new PropertyComparer<T>( pd, direction );
                list.Sort( comparer );
            }

            _Sort = pd;
            _Direction = direction;
            // A Reset with index -1 tells bound controls that the whole list changed, so they read
            // every row again.
            OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
        }

        public PropertyDescriptorCollection GetItemProperties( PropertyDescriptor[] listAccessors )
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            AddProperties( _Root.ChildProperties, list );

            return new PropertyDescriptorCollection( list.ToArray() );
        }

        public string GetListName( PropertyDescriptor[] listAccessors )
        {
            return null;
        }

        /// <summary>
        /// Clears the recorded sort only, so IsSortedCore reports false; the items keep their order
        /// and no event is raised.
        /// </summary>
        protected override void RemoveSortCore()
        {
            _Sort = null;
        }

        private class PropertyComparer<TC> : IComparer<TC>
        {
            private readonly ListSortDirection _Direction;
            private readonly PropertyDescriptor _PropertyDescriptor;

            public PropertyComparer( PropertyDescriptor pd, ListSortDirection direction )
            {
                _PropertyDescriptor = pd;
                _Direction = direction;
            }

            #region IComparer<T> Members

            /// <summary>
            /// A value that is null or not IComparable counts as missing. Missing values sort last
            /// when ascending; descending negates the result, so they come first. For example, 3,
            /// null, 1 ascending gives 1, 3, null, and descending gives null, 3, 1. Any exception
            /// makes the pair compare as equal.
            /// </summary>
            public int Compare( TC x, TC y )
            {
                try
                {
                    IComparable valX = _PropertyDescriptor.GetValue( x ) as IComparable;
                    IComparable valY = _PropertyDescriptor.GetValue( y ) as IComparable;

                    var result = valX == null && valY == null ? 0 :
                                 valX == null ? 1 :
                                 valY == null ? -1 :
                                 valX.CompareTo( valY );

                    return _Direction == ListSortDirection.Ascending ? result : -result;
                }
                catch
                {
                    return 0;
                }
            }

            #endregion
        }

        #region Nested type: DeepPropertyDescriptor

        private class DeepPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor _ParentDescriptor;
            private readonly PropertyDescriptor _PropertyDescriptor;

            public DeepPropertyDescriptor( PropertyDescriptor pd, PropertyDescriptor parentPd )
             : base( pd.Name, null )
            {
                _PropertyDescriptor = pd;
                _ParentDescriptor = parentPd;
            }

            public override Type ComponentType => _PropertyDescriptor.ComponentType;

            public override bool IsReadOnly => _PropertyDescriptor.IsReadOnly;

            /// <summary>
            /// Builds the dotted path from the parent chain, such as Owner.Name; the base class was
            /// given only the leaf name.
            /// </summary>
            public override string Name
            {
                get
                {
                    return _ParentDescriptor != null
                            ? string.Format( "{0}.{1}", _ParentDescriptor.Name, _PropertyDescriptor.Name )
                            : _PropertyDescriptor.Name;
                }
            }

            public override Type PropertyType => _PropertyDescriptor.PropertyType;

            public override bool CanResetValue( object component )
            {
                return _PropertyDescriptor.CanResetValue( component );
            }

            public override object GetValue( object component )
            {
                var parent = _ParentDescriptor != null
                              ? _ParentDescriptor.GetValue( component )
                              : component;

                return _PropertyDescriptor.GetValue( parent );
            }

            public override void ResetValue( object component )
            {
                _PropertyDescriptor.ResetValue( component );
            }

            /// <summary>
            /// Writes to the intermediate object, not to the list item. ValueChanged fires for that
            /// object and, when it differs, for the item too.
            /// </summary>
            public override void SetValue( object component, object value )
            {
                var parent = _ParentDescriptor != null
                              ? _ParentDescriptor.GetValue( component )
                              : component;

                _PropertyDescriptor.SetValue( parent, value );
                OnValueChanged( parent, EventArgs.Empty );
                if( component != parent )
                    OnValueChanged( component, EventArgs.Empty );
            }

            public override bool ShouldSerializeValue( object component )
            {
                return _PropertyDescriptor.ShouldSerializeValue( component );
            }
        }

        #endregion
    }
}
