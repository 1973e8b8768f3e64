/*
 * Edits traffic volume, design volume and commercial percentage for a selection of road segments
 * at once. LoadBindingSource fills the binding source from a select stored procedure, and
 * PreloadMultiEditValues and Save then read it as a DataView, so it must run first. Preloading
 * copies a value into a field only when every selected row holds the same one, and it writes the
 * backing fields directly so that preloaded values never count as edits. The property setters set
 * a changed flag, and Save sends only the flagged fields together with the segment IDs.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.SmartPropertyGrid;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
	internal class Traffic : MultiEditBase
    {
        #region Private members

        /// <summary>
        /// Percentage of traffic that is commercial, bound through CommercialString and kept
        /// between 0 and 100 by the grid validator.
        /// </summary>
        private decimal _Commercial;
        /// <summary>
        /// Each changed flag is set only by its setter when the value really differs and is cleared
        /// after a save; together they decide which parameters Save sends.
        /// </summary>
        private bool _CommercialChanged;
        private readonly BindingSource _BindingSource = new BindingSource();
        private LowMediumHighVolume _Volume;
        private bool _VolumeChanged;
        private LowMediumHighVolume _VolumeDesign;
        private bool _VolumeDesignChanged;
        #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="Traffic"/> class.
		/// </summary>
		public Traffic()
		{

		}

        #region Public Properties

        public decimal Commercial
        {
            get { return _Commercial; }
            set
            {
                // Assigning the value already held raises no change notification and leaves the
                // field unmarked, so it is not saved.
                if (_Commercial != value)
                {
                    _Commercial = value;
                    OnPropertyChanged(nameof(Commercial));
                    _CommercialChanged = true;
                }
            }
        }

        /// <summary>
        /// The grid edits this text form; text that does not parse is ignored and the previous
        /// value stays, e.g. "abc" changes nothing while "12.5" sets Commercial to 12.5 and marks
        /// it changed.
        /// </summary>
        public string CommercialString
        {
            get { return Commercial.ToString(); }
            set
            {
                decimal tmp;
                if (!decimal.TryParse(value, out tmp))
                    return;

                Commercial = tmp;
            }
        }

        public LowMediumHighVolume Volume
        {
            get { return _Volume; }
            set
            {
                if (_Volume != value)
                {
                    _Volume = value;
                    OnPropertyChanged(nameof(Volume));
                    _VolumeChanged = true;
                }
            }
        }

        public LowMediumHighVolume VolumeDesign
        {
            get { return _VolumeDesign; }
            set
            {
                if (_VolumeDesign != value)
                {
                    _VolumeDesign = value;
                    OnPropertyChanged(nameof(VolumeDesign));
                    _VolumeDesignChanged = true;
                }
            }
        }

        #endregion

        #region Overrides

        protected override void BindPropertyGridForEditing()
        {
            var categoryHandle = PropertyGrid.AppendRootCategory(0, "Traffic");

            PropertyGrid.AppendProperty(categoryHandle, 0, "Traffic Volume", this, nameof(Volume), "Low/Med/High rating for actual volume of traffic on the segments.");
            PropertyGrid.AppendProperty(categoryHandle, 0, "Road Design", this, nameof(VolumeDesign), "Low/Med/High rating for volume of traffic these road segments have been designed for.");
            
            var commmercialProp = PropertyGrid.AppendProperty(categoryHandle, 0, "% Commercial", this, nameof(CommercialString), "Percentage of traffic on these road segments that is commercial.");
            commmercialProp.Property.Value.Validator = new PropertyValidatorMinMaxEx(0m, 100m);
            
            PropertyGrid.AdjustLabelColumn();
        }

        protected override BindingSource LoadBindingSource()
        {
            // Later methods cast DataSource to DataView, so they depend on this assignment.
            _BindingSource.DataSource = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_TrafficVolume");

            return _BindingSource;
        }

        public override void PreloadMultiEditValues()
        {
            DataView view = (DataView)_BindingSource.DataSource;

            // Only one distinct code means every segment agrees, e.g. codes {2,2,2} give Volume 2
            // while {1,2} leave it unchanged; a user edit already made is never overwritten.
            List<byte> traffVolVals = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["TrafVolCode"].ToString())).Distinct().ToList();
            if (!_VolumeChanged && traffVolVals.Count == 1)
                _Volume = (LowMediumHighVolume)traffVolVals[0];

            if (!_VolumeDesignChanged)
            {
                List<byte> traffVolDesignVals = view.ToTable().AsEnumerable().Select(r => byte.Parse(r["TrafVolDesignCode"].ToString())).Distinct().ToList();
                if (traffVolDesignVals.Count == 1)
                    _VolumeDesign = (LowMediumHighVolume)traffVolDesignVals[0];
            }

            if(!_CommercialChanged)
            {
                // Parses each row's Commercial text; rows such as 10, 10 and 15 give two distinct
                // values, so the field keeps its current value.
                List<decimal> commercialVals = view.ToTable().AsEnumerable().Select(r => decimal.Parse(r["Commercial"].ToString())).Distinct().ToList();
                if (commercialVals.Count == 1)
                    _Commercial = commercialVals[0];
            }
        }

        public override bool Save()
        {
            if (!DataChanged)
                return false;

            // The list holds alternating parameter names and values, as the Save overload expects.
            var data = new List<object>();

            // The selected segment IDs are sent as one XML string built with Segments and
            // SegmentID as element names.
            string idXml = ((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList().CreateXmlIDString("Segments", "SegmentID");
            data.Add("@IDs");
            data.Add(idXml);

            if (_VolumeChanged)
            {
                data.Add("@TrafVol");
                // The enum goes through int to a byte for the parameter.
                data.Add((byte)(int)_Volume);
            }

            if (_VolumeDesignChanged)
            {
                data.Add("@TrafVolDesign");
                data.Add((byte)(int)_VolumeDesign);
            }

            if (_CommercialChanged)
            {
                data.Add("@Commercial");
                data.Add(_Commercial);
            }

            Save("dbo.ROAD_MultiEditUpdate_TrafficVolume", data.ToArray());

            // Clearing the flags keeps a later save without edits from sending the same values
            // again.
            _VolumeChanged = _VolumeDesignChanged = _CommercialChanged = false;

            return true;
        }
        #endregion
    }
}
