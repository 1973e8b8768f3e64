namespace DALRINOR.Common.WinForms.RDEControls.Forms
{
	/// <summary>
	/// The namespace of the data-entry forms that the custom fields multi-edit form imports; none of its members is called yet.
	/// </summary>
	public static class RDEForms
	{
	}
}
