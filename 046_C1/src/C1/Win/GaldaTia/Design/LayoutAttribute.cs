using System;

namespace C1.Win.GaldaTia.Design
{
	#region Layout Atribute

	/// <summary>
	/// LayoutAttribute class inherits from System.Attribute.
    /// Specifies that a property should be serialized only for the Grid layout.	  
    /// </summary>
    public class LayoutAttribute : Attribute
    {
        /// <summary>
        /// LayoutAttribute constructor.
        /// </summary>
        public LayoutAttribute()
        {
        }
    }

    #endregion
}
