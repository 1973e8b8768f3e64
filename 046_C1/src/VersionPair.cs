/*
 * Holds a pair of versions, exposed as FormatVersion and EngineVersion, and converts the pair to
 * and from text and native serialization. ToString writes both versions separated by one space,
 * and ParseVersionPair reads that form back. This lets VersionPairConverter round-trip a pair
 * through a string via the type converter. Native serialization writes the two versions as fields
 * 1 and 2 through VersionSerializer and reads them back by number.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using C1.TalreNex;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

[EditorBrowsable(EditorBrowsableState.Never)]
[TypeConverter(typeof(VersionPair.VersionPairConverter))]
internal class VersionPair : C1.TalreNex.NativeSerialization.IC1NativeSerializable
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal const int FormatVersionId = 1;

    private const int FormatVersionNSTypeID = 1;
    private const int LastAppVersionNSTypeID = 2;

    private Version _currentFormatVersion;
    private Version _lastAppVersion;

    internal VersionPair()
    {
    }

    /// <summary>
    /// Parses each string with the Version constructor, which throws on malformed text;
    /// ParseVersionPair relies on that exception to reject bad input.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public VersionPair(string formatVersion, string lastAppVersion)
    {
        this._currentFormatVersion = new Version(formatVersion);
        this._lastAppVersion = new Version(lastAppVersion);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public VersionPair(Version formatVersion, Version lastAppVersion)
    {
        this._currentFormatVersion = formatVersion;
        this._lastAppVersion = lastAppVersion;
    }

    /// <summary>
    /// Each version goes through VersionSerializer as its own field. A version that is null is not
    /// written, and after reading the matching field stays null.
    /// </summary>
    internal virtual void NS_Serialize(NativeWriter writer)
    {
        writer.WriteObjectFieldIfNotNull(1, this._currentFormatVersion, VersionSerializer.Instance, false, false, false);
        writer.WriteObjectFieldIfNotNull(2, this._lastAppVersion, VersionSerializer.Instance, false, false, false);
    }

    internal virtual void NS_Deserialize(NativeReader reader)
    {
        while (reader.ReadFlag())
        {
            this.NS_DeserializeProp(reader);
        }
    }

    internal virtual void NS_DeserializeProp(NativeReader reader)
    {
        switch (reader.Position)
        {
            case 1:
                this._currentFormatVersion = (Version)reader.ReadObject(null, VersionSerializer.Instance, null);
                return;
            case 2:
                this._lastAppVersion = (Version)reader.ReadObject(null, VersionSerializer.Instance, null);
                return;
            default:
                return;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string ToString()
    {
        // Expects both versions to be set. For example, 1.2 and 3.4.5 give "1.2 3.4.5", the form
        // ParseVersionPair accepts.
        return string.Format("{0} {1}", this._currentFormatVersion.ToString(), this._lastAppVersion.ToString());
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public Version FormatVersion
    {
        get
        {
            return this._currentFormatVersion;
        }
        set
        {
            this._currentFormatVersion = value;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public Version EngineVersion
    {
        get
        {
            return this._lastAppVersion;
        }
        set
        {
            this._lastAppVersion = value;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static VersionPair ParseVersionPair(string s, bool throwExceptions)
    {
        // Splits on single spaces and needs exactly two parts. "1.2 3.4.5" works, but a double or
        // trailing space adds an empty part and fails the length check. A null string throws
        // NullReferenceException from Split before any check.
        string[] array = s.Split(new char[]
        {
                ' '
        });
        if (array.Length == 2)
        {
            // Version parse errors are swallowed here, so the throwExceptions flag alone decides
            // between the generic exception below and returning null.
            try
            {
                return new VersionPair(array[0], array[1]);
            }
            catch
            {
            }
        }
        if (throwExceptions)
        {
            throw new Exception(string.Format("String [{0}] does not represent an instance of type [{1}].", s, typeof(VersionPair).Name));
        }
        return null;
    }

    void IC1NativeSerializable.Serialize(NativeWriter writer)
    {
        this.NS_Serialize(writer);
    }

    void IC1NativeSerializable.Deserialize(NativeReader reader)
    {
        this.NS_Deserialize(reader);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class VersionPairConverter : TypeConverterBase
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override object ObjFromString(ITypeDescriptorContext context, string str)
        {
            // Passes true, so invalid text raises an exception instead of handing null back to the
            // converter.
            return VersionPair.ParseVersionPair(str, true);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override string StringFromObj(ITypeDescriptorContext context, object obj)
        {
            return ((VersionPair)obj).ToString();
        }
    }
}
