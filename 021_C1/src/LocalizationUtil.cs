/*
 * Saves and loads localization tables as XML and applies translated strings to controls, menus,
 * tooltips, grid headers and property-grid descriptions and categories. Two layers of static state
 * are involved. The default tables are filled once for the current UI culture through
 * DispatchGate.Forward. The optional override dictionary _localizations is replaced by the Load
 * methods and dropped by ClearCache. Saving flattens the four tables into sorted StringEntry
 * arrays and FormEntry arrays inside LocalizationData before XmlSerializer writes them; loading
 * reverses this into Hashtables keyed "Descriptions", "Strings", "Categories" and "Forms". Lookups
 * use the default translation as the key into the override layer and fall back to the logical
 * name, while the Apply methods walk control trees and call Translate on each piece of text.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

#region TransmittingStructures

/// <summary>
/// Key/value pair in the serialized form; XmlSerializer needs the parameterless constructor and the
/// settable public properties.
/// </summary>
public class StringEntry : IComparable
{
	string _logicalName;
	string _localValue;

	public StringEntry()
	{
	}

	public StringEntry(string logicalName, string localValue)
	{
		_logicalName = logicalName;
		_localValue = localValue;
	}

	public string Key
	{
		get { return _logicalName; }
		set { _logicalName = value; }
	}

	public string Value
	{
		get { return _localValue; }
		set { _localValue = value; }
	}

	/// <summary>
	/// A null table gives an empty array, and non-string values become empty strings. For example,
	/// {b:"x", a:null} yields [a:"", b:"x"], sorted by key through CompareTo.
	/// </summary>
	public static StringEntry[] FromHashtable(Hashtable ht)
	{
		if (ht == null)
			return new StringEntry[0];
		StringEntry[] structs = new StringEntry[ht.Count];
		int i = 0;
		foreach (string logicalName in ht.Keys)
		{
			string localValue = ht[logicalName] as string;
			if (localValue == null)
				localValue = "";

			StringEntry structEntry = new StringEntry(logicalName, localValue);
			structs[i++] = structEntry;
		}
		Array.Sort(structs);
		return structs;
	}

	/// <summary>
	/// A null or empty array yields null rather than an empty table; for duplicate keys the first
	/// entry wins.
	/// </summary>
	public static Hashtable ToHashtable(StringEntry[] entries)
	{
		Hashtable ht = null;
		if (entries != null && entries.Length > 0)
		{
			ht = new Hashtable();
			foreach (StringEntry entry in entries)
			{
				if (!ht.ContainsKey(entry.Key))
					ht.Add(entry.Key, entry.Value);
			}
		}
		return ht;
	}

	/// <summary>
	/// Culture-sensitive comparison of keys, used by Array.Sort in FromHashtable; the argument must
	/// be a StringEntry.
	/// </summary>
	public int CompareTo(object obj)
	{
		return String.Compare(_logicalName, ((StringEntry)obj)._logicalName);
	}
}

public class LocalizationData
{
	StringEntry[] _descriptions;
	StringEntry[] _categories;
	StringEntry[] _strings;
	FormEntry[] _forms;

	public LocalizationData()
	{
	}

	public StringEntry[] Descriptions
	{
		get { return _descriptions; }
		set { _descriptions = value; }
	}

	public StringEntry[] Categories
	{
		get { return _categories; }
		set { _categories = value; }
	}

	public StringEntry[] Strings
	{
		get { return _strings; }
		set { _strings = value; }
	}

	public FormEntry[] Forms
	{
		get { return _forms; }
		set { _forms = value; }
	}
}

public class FormEntry
{
	string _formName;
	StringEntry[] _entries;

	public FormEntry()
	{
	}

	public FormEntry(string formName, StringEntry[] entries)
	{
		_formName = formName;
		_entries = entries;
	}

	public string Name
	{
		get { return _formName; }
		set { _formName = value; }
	}

	public StringEntry[] Entries
	{
		get { return _entries; }
		set { _entries = value; }
	}

	/// <summary>
	/// Each value must be a nested Hashtable of strings; any other value becomes an empty entry
	/// array through StringEntry.FromHashtable(null).
	/// </summary>
	public static FormEntry[] FromHashtable(Hashtable ht)
	{
		FormEntry[] dts = new FormEntry[ht.Count];
		int i = 0;
		foreach (string formName in ht.Keys)
		{
			StringEntry[] entries = StringEntry.FromHashtable(ht[formName] as Hashtable);
			FormEntry formStruct = new FormEntry(formName, entries);
			dts[i++] = formStruct;
		}
		return dts;
	}

	/// <summary>
	/// Form names must be unique, since Hashtable.Add throws on a duplicate; a form whose entries
	/// are empty maps to null.
	/// </summary>
	public static Hashtable ToHashtable(FormEntry[] formEntries)
	{
		Hashtable ht = new Hashtable();
		foreach (FormEntry form in formEntries)
		{
			ht.Add(form.Name, StringEntry.ToHashtable(form.Entries));
		}
		return ht;
	}
}

#endregion //TransmittingStructures

internal class Localizer
{
	/// <summary>
	/// Override layer loaded from XML, with one table per category; null means no override, so
	/// lookups use only the defaults.
	/// </summary>
	static Dictionary<string, Hashtable> _localizations = null;
	/// <summary>
	/// Default tables for the current UI culture; they are created together by
	/// InitializeGlobalHashtables, and a null check on any one of them triggers that call.
	/// </summary>
	static Hashtable _localDescriptions;
	static Hashtable _localCategories;
	static Hashtable _localStrings;
	static Hashtable _localForms;

	static void OnError(Exception exception, string message)
	{
		if (exception.InnerException != null)
			message = exception.InnerException.Message;
	}

	internal static void ClearCache()
	{
		_localizations = null;
	}

	/// <summary>
	/// @Returns true on success
	/// </summary>
	/// <returns></returns>
	internal static bool SaveToFile(string filepath)
	{
		// FileMode.Create truncates an existing file; the stream is closed whether the save
		// succeeded or threw.
		bool success = false;
		System.IO.Stream stream = null;
		try
		{
			stream = new System.IO.FileStream(filepath,System.IO.FileMode.Create,System.IO.FileAccess.Write);
			success = SaveToStream(stream);
		}
		catch (Exception ex)
		{
			OnError(ex, "Failed SaveLocalizations creating FileStream");
			success = false;
		}
		if (stream != null)
			stream.Close();

		return success;
	}

	/// <summary>
	/// @Returns true on success
	/// </summary>
	/// <returns></returns>
	internal static bool SaveToBytes(out byte[] localizationBytes)
	{
		// The in-memory result is rewound and copied into an exact-size array; success here means
		// that no exception was thrown.
		bool success = false;
		localizationBytes = null;
		Stream stream = null;
		try
		{
			System.IO.MemoryStream stream2 = new System.IO.MemoryStream();
			stream = stream2;
			SaveToStream(stream);

			byte[] buffer = new byte[stream2.Length];
			stream2.Seek(0, System.IO.SeekOrigin.Begin);
			stream2.Read(buffer, 0, buffer.Length);
			localizationBytes = buffer;
			success = true;
		}
		catch (Exception ex)
		{
			OnError(ex, "Failed SaveLocalizations to byte array");
		}
		if (stream != null)
			stream.Close();

		return success;
	}

	internal static bool SaveToStream(Stream stream)
	{
		bool success = false;
		StreamWriter streamWr = null;
		try
		{
			// The writer is flushed but not disposed, so closing the underlying stream is left to
			// the caller; any exception yields false.
			streamWr = new StreamWriter(stream, System.Text.Encoding.UTF8);
			success = SaveLocalizationsWriter(streamWr);
		}
		catch
		{
		}
		if (streamWr != null)
		{
			streamWr.Flush();
			streamWr = null;
		}

		return success;
	}

	private static bool SaveLocalizationsWriter(StreamWriter writer)
	{
		// Uses the override tables when they are loaded; otherwise it uses the defaults, or a
		// freshly collected blank template.
		LocalizationData localization = new LocalizationData();
		Dictionary<string, Hashtable> localizations = GetLocalizationHashTables();
		foreach (string name in localizations.Keys)
		{
			Hashtable ht = localizations[name];
			if (name != "Forms")
			{
				StringEntry[] entries = StringEntry.FromHashtable(ht);
				switch (name)
				{
					case "Descriptions": localization.Descriptions = entries; break;
					case "Categories": localization.Categories = entries; break;
					case "Strings": localization.Strings = entries; break;
					default: break;
				}
			}
			else
			{
				localization.Forms = FormEntry.FromHashtable(ht);
			}
		}

		// The result is always true when this line is reached; failures surface as exceptions
		// caught by SaveToStream.
		XmlSerializer x = new XmlSerializer(typeof(LocalizationData));
		x.Serialize(writer, localization);
		writer.Flush();
		return true;
	}

	/// <summary>
	/// Loads localizations from the file at the given path.
	/// If null is passed as the file path, the loaded localizations are cleared
	/// and the defaults for the current user interface culture are used.
	/// @Returns TRUE if succeeded, false otherwise.
	/// </summary>
	/// <param name="filePath"></param>
	/// <returns></returns>
	internal static bool LoadFromFile(string filePath)
	{
		// A null path drops the override layer, so later lookups fall back to the default tables.
		if (filePath == null)
		{
			ClearCache();
			return true;
		}
		bool success = false;
		try
		{
			// The using block closes the file; a missing or unreadable file is caught and reported
			// as false.
			using (FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				if (stream != null)
				    return LoadFromStream(stream);
			}
		}
		catch
		{
		}
		return success;
	}
	
	internal static bool LoadFromBytes(byte[] localizationBytes)
	{
		// Null bytes reset to the defaults in the same way a null path does.
		if (localizationBytes == null)
		{
			ClearCache();
			return true;
		}
		bool success = false;
		Stream stream = null;
		try
		{
			System.IO.MemoryStream stream2 = new System.IO.MemoryStream(localizationBytes);
			stream = stream2;
			stream2.Seek(0L, System.IO.SeekOrigin.Begin);
			success = LoadFromStream(stream2);
		}
		catch (Exception ex)
		{
			OnError(ex, "Failed LoadLocalizations from byte array");
			success = false;
		}

		if (stream != null)
			stream.Close();
		return success;
	}
	
	internal static bool LoadFromStream(Stream stream)
	{
		if (stream == null)
		{
			ClearCache();
			return true;
		}

		bool success = false;
		try
		{
			// The StreamReader detects the encoding from a byte order mark; the reader is not
			// disposed, so the caller owns the stream.
			StreamReader streamReader = new StreamReader(stream, true);
			success = LoadLocalizationsReader(streamReader);
		}
		catch
		{
		}
		return success;
	}

	private static bool LoadLocalizationsReader(StreamReader reader)
	{
		bool success = false;
		LocalizationData localization = null;

		try
		{
			XmlSerializer x = new XmlSerializer(typeof(LocalizationData));
			localization = x.Deserialize(reader) as LocalizationData;
			if (localization != null)
			{
				Dictionary<string, Hashtable> loaded = new Dictionary<string, Hashtable>();
				loaded.Add("Descriptions", StringEntry.ToHashtable(localization.Descriptions));
				loaded.Add("Strings", StringEntry.ToHashtable(localization.Strings));
				loaded.Add("Categories", StringEntry.ToHashtable(localization.Categories));
				loaded.Add("Forms", FormEntry.ToHashtable(localization.Forms));
				// The override is replaced only after all four tables are built, so a failed load
				// leaves the previous override in place.
				_localizations = loaded;
				success = true;
			}
		}
		catch
		{
		}
		return success;
	}

	/// <summary>
	/// Keeps every key but blanks string values, one level deep for nested form tables, producing a
	/// key-only template; other value types are left as they are.
	/// </summary>
	private static void ResetLocalizationHashTable(Hashtable ht)
	{
		if (ht != null && ht.Count > 0)
		{
			//A copy of the keys is needed, as values are set to NULL while the keys are enumerated
			string[] keys = new string[ht.Count];
			ht.Keys.CopyTo(keys, 0);

			foreach (string logicalName in keys)
			{
				object value = ht[logicalName];
				if (value is string)
				{
					ht[logicalName] = null;
				}
				else if (value is Hashtable)
				{
					Hashtable childHt = value as Hashtable;
					string[] children = new string[childHt.Count];
					childHt.Keys.CopyTo(children, 0);
					foreach (string childLogicalName in children)
					{
						childHt[childLogicalName] = null;
					}
				}
			}
		}
	}

    /// <summary>
    /// Returns the loaded override when present. Otherwise it returns the defaults, unless they are
    /// empty; in that case it gathers fresh tables through DispatchGate.Collect and blanks their
    /// values, so the save writes a template.
    /// </summary>
    private static Dictionary<string, Hashtable> GetLocalizationHashTables()
    {
        Dictionary<string, Hashtable> localizations = null;
        if (_localizations == null)
        {
            localizations = new Dictionary<string, Hashtable>();

            if (_localDescriptions == null) InitializeGlobalHashtables();

            Hashtable Descriptions = _localDescriptions;
            Hashtable Categories = _localCategories;
            Hashtable Strings = _localStrings;
            Hashtable Forms = _localForms;

            if (Descriptions.Count <= 0)
            {
                Descriptions = new Hashtable();
                Categories = new Hashtable();
                Strings = new Hashtable();
                Forms = new Hashtable();

                DispatchGate.Collect(Descriptions, Categories, Strings, Forms, "saveLocalizations");
                ResetLocalizationHashTable(Descriptions);
                ResetLocalizationHashTable(Categories);
                ResetLocalizationHashTable(Strings);
                ResetLocalizationHashTable(Forms);
            }

            localizations.Add("Descriptions", Descriptions);
            localizations.Add("Categories", Categories);
            localizations.Add("Strings", Strings);
            localizations.Add("Forms", Forms);
        }
        else
        {
            localizations = _localizations;
        }
        return localizations;
    }

	/// <summary>
	/// Returns the localized value for a description 
	/// </summary>
	/// <param name="current"></param>
	/// <returns></returns>
	internal static string GetDescription(string current)
	{
		// The default table maps the key to a default text, and that text becomes the override
		// key. For example, defaults "A"→"B" and override "B"→"C" give "C"; with no override entry
		// the result is "B".
		if (_localDescriptions == null) InitializeGlobalHashtables();
		string defaultValue = (string)_localDescriptions[current];
		string locValue = Lookup("Descriptions", defaultValue, current);
		if (locValue != null)
			defaultValue = locValue;
		return defaultValue;
	}

	/// <summary>
	/// Returns the localized value for a category 
	/// </summary>
	/// <param name="current"></param>
	/// <returns></returns>
	internal static string GetCategory(string current)
	{
		if (_localCategories == null) InitializeGlobalHashtables();
		string defaultValue = (string)_localCategories[current];
		string locValue = Lookup("Categories", defaultValue, current);
		if (locValue != null)
			defaultValue = locValue;
		return defaultValue;
	}

	/// <summary>
	/// Returns the localized value for other string 
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	internal static string GetString(string key)
	{
		// Falls back to the key itself, so a non-null key always yields a non-null string.
		if (_localStrings == null) InitializeGlobalHashtables();
		string defaultValue = (string)_localStrings[key];
		if (defaultValue == null)
			defaultValue = key;

		string locValue = Lookup("Strings", defaultValue, key);
		if (locValue != null)
			defaultValue = locValue;
		return defaultValue;
	}

	internal static void ApplyFormLocalization(Control setup, IContainer comps)
	{
		if (_localForms == null)
		    InitializeGlobalHashtables();

		Hashtable ht = null;
		// Starts from the default table for the control's Name; this table can be null if only the
		// override has the form.
		if (_localForms != null)
			if (_localForms.Contains(setup.Name))
				ht = _localForms[setup.Name] as Hashtable;

		// Injects the override table for this form under "thisFormName", either into the default
		// table itself or into a new table.
		bool thisFormUsed = _GetFormHashtable(setup.Name, ref ht);

        if (ht != null)
        {
            ApplyToControl(setup, comps, ht);

            // The injected entry is removed again so the shared default table does not keep it for
            // the next call.
            if(thisFormUsed)
                _RemoveFormHashtable(ht);
        }
	}

	/// <summary>
	/// Looks up the control's Name first, then the short names of its base types up to Control. For
	/// example, a UserControl subclass named "okPanel" checks "okPanel", "UserControl",
	/// "ContainerControl", "ScrollableControl" and "Control", but never the subclass's own type
	/// name.
	/// </summary>
	internal static void ApplyHierarchyLocalization(Control cb, IContainer comps, object[] otherLocalizableObjects)
	{
		if (_localForms == null)
			InitializeGlobalHashtables();

		if (_localForms != null)
		{
			Type type = cb.GetType();
			string typeName = cb.Name;
			while (true)
			{
				if (_localForms.Contains(typeName))
				{
					Hashtable ht = (Hashtable)_localForms[typeName];
					ApplyToControl(cb, comps, ht);

					if (otherLocalizableObjects != null)
						foreach (object otherObject in otherLocalizableObjects)
							LocalizeObject(otherObject, ht);
				}
				type = type.BaseType;
				if (!typeof(Control).IsAssignableFrom(type))
					break;

				// Strips the namespace from the full type name, so
				// System.Windows.Forms.UserControl becomes "UserControl".
				typeName = type.FullName.Replace(type.Namespace + ".", String.Empty);
			}
		}
	}

	internal static void ApplyControlLocalization(Control cb, IContainer comps)
	{
		ApplyHierarchyLocalization(cb, comps, null);
	}

	internal static string Lookup(string category, string def, string logicalName)
	{
		// Returns null when there is no override, no table for the category, or no non-empty
		// value; an empty string counts as missing, so blanked template entries fall back.
		if (def == null && logicalName == null)
			return null;

		if (_localizations != null)
		{
			Hashtable ht = _localizations[category];
			if (ht != null)
			{
				//Either we will have the def name for programmatically initialized
				//or we will have logical name for designtime-persisted localizations.
				string key = def != null ? def : logicalName;
				string value = ht[key] as string;
				return String.IsNullOrEmpty(value) ? null : value;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true only when the override holds a table for this form, telling the caller to
	/// remove the injected key afterwards.
	/// </summary>
	private static bool _GetFormHashtable(string formName, ref Hashtable target)
	{
		bool localHashUsed = false;

		Hashtable ht = null;
		if(_localizations != null)
			ht = _localizations["Forms"][formName] as Hashtable;
		if (ht != null)
		{
			if (target == null)
				target = new Hashtable();
			target.Add("thisFormName", ht);
			localHashUsed = true;
		}
		return localHashUsed;
	}

	private static void _RemoveFormHashtable(Hashtable ht)
	{
		if (ht != null && ht.ContainsKey("thisFormName"))
			ht.Remove("thisFormName");
	}

	/// <summary>
	/// Localizes a single logical name (name to localize)
	/// </summary>
	/// <param name="toLocalize"></param>
	/// <param name="ht"></param>
	/// <returns></returns>
	internal static string Translate(string toLocalize, Hashtable ht)
	{
		// Works in two stages. For example, with ht "Open"→"Load" and override "Load"→"Fetch", the
		// result is "Fetch". Without the override entry the result is "Load"; unknown text gives
		// null and callers keep the original.
		string localizedValue = null;
		if (!String.IsNullOrEmpty(toLocalize))
		{
			localizedValue = ht[toLocalize] as string;
			Hashtable localFormsTable = ht["thisFormName"] as Hashtable;
			if (localFormsTable != null)
			{
				string newLocalizedValue = localizedValue == null ? toLocalize : localizedValue;
				// The override is keyed by the first-stage result when one exists, and by the raw
				// text otherwise.
				newLocalizedValue = localFormsTable[newLocalizedValue] as string;
				if (!String.IsNullOrEmpty(newLocalizedValue))
					localizedValue = newLocalizedValue;
			}
		}
		return localizedValue;
	}

	private static void InitializeGlobalHashtables()
	{
		// The culture is captured only when the tables are first created; later culture changes
		// are not picked up until the tables are null again.
		CultureInfo ci = CultureInfo.CurrentUICulture;
		_localDescriptions = new Hashtable();
		_localCategories = new Hashtable();
		_localStrings = new Hashtable();
		_localForms = new Hashtable();

		DispatchGate.Forward(_localDescriptions, _localCategories, _localStrings, _localForms, ci.Name);
	}

	/// <summary>
	/// Translates the control's text, its context menu, tooltips and any type-specific parts, then
	/// recurses into every child with the same tooltip container and table.
	/// </summary>
	internal static void ApplyToControl(Control comp, IContainer comps, Hashtable ht)
	{
		string locVal = Translate(comp.Text, ht);
		if (locVal != null)
			comp.Text = locVal;

		if (comp.ContextMenuStrip != null)
			ApplyToToolStripItems(comp.ContextMenuStrip.Items, ht);

		if (comp is UserControl && comps == null)
		{
			//traverse comp members, find tooltip object and add it to the collection
			FieldInfo[] compFields = comp.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (FieldInfo f in compFields)
			{
				if (f.FieldType == typeof(ToolTip))
				{
					ToolTip comp2 = f.GetValue(comp) as ToolTip;
					if (comps == null)
						comps = new Container();
					comps.Add(comp2);
				}
			}
		}

		if (comps != null)
		{
			// Each ToolTip's text for this control is translated; children reuse the same
			// container in the recursion.
			foreach (object c in comps.Components)
			{
				if (c is ToolTip)
				{
					ToolTip cv = (ToolTip)c;
					locVal = cv.GetToolTip(comp);
					locVal = Translate(locVal, ht);
					if (locVal != null)
						cv.SetToolTip(comp, locVal);
				}					
			}
		}

		if (comp is LinkLabel)
		{
			locVal = comp.Text;
			LinkLabel lab = null;
			if (comp is LinkLabel)
				lab = (LinkLabel)comp;
			// Angle brackets mark the link. For example, "Click <here> now" gives indices 6 and
			// 11, the text "Click here now" and LinkArea(6, 11 - 6 - 1 = 4), which covers "here".
			int indx1 = locVal.IndexOf('<');
			int indx2 = locVal.IndexOf('>');
			if (indx1 > -1 && indx2 > -1 && indx2 > indx1)
			{
				locVal = locVal.Replace("<", "");
				locVal = locVal.Replace(">", "");
				lab.Text = locVal;
				lab.LinkArea = new LinkArea
									(indx1, indx2 - indx1 - 1);
			}
			else
			{
				// Without a valid pair of brackets, the whole text becomes the link.
				lab.LinkArea = new LinkArea(0, locVal.Length);
			}
		}

		if (comp is ToolStrip)
		{
			foreach (object o in ((ToolStrip)comp).Items)
			{
				if (o is ToolStripItem)
				{
					ToolStripItem tsItem = (ToolStripItem)o;
					locVal = Translate(tsItem.Text, ht);
					if (locVal != null)
						tsItem.Text = locVal;

					locVal = Translate(tsItem.ToolTipText, ht);
					if (locVal != null)
						tsItem.ToolTipText = locVal;

					ToolStripItemCollection items = (o as ToolStripDropDownItem)?.DropDownItems;
					if (items != null)
						ApplyToToolStripItems(items, ht);

				}
			}
		}//end ToolStrip

		// This pass also descends into ToolStripComboBox item lists, which the loop above does not
		// touch.
		if (comp is ToolStrip)
			LocalizeToolStripItems((comp as ToolStrip).Items, ht);

		if (comp is StatusStrip)
			LocalizeToolStripItems(((StatusStrip)comp).Items, ht);

		if (comp is TabPage)
		{
			TabPage curPg = (TabPage)comp;
			locVal = Translate(curPg.ToolTipText, ht);
			if (locVal != null)
				curPg.ToolTipText = locVal;
		}

		//If it's a form then menu should 
		//also be localized (Form.Menu.Menuitem)
		Form asForm = comp as Form;
		if (asForm != null && asForm.MainMenuStrip != null)
			ApplyToToolStripItems(asForm.MainMenuStrip.Items, ht);

		DataGridView dtv = comp as DataGridView;
		if (dtv != null)
			LocalizeDataGridViewColumns(dtv, ht);

		// Recursion covers nested panels and tab pages at any depth.
		for (int i = 0; i < comp.Controls.Count; i++)
			ApplyToControl(comp.Controls[i], comps, ht);
	}

	/// <summary>
	/// Translates only item text, not tooltip text, recursing into drop-down submenus.
	/// </summary>
	internal static void ApplyToToolStripItems(ToolStripItemCollection items, Hashtable ht)
	{
		foreach (ToolStripItem tsItem in items)
		{
			string locVal = Translate(tsItem.Text, ht);
			if (locVal != null) tsItem.Text = locVal;
			ToolStripItemCollection items2 = (tsItem as ToolStripDropDownItem)?.DropDownItems;
			if (items2 != null)
				ApplyToToolStripItems(items2, ht);
		}
	}

	private static void LocalizeObject(object otherObject, Hashtable ht)
	{
		if (otherObject is ContextMenuStrip)
			ApplyToToolStripItems((otherObject as ContextMenuStrip).Items, ht);
		else if (otherObject is ListView.ColumnHeaderCollection)
			LocalizeColumnHeaders((otherObject as ListView.ColumnHeaderCollection), ht);
		else if (otherObject is FileDialog)
			LocalizeFileDialog((otherObject as FileDialog), ht);
		else if (otherObject is IList)
			LocalizeStringList((otherObject as IList), ht);
	}

	private static void LocalizeColumnHeaders(ListView.ColumnHeaderCollection columns, Hashtable ht)
	{
		if (columns != null)
		{
			foreach (ColumnHeader ch in columns)
			{
				string locVal = Translate(ch.Text, ht);
				if (locVal != null)
					ch.Text = locVal;
			}
		}
	}

	private static void LocalizeFileDialog(FileDialog fd, Hashtable ht)
	{
		if (fd != null)
		{
			//do title - the caption of file dialog form
			string locVal = Translate(fd.Title, ht);
			if (locVal != null)
				fd.Title = locVal;

			//do filter - filter string usually made from other localizable elements (All Files)
			locVal = Translate(fd.Filter, ht);
			// The whole filter string is used as one key, so a translation must supply the
			// complete filter text.
			if (locVal != null)
				fd.Filter = locVal;

		}
	}

	private static void LocalizeDataGridViewColumns(DataGridView dtv, Hashtable ht)
	{
		if (dtv?.Columns != null)
		{
			foreach (DataGridViewColumn column in dtv.Columns)
			{
				string locVal = Translate(column.HeaderText, ht);
				if (locVal != null)
					column.HeaderText = locVal;
			}
		}
	}

	/// <summary>
	/// Same header translation for DataGrid column styles.
	/// </summary>
	private static void LocalizeDataGridColumns(GridColumnStylesCollection columns, Hashtable ht)
	{
		if (columns != null)
		{
			foreach (DataGridColumnStyle column in columns)
			{
				string locVal = Translate(column.HeaderText, ht);
				if (locVal != null)
					column.HeaderText = locVal;
			}
		}
	}

	private static void LocalizeToolStripItems(ToolStripItemCollection items, Hashtable ht)
	{
		if (items != null)
		{
			foreach (ToolStripItem item in items)
			{
				string locVal = Translate(item.Text, ht);
				if (locVal != null)
					item.Text = locVal;

				locVal = Translate(item.ToolTipText, ht);
				if (locVal != null)
					item.ToolTipText = locVal;

				// A drop-down item recurses into its children, and a combo box translates its
				// string items.
				if (item is ToolStripDropDownItem)
					LocalizeToolStripItems((item as ToolStripDropDownItem).DropDownItems, ht);

				else if (item is ToolStripComboBox)
					LocalizeStringList(((ToolStripComboBox)item).Items, ht);
			}
		}
	}

	private static void LocalizeStringList(IList list, Hashtable ht)
	{
		// Read-only lists are skipped; strings are replaced in place by index, so the count and
		// any non-string items are unchanged.
		if (list != null && !list.IsReadOnly)
		{
			for (int x = 0; x < list.Count; x++)
			{
				string item = list[x] as string;
				if (item != null)
				{
					item = Translate(item, ht);
					if (item != null)
						list[x] = item;
				}
			}
		}
	}
}

/// <summary>
/// Provides localized description attribute for members of the class.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
internal class LocalizedDescriptionAttribute : DescriptionAttribute
{
	/// <summary>
	/// Holds the untranslated key until the first Description read; the getter then caches the
	/// result in DescriptionValue and nulls this field so the lookup happens once.
	/// </summary>
	string _description;
	public LocalizedDescriptionAttribute(string description)
	{
		_description = description;
		DescriptionValue = description;
	}

	public LocalizedDescriptionAttribute(string description, string logicalName)
	{
		_description = description;
		// With two arguments, the logical name is what gets shown if the lookup returns null.
		DescriptionValue = logicalName;
	}

	public override string Description
	{
		get
		{
			if (_description != null)
			{
				string locValue = Localizer.GetDescription(_description);
				if (locValue != null)
					DescriptionValue = locValue;
				_description = null;
			}
			return base.Description;
		}
	}
}

/// <summary>
/// Provides localized category attribute for members of a class.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
internal class LocalizedCategoryAttribute : CategoryAttribute
{
	public LocalizedCategoryAttribute(string category)
	    : base(category)
	{
	}
	/// <summary>
	/// CategoryAttribute calls this to localize the category; the original name is returned when no
	/// translation exists.
	/// </summary>
	protected override string GetLocalizedString(string category)
	{
		string localValue = Localizer.GetCategory(category);
		return localValue != null ? localValue : category;
	}
}
