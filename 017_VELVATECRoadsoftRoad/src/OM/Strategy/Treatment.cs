namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A road treatment as a strategy uses it (table Strategy_Treatments): the road treatment, the subtype it is
    /// applied to and its base cost.
    /// </summary>
    public class Treatment
    {
        public OM.Treatment TreatmentOM { get; set; }
        public int StrategyID { get; set; }
        public int SubTypeID { get; set; }
        public bool Use { get; set; }

        private decimal? _BaseCost;
        /// <summary>The cost per lane-mile; the road treatment's until the strategy sets its own.</summary>
        public decimal BaseCost { get { return _BaseCost ?? (decimal)TreatmentOM.CostPerLaneMile; } set { _BaseCost = value; } }

        public int TreatmentID { get { return TreatmentOM.ID; } }
        public string Name { get { return TreatmentOM.Name; } }
        public string Type { get { return TreatmentOM.Type; } }
        public int TypeCode { get { return TreatmentOM.TypeCode; } }
        public byte MinTrig { get { return TreatmentOM.MinTrig; } }
        public byte MaxTrig { get { return TreatmentOM.MaxTrig; } }
        public byte Reset { get { return TreatmentOM.Reset; } }
        public double Cost { get { return (double)BaseCost; } }

        /// <summary>
        /// The treatment as the design grids list it: its name, then after a '|' its trigger range and the
        /// rating it resets to ("Range" and "=>" are the parts the planner's tool tip reads).
        /// </summary>
        public string TreatmentGridName { get { return Name + "|Range " + MinTrig + "-" + MaxTrig + " => " + Reset; } }

        public override string ToString()
        {
            return Name;
        }
    }
}
