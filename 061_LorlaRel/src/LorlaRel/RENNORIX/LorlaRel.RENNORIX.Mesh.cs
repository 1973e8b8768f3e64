/*
 * Builds an indexed triangle mesh and supplies the vector math for it. T_MeshBuilder records every
 * triangle corner in order, keeps a separate list of distinct positions, and maps each position to
 * its one-based index in that list through a dictionary. BuildFaces turns each run of three
 * recorded corners into a face whose indices point into the distinct list. Prepare must be called
 * with the triangle count before vertices or faces are added, because AddVertex and AddFace write
 * into preallocated arrays without growing them. T_Vector3Utils derives a unit triangle normal
 * from three corners.
 */
namespace LorlaRel.RENNORIX {

using System ;
 
using LorlaRel.RTL ;

    /// <summary>
    /// For internal use only.
    /// </summary>
    internal struct T_FaceRecord {
    
        /// <summary>
        /// Three one-based indices into unqPointList; a zero marks a corner whose position was not
        /// in the lookup.
        /// </summary>
        public int[] I ;
        /// <summary>
        /// Face normal; BuildFaces takes it from the first corner's normal.
        /// </summary>
        public DRAROVEL_SingleVector N ;
    }
    
    /// <summary>
    /// For internal use only.
    /// </summary>
    internal struct T_FaceVertex {
    
        public DRAROVEL_SingleVector P ;
        public DRAROVEL_SingleVector N ;
    }
    
    /// <summary>
    /// For internal use only.
    /// </summary>
    internal class T_MeshBuilder : DRAROVEL_ObjectDisposable
    {
      /// <summary>
      /// Maps a position to its one-based index in unqPointList; a repeated position keeps the
      /// index of its first occurrence.
      /// </summary>
      internal LorlaRel.RTL.TDictionary<DRAROVEL_SingleVector, int> vertexLookup;
      internal T_FaceRecord[] faceList;
      internal int numFaces ;
      internal T_FaceVertex[] unqPointList;
      /// <summary>
      /// Every corner in insertion order, repeats included; BuildFaces reads it in groups of three.
      /// </summary>
      internal T_FaceVertex[] allPointList;
      internal int numAllPoints ;
      internal int numUnqPoints ;

      protected internal override void doDestroy()
      {
        // FreeObject takes a ref object, so the field goes through a local and the result is
        // written back.
        Object a = vertexLookup;
        LorlaRel.RTL.__Global.FreeObject( ref a );
        vertexLookup = (LorlaRel.RTL.TDictionary<DRAROVEL_SingleVector, int>)a;
        faceList = null;
        unqPointList = null;
        allPointList = null;
        base.doDestroy();
      }

      public T_MeshBuilder()
      {
        vertexLookup = new LorlaRel.RTL.TDictionary<DRAROVEL_SingleVector, int>();
        
        Reset();
      }
      
      public void Reset()
      {
        vertexLookup.Clear();
        faceList = null;
        unqPointList = null;
        allPointList = null;
        numFaces = 0;
        numUnqPoints = 0;
        numAllPoints = 0;
      }
      
      /// <summary>
      /// Grows the arrays while keeping their contents: one face slot and three point slots per
      /// triangle. Calls with 4 and then 2 give 6 face slots and 18 slots in each point list.
      /// Counters are not reset.
      /// </summary>
      public void Prepare(
        int _triangles
      )
      {
        int i = 0;
        int l;
        if ( faceList != null)
          i = faceList.Length;
        else
          i = 0;
        l = i + _triangles;
        {
          Array.Resize<T_FaceRecord>( ref faceList, l );
        }
        if ( unqPointList != null)
          i = unqPointList.Length;
        else
          i = 0;
        l = i + (_triangles * 3);
        {
          Array.Resize<T_FaceVertex>( ref unqPointList, l );
        }
        if ( allPointList != null)
          i = allPointList.Length;
        else
          i = 0;
        l = i + (_triangles * 3);
        {
          Array.Resize<T_FaceVertex>( ref allPointList, l );
        }
      }

      public void AddVertex(
        DRAROVEL_SingleVector _v,
        DRAROVEL_SingleVector _n
      )
      {
        // Only the first occurrence of a position enters the unique list. Its stored index is the
        // slot plus one, so the first distinct point gets 1.
        if ( !vertexLookup.ContainsKey(_v)) {
          vertexLookup.Add(_v, numUnqPoints + 1);
          unqPointList[numUnqPoints].P = _v;
          unqPointList[numUnqPoints].N = _n;
          numUnqPoints = (numUnqPoints + 1);
        }
        // Each call is recorded here, even for a repeated position, so every corner keeps its own
        // normal.
        allPointList[numAllPoints].P = _v;
        allPointList[numAllPoints].N = _n;
        numAllPoints = (numAllPoints + 1);
      }
      
      public void AddFace(
        DRAROVEL_SingleVector _v1,
        DRAROVEL_SingleVector _v2,
        DRAROVEL_SingleVector _v3,
        DRAROVEL_SingleVector _n
      )
      {
        T_FaceRecord rec = new T_FaceRecord();
        int indx;
        
        rec.I = new int[3];
        rec.I[0] = 0;
        rec.I[1] = 0;
        rec.I[2] = 0;
        // An unknown position leaves the index at 0, which no real point has.
        if (vertexLookup.TryGetValue(_v1, out indx))
          rec.I[0] = indx;
        if (vertexLookup.TryGetValue(_v2, out indx))
          rec.I[1] = indx;
        if (vertexLookup.TryGetValue(_v3, out indx))
          rec.I[2] = indx;
        rec.N = _n;
        faceList[numFaces] = rec;
        numFaces = (numFaces + 1);
      }
      
      public void BuildFaces()
      {
        T_MeshBuilder self__ = this;
        int i;

        // Restarting the count rebuilds faces from scratch, overwriting any added earlier through
        // AddFace.
        numFaces = 0;
        {
        i = 0 ;
        // The bound drops a trailing one or two corners that cannot complete a triangle; with 7
        // points, i takes only 0 and 3.
        for( ; i<(numAllPoints - 2); i += 3 )
        {
          self__.AddFace(allPointList[i].P, allPointList[i + 1].P, allPointList[i + 2].P, allPointList[i].N);
        }
        }
      }
    }
    
    /// <summary>
    /// For internal use only.
    /// </summary>
    internal class T_Vector3Utils
    {
        /// <summary>
        /// For internal use only.
        /// </summary>
      public static void v3Add(
        out DRAROVEL_SingleVector _vOut,
        DRAROVEL_SingleVector _v1,
        DRAROVEL_SingleVector _v2
      )
        {
            _vOut.X = _v1.X + _v2.X;
            _vOut.Y = _v1.Y + _v2.Y;
            _vOut.Z = _v1.Z + _v2.Z;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
      public static void v3Subtract(
        out DRAROVEL_SingleVector _vOut,
        DRAROVEL_SingleVector _v1,
        DRAROVEL_SingleVector _v2
      )
        {
            _vOut.X = _v1.X - _v2.X;
            _vOut.Y = _v1.Y - _v2.Y;
            _vOut.Z = _v1.Z - _v2.Z;
        }

      /// <summary> 
      /// For internal use only.
      /// </summary>
      public static void v3Cross(      
        out DRAROVEL_SingleVector _vOut,  
        DRAROVEL_SingleVector _v1,    
        DRAROVEL_SingleVector _v2     
      )                           
        {
            // Cross product components; for example (1,0,0) crossed with (0,1,0) gives (0,0,1).
            _vOut.X = (_v1.Y * _v2.Z - _v1.Z * _v2.Y);
            _vOut.Y = (_v1.Z * _v2.X - _v1.X * _v2.Z);
            _vOut.Z = (_v1.X * _v2.Y - _v1.Y * _v2.X);
        }

       /// <summary>
       /// For internal use only.
       /// </summary>
      public static void v3Normalize(
        out DRAROVEL_SingleVector _vOut,
        DRAROVEL_SingleVector _v
     )
        {
            double dTmp;

            // Copying first fully assigns the out parameter before the early return.
            _vOut = _v;
            dTmp = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(_v.X) + LorlaRel.RTL.__Global.Sqr(_v.Y) + LorlaRel.RTL.__Global.Sqr(_v.Z));

            // A zero-length vector cannot be scaled, so (0,0,0) comes back as (0,1,0).
            if (dTmp == 0.0) {
                _vOut.Y = 1.0f;
                return;
            }
            // The division is done in double and then narrowed back to float.
            _vOut.X = (float)(_vOut.X/ dTmp);
            _vOut.Y = (float)(_vOut.Y/ dTmp);
            _vOut.Z = (float)(_vOut.Z/ dTmp);

        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        public static DRAROVEL_SingleVector triangleNormal(
          DRAROVEL_SingleVector _v0,
          DRAROVEL_SingleVector _v1,
          DRAROVEL_SingleVector _v2
        )
        {
            DRAROVEL_SingleVector _vOut;
            DRAROVEL_SingleVector v1, v2;

            // The edges run from _v0 to _v1 and from _v0 to _v2, and their cross product is taken
            // in that order. For example, (0,0,0), (1,0,0), (0,1,0) yield (0,0,1).
            v3Subtract(out v2, _v1, _v0);
            v3Subtract(out v1, _v2, _v0);
            v3Cross(out _vOut, v2, v1);
            v3Normalize(out _vOut, _vOut);

            DRAROVEL_SingleVector ret = _vOut;
            return ret;
        }
    }
}
