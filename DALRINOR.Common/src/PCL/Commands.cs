using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// An action a view can bind a button to.
	/// </summary>
	public interface ICTTCommand
	{
		event EventHandler CanExecuteChanged;
		bool CanExecute(object parameter);
		void Execute(object parameter);
	}

	/// <summary>
	/// A command that runs a delegate (a plain or an async one); it can always run unless a
	/// condition is given.
	/// </summary>
	public class WinCommand : ICTTCommand
	{
		private readonly Action<object> _Execute;
		private readonly Func<object, bool> _CanExecute;

		public WinCommand(Action<object> execute, Func<object, bool> canExecute = null)
		{
			_Execute = execute ?? throw new ArgumentNullException(nameof(execute));
			_CanExecute = canExecute;
		}

		public WinCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
			: this(o => { execute(o); }, canExecute) { }

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => _CanExecute?.Invoke(parameter) ?? true;

		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
			{
				_Execute(parameter);
			}
		}

		public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// A list of models edited together, with the command that creates a new one.
	/// </summary>
	public interface IModelList<T>
	{
		ObservableCollection<T> Items { get; }
		ICTTCommand CreateItem { get; }
	}

	/// <summary>
	/// The platform's side of PortableUtils: the user interface hands it in with SetCreator.
	/// </summary>
	public interface IPortableUtilsCreator
	{
		/// <summary>Shows the exception over the owner window (null: the active one).</summary>
		void DisplayException(Exception ex, object owner);
	}

	/// <summary>
	/// An item of a list whose order and visibility the user sets (columns, report fields).
	/// </summary>
	public interface IRemodelable
	{
		string Name { get; }
		int Index { get; set; }
		bool Visible { get; set; }
		bool IsSelected { get; set; }
		IRemodelable Clone();
	}

	/// <summary>
	/// Helpers that work the same on every platform.
	/// </summary>
	public static class PortableUtils
	{
		private static IPortableUtilsCreator _Creator;

		/// <summary>Sets the platform that shows exceptions; until then exceptions are traced.</summary>
		public static void SetCreator(IPortableUtilsCreator creator)
		{
			_Creator = creator;
		}

		public static void DisplayException(Exception ex, object owner = null)
		{
			if (_Creator != null)
			{
				_Creator.DisplayException(ex, owner);
			}
			else
			{
				Trace.WriteLine(ex.ToString());
			}
		}
	}
}
