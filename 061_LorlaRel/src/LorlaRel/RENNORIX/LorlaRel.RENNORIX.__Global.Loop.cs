using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {



        /// <summary>Ephemeris time micro module</summary>
        public static void GisSunPosition(DRAROVEL_Point _ptg, DateTime _utc_time, ref double _altitude,
                                        ref double _azimuth) {
            double Phi = 0;
            double dDelta;
            double Eps = 0;

            Latlon2ECI(_ptg, ref Eps, ref Phi);
            ushort nDay = UTC2Day(_utc_time);

            DecodeTime(_utc_time, out var nHour, out var nMin, out var nSec, out var nMSec);
            double UTC = nHour + nMin / 60.0 + (nSec + 0.001 * nMSec) / 3600;

            dDelta = RadToDeg(Phi);
            // The local solar hour is UTC shifted by longitude (15 degrees per hour). If that
            // shift crosses midnight, the day number and the UTC hour are moved by one day so that
            // the equation of time is taken for the local date. Example: UTC 23.5 at longitude 30
            // gives 23.5+2 >= 24, so the day becomes next day and UTC becomes -0.5.
            if (UTC + dDelta / 15 < 0) {
                nDay--;
                UTC += 24;
            } else {
                if (UTC + dDelta / 15 >= 24) {
                    nDay++;
                    UTC -= 24;
                }
            }

            double e2 = UTC2EqTime(nDay);
            // teta is the local solar time in hours. Longitude adds 4 minutes per degree and the
            // equation of time e2 is in minutes; both are divided by 60 to convert to hours.
            double teta = UTC + (4 * dDelta + e2) / 60;
            ECI2Horizon(Eps, teta, nDay, ref _altitude, ref _azimuth);
        }

        /// <summary>Ephemeris time micro module</summary>
        public static void GisSunPosition(DRAROVEL_Point _ptg, DateTime _local_time, double _utc_offset,
                                        ref double _altitude, ref double _azimuth) {
            // The UTC offset in hours is turned into the standard meridian longitude (15 degrees
            // per hour). The local time is then corrected by the difference between the place's
            // longitude and that meridian.
            double dLong = _utc_offset * 15.0;
            double dEps = 0;
            double dPhi = 0;
            Latlon2ECI(_ptg, ref dEps, ref dPhi);
            var nDay = UTC2Day(_local_time);
            var dE2 = UTC2EqTime(nDay);
            // The minutes of correction are 4 per degree of longitude difference plus the equation
            // of time. Example: longitude 21, offset +1, gives dA = 4*(21-15)+E = 24+E minutes.
            var dA = 4.0 * (RadToDeg(dPhi) - dLong) + dE2;
            DecodeTime(_local_time, out var nHour, out var nMin, out var nSec, out var nMSec);
            var dLocalTime = nHour + nMin / 60.0 + (nSec + 0.001 * nMSec) / 3600;
            var dTeta = dLocalTime + dA / 60.0;
            ECI2Horizon(dEps, dTeta, nDay, ref _altitude, ref _azimuth);
        }

        /// <summary>Returns the lastwriteage for a file.</summary>
        public static DateTime GisFileAge(string _path) {
            string sPath;

            sPath = GisAliasList().Resolve(_path);

            FileInfo fileInformation = new FileInfo(sPath);

            return fileInformation.LastWriteTime;
        }

        /// <summary>Returns the DOS 8+3 naming convention representation of a file path.</summary>
        public static string GetShortPath(string _path) {
            string sPath;
            StringBuilder buf;

            sPath = GisAliasList().Resolve(_path);
            if (SafeFileExists(sPath)) {
                // GIS_DGNPF_PLANAR is only reused here as a numeric capacity of 8192 chars. The
                // buffer size does not depend on its meaning as a flag.
                buf = new StringBuilder(GIS_DGNPF_PLANAR + 1);

                // The buffer is allocated one char larger than the length passed to the call. A
                // size of 0 (failure) or one that fills the passed length (truncated) falls back
                // to the resolved long path.
                int size = (int)GetShortPathName(sPath, buf, (uint)buf.Capacity - 1);
                if (size > 0 && size < buf.Capacity - 1) {
                    return buf.ToString();
                } else {
                    return sPath;
                }
            } else {
                return sPath;
            }
        }

        /// <summary>Force the path to end with a directory separator.</summary>
        public static string GetPathDirSep(string _path) {
            string s;
            s = _path;
            // An empty path becomes just the separator.
            if (IsStringEmpty(_path) || _path[StringLast(_path)] != GisEnvironmentInfo().DirSep) {
                s += new string(GisEnvironmentInfo().DirSep, 1);
            }

            return s;
        }

        /// <summary>Returns the path with file extension extracted.</summary>
        public static string GetPathNoExt(string _path) {
            string sResult;
            string sExt;
            string sPath;

            sPath = Trim(GisAliasList().Resolve(_path));

            sExt = GetFileExt(sPath);

            if (IsStringEmpty(sExt)) {
                sResult = sPath;
            } else {
                // The extension, including its dot, is cut off the end of the trimmed, resolved
                // path.
                sResult = Copy(sPath, 0, sPath?.Length - sExt?.Length ?? 0);
            }

            return sResult;
        }

        /// <summary>Returns the path related to current directory.</summary>
        public static string GetPathRelative(string _dir, string _path) {
            string sDir, sPath;
            int found, nBackup;
            char chd;
            int tp;
            string sResult;
            string sFile;
            string sTemp;

            sTemp = GisAliasList().Resolve(_path);

            // URLs, multi-line connection strings and embedded SQL paths have no folder structure.
            // They are returned unchanged.
            if ((Pos("://", sTemp) >= 0 || Pos("\r", sTemp) >= 0) || IsEmbeddedSQLPath(sTemp)) {
                // server path
                sResult = sTemp;
                return sResult;
            }

            sDir = GetPathAbsolute("", _dir);
            if (!IsStringEmpty(sDir)) {
                chd = sDir[StringLast(sDir)];
                if (chd != GisEnvironmentInfo().DirSep) {
                    sDir += new string(GisEnvironmentInfo().DirSep, 1);
                }
            }

            sPath = GetPathAbsolute("", sTemp);

            found = -1;
            tp = 0;
            // The scan stops at the shorter string's last index. found keeps the last directory
            // separator that both paths share, so the common prefix always ends on a whole folder.
            // Example: "C:\a\b\" vs "C:\a\c.txt" gives found=4 (the second '\'), and sFile is
            // "c.txt".
            int stop = Math.Min(StringLast(sDir), StringLast(sPath));
            for (int index2 = 0; index2 <= stop; index2++) { // any length differences are covered by second part
                chd = sDir[index2];
                if (GisEnvironmentInfo().IsWindows) {
                    if (UpCase(chd) != UpCase(sPath[index2])) {
                        break;
                    } else {
                        if (chd == GisEnvironmentInfo().DirSep) {
                            found = index2;
                            // tp reaches 2 only when both paths begin with two separators, i.e. a
                            // UNC-style prefix "\\". This is tracked so the server/share check
                            // below can cancel the match.
                            if (index2 == 0) {
                                tp = 1;
                            } else if (index2 == 1 && tp == 1) {
                                tp = 2;
                            }
                        }
                    }
                } else {
                    if (chd != sPath[index2]) {
                        break;
                    } else {
                        if (chd == GisEnvironmentInfo().DirSep) {
                            found = index2;
                        }
                    }
                }
            }
            // Two UNC paths that share only the leading "\\" but differ in drive/share part cannot
            // be made relative. found is reset so the whole absolute path is returned.
            if (tp == 2 && CompareText(GetPathDrive(sDir), GetPathDrive(sPath)) != 0) {
                found = -1;
            }

            // With found = -1 this copies from index 0, so no common prefix means the absolute
            // path itself comes back.
            sFile = Copy(sPath, found + 1, GIS_DGNPF_PLANAR);

            if (found > -1) {
                nBackup = 0;
                // Every separator left in sDir after the common prefix is one level to climb. sDir
                // was forced to end in a separator so that its last folder is counted. Example:
                // dir "C:\a\b\", file "C:\a\c.txt" gives nBackup=1 and "..\c.txt".
                for (int index3 = found + 1; index3 <= StringLast(sDir); index3++) {
                    chd = sDir[index3];
                    if (chd == GisEnvironmentInfo().DirSep) {
                        nBackup++;
                    }
                }
                if (nBackup > 0) {
                    sResult = "";
                    for (int index4 = 1; index4 <= nBackup; index4++) {
                        sResult += ".." + new string(GisEnvironmentInfo().DirSep, 1);
                    }
                    sResult += sFile;
                } else {
                    sResult = sFile;
                }
            } else {
                sResult = sFile;
            }

            return sResult;
        }

        /// <summary>Returns the absolute path to a file.</summary>
        public static string GetPathAbsolute(string _dir, string _path) {
            string sDir;
            string sParam;
            string sTemp;
            int p;
            string sResult;

            sTemp = GisAliasList().Resolve(_path);
            if (IsStringEmpty(sTemp)) {
                return sTemp;
            }

            // Any ':' marks the path as already rooted or non-file. Only a drive letter form (':'
            // at index 1, e.g. "C:\x") is normalized; URLs and other colon forms are returned as
            // is.
            if ((Pos("://", sTemp) >= 0 || Pos("\r", sTemp) >= 0 || Pos(":", sTemp) >= 0)
                  || IsEmbeddedSQLPath(sTemp)) {
                if (Pos(":", sTemp) == 1) {
                    return NormalizeDirSeparators(sTemp);
                }

                return sTemp;
            }

            // A '?' suffix holds parameters. It is split off before normalization/expansion and
            // appended back afterwards, so the parameters are never altered as a path. It is
            // copied from the unresolved _path at the same index, so this relies on the alias
            // resolution not shifting positions.
            p = Pos("?", sTemp);
            if (p >= 0) {
                sTemp = Copy(sTemp, 0, p);
                sParam = Copy(_path, p, 4096);
            } else {
                sParam = "";
            }

            sTemp = NormalizeDirSeparators(sTemp);

            // A separator at index 0 means the path is rooted on the current drive. It is expanded
            // on its own, without _dir.
            if (Pos(new string(GisEnvironmentInfo().DirSep, 1), sTemp) == 0) {
                // full path
                sResult = ExpandFileNameEx(sTemp) + sParam;

                return sResult;
            }

            sDir = NormalizeDirSeparators(_dir);
            if (sDir != "") {
                // Both separator kinds are accepted as an existing trailing separator. Only if
                // neither is there is the platform separator added.
                switch (sDir[StringLast(sDir)]) {
                    case '/':
                    case '\\':
                        break;
                    default:
                        sDir = sDir + new string(GisEnvironmentInfo().DirSep, 1);
                        break;
                }
            }

            sResult = ExpandFileNameEx(sDir + sTemp) + sParam;

            return sResult;
        }

        /// <summary>Returns the path in Safe SQL path format.</summary>
        public static string GetSafeSQLPath(string _path) {
            string sEmbd;
            string sTemp;

            string? param = null;
            string path = GisAliasList().Resolve(_path);
            if (IsEmbeddedSQLPath(path)) {
                sEmbd = "SQL";
                // The param reference is reused for each lookup. The parts are appended in
                // Storage, Dialect, Layer order, and empty ones are skipped, e.g.
                // "SQL:<storage>:<dialect>:<layer>".
                GetSQLParamFromPath(path, GIS_INI_LAYERSQL_STORAGE, ref param);

                if (!IsStringEmpty(param)) {
                    sEmbd = sEmbd + ":" + param;
                }

                GetSQLParamFromPath(path, GIS_INI_LAYERSQL_DIALECT, ref param);

                if (!IsStringEmpty(param)) {
                    sEmbd = sEmbd + ":" + param;
                }

                GetSQLParamFromPath(path, "Layer", ref param);

                if (!IsStringEmpty(param)) {
                    sEmbd = sEmbd + ":" + param;
                }
            } else {
                sEmbd = path;
            }

            sTemp = sEmbd;

            return sTemp;
        }

        /// <summary>Checks if the path is an embedded SQL path.</summary>
        public static bool IsEmbeddedSQLPath(string _path) {
            TStringList lst;
            string sPath;
            bool result = false;

            if (IsStringEmpty(_path)) {
                return result;
            }

            sPath = GisAliasList().Resolve(_path);

            lst = new TStringList();
            try {
                lst.Text = ConvertParamString(sPath, "");
                // A path counts as embedded SQL only when its parameter text holds a non-blank
                // Storage value. Any other key alone does not qualify.
                result = !IsStringEmpty(Trim(lst.get_Values(GIS_INI_LAYERSQL_STORAGE)));
            } finally {
                object oLst = lst;
                FreeObject(ref oLst);
            }

            return result;
        }

        /// <summary>Checks if the path points to the server.</summary>
        public static bool IsServerPath(string _path) {
            string sPath;

            sPath = GisAliasList().Resolve(_path);

            // A colon at index 2 or later marks a server path; index 0/1 ("C:") is left as a local
            // drive.
            if ((Pos("://", sPath) >= 0 || Pos("\r", sPath) >= 0 || Pos(":", sPath) >= 2) || IsEmbeddedSQLPath(sPath)) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>Checks if the path points to the file or server.</summary>
        public static bool IsFileOrServerPath(string _path) {
            string sPath;

            sPath = GisAliasList().Resolve(_path);

            if ((Pos("://", sPath) >= 0 || Pos("\r", sPath) >= 0 || Pos(":", sPath) >= 2) || IsEmbeddedSQLPath(sPath)) {
                return true;
            } else {
                return SafeFileExists(sPath);
            }
        }

        /// <summary>Returns the directory part of the file path.</summary>
        public static string GetFileDir(string _path) {
            string sPath, sTemp;
            string sResult = "";

            sTemp = GisAliasList().Resolve(_path);
            // Only an existing file gives a directory. Missing files and SQL paths give an empty
            // string.
            if (!IsStringEmpty(sTemp) && !IsEmbeddedSQLPath(sTemp) && SafeFileExists(sTemp)) {
                sPath = ExtractFilePath(GetPathAbsolute("", sTemp));
            } else {
                sPath = "";
            }

            if (CheckDir(sPath)) {
                sResult = sPath;
            }

            return sResult;
        }

        internal static DRAROVEL_ThreadClass currentDirLock;

        /// <summary>
        /// Lock held by ChangeDir until RestoreDir, so that one thread at a time works with a
        /// changed current directory; created on first use.
        /// </summary>
        internal static DRAROVEL_ThreadClass CurrentDirLock() {
            if (currentDirLock == null)
                currentDirLock = new DRAROVEL_ThreadClass();
            return currentDirLock;
        }

        /// <summary>
        /// Drive part of a path: "C:" for "C:\dir\file", "\\server\share" for a UNC path, empty
        /// otherwise.
        /// </summary>
        internal static string GetPathDrive(string _path) {
            if (IsStringEmpty(_path))
                return "";
            if (_path.Length >= 2 && _path[1] == ':')
                return _path.Substring(0, 2);
            if (_path.Length > 2 && (_path[0] == '\\' || _path[0] == '/') && _path[1] == _path[0]) {
                // the server name and the share name follow the leading pair of separators
                int sep = _path.IndexOfAny(new char[] { '\\', '/' }, 2);
                if (sep < 0)
                    return _path;
                sep = _path.IndexOfAny(new char[] { '\\', '/' }, sep + 1);
                return sep < 0 ? _path : _path.Substring(0, sep);
            }
            return "";
        }

        /// <summary>Changes the current work dir to the directory part of the file path. </summary>
        public static string ChangeDir(string _path) {
            string sPath, sTemp;
            string sResult;

            sTemp = GisAliasList().Resolve(_path);
            sResult = "";
            sPath = GetFileDir(sTemp);
            if (!IsStringEmpty(sPath)) {
                // The lock is taken only when the directory actually changes. A non-empty return
                // is the signal that RestoreDir must be called to release it; an empty return
                // needs no RestoreDir.
                CurrentDirLock().LockThread();
                sResult = GetCurrentDirEx();
                SetCurrentDirEx(sPath);
            }

            return sResult;
        }

        /// <summary>Restores the current work dir which was changed by changeDir. </summary>
        public static void RestoreDir(string _path) {
            // An empty path means ChangeDir took no lock, so nothing is unlocked here.
            if (!IsStringEmpty(_path)) {
                SetCurrentDirEx(_path);
                CurrentDirLock().UnlockThread();
            }
        }

        /// <summary>Checks if the directory exists.</summary>
        public static bool CheckDir(string _path) {
            string sTemp;
            bool result = false;

            if (IsStringEmpty(_path)) {
                return result;
            }

            sTemp = GisAliasList().Resolve(_path);

            result = !IsStringEmpty(sTemp) && DirectoryExists(sTemp);

            return result;
        }

        /// <summary>Checks if write access to a file is granted (even if file does not exists).</summary>
        public static bool CheckFileWriteAccess(string _path) {
            string sTemp;
            DRAROVEL_FileStream fs;
            object obj;
            bool result = true;

            sTemp = GisAliasList().Resolve(_path);

            // An empty path reports true (no check is made).
            if (IsStringEmpty(sTemp)) {
                return result;
            }

            // Opening and closing a stream is the access test. For a missing file the probe file
            // is created and then deleted, so the check leaves no file behind. Any exception from
            // the open counts as no access.
            try {
                if (SafeFileExists(sTemp)) {
                    // The stream is opened with the unresolved _path while the existence test and
                    // DeleteFile use the resolved one.
                    fs = new DRAROVEL_FileStream(_path, 34u);
                    obj = fs;
                    FreeObject(ref obj);
                } else {
                    fs = new DRAROVEL_FileStream(_path, 65280u);
                    obj = fs;
                    FreeObject(ref obj);
                    DeleteFile(sTemp);
                }
            } catch (Exception) {
                result = false;
            }

            return result;
        }

        /// <summary>Sets the current work dir. </summary>
        public static void SetCurrentDirEx(string _path) {
            string sPath;

            sPath = GisAliasList().Resolve(_path);
            SetCurrentDir(sPath);
        }

        /// <summary>A higher level equivalent for .NET expandFileName.</summary>
        public static string ExpandFileNameEx(string _path) {
            string sPath;

            sPath = GisAliasList().Resolve(_path);
            if (GisEnvironmentInfo().DirSep == '\\') {
                sPath = StringReplace(sPath, new string('/', 1), new string(GisEnvironmentInfo().DirSep, 1),
                                      DefReplaceFlags(new TReplaceFlag[] { TReplaceFlag.rfReplaceAll }));
            } else {
                sPath = StringReplace(sPath, new string('\\', 1), new string(GisEnvironmentInfo().DirSep, 1),
                                      DefReplaceFlags(new TReplaceFlag[] { TReplaceFlag.rfReplaceAll }));
            }

            return ExpandFileName(sPath);
        }

        /// <summary>Returns a path of the common files.</summary>
        public static string GetPathCommonFiles() {
            TRegistry reg;
            string result = "";

            reg = new TRegistry();
            try {
                reg.RootKey = HKEY_LOCAL_MACHINE;
                if (reg.OpenKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion", false)) {
                    result = reg.ReadString("CommonFilesDir") + "\\" + "LorlaRel";
                    reg.CloseKey();
                }
            } finally {
                object oReg = reg;
                FreeObject(ref oReg);
            }

            return result;
        }                                                 // GetPathCommonFiles

        /// <summary>Returns the file path part extracted from the full path.</summary>
        public static string GetFilePath(string _path) {
            int i;
            int j;
            string sTemp;
            string result;

            sTemp = GisAliasList().Resolve(_path);

            j = 0;
            for (int index1 = 0; index1 <= StringLast(sTemp); index1++) {
                i = index1;
                // The scan length comes from the resolved path while the characters are read from
                // _path. This assumes both strings are the same length.
                if ((_path[i] == ':') || (_path[i] == '\\') || (_path[i] == '/')) {
                    // j ends one past the last ':', '\' or '/', so the copy keeps that separator.
                    // For a name with none, the result is empty.
                    j = i + 1 - 0;
                }
            }

            result = Copy(sTemp, 0, j);
            return result;
        }

        /// <summary>Returns the filename part extracted from the full path.</summary>
        public static string GetFileName(string _path) {
            int i;
            int j;
            int cnt;
            string sTemp;
            string result;

            sTemp = GisAliasList().Resolve(_path);
            j = -1;
            cnt = 0;
            for (int index1 = 0; index1 <= StringLast(sTemp); index1++) {
                i = index1;
                cnt++;
                if ((_path[i] == ':') || (_path[i] == '\\') || (_path[i] == '/')) {
                    j = i;
                    cnt = 1;
                }
            }

            // cnt counts characters since the last separator including the separator, which is one
            // more than the name length; Copy stops at the string end anyway.
            result = Copy(sTemp, j + 1, cnt);
            return result;
        }

        /// <summary>Returns the extension extracted from the path.</summary>
        public static string GetFileExt(string _path) {
            int i;
            int j;
            int cnt;
            string sTemp;
            string result;

            sTemp = GisAliasList().Resolve(_path);
            j = -1;
            cnt = 0;
            // The scan goes backward and stops at the first '.' or separator. A dot that belongs
            // to a folder name is therefore ignored, e.g. "a.b\c" gives "". The result includes
            // the dot, e.g. "x.shp" gives ".shp".
            for (int index2 = StringLast(sTemp); index2 >= 0; index2--) {
                i = index2;
                cnt++;
                if (_path[i] == '.') {
                    j = i;
                    break;
                }
                if ((_path[i] == '/') || (_path[i] == '\\') || (_path[i] == ':')) {
                    j = -1;
                    break;
                }
            }

            if (j >= 0) {
                result = Copy(sTemp, j, cnt);
            } else {
                result = "";
            }

            return result;
        }

        /// <summary>Returns the filename extracted from the path.</summary>
        public static string GetFileNameNoExt(string _path) {
            int i, l;
            StringBuilder sb;
            char c;
            string sTemp;
            string result;

            sTemp = GisAliasList().Resolve(_path);
            l = sTemp?.Length ?? 0;
            sb = new StringBuilder();
            try {
                for (int index1 = 0; index1 <= l - (0 + 1); index1++) {
                    i = 0 + index1;
                    c = sTemp[i];
                    // Forward slashes are changed to backslashes before the name is taken.
                    if (c == '/') {
                        sb.Append('\\');
                    } else {
                        sb.Append(c);
                    }
                }
                sTemp = GetFileName(Trim(sb.ToString()));
                result = GetFileExt(sTemp);
            } finally {
                object oSb = sb;
                FreeObject(ref oSb);
            }

            if (IsStringEmpty(result)) {
                return sTemp;
            }

            return Copy(sTemp, 0, sTemp?.Length - result?.Length ?? 0);
        }

        /// <summary>Returns the server name part extracted from the full path.</summary>
        public static string GetServerName(string _path) {
            int i;
            int j;
            int cnt;
            char c;
            int stage;
            string sTemp;
            string result;

            sTemp = GisAliasList().Resolve(_path);
            j = 0;
            cnt = 0;
            stage = 1;
            for (int index1 = 0; index1 <= StringLast(sTemp); index1++) {
                i = index1;
                c = sTemp[i];
                if (stage == 5) {
                    break;
                }
                switch (stage) {
                    case 1: {
                            if (c == '/') {
                                stage = 2;
                            }
                            break;
                        }
                    case 2: {
                            if (c == '/') {
                                stage = 3;
                            }
                            break;
                        }
                    case 3: {
                            j = i;
                            stage = 4;
                            break;
                        }
                    case 4: {
                            cnt++;
                            if (c == '?') {
                                stage = 5;
                            } else if (c == '/') {
                                stage = 5;
                            } else if (c == '&') {
                                stage = 5;
                            }

                            break;
                        }
                }
            }

            result = Copy(sTemp, j, cnt);
            return result;
        }

        /// <summary>Returns file name used for backup.</summary>
        public static string GetBackupName(string _path) {
            string sExt;
            string sTemp;
            string result;

            sTemp = GisAliasList().Resolve(_path);

            sExt = GetFileExt(sTemp);
            // GetFileExt always starts with '.', so this branch runs whenever there is an
            // extension. ".shp" becomes ".~shp", and a name with no extension just gets ".~"
            // appended.
            if (Pos(".", sExt) == 0) {
                result = GetPathNoExt(sTemp) + ".~" + Copy(sExt, 1, 32767);
            } else {
                result = sTemp + ".~";
            }

            return result;
        }

        /// <summary>Returns a temporary file path for a given path.</summary>
        public static string GetTemporaryName(string _path) {
            string sTemp;
            string result;
            sTemp = GisAliasList().Resolve(_path);
            // The suffix is added after the full name including the extension, e.g. "a.shp" gives
            // "a.shp~tmp".
            result = sTemp + "~tmp";
            return result;
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern nint LoadLibrary(string lpFileName);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern nint LoadLibraryEx(string lpFileName, nint hFile, uint dwFlags);

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, uint cchBuffer);

        public static nint LoadLibraryWithinHinstance(string _fileName) {
            string path;
            string path2;
            Assembly assembly = Assembly.GetExecutingAssembly();

            // the uri path is always using forward slashes no matter what the OS
            // http://stackoverflow.com/questions/51477/what-is-a-cross-platform-solution-for-file-paths
            // if a filepath has encoded characters or is a UNC path, use ToLocalPath
            Uri uri = new(assembly.EscapedCodeBase);
            // EscapedCodeBase keeps any '#' in the location in the URI fragment. The fragment is
            // unescaped and added back so that the assembly's folder is found.
            path = GetPathDirSep(GetFileDir(uri.LocalPath +
                                             Uri.UnescapeDataString(uri.Fragment).Replace(new string('/', 1), "\\\\")));

            path2 = path;
            // On Windows the architecture subfolder (x64 or x86) is tried before the assembly
            // folder itself. Other platforms have no subfolder, so the first attempt is skipped.
            if (GisEnvironmentInfo().IsWindows) {
                if (GisEnvironmentInfo().Is64) {
                    path2 = path + GIS_DEFAULT_DLL_PATH_X64 + new string(GisEnvironmentInfo().DirSep, 1);
                } else {
                    path2 = path + GIS_DEFAULT_DLL_PATH_X86 + new string(GisEnvironmentInfo().DirSep, 1);
                }
            }


            nint result = 0;

            // file first

            if (path2 != path) {
                // The flags value is passed as given. The last fallback with the bare name leaves
                // the search to the system's default loader order.
                result = LoadLibraryEx(path2 + _fileName, 0, 4352);
            }

            // A result of 0 means the load failed, so the next location is tried.
            if (result == 0) {
                result = LoadLibraryEx(path + _fileName, 0, 4352);
            }

            // nude filename
            if (result == 0) {
                result = LoadLibrary(_fileName);
            }

            return result;
        }

        /// <summary>Checks if write access to a file is granted (even if file does not exists).</summary>
        public static bool CheckFileWriteAccessEx(string _path, bool _plain, bool _backup, bool _temp) {
            bool result = true;
            // Each requested variant must pass. The && short-circuit skips later probes once one
            // fails.
            if (_plain) {
                result = result && CheckFileWriteAccess(_path);
            }
            if (_backup) {
                result = result && CheckFileWriteAccess(GetBackupName(_path));
            }

            if (_temp) {
                result = result && CheckFileWriteAccess(GetTemporaryName(_path));
            }

            return result;
        }
    }
}
