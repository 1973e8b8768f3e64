/*
 * Contract for the data set behind one map layer: it retrieves the map selection as a shape-group
 * view model, lists dependent sets with their relationships, gives statistics, imports LDC data,
 * supplies lookups, and raises custom-field definition events.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IRoadsoftShapeDBSet: IDBSet, IDAL
    {
        ShapeGroupSelectionViewModel RetrieveMapSelection(PR prno, Guid sessionID, bool allowNone = false);
        /// <summary>
        /// Like the overload above but without a PR; in both overloads allowNone defaults to false.
        /// </summary>
        ShapeGroupSelectionViewModel RetrieveMapSelection(Guid session, bool allowNone = false);
        /// <summary>
        /// The sets whose records go along with this set's records, keyed by their initializers, and the
        /// relationships that lead to them.
        /// </summary>
        Dictionary<IEntityDBInitializer, IDBSet> BuildDependentEntityInitializerList(out List<IRelationshipResolver> relationships);
        DataTable GetRoadsoftDataStatistics();

        MapShapeLayerAttribute ShapeLayer { get; set; }

        /// <summary>
        /// The import runs inside the transaction the caller passes in; the FW version info is
        /// passed untyped, as object.
        /// </summary>
        void ImportFromLDC(System.Data.Common.DbTransaction trans, IDBConnectionProvider connectionInfo, bool isMobile, object currentFWVersionInfo);
        
        string LDCTempTableName { get; }

        Func<IEnumerable<IEnhancedLookup>> LookupGetter { get; }

        EntityMirrorLookupManager LookupManager { get; set;  }

        RoadsoftLayerType RoadsoftLayerType { get; }
        RoadsoftModuleType RoadsoftModuleType { get; }
        /// <summary>
        /// Each entry is a chain of relationship resolvers.
        /// </summary>
        List<LinkedList<IRelationshipResolver>> SearchLists { get; }
        
        /// <summary>
        /// Maps a feature id to a UID, both ints.
        /// </summary>
        int FindUIDForFeatureID(int infoFeatureID);
        
        /// <summary>
        /// Changing carries CustomFieldsDefinitionChangingEventArgs, while Changed uses plain
        /// EventArgs.
        /// </summary>
        event EventHandler<CustomFieldsDefinitionChangingEventArgs> DBSetCustomFieldsDefinitionChanging;
        event EventHandler DBSetCustomFieldsDefinitionChanged;
    }
}
