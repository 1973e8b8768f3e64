/*
 * Reports module errors as a CoreException that can also carry the module manager involved. Every
 * constructor chains to the three-argument one, which stores the manager, and the parameterless
 * one uses a fixed default message.
 */
using System;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.Core {
	/// <summary>
	/// Indicates an error occurred in a Module.
	/// </summary>
	public class ModuleException : CoreException {
		#region Static Fields
		private static readonly String _DefaultMessage = "An unspecified Roadsoft Module-Plugin exception has occured";
		#endregion

		#region Constructors
		public ModuleException() : this(_DefaultMessage, (Exception)null, null) { }
		public ModuleException(string message) : this(message, (Exception)null, null) { }
		public ModuleException(string message, IModuleManager moduleManager) : this(message, null, moduleManager) { }
		public ModuleException(string message, Exception innerException) : this(message, innerException, null) { }
		public ModuleException(string message, Exception innerException, IModuleManager moduleManager)
			: base(message, innerException) {
			_ModuleManager = moduleManager;
		}
		#endregion

		#region Private Fields
		private IModuleManager _ModuleManager;
		#endregion

		#region Public Properties
		/// <summary>
		/// Null when the exception was made without a manager; it can also be set after
		/// construction.
		/// </summary>
		public IModuleManager ModuleManager {
			[DebuggerStepThrough]
			get {
				return _ModuleManager;
			}
			[DebuggerStepThrough]
			set {
				if (_ModuleManager != value) {
					_ModuleManager = value;
				}
			}
		}
		#endregion
	}
}
