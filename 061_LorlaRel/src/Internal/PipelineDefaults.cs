using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Management;
using System.Windows.Forms;
using System.Windows;
using LorlaRel.RTL;
using System.Diagnostics.CodeAnalysis;
using GisHelpers = LorlaRel.RENNORIX.__Global;

namespace Internal
{
    /// <summary>
    /// Defaults.
    /// </summary>
	internal class PipelineDefaults
	{
		/// <summary>
		/// Contour smooth factor.
		/// </summary>
		public const double ContourSmoothFactor = 0.001    ;
		/// <summary>
		/// Adjustment.
		/// </summary>
		public const double Adjustment = 0.0001   ;
		/// <summary>
		/// Cell size in pixel layer.
		/// </summary>
		public const int    PixelCellSize = 1        ;
		/// <summary>
		/// Field length in shape file.
		/// </summary>
		public const int    FieldLength = 20       ;
		/// <summary>
		/// Contour offset.
		/// </summary>
		public const double ContourOffset = 0.0      ;
		/// <summary>
		/// Contour interval.
		/// </summary>
		public const double ContourInterval = 100.0    ;
		/// <summary>
		/// False value.
		/// </summary>
		public const bool   FalseValue = false    ;
		/// <summary>
		/// NoData value.
		/// </summary>
		public const double NoDataValue = -9999.0  ;
		/// <summary>
		/// Minimal Contour Size.
		/// </summary>
		public const double MinContourSize = 0.0      ;
        /// <summary>
        ///  Enable/Disable smoothing .
        /// </summary>
        public const bool   Smoothen = false      ;
        /// <summary>
        /// Value of smoothing factor.
        /// </summary>
        public const int    SmoothFactor = 5          ;
	}
}
