/*
 * Carries one asset association setting together with an ordered chain of relationship resolvers
 * and a module manager, as plain mutable state with no checks. Any of the three may be null until
 * it is set.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	public class AssetAssociationRelationship
	{
		private DALRINOR.Roadsoft.Shared.PCL.AssetAssociationConfiguration association;
		/// <summary>
		/// HasAssociation yields a chain of this type when the foreign property type of the chain's
		/// last resolver matches the associated type.
		/// </summary>
		private LinkedList<DALRINOR.Common.DB.PCL.IRelationshipResolver> relationship;
		private EntityMirrorRoadsoftModuleManager nodeModule;

		public DALRINOR.Roadsoft.Shared.PCL.AssetAssociationConfiguration Association
		{
			get
			{
				return this.association;
			}
			set
			{
				this.association = value;
			}
		}

		public LinkedList<DALRINOR.Common.DB.PCL.IRelationshipResolver> Relationship
		{
			get
			{
				return this.relationship;
			}
			set
			{
				this.relationship = value;
			}
		}

		public EntityMirrorRoadsoftModuleManager NodeModule
		{
			get
			{
				return this.nodeModule;
			}
			set
			{
				this.nodeModule = value;
			}
		}
	}
}
