using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ClassLibGlobal
{
    /// <summary>
    /// ?Wrapper f. Sicherheitsabfragen?
    /// </summary>
    public static class ClassNutzerrechte
    {
        /// <summary>
        /// ?Ermittelt den SID des Benutzers, der diese Anwendung kurz zuvor gestartet hat.?
        /// </summary>
        /// <returns>SID des Benutzers</returns>
        public static string GibNutzersSID()
        {
            // Returns the SID string (S-1-…) of the token this process runs under, not the
            // interactive desktop user if the process was started elevated as someone else.
            return WindowsIdentity.GetCurrent().User.Value;
        }
        /// <summary>
        /// ?Prüft, ob die Sicherheitsrichtlinie des aktuellen Prozesses Adminrechte zulässt.?
        /// </summary>
        /// <returns>true/false</returns>
        public static bool HatProzessAdminrechte()
        {
            // Under UAC this is true only for an elevated token; a filtered admin token reports
            // false even though the user is an administrator.
            return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// Startet einen Prozess mit den im System hinterlegten Adminrechten.
        /// </summary>
        /// <param name="dateiname">Die vollständige Datei mit Pfad z. B. C:\Windows\system32\cmd.exe</param>
        /// <param name="argumente">Die Argumente, die die Datei erwartet. Es empfiehlt sich hier, die Datei und ihre Parameter nochmals in Anführungszeichen einzuschließen.</param>
        /// <returns>true bei erfolgreicher Ausführung, sonst false</returns>
        public static bool StarteProzessMitAdminrechten(string dateiname, string argumente)
        {
            var prozess = new ProcessStartInfo();
            // The "runas" verb is honoured only through the shell, so UseShellExecute must stay
            // true or the elevation prompt is never shown.
            prozess.UseShellExecute = true;
            prozess.Verb = "runas";
            prozess.FileName = dateiname;
            prozess.Arguments = argumente;
            // A declined UAC prompt throws, so false covers both a cancelled prompt and a missing
            // file; true means only that the start was handed to the shell.
            try
            {
                Process.Start(prozess);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Berechtigungen, die dieser Prozess für die Datei hat (ggf. wünschenswert: auch die, die dieser Nutzer hat, aber ohne diesen Prozess..?)
        /// </summary>
        /// <param name="Datei">Pfad zur Datei</param>
        /// <param name="Rechte">Benötigte Berechtigungen (Flags)</param>
        /// <returns>true, wenn ausreichende Rechte vorhanden</returns>
        public static bool HatRechtAnDatei(string Datei, FileSystemRights Rechte)
        {
            var Berechtigungen = GibRechteAnDatei(Datei);
            // A Deny entry that covers all requested flags wins over any Allow entry, matching the
            // order Windows evaluates ACLs in. Partial Deny or Allow entries are ignored, so
            // rights split across several entries count as missing.
            if (Berechtigungen.Cast<Berechtigung>().Where(Eintrag => Eintrag.Berechtigungsart == AccessControlType.Deny && (Eintrag.Rechte & Rechte) == Rechte).Count() > 0)
                return false;
            if (Berechtigungen.Cast<Berechtigung>().Where(Eintrag => Eintrag.Berechtigungsart == AccessControlType.Allow && (Eintrag.Rechte & Rechte) == Rechte).Count() > 0)
                return true;
            // No matching entry, including a missing file that yields an empty list, means no
            // right.
            return false;
        }
        /// <summary>
        /// Berechtigungen, die dieser Prozess für die Datei hat (ggf. wünschenswert: auch die, die dieser Nutzer hat, aber ohne diesen Prozess..?)
        /// </summary>
        /// <param name="Datei">Pfad zur Datei</param>
        /// <returns>Gefundene Berechtigungen als List Of T - leere Liste wenn Nutzer keine Zugriffsrechte auf der Datei hat</returns>
        public static List<Berechtigung> GibRechteAnDatei(string Datei)
        {
            var Rechte = new List<Berechtigung>();
            if (File.Exists(Datei))
            {
                var current_user = WindowsIdentity.GetCurrent();
                // Rules are read with SecurityIdentifier as identity type so they can be compared
                // with the token's user SID and group SIDs without name translation.
                foreach (FileSystemAccessRule Regel in File.GetAccessControl(Datei).GetAccessRules(true, true, typeof(SecurityIdentifier)))
                {
                    // A rule naming the user directly is reported under the account name from the
                    // token and marked as not a group.
                    if (current_user.User.Value == Regel.IdentityReference.Value)
                        Rechte.Add(new Berechtigung(current_user.Name, false, Regel.AccessControlType, Regel.FileSystemRights));
                    else if (current_user.Groups.Contains(Regel.IdentityReference))
                    {
                        // Translating a group SID to an account name can fail, for example for
                        // orphaned or domain SIDs that cannot be resolved; the raw SID string is
                        // used then.
                        try
                        {
                            Rechte.Add(new Berechtigung(Regel.IdentityReference.Translate(typeof(NTAccount)).Value, true, Regel.AccessControlType, Regel.FileSystemRights));
                        }
                        catch
                        {
                            Rechte.Add(new Berechtigung(Regel.IdentityReference.Value, true, Regel.AccessControlType, Regel.FileSystemRights));
                        }
                    }
                }
            }
            // Inherited and explicit rules are both included, and a nonexistent file gives an
            // empty list rather than an exception.
            return Rechte;
        }
        /// <summary>
        /// Berechtigungen, die dieser Prozess für den Ordner hat (ggf. wünschenswert: auch die, die dieser Nutzer hat, aber ohne diesen Prozess..?)
        /// </summary>
        /// <param name="Ordner">Pfad zum Ordner</param>
        /// <param name="Rechte">Benötigte Berechtigungen (Flags)</param>
        /// <returns>true, wenn ausreichende Rechte vorhanden</returns>
        public static bool HatRechtImOrdner(string Ordner, FileSystemRights Rechte)
        {
            var Berechtigungen = GibRechteImOrdner(Ordner);
            // Same Deny-before-Allow rule as for files: only entries covering every requested flag
            // count.
            if (Berechtigungen.Cast<Berechtigung>().Where(Eintrag => Eintrag.Berechtigungsart == AccessControlType.Deny && (Eintrag.Rechte & Rechte) == Rechte).Count() > 0)
                return false;
            if (Berechtigungen.Cast<Berechtigung>().Where(Eintrag => Eintrag.Berechtigungsart == AccessControlType.Allow && (Eintrag.Rechte & Rechte) == Rechte).Count() > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Berechtigungen, die dieser Prozess für den Ordner hat (ggf. wünschenswert: auch die, die dieser Nutzer hat, aber ohne diesen Prozess..?) Hinweis: In anderen Sprachen Chown + Chmod
        /// </summary>
        /// <param name="Ordner">Pfad zum Ordner</param>
        /// <returns>Gefundene Berechtigungen als List Of T - leere Liste wenn Nutzer keine Zugriffsrechte auf dem Ordner hat</returns>
        public static List<Berechtigung> GibRechteImOrdner(string Ordner)
        {
            var Rechte = new List<Berechtigung>();
            if (Directory.Exists(Ordner))
            {
                var current_user = WindowsIdentity.GetCurrent();
                // Same SID-based matching as for files, applied to the directory ACL.
                foreach (FileSystemAccessRule Regel in Directory.GetAccessControl(Ordner).GetAccessRules(true, true, typeof(SecurityIdentifier)))
                {
                    if (current_user.User.Value == Regel.IdentityReference.Value)
                        Rechte.Add(new Berechtigung(current_user.Name, false, Regel.AccessControlType, Regel.FileSystemRights));
                    else if (current_user.Groups.Contains(Regel.IdentityReference))
                    {
                        try
                        {
                            Rechte.Add(new Berechtigung(Regel.IdentityReference.Translate(typeof(NTAccount)).Value, true, Regel.AccessControlType, Regel.FileSystemRights));
                        }
                        catch
                        {
                            Rechte.Add(new Berechtigung(Regel.IdentityReference.Value, true, Regel.AccessControlType, Regel.FileSystemRights));
                        }
                    }
                }
            }
            return Rechte;
        }
        /// <summary>
        /// Zugriffsrecht einer Datei oder eines Ordners
        /// </summary>
        public struct Berechtigung
        {
            string _Name;
            bool _IstGruppe;
            AccessControlType _Berechtigungsart;
            FileSystemRights _Rechte;
            /// <summary>
            /// Immutable value type; the fields are set only here.
            /// </summary>
            public Berechtigung(string Name, bool IstGruppe, AccessControlType Berechtigungsart, FileSystemRights Rechte) : this()
            {
                _Name = Name;
                _IstGruppe = IstGruppe;
                _Berechtigungsart = Berechtigungsart;
                _Rechte = Rechte;
            }
            /// <summary>
            /// <p>Name</p>
            /// </summary>
            public string Name { get => _Name; }
            /// <summary>
            /// <p>true bei Gruppe, false wenn Einzelperson</p>
            /// </summary>
            public bool IstGruppe { get => _IstGruppe; }
            /// <summary>
            /// <p>Berechtigungsart: Allow/Deny</p>
            /// </summary>
            public AccessControlType Berechtigungsart { get => _Berechtigungsart; }
            /// <summary>
            /// <p>Berechtigungsflags</p>
            /// </summary>
            public FileSystemRights Rechte { get => _Rechte; }
        }
    }
}
