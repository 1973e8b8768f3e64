/*
 * Groups one edge model with the node view models linked to it, and saves or releases them
 * together. SaveModels saves the edge first, then each node and that node's own links, and finally
 * stamps the edge's ID onto the edge's links before saving them.
 */
using System;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class AssociationViewModel : IDisposable
    {
        private List<LinkableNodeViewModel> associations = new List<LinkableNodeViewModel>();
        private DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.ILinkableEdge edgeModel;

        public List<LinkableNodeViewModel> Associations
        {
            get
            {
                return this.associations;
            }
            set
            {
                this.associations = value;
            }
        }

        public DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.ILinkableEdge EdgeModel
        {
            get
            {
                return this.edgeModel;
            }
            set
            {
                this.edgeModel = value;
            }
        }

        /// <summary>
        /// A null EdgeModel, or a null NodeModel in any association, throws before the later saves
        /// run. Saves already made stay written.
        /// </summary>
        public void SaveModels()
        {
            this.EdgeModel.Save();
            foreach (var association in Associations)
            {
                association.NodeModel.Save();
                foreach (var link in association.NodeModel.NodeEdgeLinks)
                {
                    link.Save();
                }
            }

            foreach (var link in EdgeModel.NodeEdgeLinks)
            {
                // Each edge link takes the ID the edge holds after its own Save call at the start
                // of this method.
                link.EdgeID = EdgeModel.ID;
                link.Save();
            }
        }

        /// <summary>
        /// Only node models are released. The edge model is left untouched, and an empty list does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            foreach (var assoc in Associations)
            {
                assoc.NodeModel.Dispose();
            }
        }
    }
}
