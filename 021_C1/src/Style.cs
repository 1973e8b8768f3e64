using System.Drawing.Design;

///	<include file='docs/C1Chart.xml' path='doc/GradientEditor/*'/>	
internal class GradientStyleEditor : GradientStyleEditorBase
{
}
///	<include file='docs/C1Chart.xml' path='doc/HatchEditor/*'/>	
internal class HatchStyleEditor2 : HatchStyleEditor
{
}
