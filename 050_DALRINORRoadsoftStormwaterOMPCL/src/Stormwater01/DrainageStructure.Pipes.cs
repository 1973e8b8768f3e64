/*
 * Lets a drainage structure act as a network node whose edge links are its Pipes collection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	partial class DrainageStructure : ILinkableNode
	{
		#region Properties
		[Browsable(false)]
		public IEnumerable<INodeEdgeLink> NodeEdgeLinks
		{
			get
			{
				return Pipes;
			}
		}
		#endregion//Properties

		#region Methods

		[Browsable(false)]
		public void AddNode(INodeEdgeLink node)
		{
			// The cast means any INodeEdgeLink that is not a DrainageStructurePipe throws
			// InvalidCastException.
			Pipes.Add((DrainageStructurePipe)node);
		}
		[Browsable(false)]
		public INodeEdgeLink CreateNode()
		{
			// Returns a new pipe without adding it to Pipes; pass it to AddNode to link it.
			return new DrainageStructurePipe();
		}
		#endregion//Methods
	}
}
