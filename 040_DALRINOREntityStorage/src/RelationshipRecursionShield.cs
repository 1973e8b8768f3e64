/*
 * Tracks which relationship resolvers have already been followed during one load, so that a caller
 * can ask before following a resolver again. Membership uses the resolvers' Equals.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
   public class RelationshipRecursionShield : IRelationshipRecursionShield
   {
      #region Backing Fields
      private readonly List<IRelationshipResolver> _Resolvers = new List<IRelationshipResolver>();
      #endregion // Backing Fields

      #region IRelationshipRecursionShield Members
      public void AddRelationship(IRelationshipResolver resolver)
      {
         _Resolvers.Add(resolver);
      }

      public bool WillCauseRecursiveAction(IRelationshipResolver resolver)
      {
         return _Resolvers.Contains(resolver);
      }
      #endregion // IRelationshipRecursionShield Members
   }
}
