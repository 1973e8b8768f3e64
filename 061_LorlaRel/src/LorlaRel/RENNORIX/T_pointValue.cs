using System;

namespace LorlaRel.RENNORIX
    {
	 /// <summary>
	 /// One sample point with its value, used in kriging.
	 /// </summary>
	 internal class T_pointValue
	    {
		 /// <summary>
		 /// Uid value.
		 /// </summary>
		   public  Int64 Uid;
		 /// <summary>
		 /// Point location.
		 /// </summary>
		   public  DRAROVEL_Point Point;
		 /// <summary>
		 /// Value.
		 /// </summary>
		   public  Double Value;
		   /// <summary>
		   /// Distance of this point, filled in by code that measures distances from a location.
		   /// </summary>
		   public  Double Dist;
	    }
    }
