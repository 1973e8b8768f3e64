/*
 * Keeps a working copy of each legend section's chart settings for the legend editor, one
 * DRAROVEL_ParamsChart per section in oParamsChart, in the parent's section order. The constructor
 * reads every section through readAll and SectionRead. SectionDelete and SectionMove mirror the
 * parent's section changes after their base calls, and Write copies each entry back while also
 * passing the section to the parent's renderer. RenderChart is different: it reads and writes the
 * renderer's chart setting directly, so it is not kept per section. The parent's SectionIndex is
 * the shared cursor for all per-section members, so it must be set before ParamsChart is read.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Legend Editor Controler: panel which manips Chart.
    /// </summary>
    public class DRAROVEL_ControlLegendFormMVC_Chart : DRAROVEL_ControlLegendFormMVC_Panel
    {
        /// <summary>
        /// Entry i is the edited chart copy for section i. Deletes and moves must keep this
        /// alignment.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_ParamsChart> oParamsChart ;
        internal DRAROVEL_ParamsChart fget_ParamsChart (
        )
        {
            DRAROVEL_ParamsChart
                result ;

            // Valid only while SectionIndex lies within the list, which holds after readAll has
            // read every section.
            result = oParamsChart[ oParent.SectionIndex];
            return result ;
        }

        internal string fget_RenderChart (
        )
        {
            string
                result ;

            // Goes straight to the parent's renderer and not through oParamsChart, so the value is
            // shared by all sections.
            result = oParent.Renderer.ParamsRender.Chart;
            return result ;
        }

        internal void fset_RenderChart (
            string  value
        )
        {
            // Takes effect on the renderer at once, without waiting for Write.
            oParent.Renderer.ParamsRender.Chart = value ;
        }

        #region Public
        /// <summary>
        /// Component constructor. For general description refer to Delphi documentation.
        /// </summary>
        /// <param name="_parent">
        /// parent panel
        /// </param>
        public DRAROVEL_ControlLegendFormMVC_Chart( DRAROVEL_ControlLegendFormMVC _parent )
            : base( _parent )
        {
            this.FHasPreview = true;

            // Created before readAll because each SectionRead appends an entry.
            oParamsChart = new LorlaRel.RTL.TObjectList<DRAROVEL_ParamsChart>() ;

            readAll() ;
        }
        #endregion Public

        #region Protected and/or Internal
        internal protected void readAll (
            )
        {
            int i ;

            // Walks sections 0 to SectionCount-1 and leaves SectionIndex on the last one. At step
            // i the list holds i entries, so the appended entry sits at index i. With zero
            // sections the list stays empty.
            for ( i = 0 ; i <= ( oParent.SectionCount - 1 ) ; i ++  )
            {
                oParent.SectionIndex = i ;
                SectionRead( false );
            }
        }
        #endregion Protected and/or Internal

        #region Public

        /// <inheritdoc/>
        public override void SectionRead(
            bool _blank
        )

        {
            DRAROVEL_ParamsSectionVector
                section ;

            base.SectionRead( _blank ) ;

            // Blank reads take the layer's Params; otherwise currentSection is used unless it is null or
            // restoringSection is set.
            if ( _blank )
                section = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;
            else
            if ( oParent.currentSection != null && oParent.restoringSection == false)
                section = oParent.currentSection as DRAROVEL_ParamsSectionVector ;
            else
                section = oParent.layer.Params as DRAROVEL_ParamsSectionVector ;

            // The append and the indexed Assign only meet when SectionIndex equals the old Count,
            // for example 4 after 4 entries. If the chosen Params is not a
            // DRAROVEL_ParamsSectionVector, section is null and section.Chart throws
            // NullReferenceException.
            oParamsChart.Add( new DRAROVEL_ParamsChart() );
            oParamsChart[ oParent.SectionIndex].Assign( section.Chart );
        }

        /// <inheritdoc/>
        public override void SectionDelete(
        )
        {
            base.SectionDelete() ;

            // Deletes at SectionIndex as left by base.SectionDelete, and later entries move down
            // by one.
            oParamsChart.Delete( oParent.SectionIndex ) ;
        }

        /// <inheritdoc/>
        public override void SectionMove(
            bool _up
        )
        {
            int
                new_idx ;

            base.SectionMove( _up ) ;

            // calculate new index
            if ( _up )
                new_idx = oParent.SectionIndex - 1 ;
            else
                new_idx = oParent.SectionIndex + 1 ;

            // Example: SectionIndex 1 moving down swaps entries 1 and 2, and moving up swaps 1 and
            // 0. SectionIndex is read after base.SectionMove.
            oParamsChart.Exchange( oParent.SectionIndex, new_idx  );
        }

        /// <inheritdoc/>
        public override void SectionWrite(
            DRAROVEL_ParamsSection _section
        )

        {
            DRAROVEL_ParamsSectionVector
                section ;

            section = _section as DRAROVEL_ParamsSectionVector ;
            // _section must be a DRAROVEL_ParamsSectionVector, or the as-cast gives null and this
            // line throws NullReferenceException.
            section.Chart.Assign( oParamsChart[ oParent.SectionIndex] );

            // Runs after the chart copy, so the renderer sees the section with its chart settings
            // already written.
            oParent.Renderer.SectionWrite(_section);
        }

        /// <inheritdoc/>
        public override void Write(
        )
        {
            int i ;

            base.Write() ;

            // Sets SectionIndex before each SectionWrite so that currentSection and the list entry
            // name the same section. Each pass also reaches the renderer's SectionWrite.
            for ( i = 0 ; i <= ( oParent.SectionCount - 1 ) ; i ++  )
            {
                oParent.SectionIndex = i ;
                SectionWrite( oParent.currentSection );
            }
        }

        /// <inheritdoc/>
        public override void PreparePreview(
            IGIS_Viewer _viewer
        )
        {
            DRAROVEL_LayerVector
                layer ;
            DRAROVEL_Shape
                shape ;


            // Clears the viewer, then adds a layer holding a single point at the origin and a
            // hidden 6 by 6 square around it.
            _viewer.Close() ;

            layer = new DRAROVEL_LayerVector() ;
            _viewer.Add( layer ) ;

            shape = layer.CreateShape( DRAROVEL_ShapeType.Point ) ;
            shape.Lock( DRAROVEL_Lock.Extent ) ;
            shape.AddPart() ;
            shape.AddPoint( __Global.GisPoint( 0.0, 0.0 ) );
            shape.Unlock() ;

            shape = layer.CreateShape( DRAROVEL_ShapeType.Polygon ) ;
            shape.Lock( DRAROVEL_Lock.Extent ) ;
            shape.AddPart() ;
            shape.AddPoint( __Global.GisPoint( -3.0, -3.0 ) );
            shape.AddPoint( __Global.GisPoint( -3.0,  3.0 ) );
            shape.AddPoint( __Global.GisPoint(  3.0,  3.0 ) );
            shape.AddPoint( __Global.GisPoint(  3.0, -3.0 ) );
            shape.AddPoint( __Global.GisPoint( -3.0, -3.0 ) );
            shape.Unlock() ;

            // Only the square is hidden, because shape was reassigned from the point to the
            // polygon.
            shape.IsHidden = true ;

            _viewer.FullExtent() ;
        }
        #endregion Public


        #region Properties

            /// <summary>
            /// Parameters.
            /// </summary>
            public DRAROVEL_ParamsChart ParamsChart
            {
                get
                {
                    return fget_ParamsChart()  ;
                }
            }


            /// <summary>
            /// Renderer settings.
            /// </summary>
            public string RenderChart
            {
                get
                {
                    return fget_RenderChart()  ;
                }
                set
                {
                    fset_RenderChart( value ); 
                }
            }
        #endregion Properties

        #region Public event triggers

            /// <summary>
            /// Style change notification.
            /// </summary>
            public void DoStyleChange()
            {
                // Style and renderer-size changes raise codes 1 and 2, and a general control
                // change raises 0.
                raiseCallback( 1 ) ;
            }

            /// <summary>
            /// Size change notification.
            /// </summary>
            public void DoSizeUseRenderer()
            {
                raiseCallback( 2 ) ;
            }

            /// <summary>
            /// Value 1 change notification.
            /// </summary>
            public void DoValue1Change()
            {
                // Each value trigger passes ten times its number, and the matching legend trigger
                // adds one. Value 3 gives 30 and its legend gives 31, up to 80 and 81 for value 8.
                // Listeners tell the changes apart only by this code.
                raiseCallback( 10 ) ;
            }

            /// <summary>
            /// Value 1 legend change notification.
            /// </summary>
            public void DoLegend1Change()
            {
                raiseCallback( 11 ) ;
            }

            /// <summary>
            /// Value 2 change notification.
            /// </summary>
            public void DoValue2Change()
            {
                raiseCallback( 20 ) ;
            }

            /// <summary>
            /// Value 2 legend change notification.
            /// </summary>
            public void DoLegend2Change()
            {
                raiseCallback( 21 ) ;
            }

            /// <summary>
            /// Value 3 change notification.
            /// </summary>
            public void DoValue3Change()
            {
                raiseCallback( 30 ) ;
            }

            /// <summary>
            /// Value 3 legend change notification.
            /// </summary>
            public void DoLegend3Change()
            {
                raiseCallback( 31 ) ;
            }

            /// <summary>
            /// Value 4 change notification.
            /// </summary>
            public void DoValue4Change()
            {
                raiseCallback( 40 ) ;
            }

            /// <summary>
            /// Value 4 legend change notification.
            /// </summary>
            public void DoLegend4Change()
            {
                raiseCallback( 41 ) ;
            }

            /// <summary>
            /// Value 5 change notification.
            /// </summary>
            public void DoValue5Change()
            {
                raiseCallback( 50 ) ;
            }

            /// <summary>
            /// Value 5 legend change notification.
            /// </summary>
            public void DoLegend5Change()
            {
                raiseCallback( 51 ) ;
            }

            /// <summary>
            /// Value 6 change notification.
            /// </summary>
            public void DoValue6Change()
            {
                raiseCallback( 60 ) ;
            }

            /// <summary>
            /// Value 6 legend change notification.
            /// </summary>
            public void DoLegend6Change()
            {
                raiseCallback( 61 ) ;
            }

            /// <summary>
            /// Value 7 change notification.
            /// </summary>
            public void DoValue7Change()
            {
                raiseCallback( 70 ) ;
            }

            /// <summary>
            /// Value 7 legend change notification.
            /// </summary>
            public void DoLegend7Change()
            {
                raiseCallback( 71 ) ;
            }

            /// <summary>
            /// Value 8 change notification.
            /// </summary>
            public void DoValue8Change()
            {
                raiseCallback( 80 ) ;
            }

            /// <summary>
            /// Value 8 legend change notification.
            /// </summary>
            public void DoLegend8Change()
            {
                raiseCallback( 81 ) ;
            }

            /// <summary>
            /// UI - do change notification.
            /// </summary>
            public void DoControlChange()
            {
                raiseCallback( 0 ) ;
            }
        #endregion Public event triggers
    }
}
