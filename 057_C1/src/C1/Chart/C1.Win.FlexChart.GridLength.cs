using C1.Win.Chart.Localization;
using System;

namespace C1.Chart
{
    /// <summary>
    /// <para>The GridLength structure specifies the measurement unit that is used to
    /// calculate the size of a Grid column or row. This structure contains a
    /// Value and a UnitType property. You can create a GridLength in code
    /// by calling its constructor which takes Value and UnitType as arguments.</para>
    /// </summary>
    public class GridLength
    {
        /// <summary>
        /// Initializes a new instance of the GridLength structure using
        /// the specified value.
        /// </summary>
        /// <param name="pixels">
        /// A Double value that represents the size of a pixel unit.
        /// </param>
        public GridLength(double pixels)
            : this(pixels, GridUnitType.Pixel)
        {
        }

        /// <summary>
        /// Initializes a new instance of the GridLength structure using a specified
        /// size and unit type.
        /// </summary>
        /// <param name="value">
        /// The size of the value.
        /// </param>
        /// <param name="unit">
        /// The unit type of the value. The following values are possible:
        /// GridUnitType.Auto, GridUnitType.Pixel, GridUnitType.Star.
        /// </param>
        public GridLength(double value, GridUnitType unit)
        {
            // Auto ignores the given value, so every Auto instance reports Value 0; new
            // GridLength(5, GridUnitType.Auto).Value is 0, and s_auto may pass 1.0 without effect.
            _value = (unit == GridUnitType.Auto) ? 0.0 : value;
            _unitType = unit;
        }

        #region Public Properties

        /// <summary>
        /// Gets the Double value of the GridLength structure. The returned value
        /// must be interpreted in the context of what the UnitType property
        /// specifies for the GridLength structure.
        /// </summary>
        [C1Description("GridLength.Value", "Returns value part of this GridLength instance.")]
        public double Value
        {
            get { return (_value); }
        }

        /// <summary>
        /// Gets a value that indicates what the Value property
        /// of a GridLength represents. This property returns one of the GridUnitType
        /// enumeration values.
        /// </summary>
        [C1Description("GridLength.UnitType", "Returns unit type of this GridLength instance.")]
        public GridUnitType UnitType
        {
            get { return (_unitType); }
        }

        /// <summary>
        /// Gets a value that indicates whether a GridLength holds a weighted
        /// proportion of available space.
        /// </summary>
        [C1Description("GridLength.IsStar", "Returns true if this GridLength instance holds weighted propertion of available space.")]
        public bool IsStar
        {
            get { return (_unitType == GridUnitType.Star); }
        }

        /// <summary>
        /// Gets a value that indicates whether a GridLength has Pixel
        /// as the UnitType.
        /// </summary>
        [C1Description("GridLength.IsAbsolute", "Returns true if this GridLength instance holds an absolute (pixel) value.")]
        public bool IsAbsolute
        {
            get { return (_unitType == GridUnitType.Pixel); }
        }

        /// <summary>
        /// Gets a value that represents whether a GridLength has Auto as its
        /// UnitType.
        /// </summary>
        [C1Description("GridLength.IsAuto", "Returns true if this GridLength instance is automatic (not specified).")]
        public bool IsAuto
        {
            get { return (_unitType == GridUnitType.Auto); }
        }

        /// <summary>
        /// Gets a GridLength instance whose UnitType property is set to Auto.
        /// </summary>
        [C1Description("GridLength.Auto", "Returns initialized Auto GridLength value.")]
        public static GridLength Auto
        {
            // All callers share this one instance; no shown member can change it after
            // construction.
            get { return s_auto; }
        }

        #endregion // Public Properties

        // fields
        private static readonly GridLength s_auto = new GridLength(1.0, GridUnitType.Auto);
        /// <summary>
        /// These fields are set only in the constructor. This is a class with no Equals override,
        /// so two GridLength(10) instances compare equal only by reference.
        /// </summary>
        private double _value;
        private GridUnitType _unitType;
    }
}
