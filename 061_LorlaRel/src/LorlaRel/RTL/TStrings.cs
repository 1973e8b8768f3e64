namespace LorlaRel.RTL
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// List of strings, each with an attached object; lines of the form name=value are read as
    /// name/value pairs.
    /// </summary>
    public class TStrings : IEnumerable<string>, IDisposable
    {
        internal readonly List<T_stringsItem> FList = new List<T_stringsItem>();
        private int FUpdateCount;

        /// <summary>
        /// Separator of DelimitedText.
        /// </summary>
        public char Delimiter = ',';

        /// <summary>
        /// Quote of DelimitedText items that hold a delimiter or a space.
        /// </summary>
        public char QuoteChar = '"';

        /// <summary>
        /// Separator between name and value.
        /// </summary>
        public char NameValueSeparator = '=';

        /// <summary>
        /// When true, only Delimiter splits DelimitedText; else spaces split it too.
        /// </summary>
        public bool StrictDelimiter;

        /// <summary>
        /// When true, names and strings are compared with case.
        /// </summary>
        public bool CaseSensitive;

        /// <summary>
        /// When true, Dispose frees the attached objects.
        /// </summary>
        public bool OwnsObjects;

        /// <summary>
        /// Fired after each change of the list (not inside BeginUpdate/EndUpdate).
        /// </summary>
        public TNotifyEvent OnChange;

        /// <summary>
        /// Number of strings.
        /// </summary>
        public int Count => FList.Count;

        /// <summary>
        /// Capacity of the list.
        /// </summary>
        public int Capacity
        {
            get { return FList.Capacity; }
            set { if (value >= FList.Count) FList.Capacity = value; }
        }

        /// <summary>
        /// String at the index.
        /// </summary>
        public string this[int _index]
        {
            get { return FList[_index].FString; }
            set { FList[_index].FString = value; Changed(); }
        }

        /// <summary>
        /// The strings, indexed.
        /// </summary>
        public TStrings Strings => this;

        /// <summary>
        /// Objects attached to the strings, indexed.
        /// </summary>
        public ObjectsAccessor Objects => new ObjectsAccessor(this);

        /// <summary>
        /// Values of name=value lines, indexed by name.
        /// </summary>
        public ValuesAccessor Values => new ValuesAccessor(this);

        /// <summary>
        /// Names of name=value lines, indexed.
        /// </summary>
        public NamesAccessor Names => new NamesAccessor(this);

        /// <summary>
        /// Values of name=value lines, indexed by position.
        /// </summary>
        public ValueFromIndexAccessor ValueFromIndex => new ValueFromIndexAccessor(this);

        /// <summary>
        /// When true, lines are loaded as they are (this list never trims them).
        /// </summary>
        public bool ReadRaw;

#pragma warning disable 1591
        public struct ObjectsAccessor
        {
            private readonly TStrings FOwner;
            internal ObjectsAccessor(TStrings _owner) { FOwner = _owner; }
            public object this[int _index] { get { return FOwner.get_Objects(_index); } set { FOwner.set_Objects(_index, value); } }
        }

        public sealed class ValuesAccessor
        {
            private readonly TStrings FOwner;
            internal ValuesAccessor(TStrings _owner) { FOwner = _owner; }
            public string this[string _name] { get { return FOwner.get_Values(_name); } set { FOwner.set_Values(_name, value); } }
        }

        public struct NamesAccessor
        {
            private readonly TStrings FOwner;
            internal NamesAccessor(TStrings _owner) { FOwner = _owner; }
            public string this[int _index] => FOwner.get_Names(_index);
        }

        public struct ValueFromIndexAccessor
        {
            private readonly TStrings FOwner;
            internal ValueFromIndexAccessor(TStrings _owner) { FOwner = _owner; }
            public string this[int _index] => FOwner.get_ValueFromIndex(_index);
        }
#pragma warning restore 1591

        internal StringComparison Comparison =>
            CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

        /// <summary>
        /// Compares two strings as the list does.
        /// </summary>
        protected internal virtual int CompareStrings(string _s1, string _s2)
        {
            return string.Compare(_s1, _s2, Comparison);
        }

        /// <summary>
        /// Raises OnChange unless an update is in progress.
        /// </summary>
        protected internal virtual void Changed()
        {
            if (FUpdateCount == 0 && OnChange != null)
                OnChange(this);
        }

        /// <summary>
        /// Holds back OnChange until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            FUpdateCount++;
        }

        /// <summary>
        /// Ends an update; the last one fires OnChange.
        /// </summary>
        public void EndUpdate()
        {
            if (FUpdateCount > 0 && --FUpdateCount == 0)
                Changed();
        }

        /// <summary>
        /// Adds a string; returns its index.
        /// </summary>
        public virtual int Add(string _s)
        {
            return AddObject(_s, null);
        }

        /// <summary>
        /// Adds a string with an attached object; returns its index.
        /// </summary>
        public virtual int AddObject(string _s, object _obj)
        {
            int idx = FList.Count;
            InsertItem(idx, _s, _obj);
            return idx;
        }

        /// <summary>
        /// Adds name=value.
        /// </summary>
        public TStrings AddPair(string _name, string _value)
        {
            Add(_name + NameValueSeparator + _value);
            return this;
        }

        /// <summary>
        /// Adds a string.
        /// </summary>
        public void Append(string _s)
        {
            Add(_s);
        }

        /// <summary>
        /// Adds all strings (and objects) of another list.
        /// </summary>
        public virtual void AddStrings(TStrings _strings)
        {
            BeginUpdate();
            try
            {
                for (int i = 0; i < _strings.Count; i++)
                    AddObject(_strings[i], _strings.FList[i].FObject);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Inserts a string at the index.
        /// </summary>
        public virtual void Insert(int _index, string _s)
        {
            InsertItem(_index, _s, null);
        }

        /// <summary>
        /// Inserts a string with an object at the index.
        /// </summary>
        public virtual void InsertObject(int _index, string _s, object _obj)
        {
            InsertItem(_index, _s, _obj);
        }

        internal void InsertItem(int _index, string _s, object _obj)
        {
            FList.Insert(_index, new T_stringsItem(_s ?? "", _obj));
            Changed();
        }

        /// <summary>
        /// Deletes the string at the index.
        /// </summary>
        public virtual void Delete(int _index)
        {
            FList.RemoveAt(_index);
            Changed();
        }

        /// <summary>
        /// Deletes all strings.
        /// </summary>
        public virtual void Clear()
        {
            if (FList.Count == 0)
                return;
            FList.Clear();
            Changed();
        }

        /// <summary>
        /// Swaps two strings.
        /// </summary>
        public virtual void Exchange(int _index1, int _index2)
        {
            T_stringsItem tmp = FList[_index1];
            FList[_index1] = FList[_index2];
            FList[_index2] = tmp;
            Changed();
        }

        /// <summary>
        /// Moves a string to another index.
        /// </summary>
        public virtual void Move(int _curIndex, int _newIndex)
        {
            if (_curIndex == _newIndex)
                return;
            T_stringsItem tmp = FList[_curIndex];
            FList.RemoveAt(_curIndex);
            FList.Insert(_newIndex, tmp);
            Changed();
        }

        /// <summary>
        /// Index of the string, or -1.
        /// </summary>
        public virtual int IndexOf(string _s)
        {
            for (int i = 0; i < FList.Count; i++)
                if (CompareStrings(FList[i].FString, _s) == 0)
                    return i;
            return -1;
        }

        /// <summary>
        /// Index of the attached object, or -1.
        /// </summary>
        public int IndexOfObject(object _obj)
        {
            for (int i = 0; i < FList.Count; i++)
                if (FList[i].FObject == _obj)
                    return i;
            return -1;
        }

        /// <summary>
        /// Index of the first name=value line with that name, or -1.
        /// </summary>
        public int IndexOfName(string _name)
        {
            for (int i = 0; i < FList.Count; i++)
            {
                string s = FList[i].FString;
                int p = s.IndexOf(NameValueSeparator);
                if (p >= 0 && string.Compare(s.Substring(0, p), _name, Comparison) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Name part of the line at the index ("" where the line holds no separator).
        /// </summary>
        public string get_Names(int _index)
        {
            string s = FList[_index].FString;
            int p = s.IndexOf(NameValueSeparator);
            return p >= 0 ? s.Substring(0, p) : "";
        }

        /// <summary>
        /// Value of the line with that name, or "".
        /// </summary>
        public string get_Values(string _name)
        {
            int i = IndexOfName(_name);
            return i >= 0 ? get_ValueFromIndex(i) : "";
        }

        /// <summary>
        /// Sets the value of the line with that name; an empty value deletes the line.
        /// </summary>
        public void set_Values(string _name, string _value)
        {
            int i = IndexOfName(_name);
            if (string.IsNullOrEmpty(_value))
            {
                if (i >= 0)
                    Delete(i);
            }
            else if (i < 0)
                Add(_name + NameValueSeparator + _value);
            else
                this[i] = _name + NameValueSeparator + _value;
        }

        /// <summary>
        /// Value part of the line at the index.
        /// </summary>
        public string get_ValueFromIndex(int _index)
        {
            string s = FList[_index].FString;
            int p = s.IndexOf(NameValueSeparator);
            return p >= 0 ? s.Substring(p + 1) : "";
        }

        /// <summary>
        /// Object attached to the string at the index.
        /// </summary>
        public object get_Objects(int _index)
        {
            return FList[_index].FObject;
        }

        /// <summary>
        /// Attaches an object to the string at the index.
        /// </summary>
        public void set_Objects(int _index, object _obj)
        {
            FList[_index].FObject = _obj;
            Changed();
        }

        /// <summary>
        /// All strings, each ended by a line break; set splits at CR, LF or CRLF.
        /// </summary>
        public string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (T_stringsItem it in FList)
                    sb.Append(it.FString).Append("\r\n");
                return sb.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    Clear();
                    if (!string.IsNullOrEmpty(value))
                    {
                        string[] lines = value.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
                        int n = lines.Length;
                        if (lines[n - 1].Length == 0)
                            n--;
                        for (int i = 0; i < n; i++)
                            Add(lines[i]);
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Strings joined by Delimiter, quoted where needed; set splits such a text.
        /// </summary>
        public string DelimitedText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < FList.Count; i++)
                {
                    if (i > 0)
                        sb.Append(Delimiter);
                    string s = FList[i].FString;
                    bool quote = s.IndexOf(Delimiter) >= 0 || s.IndexOf(QuoteChar) >= 0 ||
                                 (!StrictDelimiter && s.IndexOf(' ') >= 0);
                    if (quote)
                        sb.Append(QuoteChar)
                          .Append(s.Replace(QuoteChar.ToString(), new string(QuoteChar, 2)))
                          .Append(QuoteChar);
                    else
                        sb.Append(s);
                }
                return sb.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    Clear();
                    string s = value ?? "";
                    int i = 0;
                    int n = s.Length;
                    while (i < n)
                    {
                        if (!StrictDelimiter)
                            while (i < n && s[i] <= ' ')
                                i++;
                        if (i >= n)
                            break;
                        StringBuilder item = new StringBuilder();
                        if (s[i] == QuoteChar)
                        {
                            i++;
                            while (i < n)
                            {
                                if (s[i] == QuoteChar)
                                {
                                    if (i + 1 < n && s[i + 1] == QuoteChar)
                                    {
                                        item.Append(QuoteChar);
                                        i += 2;
                                        continue;
                                    }
                                    i++;
                                    break;
                                }
                                item.Append(s[i++]);
                            }
                        }
                        while (i < n && s[i] != Delimiter && (StrictDelimiter || s[i] > ' '))
                            item.Append(s[i++]);
                        Add(item.ToString());
                        if (!StrictDelimiter)
                            while (i < n && s[i] <= ' ')
                                i++;
                        if (i < n && s[i] == Delimiter)
                        {
                            i++;
                            if (i == n)
                                Add("");
                        }
                    }
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Strings joined by commas.
        /// </summary>
        public string CommaText
        {
            get { char d = Delimiter; Delimiter = ','; try { return DelimitedText; } finally { Delimiter = d; } }
            set { char d = Delimiter; Delimiter = ','; try { DelimitedText = value; } finally { Delimiter = d; } }
        }

        /// <summary>
        /// Copies strings and objects of another list.
        /// </summary>
        public virtual void Assign(TStrings _source)
        {
            BeginUpdate();
            try
            {
                Clear();
                if (_source != null)
                    AddStrings(_source);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Reads the lines of a file.
        /// </summary>
        public void LoadFromFile(string _path)
        {
            LoadFromFile(_path, null);
        }

        /// <summary>
        /// Reads the lines of a file in the encoding (null: detected from its mark, else UTF-8).
        /// </summary>
        public void LoadFromFile(string _path, Encoding _encoding)
        {
            using (FileStream fs = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                LoadFromStream(fs, _encoding);
        }

        /// <summary>
        /// Reads the lines of a stream from its position.
        /// </summary>
        public void LoadFromStream(Stream _stream)
        {
            LoadFromStream(_stream, null);
        }

        /// <summary>
        /// Reads the lines of a stream from its position in the encoding.
        /// </summary>
        public void LoadFromStream(Stream _stream, Encoding _encoding)
        {
            StreamReader sr = _encoding == null
                ? new StreamReader(_stream, Encoding.UTF8, true)
                : new StreamReader(_stream, _encoding, true);
            Text = sr.ReadToEnd();
        }

        /// <summary>
        /// Writes the lines to a file.
        /// </summary>
        public void SaveToFile(string _path)
        {
            SaveToFile(_path, null);
        }

        /// <summary>
        /// Writes the lines to a file in the encoding.
        /// </summary>
        public void SaveToFile(string _path, Encoding _encoding)
        {
            using (FileStream fs = new FileStream(_path, FileMode.Create, FileAccess.Write))
                SaveToStream(fs, _encoding);
        }

        /// <summary>
        /// Writes the lines to a stream.
        /// </summary>
        public void SaveToStream(Stream _stream)
        {
            SaveToStream(_stream, null);
        }

        /// <summary>
        /// Writes the lines to a stream in the encoding (null: UTF-8 without mark).
        /// </summary>
        public void SaveToStream(Stream _stream, Encoding _encoding)
        {
            Encoding enc = _encoding ?? new UTF8Encoding(false);
            byte[] pre = enc.GetPreamble();
            _stream.Write(pre, 0, pre.Length);
            byte[] buf = enc.GetBytes(Text);
            _stream.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Frees the list (and, where it owns them, the objects).
        /// </summary>
        public void Free()
        {
            Dispose();
        }

        /// <summary>
        /// Frees owned objects.
        /// </summary>
        public virtual void Dispose()
        {
            if (OwnsObjects)
                foreach (T_stringsItem it in FList)
                    (it.FObject as IDisposable)?.Dispose();
            FList.Clear();
        }

        /// <summary>
        /// Enumerates the strings.
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            for (int i = 0; i < FList.Count; i++)
                yield return FList[i].FString;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// String list that can keep its strings sorted and refuse duplicates.
    /// </summary>
    public class TStringList : TStrings
    {
        private bool FSorted;

        /// <summary>
        /// What Add does with a string that a sorted list already holds.
        /// </summary>
        public TDuplicates Duplicates = TDuplicates.dupIgnore;

        /// <summary>
        /// Creates an empty list.
        /// </summary>
        public TStringList()
        {
        }

        /// <summary>
        /// Creates an empty list that owns (or not) its objects.
        /// </summary>
        public TStringList(bool _ownsObjects)
        {
            OwnsObjects = _ownsObjects;
        }

        /// <summary>
        /// When true the strings are kept in order and found by binary search.
        /// </summary>
        public bool Sorted
        {
            get { return FSorted; }
            set
            {
                if (value && !FSorted)
                    Sort();
                FSorted = value;
            }
        }

        /// <summary>
        /// Adds a string with an object; a sorted list puts it in order.
        /// </summary>
        public override int AddObject(string _s, object _obj)
        {
            if (!FSorted)
                return base.AddObject(_s, _obj);
            int idx = 0;
            if (Find(_s, ref idx))
            {
                if (Duplicates == TDuplicates.dupIgnore)
                    return idx;
                if (Duplicates == TDuplicates.dupError)
                    throw new InvalidOperationException("String list does not allow duplicates");
            }
            InsertItem(idx, _s, _obj);
            return idx;
        }

        /// <summary>
        /// Index of the string; a sorted list searches in order.
        /// </summary>
        public override int IndexOf(string _s)
        {
            if (!FSorted)
                return base.IndexOf(_s);
            int idx = 0;
            return Find(_s, ref idx) ? idx : -1;
        }

        /// <summary>
        /// Finds a string in a sorted list; _index gets its place, or where it would go.
        /// </summary>
        public bool Find(string _s, ref int _index)
        {
            if (!FSorted)
            {
                _index = base.IndexOf(_s);
                if (_index >= 0)
                    return true;
                _index = Count;
                return false;
            }
            bool found = false;
            int lo = 0;
            int hi = Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int c = CompareStrings(FList[mid].FString, _s);
                if (c < 0)
                    lo = mid + 1;
                else
                {
                    hi = mid - 1;
                    if (c == 0)
                    {
                        found = true;
                        if (Duplicates != TDuplicates.dupAccept)
                            lo = mid;
                    }
                }
            }
            _index = lo;
            return found;
        }

        /// <summary>
        /// Sorts the strings.
        /// </summary>
        public virtual void Sort()
        {
            SortItems((_a, _b) => CompareStrings(_a.FString, _b.FString));
        }

        internal void SortItems(Comparison<T_stringsItem> _compare)
        {
            // a stable sort, so equal strings keep their order
            List<T_stringsItem> sorted = new List<T_stringsItem>(FList);
            int[] order = new int[sorted.Count];
            for (int i = 0; i < order.Length; i++)
                order[i] = i;
            Array.Sort(order, (_x, _y) =>
            {
                int c = _compare(sorted[_x], sorted[_y]);
                return c != 0 ? c : _x.CompareTo(_y);
            });
            for (int i = 0; i < order.Length; i++)
                FList[i] = sorted[order[i]];
            Changed();
        }

        /// <summary>
        /// Sorts the items with a compare function that gets two T_stringsItem.
        /// </summary>
        public void CustomSort(TListSortCompare _compare)
        {
            SortItems((_a, _b) => _compare(_a, _b));
        }

        /// <summary>
        /// Sorts the items with a compare function that gets two T_stringsItem.
        /// </summary>
        public void Sort(TListSortCompare _compare)
        {
            CustomSort(_compare);
        }
    }
}
