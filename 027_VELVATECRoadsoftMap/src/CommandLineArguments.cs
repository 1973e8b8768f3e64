/*
 * Turns command-line switches into application state. The base parser runs first; each known
 * switch is then looked for in the resulting array, handed to the inherited ProcessArgument with
 * its enum key, and its value applied. The /trace: and /ltstrace: switches write flags into
 * Settings.Default, /migr: forces a migration version on CoreDBUtils, /server: and /database: fill
 * private fields, and the other switches are only recorded. The properties answer either from
 * those fields or from whether base.Args holds the key.
 */
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections.Generic;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Properties;

namespace VELVATEC.Roadsoft.Map
{
    class CommandLineArguments : CommandLineArguments<CommandLineArg>
    {
        /// <summary>
        /// Stays string.Empty unless /server: carries a non-empty value after brackets are removed.
        /// </summary>
        private string _ServerName = string.Empty;

        /// <summary>
        /// Stays string.Empty unless /database: carries a non-empty value.
        /// </summary>
        private string _DbName = string.Empty;

        public CommandLineArguments(string[] args)
            : base(args)
        {
        }

        public string DbName
        {
            get { return _DbName; }
        }

        public bool LTSTrace
        {
            // These flag properties report only whether the key was recorded, not the on or off
            // value, which goes to Settings instead.
            get { return base.Args.ContainsKey(CommandLineArg.LTSTrace); }
        }

        public bool TDGDBG
        {
            get { return base.Args.ContainsKey(CommandLineArg.TDGDBG); }
        }

        public bool ResetFormState
        {
            get { return base.Args.ContainsKey(CommandLineArg.ResetFormState); }
        }

        public string ServerName
        {
            get { return _ServerName; }
        }

        public bool Trace
        {
            get { return base.Args.ContainsKey(CommandLineArg.Trace); }
        }

        public bool VersionInfo
        {
            get { return base.Args.ContainsKey(CommandLineArg.VersionInfo); }
        }

        public bool VersionScripts
        {
            get { return base.Args.ContainsKey(CommandLineArg.VersionScripts); }
        }

        protected override IEnumerable<string> ParseArguments(string[] args)
        {
            // The base parser's output replaces args, so every check below sees that result rather
            // than the raw input.
            args = base.ParseArguments(args).ToArray();


			string argPattern = "/trace:";
			// The pattern is lowercase, so lowering each argument makes the prefix match
			// case-insensitive, e.g. "/TRACE:on" matches.
			if (args.Any(arg => arg.ToLower().StartsWith(argPattern)))
			{
				string value = base.ProcessArgument(ref args, argPattern, CommandLineArg.Trace);
				// The prefix is cut only if the returned value still carries it; otherwise the
				// value is used as returned.
				string strValue = value.StartsWith(argPattern, StringComparison.OrdinalIgnoreCase) ? value.Substring(argPattern.Length) : value;
				// The value must be exactly lowercase "on" or "off"; "/trace:ON" reaches the
				// throw.
				if (strValue.Equals("on"))
				{
					Settings.Default.TraceEnabled = true;
				}
				else if (strValue.Equals("off"))
				{
					Settings.Default.TraceEnabled = false;
				}
				else
				{
					throw new MapException("Invalid use of /trace: must be /trace:on or /trace:off");
				}
			}

			argPattern = "/ltstrace:";
			if (args.Any(arg => arg.ToLower().StartsWith(argPattern)))
			{
				string value = base.ProcessArgument(ref args, argPattern, CommandLineArg.LTSTrace);
				string strValue = value.StartsWith(argPattern, StringComparison.OrdinalIgnoreCase) ? value.Substring(argPattern.Length) : value;
				if (strValue.Equals("on"))
				{
					Settings.Default.LTSTraceEnabled = true;
				}
				else if (strValue.Equals("off"))
				{
					Settings.Default.LTSTraceEnabled = false;
				}
				else
				{
					throw new MapException("Invalid use of /ltstrace: must be /ltstrace:on or /ltstrace:off");
				}
			}

			// Plain switches must equal the pattern as a whole, ignoring case, so "/versioninfo:x"
			// is not matched.
			argPattern = "/versioninfo";
			if (args.Any(arg => arg.Equals(argPattern, StringComparison.OrdinalIgnoreCase)))
			{
				ProcessArgument(ref args, argPattern, CommandLineArg.VersionInfo);
			}

			argPattern = "/tdgdbg";
			if (args.Any(arg => arg.Equals(argPattern, StringComparison.OrdinalIgnoreCase)))
			{
				ProcessArgument(ref args, argPattern, CommandLineArg.TDGDBG);
			}

			argPattern = "/resetformstate";
			if (args.Any(arg => arg.Equals(argPattern, StringComparison.OrdinalIgnoreCase)))
			{
				ProcessArgument(ref args, argPattern, CommandLineArg.ResetFormState);
				// Clearing the saved docking layout XML in settings discards the stored window
				// arrangement.
				Settings.Default.DockPanelStateXML = string.Empty;
			}

			argPattern = "/versionscripts";
			if (args.Any(arg => arg.Equals(argPattern, StringComparison.OrdinalIgnoreCase)))
			{
				ProcessArgument(ref args, argPattern, CommandLineArg.VersionScripts);
			}


            argPattern = "/server:";
            if (args.Any(arg => arg.ToLower().StartsWith(argPattern)))
            {
                string value = base.ProcessArgument(ref args, argPattern, CommandLineArg.Server);
                // Square brackets are removed anywhere in the value, so "/server:[db01]" yields
                // "db01".
                string strValue = (value.StartsWith(argPattern, StringComparison.OrdinalIgnoreCase) ? value.Substring(argPattern.Length) : value).Replace("[", string.Empty).Replace("]", string.Empty);
                if (!strValue.IsNullOrEmpty())
                {
                    _ServerName = strValue;
                }
            }

            argPattern = "/database:";
            if (args.Any(arg => arg.ToLower().StartsWith(argPattern)))
            {
                string value = base.ProcessArgument(ref args, argPattern, CommandLineArg.Database);
                string strValue = value.StartsWith(argPattern, StringComparison.OrdinalIgnoreCase) ? value.Substring(argPattern.Length) : value;
                if (!strValue.IsNullOrEmpty())
                {
                    _DbName = strValue;
                }
            }

			argPattern = "/migr:";
			if (args.Any(arg => arg.ToLower().StartsWith(argPattern)))
			{
				string value = base.ProcessArgument(ref args, argPattern, CommandLineArg.Migr);
				string strValue = value.StartsWith(argPattern, StringComparison.OrdinalIgnoreCase) ? value.Substring(argPattern.Length) : value;
				int migVersion = 0;
				// "/migr:14" sets ForceMigration with version 14. TryParse also accepts a negative
				// number such as "-1", and any non-number throws.
				if (int.TryParse(strValue, out migVersion))
				{
					CoreDBUtils.ForceMigration = true;
					CoreDBUtils.ForceMigrationVersion = migVersion;

				}
				else
				{
					// Settings written by the trace switches above are not undone when this
					// throws.
					throw new MapException("Invalid use of /migr: must be /migr:14 or some other numbered version");
				}
			}
			return args;
        }
    }
}
