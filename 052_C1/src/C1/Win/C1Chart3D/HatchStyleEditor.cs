/*
 * Hatch style editor that adds nothing to HatchEditorBase; all its behavior is inherited.
 */
using C1.Win.C1Chart3D;

namespace C1.Win.C1Chart3D
{
	internal class HatchStyleEditor : HatchEditorBase
	{
		public HatchStyleEditor() : base()
		{
		}
	}
}
