namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A street name alias of a segment: prefix and suffix direction, name, type and the full name.
    /// </summary>
    public partial class Alias
    {
        /// <summary>ID of an alias that is not in the database yet.</summary>
        public const int NEW_ID = 0;

        public Alias()
        {
            ID = NEW_ID;
        }

        public Alias(int id, string directionPrefix, string directionSuffix, string name, string type, string fullName, bool isDefault, bool userDefined)
        {
            ID = id;
            DirectionPrefix = directionPrefix;
            DirectionSuffix = directionSuffix;
            Name = name;
            Type = type;
            FullName = fullName;
            IsDefault = isDefault;
            UserDefined = userDefined;
            _Loaded = Clone();
        }

        public int ID { get; set; }
        public string DirectionPrefix { get; set; }
        public string DirectionSuffix { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string FullName { get; set; }
        public bool IsDefault { get; set; }
        public bool UserDefined { get; set; }

        /// <summary>A copy of the alias with the same ID and values.</summary>
        public Alias Clone()
        {
            return (Alias)MemberwiseClone();
        }

        /// <summary>
        /// Saves the alias for the given segment through <see cref="DAL.OMDAL"/> and keeps the ID
        /// that the database returns.
        /// </summary>
        public void Save(int segmentID)
        {
            ID = DAL.OMDAL.Alias.Save(this, segmentID);
            _Loaded = Clone();
        }
    }
}
