using LorlaRel.RENNORIX;
using System;
using System.Drawing;
using System.IO;
#if !MONOTOUCH
using System.IO.Compression;
#endif
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FileAttributes = System.IO.FileAttributes;
#if WPF
using System.Windows;
using System.Windows.Shell;
#endif
using Microsoft.Win32;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_ControlLegendFormMVC_Panel
    {
        protected internal DRAROVEL_ControlLegendFormMVC       oParent  ;
        protected internal bool                            FHasPreview  ;
        protected internal DRAROVEL_ControlLegendCallbackEvent FCallback  ;

        protected internal void raiseCallback(
           int _code
        )
        {
            if( FCallback != null ) FCallback( this, new DRAROVEL_ControlLegendCallbackEventArgs( _code ) ) ;
        }



        public DRAROVEL_ControlLegendFormMVC_Panel( DRAROVEL_ControlLegendFormMVC _parent ) {
            oParent = _parent ;
        }

        public virtual void SectionRead(
            bool _blank
        ) {
        }

        public virtual void SectionDelete(
        ) {
        }

        public virtual void SectionMove(
            bool _up
        ) {
        }

        public virtual void SectionWrite(
            DRAROVEL_ParamsSection _section
        ) {
        }

        public virtual void Write(
        ) {
        }

        public virtual void PreparePreview(
            IGIS_Viewer _viewer
        ) {
        }

        public bool HasPreview
        {
            get { return FHasPreview ; }
        }

        public DRAROVEL_ControlLegendCallbackEvent Callback
        {
            get { return FCallback ; }
            set { FCallback = value ; }
        }

    }




    public class DRAROVEL_ControlLegendFormMVC_General : DRAROVEL_ControlLegendFormMVC_Panel {

        #region model
        internal string                FCaption                 ;
        internal DRAROVEL_CSCoordinateSystem FCS                      ;
        internal bool                  FBasemap                 ;
        internal bool                  FCachedPaint             ;
        internal bool                  FIgnoreShapeParams       ;
        internal bool                  FMultipassRendering      ;
        internal int                   FTransparency            ;
        internal int                   FAddition                ;
        internal string                FComments                ;
        internal string                FScope                   ;
        internal int                   FCodePage                ;
        internal float                 FHeightMin               ;
        internal float                 FHeightMax               ;
        internal int                   FInterpretation          ;
        internal bool                  FUseConfig               ;
        internal string                FAggregationMethod       ;
        internal string                FAggregationRadius       ;
        internal int                   FAggregationThreshold    ;

        internal string fget_Path(
        ) {
            return oParent.Layer.Path ;
        }

        internal string fget_Name(
        ) {
            return oParent.Layer.Name ;
        }

        internal string fget_Caption(
        ) {
            return FCaption ;
        }

        internal void fset_Caption(
            string cpt
        ) {
            FCaption = cpt ;
        }

        internal DRAROVEL_CSCoordinateSystem fget_CS(
        ) {
           return FCS ;
        }

        internal void fset_CS (
            DRAROVEL_CSCoordinateSystem cs
        ) {
            FCS = cs ;
        }

        internal bool fget_Basemap(
        ) {
            return FBasemap ;
        }

        internal void fset_Basemap(
            bool ba
        ) {
            FBasemap = ba ;
        }

        internal bool fget_CachedPaint(
        ) {
           return FCachedPaint ;
        }

        internal void fset_CachedPaint(
            bool ch
        ) {
            FCachedPaint = ch ;
        }

        internal bool fget_IgnoreShapeParams(
        ) {
            return FIgnoreShapeParams ;
        }

        internal void fset_IgnoreShapeParams(
            bool igs
        ) {
            FIgnoreShapeParams = igs ;
        }

        internal bool fget_MultipassRendering(
        ) {
           return FMultipassRendering ;
        }

        internal void fset_MultipassRendering(
            bool mtr
        ) {
            FMultipassRendering = mtr ;
        }

        internal int fget_Transparency(
        ) {
           return FTransparency ;
        }

        internal void fset_Transparency(
            int tr
        ) {
            FTransparency = tr ;
        }

        internal int fget_Addition(
        ) {
            return FAddition ;
        }

        internal void fset_Addition(
            int addd
        ) {
            FAddition = addd ;
        }

        internal string fget_FileInformation(
        ) {
            return buildFileInformation( ) ;
        }

        internal string buildFileInformation(
        ) {
            DRAROVEL_Layer lv = oParent.Layer;
            DRAROVEL_Extent3D ext ;
            if( lv is DRAROVEL_LayerVector ) {
                ext = lv.Extent3D ;
            }
            else {               
                ext = __Global.GisExtent3DFrom2D( lv.Extent ) ;
            }
            bool IsValidZ = !(( ext.ZMin == 0 && ext.ZMax == 0 ) ||
                   ( ext.ZMin == 1 && ext.ZMax == -1 ) );            
            string result = lv.FileInfo ;
            var someText = new StringBuilder( ) ;
            try {
                someText.AppendLine( ) ;
                someText.AppendLine( ) ;
                someText.Append( "Extent : " ) ;
                someText.AppendLine( ) ;
                someText.Append( "  XMin : " + LorlaRel.RTL.__Global.DotFloatToStr( ext.XMin )) ;
                someText.AppendLine( ) ;
                someText.Append( "  YMin : " + LorlaRel.RTL.__Global.DotFloatToStr( ext.YMin )) ;
                someText.AppendLine( );
                if( IsValidZ ) {
                   someText.Append( "  ZMin : " + LorlaRel.RTL.__Global.DotFloatToStr( ext.ZMin ) ) ;
                   someText.AppendLine( ) ;
                }
                someText.Append( "  XMax : " + LorlaRel.RTL.__Global.DotFloatToStr( ext.XMax ) ) ;
                someText.AppendLine( ) ;
                someText.Append( "  YMax : " + LorlaRel.RTL.__Global.DotFloatToStr( ext.YMax ) ) ;
                someText.AppendLine( ) ;
                if( IsValidZ ) {
                   someText.Append( "  ZMax : " + LorlaRel.RTL.__Global.DotFloatToStr( ext.ZMax ) ) ;
                   someText.AppendLine( ) ;
                }
                if( lv is DRAROVEL_LayerVector ) {
                    DRAROVEL_LayerVector llv = (DRAROVEL_LayerVector)lv;

                    someText.AppendLine( ) ;
                    someText.Append( "Default shape type : " );
                    switch( llv.DefaultShapeType ) {
                        case DRAROVEL_ShapeType.Point: someText.Append( "Point"); break;
                        case DRAROVEL_ShapeType.MultiPoint: someText.Append( "MultiPoint"); break;
                        case DRAROVEL_ShapeType.Arc: someText.Append( "Line"); break;
                        case DRAROVEL_ShapeType.Polygon: someText.Append( "Polygon"); break;
                        case DRAROVEL_ShapeType.MultiPatch: someText.Append( "MultiPatch"); break;
                        case DRAROVEL_ShapeType.Complex: someText.Append( "Complex"); break;
                        default: someText.Append( "Unknown"); break;
                    }
                    someText.AppendLine( ) ;
                    someText.Append( "Supported shapes : " );
                    if( 0 != ( (int)DRAROVEL_ShapeType.Point & (int)llv.SupportedShapesAll ) ) someText.Append( "Point " ) ;
                    if( 0 != ( (int)DRAROVEL_ShapeType.MultiPoint & (int)llv.SupportedShapesAll ) ) someText.Append( "MultiPoint " ) ;
                    if( 0 != ( (int)DRAROVEL_ShapeType.Arc & (int)llv.SupportedShapesAll ) ) someText.Append( "Line " ) ;
                    if( 0 != ( (int)DRAROVEL_ShapeType.Polygon & (int)llv.SupportedShapesAll ) ) someText.Append( "Polygon " ) ;
                    if( 0 != ( (int)DRAROVEL_ShapeType.MultiPatch & (int)llv.SupportedShapesAll ) ) someText.Append( "MultiPatch " ) ;
                    if( 0 != ( (int)DRAROVEL_ShapeType.Complex & (int)llv.SupportedShapesAll ) ) someText.Append( "Complex" ) ;
                    someText.AppendLine( ) ;
                    someText.Append( "Default dimension : " );
                    switch( llv.DefaultDimension ) {
                        case DRAROVEL_DimensionType.Unknown: someText.Append( "Unknown"); break;
                        case DRAROVEL_DimensionType.XY: someText.Append( "XY"); break;
                        case DRAROVEL_DimensionType.XYZ: someText.Append( "XYZ"); break;
                        case DRAROVEL_DimensionType.XYZM: someText.Append( "XYZM"); break;
                        case DRAROVEL_DimensionType.XYM: someText.Append( "XYM"); break;
                    }
                    someText.AppendLine( ) ;
                    someText.Append( "Supported dimension : " );
                    if( 0 != ( (int)DRAROVEL_DimensionType.XY & (int)llv.SupportedDimensions ) ) someText.Append( "XY " ) ;
                    if( 0 != ( (int)DRAROVEL_DimensionType.XYZ & (int)llv.SupportedDimensions ) ) someText.Append( "XYZ " ) ;
                    if( 0 != ( (int)DRAROVEL_DimensionType.XYM & (int)llv.SupportedDimensions ) ) someText.Append( "XYM " ) ;
                    if( 0 != ( (int)DRAROVEL_DimensionType.XYZM & (int)llv.SupportedDimensions ) ) someText.Append( "XYZM" ) ;
                }
                if( lv is DRAROVEL_LayerPixel ) {
                    DRAROVEL_LayerPixel lp = (DRAROVEL_LayerPixel)lv;
                    someText.AppendLine( ) ;
                    someText.Append( "Width : " ) ;
                    someText.Append( LorlaRel.RTL.__Global.IntToStr( lp.BitWidth ) ) ;
                    someText.AppendLine( ) ;
                    someText.Append( "Height : " ) ;
                    someText.Append( LorlaRel.RTL.__Global.IntToStr( lp.BitHeight ) ) ;
                    someText.AppendLine( ) ;
                    someText.Append( "Bands Count : " ) ;
                    someText.Append( LorlaRel.RTL.__Global.IntToStr( lp.BandsCount ) ) ;
                    if(( lp.BitWidth != 0 ) && ( lp.BitHeight != 0 )) {
                        double psx = (lp.Extent.XMax-lp.Extent.XMin)/(lp.BitWidth);
                        double psy = (lp.Extent.YMax-lp.Extent.YMin)/(lp.BitHeight);
                        someText.AppendLine( );
                        someText.Append( LorlaRel.RTL.__Global.Format("Pixel Size : %s x %s", 
                                                new Object[]{LorlaRel.RTL.__Global.DotFloatToStrPrec(psx,3),LorlaRel.RTL.__Global.DotFloatToStrPrec(psy,3)}) ) ;
                    }
                    if( lp.IsGrid()) {
                        someText.AppendLine( ) ;
                        someText.Append( "NoData value : " ) ;
                        someText.Append( LorlaRel.RTL.__Global.DotFloatToStr( lp.Params.Pixel.GridNoValue ) ) ;
                        someText.AppendLine( ) ;
                        someText.Append( "Min height : " ) ;
                        someText.Append( LorlaRel.RTL.__Global.DotFloatToStr( (float)lp.MinHeight )) ;
                        someText.AppendLine( ) ;
                        someText.Append( "Max height : " ) ;
                        someText.Append( LorlaRel.RTL.__Global.DotFloatToStr( (float)lp.MaxHeight )) ;
                    }
                }
                result = result + someText.ToString( ) ;
            }
            finally {
                object obj = someText ;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                someText = (StringBuilder)obj ;
            }
            return result ;
        }

        internal string fget_Comments(
        ) {
           return FComments ;
        }

        internal void fset_Comments(
            string cm
        ) {
            FComments = cm ;
        }

        internal string fget_Scope(
        ) {
            return FScope ;
        }

        internal void fset_Scope(
            string sc
        ) {
            FScope = sc ;
        }

        internal int fget_CodePage(
        ) {
            return FCodePage ;
        }

        internal void fset_CodePage(
            int cp
        ) {
            FCodePage = cp ;
        }

        internal float fget_HeightMin(
        ) {
            return FHeightMin ;
        }

        internal void fset_HeightMin(
            float mn
        ) {
            FHeightMin = mn ;
        }

        internal float fget_HeightMax(
        ) {
            return FHeightMax ;
        }

        internal void fset_HeightMax(
            float mx
        ) {
            FHeightMax = mx ;
        }

        internal int fget_Interpretation(
        ) {
            return FInterpretation ;
        }

        internal void fset_Interpretation(
            int iw
        ) {
            FInterpretation = iw ;
        }

        internal bool fget_UseConfig(
        ) {
            return FUseConfig ;
        }

        internal void fset_UseConfig(
            bool usec
        ) {
            FUseConfig = usec ;
        }

        internal string fget_AggregationMethod(
        ) {
           return FAggregationMethod ;
        }

        internal void fset_AggregationMethod(
            string am
        ) {
            FAggregationMethod = am ;
        }

        internal string fget_AggregationRadius(
        ) {
            return FAggregationRadius ;
        }

        internal void fset_AggregationRadius(
            string aradius
        ) {
            FAggregationRadius = aradius ;
        }

        internal int fget_AggregationThreshold(
        ) {
            return FAggregationThreshold ;
        }

        internal void fset_AggregationThreshold(
            int anthres
        ) {
            FAggregationThreshold = anthres ;
        }

        #endregion

        public DRAROVEL_ControlLegendFormMVC_General( DRAROVEL_ControlLegendFormMVC _parent ) :base(_parent) {
            FHasPreview = false ;
            readAll( ) ;
        }

        protected internal void readAll (
        ) {
           FCaption = oParent.Layer.Caption ;
           FCS = oParent.Layer.CS ;
           FBasemap = oParent.Layer.Basemap ;
           FCachedPaint = oParent.Layer.CachedPaint ;
           if(oParent.Layer is DRAROVEL_LayerVector) {
               FIgnoreShapeParams = ((DRAROVEL_LayerVector)oParent.Layer).IgnoreShapeParams;
           }
           if(oParent.Layer is DRAROVEL_LayerVector) {
               FMultipassRendering = ((DRAROVEL_LayerVector)oParent.Layer).MultipassRendering;
           }
           FTransparency = oParent.Layer.Transparency ;
           FAddition = oParent.Layer.Addition ;
           FComments = oParent.Layer.Comments ;
           FCodePage = oParent.Layer.CodePage ;
           if(oParent.Layer is DRAROVEL_LayerVector) {
               DRAROVEL_LayerVector lv = (DRAROVEL_LayerVector)oParent.Layer;
               FScope = lv.Scope ;
               DRAROVEL_DynamicAggregatorAbstract lvd = lv.DynamicAggregator ;
               if( lvd != null  ) {
                  FAggregationMethod = lvd.Name ;
                  FAggregationRadius = lvd.RadiusAsText ;
                  FAggregationThreshold = lvd.Threshold ;
               } else {
                  FAggregationMethod = __Global._rsrc( __Global.GIS_RS_LEGEND_PRM_OFF );
                  FAggregationRadius = "SIZE:0m" ;
                  FAggregationThreshold = 0 ;
               }
           }
           else if(oParent.Layer is DRAROVEL_LayerPixel) {
               FHeightMin = ((DRAROVEL_LayerPixel)oParent.Layer).MinHeight;
               FHeightMax = ((DRAROVEL_LayerPixel)oParent.Layer).MaxHeight;
               switch( ((DRAROVEL_LayerPixel)oParent.Layer).Interpretation ) {
                   case DRAROVEL_LayerPixelInterpretation.Default : FInterpretation = 0; break;
                   case DRAROVEL_LayerPixelInterpretation.Pixel : FInterpretation = 1; break;
                   case DRAROVEL_LayerPixelInterpretation.Grid : FInterpretation = 2; break;
               }
           }
           FUseConfig = oParent.Layer.UseConfig ;
        }

        public override void  SectionRead(
            bool _blank
        ) {
            base.SectionRead(_blank);
        }

        public override void  SectionDelete(
        ) {
            base.SectionDelete();
        }

        public override void  SectionMove(
            bool _up
        ) {
            base.SectionMove(_up);
        }

        public override void  Write(
        ) {
            base.Write();
                oParent.Layer.Caption = FCaption;
                oParent.Layer.CS = FCS;
                oParent.Layer.Basemap = FBasemap;
                oParent.Layer.CachedPaint = FCachedPaint;
                if( oParent.Layer is DRAROVEL_LayerVector) {
                    ((DRAROVEL_LayerVector)oParent.Layer).IgnoreShapeParams = FIgnoreShapeParams;
                }
                if(oParent.Layer is DRAROVEL_LayerVector) {
                    ((DRAROVEL_LayerVector)oParent.Layer).MultipassRendering = FMultipassRendering;
                }
                oParent.Layer.Transparency = FTransparency;
                oParent.Layer.Addition = FAddition;
                oParent.Layer.Comments = FComments;
                oParent.Layer.CodePage = FCodePage;
                if(oParent.Layer is DRAROVEL_LayerVector) {
                    DRAROVEL_LayerVector lv = (DRAROVEL_LayerVector)oParent.Layer;
                    lv.Scope = FScope;
                    bool lAssign = true;
                    if( lv.DynamicAggregator != null ) {
                        if( lv.DynamicAggregator.Name == FAggregationMethod ) {
                            lAssign = false;
                        }
                    }
                    if( lAssign ) {
                        lv.DynamicAggregator =
                          DRAROVEL_DynamicAggregatorFactory.CreateInstance( FAggregationMethod, lv );
                    }
                    if( lv.DynamicAggregator != null ) {
                        lv.DynamicAggregator.RadiusAsText = FAggregationRadius;
                        lv.DynamicAggregator.Threshold = FAggregationThreshold;
                    }
                }
                else if(oParent.Layer is DRAROVEL_LayerPixel) {
                    ((DRAROVEL_LayerPixel)oParent.Layer).MinHeight = FHeightMin;
                    ((DRAROVEL_LayerPixel)oParent.Layer).MaxHeight = FHeightMax;
                    switch( FInterpretation ) {
                        case 0 : ((DRAROVEL_LayerPixel)oParent.Layer).Interpretation = DRAROVEL_LayerPixelInterpretation.Default; break;
                        case 1 : ((DRAROVEL_LayerPixel)oParent.Layer).Interpretation = DRAROVEL_LayerPixelInterpretation.Pixel; break;
                        case 2 : ((DRAROVEL_LayerPixel)oParent.Layer).Interpretation = DRAROVEL_LayerPixelInterpretation.Grid; break;
                    }
                }
                oParent.Layer.UseConfig = FUseConfig;
        }

        public void Read()
        {
            readAll( ) ;
        }

        public  string Path {
            get {
                return fget_Path();
            }
        }

        public  string Name {
            get {
                return fget_Name();
            }
        }

        public  string Caption{
            get {
                return fget_Caption( ) ;
            }
            set {
                fset_Caption( value ) ;
            }
        }

        public  DRAROVEL_CSCoordinateSystem CS{
            get {
                return fget_CS();
            }
            set {
                fset_CS( value ) ;
            }
        }

        public  bool Basemap{
            get {
                return fget_Basemap();
            }
            set {
                fset_Basemap( value ) ;
            }
        }

        public  bool CachedPaint{
            get {
                return fget_CachedPaint();
            }
            set {
                fset_CachedPaint( value ) ;
            }
        }

        public  bool IgnoreShapeParams{
            get {
                return fget_IgnoreShapeParams();
            }
            set {
                fset_IgnoreShapeParams( value ) ;
            }
        }

        public  bool MultipassRendering{
            get {
                return fget_MultipassRendering();
            }
            set {
                fset_MultipassRendering( value ) ;
            }
        }

        public  int Transparency{
            get {
                return fget_Transparency();
            }
            set {
                fset_Transparency( value ) ;
            }
        }

        public  int Addition{
            get {
                return fget_Addition();
            }
            set {
                fset_Addition( value ) ;
            }
        }

        public  string FileInformation{
            get {
                return fget_FileInformation();
            }
        }

        public  string Comments{
            get {
                return fget_Comments();
            }
            set {
                fset_Comments( value ) ;
            }
        }

        public  string Scope{
            get {
                return fget_Scope();
            }
            set {
                fset_Scope( value ) ;
            }
        }

        public  int CodePage{
            get {
                return fget_CodePage();
            }
            set {
                fset_CodePage( value ) ;
            }
        }

        public  float HeightMin{
            get {
                return fget_HeightMin();
            }
            set {
                fset_HeightMin( value ) ;
            }
        }

        public  float HeightMax{
            get {
                return fget_HeightMax();
            }
            set {
                fset_HeightMax( value ) ;
            }
        }

        public  int Interpretation{
            get {
                return fget_Interpretation();
            }
            set {
                fset_Interpretation( value ) ;
            }
        }

        public  bool UseConfig{
            get {
                return fget_UseConfig();
            }
            set {
                fset_UseConfig( value ) ;
            }
        }

        public  string AggregationMethod{
            get {
                return fget_AggregationMethod();
            }
            set {
                fset_AggregationMethod( value ) ;
            }
        }

        public  string AggregationRadius{
            get {
                return fget_AggregationRadius();
            }
            set {
                fset_AggregationRadius( value ) ;
            }
        }

        public  int AggregationThreshold{
            get {
                return fget_AggregationThreshold();
            }
            set {
                fset_AggregationThreshold( value ) ;
            }
        }

        public void DoCSClick(){
            raiseCallback( 1 ) ;
        }

        public void DoControlChange(){
            raiseCallback( 2 ) ;
        }

        public void DoAggregateChange(){
            raiseCallback( 3 ) ;
        }


    }







}
