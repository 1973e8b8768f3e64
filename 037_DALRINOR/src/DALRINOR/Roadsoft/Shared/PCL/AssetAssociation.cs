/*
 * Finds which assets are linked to a given edge asset, then turns each result row into an
 * AssetAssociation. AssetAssociationConfiguration holds the edge side's shape DB set and the
 * display settings. On first use of AssociationQuery it builds SQL text and caches it: the edge
 * set's own relationship chain gives the WHERE filter, and every other shape DB set whose chain
 * ends at TypeAssociatedWith gives one SELECT branch, with the branches joined by UNION.
 * RetrieveAssociations runs that cached query with @EdgeID bound to the caller's edge and returns
 * one AssetAssociation per row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{

    /// <summary>
    /// Marker attribute with no members of its own.
    /// </summary>
    public sealed class AssetAssociationViewAttribute : System.Attribute
    {

    }


    /// <summary>
    /// One link between an edge asset and a node asset. The layer type of each side is stored as an
    /// int ID and read back as RoadsoftLayerType through a cast.
    /// </summary>
    public class AssetAssociation
    {
        public int EdgeID { get; set; }
        public int NodeID { get; set; }
        public int NodeLayerTypeID { get; set; }

        public RoadsoftLayerType NodeLayerType
        {
            // This is a plain enum cast, so an ID with no matching RoadsoftLayerType member still
            // gives a value and does not throw.
            get { return (RoadsoftLayerType)NodeLayerTypeID; }
        }

        public RoadsoftLayerType EdgeLayerType
        {
            get { return (RoadsoftLayerType)EdgeLayerTypeID; }
        }
        public int EdgeLayerTypeID { get; set; }
        /// <summary>
        /// Filled from the ID column of the table reached at the end of the node set's chain, which
        /// is the table of TypeAssociatedWith.
        /// </summary>
        public int AssociationID { get; set; }
    }

    public class AssetAssociationConfiguration
    {
        #region Variables

        /// <summary>
        /// The edge side's shape DB set. Its chain supplies the WHERE filter, it is left out of the
        /// UNION branches, and its connection provider and layer type are used when the query runs.
        /// </summary>
        private readonly IRoadsoftShapeDBSet _EdgeShapeDBSet;

        #endregion Variables

        #region Constructors

        public AssetAssociationConfiguration(System.Type typeAssociatedWith, string associationIDPropertyOnType,
            int limit, GraphEdgeNodeLinkAttribute.EdgeNodeType nodeType, 
            DynamicPropertyListBase modelPropertiesToDisplay, 
            List<string> associatedModelPropertiesToDisplay, System.Func<System.Collections.IEnumerable> items, IRoadsoftShapeDBSet edgeShapeDBSet)
        {
            _EdgeShapeDBSet = edgeShapeDBSet;
            Limit = limit;
            TypeAssociatedWith = typeAssociatedWith;
            AssociationIDPropertyOnType = associationIDPropertyOnType;
            NodeType = nodeType;
            ModelPropertiesToDisplay = modelPropertiesToDisplay;
            AssociatedModelPropertiesToDisplay = associatedModelPropertiesToDisplay;
            Items = items;
        }

        #endregion Constructors

        #region Helpers

        private string _AssociationQuery;
        [Browsable(false)]
        private string AssociationQuery
        {
            get
            {
                // An empty string triggers a rebuild just as null does, so a query that came out
                // empty is built again on every access instead of being cached.
                if (_AssociationQuery.IsNullOrEmpty())
                {
                    _AssociationQuery = BuildQuery();
                }
                return _AssociationQuery;
            }
        }

        private string BuildQuery()
        {
            LinkedList<IRelationshipResolver> myRelationshipChain = null;
            // Picks the edge set's chain whose last resolver points at TypeAssociatedWith. When
            // several chains match, the last one in SearchLists wins; when none match, the
            // variable stays null.
            foreach (LinkedList<IRelationshipResolver> resolverChain in _EdgeShapeDBSet.SearchLists)
            {
                if (resolverChain.Last.Value.ForeignInitializer.Type == TypeAssociatedWith)
                {
                    myRelationshipChain = resolverChain;
                }
            }
            
            Dictionary<IRoadsoftShapeDBSet, LinkedList<IRelationshipResolver>> otherRelationshipChains = 
                new Dictionary<IRoadsoftShapeDBSet, LinkedList<IRelationshipResolver>>();
            // Scans every DB set of every context instantiated at the moment of the first build.
            // Because the text is then cached, contexts created later are not added.
            foreach (DBContext context in DBContext.InstantiatedDBContexts)
            {
                foreach (IDBSet dbSet in context.DBSets)
                {
                    if ((dbSet is IRoadsoftShapeDBSet) && !dbSet.Equals(_EdgeShapeDBSet))
                    {
                        IRoadsoftShapeDBSet shapeDBSet = (IRoadsoftShapeDBSet)dbSet;
                        foreach (LinkedList<IRelationshipResolver> resolverChain in shapeDBSet.SearchLists)
                        {
                            if (resolverChain.Last.Value.ForeignInitializer.Type == TypeAssociatedWith)
                            {
                                // The dictionary is keyed by DB set, so each other set may bring
                                // only one matching chain; a second chain ending at the same type
                                // makes Dictionary.Add throw.
                                otherRelationshipChains.Add(shapeDBSet, resolverChain);
                            }
                        }
                    }
                }
            }

            string returnString = string.Empty;
            foreach (KeyValuePair<IRoadsoftShapeDBSet, LinkedList<IRelationshipResolver>> pair in otherRelationshipChains)
            {
                // Each branch returns four columns: the node set's layer type as a constant, the
                // node key from the first resolver's host table, the edge ID echoed back from the
                // parameter, and the ID of the table at the end of the chain. The aliases match
                // the column names RetrieveAssociations reads.
                string selectClause = $"SELECT {pair.Key.RoadsoftLayerType.ID} AS 'NodeLayerTypeID', {pair.Value.First.Value.InputData.HostInitializer.TableKey}.{pair.Value.First.Value.HostInitializer.KeyPair.Value.Name} AS 'NodeID', @EdgeID AS 'EdgeID', {pair.Value.Last.Value.ForeignInitializer.TableKey}.ID AS 'AssociationID' ";

                string fromClause = $"FROM {pair.Value.First.Value.InputData.HostInitializer.TableKey}";
                string innerJoins = string.Empty;
                // Every branch filters on the first relationship column of the edge chain's last
                // resolver, so that column must be reachable through the joins each branch builds.
                string whereClause = "WHERE " + myRelationshipChain.Last.Value.RelData.RelationshipColumns.First().Name + "=@EdgeID";
                foreach (IRelationshipResolver resolver in pair.Value)
                {
                    innerJoins += resolver.BuildInnerJoin("", "", false, false);
                }
                string finalQuery = "";
                finalQuery += selectClause;
                finalQuery += fromClause;
                finalQuery += innerJoins;
                finalQuery += whereClause;

                // Branches are separated by UNION on its own line. With two node sets the text is
                // SELECT…WHERE c=@EdgeID, newline, UNION, newline, SELECT…WHERE c=@EdgeID. With no
                // node sets the query is an empty string.
                if (!returnString.IsNullOrEmpty())
                {
                    returnString += System.Environment.NewLine;
                    returnString += "UNION";
                    returnString += System.Environment.NewLine;
                }
                returnString += finalQuery;
            }

            return returnString;
        }


        public IEnumerable<AssetAssociation> RetrieveAssociations(int edgeID)
        {
            // The parameter array pairs a name with its value. The query text is built here on the
            // first call.
            DataTable assocationsQuery = DALUtils.Inline.GetDataTable(_EdgeShapeDBSet.ConnectionProvider, AssociationQuery,
                new object[] { "@EdgeID" , edgeID });

            List<AssetAssociation> returnList = new List<AssetAssociation>();
            // The edge layer type is the same for every row, so it is read once from the edge set.
            int edgeLayerType = (int)_EdgeShapeDBSet.RoadsoftLayerType;
            foreach (DataRow row in assocationsQuery.Rows)
            {
                // These are unboxing casts, so each column must come back as a 32-bit integer;
                // NULL or another numeric type throws InvalidCastException.
                int nodeID = (int)row["NodeID"];
                int nodeLayerTypeID = (int)row["NodeLayerTypeID"];
                int associationID = (int)row["AssociationID"];
                AssetAssociation returnAssocation =
                    new AssetAssociation() { NodeID = nodeID, NodeLayerTypeID = nodeLayerTypeID, EdgeID = edgeID , EdgeLayerTypeID = edgeLayerType , AssociationID = associationID};

                returnList.Add(returnAssocation);
            }

            return returnList;
        }

        #endregion Helpers

        #region Properties

        #region Invisible

        /// <summary>
        /// Browsable(false) hides these settings from property grids. They are get-only, so they
        /// are fixed once the constructor has run.
        /// </summary>
        [Browsable(false)]
        public int Limit { get; }

        [Browsable(false)]
        public GraphEdgeNodeLinkAttribute.EdgeNodeType NodeType { get; }

        [Browsable(false)]
        public DynamicPropertyListBase ModelPropertiesToDisplay { get; }
        
        [Browsable(false)]
        public List<string> AssociatedModelPropertiesToDisplay { get; }
        
        [Browsable(false)]
        public System.Func<System.Collections.IEnumerable> Items { get; }

        [Browsable(false)]
        private System.Func<IEnumerable<AssetAssociation>> AssociationFunc { get; }

        [Browsable(false)]
        public System.Type TypeAssociatedWith { get; }

        [Browsable(false)]
        public string AssociationIDPropertyOnType { get; }

        #endregion Invisible

        #endregion Properties
        #region WinCommands

        [DisplayName("Remove Association"), View(ViewType.Button,Order = 3)]
        public WinCommand RemoveAssocation { get; }

        [DisplayName("Go To Association"), View(ViewType.Button, Order = 3)]
        public WinCommand GoToAssocation { get; }

        #endregion WinCommands

        #region WinCommandImpls

        public void EditLinkedAssets()
        {
            
        }
        #endregion WinCommandImpls
    }
}
