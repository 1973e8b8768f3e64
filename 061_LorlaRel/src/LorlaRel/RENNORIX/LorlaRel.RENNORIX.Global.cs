/*
 * Static helpers that split text such as "12.5 px" into a number part and a unit part, hand out
 * ids from a shared counter, compare strings and integers, and build SharpDX vectors and 4x4
 * matrices for rotation, translation, scaling, inversion and perspective projection. The methods
 * do not depend on one another and need no call order. Of the fields shown, only uniqueIdCounter
 * changes, and only through NextUniqueId. Every vector and matrix helper except Vector3Dot writes
 * its result to an out parameter and also returns it, so it can be used inside an expression. The
 * matrices are laid out for row vectors, with translation in M41 to M43 and v * m1 * m2 applying
 * m1 first.
 */
namespace LorlaRel.RENNORIX
{
    using global::System;
    using global::System.IO;
    using global::System.Text;
    using global::System.Globalization;
    using global::System.Collections.Generic;
    using global::System.Collections.Concurrent;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::LorlaRel.RTL;

    public static partial class __Global
    {
        #region Declarations

        /// <summary>
        /// Keyword constants. Because they are public const, their values are compiled into each
        /// calling assembly, so changing one means rebuilding those callers.
        /// </summary>
        public const   string   GIS_PARAMTXT_TYPE_RENDERER = "RENDERER" ;
        public const   string   GIS_PARAMTXT_TYPE_FIELD = "FIELD" ;
        public const   string   GIS_PARAMTXT_TYPE_ARGB = "ARGB" ;
        public const   string   GIS_PARAMTXT_TYPE_SIZE = "SIZE";
        public const   string   GIS_PARAMTXT_TYPE_ANGLE = "ANGLE";
        public const   string   GIS_PARAMTXT_TYPE_STOCK = "STOCK";
        public const   string   GIS_PARAMTXT_TYPE_CODE = "CODE";
        public const   string   GIS_PARAMTXT_TYPE_TEXTURE = "TEXTURE";
        public const   string   GIS_PARAMTXT_ROTATION_RAD = "rad";

        /// <summary>
        /// The one mutable field here. It starts at 0, so the first id returned is 67. It is
        /// internal, so other code in the assembly can read or reset it.
        /// </summary>
        internal static  int  uniqueIdCounter                = 0 ;

        public const   string   GIS_COLORSPACE_RGB = "RGB";
        public const   int    GIS_RENDER_SIZE             = -268435455                                        ;

        #endregion

        #region Routines

        /// <summary>
        /// A state machine over the characters: 0 skips leading spaces, 1 reads sign and integer
        /// digits, 2 reads fraction digits, 3 skips spaces after the number, and 4 collects the
        /// units up to the next space. For example, "  -3.5 deg": the two spaces are skipped, '-'
        /// and '3' are appended, '.' becomes ',' and moves to state 2, '5' is appended, the space
        /// moves to state 3, and 'd' starts state 4. The result is number "-3,5" and units "deg".
        /// </summary>
        internal static void SplitValueAndUnits(
            String text ,
            ref String number ,
            ref String units
        ) {
            int i    = 0 ;
            int _st   = 0 ;
            int z    = 0 ;
            bool stop = false ;
            char ch   = new char();
            // szr builds the number text and szrr builds the units text.
            StringBuilder szr = new StringBuilder()    ;
            StringBuilder szrr = new StringBuilder()    ;
            try {
                _st = 0 ;
                z = 0 ;
                i = z ;
                // When text is null the upper bound is -1, so no character is read and both
                // outputs come back empty. An empty or all-space string gives the same result.
                while ( !stop && ( i <= z+(text!=null ? text.Length : 0)-1 ) ) {
                    ch = text[i] ;
                    switch( _st ){
                        case 0: {
                            // A continue skips the i++ at the end of the loop, so the first
                            // non-space character is examined again, this time in state 1.
                            if ( ch != ' ' ) {
                                _st = 1 ;
                                continue;
                            }
                            break;
                        }
                        case 1: {
                            switch( ch ){
                                // Signs are copied wherever they occur in the integer part, so
                                // "1-2" gives the number text "1-2" unchanged.
                                case '+':
                                case '-':
                                    {
                                        szr.Append( ch ) ;
                                        break;
                                    }
                                // Both decimal marks are written as a comma, so "12.5" and "12,5"
                                // both give "12,5". A second mark met in state 2 is not a digit
                                // and therefore starts the units.
                                case ',':
                                case '.':
                                    {
                                        szr.Append( ',' ) ;
                                        _st = 2 ;
                                        break;
                                    }
                                default:
                                    {
                                        if ( ( ( ch >= '0' )&&( ch <= '9' ) ) ||( ch == '+' ) ||( ch == '-' )
                                        ) {
                                            szr.Append( ch ) ;
                                        }
                                        else {
                                            if ( ( ch == '.' ) ||( ch == ',' ) ) {
                                                szr.Append( ',' ) ;
                                                _st = 2 ;
                                            }
                                            else {
                                                // A space ends the number and moves to state 3. Any
                                                // other character, such as the 'p' in "12px", starts
                                                // the units in state 4. Both branches use continue
                                                // so that the same character is handled by the new
                                                // state.
                                                if ( ch == ' ' ) {
                                                    _st = 3 ;
                                                    continue;
                                                }
                                                else{
                                                    _st = 4 ;
                                                    continue;
                                                }

                                            }

                                        }
                                        break;
                                    }
                            }
                            break;
                        }
                        // Only digits extend the fraction. A space or any other character leaves
                        // the number as it stands.
                        case 2: {
                            if ( ( ch >= '0' )&&( ch <= '9' ) ) {
                                szr.Append( ch ) ;
                            }
                            else {
                                if ( ch == ' ' ) {
                                    _st = 3 ;
                                    continue;
                                }
                                else{
                                    _st = 4 ;
                                    continue;
                                }
                            }
                            break;
                        }
                        // Runs of spaces between the number and the units are skipped, so "5   mm"
                        // gives "5" and "mm".
                        case 3: {
                            if ( ch == ' ' ) {
                            }
                            else{
                                _st = 4 ;
                                continue;
                            }
                            break;
                        }
                        // The units end at the first space after them. Setting stop ends the loop,
                        // so "12 px wide" gives "12" and "px", and the rest is ignored.
                        case 4: {
                            if ( ch == ' ' ) {
                                stop = true ;
                                continue;
                            }
                            else {
                                szrr.Append( ch ) ;
                            }
                            break;
                        }
                        default:{
                            break;
                        }

                    }
                    i++ ;
                }
                // The outputs are assigned only after the loop completes. If an exception escapes,
                // number and units keep whatever the caller passed in.
                number = szr.ToString()           ;
                units = szrr.ToString()           ;
            }
            finally {
                {
                    // The builders go to FreeObject in the finally block, which runs after
                    // ToString has already copied their text into number and units.
                    object __o = szr;
                    LorlaRel.RTL.__Global.FreeObject(ref __o);
                    szr = (StringBuilder)__o ;
                }
                ;
                {
                    object __o = szrr;
                    LorlaRel.RTL.__Global.FreeObject(ref __o);
                    szrr = (StringBuilder)__o ;
                }
            }
        }
        #region ParamSize
        #endregion ParamSize
        #region ParamSizeFloat
        #endregion ParamSizeFloat
        #region ParamAngle
        #endregion ParamAngle
        #region GetTags

        #endregion GetTags

        #region UniqueId

        /// <summary>
        /// Advances the shared counter by 67 on each call, giving 67, 134, 201 and so on, and
        /// returns the new value. Once it passes the threshold it restarts at 1, so later ids are
        /// 1, 68, 135 and so on.
        /// </summary>
        internal static   int NextUniqueId(
        ) {
            uniqueIdCounter = uniqueIdCounter + 67;
            // The threshold is 1000 below int.MaxValue. A counter at or below it plus 67 stays
            // within int range, so the addition never overflows.
            if ( uniqueIdCounter > 2147482647 ) {
                uniqueIdCounter = 1;
            }
            return ( uniqueIdCounter );
        }

        #endregion UniqueId

        /// <summary>
        /// Returns true when CompareText reports the two strings as equal, meaning it returned 0.
        /// </summary>
        internal static   bool SameText(
            string text1 ,
            string text2
        ) {
            return LorlaRel.RTL.__Global.CompareText( text1 , text2 ) == 0 ;
        }

        /// <summary>
        /// Returns 1, -1 or 0 by comparison rather than subtraction, so extreme inputs such as
        /// int.MinValue against 1 cannot overflow the result.
        /// </summary>
        internal static   int CompareInt(
            int value1 ,
            int value2
        ) {
            int result ;
                if ( value1 > value2 ) {
                    result = 1 ;
                }
                else
                    if ( value1 < value2 ) {
                        result = -1 ;
                    }
                    else {
                        result = 0 ;
                    }
                return result ;

        }

        #region Vector3

        /// <summary>
        /// Adds componentwise. Because the structs are passed by value, a caller can pass the same
        /// variable as rOut and as an input.
        /// </summary>
        internal static   global::SharpDX.Mathematics.Interop.RawVector3 Vector3Add(
            out global::SharpDX.Mathematics.Interop.RawVector3 rOut      ,
            global::SharpDX.Mathematics.Interop.RawVector3 v1     ,
            global::SharpDX.Mathematics.Interop.RawVector3 v2
        ) {
            rOut.X = v1.X + v2.X;
            rOut.Y = v1.Y + v2.Y;
            rOut.Z = v1.Z + v2.Z;
            return rOut;
        }

        /// <summary>
        /// Computes v1 minus v2 componentwise. For example, (5,2,1) minus (1,1,1) gives (4,1,0).
        /// </summary>
        internal static   global::SharpDX.Mathematics.Interop.RawVector3 Vector3Subtract(
            out global::SharpDX.Mathematics.Interop.RawVector3 rOut      ,
            global::SharpDX.Mathematics.Interop.RawVector3 v1     ,
            global::SharpDX.Mathematics.Interop.RawVector3 v2
        ) {
            rOut.X = v1.X - v2.X;
            rOut.Y = v1.Y - v2.Y;
            rOut.Z = v1.Z - v2.Z;
            return rOut;
        }

        /// <summary>
        /// The inputs are copies, so rOut may alias v1 or v2 without corrupting the later terms.
        /// For example, (1,0,0) crossed with (0,1,0) gives (0,0,1).
        /// </summary>
        internal static   global::SharpDX.Mathematics.Interop.RawVector3 Vector3Cross(
            out global::SharpDX.Mathematics.Interop.RawVector3 rOut      ,
            global::SharpDX.Mathematics.Interop.RawVector3 v1     ,
            global::SharpDX.Mathematics.Interop.RawVector3 v2
        ) {
            rOut.X = v1.Y * v2.Z - v1.Z * v2.Y;
            rOut.Y = v1.Z * v2.X - v1.X * v2.Z;
            rOut.Z = v1.X * v2.Y - v1.Y * v2.X;
            return rOut;
        }

        /// <summary>
        /// The sum of componentwise products. For example, (1,2,3)·(4,5,6) is 4+10+18, which is 32.
        /// A result of 0 means the vectors are perpendicular.
        /// </summary>
        internal static   float Vector3Dot(
            global::SharpDX.Mathematics.Interop.RawVector3 v1 ,
            global::SharpDX.Mathematics.Interop.RawVector3 v2
        ) {
            float result ;
            result = v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z;
            return result ;
        }

        /// <summary>
        /// Scales v to unit length. For example, (3,0,4) has length 5 and becomes (0.6,0,0.8).
        /// </summary>
        internal static   global::SharpDX.Mathematics.Interop.RawVector3 Vector3Normalize(
            out global::SharpDX.Mathematics.Interop.RawVector3 rOut      ,
            global::SharpDX.Mathematics.Interop.RawVector3 v
        ) {
            double ln       ;
            rOut = v ;
            // The length is computed in double, and each component is cast back to float after the
            // division.
            ln = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( v.X ) + LorlaRel.RTL.__Global.Sqr( v.Y ) +
                                          LorlaRel.RTL.__Global.Sqr( v.Z ) ) ;
            // A zero vector has no direction. It comes back as (0,1,0): the copy of v is all zeros
            // and Y is set to 1.
            if ( ln == 0 ) {
                rOut.Y = 1f;
            }
            else {
                rOut.X = (float)(rOut.X / ln);
                rOut.Y = (float)(rOut.Y / ln);
                rOut.Z = (float)(rOut.Z / ln);
            }
            return rOut;
        }

        #endregion Vector3

        #region Matrix

        /// <summary>
        /// Rotation about the X axis in radians. At π/2, the row vector (0,1,0) times this matrix
        /// is (0, M22, M23), which is (0,0,1), so Y turns onto Z.
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixRotationX(
            out global::SharpDX.Matrix rOut      ,
            float rotation
        ) {
            float angle = rotation;
            rOut.M11 = 1 ;
            rOut.M21 = 0 ;
            rOut.M31 = 0 ;
            rOut.M41 = 0 ;
            rOut.M12 = 0 ;
            rOut.M22 = (float)LorlaRel.RTL.__Global.Cos( angle ) ;
            rOut.M32 = (float)-LorlaRel.RTL.__Global.Sin( angle ) ;
            rOut.M42 = 0 ;
            rOut.M13 = 0 ;
            rOut.M23 = (float)LorlaRel.RTL.__Global.Sin( angle ) ;
            rOut.M33 = (float)LorlaRel.RTL.__Global.Cos( angle ) ;
            rOut.M43 = 0 ;
            rOut.M14 = 0 ;
            rOut.M24 = 0 ;
            rOut.M34 = 0 ;
            rOut.M44 = 1 ;
            return rOut ;
        }

        /// <summary>
        /// Rotation about the Z axis in radians. At π/2, (1,0,0) maps to (M11, M12, M13), which is
        /// (0,1,0), so X turns onto Y.
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixRotationZ(
            out global::SharpDX.Matrix rOut      ,
            float rotation
        ) {
            float angle = rotation;
            rOut.M11 = (float)LorlaRel.RTL.__Global.Cos( angle );
            rOut.M21 = (float)-LorlaRel.RTL.__Global.Sin( angle );
            rOut.M31 = 0 ;
            rOut.M41 = 0 ;
            rOut.M12 = (float)LorlaRel.RTL.__Global.Sin( angle );
            rOut.M22 = (float)LorlaRel.RTL.__Global.Cos( angle );
            rOut.M32 = 0 ;
            rOut.M42 = 0 ;
            rOut.M13 = 0 ;
            rOut.M23 = 0 ;
            rOut.M33 = 1 ;
            rOut.M43 = 0 ;
            rOut.M14 = 0 ;
            rOut.M24 = 0 ;
            rOut.M34 = 0 ;
            rOut.M44 = 1 ;
            return rOut ;
        }

        /// <summary>
        /// Puts the offsets in the fourth row. A point (x,y,z,1) multiplied on the left then gains
        /// them, so (1,1,1) with offsets (2,0,0) becomes (3,1,1).
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixTranslation(
            out global::SharpDX.Matrix rOut      ,
            float offsetX    ,
            float offsetY    ,
            float offsetZ
        ) {
            float x = offsetX;
            float y = offsetY;
            float z = offsetZ;
            rOut.M11 = 1 ;
            rOut.M21 = 0 ;
            rOut.M31 = 0 ;
            rOut.M41 = x ;
            rOut.M12 = 0 ;
            rOut.M22 = 1 ;
            rOut.M32 = 0 ;
            rOut.M42 = y ;
            rOut.M13 = 0 ;
            rOut.M23 = 0 ;
            rOut.M33 = 1 ;
            rOut.M43 = z ;
            rOut.M14 = 0 ;
            rOut.M24 = 0 ;
            rOut.M34 = 0 ;
            rOut.M44 = 1 ;
            return rOut ;
        }

        /// <summary>
        /// A diagonal matrix. Each axis is multiplied by its own factor, and w stays 1.
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixScaling(
            out global::SharpDX.Matrix rOut      ,
            float scaleX    ,
            float scaleY    ,
            float scaleZ
        ) {
            float x = scaleX;
            float y = scaleY;
            float z = scaleZ;
            rOut.M11 = x ;
            rOut.M21 = 0 ;
            rOut.M31 = 0 ;
            rOut.M41 = 0 ;
            rOut.M12 = 0 ;
            rOut.M22 = y ;
            rOut.M32 = 0 ;
            rOut.M42 = 0 ;
            rOut.M13 = 0 ;
            rOut.M23 = 0 ;
            rOut.M33 = z ;
            rOut.M43 = 0 ;
            rOut.M14 = 0 ;
            rOut.M24 = 0 ;
            rOut.M34 = 0 ;
            rOut.M44 = 1 ;
            return rOut ;
        }

        /// <summary>
        /// SharpDX computes m1 times m2. With row vectors, v * result applies m1 first and then m2,
        /// so the order of the arguments matters.
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixMultiply(
            out global::SharpDX.Matrix rOut      ,
            global::SharpDX.Matrix m1    ,
            global::SharpDX.Matrix m2
        ) {
            global::SharpDX.Matrix temp    ;
            temp = global::SharpDX.Matrix.Multiply( m1 , m2 );
            rOut.M11 =  temp.M11;
            rOut.M12 =  temp.M12;
            rOut.M13 =  temp.M13;
            rOut.M14 =  temp.M14;
            rOut.M21 =  temp.M21;
            rOut.M22 =  temp.M22;
            rOut.M23 =  temp.M23;
            rOut.M24 =  temp.M24;
            rOut.M31 =  temp.M31;
            rOut.M32 =  temp.M32;
            rOut.M33 =  temp.M33;
            rOut.M34 =  temp.M34;
            rOut.M41 =  temp.M41;
            rOut.M42 =  temp.M42;
            rOut.M43 =  temp.M43;
            rOut.M44 =  temp.M44;
            return rOut ;
        }

        /// <summary>
        /// Inverts m through its adjugate divided by its determinant. For example, the scaling
        /// diag(2,4,1,1) has determinant 8, adj.M11 = 4·1·1 = 4, and the inverse is
        /// diag(0.5,0.25,1,1).
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixInverse(
            out global::SharpDX.Matrix rOut      ,
            object determinant       ,
            global::SharpDX.Matrix m
        ) {
            // rOut starts as the identity, and that is what is returned when m has no inverse.
            rOut.M11 = 1 ;
            rOut.M21 = 0 ;
            rOut.M31 = 0 ;
            rOut.M41 = 0 ;
            rOut.M12 = 0 ;
            rOut.M22 = 1 ;
            rOut.M32 = 0 ;
            rOut.M42 = 0 ;
            rOut.M13 = 0 ;
            rOut.M23 = 0 ;
            rOut.M33 = 1 ;
            rOut.M43 = 0 ;
            rOut.M14 = 0 ;
            rOut.M24 = 0 ;
            rOut.M34 = 0 ;
            rOut.M44 = 1 ;
            //Find the matrix adjugate
            global::SharpDX.Matrix adj     ;
            // Each entry is a signed 3x3 cofactor of m, stored transposed: adj.Mji holds the
            // cofactor of m.Mij. That transposition is what makes this the adjugate.
            adj.M11 = m.M22 * m.M33 * m.M44 - m.M22 * m.M34 * m.M43 - m.M32 * m.M23 * m.M44 + m.M32 * m.M24 * m.M43 + m.M42 * m.M23 * m.M34 - m.M42 * m.M24 * m.M33;
            adj.M21 = -m.M21 * m.M33 * m.M44 + m.M21 * m.M34 * m.M43 + m.M31 * m.M23 * m.M44 - m.M31 * m.M24 * m.M43 - m.M41 * m.M23 * m.M34 + m.M41 * m.M24 * m.M33;
            adj.M31 = m.M21 * m.M32 * m.M44 - m.M21 * m.M34 * m.M42 - m.M31 * m.M22 * m.M44 + m.M31 * m.M24 * m.M42 + m.M41 * m.M22 * m.M34 - m.M41 * m.M24 * m.M32;
            adj.M41 = -m.M21 * m.M32 * m.M43 + m.M21 * m.M33 * m.M42 + m.M31 * m.M22 * m.M43 - m.M31 * m.M23 * m.M42 - m.M41 * m.M22 * m.M33 + m.M41 * m.M23 * m.M32;
            adj.M12 = -m.M12 * m.M33 * m.M44 + m.M12 * m.M34 * m.M43 + m.M32 * m.M13 * m.M44 - m.M32 * m.M14 * m.M43 - m.M42 * m.M13 * m.M34 + m.M42 * m.M14 * m.M33;
            adj.M22 = m.M11 * m.M33 * m.M44 - m.M11 * m.M34 * m.M43 - m.M31 * m.M13 * m.M44 + m.M31 * m.M14 * m.M43 + m.M41 * m.M13 * m.M34 - m.M41 * m.M14 * m.M33;
            adj.M32 = -m.M11 * m.M32 * m.M44 + m.M11 * m.M34 * m.M42 + m.M31 * m.M12 * m.M44 - m.M31 * m.M14 * m.M42 - m.M41 * m.M12 * m.M34 + m.M41 * m.M14 * m.M32;
            adj.M42 = m.M11 * m.M32 * m.M43 - m.M11 * m.M33 * m.M42 - m.M31 * m.M12 * m.M43 + m.M31 * m.M13 * m.M42 + m.M41 * m.M12 * m.M33 - m.M41 * m.M13 * m.M32;
            adj.M13 = m.M12 * m.M23 * m.M44 - m.M12 * m.M24 * m.M43 - m.M22 * m.M13 * m.M44 + m.M22 * m.M14 * m.M43 + m.M42 * m.M13 * m.M24 - m.M42 * m.M14 * m.M23;
            adj.M23 = -m.M11 * m.M23 * m.M44 + m.M11 * m.M24 * m.M43 + m.M21 * m.M13 * m.M44 - m.M21 * m.M14 * m.M43 - m.M41 * m.M13 * m.M24 + m.M41 * m.M14 * m.M23;
            adj.M33 = m.M11 * m.M22 * m.M44 - m.M11 * m.M24 * m.M42 - m.M21 * m.M12 * m.M44 + m.M21 * m.M14 * m.M42 + m.M41 * m.M12 * m.M24 - m.M41 * m.M14 * m.M22;
            adj.M43 = -m.M11 * m.M22 * m.M43 + m.M11 * m.M23 * m.M42 + m.M21 * m.M12 * m.M43 - m.M21 * m.M13 * m.M42 - m.M41 * m.M12 * m.M23 + m.M41 * m.M13 * m.M22;
            adj.M14 = -m.M12 * m.M23 * m.M34 + m.M12 * m.M24 * m.M33 + m.M22 * m.M13 * m.M34 - m.M22 * m.M14 * m.M33 - m.M32 * m.M13 * m.M24 + m.M32 * m.M14 * m.M23;
            adj.M24 = m.M11 * m.M23 * m.M34 - m.M11 * m.M24 * m.M33 - m.M21 * m.M13 * m.M34 + m.M21 * m.M14 * m.M33 + m.M31 * m.M13 * m.M24 - m.M31 * m.M14 * m.M23;
            adj.M34 = -m.M11 * m.M22 * m.M34 + m.M11 * m.M24 * m.M32 + m.M21 * m.M12 * m.M34 - m.M21 * m.M14 * m.M32 - m.M31 * m.M12 * m.M24 + m.M31 * m.M14 * m.M22;
            adj.M44 = m.M11 * m.M22 * m.M33 - m.M11 * m.M23 * m.M32 - m.M21 * m.M12 * m.M33 + m.M21 * m.M13 * m.M32 + m.M31 * m.M12 * m.M23 - m.M31 * m.M13 * m.M22;
            float det      ;
            // Expanding along m's first row uses the cofactors stored in adj's first column.
            det = m.M11 * adj.M11 + m.M12 * adj.M21 + m.M13 * adj.M31 + m.M14 * adj.M41;
            // A singular m, such as a scaling with one factor of 0, returns the identity instead
            // of dividing. Only an exact zero takes this path.
            if ( det == 0 ) {
                return rOut ;
            }
            //Divide adjugate matrix with the determinant to find Inverse
            det = (float)(1d / det);
            rOut.M11 = adj.M11 * det;
            rOut.M21 = adj.M21 * det;
            rOut.M31 = adj.M31 * det;
            rOut.M41 = adj.M41 * det;
            rOut.M12 = adj.M12 * det;
            rOut.M22 = adj.M22 * det;
            rOut.M32 = adj.M32 * det;
            rOut.M42 = adj.M42 * det;
            rOut.M13 = adj.M13 * det;
            rOut.M23 = adj.M23 * det;
            rOut.M33 = adj.M33 * det;
            rOut.M14 = adj.M14 * det;
            rOut.M24 = adj.M24 * det;
            rOut.M34 = adj.M34 * det;
            rOut.M43 = adj.M43 * det;
            rOut.M44 = adj.M44 * det;
            return rOut ;
        }

        /// <summary>
        /// Combines the three rotations in radians. With pitch and roll at 0, it reduces to a turn
        /// about Y (M11 = M33 = cos yaw, M31 = sin yaw, M13 = -sin yaw). Pitch alone gives the same
        /// matrix as MatrixRotationX, and roll alone gives the same matrix as MatrixRotationZ.
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixRotationYawPitchRoll(
            out global::SharpDX.Matrix rOut      ,
            float yaw    ,
            float pitch    ,
            float roll
        ) {
            float fYaw   = yaw;
            float fPitch = pitch;
            float fRoll  = roll;
            // The identity supplies the zero fourth row and column and M44 = 1. The upper 3x3
            // block is overwritten below.
            rOut.M11 = 1 ;
            rOut.M21 = 0 ;
            rOut.M31 = 0 ;
            rOut.M41 = 0 ;
            rOut.M12 = 0 ;
            rOut.M22 = 1 ;
            rOut.M32 = 0 ;
            rOut.M42 = 0 ;
            rOut.M13 = 0 ;
            rOut.M23 = 0 ;
            rOut.M33 = 1 ;
            rOut.M43 = 0 ;
            rOut.M14 = 0 ;
            rOut.M24 = 0 ;
            rOut.M34 = 0 ;
            rOut.M44 = 1 ;
            rOut.M11 = (float)(LorlaRel.RTL.__Global.Cos( fRoll ) * LorlaRel.RTL.__Global.Cos( fYaw ) + 
                  LorlaRel.RTL.__Global.Sin( fRoll ) * LorlaRel.RTL.__Global.Sin( fPitch ) * LorlaRel.RTL.__Global.Sin( fYaw ));
            rOut.M12 = (float)(LorlaRel.RTL.__Global.Sin( fRoll ) *
                  LorlaRel.RTL.__Global.Cos( fPitch ));
            rOut.M13 = (float)(LorlaRel.RTL.__Global.Cos( fRoll ) * -LorlaRel.RTL.__Global.Sin( fYaw ) 
                  + LorlaRel.RTL.__Global.Sin( fRoll ) * LorlaRel.RTL.__Global.Sin( fPitch ) * LorlaRel.RTL.__Global.Cos( fYaw ));
            rOut.M21 = (float)(-LorlaRel.RTL.__Global.Sin( fRoll ) * LorlaRel.RTL.__Global.Cos( fYaw ) + LorlaRel.RTL.__Global.Cos( fRoll ) 
                  * LorlaRel.RTL.__Global.Sin( fPitch ) * LorlaRel.RTL.__Global.Sin( fYaw ));
            rOut.M22 = (float)(LorlaRel.RTL.__Global.Cos( fRoll ) * LorlaRel.RTL.__Global.Cos( fPitch ));
            rOut.M23 = (float)(LorlaRel.RTL.__Global.Sin( fRoll ) * LorlaRel.RTL.__Global.Sin( fYaw ) + LorlaRel.RTL.__Global.Cos( fRoll ) * 
                  LorlaRel.RTL.__Global.Sin( fPitch ) * LorlaRel.RTL.__Global.Cos( fYaw ));
            rOut.M31 = (float)(LorlaRel.RTL.__Global.Cos( fPitch ) * LorlaRel.RTL.__Global.Sin( fYaw ));
            rOut.M32 = (float)-LorlaRel.RTL.__Global.Sin( fPitch );
            rOut.M33 = (float)(LorlaRel.RTL.__Global.Cos( fPitch ) * LorlaRel.RTL.__Global.Cos( fYaw ));
            rOut.M44 = 1;
            return rOut;
        }

        /// <summary>
        /// Builds a perspective projection in which view depth moves into w through M34 = 1 and M44
        /// = 0. After dividing by w, depth zNear maps to 0 and zFar maps to 1.
        /// </summary>
        internal static   global::SharpDX.Matrix MatrixPerspectiveFov(
            out global::SharpDX.Matrix rOut      ,
            float fovy    ,
            float aspect    ,
            float zNear    ,
            float zFar
        ) {
            float _fovy   = fovy;
            float _aspect = aspect;
            float _zNear  = zNear;
            float _zFar   = zFar;
            float yScale  ;
            // A field of view of π/2 gives tan(π/4) = 1, so yScale is 1. An aspect of 2 then makes
            // xScale 0.5, narrowing x to fit a wider view.
            yScale = (float) ( 1D / LorlaRel.RTL.__Global.Tan( ( _fovy ) / 2f ) );
            float xScale  ;
            xScale = yScale / _aspect;
            rOut.M11 = xScale;
            rOut.M21 = 0f;
            rOut.M31 = 0f;
            rOut.M41 = 0f;
            rOut.M12 = 0f;
            rOut.M22 = yScale;
            rOut.M32 = 0f;
            rOut.M42 = 0f;
            rOut.M13 = 0f;
            rOut.M23 = 0f;
            // With zNear 1 and zFar 101, M33 is 1.01 and M43 is -1.01. At z = 1 this gives (1.01 -
            // 1.01)/1 = 0, and at z = 101 it gives (102.01 - 1.01)/101 = 1. Equal near and far
            // values divide by zero and yield an infinite or NaN float.
            rOut.M33 = _zFar / (_zFar - _zNear);
            rOut.M43 = -_zNear * _zFar / (_zFar - _zNear);
            rOut.M14 = 0f;
            rOut.M24 = 0f;
            rOut.M34 = 1.0f;
            rOut.M44 = 0.0f;
            return rOut ;
        }

        #endregion Matrix

        #endregion Routines
    }
}
