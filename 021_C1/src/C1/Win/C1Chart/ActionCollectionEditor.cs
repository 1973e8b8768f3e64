/*
 * Edits an ActionCollection in a collection editor and lets Cancel undo the edits in place. Before
 * the dialog opens, EditValue stores each action's string form; OnCancelButtonClick feeds those
 * strings back through ParseSettings. When the context instance is an Interaction, it is disabled
 * while the dialog runs and enabled again afterwards.
 */
using System;
using System.ComponentModel;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides user interface for editing the ActionCollection class.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class ActionCollectionEditor : c1PreorderedReadOnlyCollectionEditor
	{
		private ActionCollection actions;
		private string[] savedActions;

		/// <summary>
		/// Initializes a new instance of a ActionCollectionEditor.
		/// </summary>
		/// <param name="type"></param>
		public ActionCollectionEditor(Type type) : base(type) { }

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider,
			object value)
		{
			actions = value as ActionCollection;
			if (actions != null)
			{
				// The snapshot is positional: savedActions[i] is parsed back into actions[i] on
				// cancel, so the restore depends on the collection keeping its count and order
				// while the dialog is open.
				savedActions = new string[actions.Count];
				for (int i = 0; i < savedActions.Length; i++)
					savedActions[i] = actions[i].ToString();
			}

			Interaction interaction = context.Instance as Interaction;
			if (interaction != null)
				interaction.Enabled = false;

			object rv = base.EditValue(context, provider, value);

			if (interaction != null)
				interaction.Enabled = true;
			return rv;
		}

		protected override void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			if (actions != null && savedActions != null)
			{
				for (int i = 0; i < savedActions.Length; i++)
					actions[i].ParseSettings(savedActions[i]);
			}
			// Cleared after a restore, so a second cancel without a new EditValue restores
			// nothing.
			savedActions = null;
		}
	}
}
