using System.Data.OleDb;
using System.Xml.Serialization;

using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Data.SqlTypes;


using LorlaRel.RENNORIX;
using LorlaRel.RTL;


namespace Internal
{
	/// <summary>
	///   Basic common class for all implemented aggregators.
	/// </summary>
	internal class AggregatorCluster :  
		LorlaRel.RTL.DRAROVEL_Object
	{
			/// <summary>
			/// position is the point reported for the cluster. center is kept separately, and Add
			/// in these classes never changes it.
			/// </summary>
			private DRAROVEL_Point position;
			private DRAROVEL_Point center;
			/// <summary>
			/// indices holds the unique index of every object added, in insertion order. Count is
			/// its length.
			/// </summary>
			internal TList<long> indices;
			internal LorlaRel.RENNORIX.IGIS_Viewer viewer;
	internal int fget_Count(
							  )
	{
                        int r = indices.Count;
                        return r;
	}
				internal virtual void fset_Position( 
						DRAROVEL_Point Value
								 ) 
		{
				position = Value;
		}
		/// <inheritdoc/>
		protected internal override void doDestroy(
										) 
		{ 
             // Only the index list is owned here. The viewer reference is not freed.
             object a = indices;
             LorlaRel.RTL.__Global.FreeObject( ref a );
             indices = (TList<long>)a;
             base.doDestroy();
		}
        public AggregatorCluster(
                        ) 
        {
            indices = new TList<long>();
            position = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 );
            center = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 );
        }

        /// <summary>
        ///   Add object to the current cluster.
        /// </summary>
        /// <param name="oPos">
        ///   Add new object to the cluster.
        /// </param>
        /// <param name="oIndex">
        ///   Unique index associated with object.
        /// </param>
        public virtual void Add(
            DRAROVEL_Point oPos ,
            long oIndex 
            ) 
        {
            // The base Add records only the index and ignores oPos. Subclasses decide how the
            // position follows the added objects.
            indices.Add( oIndex );
        }

        /// <summary>
        ///   Number of objects in the cluster.
        /// </summary>
        public int Count 
        {
            get {
                                var self = this;
                return self.fget_Count();
            }
        }

        /// <summary>
        ///   Position of the cluster.
        /// </summary>
        public DRAROVEL_Point Position
        {
            get {return position;}
            set {position = value;}
        }
				public DRAROVEL_Point fget_Center(
									  ) 
		{
				return center;
		}
				public void fset_Center( 
						DRAROVEL_Point Value
									   ) 
		{
				center = Value;
		}
     }

    /// <summary>
    ///   Clustering Moving Average Cluster
    /// </summary>
	internal class MovingAverageCluster :  
		AggregatorCluster
	{
			/// <inheritdoc/>
			public override void Add(
							DRAROVEL_Point oPos,
							long oIndex
							) 
		{ 
		    var self=this;
			base.Add(oPos,oIndex);
			// Count already includes the new point because base.Add runs first. That is why the
			// update divides by Count.
			if (self.Count == 1) {
				self.Position = oPos;
			}
			else {
				var x = self.Position.X;
				var y = self.Position.Y;
				// This is an incremental mean. For example, adding points at 0 and 10 gives 5, and
				// adding 20 next gives 5+(20-5)/3 = 10.
				x = x+(oPos.X-x)/self.Count;
				y = y+(oPos.Y-y)/self.Count;
				self.Position = LorlaRel.RENNORIX.__Global.GisPoint(x,y);
			}
		}
        public MovingAverageCluster(
                        ) 
        {
        }
     }

    /// <summary>
    ///   Clustering Square Grid Cluster
    /// </summary>
	internal class SquareGridCluster :  
		AggregatorCluster
	{
			/// <inheritdoc/>
			public override void Add(
							DRAROVEL_Point oPos,
							long oIndex
							) 
		{ 
		    var self=this;
			// Every object is recorded. Position is taken from the first object and stays at
			// that point.
			base.Add(oPos,oIndex);
			if (self.Count == 1) {
				self.Position = oPos;
			}
		}
        public SquareGridCluster(
                        ) 
        {
        }
     }

    /// <summary>
    ///   Reduction, Binning Square and Hexagon Cluster.
    /// </summary>
	internal class SimpleCluster :  
		AggregatorCluster
	{
        /// <summary>
        /// SimpleCluster keeps the base Add: it collects indices, and Position changes only when
        /// set explicitly.
        /// </summary>
        public SimpleCluster(
                        ) 
        {
        }
     }
}
