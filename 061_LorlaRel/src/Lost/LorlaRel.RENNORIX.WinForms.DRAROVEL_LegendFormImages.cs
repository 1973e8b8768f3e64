namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// Indexes of the legend form's list-button images, in the order that
	/// DRAROVEL_ControlLegendForm.createImageLists adds them to its image lists.
	/// </summary>
	internal enum DRAROVEL_LegendFormImages
	{
		ADD    = 0,
		CLEAR  = 1,
		DELETE = 2,
		DN     = 3,
		UP     = 4,
		OPEN   = 5,
		SAVE   = 6
	}
}
