using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Globalization;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	#region ** Chart3DSymbolStyle
    /// <summary>
    /// Edited in the property grid as an expandable object. Every setter calls NotifyChanges so the
    /// owning chart repaints.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DSymbolStyle : Notifier
	{
		/// <summary>
		/// Symbol size in pixels, as shown by ToString. It defaults to 5 when the parameterless
		/// constructor is used.
		/// </summary>
		int _size = 5;
		Color _color = Color.Empty;
		/// <summary>
		/// Until Shape is set this keeps the enum's default value, and shapeAssigned stays false.
		/// </summary>
		SymbolShapeEnum _symbolShape ;
        /// <summary>
        /// Set by the Shape setter even when the value does not change, so callers can tell an
        /// explicit assignment from the default.
        /// </summary>
        internal bool shapeAssigned = false;
        //OutLine Color:default color is empty
        Color _outLines = Color.Empty;
        /// <summary>
        /// Never negative. The setter clamps negative input to 0.
        /// </summary>
        int _outlineWidth = 1;

		internal Chart3DSymbolStyle() :base()
		{
		}

		/// <summary>
		/// Leaves shapeAssigned false even though a shape is passed in; only the Shape setter marks
		/// it assigned.
		/// </summary>
		internal Chart3DSymbolStyle(int size, Color col, SymbolShapeEnum symbolShape):base()
		{
			_size = size;
			_color = col;
			_symbolShape = symbolShape;
		}

		#region ** public properties
		/// <summary>
		/// Gets or sets the size of a data point symbol
		/// </summary>
        [
		LocalizedDescription("Gets or sets the size of a data point symbol"),
        RefreshProperties( RefreshProperties.Repaint ), XmlAttribute
        ]
		public int Size
		{
			get
			{ 
				return _size;
			}
			set
			{ 
					_size = value;
					NotifyChanges();
			}
		}
		/// <summary>
		/// Gets or sets the color of a data point symbol
		/// </summary>
		[
		LocalizedDescription("Gets or sets the color of a data point symbol"),
        RefreshProperties( RefreshProperties.Repaint ), XmlAttribute
        ]
		public Color Color
		{
			get
			{
				return _color;
			}
			set
			{
					_color = value;
					NotifyChanges();
			}
		}
		/// <summary>
		/// Gets or sets the shape of a data point symbol
		/// </summary>
        [
		LocalizedDescription("Gets or sets the shape of a data point symbol"),
        RefreshProperties( RefreshProperties.Repaint ), XmlAttribute
		]
		public SymbolShapeEnum Shape
		{
			get
			{
				return _symbolShape;
			}
			set
			{
                // Marked before the equality check, so assigning the current shape still counts as
                // an explicit choice, but raises no change notification.
                shapeAssigned = true;
				if ( _symbolShape != value )
				{	
					_symbolShape = value;
					NotifyChanges();
				}
			}
		}
        /// <summary>
        /// Returns a description of the symbol style
        /// </summary>
        /// <returns>A string representing the style</returns>
        public override string ToString()
		{
			// Gives, for example, "Box, Color [Red], 5 pixel(s)" in the property grid, using the
			// enum and Color default ToString forms.
			return _symbolShape.ToString() + ", " + _color.ToString() + ", " + _size.ToString() + " pixel(s)";
		}

        /// <summary>
        /// Gets or sets the outline color of the data point symbol
        /// </summary>
        [
        LocalizedDescription("Gets or sets the outline color of the data point symbol"),
        RefreshProperties(RefreshProperties.Repaint), XmlAttribute
        ]
        public Color OutlineColor
        {
            get
            {
                return _outLines;
            }
            set
            {
                _outLines = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the outline width of the data point symbol
        /// </summary>
        [
        LocalizedDescription("Gets or sets the outline width of the data point symbol"),
        RefreshProperties(RefreshProperties.Repaint), DefaultValue(1), XmlAttribute
        ]
        public int OutlineWidth
        {
            get
            {
                return _outlineWidth;
            }
            set
            {
                // Clamps instead of throwing, so a width of -3 is stored as 0.
                if (value < 0)
                    value = 0;
                _outlineWidth = value;
                NotifyChanges();
            }
        }
		#endregion
	}
	#endregion

	#region ** Chart3DLineStyle
	/// <summary>
	/// This class contains attributes, used to describe a line in a chart. 
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DLineStyle: Notifier
	{
		/// <summary>
		/// Defaults to 0. Together with Black and Solid this is the state that IsDefault checks and
		/// Reset restores.
		/// </summary>
		float _thickness;
		Color _color = Color.Black;
		LinePatternEnum _linePattern;

		internal Chart3DLineStyle():base()
		{
		}

		internal Chart3DLineStyle(float thickness, Color col, LinePatternEnum linePattern):base()
		{
			_thickness = thickness;
			_color = col;
			_linePattern = linePattern;
		}

		#region ** public properties
		/// <summary>
		/// Gets or sets the thickness of a plotted line
		/// </summary>
		[
		LocalizedDescription("Gets or sets the thickness of a plotted line"),
        RefreshProperties( RefreshProperties.Repaint ), XmlAttribute
        ]
		public float Thickness
		{
			get
			{ 
				return  _thickness;
			}
			set
			{ 
				// A value outside 0..1000, or equal to the current one, is dropped silently with
				// no notification. For example, 1500 leaves the old thickness in place.
				if ( _thickness != value && value >= 0 && value <= 1000 )
				{
						_thickness = value;
						NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the color of a plotted line
		/// </summary>
		[
		LocalizedDescription("Gets or sets the color of a plotted line"),
        RefreshProperties( RefreshProperties.Repaint ), XmlAttribute
		]
		public Color Color
		{
			get
			{ 
				return _color;
			}
			set
			{ 
				_color = value;
				NotifyChanges();
			}
		}
		/// <summary>
		/// Gets or sets the pattern of a plotted line
		/// </summary>
		[
		LocalizedDescription("Gets or sets the pattern of a plotted line"),
        RefreshProperties( RefreshProperties.Repaint ), XmlAttribute
        ]
		public LinePatternEnum Pattern
		{
			get
			{ 
				return _linePattern;
			}
			set
			{ 
				// not checking for change so if end-dev do change, 
				// he still will get a PropertyChanged event.
				_linePattern = value;
				NotifyChanges();
			}
		}
		#endregion

		/// <summary>
		/// Overridden. Provides the read-only description text for the tpye converter.
		/// </summary>
		/// <returns>The description text</returns>
        public override string ToString()
		{
			// Uses the current culture so the thickness shows with the user's decimal separator,
			// for example "1,5" under a comma locale.
			return _color.ToString() + ", " + _thickness.ToString(CultureInfo.CurrentCulture) + " pixel(s), " + _linePattern.ToString();
		}

		/// <summary>
		/// The caller owns the returned Pen and must dispose it.
		/// </summary>
		internal Pen CreatePen()
		{
			// The cast assumes the LinePatternEnum values line up one to one with
			// System.Drawing.Drawing2D.DashStyle.
			return new Pen( _color, _thickness )
			{
				DashStyle = (DashStyle)_linePattern
			};
		}

		internal bool IsDefault
		{
			get
			{
				// Compares against the values Reset assigns. Keep this check and Reset in step.
				return ( _thickness == 0f && Color.Equals( Color.Black ) && _linePattern == LinePatternEnum.Solid );
			}
		}

		/// <summary>
		/// Raises no change notification, unlike the property setters.
		/// </summary>
		internal void Reset()
		{
			_thickness = 0;
			_color = Color.Black;
			_linePattern = LinePatternEnum.Solid;
		}
	}
	#endregion
}
