using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets a value indicating whether an external tooltip component is assigned to the panel.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsExternalTooltip
		{
			// True only when a SuperTooltip is assigned.
			get { return (SuperTooltip != null); }
		}

		internal C1SuperTooltip.C1SuperTooltipBase GetEffectiveTooltip()
		{
			return EffectiveTooltip;
		}
	}
}
