/*
 * Statically, this indexes the assembly's manifest resources by the part of the name after
 * ".Resources." and opens or reads them by that short name. Each instance is a table of
 * disposables built lazily from its IGraphicsContext. Callers keep a 1-based slot index by ref,
 * where zero or less means no slot; released slots are reused, and a string key can also name a
 * slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal class EmbeddedResources
{
	static private readonly Assembly _assembly;
	static private readonly Dictionary<string, string> _dicResStrings;

	static EmbeddedResources()
	{
		_assembly = Assembly.GetExecutingAssembly();
		_dicResStrings = new Dictionary<string, string>();
		foreach (var strItem in _assembly.GetManifestResourceNames())
		{
			// Eleven is the length of ".Resources.", so App.Resources.icon.png is stored as
			// icon.png. Two resources with the same suffix make Add throw inside the static
			// constructor.
			var i = strItem.IndexOf(".Resources.");
			if (i > 0) _dicResStrings.Add(strItem.Substring(i + 11), strItem);
		}
	}

	static internal System.IO.Stream OpenResource(string strShortName)
	{
		return _assembly.GetManifestResourceStream(_dicResStrings[strShortName]);
	}

	static internal byte[] ReadResourceBytes(string strShortName)
	{
		var s = EmbeddedResources.OpenResource(strShortName);
		var len = (int)s.Length;
		var bits = new byte[len];
		s.Read(bits, 0, len);
		s.Dispose();
		return bits;
	}

	private List<IDisposable> _lstObjs = new List<IDisposable>();
	private Dictionary<string, int> _dicKeys = new Dictionary<string, int>();
	private List<int> _lstFreeItems = new List<int>();
	private IGraphicsContext _graph;

	internal EmbeddedResources(IGraphicsContext graph)
	{
		this._graph = graph;
	}

	public IDisposable GetOrCreate(ref int index, Func<IGraphicsContext, IDisposable> fGetObject)
	{
		if (index <= 0)
		{
			// Free slots are reused last-released first, before the list grows.
			var iz = _lstFreeItems.Count - 1;
			if (iz >= 0)
			{
				index = _lstFreeItems[iz];
				_lstFreeItems.RemoveAt(iz);
			}
			else
			{
				_lstObjs.Add(null);
				index = _lstObjs.Count;
			}
		}

		return this.GetObjectInt(index, fGetObject);
	}

	public IDisposable GetOrCreateNamed(ref int index, string strKey, Func<IGraphicsContext, IDisposable> fGetObject)
	{
		// A missed TryGetValue resets index to 0, which makes GetOrCreate allocate a slot. When
		// index is already positive, the key is not consulted.
		if (index > 0 || _dicKeys.TryGetValue(strKey, out index))
			return this.GetObjectInt(index, fGetObject);

		var idObj = this.GetOrCreate(ref index, fGetObject);
		_dicKeys.Add(strKey, index);
		return idObj;
	}

	private IDisposable GetObjectInt(int index, Func<IGraphicsContext, IDisposable> fGetObject)
	{
		var idObj = _lstObjs[index - 1];

		if (idObj == null)
		{
			idObj = fGetObject(_graph);
			_lstObjs[index - 1] = idObj;
		}

		return idObj;
	}

	public void Release(ref int index)
	{
		if (index > 0)
		{
			var idObj = _lstObjs[index - 1];

			if (idObj != null)
			{
				idObj.Dispose();
				_lstObjs[index - 1] = null;
			}

			// Drops the key mapped to this slot, so a later named request builds a new slot.
			string strFound = null;
			foreach (var kv in _dicKeys)
				if (kv.Value == index) { strFound = kv.Key; break; }
			if (strFound != null) _dicKeys.Remove(strFound);

			_lstFreeItems.Add(index);
			index = 0;
		}
	}

	public void DisposeAll()
	{
		// Slots and keys survive, so the next Get call rebuilds each object.
		for (var i = 0; i < _lstObjs.Count; i++)
		{
			var idObj = _lstObjs[i];

			if (idObj != null)
			{
				idObj.Dispose();
				_lstObjs[i] = null;
			}
		}
	}
}
