/*
 * Defines the shared shape of a stormwater water-quality test record: a sample date, who took the
 * samples, comments, and numeric readings for suspended solids, pH, hardness and twelve elements.
 * Every reading except pH has a matching unit property. Attributes on each property map it to a
 * database column and to a grid, detail, text-area or lookup view. Every setter stores its value
 * and calls OnPropertyChanged, so bound views and the data layer see edits. All unit properties
 * draw their choices from one lookup, built on first use and kept in a static field shared by
 * every instance of the same concrete type.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Properties;

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    /// <summary>
    /// T is the concrete derived test type itself; the constraint makes it derive from this class
    /// and have a parameterless constructor, and it is passed on to WaterTestBase&lt;T&gt;. Because
    /// static fields belong to each closed generic type, every derived test type gets its own
    /// cached lookup rather than sharing one across types.
    /// </summary>
    public abstract class StormwaterTestBase<T> : WaterTestBase<T>
        where T : StormwaterTestBase<T>, new()
    {
        /// <summary>
        /// Holds one lookup per closed type T, not one per instance. It stays null until
        /// LiquidMaterialTestUnitLookup is first read, and every instance of that T then reuses the
        /// same object for the rest of the process.
        /// </summary>
        private static EntityMirrorLookup<LiquidMaterialTestUnitLookupValue> _LiquidMaterialTestUnitLookup;

        #region Properties
        #region Private Backing Fields
        /// <summary>
        /// Numeric readings start at -1 rather than 0, so a new record reports -1 for each reading
        /// until a value is assigned or loaded, and a reading that was never set can be told apart
        /// from an explicit 0.
        /// </summary>
        private double _SuspendedSolids = -1;
        private double _Ph = -1;
        private double _Hardness = -1;
        private double _Antimony = -1;
        private double _Arsenic = -1;
        private double _Berryllium = -1;
        private double _Cadmium = -1;
        private double _Copper = -1;
        private double _Iron = -1;
        private double _Lead = -1;
        private double _Mercury = -1;
        private double _Nickel = -1;
        private double _Selenium = -1;
        private double _Silver = -1;
        private double _Zinc = -1;
        /// <summary>
        /// Strings start empty rather than null, so reading them on a new record gives an empty
        /// string instead of null.
        /// </summary>
        private string _Comments = "";
        private string _PerformedBy = "";
        /// <summary>
        /// Every unit starts as PartsPerMillion, so a reading saved without an explicit unit choice
        /// is paired with that unit.
        /// </summary>
        private LiquidMaterialTestUnitLookupValue _HardnessUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _AntimonyUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _ArsenicUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _SuspendedSolidsUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _BerrylliumUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _CadmiumUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _CopperUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _IronUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _LeadUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _MercuryUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _NickelUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _SeleniumUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _SilverUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        private LiquidMaterialTestUnitLookupValue _ZincUnit = LiquidMaterialTestUnitLookupValue.PartsPerMillion;
        #endregion

        #region Table Columns

        /// <summary>
        /// The mapped column is spelled "OccurenceDate" while the property is OccurrenceDate; the
        /// mapping goes by the attribute string, so keep that string when renaming the property.
        /// The setter drops the time of day and always raises a change, even when the day is
        /// unchanged.
        /// </summary>
        [Column("OccurenceDate", SqlDbType.DateTime)]
        [DisplayName("Sample Date")]
        [View(ViewType.Grid, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 0)]
        [Description("The date the water test samples were collected."), System.ComponentModel.DataAnnotations.Range(typeof(DateTime), "1/1/1753", "12/31/9999")]
        public override DateTime OccurrenceDate
        {
            // Reads straight from the base class; only the setter behaves differently here.
            get { return base.OccurrenceDate; }
            set
            {
                // Only the calendar day is kept: a value at 14:30 is stored as 00:00 of the same
                // day before it reaches the base setter.
                base.OccurrenceDate = value.Date;
                OnPropertyChanged(nameof(OccurrenceDate));
            }
        }

        /// <summary>
        /// The StringLength(50) check and the VarChar(50) column use the same limit; keep them
        /// equal if either one changes.
        /// </summary>
        [DisplayName("Performed By")]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        [Column("PerformedBy", SqlDbType.VarChar, 50)]
        [Description("Engineer that collected the samples.")]
        public string PerformedBy
        {
            get { return _PerformedBy; }
            set
            {
                // Notifies only on a real change. String != is an ordinal comparison, so a change
                // in letter case alone still counts as a change.
                if (_PerformedBy != value)
                {
                    _PerformedBy = value;
                    OnPropertyChanged(nameof(PerformedBy));
                }
            }
        }

        /// <summary>
        /// All numeric readings follow this pattern. The setter stores the value and raises a
        /// change on every assignment, even an equal one, unlike the string and unit setters, which
        /// compare first. The Decimal(19,4) column keeps at most four digits after the decimal
        /// point.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [Column("SuspendedSolids", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Suspended Solids")]
        [Description("Miligrams of suspended solids per liter.")]
        public double SuspendedSolids
        {
            get { return _SuspendedSolids; }
            set
            {
                _SuspendedSolids = value;
                OnPropertyChanged(nameof(SuspendedSolids));
            }
        }

        /// <summary>
        /// Every unit property follows this pattern. LookupProperty names
        /// LiquidMaterialTestUnitLookup by string, Parent names the reading by string, and Foreign
        /// pairs one shared identifier with this property's name. The compiler does not check any
        /// of these strings, so renaming a reading or the lookup property needs the same change
        /// here.
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("SuspendedSolids")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "SuspendedSolidsUnit")]
        [DisplayName("Suspended Solids Unit")]
        public LiquidMaterialTestUnitLookupValue SuspendedSolidsUnit
        {
            get { return _SuspendedSolidsUnit; }
            set
            {
                // Enum comparison, so reassigning the current unit raises no change.
                if (_SuspendedSolidsUnit != value)
                {
                    _SuspendedSolidsUnit = value;
                    // Uses a literal name rather than nameof, so renaming the property will not
                    // update this string.
                    OnPropertyChanged("SuspendedSolidsUnit");
                }
            }
        }

        /// <summary>
        /// Display order moves from 2 to 4; no property here uses 3. The column is named "pH" in
        /// lowercase, and pH has no unit property, unlike every other reading.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [Column("pH", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("pH")]
        [Description("The pH level of the sample.")]
        public double PH
        {
            get { return _Ph; }
            set
            {
                _Ph = value;
                OnPropertyChanged(nameof(PH));
            }
        }

        /// <summary>
        /// Hardness reading; its unit is HardnessUnit, which names this property through
        /// Parent("Hardness").
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [Column("Hardness", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Hardness")]
        [Description("Hardness")]
        public double Hardness
        {
            get { return _Hardness; }
            set
            {
                _Hardness = value;
                OnPropertyChanged(nameof(Hardness));
            }
        }

        /// <summary>
        /// Unit for Hardness; its Parent, Foreign and change-notification strings all spell
        /// "Hardness" and must follow any rename.
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Hardness")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "HardnessUnit")]
        [DisplayName("Hardness Unit")]
        public LiquidMaterialTestUnitLookupValue HardnessUnit
        {
            get { return _HardnessUnit; }
            set
            {
                if (_HardnessUnit != value)
                {
                    _HardnessUnit = value;
                    OnPropertyChanged("HardnessUnit");
                }
            }
        }

        /// <summary>
        /// Antimony reading, display order 6; paired with AntimonyUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        [Column("Antimony", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Antimony")]
        [Description("Antimony")]
        public double Antimony
        {
            get { return _Antimony; }
            set
            {
                _Antimony = value;
                OnPropertyChanged(nameof(Antimony));
            }
        }

        /// <summary>
        /// Unit for Antimony; Parent("Antimony") must keep matching the reading's property name.
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Antimony")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "AntimonyUnit")]
        [DisplayName("Antimony Unit")]
        public LiquidMaterialTestUnitLookupValue AntimonyUnit
        {
            get { return _AntimonyUnit; }
            set
            {
                if (_AntimonyUnit != value)
                {
                    _AntimonyUnit = value;
                    OnPropertyChanged("AntimonyUnit");
                }
            }
        }

        /// <summary>
        /// Arsenic reading, display order 7; paired with ArsenicUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 7)]
        [Column("Arsenic", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Arsenic")]
        [Description("Arsenic")]
        public double Arsenic
        {
            get { return _Arsenic; }
            set
            {
                _Arsenic = value;
                OnPropertyChanged(nameof(Arsenic));
            }
        }

        /// <summary>
        /// Unit for Arsenic, tied to it by Parent("Arsenic").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Arsenic")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ArsenicUnit")]
        [DisplayName("Arsenic Unit")]
        public LiquidMaterialTestUnitLookupValue ArsenicUnit
        {
            get { return _ArsenicUnit; }
            set
            {
                if (_ArsenicUnit != value)
                {
                    _ArsenicUnit = value;
                    OnPropertyChanged("ArsenicUnit");
                }
            }
        }

        /// <summary>
        /// The name "Berryllium" is spelled the same way in the field, column, property, Parent and
        /// Foreign strings, so a rename must change all of them together or the column and lookup
        /// links stop matching.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 8)]
        [Column("Berryllium", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Berryllium")]
        [Description("Berryllium")]
        public double Berryllium
        {
            get { return _Berryllium; }
            set
            {
                _Berryllium = value;
                OnPropertyChanged(nameof(Berryllium));
            }
        }

        /// <summary>
        /// Unit for Berryllium; its strings use the same spelling as the reading.
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Berryllium")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "BerrylliumUnit")]
        [DisplayName("Berryllium Unit")]
        public LiquidMaterialTestUnitLookupValue BerrylliumUnit
        {
            get { return _BerrylliumUnit; }
            set
            {
                if (_BerrylliumUnit != value)
                {
                    _BerrylliumUnit = value;
                    OnPropertyChanged("BerrylliumUnit");
                }
            }
        }

        /// <summary>
        /// Cadmium reading, display order 9; paired with CadmiumUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 9)]
        [Column("Cadmium", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Cadmium")]
        [Description("Cadmium")]
        public double Cadmium
        {
            get { return _Cadmium; }
            set
            {
                _Cadmium = value;
                OnPropertyChanged(nameof(Cadmium));
            }
        }

        /// <summary>
        /// Unit for Cadmium, tied to it by Parent("Cadmium").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Cadmium")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "CadmiumUnit")]
        [DisplayName("Cadmium Unit")]
        public LiquidMaterialTestUnitLookupValue CadmiumUnit
        {
            get { return _CadmiumUnit; }
            set
            {
                if (_CadmiumUnit != value)
                {
                    _CadmiumUnit = value;
                    OnPropertyChanged("CadmiumUnit");
                }
            }
        }

        /// <summary>
        /// Copper reading, display order 10; paired with CopperUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 10)]
        [Column("Copper", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Copper")]
        [Description("Copper")]
        public double Copper
        {
            get { return _Copper; }
            set
            {
                _Copper = value;
                OnPropertyChanged(nameof(Copper));
            }
        }

        /// <summary>
        /// Unit for Copper, tied to it by Parent("Copper").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Copper")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "CopperUnit")]
        [DisplayName("Copper Unit")]
        public LiquidMaterialTestUnitLookupValue CopperUnit
        {
            get { return _CopperUnit; }
            set
            {
                if (_CopperUnit != value)
                {
                    _CopperUnit = value;
                    OnPropertyChanged("CopperUnit");
                }
            }
        }

        /// <summary>
        /// Iron reading, display order 11; paired with IronUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 11)]
        [Column("Iron", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Iron")]
        [Description("Iron")]
        public double Iron
        {
            get { return _Iron; }
            set
            {
                _Iron = value;
                OnPropertyChanged(nameof(Iron));
            }
        }

        /// <summary>
        /// Unit for Iron, tied to it by Parent("Iron").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Iron")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "IronUnit")]
        [DisplayName("Iron Unit")]
        public LiquidMaterialTestUnitLookupValue IronUnit
        {
            get { return _IronUnit; }
            set
            {
                if (_IronUnit != value)
                {
                    _IronUnit = value;
                    OnPropertyChanged("IronUnit");
                }
            }
        }

        /// <summary>
        /// Lead reading, display order 12; paired with LeadUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 12)]
        [Column("Lead", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Lead")]
        [Description("Lead")]
        public double Lead
        {
            get { return _Lead; }
            set
            {
                _Lead = value;
                OnPropertyChanged(nameof(Lead));
            }
        }

        /// <summary>
        /// Unit for Lead, tied to it by Parent("Lead").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Lead")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "LeadUnit")]
        [DisplayName("Lead Unit")]
        public LiquidMaterialTestUnitLookupValue LeadUnit
        {
            get { return _LeadUnit; }
            set
            {
                if (_LeadUnit != value)
                {
                    _LeadUnit = value;
                    OnPropertyChanged("LeadUnit");
                }
            }
        }

        /// <summary>
        /// Mercury reading, display order 13; paired with MercuryUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 13)]
        [Column("Mercury", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Mercury")]
        [Description("Mercury")]
        public double Mercury
        {
            get { return _Mercury; }
            set
            {
                _Mercury = value;
                OnPropertyChanged(nameof(Mercury));
            }
        }

        /// <summary>
        /// Unit for Mercury, tied to it by Parent("Mercury").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Mercury")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "MercuryUnit")]
        [DisplayName("Mercury Unit")]
        public LiquidMaterialTestUnitLookupValue MercuryUnit
        {
            get { return _MercuryUnit; }
            set
            {
                if (_MercuryUnit != value)
                {
                    _MercuryUnit = value;
                    OnPropertyChanged("MercuryUnit");
                }
            }
        }

        /// <summary>
        /// Nickel reading, display order 14; paired with NickelUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 14)]
        [Column("Nickel", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Nickel")]
        [Description("Nickel")]
        public double Nickel
        {
            get { return _Nickel; }
            set
            {
                _Nickel = value;
                OnPropertyChanged(nameof(Nickel));
            }
        }

        /// <summary>
        /// Unit for Nickel, tied to it by Parent("Nickel").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Nickel")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "NickelUnit")]
        [DisplayName("Nickel Unit")]
        public LiquidMaterialTestUnitLookupValue NickelUnit
        {
            get { return _NickelUnit; }
            set
            {
                if (_NickelUnit != value)
                {
                    _NickelUnit = value;
                    OnPropertyChanged("NickelUnit");
                }
            }
        }

        /// <summary>
        /// Selenium reading, display order 15; paired with SeleniumUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 15)]
        [Column("Selenium", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Selenium")]
        [Description("Selenium")]
        public double Selenium
        {
            get { return _Selenium; }
            set
            {
                _Selenium = value;
                OnPropertyChanged(nameof(Selenium));
            }
        }

        /// <summary>
        /// Unit for Selenium, tied to it by Parent("Selenium").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Selenium")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "SeleniumUnit")]
        [DisplayName("Selenium Unit")]
        public LiquidMaterialTestUnitLookupValue SeleniumUnit
        {
            get { return _SeleniumUnit; }
            set
            {
                if (_SeleniumUnit != value)
                {
                    _SeleniumUnit = value;
                    OnPropertyChanged("SeleniumUnit");
                }
            }
        }

        /// <summary>
        /// Silver reading, display order 16; paired with SilverUnit.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 16)]
        [Column("Silver", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Silver")]
        [Description("Silver")]
        public double Silver
        {
            get { return _Silver; }
            set
            {
                _Silver = value;
                OnPropertyChanged(nameof(Silver));
            }
        }

        /// <summary>
        /// Unit for Silver, tied to it by Parent("Silver").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Silver")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "SilverUnit")]
        [DisplayName("Silver Unit")]
        public LiquidMaterialTestUnitLookupValue SilverUnit
        {
            get { return _SilverUnit; }
            set
            {
                if (_SilverUnit != value)
                {
                    _SilverUnit = value;
                    OnPropertyChanged("SilverUnit");
                }
            }
        }

        /// <summary>
        /// Zinc reading, display order 17; the last numeric reading in display order.
        /// </summary>
        [View(ViewType.Detail, PropertyGridAppendRule.Default, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 17)]
        [Column("Zinc", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Zinc")]
        [Description("Zinc")]
        public double Zinc
        {
            get { return _Zinc; }
            set
            {
                _Zinc = value;
                OnPropertyChanged(nameof(Zinc));
            }
        }

        /// <summary>
        /// Unit for Zinc, tied to it by Parent("Zinc").
        /// </summary>
        [Cache]
        [View(ViewType.Lookup, PropertyGridAppendRule.Default, 3, XAppend = PropertyGridAppendRule.Never)]
        [LookupProperty("LiquidMaterialTestUnitLookup")]
        [Parent("Zinc")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ZincUnit")]
        [DisplayName("Zinc Unit")]
        public LiquidMaterialTestUnitLookupValue ZincUnit
        {
            get { return _ZincUnit; }
            set
            {
                if (_ZincUnit != value)
                {
                    _ZincUnit = value;
                    OnPropertyChanged("ZincUnit");
                }
            }
        }

        /// <summary>
        /// Free text shown in a text area, last in display order. The VarChar column has no length
        /// given and there is no StringLength check here, unlike PerformedBy, so no length limit is
        /// enforced at this level.
        /// </summary>
        [DisplayName("Comments")]
        [System.ComponentModel.DataAnnotations.Display(Order = 18)]
        [View(ViewType.TextArea, PropertyGridAppendRule.Default, 3)]
        [Column("Comments", SqlDbType.VarChar)]
        [Description("Comments related to the water test.")]
        public string Comments
        {
            get { return _Comments; }
            set
            {
                // Notifies only on a real change, as PerformedBy does.
                if (_Comments != value)
                {
                    _Comments = value;
                    OnPropertyChanged(nameof(Comments));
                }
            }
        }

        #endregion
        #endregion

        #region Lookups

        /// <summary>
        /// Returns the cached static lookup if one exists. Otherwise it builds a new DBSet over the
        /// connection provider of this instance's inherited _DBSet, wraps it in a lookup and stores
        /// it. The first instance of T to read this property therefore fixes the provider used by
        /// every later instance of T. Browsable(false) hides it from ComponentModel-based property
        /// grids, while the unit properties still reach it by name through LookupProperty.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Material Concentration Unit")]
        public EntityMirrorLookup<LiquidMaterialTestUnitLookupValue> LiquidMaterialTestUnitLookup =>
            _LiquidMaterialTestUnitLookup ??
            (_LiquidMaterialTestUnitLookup = new EntityMirrorLookup<LiquidMaterialTestUnitLookupValue>(new DBSet<LiquidMaterialTestUnitLookupValue>(_DBSet.ConnectionProvider)));

        #endregion

        #region Constructors

        /// <summary>
        /// Passes both arguments to WaterTestBase and adds nothing else, so the defaults above come
        /// only from field initializers. The dbSet given here is what _DBSet refers to when the
        /// lookup is first built.
        /// </summary>
        protected StormwaterTestBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings) : base(dbSet, moduleSettings)
        {
        }

        #endregion
    }
}
