/*
 * Provides the base model for entities stored through a RoadsoftShapeDBSet. It holds the typed
 * set, a linear reference, a UID, a map-selection flag and an attached-documents flag. The
 * attached-documents flag is filled by a view calculated column. The static generator builds the
 * SQL for that view, plus the join, select and existence-check text used to attach it to the
 * entity's query.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public abstract class MirrorableShapeBaseModel<T> : BaseModel<T>, IMirrorableShapeEntity
        where T : MirrorableShapeBaseModel<T>, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Kept typed so subclasses can read the set's layer and module types. The same set is also
        /// passed to the base together with its module settings.
        /// </summary>
        protected readonly RoadsoftShapeDBSet<T> _RSDBSet;

        /// <summary>
        /// Linear Reference - Navigatable Property
        /// </summary>
        [Browsable(false)]
        public LinearReference LinearReference { get; set; }

        protected MirrorableShapeBaseModel(RoadsoftShapeDBSet<T> dbSet) : base(dbSet, dbSet.ModuleSettings)
        {
            _RSDBSet = dbSet;
        }

        [Browsable(false)]
        public int UID { get; set; }

        #region External VIEW Properties

        private bool _HasDocuments;

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [DisplayName("Has Attached Documents")]
        [Abbreviation("HasDocs")]
        [Entity.Storage.ViewCalculatedColumn("HasDocs", SqlDbType.Bit, "HasDocAttachments_VIEW", nameof(CalculateHasAttachedDocuments))]
        [Display(Order = 21)]
        [Description("Indicates whether the asset has attached documents or not.")]
        [BooleanDisplayStrings("Yes", "No",false)]
        [ExportImportDisabled(true)]
        [Browsable(false)]
        public bool HasDocuments
        {
            get { return _HasDocuments; }
            // The change notification is raised on every assignment, even when the value is
            // unchanged.
            set
            {
                _HasDocuments = value;
                OnPropertyChanged(nameof(HasDocuments));
            }
        }

        [Browsable(false)]
        public abstract IEnumerable<Object> WorkOrdersBase
        {
            get;
        }

        public bool IsSelectedOnMap
        {
            get
            {
                return IsSelected ;
            }

            set
            {
                // This wraps IsSelected and raises its own notification only on an actual change.
                if (IsSelected != value)
                {
                    IsSelected = value;
                    OnPropertyChanged(nameof(IsSelectedOnMap));
                }
            }
        }

        #endregion

        // Helper function to write an attached documents calculated column.
        public static ViewCalculatedColumnAttribute.ViewCalculatedColumnArtifact 
            CalculateHasAttachedDocuments(EntityDBInitializer initializer,
                                          ViewCalculatedColumnAttribute colDef,
                                          Dictionary<string,object> args)
        {
            object temp;
            // The args dictionary is expected to hold the set under this key. If it is missing,
            // temp stays null and reading the module ID below fails.
            args.TryGetValue("IRoadsoftShapeDBSet",out temp);

            IRoadsoftShapeDBSet rdbset = (IRoadsoftShapeDBSet)temp;

            // The asset key column, table name, query alias and schema all come from the entity
            // initializer and are spliced directly into the SQL text.
            string assetIDColumn = initializer.KeyPair.Value.Name;
            string tableName = initializer.Table.Name;
            string tableAlias = initializer.TableKey;
            string tableSchema = initializer.Table.Schema;


            // The view name is the table name plus the column definition's action name. For
            // example, table "Signs" with action "X" gives "Signs_X".
            string viewFullName = tableName + "_" + colDef.ActionName;

            TableAttribute viewTable =  new TableAttribute(viewFullName,tableSchema);

            // The CTE flags with 1 every asset whose key matches an FS_Features FeatureID for this
            // module. The anti-join then adds each asset with no such match, flagged 0. As a
            // result, each asset row maps to exactly one view row.
            string createViewCommandText = String.Format(
               @"
            CREATE VIEW [{0}].{1}
            AS
            WITH cte AS (
                  SELECT DISTINCT assetTable.{2} AS AssetID, CAST(1 AS BIT) AS {3}    
                  FROM {4} assetTable 
                     INNER JOIN dbo.FS_Features fs ON assetTable.{5}=fs.FeatureID 
                  WHERE ModuleID={6})
               SELECT AssetID, {7} FROM cte
               UNION 
               SELECT assetTable.{8} AS AssetID, CAST(0 AS BIT) AS {9} 
               FROM {10} assetTable 
                  LEFT JOIN cte ON assetTable.{11}=cte.AssetID 
               WHERE cte.AssetID IS NULL",
               tableSchema,            //0
               viewFullName,           //1
               assetIDColumn,          //2
               colDef.Name,            //3
               tableAlias,             //4
               assetIDColumn,          //5
               rdbset.RoadsoftModuleType.ID,  //6
               colDef.Name,            //7
               assetIDColumn,          //8
               colDef.Name,            //9
               tableAlias,             //10
               assetIDColumn           //11
            );

            // Both join forms link the asset alias to the view on AssetID. The left outer form
            // keeps assets even when the view has no row for them.
            string joinClause = @"INNER JOIN " + tableSchema + "." + viewFullName + " ON " + tableAlias + "." + assetIDColumn + "=" + viewFullName + ".AssetID";
            string leftOuterJoinClause = @"LEFT OUTER JOIN " + tableSchema + "." + viewFullName + " ON " + tableAlias + "." + assetIDColumn + "=" + viewFullName + ".AssetID"; ;

            string selectField = viewFullName + "." + colDef.Name;

            // This returns a row only when a view with this schema and name exists, so the
            // creation text can be skipped when the view is already there.
            string checkViewExistsQuery = @"SELECT 1 
                                 FROM sys.views 
                                    INNER JOIN sys.schemas ON views.schema_id=schemas.schema_id
                                 WHERE schemas.name='" + tableSchema + "' AND views.name='" + viewFullName + "' AND type='v'";

            // The artifact bundles the creation SQL, the joins, the qualified select field, the
            // column metadata, the view table and the existence check.
            return new ViewCalculatedColumnAttribute.ViewCalculatedColumnArtifact(createViewCommandText, joinClause, selectField, colDef.AsColumnAttribute(), viewTable, checkViewExistsQuery,leftOuterJoinClause);
        }


        //======== Public Event Handlers ================================================================

        #region Public Event Handlers

        public virtual void WorkOrder_WorkOrderCompleted(Object sender, EventArgs e)
        {
        }
        
        #endregion
    }
}
