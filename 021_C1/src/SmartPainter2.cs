/*
 * Holds one set of lighting, edge, shadow and colour-adjustment settings and paints rounded
 * rectangles, pies, ring segments, paths and text with them through GDI+. The settings sit in
 * private fields behind clamping properties, and each change raises ValueChanged through
 * NotifyChanges. The whole set packs into a 20-float array (GetAllValues/SetAllValues), which
 * becomes an invariant-culture comma list; named presets are appended after semicolons. The public
 * Draw* entry points scale sizes against Bounds when ScaleToBounds is on, draw the shadow first
 * through DrawShadowAt, and end in DrawPathGradient, which fills a base gradient, overlays a light
 * brush picked by Shape and strokes an edge. The *Preset draw methods load a preset's values into
 * this instance, draw, and then load the saved values back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Text;
using C1.Util.VisualEffects;
using System.Globalization;

#region ** SmartPainter2

/// <summary>
/// Provides graphics rendering routines with light effects.
/// </summary>
internal class SmartPainter2
{
	// light display properties
	private LightShape _shape;
	/// <summary>
	/// Picks the blend curve used in GetGradient and GetCircle: Triangle or SigmeBell, with _shBias
	/// as focus. Any other value keeps the brush's default linear blend.
	/// </summary>
	private LightGradient _gradType;
	/// <summary>
	/// Exposed as ShadowVisible. It only chooses between a blurred shadow (DrawPathBlur) and a
	/// solid one in DrawShadowAt. Whether a shadow is drawn at all depends on the offset.
	/// </summary>
	private bool _bLtBlur;
	/// <summary>
	/// Exposed as Active. Within this class it is read by ScaleForBounds only.
	/// </summary>
	private bool _bEffect;
	/// <summary>
	/// Exposed as Beveled. When set, pie and ring drawing pass their inset rectangle to
	/// DrawPathGradient as the area the light brush spans.
	/// </summary>
	private bool _bOutLine;
	/// <summary>
	/// Saturation in [-100,100]. With _V and _H it feeds AdjustColor through GetEffectColor.
	/// </summary>
	private int _S;
	private int _H;
	/// <summary>
	/// Created on first use by PresetTable. Keys are preset names and values are EffectPreset
	/// objects. It stays null until a preset is added, and several methods treat that case
	/// specially.
	/// </summary>
	private Hashtable effects;
	/// <summary>
	/// Lengths of the arrays built by GetBaseValues and GetAllValues. SetBaseValues and
	/// SetAllValues silently ignore shorter arrays.
	/// </summary>
	private const int BaseStateCount = 9;
	private const int StateCount = 20;
	/// <summary>
	/// Shared by all instances. It holds the GetAllValues snapshot taken by the first instance
	/// constructed and serves as the reference for IsDefault, RestoreDefaults and the
	/// default-valued presets.
	/// </summary>
	static float[] s_defaults;

	/// <summary>
	/// Light angle in degrees, clamped to [-180,180]. It sets the gradient direction, the ellipse
	/// focus, the Edge-shape octant and the shadow direction, using cos and sin with y growing
	/// downward, so 45 points down-right.
	/// </summary>
	private float _angle = 45f;
	private float _light = 1f;
	/// <summary>
	/// Spread. GetCircle inflates the light ellipse by this fraction of its half-size on each side.
	/// </summary>
	private float _lightSphereMach = 0.6f;
	private float _shBias = 0.1f;
	/// <summary>
	/// CenterOffset. At 0.5 the ellipse focus sits at the centre, at 1 on the rim toward _angle,
	/// and at 0 on the opposite rim.
	/// </summary>
	private float _elliRelFocus = 0.5f;
	private float _opacity = 0.9f;
	private float _shOffset = 1f;
	private int _shAlpha = 64;
	/// <summary>
	/// EdgeWidth. It sets the edge pen width, and any value above zero turns on the edge stroke and
	/// the inset in DrawRectangleCore (see CurrentEdgeWidth).
	/// </summary>
	private float _depth = 0.15f;
	/// <summary>
	/// GlowWidth. DrawRectangle and DrawItems use it as the rounded-corner radius.
	/// </summary>
	private float _edge = 1f;
	private bool _bEdgeRadiusAsRelative = true;
	private RectangleF _bounds = RectangleF.Empty;
	/// <summary>
	/// Stored as the raw multiplier 10^(-3+2*RelativeSize), so it ranges from 0.001 to 0.1. The
	/// default 0.01 corresponds to RelativeSize 0.5.
	/// </summary>
	private float _relativeScale = 0.01f;
	private int _V = -25;
	private SmoothingMode _smoothingMode = SmoothingMode.AntiAlias;
	private bool _bGammaCorrection = true;
	private Color _ligColor = Color.White;
	private Color _shColor = Color.Black;
	/// <summary>
	/// While false, NotifyChanges raises nothing. SetAllValues clears it around the one property
	/// setter it calls.
	/// </summary>
	internal bool notificationsEnabled = true;

	public SmartPainter2()
	{
		// Field initializers run before this body, so the first instance records the declared
		// initial values as the defaults. Later instances keep that first snapshot.
		if (s_defaults == null)
		{
			s_defaults = GetAllValues();
		}
	}

	public virtual void NotifyChanges()
	{
		if (notificationsEnabled)
		{
			OnChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Returns false if any preset is enabled or carries values. Otherwise it compares the current
	/// 20 values with s_defaults by exact float equality. If no defaults were captured, it returns
	/// true.
	/// </summary>
	internal bool IsDefault()
	{
		if (effects != null && effects.Count > 0)
		{
			foreach (DictionaryEntry de in effects)
			{
				EffectPreset le = de.Value as EffectPreset;
				if (le != null)
				{
					if (le.Enabled || le.Values != null)
					{
						return false;
					}
				}
			}
		}
		float[] state = GetAllValues();
		if (s_defaults != null && state != null)
		{
			int count = Math.Min(state.Length, s_defaults.Length);
			for (int i = 0; i < count; i++)
			{
				if (state[i] != s_defaults[i])
				{
					return false;
				}
			}
		}
		return true;
	}

	#region ** presets

	/// <summary>
	/// Creates the table on first access, so writers never see null. Readers such as GetPresetNames
	/// use the field directly and see null until something is added.
	/// </summary>
	private Hashtable PresetTable
	{
		get
		{
			if (effects == null)
			{
				effects = new Hashtable();
			}
			return effects;
		}
	}

	/// <summary>
	/// Returns null when no preset was ever added, but an empty array once presets were added and
	/// later all removed. Hashtable key order is unspecified.
	/// </summary>
	public string[] GetPresetNames()
	{
		if (effects != null)
		{
			string[] names = new string[effects.Count];
			effects.Keys.CopyTo(names, 0);
			return names;
		}
		return null;
	}

	public EffectPreset GetPreset(string key)
	{
		// A null or empty key, or an unknown one, gives null: the Hashtable indexer returns null
		// for missing keys.
		if (effects != null && key != null && key.Length > 0)
		{
			return (EffectPreset)effects[key];
		}
		return null;
	}

	public void SetPreset(string key, float[] values)
	{
		UpsertPreset(key, values, null);
	}

	/// <summary>
	/// Adds or updates a preset by key; a null key throws from the Hashtable. A non-null empty
	/// array means "use defaults": it stores a copy of s_defaults and sets Invert, which
	/// DeserializeState and ResetAll read to restore defaults instead of null. Any other call
	/// clears Invert. A null description leaves the old one in place.
	/// </summary>
	public void UpsertPreset(string key, float[] values, string description)
	{
		EffectPreset le = (EffectPreset)PresetTable[key];
		bool withState = false;
		if (values != null && values.Length == 0)
		{
			withState = true;
			values = new float[s_defaults.Length];
			Array.Copy(s_defaults, values, s_defaults.Length);
		}
		if (le == null)
		{
			le = new EffectPreset(key, values);
			PresetTable.Add(key, le);
		}
		else
		{
			le.Values = values;
		}
		if (description != null)
		{
			le.Description = description;
		}
		le.Invert = withState;
	}

	public void RemovePreset(string key)
	{
		// Removing a key that is not present does nothing.
		PresetTable.Remove(key);
	}

	#endregion

	#region ** state

	protected void OnChanged(object sender, EventArgs e)
	{
		if (ValueChanged != null)
		{
			ValueChanged(sender, e);
		}
	}

	internal float[] GetBaseValues()
	{
		// Indices 0 to 8, in this order: angle, light, spread, falloff, focus, opacity, shape,
		// gradient, depth. The enums are stored as their integer values.
		return new float[]
			{
				_angle, _light, _lightSphereMach, _shBias, _elliRelFocus, _opacity,
				(int)_shape, (int)_gradType, _depth
			};
	}

	internal float[] GetAllValues()
	{
		// Indices 9 to 19 extend the base layout. Booleans become 1 or 0, and index 12 holds
		// RelativeSize (its 0..1 form), not the raw scale. SetAllValues and the serialized strings
		// depend on this exact order.
		return new float[]
			{
				_angle, _light, _lightSphereMach, _shBias, _elliRelFocus, _opacity,
				(int)_shape, (int)_gradType, _depth,
				_bEffect ? 1 : 0,
				_bOutLine ? 1 : 0,
				_bEdgeRadiusAsRelative ? 1 : 0,
				RelativeSize,
				_V,
				_S,
				_H,
				_bLtBlur ? 1 : 0,
				_shOffset,
				_shAlpha,
				_edge
			};
	}

	public void SetBaseValues(float[] values)
	{
		// Writes fields directly, so values are not clamped and no ValueChanged is raised. Enum
		// indices are truncated from float, so 2.7 becomes 2.
		if (values == null || values.Length < BaseStateCount)
			return;

		_angle = values[0];
		_light = values[1];
		_lightSphereMach = values[2];
		_shBias = values[3];
		_elliRelFocus = values[4];
		_opacity = values[5];
		_shape = (LightShape)(int)values[6];
		_gradType = (LightGradient)(int)values[7];
		_depth = values[8];
	}

	public void SetAllValues(float[] values)
	{
		// Raises no change notification at all. RelativeSize is the only value set through its
		// property, because it must be converted to the raw scale, so notifications are muted
		// around it and then restored.
		if (values == null || values.Length < StateCount)
			return;

		SetBaseValues(values);
		_bEffect = values[9] != 0f;
		_bOutLine = values[10] != 0f;
		_bEdgeRadiusAsRelative = values[11] != 0f;
		bool oldNotify = notificationsEnabled;
		notificationsEnabled = false;
		// For example, 0.5 becomes _relativeScale 0.01. Out-of-range values are clamped by the
		// setter.
		RelativeSize = values[12];
		notificationsEnabled = oldNotify;
		// Integer fields are truncated, so -25.9 becomes -25.
		_V = (int)values[13];
		_S = (int)values[14];
		_H = (int)values[15];
		_bLtBlur = values[16] != 0f;
		_shOffset = values[17];
		_shAlpha = (int)values[18];
		_edge = values[19];
	}

	private string ConvertFloatArray(float[] values)
	{
		// Null and empty arrays both give an empty string.
		if (values == null)
			return "";
		int count = values.Length;
		if (count == 0)
			return "";

		StringBuilder sb = new StringBuilder();
		// The invariant culture keeps the decimal point a dot, so it cannot clash with the comma
		// separator; {45, 1, 0.6} becomes "45,1,0.6".
		sb.Append(values[0].ToString(CultureInfo.InvariantCulture));
		for (int i = 1; i < count; i++)
		{
			sb.Append(',');
			sb.Append(values[i].ToString(CultureInfo.InvariantCulture));
		}
		return sb.ToString();
	}

	/// <summary>
	/// Null or empty input gives null. Otherwise there is one slot per comma-separated part, and a
	/// part that fails to parse is left at 0, so "45,x,0.6" becomes {45, 0, 0.6}.
	/// </summary>
	private float[] ConvertStringFloatArray(string s)
	{
		float[] values = null;
		if (s != null && s.Length > 0)
		{
			string[] parts = s.Split(',');
			int count = parts.Length;
			values = new float[count];
			for (int i = 0; i < count; i++)
			{
				try
				{
					values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
				}
				catch
				{
				}
			}
		}
		return values;
	}

	#endregion

	#region SmartPainter Attributes

	[Browsable(false)]
	public RectangleF Bounds
	{
		get { return _bounds; }
		set
		{
			if (_bounds != value)
			{
				_bounds = value;
				NotifyChanges();
			}
		}
	}

	public bool Active
	{
		get { return _bEffect; }
		set
		{
			if (_bEffect != value)
			{
				_bEffect = value;
				NotifyChanges();
			}
		}
	}

	public bool Beveled
	{
		get { return _bOutLine; }
		set
		{
			if (_bOutLine != value)
			{
				_bOutLine = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public LightGradient Gradient
	{
		get { return _gradType; }
		set
		{
			if (_gradType != value)
			{
				_gradType = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public float Spread
	{
		get { return _lightSphereMach; }
		set
		{
			// The comparison runs before clamping, so assigning 2 while the value is already 1
			// still raises ValueChanged. The same pattern applies to the other clamped properties
			// except ShadowDistance.
			if (_lightSphereMach != value)
			{
				if (value < 0f)
					value = 0f;
				else if (value > 1f)
					value = 1f;
				_lightSphereMach = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public float CenterOffset
	{
		get { return _elliRelFocus; }
		set
		{
			if (_elliRelFocus != value)
			{
				if (value < 0f)
					value = 0f;
				else if (value > 1f)
					value = 1f;
				_elliRelFocus = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public float Opacity
	{
		get { return _opacity; }
		set
		{
			if (_opacity != value)
			{
				if (value < 0f)
					value = 0f;
				else if (value > 1f)
					value = 1f;
				_opacity = value;
				NotifyChanges();
			}
		}
	}

	[Browsable(false)]
	public bool ScaleToBounds
	{
		get { return _bEdgeRadiusAsRelative; }
		set
		{
			if (_bEdgeRadiusAsRelative != value)
			{
				_bEdgeRadiusAsRelative = value;
				NotifyChanges();
			}
		}
	}

	public float RelativeSize
	{
		// Inverse of the setter: (log10(scale)+3)/2, rounded to 5 digits to hide float drift. For
		// scale 0.01, log10 gives -2, plus 3 gives 1, halved gives 0.5.
		get { return (float)Math.Round((Math.Log10(_relativeScale) + 3) * 0.5, 5); }
		set
		{
			if (value > 1f)
				value = 1f;
			else if (value < 0f)
				value = 0f;
			// Maps [0,1] to 10^-3 through 10^-1: 0 gives 0.001, 0.5 gives 0.01 and 1 gives 0.1.
			float scale = (float)Math.Pow(10, -3f + value * 2f);
			if (_relativeScale != scale)
			{
				_relativeScale = scale;
				NotifyChanges();
			}
		}
	}

	[Browsable(false)]
	public Color LightColor
	{
		// Alpha comes from _opacity, not from the stored colour; opacity 0.9 gives (int)229.5,
		// which is 229.
		get { return Color.FromArgb((int)(255f * _opacity), _ligColor.R, _ligColor.G, _ligColor.B); }
		set
		{
			if (value != LightColor)
			{
				_ligColor = value;
				// The incoming alpha is moved into _opacity, so LightColor and Opacity share one
				// value.
				_opacity = _ligColor.A / 255f;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public float LightSize
	{
		get { return _light; }
		set
		{
			if (value != _light)
			{
				// The lower bound is 0.1, not 0, because GetGradient scales the brush rectangle by
				// this value.
				if (value < 0.1f)
					value = 0.1f;
				else if (value > 1f)
					value = 1f;
				_light = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public float Falloff
	{
		get { return _shBias; }
		set
		{
			if (value != _shBias)
			{
				if (value < 0f)
					value = 0f;
				else if (value > 1f)
					value = 1f;
				_shBias = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public float LightAngle
	{
		get { return _angle; }
		set
		{
			if (value != _angle)
			{
				if (value < -180f)
					value = -180f;
				else if (value > 180f)
					value = 180f;
				_angle = value;
				NotifyChanges();
			}
		}
	}

	private float CurrentEdgeWidth
	{
		// Reads the EdgeWidth setting directly, even where a scaled depth is passed in. It decides
		// whether the edge is stroked, which gradient DrawPathGradient uses, and whether
		// DrawRectangleCore insets the shape.
		get { return _depth; }
	}

	[Category("Edge")]
	[Description("[0,5]")]
	public float EdgeWidth
	{
		get { return _depth; }
		set
		{
			if (value != _depth)
			{
				// Clamped to [0,2].
				if (value < 0f)
					value = 0f;
				else if (value > 2f)
					value = 2f;
				_depth = value;
				NotifyChanges();
			}
		}
	}

	[Category("Edge")]
	[Description("[0,10]")]
	public float GlowWidth
	{
		get { return _edge; }
		set
		{
			if (value != _edge)
			{
				// Clamped to [0,5]. It is used as the corner radius in rounded rectangles.
				if (value < 0f)
					value = 0f;
				else if (value > 5f)
					value = 5f;
				_edge = value;
				NotifyChanges();
			}
		}
	}

	[Browsable(false)]
	public bool GammaCorrection
	{
		get { return _bGammaCorrection; }
		set
		{
			if (_bGammaCorrection != value)
			{
				_bGammaCorrection = value;
				NotifyChanges();
			}
		}
	}

	[Category("Light")]
	public LightShape Shape
	{
		get { return _shape; }
		set
		{
			if (_shape != value)
			{
				_shape = value;
				NotifyChanges();
			}
		}
	}

	[Category("Shadow")]
	public bool ShadowVisible
	{
		get { return _bLtBlur; }
		set
		{
			if (_bLtBlur != value)
			{
				_bLtBlur = value;
				NotifyChanges();
			}
		}
	}

	[Category("Shadow")]
	public float ShadowDistance
	{
		get { return _shOffset; }
		set
		{
			// Unlike the other clamped setters, this one clamps before comparing, so an
			// out-of-range value that clamps to the current value raises nothing.
			if (value < 0f)
				value = 0f;
			else if (value > 5f)
				value = 5f;
			if (_shOffset != value)
			{
				_shOffset = value;
				NotifyChanges();
			}
		}
	}

	[Category("Shadow")]
	[Browsable(false)]
	public Color ShadowColor
	{
		// Combines _shAlpha with the RGB of _shColor, so ShadowAlpha overrides the alpha of the
		// assigned colour.
		get { return Color.FromArgb(_shAlpha, _shColor); }
		set
		{
			if (value != _shColor)
			{
				_shColor = value;
				// The setter compares against the full stored colour and copies the new alpha into
				// _shAlpha, keeping the two properties in step.
				_shAlpha = _shColor.A;
				NotifyChanges();
			}
		}
	}

	[Category("Shadow")]
	public int ShadowAlpha
	{
		get { return _shAlpha; }
		set
		{
			if (_shAlpha != value)
			{
				if (value < 0)
					value = 0;
				else if (value > 255)
					value = 255;
				_shAlpha = value;
				NotifyChanges();
			}
		}
	}

	[Category("Colors")]
	[Description("[-100,100]")]
	public int Saturation
	{
		get { return _S; }
		set
		{
			if (value != _S)
			{
				if (value < -100)
					value = -100;
				else if (value > 100)
					value = 100;
				_S = value;
				NotifyChanges();
			}
		}
	}

	[Category("Colors")]
	[Description("[-100,100]")]
	public int BrightnessAdjust
	{
		get { return _V; }
		set
		{
			if (value != _V)
			{
				if (value < -100)
					value = -100;
				else if (value > 100)
					value = 100;
				_V = value;
				NotifyChanges();
			}
		}
	}

	[Category("Colors")]
	[Description("[0,360]")]
	public int HueShift
	{
		get { return _H; }
		set
		{
			if (value != _H)
			{
				// Wraps into [0,360): -30 becomes 330, and both 360 and 720 become 0.
				value %= 360;
				if (value < 0)
					value += 360;
				_H = value;
				NotifyChanges();
			}
		}
	}

	// the only way for user to know canvas changes: provide caller one-way events (Obj, Args)
	public event EventHandler ValueChanged;

	#endregion

	/// <summary>
	/// Moves value a percentage of the way toward 0 (negative amount) or toward 1 (positive
	/// amount). With value 0.8 and amount -25 the result is 0.6; with 0.4 and +50 it is 0.7. Inputs
	/// in [0,1] with amounts in [-100,100] stay in [0,1].
	/// </summary>
	private static double ConvertEdgeDepth(double value, int amount)
	{
		if (amount != 0)
		{
			if (amount < 0)
			{
				value += value * 0.01 * amount;
			}
			else
			{
				value += (1 - value) * 0.01 * amount;
			}
		}
		return value;
	}
	private Color GetEffectColor(Color c)
	{
		return AdjustColor(c, _V, _S, _H);
	}
	/// <summary>
	/// Reads hue, brightness and saturation from System.Drawing.Color, shifts brightness and
	/// saturation by percentages, and passes hue+h unwrapped to HSBColor.HsbColor. Callers that
	/// need the original alpha keep it themselves, as DrawPathGradient does.
	/// </summary>
	internal static Color AdjustColor(Color c, int v, int s, int h)
	{
		double hue = (double)c.GetHue();
		double brt = (double)c.GetBrightness();
		double sat = (double)c.GetSaturation();
		brt = ConvertEdgeDepth(brt, v);
		sat = ConvertEdgeDepth(sat, s);
		return HSBColor.HsbColor(hue + h, sat, brt);
	}
	/// <summary>
	/// Scales a setting by the smaller side of the reference bounds: bounds 400x300, scale 0.01 and
	/// x 1 give 3.
	/// </summary>
	private float GetEdgeRadius(float x, RectangleF bnd)
	{
		if (bnd.IsEmpty)
		{
			bnd = (RectangleF)Screen.PrimaryScreen.WorkingArea;
		}
		float p = Math.Min(bnd.Width, bnd.Height);
		return x * _relativeScale * p;
	}
	/// <summary>
	/// Same formula as GetEdgeRadius, but only when Active and ScaleToBounds are both set, and only
	/// against _bounds. Otherwise the edge is returned unchanged.
	/// </summary>
	internal float ScaleForBounds(float edge)
	{
		if (_bEffect && _bEdgeRadiusAsRelative)
		{
			RectangleF bnd = _bounds;
			if (bnd.IsEmpty)
			{
				bnd = (RectangleF)Screen.PrimaryScreen.WorkingArea;
			}
			float p = Math.Min(bnd.Width, bnd.Height);
			return edge * _relativeScale * p;
		}
		return edge;
	}
	internal void Draw(Graphics g, FillCollection arr)
	{
		DrawItems(g, arr, _bounds, ChartResources.Default);
	}
	/// <summary>
	/// Throws on a null collection. Sizes here use a fixed 0.01 factor of edgeRelativeTo's smaller
	/// side, not _relativeScale: with a side of 200, GlowWidth 1 gives a radius of 2, EdgeWidth
	/// 0.15 a pen of 0.3, and ShadowDistance 1 an offset of 2. An empty rectangle gives zero sizes,
	/// so DrawShadowAt skips every shadow.
	/// </summary>
	internal void DrawItems(Graphics g, FillCollection arr, RectangleF edgeRelativeTo, ChartResources type)
	{
		if (arr == null)
		{
			throw new System.ArgumentNullException();
		}
		float p = Math.Min(edgeRelativeTo.Width, edgeRelativeTo.Height);
		float radius = _edge * 0.01f * p;
		float penWidth = _depth * 0.01f * p;
		float shadowOffset = _shOffset * 0.01f * p;
		int i, cnt = arr.Count;
		// draw shadow(s) first
		if ((type & ChartResources.NoShadows) == 0)
		{
			// The shadow pass runs only without the NoShadows flag. All shadows are drawn before
			// any fill, so no shadow lands on top of an item drawn earlier.
			for (i = 0; i < cnt; ++i)
			{
				FillBase info = arr[i];
				// set clipping rect...
				if (!info.Bounds.IsEmpty)
				{
					// Clip order for each item: its Bounds if non-empty, else its Clip region,
					// else no clip. Both passes repeat this.
					g.SetClip(info.Bounds, CombineMode.Replace);
				}
				else if (info.Clip != null)
				{
					g.SetClip(info.Clip, CombineMode.Replace);
				}
				else
				{
					g.ResetClip();
				}
				switch (info.Kind)
				{
					case ShapeKind.Rectangle:
					{
						SolidFill rectInfo = (SolidFill)info;
						// Items with no positive area get no shadow; the fill pass does not repeat
						// this check.
						if (rectInfo.Area.Width <= 0 || rectInfo.Area.Height <= 0)
							continue;

						GraphicsPath path = GraphicsUtil.RoundRect(rectInfo.Area, radius);
						DrawShadowAt(g, ShadowColor, path, shadowOffset);
					}	break;
					case ShapeKind.Pie:
					{
						GradientFill pieInfo = (GradientFill)info;
						RectangleF bnds = pieInfo.Area;
						if (pieInfo.Area.Width <= 0 || pieInfo.Area.Height <= 0)
							continue;

						GraphicsPath path = new GraphicsPath();
						path.AddPie(bnds.X, bnds.Y, bnds.Width, bnds.Height,
							pieInfo.Ratio, pieInfo.Offset);
						DrawShadowAt(g, ShadowColor, path, shadowOffset);
					}	break;
					case ShapeKind.Donut:
					{
						SpreadGradientFill donutInfo = (SpreadGradientFill)info;
						RectangleF bnds = donutInfo.Area;
						if (donutInfo.Area.Width <= 0 || donutInfo.Area.Height <= 0)
							continue;

						RectangleF innerRec = donutInfo.InnerArea;
						GraphicsPath path = new GraphicsPath();
						path.AddArc(bnds.X, bnds.Y, bnds.Width, bnds.Height,
							donutInfo.Ratio, donutInfo.Offset);
						path.AddArc(innerRec.X, innerRec.Y, innerRec.Width, innerRec.Height,
							donutInfo.Ratio + donutInfo.Offset, -donutInfo.Offset);
						path.CloseFigure();
						DrawShadowAt(g, ShadowColor, path, shadowOffset);
					}	break;
					case ShapeKind.Path:
					case ShapeKind.String:
						PathFill paintInfo = (PathFill)info;
						if (paintInfo.Path != null)
						{
							if (paintInfo.Closed)
							{
								// A Closed path is replaced by its clone and the original is
								// disposed. Clearing the flag makes this swap happen once per
								// item.
								paintInfo.Closed = false;
								GraphicsPath clone = (GraphicsPath)paintInfo.Path.Clone();
								if (clone != null)
								{
									paintInfo.Path.Dispose();
									paintInfo.Path = clone;
								}
							}
							DrawShadowAt(g, ShadowColor, paintInfo.Path, shadowOffset);
						}
						break;
				}
			}
		}

		// then the objects themselves...
		for (i = 0; i < cnt; ++i)
		{
			FillBase info = arr[i];
			// set clipping rect...
			if (!info.Bounds.IsEmpty)
			{
				g.SetClip(info.Bounds, CombineMode.Replace);
			}
			else if (info.Clip != null)
			{
				g.SetClip(info.Clip, CombineMode.Replace);
			}
			else
			{
				g.ResetClip();
			}
			switch (info.Kind)
			{
				case ShapeKind.Rectangle:
				{
					SolidFill rectInfo = (SolidFill)info;

					// Shadow is false in the fill pass because all shadows were already drawn
					// above.
					this.DrawRectangleCore(g, rectInfo.Color, rectInfo.Area, radius, penWidth, false);
				}	break;
				case ShapeKind.Pie:
				{
					GradientFill pieInfo = (GradientFill)info;

					this.DrawPieCore(g, pieInfo.Color, pieInfo.Area,
						pieInfo.Ratio, pieInfo.Offset,
						penWidth, false);
				}	break;
				case ShapeKind.Donut:
				{
					SpreadGradientFill donut = (SpreadGradientFill)info;

					this.DrawRingCore(g, donut.Color, donut.Area, donut.InnerArea,
						donut.Ratio, donut.Offset, penWidth, false);
				}	break;
				case ShapeKind.Path:
					PathFill pathInfo = (PathFill)info;
					if (pathInfo.Path != null)
					{
						// Exceptions thrown while painting a path item are swallowed, and the loop
						// continues with the next item.
						try
						{
							DrawPathFill(g, pathInfo.Color, pathInfo.Path,
								penWidth, false);
						}
						catch
						{
						}
					}
					break;
				case ShapeKind.String:
					OutlinePathFill stringInfo = (OutlinePathFill)info;
					if (stringInfo.Path != null)
					{
						try
						{
							// String items are filled with their plain colour, without light, edge
							// or colour adjustment.
							FillPathSolid(g, stringInfo.Color, stringInfo.Path);
						}
						catch
						{
						}
					}
					break;
			}
		}
	}
	private Brush GetGradient(RectangleF r)
	{
		// Writes the floor back to the field, so a raw value set through SetBaseValues is lifted
		// to 0.1 here.
		if (_light < 0.1f)
			_light = 0.1f;
		// The gradient rectangle starts at r's origin and is scaled by LightSize. With LightSize
		// 0.5 it covers half the width and height, and LinearGradientBrush's default tile wrap
		// repeats it beyond that.
		LinearGradientBrush lgb = new LinearGradientBrush(
			new RectangleF(r.X, r.Y, r.Width * _light, r.Height * _light),
			LightColor, Color.Transparent, _angle);
		lgb.GammaCorrection = _bGammaCorrection;
		switch (_gradType)
		{
			case LightGradient.Triangle:
				lgb.SetBlendTriangularShape(_shBias, 1f);
				break;
			case LightGradient.SigmeBell:
				lgb.SetSigmaBellShape(_shBias, 1f);
				break;
		}
		return lgb;
	}
	private Brush GetCircle(RectangleF r)
	{
		using (GraphicsPath path = new GraphicsPath())
		{
			// calculate shifted(!) focus point
			float w = r.Width * 0.5f, h = r.Height * 0.5f;
			// With r 100x50 and Spread 0.6, the half-sizes 50 and 25 inflate r by 30 and 15 to
			// 160x80, so the new half-sizes are 80 and 40.
			r.Inflate(_lightSphereMach * w, _lightSphereMach * h);
			w = r.Width * 0.5f;
			h = r.Height * 0.5f;
			double angle = _angle * Math.PI / 180;
			float x = (float)(w * Math.Cos(angle));
			float y = (float)(h * Math.Sin(angle));
			// Rescales the rim offset by CenterOffset: factor 0.5 cancels it to the centre, 1
			// keeps the full rim point toward _angle, and 0 mirrors it to the opposite side. At
			// 45° with half-sizes 80 and 40, the rim offset is about (56.6, 28.3).
			x = _elliRelFocus * x * 2 - x;
			y = _elliRelFocus * y * 2 - y;
			PointF focusPt = new PointF(r.X + w + x, r.Y + h + y);
			// fill path
			path.AddEllipse(r);
			PathGradientBrush pgb = new PathGradientBrush(path);
			pgb.CenterColor = LightColor;
			pgb.SurroundColors = new Color[] {Color.Transparent};
			pgb.CenterPoint = focusPt;
			switch (_gradType)
			{
				case LightGradient.Triangle:
					pgb.SetBlendTriangularShape(_shBias, 1f);
					break;
				case LightGradient.SigmeBell:
					pgb.SetSigmaBellShape(_shBias, 1f);
					break;
			}
			return pgb;
		}
	}
	private Brush GetEdge(RectangleF outer)
	{
		RectangleF inner = outer;
		// The inner rectangle is inset by one tenth of the smaller side, and that same w sizes the
		// highlight strips and corner triangles below.
		float w = Math.Min(outer.Width, outer.Height) * 0.1f;
		inner.Inflate(-w, -w);
		using (GraphicsPath path = new GraphicsPath())
		{
			// Maps the angle into [0,360) and splits it into 45° octants centred on multiples of
			// 45. For example, 45 gives 1, -90 gives 270 and then 6, 180 gives 4, and -10 gives
			// 350 and then 8, which falls to default.
			int idx = (int)(((_angle >= 0 ? _angle : _angle + 360) + 22.5) / 45);
			switch (idx)
			{
				case 0: // -22.5 .. 22.5
					// Left strip of width w. Cases 2, 4 and 6 use the top, right and bottom
					// strips; the odd cases use a corner triangle with legs of 5w.
					path.AddClosedCurve(new PointF[] {
														 inner.Location,
														 new PointF(inner.X + w, inner.Y),
														 new PointF(inner.X + w, inner.Bottom),
														 new PointF(inner.X, inner.Bottom)
													 }, 1);
					break;
				case 1: // 22.5 .. 67.5
					path.AddClosedCurve(new PointF[] {
														 inner.Location,
														 new PointF(inner.X + 5 * w, inner.Y),
														 new PointF(inner.X, inner.Y + 5 * w)
													 }, 1);
					break;
				case 2: // 67.5 .. 112.5
					path.AddClosedCurve(new PointF[] {
														 inner.Location,
														 new PointF(inner.Right, inner.Y),
														 new PointF(inner.Right, inner.Y + w),
														 new PointF(inner.X, inner.Y + w)
													 }, 1);
					break;
				case 3: // 112.5 .. 157.5
					path.AddClosedCurve(new PointF[] {
														 new PointF(inner.Right - 5 * w, inner.Y),
														 new PointF(inner.Right, inner.Y),
														 new PointF(inner.Right, inner.Y + 5 * w)
													 }, 1);
					break;
				case 4: // 157.5 .. 202.5
					path.AddClosedCurve(new PointF[] {
														 new PointF(inner.Right - w, inner.Y),
														 new PointF(inner.Right, inner.Y),
														 new PointF(inner.Right, inner.Bottom),
														 new PointF(inner.Right - w, inner.Bottom)
													 }, 1);
					break;
				case 5: // 202.5 .. 247.5
					path.AddClosedCurve(new PointF[] {
														 new PointF(inner.Right - 5 * w, inner.Bottom),
														 new PointF(inner.Right, inner.Bottom - 5 * w),
														 new PointF(inner.Right, inner.Bottom)
													 }, 1);
					break;
				case 6: // 247.5 .. 292.5
					path.AddClosedCurve(new PointF[] {
														 new PointF(inner.Left, inner.Bottom - w),
														 new PointF(inner.Right, inner.Bottom - w),
														 new PointF(inner.Right, inner.Bottom),
														 new PointF(inner.Left, inner.Bottom)
													 }, 1);
					break;
				default: // 292.5 .. 337.4  and 337.5 .. 22.4
					path.AddClosedCurve(new PointF[] {
														 new PointF(inner.Left, inner.Bottom - 5 * w),
														 new PointF(inner.Left + 5 * w, inner.Bottom),
														 new PointF(inner.Left, inner.Bottom)
													 }, 1);
					break;
			}
			PathGradientBrush pgb = new PathGradientBrush(path);
			pgb.CenterColor = LightColor;
			pgb.SurroundColors = new Color[] {Color.Transparent};
			return pgb;
		}
	}
	private Brush GetBrushFromShape(RectangleF r)
	{
		// Rectangle, Ellipse and Edge get their matching brush; any other value returns null.
		switch (_shape)
		{
			case LightShape.Rectangle:
				return GetGradient(r);
			case LightShape.Ellipse:
				return GetCircle(r);
			case LightShape.Edge:
				return GetEdge(r);
			default:
				return null;
		}
	}
	/// <summary>
	/// Fills the shadow solid, excludes the shadow shape from the clip, then strokes outward with
	/// 10 pens of width 10 down to 1.
	/// </summary>
	private void DrawPathBlur(Graphics g, Color shadowColor, GraphicsPath shadow)
	{
		// draw object in shadow color...
		using (Brush shapeBrush = new SolidBrush(shadowColor))
		{
			g.FillPath(shapeBrush, shadow);
		}
		// mask out draw area
		g.SetClip(shadow, CombineMode.Exclude);
		// draw shadow (blur) using solid shadow color (less alpha each time)
		float da = shadowColor.A * 0.1f / 10;
		using (Pen pen = new Pen(shadowColor, 10))
		{
			pen.Alignment = PenAlignment.Outset;
			pen.LineJoin = LineJoin.Round;
			pen.StartCap = pen.EndCap = LineCap.Round;
			// Alpha per stroke is 0.1A - (i-1)*0.01A. For A=64 the width-10 stroke gets (int)0.64,
			// which is 0, and the width-1 stroke gets 6. The narrow, more opaque strokes overlap
			// the wide ones, so the soft edge is darkest near the shape.
			for (int i = 10; i > 0; i--)
			{
				Color c = Color.FromArgb(
					(int)(0.1f * shadowColor.A - (i - 1) * da),
					(int)shadowColor.R,
					(int)shadowColor.G,
					(int)shadowColor.B);
				pen.Color = c;
				pen.Width = (float)i;
				g.DrawPath(pen, shadow);
			}
		}
		// Clears the clip completely, so any clip set on g before the call is gone afterwards.
		g.ResetClip();
	}

	#region Painting

	// work horses: do graphics output here
	public void DrawPreset(Graphics g, Color color, RectangleF r, string key)
	{
		// The preset's values replace the full state only for this draw and are put back
		// afterwards. A preset whose Values are null, or shorter than 20, changes nothing because
		// SetAllValues ignores it. Unlike DrawPathPreset, there is no fallback to the parent key.
		EffectPreset le = GetPreset(key);
		float[] oldState = null;

		if (le != null)
		{
			oldState = GetAllValues();
			this.SetAllValues(le.Values);
		}

		this.DrawRectangle(g, color, r);

		if (oldState != null)
		{
			SetAllValues(oldState);
		}
	}

	/// <summary>
	/// The corner radius is GlowWidth, scaled against Bounds when ScaleToBounds is set.
	/// </summary>
	public void DrawRectangle(Graphics g, Color color, RectangleF r)
	{
		float margin = _edge;
		if (_bEdgeRadiusAsRelative)
		{
			margin = this.GetEdgeRadius(margin, _bounds);
		}

		DrawRectangleWithSize(g, color, r, margin);
	}

	public void DrawRectangleWithSize(Graphics g, Color color, RectangleF r, float margin)
	{
		// The edge depth is scaled the same way, and this path also draws the shadow.
		float p = _depth;
		if (_bEdgeRadiusAsRelative)
		{
			p = this.GetEdgeRadius(p, _bounds);
		}

		DrawRectangleCore(g, color, r, margin, p, true);
	}

	public void DrawRectangleCore(Graphics g, Color color, RectangleF rect, float margin, float depth, bool drawShadow)
	{
		// Only an exact zero width or height stops drawing here.
		if (rect.Width == 0 || rect.Height == 0)
			return;

		// cast shadow
		if (drawShadow && !_shColor.IsEmpty)
		{
			// The shadow uses the full rectangle, before the edge inset below.
			using (GraphicsPath path = GraphicsUtil.RoundRect(rect, margin))
			{
				DrawShadow(g, path);
			}
		}

		// create shape
		RectangleF r = rect;
		// Depth is capped at half the smaller side: for 40x10 with depth 8 it becomes 5. With an
		// edge active, the shape shrinks by half the depth on each side.
		depth = Math.Min(Math.Min(r.Width, r.Height) * 0.5f, depth);
		if (CurrentEdgeWidth > 0)
			r.Inflate(-depth * 0.5f, -depth * 0.5f);

		using (GraphicsPath path = GraphicsUtil.RoundRect(r, margin))
		{
			this.DrawPathFill(g, color, path, depth, false);
		}
	}

	public void DrawPie(Graphics g, Color color, RectangleF rect, float startAngle, float sweepAngle)
	{
		float depth = _depth;
		if (_bEdgeRadiusAsRelative)
		{
			depth = this.GetEdgeRadius(depth, _bounds);
		}

		// Here the edge depth is passed as the margin, which sets both the inset and the pen width
		// in DrawPieCore.
		DrawPieCore(g, color, rect, startAngle, sweepAngle, depth, true);
	}

	public void DrawPieCore(Graphics g, Color color, RectangleF rect, float startAngle, float sweepAngle, float margin, bool drawShadow)
	{
		if (rect.Width == 0 || rect.Height == 0)
			return;

		// cast shadow
		if (drawShadow && !_shColor.IsEmpty)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPie(rect.X, rect.Y, rect.Width, rect.Height,
					startAngle, sweepAngle);
				DrawShadow(g, path);
			}
		}

		// The pie shrinks by half the margin on each side. The shadow above used the unshrunk
		// rectangle.
		rect.Inflate(-margin * 0.5f, -margin * 0.5f);

		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddPie(rect.X, rect.Y, rect.Width, rect.Height,
				startAngle, sweepAngle);
			if (_bOutLine)
			{
				// Beveled spreads the light brush over the shrunk pie rectangle instead of the
				// path's own bounds.
				DrawPathGradient(g, color, path, rect, margin, false);
				return;
			}
			DrawPathFill(g, color, path, margin, false);
		}
	}

	public void DrawRing(Graphics g, Color color, RectangleF outerRect, RectangleF innerRect, float startAngle, float sweepAngle)
	{
		float depth = _depth;
		if (_bEdgeRadiusAsRelative)
		{
			depth = this.GetEdgeRadius(depth, _bounds);
		}

		DrawRingCore(g, color, outerRect, innerRect, startAngle, sweepAngle, depth, true);
	}

	public void DrawRingCore(Graphics g, Color color, RectangleF outerRect, RectangleF innerRect, float startAngle, float sweepAngle, float margin, bool drawShadow)
	{
		// Nothing is drawn if either rectangle has zero width or height.
		if (outerRect.Width == 0 || outerRect.Height == 0 || innerRect.Width == 0 || innerRect.Height == 0)
			return;

		// The outer arc shrinks and the inner arc grows by half the margin on each side, so the
		// ring's radial thickness drops by the full margin.
		outerRect.Inflate(-margin * 0.5f, -margin * 0.5f);
		innerRect.Inflate(+margin * 0.5f, +margin * 0.5f);

		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddArc(outerRect.X, outerRect.Y, outerRect.Width, outerRect.Height,
				startAngle, sweepAngle);
			// The inner arc runs backward from the end angle, so the two arcs join into one closed
			// band.
			path.AddArc(innerRect.X, innerRect.Y, innerRect.Width, innerRect.Height,
				startAngle + sweepAngle, -sweepAngle);
			path.CloseFigure();
			if (_bOutLine)
			{
				// On the Beveled path no shadow is drawn, even when drawShadow is true.
				DrawPathGradient(g, color, path, outerRect, margin, false);
				return;
			}
			DrawPathFill(g, color, path, margin, drawShadow);
		}
	}

	public void DrawShadow(Graphics g, GraphicsPath p)
	{
		DrawShadowColored(g, ShadowColor, p);
	}

	public void DrawShadowColored(Graphics g, Color shcolor, GraphicsPath p)
	{
		// The shadow distance is scaled against Bounds when ScaleToBounds is set, the same way
		// edge sizes are.
		float offsetLength = _shOffset;
		if (_bEdgeRadiusAsRelative)
		{
			offsetLength = this.GetEdgeRadius(offsetLength, _bounds);
		}
		DrawShadowAt(g, shcolor, p, offsetLength);
	}

	// the magic: work on the path and draw a shadow-like representation
	public void DrawShadowAt(Graphics g, Color shcolor, GraphicsPath p, float offsetLength)
	{
		// no shadow?
		if (offsetLength < 0.5f || p.PathData.Points.Length < 1)
			return;
		// store current mode
		SmoothingMode originalMode = g.SmoothingMode;
		// The early exit above runs before this, so offsets below half a unit, and empty paths,
		// leave g untouched.
		g.SmoothingMode = SmoothingMode.AntiAlias;
		// work on a shadow path
		using (GraphicsPath shadow = new GraphicsPath())
		{
			// The shadow is built on a copy, so the caller's path is not moved.
			shadow.AddPath(p, true);
			// calculate shadow offset according to _angle & offsetLength
			double angle = _angle * Math.PI / 180;
			// The shadow is the whole shape shifted along _angle; at 45° with length 4, dx and dy
			// are both about 2.83. The object drawn afterwards covers most of it.
			float dx = (float)(offsetLength * Math.Cos(angle));
			float dy = (float)(offsetLength * Math.Sin(angle));
			// use shadow color
			if (shcolor.IsEmpty)
				shcolor = ShadowColor;
			// shift drawn shadow by dx and dy
			using (Matrix m = new Matrix())
			{
				m.Translate(dx, dy);
				shadow.Transform(m);
			}

			if (_bLtBlur)
			{
				// ShadowVisible chooses a blurred edge over a plain solid fill; a shadow is drawn
				// either way.
				DrawPathBlur(g, shcolor, shadow);
			}
			else
			{
				using (Brush shapeBrush = new SolidBrush(shcolor))
				{
					g.FillPath(shapeBrush, shadow);
				}
			}
		}
		// reset smoothing mode...
		g.SmoothingMode = originalMode;
	}

	/// <summary>
	/// Draws a fading halo outside the path only; the path itself is excluded from the clip. It
	/// leaves the clip reset and restores the smoothing mode.
	/// </summary>
	public void DrawOuterGlow(Graphics g, Color shadowColor, GraphicsPath shadow)
	{
		SmoothingMode originalSmoothingMode = g.SmoothingMode;
		g.SmoothingMode = _smoothingMode;
		g.SetClip(shadow, CombineMode.Exclude);
		int BlurPointsLength = 20;
		float da = shadowColor.A * 0.1f / BlurPointsLength;
		// Ten strokes, widths 20, 18, ... 2, with alpha 0.1A - (i-1)*A/200. For A=255 the width-20
		// stroke gets 1 and the width-2 stroke gets 24.
		for (int i = BlurPointsLength; i > 0; i -= 2)
		{
			// Blur transparency is defined by BlurPointsLength
			Pen p = new Pen(Color.FromArgb((int)(
				(0.1f * shadowColor.A - (i - 1) * da)),
				(int)shadowColor.R,
				(int)shadowColor.G,
				(int)shadowColor.B), i);
			p.Alignment = PenAlignment.Outset;
			p.LineJoin = LineJoin.Round;
			p.StartCap = LineCap.Round;
			p.EndCap = LineCap.Round;
			g.DrawPath(p, shadow);
			p.Dispose();
		}
		g.ResetClip();
		g.SmoothingMode = originalSmoothingMode;
	}

	/// <summary>
	/// Drops the last dot segment: "a.b.c" gives "a.b". A key with no dot, or only a leading one,
	/// gives the empty string, for which GetPreset returns null.
	/// </summary>
	private string GetParentKey(string key)
	{
		if (key != null && key.Length > 0)
		{
			int p = key.LastIndexOf('.');
			if (p > 0)
			{
				return key.Substring(0, p);
			}
		}
		return string.Empty;
	}

	public void DrawPathPreset(Graphics g, Color color, GraphicsPath path, string key)
	{
		EffectPreset le = GetPreset(key);
		float[] oldState = null;

		if (le != null)
		{
			// A preset that exists but has no values inherits from its parent key's preset. If the
			// key itself is missing, there is no fallback.
			float[] lightingState = le.Values;
			if (lightingState == null)
			{
				EffectPreset ple = GetPreset(GetParentKey(key));
				if (ple != null)
				{
					lightingState = ple.Values;
				}
			}
			if (lightingState != null)
			{
				oldState = GetAllValues();
				this.SetAllValues(lightingState);
			}
		}

		this.DrawPathWithShadow(g, color, path);

		if (oldState != null)
		{
			SetAllValues(oldState);
		}
	}

	public void DrawPathWithShadow(Graphics g, Color col, GraphicsPath path)
	{
		// Scales the edge depth against Bounds, then draws with a shadow.
		float depth = _depth;
		if (_bEdgeRadiusAsRelative)
		{
			depth = this.GetEdgeRadius(depth, _bounds);
		}
		DrawPathFill(g, col, path, depth, true);
	}

	public void DrawPathFill(Graphics g, Color col, GraphicsPath path, float margin, bool drawShadow)
	{
		// An empty rectangle makes DrawPathGradient spread the light brush over the path's own
		// bounds.
		DrawPathGradient(g, col, path, RectangleF.Empty, margin, drawShadow);
	}

	public void DrawPathGradient(Graphics g, Color c, GraphicsPath path, RectangleF bounds, float penWidth, bool drawShadow)
	{
		// Paths with fewer than two points are skipped.
		if (path.PointCount <= 1)
			return;

		// preset smoothing mode
		SmoothingMode smoothingMode = g.SmoothingMode;
		g.SmoothingMode = this._smoothingMode;

		// The caller's alpha is captured before colour adjustment and reapplied to the derived
		// shades below.
		int alpha = c.A;
		c = GetEffectColor(c);

		// draw shadow first!
		if (drawShadow && !_shColor.IsEmpty)
		{
			// The shadow is drawn under the fill, using the path's untransformed shape.
			this.DrawShadow(g, path);
		}

		// continue
		RectangleF r = path.GetBounds();
		if (r.Width == 0 || r.Height == 0)
			return;

		// Three derived shades: dark for the edge's far side, light and light2 (fully lightened)
		// for the highlights.
		Color dark		= Color.FromArgb(alpha, ControlPaint.Dark(c, 0.5f));
		Color light		= Color.FromArgb(alpha, ControlPaint.Light(c, 0.5f));
		Color light2	= Color.FromArgb(alpha, ControlPaint.Light(c, 1f));

		LinearGradientBrush brush;
		// With an edge, the body runs from light2 to light; without one, from light to the
		// adjusted colour, always along _angle.
		if (CurrentEdgeWidth > 0)
		{
			brush = new LinearGradientBrush(r, light2, light, _angle);
		}
		else
		{
			brush = new LinearGradientBrush(r, light, c, _angle);
		}

		using (brush)
		{
			// fill path
			brush.GammaCorrection = _bGammaCorrection;
			g.FillPath(brush, path);
		}

		// calculate shape
		if (_ligColor != Color.Transparent)
		{
			using (Brush gradBrush = GetBrushFromShape(bounds.IsEmpty ? r : bounds))
			{
				g.FillPath(gradBrush, path);
			}
		}

		if (CurrentEdgeWidth > 0)
		{
			// The gradient rectangle grows by the pen width so the outset stroke lies inside it.
			// The stroke shades from dark to light along _angle.
			r.Inflate(penWidth, penWidth);
			using (LinearGradientBrush lb = new LinearGradientBrush(r, dark, light, _angle))
			{
				lb.GammaCorrection = _bGammaCorrection;
				using (Pen pen = new Pen(lb, penWidth))
				{
					pen.Alignment = PenAlignment.Outset;
					pen.LineJoin = LineJoin.Round;
					pen.StartCap = pen.EndCap = LineCap.Round;
					g.DrawPath(pen, path);
				}
			}
		}

		// restore smoothing mode
		g.SmoothingMode = smoothingMode;
	}

	/// <summary>
	/// A plain fill with default smoothing: no colour adjustment, light, edge or shadow.
	/// </summary>
	public void FillPathSolid(Graphics g, Color color, GraphicsPath path)
	{
		if (path.PointCount <= 1)
			return;

		SmoothingMode smootingMode = g.SmoothingMode;
		g.SmoothingMode = SmoothingMode.Default;

		RectangleF r = path.GetBounds();
		if (r.Width == 0 || r.Height == 0)
			return;

		using (SolidBrush brush = new SolidBrush(color))
		{
			g.FillPath(brush, path);
		}

		g.SmoothingMode = smootingMode;
	}

	public void DrawTextPreset(Graphics g, string text, Font font, Color color, RectangleF bounds, string key, StringFormat stringFormat, float angle)
	{
		// Uses the same preset swap and parent-key fallback as DrawPathPreset, around
		// DrawTextPath.
		EffectPreset le = GetPreset(key);
		float[] oldState = null;

		if (le != null)
		{
			float[] lightingState = le.Values;
			if (lightingState == null)
			{
				EffectPreset ple = GetPreset(GetParentKey(key));
				if (ple != null)
				{
					lightingState = ple.Values;
				}
			}
			if (lightingState != null)
			{
				oldState = GetAllValues();
				this.SetAllValues(lightingState);
			}
		}

		this.DrawTextPath(g, text, font, color, bounds, stringFormat, angle);

		if (oldState != null)
		{
			SetAllValues(oldState);
		}
	}

	public void DrawText(Graphics g, string text, Font font, Color color, RectangleF bounds)
	{
		// A null format makes DrawTextPath centre the text both ways; the angle 0 skips rotation.
		DrawTextPath(g, text, font, color, bounds, null, 0);
	}

	public void DrawTextPath(Graphics g, string text, Font font, Color color, RectangleF bounds, StringFormat stringFormat, float angle)
	{
		using (GraphicsPath p = new GraphicsPath())
		{
			bool bCreatedStringFormat = false;
			if (stringFormat == null)
			{
				bCreatedStringFormat = true;
				stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;
			}
			// Converts device units to points for the Point page unit set below: at 96 dpi the
			// factor is 0.75, so a 200-wide rectangle becomes 150 points.
			float scale = (float)(72.0 / g.DpiX);
			float scale2 = (float)(72.0 / g.DpiY);
			if (Math.Min(g.DpiX, g.DpiY) > 120)
			{
				using (Graphics g2 = Graphics.FromHwnd(IntPtr.Zero))
				{
					// Above 120 dpi the factor is compared with the screen's. When the target's
					// dpi differs, for example on a printer, a fixed 0.72 is used on both axes.
					if (g2.DpiX != g.DpiX || g2.DpiY != g.DpiY)
						scale = scale2 = 0.72f;
				}
			}
			RectangleF r = new RectangleF(
				bounds.X * scale, bounds.Y * scale2,
				bounds.Width * scale, bounds.Height * scale2);
			// Text is added at the font's point size because the path is drawn with PageUnit set
			// to Point.
			p.AddString(text, font.FontFamily, (int)font.Style, font.SizeInPoints,
				r, stringFormat);
			if (angle != 0)
			{
				using (Matrix m = new Matrix())
				{
					// Rotates the outline about the centre of the converted rectangle.
					m.RotateAt(angle, new PointF(r.X + 0.5f * r.Width, r.Y + 0.5f * r.Height));
					p.Transform(m);
				}
			}
			// Saving the state keeps the Point page unit from outliving this call. Relative sizes
			// from GetEdgeRadius are read in points while it is active.
			GraphicsState gs = g.Save();
			g.PageUnit = System.Drawing.GraphicsUnit.Point;
			this.DrawPathWithShadow(g, color, p);
			g.Restore(gs);
			if (bCreatedStringFormat)
			{
				// Only a format created here is disposed; one passed in stays with the caller.
				stringFormat.Dispose();
			}
		}
	}

	#endregion
	#region ** custom operations

	public override string ToString()
	{
		return "SmartPainter";
	}

	public string GetValuesString()
	{
		// Gives the 20 comma-separated values in GetAllValues order.
		float[] state = GetAllValues();
		return ConvertFloatArray(state);
	}
	public void SetValuesString(string s)
	{
		// Fewer than 20 parts leaves the state unchanged; parts that fail to parse load as 0.
		float[] state = ConvertStringFloatArray(s);
		SetAllValues(state);
	}
	/// <summary>
	/// Layout is "v0,...,v19;name=v,...;name2=". A preset that is enabled but has no values is
	/// written with an empty list. Presets appear in Hashtable order, which is unspecified.
	/// </summary>
	public string SerializeState()
	{
		float[] state = GetAllValues();
		string s = ConvertFloatArray(state);
		if (effects != null && effects.Count > 0)
		{
			StringBuilder sb = new StringBuilder(s);
			foreach (DictionaryEntry de in effects)
			{
				EffectPreset le = de.Value as EffectPreset;
				if (le != null)
				{
					if (le.Enabled || le.Values != null)
					{
						sb.Append(";");
						sb.AppendFormat("{0}={1}", le.Name, ConvertFloatArray(le.Values));
					}
				}
			}
			s = sb.ToString();
		}
		return s;
	}
	public void DeserializeState(string s)
	{
		// s must not be null.
		string[] a = s.Split(';');
		if (a.Length == 0)
			return;

		// The first segment is the 20-value state, loaded as in SetValuesString.
		float[] state = ConvertStringFloatArray(a[0]);
		SetAllValues(state);

		if (effects != null)
		{
			foreach (DictionaryEntry de in effects)
			{
				EffectPreset le = de.Value as EffectPreset;
				// Every existing preset is first cleared: disabled, and given either a fresh copy
				// of the defaults (Invert presets) or null values.
				le.Enabled = false;
				if (le.Invert && s_defaults != null)
				{
					le.Values = new float[s_defaults.Length];
					Array.Copy(s_defaults, le.Values, s_defaults.Length);
				}
				else
				{
					le.Values = null;
				}
			}
		}

		for (int i = 1; i < a.Length; ++i)
		{
			string[] effectDef = a[i].Split('=');
			// Segments without exactly one '=' are ignored.
			if (effectDef.Length == 2)
			{
				SetPreset(effectDef[0], ConvertStringFloatArray(effectDef[1]));
				// "name=" parses to null values, so the preset is stored empty and marked enabled,
				// matching how SerializeState writes enabled presets that have no values.
				if (effectDef[1].Length == 0)
				{
					GetPreset(effectDef[0]).Enabled = true;
				}
			}
		}
	}
	public string GetBaseValuesString()
	{
		// Gives only the 9 base values; SetBaseValuesString ignores fewer than 9.
		float[] state = this.GetBaseValues();
		return ConvertFloatArray(state);
	}
	public void SetBaseValuesString(string s)
	{
		float[] state = ConvertStringFloatArray(s);
		SetBaseValues(state);
	}
	public static int GetPresetCount()
	{
		// Counts the built-in presets in EffectPreset.Presets, not the named ones held in this
		// instance.
		return EffectPreset.Presets.Length;
	}
	public void ApplyPreset(int idx)
	{
		// Valid indexes run from 0 to the count minus one. Only the 9 base values are applied,
		// without clamping or notification.
		if (idx < 0 || idx > EffectPreset.Presets.Length - 1)
		{
			throw new System.ArgumentException();
		}

		SetBaseValues(EffectPreset.Presets[idx].Values);
	}
	internal void RestoreDefaults()
	{
		// Restores the captured defaults without touching presets and without raising
		// ValueChanged.
		if (s_defaults != null)
		{
			this.SetAllValues(s_defaults);
		}
	}
	internal void ResetAll()
	{
		// Resets the state to the defaults, then disables and clears every preset.
		if (s_defaults != null)
		{
			this.SetAllValues(s_defaults);
		}
		if (effects != null && effects.Count > 0)
		{
			foreach (DictionaryEntry de in effects)
			{
				EffectPreset le = de.Value as EffectPreset;
				if (le != null)
				{
					le.Enabled = false;
					le.Values = null;
					if (le.Invert)
					{
						// An empty array goes through UpsertPreset's default-copy branch, which
						// fills the preset with defaults again and keeps its Invert flag set.
						SetPreset(le.Name, new float[0]);
					}
				}
			}
		}
	}
	#endregion
}

#endregion
