/*
 * Turns a per-ton material price into per-square-yard costs for a treatment's road surface and
 * shoulders. The constructor stores the treatment and the width data. Form_Shown builds the entry
 * grid, bound to the public properties below, and runs CalculateCosts. CalculateCosts runs again
 * after every entry change and rebuilds the read-only results grid. The two calculated fields are
 * the state shared with the Apply handler, which refuses a surface cost of zero or less and
 * otherwise writes both costs onto the treatment and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Road.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    public partial class TreatmentTonToSqYdCalcForm : Shared.RSLDCBaseForm
    {
        #region C#fields declared by AION
        /// <summary>
        /// These are bound by name to the entry grid in Form_Shown, so renaming one means changing
        /// its string there. The thicknesses multiply the one-inch cost, so they act as inches.
        /// </summary>
        public double _CostPerTon { get; set; }
        public int _MaterialWeight { get; set; }
        public double _RoadThickness { get; set; }
        public double _LeftShoulderThickness { get; set; }
        public double _RightShoulderThickness { get; set; }

        /// <summary>
        /// Receives the calculated costs only when Apply succeeds.
        /// </summary>
        private Treatment _Treatment;
        /// <summary>
        /// Supplies the road and shoulder widths that are shown read-only and used in every area
        /// calculation.
        /// </summary>
        private SurfaceTypeDefinitionForm.TonToSqYdCalcData _TonData;

        /// <summary>
        /// Written by CalculateCosts and read by Apply. Both start at zero, which keeps Apply
        /// blocked until a calculation gives a positive surface cost.
        /// </summary>
        private double _CalculatedSurfaceCost;
        private double _CalculatedShoulderCost;
        #endregion

        #region Constructors

        public TreatmentTonToSqYdCalcForm( Treatment treatment ,  SurfaceTypeDefinitionForm.TonToSqYdCalcData tonData )
        {
            InitializeComponent();

            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _ApplyButton.Image = Properties.Resources.apply;

            _Treatment = treatment;
            _TonData = tonData;

            _MaterialWeight = 110;  // 1 syd of compacted HMA at 1 inch depth
        }

        #endregion

        #region Private methods
        private void _ApplyButton_Click( object sender, EventArgs e )
        {
            try
            {
                // Only the surface cost is checked; a zero shoulder cost is accepted. Each input
                // at or below zero is listed. If all are positive but the rounded cost is still
                // 0.00 (cost per ton below about 0.09, with weight 110 and thickness 1), the
                // message lists nothing.
                if ( _CalculatedSurfaceCost <= 0 )
                {
                    string missing_inputs = string.Empty;

                    if ( _CostPerTon <= 0 )
                        missing_inputs = missing_inputs + Environment.NewLine + "* Cost Per Ton is missing.";

                    if ( _MaterialWeight <= 0 )
                        missing_inputs = missing_inputs + Environment.NewLine + "* Material Weight is missing.";

                    if ( _RoadThickness <= 0 )
                        missing_inputs = missing_inputs + Environment.NewLine + "* Road Material Thickness is missing.";

                    MessageBox.Show( this, "Unable to apply: Calculated cost is zero." + missing_inputs
                        , "Unable to Apply Changes"
                        , MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                // Stored in the current culture's default number format; the shoulder value is not
                // rounded.
                _Treatment.SurfaceString = _CalculatedSurfaceCost.ToString();
                _Treatment.ShoulderString = _CalculatedShoulderCost.ToString();

                // Setting DialogResult before Close lets the caller of ShowDialog see OK. Cancel
                // or Esc closes without touching the treatment.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch ( Exception exc )
            {
                // Errors are reported and the form stays open.
                DALRINOR.Common.Utils.CommonUtils.DisplayException( exc, this );
            }
        }

        private void Form_Shown( object sender, EventArgs e )
        {
            try
            {
                // Calculator Entry
                PropertyEnumerator entry_enu = _PropertyGridEntry.AppendRootCategory( 0, "Ton to Sq.Yd. Calculation" );
                // Each validator keeps its value within the given range. The weight is an int, so
                // its bounds are ints.
                _PropertyGridEntry.AppendProperty( entry_enu, 0, "Current Cost per Ton ($)", this, "_CostPerTon", "e.g. Asphalt was about $70/ton in 2013" ).Property.Value.Validator = new PropertyValidatorMinMaxEx( 0d, 1000d );
                _PropertyGridEntry.AppendProperty( entry_enu, 0, "Material Weight per sq unit", this, "_MaterialWeight", "The 110 default is 1 syd of compacted HMA at 1 inch depth.  Change value for other material." ).Property.Value.Validator = new PropertyValidatorMinMaxEx( 0, 10000 );
                // The widths are read-only, so only price, weight and thicknesses change the
                // results.
                _PropertyGridEntry.AppendManagedProperty( entry_enu, 0, "Road Width", typeof( double ), ( double )_TonData.RoadWidth, string.Empty ).Property.Value.ReadOnly = true;
                _PropertyGridEntry.AppendProperty( entry_enu, 0, "Road Material Thickness", this, "_RoadThickness", "For example, overlay thickness" ).Property.Value.Validator = new PropertyValidatorMinMaxEx( 0d, 1000d );
                _PropertyGridEntry.AppendManagedProperty( entry_enu, 0, "Left Shoulder Width", typeof( double ), ( double )_TonData.LSWidth, string.Empty ).Property.Value.ReadOnly = true;
                _PropertyGridEntry.AppendProperty( entry_enu, 0, "Left Shoulder Thickness", this, "_LeftShoulderThickness", string.Empty ).Property.Value.Validator = new PropertyValidatorMinMaxEx( 0d, 1000d );
                _PropertyGridEntry.AppendManagedProperty( entry_enu, 0, "Right Shoulder Width", typeof( double ), ( double )_TonData.RSWidth, string.Empty ).Property.Value.ReadOnly = true;
                _PropertyGridEntry.AppendProperty( entry_enu, 0, "Right Shoulder Thickness", this, "_RightShoulderThickness", string.Empty ).Property.Value.Validator = new PropertyValidatorMinMaxEx( 0d, 1000d );

                _PropertyGridEntry.AdjustLabelColumn();

                // Runs once here so results appear before any edit.
                CalculateCosts();
            }
            catch ( Exception exc )
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException( exc, this );
            }
        }

        private void _PropertyGridEntry_PropertyChanged( object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e )
        {
            // Every edit recomputes all results from scratch.
            CalculateCosts();
        }

        /// <summary>
        /// The cost per square yard at one inch is the ton price divided by the square yards one
        /// ton covers (2000 / weight). Each area's tons per mile is width × 5280 / 9 square yards ×
        /// weight × thickness / 2000, which treats width as feet and weight as pounds. With
        /// $70/ton, weight 110, road width 24 and thickness 2, this gives 70 / 18.18 ≈ 3.85 per
        /// square yard, and 14080 sq yd × 110 × 2 / 2000 = 1548.8 tons.
        /// </summary>
        private void CalculateCosts()
        {
            try
            {
                // Without clearing, each recalculation would add another set of categories.
                _PropertyGridResults.Clear();

                // Costs per 1 per 1 inch thickness
                double cost_per_syd = Math.Round( _CostPerTon / ( 2000 / ( double )_MaterialWeight ), 2 );

                // Road Calculations
                double mass_of_material_road = Math.Round( _TonData.RoadWidth * 5280d / 9d * _MaterialWeight * _RoadThickness / 2000, 1 );
                // Reversing the ton conversion gives square yards times thickness: 1548.8 × 2000 /
                // 110 = 28160.0, which is 14080 × 2.
                double yds_of_material_road = Math.Round( mass_of_material_road * ( 2000d / _MaterialWeight ), 1 );
                // The surface cost is per square yard and does not depend on width: 2 × 3.85 =
                // 7.70.
                _CalculatedSurfaceCost = Math.Round( _RoadThickness * cost_per_syd, 2 );
                double cost_per_mile_road = Math.Round( mass_of_material_road * _CostPerTon, 2 );
                // Halving treats the road width as two lanes, so 1548.8 × 70 = 108416.00 per mile
                // becomes 54208.00.
                double cost_per_lane_mile_road = Math.Round( cost_per_mile_road / 2, 2 );

                // LS Calculations
                double mass_of_material_ls = Math.Round( _TonData.LSWidth * 5280d / 9d * _MaterialWeight * _LeftShoulderThickness / 2000, 1 );
                // Shoulders use the road formulas with their own width and thickness; a zero width
                // or thickness gives zeros.
                double yds_of_material_ls = Math.Round( mass_of_material_ls * ( 2000d / _MaterialWeight ), 1 );
                double cost_per_syd_ls = Math.Round( _LeftShoulderThickness * cost_per_syd, 2 );

                double cost_per_mile_ls = Math.Round( mass_of_material_ls * _CostPerTon, 2 );
                double cost_per_lane_mile_ls = Math.Round( cost_per_mile_ls / 2, 2 );

                // RS Calculations
                double mass_of_material_rs = Math.Round( _TonData.RSWidth * 5280d / 9d * _MaterialWeight * _RightShoulderThickness / 2000, 1 );
                double yds_of_material_rs = Math.Round( mass_of_material_rs * ( 2000d / _MaterialWeight ), 1 );
                double cost_per_syd_rs = Math.Round( _RightShoulderThickness * cost_per_syd, 2 );

                double cost_per_mile_rs = Math.Round( mass_of_material_rs * _CostPerTon, 2 );
                double cost_per_lane_mile_rs = Math.Round( cost_per_mile_rs / 2, 2 );

                double shoulder_width = ( double )_TonData.LSWidth + ( double )_TonData.RSWidth;
                // A width-weighted average of the two shoulders' per-yard costs. With no shoulder
                // width the division is skipped and the cost is 0. For example, left width 4 at
                // 3.85 and right width 8 at 7.70 give (15.40 + 61.60) / 12 ≈ 6.42.
                _CalculatedShoulderCost = shoulder_width > 0
                    ? ( ( _TonData.LSWidth * cost_per_syd_ls ) + ( _TonData.RSWidth * cost_per_syd_rs ) ) / shoulder_width
                    : 0;

                // This first category holds, in bold, the two values Apply writes; the categories
                // after it are for reference only.
                PropertyEnumerator result_enu = _PropertyGridResults.AppendRootCategory( 0, "Calculated Results:" );

                PropertyEnumerator item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Road $/Sq Yd:", typeof( string ), _CalculatedSurfaceCost.ToString("C"), string.Empty );
                item.Property.Font = new Font( item.Property.Font, FontStyle.Bold );

                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Shoulder $/Sq Yd:", typeof( string ), _CalculatedShoulderCost.ToString("C"), string.Empty );
                item.Property.Font = new Font( item.Property.Font, FontStyle.Bold );


                result_enu = _PropertyGridResults.AppendRootCategory( 0, "Road Costs" );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "$ Per Mile:", typeof( string ), cost_per_mile_road.ToString("C"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "$ Per Lane Mile:", typeof( string ), cost_per_lane_mile_road.ToString("C"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Mass in Tons:", typeof( string ), mass_of_material_road.ToString("N"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Yards of Material:", typeof( string ), yds_of_material_road.ToString("N"), string.Empty );

                result_enu = _PropertyGridResults.AppendRootCategory( 0, "Left Shoulder Costs" );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "$ Per Mile:", typeof( string ), cost_per_mile_ls.ToString("C"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "$ Per Lane Mile:", typeof( string ), cost_per_lane_mile_ls.ToString("C"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Mass in Tons:", typeof( string ), mass_of_material_ls.ToString("N"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Yards of Material:", typeof( string ), yds_of_material_ls.ToString("N"), string.Empty );

                result_enu = _PropertyGridResults.AppendRootCategory( 0, "Right Shoulder Costs" );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "$ Per Mile:", typeof( string ), cost_per_mile_rs.ToString("C"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "$ Per Lane Mile:", typeof( string ), cost_per_lane_mile_rs.ToString("C"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Mass in Tons:", typeof( string ), mass_of_material_rs.ToString("N"), string.Empty );
                item = _PropertyGridResults.AppendManagedProperty( result_enu, 0, "Yards of Material:", typeof( string ), yds_of_material_rs.ToString("N"), string.Empty );

                // Disabling keeps the results grid from taking input.
                _PropertyGridResults.Enabled = false;
                _PropertyGridResults.AdjustLabelColumn();
            }
            catch ( Exception exc )
            {
                // An exception is reported, and the results grid may be left partly filled.
                DALRINOR.Common.Utils.CommonUtils.DisplayException( exc, this );
            }
        }

        #endregion
    }
}
