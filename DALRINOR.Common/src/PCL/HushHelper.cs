using System;
using System.Collections.Generic;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// Hushes a key (a control, a name) while an instance is alive: code that reacts to a change
	/// asks IsKeyHushed and stays quiet while the change is being made by code. Hushes of one key
	/// nest; the key is heard again when the last one is disposed.
	/// </summary>
	public sealed class HushHelper : IDisposable
	{
		private static readonly Dictionary<object, int> _Hushed = new Dictionary<object, int>();
		private object _Key;

		public HushHelper(object key)
		{
			_Key = key;
			lock (_Hushed)
			{
				_Hushed.TryGetValue(key, out int count);
				_Hushed[key] = count + 1;
			}
		}

		public static bool IsKeyHushed(object key)
		{
			lock (_Hushed)
				return key != null && _Hushed.ContainsKey(key);
		}

		public void Dispose()
		{
			if (_Key == null)
				return;
			lock (_Hushed)
			{
				if (--_Hushed[_Key] == 0)
					_Hushed.Remove(_Key);
			}
			_Key = null;
		}
	}
}
