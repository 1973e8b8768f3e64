/*
 * Holds the low-level pieces of a drawing reader: two structs that pull fixed-length records from
 * a DRAROVEL_BaseStream field by field, a 4x4 matrix helper that keeps a view matrix and an
 * evaluation matrix, a rational B-spline evaluator, an arc builder that turns two points and a
 * factor in the start point's M into center, radius and angles, and a layer record with defaults.
 * The matrices use the row-vector form: a point is multiplied as (x, y, z, 1) times the matrix, so
 * translation sits in row 3 and in matrix_mul(A, B) the transform A acts first. CadTransform's
 * methods share m_viewMatrix, m_evalMatrix and m_pushCount; reset_evaluate_matrix folds the
 * evaluation matrix into the view only while m_pushCount is above zero, and world_to_local,
 * world_to_local2d and map_to_world read the view. CadNurbs needs SetNurbs to succeed before
 * GetNurbsPoint is called, since only SetNurbs fills the points, weights, knots and range.
 */
#pragma warning disable 1591

namespace Internal
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Fixed-layout record of eleven byte blocks and two single bytes, filled in stream order by
    /// Read.
    /// </summary>
    internal struct SGM_wf
    {
        internal Byte[] Block1 ;
        internal Byte Flag1 ;
        internal Byte[] Block2 ;
        internal Byte[] Block3 ;
        internal Byte[] Block4 ;
        internal Byte[] Block5 ;
        internal Byte[] Block6 ;
        internal Byte[] Block7 ;
        internal Byte[] Block8 ;
        internal Byte[] Block9 ;
        internal Byte[] Block10 ;
        internal Byte Flag2 ;
        internal Byte[] Block11 ;

        /// <summary>
        /// Allocates each block at the same length Read uses, so the fields are non-null with
        /// correctly sized buffers even before any read.
        /// </summary>
        public SGM_wf()
        {
            Block1 = new byte[ 3 ] ;
            Block2 = new byte[ 8 ] ;
            Block3 = new byte[ 8 ] ;
            Block4 = new byte[ 4 ] ;
            Block5 = new byte[ 4 ] ;
            Block6 = new byte[ 4 ] ;
            Block7 = new byte[ 3 ] ;
            Block8 = new byte[ 12 ] ;
            Block9 = new byte[ 4 ] ;
            Block10 = new byte[ 4 ] ;
            Block11 = new byte[ 24 ] ;
        }

        /// <summary>
        /// Reads 80 bytes in declared field order when each call reports the count it was asked
        /// for; n is the sum of what the calls report, so a caller can compare it with 80 to spot a
        /// short read. The blocks are allocated again first, so arrays handed out from an earlier
        /// Read are not overwritten.
        /// </summary>
        public int Read( DRAROVEL_BaseStream _stream )
        {
            int n = 0 ;

            Block1 = new byte[ 3 ] ;
            Block2 = new byte[ 8 ] ;
            Block3 = new byte[ 8 ] ;
            Block4 = new byte[ 4 ] ;
            Block5 = new byte[ 4 ] ;
            Block6 = new byte[ 4 ] ;
            Block7 = new byte[ 3 ] ;
            Block8 = new byte[ 12 ] ;
            Block9 = new byte[ 4 ] ;
            Block10 = new byte[ 4 ] ;
            Block11 = new byte[ 24 ] ;

            n = n + _stream.Read( Block1, 0, 3 ) ;
            // Flag1 sits between Block1 and Block2 in the stream, so this single-byte read must
            // stay here; moving it shifts every later field.
            n += _stream.ReadByte( ref Flag1, 1 ) ;

            n = n + _stream.Read( Block2, 0, 8 ) ;
            n = n + _stream.Read( Block3, 0, 8 ) ;
            n = n + _stream.Read( Block4, 0, 4 ) ;
            n = n + _stream.Read( Block5, 0, 4 ) ;
            n = n + _stream.Read( Block6, 0, 4 ) ;
            n = n + _stream.Read( Block7, 0, 3 ) ;
            n = n + _stream.Read( Block8, 0, 12 ) ;
            n = n + _stream.Read( Block9, 0, 4 ) ;
            n = n + _stream.Read( Block10, 0, 4 ) ;
            // Flag2 is the 56th byte of the record: 3+1+8+8+4+4+4+3+12+4+4 = 55 bytes come before
            // it.
            n += _stream.ReadByte( ref Flag2, 1 ) ;
            n = n + _stream.Read( Block11, 0, 24 ) ;

            return n;
        }
    }

    /// <summary>
    /// Larger fixed-layout record: thirty-nine byte blocks and four single bytes read in
    /// declaration order by Read, 647 bytes in total when each call reports its requested count.
    /// </summary>
    internal struct SGM_mcf
    {
        internal Byte[] Block1 ;
        internal Byte Flag1 ;
        internal Byte[] Block2 ;
        internal Byte[] Block3 ;
        internal Byte[] Block4 ;
        internal Byte[] Block5 ;
        internal Byte[] Block6 ;
        internal Byte[] Block7 ;
        internal Byte[] Block8 ;
        internal Byte Flag2 ;
        internal Byte[] Block9 ;
        internal Byte[] Block10 ;
        internal Byte[] Block11 ;
        internal Byte[] Block12 ;
        internal Byte[] Block13 ;
        internal Byte[] Block14 ;
        internal Byte Flag3 ;
        internal Byte Flag4 ;
        internal Byte[] Block15 ;
        internal Byte[] Block16 ;
        internal Byte[] Block17 ;
        internal Byte[] Block18 ;
        internal Byte[] Block19 ;
        internal Byte[] Block20 ;
        internal Byte[] Block21 ;
        internal Byte[] Block22 ;
        internal Byte[] Block23 ;
        internal Byte[] Block24 ;
        internal Byte[] Block25 ;
        internal Byte[] Block26 ;
        internal Byte[] Block27 ;
        internal Byte[] Block28 ;
        internal Byte[] Block29 ;
        internal Byte[] Block30 ;
        internal Byte[] Block31 ;
        internal Byte[] Block32 ;
        internal Byte[] Block33 ;
        internal Byte[] Block34 ;
        internal Byte[] Block35 ;
        internal Byte[] Block36 ;
        internal Byte[] Block37 ;
        internal Byte[] Block38 ;
        internal Byte[] Block39 ;

        public SGM_mcf()
        {
            Block1 = new byte[ 3 ] ;
            Block2 = new byte[ 2 ] ;
            Block3 = new byte[ 27 ] ;
            Block4 = new byte[ 26 ] ;
            Block5 = new byte[ 5 ] ;
            Block6 = new byte[ 15 ] ;
            Block7 = new byte[ 8 ] ;
            Block8 = new byte[ 2 ] ;
            Block9 = new byte[ 4 ] ;
            Block10 = new byte[ 4 ] ;
            Block11 = new byte[ 4 ] ;
            Block12 = new byte[ 8 ] ;
            Block13 = new byte[ 16 ] ;
            Block14 = new byte[ 9 ] ;
            Block15 = new byte[ 4 ] ;
            Block16 = new byte[ 3 ] ;
            Block17 = new byte[ 5 ] ;
            Block18 = new byte[ 10 ] ;
            Block19 = new byte[ 4 ] ;
            Block20 = new byte[ 22 ] ;
            Block21 = new byte[ 9 ] ;
            Block22 = new byte[ 10 ] ;
            Block23 = new byte[ 7 ] ;
            Block24 = new byte[ 8 ] ;
            Block25 = new byte[ 7 ] ;
            Block26 = new byte[ 8 ] ;
            Block27 = new byte[ 7 ] ;
            Block28 = new byte[ 8 ] ;
            Block29 = new byte[ 7 ] ;
            Block30 = new byte[ 8 ] ;
            Block31 = new byte[ 9 ] ;
            Block32 = new byte[ 4 ] ;
            Block33 = new byte[ 4 ] ;
            Block34 = new byte[ 4 ] ;
            Block35 = new byte[ 4 ] ;
            Block36 = new byte[ 2 ] ;
            Block37 = new byte[ 101 ] ;
            Block38 = new byte[ 100 ] ;
            Block39 = new byte[ 156 ] ;
        }

        /// <summary>
        /// Same pattern as SGM_wf.Read: fresh buffers, then sequential reads whose reported counts
        /// are summed into n. Offsets follow only from the order; for example Flag2 comes after
        /// 3+1+2+27+26+5+15+8+2 = 89 bytes, and Flag3 and Flag4 are adjacent right after Block14.
        /// </summary>
        public int Read( DRAROVEL_BaseStream _stream )
        {
            int n = 0 ;

            Block1 = new byte[ 3 ] ;
            Block2 = new byte[ 2 ] ;
            Block3 = new byte[ 27 ] ;
            Block4 = new byte[ 26 ] ;
            Block5 = new byte[ 5 ] ;
            Block6 = new byte[ 15 ] ;
            Block7 = new byte[ 8 ] ;
            Block8 = new byte[ 2 ] ;
            Block9 = new byte[ 4 ] ;
            Block10 = new byte[ 4 ] ;
            Block11 = new byte[ 4 ] ;
            Block12 = new byte[ 8 ] ;
            Block13 = new byte[ 16 ] ;
            Block14 = new byte[ 9 ] ;
            Block15 = new byte[ 4 ] ;
            Block16 = new byte[ 3 ] ;
            Block17 = new byte[ 5 ] ;
            Block18 = new byte[ 10 ] ;
            Block19 = new byte[ 4 ] ;
            Block20 = new byte[ 22 ] ;
            Block21 = new byte[ 9 ] ;
            Block22 = new byte[ 9 ] ;
            Block23 = new byte[ 7 ] ;
            Block24 = new byte[ 8 ] ;
            Block25 = new byte[ 7 ] ;
            Block26 = new byte[ 8 ] ;
            Block27 = new byte[ 7 ] ;
            Block28 = new byte[ 8 ] ;
            Block29 = new byte[ 7 ] ;
            Block30 = new byte[ 8 ] ;
            Block31 = new byte[ 9 ] ;
            Block32 = new byte[ 4 ] ;
            Block33 = new byte[ 4 ] ;
            Block34 = new byte[ 4 ] ;
            Block35 = new byte[ 4 ] ;
            Block36 = new byte[ 2 ] ;
            Block37 = new byte[ 101 ] ;
            Block38 = new byte[ 100 ] ;
            Block39 = new byte[ 156 ] ;

        n = n + _stream.Read( Block1, 0, 3 ) ;
        n += _stream.ReadByte( ref Flag1, 1 ) ;

        n = n + _stream.Read( Block2, 0, 2 ) ;
        n = n + _stream.Read( Block3, 0, 27 ) ;
        n = n + _stream.Read( Block4, 0, 26 ) ;
        n = n + _stream.Read( Block5, 0, 5 ) ;
        n = n + _stream.Read( Block6, 0, 15 ) ;
        n = n + _stream.Read( Block7, 0, 8 ) ;
        n = n + _stream.Read( Block8, 0, 2 ) ;
        n += _stream.ReadByte( ref Flag2, 1 ) ;

        n = n + _stream.Read( Block9, 0, 4 ) ;
        n = n + _stream.Read( Block10, 0, 4 ) ;
        n = n + _stream.Read( Block11, 0, 4 ) ;
        n = n + _stream.Read( Block12, 0, 8 ) ;
        n = n + _stream.Read( Block13, 0, 16 ) ;
        n = n + _stream.Read( Block14, 0, 9 ) ;

        n += _stream.ReadByte( ref Flag3, 1 ) ;
        n += _stream.ReadByte( ref Flag4, 1 ) ;
        n = n + _stream.Read( Block15, 0, 4 ) ;
        n = n + _stream.Read( Block16, 0, 3 ) ;
        n = n + _stream.Read( Block17, 0, 5 ) ;
        n = n + _stream.Read( Block18, 0, 10 ) ;
        n = n + _stream.Read( Block19, 0, 4 ) ;
        n = n + _stream.Read( Block20, 0, 22 ) ;
        n = n + _stream.Read( Block21, 0, 9 ) ;
        n = n + _stream.Read( Block22, 0, 9 ) ;
        n = n + _stream.Read( Block23, 0, 7 ) ;
        n = n + _stream.Read( Block24, 0, 8 ) ;
        n = n + _stream.Read( Block25, 0, 7 ) ;
        n = n + _stream.Read( Block26, 0, 8 ) ;
        n = n + _stream.Read( Block27, 0, 7 ) ;
        n = n + _stream.Read( Block28, 0, 8 ) ;
        n = n + _stream.Read( Block29, 0, 7 ) ;
        n = n + _stream.Read( Block30, 0, 8 ) ;
        n = n + _stream.Read( Block31, 0, 9 ) ;
        n = n + _stream.Read( Block32, 0, 4 ) ;
        n = n + _stream.Read( Block33, 0, 4 ) ;
        n = n + _stream.Read( Block34, 0, 4 ) ;
        n = n + _stream.Read( Block35, 0, 4 ) ;
        n = n + _stream.Read( Block36, 0, 2 ) ;
        n = n + _stream.Read( Block37, 0, 101 ) ;
        n = n + _stream.Read( Block38, 0, 100 ) ;
        n = n + _stream.Read( Block39, 0, 156 ) ;

            return n;
        }
    }

    /// <summary>
    /// Keeps two 4x4 matrices: m_viewMatrix, rebuilt by reset_evaluate_matrix and used to map
    /// points, and m_evalMatrix, built by set_pivot and extended by push_matrix. m_pushCount counts
    /// pushes not yet undone by set_eval_matrix and decides whether reset_evaluate_matrix folds
    /// m_evalMatrix into the view.
    /// </summary>
    internal class CadTransform
    {
        double[,] m_viewMatrix = new double[4,4] ;
        double[,] m_evalMatrix = new double[4,4] ;
        int m_pushCount = 0 ;

        public CadTransform()
        {
            m_viewMatrix = Identity() ;
            m_evalMatrix = Identity() ;
            m_pushCount = 0 ;
        }

        /// <summary>
        /// Returns a new array on each call, so callers can change the result without touching any
        /// other matrix.
        /// </summary>
        internal double[,] Identity(
        )
        {
            int i, j;

            double[,] result = new double[4,4] ;
            for( i = 0; i <= 3; i++ ) {
                for( j = 0; j <= 3; j++ ) {
                    if( i == j )
                        result[i, j] = 1.0 ;
                    else
                        result[i, j] = 0.0 ;
                }
            }

            return result ;
        }

        /// <summary>
        /// Divides by the Euclidean length; a zero-length vector comes back unchanged instead of
        /// dividing by zero. Only X, Y and Z are set, so M stays at the default of a new
        /// DRAROVEL_Point3D. Example: (3,4,0) gives (0.6,0.8,0).
        /// </summary>
        internal DRAROVEL_Point3D Normalize(
        DRAROVEL_Point3D _vector
        )
        {
            double d ;
            DRAROVEL_Point3D result = new DRAROVEL_Point3D() ;

            d = Math.Sqrt( ( _vector.X * _vector.X ) +
                           ( _vector.Y * _vector.Y ) +
                           ( _vector.Z * _vector.Z ) ) ;

            if( d != 0.0 ) {
                result.X = _vector.X / d ;
                result.Y = _vector.Y / d ;
                result.Z = _vector.Z / d ;
            }
            else {
                result.X = _vector.X ;
                result.Y = _vector.Y ;
                result.Z = _vector.Z ;
            }

            return result ;
        }

        /// <summary>
        /// Right-handed cross product: (0,0,1) cross (1,0,0) gives (0,1,0). Swapping the arguments
        /// flips the sign, which would flip the axes built in reset_evaluate_matrix and set_pivot.
        /// </summary>
        internal DRAROVEL_Point3D CrossProduct(
        DRAROVEL_Point3D _vector1,
        DRAROVEL_Point3D _vector2
        )
        {
            DRAROVEL_Point3D result = new DRAROVEL_Point3D() ;

            result.X = ( _vector1.Y * _vector2.Z ) - ( _vector1.Z * _vector2.Y ) ;
            result.Y = ( _vector1.Z * _vector2.X ) - ( _vector1.X * _vector2.Z ) ;
            result.Z = ( _vector1.X * _vector2.Y ) - ( _vector1.Y * _vector2.X ) ;

            return result ;
        }

        /// <summary>
        /// Rotation about Z from a cosine and sine. Under the row-vector form a point (x, y)
        /// becomes (x·cos + y·sin, −x·sin + y·cos), a clockwise turn by the angle; set_pivot passes
        /// the negated angle, so the net turn is counterclockwise, e.g. π/2 takes (1,0) to (0,1).
        /// </summary>
        internal double[,] Rotation(
        double cosAngle,
        double sinAngle
        )
        {
            double[,] result = new double[4,4] ;

            result  = Identity() ;
            result[0,0] = cosAngle ;
            result[0,1] = -sinAngle ;
            result[1,0] = sinAngle ;
            result[1,1] = cosAngle ;

            return result ;
        }

        /// <summary>
        /// Plain 4x4 product into a new array; neither input is modified. With row vectors p·(A·B)
        /// = (p·A)·B, so the first argument's transform is applied first.
        /// </summary>
        internal double[,] matrix_mul(
        double[,] _matrix1,
        double[,] _matrix2
        )
        {
            int i, j;

            double[,] d = new double[4,4] ;

            for( i = 0; i <= 3; i++ ) {
                for( j = 0; j <= 3; j++ ) {
                    d[ i, j ] = _matrix1[ i, 0 ] * _matrix2[ 0, j ] +
                                _matrix1[ i, 1 ] * _matrix2[ 1, j ] +
                                _matrix1[ i, 2 ] * _matrix2[ 2, j ] +
                                _matrix1[ i, 3 ] * _matrix2[ 3, j ] ;
                }
            }

            return d ;
        }

        /// <summary>
        /// Diagonal scale on X, Y and Z; a zero on one axis collapses that axis.
        /// </summary>
        internal double[,] Scale(
        DRAROVEL_Point3D _scale
        )
        {
            double[,] result = new double[4,4] ;

            result = Identity() ;
            result[0,0] = _scale.X ;
            result[1,1] = _scale.Y ;
            result[2,2] = _scale.Z ;

            return result ;
        }

        /// <summary>
        /// The offset goes in row 3, the row multiplied by the implicit w = 1 of a row vector.
        /// </summary>
        internal double[,] Translate(
        DRAROVEL_Point3D _translation
        )
        {
            double[,] result = new double[4,4] ;

            result = Identity() ;
            result[3,0] = _translation.X ;
            result[3,1] = _translation.Y ;
            result[3,2] = _translation.Z ;

            return result ;
        }

        /// <summary>
        /// Translate with the offset negated, which moves _origin onto (0,0,0).
        /// </summary>
        internal double[,] Origin2N(
        DRAROVEL_Point3D _origin
        )
        {
            double[,] result = new double[4,4] ;

            result = Identity() ;
            result[3,0] = -_origin.X ;
            result[3,1] = -_origin.Y ;
            result[3,2] = -_origin.Z ;

            return result ;
        }

        /// <summary>
        /// Puts the three axis vectors in rows 0, 1 and 2, so a point (x, y, z) maps to x·_Ex +
        /// y·_Ey + z·_Ez; for unit, mutually perpendicular axes this is a pure rotation into the
        /// frame the axes are expressed in.
        /// </summary>
        internal double[,] Axis2From(
        DRAROVEL_Point3D _Ex,
        DRAROVEL_Point3D _Ey,
        DRAROVEL_Point3D _Ez
        )
        {
            double[,] result = new double[4,4] ;

            result = Identity() ;
            result[0,0] = _Ex.X ;
            result[1,0] = _Ey.X ;
            result[2,0] = _Ez.X ;
            result[0,1] = _Ex.Y ;
            result[1,1] = _Ey.Y ;
            result[2,1] = _Ez.Y ;
            result[0,2] = _Ex.Z ;
            result[1,2] = _Ey.Z ;
            result[2,2] = _Ez.Z ;

            return result ;
        }

        /// <summary>
        /// Builds the view from a normal by choosing two axes perpendicular to it. A normal exactly
        /// equal to (0,0,1) leaves the identity; any other gets a right axis from a helper cross
        /// product and an up axis from normal cross right. The normal itself is not normalized, so
        /// it enters the matrix at the length it was passed.
        /// </summary>
        public void reset_evaluate_matrix(
        DRAROVEL_Point3D _viewNormal
        )
        {
            DRAROVEL_Point3D _right, _up ;

            m_viewMatrix = Identity() ;

            if( !( ( _viewNormal.X == 0.0 ) && ( _viewNormal.Y == 0.0 ) && ( _viewNormal.Z == 1.0 ) ) ) {
                // Near the Z axis, crossing with Z would give an almost zero vector, so within
                // 1/64 in X and Y the Y axis is used instead. Example: normal (1,0,0) is not near
                // Z, so right = (0,0,1)×(1,0,0) = (0,1,0) and up = (1,0,0)×(0,1,0) = (0,0,1).
                if( ( Math.Abs( _viewNormal.X ) < 0.015625 ) && ( Math.Abs( _viewNormal.Y ) < 0.015625 ) )
                    _right = Normalize( CrossProduct( LorlaRel.RENNORIX.__Global.GisPoint3D(0f, 1f, 0f), _viewNormal ) ) ;
                else
                    _right = Normalize( CrossProduct( LorlaRel.RENNORIX.__Global.GisPoint3D(0f, 0f, 1f), _viewNormal ) ) ;

                _up = Normalize( CrossProduct( _viewNormal, _right ) ) ;
                m_viewMatrix = Axis2From( _right, _up, _viewNormal ) ;
            }
            // The evaluation matrix is appended only while a push is active, so points pass
            // through the view first and then m_evalMatrix; a matrix set by set_pivot alone is not
            // included.
            if( m_pushCount > 0 )
                m_viewMatrix = matrix_mul( m_viewMatrix, m_evalMatrix ) ;

            return ;
        }

        /// <summary>
        /// Replaces m_evalMatrix, dropping any pushed matrices, with scale, then rotation by _angle
        /// about Z, then translation by _offset, then a change of frame whose axes come from _up_v.
        /// It leaves m_pushCount unchanged.
        /// </summary>
        public void set_pivot(
        DRAROVEL_Point3D _up_v,
        DRAROVEL_Point3D _scale,
        double _angle,
        DRAROVEL_Point3D _offset
        )
        {
            DRAROVEL_Point3D _right, _pivot ;


            m_evalMatrix = Identity() ;
            // Same near-Z test as reset_evaluate_matrix: the helper axis switches from Z to Y when
            // _up_v is within 1/64 of Z in X and Y, keeping the cross product away from zero
            // length.
            if( ( Math.Abs( _up_v.X ) < 0.015625 ) && ( Math.Abs( _up_v.Y ) < 0.015625 ) )
                _pivot = Normalize( CrossProduct( LorlaRel.RENNORIX.__Global.GisPoint3D(0f, 1f, 0f), _up_v ) ) ;
            else
                _pivot = Normalize( CrossProduct( LorlaRel.RENNORIX.__Global.GisPoint3D(0f, 0f, 1f), _up_v ) ) ;


            _right = Normalize( CrossProduct( _up_v, _pivot ) ) ;

            m_evalMatrix = matrix_mul( m_evalMatrix, Scale( _scale ) ) ;
            m_evalMatrix = matrix_mul( m_evalMatrix, Rotation( Math.Cos( -_angle ), Math.Sin( -_angle ) ) ) ;
            m_evalMatrix = matrix_mul( m_evalMatrix, Translate( _offset ) ) ;
            // Axis2From is applied last, so scale, rotation and offset act in the local frame
            // before it is mapped onto _pivot, _right and _up_v.
            m_evalMatrix = matrix_mul( m_evalMatrix, Axis2From( _pivot, _right, _up_v ) ) ;

            return ;
        }

        /// <summary>
        /// Appends an origin shift and a caller matrix to the current evaluation matrix and counts
        /// the push. Because matrix_mul builds new arrays, an array returned earlier by
        /// get_eval_matrix is left intact and can be passed to set_eval_matrix to undo the push.
        /// </summary>
        public void push_matrix(
        DRAROVEL_Point3D _origin,
        double[,] _matrix
        )
        {
            double[,] _local_m = new double[4,4] ;

            // The new matrix is built on the old one, which acts first, before the shift and
            // _matrix.
            double[,] _prev_m = m_evalMatrix ;
            ++m_pushCount ;

            _local_m = Identity() ;
            // The origin shift is prepended to the pushed matrix, so a point is first moved by minus
            // _origin and only then goes through _matrix. For example, origin (5,0,0) maps (5,0,0) to
            // (0,0,0) before _matrix applies.
            _local_m = Origin2N( _origin ) ;
            m_evalMatrix = matrix_mul( _prev_m, matrix_mul( _local_m, _matrix ) ) ;

            return ;
        }

        /// <summary>
        /// Applies m_viewMatrix to a 2D point with Z taken as 0, so row 2 is skipped; column 3 is
        /// not used and M is set to 0.
        /// </summary>
        public DRAROVEL_Point3D world_to_local2d(
        DRAROVEL_Point _point
        )
        {
            DRAROVEL_Point3D local ;

            local.X = ( _point.X * m_viewMatrix[0,0] ) + ( _point.Y * m_viewMatrix[1,0] ) + m_viewMatrix[3,0] ;
            local.Y = ( _point.X * m_viewMatrix[0,1] ) + ( _point.Y * m_viewMatrix[1,1] ) + m_viewMatrix[3,1] ;
            local.Z = ( _point.X * m_viewMatrix[0,2] ) + ( _point.Y * m_viewMatrix[1,2] ) + m_viewMatrix[3,2] ;
            local.M = 0 ;
            return local ;
        }

        /// <summary>
        /// Full 3D point times m_viewMatrix over rows 0 to 3 and columns 0 to 2; the w column is
        /// dropped and M is set to 0, so any projective part of the matrix is ignored.
        /// </summary>
        public DRAROVEL_Point3D world_to_local(
        DRAROVEL_Point3D _point
        )
        {
            DRAROVEL_Point3D local ;

            local.X = ( _point.X * m_viewMatrix[0, 0] ) +
                      ( _point.Y * m_viewMatrix[1, 0] ) +
                      ( _point.Z * m_viewMatrix[2, 0] ) +
                      m_viewMatrix[3, 0] ;

            local.Y = ( _point.X * m_viewMatrix[0, 1] ) +
                      ( _point.Y * m_viewMatrix[1, 1] ) +
                      ( _point.Z * m_viewMatrix[2, 1] ) +
                      m_viewMatrix[3, 1] ;

            local.Z = ( _point.X * m_viewMatrix[0, 2] ) +
                      ( _point.Y * m_viewMatrix[1, 2] ) +
                      ( _point.Z * m_viewMatrix[2, 2] ) +
                      m_viewMatrix[3, 2] ;

            local.M = 0 ;
            return local ;
        }

        /// <summary>
        /// Same product as world_to_local, but column 3 is also computed into M, so M carries the
        /// homogeneous w; with matrices built only from this class's helpers that w is 1.
        /// </summary>
        public DRAROVEL_Point3D map_to_world(
        DRAROVEL_Point3D _point
        )
        {
            DRAROVEL_Point3D world ;

            world.X = ( _point.X * m_viewMatrix[0, 0] ) +
                      ( _point.Y * m_viewMatrix[1, 0] ) +
                      ( _point.Z * m_viewMatrix[2, 0] ) +
                      m_viewMatrix[3, 0] ;

            world.Y = ( _point.X * m_viewMatrix[0, 1] ) +
                      ( _point.Y * m_viewMatrix[1, 1] ) +
                      ( _point.Z * m_viewMatrix[2, 1] ) +
                      m_viewMatrix[3, 1] ;

            world.Z = ( _point.X * m_viewMatrix[0, 2] ) +
                      ( _point.Y * m_viewMatrix[1, 2] ) +
                      ( _point.Z * m_viewMatrix[2, 2] ) +
                      m_viewMatrix[3, 2] ;

            world.M = ( _point.X * m_viewMatrix[0, 3] ) +
                      ( _point.Y * m_viewMatrix[1, 3] ) +
                      ( _point.Z * m_viewMatrix[2, 3] ) +
                      m_viewMatrix[3, 3];
            return world ;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so writes into it change m_evalMatrix
        /// directly.
        /// </summary>
        public double[,] get_eval_matrix(
        )
        {
            double[,] _matrix ;

            _matrix = m_evalMatrix ;
            return _matrix ;
        }

        /// <summary>
        /// Restores a matrix, such as one saved by get_eval_matrix before push_matrix, and undoes
        /// one push count. The count stops at 0, so extra calls still replace the matrix but cannot
        /// drive it negative.
        /// </summary>
        public void set_eval_matrix(
        double[,] _matrix
        )
        {
            m_evalMatrix = _matrix ;
            if( m_pushCount > 0 )
                --m_pushCount ;
        }
    }

    /// <summary>
    /// Rational B-spline curve: SetNurbs stores degree, control points, weights, knots and the
    /// usable knot index range; GetNurbsPoint evaluates one point with de Boor's algorithm on
    /// weighted coordinates.
    /// </summary>
    internal class CadNurbs
    {
        int m_degree ;
        TList<DRAROVEL_Point3D> m_points ;
        double[] m_weights ;
        double[] m_knots ;
        /// <summary>
        /// Knot indices [degree, knots.Length−1−degree] whose knot values bound the parameter span.
        /// </summary>
        int[] m_range ;

        /// <summary>
        /// Returns false and leaves every field as it was unless 1 &lt;= _k &lt;= points−1; e.g. 3
        /// points allow degree 1 or 2.
        /// </summary>
        public bool SetNurbs( int _k, TList<DRAROVEL_Point3D> _points, TList<Double> _uk, TList<Double> _weight )
        {
            int n, l, i;
            bool result = false;

            n = _points.Count ;

            if( _k < 1 )
                return result ;
            if( _k > n - 1 )
                return result ;

            m_points = _points ;
            m_degree = _k ;

            Array.Resize<Double>( ref m_weights, n ) ;
            // Missing weights make the curve non-rational, with every weight 1; given weights are
            // read for the first n indices only.
            if( _weight == null || _weight.Count == 0 ) {
                l = n - 1 ;
                for( i = 0; i <= l; i++ ) {
                    m_weights[ i ] = 1 ;
                }
            }
            else {
                l = n - 1 ;
                for( i = 0; i <= l; i++ ) {
                    m_weights[ i ] = _weight[ i ] ;
                }
            }

            // Without knots a uniform vector 0, 1, …, n+k is built; e.g. 4 points at degree 2 give
            // 0..6, seven knots.
            if( _uk == null || _uk.Count == 0 ) {
                l = n + m_degree + 1 ;
                Array.Resize<Double>( ref m_knots, l ) ;

                l = n + m_degree ;
                for( i = 0; i <= l; i++ ) {
                    m_knots[ i ] = (float)i ;
                }
            }
            else {
                l = n + m_degree + 1 ;
                Array.Resize<Double>( ref m_knots, l ) ;
                // A knot list of the wrong length is replaced by generated values: from index k+1
                // the value starts at 1 and rises after each index that is a multiple of k. For 4
                // points at degree 2 this writes 1,1,2,2 into indices 3..6; indices 0..2 are not
                // written here and keep what Array.Resize left, 0 for a new array.
                if( _uk.Count != n + m_degree + 1 ) {
                    int j ;
                    j = 1 ;
                    l = n + m_degree ;
                    for( i = m_degree + 1; i <= l; i++ ) {
                        m_knots[ i ] = (float)j ;
                        if( i % m_degree == 0 )
                            j++ ;
                    }
                }
                else
                    for( i = 0; i< _uk.Count ; i++ ) {
                        m_knots[ i ] = _uk[ i ] ;
                    }
            }

            // For seven knots at degree 2 the range is [2, 4].
            Array.Resize<int>( ref m_range, 2 ) ;
            m_range[ 0 ] = m_degree ;
            m_range[ 1 ] = m_knots.Length - 1 - m_degree ;
            result = true ;

            return result ;
        }

        /// <summary>
        /// _uk is a fraction from 0 to 1 across the valid span. For example, with span 2..4, 0.5
        /// gives t = 3. t is kept within the span, so s always lands on an interval.
        /// </summary>
        public DRAROVEL_Point3D GetNurbsPoint( double _uk )
        {
            int l, s, j, m, i;
            double kmin, kmax, t, u;
            DRAROVEL_Point3D[] d = null ;
            DRAROVEL_Point3D r ;

            kmin = m_knots[ m_range[ 0 ] ] ;
            kmax = m_knots[ m_range[ 1 ] ] ;
            t = _uk * ( kmax - kmin ) + kmin ;
            if( t < kmin )
                t = kmin ;
            if( t > kmax )
                t = kmax ;

            // Finds the first knot interval [s, s+1] that contains t; if none matches, the loop
            // ends with s = m_range[1].
            for( s = m_range[ 0 ]; s < m_range[ 1 ]; s++ ) {
                if( ( t >= m_knots[ s ] ) && ( t <= m_knots[ s+1 ] ) )
                    break;
            }
            // Each control point is lifted to homogeneous form (w·x, w·y, w·z, w), so the linear
            // blending below blends the weights too.
            m = m_points.Count ;
            Array.Resize<DRAROVEL_Point3D>( ref d, m ) ;
            l = m - 1 ;
            for( i = 0; i <= l; i++ ) {
                d[ i ].X = m_points[i].X * m_weights[ i ] ;
                d[ i ].Y = m_points[i].Y * m_weights[ i ] ;
                d[ i ].Z = m_points[i].Z * m_weights[ i ] ;
                d[ i ].M = m_weights[ i ] ;
            }

            // At level i, d[j] for j from s down to s−k+i becomes a blend of d[j−1] and d[j]; j
            // runs downward so d[j−1] still holds the previous level's value. Example: degree 1, 3
            // points, knots 0..4, _uk = 0.25 gives t = 1.5, s = 1, u = (1.5−1)/(2−1) = 0.5, so
            // d[1] becomes the midpoint of P0 and P1.
            l = m_degree + 1 ;
            for (i = 1; i <= l; i++)
            {
                for (j = s; j > (s - m_degree - 1 + i); j--)
                {
                    u = (t - m_knots[j]) / (m_knots[j + m_degree + 1 - i] - m_knots[j]);
                    d[j].X = (1 - u) * d[j - 1].X + u * d[j].X;
                    d[j].Y = (1 - u) * d[j - 1].Y + u * d[j].Y;
                    d[j].Z = (1 - u) * d[j - 1].Z + u * d[j].Z;
                    d[j].M = (1 - u) * d[j - 1].M + u * d[j].M;
                }
            }

            // Dividing by the blended weight in M projects back to ordinary coordinates; the
            // result's M is set to 0.
            r.X = d[s].X / d[s].M ;
            r.Y = d[s].Y / d[s].M ;
            r.Z = d[s].Z / d[s].M ;
            r.M = 0 ;
            return r ;
        }
    }

    internal class CadArc
    {
        /// <summary>
        /// Turns the chord from _pt_from to _pt_to and the factor in _pt_from.M into a circle
        /// center, equal X and Y radii and start and end angles in radians. It returns false and
        /// leaves every ref argument untouched when the points coincide in X and Y or the factor is
        /// 0. Only X and Y shape the arc; the center takes _pt_from.Z.
        /// </summary>
        public static bool DrawArc(
        DRAROVEL_Shape _shape,
        DRAROVEL_Point3D _pt_from,
        DRAROVEL_Point3D _pt_to,
        ref DRAROVEL_Point3D _center,
        ref Double _xradius,
        ref Double _yradius,
        ref Double _sang,
        ref Double _eang,
        ref Double _angle
        )
        {
            double c, h, r, j, k, g, o;
            bool a;
            DRAROVEL_Point l, i, _unit_normal;
            double e, f, d;
            DRAROVEL_Point3D b;
            double _start_angle, _end_angle, _angle_diff;
            bool result = false;

            c = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _pt_to.X - _pt_from.X ) +
                                            LorlaRel.RTL.__Global.Sqr( _pt_to.Y - _pt_from.Y ) );

            if ( ( c == 0 ) || ( _pt_from.M == 0 ) )
                return result ;

            // With c the chord and h = M·c/2 the height of the arc above the chord, r = h/2 +
            // c²/(8h) is the circle radius; its sign follows M and g keeps the magnitude. Example:
            // (0,0) to (2,0) with M = 0.5 gives c = 2, h = 0.5, r = 1.25.
            j = _pt_from.M ;
            h = ( j * c ) / 2 ;
            r = ( h / 2 ) + ( c * c ) / ( 8 * h ) ;
            g = Math.Abs( r ) ;
            a = j < 0 ;

            if( a )
                j *= -1 ;

            k = Math.Abs( j * ( c / 2 ) ) ;

            // o is the signed distance from the chord midpoint to the center along the chord
            // normal, g − |h| in size. In the example M = 0.5 gives o = 0.75 and center (1, 0.75),
            // while M = −0.5 gives o = −0.75 and center (1, −0.75), so the sign of M picks the
            // side of the chord.
            if( a )
                o = -( g - k ) ;
            else
                o = -( k - g ) ;

            l.X = _pt_from.X - _pt_to.X ;
            l.Y = _pt_from.Y - _pt_to.Y ;
            i.X = _pt_to.X + ( 0.5 * l.X ) ;
            i.Y = _pt_to.Y + ( 0.5 * l.Y ) ;
            // The normal is the chord direction turned a quarter turn; its length e equals c,
            // which was checked to be nonzero, so the division is defined.
            _unit_normal.X = l.Y ;
            _unit_normal.Y = -l.X ;
            e = Math.Sqrt( _unit_normal.X * _unit_normal.X + _unit_normal.Y * _unit_normal.Y ) ;
            _unit_normal.X = _unit_normal.X / e ;
            _unit_normal.Y = _unit_normal.Y / e ;
            b.X = i.X + ( _unit_normal.X * o ) ;
            b.Y = i.Y + ( _unit_normal.Y * o ) ;
            b.Z = _pt_from.Z ;
            b.M = 0 ;

            // f records whether the chord rises in Y; with M < 0 and a rising chord both angles
            // get 180° added and _angle reports π.
            if( _pt_to.Y > _pt_from.Y )
                f = 1.0 ;
            else
                f = -1.0 ;

            // d is the angle in degrees of the vector from the start point to the center; the
            // branch maps it to the negated angle of the vector from the center back to the start
            // point, inside −180..180.
            d = LorlaRel.RTL.__Global.ArcTan2( b.Y - _pt_from.Y, b.X - _pt_from.X ) * 180 / Math.PI ;

            if( ( a ) && ( f == 1 ) )
                d += f * 180 ;
            if( d > 0 )
                _start_angle = -( d - 180 ) ;
            else
                _start_angle = -( d + 180 ) ;

            d = LorlaRel.RTL.__Global.ArcTan2( b.Y - _pt_to.Y, b.X - _pt_to.X ) * 180 / Math.PI ;

            if( ( a ) && ( f == 1 ) )
                d += f * 180 ;

            if( d > 0 )
                _end_angle = -( d - 180 ) ;
            else
                _end_angle = -( d + 180 ) ;

            // For M > 0 an end angle above the start is recomputed from the end-point direction;
            // for M < 0 an end below the start gets 360° added, so the end is never below the
            // start.
            if( ( !a ) && ( _start_angle < _end_angle ) )
                _end_angle = ( -180 ) + ( f * d ) ;

            if( ( a ) && ( _start_angle > _end_angle ) )
                _end_angle += 360 ;

            _angle_diff = 0 ;

            if( ( a ) && ( f == 1 ) )
                _angle_diff = f * 180 ;

            // The ref outputs are written only here, after every step has run; the degree values
            // are converted with DegToRad.
            _center = b ;
            _xradius = g ;
            _yradius = g ;
            _sang = LorlaRel.RTL.__Global.DegToRad( _start_angle ) ;
            _eang = LorlaRel.RTL.__Global.DegToRad( _end_angle ) ;
            _angle = LorlaRel.RTL.__Global.DegToRad( _angle_diff ) ;
            result = true ;

            return result ;
        }
    }

    /// <summary>
    /// Plain record of layer display settings; create fills the defaults.
    /// </summary>
    internal class CadLayerStyle
    {
        public string Name ;
        public bool Visible ;
        public int Color ;
        public int Width ;
        public LorlaRel.RENNORIX.DRAROVEL_PenStyle PenStyle ;
        public string LineType ;
        public string Description ;
        public object Tag ;

        /// <summary>
        /// Returns the new style typed as object, so callers cast it back to CadLayerStyle;
        /// defaults are visible, color 1, width 1, solid pen, empty LineType and Description, and
        /// no Tag.
        /// </summary>
        public static object create( string _name )
        {
            CadLayerStyle t = new CadLayerStyle() ;
            t.Name = _name ;
            t.Visible = true ;
            t.Color = 1 ;
            t.Width = 1 ;
            t.PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            t.Description = "" ;
            t.LineType = "" ;
            t.Tag = null ;

            object result = t ;
            return result ;
        }
    }
}
