namespace DALRINOR.MapComponent
{
	/// <summary>
	/// The map component's string constants, which the guardrail module's AddEditGuardrailForm (036) imports with
	/// using static; none of its members is used yet.
	/// </summary>
	public static class StringConstants
	{
	}
}
