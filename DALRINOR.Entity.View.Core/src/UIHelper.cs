using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.View.Core
{
	/// <summary>
	/// The answer of a dialog (the values of the Windows Forms answers).
	/// </summary>
	public enum DialogResult
	{
		/// <summary>
		/// The values run 0 to 7 in the order of the Windows Forms DialogResult, so a cast between
		/// the two keeps the meaning.
		/// </summary>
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
	/// The buttons, icon and options of a message box, with the values of their Windows Forms
	/// counterparts, so a user interface can pass them on by value.
	/// </summary>
	public static class MessageHelpers
	{
		/// <summary>
		/// Ok is a second name for OK and has the same value. The values 0 to 5 follow the Windows
		/// Forms buttons.
		/// </summary>
		public enum MessageBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel, Ok = OK }

		/// <summary>
		/// Several names share one value, so after a cast they can't be told apart, and ToString
		/// may return any of them.
		/// </summary>
		public enum MessageBoxIcon
		{
			None = 0,
			Hand = 0x10,
			Stop = 0x10,
			Error = 0x10,
			Question = 0x20,
			Exclamation = 0x30,
			Warning = 0x30,
			Asterisk = 0x40,
			Information = 0x40
		}

		public enum MessageBoxDefaultButton { Button1 = 0, Button2 = 0x100, Button3 = 0x200 }

		/// <summary>
		/// Options can be combined.
		/// </summary>
		[Flags]
		public enum MessageBoxOptions
		{
			DefaultDesktopOnly = 0x20000,
			RightAlign = 0x80000,
			RtlReading = 0x100000,
			ServiceNotification = 0x200000
		}

		public enum HelpNavigator
		{
			/// <summary>
			/// These values must stay equal to their Windows Forms counterparts for a cast to carry
			/// the meaning.
			/// </summary>
			Topic = -2147483647,
			TableOfContents = -2147483646,
			Index = -2147483645,
			Find = -2147483644,
			AssociateIndex = -2147483643,
			KeywordIndex = -2147483642,
			TopicId = -2147483641
		}
	}

	/// <summary>
	/// A list of models edited together, with the command that creates a new one.
	/// </summary>
	public class ModelListViewModel<T> : IModelList<T>
	{
		public ModelListViewModel(ObservableCollection<T> items, ICTTCommand createItem)
		{
			// The collection is kept as given, not copied, so the caller and this model see the
			// same items.
			Items = items;
			CreateItem = createItem;
		}

		public ObservableCollection<T> Items { get; }
		public ICTTCommand CreateItem { get; }
	}

	/// <summary>
	/// The platform's threads and waits, as view models use them.
	/// </summary>
	public interface ICAL
	{
		SynchronizationContext SynchronizationContext { get; }
		void BeginInvokeOnMainThread(Action action);
		void BeginInvokeOnMainThread<TParam>(Action<TParam> action, TParam iv);
		void DoOnUIThread(Action action);
		void DoOnUIThread<TParam>(Action<TParam> action, TParam iv);
		void ShowLongProcessRunner(Action action, string message);
	}

	/// <summary>
	/// The screens that storage code asks for (messages, credentials, editing one model or a
	/// list). The user interface registers its implementations at start-up; until then messages
	/// are traced and answer None and edits answer Cancel, so nothing is changed behind the
	/// user's back.
	/// </summary>
	public static class UIHelper
	{
		public interface IUIHelper
		{
			Task<DialogResult> EditItem(object container);
			Task<DialogResult> EditItem(ICTTSettings settings, object container);
			Task<DialogResult> AddItem(ICTTSettings settings, object container);
			Task<DialogResult> EditPropertyInstances(ICTTSettings settings, IEnumerable<PropertyInstanceBase> instances);
			Task<DialogResult> EditModelList<T>(string formTitle, ICTTSettings settings, IModelList<T> bindableItems) where T : IDisplayModel, IDatabaseEntity, new();
			Task<DialogResult> EditModelList<T>(string formTitle, IModelList<T> bindableItems) where T : IDisplayModel, IDatabaseEntity, new();
		}

		/// <summary>
		/// A message box that answers at once.
		/// </summary>
		public interface IUIHelperNonAsync
		{
			DialogResult Show(string text);
			DialogResult Show(string text, string caption);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, bool displayHelpButton);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, MessageHelpers.HelpNavigator navigator);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, string keyword);
			DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, MessageHelpers.HelpNavigator navigator, object param);
		}

		/// <summary>
		/// Asks the user for the credentials of a database administrator; false when cancelled.
		/// </summary>
		public interface IUICredentialHelper
		{
			bool GetCredentials(ref string username, ref string password, SynchronizationContext context, string inOrderToContinuePleaseProvideSaOrEquivalentCredentialsForConnectingTo, bool tryVELVATECPasswords);
			bool GetCredentials(ref string username, ref string password, SynchronizationContext context, string inOrderToContinuePleaseProvideSaOrEquivalentCredentialsForConnectingTo);
		}

		/// <summary>
		/// Null until the user interface registers one. The helpers below then answer Cancel.
		/// </summary>
		public static IUIHelper Helper { get; set; }

		private static IUIHelperNonAsync _MessageBox;

		public static IUIHelperNonAsync MessageBox
		{
			// The getter never returns null. Setting null brings back the tracing fallback.
			get { return _MessageBox ?? NoUserInterface.Instance; }
			set { _MessageBox = value; }
		}

		/// <summary>
		/// This has no fallback and is null until it is set.
		/// </summary>
		public static IUICredentialHelper CredentialHelper { get; set; }

		/// <summary>
		/// A null task from the helper also answers Cancel.
		/// </summary>
		public static Task<DialogResult> EditItem(object item) => Helper?.EditItem(item) ?? Task.FromResult(DialogResult.Cancel);

		public static Task<DialogResult> AddItem(ICTTSettings settings, object item) =>
			Helper?.AddItem(settings, item) ?? Task.FromResult(DialogResult.Cancel);

		public static Task<DialogResult> EditModelList<T>(string title, IModelList<T> model) where T : IDisplayModel, IDatabaseEntity, new() =>
			Helper?.EditModelList(title, model) ?? Task.FromResult(DialogResult.Cancel);

		/// <summary>
		/// A single shared instance that writes each message to Trace.
		/// </summary>
		private sealed class NoUserInterface : IUIHelperNonAsync
		{
			public static readonly NoUserInterface Instance = new NoUserInterface();

			private static DialogResult Trace(string text, string caption = "")
			{
				System.Diagnostics.Trace.WriteLine(caption + ": " + text);
				// None matches no button, so a test for OK or Yes fails.
				return DialogResult.None;
			}

			public DialogResult Show(string text) => Trace(text);
			public DialogResult Show(string text, string caption) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, bool displayHelpButton) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, MessageHelpers.HelpNavigator navigator) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, string keyword) => Trace(text, caption);
			public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, MessageHelpers.HelpNavigator navigator, object param) => Trace(text, caption);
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
