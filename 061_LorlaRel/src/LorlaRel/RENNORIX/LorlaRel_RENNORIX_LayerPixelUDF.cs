/*
 * A raster layer whose size, extent and pixel values come from caller-attached event handlers
 * rather than from its own file reader. setUp asks the SetUpEvent handler for dimensions, grid
 * flag, Z range, no-data value and extent, or falls back to a 100 by 100 default when none is
 * attached, then fixes a 24-bit line layout and hands off to the base setup. getLine,
 * getNativeLine and getNativeValue forward each read to the matching handler, and any exception
 * becomes an EGIS_Exception that carries Path. The four handler fields are shared between the
 * public event accessors and these overrides. A separate static class registers the PLY vector
 * layer format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;


namespace LorlaRel.RENNORIX
{




    /// <summary>
    ///   Raster layer using GDILayerPixel to calculate image and user functions to
    ///   read pixels from       file.
    /// </summary>
    public class DRAROVEL_LayerPixelUDF : DRAROVEL_LayerPixel
    {
        /// <summary>
        /// Each field holds a possibly combined delegate; null means no handler is attached, and
        /// each override then falls back to its own default result.
        /// </summary>
        internal DRAROVEL_SetUpEvent FOnSetUp;
        internal DRAROVEL_GetLineEvent FOnGetLine;
        internal DRAROVEL_GetNativeLineEvent FOnGetNativeLine;
        internal DRAROVEL_GetNativeValueEvent FOnGetNativeValue;

        #region virtual

        /// <inheritdoc/>
        protected internal override void /*override*/ setUp()
        {


            try
            {
                DRAROVEL_Extent extent;


                // Without a SetUpEvent handler the layer has no real image source, so fixed
                // defaults are used instead.
                if ( FOnSetUp != null )
                {
                    DRAROVEL_SetUpEventArgs _args
                        = new DRAROVEL_SetUpEventArgs()
                        ;

                    try
                    {
                        FOnSetUp( this, _args );

                        // The handler fills the args object, and its values are copied into the
                        // layer fields before the args are freed.
                        FBitHeight = _args.BitHeight ;
                        FBitWidth = _args.BitWidth ;
                        FIsGridImage = _args.IsGridImage ;

                        // The handler's Z range is taken only when the current minimum equals the
                        // maximum; for example, with FMinZ = FMaxZ = 0 both are replaced, while a
                        // range already set is kept.
                        if ( FMinZ == FMaxZ   )
                        {
                            FMinZ = _args.MinZ ;
                            FMaxZ = _args.MaxZ ;
                        }
                        // The no-data value passes through Params first and is then cast to float,
                        // so FNoDataValue holds the single-precision form of the handler's value.
                        Params.Pixel.GridNoValue = _args.NoDataValue;
                        FNoDataValue = ( float )Params.Pixel.GridNoValue;
                        extent = _args.Extent ;
                    }
                    finally
                    {
                        // Freeing happens in finally, so the args are released even when the
                        // handler throws, and the exception still reaches the outer catch.
                        object obj = _args;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                    }
                }
                else
                {
                    // Fallback image: 100 by 100 pixels, not a grid, with an extent from 0,0 to
                    // 100,100.
                    FBitHeight = 100 ;
                    FBitWidth = 100 ;
                    FIsGridImage = false;
                    extent = __Global.GisExtent( 0, 0, 100, 100 );
                }

                realBitCount = 24 ;
                // Bytes per line are rounded up to whole bytes; for example, a width of 100 at 24
                // bits gives (2400 + 7) / 8 = 300.
                realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8 ;
                intLineWidth = realLineWidth ;
                // In the branch without a handler, this writes back whatever FNoDataValue already
                // held.
                Params.Pixel.GridNoValue = FNoDataValue;
                redTransp[0] = 1 ;
                greenTransp[0] = 1 ;
                blueTransp[0] = 1 ;
                // Extent and line sizes are assigned before base.setUp so that the base setup
                // works from the final values.
                Extent = extent ;
                base.setUp();
            }
            catch (System.Exception )
            {
                // Any failure in either branch, including a handler exception, is rethrown as a
                // file-read error for Path, and the original exception is not kept.
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 );
            }
        }

        /// <inheritdoc/>
        protected internal override int /*override*/ getLine(
            byte[]       _buffer     ,
            int          _offset     ,
            int          _linenr     ,
            int          _start      ,
            int          _bytes
        )
        {
                try
                {
                    // The handler's return value is passed through unchanged; with no handler, 0
                    // is returned and the buffer is left untouched.
                    if ( FOnGetLine != null )
                    {
                        return FOnGetLine( this, new DRAROVEL_GetLineEventArgs( _buffer, _offset, _linenr, _start, _bytes ) );
                    }
                    else
                        return 0
                            ;
                }
                catch (System.Exception )
                {
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 );
                }
        }

        /// <inheritdoc/>
        protected internal override bool /*override*/ getNativeValue(
            System.Drawing.Point _pt,
            double[] _ar
            )
        {
            bool Result;


                try
                {
                    // With no handler the result stays true, and _ar is not filled.
                    Result = true ;
                    if ( FOnGetNativeValue != null )
                    {
                        Result = FOnGetNativeValue( this, new DRAROVEL_GetNativeValueEventArgs( _pt, _ar ) );
                    }
                }
                catch (System.Exception )
                {
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 );
                }
            return Result;
        }

        /// <inheritdoc/>
        protected internal override int /*override*/ getNativeLine(
            float[]      _buffer     ,
            int          _linenr     ,
            int          _startIdx   ,
            int          _count
        )
        {
            int Result;

                try
                {
                    Result = 0 ;
                    // For a negative row or a row past FBitHeight, 0 is returned without calling
                    // the handler.
                    if ( _linenr < 0 || _linenr > FBitHeight )
                    {
                        Result = 0 ;
                        return Result;
                    }

                    // With no handler, Result remains 0.
                    if ( FOnGetNativeLine != null )
                    {
                        Result = FOnGetNativeLine( this, new DRAROVEL_GetNativeLineEventArgs( _buffer, _linenr, _startIdx, _count ) );
                    }
                }
                catch (System.Exception )
                {
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 );
                }

            return Result;
        }

        /// <inheritdoc/>
        protected internal override void /*override*/ doDestroy()
        {
            // Only delegates to the base class; no extra cleanup is done here.
            base.doDestroy();
        } /* doDestroy */
        #endregion virtual

            /// <summary>
            ///  Constructor.
            /// </summary>
            public DRAROVEL_LayerPixelUDF () : base()
        {

            // Sets bit 0 of the inherited subtype flags and turns altitude zones off for every
            // instance.
            FSubType |= 1 ;
            useAltitudeZones = false;
        }

        // Setup event (must be used for user image)
        public event DRAROVEL_SetUpEvent SetUpEvent
        {
            // Handlers are combined, so several can be attached; for these value-returning
            // delegates, the overrides receive the return value of the last handler invoked.
            add
            {
                FOnSetUp = Delegate.Combine( FOnSetUp, value ) as
                    DRAROVEL_SetUpEvent;
            }
            remove
            {
                FOnSetUp = Delegate.Remove( FOnSetUp, value ) as
                    DRAROVEL_SetUpEvent;
            }
        }

        // Reading pixel event (stream type)
        public event DRAROVEL_GetLineEvent GetLineEvent
        {
            add
            {
                // Same combine and remove pattern as SetUpEvent, backing FOnGetLine, which getLine
                // calls.
                FOnGetLine = Delegate.Combine( FOnGetLine, value ) as
                    DRAROVEL_GetLineEvent;
            }
            remove
            {
                FOnGetLine = Delegate.Remove( FOnGetLine, value ) as
                    DRAROVEL_GetLineEvent;
            }
        }

        // Native value (Rendering Custom mode)
        public event DRAROVEL_GetNativeLineEvent GetNativeLineEvent
        {
            add
            {
                // Backs FOnGetNativeLine, which getNativeLine calls only after its row check
                // passes.
                FOnGetNativeLine = Delegate.Combine( FOnGetNativeLine, value ) as
                    DRAROVEL_GetNativeLineEvent;
            }
            remove
            {
                FOnGetNativeLine = Delegate.Remove( FOnGetNativeLine, value ) as
                    DRAROVEL_GetNativeLineEvent;
            }
        }

        // Native value in point (Rendering Native mode)
        public event DRAROVEL_GetNativeValueEvent GetNativeValueEvent
        {
            add
            {
                // Backs FOnGetNativeValue; getNativeValue returns true whenever this is empty.
                FOnGetNativeValue = Delegate.Combine( FOnGetNativeValue, value ) as
                    DRAROVEL_GetNativeValueEvent;
            }
            remove
            {
                FOnGetNativeValue = Delegate.Remove( FOnGetNativeValue, value ) as
                    DRAROVEL_GetNativeValueEvent;
            }
        }

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass
            GetMetaClass(
                )
        {
            // Every instance returns the same static MetaClass singleton.
            return MetaClass.Instance;
        }

        /// <inheritdoc/>
        public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
        {
            /// <inheritdoc/>
            public new static readonly
                MetaClass Instance = new MetaClass(
                )
                ;

            /// <inheritdoc/>
            protected internal MetaClass() : base()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_LayerPixelUDF );
            }

            /// <inheritdoc/>
            public override Object @new()
            {
                // Lets the registry create instances of this layer type through the metaclass
                // without naming the type directly.
                return new DRAROVEL_LayerPixelUDF()
                    ;
            }
        }
        #endregion MetaClass

    }

    /// <summary>
    /// Export Unit for Self Register Layer files
    /// </summary>
    public class Unit_GisLayerPLY
    {
        public static void SelfRegisterLayer()
        {
            // Registers DRAROVEL_LayerPLY under the ".ply" extension as a local 3D vector format,
            // using the PLY metaclass singleton as its factory.
            __Global.RegisterLayer(
                                  "DK-PLY", "PLY Polygon File Format" ,
                                  DRAROVEL_LayerPLY.MetaClass.Instance    ,
                                  ".ply"                              ,
                                  DRAROVEL_RegisteredLayerType.Vector3D   ,
                                  DRAROVEL_RegisteredFormatType.Local     ,
                                   1                                  ,
                                  true
            ); // DRAROVEL_RegisteredLayerType.Vector3D
        }
    }
}
//==================================== END =====================================
