	using System;
	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

	/// <summary>
	/// Cross vertex descriptor.
	/// </summary>
	public class T_CrossVertexDescriptor {

		/// <summary>
		/// Type of descriptor
		/// </summary>
		public T_DescriptorType DescriptorType ;

		/// <summary>
		/// The constructor sets nothing, so fields start null and zero.
		/// </summary>
		public T_Vertex CorrespondingVertex ;

		public double EdgeAngle ;

		/// <summary>
		/// Constructor.
		/// </summary>
		public T_CrossVertexDescriptor(  )
		{
		}

	}
}
