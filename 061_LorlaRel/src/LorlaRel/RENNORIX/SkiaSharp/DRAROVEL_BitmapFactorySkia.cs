using System  ;
using LorlaRel.RTL  ;

namespace LorlaRel.RENNORIX.SkiaSharp {
  /// <summary>
  ///   Skia bitmap maker object.
  /// </summary>
  public class DRAROVEL_BitmapFactorySkia : DRAROVEL_BitmapFactory {

    #region Overriden methods
      /// <summary>
      ///   Create DRAROVEL_BitmapAbstract object - implementation of abstract method.
      /// </summary>
      /// <param name="_parent">object in which is called</param>
      /// <param name="_width">width</param>
      /// <param name="_height">height</param>
      /// <returns>object point of specific class</returns>
      public override DRAROVEL_BitmapAbstract DoCreate (
                                                    DRAROVEL_Bitmap _parent,
                                                    int         _width ,
                                                    int         _height
                                                   )
      {
        DRAROVEL_BitmapAbstract result ;

        result        = new DRAROVEL_BitmapSkia(
                                                    _width,
                                                        _height
                                                 ) ;
        // Links the new bitmap to its owning DRAROVEL_Bitmap. Drawing calls such as DrawShape build
        // their viewers from this Master.
        result.Master = _parent ;

        return result ;
      }

      /// <summary>
      ///   Create DRAROVEL_BitmapAbstract object from bitmap.
      /// </summary>
      /// <param name="_parent">object in which is called</param>
      /// <param name="_bmp">bitmap object</param>
      /// <returns>object point of specific class</returns>
      public override DRAROVEL_BitmapAbstract DoCreateFromBitmap (
                                            DRAROVEL_Bitmap _parent,
                                            object      _bmp
                                          )
      {
        DRAROVEL_BitmapAbstract result  ;

        // Returns null for input that is not an SKImage, so the Master assignment below throws a
        // NullReferenceException.
        result        = DRAROVEL_BitmapSkia.MetaClass.Instance.FromBitmap(_bmp);
        result.Master = _parent ;

        return result ;
      }

      /// <summary>
      ///   Create DRAROVEL_BitmapAbstract object from file.
      /// </summary>
      /// <param name="_parent">object in which is called</param>
      /// <param name="_path">a file path</param>
      /// <returns>object point of specific class</returns>
      public override DRAROVEL_BitmapAbstract DoCreateFromFile (
                                          DRAROVEL_Bitmap _parent,
                                          String      _path
                                          )
      {
        DRAROVEL_BitmapAbstract result;

        result        = DRAROVEL_BitmapSkia.MetaClass.Instance.FromFile(_path);

        result.Master = _parent ;

        return result ;
      }

      /// <summary>
      ///   Create DRAROVEL_BitmapAbstract object from stream.
      /// </summary>
      /// <param name="_parent">object in which is called</param>
      /// <param name="_stream">stream</param>
      /// <returns>object point of specific class</returns>
      public override DRAROVEL_BitmapAbstract DoCreateFromStream (
                                          DRAROVEL_Bitmap _parent,
                                          Object      _stream
                                          )
      {
        DRAROVEL_BitmapAbstract result;

        result        = DRAROVEL_BitmapSkia.MetaClass.Instance.FromStream(_stream); 

        result.Master = _parent ;

        return result ;
      }

      /// <summary>
      ///   Create DRAROVEL_BitmapAbstract object from system resources.
      /// </summary>
      /// <param name="_parent">object in which is called</param>
      /// <param name="_ref">
      ///   the object within the resource path is searched for 
      /// </param>
      /// <param name="_name">name of resource</param>
      /// <returns>object point of specific class</returns>
      public override DRAROVEL_BitmapAbstract DoCreateFromResource (
                                          DRAROVEL_Bitmap _parent,
                                          IntPtr      _ref,
                                          String      _name
                                          )
      {
        DRAROVEL_BitmapAbstract result  ;
        object resobj ;

        string mask ;
        string namespc ;
        System.Reflection.Assembly assembly ;
        System.Resources.ResourceManager rm ;

          int p ;
          // The text after the last dot is the resource name and the text before it is the
          // resource class. A name without a dot is looked up in
          // LorlaRel.RENNORIX.Properties.Resources.
          p = _name.LastIndexOf('.');
          if ( p < 0 ) {
            mask      = _name ;
            namespc   = "LorlaRel.RENNORIX.Properties.Resources" ;
          }
          else {
            mask      = _name.Substring(p+1) ;
            namespc   = _name.Substring(0,p) ;
          }

          // A zero handle searches this factory's own assembly.
          if ( _ref == IntPtr.Zero )
            assembly = GetType().Assembly ;
          else
            assembly = System.Runtime.InteropServices.GCHandle.FromIntPtr( _ref ).Target.GetType().Assembly ;

          rm = new System.Resources.ResourceManager( namespc, assembly );
        try {
            resobj = rm.GetObject( mask ) ;
        }
        finally {
              // ResourceManager is not disposable, so this check never runs any disposal.
              if ( rm is System.IDisposable ) {
                ( rm as System.IDisposable ).Dispose();
              }
        }

        // A missing resource is reported as a file-mapping error carrying the requested name.
        if ( resobj == null ) {
          throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING ), _name, 0 );
        }

        // The resource object goes through the same path as FromBitmap, so it must be an SKImage.
        result = DoCreateFromBitmap( _parent, resobj );
        return result ;
      }

      /// <summary>
      ///   Returns format (pixel order) used if nothing is requested.
      /// </summary>
      /// <returns>default bitmap format</returns>
      public override DRAROVEL_BitmapFormat NativeFormat(
                                        )
      {
        DRAROVEL_BitmapFormat result ;

        // Callers that ask for no format get ARGB. UnlockPixels writes ARGB without a byte swap.
        result = DRAROVEL_BitmapFormat.ARGB ;
        return result ;
      }


      /// <summary>
      ///   Returns line order used if nothing is requested.
      /// </summary>
      /// <returns>default line order</returns>
      public override DRAROVEL_BitmapLinesOrder NativeLineOrder(
                                            )
      {
        DRAROVEL_BitmapLinesOrder result ;

        // Rows run top-down by default, matching UnlockPixels writing row 0 first.
        result = DRAROVEL_BitmapLinesOrder.Down ;
        return result ;
      }

      /// <summary>
      ///   Returns type of bitmap.
      /// </summary>
      /// <returns>type of bitmap</returns>
      public override DRAROVEL_BitmapType BitmapType(
                                    )
      {
        DRAROVEL_BitmapType result ;
        result = DRAROVEL_BitmapType.Skia ;
        return result ;
      }
    #endregion

    #region Constructor

      /// <summary>
      ///   Constructor.
      /// </summary>
      public DRAROVEL_BitmapFactorySkia()
      {
      }
    #endregion

    /// <summary>
    ///   Returns the meta class of the object.
    /// </summary>
    /// <returns>meta class</returns>
    public override DRAROVEL_BitmapFactory.MetaClass GetMetaClass()
    {
      return DRAROVEL_BitmapFactorySkia.MetaClass.Instance ;
    }

    /// <summary>
    ///   Meta class of DRAROVEL_BitmapFactorySkia class
    /// </summary>
    public new class MetaClass : DRAROVEL_BitmapFactory.MetaClass
    {
    #region Constructor
      /// <summary>
      ///   Constructor
      /// </summary>
      protected internal MetaClass()
          : base()
      {
      }
    #endregion
      static MetaClass()
      {
        // Creates the single shared factory metaclass instance once, when the type is initialised.
        Instance = new DRAROVEL_BitmapFactorySkia.MetaClass();
      }
      #region Overriden methods

        /// <summary>
        ///   Actual Type of object - DRAROVEL_BitmapFactorySkia.
        /// </summary>
        /// <returns>object;</returns>
        public override System.Type ActualType()
        {
          return typeof( DRAROVEL_BitmapFactorySkia );
        }
      #endregion

      #region Public methods

        /// <summary>
        ///   Create DRAROVEL_BitmapFactorySkia object - implementation of meta.
        /// </summary>
        /// <returns>DRAROVEL_BitmapAbstract</returns>
        new public object @new()
        {
          return new DRAROVEL_BitmapFactorySkia();
        }
      #endregion

      #region Fields
        /// <summary>
        ///   Instance of class.
        /// </summary>
        public static readonly DRAROVEL_BitmapFactorySkia.MetaClass Instance;
      #endregion
   }
  }
}
