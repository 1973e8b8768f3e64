/*
 * Provides a WPF element that hosts a list of Visual objects as both visual and logical children,
 * BinaryReader and BinaryWriter subclasses whose Dispose override does nothing, and a long run of
 * static classes that each hold one public static field named Value. VisualHost keeps its private
 * list and WPF's child registration in step: each add or remove touches both, and the
 * VisualChildrenCount and GetVisualChild overrides read from that same list, so WPF enumerates
 * exactly the visuals that were added. The holder classes share no state with each other or with
 * the other types here; each field is a single slot per application domain, reachable from any
 * code in the assembly.
 */
using System;
using System.Text;
using LorlaRel.RTL;


namespace Internal
    {

      /// <summary>
      /// Hosts visuals that are not UIElements by registering each as a visual and logical child
      /// and reporting them to WPF through the two overrides below.
      /// </summary>
      internal class VisualHost : System.Windows.FrameworkElement
      {
        // underlying collection
        private System.Collections.Generic.List< System.Windows.Media.Visual > fVisuals ;

        /// <summary>
        /// Backs VisualChildrenCount, so the count WPF uses to enumerate children always equals the
        /// list length.
        /// </summary>
        internal int GetVisualCount ( )
        {
          int Result = ( int )(fVisuals.Count );
          return Result;
        }
        /// <summary>
        /// WPF calls this with indexes from 0 to VisualChildrenCount - 1; an index outside that
        /// range makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        protected override System.Windows.Media.Visual GetVisualChild ( int index ) 
        {
          System.Windows.Media.Visual Result = fVisuals [( int )( index )];
          return Result;
        }

        public VisualHost ( ) : base( )
        {
          // Must exist before any AddVisual call or any WPF query of the child count.
          fVisuals = new System.Collections.Generic.List< System.Windows.Media.Visual > ( ) ;
        }

        /// <summary>
        /// Appends at the end, so the new visual gets the highest child index and is drawn above
        /// visuals added earlier.
        /// </summary>
        public void AddVisual ( System.Windows.Media.Visual visual )
        {
          fVisuals.Add( visual ) ;
          AddVisualChild( visual ) ;
          AddLogicalChild( visual );
        }

        public void RemoveVisual ( System.Windows.Media.Visual visual )
        {
          // Returns early for a visual not in the list, so RemoveVisualChild and
          // RemoveLogicalChild are only called for visuals this host added.
          if ( fVisuals.IndexOf( visual ) < 0 )
          return;
          fVisuals.Remove( visual ) ;
          RemoveVisualChild( visual ) ;
          RemoveLogicalChild( visual );
        }

        public System.Windows.Media.Visual GetVisual ( int index )
        {
          System.Windows.Media.Visual Result = fVisuals [( int )( index )];
          return Result;
        }

        public void RemoveLastVisual ( )
        {
          // An empty list makes this a no-op instead of reading index -1.
          if ( fVisuals.Count <= 0 )
          return;

          // The last list entry is the most recently appended visual, the topmost one in drawing
          // order.
          System.Windows.Media.Visual curItem = fVisuals [fVisuals.Count - 1];
          RemoveVisualChild( curItem ) ;
          RemoveLogicalChild( curItem ) ;
          fVisuals.Remove( curItem );
        }

        public void ClearVisuals ( )
        {
          // Walks from the end so removing the current entry never shifts the entries still to be
          // visited; with three visuals the loop visits indexes 2, 1 and 0.
          for ( int _loopIdx_ = fVisuals.Count - 1 ; 
              _loopIdx_ >= 0 ; _loopIdx_--)
          {
            System.Windows.Media.Visual curItem = fVisuals [_loopIdx_];
            RemoveVisualChild( curItem ) ;
            RemoveLogicalChild( curItem ) ;
            fVisuals.Remove( curItem );
            {
              // FreeObject takes its argument by ref as object, so the visual is held in an
              // object-typed local, passed, and the possibly changed reference is cast back to
              // Visual; among the removal methods only ClearVisuals passes removed visuals to
              // FreeObject.
              object __obj = curItem ;
              LorlaRel.RTL.__Global.FreeObject( ref __obj ); curItem = (System.Windows.Media.Visual)__obj;
            }
          }
        }

        #region Properties
          /// <summary>
          /// WPF reads this to know how many times to call GetVisualChild.
          /// </summary>
          protected override int VisualChildrenCount
          {
            get { return GetVisualCount() ; }
          }

        #endregion Properties
      }

      /// <summary>
      /// The empty Dispose(bool) override means Dispose and Close on this reader never reach
      /// BinaryReader's own cleanup, so the underlying stream stays open after the reader is
      /// disposed.
      /// </summary>
      internal class NonClosingBinaryReader : System.IO.BinaryReader
      {
        protected override void Dispose ( bool disposing )
        {
        }
        /// <summary>
        /// leaveOpen is forwarded to the base constructor, but because Dispose is overridden with
        /// an empty body, the stream is left open whichever value is passed.
        /// </summary>
        public NonClosingBinaryReader ( System.IO.Stream stream, System.Text.Encoding encoding, bool leaveOpen ) : base(  stream ,  encoding ,  leaveOpen )
        {
        }
        public NonClosingBinaryReader ( System.IO.Stream stream, System.Text.Encoding encoding ) : base(  stream ,  encoding )
        {
        }
        /// <summary>
        /// BinaryReader's single-argument constructor decodes characters as UTF-8.
        /// </summary>
        public NonClosingBinaryReader ( System.IO.Stream stream ) : base(  stream )
        {
        }
      }

      /// <summary>
      /// As with the reader, the empty Dispose(bool) override keeps the underlying stream open;
      /// disposing also does not flush it, so a caller that needs written data pushed through calls
      /// Flush.
      /// </summary>
      internal class NonClosingBinaryWriter : System.IO.BinaryWriter
      {
        protected override void Dispose ( bool disposing )
        {
        }
        public NonClosingBinaryWriter ( System.IO.Stream stream, System.Text.Encoding encoding, bool leaveOpen ) : base(  stream ,  encoding ,  leaveOpen )
        {
        }
        public NonClosingBinaryWriter ( System.IO.Stream stream, System.Text.Encoding encoding ) : base(  stream ,  encoding )
        {
        }
        public NonClosingBinaryWriter ( System.IO.Stream stream ) : base(  stream )
        {
        }
        /// <summary>
        /// BinaryWriter's protected parameterless constructor writes to Stream.Null, so output from
        /// an instance built this way is discarded.
        /// </summary>
        public NonClosingBinaryWriter ( ) : base(  )
        {
        }
      }

      /// <summary>
      /// Each static class from here to the end holds one public static field named Value with no
      /// initializer, so it starts as its type's default: null for arrays, lists and class
      /// references, and zero or the default struct value for value types.
      /// </summary>
      internal static class TempRenderer3DVertex1
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex Value;
      }

      internal static class TempRenderer3DVertexArray1
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex [] Value;
      }

      /// <summary>
      /// Separate slot of the same type as TempRenderer3DVertex1; writing one leaves the other
      /// unchanged.
      /// </summary>
      internal static class TempRenderer3DVertex2
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex Value;
      }

      internal static class TempRenderer3DVertexArray2
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex [] Value;
      }

      /// <summary>
      /// Array-typed holders store only a reference, so code that reads Value and changes elements
      /// changes the one array every other reader sees.
      /// </summary>
      internal static class TempFloatJaggedArray
      {
        public static float [][] Value;
      }

      internal static class TempRenderer3DVectorTileInfoArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo [] Value;
      }

      internal static class TempGisObject
      {
        public static LorlaRel.RTL.DRAROVEL_Object Value;
      }

      internal static class TempGisObjectArray
      {
        public static LorlaRel.RTL.DRAROVEL_Object [] Value;
      }

      internal static class TempLabelInfoArray
      {
        public static LorlaRel.RENNORIX.T_labelInfo [] Value;
      }

      internal static class TempTexTileInfoJaggedArray
      {
        public static LorlaRel.RENNORIX.T_texTileInfo [][] Value;
      }

      internal static class TempDoubleArray1
      {
        public static double [] Value;
      }

      internal static class TempDoubleJaggedArray
      {
        public static double [][] Value;
      }

      internal static class TempOpenCLMemoryFlag
      {
        public static LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag Value;
      }

      internal static class TempPipelineOperationClass
      {
        public static LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass Value;
      }

      internal static class TempFeatureServerLayerList
      {
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_ArcGISFeatureServerLayer> Value;
      }

      internal static class TempFeatureServerList
      {
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_ArcGISFeatureServer> Value;
      }

      internal static class TempByteArray1
      {
        public static byte [] Value;
      }

      internal static class TempFieldInfoList
      {
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldInfo> Value;
      }

      /// <summary>
      /// Reads and writes of these fields are plain field accesses with no locking; code on
      /// different threads shares the same slot.
      /// </summary>
      internal static class TempInt1
      {
        public static int Value;
      }

      internal static class TempCSProjClass
      {
        public static LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass Value;
      }

      internal static class TempFieldValueAliasList
      {
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldValueAlias> Value;
      }

      internal static class TempLayerList
      {
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> Value;
      }

      internal static class TempShapeList
      {
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> Value;
      }

      internal static class TempBooleanArray
      {
        public static bool [] Value;
      }

      internal static class TempDynamicAggregatorClass
      {
        public static LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract.MetaClass Value;
      }

      internal static class TempShapeClass
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Shape.MetaClass Value;
      }

      internal static class TempControlLegendOption
      {
        public static LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption Value;
      }

      internal static class TempParamsClass
      {
        public static LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass Value;
      }

      /// <summary>
      /// Independent of TempInt1 and the other int slots despite the same type.
      /// </summary>
      internal static class TempInt2
      {
        public static int Value;
      }

      internal static class TempRegisteredLayerList
      {
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_RegistredLayer> Value;
      }

      internal static class TempRendererClass
      {
        public static LorlaRel.RENNORIX.DRAROVEL_RendererAbstract.MetaClass Value;
      }

      internal static class TempRTreeItem
      {
        public static LorlaRel.RENNORIX.DRAROVEL_RTreeItem Value;
      }

      internal static class TempRTreePageData
      {
        public static LorlaRel.RENNORIX.DRAROVEL_RTreePageData Value;
      }

      /// <summary>
      /// A static field is a garbage-collection root, so an object stored here stays alive until
      /// Value is overwritten or set to null.
      /// </summary>
      internal static class TempStream
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Stream Value;
      }

      internal static class TempLabelPosition1
      {
        public static LorlaRel.RENNORIX.DRAROVEL_LabelPosition Value;
      }

      internal static class TempHatchDefinitionArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_HatchDefinition [] Value;
      }

      internal static class TempHatchLineDefinitionArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_HatchLineDefinition [] Value;
      }

      internal static class TempHatchPatternDataArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_HatchPatternData [] Value;
      }

      internal static class TempIntegerList
      {
        public static LorlaRel.RTL.TList<int> Value;
      }

      internal static class TempStringList
      {
        public static LorlaRel.RTL.TList<string> Value;
      }

      internal static class TempDoubleList
      {
        public static LorlaRel.RTL.TList<double> Value;
      }

      internal static class TempObjectList
      {
        public static LorlaRel.RTL.TList<object> Value;
      }

      internal static class TempPoint
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Point Value;
      }

      internal static class TempPoint3D
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Point3D Value;
      }

      internal static class TempExtent
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Extent Value;
      }

      internal static class TempExtent3D
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Extent3D Value;
      }

      /// <summary>
      /// System.Drawing.Point is a struct, so assigning Value copies it, while writing Value.X in
      /// place changes the stored field itself.
      /// </summary>
      internal static class TempDrawingPoint
      {
        public static System.Drawing.Point Value;
      }

      internal static class TempDrawingRectangle
      {
        public static System.Drawing.Rectangle Value;
      }

      internal static class TempShapeType
      {
        public static LorlaRel.RENNORIX.DRAROVEL_ShapeType Value;
      }

      internal static class TempVirtualField
      {
        public static LorlaRel.RENNORIX.DRAROVEL_VirtualField Value;
      }

      /// <summary>
      /// Another independent int slot; a value written to TempInt2 does not appear here.
      /// </summary>
      internal static class TempInt3
      {
        public static int Value;
      }

      internal static class TempLabelPosition2
      {
        public static LorlaRel.RENNORIX.DRAROVEL_LabelPosition Value;
      }

      internal static class TempInt4
      {
        public static int Value;
      }

      internal static class TempDrawingPointArray
      {
        public static System.Drawing.Point [] Value;
      }

      internal static class TempFloatArray1
      {
        public static float [] Value;
      }

      internal static class TempDoubleArray2
      {
        public static double [] Value;
      }

      internal static class TempIntArray
      {
        public static int [] Value;
      }

      internal static class TempByteArray2
      {
        public static byte [] Value;
      }

      internal static class TempObjectArray
      {
        public static object [] Value;
      }

      internal static class TempPointArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Point [] Value;
      }

      internal static class TempPoint3DArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Point3D [] Value;
      }

      internal static class TempIntJaggedArray
      {
        public static int [][] Value;
      }

      internal static class TempInt64Array
      {
        public static long [] Value;
      }

      /// <summary>
      /// A rectangular double[,] array, unlike the jagged double[][] in TempDoubleJaggedArray, so
      /// every row has the same length.
      /// </summary>
      internal static class TempDoubleMatrix1
      {
        public static double [,] Value;
      }

      internal static class TempFileType
      {
        public static LorlaRel.RENNORIX.DRAROVEL_FileType Value;
      }

      internal static class TempInt5
      {
        public static int Value;
      }

      internal static class TempSingleVectorArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_SingleVector [] Value;
      }

      internal static class TempSingleColorArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_SingleColor [] Value;
      }

      internal static class TempListEx
      {
        public static LorlaRel.RTL.TListEx Value;
      }

      /// <summary>
      /// Typed differently from TempObjectList: this one is a TObjectList&lt;object&gt;, the other
      /// a TList&lt;object&gt;.
      /// </summary>
      internal static class TempOwnedObjectList
      {
        public static LorlaRel.RTL.TObjectList<object> Value;
      }

      internal static class TempStrings
      {
        public static LorlaRel.RTL.TStrings Value;
      }

      internal static class TempPixelSubFormat
      {
        public static LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat Value;
      }

      internal static class TempColorArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_Color [] Value;
      }

      internal static class TempFloatArray2
      {
        public static float [] Value;
      }

      internal static class TempFontStyle
      {
        public static LorlaRel.RENNORIX.DRAROVEL_FontStyle Value;
      }

      internal static class TempColorMapExArray
      {
        public static LorlaRel.RENNORIX.DRAROVEL_ColorMapEx [] Value;
      }

      internal static class TempColorSchema
      {
        public static LorlaRel.RENNORIX.DRAROVEL_ColorSchema Value;
      }

      internal static class TempInt6
      {
        public static int Value;
      }

      internal static class TempInt7
      {
        public static int Value;
      }

      /// <summary>
      /// Holding a StreamWriter here keeps it and the stream it writes to reachable until Value is
      /// replaced or cleared.
      /// </summary>
      internal static class TempStreamWriter
      {
        public static System.IO.StreamWriter Value;
      }

      internal static class TempStringBuilder
      {
        public static System.Text.StringBuilder Value;
      }

      internal static class TempSaxLocator1
      {
        public static LorlaRel.XML.ISAXLocator_ Value;
      }

      internal static class TempSaxLocator2
      {
        public static LorlaRel.XML.ISAXLocator_ Value;
      }

      internal static class TempSaxErrorHandler1
      {
        public static LorlaRel.XML.ISAXErrorHandler_ Value;
      }

      internal static class TempSaxErrorHandler2
      {
        public static LorlaRel.XML.ISAXErrorHandler_ Value;
      }

      /// <summary>
      /// Starts as IntPtr.Zero.
      /// </summary>
      internal static class TempIntPtr
      {
        public static System.IntPtr Value;
      }

      /// <summary>
      /// sbyte holds -128 through 127, so a value outside that range needs an explicit cast to be
      /// stored here.
      /// </summary>
      internal static class TempSByte
      {
        public static sbyte Value;
      }

      internal static class TempInt8
      {
        public static int Value;
      }

      internal static class TempInt64
      {
        public static long Value;
      }

      internal static class TempByte
      {
        public static byte Value;
      }

      /// <summary>
      /// TempUInt32A and TempUInt32B are two separate uint slots; each starts at zero.
      /// </summary>
      internal static class TempUInt32A
      {
        public static uint Value;
      }

      internal static class TempUInt64
      {
        public static ulong Value;
      }

      internal static class TempUInt32B
      {
        public static uint Value;
      }

      internal static class TempDoubleArray3
      {
        public static double [] Value;
      }

      internal static class TempByteArray3
      {
        public static byte [] Value;
      }

      /// <summary>
      /// Second rectangular double matrix slot, independent of TempDoubleMatrix1.
      /// </summary>
      internal static class TempDoubleMatrix2
      {
        public static double [,] Value;
      }

    }
