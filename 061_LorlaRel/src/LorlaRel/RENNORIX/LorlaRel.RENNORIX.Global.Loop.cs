    using global::System;
    using global::System.IO;
    using global::System.Text;
    using global::System.Globalization;
    using global::System.Collections.Generic;
    using global::System.Collections.Concurrent;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

        internal static  DRAROVEL_LabelsArea defaultLabelsArea ;

        /// <summary>
        /// Builds the text form of an integer size. A non-empty text takes priority, then a field
        /// binding ("FIELD:…"), then the renderer sentinel, and last a literal "SIZE:…". The field
        /// branch is tested before the sentinel, so a bound field always wins over
        /// `GIS_RENDER_SIZE`.
        /// </summary>
        internal static   String   ConstructParamSize(
            String text ,
            int size ,
            DRAROVEL_ParamsField field
        ) {
            __Global.Pc frame = new __Global.Pc() ;
            frame._field = field ;
            frame._size = size ;
            String result = null;
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( text ) ) {
                    result = text ;
                }
                else
                    if ( ( frame._field != null ) && !LorlaRel.RTL.__Global.IsStringEmpty( frame._field.Field ) ) {
                        result = "FIELD:" + frame._field.Field + ":" + FieldToText(ref frame) ;
                    }
                    else
                        if ( frame._size == GIS_RENDER_SIZE ) {
                            // `GIS_RENDER_SIZE` is a sentinel, not a real size. It is written as
                            // the bare word "RENDERER", with no value part.
                            result = GIS_PARAMTXT_TYPE_RENDERER ;
                        }
                        else {
                            result = "SIZE:" + SizeToText(ref frame) ;
                        }
                return result ;

        }


        /// <summary>
        /// Parses text of the form "TYPE:value[:value2]". Empty text or "nil" leaves both size and
        /// field untouched. An unknown TYPE calls Abort, and the finally block still copies the
        /// frame's field back to the caller.
        /// </summary>
        internal static void ParseParamSize(
            DRAROVEL_ParamsAbstract parent ,
            String text ,
            ref int size ,
            ref DRAROVEL_ParamsField field
        ) {
            __Global.ParamSizeParseState frame = new __Global.ParamSizeParseState() ;
            frame._field = field ;
            frame._parent = parent ;
            try {
                if ( LorlaRel.RTL.__Global.IsStringEmpty( text ) ||
                     ( text == GIS_PARAM_NIL ) ) {
                    return ;
                }
                {
                    DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
                    try {
                        // The text is split on ':'. Missing parts become empty strings so later
                        // code never has to check the token count. For example, "SIZE:10" gives
                        // stype "SIZE", sval1 "10" and sval2 "".
                        tkn.Execute( text , new char[] { ':' } ) ;
                        if ( tkn.Result.Count > 0 ) {
                            frame.stype = tkn.Result[ 0 ] ;
                        }
                        else {
                            frame.stype = "" ;
                        }
                        if ( tkn.Result.Count > 1 ) {
                            frame.sval1 = tkn.Result[ 1 ] ;
                        }
                        else {
                            frame.sval1 = "" ;
                        }
                        if ( tkn.Result.Count > 2 ) {
                            frame.sval2 = tkn.Result[ 2 ] ;
                        }
                        else {
                            frame.sval2 = "" ;
                        }
                    }
                    finally {
                        object __o = tkn;
                        LorlaRel.RTL.__Global.FreeObject(ref __o);
                        tkn = (DRAROVEL_Tokenizer)__o ;
                    }
                }
                if ( IsType(ref frame, GIS_PARAMTXT_TYPE_SIZE ) ) {
                    size = ParseSize(ref frame, frame.sval1) ;
                    // A literal size replaces any field binding. The old field object is freed and
                    // the reference returned through `field` is whatever FreeObject leaves behind.
                    object __o = frame._field;
                    LorlaRel.RTL.__Global.FreeObject(ref __o);
                    frame._field = (DRAROVEL_ParamsField)__o ;
                }
                else
                    if ( IsType(ref frame, GIS_PARAMTXT_TYPE_RENDERER ) ) {
                        // "RENDERER" sets the sentinel size and frees the field, the same way the
                        // SIZE branch does.
                        size = GIS_RENDER_SIZE ;
                        object __o = frame._field;
                        LorlaRel.RTL.__Global.FreeObject(ref __o);
                        frame._field = (DRAROVEL_ParamsField)__o ;
                    }
                    else
                        if ( IsType(ref frame, GIS_PARAMTXT_TYPE_FIELD ) ) {
                            ApplySizeField(ref frame) ;
                        }
                        else {
                            LorlaRel.RTL.__Global.Abort() ;
                        }
            }
			finally
			{
				// This runs on every exit path, including the early return and Abort, so the
				// caller's field always matches the frame's copy.
				field = frame._field ;
			}
        }

        /// <summary>
        /// This is a wrapper for callers that want only the size. Any field object created while
        /// parsing is freed here rather than returned.
        /// </summary>
        internal static void ParseParamSizeOnly(
            DRAROVEL_ParamsAbstract parent ,
            String text ,
            ref int size
        ) {
            DRAROVEL_ParamsField field = null ;
            try {
                ParseParamSize( parent , text , ref size , ref field ) ;
            }
            finally {
                {
                    object __o = field;
                    LorlaRel.RTL.__Global.FreeObject(ref __o);
                    field = (DRAROVEL_ParamsField)__o ;
                }
            }
        }



        /// <summary>
        /// This is the floating-point version of ConstructParamSize. It has no renderer sentinel,
        /// and the field form always writes the field name followed by a second part after ':'.
        /// </summary>
        internal static   String   ConstructParamFloatSize(
            String text ,
            double size ,
            DRAROVEL_ParamsField field
        ) {
            __Global.ParamFloatSizeConstructState frame = new __Global.ParamFloatSizeConstructState() ;
            frame._field = field ;
            frame._size = size ;
            String result = null;
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( text ) ) {
                    result = text ;
                }
                else
                    if ( ( frame._field != null ) && !LorlaRel.RTL.__Global.IsStringEmpty( frame._field.Field ) ) {
                        result = "FIELD:" + frame._field.Field + ":" +
                                 FieldToMeterText(ref frame)
                                ;
                    }
                    else {
                        result = "SIZE:" + SizeToMeterText(ref frame) ;
                    }
                return result ;

        }

        /// <summary>
        /// This is the floating-point version of ParseParamSize. It accepts only SIZE and FIELD.
        /// "RENDERER" is not recognised here and ends in Abort.
        /// </summary>
        internal static void ParseParamFloatSize(
            DRAROVEL_ParamsAbstract parent ,
            String text ,
            ref double size ,
            ref DRAROVEL_ParamsField field
        ) {
            __Global.ParamFloatSizeParseState frame = new __Global.ParamFloatSizeParseState() ;
            frame._field = field ;
            frame._parent = parent ;
            try {
                if ( LorlaRel.RTL.__Global.IsStringEmpty( text ) ||
                     ( text == GIS_PARAM_NIL ) ) {
                    return ;
                }
                {
                    DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
                    try {
                        tkn.Execute( text , new char[] { ':' } ) ;
                        if ( tkn.Result.Count > 0 ) {
                            frame.stype = tkn.Result[ 0 ] ;
                        }
                        else {
                            frame.stype = "" ;
                        }
                        if ( tkn.Result.Count > 1 ) {
                            frame.sval1 = tkn.Result[ 1 ] ;
                        }
                        else {
                            frame.sval1 = "" ;
                        }
                        if ( tkn.Result.Count > 2 ) {
                            frame.sval2 = tkn.Result[ 2 ] ;
                        }
                        else {
                            frame.sval2 = "" ;
                        }
                    }
                    finally {
                        object __o = tkn;
                        LorlaRel.RTL.__Global.FreeObject(ref __o);
                        tkn = (DRAROVEL_Tokenizer)__o ;
                    }
                }
                if ( IsType(ref frame, GIS_PARAMTXT_TYPE_SIZE ) ) {
                    size = ParseDistance(ref frame, frame.sval1) ;
                    object __o = frame._field;
                    LorlaRel.RTL.__Global.FreeObject(ref __o);
                    frame._field = (DRAROVEL_ParamsField)__o ;
                }
                else
                    if ( IsType(ref frame, GIS_PARAMTXT_TYPE_FIELD ) ) {
                        ApplyDistanceField(ref frame) ;
                    }
                    else {
                        LorlaRel.RTL.__Global.Abort() ;
                    }
            }
			finally
			{
				field = frame._field ;
			}
        }



        /// <summary>
        /// The field form always has the shape "FIELD:&lt;name&gt;:&lt;factor&gt; rad". The factor
        /// is written with a dot decimal separator, so the text does not depend on the current
        /// culture.
        /// </summary>
        internal static   String   ConstructParamAngle(
            double value ,
            String text ,
            DRAROVEL_ParamsField field
        ) {
            __Global.H6 frame = new __Global.H6() ;
            frame._value = value ;
            String result = null;
                if ( !LorlaRel.RTL.__Global.IsStringEmpty( text ) ) {
                    result = text ;
                }
                else
                    if ( ( field != null ) && !LorlaRel.RTL.__Global.IsStringEmpty( field.Field ) ) {
                        result = "FIELD:" + field.Field + ":" + LorlaRel.RTL.__Global.DotFloatToStr( (double)(field.Factor) ) + " " + GIS_PARAMTXT_ROTATION_RAD ;
                    }
                    else {
                        result = "ANGLE:" + RotationToText(ref frame) ;
                    }
                return result ;

        }

        /// <summary>
        /// Unlike the size parsers, only "nil" returns early. Empty or null text goes on to the
        /// tokenizer.
        /// </summary>
        internal static void ParseParamAngle(
            DRAROVEL_ParamsAbstract parent ,
            String text ,
            ref double value ,
            ref DRAROVEL_ParamsField field
        ) {
            __Global.Xk frame = new __Global.Xk() ;
            frame._field = field ;
            frame._parent = parent ;
            try {
                if ( text == GIS_PARAM_NIL ) {
                    return ;
                }
                {
                    DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
                    try {
                        tkn.Execute( text , new char[] { ':' } ) ;
                        if ( tkn.Result.Count > 0 ) {
                            frame.stype = tkn.Result[ 0 ] ;
                        }
                        else {
                            frame.stype = "" ;
                        }
                        if ( tkn.Result.Count > 1 ) {
                            frame.sval1 = tkn.Result[ 1 ] ;
                        }
                        else {
                            frame.sval1 = "" ;
                        }
                        if ( tkn.Result.Count > 2 ) {
                            frame.sval2 = tkn.Result[ 2 ] ;
                        }
                        else {
                            frame.sval2 = "" ;
                        }
                    }
                    finally {
                        object __o = tkn;
                        LorlaRel.RTL.__Global.FreeObject(ref __o);
                        tkn = (DRAROVEL_Tokenizer)__o ;
                    }
                }
                if ( IsType(ref frame, GIS_PARAMTXT_TYPE_ANGLE ) ) {
                    // Any exception while reading the angle value is swallowed. In that case value
                    // keeps its earlier content and the field is not freed.
                    try {
                        value = ParseRotation(ref frame, frame.sval1) ;
                        object __o = frame._field;
                        LorlaRel.RTL.__Global.FreeObject(ref __o);
                        frame._field = (DRAROVEL_ParamsField)__o ;
                    }
                    catch( System.Exception ) {
                    }
                }
                else
                    if ( IsType(ref frame, GIS_PARAMTXT_TYPE_FIELD ) ) {
                        ApplyRotationField(ref frame) ;
                    }
                    else {
                        LorlaRel.RTL.__Global.Abort() ;
                    }
            }
			finally
			{
				field = frame._field ;
			}
        }

        internal static void ParseParamAngleOnly(
            DRAROVEL_ParamsAbstract parent ,
            String text ,
            ref double value
        ) {
            DRAROVEL_ParamsField field = null ;
            try {
                ParseParamAngle( parent , text , ref value , ref field ) ;
            }
            finally {
                {
                    object __o = field;
                    LorlaRel.RTL.__Global.FreeObject(ref __o);
                    field = (DRAROVEL_ParamsField)__o ;
                }
            }
        }



        /// <summary>
        /// Returns true only when a field name is set, the shape is present, and the value read is
        /// neither Empty nor Null. Any exception from the lookup counts as "no value" and gives
        /// false.
        /// </summary>
        internal static   bool   GetShapeFieldValue(
            object shape ,
            DRAROVEL_ParamsField field ,
            ref object value
        ) {
            bool result = false;
                if ( ( field != null ) && !LorlaRel.RTL.__Global.IsStringEmpty( field.Field ) && ( shape != null ) ) {
                    try {
                        // `as` gives null for any object that is not a DRAROVEL_Shape. The call that
                        // follows then throws, and the catch turns that into a false result.
                        value = (shape as DRAROVEL_Shape).GetFieldEx( field.Field ) ;
                        if ( !LorlaRel.RTL.__Global.VarIsEmpty( value ) && !LorlaRel.RTL.__Global.VarIsNull( value ) ) {
                            result = true ;
                        }
                    }
                    catch( System.Exception ) {
                        // noop
                    }
                }
                return result ;

        }

        internal static   int    GetFieldSize(
            object shape ,
            int defaultValue ,
            DRAROVEL_ParamsField field
        ) {
            object obj        = null ;
            double num        = 0 ;
            int    result     = defaultValue  ;
            if ( GetShapeFieldValue( shape , field , ref obj ) ) {
                try {
                    // The attribute is converted to text and then parsed with a dot decimal
                    // separator before being scaled by Factor. For example, the value "2.5" with
                    // Factor 4 gives 10.
                    num = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(obj) ) * field.Factor;
                    // Scalable values are stored with an offset of 1000000000. For example, the
                    // value 1000000012 with Factor 1 gives 12.
                    if ( field.Scalable ) {
                        num = num - 1000000000;
                    }
                    result = (int)(LorlaRel.RTL.__Global.RoundS(num));
                }
                catch( System.Exception ) {
                    result = 0 ;
                }
            }
            return result ;

        }

        internal static   double GetFieldFloat(
            object shape ,
            double defaultValue ,
            DRAROVEL_ParamsField field
        ) {
            object obj        = null ;
            double result     = defaultValue  ;
            if ( GetShapeFieldValue( shape , field , ref obj ) ) {
                try {
                    result = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(obj) ) * field.Factor;
                }
                catch( System.Exception ) {
                    result = 0d ;
                }
            }
            return result ;

        }

        internal static   double GetFieldAngle(
            object shape ,
            double defaultValue ,
            DRAROVEL_ParamsField field
        ) {
            object obj        = null ;
            double result     = defaultValue  ;
            if ( GetShapeFieldValue( shape , field , ref obj ) ) {
                try {
                    result = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString(obj) ) * field.Factor;
                }
                catch( System.Exception ) {
                    result = 0d ;
                }
            }
            return result ;

        }

        internal static   DRAROVEL_Color GetFieldColor(
            object shape ,
            DRAROVEL_Color defaultValue ,
            DRAROVEL_ParamsField field
        ) {
            object obj        = null ;
            uint num          = 0 ;
            DRAROVEL_Color result = defaultValue ;
            if ( GetShapeFieldValue( shape , field , ref obj ) ) {
                try {
                    // CSS colours are parsed from text. All other formats first read the value as
                    // a 64-bit integer and cast it to uint, so bits above 32 are dropped.
                    if ( field.sType == "CSS" ) {
                        result = DRAROVEL_Color.FromString( LorlaRel.RTL.__Global.VarToString(obj) ) ;
                    }
                    else {
                        num = (uint)( LorlaRel.RTL.__Global.StrToInt64( LorlaRel.RTL.__Global.VarToString(obj) ) ) ;
                        if ( field.sType == "ABGR" ) {
                            result = DRAROVEL_Color.FromABGR( num ) ;
                        }
                        else
                            if ( field.sType == GIS_PARAMTXT_TYPE_ARGB ) {
                                result = DRAROVEL_Color.FromARGB( num ) ;
                            }
                            else
                                if ( field.sType == "BGR" ) {
                                    result = DRAROVEL_Color.FromBGR( num ) ;
                                }
                                else
                                    if ( field.sType == GIS_COLORSPACE_RGB ) {
                                        result = DRAROVEL_Color.FromRGB( num ) ;
                                    }
                                    else {
                                        // default
                                        result = DRAROVEL_Color.FromBGR( num ) ;
                                    }
                    }
                }
                catch( System.Exception ) {
                    // noop
                }
            }
            return result ;

        }

        internal static   DRAROVEL_LabelPosition GetFieldPosition(
            object shape ,
            DRAROVEL_LabelPosition defaultValue ,
            DRAROVEL_ParamsField field
        ) {
            object obj             = null ;
            DRAROVEL_LabelPosition result = defaultValue ;
            if ( GetShapeFieldValue( shape , field , ref obj ) ) {
                try {
                    // A value that is not a string becomes null through `as`. The fallback given
                    // to ParamPosition, and the one used in the catch below, is UpRight, not
                    // defaultValue.
                    result = ParamPosition( obj as String , default( DRAROVEL_LabelPosition ) | DRAROVEL_LabelPosition.UpRight ) ;
                }
                catch( System.Exception ) {
                    result = default( DRAROVEL_LabelPosition ) | DRAROVEL_LabelPosition.UpRight;
                }
            }
            return result ;

        }

        internal static   DRAROVEL_PenStyle GetFieldPen(
            object shape ,
            DRAROVEL_PenStyle defaultValue ,
            DRAROVEL_ParamsField field
        ) {
            object obj           = null ;
            DRAROVEL_PenStyle result = defaultValue ;
            if ( GetShapeFieldValue( shape , field , ref obj ) ) {
                try {
                    // A value that is not a string becomes null through `as`. The fallback given
                    // to ParamPen, and the one used in the catch below, is Solid, not
                    // defaultValue.
                    result = ParamPen( obj as String , DRAROVEL_PenStyle.Solid ) ;
                }
                catch( System.Exception ) {
                    result = DRAROVEL_PenStyle.Solid ;
                }
            }
            return result ;

        }

        internal static   DRAROVEL_CSAbstract CreateCS(
            int code ,
            string description
        ) {
            return new DRAROVEL_CSAbstract( code, description ) ;
        }

        /// <summary>
        /// The area is created lazily on first use and then shared. The check is not locked.
        /// </summary>
        internal static   DRAROVEL_LabelsArea GetDefaultLabelsArea(
        ) {
            if ( defaultLabelsArea == null ) {
                defaultLabelsArea = new DRAROVEL_LabelsArea( null ) ;
            }
            return defaultLabelsArea          ;
        }

        internal static   int CreateMeshFVF(
            uint faceCount ,
            uint vertexCount ,
            global::SharpDX.Direct3D9.MeshFlags options ,
            global::SharpDX.Direct3D9.VertexFormat fvf ,
            global::SharpDX.Direct3D9.Device device ,
            out Internal.Direct3DMesh mesh ,
            global::SharpDX.Direct3D9.VertexBuffer vertexBuffer ,
            global::SharpDX.Direct3D9.VertexBuffer vertexBufferExtra ,
            global::SharpDX.Direct3D9.IndexBuffer indexBuffer
        ) {
            mesh = new Internal.Direct3DMesh( faceCount , vertexCount , fvf , device , vertexBuffer , vertexBufferExtra , indexBuffer ) ;
            // A new expression never gives null, so this always returns 0.
            return mesh != null ? 0 : 1 ;
        }

        internal static   int CompareLayerNames(
            DRAROVEL_LayerAbstract layer1 ,
            DRAROVEL_LayerAbstract layer2
        ) {
            // Layer names are compared without regard to case. Both arguments must be DRAROVEL_Layer
            // instances, or the `as` cast gives null and the call throws.
            return LorlaRel.RTL.__Global.CompareText( (layer1 as DRAROVEL_Layer).Name , (layer2 as DRAROVEL_Layer).Name ) ;
        }

        /// <summary>
        /// Orders by Y first, then by X. Items with equal coordinates compare as 0, and Z is
        /// ignored.
        /// </summary>
        internal static   int CompareVertexItems(
            object item1 ,
            object item2
        ) {
            DRAROVEL_Point3D val1   = (item1 as T_VoroSite).coord ;
            DRAROVEL_Point3D val2   = (item2 as T_VoroSite).coord ;
            int result  ;
                if ( val1.Y < val2.Y ) {
                    result = -1 ;
                }
                else
                    if ( val1.Y > val2.Y ) {
                        result = 1 ;
                    }
                    else
                        if ( val1.X < val2.X ) {
                            result = -1 ;
                        }
                        else
                            if ( val1.X > val2.X ) {
                                result = 1 ;
                            }
                            else {
                                result = 0 ;
                            }
                return result ;

        }

        /// <summary>
        /// Uses the same Y-then-X order as CompareVertexItems, applied to triangles (T_Triple) by their top vertex.
        /// </summary>
        internal static   int ComparePointItems(
            object item1 ,
            object item2
        ) {
            DRAROVEL_Point3D val1   = (item1 as T_Triple).t ;
            DRAROVEL_Point3D val2   = (item2 as T_Triple).t ;
            int result  ;
                if ( val1.Y < val2.Y ) {
                    result = -1 ;
                }
                else
                    if ( val1.Y > val2.Y ) {
                        result = 1 ;
                    }
                    else
                        if ( val1.X < val2.X ) {
                            result = -1 ;
                        }
                        else
                            if ( val1.X > val2.X ) {
                                result = 1 ;
                            }
                            else {
                                result = 0 ;
                            }
                return result ;

        }
    }
}
