using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.View.Core
{
	/// <summary>
	/// The answer of a dialog.
	/// </summary>
	public enum DialogResult
	{
		None,
		OK,
		Cancel,
		Abort,
		Retry,
		Ignore,
		Yes,
		No
	}

	/// <summary>
	/// The buttons and icon of a message box.
	/// </summary>
	public static class MessageHelpers
	{
		public enum MessageBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel }

		public enum MessageBoxIcon { None, Information, Question, Warning, Error }
	}

	/// <summary>
	/// Shows a message and gives the user's answer.
	/// </summary>
	public interface IMessageBox
	{
		DialogResult Show(string text, string caption = "", MessageHelpers.MessageBoxButtons buttons = MessageHelpers.MessageBoxButtons.OK,
			MessageHelpers.MessageBoxIcon icon = MessageHelpers.MessageBoxIcon.None);
	}

	/// <summary>
	/// A list of models edited together, with the command that saves them.
	/// </summary>
	public class ModelListViewModel<T>
	{
		public ModelListViewModel(ObservableCollection<T> models, ICTTCommand saveCommand)
		{
			Models = models;
			SaveCommand = saveCommand;
		}

		public ObservableCollection<T> Models { get; }
		public ICTTCommand SaveCommand { get; }
	}

	/// <summary>
	/// The screens that storage code asks for (messages, editing one model or a list). The user
	/// interface registers its implementation in Helper at start-up; until then messages answer
	/// None and edits Cancel, so nothing is changed behind the user's back.
	/// </summary>
	public static class UIHelper
	{
		public interface IUIHelper
		{
			IMessageBox MessageBox { get; }
			Task<DialogResult> EditItem(object item);
			Task<DialogResult> EditModelList<T>(string title, ModelListViewModel<T> model);
		}

		public static IUIHelper Helper { get; set; }

		public static IMessageBox MessageBox => Helper?.MessageBox ?? NoUserInterface.Instance;

		public static Task<DialogResult> EditItem(object item) => Helper?.EditItem(item) ?? Task.FromResult(DialogResult.Cancel);

		public static Task<DialogResult> EditModelList<T>(string title, ModelListViewModel<T> model) =>
			Helper?.EditModelList(title, model) ?? Task.FromResult(DialogResult.Cancel);

		private sealed class NoUserInterface : IMessageBox
		{
			public static readonly NoUserInterface Instance = new NoUserInterface();

			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon)
			{
				System.Diagnostics.Trace.WriteLine(caption + ": " + text);
				return DialogResult.None;
			}
		}
	}
}

namespace DALRINOR.Entity.View.Core.Entities
{
	/// <summary>
	/// Marks the models that entity views show.
	/// </summary>
	public interface IViewEntity
	{
	}
}
