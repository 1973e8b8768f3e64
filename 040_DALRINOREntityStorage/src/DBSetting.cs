/*
 * Stores string-keyed settings as rows of DBSetSetting through DBSetSettings. On the first call,
 * all rows are loaded into a dictionary keyed by Key. Reads and writes then go through that cache,
 * and inserts and updates are sent to the table as they happen.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using System;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Entity.Storage
{
	public class DBSetSetting : IEntityModel
	{
		private string _Guid;

		[System.ComponentModel.Browsable(false)]
		[Column("Guid", SqlDbType.VarChar, 36)]
		public string Guid
		{
			// The first read of an empty Guid generates and keeps a new one. The setter throws
			// once a value exists, so assign it before any read.
			get
			{
				if (_Guid.IsNullOrEmpty()) _Guid = System.Guid.NewGuid().ToString();
				return _Guid;
			}
			set
			{
				if (_Guid.IsNullOrEmpty() == false)
					throw new Exception("Guid cannot be updated after it has been set.");

				_Guid = value;
			}
		}

		[System.ComponentModel.DataAnnotations.Key]
		[Identity(true)]
		[Column("ID", SqlDbType.Int)]
		public int ID { get; set; }

		public void DatabaseStateInitialized()
		{ }

		public bool IsDatabaseStateInitialized { get; }

		[Column("Key", SqlDbType.VarChar, 250)]
		public string Key { get; set; } = "";

		[Column("Value", SqlDbType.VarChar)]
		public object Value { get; set; } = "";
	}

	class DBSetSettings : DBSetInternal<DBSetSetting>, IDBSetSettings
	{
		Dictionary<string, DBSetSetting> _SettingsCache;

		public DBSetSettings(IDBConnectionProvider connectionProvider, IEntityDBInitializer settingsInitializer) : base(connectionProvider, settingsInitializer)
		{
		}
		
		public T1 GetCustomSetting<T1>(string key, T1 def)
		{
			InitializeSettings();

			// Converts the stored value with Convert.ChangeType, so a stored "42" read as int
			// gives 42, while unconvertible text throws.
			return (T1)Convert.ChangeType(GetValue(key, def), typeof(T1));
		}

		public void SetValue(string key, object value)
		{
			InitializeSettings();

			DBSetSetting set = _SettingsCache.Values.FirstOrDefault(set1 => set1.Key == key);
            if(set == null)
			{
				set = new DBSetSetting() { Key = key, Value = value };
				Create(set);
				_SettingsCache.Add(set.Key, set);
			}
            else
			{
				set.Value = value;
				Update(set);
			}
		}

		

		/// <summary>
		/// A missing key inserts a row holding the given fallback and returns that fallback. Later
		/// calls return the stored value, whatever fallback they pass.
		/// </summary>
		public object GetValue(string key, object value)
		{
			InitializeSettings();

			var set = _SettingsCache.Values.FirstOrDefault(set1 => set1.Key == key);
			if (set == null)
			{
				set = new DBSetSetting() { Key = key, Value = value };
				set.ID = Create(set);
				_SettingsCache.Add(set.Key, set);
				return value;
			}
			else
			{
				return set.Value;
			}
		}

		public void SetCustomSetting<T1>(string key, T1 value)
		{
			InitializeSettings();

			SetValue(key, value);
		}

		private void InitializeSettings()
		{
			// Loaded once per instance; ToDictionary throws ArgumentException if two stored rows
			// share a Key.
			if (_SettingsCache == null) _SettingsCache = Retrieve().ToDictionary(set => set.Key);
		}
        
    }
}
