/*
 * Provides the single concrete relationship resolver that GetResolver creates. It keeps no state
 * of its own beyond the InputData assigned in its constructor. Every join builder, the
 * relationship check, the loading methods and ToString pass this resolver, together with their
 * arguments, to InputData.RelationshipType.Strategy. Its behaviour therefore depends entirely on
 * which strategy GetResolver chose. Because the class is internal and its constructor is internal,
 * code outside the assembly gets instances only through the base class factory.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
   internal sealed class RelationshipResolverAll : RelationshipResolver
   {
      #region Building Queries
      public override string BuildInnerJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
      {
         // The strategy receives this resolver so it can read InputData and RelData while building
         // the join text.
         return InputData.RelationshipType.Strategy.BuildInnerJoin(this, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
      }

      public override string BuildJoin(JoinType joinType = JoinType.InnerJoin, string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
      {
         return InputData.RelationshipType.Strategy.BuildJoin(this, joinType, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
      }

      public override string BuildLeftOuterJoin(string foreignAlias = "", string hostAlias = "", bool inverted = false, bool skipHostToJoinTable = false)
      {
         return InputData.RelationshipType.Strategy.BuildLeftOuterJoin(this, foreignAlias, hostAlias, inverted, skipHostToJoinTable);
      }
      #endregion //Building Queries

      #region IRelationshipResolver Members
      public override bool DoesHostHaveRelationshipToForeignValue(IDBConnectionProvider connectionProvider, IEntityModel foreignEntity)
      {
         // The check runs on the caller's connection provider, which the strategy uses.
         return InputData.RelationshipType.Strategy.DoesHostHaveRelationshipToForeignValue(this, connectionProvider, foreignEntity);
      }

      public override Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext, 
                                                                                 bool populateAdditionalCollections,
                                                                                 IRelationshipRecursionShield recursionShield,
                                                                                 DbTransaction transaction, int id)
      {
         // The recursion shield is passed on unchanged, so the strategy decides when to record or
         // skip resolvers.
         return InputData.RelationshipType.Strategy.InstanceForeignRelationships(this, dbContext, populateAdditionalCollections, recursionShield, transaction,id);
      }
      #endregion // IRelationshipResolver Members

      #region Construction
      /// <summary>
      /// The language service goes to the base class, and the input data, including the strategy,
      /// is stored for all later delegation.
      /// </summary>
      internal RelationshipResolverAll(RelationshipInputData inputRelData, ISQLLanguageService languageService)
         : base(languageService)
      {
         InputData = inputRelData;
      }
      #endregion // Construction
      
      #region Overridden Methods
      [Obsolete]
      public override Dictionary<int, List<object>> InstanceForeignRelationships(IStorageContext dbContext, 
                                                                                 bool populateAdditionalCollections,
                                                                                 DbTransaction transaction, 
                                                                                 int id)
      {
         // The older overload has no recursion shield and calls the strategy's matching overload.
         return this.InputData.RelationshipType.Strategy.InstanceForeignRelationships(this, dbContext, populateAdditionalCollections, transaction, id);
      }

      public override string ToString() // DO NOT CALL THIS IN CODE. USED FOR UI DISPLAY ONLY.
      {
         // The display text is the strategy's text, so resolvers that share a strategy show the
         // same text.
         return this.InputData.RelationshipType.Strategy.ToString();
      }
      #endregion // Overridden Methods
   }
}
