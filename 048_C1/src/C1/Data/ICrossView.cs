using System;
using System.Reflection;
using System.ComponentModel;

namespace C1.Data
{
	/// <summary>
	/// Represents a late-bound wrapper around a data source object.
	/// </summary>
	[ EditorBrowsable( EditorBrowsableState.Never )]
	public class LateBindingIC1DataSource : IC1DataSource
	{
		private object dataSource;
		private MethodInfo setBoundControlMethod;
		private MethodInfo getVirtualSegmentSizeMethod;
		private MethodInfo setVisibleRowCountMethod;
		private MethodInfo boundControlScrolledMethod;

		/// <summary>
		/// Returns a late bound wrapper around the specified C1.Data.CrossView object.
		/// </summary>
		/// <returns>A late bound wrapper around the specified C1.Data.CrossView object.
		/// 		Returns null if the passed object does not support this feature.</returns>
		public static LateBindingIC1DataSource GetDataSource( object obj)
		{

			// Looks for a public parameterless GetDataSource on the object; without it no wrapper
			// is made.
			MethodInfo method = obj.GetType().GetMethod( "GetDataSource", new Type[0] {});
			if ( method == null )
				return null;
			object v = method.Invoke( obj, null);

			if ( v == null )
				return null;

			LateBindingIC1DataSource wrapper = new LateBindingIC1DataSource( v);
			// All four members must exist; a partial match returns null rather than a wrapper that
			// quietly does nothing.
			if ( wrapper.boundControlScrolledMethod == null || wrapper.getVirtualSegmentSizeMethod == null || wrapper.setBoundControlMethod == null || wrapper.setVisibleRowCountMethod == null)
				return null;
			return wrapper;
		}


		private LateBindingIC1DataSource ( object dataSource) {
			this.dataSource = dataSource;
			// Looked up by name only, so an overloaded SetBoundControl makes this lookup throw.
			this.setBoundControlMethod = this.dataSource.GetType().GetMethod( "SetBoundControl");
			this.getVirtualSegmentSizeMethod = this.dataSource.GetType().GetMethod( "GetVirtualSegmentSize", new Type[0] { });
			// Matches only the overload taking an int and a string.
			this.setVisibleRowCountMethod = this.dataSource.GetType().GetMethod( "SetVisibleRowCount", new Type[2] { typeof (int), typeof (string) });
			this.boundControlScrolledMethod = this.dataSource.GetType().GetMethod( "BoundControlScrolled", new Type[0] { });
		}

		void IC1DataSource.SetBoundControl( object boundControl, string name)
		{
			// Null checks guard the interface methods, though the factory already rejects wrappers
			// with a missing member.
			if ( this.setBoundControlMethod == null)
				return;
			object[] objArray = new object[2] { boundControl, name };
			this.setBoundControlMethod.Invoke( this.dataSource, objArray);
		}

		int IC1DataSource.GetVirtualSegmentSize()
		{
			if ( this.getVirtualSegmentSizeMethod == null)
				return 0;
			// The result is unboxed directly, so the target method must return int.
			return (int) this.getVirtualSegmentSizeMethod.Invoke( this.dataSource, null);
		}

		void IC1DataSource.SetVisibleRowCount( int count, string name)
		{
			if ( this.setVisibleRowCountMethod == null)
				return;
			object[] objArray = new object[2] { count, name };
			this.setVisibleRowCountMethod.Invoke( this.dataSource, objArray);
		}

		void IC1DataSource.BoundControlScrolled()
		{
			if ( this.boundControlScrolledMethod == null)
				return;
			this.boundControlScrolledMethod.Invoke( this.dataSource, null);
		}
	}

	/// <summary>
	/// Represents a late-bound wrapper around a data bound control.
	/// </summary>
	[ EditorBrowsable( EditorBrowsableState.Never )]
	public class LateBindingIC1ComplexBoundControl : IC1ComplexBoundControl
	{
		private object owner;
		private MethodInfo getFirstVisibleRowMethod;
		private MethodInfo getVisibleRowCountMethod;
		private MethodInfo scrollToRowMethod;

		/// <summary>
		/// Returns an IC1ComplexBoundControl late bound wrapper.
		/// </summary>
		/// <returns>A late bound wrapper around a data bound control. Returns null
		/// if the passed data bound control does not support this feature.</returns>
		public static LateBindingIC1ComplexBoundControl NewLateBindingIC1ComplexBoundControl(
				object obj
			)
		{
			// Returns null unless the target has all three methods with the exact signatures
			// below.
			LateBindingIC1ComplexBoundControl wrapper = new LateBindingIC1ComplexBoundControl( obj);
			if ( wrapper.getFirstVisibleRowMethod == null || wrapper.getVisibleRowCountMethod == null || wrapper.scrollToRowMethod == null)
				return null;
			return wrapper;
		}

		private LateBindingIC1ComplexBoundControl ( object owner) {
			this.owner = owner;
			this.getFirstVisibleRowMethod = this.owner.GetType().GetMethod( "GetFirstVisibleRow", new Type[0] {});
			this.getVisibleRowCountMethod = this.owner.GetType().GetMethod( "GetVisibleRowCount", new Type[0] { });
			// Matches only the ScrollToRow overload taking two ints.
			this.scrollToRowMethod = this.owner.GetType().GetMethod( "ScrollToRow", new Type[2] { typeof (int), typeof (int) });
		}

		int IC1ComplexBoundControl.GetFirstVisibleRow()
		{
			if ( this.getFirstVisibleRowMethod == null)
				return -1;
			return (int) this.getFirstVisibleRowMethod.Invoke( this.owner, null);
		}

		int IC1ComplexBoundControl.GetVisibleRowCount()
		{
			if ( this.getVisibleRowCountMethod == null)
				return 0;
			return (int) this.getVisibleRowCountMethod.Invoke( this.owner, null);
		}

		void IC1ComplexBoundControl.ScrollToRow( int row, int count)
		{
			if ( this.scrollToRowMethod == null)
				return;
			object[] objArray = new object[2] { row, count };
			this.scrollToRowMethod.Invoke( this.owner, objArray);
		}
	}

	/// <summary>
	/// Represents a late-bound wrapper around a data view object.
	/// </summary>
	[ EditorBrowsable( EditorBrowsableState.Never)]
	public class LateBindingIC1DataView : IC1DataView
	{
		private object dataView;
		private MethodInfo setRowFilterMethod;
		private MethodInfo setSortMethod;
		private MethodInfo refreshMethod;

		/// <summary>
		/// Returns a late bound wrapper around the specified C1.Data.CrossView object.
		/// </summary>
		/// <returns>A late bound wrapper around the specified C1.Data.CrossView object.
		/// 		Returns null if the passed object does not support this feature.</returns>
		public static LateBindingIC1DataView GetDataView( object obj)
		{
			// Needs a public parameterless GetDataView; otherwise no wrapper is made.
			MethodInfo method = obj.GetType().GetMethod( "GetDataView", new Type[0] {});
			if ( method == null )
				return null;
			object v = method.Invoke( obj, null);
			if ( v == null )
				return null;
			LateBindingIC1DataView wrapper = new LateBindingIC1DataView( v);
			// All three members must exist for the wrapper to be returned.
			if ( wrapper.setRowFilterMethod == null || wrapper.setSortMethod == null || wrapper.refreshMethod == null)
				return null;
			return wrapper;
		}

		private LateBindingIC1DataView ( object dataView) {
			this.dataView = dataView;
			// SetRowFilter and SetSort must each take a single string.
			this.setRowFilterMethod = this.dataView.GetType().GetMethod( "SetRowFilter", new Type[1] { typeof (string) });
			this.setSortMethod = this.dataView.GetType().GetMethod( "SetSort", new Type[1] { typeof (string) });
			this.refreshMethod = this.dataView.GetType().GetMethod( "Refresh", new Type[0] { });
		}

		#region IC1DataView Members

		void IC1DataView.SetRowFilter( string filter)
		{
			if ( this.setRowFilterMethod == null )
				return;
			object[] objArray = new object[1] { filter };
			this.setRowFilterMethod.Invoke( this.dataView, objArray);

		}
	
		void IC1DataView.SetSort( string sort)
		{
			if ( this.setSortMethod == null )
				return;
			object[] objArray = new object[1] { sort };
			this.setSortMethod.Invoke(this.dataView, objArray);

		}

		void IC1DataView.Refresh()
		{
			if ( this.refreshMethod == null )
				return;
			this.refreshMethod.Invoke( this.dataView, null);
		}

		#endregion
	}
}
