using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Serial = System.Xml.Serialization;

/// <summary>
/// Loads the Forms, Strings, Descriptions, and Categories localization 
/// hastables from serialized localizations loaded from files or populated
/// in code. 
/// </summary>
internal class Localizer 
{
    //---------------------------------------------------
    #region ** module variables
	static Dictionary<string, Hashtable> _localizations;

	const string _descriptionsHT = "Descriptions";
	const string _stringsHT = "Strings";
	const string _categoriesHT = "Categories";
	const string _localizationsForms = "Forms";
	const string _thisForm = "thisFormName";

	static Hashtable _descriptions;
	static Hashtable _categories;
	static Hashtable _strings;
	static Hashtable _localizationForms;
    #endregion

    //---------------------------------------------------
    #region ** object model
    static void CatchSaveLocaliztionException(Exception ex, string message)
    {
        var dummy = ex.InnerException?.Message;
    }

	#region Localizations Dictionary property and methods

	/// <summary>
	/// Clears the Localizations dictionary.
	/// </summary>
	static internal void ClearTables()
	{
		_localizations = null;
	}

	#region Save methods

	/// <summary>
	/// Serializes the localizations dictionary to the path and filename specified.
	/// </summary>
	/// <param name="path">Path and Filename of the serialized localizations file to be saved.</param>
	/// <returns>True if the localizations were successfully serialized.</returns>
	static internal bool SaveLocalizationsToFile(string path)
	{
		bool success = false;
		Stream fs = null;
		try
		{
			fs = new FileStream(path, FileMode.Create, FileAccess.Write);
			// call method that creates a streamwriter and gets vals
			success = WriteLocalizations(fs);
		}
		catch(Exception ex)
		{
			CatchSaveLocaliztionException(ex,
				"Failed SaveLocalizations creating FileStream");

			success = false;
		}
		if (null != fs)
		{
			fs.Close();
		}
		return success;
	}

	/// <summary>
	/// Serializes the localizations dictionary and returns it as a byte array.
	/// </summary>
	/// <param name="bytes">The ByteArray in which to return the serialized localizations
	/// dictionary.</param>
	/// <returns>True if the localizations were successfully serialized.</returns>
	static internal bool SaveLocalizationsToBytes(out byte[] bytes)
	{
		bool success = false;
		bytes = null;

		Stream fs = null;
		try
		{
			MemoryStream ms = new MemoryStream();
			fs = ms;
			// The return value is ignored, so a serialization failure that WriteLocalizations
			// swallows still yields success with whatever bytes were written.
			WriteLocalizations(fs);
			// The stream is rewound before reading because writing left the position at the end.
			byte[] tmp = new byte[ms.Length];
			ms.Seek(0, SeekOrigin.Begin);
			ms.Read(tmp, 0, tmp.Length);
			bytes = tmp;
			success = true;
		}
		catch(Exception ex)
		{
			CatchSaveLocaliztionException(ex,
				"Failed SaveLocalizations to byte array");
		}

		if (null != fs)
		{
			fs.Close();
		}
		return success;
	}

	/// <summary>
	/// Serializes the localizations dictionary to the Stream supplied.
	/// </summary>
	/// <param name="stream">The Stream in which to serialize the localizations table.</param>
	/// <returns>True if the localizations were successfully serialized.</returns>
	static internal bool WriteLocalizations(Stream stream)
	{
		bool success = false;

		StreamWriter tw = null;
		try
		{
			tw = new StreamWriter(stream, System.Text.Encoding.UTF8);

			success = SerializeLocalizations(tw);
		}
		catch (System.Exception)
		{
		}
		if (tw != null) 
		{
			// Flushing pushes buffered UTF-8 output into the underlying stream. The writer is not
			// disposed, so the caller's stream stays open and the caller closes it.
			tw.Flush();
			tw = null;
		}
		return success;
	}

	/// <summary>
	/// Serializes the localizations dictionary to the StreamWriter supplied.
	/// </summary>
	/// <param name="tw">The StreamWriter into which to serialize the localization dictionary.</param>
	/// <returns>True if the localizations were successfully serialized to the StreamWriter.</returns>
	static bool SerializeLocalizations(StreamWriter tw)
	{
		// The XML root holds one array per table; keys other than the four known table names are
		// skipped.
		BorderStyles locType = new BorderStyles();

		var locTables = GetLocalizations();
		foreach (string key in locTables.Keys)
		{
			Hashtable ht = locTables[key];

			// we need to handle the forms dictionary differently than the rest
			// of the root dictionaries
			if (key == _localizationsForms)
			{
				locType.Groups = BorderGroup.FromHashtable(ht);
			}
			else
			{
				BorderEntry[] shte = BorderEntry.FromHashtable(ht);
				switch (key)
				{
					case _descriptionsHT:
						locType.Primary = shte;
						break;
					case _categoriesHT:
						locType.Secondary = shte;
						break;
					case _stringsHT:
						locType.Tertiary = shte;
						break;
					default:
						break;
				}
			}
		}

		XmlSerializer xsLoc = new XmlSerializer(typeof(BorderStyles));

		xsLoc.Serialize(tw, locType);
		tw.Flush();
		return true;
	}

	#endregion

	#region Load methods

	/// <summary>
	/// Clears the current localization dictionary and populates it from the 
	/// serialized content of the file specified at the path.
	/// </summary>
	/// <param name="path">Path to the serialized localization file.</param>
	/// <returns>True if the localizations dictionary was successfully serialized.</returns>
	static internal bool LoadLocalizationsFromFile(string path)
	{
		bool success = false;
		// A null source clears the loaded dictionary and counts as success, so later lookups fall
		// back to the default tables.
		if (null == path)
		{
			ClearTables();
			return true;
		}

		try
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return ReadLocalizationsFromStream(fs);
			}
		}
		catch { }
		return success;
	}

	/// <summary>
	/// Clears the current localization dictionary and populates it from the 
	/// serialized content in the byte array supplied.
	/// </summary>
	/// <param name="bytes">The byte array containing the serialized localizations
	/// dictionary.</param>
	/// <returns>True if the localizations dictionary was successfully serialized.</returns>
	static internal bool LoadLocalizationsFromBytes(byte[] bytes)
	{
		bool success = false;
		if (null == bytes)
		{
			ClearTables();
			return true;
		}

		Stream fs = null;
		try
		{
			MemoryStream ms = new MemoryStream(bytes);
			fs = ms;
			ms.Seek(0, SeekOrigin.Begin);
			success = ReadLocalizationsFromStream(ms);
		}
		catch(Exception ex)
		{
			CatchSaveLocaliztionException(ex,
				"Failed LoadLocalizations from byte array");

			success = false;
		}

		if (null != fs)
		{
			fs.Close();
		}
		return success;
	}

	/// <summary>
	/// Clears the current localization dictionary and populates it from the Stream.
	/// </summary>
	/// <param name="stream">The stream from which to read the current localizations
	/// dictionary.</param>
	/// <returns>True if the localization dictionary was successfully populated.</returns>
	static internal bool ReadLocalizationsFromStream(Stream stream)
	{
		bool success = false;
		if (null == stream)
		{
			ClearTables();
			return true;
		}

		try
		{
			// The reader detects the encoding from a byte-order mark, so files written with the
			// UTF-8 preamble by WriteLocalizations read back correctly.
			success = LoadLocalizations(new StreamReader(stream, true));
		}
		catch { }
		return success;
	}

	/// <summary>
	/// Clears the current localization dictionary and populates it from the 
	/// serialized content in the StreamReader contents supplied.
	/// </summary>
	/// <param name="sr">The StreamReader from which to read the serialized 
	/// localization dictionary.</param>
	/// <returns>True if the localization dictionary was successfully populated
	/// with the localization hashtables.</returns>
	static bool LoadLocalizations(StreamReader sr)
	{
        bool success = false;

		BorderStyles locTypeTmp = null;
		try
		{
			XmlSerializer xsLoad = new XmlSerializer(typeof(BorderStyles));
			// Primary maps to Descriptions, Secondary to Categories, Tertiary to Strings and
			// Groups to Forms, matching SerializeLocalizations.
			locTypeTmp = xsLoad.Deserialize(sr) as BorderStyles;
			if (null != locTypeTmp)
			{
				// The previous dictionary is replaced only after a successful deserialize; on
				// failure or a null result the old tables stay in use and false is returned.
				var loaded = new Dictionary<string, Hashtable>();
				loaded.Add(_descriptionsHT, BorderEntry.ToHashtable(locTypeTmp.Primary));
				loaded.Add(_stringsHT, BorderEntry.ToHashtable(locTypeTmp.Tertiary));
				loaded.Add(_categoriesHT, BorderEntry.ToHashtable(locTypeTmp.Secondary));
				loaded.Add(_localizationsForms, BorderGroup.ToHashtable(locTypeTmp.Groups));
				_localizations = loaded;
				success = true;
			}
		}
		catch { }
		return success;
	}

	/// <summary>
	/// Resets the values of a hashtable, and of the hashtables it directly
	/// contains, to null while keeping their keys.
	/// </summary>
	/// <param name="ht">The hashtable whose values are reset.</param>
	private static void DeepNukeHashtable(Hashtable ht)
	{
		// handle case where ht is null or empty
		if (null != ht && ht.Count > 0)
		{
			// Keys are copied first because assigning through the indexer while enumerating
			// ht.Keys would invalidate the enumerator. Only one level of nested hashtables is
			// reset; values that are neither strings nor hashtables are left as they are.
			string[] keys = new string[ht.Count];
			ht.Keys.CopyTo(keys, 0);
			foreach (string xkey in keys)
			{
				var this_val = ht[xkey];
				// if the entry is a string, just reset it
				if (this_val is string)
				{
					ht[xkey] = null;
				}
				// if the entry is a hashtable, reset its entries
				else if (this_val is Hashtable)
				{
					Hashtable h = this_val as Hashtable;
					string[] subKeys = new string[h.Count];
					h.Keys.CopyTo(subKeys, 0);

					foreach (string key in subKeys)
					{
						h[key] = null;
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Returns the loaded localizations dictionary, or builds one from the
	/// default localization tables when none has been loaded.
	/// </summary>
	static Dictionary<string, Hashtable> GetLocalizations()
	{
		Dictionary<string, Hashtable> locTables = null;
		if (null == _localizations)
		{
			locTables = new Dictionary<string, Hashtable>();
			if (null == _descriptions)
			{
				DefaultLocalizationTables();
			}

			Hashtable descriptions = _descriptions;
			Hashtable categories = _categories;
			Hashtable strings = _strings;
			Hashtable forms = _localizationForms;
			// With no default translations for the current culture, a key-only template is built:
			// tables are populated for "saveLocalizations" and then every value is set to null, so
			// a saved file lists the keys to be translated.
			if (descriptions.Count <= 0)
			{
				descriptions = new Hashtable();
				categories = new Hashtable();
				strings = new Hashtable();
				forms = new Hashtable();
				// Fresh tables are used here so that nulling the values does not clear the loaded
				// default tables.
				LocalizationLoader.PopulateLocalizedStrings(descriptions, categories, strings, forms, "saveLocalizations");
				DeepNukeHashtable(descriptions);
				DeepNukeHashtable(categories);
				DeepNukeHashtable(strings);
				DeepNukeHashtable(forms);
			}

			locTables.Add(_descriptionsHT, descriptions);
			locTables.Add(_categoriesHT, categories);
			locTables.Add(_stringsHT, strings);
			locTables.Add(_localizationsForms, forms);
		}
		else
		{
			locTables = _localizations;
		}

		return locTables;
	}

	#endregion

	#endregion

	#region GetLocalizedText methods

	/// <summary>
	/// Retrieves the localized Description string represented by the key supplied.
	/// </summary>
	/// <param name="key">The Description key the query.</param>
	static internal string GetDescription(string key)
	{
		if (null == _descriptions)
		{
			DefaultLocalizationTables();
		}

		// The default table value, when present, is itself the lookup key into the loaded
		// localization table; otherwise the raw key is used. The result is null when neither table
		// has an entry.
		string dn = (string)_descriptions[key];
		var res = LookupLocalized(_descriptionsHT, dn, key);
		if (null != res)
		{
			dn = res;
		}

		return dn;
	}

	/// <summary>
	/// Retrieves the localized Category string represented by the key supplied.
	/// </summary>
	/// <param name="key">The Category key the query.</param>
	static internal string GetCategory(string key)
	{
		if (null == _categories)
		{
			DefaultLocalizationTables();
		}

		string cat = (string)_categories[key];
		var res = LookupLocalized(_categoriesHT, cat, key);
		if (null != res)
		{
			cat = res;
		}

		return cat;
	}

	/// <summary>
	/// Retrieves the localized generic string represented by the key supplied.
	/// </summary>
	/// <param name="key">The key for the localized generic string to query.</param>
	/// <remarks>This method returns the loaded value corresponding to the key supplied.  
	/// If a matching key is not found, the supplied key is returned.</remarks>
	static internal string GetString(string key)
	{
		if (null == _strings)
		{
			DefaultLocalizationTables();
		}

		// Unlike descriptions and categories, a missing string falls back to the key itself, so
		// GetString never returns null for a non-null key.
		string locstring = _strings[key] as string;
        if (locstring == null)
        {
            locstring = key;
        }
        string res = LookupLocalized(_stringsHT, locstring, key);
        if (null != res)
        {
            locstring = res;
        }

        return locstring;
	}

	#endregion

	#region Form localization methods

	// the supplied key must be the name of a form.

	/// <summary>
	/// Localizes a Windows.Forms.Control contained on a form.  This method does not
	/// handle localizing any attached container components (such as a tooltip.)
	/// </summary>
	/// <param name="cntl">The control to localize.</param>
	/// <param name="components">The container for the control.</param>
	static internal void ApplyFormLocalization(Control cntl, System.ComponentModel.IContainer components) 
	{
		if (null == _localizationForms)
		{
			DefaultLocalizationTables();
		}

		Hashtable htl = null;

		if (_localizationForms != null && _localizationForms.Contains(cntl.Name))
		{
			htl = _localizationForms[cntl.Name] as Hashtable;
		}

		// The form-level table is attached only for the duration of ApplyTranslations and removed
		// afterwards, so the shared table in _localizationForms does not keep it. When htl was
		// null a new table is created that holds only the form-level entry.
		bool mustRemove = AddFormLevelLocalizations(cntl.Name, ref htl);

		if (null != htl)
		{
            ApplyTranslations(cntl, components, htl);
			if (mustRemove)
			{
				RemoveFormLevelLocalizations(htl);
			}
		}
	}
	
	/// <summary>
	/// Localizes a Windows.Forms.Control and its components.  Miscellaneous components
	/// not part of this control should be added in an object[] array for localization
	/// parsing.
	/// </summary>
	/// <param name="cntl">The control to localize</param>
	/// <param name="components">The container for the control</param>
	/// <param name="miscComponents">An array of extra components to localize along
	/// with this control.</param>
	static internal void ApplyLocalizationWithExtras(Control cntl, System.ComponentModel.IContainer components, object[] miscComponents)
	{
		if (null == _localizationForms)
		{
			DefaultLocalizationTables();
		}

		if (_localizationForms != null)
		{
			Type type = cntl.GetType();
			string name = cntl.Name;
			while(true)
			{
				if (_localizationForms.Contains(name))
				{
					Hashtable htl = (Hashtable)_localizationForms[name];
					ApplyTranslations(cntl, components, htl);
					if (null != miscComponents)
					{
						foreach (object obj in miscComponents)
						{
							LocalizeSupplementalComponents(obj, htl);
						}
					}
				}

				// Walks up the base types so that tables keyed by a base control's type name also
				// apply. The control's own name is tried first, then each base type name without
				// its namespace, until the type is no longer a Control.
				type = type.BaseType;
				if (typeof(Control).IsAssignableFrom(type))
				{
					// Example: for "MyApp.Ui.ChartPanel" with namespace "MyApp.Ui" the key becomes
					// "ChartPanel"; a nested type keeps its "Outer+Inner" form.
					name = type.FullName.Replace(type.Namespace + ".", string.Empty);
				}
				else
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Localizes a Windows.Forms.Control using the localization tables of its name
	/// and of its base control types.
	/// </summary>
	/// <param name="cntl">The control to localize.</param>
	/// <param name="components">The container for the control supplied.</param>
	static internal void ApplyControlLocalization(Control cntl, System.ComponentModel.IContainer components)
	{ 
		ApplyLocalizationWithExtras(cntl, components, null); 
	}

	#endregion

	#region Localization type specific methods

	/// <summary>
	/// Searches the toolstrip item collection supplied for items that need to be
	/// localized.
	/// </summary>
	/// <param name="items">The toolstrip colection.</param>
	/// <param name="ht">The localization hashtable used to lookup any localized 
	/// string required.</param>
	/// <remarks>This method recursively checks entire toolstrip collection.</remarks>
	static internal void TranslateToolStripItems(ToolStripItemCollection items, Hashtable ht)
	{
		foreach (ToolStripItem item in items) 
		{
			string locstring = TranslateText(item.Text, ht);
			if (null != locstring) 
			{
				item.Text = locstring;
			}

			ToolStripItemCollection subitems = (item as ToolStripDropDownItem)?.DropDownItems;
			if (null != subitems)
			{
				TranslateToolStripItems(subitems, ht);
			}
		}
	}

	/// <summary>
	/// Performs localization of a supplemental (non ui) component.
	/// </summary>
	/// <param name="obj">The object to be localized</param>
	/// <param name="ht">The localization hashtable to be used to look up the localized
	/// string values.</param>
	static void LocalizeSupplementalComponents(object obj, Hashtable ht)
	{
		if(obj is ContextMenuStrip)
		{
			TranslateToolStripItems(((ContextMenuStrip)obj).Items, ht);
		}
		else if(obj is ListView.ColumnHeaderCollection)
		{
			LocalizeListViewColumns((ListView.ColumnHeaderCollection)obj, ht);
		}
		else if (obj is FileDialog)
        {
            LocalizeFileDialog((FileDialog)obj, ht);
        }
        else if(obj is IList)
		{
			LocalizeIList((IList)obj, ht);
		}
	}

	/// <summary>
	/// Computes and sets the localized value of the columns in the supplied ListViewItem.
	/// </summary>
	/// <param name="cols">The ListViewItem containing the columns to be localized.</param>
	/// <param name="ht">The localization hashtable to be used to look up the localized
	/// string values.</param>
	static void LocalizeListViewColumns(ListView.ColumnHeaderCollection cols, Hashtable ht)
	{
		if(null != cols)
		{
			foreach(ColumnHeader col in cols)
			{
				string locstring = TranslateText(col.Text, ht);
				if (null != locstring)
				{
					col.Text = locstring;
				}
			}
		}
	}

    static void LocalizeFileDialog(FileDialog fd, Hashtable ht)
    {
        if (null != fd)
        {
            // localize the dialog box title.
            string locstring = TranslateText(fd.Title, ht);
            if (null != locstring)
            {
                fd.Title = locstring;
            }

            // localize the filter spec (the text displayed in the dialog for file 
            // filter "types")
            locstring = TranslateText(fd.Filter, ht);
            if (null != locstring)
            {
                fd.Filter = locstring;
            }
        }
    }

    /// <summary>
    /// Localize the items contained in the toolstripitemcollection supplied.
    /// </summary>
    /// <param name="cols">The toolstrip item to be localized</param>
    /// <param name="ht">The localization hashtable to be used to look up the localized
    /// string values.</param>
    /// <remarks>This method is used to localize StatusStrip and ToolStrip items.</remarks>
    static void LocalizeToolStripItemCollection(ToolStripItemCollection cols, Hashtable ht)
	{
		if(null != cols)
		{
			foreach(ToolStripItem col in cols)
			{
				string locstring = TranslateText(col.Text, ht);
				if (null != locstring)
				{
					col.Text = locstring;
				}

				locstring = TranslateText(col.ToolTipText, ht);
				if (null != locstring)
				{
					col.ToolTipText = locstring;
				}

				var toolStripDropDownItem = col as ToolStripDropDownItem;
				if (toolStripDropDownItem != null)
				{
					LocalizeToolStripItemCollection(toolStripDropDownItem.DropDownItems, ht);
					continue;
				}

				var toolStripComboBox = col as ToolStripComboBox;
				if (null != toolStripComboBox)
				{
					LocalizeIList(toolStripComboBox.Items, ht);
				}
			}
		}
	}

	static void LocalizeIList(IList ilist, Hashtable ht)
	{
		// Only string items are replaced in place; read-only lists and items of other types are
		// left unchanged.
		if(null != ilist && !ilist.IsReadOnly)
		{
			for (int i = 0; i < ilist.Count; i++)
			{
				string entry = ilist[i] as string;
				if(null != entry)
				{
					// localize the entry
					var locstring = TranslateText(entry, ht);
					if (null != locstring)
					{
						ilist[i] = locstring;
					}
				}
			}
		}
	}

    static void LocalizeDataGridViewColumns(DataGridView dataGridView, Hashtable ht)
    {
        if (null != dataGridView?.Columns)
        {
            foreach (DataGridViewColumn col in dataGridView.Columns)
            {
                string locstring = TranslateText(col.HeaderText, ht);
                if (null != locstring)
                {
                    col.HeaderText = locstring;
                }
            }
        }
    }

    static void LocalizeGridColumnStylesCollection(GridColumnStylesCollection col, Hashtable ht)
    {
        if (null != col)
        {
            foreach (DataGridColumnStyle s in col)
            {
                string locstring = TranslateText(s.HeaderText, ht);
                if (null != locstring)
                {
                    s.HeaderText = locstring;
                }
            }
        }
    }

    #endregion

    //---------------------------------------------------
    #region ** localization support methods

    #region Support methods

    /// <summary>
    /// Looks up a localized string in one of the loaded localization tables.
    /// </summary>
    /// <param name="tableKey">The name of the localization table to query.</param>
    /// <param name="value">The default text used as lookup key when not null.</param>
    /// <param name="key">The key used for the lookup when no default text is supplied.</param>
    /// <returns>The localized string, or null if none was found.</returns>
    static internal string LookupLocalized(string tableKey, string value, string key)
	{
		if (null == value && null == key)
		{
			return null;
		}

		if (null != _localizations)
		{
			// The dictionary indexer throws when tableKey is not a loaded table; every dictionary
			// built here contains all four tables.
			Hashtable ht = _localizations[tableKey];
			if (null != ht)
			{
				// The default text takes precedence over the key, so loaded tables are keyed by
				// default-language text rather than by resource key wherever a default exists.
				string lookupKey = value ?? key;
				var locstring = ht[lookupKey] as string;
				return string.IsNullOrEmpty(locstring) ? null : locstring;
			}
		}

		return null;
	}

    /// <summary>
    /// Tests for equality and performs a string localization if necessary.
    /// </summary>
    /// <param name="htKey">The text to be localized.</param>
    /// <param name="ht">The localization hashtable used to look up the localized text.</param>
    /// <returns>The localized text, or null if none was found.</returns>
    static internal string TranslateText(string htKey, Hashtable ht) 
	{
		if (!string.IsNullOrEmpty(htKey))
		{
			var locstring = ht[htKey] as string;
			// The "thisFormName" entry is a nested per-form table added by
			// AddFormLevelLocalizations. Its match wins over the control-level one and is looked
			// up by the control-level result when there is one, otherwise by the original text, so
			// the two tables can chain.
			var v = ht["thisFormName"] as Hashtable;
			if (null != v)
			{
				var locString2 = locstring ?? htKey;
				locString2 = v[locString2] as string;
				if (!string.IsNullOrEmpty(locString2))
				{
					locstring = locString2;
				}
			}

			return locstring;
		}

		return null;
	}

	static void DefaultLocalizationTables()
	{
		var currentUiCultureInfo = CultureInfo.CurrentUICulture;
		_descriptions = new Hashtable();
		_categories = new Hashtable();
		_strings = new Hashtable();
        _localizationForms = new Hashtable();

        LocalizationLoader.LoadLocalizedStrings(_descriptions, _categories, _strings,
            _localizationForms, currentUiCultureInfo.Name);

    }
    #endregion

    #region Form Level Localization Methods

    static internal void ApplyTranslations(Control cntrl, System.ComponentModel.IContainer components, Hashtable ht)
	{
		string locstring = TranslateText(cntrl.Text, ht);
		if(null != locstring)
		{
			cntrl.Text = locstring;
		}

		if(null != cntrl.ContextMenuStrip)
		{
			TranslateToolStripItems(cntrl.ContextMenuStrip.Items, ht);
		}

		// pickup attached tooltip text
		if (cntrl is UserControl && null == components)
		{
			FieldInfo[] fields = cntrl.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (FieldInfo field in fields)
			{
				if (field.FieldType == typeof(ToolTip))
				{
					ToolTip tt = field.GetValue(cntrl) as ToolTip;
					if (null == components) { components = new System.ComponentModel.Container(); }
					components.Add(tt);
				}
			}
		}

		if (null != components)
		{
			foreach (IComponent xxcomponent in components.Components)
			{
				if(xxcomponent is ToolTip)
				{
					ToolTip tooltip = (ToolTip)xxcomponent;
					string tooltiptext = tooltip.GetToolTip(cntrl);
					tooltiptext = TranslateText(tooltiptext, ht);		
					if(null != tooltiptext)
					{
						tooltip.SetToolTip(cntrl, tooltiptext);
					}
				}
			}
		}

		if(cntrl is LinkLabel)
		{
			// The link text is the translated text from above; markers are read from it after
			// translation. Example: "Visit <site> now" gives x = 6, y = 11, text "Visit site now"
			// and LinkArea(6, 4), covering "site" once both markers are removed.
			locstring = cntrl.Text;
			LinkLabel link = null;
			if (cntrl is LinkLabel) { link = (LinkLabel)cntrl; }

			int x = locstring.IndexOf('<');
			int y = locstring.IndexOf('>');

			if(x > -1 && y > -1 && y > x)
			{
				locstring = locstring.Replace("<", "");
				locstring = locstring.Replace(">", "");
				
				link.Text = locstring;
				link.LinkArea = new LinkArea(x, (y - x - 1));
			}
			else
			{
				// if there are no formatting markers, we need to remove
				// the "" area, so we'll select the entire statement.
				link.LinkArea = new LinkArea(0, locstring.Length);
			}

		}

		if(cntrl is ToolStrip)
		{
			foreach(ToolStripItem item in ((ToolStrip)cntrl).Items)
			{
				locstring = TranslateText(item.Text, ht);
				if (null != locstring) { item.Text = locstring; }
				locstring = TranslateText(item.ToolTipText, ht);
				if (null != locstring) { item.ToolTipText = locstring; }

				if(item is ToolStripDropDownItem)
				{
					TranslateToolStripItems(((ToolStripDropDownItem)item).DropDownItems, ht);
				}
			}
		}

		// Items at the top level are translated again here together with the nested dropdowns,
		// using the text already translated above as the lookup key.
		if(cntrl is ToolStrip)
		{
			LocalizeToolStripItemCollection(((ToolStrip)cntrl).Items, ht);
		}

		if(cntrl is StatusStrip)
		{
			LocalizeToolStripItemCollection(((StatusStrip)cntrl).Items, ht);
		}

		if (cntrl is TabPage)
		{
			TabPage tb = (TabPage)cntrl;
			locstring = TranslateText(tb.ToolTipText, ht);
			if (null != locstring) { tb.ToolTipText = locstring; }
		}

        // localize the main menu as well.
        Form frm = cntrl as Form;
        if ((null != frm) && (null != frm.MainMenuStrip))
        {
            TranslateToolStripItems(frm.MainMenuStrip.Items, ht);
        }

        // localize datagrid contents.
        if (cntrl is DataGridView)
        {
            DataGridView grd = cntrl as DataGridView;
            LocalizeDataGridViewColumns(grd, ht);
        }

		// Recursion covers all child controls with the same table and container.
		foreach(object xpart in cntrl.Controls)
		{
			if(xpart is Control)
			{
				ApplyTranslations((Control)xpart, components, ht);
			}
		}
	}

	static bool AddFormLevelLocalizations(string thisForm, ref Hashtable ht)
	{
		bool mustRemove = false;
		Hashtable htForm = null;

		if (null != _localizations)
		{
			// Indexing the dictionary by "Forms" throws KeyNotFoundException if the loaded
			// dictionary lacks that table; LoadLocalizations always adds all four.
			htForm = _localizations[_localizationsForms][thisForm] as Hashtable;
		}

		if (null != htForm)
		{
			if (null == ht)
			{
				ht = new Hashtable();
			}
			
			// Hashtable.Add throws if "thisFormName" is already present, so every add must be
			// paired with RemoveFormLevelLocalizations before the same table is used again.
			ht.Add("thisFormName", htForm);
			mustRemove = true;
		}

		return mustRemove;
	}

	static void RemoveFormLevelLocalizations(Hashtable ht)
	{
		if(null != ht && ht.ContainsKey("thisFormName"))
		{
			ht.Remove("thisFormName");
		}
	}


    #endregion
    #endregion



	#endregion

}

#region Localization attributes
/// <summary>
/// Implements the DescriptionAttribute for localization.
/// </summary>
[System.AttributeUsage(AttributeTargets.All)]
internal class LocalizedDescriptionAttribute : DescriptionAttribute
{
	String lockey = null;
	public LocalizedDescriptionAttribute(string key) : base(key)
	{
		this.lockey = key;
		this.DescriptionValue = key;
	}
	/// <summary>
	/// The second argument becomes the initial description text, and the first argument remains the
	/// lookup key.
	/// </summary>
	public LocalizedDescriptionAttribute(string key, string unused) : base(unused)
	{
		this.lockey = key;
		this.DescriptionValue = unused;
	}
	public override string Description
	{
		get
		{
			if (null != this.lockey)
			{
				var results = Localizer.GetDescription(this.lockey);
				if (null != results)
				{
					this.DescriptionValue = results;
				}
				// The lookup happens once; after the first read the cached DescriptionValue is
				// returned even if the tables change.
				this.lockey = null;
			}
			return base.Description;
		}
	}
}

/// <summary>
/// Implements the CategoryAttribute for localization.
/// </summary>
[System.AttributeUsage(AttributeTargets.All)]
internal class LocalizedCategoryAttribute : CategoryAttribute
{
	public LocalizedCategoryAttribute(string key) : base(key)
	{
	}
	protected override string GetLocalizedString(string key)
	{
		var results = Localizer.GetCategory(key);
		// CategoryAttribute calls this once and caches the result; a missing entry keeps the key
		// as the category name.
		if (null == results) { return key; }
		return results;
	}
}
#endregion
