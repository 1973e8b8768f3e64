/*
 * Collects triangle vertices and turns them into indexed faces. AddVertex appends every vertex to
 * Vertices and the first occurrence of each position to UniqueVertices, recording its 1-based
 * index in VertexIndex. BuildFaces then reads Vertices three at a time and calls AddFace, which
 * looks each corner up in VertexIndex. Grow has to reserve space first, since all three arrays are
 * written by index and never enlarged on their own.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class MeshBuilder : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		#region internal
		internal LorlaRel.RTL.TDictionary<LorlaRel.RENNORIX.DRAROVEL_SingleVector, int> VertexIndex;
		internal Itm[] Faces;
		internal int FaceCount;
		internal It9[] UniqueVertices;
		internal It9[] Vertices;
		internal int VertexCount;
		internal int UniqueVertexCount;
		#endregion

		#region protected
		protected internal override void doDestroy()
		{
			object obj = VertexIndex;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			VertexIndex = (LorlaRel.RTL.TDictionary<LorlaRel.RENNORIX.DRAROVEL_SingleVector, int>) obj;
			Faces = null; UniqueVertices = null; Vertices = null;
			base.doDestroy();
		}
		#endregion

		#region public
		public MeshBuilder()
		{
			mbd.rbKt();
			VertexIndex = new LorlaRel.RTL.TDictionary<LorlaRel.RENNORIX.DRAROVEL_SingleVector, int>();
			Clear();
		}
		public void Clear()
		{
			VertexIndex.Clear();
			Faces = null; UniqueVertices = null; Vertices = null;
			FaceCount = 0; UniqueVertexCount = 0; VertexCount = 0;
		}
		/// <summary>
		/// Reserves room for count more faces and three vertices per face in both vertex arrays.
		/// </summary>
		public void Grow(int count)
		{
			int length;
			if (Faces != null)
				length = Faces.Length;
			else
				length = 0;
			System.Array.Resize(ref Faces, length + count);
			if (UniqueVertices != null)
				length = UniqueVertices.Length;
			else
				length = 0;
			System.Array.Resize(ref UniqueVertices, length + count * 3);
			if (Vertices != null)
				length = Vertices.Length;
			else
				length = 0;
			System.Array.Resize(ref Vertices, length + count * 3);
		}
		public void AddVertex(LorlaRel.RENNORIX.DRAROVEL_SingleVector position, LorlaRel.RENNORIX.DRAROVEL_SingleVector normal)
		{
			if (!VertexIndex.ContainsKey(position))
			{
				// Indices start at 1, so a 0 in a face corner means the position was not found.
				// Positions are matched on their own, so a repeated position keeps its first
				// normal in UniqueVertices.
				VertexIndex.Add(position, UniqueVertexCount + 1);
				UniqueVertices[UniqueVertexCount].Jtxe = position; UniqueVertices[UniqueVertexCount].jtxX = normal;
				UniqueVertexCount++;
			}
			Vertices[VertexCount].Jtxe = position; Vertices[VertexCount].jtxX = normal;
			VertexCount++;
		}
		public void AddFace(LorlaRel.RENNORIX.DRAROVEL_SingleVector first, LorlaRel.RENNORIX.DRAROVEL_SingleVector second, LorlaRel.RENNORIX.DRAROVEL_SingleVector third, LorlaRel.RENNORIX.DRAROVEL_SingleVector normal)
		{
			Itm face = default(Itm);
			face.stxV = new int[3];
			face.stxV[0] = 0; face.stxV[1] = 0; face.stxV[2] = 0;
			int index;
			if (VertexIndex.TryGetValue(first, out index))
				face.stxV[0] = index;
			if (VertexIndex.TryGetValue(second, out index))
				face.stxV[1] = index;
			if (VertexIndex.TryGetValue(third, out index))
				face.stxV[2] = index;
			face.atxQ = normal;
			Faces[FaceCount] = face;
			FaceCount++;
		}
		public void BuildFaces()
		{
			FaceCount = 0;
			// FaceCount restarts at 0, so running this again overwrites earlier faces, and each
			// face takes its normal from its first vertex. Trailing vertices short of a full
			// triangle are ignored: 7 vertices give faces at 0 and 3 only.
			for (int k = 0; k < VertexCount - 2; k = k + 3)
			{
				AddFace(Vertices[k].Jtxe, Vertices[k + 1].Jtxe, Vertices[k + 2].Jtxe, Vertices[k].jtxX);
			}
		}
		#endregion
	}
}
