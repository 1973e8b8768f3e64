/*
 * Adapts the backup and restore plugin to Roadsoft databases: the backup name, default file name
 * and description all carry the database version, and restoring a backup older than a minimum
 * version asks the user first. The three naming delegates share a cache of the last connection
 * string, the formatted version and the version-info text. They reload DBVersionInfo only when the
 * connection string changes or the cached text is empty. Any failure while naming is traced and
 * empties the cache so the next call reloads, then falls back to the base plugin's value or a
 * dated default description.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core;

public class RSDBBackupRestorePlugin : DBBackupRestorePlugin
{
  private Regex _DBVersionRegex;
  private string _connStr;
  private string _dbVer;
  private string _dbVerInfo;

  /// <summary>
  /// A backup whose description holds a version below 6.9 triggers the restore prompt.
  /// </summary>
  private Version _MinDBVer = new Version("6.9");

  private Regex DBVersionRegex
  {
    get
    {
      if (_DBVersionRegex == null)
        _DBVersionRegex = new Regex(@"(?<Major>\d*)\.(?<Minor>\d*)(\.(?<Build>\d*)(\.(?<Revision>\d*))?)?");

      return _DBVersionRegex;
    }
  }

  public override BackupNameDelegate BackupName => dbConn =>
  {
    try
    {
      if (dbConn.ADONETConnectionString != _connStr || _dbVer.IsNullOrEmpty())
      {
        var dbVerInfo = DBVersionInfo.Load(dbConn);
        _dbVerInfo = dbVerInfo.ToString();
        // Minor is padded to two digits, and the revision is appended only when positive: 7.3 with
        // revision 0 gives "v7.03", and with revision 2 gives "v7.03.2".
        _dbVer = $"v{dbVerInfo.CurrentDBVersion.Major}.{dbVerInfo.CurrentDBVersion.Minor:00}";
        if (dbVerInfo.CurrentDBVersion.Revision > 0)
          _dbVer += $".{dbVerInfo.CurrentDBVersion.Revision}";
      }

      _connStr = dbConn.ADONETConnectionString;

      return dbConn.Database + " " + _dbVer + " Database Backup";
    }
    catch (Exception ex)
    {
      Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Getting BackupNameDelegate: " +
        ex.ToHumanReadableString(), typeof(CoreDBUtils).Name);
      _dbVer = string.Empty;
    }

    return base.BackupName(dbConn);
  };

  public override string DBOwnerUserName => "RSUser";

  public override string DBOwnerReversableEncryptedPassword =>
    "<ENCRYPTED_DB_OWNER_PASSWORD>";

  public override DefaultBackupFilenameDelegate DefaultBackupFilename => dbConn =>
  {
    try
    {
      if (dbConn.ADONETConnectionString != _connStr || _dbVer.IsNullOrEmpty())
      {
        var dbVerInfo = DBVersionInfo.Load(dbConn);
        _dbVerInfo = dbVerInfo.ToString();
        _dbVer = $"v{dbVerInfo.CurrentDBVersion.Major}.{dbVerInfo.CurrentDBVersion.Minor:00}";
        if (dbVerInfo.CurrentDBVersion.Revision > 0)
          _dbVer += $".{dbVerInfo.CurrentDBVersion.Revision}";
      }

      _connStr = dbConn.ADONETConnectionString;

      var date = $"{DateTime.Now:yyyy-MM-dd}";
      // Dots become dashes in the file name: "v7.03.2" with database Roadsoft gives
      // "Roadsoft_v7-03-2_<yyyy-MM-dd>.bak".
      var versionString = _dbVer.Replace(".", "-");
      return dbConn.Database + "_" + versionString + "_" + date + ".bak";
    }
    catch (Exception ex)
    {
      Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
        ") getting DefaultBackupFilenameDelegate: " + ex.ToHumanReadableString(), typeof(CoreDBUtils).Name);
      _dbVer = string.Empty;
    }

    return base.DefaultBackupFilename(dbConn);
  };

  public override BackupVersionIsOkToRestoreDelegate BackupOkToRestore => (backupDescription, ownerFormWindow) =>
  {
    var result = true;

    if (!string.IsNullOrEmpty(backupDescription))
    {
      var match = DBVersionRegex.Match(backupDescription);
      if (match.Success)
      {
        Version backupVer = null;
        try
        {
          backupVer = new Version(match.Value);
        }
        catch (Exception)
        {
          // Matched text that Version can't parse lets the restore go ahead without asking.
          return true;
        }

        // Version compares component by component, so 6.10 counts as newer than 6.9.
        if (backupVer < _MinDBVer)
        {
          var message = $"Backup Database Version ({backupVer.ToString()}) appears to be older than {_MinDBVer.ToString()} and may not be usable.\n\nRestore Anyway?";
          // No is the default button; only an explicit Yes restores the older backup.
          result = MessageBox.Show(ownerFormWindow, message, "Restore Older Database?", MessageBoxButtons.YesNo,
            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }
      }
    }

    return result;
  };

  public override DatabaseDescriptionDelegate DatabaseDescription => dbConn =>
  {
    var defaultDesc = dbConn.Database + " backup created: " + DateTime.Now;

    try
    {
      var ver = new FWVersionInfo(dbConn);

      // Unlike the other two delegates, this one also reloads when only the version-info text is
      // empty.
      if (dbConn.ADONETConnectionString != _connStr || _dbVer.IsNullOrEmpty() || _dbVerInfo.IsNullOrEmpty())
      {
        var dbVerInfo = DBVersionInfo.Load(dbConn);
        _dbVerInfo = dbVerInfo.ToString();
        _dbVer = $"v{dbVerInfo.CurrentDBVersion.Major}.{dbVerInfo.CurrentDBVersion.Minor:00}";
        if (dbVerInfo.CurrentDBVersion.Revision > 0)
          _dbVer += $".{dbVerInfo.CurrentDBVersion.Revision}";
      }

      _connStr = dbConn.ADONETConnectionString;

      // This combines the cached version-info text with the jurisdiction text from FWVersionInfo,
      // which is read on every call.
      return $"{_dbVerInfo}, Jurisdiction: {ver.ToString(true)}";
    }
    catch (Exception ex)
    {
      Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
        ") Getting DatabaseDescriptionDelegate: " + ex.ToHumanReadableString(), typeof(CoreDBUtils).Name);
      _dbVer = string.Empty;
      _dbVerInfo = string.Empty;
    }

    return defaultDesc;
  };

  public override string DefaultDatabaseName => "Roadsoft";

  public override Predicate<string> IsValidDB => CoreDBUtils.IsRSDB;
}
