using System;

namespace C1.Win.GaldaTia.Design
{
	#region PropBagAtribute

	/// <summary>
	/// PropBagAttribute class inherits from System.Attribute.
    /// Specifies that the property should be serialized.	  
    /// </summary>
    public class PropBagAttribute : Attribute
    {
        /// <summary>
        /// PropBagAttribute constructor.
        /// </summary>
        public PropBagAttribute()
        {
        }
    }

    #endregion
}
