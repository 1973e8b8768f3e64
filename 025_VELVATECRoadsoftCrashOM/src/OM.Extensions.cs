/*
 * Defines the coded values for crash, vehicle, driver and road attributes as byte-backed enums,
 * and gives each member a DescriptionAttribute holding its display text. Every enum carries a
 * TypeConverterAttribute naming EnumDescriptionTypeConverter closed over that same enum type, so a
 * TypeDescriptor lookup for the enum finds that converter. Members stand for fixed numeric codes,
 * not running indexes. Many enums therefore skip values and reserve high numbers such as 97, 98
 * and 99 for other, unknown and uncoded entries. Changing a member's number changes the code it
 * stands for.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using DALRINOR.Common.PCL;

namespace VELVATEC.Roadsoft.Crash.OM {
  /// <summary>
  /// Values run 0 to 7 with no gaps, and Uncoded takes 0, so default(MDOTregion) reads as Uncoded.
  /// Each region follows in declaration order; for example, Bay is 4.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<MDOTregion>))]
  public enum MDOTregion : byte {
    [Description("Uncoded & Errors")]
    Uncoded = 0,
    [Description("Superior")]
    Superior,
    [Description("North")]
    North,
    [Description("Grand")]
    Grand,
    [Description("Bay")]
    Bay,
    [Description("Southwest")]
    Southwest,
    [Description("University")]
    University,
    [Description("Metro")]
    Metro,
  }

  /// <summary>
  /// Each bracket's value is the top age of its range, so Age65_74 is 74. Age85plus is the
  /// exception: its open range is stored as its lower bound, 85. None is 0.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<AgingDriver>))]
  public enum AgingDriver : byte {
    [Description("No Older Driver")]
    None = 0,
    [Description("60-64 Yr Old")]
    Age60_64 = 64,
    [Description("65-74 Yr Old")]
    Age65_74 = 74,
    [Description("75-84 Yr Old")]
    Age75_84 = 84,
    [Description("85 Yr and Older")]
    Age85plus = 85,
  }

  /// <summary>
  /// Single ages use the age itself, and the two ranges use their upper bound, so Age18_20 is 20
  /// and Age21_24 is 24. None is 0.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<YoungDriver>))]
  public enum YoungDriver : byte {
    [Description("No Young Driver")]
    None = 0,
    [Description("15 Yr Old")]
    Age15 = 15,
    [Description("16 Yr Old")]
    Age16 = 16,
    [Description("17 Yr Old")]
    Age17 = 17,
    [Description("18-20 Yr Old")]
    Age18_20 = 20,
    [Description("21-24 Yr Old")]
    Age21_24 = 24,
  }

  /// <summary>
  /// Fatal and TypeA are set to 1 and 2, and the next three count on to 3, 4 and 5, so Uninjured is
  /// 5. Values 6 to 8 have no member, and Uncoded is 9. There is no 0 member, so
  /// default(DriverInjury) has no name.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<DriverInjury>))]
  public enum DriverInjury : byte {
    [Description("K-Fatal injury")]
    Fatal = 1,
    [Description("A-Incapacitating Injury")]
    TypeA = 2,
    [Description("B-Non-incapacitating Injury")]
    TypeB,
    [Description("C-Possible injury")]
    TypeC,
    [Description("O-No Injury")]
    Uninjured,
    [Description("Uncoded & Errors")]
    Uncoded = 9,
  }

  /// <summary>
  /// Urban classes use 1 to 7, and each rural counterpart is the urban code times ten plus one. For
  /// example, InterstateUrb 1 pairs with InterstateRrl 11, and MjrCollUrb 5 with MjrCollRrl 51.
  /// Unknown is 0.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<FunctionClass>))]
  public enum FunctionClass : byte {
    [Description("No Functional Class")]
    Unknown = 0,
    [Description("Interstate (Urban)")]
    InterstateUrb = 1,
    [Description("Other Freeways (Urban)")]
    FwyUrb = 2,
    [Description("Other Principal Aterial (Urban)")]
    MjrArtlUrb = 3,
    [Description("Minor Arterial (Urban)")]
    MnrArtlUrb = 4,
    [Description("Major Collector (Urban)")]
    MjrCollUrb = 5,
    [Description("Minor Collector (Urban)")]
    MnrCollUrb = 6,
    [Description("Local (Urban)")]
    LocalUrb = 7,
    [Description("Interstate (Rural)")]
    InterstateRrl = 11,
    [Description("Other Freeways (Rural)")]
    FwyRrl = 21,
    [Description("Other Principal Aterial (Rural)")]
    MjrArtlRrl = 31,
    [Description("Minor Arterial (Rural)")]
    MnrArtlRrl = 41,
    [Description("Major Collector (Rural)")]
    MjrCollRrl = 51,
    [Description("Minor Collector (Rural)")]
    MnrCollRrl = 61,
    [Description("Local (Rural)")]
    LocalRrl = 71,
  }

  /// <summary>
  /// Members after Private count up implicitly, so Commercial is 2 and Other is 11. Inserting a
  /// member mid-list would renumber every later implicit member, while Uncoded stays pinned at 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<VehUse>))]
  public enum VehUse : byte {
    [Description("Private")]
    Private = 1,
    [Description("Commercial")]
    Commercial,
    [Description("In Pursuit or Emergency")]
    Emergency,
    [Description("Farm")]
    Farm,
    [Description("School or Education")]
    School,
    [Description("Club or Church")]
    Club,
    [Description("Military Vehicle")]
    Military,
    [Description("Other Government, Non-Emergency")]
    Government,
    [Description("Utility")]
    Utility,
    [Description("Road Construction or Maintenance")]
    RoadWork,
    [Description("Other")]
    Other,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// Implicit numbering gives 1 through 11, ending with MiscCmcl at 11. Codes 12 to 98 have no
  /// member before Uncoded at 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<VehType>))]
  public enum VehType : byte {
    [Description("Passenger Car, SUV, Van")]
    Passenger = 1,
    [Description("Motorhome")]
    MtrHome,
    [Description("Pickup Truck")]
    Pickup,
    [Description("Truck Under 10,000 lbs")]
    TruckSm,
    [Description("Motorcycle")]
    Motorcycle,
    [Description("Moped")]
    Moped,
    [Description("Go-cart / Golf Cart")]
    Gocart,
    [Description("Snowmobile")]
    Snowmobile,
    [Description("Off-Road Vehicle, All-Terrain Vehicle")]
    ATV,
    [Description("Other Non-Commercial")]
    OtherNonCmcl,
    [Description("Truck / Bus (Commercial)")]
    MiscCmcl,
    [Description("Uncoded & Errors")]
    Uncoded = 99
  }

  /// <summary>
  /// Utility is 1 and the rest count on to Other at 7. Uncoded is 99, and a value of 0 has no
  /// member.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Trailer>))]
  public enum Trailer : byte {
    [Description("Utility")]
    Utility = 1,
    [Description("Travel Trailer")]
    House,
    [Description("Boat Trailer")]
    Boat,
    [Description("Farm Equipment")]
    Farm,
    [Description("Towed Auto")]
    TowedAuto,
    [Description("Recreation Double")]
    RecreationDbl,
    [Description("Other")]
    Other,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// Police through Wrecker take 1 to 7 in order, leaving 8 to 98 unnamed before Uncoded at 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<VehSpecial>))]
  public enum VehSpecial : byte {
    [Description("Police")]
    Police = 1,
    [Description("Fire")]
    Fire,
    [Description("Bus")]
    Bus,
    [Description("Ambulance")]
    Ambulance,
    [Description("Farm")]
    Farm,
    [Description("Construction")]
    Construction,
    [Description("Tow Truck / Wrecker")]
    Wrecker,
    [Description("Uncoded & Errors")]
    Uncoded = 99
  }

  /// <summary>
  /// Codes 1 to 8 walk clockwise around the vehicle seen from above, from the front center to the
  /// front left corner. Roof is 0. Codes 9 to 11 cover undercarriage, multiple areas and none, and
  /// Unknown 98 and UncodedErr 99 are separate codes.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<VehImpact>))]
  public enum VehImpact : byte {
    [Description("Roof")]
    Roof = 0,
    [Description("Front Center")]
    FrontCenter = 1,
    [Description("Front Right Corner")]
    FrontRCorner = 2,
    [Description("Passenger Side")]
    PassgrSide = 3,
    [Description("Right Rear Corner")]
    RRearCorner = 4,
    [Description("Rear Center")]
    RearCenter = 5,
    [Description("Rear Left Corner")]
    RearLCorner = 6,
    [Description("Driver Side")]
    DriverSide = 7,
    [Description("Front Left Corner")]
    FrontLCorner = 8,
    [Description("Undercarriage")]
    Undercarriage = 9,
    [Description("Multiple Areas")]
    MultAreas = 10,
    [Description("None")]
    None = 11,

    [Description("Unknown")]
    Unknown = 98,
    [Description("Uncoded & Errors")]
    UncodedErr = 99,
  }

  /// <summary>
  /// The eight compass points take 1 to 8, cardinals first and then diagonals, so NE is 5 rather
  /// than 2. U is 9.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<VehDirection>))]
  public enum VehDirection : byte {
    [Description("N")]
    N = 1,
    [Description("S")]
    S,
    [Description("E")]
    E,
    [Description("W")]
    W,
    [Description("NE")]
    NE,
    [Description("NW")]
    NW,
    [Description("SE")]
    SE,
    [Description("SW")]
    SW,
    [Description("Uncoded & Errors")]
    U = 9
  }

  /// <summary>
  /// Uncoded is 0, and the area kinds count on from 1, ending with NonTraffic at 4.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<AreaType>))]
  public enum AreaType : byte {
    [Description("Uncoded & Errors")]
    Uncoded = 0,
    [Description("Interchange area")]
    Interchange,
    [Description("Intersection area")]
    Intersection,
    [Description("Midblock")]
    Midblock,
    [Description("Non-traffic")]
    NonTraffic
  }

  /// <summary>
  /// Values are sparse: 1, 4, 5, 7, 10, 11, 97 and 99. A cast from a code such as 2 or 3 therefore
  /// yields a value with no named member.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<DriverCondition>))]
  public enum DriverCondition : byte {
    [Description("Uncoded & Errors")]
    Uncoded = 0,
    [Description("Appeared Normal")]
    Normal = 1,
    [Description("Sick")]
    Sick = 4,
    [Description("Fatigue")]
    Fatigue = 5,
    [Description("Medication")]
    Medication = 7,
    [Description("Physically Disabled")]
    Disabled = 10,
    [Description("Emotional")]
    Emotional = 11,
    [Description("Other")]
    Other = 97,
    [Description("Unknown")]
    Unknown = 99,
  }

  /// <summary>
  /// Every member from None 0 to Careless 16 is set explicitly, so reordering the list leaves the
  /// codes unchanged. Other 13 and Unknown 14 sit inside that range, and Uncoded is 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<HazAct>))]
  public enum HazAct : byte {
    [Description("None")]
    None = 0,
    [Description("Speed too Fast")]
    Fast = 1,
    [Description("Speed too Slow")]
    Slow = 2,
    [Description("Failed to Yield")]
    NoYield = 3,
    [Description("Disobeyed TCD")]
    TCD = 4,
    [Description("Drove Wrong Way")]
    WrongWay = 5,
    [Description("Drove Left of Center")]
    LofCenter = 6,
    [Description("Improper Pass")]
    Pass = 7,
    [Description("Improper Lane Use")]
    LaneUse = 8,
    [Description("Improper Turn")]
    Turn = 9,
    [Description("Improper Signal")]
    Signal = 10,
    [Description("Improper Backing")]
    Backing = 11,
    [Description("Fail to Stop ACD")]
    NoStop = 12,
    [Description("Other")]
    Other = 13,
    [Description("Unknown")]
    Unknown = 14,
    [Description("Reckless Driving")]
    Reckless = 15,
    [Description("Careless Driving")]
    Careless = 16,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// None is 0, and the three departure kinds count on to ParkVeh at 3. There is no uncoded member.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<LaneDeparture>))]
  public enum LaneDeparture : byte {
    [Description("No Lane Departure")]
    None = 0,
    [Description("Single Vehicle")]
    SingleVeh = 1,
    [Description("Multi-Vehicle")]
    MultVeh,
    [Description("Parked Vehicle")]
    ParkVeh,
  }

  /// <summary>
  /// Sunday is 1 and Saturday is 7, whereas System.DayOfWeek has Sunday at 0, so a direct cast
  /// between the two is one day off. Unknown is 9.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<CrashWeekday>))]
  public enum CrashWeekday : byte {
    [Description("Sunday")]
    Sunday = 1,
    [Description("Monday")]
    Monday,
    [Description("Tuesday")]
    Tuesday,
    [Description("Wednesday")]
    Wednesday,
    [Description("Thursday")]
    Thursday,
    [Description("Friday")]
    Friday,
    [Description("Saturday")]
    Saturday,
    [Description("Unknown")]
    Unknown = 9
  }

  /// <summary>
  /// Each member's value is the hour its slot starts, from Midnight 0 to Hr2300 23, which matches
  /// the 0 to 23 range of DateTime.Hour. For example, Hr1400 is 14 for 2:00 to 3:00 p.m. Uncoded is
  /// 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Hour>))]
  public enum Hour : byte {
    [Description("Midnight to 1:00 a.m.")]
    Midnight = 0,
    [Description("1:00 a.m. to 2:00 a.m.")]
    Hr100,
    [Description("2:00 a.m. to 3:00 a.m.")]
    Hr200,
    [Description("3:00 a.m. to 4:00 a.m.")]
    Hr300,
    [Description("4:00 a.m. to 5:00 a.m.")]
    Hr400,
    [Description("5:00 a.m. to 6:00 a.m.")]
    Hr500,
    [Description("6:00 a.m. to 7:00 a.m.")]
    Hr600,
    [Description("7:00 a.m. to 8:00 a.m.")]
    Hr700,
    [Description("8:00 a.m. to 9:00 a.m.")]
    Hr800,
    [Description("9:00 a.m. to 10:00 a.m.")]
    Hr900,
    [Description("10:00 a.m. to 11:00 a.m.")]
    Hr1000,
    [Description("11:00 a.m. to Noon")]
    Hr1100,
    [Description("Noon to 1:00 p.m.")]
    Hr1200,
    [Description("1:00 p.m. to 2:00 p.m.")]
    Hr1300,
    [Description("2:00 p.m. to 3:00 p.m.")]
    Hr1400,
    [Description("3:00 p.m. to 4:00 p.m.")]
    Hr1500,
    [Description("4:00 p.m. to 5:00 p.m.")]
    Hr1600,
    [Description("5:00 p.m. to 6:00 p.m.")]
    Hr1700,
    [Description("6:00 p.m. to 7:00 p.m.")]
    Hr1800,
    [Description("7:00 p.m. to 8:00 p.m.")]
    Hr1900,
    [Description("8:00 p.m. to 9:00 p.m.")]
    Hr2000,
    [Description("9:00 p.m. to 10:00 p.m.")]
    Hr2100,
    [Description("10:00 p.m. to 11:00 p.m.")]
    Hr2200,
    [Description("11:00 p.m. to Midnight")]
    Hr2300,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// Clear to Smoke count 1 to 10, and Unknown 98 and Uncoded 99 are separate codes.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Weather>))]
  public enum Weather : byte {
    [Description("Clear")]
    Clear = 1,
    [Description("Cloudy")]
    Cloudy,
    [Description("Fog")]
    Fog,
    [Description("Rain")]
    Rain,
    [Description("Snow")]
    Snow,
    [Description("Severe Crosswind")]
    Wind,
    [Description("Sleet or Hail")]
    Sleet,
    [Description("Blowing Snow")]
    BlowingSnow,
    [Description("Blowing Sand, Soil, Dirt")]
    Sand,
    [Description("Smoke")]
    Smoke,
    [Description("Unknown")]
    Unknown = 98,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// The five light levels take 1 to 5, then Other, Unknown and Uncoded take 97, 98 and 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Lighting>))]
  public enum Lighting : byte {
    [Description("Daylight")]
    Daylight = 1,
    [Description("Dawn")]
    Dawn,
    [Description("Dusk")]
    Dusk,
    [Description("Dark, Lighted")]
    Dark_Lighted,
    [Description("Dark, Unlighted")]
    Dark_Unlighted,
    [Description("Other")]
    Other = 97,
    [Description("Unknown")]
    Unknown = 98,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// Dry to Oily count 1 to 10 with no gaps, and 97 to 99 hold Other, Unknown and Uncoded.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<SurfCond>))]
  public enum SurfCond : byte {
    [Description("Dry")]
    Dry = 1,
    [Description("Wet")]
    Wet,
    [Description("Icy")]
    Icy,
    [Description("Snowy")]
    Snowy,
    [Description("Mud, Dirt, Gravel")]
    Mud,
    [Description("Slush")]
    Slush,
    [Description("Debris")]
    Debris,
    [Description("Water")]
    Water,
    [Description("Sand")]
    Sand,
    [Description("Oily")]
    Oily,
    [Description("Other")]
    Other = 97,
    [Description("Unknown")]
    Unknown = 98,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// Before, Between and NoSigns take 1 to 3, and Uncoded is 99. There is no member for 0.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<WorkZoneLoc>))]
  public enum WorkZoneLoc : byte {
    [Description("Before the First Work Zone Warning Sign")]
    Before = 1,
    [Description("Between the First and Last Work Zone Warning Signs")]
    Between,
    [Description("No Warning Signs")]
    NoSigns,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// No is 0 and Yes is 1, with the uncoded case at 9.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<YesNo9>))]
  public enum YesNo9 : byte {
    [Description("No")]
    No = 0,
    [Description("Yes")]
    Yes,
    [Description("Uncoded")]
    Uncoded9 = 9
  }

  /// <summary>
  /// Keeps the 0 and 1 of YesNo9, adds Potential at 2, and puts Uncoded at 9 as YesNo9 does.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<PropDamage>))]
  public enum PropDamage : byte {
    [Description("No")]
    No = 0,
    [Description("Yes")]
    Yes,
    [Description("Potential")]
    Potential,
    [Description("Uncoded & Errors")]
    Uncoded = 9
  }

  /// <summary>
  /// Yes is 1 and No is 2, the reverse of YesNo9's order, so casting a value from one of these
  /// enums to the other does not keep its meaning. YesNo9.Yes, which is 1, reads as YesNoUnc.Yes,
  /// but YesNo9.No, which is 0, has no YesNoUnc member.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<YesNoUnc>))]
  public enum YesNoUnc : byte {
    [Description("Yes")]
    Yes = 1,
    [Description("No")]
    No,
    [Description("Uncoded")]
    Uncoded = 9
  }

  /// <summary>
  /// NotLocated is 0, and the route kinds count on to Street at 9, with no uncoded member.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<RouteClass>))]
  public enum RouteClass : byte {
    [Description("Not Located")]
    NotLocated = 0,
    [Description("Interstate Route")]
    Interstate,
    [Description("U.S. Route")]
    US_Route,
    [Description("M Route")]
    M_Route,
    [Description("Interstate Business Loop or Spur")]
    Spur,
    [Description("U.S. Business Route")]
    US_Business,
    [Description("M Business Route")]
    M_Business,
    [Description("Connector")]
    Connector,
    [Description("Service Drive")]
    ServiceDrive,
    [Description("County road, or city street")]
    Street,
  }

  /// <summary>
  /// Six conditions take 1 to 6. The explicit None is 96, not 0, and sits below Other 97, Unknown
  /// 98 and Uncoded 99.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Circumstance>))]
  public enum Circumstance : byte {
    [Description("Prior Crash")]
    PriorCrash = 1,
    [Description("Backup Due to Regular Congestion")]
    BkupCongest,
    [Description("Backup Due to Other Incident")]
    BkupOther,
    [Description("Glare")]
    Glare,
    [Description("Traffic Control Device Inoperative, Missing, Obscured")]
    TCDinop,
    [Description("Shoulders (None, Low, Soft, High)")]
    Shoulder,
    [Description("None")]
    None = 96,
    [Description("Other")]
    Other = 97,
    [Description("Unknown")]
    Unknown = 98,
    [Description("Uncoded & Errors")]
    Uncoded = 99,
  }

  /// <summary>
  /// Values start at 1 for Unlocated, so default(Trunkline), which is 0, has no named member.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Trunkline>))]
  public enum Trunkline : byte {
    [Description("Unlocated")]
    Unlocated = 1,
    [Description("Non-Trunkline")]
    NonTrunkline,
    [Description("Trunkline")]
    Trunkline,
  }

  /// <summary>
  /// Fatal, PersonalInj and PropDamageOnly take 1 to 3 in that order, and Uncoded is 9.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<Severity>))]
  public enum Severity : byte {
    [Description("Fatal")]
    Fatal = 1,
    [Description("Personal Injury")]
    PersonalInj,
    [Description("Property Damage Only")]
    PropDamageOnly,
    [Description("Uncoded & Errors")]
    Uncoded = 9,
  }

  /// <summary>
  /// OnRoad to BicycleLn take 1 to 9, and Unknown 98 and Uncoded 99 are separate codes.
  /// </summary>
  [TypeConverter(typeof(EnumDescriptionTypeConverter<WhereOnRd>))]
  public enum WhereOnRd : byte {
    [Description("On the Road")]
    OnRoad = 1,
    [Description("In the Median")]
    Median,
    [Description("On the Shoulder")]
    Shoulder,
    [Description("Outside of Shoulder or Curb")]
    OutsideCurb,
    [Description("In the Gore")]
    Gore,
    [Description("On-Street Parking")]
    Parking,
    [Description("Off Roadway (Non-Traffic)")]
    OffRd,
    [Description("Sidewalk")]
    Sidewalk,
    [Description("Bicycle Lane")]
    BicycleLn,
    [Description("Unknown")]
    Unknown = 98,
    [Description("Uncoded & Errors")]
    Uncoded = 99
  }
}
