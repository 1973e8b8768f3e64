/*
 * Holds one shared, lazily created instance of each crash lookup list in a private static field
 * and hands it out through a matching static property. The first read of a property constructs
 * that lookup and stores it, and later reads return the stored object. Every caller therefore
 * works on the same list, including the list-box editors that call Refresh, ToArray and IndexOf on
 * it. Nothing in this class clears a field, so an instance lasts as long as the process.
 */
using static VELVATEC.Roadsoft.Crash.OM.DAL;

namespace VELVATEC.Roadsoft.Crash.OM {
  public static class Lookups
  {
    /// <summary>
    /// Each backing field stays null until its property is first read, and it is assigned only
    /// inside that getter.
    /// </summary>
    private static AnimalInvolvedLookup _AnimalInvolved;
    private static AreaCodeLookup _AreaCode;
    private static AutoSystemLookup _AutoSystem;
    private static CountyLookup _County;
    private static CrashTypeLookup _CrashType;
    private static DriverDistractedByLookup _DriverDistractedBy;
    private static DriverIntentLookup _DriverIntent;
    private static GreatInjurySeverityLookup _GreatInjurySeverity;
    private static TrafficControlLookup _TrafficControl;
    private static TruckBodyLookup _TruckBody;
    private static TruckConfigLookup _TruckConfig;
    private static TruckGVWRGCWRLookup _TruckGVWRGCWR;
    private static VehicleDamageLookup _VehicleDamage;
    private static VehicleDefectLookup _VehicleDefect;
    private static VehicleHarmfulEventsLookup _VehicleHarmfulEvents;
    private static WorkZoneActLookup _WorkZoneAct;
    private static WorkZoneTypeLookup _WorkZoneType;
    /// <summary>
    /// AnimalInvolvedLookupListBoxEditor fills its drop-down from this instance and calls IndexOf
    /// on it, so a Refresh here changes what that editor shows and selects.
    /// </summary>
    public static AnimalInvolvedLookup AnimalInvolved {
      get {
        if ( _AnimalInvolved == null ) _AnimalInvolved = new AnimalInvolvedLookup();
        return _AnimalInvolved;
      }
    }
    /// <summary>
    /// AreaCodeLookupListBoxEditor calls Refresh on this object when its static ItemsUpdated flag
    /// is set. Because the object is shared, the reloaded contents reach every other holder as
    /// well.
    /// </summary>
    public static AreaCodeLookup AreaCode {
      get {
        if ( _AreaCode == null ) _AreaCode = new AreaCodeLookup();
        return _AreaCode;
      }
    }
    public static AutoSystemLookup AutoSystem {
      get {
        if ( _AutoSystem == null ) _AutoSystem = new AutoSystemLookup();
        return _AutoSystem;
      }
    }
    /// <summary>
    /// Read by CountyLookupListBoxEditor for its items, item count and selection index.
    /// </summary>
    public static CountyLookup County {
      get {
        if ( _County == null ) _County = new CountyLookup();
        return _County;
      }
    }
    public static CrashTypeLookup CrashType {
      get {
        if ( _CrashType == null ) _CrashType = new CrashTypeLookup();
        return _CrashType;
      }
    }
    public static DriverDistractedByLookup DriverDistractedBy {
      get {
        if ( _DriverDistractedBy == null ) _DriverDistractedBy = new DriverDistractedByLookup();
        return _DriverDistractedBy;
      }
    }
    public static DriverIntentLookup DriverIntent {
      get {
        if ( _DriverIntent == null ) _DriverIntent = new DriverIntentLookup();
        return _DriverIntent;
      }
    }
    /// <summary>
    /// Read by GreatInjurySeverityLookupListBoxEditor for its items, item count and selection
    /// index.
    /// </summary>
    public static GreatInjurySeverityLookup GreatInjurySeverity {
      get {
        if ( _GreatInjurySeverity == null ) _GreatInjurySeverity = new GreatInjurySeverityLookup();
        return _GreatInjurySeverity;
      }
    }
    /// <summary>
    /// Read by TrafficControlLookupListBoxEditor for its items, item count and selection index.
    /// </summary>
    public static TrafficControlLookup TrafficControl {
      get {
        if ( _TrafficControl == null ) _TrafficControl = new TrafficControlLookup();
        return _TrafficControl;
      }
    }
    public static TruckBodyLookup TruckBody {
      get {
        if ( _TruckBody == null ) _TruckBody = new TruckBodyLookup();
        return _TruckBody;
      }
    }
    public static TruckConfigLookup TruckConfig {
      get {
        if ( _TruckConfig == null ) _TruckConfig = new TruckConfigLookup();
        return _TruckConfig;
      }
    }
    public static TruckGVWRGCWRLookup TruckGVWRGCWR {
      get {
        if ( _TruckGVWRGCWR == null ) _TruckGVWRGCWR = new TruckGVWRGCWRLookup();
        return _TruckGVWRGCWR;
      }
    }
    public static VehicleDamageLookup VehicleDamage {
      get {
        if ( _VehicleDamage == null ) _VehicleDamage = new VehicleDamageLookup();
        return _VehicleDamage;
      }
    }
    public static VehicleDefectLookup VehicleDefect {
      get {
        if ( _VehicleDefect == null ) _VehicleDefect = new VehicleDefectLookup();
        return _VehicleDefect;
      }
    }
    public static VehicleHarmfulEventsLookup VehicleHarmfulEvents {
      get {
        if ( _VehicleHarmfulEvents == null ) _VehicleHarmfulEvents = new VehicleHarmfulEventsLookup();
        return _VehicleHarmfulEvents;
      }
    }
    public static WorkZoneActLookup WorkZoneAct {
      get {
        if ( _WorkZoneAct == null ) _WorkZoneAct = new WorkZoneActLookup();
        return _WorkZoneAct;
      }
    }
    /// <summary>
    /// Read by WorkZoneTypeLookupListBoxEditor for its items, item count and selection index.
    /// </summary>
    public static WorkZoneTypeLookup WorkZoneType {
      get {
        if ( _WorkZoneType == null ) _WorkZoneType = new WorkZoneTypeLookup();
        return _WorkZoneType;
      }
    }
  }
}
