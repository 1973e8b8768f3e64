using System;
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.Common
{
	/// <summary>
	/// Base of a program's command-line parser: a derived class picks its switches out of the arguments in
	/// <see cref="ParseArguments"/>, recording each one with <see cref="ProcessArgument"/> under its enum value.
	/// </summary>
	public abstract class CommandLineArguments<TEnum>
	{
		/// <summary>
		/// The switches found, each with the argument that carried it.
		/// </summary>
		protected Dictionary<TEnum, string> Args { get; } = new Dictionary<TEnum, string>();

		protected CommandLineArguments(string[] args)
		{
			ParseArguments(args).ToArray();
		}

		/// <summary>
		/// Returns the arguments that are left once the switches have been taken out.
		/// </summary>
		protected virtual IEnumerable<string> ParseArguments(string[] args)
		{
			return args.Where(arg => !string.IsNullOrWhiteSpace(arg)).Select(arg => arg.Trim());
		}

		/// <summary>
		/// Takes the first argument that starts with <paramref name="pattern"/> (ignoring case) out of
		/// <paramref name="args"/>, records it under <paramref name="arg"/> and returns it as it was written.
		/// </summary>
		protected string ProcessArgument(ref string[] args, string pattern, TEnum arg)
		{
			string found = args.First(a => a.StartsWith(pattern, StringComparison.OrdinalIgnoreCase));
			Args[arg] = found;
			var rest = args.ToList();
			rest.Remove(found);
			args = rest.ToArray();
			return found;
		}
	}
}
