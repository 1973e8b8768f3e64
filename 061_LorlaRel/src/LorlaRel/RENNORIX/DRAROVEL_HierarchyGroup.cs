using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using System.Runtime.CompilerServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   A hierarchy group class.
	/// </summary>
    public class DRAROVEL_HierarchyGroup : IGIS_HierarchyGroup, IDisposable
	{
		internal TList<IGIS_HierarchyGroup> groups ;
		internal TObjectList<DRAROVEL_LayerAbstract> layers ;
		internal DRAROVEL_HierarchyGroup parent ;
		internal Boolean isChanged ;
		internal DRAROVEL_HierarchyManager manager ;
		internal DRAROVEL_ThreadClass lockThread ;
		#region protected
		/// <inheritdoc cref="IGIS_HierarchyGroup.Name"/>
		protected internal String FName;
		/// <inheritdoc cref="IGIS_HierarchyGroup.Caption"/>
		protected internal String FCaption;
		/// <inheritdoc cref="IGIS_HierarchyGroup.Collapsed"/>
		protected internal Boolean FCollapsed ;
		/// <inheritdoc cref="IGIS_HierarchyGroup.Active"/>
		protected internal Boolean FActive ;
		#endregion protected

		internal void @lock()
		{
			lockThread.LockThread();
		}

		internal void unlock()
		{
			lockThread.UnlockThread();
		}

		internal IGIS_HierarchyGroup group( String _name )
		{
			IGIS_HierarchyGroup res = null ;
			// Depth-first search of the children and their subtrees; the first match in that order
			// wins. This group's own name is never compared, and a missing name returns null.
			for ( int i=0 ; i<groups.Count ; i++ )
			{
				// Assumes every child is a DRAROVEL_HierarchyGroup.
				if ( (groups[i] as DRAROVEL_HierarchyGroup).FName == _name )
					res = groups[i] as DRAROVEL_HierarchyGroup ;
				else
					res = (groups[i] as DRAROVEL_HierarchyGroup).group( _name ) ;
				if ( res != null )
					break ;
			}
			return res ;
		}

		internal int fget_GroupsCount()
		{
			return groups.Count ;
		}

		int IGIS_HierarchyGroup.fget_GroupsCount()
		{
			return fget_GroupsCount();
		}
		internal int fget_LayersCount()
		{
			return layers.Count ;
		}

		int IGIS_HierarchyGroup.fget_LayersCount()
		{
			return fget_LayersCount();
		}
		/// <summary>
		///   Group indexed property. Can be indexed by Integer as well as by string.
		/// </summary>
		/// <remarks>forGEN PROPERTY       IndexerName="Groups" Indexer</remarks>
		internal IGIS_HierarchyGroup fget_Group( Object  _value )
		{
			DRAROVEL_HierarchyGroup self = this ;
			// A string value is a name and is searched through the whole subtree; any other value
			// is converted to an integer and used as a direct child index.
			if ( LorlaRel.RTL.__Global.IsVariantString( _value ) )
				return self.group( LorlaRel.RTL.__Global.VarToString( _value ) ) ;

			int index = LorlaRel.RTL.__Global.VarToInt32( _value ) ;
			// An out-of-range index returns null instead of throwing.
			if ( (index >= 0) && (index < groups.Count) )
				return groups[index] as DRAROVEL_HierarchyGroup;
			else
				return null ;
		}

		IGIS_HierarchyGroup IGIS_HierarchyGroup.fget_Group( Object _value )
		{
			return fget_Group( _value );
		}
		/// <summary>
		///   Layer associated with current group.
		/// </summary>
		/// <param name="_index">
		///   index of the layer; from 0 to LayersCount-1
		/// </param>
		internal DRAROVEL_LayerAbstract fget_Layer( int _index )
		{
			// An out-of-range index returns null instead of throwing.
			if ( (_index >= 0) && (_index < layers.Count) )
				return layers[_index];
			else
				return null ;
		}

		DRAROVEL_LayerAbstract IGIS_HierarchyGroup.fget_Layer( int _index )
		{
			return fget_Layer( _index );
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.Collapsed"/>
		internal Boolean fget_Collapsed()
		{
			return FCollapsed ;
		}

		Boolean IGIS_HierarchyGroup.fget_Collapsed()
		{
			return fget_Collapsed();
		}

		internal void fset_Collapsed( Boolean _value )
		{
			// Returns early so the change flag is set only on a real change.
			if ( FCollapsed == _value )
				return ;
			FCollapsed = _value ;
			isChanged = true ;
		}

		void IGIS_HierarchyGroup.fset_Collapsed( Boolean _value )
		{
			fset_Collapsed( _value );
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.Active"/>
		internal Boolean fget_Active()
		{
			return FActive ;
		}

		Boolean IGIS_HierarchyGroup.fget_Active()
		{
			return fget_Active();
		}

		internal void fset_Active( Boolean _value )
		{
			// Returns early so the change flag is set only on a real change.
			if ( FActive == _value )
				return ;
			FActive = _value ;
			isChanged = true ;
		}

		void IGIS_HierarchyGroup.fset_Active( Boolean _value )
		{
			fset_Active( _value );
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.Caption"/>
		internal String fget_Caption()
		{
			return FCaption ;
		}

		String IGIS_HierarchyGroup.fget_Caption()
		{
			return fget_Caption();
		}

		internal void fset_Caption( String _value )
		{
			// Returns early so the change flag is set only on a real change.
			if ( FCaption == _value )
				return ;
			FCaption = _value ;
			isChanged = true ;
		}

		void IGIS_HierarchyGroup.fset_Caption( String _value )
		{
			fset_Caption( _value );
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.Name"/>
		internal String fget_Name()
		{
			return FName ;
		}

		String IGIS_HierarchyGroup.fget_Name()
		{
			return fget_Name();
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.IsModified"/>
		internal Boolean fget_IsModified()
		{
			return isChanged ;
		}

		Boolean IGIS_HierarchyGroup.fget_IsModified()
		{
			return fget_IsModified();
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.ParentGroup"/>
		internal IGIS_HierarchyGroup fget_ParentGroup()
		{
			return parent as IGIS_HierarchyGroup;
		}

		IGIS_HierarchyGroup IGIS_HierarchyGroup.fget_ParentGroup()
		{
			return fget_ParentGroup();
		}

		internal void fset_ParentGroup( IGIS_HierarchyGroup _group )
		{
			// A direct cast, so a parent of any other IGIS_HierarchyGroup type throws
			// InvalidCastException; null is accepted.
			parent = (DRAROVEL_HierarchyGroup)_group ;
		}

		void IGIS_HierarchyGroup.fset_ParentGroup( IGIS_HierarchyGroup _group )
		{
			fset_ParentGroup( _group );
		}
		/// <inheritdoc cref="IGIS_HierarchyGroup.Manager"/>
		internal IGIS_HierarchyManager fget_Manager()
		{
			return manager as IGIS_HierarchyManager;
		}

		IGIS_HierarchyManager IGIS_HierarchyGroup.fget_Manager()
		{
			return fget_Manager();
		}

		internal void fset_Manager( IGIS_HierarchyManager _manager )
		{
			// A direct cast, so a manager of any other IGIS_HierarchyManager type throws
			// InvalidCastException; null is accepted.
			manager = (DRAROVEL_HierarchyManager)_manager ;
		}

		void IGIS_HierarchyGroup.fset_Manager( IGIS_HierarchyManager _manager )
		{
			fset_Manager( _manager );
		}

		/// <inheritdoc/>
		public virtual void Dispose()
		{
			Object tmp ;
			tmp = groups ; LorlaRel.RTL.__Global.FreeObject( ref tmp ) ; groups = (TList<IGIS_HierarchyGroup>)tmp;
			tmp = layers ; LorlaRel.RTL.__Global.FreeObject( ref tmp ) ; layers = (TObjectList<DRAROVEL_LayerAbstract>)tmp;
			tmp = lockThread ; LorlaRel.RTL.__Global.FreeObject( ref tmp ) ; lockThread = (DRAROVEL_ThreadClass)tmp;
		}


		/// <summary>
		///   Create a group.
		/// </summary>
		/// <param name="_name">
		///   group name (only ASCII)
		/// </param>
		public DRAROVEL_HierarchyGroup(
			String _name
		)
		{
			FName    = _name ;
			// The caption starts equal to the name; a new group is active and expanded, and has no
			// manager until it is attached.
			FCaption = _name ;
			FActive  = true ;
			FCollapsed = false ;
			groups = new TList<IGIS_HierarchyGroup>() ;
			layers = new TObjectList<DRAROVEL_LayerAbstract>( false ) ;
			manager = null ;
			lockThread = new DRAROVEL_ThreadClass() ;
		}

		/// <summary>
		///   Create a group and add it to the group.
		/// </summary>
		/// <param name="_name">
		///   group name (only ASCII)
		/// </param>
		/// 
		/// <returns>
		///   Created group.
		/// </returns>
		public IGIS_HierarchyGroup CreateGroup(
			String _name
		)
		{
			DRAROVEL_HierarchyGroup self = this ;
			self.@lock() ;
			try
			{
				// If the name already exists anywhere in the subtree, that group is returned as
				// is, even when it is not a direct child, and nothing is marked changed.
				IGIS_HierarchyGroup g = self.group( _name ) ;
				if ( g == null )
				{
					g = new DRAROVEL_HierarchyGroup( _name ) as IGIS_HierarchyGroup;
					groups.Add( g ) ;
					// The new group takes this group's manager and has this group as its parent.
					g.Manager = manager as IGIS_HierarchyManager;
					g.ParentGroup = this as IGIS_HierarchyGroup ;
					isChanged = true ;
				}
				return g ;
			}
			finally
			{
				self.unlock();
			}
		}

		/// <summary>
		///   Clear subgroups
		/// </summary>
		public void ClearGroups(
		)
		{
			DRAROVEL_HierarchyGroup self = this ;
			self.@lock() ;
			try
			{
				// Only this group's child list is emptied; layers stay.
				groups.Clear() ;
				isChanged = true ;
			}
			finally
			{
				self.unlock();
			}
		}

		/// <summary>
		///   Deletes group of all sub groups by specified name.
		/// </summary>
		/// <param name="_name">
		///   group name (only ASCII)
		/// </param>
		public void DeleteGroup(
			String _name
		)
		{
			DRAROVEL_HierarchyGroup self = this ;
			self.@lock() ;
			try
			{
				DRAROVEL_HierarchyGroup gr ;
				// Removes only the first direct child with this name and then stops. Children
				// before it are searched recursively in turn, each deleting its own first match,
				// so one call can remove several groups; children after the first direct match are
				// never visited.
				for( int i=0;i<groups.Count;i++ )
				{
					gr = groups[i] as DRAROVEL_HierarchyGroup ;
					if ( gr.Name == _name )
					{
						// The change flag is set on the group that held the match, not on the
						// groups above it.
						groups.RemoveAt( i );
						isChanged = true ;
						break ;
					}
					else
						gr.DeleteGroup( _name );
				}
			}
			finally
			{
				self.unlock();
			}
		}


		/// <summary>
		///   Remove specified group from child groups list.
		/// </summary>
		/// <param name="_group">
		///   Group to be removed.
		/// </param>
		public void RemoveGroup(
			IGIS_HierarchyGroup  _group
		)
		{
			DRAROVEL_HierarchyGroup self = this ;
			self.@lock() ;
			try
			{
				// Touches direct children only; the change flag is set even if the group was not
				// in the list.
				groups.Remove( _group ) ;
				isChanged = true ;
			}
			finally
			{
				self.unlock();
			}
		}

		/// <summary>
		///   Add an existing instance of group to the group.
		/// </summary>
		/// <param name="_group">
		///   group to be added
		/// </param>
		public void AddGroup(
			IGIS_HierarchyGroup _group
		)
		{
			// A null group is ignored. No duplicate-name check is made here, unlike InsertGroup.
			if ( _group == null )
				return ;

			_group.ParentGroup = this as IGIS_HierarchyGroup ;
			groups.Add( _group ) ;
			_group.Manager = manager as IGIS_HierarchyManager;
			isChanged      = true ;
		}

		/// <summary>
		///   Insert an existing instance of group to the group.
		/// </summary>
		/// <param name="_group">
		///   group to be inserted
		/// </param>
		/// <param name="_index">
		///   index at which _group should be inserted
		/// </param>
		public void InsertGroup(
			IGIS_HierarchyGroup _group ,
			int        _index
		)
		{
			DRAROVEL_HierarchyGroup self = this ;
			if ( _group == null )
				return ;
			// Does nothing if a group with the same name already exists anywhere below this group,
			// not only among direct children.
			if ( self.group( _group.Name ) != null )
				return ;

			_group.ParentGroup = this as IGIS_HierarchyGroup ;
			// An index equal to the count appends; one outside 0..count appends through AddGroup,
			// which also sets the manager.
			if ( (_index < 0) || (_index > groups.Count) )
				self.AddGroup( _group ) ;
			else
			{
				groups.Insert( _index , _group ) ;
				_group.Manager = manager as IGIS_HierarchyManager;
			}

			isChanged = true ;
		}

		/// <summary>
		///   Insert an instance of layer to the group.
		/// </summary>
		/// 
		/// <param name="_layer">
		///   layer to be added
		/// </param>
		public void AddLayer(
			DRAROVEL_LayerAbstract _layer
		)
		{
			// A null layer is ignored. The same layer may be added more than once.
			if ( _layer == null )
				return ;

			layers.Add( _layer ) ;
			isChanged = true ;
		}

		/// <summary>
		///   Insert an instance of layer to the group.
		/// </summary>
		/// 
		/// <param name="_layer">
		///   layer to be inserted
		/// </param>
		/// <param name="_index">
		///   index at which _group should be inserted
		/// </param>
		public void InsertLayer(
			DRAROVEL_LayerAbstract  _layer ,
			int        _index
		)
		{
			if ( _layer == null )
				return ;

			// An index equal to the count appends; one outside 0..count appends through AddLayer.
			if ( (_index < 0) || (_index > layers.Count) )
				AddLayer( _layer ) ;
			else
			{
				layers.Insert( _index , _layer ) ;
			}

			isChanged = true ;
		}


		/// <summary>
		///   Removes the layer instance from the group.
		/// </summary>
		/// <param name="_layer">
		///   layer to be removed
		/// </param>
		public void DeleteLayer(
			DRAROVEL_LayerAbstract   _layer
		)
		{
			DRAROVEL_HierarchyGroup self = this ;
			if ( _layer == null )
				return ;

			self.@lock() ;
			try
			{
				// Walks backwards so that deleting an entry does not shift the next one past the
				// loop; every occurrence of the layer is removed, not just the first.
				for ( int i=layers.Count-1 ; i>=0 ; i-- )
				{
					// Matches by reference, not by name or value.
					if ( (Object)( layers[i] as DRAROVEL_Layer ) == (Object)_layer )
					{
						layers.Delete(i);
						isChanged = true ;
					}
				}
				// Then repeats the removal in every subtree, so the layer leaves the whole branch
				// below this group.
				for( int i=0; i<groups.Count; i++ )
					(groups[i] as DRAROVEL_HierarchyGroup).DeleteLayer( _layer );
			}
			finally
			{
				self.unlock();
			}
		}

		/// <inheritdoc cref="IGIS_HierarchyGroup.Name"/>
		public String Name
		{
			get { return fget_Name(); }
		}

		/// <inheritdoc cref="IGIS_HierarchyGroup.Caption"/>
		public String Caption
		{
			get { return fget_Caption(); }

			set { fset_Caption( value ); }
		}

		/// <inheritdoc cref="IGIS_HierarchyGroup.Collapsed"/>
		public Boolean Collapsed
		{
			get { return fget_Collapsed(); }
			set { fset_Collapsed( value ); }
		}

		/// <inheritdoc cref="IGIS_HierarchyGroup.Active"/>
		public Boolean Active
		{
			get { return fget_Active(); }
			set { fset_Active( value ); }
		}

		/// <inheritdoc cref="IGIS_HierarchyGroup.IsModified"/>
		public Boolean IsModified
		{
			get { return fget_IsModified(); }
		}

		/// <summary>
		///   Group indexed property. Can be indexed by Integer as well as by string.
		/// </summary>
		/// <remarks>forGEN PROPERTY       IndexerName="Groups" Indexer</remarks>
		[IndexerName ( "Groups" )]
		public IGIS_HierarchyGroup this[Object _indexOrName] 
		{ 
			get { return fget_Group( _indexOrName ); }
		}

		/// <summary>
		///   Indexed property. Returns layer instances associated with hierarchy group
		/// </summary>
		/// <param name="_index">
		///   index as integer
		/// </param>
		[SpecialName]
		public DRAROVEL_LayerAbstract get_Layers( Int32 _index )
		{
			return fget_Layer( _index );
		}

		/// <summary>
		///   Groups count in the group.
		/// </summary>
		public int GroupsCount
		{
			get { return fget_GroupsCount(); }
		}

		/// <summary>
		///   Layers count in group.
		/// </summary>
		public int LayersCount
		{
			get { return fget_LayersCount(); }
		}


		/// <inheritdoc cref="IGIS_HierarchyGroup.ParentGroup"/>
		public IGIS_HierarchyGroup ParentGroup
		{
			get { return fget_ParentGroup(); }
			set { fset_ParentGroup( value ); }
		}

		/// <inheritdoc cref="IGIS_HierarchyGroup.Manager"/>
		public IGIS_HierarchyManager Manager
		{
			get { return fget_Manager(); }
			set { fset_Manager( value ); }
		}

	}
}//namespace
