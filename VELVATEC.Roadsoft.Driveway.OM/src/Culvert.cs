using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>
    /// The culvert under a driveway: its type, size, length, condition and end structures, stored
    /// with the driveway (Driveway.Culv* columns).
    /// </summary>
    public class Culvert
    {
        public Culvert()
        {
        }

        public Culvert(CulvertChannelWaterwayRatings condition, EndStructureLookupValue entranceStructure, EndStructureLookupValue exitStructure,
            bool hazard, short length, short size, CulvertTypeLookupValue type, GlobalLengthUnit lengthUnit, GlobalLengthUnit sizeUnit)
        {
            Condition = condition;
            EntranceStructure = entranceStructure;
            ExitStructure = exitStructure;
            Hazard = hazard;
            Length = length;
            Size = size;
            Type = type;
            LengthUnit = lengthUnit;
            SizeUnit = sizeUnit;
        }

        public CulvertTypeLookupValue Type { get; set; }
        public short Size { get; set; }
        public GlobalLengthUnit SizeUnit { get; set; }
        /// <summary>The size as text; text that is no whole number leaves the size unchanged.</summary>
        public string SizeString
        {
            get { return Size.ToString(); }
            set { Size = Driveway.ShortOrCurrent(value, Size); }
        }
        public short Length { get; set; }
        public GlobalLengthUnit LengthUnit { get; set; }
        /// <summary>The length as text; text that is no whole number leaves the length unchanged.</summary>
        public string LengthString
        {
            get { return Length.ToString(); }
            set
            {
                short temp;
                if (short.TryParse(value, out temp))
                    Length = temp;
            }
        }
        public CulvertChannelWaterwayRatings Condition { get; set; }
        public EndStructureLookupValue EntranceStructure { get; set; }
        public EndStructureLookupValue ExitStructure { get; set; }
        public bool Hazard { get; set; }
    }
}
