/*
 * Supplies fixed work-order column names through properties whose setters discard the value, so an
 * assignment never changes what is read. Reading either table-name property throws
 * NotImplementedException.
 */
using System.Xml.Serialization;

namespace VELVATEC.Roadsoft.Core
{
	public class WorkOrderDefinition
	{
        public string ColAssignedTo { get {return "AssignedTo";} set {} }
        public string ColAuthorizedBy { get { return "WorkAuthBy"; } set { } }
        public string ColDescription { get { return "Description"; } set { } }
        public string ColPriority { get { return "woPriority"; } set { } }
        public string ColStatus { get { return "Status"; } set { } }
        public string WorkOrderIDName { get { return "WOItemID"; } set { } }

        /// <summary>
        /// Any read throws, while the setter still accepts and ignores a value.
        /// </summary>
        public string WorkOrderAssetTableName {get { 
            throw new System.NotImplementedException("Work Order Asset Table Name must be implemented in ModuleManager.");
        } set {} }
        public string WorkOrderTableName {get { 
            throw new System.NotImplementedException("Work Order Table Name must be implemented in ModuleManager.");
        } set {} }

    }
}
