using System;
using System.Collections.Generic;

namespace DALRINOR.Entity.Storage
{
   //So that you can control how certain header classes are treated during the Deserialization process
   //Custom usage - the implementor can choose whether or not to alter their header:
   //    EntityMirrorParserConfiguration.AddExcludedFromParseAttribute(typeof(CustomExcludeFromParseAttribute));
   public static class EntityMirrorParserConfiguration
   {
      #region Backing Fields
      /// <summary>
      /// A static list shared by the whole process, with no lock and no duplicate check.
      /// Registration is expected to happen at startup, before parsing begins.
      /// </summary>
      private static readonly List<Type> _ExcludedFromParseAttributes = new List<Type>();
      #endregion // Backing Fields

      #region Public Methods

      public static IEnumerable<Type> ExcludedFromParseAttributes { get { return _ExcludedFromParseAttributes; } }

      public static void AddExcludedFromParseAttribute(Type type)
      {
         _ExcludedFromParseAttributes.Add(type);
      }
      #endregion // Public Methods

   }
}
