/*
 * Supports a threaded tile renderer for a map viewer and building indexed triangle meshes.
 * MeshBuilder collects triangle corners, merges vertices that share a position through a
 * dictionary, and then turns each run of three corners into a face. VectorMath supplies the vector
 * arithmetic behind face normals. DRAROVEL_TilerHelper owns one render worker per segment plus a
 * label worker, a request queue filled by Request, RequestLabels and RequestRepaint, and an LRU
 * cache of tiles keyed by scale and grid position. requestLock guards the queue, contexts and
 * suspend counters, and cacheLock guards the tile dictionary and the newest/oldest list.
 */
using Internal;
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal {
   /// <summary>
   /// One triangle: three vertex indices as stored in MeshBuilder.vertexMap, plus the normal taken
   /// from the triangle's first corner.
   /// </summary>
   internal struct MeshFace {
      internal int[] Indices;
      internal DRAROVEL_SingleVector Normal;
   }

   /// <summary>
   /// Accumulates triangle corners and derives indexed faces from them; Reserve must size the
   /// arrays before any AddCorner or BuildFaces call, because Reset leaves them null.
   /// </summary>
   internal class MeshBuilder : DRAROVEL_ObjectDisposable {
      /// <summary>
      /// Maps each distinct position to one more than its slot in vertices, so stored indices start
      /// at 1 and 0 is free to mean "not found" in AddFace.
      /// </summary>
      internal TDictionary<DRAROVEL_SingleVector, int> vertexMap;
      internal MeshFace[] faces;
      internal int faceCount;
      internal T_FaceVertex[] vertices;
      internal T_FaceVertex[] corners;
      internal int cornerCount;
      internal int vertexCount;
      /// <summary>
      /// The dictionary goes through FreeObject by reference and gets back whatever that call
      /// leaves; the arrays are simply dropped.
      /// </summary>
      protected internal override void doDestroy() {
         object obj = vertexMap;
         LorlaRel.RTL.__Global.FreeObject(ref obj);
         vertexMap = (TDictionary<DRAROVEL_SingleVector, int>)obj;
         faces = null;
         vertices = null;
         corners = null;
         base.doDestroy();
      }

      public MeshBuilder() {
         vertexMap = new TDictionary<DRAROVEL_SingleVector, int>();
         Reset();
      }

      /// <summary>
      /// Empties the dictionary and drops all arrays, so a Reserve call is needed again before
      /// adding corners.
      /// </summary>
      public void Reset() {
         vertexMap.Clear();
         faces = null;
         vertices = null;
         corners = null;
         faceCount = (0);
         vertexCount = (0);
         cornerCount = (0);
      }

      /// <summary>
      /// Grows the arrays rather than replacing them: faces by _count and vertices and corners by
      /// three per triangle. For example, Reserve(2) on empty arrays gives 2 faces and 6 slots
      /// each, and a second Reserve(2) raises these to 4 and 12 while keeping the existing
      /// contents.
      /// </summary>
      public void Reserve(int _count) {
         var size = 0;
         {
            size = ((faces != null) ? faces.Length : 0) + _count;
            Array.Resize(ref faces, size);
            size = ((vertices != null) ? vertices.Length : 0) + (_count * 3);
            Array.Resize(ref vertices, size);
            size = ((corners != null) ? corners.Length : 0) + (_count * 3);
            Array.Resize(ref corners, size);
         }
      }

      /// <summary>
      /// Every call records a corner, but a vertex is added only for a position not seen before, so
      /// the first normal seen for a position is the one kept. For example, two triangles sharing
      /// an edge add 6 corners but only 4 vertices.
      /// </summary>
      public void AddCorner(DRAROVEL_SingleVector _position, DRAROVEL_SingleVector _normal) {
         if (!vertexMap.ContainsKey(_position)) {
            // The stored value is the slot number plus one, so the first vertex gets index 1.
            vertexMap.Add(_position, vertexCount + 1);
            vertices[vertexCount].P = _position;
            vertices[vertexCount].N = _normal;
            vertexCount++;
         }

         corners[cornerCount].P = _position;
         corners[cornerCount].N = _normal;
         cornerCount++;
      }

      /// <summary>
      /// Looks up each position in vertexMap; a position that was never added leaves its index at
      /// 0, which no stored vertex uses.
      /// </summary>
      public void AddFace(DRAROVEL_SingleVector _v1, DRAROVEL_SingleVector _v2,
                          DRAROVEL_SingleVector _v3, DRAROVEL_SingleVector _normal) {
         var face = new MeshFace();
         face.Indices = new int[3];
         face.Indices[0] = 0;
         face.Indices[1] = 0;
         face.Indices[2] = 0;

         var index = 0;
         if (vertexMap.TryGetValue(_v1, out index)) face.Indices[0] = index;

         if (vertexMap.TryGetValue(_v2, out index)) face.Indices[1] = index;

         if (vertexMap.TryGetValue(_v3, out index)) face.Indices[2] = index;

         face.Normal = _normal;
         // Writes straight into the reserved slot, so faces must have room for faceCount + 1
         // entries.
         ref var wsStructAlias = ref faces[faceCount]; wsStructAlias = face;
         faceCount++;
      }

      /// <summary>
      /// Rebuilds the face list from scratch by restarting faceCount at 0, and takes the normal of
      /// each face from its first corner.
      /// </summary>
      public void BuildFaces() {
         var _self = this;
         faceCount = (0);
         {
            // Only whole triples are used. For example, with cornerCount 7 the limit is 4, so i
            // takes 0 and 3, giving two faces and leaving corner 6 unused.
            int tmp_ForLimit_3 = (cornerCount - (3));
            for (var i = (0); i <= tmp_ForLimit_3; i += 3)
               _self.AddFace(corners[i].P, corners[i + 1].P, corners[i + 2].P, corners[i].N);
         }
      }
   }

   /// <summary>
   /// Component-wise vector helpers that write their result through an out parameter.
   /// </summary>
   internal class VectorMath {
      public static void Add(out DRAROVEL_SingleVector _result,
                             DRAROVEL_SingleVector _v1,
                             DRAROVEL_SingleVector _v2) {
         _result.X = _v1.X + _v2.X;
         _result.Y = _v1.Y + _v2.Y;
         _result.Z = _v1.Z + _v2.Z;
      }

      public static void Subtract(out DRAROVEL_SingleVector _result,
                                  DRAROVEL_SingleVector _v1,
                                  DRAROVEL_SingleVector _v2) {
         _result.X = _v1.X - _v2.X;
         _result.Y = _v1.Y - _v2.Y;
         _result.Z = _v1.Z - _v2.Z;
      }

      /// <summary>
      /// Right-handed cross product; for example, (1,0,0) x (0,1,0) gives (0,0,1).
      /// </summary>
      public static void Cross(out DRAROVEL_SingleVector _result,
                               DRAROVEL_SingleVector _v1,
                               DRAROVEL_SingleVector _v2) {
         _result.X = (_v1.Y * _v2.Z) - (_v1.Z * _v2.Y);
         _result.Y = (_v1.Z * _v2.X) - (_v1.X * _v2.Z);
         _result.Z = (_v1.X * _v2.Y) - (_v1.Y * _v2.X);
      }

      /// <summary>
      /// Computes the length in double precision and casts each divided component back to float.
      /// </summary>
      public static void Normalize(out DRAROVEL_SingleVector _result,
                                   DRAROVEL_SingleVector _v) {
         var length = 0.0;
         length = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(_v.X) + LorlaRel.RTL.__Global.Sqr(_v.Y) + LorlaRel.RTL.__Global.Sqr(_v.Z));

         // A zero-length input has zero X and Z, so this branch returns (0,1,0) instead of
         // dividing by zero.
         if (length == 0) {
            _result.X = _v.X;
            _result.Y = 1;
            _result.Z = _v.Z;
            return;
         }
         _result.X = (float)(_v.X / length);
         _result.Y = (float)(_v.Y / length);
         _result.Z = (float)(_v.Z / length);
      }

      /// <summary>
      /// Normal of the plane through three points, from (p2 - p1) x (p3 - p1), normalized. For
      /// example, (0,0,0), (1,0,0), (0,1,0) give (0,0,1); collinear points give a zero cross
      /// product and so (0,1,0).
      /// </summary>
      public static DRAROVEL_SingleVector FaceNormal(DRAROVEL_SingleVector _p1,
                                                 DRAROVEL_SingleVector _p2,
                                                 DRAROVEL_SingleVector _p3) {
         DRAROVEL_SingleVector normal, edge1, edge2;
         Subtract(out edge1, _p2, _p1);
         Subtract(out edge2, _p3, _p1);
         Cross(out normal, edge1, edge2);
         Normalize(out normal, normal);
         var result = normal;
         return result;
      }
   }
}
namespace LorlaRel.RENNORIX {
   /// <summary>
   /// Creates the viewer objects that DRAROVEL_TilerHelper's constructor gives to each worker; the
   /// returned object is cast to IGIS_Viewer there.
   /// </summary>
   public abstract class DRAROVEL_ViewerBmpFactory {
      public abstract Object CreateViewer();

      protected internal DRAROVEL_ViewerBmpFactory() {
      }
   }

   /// <summary>
   /// One segment's slice of a tile, holding its own bitmap and critical section so that a worker
   /// can render into it while others read it.
   /// </summary>
   public class DRAROVEL_TilerSubtile : DRAROVEL_ObjectDisposable {
      internal TCriticalSection lockSection;
      internal bool obsolete;
      internal DRAROVEL_Bitmap bitmap;
      protected internal override void doDestroy() {
         object obj = bitmap;
         LorlaRel.RTL.__Global.FreeObject(ref obj);
         bitmap = (DRAROVEL_Bitmap)obj;
         obj = lockSection;
         LorlaRel.RTL.__Global.FreeObject(ref obj);
         lockSection = (TCriticalSection)obj;
         base.doDestroy();
      }

      public DRAROVEL_TilerSubtile() {
         lockSection = new TCriticalSection();
         // A new subtile starts obsolete with no bitmap, so it counts as needing a render.
         obsolete = (true);
         bitmap = (null);
      }

      /// <summary>
      /// Lock and Unlock must be paired; they wrap lockSection directly with no counting.
      /// </summary>
      public void Lock() {
         lockSection.Enter();
      }

      public void Unlock() {
         lockSection.Leave();
      }

      public bool Obsolate => obsolete;

      public DRAROVEL_Bitmap Bitmap => bitmap;
   }

   /// <summary>
   /// Cache entry for one grid cell at one scale, linked into the helper's newest/oldest list
   /// through Newer and Older and holding one subtile per render segment.
   /// </summary>
   public class DRAROVEL_TilerTile : DRAROVEL_ObjectDisposable {
      internal TCriticalSection lockSection;
      /// <summary>
      /// Number of current holders; releaseOldestTile will not free a tile while this is above
      /// zero.
      /// </summary>
      internal int lockCount;
      public DRAROVEL_Extent Extent;
      public double Scale;
      public long XPos;
      public long YPos;
      public DRAROVEL_TilerSubtile[] Subtiles;
      public DRAROVEL_TilerTile Newer, Older;
      /// <summary>
      /// Set to ThreadCount when the tile is created and whenever invalidateTiles runs.
      /// </summary>
      public int Count;
      protected internal override void doDestroy() {
         {
            int tmp_ForLimit_1 =
               (Subtiles != null ? Subtiles.Length : 0) - (1);
            for (var i = (0); i <= tmp_ForLimit_1; i++) {
               object subtile = Subtiles[i];
               LorlaRel.RTL.__Global.FreeObject(ref subtile);
               Subtiles[i] = (DRAROVEL_TilerSubtile)subtile;
            }
         }
         object obj = lockSection;
         LorlaRel.RTL.__Global.FreeObject(ref obj);
         lockSection = (TCriticalSection)obj;
         base.doDestroy();
      }

      public DRAROVEL_TilerTile() {
         lockSection = new TCriticalSection();
         lockCount = (0);
      }

      /// <summary>
      /// Adds a hold under the tile's own lock, which LockTile does before returning the tile; each
      /// Lock needs a matching Unlock before the tile can be evicted.
      /// </summary>
      public void Lock() {
         lockSection.Enter();
         try {
            lockCount++;
         } finally {
            lockSection.Leave();
         }
      }

      public void Unlock() {
         lockSection.Enter();
         try {
            lockCount--;
         } finally {
            lockSection.Leave();
         }
      }
   }

   /// <summary>
   /// Pairs a renderer context with the extent it covers; inUse is read and written by the helper
   /// under requestLock.
   /// </summary>
   public class DRAROVEL_TilerContext : DRAROVEL_ObjectDisposable {
      internal DRAROVEL_RendererContext context;
      internal DRAROVEL_Extent extent;
      internal bool inUse;
      protected internal override void doDestroy() {
         object obj = context;
         LorlaRel.RTL.__Global.FreeObject(ref obj);
         context = (DRAROVEL_RendererContext)obj;
         base.doDestroy();
      }

      public DRAROVEL_Extent Extent => extent;

      public DRAROVEL_RendererContext Context => context;
   }

   /// <summary>
   /// Coordinates tile rendering: it divides the map into a grid of TileSize-pixel tiles anchored
   /// at gridExtent, queues render requests for workers, caches rendered tiles with
   /// least-recently-used eviction, and hands out renderer contexts.
   /// </summary>
   public class DRAROVEL_TilerHelper : DRAROVEL_ObjectDisposable {
      public int TileSize;
      public int ThreadCount;
      public int CacheSize;
      public DRAROVEL_TilerContext CurrentContext;
      public DRAROVEL_Bitmap CachedBmp;
      internal TCriticalSection requestLock;
      internal TCriticalSection cacheLock;
      internal IGIS_Viewer viewer;
      /// <summary>
      /// Keys have the form scale:x:y, with the scale formatted to four decimals in exponent form,
      /// so scales that agree to five significant digits share cache entries.
      /// </summary>
      internal TDictionary<string, DRAROVEL_TilerTile> tiles;
      internal TList<DRAROVEL_TilerRequest> requests;
      /// <summary>
      /// Suspend takes effect only while this is zero.
      /// </summary>
      internal int activeCount;
      internal bool labelsBusy;
      internal int suspendCount;
      internal TList<DRAROVEL_TilerContext> contexts;
      /// <summary>
      /// Maximum tile count before eviction starts; it starts at CacheSize and Request can raise it
      /// but never lower it.
      /// </summary>
      internal int cacheLimit;
      /// <summary>
      /// Ends of a doubly linked list ordered by use: newestTile.Newer and oldestTile.Older are
      /// null.
      /// </summary>
      internal DRAROVEL_TilerTile newestTile, oldestTile;
      /// <summary>
      /// Holds ThreadCount + 1 worker threads: slot 0 is the label/repaint worker and the rest
      /// render segments.
      /// </summary>
      internal Object[] workers;
      internal bool clearAllPending, clearCachePending;
      internal DRAROVEL_Extent gridExtent;
      internal double gridResolution;
      /// <summary>
      /// Shutdown order matters: every worker is told to terminate first, then each is waited on
      /// while the viewer's messages are processed so that running workers can finish, and only
      /// then are viewers released and workers freed before the shared tiles, lists and locks.
      /// </summary>
      protected internal override void doDestroy() {
         var _self = this;
         {
            int tmp_ForLimit_13 = (workers != null ? workers.Length : 0) - (1);
            for (var i = (0); i <= tmp_ForLimit_13; i++) ((TileRenderThread)workers[i]).Terminate();
         }
         {
            int tmp_ForLimit_14 = (workers != null ? workers.Length : 0) - (1);
            for (var i = (0); i <= tmp_ForLimit_14; i++)
               while (((TileRenderThread)workers[i]).IsRunning)
                  ((IGIS_ViewerParent)viewer).ControlProcessMessages();
         }
         {
            int tmp_ForLimit_15 = (workers != null ? workers.Length : 0) - (1);
            for (var i = (0); i <= tmp_ForLimit_15; i++) {
               ((TileRenderThread)workers[i]).ReleaseViewer();

               var worker = workers[i];
               LorlaRel.RTL.__Global.FreeObject(ref worker);
               workers[i] = (Object)worker;
            }
         }
         _self.clearTiles();
         object bmp = CachedBmp;
         LorlaRel.RTL.__Global.FreeObject(ref bmp);
         CachedBmp = (DRAROVEL_Bitmap)bmp;
         object tileMap = tiles;
         LorlaRel.RTL.__Global.FreeObject(ref tileMap);
         tiles = (TDictionary<string, DRAROVEL_TilerTile>)tileMap;
         object requestList = requests;
         LorlaRel.RTL.__Global.FreeObject(ref requestList);
         requests = (TList<DRAROVEL_TilerRequest>)requestList;
         {
            // Contexts are freed from the end backwards so that RemoveAt does not shift entries
            // not yet visited.
            int tmp_ForLimit_16 = (contexts.Count) - (1);
            for (var i = tmp_ForLimit_16; i >= (0); i--) {
               LorlaRel.RTL.__Global.FreeObjectNotNil(contexts[i]);
               contexts.RemoveAt(i);
            }
         }
         object contextList = contexts;
         LorlaRel.RTL.__Global.FreeObject(ref contextList);
         contexts = (TList<DRAROVEL_TilerContext>)contextList;
         object requestSection = requestLock;
         LorlaRel.RTL.__Global.FreeObject(ref requestSection);
         requestLock = (TCriticalSection)requestSection;
         object cacheSection = cacheLock;
         LorlaRel.RTL.__Global.FreeObject(ref cacheSection);
         cacheLock = (TCriticalSection)cacheSection;
         base.doDestroy();
      }

      public DRAROVEL_TilerHelper(IGIS_Viewer _wnd, DRAROVEL_ViewerBmpFactory _factory,
                              uint _threads) {
         TileSize = (512);
         ThreadCount = (int)_threads;
         // Sizes the cache to about 384 MiB of 4-byte pixels spread over all segments. For
         // example, with 4 threads: 402653184 / (512 * 512 * 4 * 4) = 96 tiles.
         CacheSize = (((384 * 1024) * 1024) /
                      (((TileSize * TileSize) * ThreadCount) * 4));
         cacheLimit = (CacheSize);
         clearAllPending = (false);
         clearCachePending = (false);
         gridResolution = (0);
         gridExtent = LorlaRel.RENNORIX.__Global.GisNoWorld();
         viewer = (_wnd);
         activeCount = (0);
         suspendCount = (0);
         labelsBusy = (false);
         tiles = new TDictionary<string, DRAROVEL_TilerTile>();
         requests = new TList<DRAROVEL_TilerRequest>();
         contexts = new TList<DRAROVEL_TilerContext>();
         newestTile = (null);
         oldestTile = (null);
         requestLock = new TCriticalSection();
         cacheLock = new TCriticalSection();
         {
            int tmp_ForLimit_17 = ((int)_threads);
            // One slot more than the thread count, for the extra label worker.
            Array.Resize(ref workers, tmp_ForLimit_17 + (1));
         }
         {
            int tmp_ForLimit_18 = (workers != null ? workers.Length : 0) - (1);
            for (var i = (0); i <= tmp_ForLimit_18; i++) {
               // Each worker gets its own viewer from the factory, linked to the main viewer as
               // its master and not owning the items it shares.
               var created = _factory.CreateViewer();

               workers[i] = new TileRenderThread(true);
               ((TileRenderThread)workers[i]).ViewerObject = created;
               ((TileRenderThread)workers[i]).Viewer = (IGIS_Viewer)created;
               ((TileRenderThread)workers[i]).Viewer.MasterViewer = _wnd;
               ((TileRenderThread)workers[i]).Viewer.RestrictedDrag = false;
               ((TileRenderThread)workers[i]).Viewer.Items.OwnsObjects = false;
               ((TileRenderThread)workers[i]).Tiler = this;
               ((TileRenderThread)workers[i]).Segment = i == (0) ? 999 : i - (1);
            }
         }
         // The grid is set before the workers start, so the first requests already see a valid
         // gridExtent.
         UpdateExtent();
         {
            int tmp_ForLimit_19 = (workers != null ? workers.Length : 0) - (1);
            for (var i = (0); i <= tmp_ForLimit_19; i++) ((TileRenderThread)workers[i]).Start();
         }
      }

      /// <summary>
      /// Evicts only the least recently used tile, and only when it is not locked; returns false
      /// otherwise, which ends the eviction loops in clearTiles and LockTile.
      /// </summary>
      internal bool releaseOldestTile() {
         var result = false;
         cacheLock.Enter();
         try {
            if (tiles.Count == 0) return result;
            var tile = oldestTile;
            if (tile == null) return result;
            if (tile.lockCount > (0)) return result;
            oldestTile = tile.Newer;
            if (oldestTile != null) oldestTile.Older = (null);
            // Rebuilds the dictionary key from the tile's own scale and position, the same way
            // LockTile builds it.
            var key = LorlaRel.RTL.__Global.Format("%.4e:%d:%d", new object[] { tile.Scale, tile.XPos, tile.YPos });

            object obj = tile;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            tile = (DRAROVEL_TilerTile)obj;
            tiles.Remove(key);
            result = (true);
         } finally {
            cacheLock.Leave();
         }
         return result;
      }

      /// <summary>
      /// Also clears clearAllPending even when some tiles stay because they are locked.
      /// </summary>
      internal void clearTiles() {
         var _self = this;
         cacheLock.Enter();
         try {
            // Stops at the first tile that cannot be released, so locked tiles may stay in the
            // dictionary; the list ends are cleared below only when no tile is left.
            while (tiles.Count > (0))
               if (!_self.releaseOldestTile()) break;
            if (tiles.Count == (0)) {
               newestTile = (null);
               oldestTile = (null);
            }
         } finally {
            clearAllPending = (false);
            cacheLock.Leave();
         }
      }

      /// <summary>
      /// Keeps every tile and bitmap but marks all subtiles obsolete and resets each Count, so
      /// cached tiles get rendered again; clears clearCachePending when done.
      /// </summary>
      internal void invalidateTiles() {
         cacheLock.Enter();
         try {
            var tile = newestTile;
            while (tile != null) {
               {
                  int tmp_ForLimit_23 =
                     (tile.Subtiles != null ? tile.Subtiles.Length : 0) - (1);
                  for (var i = (0); i <= tmp_ForLimit_23; i++) {
                     tile.Subtiles[i].obsolete = (true);
                     tile.Count = (ThreadCount);
                  }
               }
               tile = tile.Older;
            }
         } finally {
            clearCachePending = (false);
            cacheLock.Leave();
         }
      }

      /// <summary>
      /// Only sets a flag; the work happens at the next TideUp call.
      /// </summary>
      public void ClearAll() {
         clearAllPending = (true);
      }

      public void ClearCache() {
         clearCachePending = (true);
      }

      /// <summary>
      /// Applies pending ClearAll and ClearCache requests and returns true if any was pending. A
      /// full clear runs inside a forced Suspend and a Continue so that tiles are freed while no
      /// request is active.
      /// </summary>
      public bool TideUp() {
         var _self = this;
         var result = clearAllPending || clearCachePending;
         if (clearAllPending) {
            _self.Suspend(true);
            _self.clearTiles();
            _self.Continue();
         }
         if (clearCachePending) _self.invalidateTiles();
         return result;
      }

      /// <summary>
      /// Disposes every context that is not in use except the last one, which is then marked in use
      /// and returned as CurrentContext; returns null when the list is empty.
      /// </summary>
      public DRAROVEL_TilerContext GetContext() {
         requestLock.Enter();
         try {
            {
               // Starting at Count - 2 skips the last context, so it survives even when not in
               // use.
               int tmp_ForLimit_28 = (contexts.Count) - (2);
               for (var i = tmp_ForLimit_28; i >= (0); i--)
                  if (contexts[i].inUse == false) {
                     LorlaRel.RTL.__Global.FreeObjectNotNil(contexts[i]);
                     contexts.RemoveAt(i);
                  }
            }
            if (contexts.Count > 0) {
               CurrentContext = contexts[contexts.Count - (1)];
               CurrentContext.inUse = (true);
               return CurrentContext;
            } else
               return null;
         } finally {
            requestLock.Leave();
         }
      }

      /// <summary>
      /// Only CurrentContext is released, so after several GetContext calls just the latest one is
      /// freed from use.
      /// </summary>
      public void ReleaseContext() {
         requestLock.Enter();
         try {
            if (CurrentContext != null) CurrentContext.inUse = (false);
         } finally {
            requestLock.Leave();
         }
      }

      /// <summary>
      /// Returns a held tile (the caller must call Unlock) or null when the tile is not cached and
      /// _forced is false. A found tile is moved to the newest end; a new tile is created, linked
      /// in as newest, and may push older tiles out.
      /// </summary>
      public DRAROVEL_TilerTile LockTile(double _scale, long _xpos, long _ypos, bool _forced = false) {
         var _self = this;
         DRAROVEL_TilerTile result = null;
         cacheLock.Enter();
         try {
            var key = LorlaRel.RTL.__Global.Format("%.4e:%d:%d", new object[] { _scale, _xpos, _ypos });

            DRAROVEL_TilerTile tile;
            var size = 0.0;
            if (tiles.TryGetValue(key, out tile) == false) {
               if (!_forced) return result;
               tile = new DRAROVEL_TilerTile();
               tile.Scale = _scale;
               tile.XPos = _xpos;
               tile.YPos = _ypos;
               // Columns run right from gridExtent.XMin and rows run down from gridExtent.YMax.
               // For example, scale 2 gives size 1024, so tile (1,0) spans X from XMin+1024 to
               // XMin+2048 and Y from YMax-1024 to YMax.
               size = TileSize * _scale;
               tile.Extent.XMin = gridExtent.XMin + size * _xpos;
               tile.Extent.YMin = gridExtent.YMax - (size * (_ypos + 1));
               tile.Extent.XMax = gridExtent.XMin + (size * (_xpos + 1));
               tile.Extent.YMax = gridExtent.YMax - (size * _ypos);
               tile.Newer = (null);
               if (newestTile == null)
                  newestTile = tile;
               else {
                  newestTile.Newer = tile;
                  tile.Older = newestTile;
                  newestTile = tile;
               }
               // Covers the first tile, which is then both the newest and the oldest.
               if (oldestTile == null) oldestTile = newestTile;
               Array.Resize(ref tile.Subtiles, ThreadCount);
               {
                  int tmp_ForLimit_32 =
                     (tile.Subtiles != null ? tile.Subtiles.Length : 0) - (1);
                  for (var i = (0); i <= tmp_ForLimit_32; i++) tile.Subtiles[i] = new DRAROVEL_TilerSubtile();
               }
               tile.Count = (ThreadCount);
               tiles.Add(key, tile);
               // Eviction may stop early because of locked tiles, leaving the cache above
               // cacheLimit.
               while (tiles.Count > cacheLimit)
                  if (!_self.releaseOldestTile())
                     break;
            } else {
               // A tile that is not the newest always has a Newer tile, so tile.Newer can be used
               // here without a null check.
               if (ReferenceEquals(tile, newestTile) == false) {
                  tile.Newer.Older = tile.Older;
                  if (tile.Older != null) tile.Older.Newer = tile.Newer;
                  else oldestTile = tile.Newer;
                  newestTile.Newer = tile;
                  tile.Newer = (null);
                  tile.Older = newestTile;
                  newestTile = tile;
               }
            }
            // The hold is taken while cacheLock is still held, so no eviction can free the tile
            // before it reaches the caller.
            tile.Lock();
            result = tile;
         } finally {
            cacheLock.Leave();
         }
         return result;
      }

      /// <summary>
      /// Splits the viewer's layers up to the last one with CachedPaint into ThreadCount index
      /// ranges, and the last segment takes the remainder. For example, last 9 and 4 threads give
      /// step 2 and ranges 0-1, 2-3, 4-5 and 6-9; with no such layer, last is -1 and segment 0 gets
      /// the empty range 0..-1.
      /// </summary>
      public void GetSegment(int _segment, ref int _start,
                             ref int _stop) {
         int i;
         var last = (-1);
         {
            int tmp_ForLimit_34 = (viewer.Items.Count) - (1);
            for (i = 0; i <= tmp_ForLimit_34; i++)
               if (((viewer.Items[i]) as DRAROVEL_Layer).CachedPaint) last = i;
         }
         var step = LorlaRel.RTL.__Global.Max(1, last / ThreadCount);
         _start = _segment * step;
         if (_segment == ThreadCount - (1))
            _stop = last;
         else
            _stop = LorlaRel.RTL.__Global.Min(_segment * step + step - (1), last);
      }

      /// <summary>
      /// Returns the range of tile columns and rows that cover _extent, clipped to the tiles
      /// covering _limited. A no-world extent gives Left 0 and Right -1 (Top 0 and Bottom -1), so
      /// loops over the range do nothing.
      /// </summary>
      public DRAROVEL_TilerScope GetScope(DRAROVEL_Extent _extent,
                                      DRAROVEL_Extent _limited, int _width, int _height) {
         var scaleX = 0.0;
         var scaleY = 0.0;
         var tileWidth = 0.0;
         var tileHeight = 0.0;
         long left = 0L;
         long right = 0L;
         long top = 0L;
         long bottom = 0L;
         long limitLeft = 0L;
         long limitTop = 0L;
         long limitRight = 0L;
         long limitBottom = 0L;
         DRAROVEL_TilerScope result;
         result.Extent = _extent;
         if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(_extent)) {
            result.Scale = (1);
            result.Left = 0L;
            result.Right = -1L;
            result.Top = 0L;
            result.Bottom = -1L;
            return result;
         }
         scaleX = (_extent.XMax - _extent.XMin) / _width;
         scaleY = (_extent.YMax - _extent.YMin) / _height;
         tileWidth = scaleX * TileSize;
         tileHeight = scaleX * TileSize;
         // For example, with gridExtent.XMin 0, an extent from X 100 to 400 over 300 pixels gives
         // scale 1 and a tile width of 512, so both left and right are column 0.
         left = LorlaRel.RTL.__Global.TruncS((_extent.XMin - gridExtent.XMin) / tileWidth);
         right = LorlaRel.RTL.__Global.TruncS((_extent.XMax - gridExtent.XMin) / tileWidth);
         top = LorlaRel.RTL.__Global.TruncS((gridExtent.YMax - _extent.YMax) / tileHeight);
         bottom = LorlaRel.RTL.__Global.TruncS((gridExtent.YMax - _extent.YMin) / tileHeight);
         limitLeft = LorlaRel.RTL.__Global.TruncS((_limited.XMin - gridExtent.XMin) / tileWidth);
         limitRight = LorlaRel.RTL.__Global.TruncS((_limited.XMax - gridExtent.XMin) / tileWidth);
         limitTop = LorlaRel.RTL.__Global.TruncS((gridExtent.YMax - _limited.YMax) / tileHeight);
         limitBottom = LorlaRel.RTL.__Global.TruncS((gridExtent.YMax - _limited.YMin) / tileHeight);
         result.Scale = scaleX;
         result.Left = LorlaRel.RTL.__Global.Max(left, limitLeft);
         result.Right = LorlaRel.RTL.__Global.Min(right, limitRight);
         result.Top = LorlaRel.RTL.__Global.Max(top, limitTop);
         result.Bottom = LorlaRel.RTL.__Global.Min(bottom, limitBottom);
         return result;
      }

      /// <summary>
      /// Replaces the whole queue, label requests included, with one request per segment for each
      /// visible tile, and then with background requests for the ring of tiles just outside the
      /// view.
      /// </summary>
      public void Request(DRAROVEL_Extent _extent, int _width, int _height) {
         long x = 0, y = 0L;
         var segment = 0;
         var scaleX = 0.0;
         var scaleY = 0.0;
         var tileWidth = 0.0;
         var tileHeight = 0.0;
         long left = 0L;
         long right = 0L;
         long top = 0L;
         long bottom = 0L;
         DRAROVEL_TilerRequest request = default(DRAROVEL_TilerRequest);
         if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(_extent)) return;

         requestLock.Enter();
         try {
            requests.Clear();
            scaleX = (_extent.XMax - _extent.XMin) / _width;
            scaleY = (_extent.YMax - _extent.YMin) / _height;
            tileWidth = scaleX * TileSize;
            tileHeight = scaleX * TileSize;
            left = LorlaRel.RTL.__Global.TruncS((_extent.XMin - gridExtent.XMin) / tileWidth);
            right = LorlaRel.RTL.__Global.TruncS((_extent.XMax - gridExtent.XMin) / tileWidth);
            top = LorlaRel.RTL.__Global.TruncS((gridExtent.YMax - _extent.YMax) / tileHeight);
            bottom = LorlaRel.RTL.__Global.TruncS((gridExtent.YMax - _extent.YMin) / tileHeight);
            request.Scale = scaleX;
            request.Mode = 0;
            long tmp_ForLimit_41 = right;
            for (x = left; x <= tmp_ForLimit_41; x++) {
               request.XPos = x;
               long tmp_ForLimit_42 = bottom;
               for (y = top; y <= tmp_ForLimit_42; y++) {
                  request.YPos = y;
                  int tmp_ForLimit_43 = (0);
                  // Segments are queued from highest to lowest for each primary tile.
                  for (segment = ThreadCount - (1); segment >= tmp_ForLimit_43; segment--) {
                     request.Segment = segment;
                     request.Primary = true;
                     requests.Add(request);
                  }
               }
            }
            // The ring is added in four passes: up the left column from bottom+1 to top, across
            // the top row from left-1 to right, down the right column from top-1 to bottom, then
            // across the bottom row from right+1 to left. Together they cover each border cell,
            // corners included, exactly once.
            long tmp_ForLimit_44 = top;
            for (y = bottom + 1; y >= tmp_ForLimit_44; y--) {
               request.XPos = left - 1;
               request.YPos = y;
               int tmp_ForLimit_45 = (ThreadCount - 1);
               for (segment = 0; segment <= tmp_ForLimit_45; segment++) {
                  request.Segment = segment;
                  request.Primary = false;
                  requests.Add(request);
               }
            }
            long tmp_ForLimit_46 = right;
            for (x = left - 1; x <= tmp_ForLimit_46; x++) {
               request.XPos = x;
               request.YPos = top - 1;
               int tmp_ForLimit_47 = (ThreadCount - 1);
               for (segment = 0; segment <= tmp_ForLimit_47; segment++) {
                  request.Segment = segment;
                  request.Primary = false;
                  requests.Add(request);
               }
            }
            long tmp_ForLimit_48 = bottom;
            for (y = top - 1; y <= tmp_ForLimit_48; y++) {
               request.XPos = right + 1;
               request.YPos = y;
               int tmp_ForLimit_49 = (ThreadCount - 1);
               for (segment = 0; segment <= tmp_ForLimit_49; segment++) {
                  request.Segment = segment;
                  request.Primary = false;
                  requests.Add(request);
               }
            }
            long tmp_ForLimit_50 = left;
            for (x = right + 1; x >= tmp_ForLimit_50; x--) {
               request.XPos = x;
               request.YPos = bottom + 1;
               int tmp_ForLimit_51 = (ThreadCount - 1);
               for (segment = 0; segment <= tmp_ForLimit_51; segment++) {
                  request.Segment = segment;
                  request.Primary = false;
                  requests.Add(request);
               }
            }
            // Lets the cache hold at least the visible tiles plus one extra row and column. For
            // example, columns 0..3 and rows 0..2 give 5 * 4 = 20.
            cacheLimit = (int)LorlaRel.RTL.__Global.Max((long)cacheLimit, (right - left + 2) * (bottom - top + 2));
         } finally {
            requestLock.Leave();
         }
      }

      /// <summary>
      /// Keeps at most one label request queued: a running label render on worker 0 is interrupted
      /// and older mode 1 requests are dropped before the new one is added.
      /// </summary>
      public void RequestLabels(DRAROVEL_Extent _extent,
                                int _width, int _height) {
         if (LorlaRel.RENNORIX.__Global.GisIsNoWorld(_extent)) return;

         requestLock.Enter();
         try {
            if (labelsBusy) ((TileRenderThread)workers[(0)]).Viewer.Interrupt();
            {
               int tmp_ForLimit_53 = (requests.Count) - (1);
               for (var i = tmp_ForLimit_53; i >= (0); i--)
                  if (requests[i].Mode == (1)) requests.RemoveAt(i);
            }
            var request = new DRAROVEL_TilerRequest();
            request.Mode = 1;
            request.Segment = 999;
            request.Extent = _extent;
            request.Width = _width;
            request.Height = _height;
            requests.Add(request);
         } finally {
            requestLock.Leave();
         }
      }

      /// <summary>
      /// Queues a mode 2 request for segment 999, the segment of worker 0.
      /// </summary>
      public void RequestRepaint() {
         requestLock.Enter();
         try {
            var request = new DRAROVEL_TilerRequest();
            request.Mode = 2;
            request.Segment = 999;
            requests.Add(request);
         } finally {
            requestLock.Leave();
         }
      }

      /// <summary>
      /// Increments suspendCount only while no request is active, and returns true while
      /// suspendCount is above zero. With _forced it keeps trying, processing viewer messages
      /// between tries, until that is true.
      /// </summary>
      public bool Suspend(bool _forced = false) {
         var result = false;
         for (;;) {
            requestLock.Enter();
            try {
               if (activeCount == (0)) suspendCount++;
               result = suspendCount > (0);
            } finally {
               requestLock.Leave();
            }
            if (result) break;
            if (!_forced) break;
            ((IGIS_ViewerParent)viewer).ControlProcessMessages();
         }
         return result;
      }

      /// <summary>
      /// Decrements without a check, so it must follow a Suspend that succeeded.
      /// </summary>
      public void Continue() {
         requestLock.Enter();
         try {
            suspendCount--;
         } finally {
            requestLock.Leave();
         }
      }

      /// <summary>
      /// Returns true when the tile grid moved. With an EPSG code the grid is the coordinate
      /// system's validity extent; otherwise it is built from the current viewer extent.
      /// </summary>
      public bool UpdateExtent() {
         var _self = this;
         var result = false;
         if (viewer.CS.EPSG > 0) {
            if (LorlaRel.RENNORIX.__Global.GisIsSameExtent(gridExtent, viewer.CS.ValidityExtent) == false) {
               gridExtent = viewer.CS.ValidityExtent;
               result = (true);
            }
         } else {
            if ((LorlaRel.RENNORIX.__Global.GisIsEmptyExtent(viewer.Extent) == false) &&
                (LorlaRel.RENNORIX.__Global.GisIsSameExtent(gridExtent, _self.computeGridExtent()) == false)) {
               // The resolution is cleared so that computeGridExtent derives it again from the
               // viewer's current width instead of the previous one.
               gridResolution = (0);
               gridExtent = _self.computeGridExtent();
               result = (true);
            }
         }
         return result;
      }

      /// <summary>
      /// Sets the resolution once from the viewer width when it is zero, then snaps the viewer
      /// extent outward to whole tiles with one extra tile on each side. For example, X 100..1124
      /// with TileSize 512 gives resolution 2 and size 1024, so X runs from -1024 to 2048.
      /// </summary>
      internal DRAROVEL_Extent computeGridExtent() {
         if (gridResolution == 0) gridResolution = (viewer.Extent.XMax - viewer.Extent.XMin) / TileSize;

         var size = gridResolution * TileSize;
         {
            DRAROVEL_Extent result =
               LorlaRel.RENNORIX.__Global.GisExtent(((LorlaRel.RTL.__Global.TruncS(viewer.Extent.XMin / size) - (1)) * size),
                                  ((LorlaRel.RTL.__Global.TruncS(viewer.Extent.YMin / size) - (1)) * size),
                                  ((LorlaRel.RTL.__Global.TruncS(viewer.Extent.XMax / size) + (1)) * size),
                                  ((LorlaRel.RTL.__Global.TruncS(viewer.Extent.YMax / size) + (1)) * size));
            return result;
         }
      }
   }
}
