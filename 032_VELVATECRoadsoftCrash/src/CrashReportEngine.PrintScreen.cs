/*
 * Builds the one-row data set that backs the crash print-screen report. The method defines a flat
 * table with columns for the crash itself and for up to three driver and vehicle pairs. It copies
 * values from the crash currently selected in the crash module manager into a single row. It then
 * stores the data set in the inherited ReportDataSet property for the report to read. Driver 2 and
 * driver 3 columns are filled only when the caller's flags ask for them. Nothing here loads a
 * crash, so a crash must already be selected before the call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using DALRINOR.Entity.Storage;
using DALRINOR.ExceptionHandling;

using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash {
  /// <summary>
  /// DataModel and Output Generation for Crash Report
  /// </summary>
  public partial class CrashReportEngine : ReportEngine {

    #region Public Methods

    /// <summary>
    /// Fills ReportDataSet from the selected crash and reports whether it now holds at least one
    /// row. The data comes from _CrashModuleManager.SelectedCrash, not from any lookup by ID.
    /// hasDriver2 controls the D2 and V2 columns. hasDriver3 is read only inside the hasDriver2
    /// branch, so passing (false, true) leaves the driver 3 columns empty as well. Each call
    /// replaces ReportDataSet with a new data set, so data from an earlier crash is not kept.
    /// </summary>
    public bool GeneratePrintScreenData(int crashID, bool hasDriver2, bool hasDriver3) {

      // A new data set is built on every call rather than reused, so no columns or rows from an
      // earlier call remain. The table is added before it has columns; the columns added later
      // still belong to that same table object.
      DataSet dataSet = new DataSet();
      DataTable table = new DataTable(); dataSet.Tables.Add(table);
      // Declared here, created only after the schema is complete. NewRow takes its layout from the
      // columns that exist at the moment it is called.
      DataRow row;

      // The name and type pairs give the schema in column order. The names must match the string
      // keys used in the assignments below exactly, because an unknown name in row["..."] throws
      // at run time, not at compile time. The declared types matter too. Assigning a value that
      // cannot be converted to a column's type throws an ArgumentException. The byte count
      // columns, for example, cannot hold a value above 255, so a count of 300 would fail. To add
      // a field, add both a pair here and an assignment below.
      foreach (KeyValuePair<string, System.Type> info in new KeyValuePair<string, Type>[] 
           {new KeyValuePair<string,Type>("RoadName",typeof(string)),
            new KeyValuePair<string,Type>("ID",typeof(int)),
            new KeyValuePair<string,Type>("PRNo",typeof(int)),
            new KeyValuePair<string,Type>("MP",typeof(decimal)),
            new KeyValuePair<string,Type>("IntName",typeof(string)),
            new KeyValuePair<string,Type>("Distance",typeof(string)),
            new KeyValuePair<string,Type>("Direction",typeof(string)),
            new KeyValuePair<string,Type>("CrashDate",typeof(DateTime)),
            new KeyValuePair<string,Type>("CrashType",typeof(string)),
            new KeyValuePair<string,Type>("Severity",typeof(string)),
            new KeyValuePair<string,Type>("GretSev",typeof(string)),
            new KeyValuePair<string,Type>("WkDay",typeof(string)),
            new KeyValuePair<string,Type>("CtrlMP",typeof(decimal)),
            new KeyValuePair<string,Type>("CtrlSec",typeof(int)),
            new KeyValuePair<string,Type>("RteCls",typeof(string)),
            new KeyValuePair<string,Type>("RouteNo",typeof(short)),
            new KeyValuePair<string,Type>("County",typeof(string)),
            new KeyValuePair<string,Type>("PRName",typeof(string)),
            new KeyValuePair<string,Type>("City",typeof(string)), 
            new KeyValuePair<string,Type>("Lat",typeof(string)),
            new KeyValuePair<string,Type>("Lon",typeof(string)),
            new KeyValuePair<string,Type>("Weather",typeof(string)),
            new KeyValuePair<string,Type>("Light",typeof(string)),
            new KeyValuePair<string,Type>("TrafCtlDev",typeof(string)),
            new KeyValuePair<string,Type>("OnRd",typeof(string)),
            new KeyValuePair<string,Type>("NFC",typeof(string)),
            new KeyValuePair<string,Type>("ORI",typeof(string)),
            new KeyValuePair<string,Type>("SerNum",typeof(int)),
            new KeyValuePair<string,Type>("UD10",typeof(int)),
            new KeyValuePair<string,Type>("PubProp",typeof(string)),
            new KeyValuePair<string,Type>("Circum1",typeof(string)),
            new KeyValuePair<string,Type>("Circum2",typeof(string)),
            new KeyValuePair<string,Type>("AreaType",typeof(string)),
            new KeyValuePair<string,Type>("AreaCode",typeof(string)),
            new KeyValuePair<string,Type>("ZoneAct",typeof(string)),
            new KeyValuePair<string,Type>("ZoneLoc",typeof(string)),
            new KeyValuePair<string,Type>("ZoneType",typeof(string)),
            new KeyValuePair<string,Type>("ZoneWrkr",typeof(string)),
            new KeyValuePair<string,Type>("Region",typeof(string)),
            new KeyValuePair<string,Type>("Hr",typeof(string)),
            new KeyValuePair<string,Type>("NoofFatals",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfFatalsRstrnt",typeof(byte)),            
            new KeyValuePair<string,Type>("NoofVeh",typeof(byte)),
            new KeyValuePair<string,Type>("NoofNMVeh",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfOccup",typeof(byte)),
            new KeyValuePair<string,Type>("NoInjured",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfUninj",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfAInjur",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfBInjur",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfCInjur",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfAInjurRstrnt",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfBInjurRstrnt",typeof(byte)),
            new KeyValuePair<string,Type>("NoOfCInjurRstrnt",typeof(byte)),
            new KeyValuePair<string,Type>("SurfCond",typeof(string)),
            new KeyValuePair<string,Type>("SpeedLimit",typeof(byte)),
            new KeyValuePair<string,Type>("SpdLimP",typeof(string)),
            new KeyValuePair<string,Type>("Drink",typeof(string)),
            new KeyValuePair<string,Type>("Drugs",typeof(string)),            
            new KeyValuePair<string,Type>("Animal",typeof(string)),            
            new KeyValuePair<string,Type>("TruckBus",typeof(bool)),            
            new KeyValuePair<string,Type>("Snwmobile",typeof(bool)),            
            new KeyValuePair<string,Type>("EmergVeh",typeof(bool)),            
            new KeyValuePair<string,Type>("OffRdVeh",typeof(bool)),            
            new KeyValuePair<string,Type>("FarmEquip",typeof(bool)),            
            new KeyValuePair<string,Type>("FleeSit",typeof(bool)),            
            new KeyValuePair<string,Type>("SchoolBus",typeof(bool)),            
            new KeyValuePair<string,Type>("MotorCycl",typeof(bool)),            
            new KeyValuePair<string,Type>("HitAndRun",typeof(bool)),            
            new KeyValuePair<string,Type>("Bicycle",typeof(bool)),            
            new KeyValuePair<string,Type>("Pedestrian",typeof(bool)),            
            new KeyValuePair<string,Type>("Train",typeof(bool)),            
            new KeyValuePair<string,Type>("Truck",typeof(string)),            
            new KeyValuePair<string,Type>("IntRelated",typeof(bool)),
            new KeyValuePair<string,Type>("LaneDeparture",typeof(string)),
            new KeyValuePair<string,Type>("OlderDriver",typeof(string)),
            new KeyValuePair<string,Type>("YoungDriver",typeof(string)),
            new KeyValuePair<string,Type>("D1Violator",typeof(bool)),
            new KeyValuePair<string,Type>("D1Intent",typeof(string)),
            new KeyValuePair<string,Type>("D1HazAct",typeof(string)),
            new KeyValuePair<string,Type>("D1Inj",typeof(string)) ,
            new KeyValuePair<string,Type>("D1Cond",typeof(string)),             
            new KeyValuePair<string,Type>("D1Cond2",typeof(string)),
            new KeyValuePair<string,Type>("D1Gender",typeof(string)),
            new KeyValuePair<string,Type>("D1Drink",typeof(string)),
            new KeyValuePair<string,Type>("D1Age",typeof(short)),
            new KeyValuePair<string,Type>("D1Drug",typeof(string)),
            new KeyValuePair<string,Type>("D1Distracted",typeof(string)),
            new KeyValuePair<string,Type>("V1Type",typeof(string)),
            new KeyValuePair<string,Type>("V1Directn",typeof(string)),
            new KeyValuePair<string,Type>("V1Impact",typeof(string)), 
            new KeyValuePair<string,Type>("V1Spcl",typeof(string)),
            new KeyValuePair<string,Type>("V1Use",typeof(string)),
            new KeyValuePair<string,Type>("V1Defect",typeof(string)),
            new KeyValuePair<string,Type>("V1Evt1",typeof(string)),             
            new KeyValuePair<string,Type>("V1Evt2",typeof(string)),
            new KeyValuePair<string,Type>("V1Evt3",typeof(string)),
            new KeyValuePair<string,Type>("V1Evt4",typeof(string)),
            new KeyValuePair<string,Type>("V1MostHarm",typeof(string)),
            new KeyValuePair<string,Type>("V1Trailer",typeof(string)),
            new KeyValuePair<string,Type>("V1Damage",typeof(string)),

            new KeyValuePair<string,Type>("D2Violator",typeof(bool)),
            new KeyValuePair<string,Type>("D2Intent",typeof(string)),
            new KeyValuePair<string,Type>("D2HazAct",typeof(string)),
            new KeyValuePair<string,Type>("D2Inj",typeof(string)) ,
            new KeyValuePair<string,Type>("D2Cond",typeof(string)),             
            new KeyValuePair<string,Type>("D2Cond2",typeof(string)),
            new KeyValuePair<string,Type>("D2Gender",typeof(string)),
            new KeyValuePair<string,Type>("D2Drink",typeof(string)),
            new KeyValuePair<string,Type>("D2Age",typeof(short)),
            new KeyValuePair<string,Type>("D2Drug",typeof(string)),
            new KeyValuePair<string,Type>("D2Distracted",typeof(string)),
            new KeyValuePair<string,Type>("V2Type",typeof(string)),
            new KeyValuePair<string,Type>("V2Directn",typeof(string)),
            new KeyValuePair<string,Type>("V2Impact",typeof(string)), 
            new KeyValuePair<string,Type>("V2Spcl",typeof(string)),
            new KeyValuePair<string,Type>("V2Use",typeof(string)),
            new KeyValuePair<string,Type>("V2Defect",typeof(string)),
            new KeyValuePair<string,Type>("V2Evt1",typeof(string)),             
            new KeyValuePair<string,Type>("V2Evt2",typeof(string)),
            new KeyValuePair<string,Type>("V2Evt3",typeof(string)),
            new KeyValuePair<string,Type>("V2Evt4",typeof(string)),
            new KeyValuePair<string,Type>("V2MostHarm",typeof(string)),
            new KeyValuePair<string,Type>("V2Trailer",typeof(string)),
            new KeyValuePair<string,Type>("V2Damage",typeof(string)),

            new KeyValuePair<string,Type>("D3Violator",typeof(bool)),
            new KeyValuePair<string,Type>("D3Intent",typeof(string)),
            new KeyValuePair<string,Type>("D3HazAct",typeof(string)),
            new KeyValuePair<string,Type>("D3Inj",typeof(string)) ,
            new KeyValuePair<string,Type>("D3Cond",typeof(string)),             
            new KeyValuePair<string,Type>("D3Cond2",typeof(string)),
            new KeyValuePair<string,Type>("D3Gender",typeof(string)),
            new KeyValuePair<string,Type>("D3Drink",typeof(string)),
            new KeyValuePair<string,Type>("D3Age",typeof(short)),
            new KeyValuePair<string,Type>("D3Drug",typeof(string)),
            new KeyValuePair<string,Type>("D3Distracted",typeof(string)),
            new KeyValuePair<string,Type>("V3Type",typeof(string)),
            new KeyValuePair<string,Type>("V3Directn",typeof(string)),
            new KeyValuePair<string,Type>("V3Impact",typeof(string)), 
            new KeyValuePair<string,Type>("V3Spcl",typeof(string)),
            new KeyValuePair<string,Type>("V3Use",typeof(string)),
            new KeyValuePair<string,Type>("V3Defect",typeof(string)),
            new KeyValuePair<string,Type>("V3Evt1",typeof(string)),             
            new KeyValuePair<string,Type>("V3Evt2",typeof(string)),
            new KeyValuePair<string,Type>("V3Evt3",typeof(string)),
            new KeyValuePair<string,Type>("V3Evt4",typeof(string)),
            new KeyValuePair<string,Type>("V3MostHarm",typeof(string)),
            new KeyValuePair<string,Type>("V3Trailer",typeof(string)),
            new KeyValuePair<string,Type>("V3Damage",typeof(string)) })
        table.Columns.Add(info.Key, info.Value);


      // The new row has the table's layout, and every column starts as DBNull because no column
      // sets a default value. The row is not part of the table until Rows.Add at the end. Any
      // column left unassigned, such as the driver 2 and 3 group when the flags are false,
      // therefore reaches the report as DBNull.
      row = table.NewRow();

      // If no crash is selected and this returns null, the first member access below throws a
      // NullReferenceException before anything is stored in ReportDataSet.
      VELVATEC.Roadsoft.Crash.OM.Crash crash = _CrashModuleManager.SelectedCrash;

      // RoadName and PRName further down both take crash.PRName, so the report has the same road
      // name under two column names.
      row["RoadName"] = crash.PRName;
      row["ID"] = crash.ID;
      row["PRNo"] = crash.PRNo;
      row["MP"] = crash.Milepoint;
      row["IntName"] = crash.IntName;
      row["Distance"] = crash.Distance;
      row["Direction"] = crash.Direction;
      row["CrashDate"] = crash.CrashDate;
      // Coded fields are turned into display text before storage, so the report shows descriptions
      // rather than raw codes. Members read through .Description are dereferenced directly, so a
      // null member object throws a NullReferenceException here. The same holds for each later
      // .Description line.
      row["CrashType"] = crash.CrashType.Description;
      // GetDescription gives the text for this value. Its string result fills the string column
      // Severity, as it does for every other GetDescription line in this method.
      row["Severity"] = crash.CrashSever.GetDescription();
      row["GretSev"] = crash.GretInjSev.Description;
      row["WkDay"] = crash.WeekDay.GetDescription();
      // CtrlMP is stored as a decimal, like MP. CtrlSec is stored as an int.
      row["CtrlMP"] = crash.CtrlMP;
      row["CtrlSec"] = crash.CtrlSec;
      row["RteCls"] = crash.RouteClass.GetDescription();
      row["RouteNo"] = crash.RouteNo;
      row["County"] = crash.CountyNo.Description;
      row["PRName"] = crash.PRName;
      row["City"] = crash.CityTwp;
      // Lat and Lon columns are typed string, so the coordinates reach the report as text.
      // Whatever numeric form they have on the crash is converted on assignment.
      row["Lat"] = crash.Lat;
      row["Lon"] = crash.Lon;
      row["Weather"] = crash.Weather.GetDescription();
      row["Light"] = crash.Lighting.GetDescription();
      row["TrafCtlDev"] = crash.TrfCtrlDev.Description;
      row["OnRd"] = crash.WhereOnRoad.GetDescription();
      row["NFC"] = crash.NFC.Description;
      row["ORI"] = crash.ORI;
      row["SerNum"] = crash.SerNum;
      row["UD10"] = crash.UD10;
      row["PubProp"] = crash.PublicProp.GetDescription();
      row["Circum1"] = crash.CntrbCircumstance1.GetDescription();
      row["Circum2"] = crash.CntrbCircumstance2.GetDescription();
      row["AreaType"] = crash.AreaType.GetDescription();
      row["AreaCode"] = crash.AreaCode.Description;
      row["ZoneAct"] = crash.WorkZoneAct.Description;
      row["ZoneLoc"] = crash.WorkZoneLoc.GetDescription();
      row["ZoneType"] = crash.WorkZoneType.Description;
      row["ZoneWrkr"] = crash.WorkZoneWrkrsPrsnt.GetDescription();
      row["Region"] = crash.Region.GetDescription();
      row["Hr"] = crash.CrashHour.GetDescription();
      // The counts from here through NoOfCInjurRstrnt go into byte columns. Each value must be
      // between 0 and 255 to convert without an exception.
      row["NoofFatals"] = crash.Fatalities;
      row["NoOfFatalsRstrnt"] =crash.NoOfFatalsRstrnt;
      row["NoofVeh"] = crash.NoOfVeh;
      row["NoofNMVeh"] = crash.NoOfNMVeh;
      row["NoOfOccup"] = crash.NoOfOccup;
      row["NoInjured"] = crash.NoInjured;
      row["NoOfUninj"] = crash.NoOfUninj;
      row["NoOfAInjur"] = crash.NoOfAInjur;
      row["NoOfBInjur"] = crash.NoOfBInjur;
      row["NoOfCInjur"] = crash.NoOfCInjur;      
      row["NoOfAInjurRstrnt"] = crash.NoOfAInjurRstrnt;
      row["NoOfBInjurRstrnt"] = crash.NoOfBInjurRstrnt;
      row["NoOfCInjurRstrnt"] = crash.NoOfCInjurRstrnt;
      row["SurfCond"] = crash.SurfCond.GetDescription();
      row["SpeedLimit"] = crash.SpeedLimit;
      row["SpdLimP"] = crash.SpdLmtPosted.GetDescription();
      // Drink, Drugs and Animal are copied as they are into string columns, without a
      // GetDescription call. Any conversion to text happens in the column's storage.
      row["Drink"] = crash.Drinking;
      row["Drugs"] = crash.Drugs;
      row["Animal"] = crash.Animal;
      // The vehicle-involvement flags from TruckBus through Train go into bool columns. Each crash
      // value must convert to a boolean.
      row["TruckBus"] = crash.TruckBus;
      row["Snwmobile"] = crash.Snwmobile;
      row["EmergVeh"] = crash.EmergVeh;
      row["OffRdVeh"] = crash.OffRdVeh;
      row["FarmEquip"] = crash.FarmEquip;
      row["FleeSit"] = crash.FleeSit;
      row["SchoolBus"] = crash.SchoolBus;
      row["MotorCycl"] = crash.MotorCycl;
      row["HitAndRun"] = crash.HitAndRun;
      row["Bicycle"] = crash.Bicycle;
      // The Pedestrian column is fed from the crash member spelled Pedstrian.
      row["Pedestrian"] = crash.Pedstrian;
      row["Train"] = crash.Train;
      // TruckBus is written a second time, here into the string column Truck. The same flag
      // therefore appears both as a boolean and as its text form.
      row["Truck"] = crash.TruckBus;
      row["IntRelated"] = crash.IntRelated;
      row["LaneDeparture"] = crash.LaneDepart.GetDescription();
      row["OlderDriver"] = crash.AgingDriver.GetDescription();
      row["YoungDriver"] = crash.YoungDriver.GetDescription();
      // The driver 1 and vehicle 1 block is written without any check, so every report row carries
      // a first driver and vehicle. The D2 and D3 blocks below follow the same column order with
      // only the number changed.
      row["D1Violator"] = crash.D1Violator;
      row["D1Intent"] = crash.D1Intent.Description;
      row["D1HazAct"] = crash.D1HazActn.GetDescription();
      row["D1Inj"] = crash.D1Injuries.GetDescription();
      row["D1Cond"] = crash.D1Conditn.GetDescription();
      row["D1Cond2"] = crash.D1Conditn2.GetDescription();
      // D1Gender takes D1Sex as it is, with no description lookup, unlike most of the other driver
      // fields.
      row["D1Gender"] = crash.D1Sex;
      row["D1Drink"] = crash.D1Drinking.GetDescription();
      // D1Age goes into a short column, so the value must fit the Int16 range.
      row["D1Age"] = crash.D1Age;
      row["D1Drug"] = crash.D1Drug.GetDescription();
      row["D1Distracted"] = crash.D1Distracted.Description;
      row["V1Type"] = crash.V1Type.GetDescription();
      row["V1Directn"] = crash.V1Directn.GetDescription();
      row["V1Impact"] = crash.V1WstImpPt.GetDescription();
      row["V1Spcl"] = crash.V1SpecCat.GetDescription();
      row["V1Use"] = crash.V1Use.GetDescription();
      row["V1Defect"] = crash.V1Defect.Description;
      row["V1Evt1"] = crash.V1HarmEvt1.Description;
      row["V1Evt2"] = crash.V1HarmEvt2.Description;
      row["V1Evt3"] = crash.V1HarmEvt3.Description;
      row["V1Evt4"] = crash.V1HarmEvt4.Description;
      row["V1MostHarm"] = crash.V1MostHarm.Description;
      row["V1Trailer"] = crash.V1Trailer.GetDescription();
      row["V1Damage"] = crash.V1Damage.Description;

      // Driver 2 and vehicle 2 are filled only on request. When hasDriver2 is false, all 24 D2 and
      // V2 columns stay DBNull. The D2 and V2 members are not read at all, so a crash without a
      // second unit cannot cause exceptions here.
      if(hasDriver2)
      {
        row["D2Violator"] = crash.D2Violator;
        row["D2Intent"] = crash.D2Intent.Description;
        row["D2HazAct"] = crash.D2HazActn.GetDescription();
        row["D2Inj"] = crash.D2Injuries.GetDescription();
        row["D2Cond"] = crash.D2Conditn.GetDescription();
        row["D2Cond2"] = crash.D2Conditn2.GetDescription();
        row["D2Gender"] = crash.D2Sex;
        row["D2Drink"] = crash.D2Drinking.GetDescription();
        row["D2Age"] = crash.D2Age;
        row["D2Drug"] = crash.D2Drug.GetDescription();
        row["D2Distracted"] = crash.D2Distracted.Description;
        row["V2Type"] = crash.V2Type.GetDescription();
        row["V2Directn"] = crash.V2Directn.GetDescription();
        row["V2Impact"] = crash.V2WstImpPt.GetDescription();
        row["V2Spcl"] = crash.V2SpecCat.GetDescription();
        row["V2Use"] = crash.V2Use.GetDescription();
        row["V2Defect"] = crash.V2Defect.Description;
        row["V2Evt1"] = crash.V2HarmEvt1.Description;
        row["V2Evt2"] = crash.V2HarmEvt2.Description;
        row["V2Evt3"] = crash.V2HarmEvt3.Description;
        row["V2Evt4"] = crash.V2HarmEvt4.Description;
        row["V2MostHarm"] = crash.V2MostHarm.Description;
        row["V2Trailer"] = crash.V2Trailer.GetDescription();
        row["V2Damage"] = crash.V2Damage.Description;

        // The check for driver 3 is nested inside the driver 2 branch. A third unit is therefore
        // reported only when a second unit is reported too.
        if(hasDriver3)
        {
          row["D3Violator"] = crash.D3Violator;
          row["D3Intent"] = crash.D3Intent.Description;
          row["D3HazAct"] = crash.D3HazActn.GetDescription();
          row["D3Inj"] = crash.D3Injuries.GetDescription();
          row["D3Cond"] = crash.D3Conditn.GetDescription();
          row["D3Cond2"] = crash.D3Conditn2.GetDescription();
          row["D3Gender"] = crash.D3Sex;
          row["D3Drink"] = crash.D3Drinking.GetDescription();
          row["D3Age"] = crash.D3Age;
          row["D3Drug"] = crash.D3Drug.GetDescription();
          row["D3Distracted"] = crash.D3Distracted.Description;
          row["V3Type"] = crash.V3Type.GetDescription();
          row["V3Directn"] = crash.V3Directn.GetDescription();
          row["V3Impact"] = crash.V3WstImpPt.GetDescription();
          row["V3Spcl"] = crash.V3SpecCat.GetDescription();
          row["V3Use"] = crash.V3Use.GetDescription();
          row["V3Defect"] = crash.V3Defect.Description;
          row["V3Evt1"] = crash.V3HarmEvt1.Description;
          row["V3Evt2"] = crash.V3HarmEvt2.Description;
          row["V3Evt3"] = crash.V3HarmEvt3.Description;
          row["V3Evt4"] = crash.V3HarmEvt4.Description;
          row["V3MostHarm"] = crash.V3MostHarm.Description;
          row["V3Trailer"] = crash.V3Trailer.GetDescription();
          row["V3Damage"] = crash.V3Damage.Description;
        }     
      }

      // The row joins the table only here. An exception in any assignment above leaves the table
      // empty and ReportDataSet unchanged.
      table.Rows.Add(row);

      //Store the dataset as the report data
      ReportDataSet = dataSet;

      // True when the stored data set exists, has a table, and that first table has a row. The
      // data set built above always has one table with one row. The check therefore passes as long
      // as the ReportDataSet property returns the object just assigned to it.
      return (ReportDataSet != null) && (ReportDataSet.Tables.Count > 0) && (ReportDataSet.Tables[0].Rows.Count > 0);
    }

    #endregion
  }
}
