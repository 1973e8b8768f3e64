using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace Tests.EntityStorage
{
	[Table("TestOrder", "dbo")]
	public class TestOrder : DatabaseEntity, IDefaultableType
	{
		[Column("Name", SqlDbType.VarChar, 50)]
		public string Name { get; set; } = "";

		[Column("Quantity", SqlDbType.Int)]
		public int Quantity { get; set; }

		[Foreign(CustomEntityRelationshipType.BuiltIn.ONE_TO_MANY_ID_IN_FOREIGN, nameof(Lines), LeafKeyPropertyName = nameof(TestOrderLine.TestOrderID))]
		public List<TestOrderLine> Lines { get; set; } = new List<TestOrderLine>();
	}

	[Table("TestOrderLine", "dbo")]
	public class TestOrderLine : DatabaseEntity
	{
		[Column("TestOrderID", SqlDbType.Int)]
		public int TestOrderID { get; set; }

		[Column("Item", SqlDbType.VarChar, 20)]
		public string Item { get; set; } = "";
	}
}
