using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets or sets the scale factor of the design-time environment.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(1f)]
		public float DesignScaleFactor
		{
			get { return _designScaleFactor; }
			set
			{
				// Values outside 1 to about 10 are ignored.
				if (value >= 1f && value < 10.1f)
					_designScaleFactor = value;
			}
		}
	}
}
