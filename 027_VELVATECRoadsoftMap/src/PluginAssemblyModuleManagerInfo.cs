/*
 * Pairs an assembly's name with its own copy of a list of types and derives a display file name
 * from the assembly's code base, falling back to placeholder text when no name is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace VELVATEC.Roadsoft.Map
{
	/// <summary>
	/// Describes a plugin assembly and the module manager types it provides.
	/// </summary>
	internal sealed class PluginAssemblyModuleManagerInfo
	{

		#region Private Fields

		private AssemblyName _AssemblyName;
		private List<Type> _ModuleManagerTypesList;

		#endregion Private Fields

		#region Internal Constructors

		/// <summary>
		/// The cast makes this call bind to the IEnumerable overload instead of to itself.
		/// </summary>
		internal PluginAssemblyModuleManagerInfo(AssemblyName assemblyName, params Type[] moduleManagerTypes)
			: this(assemblyName, (IEnumerable<Type>)moduleManagerTypes)
		{
		}

		internal PluginAssemblyModuleManagerInfo(AssemblyName assemblyName, IEnumerable<Type> moduleManagerTypes)
		{
			_AssemblyName = assemblyName;
			// Copying means later changes to the caller's sequence don't show here.
			_ModuleManagerTypesList = new List<Type>(moduleManagerTypes);
		}

		#endregion Internal Constructors

		#region Public Properties

		public string AssemblyFileName
		{
			[DebuggerStepThrough]
			get
			{
				if (_AssemblyName != null)
				{
					return Path.GetFileName(this._AssemblyName.CodeBase);
				}

				return "[Assembly Name Not Specified]";
			}
		}

		public AssemblyName AssemblyName
		{
			[DebuggerStepThrough]
			get { return _AssemblyName; }
			set { if (_AssemblyName != value) { _AssemblyName = value; } }
		}

		/// <summary>
		/// Exposes the internal list itself, so callers' edits change this object.
		/// </summary>
		public List<Type> ModuleManagerTypesList { [DebuggerStepThrough] get { return _ModuleManagerTypesList; } }

		#endregion Public Properties
	}
}
