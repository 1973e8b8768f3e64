using System ;
#if !COMPACT_FRAMEWORK
using System.Windows ;
#endif
using System.Collections.Generic ;


using LorlaRel.RTL ;
using LorlaRel.XML;
using static LorlaRel.RTL.__Global ;
using XMLDocument = LorlaRel.XML.DRAROVEL_XMLDocument ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// The manager for layer's hierarchy. 
	/// </summary>
	public class DRAROVEL_HierarchyManager : IGIS_HierarchyManager, IDisposable
	{
		internal TList<IGIS_HierarchyGroup> groups ;
		internal IGIS_Viewer                viewerRef ;
		internal bool                       isChanged ;
		internal DRAROVEL_ThreadClass           threadlock ;
		/// <summary>
		/// Create new group.
		/// </summary>
		/// <param name="_name">
		/// group name
		/// </param>
		/// <returns>
		/// reference to new group
		/// </returns>
		public IGIS_HierarchyGroup CreateGroup(
			String _name
		)
		{
			  threadlock.LockThread();
			  try
			  {
				IGIS_HierarchyGroup res = findGroup( _name );
				if ( res == null )
				{
					res = new DRAROVEL_HierarchyGroup( _name );
					groups.Add( res ) ;
					((DRAROVEL_HierarchyGroup)res).Manager = (IGIS_HierarchyManager)this ;
					setIsChanged( true );
				}
				return res ;
			  }
			  finally{
						threadlock.UnlockThread();
			  }
		}
		
		/// <summary>
		/// Clear all groups
		/// </summary>
		public void ClearGroups(
		)
		{
			  threadlock.LockThread();
			  try
			  {
				groups.Clear();
				setIsChanged( true ) ;
			  }
			  finally{
						threadlock.UnlockThread();
			  }
		}
		
		/// <summary>
		/// Delete specified group.
		/// </summary>
		/// <param name="_name">
		/// group name
		/// </param>
		public void DeleteGroup(
			String _name
		)
		{
			  threadlock.LockThread();
			  try
			  {
				int i ;
				DRAROVEL_HierarchyGroup grp ;
				for( i=0; i<groups.Count; i++ )
				{
					grp = groups[i] as DRAROVEL_HierarchyGroup ;
					if ( grp.Name == _name )
					{
						groups.RemoveAt( i );
						setIsChanged( true );
						break ;
					}
					else
					{
						grp.DeleteGroup( _name ) ;
						setIsChanged( true );
					}
				}
			  }
			  finally{
						threadlock.UnlockThread();
			  }
		} 
		
		public void MoveGroup(
			String _source ,
			String _target
		)
		{
			  MoveGroupEx( _source , _target , -1 );
		}
		
		public void MoveGroupEx(
			String _source ,
			String _target ,
			Int32  _index
		)
		{
			  threadlock.LockThread();
			  try
			  {
				IGIS_HierarchyGroup src = findGroup( _source );
				IGIS_HierarchyGroup trg = findGroup( _target );
				
				if ( ( src != null ) && ( trg != null ) )
				{
					if ( src.ParentGroup != null )
					src.ParentGroup.RemoveGroup( src );
					else groups.Remove( src ) ;
					
					if (_index == -1 )
						trg.AddGroup( src );
					else trg.InsertGroup( src , _index );
					
					setIsChanged( true );
				}
				else if ( ( src != null ) && ( trg == null ) )
				{
					if ( src.ParentGroup != null )
						src.ParentGroup.RemoveGroup( src );
					else groups.Remove( src ) ;
					
					if (_index == -1 )
						this.AddGroup( src );
					else this.InsertGroup( src , _index );
				}
			  }
			  finally{
						threadlock.UnlockThread();
			  }
		}
		
		public void AddGroup(
			IGIS_HierarchyGroup _group
		)
		{
			_group.ParentGroup = null ;
			groups.Add( _group );
			_group.Manager = (IGIS_HierarchyManager)this ;
			setIsChanged( true );
		}
		
		public void InsertGroup(
			IGIS_HierarchyGroup _group ,
			Int32 _index
		)
		{
			if ( _group == null )
			return ;
			
			if ( findGroup( _group.Name ) != null )
			return ;
			
			_group.ParentGroup = null ;
			
			if( ( _index < 0 ) || ( _index > groups.Count ) )
			{
				this.AddGroup( _group );
			}
			else
			{
				groups.Insert(  _index , _group ) ;
				_group.Manager = (IGIS_HierarchyManager)this ;
			}
			setIsChanged( true );
		}
		
		public void AddLayer(
			DRAROVEL_LayerAbstract _layer
		)
		{
			if ( _layer == null )
			return ;
			
			for( int i=0; i<groups.Count; i++ )
			{
				((DRAROVEL_HierarchyGroup)groups[i]).AddLayer( _layer );
			}
			setIsChanged(((DRAROVEL_Layer)_layer).IsPersistent);
		}
		
		public void InsertLayer(
			DRAROVEL_LayerAbstract _layer ,
			Int32 _index
		)
		{
			if ( _layer == null )
			return ;
			
			for( int i=0; i<groups.Count; i++ )
			{
				((DRAROVEL_HierarchyGroup)groups[i]).InsertLayer( _layer , _index );
			}
			
			setIsChanged(((DRAROVEL_Layer)_layer).IsPersistent);
		}
		
		/// <summary>
		/// Delete specified layer from all groups in which it exists
		/// </summary>
		/// <param name="_layer">
		/// layer to delete
		/// </param>
		public void DeleteLayer(
			DRAROVEL_LayerAbstract _layer
		)
		{
			  threadlock.LockThread();
			  try
			  {
				for( int i=0; i<groups.Count; i++ )
				{
					((DRAROVEL_HierarchyGroup)groups[i]).DeleteLayer( _layer );
				}
				setIsChanged(((DRAROVEL_Layer)_layer).IsPersistent);
			  }
			  finally{
						threadlock.UnlockThread();
			  }
		}
		
		/// <summary>
		/// Move layer from one group to another.
		/// </summary>
		/// <param name="_from">
		/// source group
		/// </param>
		/// <param name="_to">
		/// target group
		/// </param>
		/// <param name="_layer">
		/// layer to move
		/// </param>
		public void MoveLayer(
			String           _from ,
			String           _to ,
			DRAROVEL_LayerAbstract _layer
		)
		{
			if ( _layer == null )
			return ;
			
			  threadlock.LockThread();
			  try
			  {
				IGIS_HierarchyGroup src = findGroup( _from );
				IGIS_HierarchyGroup trg = findGroup( _to );
				
				if ( ( src != null ) && ( trg != null ) )
				{
					src.DeleteLayer( _layer );
					trg.AddLayer( _layer );
					setIsChanged(((DRAROVEL_Layer)_layer).IsPersistent);
				}
			  }
			  finally{
						threadlock.UnlockThread();
			  }
		}

		public void AddOtherLayers()
		{
			IGIS_HierarchyGroup lg = null;
			if ( viewerRef != null )
			{
				for( int i=0; i<viewerRef.Items.Count; i++ )
				{
					if ( !findHierarchy( viewerRef.Items[i] ) )
					{
						if ( ((DRAROVEL_Layer)viewerRef.Items[i]).IsPersistent )
						{
							if ( lg == null )
							{
								lg = this.CreateGroup( __Global._rsrc( __Global.GIS_RS_LEGEND_OTHER ) );
							}
							lg.AddLayer(viewerRef.Items[i]);
						}
					}
				}
			}
		
		}
		
		/// <summary>
		/// Parse hierarchy from a string.
		/// </summary>
		/// <param name="_hierarchy">
		/// string with definition of hierarchy
		/// </param>
		public void ParseHierarchy(
			String _hierarchy
		)
		{
			TStrings sl = new TStringList();
			try
			{
				sl.Text = _hierarchy;
				ParseHierarchy( sl , DRAROVEL_ConfigFormat.Ini );
			}
			finally
			{
				object obj = sl ;
				FreeObject( ref obj );
			}
		}
		
		/// <summary>
		/// Parse hierarchy from a TStrings.
		/// </summary>
		/// <param name="_hierarchy">
		/// TStrings with definition of hierarchy
		/// </param>
		/// <param name="_format">
		/// definition format
		/// </param>
		public void ParseHierarchy(
			TStrings _hierarchy , DRAROVEL_ConfigFormat _format
		)
		{
			int i, p ;
			String tmpstr, s;
			
			if ( _format == DRAROVEL_ConfigFormat.Ini )
			  {
				  threadlock.LockThread();
				  try
				  {
				    for( i=0; i<_hierarchy.Count; i++ )
					   {
					    s="Index" + IntToStr( i+1 )  ;
							
						p = Pos(UpperCase( s ), UpperCase( _hierarchy[ i ] )) ;
						if (p >= 0 )
						   tmpstr = Copy( _hierarchy[ i ] , StringLast(s)+2 , 32767 );
						else tmpstr = _hierarchy[i] ;
						
						string sgroups, slayers;
						if ( _parseIndex( tmpstr , out sgroups , out slayers ) )
						{
							addGroups( sgroups , slayers );
						}
					}
				  }
				  finally{
							threadlock.UnlockThread();
				  }
		      }
			else if ( _format == DRAROVEL_ConfigFormat.Xml )
			{
				XMLDocument doc = new XMLDocument();
				try
				{
					doc.LoadFromXML( _hierarchy.Text );
					parseGroups( doc.DocumentElement );
				}
				finally
				{
					object obj = doc ;
					FreeObject( ref obj );
				}
			}
		}

		/// <summary>
		/// Load hierarchy from DRAROVEL_Config
		/// </summary>
		/// <param name="_config">
		/// config file
		/// </param>
		public void LoadHierarchy(
			DRAROVEL_ConfigAbstract _config
		)
		{
			if ( _config == null )
			return ;

			DRAROVEL_Config cfg = (DRAROVEL_Config)_config;
			if ( cfg.ConfigFormat == DRAROVEL_ConfigFormat.Ini )
			{
				TStringList sl=null;
				try
				{
					sl = (TStringList)cfg.ReadHierarchyGroups();
					sl.Sort( new TListSortCompare(__Global.sortCompare));
					ParseHierarchy( sl , DRAROVEL_ConfigFormat.Ini ) ;
				}
				finally
				{
					object obj = sl ;
					FreeObject( ref obj );
				}
			}
			else if ( cfg.ConfigFormat == DRAROVEL_ConfigFormat.Xml )
			{
				parseGroups( (global::LorlaRel.XML.IXMLNode)cfg.ReadHierarchyGroups() );
			}
		}

		/// <summary>
		/// Get hierarchy for DRAROVEL_Config.
		/// </summary>
		/// <param name="_format">
		/// config format
		/// </param>
		/// <returns>
		/// hierarchy as string
		/// </returns>
		public String GetHierarchy( DRAROVEL_ConfigFormat _format )
		{
			if ( _format == DRAROVEL_ConfigFormat.Ini )
			{
				return getIniHierarchy();
			}
			else
			{
				return "";
			}
		}
		
		internal void addGroups( string _groups , string _layers )
		{
			DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
			try
			{
				tkn.ExecuteEx( _groups , '\\');
				IGIS_HierarchyGroup group = null;
				for( int i=0;i<tkn.Result.Count; i++ )
				{
					if ( IsStringEmpty(tkn.Result[i]) )
					continue ;
						
					if ( group != null )
					{
						group = group.CreateGroup( tkn.Result[i] );
					}
					else
					{
						group = this.CreateGroup( tkn.Result[i] );
					}
					
					if ( ( viewerRef!= null ) && (viewerRef.ProjectFile != null ) )
					{
						DRAROVEL_LayerGroup layerGroup = new DRAROVEL_LayerGroup() ;
						try
						{
							layerGroup.Caption = group.Caption;
							layerGroup.Name = group.Name;
							DRAROVEL_ViewerRef vr = new DRAROVEL_ViewerRef() ;
							try
							{
								vr.Ref = viewerRef ;
								layerGroup.Viewer = vr;
								layerGroup.ReadConfig(); 
								group.Caption = layerGroup.Caption;
								group.Collapsed = layerGroup.Collapsed ;
								group.Active = layerGroup.Active;
							}
							finally
							{
								object objVr = vr ;
								FreeObject( ref objVr );
							}
						}
						finally
						{
							object objLg = layerGroup ;
							FreeObject( ref objLg );
						}
					}
					
					if ( i == tkn.Result.Count -1 )
					{
						addGroupLayers( group , _layers );
					}
				}
			}
			finally
			{
				object obj = tkn ;
				FreeObject( ref obj );
			}
		}
		
		internal static bool _parseIndex( string _line , out string _groups , out string _layers )
		{
			int p = Pos( "=" , _line );
			_groups = null ;
			_layers = null ;
			if ( p >= 0 )
			{
				_groups = TrimRight( Copy( _line , 0 , p ) );
				_layers = TrimLeft( Copy( _line , p + 1 , 32767 ) );
			}
			return p >= 0 ;
		}
		
		internal void parseGroups( global::LorlaRel.XML.IXMLNode _root )
		{
			if ( _root == null )
			return ;
			
			global::LorlaRel.XML.IXMLNode groups = _root.ChildNodes.FindNode("Groups" );
			if ( groups != null )
			{
				global::LorlaRel.XML.IXMLNode g;
				for( int i=0; i<groups.ChildNodes.Count; i++ )
				{
					g = groups.ChildNodes[i];
					parseGroup( g , null ) ;
				}
			}

		}
		
		internal void parseGroup( global::LorlaRel.XML.IXMLNode _rootElement  , IGIS_HierarchyGroup _current )
		{
			if ( _rootElement == null )
			return ;
			
			global::LorlaRel.XML.IXMLNode node;
			global::LorlaRel.XML.IXMLNode lnode;
			IGIS_HierarchyGroup g;
			
			if ( _current != null )
			{
				g = _current.CreateGroup( VarToString(_rootElement["Name"]) );
			}
			else
			{
				g = this.CreateGroup( VarToString(_rootElement["Name"]) );
			}
			g.Caption = VarToString(_rootElement["Caption"]);
			g.Collapsed = VarToBoolean(_rootElement["Collapsed"]);
			g.Active = VarToBoolean(_rootElement["Active"]);
			
			for( int i=0; i<_rootElement.ChildNodes.Count; i++ )
			{
				node = _rootElement.ChildNodes[i];
				if ( node.NodeName == "Group" )
				{
					parseGroup( node , g  );
				}
				else if ( node.NodeName == "Layers" )
				{
					for( int j=0; j<node.ChildNodes.Count; j++ )
					{
						lnode = node.ChildNodes[j];
						if ( viewerRef != null )
						{
							DRAROVEL_Layer tl = viewerRef.Get( VarToString( lnode["Name"] ) ) as DRAROVEL_Layer;
							if ( tl != null )
							{
								g.AddLayer( tl );
							}
						}
					}
				}
			}
		}
		
		internal string getIniHierarchy()
		{
			string res = "" ;
			int idx = 1 ;
			lockThread();
			try
			{
				for( int i=0; i<groups.Count; i++ )
				{
					bool done = false ;
					DRAROVEL_HierarchyGroup grp = groups[i] as DRAROVEL_HierarchyGroup ;
					string path = grp.Name ;
					walkHierarchy( ref res , grp , ref idx , path , ref done );
					if ( !done )
					{
						appendIndex( ref res , ref idx , path , grp );
					}
				}
				return res ;
			}
			finally
			{
				unLockThread();
			}
		}
		
		internal static void appendIndex( ref string _res , ref int _index , string _path , DRAROVEL_HierarchyGroup _group )
		{
			_res = _res + String.Format( "{0}={1}={2}" , "Index" + IntToStr( _index ) , _path , layerNames( _group ) ) + "\r\n" ;
			_index++ ;
		}
		
		internal static string layerNames( DRAROVEL_HierarchyGroup _group )
		{
			string res = "" ;
			for( int i=0; i<_group.layers.Count; i++ )
			{
				res += ( _group.layers[i] as DRAROVEL_Layer ).Name ;
				if ( i < _group.layers.Count - 1 )
				res += ";" ;
			}
			return res ;
		}
		
		internal static void walkHierarchy( ref string _res , DRAROVEL_HierarchyGroup _group , ref int _index , string _path , ref bool _done )
		{
			if ( !_done && ( _group.layers.Count > 0 ) )
			{
				_done = true ;
				appendIndex( ref _res , ref _index , _path , _group );
			}
			
			for( int i=0; i<_group.groups.Count; i++ )
			{
				_done = false ;
				DRAROVEL_HierarchyGroup child = _group.groups[i] as DRAROVEL_HierarchyGroup ;
				string path = _path + "\\" + child.Name ;
				walkHierarchy( ref _res , child , ref _index , path , ref _done );
				if ( !_done )
				{
					_done = true ;
					appendIndex( ref _res , ref _index , path , child );
				}
			}
		}
		
		public string GetGroups()
		{
			int p	;
			lockThread();
			  try
			  {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				try
				{
					p	= 1;
					for( int i=0; i<groups.Count; i++ )
					{
						walkGroups( sb , (DRAROVEL_HierarchyGroup)groups[i] , ref p );
					}
					
					return sb.ToString();
				}
				finally
				{
					object obj = sb ;
					FreeObject( ref obj );
				}
			  }
			  finally{
						unLockThread();
			  }
		}

		internal void lockThread(
		)
		{
			  threadlock.LockThread();
		}
		
		internal void unLockThread(
		)
		{
			  threadlock.UnlockThread();
		}
		
		protected internal void addGroupLayers( IGIS_HierarchyGroup _group , string _layers )
		{
			DRAROVEL_Tokenizer t1 = new DRAROVEL_Tokenizer();
			try
			{
				t1.ExecuteEx( _layers , ';' ) ;
				for( int i=0; i< t1.Result.Count; i++ )
				{
					if ( IsStringEmpty(t1.Result[i]) )
					continue ;
			
					if ( viewerRef!= null )
					{
						DRAROVEL_Layer tl = viewerRef.Get( t1.Result[i] ) as DRAROVEL_Layer;
						if ( tl != null )
						{
							_group.AddLayer( tl );
						}
					}
				}
			}
			finally
			{
				object obj = t1 ;
				FreeObject( ref obj );
			}
		}
		
		protected internal IGIS_Viewer getViewer()
		{
			return viewerRef ;
		}
		
		internal void setIsChanged( bool _val )
		{
			isChanged = true ;
			if ( ( viewerRef != null ) && _val )
			{
				viewerRef.MarkModified();
			}
		}
		
		internal void setModified( DRAROVEL_HierarchyGroup _group )
		{
			for( int i=0; i<_group.groups.Count; i++ )
			{
				((DRAROVEL_HierarchyGroup)_group.groups[i]).isChanged = isChanged;
				setModified( (DRAROVEL_HierarchyGroup)_group.groups[i] );
			}
		}
		
		/// <summary>
		/// Return count of groups.
		/// </summary>
		public int GroupsCount
		{
			get
			{
				return fget_GroupsCount();
			}
		}
		
		/// <summary>
		/// Return specified group.
		/// </summary>
		/// <returns>
		/// reference to the group.
		/// </returns>
		[System.Runtime.CompilerServices.IndexerName("Groups")]
		public IGIS_HierarchyGroup this[Object _indexOrName]
		{
			get
			{
				return fget_Group(_indexOrName);
			}
		}

		/// <summary>
		/// Get or set IsModified status.
		/// </summary>
		public bool IsModified
		{get{return fget_IsModified();}
		 set{fset_IsModified(value );}
		}

		internal int fget_GroupsCount( )
		{
			   int res = groups.Count;
			   return res;
		}
		 int IGIS_HierarchyManager.fget_GroupsCount( )
		{
			return this.fget_GroupsCount();
		}
		internal IGIS_HierarchyGroup fget_Group( Object _indexOrName )
		{
			  int i = 0;
			IGIS_HierarchyGroup res;
			if (IsVariantString ( _indexOrName ) )
			{
				res = findGroup( VarToString( _indexOrName ) ) ;
				return res;
			}
			
			i = VarToInt32( _indexOrName ) ;
			if (( i >= 0 ) && ( i < groups.Count ) )
			   res = ( groups[i] as DRAROVEL_HierarchyGroup ) as IGIS_HierarchyGroup;
			else res = null;
			 
			   return res;
		}
		IGIS_HierarchyGroup IGIS_HierarchyManager.fget_Group( Object _indexOrName ) => this.fget_Group( _indexOrName );
		internal void fset_IsModified(bool _val)
		{
			this.lockThread();
			try
			{
				isChanged = _val ;
				if ( !_val )
				{
					for( int i=0; i<groups.Count; i++ )
					{
						setModified( (DRAROVEL_HierarchyGroup)groups[i] );
					}
				}
			}
			finally
			{
				this.unLockThread();
			}
		}
		void IGIS_HierarchyManager.fset_IsModified(bool _val) => this.fset_IsModified( _val);
		internal bool fget_IsModified( ) => isChanged ;
		 bool IGIS_HierarchyManager.fget_IsModified( ) => isChanged ;
		protected internal IGIS_HierarchyGroup findGroup( String _name )
		{ 
		   int i;
		   IGIS_HierarchyGroup res = null;
		   for( i=0; i<groups.Count; i++ )
		   {
				if ( ((DRAROVEL_HierarchyGroup)groups[i]).Name == _name )
				{
					res = (DRAROVEL_HierarchyGroup)groups[i] as IGIS_HierarchyGroup;
				}
				else res = ((DRAROVEL_HierarchyGroup)groups[i]).group(_name);
				

				if ( res != null )
				break ;
		   }
		   
		   return res ;
		}

		internal bool findLayer( IGIS_HierarchyGroup _group , object _layer )
		{
			int i;
			bool res = false;
			for( i=0; i< _group.LayersCount; i ++ )
			{
				if ( (object)_group.get_Layers( i ) == _layer )
				{
					res = true ;
					break;
				}
			}
			
			if (! res )
			{
				for( i=0; i< _group.GroupsCount; i ++ )
				{
					res = findLayer( _group[i] , _layer );
					if ( res )
					break ;
				}
			}

			return res;
		}
		
		internal bool findHierarchy( object _layer )
		{
			int i;
			bool res = false;
			for( i=0; i< GroupsCount; i ++ )
			{
				if ( findLayer( this[i] , _layer ) )
				{
					res = true;
					break;
				}
			}
			return res;
		}
		
		internal void walkGroups( System.Text.StringBuilder _sb, DRAROVEL_HierarchyGroup _group , ref int _index )
		{
			_sb.Append(  String.Format( "[{0}{1}]" , "LorlaRel Group" , _index ) + "\r\n");
			_sb.Append( String.Format("{0}={1}" ,"Name" , _group.Name ) + "\r\n");
			_index++;
			for( int i=0; i< _group.groups.Count; i++ )
			{
				walkGroups( _sb , (DRAROVEL_HierarchyGroup)_group.groups[i] , ref _index );
			}
		}
		
		/// <summary>
		/// Construct hierarchy manager coupled with given viewer.
		/// </summary>
		/// <param name="_viewer">
		/// viewer to attach
		/// </param>
		public DRAROVEL_HierarchyManager(
			IGIS_Viewer _viewer
		) : base(){
			  this.groups = new TList<IGIS_HierarchyGroup>();
			  isChanged = false ;
			  this.viewerRef = _viewer;
			  threadlock = new DRAROVEL_ThreadClass();
		}
		
		/// <summary>
		/// Release and destroy this instance. To be called internally only.
		/// </summary>
		public void Dispose()
		{
			object obj = groups ;
			FreeObject( ref obj );
			groups = (TList<IGIS_HierarchyGroup>)obj ;
			obj = threadlock ;
			FreeObject( ref obj );
			threadlock = (DRAROVEL_ThreadClass)obj ;
		}
	}
}
