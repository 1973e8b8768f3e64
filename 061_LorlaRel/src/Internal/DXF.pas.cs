/*
 * Holds shared numeric limits and default material names for import, 4x4 matrix helpers over
 * SceneMatrix and SceneVector, and bit values for scene flags. The matrix helpers treat
 * SceneMatrix as four rows of four fields, in the order Identity assigns them. Transform uses the
 * first three rows and adds the fourth field of each row as a translation. RotationFromAngles
 * builds three single-angle rotations from Identity and combines them through Multiply.
 */
namespace Internal {
    internal class ImportConstants
    {
        public const int MaxTrianglesPerMesh = 1000000 ;
        
        public const int MaxVerticesPerMesh = 1000000 ;
        
        public const int MaxWeights = 4 ;
        
        public const int CacheSize = 12 ;
        
        public const int MaxFaceIndices = 32767 ;
        
        /// <summary>
        /// These three limits equal int.MaxValue.
        /// </summary>
        public const int MaxBoneWeights = 2147483647 ;
        
        public const int MaxVertices = 2147483647 ;
        
        public const int MaxFaces = 2147483647 ;
        
        public const int MaxColorSets = 8 ;
        
        public const int MaxTextureCoordSets = 8 ;
        
        public const int MaxBones = 60 ;
        
        public const double DeboneThreshold = 1.0 ;
        
        public const int MaxStringLength = 1024 ;
        
        public const string DefaultMaterialName = "DefaultMaterial" ;
        
        public const string TexturedDefaultMaterialName = "TexturedDefaultMaterial" ;
    }
    
    internal class MatrixUtils
    {
        /// <summary>
        /// The diagonal fields NXv4, rXvg, XXv7 and JXvU are 1 and the twelve others are 0, so
        /// Transform with this matrix returns the vector unchanged.
        /// </summary>
        public static SceneMatrix Identity()
        {
          SceneMatrix result ;
          
          result.NXv4 = 1.0f ;
          result.RXvf = 0.0f ;
          result.gXvl = 0.0f ;
          result.EXvy = 0.0f ;
          
          result.PXv9 = 0.0f ;
          result.rXvg = 1.0f ;
          result.HXvJ = 0.0f ;
          result.CXvw = 0.0f ;
          
          result.xXvT = 0.0f ;
          result.vXv8 = 0.0f ;
          result.XXv7 = 1.0f ;
          result.QXva = 0.0f ;
          
          result.pXv6 = 0.0f ;
          result.kXvi = 0.0f ;
          result.SXvL = 0.0f ;
          result.JXvU = 1.0f ;
          
          return result ;
        }
        
        public static SceneMatrix Multiply( SceneMatrix m1, SceneMatrix m2 )
        {
          // In the row reading that Transform uses, result field (i, j) is row i of m2 times
          // column j of m1, so the product is m2 times m1. Transform(Multiply(m1, m2), v)
          // therefore applies m1 first and m2 second.
          SceneMatrix result ;
          
          result.NXv4 = m1.NXv4 * m2.NXv4 + m1.PXv9 * m2.RXvf + m1.xXvT * m2.gXvl + m1.pXv6 * m2.EXvy ;
          result.RXvf = m1.RXvf * m2.NXv4 + m1.rXvg * m2.RXvf + m1.vXv8 * m2.gXvl + m1.kXvi * m2.EXvy ;
          result.gXvl = m1.gXvl * m2.NXv4 + m1.HXvJ * m2.RXvf + m1.XXv7 * m2.gXvl + m1.SXvL * m2.EXvy ;
          result.EXvy = m1.EXvy * m2.NXv4 + m1.CXvw * m2.RXvf + m1.QXva * m2.gXvl + m1.JXvU * m2.EXvy ;
          
          result.PXv9 = m1.NXv4 * m2.PXv9 + m1.PXv9 * m2.rXvg + m1.xXvT * m2.HXvJ + m1.pXv6 * m2.CXvw ;
          result.rXvg = m1.RXvf * m2.PXv9 + m1.rXvg * m2.rXvg + m1.vXv8 * m2.HXvJ + m1.kXvi * m2.CXvw ;
          result.HXvJ = m1.gXvl * m2.PXv9 + m1.HXvJ * m2.rXvg + m1.XXv7 * m2.HXvJ + m1.SXvL * m2.CXvw ;
          result.CXvw = m1.EXvy * m2.PXv9 + m1.CXvw * m2.rXvg + m1.QXva * m2.HXvJ + m1.JXvU * m2.CXvw ;
          
          result.xXvT = m1.NXv4 * m2.xXvT + m1.PXv9 * m2.vXv8 + m1.xXvT * m2.XXv7 + m1.pXv6 * m2.QXva ;
          result.vXv8 = m1.RXvf * m2.xXvT + m1.rXvg * m2.vXv8 + m1.vXv8 * m2.XXv7 + m1.kXvi * m2.QXva ;
          result.XXv7 = m1.gXvl * m2.xXvT + m1.HXvJ * m2.vXv8 + m1.XXv7 * m2.XXv7 + m1.SXvL * m2.QXva ;
          result.QXva = m1.EXvy * m2.xXvT + m1.CXvw * m2.vXv8 + m1.QXva * m2.XXv7 + m1.JXvU * m2.QXva ;
          
          result.pXv6 = m1.NXv4 * m2.pXv6 + m1.PXv9 * m2.kXvi + m1.xXvT * m2.SXvL + m1.pXv6 * m2.JXvU ;
          result.kXvi = m1.RXvf * m2.pXv6 + m1.rXvg * m2.kXvi + m1.vXv8 * m2.SXvL + m1.kXvi * m2.JXvU ;
          result.SXvL = m1.gXvl * m2.pXv6 + m1.HXvJ * m2.kXvi + m1.XXv7 * m2.SXvL + m1.SXvL * m2.JXvU ;
          result.JXvU = m1.EXvy * m2.pXv6 + m1.CXvw * m2.kXvi + m1.QXva * m2.SXvL + m1.JXvU * m2.JXvU ;
          
          return result ;
        }
        
        public static SceneVector Transform( SceneMatrix m, SceneVector v )
        {
          SceneVector result ;
          
          // The fourth row (pXv6, kXvi, SXvL, JXvU) is not read, so there is no division by a w
          // term. Example: the identity with EXvy set to 5 maps (1, 2, 3) to (6, 2, 3).
          result.wXvA = m.NXv4 * v.wXvA + m.RXvf * v.dXvZ + m.gXvl * v.EXvz + m.EXvy ;
          result.dXvZ = m.PXv9 * v.wXvA + m.rXvg * v.dXvZ + m.HXvJ * v.EXvz + m.CXvw ;
          result.EXvz = m.xXvT * v.wXvA + m.vXv8 * v.dXvZ + m.XXv7 * v.EXvz + m.QXva ;
          
          return result ;
        }
        
        public static SceneMatrix RotationFromAngles( LorlaRel.RENNORIX.DRAROVEL_SingleVector ang )
        {
          SceneMatrix rotx = Identity() ;
          SceneMatrix roty = Identity() ;
          SceneMatrix rotz = Identity() ;
          SceneMatrix result = Identity() ;
          
          // The matrix stored in rotz takes angle ang.X and changes only the second and third
          // coordinates: y' = cos*y - sin*z and z' = sin*y + cos*z. In the same way, roty uses
          // ang.Y on the first and third coordinates, and rotx uses ang.Z on the first and second.
          rotz.rXvg = (float)LorlaRel.RTL.__Global.Cos( ang.X ) ;
          rotz.XXv7 = rotz.rXvg ;
          rotz.vXv8 = (float)LorlaRel.RTL.__Global.Sin( ang.X ) ;
          rotz.HXvJ = -(rotz.vXv8) ;
          
          roty.NXv4 = (float)LorlaRel.RTL.__Global.Cos( ang.Y ) ;
          roty.XXv7 = roty.NXv4 ;
          roty.gXvl = (float)LorlaRel.RTL.__Global.Sin( ang.Y ) ;
          roty.xXvT = -(roty.gXvl) ;
          
          rotx.NXv4 = (float)LorlaRel.RTL.__Global.Cos( ang.Z ) ;
          rotx.rXvg = rotx.NXv4 ;
          rotx.PXv9 = (float)LorlaRel.RTL.__Global.Sin( ang.Z ) ;
          rotx.RXvf = -(rotx.PXv9) ;
          
          // Because Multiply(a, b) gives b times a, the result is rotx times rotz times roty. A
          // transformed vector is therefore turned by ang.Y first, then ang.X, then ang.Z. All
          // angles at 0 give the identity.
          result = Multiply( result, roty ) ;
          result = Multiply( result, rotz ) ;
          result = Multiply( result, rotx ) ;
          
          return result ;
        }
    }
    
    internal class SceneFlags
    {
        /// <summary>
        /// The flags are powers of two, so several of them can be combined with bitwise OR in one
        /// value.
        /// </summary>
        public const int Incomplete = 1 ;
        
        public const int Validated = 2 ;
        
        public const int ValidationWarning = 4 ;
        
        public const int NonVerboseFormat = 8 ;
    }
}
