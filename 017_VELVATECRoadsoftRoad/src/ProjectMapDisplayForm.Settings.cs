/*
 * Holds the serializable settings for the project map display form: a background color and a flag
 * for whether the legend shows activity types. Each setter stores a new value and raises a
 * property-change notification only when that value differs from the stored field.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using C1.Framework.Rendering;
using C1.Win.C1Gauge;
using DALRINOR.BasicMath;
using DALRINOR.ExceptionHandling;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.ExceptionMessageBox;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Report;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX;
using PaperSize = System.Drawing.Printing.PaperSize;

namespace VELVATEC.Roadsoft.Road
{
    [Serializable()]
    public class ProjectMapDisplayFormSettings : ModuleSettingsBase
    {
        #region Fields

        Color _BackgroundColor;
        /// <summary>
        /// Nullable so that an unset flag can be told apart; the getter replaces null with true on
        /// first read.
        /// </summary>
        bool? _IsActivityTypeLegend;

        #endregion
        #region Properties

        public Color BackgroundColor
        {
            get { return _BackgroundColor; }
            set { if (value != _BackgroundColor) { _BackgroundColor = value; OnPropertyChanged(nameof(BackgroundColor)); } }
        }

        public bool IsActivityTypeLegend
        {
            get { if (_IsActivityTypeLegend == null) { _IsActivityTypeLegend = true; } return _IsActivityTypeLegend.Value; }
            // Compares against the nullable field, so while it is still null, even assigning true
            // stores it and raises a notification.
            set { if (value != _IsActivityTypeLegend) { _IsActivityTypeLegend = value; OnPropertyChanged(nameof(IsActivityTypeLegend)); } }
        }

        #endregion
        #region Methods

        public override void Initialize(IModuleManager moduleManager, RoadsoftModuleType module)
        {
            base.Initialize(moduleManager, module);


        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext contextIsUseless)
        {
           
        }

        #endregion
    }
}
