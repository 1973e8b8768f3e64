/*
 * Reads and writes the release-version marker "|RSReleaseVersion(a.b.c.d)|" in a database script,
 * matched without regard to case. A script without the marker reports UNKNOWNVERSION.
 */
namespace VELVATEC.Roadsoft.Core {
    using System;
    using System.Text.RegularExpressions;
    using VELVATEC.Common.DB;
    public class Script : VELVATEC.Common.DB.Script {

        private static Regex DBVersionRegex = new Regex(@"\|RSReleaseVersion\((?<version>\d+\.\d+\.\d+\.\d+)\)\|",
                                                        RegexOptions.Singleline | RegexOptions.IgnoreCase |
                                                        RegexOptions.CultureInvariant);

        protected override Version GetDBVersion() {
            var contents = Contents;
            var match = DBVersionRegex.Match(contents);
            // A marker must have exactly four numeric parts to match; anything else counts as
            // unknown.
            if (match == null || match.Groups.Count <= 0 || !match.Groups["version"].Success) {
                return UNKNOWNVERSION;
            }

            return new Version(match.Groups["version"].Value);
        }

        protected override void SetDBVersion(Version version) {
            var header = String.Format("|RSReleaseVersion({0})|", version.ToString());
            var contents = this.GetRawContents();
            var match = DBVersionRegex.Match(contents);
            // With no marker, a "-- " comment line holding the header and a blank line are put in
            // front of the raw contents. Otherwise every matching marker is replaced, and the
            // result is written to the script's file on disk.
            if (match == null || match.Groups.Count <= 0 || !match.Groups["version"].Success) {
                contents = String.Format("-- {0}{1}{1}{2}", header, Environment.NewLine, contents);
            }
            else {
                contents = DBVersionRegex.Replace(contents, header);
            }

            System.IO.File.WriteAllText(this.RelativePath.AbsolutePath, contents);
        }
    }
}
