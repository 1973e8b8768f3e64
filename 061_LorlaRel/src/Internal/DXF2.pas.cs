/*
 * Turns scene data reached through native pointers into managed objects. SceneImporter.ImportFile
 * passes an encoded path and flags to lnh.RXdy and, for a non-zero pointer, builds a Scene. The
 * Scene constructor reads the pn5 struct and creates the root SceneNode and lists of meshes,
 * materials, textures and lights through xXNl. Each constructor reads its own struct with HXNy,
 * arrays with ReadArray, and strings given as a byte count plus bytes with ReadString.
 * Constructors mostly skip a part whose count is 0 or whose pointer is zero, leaving that field
 * null. lnh.LXd9 is called on the pointer once the Scene constructor returns or throws.
 */
namespace Internal {
    [System.CLSCompliant(false)]
    internal struct NativeTexture
    {
        public uint Width ;
        
        public uint Height ;
        
        /// <summary>
        /// The ByValArray attributes make FormatHint and Padding fixed inline runs of 3 and 7 bytes
        /// when the struct is marshalled, rather than pointers.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] FormatHint ;
        
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=7)]
        public byte[] Padding ;
        
        /// <summary>
        /// Texture reads Data as texels when Height is non-zero. When Height is 0, it reads Data as
        /// compressed bytes and uses Width as the byte count.
        /// </summary>
        public nint Data ;
        
        public mnj FileName ;
    }
    
    internal partial class NativeObject : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        protected internal bool IsAssigned( nint obj )
        {
          // A pointer counts as present only when it is not IntPtr.Zero.
          bool result = obj != System.IntPtr.Zero ;
          return result ;
        }
        
        protected internal string ReadString( mnj str )
        {
          byte[] buf = null ;
          string result = "" ;
          int len ;
          
          // A zero byte count returns an empty string without touching eXdl.
          if( str.yXdf == 0 )
          {
            return result ;
          }
          
          // Exactly yXdf bytes are copied out of eXdl and decoded as UTF-8, and any bytes beyond
          // that count are ignored. Example: yXdf 3 with eXdl holding the bytes of "abcd" gives
          // "abc".
          len = (int)( str.yXdf ) ;
          System.Array.Resize<byte>( ref buf, len ) ;
          System.Buffer.BlockCopy( str.eXdl, 0, buf, 0, (int)str.yXdf ) ;
          result = System.Text.Encoding.UTF8.GetString( buf, 0, (int)str.yXdf ) ;
          
          if( result == null ) result = "" ;
          return result ;
        }
        
        protected internal T[] ReadArray<T>( System.IntPtr obj, int count )
        {
          int i ;
          T[] res = default( T [] ) ;
          System.IntPtr ptr ;
          int elemSize ;
          
          // A zero pointer returns null rather than an empty array, while an assigned pointer with
          // count 0 returns an empty array.
          if( IsAssigned( obj ) )
          {
            System.Array.Resize<T>( ref res, count ) ;
            // Elements are taken at obj + i * Marshal.SizeOf(T), the unmanaged size of T, so T
            // must describe the native element layout. Example: for uint, elemSize is 4 and
            // element 3 starts 12 bytes past obj.
            elemSize = System.Runtime.InteropServices.Marshal.SizeOf( typeof(T) ) ;
            for( i = 0 ; i <= count - 1 ; ++i )
            {
              ptr = new System.IntPtr( obj.ToInt64() + i * elemSize ) ;
              res[i] = HXNy<T>( ptr ) ;
            }
          }
          else
          {
            res = null ;
          }
          
          return res ;
        }
    }
    
    /// <summary>
    /// One metadata value together with the native type tag it was read from. The runtime type of
    /// Data depends on that tag, as set in the Metadata constructor.
    /// </summary>
    internal class MetadataEntry
    {
        public pnK EntryType ;
        
        public object Data ;
    }

    internal class Metadata : NativeObject
    {
        protected internal override void doDestroy()
        {
          if( Entries != null )
          {
            if( Entries != null )
            {
              foreach( System.Collections.Generic.KeyValuePair<string,MetadataEntry> el_YXVw in Entries )
              {
                LorlaRel.RTL.__Global.FreeObjectNotNil( el_YXVw.Value ) ;
              }
            }
            object TMP80 = this.Entries ; LorlaRel.RTL.__Global.FreeObject( ref TMP80 ) ; this.Entries = ( LorlaRel.RTL.TDictionary<string,MetadataEntry> )TMP80 ;
          }
          base.doDestroy() ;
        }
        
        public Metadata( nint obj )
        {
          // With a zero pointer, the object keeps its defaults: Count 0 and Entries null.
          if( !IsAssigned( obj ) ) return ;
          Inw cobj = HXNy<Inw>( obj ) ;
          
          this.Count = cobj.AXNc ;
          this.Entries = null ;
          // An empty metadata block leaves Entries null, not an empty dictionary.
          if( this.Count <= 0 ) return ;
          
          int i ;
          // Keys and values are two parallel arrays of AXNc items, paired by index.
          mnj[] keysarry = ReadArray<mnj>( cobj.hXNt, (int)cobj.AXNc ) ;
          RnC[] valsarry = ReadArray<RnC>( cobj.IXN1, (int)cobj.AXNc ) ;
          Entries = new LorlaRel.RTL.TDictionary<string,MetadataEntry>() ;
          RnC mainentry ;
          string entryname ;
          MetadataEntry entry ;
          for( i = 0 ; i <= (int)( cobj.AXNc ) - 1 ; ++i )
          {
            mainentry = valsarry[i] ;
            entryname = ReadString( keysarry[i] ) ;
            entry = new MetadataEntry() ;
            entry.EntryType = mainentry.wXNn ;
            // A zero value pointer stores the Unassigned() value instead of reading anything.
            if( !IsAssigned( mainentry.CXN3 ) )
              entry.Data = LorlaRel.RTL.__Global.Unassigned() ;
            else
            {
              // Tags 0, 1, 2 and 3 read a bool, int, ulong or float at CXN3. Tag 5 reads an mnj
              // and decodes it with ReadString. Any other tag, including 4, leaves Data null.
              switch( (int)( valsarry[i].wXNn ) )
              {
                case 0: entry.Data = jXN9<bool>( mainentry.CXN3 ) ;
                        break ;
                case 1: entry.Data = jXN9<int>( mainentry.CXN3 ) ;
                        break ;
                case 2: entry.Data = jXN9<ulong>( mainentry.CXN3 ) ;
                        break ;
                case 3: entry.Data = jXN9<float>( mainentry.CXN3 ) ;
                        break ;
                case 5: entry.Data = ReadString( jXN9<mnj>( mainentry.CXN3 ) ) ;
                        break ;
                default: break ;
              }
            }
            // When a key repeats, its later entry replaces the earlier one in Entries.
            Entries.AddOrSetValue( entryname, entry ) ;
          }
        }
        
        public uint Count ;
        
        public LorlaRel.RTL.TDictionary<string,MetadataEntry> Entries ;
    }
    
    internal class SceneNode : NativeObject
    {
        protected internal override void doDestroy()
        {
          // Parent is left alone here, because it only points back at the node that holds this one
          // in its Children list.
          object TMP83 = this.Children ; LorlaRel.RTL.__Global.FreeObject( ref TMP83 ) ; this.Children = ( LorlaRel.RTL.TObjectList<SceneNode> )TMP83 ;
          object TMP86 = this.MeshIndices ; LorlaRel.RTL.__Global.FreeObject( ref TMP86 ) ; this.MeshIndices = ( LorlaRel.RTL.TList<uint> )TMP86 ;
          object TMP89 = this.NodeMetadata ; LorlaRel.RTL.__Global.FreeObject( ref TMP89 ) ; this.NodeMetadata = ( Metadata )TMP89 ;
          base.doDestroy() ;
        }
        
        public SceneNode( nint obj )
        {
          if( !IsAssigned( obj ) ) return ;
          dn3 cobj = HXNy<dn3>( obj ) ;
          
          this.Name = ReadString( cobj.fXjR ) ;
          this.Transformation = cobj.bXjh ;
          this.Parent = null ;
          this.MeshIndices = null ;
          this.Children = null ;
          // Child nodes come from xXNl over HXjG dn3 structs at jXjW. Each child's Parent is set
          // only after all the children have been added.
          if( ( cobj.HXjG > 0 ) && IsAssigned( cobj.jXjW ) )
          {
            this.Children = new LorlaRel.RTL.TObjectList<SceneNode>() ;
            this.Children.AddRange( xXNl<SceneNode, dn3>( cobj.jXjW, (int)( cobj.HXjG ), true ) ) ;
            
            int x ;
            for( x = 0 ; x <= this.Children.Count - 1 ; ++x )
            {
              this.Children[x].Parent = this ;
            }
          }
          // MeshIndices stays null when xXjM is 0 or yXjr is zero.
          if( ( cobj.xXjM > 0 ) && IsAssigned( cobj.yXjr ) )
          {
            this.MeshIndices = new LorlaRel.RTL.TList<uint>() ;
            this.MeshIndices.AddRange( ReadArray<uint>( cobj.yXjr, (int)( cobj.xXjM ) ) ) ;
          }
          // NodeMetadata is created only for a non-zero kXju and stays null otherwise.
          if( IsAssigned( cobj.kXju ) )
          {
            this.NodeMetadata = new Metadata( cobj.kXju ) ;
          }
        }
        
        public string Name ;
        
        public SceneMatrix Transformation ;
        
        public SceneNode Parent ;
        
        public LorlaRel.RTL.TObjectList<SceneNode> Children ;
        
        public LorlaRel.RTL.TList<uint> MeshIndices ;
        
        public Metadata NodeMetadata ;
    }

    internal class Face : NativeObject
    {
        public Face( nint obj )
        {
          tnt cobj = HXNy<tnt>( obj ) ;
          
          // When NXjO is 0, Indices stays null rather than becoming an empty array.
          if( cobj.NXjO > 0u )
          {
            this.Indices = ReadArray<uint>( cobj.UXjS, (int)( cobj.NXjO ) ) ;
          }
        }
        
        public uint[] Indices ;
    }

    internal class Material : NativeObject
    {
        protected internal override void doDestroy()
        {
          if( Properties != null )
          {
            // Property objects are freed one by one, then the dictionary itself.
            foreach( System.Collections.Generic.KeyValuePair<string,m2d> el_f0jx in Properties )
            {
              LorlaRel.RTL.__Global.FreeObjectNotNil( el_f0jx.Value ) ;
            }
          }
          object TMP92 = this.Properties ; LorlaRel.RTL.__Global.FreeObject( ref TMP92 ) ; this.Properties = ( LorlaRel.RTL.TDictionary<string,m2d> )TMP92 ;
          base.doDestroy() ;
        }
        
        public Material( nint obj )
        {
          if( !IsAssigned( obj ) ) return ;
          fnr cobj = HXNy<fnr>( obj ) ;
          
          // Properties is created only when bXNp is positive and XXNX is non-zero, so a material
          // without properties has Properties null.
          if( ( cobj.bXNp > 0 ) && IsAssigned( cobj.XXNX ) )
          {
            // materialsls is only used to walk the objects that xXNl returns. It is freed in the
            // finally block even if filling Properties throws, while the m2d objects remain in
            // Properties.
            LorlaRel.RTL.TList<m2d> materialsls = new LorlaRel.RTL.TList<m2d>() ;
            try
            {
              this.Properties = new LorlaRel.RTL.TDictionary<string,m2d>() ;
              materialsls.AddRange( xXNl<m2d, wnf>( cobj.XXNX, (int)( cobj.bXNp ), true ) ) ;
              {
                LorlaRel.RTL.TList<m2d>.Enumerator el_QXRO = materialsls.GetEnumerator() ;
                try
                {
                  while( el_QXRO.MoveNext() )
                  {
                    m2d materialobj = el_QXRO.Current ;
                    // If two properties share the same key, the later one replaces the earlier one.
                    this.Properties.AddOrSetValue( materialobj.mXYB, materialobj ) ;
                  }
                }
                finally
                {
                  el_QXRO.Dispose() ;
                }
              }
            }
            finally
            {
              object TMP95 = materialsls ; LorlaRel.RTL.__Global.FreeObject( ref TMP95 ) ; materialsls = ( LorlaRel.RTL.TList<m2d> )TMP95 ;
            }
          }
        }
        
        public LorlaRel.RTL.TDictionary<string,m2d> Properties ;
    }

    internal class Animation : NativeObject
    {
        public Animation( nint obj )
        {
          if( !IsAssigned( obj ) ) return ;
        }
    }

    internal class Texture : NativeObject
    {
        public Texture( nint obj )
        {
          if( !IsAssigned( obj ) ) return ;
          NativeTexture cobj = HXNy<NativeTexture>( obj ) ;
          
          // Example: Width 5000 with Height 0 reads 5000 bytes into CompressedData and reports
          // Width and Height as 0.
          this.IsCompressed = ( cobj.Height == 0 ) ;
          if( this.IsCompressed )
          {
            this.Width = 0 ;
            this.Height = 0 ;
            if( ( cobj.Width > 0 ) && IsAssigned( cobj.Data ) )
            {
              int len_YXNU = (int)( cobj.Width ) ;
              System.Array.Resize<byte>( ref this.CompressedData, len_YXNU ) ;
              this.CompressedData = ReadArray<byte>( cobj.Data, (int)( cobj.Width ) ) ;
            }
          }
          else
          {
            this.Width = cobj.Width ;
            this.Height = cobj.Height ;
            
            // Reads Width*Height TnY elements. This uint product can wrap around for very large
            // textures.
            int len_YXVf = (int)( this.Width * this.Height ) ;
            // Texels stays null when the product is 0 or Data is zero. Example: Width 4 and Height
            // 2 read 8 texels.
            if( ( len_YXVf > 0 ) && IsAssigned( cobj.Data ) )
            {
              System.Array.Resize<TnY>( ref this.Texels, len_YXVf ) ;
              this.Texels = ReadArray<TnY>( cobj.Data, len_YXVf ) ;
            }
          }
          // The three FormatHint bytes are decoded as ASCII for both compressed and uncompressed
          // textures.
          this.FormatHint = System.Text.Encoding.ASCII.GetString( cobj.FormatHint, 0, 3 ) ;
          this.FileName = ReadString( cobj.FileName ) ;
        }
        
        public bool IsCompressed ;
        
        public uint Width ;
        
        public uint Height ;
        
        public TnY[] Texels ;
        
        public byte[] CompressedData ;
        
        public string FormatHint ;
        
        public string FileName ;
    }

    internal class Scene : NativeObject
    {
        protected internal override void doDestroy()
        {
          // The root node and each owned collection are freed in turn, while Path and Flags need
          // no release.
          object TMP120 = this.RootNode ; LorlaRel.RTL.__Global.FreeObject( ref TMP120 ) ; this.RootNode = ( SceneNode )TMP120 ;
          object TMP123 = this.Meshes ; LorlaRel.RTL.__Global.FreeObject( ref TMP123 ) ; this.Meshes = ( LorlaRel.RTL.TObjectList<m2x> )TMP123 ;
          object TMP126 = this.Materials ; LorlaRel.RTL.__Global.FreeObject( ref TMP126 ) ; this.Materials = ( LorlaRel.RTL.TObjectList<Material> )TMP126 ;
          object TMP129 = this.Animations ; LorlaRel.RTL.__Global.FreeObject( ref TMP129 ) ; this.Animations = ( LorlaRel.RTL.TObjectList<Animation> )TMP129 ;
          object TMP132 = this.Textures ; LorlaRel.RTL.__Global.FreeObject( ref TMP132 ) ; this.Textures = ( LorlaRel.RTL.TObjectList<Texture> )TMP132 ;
          object TMP135 = this.Lights ; LorlaRel.RTL.__Global.FreeObject( ref TMP135 ) ; this.Lights = ( LorlaRel.RTL.TObjectList<h2g> )TMP135 ;
          object TMP138 = this.Cameras ; LorlaRel.RTL.__Global.FreeObject( ref TMP138 ) ; this.Cameras = ( LorlaRel.RTL.TObjectList<L2q> )TMP138 ;
          base.doDestroy() ;
        }
        
        public Scene( nint obj )
        {
          // A collection is only created when its count is positive and its pointer is non-zero,
          // so code using a Scene must expect null lists.
          if( !IsAssigned( obj ) ) return ;
          pn5 cobj = HXNy<pn5>( obj ) ;
          
          this.Flags = cobj.SXjx ;
          this.RootNode = null ;
          this.Meshes = null ;
          this.Meshes = null ;
          this.Materials = null ;
          this.Animations = null ;
          this.Textures = null ;
          this.Lights = null ;
          this.Cameras = null ;
          if( IsAssigned( cobj.FXjd ) )
          {
            // Only the root's Parent is set to null here; its children get theirs from the
            // SceneNode constructor.
            this.RootNode = new SceneNode( cobj.FXjd ) ;
            this.RootNode.Parent = null ;
          }
          if( ( cobj.aXjv > 0 ) && IsAssigned( cobj.uXjj ) )
          {
            this.Meshes = new LorlaRel.RTL.TObjectList<m2x>() ;
            this.Meshes.AddRange( xXNl<m2x, wnv>( cobj.uXjj, (int)( cobj.aXjv ), true ) ) ;
          }
          if( ( cobj.CXjN > 0 ) && IsAssigned( cobj.wXjY ) )
          {
            this.Materials = new LorlaRel.RTL.TObjectList<Material>() ;
            this.Materials.AddRange( xXNl<Material, fnr>( cobj.wXjY, (int)( cobj.CXjN ), true ) ) ;
          }
          if( ( cobj.SXjH > 0 ) && IsAssigned( cobj.nXjs ) )
          {
          }
          if( ( cobj.OXjK > 0 ) && IsAssigned( cobj.EXj2 ) )
          {
            this.Textures = new LorlaRel.RTL.TObjectList<Texture>() ;
            this.Textures.AddRange( xXNl<Texture, NativeTexture>( cobj.EXj2, (int)( cobj.OXjK ), true ) ) ;
          }
          if( ( cobj.iXjI > 0 ) && IsAssigned( cobj.VXjo ) )
          {
            this.Lights = new LorlaRel.RTL.TObjectList<h2g>() ;
            this.Lights.AddRange( xXNl<h2g, ene>( cobj.VXjo, (int)( cobj.iXjI ), true ) ) ;
          }
          if( ( cobj.wXjB > 0 ) && IsAssigned( cobj.lXjC ) )
          {
            this.Cameras = new LorlaRel.RTL.TObjectList<L2q>() ;
          }
          
        }
        
        /// <summary>
        /// Path is not read from native data; ImportFile sets it to the path it was given.
        /// </summary>
        public string Path ;
        
        public uint Flags ;
        
        public SceneNode RootNode ;
        
        public LorlaRel.RTL.TObjectList<m2x> Meshes ;
        
        public LorlaRel.RTL.TObjectList<Material> Materials ;
        
        public LorlaRel.RTL.TObjectList<Animation> Animations ;
        
        public LorlaRel.RTL.TObjectList<Texture> Textures ;
        
        public LorlaRel.RTL.TObjectList<h2g> Lights ;
        
        public LorlaRel.RTL.TObjectList<L2q> Cameras ;
    }
    
    internal class SceneImporter : NativeObject
    {
        /// <summary>
        /// Returns null when lnh.RXdy gives a zero pointer or when anything inside the try block
        /// throws.
        /// </summary>
        public Scene ImportFile( string path, int flags )
        {
          nint arich ;
          Scene result ;
          string errors ;
          
          // The path passes through oXV before it reaches lnh.RXdy. This call sits outside the
          // try, so an exception from it reaches the caller instead of becoming null.
          string srcEncoded = LorlaRel.RENNORIX.__Global.oXV( path ) ;
          try
          {
            arich = lnh.RXdy( srcEncoded, flags ) ;
            if( IsAssigned( arich ) )
            {
              try
              {
                result = new Scene( arich ) ;
                result.Path = path ;
              }
              finally
              {
                // LXd9 runs whether or not the Scene constructor throws, so the Scene must not
                // keep arich after construction.
                lnh.LXd9( arich ) ;
              }
            }
            else
            {
              result = null ;
              // A zero pointer with non-empty error text throws EGIS_Exception, which the catch
              // below turns into a null result. Empty error text also gives null.
              errors = LorlaRel.RENNORIX.__Global.DXU( lnh.HXdg() ) ;
              if( !LorlaRel.RTL.__Global.IsStringEmpty( errors ) )
                throw new LorlaRel.RENNORIX.EGIS_Exception( errors, "", 0 ) ;
            }
          }
          catch( System.Exception )
          {
              // Every exception from the try block, including the EGIS_Exception above, ends here,
              // so callers see only null.
              result = null ;
          }
          
          return result ;
        }
    }
}
