namespace LorlaRel.RENNORIX {
	using System;
	using System.Windows.Forms;


	using LorlaRel.RTL;

	/// <summary>
	/// IndexerName("Groups") publishes the Object-keyed indexer under the name Groups instead of
	/// Item. It accepts an integer index or a string name, the same keys fget_Group takes, and both
	/// forms should resolve to the same group.
	/// </summary>
	public interface IGIS_HierarchyGroup : IInterface {
		/// <summary>
		///   Group at the index. Read-only.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		/// <param name="_indexOrName">
		///   index (integer) or name (string)
		/// </param>
		[System.Runtime.CompilerServices.IndexerName("Groups")]
		IGIS_HierarchyGroup this[object _indexOrName] { get; }

		/// <summary>
		///   Getter for property Groups.
		/// </summary>
		int fget_GroupsCount();

		/// <summary>
		///   Getter for property Layers.
		/// </summary>
		int fget_LayersCount();

		/// <summary>
		///   Getter for property Group.
		/// </summary>
		IGIS_HierarchyGroup fget_Group(
					Object _indexOrName
		);

		/// <summary>
		///   Getter for property Layer.
		/// </summary>
		DRAROVEL_LayerAbstract fget_Layer(
					int _index
		);

		/// <summary>
		///    Layer at the index. Read-only.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		/// <param name="_index">position</param>
		[System.Runtime.CompilerServices.SpecialName]
		DRAROVEL_LayerAbstract get_Layers(
			int _index
		);


		/// <summary>
		///   Name of the group.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		String Name { get; }

		/// <summary>
		///   Caption of the group.
		/// </summary>
	    String Caption { get; set; }

		/// <summary>
		///   Getter for property Collapsed.
		/// </summary>
		bool fget_Collapsed();

		/// <summary>
		///   Setter for property Collapsed.
		/// </summary>
		void fset_Collapsed(
			bool _value
		);

		/// <summary>
		///   Collapsed state of the group.
		/// </summary>
	    Boolean Collapsed { get; set; }

		/// <summary>
		///   Getter for property Active.
		/// </summary>
		bool fget_Active();

		/// <summary>
		///   Setter for property Active.
		/// </summary>
		void fset_Active(
			bool _value
		);

		/// <summary>
		///   Active state of the group.
		/// </summary>
	    Boolean Active { get; set; }

		/// <summary>
		///   Getter for property Caption.
		/// </summary>
		String fget_Caption();

		/// <summary>
		///   Setter for property Caption.
		/// </summary>
		void fset_Caption(
			String _value
		);

		/// <summary>
		///   Number of groups in this group.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		int GroupsCount { get; }

		/// <summary>
		///   Number of layers in this group.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		int LayersCount { get; }

		/// <summary>
		///   True if group has been modified.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		bool IsModified { get; }

		/// <summary>
		///   Getter for property Name.
		/// </summary>
		String fget_Name();

		/// <summary>
		///   Getter for property IsModified.
		/// </summary>
		bool fget_IsModified();

		/// <summary>
		///   Getter for property ParentGroup.
		/// </summary>
		IGIS_HierarchyGroup fget_ParentGroup();

		/// <summary>
		///   Setter for property ParentGroup.
		/// </summary>
		void fset_ParentGroup(
			IGIS_HierarchyGroup _group
		);

		/// <summary>
		///   Getter for property Manager.
		/// </summary>
		IGIS_HierarchyManager fget_Manager();

		/// <summary>
		///   Setter for property Manager.
		/// </summary>
		void fset_Manager(
			IGIS_HierarchyManager _manager
		);

		/// <summary>
		///   Parent group of this group.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		IGIS_HierarchyGroup ParentGroup { get; set; }

		/// <summary>
		///   Manager of this group.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		IGIS_HierarchyManager Manager { get; set; }

		/// <summary>
		/// Groups are created and deleted by name, but added, inserted and removed by instance
		/// reference. Layers are always passed by instance in this interface.
		/// </summary>
		IGIS_HierarchyGroup CreateGroup( String _name );
		void                ClearGroups();
		void                DeleteGroup( String _name );
		void                RemoveGroup( IGIS_HierarchyGroup _group );
		void                AddGroup( IGIS_HierarchyGroup _group );
		void                InsertGroup( IGIS_HierarchyGroup _group, int _index );
		void                AddLayer( DRAROVEL_LayerAbstract _layer );
		void                InsertLayer( DRAROVEL_LayerAbstract _layer, int _index );
		void                DeleteLayer( DRAROVEL_LayerAbstract _layer );
	}

	/// <summary>
	/// Unlike IGIS_HierarchyGroup, IsModified here has a setter as well as fset_IsModified, so the
	/// modified flag of the whole hierarchy can be reset from outside. The indexer is published as
	/// Groups, like the group's indexer.
	/// </summary>
	public interface IGIS_HierarchyManager : IInterface {
		/// <summary>
		///   Group at the index. Read-only.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		/// <param name="_indexOrName"> index (integer) or name (string)</param>
		[System.Runtime.CompilerServices.IndexerName("Groups")]
		IGIS_HierarchyGroup this[ Object _indexOrName ] { get; }

		/// <summary>
		///   Number of groups.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		int GroupsCount { get; }

		/// <summary>
		///   True if hierarchy has been modified.
		///   getter: [Threading: MultiThreaded]
		/// </summary>
		bool IsModified { get; set; }

		/// <summary>
		///   Getter for property Groups.
		/// </summary>
		int fget_GroupsCount();

		/// <summary>
		///   Getter for property Groups.
		/// </summary>
		IGIS_HierarchyGroup fget_Group(
					Object _indexOrName
		);

		/// <summary>
		///   Setter for property IsModified.
		/// </summary>
		void fset_IsModified(
			bool _val
		);

		/// <summary>
		///  Getter for property IsModified.
		/// </summary>
		bool fget_IsModified();

		IGIS_HierarchyGroup CreateGroup(
			String _name
		);
		void                ClearGroups();
		void                DeleteGroup(
			String _name
		);
		/// <summary>
		/// Both groups are addressed by name. MoveGroupEx adds _index to fix the position within
		/// the target, while MoveGroup takes no position.
		/// </summary>
		void                MoveGroup(
			String _source,
			String _target
		);
		void                MoveGroupEx(
			String _source,
			String _target,
			int    _index
		);
		void                AddGroup(
			IGIS_HierarchyGroup _group
		);
		void                InsertGroup(
			IGIS_HierarchyGroup _group,
			int                 _index
		);
		void                AddLayer(
			DRAROVEL_LayerAbstract _layer
		);
		void                InsertLayer(
			DRAROVEL_LayerAbstract _layer,
			int                _index
		);
		void                DeleteLayer(
			DRAROVEL_LayerAbstract _layer
		);
		/// <summary>
		/// _from and _to are group names, while the layer itself is passed by instance.
		/// </summary>
		void                MoveLayer(
			String             _from,
			String             _to,
			DRAROVEL_LayerAbstract _layer
		);
		void                AddOtherLayers();
		/// <summary>
		/// Only this overload takes no DRAROVEL_ConfigFormat. The TStrings overload and GetHierarchy
		/// both take one, so use the same format on both sides to round-trip a hierarchy.
		/// </summary>
		void                ParseHierarchy( String _hierarchy );
		void                ParseHierarchy(
			TStrings         _hierarchy,
			DRAROVEL_ConfigFormat _format

		);
		void                LoadHierarchy(
			DRAROVEL_ConfigAbstract _config
		);
		String              GetHierarchy(
			DRAROVEL_ConfigFormat _format
		);
		String              GetGroups();
	}
}
