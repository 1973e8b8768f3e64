/*
 * Abstract base for document writers. Every save entry point ends in SaveTo, which records the
 * target format, resets the progress counter and hands the stream to the subclass's WriteContent.
 * While writing, the subclass calls ReportProgress for each object. That call filters by
 * AllowedTypes, counts the object and raises LongOperation with a completion fraction, measured
 * either against ProgressTotal or against automatic estimates. Each writer owns a TypeRegistry
 * that maps types to string aliases and numeric ids, plus a per-writer alias cache. Static helpers
 * compute the type name strings written for types and choose a format from a file extension.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using C1.TalreNex;
using C1.Win;

#region Base Serializer
internal abstract class DocumentWriterBase
{
    #region public properties

    /// <summary>
    /// Id 0 means "no numeric id": TypeRegistry.Register does not enter it in the id lookup.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public const int DefaultId = 0;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public BeldaTorFormatEnum DocumentFormat
    {
        get { return _formatType; }
    }

    /// <summary>
    /// Define the file format version information.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public VersionPair FormatVersion
    {
        get { return _formatVersion; }
        internal set { _formatVersion = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public int ProgressTotal
    {
        // A positive value makes ReportProgress report against a fixed total; 0 switches it to the
        // automatic limits.
        get { return _cPreferredEventObjectCount; }
        set { _cPreferredEventObjectCount = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public Type[] AllowedTypes
    {
        // When null, every object is reported. When set, only instances of one of these types
        // (subclasses included) are counted; an empty array reports nothing.
        get { return _arTypeFilter; }
        set { _arTypeFilter = value; }
    }

    #endregion public properties

    #region public events

    [EditorBrowsable(EditorBrowsableState.Never)]
    public event LongOperationEventHandler LongOperation
    {
        add { _longOperation += value; }
        remove { _longOperation -= value; }
    }

    #endregion public events

    #region public methods

    // (1) type methods

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool CanRegisterType(Type t, string id, int iid)
    {
        return _is.CanRegister(t, id, iid);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual void RegisterType(Type t, string id, int iid)
    {
        _is.Register(t, id, iid);
    }

    // (2) serialization methods

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SaveTo(Stream stream, object root, BeldaTorFormatEnum format)
    {
        // The format is set before WriteContent runs so the subclass can read DocumentFormat, and
        // the counter is zeroed so each save counts progress from the start.
        _formatType = format;
        _cCurrEventObjectCount = 0;
        WriteContent(stream, root);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SaveToFileByExtension(string fileName, object root)
    {
        // The format is worked out before SaveToFile opens anything, so a ".c1dx" name throws
        // before a file is created.
        SaveToFile(fileName, root, GetFormatFromFileName(fileName));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SaveToStream(Stream stream, object root)
    {
        SaveTo(stream, root, BeldaTorFormatEnum.C1d);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void SaveToFile(string fileName, object root, BeldaTorFormatEnum format)
    {
        // FileMode.Create overwrites an existing file; the using block closes the stream even if
        // writing throws.
        using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
        {
            SaveTo(stream, root, format);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public string SaveToString(object root, BeldaTorFormatEnum format)
    {
        // An empty result is returned when the writer produced no bytes.
        string result = string.Empty;
        using (MemoryStream stream = new MemoryStream())
        {
            SaveTo(stream, root, format);
            if (stream.Length > 0L)
            {
                // The stream is rewound before reading. StreamReader decodes with its default,
                // UTF-8 with byte-order-mark detection.
                stream.Position = 0L;
                StreamReader reader = new StreamReader(stream);
                result = reader.ReadToEnd();
                reader.Close();
            }
        }
        return result;
    }

    #endregion public methods

    #region private fields and constant

    /// <summary>
    /// Alias cache separate from the registry. AddTypeAlias uses Dictionary.Add, so adding a type a
    /// second time throws.
    /// </summary>
    private Dictionary<Type, string> _shash = new Dictionary<Type, string>(); // type-name -> for current serialization
    /// <summary>
    /// This writer's own registry; types registered here are found only through this instance.
    /// </summary>
    private TypeRegistry _is = new TypeRegistry();                // id <-> type

    private LongOperationEventHandler _longOperation;

    private int _cCurrEventObjectCount;

    // ------------------ progress-generation-related stuff:

    /// <summary>
    /// <see cref="AllowedTypes"/>.
    /// </summary>
    private Type[] _arTypeFilter;

    // iff this property has a nonzero value, we're certain the user wants to do a fixed number of notifications
    private int _cPreferredEventObjectCount;

    private double _lastProgressNotification;

    /// <summary>
    /// Estimated totals for automatic progress: the first limit not below the current count is
    /// treated as the total.
    /// </summary>
    private static int[] kProgressEventAutoLimits = new int[] { 100, 1000, 10000, 100000 };

    #endregion private fields and constant

    #region protected items

    protected DocumentWriterBase()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected abstract void WriteContent(Stream stream, object root);

    //table of assemblies known to the object model
    //the type names from these assemblies does not have the assembly name suffixed

    private static Dictionary<string, bool> _skKnownAssemblies = new Dictionary<string, bool>
    {
        { "mscorlib", true},
    };

    /// <summary>
    /// Returns false for null and for converters whose exact type is one of the five listed base
    /// converters. Any other type returns true, including classes derived from those five, since
    /// the check compares exact types.
    /// </summary>
    internal static bool HasCustomConverter(TypeConverter tc)
    {
        if (((object)tc) == null)
        {
            return false;
        }

        //any derived converter *could* determine isValid() via its non-default overrides
        Type tcType = tc.GetType();
        if (tcType.Equals(typeof(TypeConverter)) || tcType.Equals(typeof(ComponentConverter)) || tcType.Equals(typeof(ExpandableObjectConverter)) || tcType.Equals(typeof(CollectionConverter)) || tcType.Equals(typeof(ArrayConverter)))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the qualified name of a standard reference for a type usage 
    /// within the serialization store.
    /// </summary>
    internal static string GetTypeName(Type t, bool asAQN)
    {
        string sAssembly = null;
        bool argsAsAQN = asAQN;
        // Only the assembly's simple name is used, with no version or culture, and a known
        // assembly drops it entirely.
        if (asAQN)
        {
            sAssembly = t.Assembly.GetName().Name;
            if (_skKnownAssemblies.ContainsKey(sAssembly.ToLower()))
            {
                asAQN = false; // no need to append the assembly name for well-known assemblies that are known to us
            }
        }

        //recurse for nested actual type arguments of a generic type
        if (t.IsGenericType)
        {
            StringBuilder sb = new StringBuilder();

            // A constructed generic type's FullName carries its argument list in brackets; cutting
            // at the first '[' leaves only the name with its arity marker.
            string sName = t.FullName;
            //generic type name without the argument list
            sName = sName.Substring(0, sName.IndexOf('['));

            // The outer name and each bracketed argument are joined as "Name,Assembly" with no
            // space. For a generic type from mscorlib with one argument N.T from assembly A, the
            // result is "G`1[[N.T,A]]", where G`1 is the outer name.
            sb.Append(asAQN ? (sName + "," + sAssembly) : sName);
            sb.Append('[');

            Type[] actualTypeArguments = t.GetGenericArguments();
            foreach (Type actualTypeArgument in actualTypeArguments)
            {
                sb.Append('[');
                // Arguments use asAQN as it was passed in, so each argument decides for itself
                // whether its assembly name is written.
                sb.Append(DocumentWriterBase.GetTypeName(actualTypeArgument, argsAsAQN));
                sb.Append(']');
            }

            sb.Append(']');
            return sb.ToString();
        }

        // Non-generic case: the full name, followed by ",AssemblyName" only when a suffix is
        // required.
        return (asAQN ? (t.FullName + "," + sAssembly) : t.FullName);
    }

    internal static string GetAssemblyQualifiedName(Type t)
    {
        return GetTypeName(t, true);
    }

    internal static BeldaTorFormatEnum GetFormatFromFileName(string fileName)
    {
        // Null or empty names get the default C1d format.
        if (string.IsNullOrEmpty(fileName))
        {
            return BeldaTorFormatEnum.C1d;
        }
        // Matching ignores case, so ".C1DB" also selects C1db. No extension, or an unknown one,
        // falls back to C1d.
        switch (Path.GetExtension(fileName).ToLower())
        {
            case ".c1dx":
                throw new NotSupportedException("C1DX is not supported by this build (SKIP_C1DX).");
            case ".c1db":
                return BeldaTorFormatEnum.C1db;
            default:
                return BeldaTorFormatEnum.C1d;
        }
    }

    #endregion protected items

    #region format version and type and id

    private VersionPair _formatVersion;

    private BeldaTorFormatEnum _formatType;

    #endregion format version and type /id

    #region report engine notification

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected internal void ReportProgress(object o)
    {
        // check we even need to do progress notifications...
        if (_longOperation == null)
        {
            return;
        }

        // filter items by type; iff no type filter is specified, report events about all objects
        if (_arTypeFilter != null && !IsTypeMatchingFilter(o))
        {
            return;
        }

        ++_cCurrEventObjectCount;

        // Fixed-total mode. Objects past the total are ignored, so the fraction never goes above
        // 1.
        if (_cPreferredEventObjectCount > 0)
        {
            if (_cCurrEventObjectCount > _cPreferredEventObjectCount)
            {
                return; // somewhat paranoid test
            }

            // generate progress at regular intervals ...
            double percentDone = (((double)_cCurrEventObjectCount) / _cPreferredEventObjectCount);
            // An event fires once the fraction has moved more than 0.009 since the last one, or
            // when the total is reached. With a total of 1000, events fire at counts 10, 20, …
            // 1000; count 9 gives exactly 0.009 and is skipped.
            if ((Math.Abs(percentDone - _lastProgressNotification) > 0.009) || (_cCurrEventObjectCount == _cPreferredEventObjectCount))
            {
                OnProgress(percentDone);
                _lastProgressNotification = percentDone;
            }
        }
        else
        {
            // auto-generated limit
            int currentAutoLimitI = 0;
            // Finds the first limit the count has not passed. A count of 250 passes 100 and stops
            // at 1000.
            while ((currentAutoLimitI < kProgressEventAutoLimits.Length) &&
                   (_cCurrEventObjectCount > kProgressEventAutoLimits[currentAutoLimitI]))
            {
                ++currentAutoLimitI; // skip already-used lower bins
            }

            // Beyond the last limit, int.MaxValue is used as the estimate. Every counted object
            // raises an event in this mode, and the fraction drops back each time a limit is
            // passed: count 100 gives 1.0, count 101 gives 0.101.
            int currentAutoLimit = ((currentAutoLimitI >= kProgressEventAutoLimits.Length) ? int.MaxValue : kProgressEventAutoLimits[currentAutoLimitI]);

            // how far are we, approximately?
            OnProgress(((double)_cCurrEventObjectCount) / currentAutoLimit);
        }
    }

    /// <summary>
    /// Check if type fit for the conditions.
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    private bool IsTypeMatchingFilter(object o)
    {
        // IsInstanceOfType accepts subclasses and returns false for a null object, so null is
        // never reported while a filter is set.
        foreach (Type filterType in _arTypeFilter)
        {
            if (filterType.IsInstanceOfType(o))
            {
                return true;
            }
        }
        return false;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected virtual void OnProgress(double percentDone)
    {
        if (_longOperation != null)
        {
            // The value passed is a fraction such as 0.25, not a 0–100 percentage.
            _longOperation(this, new LongOperationEventArgs(percentDone));
        }
    }
    #endregion report engine notification

    #region id type registry

    internal bool TryGetTypeAlias(Type serializedType, out string sTypeAlias)
    {
        return _shash.TryGetValue(serializedType, out sTypeAlias);
    }

    internal void AddTypeAlias(Type t, string s)
    {
        _shash.Add(t, s);
    }

    internal TypeAlias GetAliasInfo(Type t)
    {
        // Returns null for a type that was never registered; the two lookups below do the same for
        // an unknown alias or id.
        return _is.FindInfoByType(t);
    }

    internal Type GetTypeByAlias(string sSerializedType)
    {
        return _is.FindTypeByAlias(sSerializedType);
    }

    internal Type GetTypeById(int serializedTypeId)
    {
        return _is.FindTypeById(serializedTypeId);
    }
    #endregion id type registry

    /// <summary>
    /// Groups a type with its alias and numeric id.
    /// </summary>
    internal struct TypeRegistration
    {
        public Type TargetType;
        public string Alias;
        public int Id;

        public TypeRegistration(Type targetType, string alias, int id)
        {
            TargetType = targetType;
            Alias = alias;
            Id = id;
        }
    }

    /// <summary>
    /// Used to store data in <see cref="TypeRegistry"/>.
    /// </summary>
    internal class TypeAlias
    {
        public TypeAlias(string id, int tid)
        {
            _id = id;
            _id2 = tid;
        }
        public override string ToString()
        {
            return _id + ":" + _id2;
        }
        /// <summary>
        /// Type alias.
        /// </summary>
        public string Alias
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Type id.
        /// </summary>
        public int Id
        {
            get
            {
                return _id2;
            }
        }

        private string _id;
        private int _id2;
    }

    /// <summary>
    /// Registry of type ← → alias and serialization ID (integer).
    /// </summary>
    internal class TypeRegistry
    {
        private Dictionary<string, Type> _shashXasNameToType = new Dictionary<string, Type>();
        private Dictionary<int, Type> _shashXasIdToType = new Dictionary<int, Type>();
        private Dictionary<Type, TypeAlias> _typeInformationDic = new Dictionary<Type, TypeAlias>();

        public void Register(Type t, string id, int iid)
        {
            // All three checks run before any insertion, so a rejected registration leaves every
            // table unchanged.
            lock (this)
            {
                if (_shashXasNameToType.ContainsKey(id))
                {
                    throw new Exception(
                        string.Format("Alias [{0}] cannot be used for type [{1}], this type already has registered alias.", id, t));
                }

                // Id 0 is never stored, so this check never rejects 0, and any number of types can
                // register without an id.
                if (_shashXasIdToType.ContainsKey(iid))
                {
                    throw new Exception(
                        string.Format("Id [{0}] cannot be used for type [{1}], id is already used.", iid, t));
                }
                if (_typeInformationDic.ContainsKey(t))
                {
                    throw new Exception(
                        string.Format("Alias [{0}] cannot be used for type [{1}], this type already has registered alias.", id, t));
                }

                _shashXasNameToType.Add(id, t);
                if (iid != 0)
                {
                    _shashXasIdToType.Add(iid, t); // otherwise it does not have type id associated
                }

                // The type's info always records the id, 0 included, even though FindTypeById(0)
                // returns null.
                _typeInformationDic.Add(t, new TypeAlias(id, iid));
            }
        }

        public bool CanRegister(Type t, string id, int iid)
        {
            lock (this)
            {
                // Runs the same three checks as Register, returning false instead of throwing.
                return !_shashXasNameToType.ContainsKey(id) && !_shashXasIdToType.ContainsKey(iid) && !_typeInformationDic.ContainsKey(t);
            }
        }

        public TypeAlias FindInfoByType(Type t)
        {
            lock (this)
            {
                TypeAlias ti;
                if (_typeInformationDic.TryGetValue(t, out ti))
                {
                    return ti;
                }

                return null; // nothing found
            }
        }

        public Type FindTypeByAlias(string sSerializedType)
        {
            lock (this)
            {
                Type t;
                if (_shashXasNameToType.TryGetValue(sSerializedType, out t))
                {
                    return t;
                }
                return null; // nothing found
            }
        }

        public Type FindTypeById(int serializedTypeId)
        {
            lock (this)
            {
                Type t;
                if (_shashXasIdToType.TryGetValue(serializedTypeId, out t))
                {
                    return t;
                }
                return null; // nothing found
            }
        }
    }
}
#endregion
