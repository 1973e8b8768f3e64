using System;
using Microsoft.Win32;

namespace LorlaRel.RTL
{
    public static partial class __Global
    {
        /// <summary>
        /// Root key of the machine-wide registry part (TRegistry.RootKey).
        /// </summary>
        public const uint HKEY_LOCAL_MACHINE = 0x80000002;
    }

    /// <summary>
    /// Reads keys of the system registry: RootKey selects the root (the current user's part
    /// unless set), OpenKey opens a key under it, ReadString reads a value of the open key.
    /// </summary>
    public class TRegistry : IDisposable
    {
        private RegistryKey FCurrentKey;

        /// <summary>
        /// Root key: one of the HKEY_ values; the current user's part by default.
        /// </summary>
        public uint RootKey = 0x80000001;

        public TRegistry()
        {
        }

        /// <summary>
        /// The access wanted; keys are opened for reading whatever is asked.
        /// </summary>
        public TRegistry( uint _access ) : this()
        {
        }

        /// <summary>
        /// Opens _key under RootKey; with _canCreate a missing key is created. False when the key
        /// does not exist or the registry can't be read.
        /// </summary>
        public bool OpenKey( string _key, bool _canCreate )
        {
            CloseKey();
            try
            {
                RegistryKey root = RegistryKey.OpenBaseKey( (RegistryHive)unchecked( (int)RootKey ), RegistryView.Default );
                FCurrentKey = _canCreate ? root.CreateSubKey( _key ) : root.OpenSubKey( _key, false );
            }
            catch ( Exception )
            {
                FCurrentKey = null;
            }
            return FCurrentKey != null;
        }

        /// <summary>
        /// Value _name of the open key as text; empty when there is none.
        /// </summary>
        public string ReadString( string _name )
        {
            if ( FCurrentKey == null )
                return "";
            object value = FCurrentKey.GetValue( _name );
            return value == null ? "" : value.ToString();
        }

        public void CloseKey()
        {
            if ( FCurrentKey != null )
                FCurrentKey.Dispose();
            FCurrentKey = null;
        }

        public void Dispose()
        {
            CloseKey();
        }
    }
}
