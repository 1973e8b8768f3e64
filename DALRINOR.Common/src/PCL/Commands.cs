using System;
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

		public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Helpers that work the same on every platform.
	/// </summary>
	public static class PortableUtils
	{
		/// <summary>Shows an exception to the user; the user interface sets it, until then exceptions are traced.</summary>
		public static Action<Exception> ExceptionDisplay { get; set; }

		public static void DisplayException(Exception ex)
		{
			if (ExceptionDisplay != null)
			{
				ExceptionDisplay(ex);
			}
			else
			{
				Trace.WriteLine(ex.ToString());
			}
		}
	}
}
