/// <summary>
/// Style manager that adds nothing to the defaults StyleManager applies.
/// </summary>
internal class ControlStyleBase : StyleManager
{
	public override void ApplyDefaults()
	{
        base.ApplyDefaults();
	}
}
