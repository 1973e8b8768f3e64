/*
 * Exposes the settings of a lighting and shadow effect engine as designer properties, each of
 * which reads or writes either one element's stored preset or the engine's global settings.
 * ElementName picks the target: when the engine holds a preset with a value array for that name,
 * accessors go through GetValue and SetValue, using GetParameterIndex to find the slot; otherwise
 * they use the matching engine property. Every property setter raises Changed afterwards. Batch
 * methods such as LoadPreset, SetElementValue and Reset instead call Engine.NotifyChanges. The
 * nested TypeConverter lets a property grid expand the object and hides properties that do not
 * apply to the current shape, gradient and scaling choices, plus any named by PropertyFilter
 * subscribers.
 */
namespace C1.Util.VisualEffects
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Collections;
    using System.Reflection;

    /// <summary>
    /// The SmartPainter provides possibility to paint UI element using a camera metaphor.
    /// This allows to easily try different sets of parameters and achieve various artistic 
    /// effects.
    /// </summary>
    [TypeConverter(typeof(SmartPainter.TypeConverter))]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SmartPainter
    {
        /// <summary>
        /// The engine that owns the global values and the per-element presets, set only by the
        /// constructor. The property accessors and LoadPreset use it without a null check, so a
        /// painter must be built with a non-null engine.
        /// </summary>
        internal SmartPainter2 Engine;
        /// <summary>
        /// Event generated when the property values are changed.
        /// </summary>
        event EventHandler Changed;
        /// <summary>
        /// Backing delegate for PropertyFilter. It is raised only from TypeConverter.GetProperties,
        /// each time the property list is built.
        /// </summary>
        event GroupOptionsHandler FilterProperties;
        /// <summary>
        /// Current element name, written through ElementName. Every accessor reads it directly to
        /// decide between the element path and the global path.
        /// </summary>
        string pq;
        /// <summary>
        /// Loaded flag exposed as IsLoaded. Besides that setter, it changes only when ElementName
        /// is given a different value, which resets it to false.
        /// </summary>
        bool pr;

        /// <summary>
        /// Internal subscription point for the private Changed event. Handlers run after each
        /// public or internal property setter, on both the element path and the global path, even
        /// when the new value equals the old one.
        /// </summary>
        internal event EventHandler ValueChanged
        {
            add { Changed += value; }
            remove { Changed -= value; }
        }

        /// <summary>
        /// Internal subscription point for FilterProperties. Handlers receive a
        /// GroupOptionsEventArgs and may fill RemovedProperties with property names that the
        /// converter should hide in addition to its own rules.
        /// </summary>
        internal event GroupOptionsHandler PropertyFilter
        {
            add { FilterProperties += value; }
            remove { FilterProperties -= value; }
        }

        /// <summary>
        /// Called by the converter with a fresh argument object. With no subscribers it does
        /// nothing, and the converter then sees RemovedProperties unchanged.
        /// </summary>
        internal void RaisePropertyFilter(object sender, GroupOptionsEventArgs e)
        {
            if(FilterProperties != null)
                FilterProperties(sender, e);
        }

        /// <summary>
        /// Raises the Changed event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event argument.</param>
        protected void OnChanged(object sender, EventArgs e)
        { 
            // The null test is needed because invoking a delegate with no subscribers would throw
            // a NullReferenceException.
            if (Changed != null)
                Changed(sender, e);
        }

        internal SmartPainter(SmartPainter2 engine)
        {
            Engine = engine;
        }

        /// <summary>
        /// Assigning the same name again is ignored. A different name, including null, clears the
        /// loaded flag so the new element is reported as not loaded.
        /// </summary>
        internal string ElementName
        {
            get { return pq; }
            set
            {
                if (this.pq != value)
                {
                    this.pr = false;
                    this.pq = value;
                }
            }
        }

        internal bool IsLoaded
        {
            get { return this.pr; }
            set { this.pr = value; }
        }

        /// <summary>
        /// True only when a name is set and the engine returns a preset whose Values array exists.
        /// An element whose preset exists but has no Values, for example after Reset, is treated
        /// like no element at all, so its accessors fall through to the engine's global properties.
        /// </summary>
        bool HasElementValues
        {
            get
            {
                if (this.pq != null)
                {
                    EffectPreset settings = Engine.GetPreset(this.pq);
                    if (settings != null && settings.Values != null)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Maps a parameter name to its slot in a value array, accepting both a short and a longer
        /// alias for most slots. For example, "Focus" and "LightFocus" both give 3, and "Rounding"
        /// and "EdgeRounding" both give 19. Slots run from 0 to 19. An unknown name throws
        /// ArgumentException rather than returning a negative index, and matching is
        /// case-sensitive.
        /// </summary>
        internal static int GetParameterIndex(string name)
        {
            switch (name)
            {
                case "Angle":
                    return 0;
                case "LightScale":
                case "Scale":
                    return 1;
                case "LightSize":
                case "Size":
                    return 2;
                case "LightFocus":
                case "Focus":
                    return 3;
                case "LightShift":
                case "Shift":
                    return 4;
                case "LightIntensity":
                case "Intensity":
                    return 5;
                case "LightShape":
                case "Shape":
                    return 6;
                case "Gradient":
                case "LightGradient":
                    return 7;
                case "EdgeWidth":
                case "Width":
                    return 8;
                case "Enabled":
                    return 9;
                case "GroupElements":
                    return 10;
                case "Scalable":
                    return 11;
                case "ScaleEffect":
                    return 12;
                case "Brightness":
                    return 13;
                case "Saturation":
                    return 14;
                case "HueShift":
                    return 15;
                case "Soft":
                case "SoftShadow":
                    return 16;
                case "Offset":
                case "ShadowOffset":
                    return 17;
                case "ShadowTransparency":
                case "Transparency":
                    return 18;
                case "EdgeRounding":
                case "Rounding":
                    return 19;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Reads one slot of the named element's preset, or returns 0 when there is no engine or no
        /// preset. It does not test Values for null. The property getters call it only after
        /// HasElementValues has confirmed the array exists.
        /// </summary>
        internal float GetValue(string elementName, string parameter)
        {
            if (Engine != null)
            {
                EffectPreset preset = Engine.GetPreset(elementName);
                if (preset != null)
                {
                    int index = SmartPainter.GetParameterIndex(parameter);
                    if (index >= 0)
                        return preset.Values[index];
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes one slot of the named element's preset and does nothing when there is no engine
        /// or no preset. It neither clamps nor notifies. The property setters clamp first and raise
        /// Changed themselves.
        /// </summary>
        internal void SetValue(string elementName, string parameter, float value)
        {
            if (Engine != null)
            {
                EffectPreset preset = Engine.GetPreset(elementName);
                if (preset != null)
                {
                    int index = SmartPainter.GetParameterIndex(parameter);
                    if (index >= 0)
                        preset.Values[index] = value;
                }
            }
        }

        /// <summary>
        /// Enables or disables the effect.
        /// </summary>
        [LocalizedDescription("Enables SmartPainter.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool Enabled
        {
            // On the element path, any nonzero value in slot 9 reads as enabled. On the global
            // path, the engine's Active flag answers.
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Enabled") != 0;

                return Engine.Active;
            }
            set
            {
                if (HasElementValues)
                {
                    // The slot is set to 1 or 0, and the preset's own Enabled flag is updated too.
                    // GetElementValue answers "Enabled" from that flag rather than from the array,
                    // so both must agree.
                    this.SetValue(this.pq, "Enabled", value ? 1 : 0);
                    Engine.GetPreset(this.pq).Enabled = value;
                }
                else
                    Engine.Active = value;
                // Raised after either path, so listeners are notified even when only the engine's
                // Active flag changed.
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the size of elements depends on control size.
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether the size of elements depends on control size.")]
        [Category("1. Global")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Scalable
        {
            // Stored as 1 or 0 in slot 11 on the element path. RefreshProperties.All makes a
            // property grid ask the converter again, which is how ScaleEffect appears or
            // disappears when this value flips.
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Scalable") != 0;

                return Engine.ScaleToBounds;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "Scalable", value ? 1 : 0);
                else
                    Engine.ScaleToBounds = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a scale factor which is used to scale elements when 
        /// Scalable property is true.
        /// </summary>
        [LocalizedDescription("Gets or sets a scale factor which is used to scale elements when Scalable property is true.")]
		[Category("1. Global")]
        [Browsable(false)]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float ScaleEffect
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "ScaleEffect");

				return Engine.RelativeSize;
            }
            // On the element path the value is clamped to 0..1, so 1.4 is stored as 1. The global
            // path passes the value to RelativeSize unclamped.
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "ScaleEffect", this.Clamp(value, 0f, 1f));
                else
					Engine.RelativeSize = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the graphic elements can be 
        /// grouped when rendering.
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether the graphic elements can be grouped when rendering.")]
		[Category("1. Global")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool GroupElements
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "GroupElements") != 0;

				return Engine.Beveled;
            }
            // Stored as 1 or 0 in slot 10 on the element path. The global path writes the engine's
            // Beveled property.
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "GroupElements", value ? 1 : 0);
                else
					Engine.Beveled = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the angle which is used during rendering.
        /// </summary>
        [LocalizedDescription("Gets or sets the angle which is used during rendering.")]
        [Category("3. Light")]
        [TrackRange(-180, 180)]
        [Percent(false)]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Angle
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Angle");

				return Engine.LightAngle;
            }
            set
            {
                // The element path clamps to -180..180, matching the TrackRange attribute, so 200
                // is stored as 180. The global path is not clamped.
                if (HasElementValues)
                    this.SetValue(this.pq, "Angle", this.Clamp(value, -180f, 180f));
                else
					Engine.LightAngle = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the light intensity.
        /// </summary>
        [LocalizedDescription("Gets or sets the light intensity.")]
		[Category("3. Light")]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Intensity
        {
			get
			{
				if (HasElementValues)
					return this.GetValue(this.pq, "Intensity");

				return Engine.Opacity;
			}
			set
			{
				// The element path clamps to 0..1. The global path writes the engine's Opacity
				// unclamped.
				if (HasElementValues)
					this.SetValue(this.pq, "Intensity", this.Clamp(value, 0f, 1f));
				else
					Engine.Opacity = value;
				OnChanged(this, EventArgs.Empty);
			}
        }

        /// <summary>
        /// Gets or sets the light shape.
        /// </summary>
        [LocalizedDescription("Gets or sets the light shape.")]
		[Category("3. Light")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LightShape Shape
        {
            get
            {
                // The enum is stored as the float of its integer value in slot 6 and cast back on
                // read. Because the converter's choices depend on Shape, RefreshProperties.All
                // makes the grid rebuild its list after a change.
                if (HasElementValues)
                    return (LightShape)this.GetValue(this.pq, "Shape");

				return Engine.Shape;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "Shape", (int)value);
                else
					Engine.Shape = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Gets or sets the light scale. When scale is less than one the light pattern
		/// is repeated through the element. 
		/// </summary>
		[LocalizedDescription("Gets or sets the light scale. When scale is less than one the light pattern is repeated through the element.")]
		[Category("3. Light")]
		[Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		[TrackRange(0.1, 1.0)]
		public float Scale
		{
			get
			{
				if (HasElementValues)
					return this.GetValue(this.pq, "Scale");

				return Engine.LightSize;
			}
			set
			{
				// The element path clamps to 0.1..1, the same span as TrackRange, so 0 becomes
				// 0.1. The global path writes LightSize unclamped.
				if (HasElementValues)
                    this.SetValue(this.pq, "Scale", this.Clamp(value, 0.1f, 1f));
				else
					Engine.LightSize = value;
				OnChanged(this, EventArgs.Empty);
			}
		}

        /// <summary>
        /// Gets or sets the position of light focus.
        /// </summary>
        [LocalizedDescription("Gets or sets the position of light focus.")]
		[Category("3. Light")]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Focus
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Focus");

				return Engine.Falloff;
            }
            set
            {
                // The element path clamps to 0..1. Note that the converter shows Focus only for
                // the radial gradient on non-Edge shapes.
                if (HasElementValues)
                    this.SetValue(this.pq, "Focus", this.Clamp(value, 0f, 1f));
                else
					Engine.Falloff = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the light shift.
        /// </summary>
        [LocalizedDescription("Gets or sets the light shift.")]
		[Category("3. Light")]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Shift
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Shift");

				return Engine.CenterOffset;
            }
            set
            {
                // The element path clamps to 0..1. The converter shows Shift only when Shape is
                // Ellipse.
                if (HasElementValues)
                    this.SetValue(this.pq, "Shift", this.Clamp(value, 0f, 1f));
                else
					Engine.CenterOffset = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the size of light spot. 
        /// </summary>
        [LocalizedDescription("Gets or sets the size of light spot.")]
		[Category("3. Light")]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Size
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Size");

				return Engine.Spread;
            }
            set
            {
                // The element path clamps to 0..1. Like Shift, Size is shown by the converter only
                // for the Ellipse shape.
                if (HasElementValues)
                    this.SetValue(this.pq, "Size", this.Clamp(value, 0f, 1f));
                else
					Engine.Spread = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the type of light gradient.
        /// </summary>
        [LocalizedDescription("Gets or sets the type of light gradient.")]
		[Category("3. Light")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LightGradient Gradient
        {
            get
            {
                // Stored like Shape, as the float of the enum's integer value in slot 7. A change
                // refreshes the grid because Focus visibility depends on it.
                if (HasElementValues)
                    return (LightGradient)this.GetValue(this.pq, "Gradient");

				return Engine.Gradient;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "Gradient", (int)value);
                else
					Engine.Gradient = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the width of element edge. When Scalable property 
		/// is true it is measured in relative units, otherwise - in pixels.
        /// </summary>
        [LocalizedDescription("Gets or sets the width of element edge. When Scalable property is true it is measured in relative units, otherwise - in pixels.")]
        [Category("2. Edge")]
        [TrackRange(0, 2)]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Width
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Width");

				return Engine.EdgeWidth;
            }
            set
            {
                // The element path clamps to 0..2, matching TrackRange. So 3.5 becomes 2.
                if (HasElementValues)
                    this.SetValue(this.pq, "Width", this.Clamp(value, 0f, 2f));
                else
					Engine.EdgeWidth = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the radius rounding for rectangular elements. When Scalable property 
		/// is true it is measured in relative units, otherwise - in pixels.
        /// </summary>
        [LocalizedDescription("Gets or sets the radius rounding for rectangular elements. When Scalable property is true it is measured in relative units, otherwise - in pixels.")]
        [Category("2. Edge")]
        [TrackRange(0, 5)]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Rounding
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Rounding");

				return Engine.GlowWidth;
            }
            set
            {
                // The element path clamps to 0..5. The global path writes the engine's GlowWidth.
                if (HasElementValues)
                    this.SetValue(this.pq, "Rounding", this.Clamp(value, 0f, 5f));
                else
					Engine.GlowWidth = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the shadow offset.
        /// </summary>
        [LocalizedDescription("Gets or sets the shadow offset.")]
        [Category("4. Shadow")]
        [TrackRange(0, 5)]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public float Offset
        {
            get
            {
                if (HasElementValues)
                    return this.GetValue(this.pq, "Offset");

				return Engine.ShadowDistance;
            }
            set
            {
                // The element path clamps to 0..5. The global path writes ShadowDistance
                // unclamped.
                if (HasElementValues)
                    this.SetValue(this.pq, "Offset", this.Clamp(value, 0f, 5f));
                else
					Engine.ShadowDistance = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the shadow transparency.
        /// </summary>
        [LocalizedDescription("Gets or sets the shadow transparency.")]
        [Category("4. Shadow")]
        [TrackRange(0, 255)]
        [Percent(false)]
        [Editor(typeof(TrackBarEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Transparency
        {
            get
            {
                // The float in slot 18 is truncated toward zero on read. Values written by this
                // setter are already whole numbers.
                if (HasElementValues)
                    return (int)this.GetValue(this.pq, "Transparency");

				return Engine.ShadowAlpha;
            }
            set
            {
                // The int is widened to float and clamped to 0..255, so 300 is stored as 255 and
                // -5 as 0. The global path writes ShadowAlpha unclamped.
                if (HasElementValues)
                    this.SetValue(this.pq, "Transparency", this.Clamp(value, 0f, 255f));
                else
					Engine.ShadowAlpha = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the shadow has soft shape.
        /// </summary>
        [LocalizedDescription("Gets or sets a value indicating whether the shadow has soft shape.")]
        [Category("4. Shadow")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Soft
        {
            get
            {
                // Slot 16 holds 1 or 0, and any nonzero value reads as true. The global path reads
                // the engine's ShadowVisible.
                if (HasElementValues)
                    return this.GetValue(this.pq, "Soft") != 0;

				return Engine.ShadowVisible;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "Soft", value ? 1 : 0);
                else
					Engine.ShadowVisible = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Brightness, Saturation and HueShift are internal, so they stay out of the public
        /// property list the converter builds. On the element path they are stored unclamped and
        /// truncated on read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int Brightness
        {
            get
            {
                if (HasElementValues)
                    return (int)this.GetValue(this.pq, "Brightness");

				return Engine.BrightnessAdjust;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "Brightness", value);
                else
					Engine.BrightnessAdjust = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int Saturation
        {
            get
            {
                if (HasElementValues)
                    return (int)this.GetValue(this.pq, "Saturation");

				return Engine.Saturation;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "Saturation", value);
                else
					Engine.Saturation = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal int HueShift
        {
            get
            {
                if (HasElementValues)
                    return (int)this.GetValue(this.pq, "HueShift");

				return Engine.HueShift;
            }
            set
            {
                if (HasElementValues)
                    this.SetValue(this.pq, "HueShift", value);
                else
					Engine.HueShift = value;
                OnChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns min below the range, max above it, and otherwise the value. A NaN passes through
        /// unchanged because both comparisons are false for it.
        /// </summary>
        float Clamp(float value, float min, float max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        /// <summary>
        /// Returns the number of preset filters.
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfPresets()
        {
            // The count comes from a static engine method, so it is the same for every painter
            // instance.
            return SmartPainter2.GetPresetCount();
        }

        /// <summary>
        /// Loads one of the preset filters. 
        /// </summary>
        /// <param name="elementName">The element id. If it is empty string, the default filter will be set.</param>
        /// <param name="nPreset">The index of preset. Use GetNumberOfPresets to find out how many presets are available.</param>
        public void LoadPreset(string elementName, int nPreset)
        {
            // Without an element preset, the preset is applied straight to the engine's global
            // values.
            EffectPreset filter = Engine.GetPreset(elementName);
			if (filter != null)
			{
				// With an element preset, the global values are saved first and the preset is
				// applied to the engine. The resulting array is copied into the element's Values,
				// and then the saved globals are written back. The net effect is that only that
				// element takes on the preset.
				float[] newFilter = Engine.GetAllValues();
				Engine.ApplyPreset(nPreset);
				filter.Values = Engine.GetAllValues();
				Engine.SetAllValues(newFilter);
			}
			else
				Engine.ApplyPreset(nPreset);

			// Runs on both paths. LoadPreset does not raise Changed, so ValueChanged subscribers
			// are not told.
			Engine.NotifyChanges();
        }

        /// <summary>
        /// Load all filter parameters from a string. In this string all parameter values
        /// are separated by the comma and the are places in order in which class properties 
        /// are defined.
        /// All properties related to the specific element style are omitted.
        /// </summary>
        /// <param name="s">The string representation of filter parameters.</param>
        public void LoadFromString(string s)
        {
			// The engine parses the whole state from the string and is then told to refresh.
			// Changed is not raised here either.
			Engine.DeserializeState(s);
			Engine.NotifyChanges();
        }

        /// <summary>
        /// Saves all filter parameters in a string. All properties related to the 
        /// specific element style are omitted.
        /// </summary>
        /// <returns>A string with filter parameters.</returns>
        public string SaveToString()
        {
			return Engine.SerializeState();
        }

        /// <summary>
        /// Passes null as the element name. When the engine returns no preset for null, the value
        /// goes into the engine's global array.
        /// </summary>
        internal void SetGlobalValue(string parameter, float value)
        {
            this.SetElementValue(null, parameter, value);
        }

        /// <summary>
        /// Unlike SetValue, this creates the element's array on demand and notifies the engine, but
        /// it neither clamps nor raises Changed. An unknown parameter name throws from
        /// GetParameterIndex before anything changes.
        /// </summary>
        internal void SetElementValue(string elementName, string parameter, float value)
        {
            if (Engine != null)
            {
                int index = SmartPainter.GetParameterIndex(parameter);
                if (index >= 0)
                {
                    EffectPreset preset = Engine.GetPreset(elementName);
                    if (preset != null)
                    {
                        // A preset with no array is seeded from the engine's current global
                        // values. The parameters not being set therefore start from the globals
                        // instead of zeros, and HasElementValues becomes true for that element.
                        if (preset.Values == null)
                            preset.Values = Engine.GetAllValues();
                        preset.Values[index] = value;
                        // Keeps the preset's Enabled flag in step with slot 9, since
                        // GetElementValue reads the flag for this parameter.
                        if (parameter == "Enabled")
                            preset.Enabled = (value != 0);
                    }
                    else
                    {
                        // With no preset, the global values are fetched, one slot is changed, and
                        // the array is written back through SetAllValues.
                        float[] values = Engine.GetAllValues();
                        values[index] = value;
                        Engine.SetAllValues(values);
                    }
					// Called only for a known parameter and a non-null engine, on both the element
					// path and the global path.
					Engine.NotifyChanges();
                }
            }
        }

        internal float GetGlobalValue(string parameter)
        {
            return this.GetElementValue(null, parameter);
        }

        /// <summary>
        /// Resolves in order: "Enabled" from the preset flag, then the preset's own array, then the
        /// engine's global array. For example, an element whose preset has no Values and asks for
        /// "Angle" gets global slot 0. The result is 0 only when there is no engine.
        /// </summary>
        internal float GetElementValue(string elementName, string parameter)
        {
            if (Engine != null)
            {
                int index = SmartPainter.GetParameterIndex(parameter);
                if (index >= 0)
                {
                    EffectPreset preset = Engine.GetPreset(elementName);
                    if (preset != null)
                    {
                        // Checked before the array, so an element without its own values still
                        // reports its own enabled state rather than the global one.
                        if (parameter == "Enabled")
                            return preset.Enabled ? 1 : 0;
                        if (preset.Values != null)
                            return preset.Values[index];
                    }
                    return Engine.GetAllValues()[index];
                }
            }
            return 0;
        }

        /// <summary>
        /// Resets filter parameters for the given element to Default filter settings.
        /// </summary>
        /// <param name="elementName">The element id.</param>
        public void Reset(string elementName)
        {
            // Does nothing, not even a notify, when there is no engine.
            if (Engine != null)
            {
				// The exact string "Default" restores the engine's global defaults instead of
				// touching any element preset.
				if (elementName == "Default")
					Engine.RestoreDefaults();
				else
				{
					EffectPreset filter = Engine.GetPreset(elementName);
					if (filter != null)
					{
						// Dropping Values makes HasElementValues false, so afterwards this
						// element's property accessors and GetElementValue read the global values.
						filter.Enabled = false;
						filter.Values = null;
						// For presets with Invert set, an empty array is also stored through
						// SetPreset under the same name.
						if (filter.Invert)
						{
							Engine.SetPreset(elementName, new float[0]);
						}
					}
				}

				// Runs after either branch, including when no preset exists for the name.
				Engine.NotifyChanges();
            }
        }

        /// <summary>
        /// The TypeConverter for the SmartPainter.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class TypeConverter : ExpandableObjectConverter
        {
            /// <exclude/>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attrs)
            {
                // Filtering only happens when a context such as a property grid is present and the
                // painter has an engine. Otherwise the base converter's list is returned.
                if (context != null && value is SmartPainter)
                {
					SmartPainter painter = value as SmartPainter;
					if (painter != null && painter.Engine != null)
					{
						// The descriptors are copied into an ArrayList so entries can be removed
						// without changing the collection TypeDescriptor returned.
						PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value);
						ArrayList items = new ArrayList();
						items.AddRange(pdc);
						// Enabled is always hidden from the expanded list.
						items.Remove(pdc["Enabled"]);
						// The visibility rules follow the current values. For example, with the
						// Rectangle shape and a non-radial gradient, Size, Shift and Focus are
						// removed while Scale stays.
						if (painter.Shape != LightShape.Ellipse)
						{
							items.Remove(pdc["Size"]);
							items.Remove(pdc["Shift"]);
						}
						if (painter.Shape != LightShape.Rectangle)
						{
							items.Remove(pdc["Scale"]);
						}
						// For the Edge shape, Focus may be removed here and again by the gradient
						// rule. ArrayList.Remove ignores items that are no longer in the list, so
						// the second removal is harmless.
						if (painter.Shape == LightShape.Edge)
						{
							items.Remove(pdc["Gradient"]);
							items.Remove(pdc["Focus"]);
						}
						if (painter.Gradient != LightGradient.Radial)
						{
							items.Remove(pdc["Focus"]);
						}
						// ScaleEffect is shown only while Scalable is true. The RefreshProperties
						// attribute on Scalable makes the grid re-run this method when it changes.
						if (!painter.Scalable)
						{
							items.Remove(pdc["ScaleEffect"]);
						}

						// Subscribers can add their own names to hide. A name with no matching
						// descriptor yields null from the indexer, and removing null from this
						// list changes nothing.
						GroupOptionsEventArgs args = new GroupOptionsEventArgs();
						painter.RaisePropertyFilter(painter, args);
						if (args.RemovedProperties != null)
						{
							for (int n = 0; n < args.RemovedProperties.Length; n ++)
								items.Remove(pdc[args.RemovedProperties[n]]);
						}

						// The filtered list is turned back into a typed array, in the same order
						// TypeDescriptor returned the descriptors.
						return new PropertyDescriptorCollection((PropertyDescriptor[])items.ToArray(typeof(PropertyDescriptor)));
					}
                }

                // Reached when there is no context, the value is not a SmartPainter, or its engine
                // is null.
                return base.GetProperties(context, value, attrs);
            }

            /// <exclude/>
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                // Returning true lets a property grid show the painter as an expandable node and
                // call GetProperties.
                return true;
            }
        }
    }
}
