/*
 * Empty internal subclasses rename the gradient and hatch editor bases.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

internal class GradientStyleEditor : GradientEditorBase{}
internal class HatchStyleEditor : HatchEditorBase{}
