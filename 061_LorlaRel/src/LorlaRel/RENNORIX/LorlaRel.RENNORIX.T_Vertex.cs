	using System;
	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

	/// <summary>
	/// Vertex class.
	/// </summary>
	public class T_Vertex {

		#region Public
				public bool IsCrossVertex ;

				public T_EdgeSite PrevEdgeSite ;

				public T_EdgeSite NextEdgeSite ;

				public T_Vertex CommonVertex ;

				public DRAROVEL_Point WorkPoint2 ;

				public DRAROVEL_Point NativePoint2 ;

				public DRAROVEL_Point3D WorkPoint3 ;

				public DRAROVEL_Point3D NativePoint3 ;

				public T_Contour Owner ;
				#region internal functions

					/// <summary>
					/// Check if the specified vertex share common point.
					/// The shared point may be expressed not only by X, Y coordinates (Output),
					/// but also by edge connectivity index 
					/// </summary>
					public bool are_spliced(  T_Vertex _v )
					{
						// The CommonVertex links must form a closed cycle through this vertex.
						// Otherwise the walk never ends or reaches null. A null link on either
						// vertex gives false.
						bool result ;
						T_Vertex vertex;
						result = false ;
						if (( CommonVertex == null ) || ( _v.CommonVertex == null ))
							return result;
						vertex = CommonVertex;
						while (true) {
							if (vertex == _v) {
								result = true;
								break;
							}
							else if (vertex == ((Object)this)) {
								break;
							}
							vertex = vertex.CommonVertex;
						}

						return result;
					}


					/// <summary>
					/// Find vertex that represents the same point as this vertex (the same
					/// X, Y coords), but belongs to different output contour. Returns null if not found.
					/// </summary>
					public T_Vertex find_sharedSD_vertex(
						   )
					{
						T_Vertex vertex;
						T_Vertex result = null ;
						if (CommonVertex == null)
							return result;
						if (NextVertex == ((Object)this))
							return result;
						// Looks for a vertex of another owner whose next vertex is spliced with
						// this vertex's next.
						for (vertex = CommonVertex; vertex != ((Object)this); vertex = vertex.CommonVertex)
							if ((vertex.Owner != Owner) && (vertex != vertex.NextVertex) && (vertex.NextVertex.are_spliced(NextVertex))) {
								result = vertex;
								return result;
							}

						return result;
					}


					/// <summary>
					/// Find vertex that represents the same point as this vertex (the same
					/// X, Y coords), but belongs to different output contour. Returns null if not found.
					/// </summary>
					public T_Vertex find_sharedCD_vertex(
						   )
					{
						T_Vertex vertex;
						T_Vertex result = null ;
						if (CommonVertex == null)
							return result;
						if (NextVertex == ((Object)this))
							return result;
						// Looks for a vertex of another owner whose previous vertex is spliced
						// with this vertex's next.
						for (vertex = CommonVertex; vertex != ((Object)this); vertex = vertex.CommonVertex)
							if ((vertex.Owner != Owner) && (vertex.PrevVertex != ((Object)vertex)) && (vertex.PrevVertex.are_spliced(NextVertex))) {
								result = vertex;
								return result;
							}

						return result;
					}

				#endregion internal functions
		#endregion Public

		public LorlaRel.RTL.TList<object> DescriptorsList;

		public T_CrossVertexDescriptor PrevDescriptor ;

		public T_CrossVertexDescriptor NextDescriptor ;

		public T_Edge PrevEdge ;

		public T_Edge NextEdge ;

		/// <summary>
		/// A vertex linked to itself has no neighbour on that side, and callers test for this.
		/// </summary>
		public T_Vertex PrevVertex ;

		public T_Vertex NextVertex ;
		/// <summary>
		/// Constructor.
		/// </summary>
		public T_Vertex(  )
		{
		}

	}
}
