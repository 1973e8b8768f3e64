using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared.Forms.EntityMirroring
{
	/// <summary>
	/// Asks a handler to open its own editor for an entity of a model list: to add it, edit it, or add it to a
	/// project.
	/// </summary>
	public class CustomEditorEventArgs :
		System.EventArgs
	{
		public enum EditAction
		{
			Add,
			Edit,
			ProjectAdd
		}

		public CustomEditorEventArgs(IDatabaseEntity editEntity, EditAction action)
		{
			EditEntity = editEntity;
			Action = action;
		}

		public IDatabaseEntity EditEntity { get; }

		public EditAction Action { get; }
	}
}
