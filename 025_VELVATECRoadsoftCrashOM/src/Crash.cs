/*
 * Loads one crash record by ID into an object that extends CrashLocation and reports property
 * changes. The constructor passes the ID to the base class and then calls Load. Load reads the
 * table that DAL.OMDAL.Crash.GetCrash returns and converts each column into a private field. It
 * maps nulls and unparseable codes to fixed defaults, and it resolves coded columns into entries
 * from Lookups or SharedLookups. Many properties only expose those fields, while the settable ones
 * call OnPropertyChanged only when the value changes. Lookup-backed getters fetch and cache a
 * default entry when their field is still null, and Save hands the object back to the data layer.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Crash.OM {
    /// <summary>
    /// Every value comes from one database row read in Load. The D1/V1, D2/V2 and D3/V3 prefixes
    /// mark three parallel groups of fields that Load fills from identically patterned columns, so
    /// a change to one group usually has to be repeated in the other two.
    /// </summary>
    public class Crash : CrashLocation, INotifyPropertyChanged {
        /// <summary>
        /// The base constructor receives the ID first, and then Load fills this class's fields.
        /// Load writes backing fields rather than properties, so no OnPropertyChanged call happens
        /// while the object is built. Any exception from a cast or byte.Parse inside Load leaves
        /// the constructor, and the caller gets no object.
        /// </summary>
        public Crash(int ID) : base(ID) {
            Load(ID);
        }

        /// <summary>
        /// Load reads one column for each of these backing fields. The DataRow indexer throws
        /// ArgumentException for an unknown column name, so adding or renaming a field means
        /// keeping it in step with the columns of the table GetCrash returns.
        /// </summary>
        private MDOTregion _OldRegion;
        private MDOTregion _Region;
        private int _PRNo;
        /// <summary>
        /// _MP and _CtrlMP become 0 when their column is null. Otherwise the column must hold a
        /// boxed decimal, because unboxing requires the exact type.
        /// </summary>
        private decimal _MP;
        private int _CtrlSec;
        private decimal _CtrlMP;
        private Trunkline _Trunkline;
        private AreaType _AreaType;
        private AreaCodeLookupValue _AreaCode;
        private WhereOnRd _WhereOnRoad;
        private Int16 _RouteNo;
        private RouteClass _RouteClass;
        private byte _SpeedLimit;
        private YesNoUnc _SpdLmtPosted;
        private CountyLookupValue _CountyNo;
        private string _CityTwp;
        private DateTime _CrashDate;
        private Hour _CrashHour;
        private CrashWeekday _WeekDay;
        private byte _NoOfVeh;
        private byte _NoOfNMVeh;
        private CrashTypeLookupValue _CrashType;
        private Severity _CrashSever;
        private GreatInjurySeverityLookupValue _GretInjSev;
        /// <summary>
        /// Casualty counts are bytes, so each holds 0 to 255. A null column becomes 0, which makes
        /// a missing count look the same as a recorded zero.
        /// </summary>
        private byte _Fatalities;
        private byte _NoOfFatalsRstrnt;
        private byte _NoOfAInjur;
        private byte _NoOfAInjurRstrnt;
        private byte _NoOfBInjur;
        private byte _NoOfBInjurRstrnt;
        private byte _NoOfCInjur;
        private byte _NoOfCInjurRstrnt;
        private byte _NoInjured;
        private byte _NoOfUninj;
        private byte _NoOfOccup;
        private Weather _Weather;
        private Lighting _Lighting;
        private SurfCond _SurfCond;
        private TrafficControlLookupValue _TrfCtrlDev;
        private WorkZoneTypeLookupValue _WorkZoneType;
        private DALRINOR.Roadsoft.Shared.PCL.YesNo99 _WorkZoneWrkrsPrsnt;
        private WorkZoneActLookupValue _WorkZoneAct;
        private WorkZoneLoc _WorkZoneLoc;
        private YesNo9 _Drinking;
        private YesNo9 _Drugs;
        /// <summary>
        /// The bool flags in this group are loaded as false when their column is null, so false
        /// covers both a stored false and a missing value.
        /// </summary>
        private bool _TruckBus;
        private bool _Snwmobile;
        private bool _EmergVeh;
        private bool _OffRdVeh;
        private bool _Pedstrian;
        private bool _Bicycle;
        private bool _FarmEquip;
        private AnimalInvolvedLookupValue _Animal;
        private bool _SchoolBus;
        private bool _MotorCycl;
        private bool _Train;
        private bool _HitAndRun;
        private bool _FleeSit;
        private PropDamage _PublicProp;
        /// <summary>
        /// Both circumstance fields keep Circumstance.Uncoded when the stored number is not a
        /// defined member of the enum.
        /// </summary>
        private Circumstance _CntrbCircumstance1;
        private Circumstance _CntrbCircumstance2;
        private Int16 _D1Age;
        private string _D1Sex;
        private YesNo9 _D1Drinking;
        private YesNo9 _D1Drug;
        private DriverCondition _D1Conditn;
        private DriverCondition _D1Conditn2;
        private DriverDistractedByLookupValue _D1Distracted;
        private DriverInjury _D1Injuries;
        private DriverIntentLookupValue _D1Intent;
        private HazAct _D1HazActn;
        private VehDirection _V1Directn;
        private VehType _V1Type;
        private VehSpecial _V1SpecCat;
        private VehUse _V1Use;
        private Trailer _V1Trailer;
        private VehicleDefectLookupValue _V1Defect;
        private VehImpact _V1WstImpPt;
        private VehicleDamageLookupValue _V1Damage;
        private VehicleHarmfulEventsLookupValue _V1HarmEvt1;
        private VehicleHarmfulEventsLookupValue _V1HarmEvt2;
        private VehicleHarmfulEventsLookupValue _V1HarmEvt3;
        private VehicleHarmfulEventsLookupValue _V1HarmEvt4;
        /// <summary>
        /// _V1MostHarm has no lookup ID of its own. Load sets it to whichever of _V1HarmEvt1 to
        /// _V1HarmEvt4 the V1MostHarm column points at, or to ID 99.
        /// </summary>
        private VehicleHarmfulEventsLookupValue _V1MostHarm;
        private bool _D1Violator;
        private TruckGVWRGCWRLookupValue _V1TrGVWR;
        private TruckConfigLookupValue _V1TrConfig;
        private TruckBodyLookupValue _V1TrBody;
        private bool _V1TrHazMat;
        private bool _V1TrSpill;
        /// <summary>
        /// _V1AutoSys is a YesNo9 cast straight from a parsed byte, which is 9 when parsing fails.
        /// There is no check that the byte is a defined member.
        /// </summary>
        private YesNo9 _V1AutoSys;
        private AutoSystemLookupValue _V1AutoSysLevel;
        private AutoSystemLookupValue _V1AutoSysEngaged;
        private Int16 _D2Age;
        private string _D2Sex;
        private YesNo9 _D2Drinking;
        private YesNo9 _D2Drug;
        private DriverCondition _D2Conditn;
        private DriverCondition _D2Conditn2;
        private DriverDistractedByLookupValue _D2Distracted;
        private DriverInjury _D2Injuries;
        private DriverIntentLookupValue _D2Intent;
        private HazAct _D2HazActn;
        private VehDirection _V2Directn;
        private VehType _V2Type;
        private VehSpecial _V2SpecCat;
        private VehUse _V2Use;
        private Trailer _V2Trailer;
        private VehicleDefectLookupValue _V2Defect;
        private VehImpact _V2WstImpPt;
        private VehicleDamageLookupValue _V2Damage;
        private VehicleHarmfulEventsLookupValue _V2HarmEvt1;
        private VehicleHarmfulEventsLookupValue _V2HarmEvt2;
        private VehicleHarmfulEventsLookupValue _V2HarmEvt3;
        private VehicleHarmfulEventsLookupValue _V2HarmEvt4;
        private VehicleHarmfulEventsLookupValue _V2MostHarm;
        private bool _D2Violator;
        private TruckGVWRGCWRLookupValue _V2TrGVWR;
        private TruckConfigLookupValue _V2TrConfig;
        private TruckBodyLookupValue _V2TrBody;
        private bool _V2TrHazMat;
        private bool _V2TrSpill;
        private YesNo9 _V2AutoSys;
        private AutoSystemLookupValue _V2AutoSysLevel;
        private AutoSystemLookupValue _V2AutoSysEngaged;
        private Int16 _D3Age;
        private string _D3Sex;
        private YesNo9 _D3Drinking;
        private YesNo9 _D3Drug;
        private DriverCondition _D3Conditn;
        private DriverCondition _D3Conditn2;
        private DriverDistractedByLookupValue _D3Distracted;
        private DriverInjury _D3Injuries;
        private DriverIntentLookupValue _D3Intent;
        private HazAct _D3HazActn;
        private VehDirection _V3Directn;
        private VehType _V3Type;
        private VehSpecial _V3SpecCat;
        private VehUse _V3Use;
        private Trailer _V3Trailer;
        private VehicleDefectLookupValue _V3Defect;
        private VehImpact _V3WstImpPt;
        private VehicleDamageLookupValue _V3Damage;
        private VehicleHarmfulEventsLookupValue _V3HarmEvt1;
        private VehicleHarmfulEventsLookupValue _V3HarmEvt2;
        private VehicleHarmfulEventsLookupValue _V3HarmEvt3;
        private VehicleHarmfulEventsLookupValue _V3HarmEvt4;
        private VehicleHarmfulEventsLookupValue _V3MostHarm;
        private bool _D3Violator;
        private TruckGVWRGCWRLookupValue _V3TrGVWR;
        private TruckConfigLookupValue _V3TrConfig;
        private TruckBodyLookupValue _V3TrBody;
        private bool _V3TrHazMat;
        private bool _V3TrSpill;
        private YesNo9 _V3AutoSys;
        private AutoSystemLookupValue _V3AutoSysLevel;
        private AutoSystemLookupValue _V3AutoSysEngaged;
        private string _PRName;
        private string _Distance;
        private string _Direction;
        private string _IntName;
        private int _UD10;
        private int _SerNum;
        private string _ORI;
        private string _Lon;
        private string _Lat;
        /// <summary>
        /// _NFC and _RuralUrbanDesignation come from SharedLookups rather than Lookups, and both
        /// end as ID 0 when their column cannot be parsed.
        /// </summary>
        private DALRINOR.Roadsoft.Shared.PCL.NFCLookupValue _NFC;
        private DALRINOR.Roadsoft.Shared.PCL.RuralUrbanDesignationLookupValue _RuralUrbanDesignation;
        private LaneDeparture _LaneDepart;
        private bool _IntRelated;
        private YoungDriver _YoungDriver;
        private AgingDriver _AgingDriver;
        private string _ImageNumber;
        private int _FWSegID;

        public AgingDriver AgingDriver { get => _AgingDriver; }
        /// <summary>
        /// If _AreaCode is still null when read, the getter fetches lookup ID 99, stores it and
        /// returns it, so later reads reuse that entry. Load already assigns this field, using the
        /// same ID 99 when the AreaCode column does not parse. The fallback here therefore only
        /// applies when the field was never filled or was set to null through the setter.
        /// </summary>
        public AreaCodeLookupValue AreaCode { get {
                if (_AreaCode == null) {
                    _AreaCode = Lookups.AreaCode.GetByID(99);
                }
                return _AreaCode;
            }
            set {
                if (_AreaCode != value) {
                    _AreaCode = value;
                    OnPropertyChanged("AreaCode");
                }
            } }
        /// <summary>
        /// Settable properties share one pattern: they assign the value and call OnPropertyChanged
        /// with the property's name only when the value differs, so assigning the current value
        /// raises nothing. The name is passed as a string literal, so renaming a property means
        /// updating the literal too.
        /// </summary>
        public AreaType AreaType { get => _AreaType; set {
                if (_AreaType != value) {
                    _AreaType = value;
                    OnPropertyChanged("AreaType");
                }
            } }
        public string CityTwp { get => _CityTwp; }
        public Circumstance CntrbCircumstance1 { get => _CntrbCircumstance1; }
        public Circumstance CntrbCircumstance2 { get => _CntrbCircumstance2; }
        /// <summary>
        /// Falls back to CrashType lookup ID 19, the same ID Load uses when the CrashType column
        /// cannot be parsed as a byte.
        /// </summary>
        public CrashTypeLookupValue CrashType { get {
                if (_CrashType == null) {
                    _CrashType = Lookups.CrashType.GetByID(19);
                }
                return _CrashType;
            }
            set {
                if (_CrashType != value) {
                    _CrashType = value;
                    OnPropertyChanged("CrashType");
                }
            }
        }
        /// <summary>
        /// Read-only. Holds the column value, or the fixed fallback date that Load parses when the
        /// column is null.
        /// </summary>
        public DateTime CrashDate { get => _CrashDate;  }
        public Hour CrashHour { get => _CrashHour;  }
        public Severity CrashSever { get => _CrashSever; }
        public int CtrlSec { get => _CtrlSec; }
        public decimal CtrlMP { get => _CtrlMP; }
        /// <summary>
        /// Lazy fallback to WorkZoneAct ID 99, matching Load's fallback for an unparseable
        /// WorkZoneAct column.
        /// </summary>
        public WorkZoneActLookupValue WorkZoneAct { get {
                if (_WorkZoneAct == null) {
                    _WorkZoneAct = Lookups.WorkZoneAct.GetByID(99);
                }
                return _WorkZoneAct;
            }
            set {
                if (_WorkZoneAct != value) {
                    _WorkZoneAct = value;
                    OnPropertyChanged("WorkZoneAct");
                }
            }
        }
        /// <summary>
        /// Holds WorkZoneLoc.Uncoded when the stored number is not a defined member of WorkZoneLoc.
        /// </summary>
        public WorkZoneLoc WorkZoneLoc { get => _WorkZoneLoc;  }
        /// <summary>
        /// Load reads this value from the column named WorkZoneTyp, and both Load and this getter
        /// fall back to ID 99.
        /// </summary>
        public WorkZoneTypeLookupValue WorkZoneType { get {
                if (_WorkZoneType == null) {
                    _WorkZoneType = Lookups.WorkZoneType.GetByID(99);
                }
                return _WorkZoneType;
            }
            set {
                if (_WorkZoneType != value) {
                    _WorkZoneType = value;
                    OnPropertyChanged("WorkZoneType");
                }
            }
        }
        public DALRINOR.Roadsoft.Shared.PCL.YesNo99 WorkZoneWrkrsPrsnt { get => _WorkZoneWrkrsPrsnt;  }
        /// <summary>
        /// Read-only, with a lazy fallback to County ID 84. Load casts the CountyNo column
        /// directly, so a null column throws there before this fallback can be reached.
        /// </summary>
        public CountyLookupValue CountyNo { get {
                if (_CountyNo == null) {
                    _CountyNo = Lookups.County.GetByID(84);
                }
                return _CountyNo;
            } }
        public string Distance { get => _Distance;}
        public string Direction { get => _Direction; }
        /// <summary>
        /// 0 when the FWSegID column is null. Setting it raises a change notification like the
        /// other settable properties.
        /// </summary>
        public int FWSegID { get => _FWSegID;
            set {
                if (_FWSegID != value) {
                    _FWSegID = value;
                    OnPropertyChanged("FWSegID");
                }
            }
        }
        public string ImageNumber { get => _ImageNumber; }
        public string IntName { get => _IntName;  }
        public bool IntRelated { get => _IntRelated;  }
        public LaneDeparture LaneDepart {get =>_LaneDepart; }
        public string Lat { get => _Lat; }
        public string Lon { get => _Lon;  }
        public decimal MP { get => _MP; }
        public byte Fatalities { get => _Fatalities;  }
        public byte NoOfFatalsRstrnt { get => _NoOfFatalsRstrnt; }
        /// <summary>
        /// Uses fallback ID 9, both here and in Load, where most other lookups in this class use
        /// 99.
        /// </summary>
        public GreatInjurySeverityLookupValue GretInjSev { get {
                if (_GretInjSev == null) {
                    _GretInjSev = Lookups.GreatInjurySeverity.GetByID(9);
                }
                return _GretInjSev;
            }
        }
        public byte NoOfAInjur { get => _NoOfAInjur;  }
        public byte NoOfAInjurRstrnt { get => _NoOfAInjurRstrnt;  }
        public byte NoOfBInjur { get => _NoOfBInjur;  }
        public byte NoOfBInjurRstrnt { get => _NoOfBInjurRstrnt; }
        public byte NoOfCInjur { get => _NoOfCInjur;  }
        public byte NoOfCInjurRstrnt { get => _NoOfCInjurRstrnt;  }
        public byte NoInjured {get =>_NoInjured;  }
        public byte NoOfOccup {get =>_NoOfOccup; }
        public byte NoOfUninj { get => _NoOfUninj;  }
        public byte NoOfVeh { get => _NoOfVeh;  }
        public byte NoOfNMVeh { get => _NoOfNMVeh; }
        /// <summary>
        /// Uses SharedLookups with ID 0, the same value Load ends with when the NFC column fails to
        /// parse.
        /// </summary>
        public DALRINOR.Roadsoft.Shared.PCL.NFCLookupValue NFC { get {
                if (_NFC == null) {
                    _NFC = VELVATEC.Roadsoft.Shared.SharedLookups.NFCLookup.GetByID(0);
                }
                return _NFC;
            } }
        public MDOTregion OldRegion { get => _OldRegion;  }
        public string ORI { get => _ORI; }
        public int PRNo { get => _PRNo;  }
        public string PRName { get => _PRName; }
        public PropDamage PublicProp { get => _PublicProp; }
        public MDOTregion Region { get => _Region;  }
        /// <summary>
        /// Load unboxes RouteNo as Int16, so the column must arrive as a 16-bit integer.
        /// </summary>
        public Int16 RouteNo { get => _RouteNo; set {
                if (_RouteNo != value) {
                    _RouteNo = value;
                    OnPropertyChanged("RouteNo");
                }
            }
        }
        public RouteClass RouteClass { get => _RouteClass; set {
                if (_RouteClass != value) {
                                _RouteClass = value;
                                OnPropertyChanged("RouteClass");
                        }
                } }
        /// <summary>
        /// Same lazy pattern as NFC, with RuralUrbanDesignation ID 0.
        /// </summary>
        public DALRINOR.Roadsoft.Shared.PCL.RuralUrbanDesignationLookupValue RuralUrbanDesignation { get {
                if (_RuralUrbanDesignation == null) {
                    _RuralUrbanDesignation = VELVATEC.Roadsoft.Shared.SharedLookups.RuralUrbanDesignationLookup.GetByID(0);
                }
                        return _RuralUrbanDesignation;
            }
        }

        public int SerNum { get => _SerNum; }
        /// <summary>
        /// 0 when the SpeedLimit column is empty.
        /// </summary>
        public byte SpeedLimit { get => _SpeedLimit;  set {
                if (_SpeedLimit != value) {
                    _SpeedLimit = value;
                    OnPropertyChanged("SpeedLimit");
                }
            }
        }
        public YesNoUnc SpdLmtPosted { get => _SpdLmtPosted; set {
                if (_SpdLmtPosted != value) {
                    _SpdLmtPosted = value;
                    OnPropertyChanged("SpdLmtPosted");
                }
            }
        }
        /// <summary>
        /// Lazy fallback to TrafficControl ID 99, the ID Load also uses for an unparseable
        /// TrfCtrlDev column.
        /// </summary>
        public TrafficControlLookupValue TrfCtrlDev { get {
                if (_TrfCtrlDev == null) {
                    _TrfCtrlDev = Lookups.TrafficControl.GetByID(99);
                }
                return _TrfCtrlDev;
            }
            set {
                if (_TrfCtrlDev != value) {
                    _TrfCtrlDev = value;
                    OnPropertyChanged("TrfCtrlDev");
                }
            }
        }
        public Lighting Lighting { get => _Lighting; set {
                if (_Lighting != value) {
                    _Lighting = value;
                    OnPropertyChanged("Lighting");
                }
            }
        }
        public SurfCond SurfCond { get => _SurfCond; set {
                if (_SurfCond != value) {
                    _SurfCond = value;
                    OnPropertyChanged("SurfCond");
                }
            }
        }

        public int UD10 { get => _UD10;  }
        public Weather Weather { get => _Weather; set {
                if (_Weather != value) {
                    _Weather = value;
                    OnPropertyChanged("Weather");
                }
            }
        }
        public CrashWeekday WeekDay { get => _WeekDay;  }
        /// <summary>
        /// Loaded from the column named WhereOnRd by a direct byte cast, so any byte is accepted
        /// even if WhereOnRd defines no member for it.
        /// </summary>
        public WhereOnRd WhereOnRoad { get =>_WhereOnRoad;  set {
                if (_WhereOnRoad != value) {
                    _WhereOnRoad = value;
                    OnPropertyChanged("WhereOnRoad");
                }
            }
        }
        public YoungDriver YoungDriver { get => _YoungDriver; }
        public Trunkline Trunkline { get => _Trunkline; set {
                if (_Trunkline != value) {
                    _Trunkline = value;
                    OnPropertyChanged("Trunkline");
                }
            } }
        public YesNo9 Drinking { get => _Drinking; }
        public YesNo9 Drugs { get => _Drugs; }
        /// <summary>
        /// The settable involvement flags are false when their column is null, and setting any of
        /// them calls OnPropertyChanged with its own name.
        /// </summary>
        public bool TruckBus { get => _TruckBus; set {
                if (_TruckBus != value) {
                    _TruckBus = value;
                    OnPropertyChanged("TruckBus");
                }
            } }
        public bool Snwmobile { get => _Snwmobile; set {
                if (_Snwmobile != value) {
                    _Snwmobile = value;
                    OnPropertyChanged("Snwmobile");
                }
            } }
        public bool EmergVeh { get => _EmergVeh; set {
                if (_EmergVeh != value) {
                    _EmergVeh = value;
                    OnPropertyChanged("EmergVeh");
                }
            } }
        public bool OffRdVeh { get => _OffRdVeh; set {
                if (_OffRdVeh != value) {
                    _OffRdVeh = value;
                    OnPropertyChanged("OffRdVeh");
                }
            } }
        public bool Pedstrian { get => _Pedstrian; set {
                if (_Pedstrian != value) {
                    _Pedstrian = value;
                    OnPropertyChanged("Pedstrian");
                }
            } }
        public bool Bicycle { get => _Bicycle; set {
                if (_Bicycle != value) {
                    _Bicycle = value;
                    OnPropertyChanged("Bicycle");
                }
            } }
        public bool FarmEquip { get => _FarmEquip; set {
                if (_FarmEquip != value) {
                    _FarmEquip = value;
                    OnPropertyChanged("FarmEquip");
                }
            } }
        /// <summary>
        /// Falls back to ID 0 rather than 99. Load also ends with 0 when the Animal column does not
        /// parse, because byte.TryParse writes 0 on failure.
        /// </summary>
        public AnimalInvolvedLookupValue Animal { get {
                if (_Animal == null) {
                        _Animal = Lookups.AnimalInvolved.GetByID(0);
                    }
                    return _Animal;
            }
            set {
                    if (_Animal != value) {
                        _Animal = value;
                        OnPropertyChanged("Animal");
                    }
                } }
        public bool SchoolBus { get => _SchoolBus; set {
                if (_SchoolBus != value) {
                    _SchoolBus = value;
                    OnPropertyChanged("SchoolBus");
                }
            }
        }
        public bool MotorCycl { get => _MotorCycl; set {
                if (_MotorCycl != value) {
                    _MotorCycl = value;
                    OnPropertyChanged("MotorCycl");
                }
            } }
        public bool Train { get => _Train; set {
                if (_Train != value) {
                    _Train = value;
                    OnPropertyChanged("Train");
                }
            } }
        /// <summary>
        /// Read-only flags, which Load sets to false when the column is null.
        /// </summary>
        public bool HitAndRun { get => _HitAndRun; }
        public bool FleeSit { get => _FleeSit;  }
        public string D1Sex { get => _D1Sex;  }
        public Int16 D1Age { get => _D1Age; }
        public HazAct D1HazActn { get => _D1HazActn; }
        /// <summary>
        /// Returns the loaded field directly, without the lazy fallback that D2Intent and D3Intent
        /// apply.
        /// </summary>
        public DriverIntentLookupValue D1Intent { get => _D1Intent; }
        public DriverCondition D1Conditn { get => _D1Conditn; }
        public DriverCondition D1Conditn2 { get => _D1Conditn2; }
        /// <summary>
        /// Lazy fallback to DriverDistractedBy ID 99. Load fills this field from the D1DistractedBy
        /// column.
        /// </summary>
        public DriverDistractedByLookupValue D1Distracted { get {
                if (_D1Distracted == null) {
                    _D1Distracted = Lookups.DriverDistractedBy.GetByID(99);
                }
                return _D1Distracted;
            }
        }
        public YesNo9 D1Drinking { get => _D1Drinking; }
        public YesNo9 D1Drug { get => _D1Drug; }
        public DriverInjury D1Injuries { get => _D1Injuries; }
        /// <summary>
        /// Exposes _V1AutoSys under a longer name. The Level and Engaged properties below do the
        /// same for their own fields.
        /// </summary>
        public YesNo9 V1AutoSystem { get => _V1AutoSys;  }
        /// <summary>
        /// Level and Engaged both draw from the AutoSystem lookup and both fall back to ID 99.
        /// </summary>
        public AutoSystemLookupValue V1AutoSystemLevel { get {
                if (_V1AutoSysLevel == null) {
                    _V1AutoSysLevel = Lookups.AutoSystem.GetByID(99);
                }
                return _V1AutoSysLevel;
            } }
        public AutoSystemLookupValue V1AutoSystemEngaged { get {
                if (_V1AutoSysEngaged == null) {
                    _V1AutoSysEngaged = Lookups.AutoSystem.GetByID(99);
                }
                return _V1AutoSysEngaged;
            }
        }
        public VehImpact V1WstImpPt { get => _V1WstImpPt; }
        /// <summary>
        /// Settable with change notification, unlike every other D1 and V1 property, which are
        /// read-only.
        /// </summary>
        public VehDirection V1Directn { get => _V1Directn; set {
                if (_V1Directn != value) {
                    _V1Directn = value;
                    OnPropertyChanged("V1Directn");
                }
            }
        }
        public bool D1Violator { get => _D1Violator;  }
        public VehicleDefectLookupValue V1Defect { get {
                if (_V1Defect == null) {
                    _V1Defect = Lookups.VehicleDefect.GetByID(99);
                }
                return _V1Defect;
            }
        }
        public VehicleDamageLookupValue V1Damage { get {
                if (_V1Damage == null) {
                    _V1Damage = Lookups.VehicleDamage.GetByID(99);
                }
                return _V1Damage;
            }
        }
        /// <summary>
        /// Load calls this getter, and the other three HarmEvt getters, when it resolves
        /// V1MostHarm, so the lazy fallback also covers that step.
        /// </summary>
        public VehicleHarmfulEventsLookupValue V1HarmEvt1 { get {
                if (_V1HarmEvt1 == null) {
                    _V1HarmEvt1 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V1HarmEvt1;
            }
        }
        public VehicleHarmfulEventsLookupValue V1HarmEvt2 { get {
                if (_V1HarmEvt2 == null) {
                    _V1HarmEvt2 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V1HarmEvt2;
            }
        }
        public VehicleHarmfulEventsLookupValue V1HarmEvt3 { get {
                if (_V1HarmEvt3 == null) {
                    _V1HarmEvt3 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V1HarmEvt3;
            }
        }
        public VehicleHarmfulEventsLookupValue V1HarmEvt4 { get {
                if (_V1HarmEvt4 == null) {
                    _V1HarmEvt4 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V1HarmEvt4;
            }
        }
        /// <summary>
        /// Read-only with no fallback. Load's switch assigns it in every case, either to one of the
        /// four harmful events or to ID 99.
        /// </summary>
        public VehicleHarmfulEventsLookupValue V1MostHarm { get => _V1MostHarm;  }
        public VehSpecial V1SpecCat { get => _V1SpecCat; }
        public Trailer V1Trailer { get => _V1Trailer;  }
        /// <summary>
        /// GVWR falls back to ID 9, while config and body below fall back to 99.
        /// </summary>
        public TruckGVWRGCWRLookupValue V1TrGVWR { get {
                if (_V1TrGVWR == null) {
                    _V1TrGVWR = Lookups.TruckGVWRGCWR.GetByID(9);
                }
                return _V1TrGVWR;
            }
        }
        public TruckConfigLookupValue V1TrConfig { get {
                if (_V1TrConfig == null) {
                    _V1TrConfig = Lookups.TruckConfig.GetByID(99);
                }
                return _V1TrConfig;
            }
        }
        public TruckBodyLookupValue V1TrBody { get {
                if (_V1TrBody == null) {
                    _V1TrBody = Lookups.TruckBody.GetByID(99);
                }
                return _V1TrBody;
            }
        }
        public bool V1TrHazMat { get => _V1TrHazMat;  }
        public bool V1TrSpill { get => _V1TrSpill; }
        public VehType V1Type { get => _V1Type;  }
        public VehUse V1Use { get => _V1Use; }
        public string D2Sex { get => _D2Sex;  }
        public Int16 D2Age {get =>_D2Age; }
        public HazAct D2HazActn { get => _D2HazActn; }
        /// <summary>
        /// D2Intent and D3Intent fall back to DriverIntent ID 99 when the field is null.
        /// </summary>
        public DriverIntentLookupValue D2Intent { get {
                if (_D2Intent == null) {
                    _D2Intent = Lookups.DriverIntent.GetByID(99);
                }
                return _D2Intent;
            }
        }
        public DriverCondition D2Conditn { get => _D2Conditn; }
        public DriverCondition D2Conditn2 { get => _D2Conditn2; }
        public DriverDistractedByLookupValue D2Distracted { get {
                if (_D2Distracted == null) {
                    _D2Distracted = Lookups.DriverDistractedBy.GetByID(99);
                }
                return _D2Distracted;
            }
        }
        public YesNo9 D2Drinking { get => _D2Drinking; }
        public YesNo9 D2Drug { get => _D2Drug; }
        public DriverInjury D2Injuries { get => _D2Injuries; }
        public YesNo9 V2AutoSystem { get => _V2AutoSys;  }
        public AutoSystemLookupValue V2AutoSystemLevel { get {
                if (_V2AutoSysLevel == null) {
                    _V2AutoSysLevel = Lookups.AutoSystem.GetByID(99);
                }
                return _V2AutoSysLevel;
            }
        }
        public AutoSystemLookupValue V2AutoSystemEngaged { get {
                if (_V2AutoSysEngaged == null) {
                    _V2AutoSysEngaged = Lookups.AutoSystem.GetByID(99);
                }
                return _V2AutoSysEngaged;
            }
        }
        public VehImpact V2WstImpPt { get => _V2WstImpPt; }
        public VehDirection V2Directn { get => _V2Directn; set {
                if (_V2Directn != value) {
                    _V2Directn = value;
                    OnPropertyChanged("V2Directn");
                }
            }
        }
        public bool D2Violator { get => _D2Violator;  }
        public VehicleDefectLookupValue V2Defect { get {
                if (_V2Defect == null) {
                    _V2Defect = Lookups.VehicleDefect.GetByID(99);
                }
                return _V2Defect;
            }
        }
        public VehicleDamageLookupValue V2Damage { get {
                if (_V2Damage == null) {
                    _V2Damage = Lookups.VehicleDamage.GetByID(99);
                }
                return _V2Damage;
            }
        }
        public VehicleHarmfulEventsLookupValue V2HarmEvt1 { get {
                if (_V2HarmEvt1 == null) {
                    _V2HarmEvt1 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V2HarmEvt1;
            }
        }
        public VehicleHarmfulEventsLookupValue V2HarmEvt2 { get {
                if (_V2HarmEvt2 == null) {
                    _V2HarmEvt2 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V2HarmEvt2;
            }
        }
        public VehicleHarmfulEventsLookupValue V2HarmEvt3 { get {
                if (_V2HarmEvt3 == null) {
                    _V2HarmEvt3 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V2HarmEvt3;
            }
        }
        public VehicleHarmfulEventsLookupValue V2HarmEvt4 { get {
                if (_V2HarmEvt4 == null) {
                    _V2HarmEvt4 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V2HarmEvt4;
            }
        }
        public VehicleHarmfulEventsLookupValue V2MostHarm { get => _V2MostHarm;  }
        public VehSpecial V2SpecCat { get => _V2SpecCat; }
        public Trailer V2Trailer { get => _V2Trailer; }
        public TruckGVWRGCWRLookupValue V2TrGVWR {get {
                if (_V2TrGVWR == null) {
                    _V2TrGVWR = Lookups.TruckGVWRGCWR.GetByID(9);
                }
                return _V2TrGVWR;
            }
        }
        public TruckConfigLookupValue V2TrConfig { get {
                if (_V2TrConfig == null) {
                    _V2TrConfig = Lookups.TruckConfig.GetByID(99);
                }
                return _V2TrConfig;
            }
        }
        public TruckBodyLookupValue V2TrBody {get {
                if (_V2TrBody == null) {
                    _V2TrBody = Lookups.TruckBody.GetByID(99);
                }
                return _V2TrBody;
            }
        }
        public bool V2TrHazMat { get => _V2TrHazMat; }
        public bool V2TrSpill { get => _V2TrSpill; }
        public VehType V2Type { get => _V2Type;  }
        public VehUse V2Use { get => _V2Use; }
        public string D3Sex { get => _D3Sex;  }
        public Int16 D3Age { get => _D3Age;  }
        public HazAct D3HazActn { get => _D3HazActn; }
        public DriverIntentLookupValue D3Intent { get {
                if (_D3Intent == null) {
                    _D3Intent = Lookups.DriverIntent.GetByID(99);
                }
                return _D3Intent;
            }
        }
        public DriverCondition D3Conditn { get => _D3Conditn; }
        public DriverCondition D3Conditn2 { get => _D3Conditn2; }
        public DriverDistractedByLookupValue D3Distracted {get {
                if (_D3Distracted == null) {
                    _D3Distracted = Lookups.DriverDistractedBy.GetByID(99);
                }
                return _D3Distracted;
            }
        }
        public YesNo9 D3Drinking { get => _D3Drinking;  }
        public YesNo9 D3Drug { get => _D3Drug;  }
        public DriverInjury D3Injuries { get => _D3Injuries;  }
        public YesNo9 V3AutoSystem { get => _V3AutoSys;  }
        public AutoSystemLookupValue V3AutoSystemLevel { get {
                if (_V3AutoSysLevel == null) {
                    _V3AutoSysLevel = Lookups.AutoSystem.GetByID(99);
                }
                return _V3AutoSysLevel;
            }
        }
        public AutoSystemLookupValue V3AutoSystemEngaged { get {
                if (_V3AutoSysEngaged == null) {
                    _V3AutoSysEngaged = Lookups.AutoSystem.GetByID(99);
                }
                return _V3AutoSysEngaged;
            }
        }
        public VehImpact V3WstImpPt { get => _V3WstImpPt; }
        public VehDirection V3Directn { get => _V3Directn; set {
                if (_V3Directn != value) {
                    _V3Directn = value;
                    OnPropertyChanged("V3Directn");
                }
            }
        }
        public bool D3Violator { get => _D3Violator;  }
        public VehicleDefectLookupValue V3Defect { get {
                if (_V3Defect == null) {
                    _V3Defect = Lookups.VehicleDefect.GetByID(99);
                }
                return _V3Defect;
            }
        }
        public VehicleDamageLookupValue V3Damage { get {
                if (_V3Damage == null) {
                    _V3Damage = Lookups.VehicleDamage.GetByID(99);
                }
                return _V3Damage;
            }
        }
        public VehicleHarmfulEventsLookupValue V3HarmEvt1 { get {
                if (_V3HarmEvt1 == null) {
                    _V3HarmEvt1 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V3HarmEvt1;
            }
        }
        public VehicleHarmfulEventsLookupValue V3HarmEvt2 { get {
                if (_V3HarmEvt2 == null) {
                    _V3HarmEvt2 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V3HarmEvt2;
            }
        }
        public VehicleHarmfulEventsLookupValue V3HarmEvt3 { get {
                if (_V3HarmEvt3 == null) {
                    _V3HarmEvt3 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V3HarmEvt3;
            }
        }
        public VehicleHarmfulEventsLookupValue V3HarmEvt4 { get {
                if (_V3HarmEvt4 == null) {
                    _V3HarmEvt4 = Lookups.VehicleHarmfulEvents.GetByID(99);
                }
                return _V3HarmEvt4;
            }
        }
        /// <summary>
        /// Same rule as V1MostHarm, driven by the V3MostHarm column.
        /// </summary>
        public VehicleHarmfulEventsLookupValue V3MostHarm { get => _V3MostHarm; }
        public VehSpecial V3SpecCat { get => _V3SpecCat;  }
        public Trailer V3Trailer { get => _V3Trailer;  }
        public TruckGVWRGCWRLookupValue V3TrGVWR { get {
                if (_V3TrGVWR == null) {
                    _V3TrGVWR = Lookups.TruckGVWRGCWR.GetByID(9);
                }
                return _V3TrGVWR;
            }
        }
        public TruckConfigLookupValue V3TrConfig { get {
                if (_V3TrConfig == null) {
                    _V3TrConfig = Lookups.TruckConfig.GetByID(99);
                }
                return _V3TrConfig;
            }
        }
        public TruckBodyLookupValue V3TrBody { get {
                if (_V3TrBody == null) {
                    _V3TrBody = Lookups.TruckBody.GetByID(99);
                }
                return _V3TrBody;
            }
        }
        public bool V3TrHazMat { get => _V3TrHazMat; }
        public bool V3TrSpill { get => _V3TrSpill;  }
        public VehType V3Type { get => _V3Type;  }
        public VehUse V3Use { get => _V3Use;  }
        /// <summary>
        /// Fills every backing field from the table that DAL.OMDAL.Crash.GetCrash returns for
        /// CrashID. Each column is handled in one of a few ways: a direct unbox-and-cast that
        /// throws on null or on an unexpected column type, a null check that maps empty text to 0,
        /// false or a fixed date, byte.TryParse with a default lookup ID, or byte.Parse followed by
        /// a range or Enum.IsDefined check. Order matters in one place: each vehicle's four harmful
        /// events must be assigned before its MostHarm switch reads them.
        /// </summary>
        private void Load(int CrashID) {
            // The table is disposed when the block ends, after every row has been copied. The
            // fields hold converted values, not references to the rows.
            using (var dt = DAL.OMDAL.Crash.GetCrash(CrashID)) {
                // Every row overwrites the same fields, so with several rows the last one wins.
                // With no rows nothing is assigned: numbers stay 0, flags stay false, strings stay
                // null, and the lookup getters fall back to their default IDs on first read.
                foreach (System.Data.DataRow dr in dt.Rows) {

                    // The column is unboxed as byte first and then widened to int. A single (int)
                    // cast would throw, because a boxed byte can only be unboxed to byte.
                    _CountyNo = Lookups.County.GetByID((int)(byte)dr["CountyNo"]);
                    // ToString turns a null column (DBNull) into an empty string, so these string
                    // fields are empty rather than null after a row is read.
                    _CityTwp = dr["CityTwp"].ToString();
                    _PRNo = (int)dr["PRNo"];
                    _PRName = dr["PRName"].ToString();
                    // The null test goes through ToString because DBNull.ToString returns an empty
                    // string. Only a non-empty value reaches the (int) unbox, which still requires
                    // the column to hold an int.
                    if (String.IsNullOrEmpty(dr["FWSegID"].ToString())) { _FWSegID = 0; }
                    else { _FWSegID = (int)dr["FWSegID"]; }
                    if (String.IsNullOrEmpty(dr["MP"].ToString())) { _MP = 0; }
                    else { _MP = (decimal)dr["MP"]; }
                    _Distance = dr["Distance"].ToString();
                    _Direction = dr["Direction"].ToString();
                    _ImageNumber = dr["ImageNumber"].ToString();
                    _IntName = dr["IntName"].ToString();
                    // The "Region" column fills OldRegion, while Region itself comes from the
                    // "JALLETECRegion" column below.
                    _OldRegion = (MDOTregion)(byte)dr["Region"];
                    _Region = (MDOTregion)(byte)dr["JALLETECRegion"];
                    if (String.IsNullOrEmpty(dr["CtrlSec"].ToString())) { _CtrlSec = 0; }
                    else { _CtrlSec = (int)dr["CtrlSec"]; }
                    if (String.IsNullOrEmpty(dr["CtrlMP"].ToString())) { _CtrlMP = 0; }
                    else { _CtrlMP = (decimal)dr["CtrlMP"]; }
                    // A null date becomes the fixed value parsed from the literal, using the
                    // current culture's parsing rules.
                    if (String.IsNullOrEmpty(dr["CrashDate"].ToString())) { _CrashDate = DateTime.Parse("1900/01/01 12:00:00 AM"); }
                    else { _CrashDate = (DateTime)dr["CrashDate"]; }
                    // Direct casts like this one accept any byte, so a stored number with no
                    // matching member still produces a CrashWeekday value. A null column throws
                    // InvalidCastException.
                    _WeekDay = (CrashWeekday)(byte)dr["WeekDay"];

                    // byte.TryParse sets tt to 0 on failure, so the explicit 99 is what turns
                    // empty, non-numeric or out-of-range text into the AreaCode default. For
                    // example, "3" gives ID 3, "" gives 99, and "300" overflows a byte and also
                    // gives 99.
                    byte tt; if (!byte.TryParse(dr["AreaCode"].ToSafeString(), out tt)) { tt = 99; }
                    _AreaCode = Lookups.AreaCode.GetByID(tt);
                    _AreaType = (AreaType)(byte)dr["AreaType"];
                    _RouteClass = (RouteClass)(byte)dr["RouteClass"];
                    _RouteNo = (Int16)dr["RouteNo"];
                    _Lat = dr["Lat"].ToSafeString();
                    _Lon = dr["Lon"].ToSafeString();
                    _CrashHour = (Hour)(byte)dr["CrashHour"];
                    _Trunkline = (Trunkline)(byte)dr["Trunkline"];
                    _ORI = dr["ORI"].ToString();

                    // No fallback is set after a failed parse here, and TryParse leaves tt at 0
                    // either way, so NFC ID 0 is used for empty or invalid text. The tt = 0
                    // assignment does not change that result.
                    tt = 0; byte.TryParse(dr["NFC"].ToSafeString(), out tt);
                    _NFC = VELVATEC.Roadsoft.Shared.SharedLookups.NFCLookup.GetByID(tt);

                    tt = 0; byte.TryParse(dr["RuralUrban"].ToSafeString(), out tt);
                    _RuralUrbanDesignation = VELVATEC.Roadsoft.Shared.SharedLookups.RuralUrbanDesignationLookup.GetByID(tt);
                    // UD10 is unboxed as int with no null check, so a null value here throws.
                    _UD10 = (int)dr["UD10"];
                    if (!byte.TryParse(dr["CrashType"].ToSafeString(), out tt)) { tt = 19; }
                    _CrashType = Lookups.CrashType.GetByID(tt);
                    _CrashSever = (Severity)(byte)dr["CrashSever"];

                    if (!byte.TryParse(dr["GretInjSev"].ToSafeString(), out tt)) { tt = 9; }
                    _GretInjSev = Lookups.GreatInjurySeverity.GetByID(tt);
                    // The counts from here on use the null-to-0 pattern and then unbox as byte, so
                    // a column that arrives as a wider integer type throws.
                    if (String.IsNullOrEmpty(dr["NoOfVeh"].ToString())) { _NoOfVeh = 0; }
                    else { _NoOfVeh = (byte)dr["NoOfVeh"]; }
                    if (String.IsNullOrEmpty(dr["NoOfNMVeh"].ToString())) { _NoOfNMVeh = 0; }
                    else { _NoOfNMVeh = (byte)dr["NoOfNMVeh"]; }
                    if (String.IsNullOrEmpty(dr["NoOfOccup"].ToString())) { _NoOfOccup = 0; }
                    else { _NoOfOccup = (byte)dr["NoOfOccup"]; }
                    if (String.IsNullOrEmpty(dr["NoInjured"].ToString())) { _NoInjured = 0; }
                    else { _NoInjured = (byte)dr["NoInjured"]; }
                    // Fatalities is filled from the NoOfFatals column, not from a column named
                    // after the field.
                    if (String.IsNullOrEmpty(dr["NoOfFatals"].ToString())) { _Fatalities = 0; }
                    else { _Fatalities = (byte)dr["NoOfFatals"]; }
                    if (String.IsNullOrEmpty(dr["NoOfFatalsRstrnt"].ToString())) { _NoOfFatalsRstrnt = 0; }
                    else { _NoOfFatalsRstrnt = (byte)dr["NoOfFatalsRstrnt"]; }
                    if (String.IsNullOrEmpty(dr["NoOfUnInj"].ToString())) { _NoOfUninj = 0; }
                    else { _NoOfUninj = (byte)dr["NoOfUninj"]; }
                    if (String.IsNullOrEmpty(dr["NoOfAInjur"].ToString())) { _NoOfAInjur = 0; }
                    else { _NoOfAInjur = (byte)dr["NoOfAInjur"]; }
                    if (String.IsNullOrEmpty(dr["NoOfAInjurRstrnt"].ToString())) { _NoOfAInjurRstrnt = 0; }
                    else { _NoOfAInjurRstrnt = (byte)dr["NoOfAInjurRstrnt"]; }
                    if (String.IsNullOrEmpty(dr["NoOfBInjur"].ToString())) { _NoOfBInjur = 0; }
                    else { _NoOfBInjur = (byte)dr["NoOfBInjur"]; }
                    if (String.IsNullOrEmpty(dr["NoOfBInjurRstrnt"].ToString())) { _NoOfBInjurRstrnt = 0; }
                    else { _NoOfBInjurRstrnt = (byte)dr["NoOfBInjurRstrnt"]; }
                    if (String.IsNullOrEmpty(dr["NoOfCInjur"].ToString())) { _NoOfCInjur = 0; }
                    else { _NoOfCInjur = (byte)dr["NoOfCInjur"]; }
                    if (String.IsNullOrEmpty(dr["NoOfCInjurRstrnt"].ToString())) { _NoOfCInjurRstrnt = 0; }
                    else { _NoOfCInjurRstrnt = (byte)dr["NoOfCInjurRstrnt"]; }
                    if (String.IsNullOrEmpty(dr["SerNum"].ToString())) { _SerNum = 0; }
                    else { _SerNum = (int)dr["SerNum"]; }
                    // Bool columns follow the same pattern: null maps to false, and anything else
                    // is unboxed as bool.
                    if (String.IsNullOrEmpty(dr["Bicycle"].ToString())) { _Bicycle = false; }
                    else { _Bicycle = (bool)dr["Bicycle"]; }

                    // As with NFC, an unparseable Animal value ends as ID 0.
                    tt = 0; byte.TryParse(dr["Animal"].ToSafeString(), out tt);
                    _Animal = Lookups.AnimalInvolved.GetByID(tt);
                    _Drinking = (YesNo9)(byte)dr["Drinking"];
                    _Drugs = (YesNo9)(byte)dr["Drugs"];
                    if (String.IsNullOrEmpty(dr["EmergVeh"].ToString())) { _EmergVeh = false; }
                    else { _EmergVeh = (bool)dr["EmergVeh"]; }
                    if (String.IsNullOrEmpty(dr["FarmEquip"].ToString())) { _FarmEquip = false; }
                    else { _FarmEquip = (bool)dr["FarmEquip"]; }
                    if (String.IsNullOrEmpty(dr["FleeSit"].ToString())) { _FleeSit = false; }
                    else { _FleeSit = (bool)dr["FleeSit"]; }
                    if (String.IsNullOrEmpty(dr["HitAndRun"].ToString())) { _HitAndRun = false; }
                    else { _HitAndRun = (bool)dr["HitAndRun"]; }
                    if (String.IsNullOrEmpty(dr["MotorCycl"].ToString())) { _MotorCycl = false; }
                    else { _MotorCycl = (bool)dr["MotorCycl"]; }
                    if (String.IsNullOrEmpty(dr["OffRdVeh"].ToString())) { _OffRdVeh = false; }
                    else { _OffRdVeh = (bool)dr["OffRdVeh"]; }
                    if (String.IsNullOrEmpty(dr["Pedstrian"].ToString())) { _Pedstrian = false; }
                    else { _Pedstrian = (bool)dr["Pedstrian"]; }
                    if (String.IsNullOrEmpty(dr["SchoolBus"].ToString())) { _SchoolBus = false; }
                    else { _SchoolBus = (bool)dr["SchoolBus"]; }
                    if (String.IsNullOrEmpty(dr["Snwmobile"].ToString())) { _Snwmobile = false; }
                    else { _Snwmobile = (bool)dr["Snwmobile"]; }
                    if (String.IsNullOrEmpty(dr["Train"].ToString())) { _Train = false; }
                    else { _Train = (bool)dr["Train"]; }
                    if (String.IsNullOrEmpty(dr["TruckBus"].ToString())) { _TruckBus = false; }
                    else { _TruckBus = (bool)dr["TruckBus"]; }
                    _PublicProp = (PropDamage)(byte)dr["PublicProp"];
                    // Starts from Uncoded so that a value outside the enum is never stored.
                    // byte.Parse throws FormatException on empty or non-numeric text and
                    // OverflowException above 255, so unlike the TryParse columns, such a value
                    // here fails the whole load.
                    Circumstance cc = Circumstance.Uncoded;
                    byte cn = byte.Parse(dr["CntrbCircumstance1"].ToSafeString());
                    // cn is a byte, so Enum.IsDefined works only if Circumstance's underlying type
                    // is byte and throws ArgumentException otherwise. For example, a stored number
                    // that is a defined member is stored as that member, while an undefined one
                    // such as 200 leaves Uncoded.
                    if (Enum.IsDefined(typeof(Circumstance), cn)) { cc = (Circumstance)cn; }
                    _CntrbCircumstance1 = cc;
                    // The reset to Uncoded before the second column is needed; without it, an
                    // undefined second value would inherit the first column's result.
                    cc = Circumstance.Uncoded;
                    cn = byte.Parse(dr["CntrbCircumstance2"].ToSafeString());
                    if (Enum.IsDefined(typeof(Circumstance), cn)) { cc = (Circumstance)cn; }
                    _CntrbCircumstance2 = cc;
                    _LaneDepart = (LaneDeparture)(byte)dr["LaneDepart"];
                    if (String.IsNullOrEmpty(dr["IntRelated"].ToString())) { _IntRelated = false; }
                    else { _IntRelated = (bool)dr["IntRelated"]; }
                    _YoungDriver = (YoungDriver)(byte)dr["YoungDriver"];
                    _AgingDriver = (AgingDriver)(byte)dr["AgingDriver"];
                    _SurfCond = (SurfCond)(byte)dr["SurfCond"];
                    _Weather = (Weather)(byte)dr["Weather"];
                    _Lighting = (Lighting)(byte)dr["Lighting"];

                    // Traffic control, work-zone activity and work-zone type all use the
                    // TryParse-with-99 pattern.
                    if (!byte.TryParse(dr["TrfCtrlDev"].ToSafeString(), out tt)) { tt = 99; }
                    _TrfCtrlDev = Lookups.TrafficControl.GetByID(tt);
                    _WhereOnRoad = (WhereOnRd)(byte)dr["WhereOnRd"];
                    _SpdLmtPosted = (YesNoUnc)(byte)dr["SpdLmtPosted"];
                    // SpeedLimit's null test uses ToSafeString instead of ToString. A non-empty
                    // value must be a boxed byte.
                    if (string.IsNullOrEmpty(dr["SpeedLimit"].ToSafeString())) { _SpeedLimit = 0; }
                    else { _SpeedLimit = (byte)dr["SpeedLimit"]; }

                    if (!byte.TryParse(dr["WorkZoneAct"].ToSafeString(), out tt)) { tt = 99; }
                    _WorkZoneAct = Lookups.WorkZoneAct.GetByID(tt);
                    // Same Parse-then-IsDefined rule as the circumstances: WorkZoneLoc must have
                    // byte as its underlying type, and an undefined number leaves Uncoded.
                    WorkZoneLoc wl = WorkZoneLoc.Uncoded;
                    byte wn = byte.Parse(dr["WorkZoneLoc"].ToSafeString());
                    if (Enum.IsDefined(typeof(WorkZoneLoc), wn)) { wl = (WorkZoneLoc)wn; }
                    _WorkZoneLoc = wl;

                    if (!byte.TryParse(dr["WorkZoneTyp"].ToSafeString(), out tt)) { tt = 99; }
                    _WorkZoneType = Lookups.WorkZoneType.GetByID(tt);
                    // Cast directly to the shared YesNo99 type, so a null column throws.
                    _WorkZoneWrkrsPrsnt = (DALRINOR.Roadsoft.Shared.PCL.YesNo99)(byte)dr["WorkZoneWrkrsPrsnt"];
                    // Driver ages are Int16 and become 0 when null, so 0 stands for both a missing
                    // age and a recorded zero.
                    if (String.IsNullOrEmpty(dr["D1Age"].ToString())) { _D1Age = 0; }
                    else { _D1Age = (Int16)dr["D1Age"]; }
                    _D1Sex = dr["D1Sex"].ToString();
                    _D1Drinking = (YesNo9)(byte)dr["D1Drinking"];
                    _D1Drug = (YesNo9)(byte)dr["D1Drug"];
                    _D1Conditn = (DriverCondition)(byte)dr["D1Conditn"];
                    _D1Conditn2 = (DriverCondition)(byte)dr["D1Conditn2"];

                    // The source column is D1DistractedBy, while the field is _D1Distracted.
                    // Unparseable text gives ID 99.
                    if (!byte.TryParse(dr["D1DistractedBy"].ToSafeString(), out tt)) { tt = 99; }
                    _D1Distracted = Lookups.DriverDistractedBy.GetByID(tt);
                    _D1Injuries = (DriverInjury)(byte)dr["D1Injuries"];

                    // D1Intent uses ID 99 when the column does not parse. The D1Intent property
                    // adds no further fallback.
                    if (!byte.TryParse(dr["D1Intent"].ToSafeString(), out tt)) { tt = 99; }
                    _D1Intent = Lookups.DriverIntent.GetByID(tt);
                    _D1HazActn = (HazAct)(byte)dr["D1HazActn"];
                    // The second and third driver blocks repeat the first driver's steps on the D2
                    // and D3 columns.
                    if (String.IsNullOrEmpty(dr["D2Age"].ToString())) { _D2Age = 0; }
                    else { _D2Age = (Int16)dr["D2Age"]; }
                    _D2Sex = dr["D2Sex"].ToString();
                    _D2Drinking = (YesNo9)(byte)dr["D2Drinking"];
                    _D2Drug = (YesNo9)(byte)dr["D2Drug"];
                    _D2Conditn = (DriverCondition)(byte)dr["D2Conditn"];
                    _D2Conditn2 = (DriverCondition)(byte)dr["D2Conditn2"];

                    if (!byte.TryParse(dr["D2DistractedBy"].ToSafeString(), out tt)) { tt = 99; }
                    _D2Distracted = Lookups.DriverDistractedBy.GetByID(tt);
                    _D2Injuries = (DriverInjury)(byte)dr["D2Injuries"];

                    if (!byte.TryParse(dr["D2Intent"].ToSafeString(), out tt)) { tt = 99; }
                    _D2Intent = Lookups.DriverIntent.GetByID(tt);
                    _D2HazActn = (HazAct)(byte)dr["D2HazActn"];
                    if (String.IsNullOrEmpty(dr["D3Age"].ToString())) { _D3Age = 0; }
                    else { _D3Age = (Int16)dr["D3Age"]; }
                    _D3Sex = dr["D3Sex"].ToString();
                    _D3Drinking = (YesNo9)(byte)dr["D3Drinking"];
                    _D3Drug = (YesNo9)(byte)dr["D3Drug"];
                    _D3Conditn = (DriverCondition)(byte)dr["D3Conditn"];
                    _D3Conditn2 = (DriverCondition)(byte)dr["D3Conditn2"];

                    if (!byte.TryParse(dr["D3DistractedBy"].ToSafeString(), out tt)) { tt = 99; }
                    _D3Distracted = Lookups.DriverDistractedBy.GetByID(tt);
                    _D3Injuries = (DriverInjury)(byte)dr["D3Injuries"];

                    if (!byte.TryParse(dr["D3Intent"].ToSafeString(), out tt)) { tt = 99; }
                    _D3Intent = Lookups.DriverIntent.GetByID(tt);
                    _D3HazActn = (HazAct)(byte)dr["D3HazActn"];
                    // In the first vehicle block, impact point, type, special category, trailer
                    // and use are direct byte casts, while direction goes through Enum.TryParse.
                    _V1WstImpPt = (VehImpact)(byte)dr["V1WstImpPt"];
                    // vd is reused for all three vehicles. Enum.TryParse always assigns its out
                    // argument, so no value carries over from one vehicle to the next.
                    VehDirection vd;
                    // Enum.TryParse accepts a member name (case-sensitive) or a numeric string,
                    // and the number need not be a defined member. On failure it returns false and
                    // sets vd to the enum's zero value; the returned bool is ignored. For example,
                    // "2" gives (VehDirection)2, while an empty string gives (VehDirection)0.
                    Enum.TryParse(dr["V1Directn"].ToString(), out vd);
                    _V1Directn = vd;
                    _V1Type = (VehType)(byte)dr["V1Type"];
                    _V1SpecCat = (VehSpecial)(byte)dr["V1SpecCat"];
                    _V1Trailer = (Trailer)(byte)dr["V1Trailer"];
                    _V1Use = (VehUse)(byte)dr["V1Use"];

                    // Defect and damage lookups fall back to ID 99.
                    if (!byte.TryParse(dr["V1Defect"].ToSafeString(), out tt)) { tt = 99; }
                    _V1Defect = Lookups.VehicleDefect.GetByID(tt);

                    if (!byte.TryParse(dr["V1Damage"].ToSafeString(), out tt)) { tt = 99; }
                    _V1Damage = Lookups.VehicleDamage.GetByID(tt);

                    // All four harmful events use the TryParse-with-99 pattern and must be
                    // assigned before the MostHarm switch below.
                    if (!byte.TryParse(dr["V1HarmEvt1"].ToSafeString(), out tt)) { tt = 99; }
                    _V1HarmEvt1 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V1HarmEvt2"].ToSafeString(), out tt)) { tt = 99; }
                    _V1HarmEvt2 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V1HarmEvt3"].ToSafeString(), out tt)) { tt = 99; }
                    _V1HarmEvt3 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V1HarmEvt4"].ToSafeString(), out tt)) { tt = 99; }
                    _V1HarmEvt4 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    // This column holds a position from 1 to 4, not a lookup ID. byte.Parse throws
                    // on empty or non-numeric text instead of falling back.
                    tt = byte.Parse(dr["V1MostHarm"].ToSafeString());
                    switch (tt) {
                        // The cases read through the V1HarmEvtN getters, which return the field
                        // just loaded or, if that is null, a cached ID 99 entry. For example, a
                        // stored 3 makes _V1MostHarm equal to V1HarmEvt3.
                        case 1:
                            _V1MostHarm = V1HarmEvt1;
                            break;
                        case 2:
                            _V1MostHarm = V1HarmEvt2;
                            break;
                        case 3:
                            _V1MostHarm = V1HarmEvt3;
                            break;
                        case 4:
                            _V1MostHarm = V1HarmEvt4;
                            break;
                        // Any other position, including 0, gets lookup ID 99 fetched directly
                        // rather than one of the four events.
                        default:
                            _V1MostHarm = Lookups.VehicleHarmfulEvents.GetByID(99);
                            break;
                    }
                    if (String.IsNullOrEmpty(dr["D1Violator"].ToString())) { _D1Violator = false; }
                    else { _D1Violator = (bool)dr["D1Violator"]; }

                    // GVWR falls back to 9, and config and body to 99, matching their getters.
                    if (!byte.TryParse(dr["V1TrGVWR"].ToSafeString(), out tt)) { tt = 9; }
                    _V1TrGVWR = Lookups.TruckGVWRGCWR.GetByID(tt);

                    if (!byte.TryParse(dr["V1TrConfig"].ToSafeString(), out tt)) { tt = 99; }
                    _V1TrConfig = Lookups.TruckConfig.GetByID(tt);

                    if (!byte.TryParse(dr["V1TrBody"].ToSafeString(), out tt)) { tt = 99; }
                    _V1TrBody = Lookups.TruckBody.GetByID(tt);
                    // bool.TryParse succeeds only for the text "True" or "False" in any letter
                    // case; anything else, including "1" or "0", leaves tb false. The reset to
                    // false before each call does not change the outcome, because TryParse writes
                    // false on failure.
                    bool tb = false;
                    bool.TryParse(dr["V1TrHazMat"].ToSafeString(), out tb);
                    _V1TrHazMat = tb;
                    tb = false;
                    bool.TryParse(dr["V1TrSpill"].ToSafeString(), out tb);
                    _V1TrSpill = tb;

                    // The automation flag falls back to 9 and is cast to YesNo9 without checking
                    // that the byte is defined. Level and engaged then come from the AutoSystem
                    // lookup with fallback 99.
                    if (!byte.TryParse(dr["V1AutoSys"].ToSafeString(), out tt)) { tt = 9; }
                    _V1AutoSys = (YesNo9)tt;

                    if (!byte.TryParse(dr["V1AutoSysLevel"].ToSafeString(), out tt)) { tt = 99; }
                    _V1AutoSysLevel = Lookups.AutoSystem.GetByID(tt);

                    if (!byte.TryParse(dr["V1AutoSysEngaged"].ToSafeString(), out tt)) { tt = 99; }
                    _V1AutoSysEngaged = Lookups.AutoSystem.GetByID(tt);
                    // The second vehicle block repeats the first vehicle's steps on the V2
                    // columns.
                    _V2WstImpPt = (VehImpact)(byte)dr["V2WstImpPt"];
                    Enum.TryParse(dr["V2Directn"].ToString(), out vd);
                    _V2Directn = vd;
                    _V2Type = (VehType)(byte)dr["V2Type"];
                    _V2SpecCat = (VehSpecial)(byte)dr["V2SpecCat"];
                    _V2Trailer = (Trailer)(byte)dr["V2Trailer"];
                    _V2Use = (VehUse)(byte)dr["V2Use"];

                    if (!byte.TryParse(dr["V2Defect"].ToSafeString(), out tt)) { tt = 99; }
                    _V2Defect = Lookups.VehicleDefect.GetByID(tt);

                    if (!byte.TryParse(dr["V2Damage"].ToSafeString(), out tt)) { tt = 99; }
                    _V2Damage = Lookups.VehicleDamage.GetByID(tt);

                    if (!byte.TryParse(dr["V2HarmEvt1"].ToSafeString(), out tt)) { tt = 99; }
                    _V2HarmEvt1 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V2HarmEvt2"].ToSafeString(), out tt)) { tt = 99; }
                    _V2HarmEvt2 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V2HarmEvt3"].ToSafeString(), out tt)) { tt = 99; }
                    _V2HarmEvt3 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V2HarmEvt4"].ToSafeString(), out tt)) { tt = 99; }
                    _V2HarmEvt4 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    // Same position rule as V1MostHarm: 1 to 4 select V2HarmEvt1 to V2HarmEvt4,
                    // and other values give ID 99.
                    tt = byte.Parse(dr["V2MostHarm"].ToSafeString());
                    switch (tt) {
                        case 1:
                            _V2MostHarm = V2HarmEvt1;
                            break;
                        case 2:
                            _V2MostHarm = V2HarmEvt2;
                            break;
                        case 3:
                            _V2MostHarm = V2HarmEvt3;
                            break;
                        case 4:
                            _V2MostHarm = V2HarmEvt4;
                            break;
                        default:
                            _V2MostHarm = Lookups.VehicleHarmfulEvents.GetByID(99);
                            break;
                    }
                    if (String.IsNullOrEmpty(dr["D2Violator"].ToString())) { _D2Violator = false; }
                    else { _D2Violator = (bool)dr["D2Violator"]; }

                    if (!byte.TryParse(dr["V2TrGVWR"].ToSafeString(), out tt)) { tt = 9; }
                    _V2TrGVWR = Lookups.TruckGVWRGCWR.GetByID(tt);

                    if (!byte.TryParse(dr["V2TrConfig"].ToSafeString(), out tt)) { tt = 99; }
                    _V2TrConfig = Lookups.TruckConfig.GetByID(tt);

                    if (!byte.TryParse(dr["V2TrBody"].ToSafeString(), out tt)) { tt = 99; }
                    _V2TrBody = Lookups.TruckBody.GetByID(tt);
                    tb = false;
                    bool.TryParse(dr["V2TrHazMat"].ToSafeString(), out tb);
                    _V2TrHazMat = tb;
                    tb = false;
                    bool.TryParse(dr["V2TrSpill"].ToSafeString(), out tb);
                    _V2TrSpill = tb;

                    if (!byte.TryParse(dr["V2AutoSys"].ToSafeString(), out tt)) { tt = 9; }
                    _V2AutoSys = (YesNo9)tt;

                    if (!byte.TryParse(dr["V2AutoSysLevel"].ToSafeString(), out tt)) { tt = 99; }
                    _V2AutoSysLevel = Lookups.AutoSystem.GetByID(tt);

                    if (!byte.TryParse(dr["V2AutoSysEngaged"].ToSafeString(), out tt)) { tt = 99; }
                    _V2AutoSysEngaged = Lookups.AutoSystem.GetByID(tt);
                    // The third vehicle block has the same shape as the first.
                    _V3WstImpPt = (VehImpact)(byte)dr["V3WstImpPt"];
                    Enum.TryParse(dr["V3Directn"].ToString(), out vd);
                    _V3Directn = vd;
                    _V3Type = (VehType)(byte)dr["V3Type"];
                    _V3SpecCat = (VehSpecial)(byte)dr["V3SpecCat"];
                    _V3Trailer = (Trailer)(byte)dr["V3Trailer"];
                    _V3Use = (VehUse)(byte)dr["V3Use"];

                    if (!byte.TryParse(dr["V3Defect"].ToSafeString(), out tt)) { tt = 99; }
                    _V3Defect = Lookups.VehicleDefect.GetByID(tt);

                    if (!byte.TryParse(dr["V3Damage"].ToSafeString(), out tt)) { tt = 99; }
                    _V3Damage = Lookups.VehicleDamage.GetByID(tt);

                    if (!byte.TryParse(dr["V3HarmEvt1"].ToSafeString(), out tt)) { tt = 99; }
                    _V3HarmEvt1 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V3HarmEvt2"].ToSafeString(), out tt)) { tt = 99; }
                    _V3HarmEvt2 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V3HarmEvt3"].ToSafeString(), out tt)) { tt = 99; }
                    _V3HarmEvt3 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    if (!byte.TryParse(dr["V3HarmEvt4"].ToSafeString(), out tt)) { tt = 99; }
                    _V3HarmEvt4 = Lookups.VehicleHarmfulEvents.GetByID(tt);

                    // Same position rule for the third vehicle.
                    tt = byte.Parse(dr["V3MostHarm"].ToSafeString());
                    switch (tt) {
                        case 1:
                            _V3MostHarm = V3HarmEvt1;
                            break;
                        case 2:
                            _V3MostHarm = V3HarmEvt2;
                            break;
                        case 3:
                            _V3MostHarm = V3HarmEvt3;
                            break;
                        case 4:
                            _V3MostHarm = V3HarmEvt4;
                            break;
                        default:
                            _V3MostHarm = Lookups.VehicleHarmfulEvents.GetByID(99);
                            break;
                    }
                    if (String.IsNullOrEmpty(dr["D3Violator"].ToString())) { _D3Violator = false; }
                    else { _D3Violator = (bool)dr["D3Violator"]; }

                    if (!byte.TryParse(dr["V3TrGVWR"].ToSafeString(), out tt)) { tt = 9; }
                    _V3TrGVWR = Lookups.TruckGVWRGCWR.GetByID(tt);

                    if (!byte.TryParse(dr["V3TrConfig"].ToSafeString(), out tt)) { tt = 99; }
                    _V3TrConfig = Lookups.TruckConfig.GetByID(tt);

                    if (!byte.TryParse(dr["V3TrBody"].ToSafeString(), out tt)) { tt = 99; }
                    _V3TrBody = Lookups.TruckBody.GetByID(tt);
                    tb = false;
                    bool.TryParse(dr["V3TrHazMat"].ToSafeString(), out tb);
                    _V3TrHazMat = tb;
                    tb = false;
                    bool.TryParse(dr["V3TrSpill"].ToSafeString(), out tb);
                    _V3TrSpill = tb;

                    if (!byte.TryParse(dr["V3AutoSys"].ToSafeString(), out tt)) { tt = 9; }
                    _V3AutoSys = (YesNo9)tt;

                    if (!byte.TryParse(dr["V3AutoSysLevel"].ToSafeString(), out tt)) { tt = 99; }
                    _V3AutoSysLevel = Lookups.AutoSystem.GetByID(tt);

                    if (!byte.TryParse(dr["V3AutoSysEngaged"].ToSafeString(), out tt)) { tt = 99; }
                    _V3AutoSysEngaged = Lookups.AutoSystem.GetByID(tt);
                }
            }
        }
        /// <summary>
        /// Hands this object, with its current property values, to DAL.OMDAL.Crash.Save.
        /// </summary>
        private void Save() {
            DAL.OMDAL.Crash.Save(this);
        }
    }
}
