namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Alias
    {
        /// <summary>The values as read or last saved (null for a new alias).</summary>
        private Alias _Loaded;

        /// <summary>True when a stored alias has values other than those read or last saved.</summary>
        public bool DataChanged
        {
            get
            {
                return _Loaded != null &&
                    (DirectionPrefix != _Loaded.DirectionPrefix || DirectionSuffix != _Loaded.DirectionSuffix ||
                     Name != _Loaded.Name || Type != _Loaded.Type || FullName != _Loaded.FullName ||
                     IsDefault != _Loaded.IsDefault || UserDefined != _Loaded.UserDefined);
            }
        }
    }
}
