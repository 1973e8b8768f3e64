using System;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   XML file support (deprecated).
	/// </summary>
	public class DRAROVEL_XmlFile : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		///   XML file name.
		/// </summary>
		internal string     xmlFileName;
		
		/// <summary>
		///   XML document object.
		/// </summary>
		internal DRAROVEL_XMLDocument xmlDoc;

		/// <summary>
		///   XML document root node.
		/// </summary>
		internal IXMLNode rootNode;
		
		/// <summary>
		///   XML document current node.
		/// </summary>
		internal IXMLNode activeNode;
		
		/// <summary>
		///   XML document current layer.
		/// </summary>
		internal IXMLNode layerNode;
		
		/// <summary>
		///   XML document current sublayer.
		/// </summary>
		internal IXMLNode sublayerNode;

	    /// <summary>
		///   XML document current group.
		/// </summary>
		internal IXMLNode groupNode;

	    /// <summary>
		///   XML document current zone.
		/// </summary>
		internal IXMLNode zoneParentNode;

		/// <summary>
		///   Group search state.
		/// </summary>
		internal struct GroupSearch
		{
			/// <summary>
			///   Searched group name.
			/// </summary>
			public string _name;
		}

		/// <summary>
		///   Node collecting state.
		/// </summary>
		internal struct NodeCollector
		{
			/// <summary>
			///   Destination list.
			/// </summary>
			public TStrings _list;
		}

	    /// <summary>
	    ///   Find first node by name.
	    /// </summary>
		/// <param name="_parent">
	    ///   search in this node </param>
	    /// <param name="_name">
	    ///   node name </param>
		internal  IXMLNode findNode(
			 IXMLNode _parent    ,
			 String   _name
		)
		{
			int      i   ;
			IXMLNode ch  ;
			IXMLNode res ;

			res = null ;

			// A null parent means the document root, so top-level lookups can pass null.
			IXMLNode parent_ = (IXMLNode)( _parent ) ;
			if( parent_ == null )
				parent_ = (IXMLNode)( rootNode ) ;
			if( parent_ != null )
			{
				// Only the first element child with an exactly matching name is returned; the name
				// compare is case-sensitive, unlike the Name attribute lookups used for layers and
				// groups.
				for (int __idx = 0; __idx <= parent_.ChildNodes.Count - 1; __idx++)
                {
                    i = __idx;
                    ch = parent_.ChildNodes[i] ;
					if( ( ch.NodeType == TNodeType.ntElement ) &&
						( ch.NodeName == _name )
					)
					{
						res = ch ;
						return res ;
					}
				}
			}

			return res ;
		}
		
	    /// <summary>
	    ///   Find node by name or add a new one.
	    /// </summary>
		/// <param name="_parent">
	    ///   search in this node </param>
	    /// <param name="_name">
	    ///   node name </param>
		internal  IXMLNode findOrAddNode(
			 IXMLNode _parent    ,
			 String   _name
		)
		{

			// Null parent resolves to the root before the lookup, so the new child is added under
			// the root rather than failing.
			IXMLNode parent_ = (IXMLNode)( _parent ) ;
			if( parent_ == null )
				parent_ = (IXMLNode)( rootNode ) ;
			IXMLNode res = findNode( parent_, _name ) ;
			// Appends at the end (index -1) only when no element of that name exists, so repeated
			// calls never create duplicates.
			if( res == null )
				res = parent_.AddChild( _name, -1 ) ;

			return res ;
		}
		
	    /// <summary>
	    ///   Return value of the key.
	    /// </summary>
	    /// <param name="_name">
	    ///   key name </param>
	    /// <param name="_value">
	    ///   not found value </param>
		internal  String readValue(
			String _name  ,
			String _value
		)
		{
			int i;
			IXMLNode node ;
			String ret ;

			if( activeNode != null )
			{
				for (int __idx = 0; __idx <= activeNode.ChildNodes.Count - 1; __idx++)
                {
                    i = __idx;
                    node = activeNode.ChildNodes[i] ;
					// The first matching element wins; later elements with the same name are never
					// read.
					if( ( node.NodeType == TNodeType.ntElement ) && ( node.NodeName == _name ) )
					{
						// A leading CDATA child is read as its raw node value so markup stored
						// through CDATA comes back unchanged; otherwise the element's text is
						// used.
						if( ( node.ChildNodes.Count > 0 ) && 
							( node.ChildNodes[0].NodeType == TNodeType.ntCData )
						)
							ret = LorlaRel.RTL.__Global.VarToString(node.ChildNodes[0].NodeValue) ;
						else
							ret = node.Text ;
						return ret ;
					}
				}
			}

			// The default is returned both when the key is absent and when there is no active
			// node.
			ret = _value ;
			return ret ;
		}
		
	    /// <summary>
	    ///   Return value of the key.
	    /// </summary>
	    /// <param name="_name">
	    ///   key name (a.b.c) </param>
	    /// <param name="_value">
	    ///   not found value </param>
		internal  String readPathValue(
			String _name  ,
			String _value
		)
		{
			String ret = null ;

			// With no active node the default is returned at once and no tokenizer is created.
			if( activeNode == null )
			{
				ret = _value ;
				return ret ;
			}

			DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer() ;
			try
			{
				// Splits "a.b.c" into ["a","b","c"]; all but the last part are walked as element
				// names and the last is read as the key.
				tok.ExecuteEx( _name, '.' ) ;
				IXMLNode node  = activeNode ;
				int      end_ = (int)tok.Result.Count - 1 ;
				for( int i = 0; i <= end_ ; i++ )
				{
					// If a middle part is missing, findNode gets a null parent and falls back to
					// the root, so the walk continues from the root instead of stopping.
					if( i < tok.Result.Count - 1 )
						node = findNode( node, tok.Result[i] ) ;
					else
					{
                        // readValue works on activeNode, so the field is switched to the resolved
                        // parent and restored in finally even if the read throws.
                        IXMLNode save_ = activeNode;
						try
						{
                            activeNode = node;
							ret = readValue( tok.Result[i], _value ) ;
						}
						finally
						{
                            activeNode = save_;
						}
					}
				}
			}
			finally
			{
				// The tokenizer is released through FreeObject in finally so it is freed on every
				// exit path.
				object obj_ = tok ;
				LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
				tok = (DRAROVEL_Tokenizer)( obj_ ) ;
			}

			return ret ;
		}
		
	    /// <summary>
	    ///   Store string value with given name.
	    /// </summary>
		/// <param name="_name">
	    ///   key name </param>
	    /// <param name="_value">
	    ///   writable value </param>
		internal  void writeValue(
			 String _name  ,
			 String _value
		)
		{

			// Writes are silently dropped when no node is active.
			if( activeNode == null )
				return ;

			int i;
			IXMLNode node  = null ;
			IXMLNode child ;

			IXMLNode current_ = activeNode ;
			for (int __idx = 0; __idx <= current_.ChildNodes.Count - 1; __idx++)
            {
                i = __idx;
                child = current_.ChildNodes[i] ;
				if( ( child.NodeType == TNodeType.ntElement ) && ( child.NodeName == _name ) )
				{
					node = child ;
					break ;
				}
			}
			// A missing key is created as a new last child before the value is set.
			if( node == null )
			{
				node      = activeNode.AddChild( _name, -1 ) ;
				node.Text = "" ;
			}

			if( node != null )
				node.Text = _value ;
		}
		
	    /// <summary>
	    ///   Store string value with given name.
	    /// </summary>
		/// <param name="_name">
	    ///   key name (a.b.c) </param>
	    /// <param name="_value">
	    ///   writable value </param>
		internal  void writePathValue(
			 String _name  ,
			 String _value
		)
		{
			// Unlike readPathValue, missing intermediate parts are created, so "a.b.c" on an empty
			// node builds a, then a.b, then sets c.
			if( activeNode == null )
				return ;

			DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer() ;
			try
			{
				tok.ExecuteEx( _name, '.' ) ;
				IXMLNode node  = activeNode ;
				int      end_ = (int)tok.Result.Count - 1 ;
				for( int i = 0; i <= end_ ; i++ )
				{
					if( i < tok.Result.Count - 1 )
						node = findOrAddNode( node, tok.Result[i] ) ;
					else
					{
                        // writeValue targets activeNode, so it is swapped to the resolved parent
                        // and always restored afterwards.
                        IXMLNode save_ = activeNode;
						try
						{
                            activeNode = node;
							writeValue( tok.Result[i], _value ) ;
						}
						finally
						{
                            activeNode = save_;
						}
					}
				}
			}
			finally
			{
				object obj_ = tok ;
				LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
				tok = (DRAROVEL_Tokenizer)( obj_ ) ;
			}
		}
		
	    /// <summary>
	    ///   Add a new zone and make it the active node.
	    /// </summary>
		/// <param name="_parent">
	    ///   add to this node </param>
	    /// <param name="_name">
	    ///   zone name </param>
		internal  void addZoneNodes(
			 IXMLNode _parent  ,
			 String _name
		)
		{
			// Every dotted part, including the last, is found or created; the deepest node becomes
			// active, e.g. "x.y" leaves activeNode on y.
			DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer() ;
			int          i ;

			// A null parent is resolved to the root by findOrAddNode on the first step.
			IXMLNode node  = _parent ;
			try
			{
				tok.ExecuteEx( _name, '.' ) ;
				// The loop is 1-based, hence the index minus one.
				for( i = 1; i <= (int)tok.Result.Count; i++ )
					node = findOrAddNode( node, tok.Result[i - 1] ) ;
			}
			finally
			{
				object obj_ = tok ;
				LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
				tok = (DRAROVEL_Tokenizer)( obj_ ) ;
			}

			activeNode = node ;
		}
		
	    /// <summary>
	    ///   Find node by name.
	    /// </summary>
		/// <param name="_parent">
	    ///   search in this node </param>
	    /// <param name="_name">
	    ///   node name (a.b.c) </param>
		internal  IXMLNode findPathNode(
			 IXMLNode _parent  ,
			 String _name
		)
		{
			DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer() ;
			int          i     ;
			IXMLNode node  = _parent ;
			try
			{
				// Each part is looked up under the previous node; a missing part yields null,
				// which the next step treats as the root.
				tok.ExecuteEx( _name, '.' ) ;
				int      end_ = (int)tok.Result.Count - 1 ;
				for( i = 0; i <= end_ ; i++ )
					node = findNode( node, tok.Result[i] ) ;
			}
			finally
			{
				object obj_ = tok ;
				LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
				tok = (DRAROVEL_Tokenizer)( obj_ ) ;
			}
			IXMLNode res = node ;
			return res ;
		}
		
	    /// <summary>
	    ///   Find Layer or Zone by name.
	    /// </summary>
	    /// <param name="_name">
	    ///   node name </param>
		internal  IXMLNode findLayer(
			String _name
		)
		{
			IXMLNode layers ;
			IXMLNode layer  ;
			int      i      ;

			IXMLNode res = null ;
			// The top-level Layers node is created if absent, so a lookup also changes the
			// document.
			layers = findOrAddNode( null, "Layers" ) ;
			if( layers != null )
			{
				int      end_ = (int)layers.ChildNodes.Count - 1 ;
				for( i = 0; i <= end_ ; i++ )
				{
					layer = layers.ChildNodes[i] ;
					// Layers are matched on their Name attribute, ignoring case; the first match
					// wins.
					if( ( LorlaRel.RTL.__Global.CompareText( LorlaRel.RTL.__Global.VarToString(layer["Name"]), _name ) == 0 ) )
					{
						res = layer ;
						return res ;
					}
				}
			}

			return res ;
		}
		
	    /// <summary>
	    ///   Find n-th Layer or Zone.
	    /// </summary>
	    /// <param name="_index">
	    ///   node index </param>
		internal  IXMLNode findLayerByIndex(
			int _index
		)
		{
			IXMLNode layers = findOrAddNode( null, "Layers" ) ;
			IXMLNode res;
			// Only the upper bound is checked; the index is passed through as given.
			if( ( layers != null ) && ( _index < layers.ChildNodes.Count ) )
				res = layers.ChildNodes[_index] ;
			else
				res = null ;

			return res ;
		}
		
	    /// <summary>
	    ///   Find group by name.
	    /// </summary>
		/// <param name="_name">
	    ///   group name </param>
		internal  IXMLNode findGroup(
			String _name
		)
		{
			GroupSearch search__ = new GroupSearch();
			GroupSearch search;
			IXMLNode groups;
			IXMLNode node   = null ;
			
			search__._name = _name ;
			search = search__;
			
			// Hierarchy and Groups are both created if absent, so the search itself adds nodes.
			IXMLNode hierarchy = findOrAddNode( null, "Hierarchy" ) ;
			groups = findOrAddNode( hierarchy, "Groups" ) ;
			if( groups != null )
			{
                // Searches depth-first from the Groups node itself, so its own Name attribute is
                // compared too.
                node = findGroupNode( ref search, groups );
			}

			return node ;
		}

	    /// <summary>
	    ///   Find Layer by name.
	    /// </summary>
	    /// <param name="_name">
	    ///   node name </param>
		internal  IXMLNode findGroupLayer(
			String _name
		)
		{
			IXMLNode layers ;
			IXMLNode layer  ;
			int      i      ;

			IXMLNode res = null ;
			// With no current group, groupNode is null and Layers is looked up or added under the
			// root.
			layers = findOrAddNode( groupNode, "Layers" ) ;
			if( layers != null )
			{
				int      end_ = (int)layers.ChildNodes.Count - 1 ;
				for( i = 0; i <= end_ ; i++ )
				{
					layer = layers.ChildNodes[i] ;
					if( ( LorlaRel.RTL.__Global.CompareText( LorlaRel.RTL.__Global.VarToString(layer["Name"]), _name ) == 0 ) )
					{
						res = layer ;
						return res ;
					}
				}
			}

			return res ;
		}

	    /// <summary>
	    ///   Find subLayer by name.
	    /// </summary>
	    /// <param name="_name">
	    ///   node name </param>
		internal  IXMLNode findSublayer(
			String _name
		)
		{
			IXMLNode sublayers ;
			IXMLNode sublayer  ;
			int      i         ;
			
			IXMLNode res = null ;
			// Returns null without touching the document when no layer is selected.
			if( layerNode != null )
			{
				sublayers = findOrAddNode( layerNode, "Sublayers" ) ;
				int      end_ = (int)sublayers.ChildNodes.Count - 1 ;
				for( i = 0; i <= end_ ; i++ )
				{
					sublayer = sublayers.ChildNodes[i] ;
					if( ( LorlaRel.RTL.__Global.CompareText( LorlaRel.RTL.__Global.VarToString(sublayer["Name"]), _name ) == 0 ) )
					{
						res = sublayer ;
						return res ;
					}
				}
			}
			return res ;
		}

	    /// <summary>
	    ///   Find group node by name, searching recursively.
	    /// </summary>
	    /// <param name="_search">
	    ///   search state </param>
	    /// <param name="_node">
	    ///   search in this node </param>
		internal static IXMLNode findGroupNode(
			ref GroupSearch _search ,
			IXMLNode        _node
		)
		{
			IXMLNode ch  ;
			int      i   ;
			IXMLNode res = null ;

			// The node is matched before its children, so a parent whose name matches shadows any
			// descendant with the same name.
			if( LorlaRel.RTL.__Global.CompareText( LorlaRel.RTL.__Global.VarToString(_node["Name"]), _search._name ) == 0 )
			{
				res = _node ;
				return res ;
			}

			int      end_ = (int)_node.ChildNodes.Count - 1 ;
			for( i = 0; i <= end_ ; i++ )
			{
				ch  = _node.ChildNodes[i] ;
				// The same search state is passed down by reference; the first hit in document
				// order ends the scan.
				res = findGroupNode( ref _search, ch ) ;
				if( res != null )
					break ;
			}

			return res ;
		}

	    /// <summary>
	    ///   Add dotted names of all element children to the list, recursively.
	    /// </summary>
	    /// <param name="_collector">
	    ///   collecting state </param>
	    /// <param name="_path">
	    ///   path of the parent node </param>
	    /// <param name="_node">
	    ///   node to be processed </param>
		internal static void collectNodes(
			ref NodeCollector _collector ,
			String            _path      ,
			IXMLNode          _node
		)
		{
			// A null node adds nothing, which covers callers whose lookup found no node.
			if( _node == null )
				return ;

			int      i    ;
			String   name ;
			IXMLNode ch   ;

			int      end_ = (int)_node.ChildNodes.Count - 1 ;
			for( i = 0; i <= end_ ; i++ )
			{
				ch = _node.ChildNodes[i] ;
				if( ch.NodeType != TNodeType.ntElement )
					continue ;

				// Names are built from the root of the walk, e.g. children a and a/b give "a" and
				// "a.b", in document order, parents first.
				if( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) )
					name = _path + "." + ch.NodeName ;
				else
					name = ch.NodeName ;
				_collector._list.Add( name ) ;
				collectNodes( ref _collector, name, ch ) ;
			}
		}

	    /// <summary>
	    ///   Destroys the object.
	    /// </summary>
		protected internal
			override void doDestroy( )
		{
			// Frees the document; nodes held in the fields belong to it and must not be used
			// afterwards.
			object obj_ = xmlDoc;
			LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
			xmlDoc = (DRAROVEL_XMLDocument)( obj_ );

			base.doDestroy();
		}

		/// <summary>
		///   Opens XML file or create a new one.
		/// </summary>
		/// <param name="_fileName">
		///   file name</param>
		public
			DRAROVEL_XmlFile(
				 string _fileName
			)
		{
			xmlFileName = _fileName ;
			xmlDoc = new DRAROVEL_XMLDocument() ;
			// A missing file is not an error; an empty document is started and the file is only
			// written by UpdateFile.
			if( __Global.SafeFileExists( _fileName ) )
				xmlDoc.LoadFromFile( _fileName ) ;
			// Guarantees a root element so every later lookup has a parent, including after
			// loading an empty file.
			if( xmlDoc.DocumentElement == null )
				xmlDoc.DocumentElement = xmlDoc.CreateNode( "LorlaRel", TNodeType.ntElement, "" ) ;
			rootNode = (IXMLNode)( xmlDoc.DocumentElement ) ;
			// All cursors start unset, so reads and writes do nothing until a node is selected.
			activeNode = null ;
			layerNode = null ;
			sublayerNode = null ;
		}

	    /// <summary>
	    ///   Write file to storage.
	    /// </summary>
		public
			void UpdateFile(
			)
		{
			xmlDoc.SaveToFile( xmlFileName ) ;
		}

	    /// <summary>
	    ///   Get all values into a TStrings object.
	    /// </summary>
	    /// <param name="_list">
	    ///   destination TStrings object</param>
	    /// <seealso cref="SetStrings"/>
		public
			void GetStrings(
				 TStrings _list
			)
		{
			String str = null ;

			// The whole document is serialized, so the list holds XML text rather than name and
			// value pairs.
			xmlDoc.SaveToXML( ref str ) ;
			_list.Text = str ;
		}

	    /// <summary>
	    ///   Set all values from a TStrings object.
	    /// </summary>
	    /// <param name="_list">
	    ///   source TStrings object</param>
	    /// <seealso cref="GetStrings"/>
		public
			void SetStrings(
				 TStrings _list
			)
		{
			bool do_ ;

			do_ = true ;
			// A first line of "[LorlaRel]" marks content in a non-XML form; it is not loaded and
			// the current document is kept.
			if( (int)_list.Count > 0 )
			{
				if( _list[ 0 ] == String.Format( "[{0}]", "LorlaRel" ) )
					do_ = false ;
			}
			if( do_ )
				xmlDoc.LoadFromXML( _list.Text ) ;
			// The root is recreated if loading left none, and all cursors are reset because old
			// node references no longer belong to the tree.
			if( xmlDoc.DocumentElement == null )
				xmlDoc.DocumentElement = xmlDoc.CreateNode( "LorlaRel", TNodeType.ntElement, "" ) ;
			rootNode = (IXMLNode)( xmlDoc.DocumentElement ) ;
			activeNode = null ;
			layerNode = null ;
			sublayerNode = null ;
			groupNode = null ;
		}

	    /// <summary>
	    ///   Get all node children into a TStrings object.
	    /// </summary>
		/// <param name="_name">
	    ///   node name</param>
		/// <param name="_list">
	    ///   destination TStrings object</param>
		public
			void GetNodes(
				 String _name  ,
				 TStrings _list
			)
		{
			NodeCollector collector__ = new NodeCollector();
			NodeCollector collector;
			
			collector__._list = _list ;
			collector = collector__;
			// The destination list is emptied first, so the result holds only the names from this
			// call.
			collector._list.Clear();
			if( activeNode != null )
			{
				// If the active node is itself the named node its children are listed; otherwise a
				// child of that name is searched, and a missing one leaves the list empty.
				if( activeNode.NodeName == _name )
                    collectNodes(ref collector, "", activeNode);
				else
                    collectNodes(ref collector, "", findNode(activeNode, _name));
            }
			else
                collectNodes(ref collector, "", findNode(rootNode, _name));
		}
		
	    /// <summary>
		///   Add root level section with the given name.
		/// </summary>
		/// <param name="_name">
		///   section name</param>
		public
			void AddSection(
				 string _name
			)
		{
			// Reuses an existing root-level section of that name instead of adding a second.
			activeNode = findOrAddNode( null, _name ) ;
		}

	    /// <summary>
		///   Add subsection to the section with given name.
		/// </summary>
		/// <param name="_section">
	    ///   parent section name</param>
		/// <param name="_name">
		///   subsection name</param>
		public
			void AddSubSection(
				 String _section  ,
				 String _name
			)
		{
			// The parent section is found or created, but the subsection is always appended, so
			// repeated calls create duplicate children.
			IXMLNode parent = findOrAddNode( null, _section ) ;
			if( ( parent != null ) )
				activeNode = parent.AddChild( _name, -1 ) ;
		}

	    /// <summary>
		///   Locate layer with a given name.
		/// </summary>
		/// <param name="_name">
		///   layer name</param>
		public
			void SetLayer(
				 string _name
			)
		{
			// The active node becomes null when no layer matches, which turns later reads and
			// writes into no-ops.
			layerNode = findLayer( _name ) ;
			activeNode = layerNode ;
		}

	    /// <summary>
		///   Locate layer with a given index.
		/// </summary>
		/// <param name="_index">
		///   layer index</param>
		public
			void SetLayer(
				 int _index
			)
		{
			// An index at or past the layer count leaves both cursors null.
			layerNode = findLayerByIndex( _index ) ;
			activeNode = layerNode ;
		}

	    /// <summary>
		///   Locate sublayer with a given name.
		/// </summary>
		/// <param name="_name">
		///   sublayer name</param>
		public
			void SetSubLayer(
				 String _name
			)
		{
			// Without a selected layer the result is null and the active node is cleared.
			sublayerNode = findSublayer( _name ) ;
			activeNode = sublayerNode ;
		}

	    /// <summary>
		///   Locate group with a given name.
		/// </summary>
		/// <param name="_name">
		///   group name </param>
		public
			void SetGroup(
				 String _name
			)
		{
			// The group is kept in groupNode so findGroupLayer searches within it.
			groupNode = findGroup( _name ) ;
			activeNode = groupNode ;
		}

	    /// <summary>
		///   Add a layer to Layers and make it the current and active node.
		/// </summary>
		/// <param name="_name">
		///   layer name</param>
		/// <param name="_path">
		///   layer path</param>
		public
			void AddLayer(
				 string _name ,
				 string _path
			)
		{
			IXMLNode layers = findOrAddNode( null, "Layers" ) ;
			layerNode = layers.AddChild( "Layer", -1 ) ;
			layerNode[ "Name" ] = _name ;
			layerNode[ "Path" ] = _path ;
			sublayerNode = null ;
			activeNode = layerNode ;
		}

	    /// <summary>
		///   Add a sublayer to Sublayers of the current layer and make it the current and active
		///   node; nothing is added without a current layer.
		/// </summary>
		/// <param name="_name">
		///   sublayer name</param>
		/// <param name="_path">
		///   sublayer path</param>
		public
			void AddSubLayer(
				 string _name ,
				 string _path
			)
		{
			if( layerNode == null )
				return ;
			IXMLNode sublayers = findOrAddNode( layerNode, "Sublayers" ) ;
			sublayerNode = sublayers.AddChild( "Sublayer", -1 ) ;
			sublayerNode[ "Name" ] = _name ;
			sublayerNode[ "Path" ] = _path ;
			activeNode = sublayerNode ;
		}

	    /// <summary>
		///   Add a hierarchy group under _parent (under Hierarchy/Groups when null) and make it the
		///   current group.
		/// </summary>
		/// <param name="_parent">
		///   node of the parent group or null</param>
		/// <param name="_group">
		///   group to be written</param>
		/// <returns>
	    ///   node of the new group</returns>
		public
			IXMLNode AddGroup(
				 IXMLNode            _parent ,
				 IGIS_HierarchyGroup _group
			)
		{
			IXMLNode parent = _parent ;
			if( parent == null )
				parent = findOrAddNode( findOrAddNode( null, "Hierarchy" ), "Groups" ) ;
			groupNode = parent.AddChild( "Group", -1 ) ;
			groupNode[ "Name"      ] = _group.Name ;
			groupNode[ "Caption"   ] = _group.Caption ;
			groupNode[ "Collapsed" ] = _group.Collapsed ;
			groupNode[ "Active"    ] = _group.Active ;
			activeNode = groupNode ;
			return groupNode ;
		}

	    /// <summary>
		///   Add a layer by name to Layers of the current group.
		/// </summary>
		/// <param name="_name">
		///   layer name</param>
		public
			void AddGroupLayer(
				 string _name
			)
		{
			IXMLNode layers = findOrAddNode( groupNode, "Layers" ) ;
			IXMLNode node = layers.AddChild( "Layer", -1 ) ;
			node[ "Name" ] = _name ;
		}

	    /// <summary>
		///   Clear all layers.
		/// </summary>
		public
			void ClearLayers(
			)
		{
			IXMLNode layers;
			// Removes every child of Layers, whatever its kind; Layers itself stays.
			layers = findOrAddNode( null, "Layers" ) ;
			if( layers != null )
			  layers.ChildNodes.Clear() ;
		}

	    /// <summary>
		///   Clear all groups.
		/// </summary>
		public
			void ClearGroups(
			)
		{
			IXMLNode groups;
			// Only the group list is emptied; Hierarchy and Groups remain.
			IXMLNode hierarchy = findOrAddNode( null, "Hierarchy" ) ;
			if( hierarchy != null )
			{
				groups = findOrAddNode( hierarchy, "Groups" ) ;
				if( groups != null )
				  groups.ChildNodes.Clear() ;
			}
		}

	    /// <summary>
		///   Locate or create Section with a given index.
		/// </summary>
		/// <param name="_index">
		///   layer index</param>
		/// <param name="_force">
		///   create a new one if not found.</param>
		/// <returns>
	    ///   True if operation was successful.</returns>
		public
			bool SetSection(
				 int  _index  ,
				 bool _force
			)
		{
			IXMLNode sections ;
			bool     res = false ;
			// Needs a current layer; otherwise nothing changes and false is returned.
			if( layerNode != null )
			{
				sections = (IXMLNode)( findOrAddNode( layerNode, "Sections" ) ) ;
				// An existing section makes it active and returns true; a forced new section
				// becomes active but still returns false, so false alone does not mean nothing
				// changed.
				if( _index < sections.ChildNodes.Count )
				{
					activeNode = sections.ChildNodes[_index] ;
					res = true ;
				}
				else if( _force )
					activeNode = sections.AddChild( "Section", -1 ) ;
			}

			return res ;
		}

	    /// <summary>
		///   Locate or create Section with a given index.
		/// </summary>
		/// <param name="_index">
		///   layer index</param>
		/// <param name="_force">
		///   create a new one if not found.</param>
		/// <returns>
	    ///   True if operation was successful.</returns>
		public
			bool SetSubSection(
				 int  _index  ,
				 bool _force
			)
		{
			IXMLNode sections ;
			bool     res = false ;
			// Same rules as SetSection, applied to the current sublayer.
			if( sublayerNode != null )
			{
				sections = findOrAddNode( sublayerNode, "Sections" ) ;
				if( _index < sections.ChildNodes.Count )
				{
					activeNode = sections.ChildNodes[_index] ;
					res = true ;
				}
				else if( _force )
					activeNode = sections.AddChild( "Section", -1 ) ;
			}

			return res ;
		}

	    /// <summary>
		///   Move to the viewer node.
		/// </summary>
		public
			void SetViewer(
			)
		{
			activeNode = findOrAddNode( null, "Viewer" ) ;
			// Clears the layer cursor so section and sublayer lookups stop using the old layer;
			// sublayerNode is left as is.
			layerNode = null ;
		}

	    /// <summary>
		///   Move to the hierarchy node.
		/// </summary>
		public
			void SetHierarchy(
			)
		{
			// Does not create Hierarchy; when absent the active node becomes null.
			activeNode = findNode( null, "Hierarchy" ) ;
			layerNode = null ;
		}

	    /// <summary>
		///   Move to the root node.
		/// </summary>
		public
			void SetRoot(
			)
		{
			activeNode = rootNode ;
		}

	    /// <summary>
		///   Move to the node with a given name.
		/// </summary>
		/// <param name="_name">
		///   node name </param>
		public
			void SetActiveNode(
				 String _name
			)
		{
			// An empty or null name clears the active node instead of creating a root element.
			if( !( String.IsNullOrEmpty( _name ) ) )
				activeNode = findOrAddNode( null, _name ) ;
			else
				activeNode = null ;
		}

	    /// <summary>
		///   Store string value with a given LName.
		/// </summary>
		/// <param name="_name">
		///   key name </param>
		/// <param name="_value">
		///   value </param>
		public
			void WriteString(
				 string _name  ,
				 string _value
			)
		{
			// Any dot in the name switches to path handling, so a key literally containing a dot
			// cannot be stored flat.
			if( LorlaRel.RTL.__Global.Pos(new String('.', 1).ToString(), _name ) > 0 )
				writePathValue( _name, _value ) ;
			else
				writeValue( _name, _value ) ;
		}

	    /// <summary>
		///   Store xml data with a given LName.
		/// </summary>
		/// <param name="_name">
		///   key name </param>
		/// <param name="_xml">
		///   xml string </param>
		/// <remarks>
		///   Only use Read/WriteXml in a contex of valid XML file.
		///   Writing raw data will cause XML to ge invalid.
		/// </remarks>
		public
			void WriteXML(
				 String _name  ,
				 String _xml
			)
		{

			// The XML string is stored as element text, the same way a plain value is written.
			if( activeNode == null )
				return ;

			int      i ;
			IXMLNode node  = null ;
			IXMLNode child ;

			IXMLNode current_ = activeNode ;
			for (int __idx = 0; __idx <= current_.ChildNodes.Count - 1; __idx++)
            {
                i = __idx;
                child = current_.ChildNodes[i] ;
				if( ( child.NodeType == TNodeType.ntElement ) && ( child.NodeName == _name ) )
				{
					node = child ;
					break ;
				}
			}
			if( node == null )
			{
				node      = activeNode.AddChild( _name, -1 ) ;
				node.Text = "" ;
			}

			if( node != null )
				node.Text = _xml ;
		}

	    /// <summary>
		///   Read string from a given LName.
		/// </summary>
		/// <param name="_name">
		///   key name </param>
		/// <param name="_value">
		///   default value if key not found</param>
		/// <returns>
	    ///   readed value</returns>
		public
			string ReadString(
				 string _name  ,
				 string _value
			)
		{
			String res ;

			// The same dot rule as WriteString, so a value written with a dotted name reads back
			// with that name.
			if( LorlaRel.RTL.__Global.Pos(new String('.', 1).ToString(), _name ) > 0 )
				res = readPathValue( _name, _value ) ;
			else
				res = readValue( _name, _value ) ;

			return res ;
		}

	    /// <summary>
		///   Delete key and all childs.
		/// </summary>
		/// <param name="_name">
		///   key name </param>
		public
			void DeleteKey(
				 string _name
			)
		{
			if( activeNode == null )
				return ;

			int          i ;
			IXMLNode child ;

			// For a dotted name the parent is resolved without creating nodes and the last part is
			// deleted by a recursive call on that parent.
			if( LorlaRel.RTL.__Global.Pos(new String('.', 1).ToString(), _name ) > 0 )
			{
				DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer() ;
				try
				{
					tok.ExecuteEx( _name, '.' ) ;
					IXMLNode node  = activeNode ;
					int      end_ = (int)tok.Result.Count - 1 ;
					for( i = 0; i <= end_ ; i++ )
					{
						if( i < tok.Result.Count - 1 )
							node = findNode( node, tok.Result[i] ) ;
						else
						{
                            // The recursive call works on activeNode, so it is swapped to the
                            // resolved parent and restored in finally.
                            IXMLNode save_ = activeNode;
							try
							{
                                activeNode = node;
                                DeleteKey(tok.Result[i]);
							}
							finally
							{
                                activeNode = save_;
							}
						}
					}
				}
				finally
				{
					object obj_ = tok ;
					LorlaRel.RTL.__Global.FreeObject( ref obj_ ) ;
					tok = (DRAROVEL_Tokenizer)( obj_ ) ;
				}
			}
			else
			{
				int end_ = 0 ;
				// Scanning from the end removes only the last element with the name; earlier
				// duplicates stay.
				for( i = activeNode.ChildNodes.Count - 1; i >= end_ ; i-- )
				{
					child = activeNode.ChildNodes[i] ;
					if( ( child.NodeType == TNodeType.ntElement ) && ( child.NodeName == _name ) )
					{
						activeNode.ChildNodes.Delete( i ) ;
						return ;
					}
				}
			}
		}

	    /// <summary>
		///   Read attribute from the active node.
		///   Active node must be element.
		/// </summary>
		/// <param name="_name">
		///   key LName </param>
		/// <param name="_value">
		///   default value if key not found</param>
		/// <returns>
	    ///   value</returns>
		public
			string ReadAttribute(
				 string _name  ,
				 string _value
			)
		{
			Object retObj;
			String retString;
			if( activeNode != null )
			{
				retObj = activeNode[ _name ];
				// An attribute that is absent reads as empty, which returns the default; an
				// attribute set to an empty string is returned as empty.
				if( LorlaRel.RTL.__Global.VarIsEmpty( retObj ) )
				{
					retString = _value;
				}
				else
				{
					retString = LorlaRel.RTL.__Global.VarToString(retObj);
				}
            }
			else
				retString = _value;
			return retString ;
		}

	    /// <summary>
		///   Return number of child nodes in Layers node.
		///   Active node is not changed.
		/// </summary>
		/// <returns>
	    ///   number of child nodes or zeo if none.</returns>
		public
			int GetLayersCount(
			)
		{
			// Counting creates the Layers node if absent, so the document can change; the active
			// node does not.
			IXMLNode node = findOrAddNode( null, "Layers" ) ;

			int res;
			if( ( node != null ) )
				res = node.ChildNodes.Count ;
			else
				res = 0 ;

			return res ;
		}

	    /// <summary>
		///   Clear all Section nodes but the first one in the current layer.
		/// </summary>
		public
			void ClearSections(
			)
		{
			IXMLNode node ;

			if( layerNode != null )
			{
				node = findNode( layerNode, "Sections" ) ;
				if( node != null )
					for( int i = (int)node.ChildNodes.Count - 1; i >= 1 ; i-- )
						node.ChildNodes.Delete( i ) ;
			}
		}

	    /// <summary>
		///   Clear all Section nodes but the first one in the current sublayer.
		/// </summary>
		public
			void ClearSubSections(
			)
		{
			IXMLNode node ;

			if( sublayerNode != null )
			{
				node = findNode( sublayerNode, "Sections" ) ;
				if( node != null )
					for( int i = (int)node.ChildNodes.Count - 1; i >= 1 ; i-- )
						node.ChildNodes.Delete( i ) ;
			}
		}

	    /// <summary>
		///   Removes all child nodes from the Active Node.
		/// </summary>
		public
			void ClearActiveNode(
			)
		{
			if( activeNode != null )
			{
				// Deletes from the end so the remaining indexes stay valid while removing.
				for( int i = (int)activeNode.ChildNodes.Count - 1; i >= 0 ; i-- )
					activeNode.ChildNodes.Delete( i ) ;
			}
		}

	    /// <summary>
	    ///   Create a new zone node in the ActiveNode.
	    /// </summary>
		/// <param name="_name">
	    ///   zone name</param>
		public
			void AddZone(
				 string _name
			)
		{
			// Saves the current node for EndZone; nested AddZone calls overwrite it, so only one
			// level can be restored.
			zoneParentNode = activeNode ;
			addZoneNodes( activeNode, _name ) ;
		}

	    /// <summary>
	    ///   Restore ActiveNode saved with AddZone.
	    /// </summary>
		public
			void EndZone(
			)
		{
			activeNode = zoneParentNode ;
		}

	    /// <summary>
		///   Stores Zone Value as a child of ActiveNode
		/// </summary>
		/// <param name="_id">
	    ///   value id (not used) </param>
		/// <param name="_value">
		///   value to store in zone node</param>
		public
			void AddZoneValue(
				 int _id    ,
				 String _value
			)
		{
			IXMLNode node ;

			if( activeNode != null )
			{
				// Each call appends a new element, so values are kept in call order and duplicates
				// are allowed.
				node      = activeNode.AddChild( "Zone", -1 ) ;
				node.Text = _value ;
			}
		}

	    /// <summary>
		///   Loads Zone Values and stores it in TStrings object.
		/// </summary>
		/// <param name="_name">
		///   internal name, eg. DRIVERS\DIMS\Points (Layer save)
		///   or SaveAnalysisPoints (classic save)
		/// </param>
		/// <param name="_list">
		///   destination TStrings object</param>
		public
			void ReadZoneValues(
				 String _name  ,
				 TStringList _list
			)
		{
			int      i   ;
			String s ;

			_list.Clear() ;
			// The active node is searched first, then the current layer; a null start node
			// searches from the root.
			IXMLNode node = findPathNode( activeNode, _name ) ;
			if( node == null )
			{
				node = findPathNode( layerNode, _name ) ;
				if( ( node == null ) )
					return ;
			}

			int      end_ = (int)node.ChildNodes.Count - 1 ;
			for( i = 0; i <= end_ ; i++ )
			{
				IXMLNode child = node.ChildNodes[i] ;
				// A value in attribute "v" takes priority over the element text.
				if( ( child.HasAttribute( new String('v', 1).ToString() ) ) )
					s = LorlaRel.RTL.__Global.VarToString(child[new String('v', 1).ToString()]) ;
				else
					s = child.Text ;
				// Empty values are skipped, so the list can be shorter than the child count.
				if( String.IsNullOrEmpty( s ) )
					continue ;
				_list.Add( s ) ;
			}
		}

	    /// <summary>
		///   Clears Zone Values and all underlying (child) nodes.
		/// </summary>
		/// <param name="_name">
		///   internal name, eg. DRIVERS\DIMS\Points (Layer save)
		///   or SaveAnalysisPoints (classic save)
		/// </param>
		public
			void ClearZones(
				 String _name
			)
		{
			IXMLNode node;
            // Unlike ReadZoneValues, the current layer is searched before the active node, so the
            // two can resolve to different nodes.
            node = findPathNode(layerNode, _name);
            if (node == null)
                node = findPathNode(activeNode, _name);
            if ((node == null))
				return ;
			// Removes every child of the found node; the node itself stays.
			node.ChildNodes.Clear() ;
		}

	    /// <summary>
		///   Full name of the XML file.
		///   Readonly.
		/// </summary>
		public string FileName {
			get {
				return xmlFileName ;
			}
		}

	    /// <summary>
		///   Determines the curretn XML node.
		///   Readonly.
		/// </summary>
		public IXMLNode ActiveNode {
			get {
				return activeNode ;
			}
		}
	}
}
namespace LorlaRel.RTL.XML
{
	/// <summary>
	///   Methods and properties to set and query attributes.
	/// </summary>
	public abstract class ISAXAttributes_
	{
		/// <summary>
		///   Get index of the attribute by namespace URI and local name.
		/// </summary>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
        /// <returns>
	    ///   val</returns>
		public abstract int GetIndexFromName(
			String _uri ,
			String _lname
        );

		/// <summary>
		///   Get index of the attribute by qualified name.
		/// </summary>
		/// <param name="_qname">
	    ///   qname</param>
        /// <returns>
	    ///   val</returns>
		public abstract int GetIndexFromQName(
			String _qname
        );

		/// <summary>
		///   Get local name of the attribute.
		/// </summary>
		/// <param name="_index">
	    ///   index</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetLocalName(
			int _index
        );

		/// <summary>
		///   Get qualified name of the attribute.
		/// </summary>
		/// <param name="_index">
	    ///   index</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetQName(
			int _index
        );

		/// <summary>
		///   Get type of the attribute.
		/// </summary>
		/// <param name="_index">
	    ///   index</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetType(
			int _index
        );
 
		/// <summary>
		///   Get type of the attribute by namespace URI and local name.
		/// </summary>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetTypeFromName(
			String _uri ,
			String _lname
        );

		/// <summary>
		///   Get type of the attribute by qualified name.
		/// </summary>
		/// <param name="_qname">
	    ///   qname</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetTypeFromQName(
			String _qname
        );

		/// <summary>
		///   Get namespace URI of the attribute.
		/// </summary>
		/// <param name="_index">
	    ///   index</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetURI(
			int _index
        );

		/// <summary>
		///   Get value of the attribute.
		/// </summary>
		/// <param name="_index">
	    ///   index</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetValue(
			int _index
        );

		/// <summary>
		///   Get value of the attribute by namespace URI and local name.
		/// </summary>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetValueFromName(
			String _uri ,
			String _lname
        );

		/// <summary>
		///   Get value of the attribute by qualified name.
		/// </summary>
		/// <param name="_qname">
	    ///   qname</param>
        /// <returns>
	    ///   val</returns>
		public abstract string GetValueFromQName(
			String _qname
        );
	}

	/// <summary>
	///   Methods and properties to set and query attributes.
	/// </summary>
	public abstract
		class ISAXAttributes : ISAXAttributes_
	{
		/// <summary>
		///   Return length.
		/// </summary>
		/// <param name="_len">
	    ///   result value</param>
		public abstract
			void GetLength(
				out int _len
			) ;

		/// <summary>
		///   Return attribute name.
		/// </summary>
		/// <param name="_index">
	    ///   index</param>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_luri">
	    ///   luri</param>
		/// <param name="_lname">
	    ///   lname</param>
		/// <param name="_llname">
	    ///   llname</param>
		/// <param name="_qname">
	    ///   qname</param>
		/// <param name="_lqname">
	    ///   lqname</param>
		public abstract
			void GetName(
				 int _index  ,
				out string _uri  ,
				out int _luri  ,
				out string _lname  ,
				out int _llname  ,
				out string _qname  ,
				out int _lqname
			) ;

	}

    /// <summary>
    ///   Attributes with a length property.
    /// </summary>
    public abstract
        class IVBSAXAttributes : ISAXAttributes
    {
    	/// <summary>
		///   Return the length of the given attributes.
		/// </summary>
		/// <returns>
		///   length</returns>
        protected internal abstract int fget_Length();
        
        /// <summary>
		///   Return the length of the given attributes.
		///   Readonly.
		/// </summary>
		public int Length {
			get {
				return fget_Length() ;
			}
		}
    }

    /// <summary>
    ///   Methods to modify attributes.
    /// </summary>
    public abstract
		class IMXAttributes : IVBSAXAttributes
	{
		/// <summary>
		///   Add attribute.
		/// </summary>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
		/// <param name="_qname">
	    ///   qname</param>
		/// <param name="_type">
	    ///   type</param>
		/// <param name="_value">
	    ///   value</param>
		public abstract
			void AddAttribute(
				 string _uri  ,
				 string _lname  ,
				 string _qname  ,
				 string _type  ,
				 string _value
			) ;

		/// <summary>
		///   Clear data.
		/// </summary>
		public abstract
			void Clear() ;

		/// <summary>
		///   Set attribute.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
		/// <param name="_qname">
	    ///   qname</param>
		/// <param name="_type">
	    ///   type</param>
		/// <param name="_value">
	    ///   value</param>
		public abstract
			void SetAttribute(
				 int _index  ,
				 string _uri  ,
				 string _lname  ,
				 string _qname  ,
				 string _type  ,
				 string _value
			) ;

		/// <summary>
		///   Remove attribute.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		public abstract
			void RemoveAttribute(
				 int _index
			) ;

		/// <summary>
		///   Set local name.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		/// <param name="_lname">
	    ///   lname</param>
		public abstract
			void SetLocalName(
				 int _index  ,
				 string _lname
			) ;

		/// <summary>
		///   Set qname.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		/// <param name="_qname">
	    ///   qname</param>
		public abstract
			void SetQName(
				 int _index  ,
				 string _qname
			) ;

		/// <summary>
		///   Set type.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		/// <param name="_type">
	    ///   type</param>
		public abstract
			void SetType(
				 int _index  ,
				 string _type
			) ;

		/// <summary>
		///   Set URI.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		/// <param name="_uri">
	    ///   uri</param>
		public abstract
			void SetURI(
				 int _index  ,
				 string _uri
			) ;

		/// <summary>
		///   Set value.
		/// </summary>
		/// <param name="_index">
	    ///   attribute index (zero based)</param>
		/// <param name="_value">
	    ///   value</param>
		public abstract
			void SetValue(
				 int _index  ,
				 string _value
			) ;
	}

	/// <summary>
	///   Document locator.
	/// </summary>
	public abstract
		class ISAXLocator_
	{
		/// <summary>
		///   Get current column number.
		/// </summary>
		/// <returns>
	    ///   column number</returns>
		protected internal abstract int fget_ColumnNumber();

		/// <summary>
		///   Get current line number.
		/// </summary>
		/// <returns>
	    ///   line number</returns>
		protected internal abstract int fget_LineNumber();
		
		/// <summary>
		///   Get current public ID string.
		/// </summary>
		/// <returns>
	    ///   public ID</returns>
		protected internal abstract string fget_PublicId();
		
		/// <summary>
		///   Get current system ID string.
		/// </summary>
		/// <returns>
	    ///   system ID</returns>
		protected internal abstract string fget_SystemId();
		
		/// <summary>
		///   Get current column number.
		/// </summary>
		/// <param name="_val">
	    ///   result value</param>
		public abstract
			void GetColumnNumber(
			    out int _val
			) ;

		/// <summary>
		///   Get current line number.
		/// </summary>
		/// <param name="_val">
	    ///   result value</param>
		public abstract
			void GetLineNumber(
			    out int _val
			) ;
		
		/// <summary>
		///   Get current public ID string.
		/// </summary>
		/// <param name="_val">
	    ///   result value</param>
		public abstract
			void GetPublicId(
			    out string _val
			) ;
		
		/// <summary>
		///   Get current system ID string.
		/// </summary>
		/// <param name="_val">
	    ///   result value</param>
		public abstract
			void GetSystemId(
				out string _val
			) ;
			
		/// <summary>
		///   Get current column number.
		///   Readonly.
		/// </summary>
		public int ColumnNumber {
			get {
				return fget_ColumnNumber() ;
			}
		}
		
		/// <summary>
		///   Get current line number.
		///   Readonly.
		/// </summary>
		public int LineNumber {
			get {
				return fget_LineNumber() ;
			}
		}
		
		/// <summary>
		///   Get current public ID string.
		///   Readonly.
		/// </summary>
		public string PublicId {
			get {
				return fget_PublicId() ;
			}
		}
		
		/// <summary>
		///   Get current system ID string.
		///   Readonly.
		/// </summary>
		public string SystemId {
			get {
				return fget_SystemId() ;
			}
		}
		
	}

	/// <summary>
	///   Content handler.
	/// </summary>
	public abstract
		class ISAXContentHandler_
	{
		/// <summary>
		///   Start document.
		/// </summary>
		public abstract
			void StartDocument() ;

		/// <summary>
		///   End document.
		/// </summary>
		public abstract
			void EndDocument() ;

		/// <summary>
		///   Start element.
		/// </summary>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
		/// <param name="_qname">
	    ///   qname</param>
		/// <param name="_attribs">
	    ///   attributes</param>
		public abstract
			void StartElement(
				 string _uri  ,
				 string _lname  ,
				 string _qname  ,
				 IVBSAXAttributes _attribs
			) ;

		/// <summary>
		///   End element.
		/// </summary>
		/// <param name="_uri">
	    ///   uri</param>
		/// <param name="_lname">
	    ///   lname</param>
		/// <param name="_qname">
	    ///   qname</param>
		public abstract
			void EndElement(
				 string _uri  ,
				 string _lname  ,
				 string _qname
			) ;

		/// <summary>
		///   Character data.
		/// </summary>
		/// <param name="_chars">
	    ///   new string</param>
		public abstract
			void Characters(
				 string _chars
			) ;

		/// <summary>
		///   Ignorable whitespace.
		/// </summary>
		/// <param name="_chars">
	    ///   new string</param>
		public abstract
			void IgnorableWhitespace(
				 string _chars
			) ;

		/// <summary>
		///   Start prefix mapping.
		/// </summary>
		/// <param name="_prefix">
	    ///   prefix</param>
		/// <param name="_uri">
	    ///   uri</param>
		public abstract
			void StartPrefixMapping(
				 string _prefix  ,
				 string _uri
			) ;

		/// <summary>
		///   End prefix mapping.
		/// </summary>
		/// <param name="_prefix">
	    ///   prefix</param>
		public abstract
			void EndPrefixMapping(
				 string _prefix
			) ;

		/// <summary>
		///   Processing instruction.
		/// </summary>
		/// <param name="_target">
	    ///   target</param>
		/// <param name="_data">
	    ///   data</param>
		public abstract
			void ProcessingInstruction(
				 string _target  ,
				 string _data
			) ;

		/// <summary>
		///   Skipped entity.
		/// </summary>
		/// <param name="_name">
	    ///   name</param>
		public abstract
			void SkippedEntity(
				 string _name
			) ;
	}

    /// <summary>
    ///   Content handler with a document locator.
    /// </summary>
    public abstract
        class ISAXContentHandler : ISAXContentHandler_
    {
        /// <summary>
		///   Put document locator.
		/// </summary>
		/// <param name="_locator">
	    ///   locator</param>
		public abstract
			void PutDocumentLocator(
				ISAXLocator_ _locator
			) ;

    }

    /// <summary>
    ///   Content handler with a document locator property.
    /// </summary>
    public abstract
		class IVBSAXContentHandler : ISAXContentHandler
	{
		/// <summary>
		///   Get locator.
		/// </summary>
		/// <returns>
		///   locator instance</returns>
		protected internal abstract ISAXLocator_ fget_Locator();

		/// <summary>
		///   Document locator.
		///   Readonly.
		/// </summary>
		public ISAXLocator_ DocumentLocator {
			get {
				return fget_Locator() ;
			}
		}

    }

	/// <summary>
	///   Error handler.
	/// </summary>
	public abstract
        class ISAXErrorHandler_ : IVBSAXContentHandler
	{
		/// <summary>
		///   Error.
		/// </summary>
		/// <param name="_locator">
	    ///   locator</param>
		/// <param name="_message">
	    ///   message</param>
		/// <param name="_code">
	    ///   code</param>
		public abstract
			void Error(
				 ISAXLocator_ _locator  ,
				 string _message  ,
				 int _code
			) ;

		/// <summary>
		///   Fatal error.
		/// </summary>
		/// <param name="_locator">
	    ///   locator</param>
		/// <param name="_message">
	    ///   message</param>
		/// <param name="_code">
	    ///   code</param>
		public abstract
			void FatalError(
				 ISAXLocator_ _locator  ,
				 string _message  ,
				 int _code
			) ;

        /// <summary>
		///   Ignorable warning.
		/// </summary>
		/// <param name="_locator">
	    ///   locator</param>
		/// <param name="_message">
	    ///   message</param>
		/// <param name="_code">
	    ///   code</param>
		public abstract
			void IgnorableWarning(
				 ISAXLocator_ _locator  ,
				 string _message  ,
				 int _code
			) ;
	}
	

	/// <summary>
	///   SAX attribute.
	/// </summary>
	public class DRAROVEL_SAXAttribute
	{
		/// <summary>
		///   The Namespace URI, or the empty string if the
		/// </summary>
		public String URI ;
		/// <summary>
		///   The local name, or the empty string if the
		/// </summary>
		public String LName ;
		/// <summary>
		///   The qualified name (may be the empty string if unqualified).
		/// </summary>
		public String QName ;
		/// <summary>
		///   The attribute type as a string.
		/// </summary>
		public String AType ;
		/// <summary>
		///   The attribute value.
		/// </summary>
		public String Value ;
	}
}
