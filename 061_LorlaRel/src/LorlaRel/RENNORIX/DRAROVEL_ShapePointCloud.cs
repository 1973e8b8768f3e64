using System;
using System.Drawing;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Dense point cloud layer shape. Used to present single point in 3D
    ///   space.
    /// </summary>
    public class DRAROVEL_ShapePointCloud : DRAROVEL_ShapeMultiPoint
    {
        /// <summary>
        ///   Meta class definition for DRAROVEL_ShapePointCloud.
        /// </summary>
        public class MetaClass : DRAROVEL_ShapeMultiPoint.MetaClass
        {
            /// <summary>
            ///   Shared instance.
            /// </summary>
            public static readonly DRAROVEL_ShapePointCloud.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                // The static constructor builds the single shared instance that GetMetaClass
                // returns.
                Instance = new DRAROVEL_ShapePointCloud.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_ShapePointCloud );
            }

            /// <inheritdoc/>
            public object @new()
            {
                return new DRAROVEL_ShapePointCloud();
            }

            /// <inheritdoc/>
            public override object @new( DRAROVEL_DimensionType _dim )
            {
                return new DRAROVEL_ShapePointCloud( _dim );
            }

            /// <inheritdoc/>
            public override object @new( DRAROVEL_Shape         _source,
                                         DRAROVEL_Bytes         _ptr,
                                         bool               _mapped,
                                         long               _uid,
                                         DRAROVEL_LayerVector   _layer,
                                         DRAROVEL_DimensionType _dim
                                       )
            {
                return new DRAROVEL_ShapePointCloud( _source, _ptr, _mapped, _uid, _layer, _dim );
            }
        }

        internal int[] vtxColors;
        internal int   vtxCount;

        internal void prepareColorStorage()
        {
            int len = ( vtxColors == null ) ? 0 : vtxColors.Length;
            // Grows in steps of 256 only when the next slot is missing; with 256 slots and
            // vtxCount 256, the array becomes 512 long.
            if( vtxCount >= len )
                Array.Resize( ref vtxColors, vtxCount + 256 );
        }

        /// <summary>
        /// Returns the part of this cloud that lies within the extent, keeping each point's colour,
        /// or null when nothing is inside.
        /// </summary>
        internal override DRAROVEL_Shape getIntersectInternal3D( DRAROVEL_Extent _extent,
                                                             bool        _lockInternal2
                                                           )
        {
            DRAROVEL_ShapePointCloud result;
            int sctr;
            int cnt;
            DRAROVEL_Point3D ptg;

            // fully inside
            if( IsInsideExtent( _extent, DRAROVEL_InsideType.Full ) )
            {
                result = new DRAROVEL_ShapePointCloud( null, null, false, Uid, Layer, Dimension );
                copyParams( this, result );
                copyMappedFields( this, result );

                // Internal2 or Internal decides which lock the result holds until Unlock below.
                if( _lockInternal2 )
                    result.Lock( DRAROVEL_Lock.Internal2 );
                else
                    result.Lock( DRAROVEL_Lock.Internal );

                sctr = 0;
                result.AddPart();
                // Only part 0 is copied; a point cloud is expected to hold all its points in one
                // part.
                cnt = GetPartSize( 0 );
                for( int ctr = 0; ctr < cnt; ctr++ )
                {
                    // When vtxCount is nonzero this assumes one stored colour per point in part 0;
                    // a shape with fewer colours than points would read past the filled colours.
                    if( vtxCount > 0 )
                    {
                        result.AddVertex( GetPoint3D( 0, ctr ), DRAROVEL_Color.FromRGB( (uint)vtxColors[sctr] ) );
                        sctr++;
                    }
                    else
                        result.AddPoint3D( GetPoint3D( 0, ctr ) );
                }

                result.Unlock();
                return result;
            }

            // A shape that is neither fully nor partly inside the extent produces no result.
            if( !IsInsideExtent( _extent, DRAROVEL_InsideType.Partial ) )
                return null;

            // modified shape possible - collect points inside
            result = new DRAROVEL_ShapePointCloud( null, null, false, Uid, Layer, Dimension );
            copyParams( this, result );
            copyMappedFields( this, result );

            if( _lockInternal2 )
                result.Lock( DRAROVEL_Lock.Internal2 );
            else
                result.Lock( DRAROVEL_Lock.Internal );

            sctr = 0;
            result.AddPart();
            cnt = GetPartSize( 0 );
            for( int ctr = 0; ctr < cnt; ctr++ )
            {
                ptg = GetPoint3D( 0, ctr );
                // Only X and Y are tested, so Z never excludes a point; points on the extent
                // border count as inside.
                if( ( ptg.X <= _extent.XMax ) && ( ptg.X >= _extent.XMin ) &&
                    ( ptg.Y <= _extent.YMax ) && ( ptg.Y >= _extent.YMin )
                  )
                {
                    if( vtxCount > 0 )
                        result.AddVertex( ptg, DRAROVEL_Color.FromRGB( (uint)vtxColors[sctr] ) );
                    else
                        result.AddPoint3D( ptg );
                }
                // sctr advances for every source point, inside or not, so it stays equal to ctr
                // and picks the colour that belongs to this point.
                sctr++;
            }

            // A partial match can still leave no point inside the extent; the empty result is
            // freed and null is returned instead.
            if( !result.IsEmpty )
            {
                result.Unlock();
                return result;
            }

            object obj = result;
            FreeObject( ref obj );
            return null;
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_ShapePointCloud()
        {
            vtxCount  = 0;
            vtxColors = null;
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="_dim">
        ///   if DimensionType.XY then create 2D shape; if DimensionType.XYZ
        ///   then create 3D shape;
        /// </param>
        public DRAROVEL_ShapePointCloud( DRAROVEL_DimensionType _dim )
            : base( _dim )
        {
            vtxCount  = 0;
            vtxColors = null;
        }

        /// <summary>
        ///   Create an instance. Super-fast constructor.
        /// </summary>
        /// <param name="_source">
        ///   source shape from which overloaded object will be based
        /// </param>
        /// <param name="_ptr">
        ///   if not nil then use internal structure instead of create own;
        /// </param>
        /// <param name="_mapped">
        ///   if true then structure is mapped from the file;
        /// </param>
        /// <param name="_uid">
        ///   uid from layer
        /// </param>
        /// <param name="_layer">
        ///   parent layer
        /// </param>
        /// <param name="_dim">
        ///   if DimensionType.XY then create 2D shape; if DimensionType.XYZ
        ///   then create 3D shape;
        /// </param>
        public DRAROVEL_ShapePointCloud( DRAROVEL_Shape         _source,
                                     DRAROVEL_Bytes         _ptr,
                                     bool               _mapped,
                                     long               _uid,
                                     DRAROVEL_LayerVector   _layer,
                                     DRAROVEL_DimensionType _dim
                                   )
            : base( _source, _ptr, _mapped, _uid, _layer, _dim )
        {
            vtxCount  = 0;
            vtxColors = null;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Shape CreateCopy()
        {
            // The copy receives its own duplicate of the colour array, so AddVertex on either shape
            // leaves the other's colours untouched.
            DRAROVEL_Shape result = base.CreateCopy();
            ( result as DRAROVEL_ShapePointCloud ).vtxColors = ( vtxColors == null ) ? null : (int[])vtxColors.Clone();
            ( result as DRAROVEL_ShapePointCloud ).vtxCount  = vtxCount;
            return result;
        }

        /// <inheritdoc/>
        public override void Reset()
        {
            base.Reset();
            // Only the count is reset; the array is kept and later AddVertex calls overwrite it
            // from index zero.
            vtxCount = 0;
        }

        /// <inheritdoc/>
        public override void Draw( DRAROVEL_RendererMultipassMode _mode )
        {
            if( ( Layer == null ) || ( Layer.Viewer == null ) )
                return;

            Point myPoint;
            IGIS_Viewer viewer = Layer.Viewer.Ref;
            DRAROVEL_RendererAbstract renderer = Layer.Renderer as DRAROVEL_RendererAbstract;

            int colorIdx = -1;
            int w = renderer.TwipsToPixels( Params.Marker.Size );
            // A marker size that converts to zero pixels still draws a one-pixel point.
            if( w == 0 )
                w = 1;
            renderer.CanvasPen.Width = w;
            renderer.CanvasPen.Color = Params.Marker.Color;
            // With no per-point colours the pen is cleared and the brush carries the marker colour
            // for every point.
            if( vtxCount == 0 )
            {
                renderer.CanvasPen.Style   = DRAROVEL_PenStyle.Clear;
                renderer.CanvasBrush.Color = Params.Marker.Color;
            }
            // Points projected outside the control canvas are skipped; the bounds are inclusive on
            // both sides.
            Rectangle clip = Rect( 0, 0, viewer.ViewerParent.ControlCanvasWidth(), viewer.ViewerParent.ControlCanvasHeight() );

            int parts = GetNumParts();
            for( int i = 0; i < parts; i++ )
            {
                int size = GetPartSize( i );
                for( int j = 0; j < size; j++ )
                {
                    myPoint = viewer.MapToScreen( GetPoint( i, j ) );
                    // colorIdx advances before the clip test so that skipped points still consume
                    // their colour slot and later points keep their own colour.
                    colorIdx++;
                    if( ( myPoint.X < clip.Left ) || ( myPoint.X > clip.Right ) ||
                        ( myPoint.Y < clip.Top  ) || ( myPoint.Y > clip.Bottom )
                      )
                        continue;

                    // Colours exist only for the first vtxCount points; any later point keeps the
                    // pen colour of the last coloured point drawn, or the marker colour if none
                    // was drawn.
                    if( colorIdx < vtxCount )
                        renderer.CanvasPen.Color = DRAROVEL_Color.FromRGB( (uint)vtxColors[colorIdx] );
                    renderer.CanvasDrawRectangle(
                      Rect( myPoint.X,     myPoint.Y,
                            myPoint.X + 1, myPoint.Y + 1 )
                    );
                    // Every 1000th point of a part gives the layer a chance to cancel; a cancel
                    // stops only the current part, and the next part is still drawn.
                    if( ( j % 1000 == 0 ) && Layer.HourglassShake() )
                        break;
                }
            }
        }

        /// <summary>
        ///   Add vertex.
        /// </summary>
        /// <param name="_ptg">
        ///   point on map
        /// </param>
        /// <param name="_color">
        ///   color of element
        /// </param>
        /// <remarks>
        ///   User must ensure to add the same number of vertices as the number
        ///   of points on the map.
        /// </remarks>
        public void AddVertex( DRAROVEL_Point3D _ptg,
                               DRAROVEL_Color   _color
                             )
        {
            // ensure there is enough space for next vertex color
            prepareColorStorage();

            AddPoint3D( _ptg );
            // The colour is stored at the same index as the point just added, so vtxColors[i]
            // stays paired with point i only while every point goes through AddVertex.
            vtxColors[vtxCount] = (int)_color.ARGB;
            vtxCount++;
        }

        /// <summary>
        ///   Colors of vertices.
        /// </summary>
        public int[] VertexColors
        {
            get
            {
                return vtxColors;
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Shape.MetaClass GetMetaClass()
        {
            // return own instance - overwrite function in inherited classes
            return DRAROVEL_ShapePointCloud.MetaClass.Instance;
        }
    }
}
