/*
 * Gradient style editor that adds nothing to GradientEditorBase; all its behavior is inherited.
 */
using C1.Win.C1Chart3D;

namespace C1.Win.C1Chart3D
{
	internal class GradientStyleEditor : GradientEditorBase
	{
		public GradientStyleEditor() : base()
		{
		}
	}
}
