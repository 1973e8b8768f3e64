using System;
using System.ComponentModel;
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
   /// <summary>
   /// Represents the FW_FWSegMst view in the database.
   /// </summary>
   public class FWSegment : INotifyPropertyChanged, IEquatable<FWSegment>
   {
      /// <summary>
      /// The ID of a null FWSegment (indicates it has not been saved).
      /// </summary>
      public static readonly int NULL_ID = -1;

      /// <summary>
      /// The PRNo of a null FWSegment (indicates it has not been saved).
      /// </summary>
      public static readonly int NULL_PRNO = -1;

      /// <summary>
      /// The starting milepoint of a FWSegment that has not been set.
      /// </summary>
      public static readonly int NULL_MP = -1;

      /// <summary>
      /// The segment UID.
      /// </summary>
      public static readonly int NULL_UID = -1;

      /// <summary>
      /// Location alias.
      /// </summary>
      private string _Alias;

      /// <summary>
      /// A direction indicator for the location alias.
      /// </summary>
      private string _AliasPrefix;

      /// <summary>
      /// A direction indicator for the location alias.
      /// </summary>
      private string _AliasSuffix;

      /// <summary>
      /// Alias type (ex. road, highway, road interstate).
      /// </summary>
      private string _AliasType;

      /// <summary>
      /// Starting milepoint on the route.
      /// </summary>
      private decimal _BMP;

      /// <summary>
      /// Beginning point type.
      /// </summary>
      private string _BPT;

      /// <summary>
      /// City/Twp on the left.
      /// </summary>
      private int _CityTwpLeft;

      /// <summary>
      /// City/Twp on the right.
      /// </summary>
      private int _CityTwpRight;

      /// <summary>
      /// County on the left.
      /// </summary>
      private byte _CountyLeft;

      /// <summary>
      /// County on the Right.
      /// </summary>
      private byte _CountyRight;

      /// <summary>
      /// Ending milepoint on the route.
      /// </summary>
      private decimal _EMP;

      /// <summary>
      /// Ending point type.
      /// </summary>
      private string _EPT;

      /// <summary>
      /// Description of the beginning location of the segment.
      /// </summary>
      private string _FromDescription;

      /// <summary>
      /// Full name of the alias.
      /// </summary>
      private string _FullName;

      /// <summary>
      /// Functional class in the national functional classification system.
      /// </summary>
      private byte _FunctionClassNFC;

      /// <summary>
      /// ID of the segment in the database.
      /// </summary>
      private int _ID;

      /// <summary>
      /// Legal system Act 51 (urban, non-urban).
      /// </summary>
      private byte _LegalSystemAct51;

      /// <summary>
      /// Route number.
      /// </summary>
      private int _PRNo;

      /// <summary>
      /// Unique Segment ID.
      /// </summary>
      private int _UID;

      /// <summary>
      /// Description of the ending location of the segment.
      /// </summary>
      private string _ToDescription;

      /// <summary>
      /// Gets or sets the MIRE surface type code.
      /// </summary>
      private byte _MIRESurfaceType;

      /// <summary>
      /// Data source for the MIRE surface type code.
      /// </summary>
      private string _MIRESurfTypeDataSource;

      /// <summary>
      /// Source type for the MIRE surface type code data.
      /// </summary>
      private string _MIRESurfTypeSourceType;

      /// <summary>
      /// Gets or sets the MIRE number of through lanes.
      /// </summary>
      private short _MIREThroughLanes;

      /// <summary>
      /// Data source for the MIRE number of through lanes.
      /// </summary>
      private string _MIREThruLaneDataSource;

      /// <summary>
      /// Source type for the MIRE number of through lanes data.
      /// </summary>
      private string _MIREThruLaneSourceType;

      /// <summary>
      /// Gets or sets the MIRE median type code.
      /// </summary>
      private short _MIREMedianType;

      /// <summary>
      /// Gets or sets the MIRE Annual Average Daily Traffic value.
      /// </summary>
      private int _MIREAADT;

      /// <summary>
      /// Gets or sets the MIRE date of the most recently recorded AADT data.
      /// </summary>
      private DateTime _MIREAADTDate;

      /// <summary>
      /// Gets or sets the MIRE FHWA facility type code.
      /// </summary>
      private short _MIREFacilityType;

      /// <summary>
      /// Gets or sets a value indicating whether the segment is paved.
      /// </summary>
      private byte _MIREIsPaved;

      /// <summary>
      /// Indicates the government entity having operational responsibility of the segment.
      /// </summary>
      private short _MIREOwnership;

      /// <summary>
      /// Indicates the direction of travel in the field relative to the direction of uniform stationing.
      /// </summary>
      private short _MIRETravelDirection;

      /// <summary>
      /// Indicates the control of access on the road, or level of access encouraged for future development.
      /// </summary>
      private short _MIREAccessControl;

      #region constructors

      /// <summary>
      /// Creates a new instance of the FWSegment.
      /// </summary>
      public FWSegment()
      {
         // Every sentinel is -1 so an unsaved or unloaded segment can be told apart from a real
         // one; milepoints reuse NULL_MP even though they are decimals.
         _PRNo = NULL_PRNO;
         _ID = NULL_ID;
         _BMP = NULL_MP;
         _EMP = NULL_MP;
         _UID = NULL_UID;
         _BPT = String.Empty;
         _EPT = String.Empty;
         _FromDescription = String.Empty;
         _ToDescription = String.Empty;
         _LegalSystemAct51 = 0;
         _FunctionClassNFC = 0;
         _CountyLeft = 0;
         _CountyRight = 0;
         // City/Twp defaults to -1 while counties default to 0, because the county fields are
         // bytes and cannot hold -1.
         _CityTwpLeft = -1;
         _CityTwpRight = -1;
         _FullName = String.Empty;
         _Alias = String.Empty;
         _AliasPrefix = String.Empty;
         _AliasSuffix = String.Empty;
         _AliasType = String.Empty;
      }

      /// <summary>
      /// Creates a new instance of the FWSegment and loads
      /// data from the database.
      /// </summary>
      /// <param name="fwSegmentID">ID of the FWSegment to load.</param>
      public FWSegment(int fwSegmentID)
      {
         // Load fills the backing fields directly, so no PropertyChanged events fire and FullName
         // comes from the database rather than from UpdateFullName.
         Load(fwSegmentID);
      }

      #endregion

      #region public properties

      /// <summary>
      /// The primary location alias.
      /// </summary>
      public string Alias
      {
         get => _Alias;
         set
         {
            // Each setter raises PropertyChanged only when the value really changes, so assigning
            // the same value again does not notify bound controls.
            if (_Alias != value)
            {
               _Alias = value;
               // FullName is rebuilt from the alias parts before the notification, but no FullName
               // change event is raised, so anything bound to FullName does not refresh by itself.
               UpdateFullName();
               OnPropertyChanged("Alias");
            }
         }
      }

      /// <summary>
      /// A direction indicator for the primary alias.
      /// </summary>
      public string AliasPrefix
      {
         get => _AliasPrefix;
         set
         {
            if (_AliasPrefix != value)
            {
               _AliasPrefix = value;
               UpdateFullName();
               OnPropertyChanged("AliasPrefix");
            }
         }
      }

      /// <summary>
      /// A direction indicator for the primary alias.
      /// </summary>
      public string AliasSuffix
      {
         get => _AliasSuffix;
         set
         {
            if (_AliasSuffix != value)
            {
               _AliasSuffix = value;
               UpdateFullName();
               OnPropertyChanged("AliasSuffix");
            }
         }
      }

      /// <summary>
      /// Alias type (ex. road, highway, road interstate).
      /// </summary>
      /// <remarks>Modification of this access has autogeneration rules.</remarks>
      public string AliasType
      {
         get => _AliasType;
         set
         {
            if (_AliasType != value)
            {
               _AliasType = value;
               UpdateFullName();
               OnPropertyChanged("AliasType");
            }
         }
      }

      /// <summary>
      /// Beginning milepoint on the route.
      /// </summary>
      public decimal BMP
      {
         get => _BMP;
         set
         {
            if (_BMP != value)
            {
               _BMP = value;
               OnPropertyChanged("BMP");
            }
         }
      }

      /// <summary>
      /// Beginning point type.
      /// </summary>
      public string BPT
      {
         get => _BPT;
         set
         {
            if (_BPT != value)
            {
               _BPT = value;
               OnPropertyChanged("BPT");
            }
         }
      }

      /// <summary>
      /// City/Twp on the left.
      /// </summary>
      public int CityTwpLeft
      {
         get => _CityTwpLeft;
         set
         {
            if (_CityTwpLeft != value)
            {
               _CityTwpLeft = value;
               OnPropertyChanged("CityTwpLeft");
            }
         }
      }

      /// <summary>
      /// City/Twp on the right.
      /// </summary>
      public int CityTwpRight
      {
         get => _CityTwpRight;
         set
         {
            if (_CityTwpRight != value)
            {
               _CityTwpRight = value;
               OnPropertyChanged("CityTwpRight");
            }
         }
      }

      /// <summary>
      /// County on the left.
      /// </summary>
      public byte CountyLeft
      {
         get => _CountyLeft;
         set
         {
            if (_CountyLeft != value)
            {
               _CountyLeft = value;
               OnPropertyChanged("CountyLeft");
            }
         }
      }

      /// <summary>
      /// County on the Right.
      /// </summary>
      public byte CountyRight
      {
         get => _CountyRight;
         set
         {
            if (_CountyRight != value)
            {
               _CountyRight = value;
               OnPropertyChanged("CountyRight");
            }
         }
      }

      /// <summary>
      /// Ending milepoint on the route.
      /// </summary>
      public decimal EMP
      {
         get => _EMP;
         set
         {
            if (_EMP != value)
            {
               _EMP = value;
               OnPropertyChanged("EMP");
            }
         }
      }

      /// <summary>
      /// Ending point type.
      /// </summary>
      public string EPT
      {
         get => _EPT;
         set
         {
            if (_EPT != value)
            {
               _EPT = value;
               OnPropertyChanged("EPT");
            }
         }
      }

      /// <summary>
      /// Description of the beginning location of the segment.
      /// </summary>
      public string FromDescription
      {
         get => _FromDescription;
         set
         {
            if (_FromDescription != value)
            {
               _FromDescription = value;
               OnPropertyChanged("FromDescription");
            }
         }
      }

      /// <summary>
      /// Full name of the alias.
      /// </summary>
      public string FullName
      {
         // A value set here directly is replaced the next time any alias part changes.
         get => _FullName;
         set
         {
            if (_FullName != value)
            {
               _FullName = value;
               OnPropertyChanged("FullName");
            }
         }
      }

      /// <summary>
      /// Functional class in the national functional classification system.
      /// </summary>
      public byte FunctionClassNFC
      {
         get => _FunctionClassNFC;
         set
         {
            if (_FunctionClassNFC != value)
            {
               _FunctionClassNFC = value;
               OnPropertyChanged("FunctionClassNFC");
            }
         }
      }

      /// <summary>
      /// Data_fwSegement ID in the database.
      /// </summary>
      public int ID
      {
         get => _ID;
         set
         {
            if (_ID != value)
            {
               _ID = value;
               OnPropertyChanged("ID");
            }
         }
      }

      /// <summary>
      /// Legal system Act 51 (urban, non-urban).
      /// </summary>
      public byte LegalSystemAct51
      {
         get => _LegalSystemAct51;
         set
         {
            if (_LegalSystemAct51 != value)
            {
               _LegalSystemAct51 = value;
               OnPropertyChanged("LegalSystemAct51");
            }
         }
      }

      /// <summary>
      /// Gets or sets the MIRE surface type code.
      /// </summary>
      public byte MIRESurfaceType
      {
         get => _MIRESurfaceType;
         set
         {
            if (_MIRESurfaceType != value)
            {
               _MIRESurfaceType = value;
               OnPropertyChanged("MIRESurfaceType");
            }
         }
      }

      /// <summary>
      /// Data source for the MIRE surface type code.
      /// </summary>
      public string MIRESurfTypeDataSource
      {
         get => _MIRESurfTypeDataSource;
         set
         {
            if (_MIRESurfTypeDataSource != value)
            {
               _MIRESurfTypeDataSource = value;
               OnPropertyChanged("MIRESurfTypeDataSource");
            }
         }
      }

      /// <summary>
      /// Source type for the MIRE surface type code data.
      /// </summary>
      public string MIRESurfTypeSourceType
      {
         get => _MIRESurfTypeSourceType;
         set
         {
            if (_MIRESurfTypeSourceType != value)
            {
               _MIRESurfTypeSourceType = value;
               OnPropertyChanged("MIRESurfTypeSourceType");
            }
         }
      }

      /// <summary>
      /// Gets or sets the MIRE number of through lanes.
      /// </summary>
      public short MIREThroughLanes
      {
         get => _MIREThroughLanes;
         set
         {
            if (_MIREThroughLanes != value)
            {
               _MIREThroughLanes = value;
               OnPropertyChanged("MIREThroughLanes");
            }
         }
      }

      /// <summary>
      /// Data source for the MIRE number of through lanes.
      /// </summary>
      public string MIREThruLaneDataSource
      {
         get => _MIREThruLaneDataSource;
         set
         {
            if (_MIREThruLaneDataSource != value)
            {
               _MIREThruLaneDataSource = value;
               OnPropertyChanged("MIREThruLaneDataSource");
            }
         }
      }

      /// <summary>
      /// Source type for the MIRE number of through lanes data.
      /// </summary>
      public string MIREThruLaneSourceType
      {
         get => _MIREThruLaneSourceType;
         set
         {
            if (_MIREThruLaneSourceType != value)
            {
               _MIREThruLaneSourceType = value;
               OnPropertyChanged("MIREThruLaneSourceType");
            }
         }
      }

      /// <summary>
      /// Gets or sets the MIRE median type code.
      /// </summary>
      public short MIREMedianType
      {
         get => _MIREMedianType;
         set
         {
            if (_MIREMedianType != value)
            {
               _MIREMedianType = value;
               OnPropertyChanged("MIREMedianType");
            }
         }
      }

      /// <summary>
      /// Gets or sets the MIRE Annual Average Daily Traffic value.
      /// </summary>
      public int MIREAADT
      {
         get => _MIREAADT;
         set
         {
            if (_MIREAADT != value)
            {
               _MIREAADT = value;
               OnPropertyChanged("MIREAADT");
            }
         }
      }

      /// <summary>
      /// Gets or sets the MIRE date of the most recently recorded AADT data.
      /// </summary>
      public DateTime MIREAADTDate
      {
         get => _MIREAADTDate;
         set
         {
            if (_MIREAADTDate != value)
            {
               _MIREAADTDate = value;
               OnPropertyChanged("MIREAADTDate");
            }
         }
      }

      /// <summary>
      /// Gets the MIRE year of the most recently recorded AADT data.
      /// </summary>
      public int MIREAADTYear => _MIREAADTDate.Year;

      /// <summary>
      /// Gets or sets the MIRE FHWA facility type code.
      /// </summary>
      public short MIREFacilityType
      {
         get => _MIREFacilityType;
         set
         {
            if (_MIREFacilityType != value)
            {
               _MIREFacilityType = value;
               OnPropertyChanged("MIREFacilityType");
            }
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the segment is paved.
      /// </summary>
      public byte MIREIsPaved
      {
         get => _MIREIsPaved;
         set
         {
            if (_MIREIsPaved != value)
            {
               _MIREIsPaved = value;
               OnPropertyChanged("MIREIsPaved");
            }
         }
      }

      /// <summary>
      /// Indicates the government entity having operational responsibility of the segment.
      /// </summary>
      public short MIREOwnership
      {
         get => _MIREOwnership;
         set
         {
            if (_MIREOwnership != value)
            {
               _MIREOwnership = value;
               OnPropertyChanged("MIREOwnership");
            }
         }
      }

      /// <summary>
      /// Indicates the direction of travel in the field relative to the direction of uniform stationing.
      /// </summary>
      public short MIRETravelDirection
      {
         get => _MIRETravelDirection;
         set
         {
            if (_MIRETravelDirection != value)
            {
               _MIRETravelDirection = value;
               OnPropertyChanged("MIRETravelDirection");
            }
         }
      }

      /// <summary>
      /// Indicates the control of access on the road, or level of access encouraged for future development.
      /// </summary>
      public short MIREAccessControl
      {
         get => _MIREAccessControl;
         set
         {
            if (_MIREAccessControl != value)
            {
               _MIREAccessControl = value;
               OnPropertyChanged("MIREAccessControl");
            }
         }
      }

      /// <summary>
      /// Route number.
      /// </summary>
      public int PRNo
      {
         get => _PRNo;
         set
         {
            if (_PRNo != value)
            {
               _PRNo = value;
               OnPropertyChanged("PRNo");
            }
         }
      }

      /// <summary>
      /// Description of the ending location of the segment.
      /// </summary>
      public string ToDescription
      {
         get => _ToDescription;
         set
         {
            if (_ToDescription != value)
            {
               _ToDescription = value;
               OnPropertyChanged("ToDescription");
            }
         }
      }

      /// <summary>
      /// Segment UID.
      /// </summary>
      public int UID
      {
         get => _UID;
         set
         {
            if (_UID != value)
            {
               _UID = value;
               OnPropertyChanged("UID");
            }
         }
      }

      #endregion

      /// <summary>
      /// Creates a copy of this FWSegment.
      /// </summary>
      /// <returns>Copy of this FWSegment.</returns>
      public FWSegment Copy()
      {
         // In an object initializer the properties are set in the order written, so FullName is
         // set first and then rebuilt by the Alias, AliasPrefix, AliasSuffix and AliasType
         // setters. The copy's FullName therefore comes from the alias parts and not from this
         // segment's stored FullName. The copy shares the same ID, so it compares equal to this
         // segment.
         return new FWSegment
                      {
                         PRNo = _PRNo, ID = _ID, BMP = _BMP, 
                         EMP = _EMP, UID = _UID, BPT = _BPT, EPT = _EPT, 
                         FromDescription = _FromDescription, 
                         ToDescription = _ToDescription,
                         LegalSystemAct51 = _LegalSystemAct51,
                         FunctionClassNFC = _FunctionClassNFC,
                         CountyLeft = _CountyLeft, CountyRight = _CountyRight,
                         CityTwpLeft = _CityTwpLeft, 
                         CityTwpRight = _CityTwpRight, 
                         FullName = _FullName, Alias = _Alias,
                         AliasPrefix = _AliasPrefix,
                         AliasSuffix = _AliasSuffix,
                         AliasType = _AliasType,
                         MIRESurfaceType = _MIRESurfaceType,
                         MIRESurfTypeDataSource = _MIRESurfTypeDataSource,
                        MIRESurfTypeSourceType = _MIRESurfTypeSourceType,
                        MIREThroughLanes = _MIREThroughLanes,
                        MIREThruLaneDataSource = _MIREThruLaneDataSource,
                        MIREThruLaneSourceType = _MIREThruLaneSourceType,
                        MIREMedianType = _MIREMedianType,
                        MIREAADT = _MIREAADT,
                        MIREAADTDate = _MIREAADTDate,
                        MIREFacilityType = _MIREFacilityType,
                        MIREIsPaved = _MIREIsPaved,
                        MIREOwnership = _MIREOwnership,
                        MIRETravelDirection = _MIRETravelDirection,
                        MIREAccessControl = _MIREAccessControl,
                     };
      }

      /// <summary>
      /// Loads the FWSegment from the database.
      /// </summary>
      /// <param name="fwSegmentID">ID of the FWSegment to load.</param>
      private void Load(int fwSegmentID)
      {
         // The inner joins and the fDefault=1 filter mean a segment with no feature row or no
         // default alias returns no rows; more than one default alias returns several rows.
         var sql = @"SELECT f.*, fea.UID, al.FullName, al.PDir as AliasPrefix, al.Name as Alias, al.Type as AliasType, al.SDir as AliasSuffix 
                                           FROM dbo.FW_FWSegMst f 
                                           INNER JOIN RSUser.TTK_FWSeg_FEA fea ON f.ID=fea.ID 
                                           INNER JOIN dbo.FW_AliasFWSeg al ON f.ID=al.FWSegID 
                                           WHERE al.fDefault=1 AND f.ID=@ID";

         using (var table = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@ID", fwSegmentID))
         {
            // Anything other than exactly one row is an error, including zero rows for an unknown
            // ID and more than one row from duplicate default aliases.
            if (table.Rows.Count != 1)
            {
               throw new Exception(
            table.Rows.Count + " rows returned when 1 was expected.");
            }

            var row = table.Rows[0];

            // Direct casts throw InvalidCastException on a database null or on a different column
            // type, for example a smallint where a byte is expected. The string columns go through
            // ToSafeString instead.
            _PRNo = (int) row["PRNo"];
            _ID = fwSegmentID;
            _BMP = (decimal) row["BMP"];
            _EMP = (decimal) row["EMP"];
            _UID = (int) row["UID"];
            _BPT = row["BPT"].ToSafeString();
            _EPT = row["EPT"].ToSafeString();
            _FromDescription = row["FromDesc"].ToSafeString();
            _ToDescription = row["ToDesc"].ToSafeString();
            _LegalSystemAct51 = (byte)row["FW_Act51"];
            _FunctionClassNFC = (byte)row["FW_NFC"];
            _CountyLeft = (byte)row["CountyL"];
            _CountyRight = (byte)row["CountyR"];
            _CityTwpLeft = (int)row["CityTwpL"];
            _CityTwpRight = (int)row["CityTwpR"];
            _FullName = row["FullName"].ToSafeString();
            _Alias = row["Alias"].ToSafeString();
            _AliasPrefix = row["AliasPrefix"].ToSafeString();
            _AliasSuffix = row["AliasSuffix"].ToSafeString();
            _AliasType = row["AliasType"].ToSafeString();

            // Load the MIRE data from the row.
            byte surfaceType = 0;
            byte.TryParse(row["MDOTMIRESurfaceType"].ToSafeString(), out surfaceType);
            _MIRESurfaceType = surfaceType;
            _MIRESurfTypeDataSource = row["MDOTMIRESurfTypeDataSource"].ToSafeString();
            _MIRESurfTypeSourceType = row["MDOTMIRESurfTypeSourceType"].ToSafeString();
            short throughLanes = 0;
            short.TryParse(row["MDOTMIREThroughLanes"].ToSafeString(), out throughLanes);
            _MIREThroughLanes = throughLanes;
            _MIREThruLaneDataSource = row["MDOTMIREThruLaneDataSource"].ToSafeString();
            _MIREThruLaneSourceType = row["MDOTMIREThruLaneSourceType"].ToSafeString();
            // The local is reset before each parse. TryParse already sets its out value to 0 on
            // failure, so the reset only makes that default easy to see.
            throughLanes = 0;
            short.TryParse(row["MDOTMIREMedianType"].ToSafeString(), out throughLanes);
            _MIREMedianType = throughLanes;
            int aadt = 0;
            int.TryParse(row["MDOTMIREAADT"].ToSafeString(), out aadt);
            _MIREAADT = aadt;
            // This starting value is lost: on a failed parse TryParse writes DateTime.MinValue
            // (year 1), not 1900-01-01.
            DateTime aadtDate = new DateTime(1900, 1, 1);
            DateTime.TryParse(row["MDOTMIREAADTDate"].ToSafeString(), out aadtDate);
            _MIREAADTDate = aadtDate;
            throughLanes = 0;
            short.TryParse(row["MDOTMIREFacilityType"].ToSafeString(), out throughLanes);
            _MIREFacilityType = throughLanes;
            surfaceType = 0;
            byte.TryParse(row["MDOTMIREIsPaved"].ToSafeString(), out surfaceType);
            _MIREIsPaved = surfaceType;
            throughLanes = 0;
            short.TryParse(row["MDOTMIREOwnership"].ToSafeString(), out throughLanes);
            _MIREOwnership = throughLanes;
            throughLanes = 0;
            short.TryParse(row["MDOTMIRETravelDirection"].ToSafeString(), out throughLanes);
            _MIRETravelDirection = throughLanes;
            throughLanes = 0;
            short.TryParse(row["MDOTMIREAccessControl"].ToSafeString(), out throughLanes);
            _MIREAccessControl = throughLanes;
         }
      }

      /// <summary>
      /// Updates the full name of the road, based on other data points.
      /// </summary>
      private void UpdateFullName()
      {
         // Empty parts leave doubled inner spaces; only the ends are trimmed. For example, prefix
         // "N", alias "Main", empty type and suffix "E" give "N Main  E".
         _FullName = (_AliasPrefix + " " + _Alias + " " + _AliasType + " " + _AliasSuffix).Trim();
      }

      #region INotifyPropertyChanged Implementation

      /// <summary>
      /// Event for registering property changed observers.
      /// </summary>
      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Allows a derived class or this instance to notify observers 
      /// when a property has changed.
      /// </summary>
      /// <param name="propertyName">Name of the property that changed.</param>
      protected virtual void OnPropertyChanged(string propertyName)
      {
         // The handler is copied to a local first, so a subscriber removed on another thread
         // between the null check and the call cannot cause a NullReferenceException.
         var propertyChanged = PropertyChanged;

         propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }

      #endregion

      #region Equatable Members

      /// <summary>
      /// Determines if this FWSegment has the same ID as
      /// the parameter object.
      /// </summary>
      /// <param name="obj">Object to compare against.</param>
      /// <returns>True if FWSegments have the same ID.</returns>
      public override bool Equals(object obj)
      {
         return Equals(obj as FWSegment);
      }

      /// <summary>
      /// Determines if this FWSegment has the same ID as
      /// the parameter object.
      /// </summary>
      /// <param name="other">FWSegment to compare against.</param>
      /// <returns>True if FWSegments have the same ID.</returns>
      public bool Equals(FWSegment other)
      {
         if (ReferenceEquals(this, other))
         {
            return true;
         }

         if (ReferenceEquals(other, null))
         {
            return false;
         }

         // Equality is by ID only. All unsaved segments share NULL_ID (-1), so any two of them
         // compare equal.
         return ID == other.ID;
      }

      /// <summary>
      /// Two FWSegments are equal if their IDs match.
      /// </summary>
      /// <param name="lhs">Left hand side of the comparison.</param>
      /// <param name="rhs">Right hand side of the comparison.</param>
      /// <returns>True if equal.</returns>
      public static bool operator == (FWSegment lhs, FWSegment rhs)
      {
         // The null check comes first so that comparing two null references gives true and calling
         // through a null lhs cannot throw.
         if (ReferenceEquals(lhs, null))
         {
            return ReferenceEquals(rhs, null);
         }

         return lhs.Equals(rhs);
      }

      /// <summary>
      /// Two FWSegments are not equal if their IDs do not match.
      /// </summary>
      /// <param name="lhs">Left hand side of the comparison.</param>
      /// <param name="rhs">Right hand side of the comparison.</param>
      /// <returns>True if not equal.</returns>
      public static bool operator != (FWSegment lhs, FWSegment rhs)
      {
         return !(lhs == rhs);
      }

      /// <summary>
      /// Generates a hash code for this FWSegment.
      /// </summary>
      /// <returns>The hash code.</returns>
      public override int GetHashCode()
      {
         // The hash is based on the ID, matching Equals, so two segments that are equal by ID
         // have the same hash code. Changing the ID while in a hashed collection breaks lookups.
         return ID.GetHashCode();
      }
      #endregion

      /// <summary>
      /// Creates a string representation of this FWSegment.
      /// </summary>
      /// <returns>String representation of this FWSegment.</returns>
      public override string ToString()
      {
         // Milepoints always show three decimals, for example BMP 1.5 and EMP 2 show as "1.500 to
         // 2.000".
         return String.Format("ID: {0}, PR: {1} - {2} to {3}", ID, PRNo, 
                              BMP.ToString("0.000"), EMP.ToString("0.000"));
      }
   }
}
