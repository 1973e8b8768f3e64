/*
 * Provides a drop-down slider editor for numeric properties in a property grid, a double-buffered
 * panel with a post-paint event, and small support types. TrackBarEditor reads TrackRangeAttribute
 * and PercentAttribute from the property being edited and uses them to configure a
 * TrackBarControl, which it shows through the editor service. While the drop-down is open, every
 * slider change is written straight back through the property descriptor. When it closes, the
 * final float is converted to the property's type. TrackBarControl maps a float range onto an
 * integer TrackBar, either as 0 to 100 percent steps or as raw integer steps, and shows the
 * current value in a label.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

/// <summary>
/// Double-buffered panel that raises CustomPaint after it has painted itself.
/// </summary>
internal class DoubleBufferedPanel : System.Windows.Forms.Panel
{
	/// <summary>
	/// Backing delegate for CustomPaint, invoked after the panel's own painting; the accessors
	/// update it with a compare-exchange retry loop rather than a lock.
	/// </summary>
	private PaintEventHandler MyPaint;

	internal event PaintEventHandler CustomPaint
	{
		add
		{
			// Takes the current delegate and builds the combined one, then swaps it in only if no
			// other thread replaced the delegate meanwhile; otherwise the loop retries with the
			// newer delegate.
			PaintEventHandler incomingCall = this.MyPaint;
			PaintEventHandler combinedCall;
			do
			{
				combinedCall = incomingCall;
				PaintEventHandler newComparand = (PaintEventHandler)System.Delegate.Combine(combinedCall,value);
				incomingCall = System.Threading.Interlocked.CompareExchange<PaintEventHandler>(ref MyPaint,newComparand,combinedCall);
			}while (incomingCall != combinedCall);
		}
		remove
		{
			PaintEventHandler incomingCall = this.MyPaint;
			PaintEventHandler combinedCall;
			do
			{
				combinedCall = incomingCall;
				PaintEventHandler newComparand = (PaintEventHandler)System.Delegate.Remove(combinedCall,value);
				incomingCall = System.Threading.Interlocked.CompareExchange<PaintEventHandler>(ref MyPaint,newComparand,combinedCall);
			}while (incomingCall != combinedCall);
		}
	}

	public DoubleBufferedPanel()
	{
		// With AllPaintingInWmPaint and UserPaint also set, DoubleBuffer sends painting to an
		// off-screen buffer first, which reduces flicker.
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		this.SetStyle(ControlStyles.UserPaint, true);
		this.SetStyle(ControlStyles.DoubleBuffer, true);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		// Base painting runs first so that CustomPaint handlers draw on top of the panel's own
		// output.
		base.OnPaint (e);
		if(MyPaint!=null)
			MyPaint(this, e);
	}
}

internal class TrackBarEditor : UITypeEditor
{
	/// <summary>
	/// Both fields are set on each EditValue call and are read by OnScroll while the drop-down is
	/// open.
	/// </summary>
	IWindowsFormsEditorService _es = null;
	ITypeDescriptorContext _context = null;

	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		// Without an instance, a provider and the editor service, the incoming value is returned
		// unchanged.
		if (context != null && context.Instance != null && provider != null)
		{
			_es = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (_es != null)
			{
				_context = context;
				TrackBarControl tb = new TrackBarControl();
				TrackRangeAttribute range = context.PropertyDescriptor.Attributes[typeof(TrackRangeAttribute)] as TrackRangeAttribute;
				// The range is set before UsePercent and Value because both of those setters read
				// Minimum and Maximum.
				if (range != null)
				{
					tb.Minimum = (float)range.Minimum;
					tb.Maximum = (float)range.Maximum;
				}
				PercentAttribute percent = context.PropertyDescriptor.Attributes[typeof(PercentAttribute)] as PercentAttribute;
				if (percent != null)
					tb.UsePercent = percent.UsePercent;
				tb.Value = Convert.ToSingle(value);
				// Subscribing only after the initial Value assignment keeps that assignment from
				// being written back to the property.
				tb.ValueChanged += new EventHandler(OnScroll);
				// Blocks until the drop-down closes; during that time OnScroll pushes each slider
				// move to the property.
				_es.DropDownControl(tb);
				value = Convert.ChangeType(tb.Value, _context.PropertyDescriptor.PropertyType);
			}
		}
		return value;
	}

	private void OnScroll(object sender, EventArgs e)
	{
		if (_context != null)
		{
			TrackBarControl tb = (TrackBarControl)sender;
			_context.PropertyDescriptor.SetValue(
				_context.Instance,
				Convert.ChangeType(tb.Value, _context.PropertyDescriptor.PropertyType));
		}
	}

	/// <summary>
	/// Returns the drop-down style only when a real instance is being edited; otherwise the base
	/// editor's style is used.
	/// </summary>
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		if (context != null && context.Instance != null)
			return UITypeEditorEditStyle.DropDown;
		return base.GetEditStyle (context);
	}
}

internal class TrackRangeAttribute : Attribute
{
	private double _val;
	private double _val2 = 1;

	public double Minimum
	{
		get{return _val;}
		set{_val = value;}
	}

	public double Maximum
	{
		get{return _val2;}
		set{_val2 = value;}
	}

	public TrackRangeAttribute(
		double val,
		double val2)
	{
		_val = val;
		_val2 = val2;
	}
}

internal class PercentAttribute : Attribute
{
	private bool _val = true;
	public PercentAttribute(bool val)
	{
		_val = val;
	}

	public bool UsePercent
	{
		get{return _val;}
		set{_val = value;}
	}
}

internal class StyleEventArgs : EventArgs
{
	public Color Color = Color.Red;
	public Font Font = null;
	public string Text = String.Empty;

	public StyleEventArgs()
	{
	}
}

internal class TrackBarControl : System.Windows.Forms.UserControl
{
	private TrackBar _trackBar;
	private EventHandler Scroll;
	private Label _label;
	private System.ComponentModel.Container components = null;
	private float _min = 0;
	private float _max = 1;
	/// <summary>
	/// True means percent mode; UsePercent returns this flag.
	/// </summary>
	private bool _realValue = true;

	public event EventHandler ValueChanged
	{
		add
		{
			EventHandler incomingCall = this.Scroll;
			EventHandler combinedCall;
			do
			{
				combinedCall = incomingCall;
				EventHandler newComparand = (EventHandler)System.Delegate.Combine(combinedCall,value);
				incomingCall = System.Threading.Interlocked.CompareExchange<EventHandler>(ref Scroll,newComparand,combinedCall);
			}while (incomingCall != combinedCall);
		}
		remove
		{
			EventHandler incomingCall = this.Scroll;
			EventHandler combinedCall;
			do
			{
				combinedCall = incomingCall;
				EventHandler newComparand = (EventHandler)System.Delegate.Remove(combinedCall,value);
				incomingCall = System.Threading.Interlocked.CompareExchange<EventHandler>(ref Scroll,newComparand,combinedCall);
			}while (incomingCall != combinedCall);
		}
	}

	public float Minimum
	{
		get{return _min;}
		set{_min = value;}
	}

	public float Maximum
	{
		get{return _max;}
		set{_max = value;}
	}

	public bool UsePercent
	{
		get{return _realValue;}
		// In percent mode the TrackBar always spans 0 to 100; otherwise it spans the truncated
		// range, so 2.7 to 9.9 becomes 2 to 9.
		set
		{
			_realValue = value;
			if (!_realValue)
			{
				_trackBar.Minimum = (int)_min;
				_trackBar.Maximum = (int)_max;
			}
			else
			{
				_trackBar.Minimum = 0;
				_trackBar.Maximum = 100;
			}
		}
	}

	public float Value
	{
		get
		{
			// Percent mode example: with min 0, max 1 and tick 37, the result is 0 + 37 × 0.01 × 1
			// = 0.37, rounded to three decimals.
			if (_realValue)
				return (float)Math.Round(_min + _trackBar.Value * 0.01f * (_max - _min), 3);
			else
				return _trackBar.Value;
		}
		set
		{
			// The value is clamped to the range, then the getter's mapping is reversed: with min 0
			// and max 1, the value 0.37 sets tick round(37.0) = 37.
			if (value > _max)
				value = _max;
			else if (value < _min)
				value = _min;

			if (_realValue)
				_trackBar.Value = (int)Math.Round((100.0f * (value - _min)) / (_max - _min));
			else
				_trackBar.Value = (int)value;

			// Setting Value refreshes the label and raises ValueChanged, exactly as a user scroll
			// would.
			this.OnTrackBarScroll(this, EventArgs.Empty);
		}
	}

	public TrackBarControl()
		:base()
	{
		_max = 1f;
		_realValue = true;
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this._trackBar = new System.Windows.Forms.TrackBar();
		this._label = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this._trackBar)).BeginInit();
		this.SuspendLayout();
		// 
		// trackBar1
		// 
		this._trackBar.Dock = DockStyle.Fill;
		this._trackBar.Maximum = 100;
		this._trackBar.Name = "trackBar1";
		this._trackBar.Size = new System.Drawing.Size(96, 44);
		this._trackBar.TabIndex = 0;
		this._trackBar.TickFrequency = 10;
		this._trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
		this._trackBar.Scroll += new System.EventHandler(this.OnTrackBarScroll);
		// 
		// label1
		// 
		this._label.BackColor = System.Drawing.SystemColors.Control;
		this._label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this._label.Dock = System.Windows.Forms.DockStyle.Bottom;
		this._label.Location = new System.Drawing.Point(0, 24);
		this._label.Name = "label1";
		this._label.Size = new System.Drawing.Size(96, 20);
		this._label.TabIndex = 1;
		this._label.Text = "label1";
		this._label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// TrackBarExt
		// 
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this._label,
			this._trackBar});
		this.Name = "TrackBarExt";
		this.Size = new System.Drawing.Size(96, 44);
		((System.ComponentModel.ISupportInitialize)(this._trackBar)).EndInit();
		this.ResumeLayout(false);

	}

	private void OnTrackBarScroll(object sender, System.EventArgs e)
	{
		// Percent mode shows two decimals, such as 0.37; integer mode shows the plain tick number.
		this._label.Text = String.Format(this._realValue ? "{0:0.00}" : "{0}", this.Value);
		if(this.Scroll != null)
			this.Scroll(this, e);
	}
}
