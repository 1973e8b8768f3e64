namespace C1.Win.C1Chart
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Collections;
    using C1.Win.C1ChartBase;
    using System.Security;
    using System.Security.Permissions;

    /// <summary>
    /// Defines the codetype of the function expression code: formula - simple expression
    /// that is evaluated using parameter as 'x', method - full C# or VB code that is
    /// just declared as x(double x) method or entire unit - dynamic assembly compiled.
    /// </summary>
    public enum FunctionCodeTypeEnum
    {
        /// <summary>
        /// Formula is a simple expression that is evaluated using parameter as 'x'.
        /// </summary>
        Formula,
        /// <summary>
        /// Gets the code will be compiled as methods presentation of xi(double). 
        /// </summary>
        Method,
        /// <summary>
        /// Gets the code will be compiled as full compile unit.
        /// </summary>
        Unit
    }

    /// <summary>
    /// Defines the function expression language: C# or VB
    /// </summary>
    public enum FunctionCodeLanguageEnum
    {
        /// <summary>
        /// C# language is used for code compile
        /// </summary>
        CSharp,
        /// <summary>
        /// VB language is used for code compile
        /// </summary>
        VB
    }

    /// <summary>
    /// Delegate used to calculate function via events
    /// </summary>
    public delegate void CalculateFunctionEventHandler(object sender, CalculateFunctionEventArgs r);

    /// <summary>
    /// Event arguments used to pass calculation result between caller and event code.
    /// </summary>
    public class CalculateFunctionEventArgs : EventArgs
    {
        private double _p, _r;

        /// <summary>
        /// Creates new CalculateFunctionEventArgs method with supplied parameters
        /// </summary>
        /// <param name="x">parameter</param>
        /// <param name="result">result of the function</param>
        internal CalculateFunctionEventArgs(double x, double result)
        {
            _p = x;
            _r = result;
        }

        /// <summary>
        /// Gets the value that is used to calculate function result in event handler.
        /// </summary>
        public double Parameter
        {
            get { return _p; }
        }

        /// <summary>
        /// Gets or sets the function calculation result that is calculated inside event handler.
        /// </summary>
        public double Result
        {
            get { return _r; }
            set { _r = value; }
        }
    }

    /// <summary>
    /// Abstract base class used to declare function and parametric function
    /// </summary>
    public abstract class FunctionBase : IDisposable, iNotifyChanges, ChartElement2
    {
        /// <summary>
        /// One shared compiler for all functions compiled in-process; created the first time it is
        /// needed.
        /// </summary>
        static FunctionCompiler _fe = null;
        /// <summary>
        /// Per-function proxy that compiles in a separate domain; released in Dispose.
        /// </summary>
        FunctionCompilerProxy _fec = null;

        System.Collections.ArrayList _errors = null;

        private Pen _pen = null;

        private FunctionsCollection _fc;
        internal double minValue;
        internal double maxValue;
        internal bool compileFlag;
        internal object compiledCode;
        internal ISimpleFunction simpleFunction;

        protected FunctionCodeTypeEnum m_codeType;
        protected FunctionCodeLanguageEnum m_codeLang;
        protected PlotLinesMethodEnum m_method;

        protected abstract PointF[] GetPoints(bool screen);
        internal abstract DataPoint[] GetDataPoints(bool screen);

        internal bool autoMax = true;
        internal bool autoMin = true;
        /// <summary>
        /// When true, code is compiled through the separate-domain proxy unless the chart is a web
        /// chart.
        /// </summary>
        protected bool _byProxy = true;
        protected int m_npoints = 200;
        protected ChartLineStyle m_lstyle = new ChartLineStyle();
        protected bool m_legendEntry = true;
        protected bool m_visible = true;
        protected string m_text = "";
        protected bool m_overData = true;

        /// <summary>
        /// Internal initialization of functions
        /// </summary>
        internal FunctionBase()
        {
            m_lstyle.Color = SystemColors.ControlText;
            m_lstyle.SetNotifier(this);
            m_lstyle.joinHidden = true;
        }

        internal FunctionBase(bool fromProxy)
        {
            _byProxy = fromProxy;
            m_lstyle.Color = SystemColors.ControlText;
            m_lstyle.SetNotifier(this);
            m_lstyle.joinHidden = true;
        }

        /// <summary>
        /// The arguments are ignored; it always returns the point count.
        /// </summary>
        internal int GetNumPoints(int start, int count)
        {
            return m_npoints;
        }

        internal FunctionsCollection Functions
        {
            get { return _fc; }
            set { _fc = value; }
        }

        internal C1Chart OwnerChart
        {
            get
            {
                if (_fc != null)
                    return _fc.Owner.ParentChart;
                return null;
            }
        }

        internal bool IsHoleAt(double x)
        {
            return _fc != null && _fc.Owner != null && _fc.Owner.IsHole(x);
        }
        /// <summary>
        /// Converts data coordinates to view coordinates.
        /// </summary>
        protected PointF ConvertPoint(double x, double y)
        {
            PointF pt = PointF.Empty;
            // With a point mapper, non-positive values on a logarithmic axis become NaN, so Draw
            // breaks the line at them.
            if (_fc.Owner.Group.Plot is ChartPointMapper)
            {
                ChartPointMapper mapper = (ChartPointMapper)_fc.Owner.Group.Plot;
                pt = mapper.ToPointF(x, y);
                if (mapper.XAxis.IsLogarithmic && x <= 0)
                    pt.X = float.NaN;
                if (mapper.YAxis.IsLogarithmic && y <= 0)
                    pt.Y = float.NaN;
            }
            else
            {
                int X = 0, Y = 0;
                _fc.Owner.Group.DataCoordToCoord(x, y, ref X, ref Y);
                pt.X = X; pt.Y = Y;
            }
            return pt;
        }

        // compiles expression. method, code language and errors list
        internal object CompileCode(FunctionCodeLanguageEnum lang,
                                            FunctionCodeTypeEnum type,
                                                        string code,
                                                        string parName,
                                                        System.Collections.ArrayList errors,
                                                        string errorPrefix,
                                                        bool saveCode)
        {
            // Web charts never use the proxy; if creating the proxy fails, compilation falls back
            // to the shared in-process compiler.
            bool proxy = _byProxy && !baseChart.IsWebChart();
            if (proxy && _fec == null)
            {
                try
                {
                    FileIOPermission fp = new FileIOPermission(FileIOPermissionAccess.Read, System.Reflection.Assembly.GetExecutingAssembly().Location);
                    fp.Assert();
                    // The read assert is reverted before the domain-control assert, because only
                    // one assert can be active at a time.
                    CodeAccessPermission.RevertAssert();
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
                    sp.Assert();
                    _fec = new FunctionCompilerProxy(true);
                }
                catch (Exception)
                {
                    // Failure only turns off the proxy for this call; the next call tries again,
                    // since _fec is still null.
                    proxy = false;
                }
                finally
                {
                    // The assert is always reverted, whether or not the proxy was created.
                    CodeAccessPermission.RevertAssert();
                }
            }
            if (proxy)
            {
                return _fec.CompileFunction(lang, type, code, parName, errors, errorPrefix, saveCode);
            }
            else
            {
                if (_fe == null)
                    _fe = new FunctionCompiler();
                return _fe.CompileFunction(lang, type, code, parName, errors, errorPrefix, saveCode);
            }
        }

        /// <summary>
        /// Gets the list of errors, if any occurred during function evaluation/compilation.
        /// </summary>
        protected System.Collections.ArrayList ErrorList
        {
            // Created on first use, so CodeErrors can report null while nothing has been logged.
            get { if (_errors == null) _errors = new System.Collections.ArrayList(); return _errors; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual double Max
        {
            get
            {
                return maxValue;
            }
            set
            {
                if (value != maxValue)
                {
                    maxValue = value;
                    NotifyChanges();
                }
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual double Min
        {
            get
            {
                return minValue;
            }
            set
            {
                if (value != minValue)
                {
                    minValue = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets whether the function compiles correctly.
        /// </summary>
        [
        LocalizedCategory("Code"),
        LocalizedDescription("Gets whether the function compiles correctly.")]
        public virtual bool CodeValid
        {
            get
            {
                // True only after a compile produced code; null means no code or failed
                // compilation.
                return compiledCode != null;
            }
        }

        /// <summary>
        /// Gets the string descriptions of any compiler errors.
        /// </summary>
        [
        LocalizedCategory("Code"),
        LocalizedDescription("Gets the string descriptions of any compiler errors.")]
        public string[] CodeErrors
        {
            get
            {
                if (_errors != null && _errors.Count > 0)
                {
                    string[] errs = new string[_errors.Count];
                    _errors.CopyTo(errs);
                    return errs;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Gets or sets whether the code will be compiled as formula, a method or as full compile unit.
        /// </summary>
        [
        LocalizedCategory("Code"),
        LocalizedDescription("Gets or sets whether the code will be compiled as formula, a method or as full compile unit."),
        DefaultValue(FunctionCodeTypeEnum.Formula),
        RefreshProperties(RefreshProperties.All)]
        public FunctionCodeTypeEnum CodeType
        {
            get { return m_codeType; }
            set
            {
                if (value != m_codeType)
                {
                    m_codeType = value;
                    // Changing the code type or language recompiles at once, so CodeValid and
                    // CodeErrors match the new setting.
                    Recompile();
                    NotifyChanges();
                }
            }
        }
        /// <summary>
        /// Gets or sets the programming language used for compiling (C# or VB).
        /// </summary>
        [
        LocalizedCategory("Code"),
        
        LocalizedDescription("Gets or sets the programming language used for compiling (C# or VB)."),
        
        DefaultValue(FunctionCodeLanguageEnum.CSharp),
        
        RefreshProperties(RefreshProperties.All)]
        public FunctionCodeLanguageEnum CodeLanguage
        {
            get { return m_codeLang; }
            set
            {
                if (value != m_codeLang)
                {
                    m_codeLang = value;
                    Recompile();
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the line style used for plotting the function.
        /// </summary>
        [
        LocalizedCategory("Plot"),
        LocalizedDescription("Gets or sets the line style used for plotting the function.")]
        public ChartLineStyle LineStyle
        {
            get { return m_lstyle; }
            set
            {
                // Only a different instance triggers work; the new style is bound to this function
                // so its changes repaint the chart.
                if (object.ReferenceEquals(m_lstyle, value) == false)
                {
                    m_lstyle = value;
                    if (m_lstyle != null)
                    {
                        m_lstyle.SetNotifier(this);
                        m_lstyle.joinHidden = true;
                    }
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the method used for plotting the function.
        /// </summary>
        [
        LocalizedCategory("Plot"),
        LocalizedDescription("Gets or sets the method used for plotting the function."),
        DefaultValue(PlotLinesMethodEnum.Lines)
        ]
        public PlotLinesMethodEnum PlotLinesMethod
        {
            get { return m_method; }
            set
            {
                if (value != m_method)
                {
                    m_method = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of points used when plotting the function.
        /// </summary>
        [
        LocalizedCategory("Plot"),
        LocalizedDescription("Gets or sets the number of points used when plotting the function."),
        DefaultValue(200)
        ]
        public int PlotNumPoints
        {
            get { return m_npoints; }
            set
            {
                // Values outside 2..10000 are ignored and the old count is kept; for example, 1
                // and 20000 leave 200 unchanged.
                if (m_npoints != value && value >= 2 && value <= 10000)
                {
                    m_npoints = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the function plot is visible.
        /// </summary>
        [
        LocalizedCategory("Plot"),
        LocalizedDescription("Gets or sets whether the function plot is visible."),
        DefaultValue(true)]
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible != value)
                {
                    m_visible = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the function will be shown in legend.
        /// </summary>
        [
        LocalizedDescription("Gets or sets whether the function will be shown in legend."),
        DefaultValue(true)]
        public bool LegendEntry
        {
            get { return m_legendEntry; }
            set
            {
                if (m_legendEntry != value)
                {
                    m_legendEntry = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the label of the function.
        /// </summary>
        [
        LocalizedDescription("Gets or sets the label of the function.")]
        public string Label
        {
            get { return m_text; }
            set
            {
                if (m_text != value)
                {
                    m_text = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the function is plotted over or behind data series plots.
        /// </summary>
        [
        LocalizedCategory("Plot"),
        LocalizedDescription("Gets or sets whether the function is plotted over or behind data series plots."),
        DefaultValue(true)]
        public bool PlotOverData
        {
            get { return m_overData; }
            set
            {
                if (value != m_overData)
                {
                    m_overData = value;
                    NotifyChanges();
                }
            }
        }

        // IDisposable implementation, Dispose
        public void Dispose()
        {
            if (_pen != null)
            {
                _pen.Dispose();
                _pen = null;
            }

            // The field is cleared before disposing, so no calculation can use a proxy whose
            // domain is being unloaded.
            if (_fec != null)
            {
                FunctionCompilerProxy fec = _fec;
                _fec = null;
                fec.Dispose();
            }
        }

        // iNotifyChanges implementation
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void NotifyChanges()
        {
            if (this.OwnerChart != null)
            {
                this.OwnerChart.Dirty = true;
                this.OwnerChart.Invalidate();
            }
        }

        /// <summary>
        /// Returns label text or string name
        /// </summary>
        public override string ToString()
        {
            if (m_text != null && m_text.Length > 0)
                return m_text;
            return base.ToString();
        }

        // checks if point has data
        private bool CheckRec(PointF pt)
        {
            if (float.IsNaN(pt.X) || float.IsNaN(pt.Y) ||
                float.IsInfinity(pt.X) || float.IsInfinity(pt.Y))
                return false;
            return true;
        }

        // checks if point lies far outside of view area
        private bool CheckInView(PointF pt, Point center, float maxX, float maxY)
        {
            // True when the point lies more than 100 view sizes from the center; for a 400 px wide
            // area that is 40000 px.
            if (Math.Abs(pt.X - center.X) > maxX || Math.Abs(pt.Y - center.Y) > maxY)
                return true;
            return false;
        }

        // draws lines, respecting DB moves
        private void DrawEachLine(Graphics g, PointF[] _pt)
        {
            for (int i = 0; i < _pt.Length - 1; i++)
                g.DrawLine(_pen, _pt[i], _pt[i + 1]);
        }

        // draws function taking in account DB hits and lack of speed on big data when bulks are used
        private void DrawLinesOrCurve(Graphics g, PointF[] _pt, Rectangle viewArea, bool inView)
        {
            // Far-off points are clipped to the view area first, since GDI+ can misdraw huge
            // coordinates; each clipped piece is drawn separately.
            if (inView)
            {
                // get false blocks and create spline per block
                Array vv = ChartGeometry.ClipPolyline(viewArea, _pt);
                if (vv != null)
                {
                    for (int q = 0; q < vv.Length; q++)
                    {
                        PointF[] parr = (PointF[])vv.GetValue(q);
                        if (m_method == PlotLinesMethodEnum.Splines)
                        {
                            // Thin, solid splines are drawn as straight segments instead of a
                            // curve.
                            if (_pen.Width == 1f && _pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid)
                                DrawEachLine(g, parr);
                            else
                                g.DrawCurve(_pen, parr);
                        }

                        else
                            g.DrawLines(_pen, parr);
                    }
                    // The return only happens when clipping produced pieces; a null clip result
                    // draws nothing.
                    return;
                }
            }

            else
            {
                if (m_method == PlotLinesMethodEnum.Lines)
                {
                    // Thin, solid lines are drawn one segment at a time instead of as one
                    // polyline.
                    if (_pen.Width == 1f && _pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid)
                    {
                        DrawEachLine(g, _pt);
                        return;
                    }
                    g.DrawLines(_pen, _pt);
                }
                else
                    g.DrawCurve(_pen, _pt);
            }
        }

        // draws function from transformation
        internal void Draw(Graphics g)
        {
            if (_fc == null)
            {
                return;
            }


            PointF[] _pt = GetPoints(true);
            // No points or a None pattern means nothing is drawn and the pen is not created.
            if (_pt == null || LineStyle.Pattern == LinePatternEnum.None)
                return;

            // adjust pen and drawing parms
            if (_pen == null)
            {
                _pen = new Pen(LineStyle.Color, (float)LineStyle.Thickness);
                _pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)LineStyle.Pattern;
                _pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            }
            else
            {
                _pen.Color = LineStyle.Color;
                _pen.Width = (float)LineStyle.Thickness;
            }

            // The dash style is set again here because the update branch above does not set it.
            _pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)LineStyle.Pattern;

            ArrayList ares = new ArrayList(_pt.Length);
            Rectangle viewArea = _fc.Owner.ParentChart.ChartAreaCore.PlotAreaSetting.Bounds;
            float maxX = 100 * viewArea.Width;
            float maxY = 100 * viewArea.Height;
            Point viewCenter = new Point(viewArea.X + viewArea.Width / 2, viewArea.Y + viewArea.Height / 2);
            bool inView = false;

            // NaN or infinite points split the curve into runs, and each run is drawn alone; runs
            // of one point are skipped.
            for (int i = 0; i < _pt.Length; i++)
            {
                if (CheckRec(_pt[i]) == false) // if not
                {
                    if (ares.Count > 1)
                    {
                        PointF[] arr = new PointF[ares.Count];
                        ares.CopyTo(arr);
                        DrawLinesOrCurve(g, arr, viewArea, inView);
                    }
                    ares.Clear();
                    // The far-from-view flag is per run, so it is reset at each break.
                    inView = false;
                }
                else
                {
                    if (inView == false)
                        inView = CheckInView(_pt[i], viewCenter, maxX, maxY);
                    ares.Add(_pt[i]); // add point
                }
            }
            // If every point was valid, the original array is drawn without copying.
            if (ares.Count > 1 && ares.Count != _pt.Length)
            {
                PointF[] arr = new PointF[ares.Count];
                ares.CopyTo(arr);
                _pt = arr;
            }

            if (ares.Count > 1)
                DrawLinesOrCurve(g, _pt, viewArea, inView);
        }

        /// <summary>
        /// Function compiles the assembly and returns control object that can calculate function code.
        /// </summary>
        /// <param name="code">Function code to be compiled.</param>
        /// <param name="parName">Parameter name of the function code to be compiled.</param>
        /// <param name="prefix">Error prefix for error log reporting. Used by inner logic.</param>
        protected object CreateFunction(string code, string parName, string prefix)
        {
            object result = null;
            // With a prefix, only errors from earlier compiles with that prefix are removed, so
            // errors from other code parts stay in the list.
            if (prefix.Length > 0)
            {
                string[] arr = new string[ErrorList.Count];
                ErrorList.CopyTo(arr);
                ErrorList.Clear();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (!arr[i].StartsWith(prefix))
                    {
                        ErrorList.Add(arr[i]);
                    }
                }
            }
            else
            {
                ErrorList.Clear();
            }
            if (code != null && code.Length > 0)
            {
                // Compiled code is saved only at design time or when the chart handles arrow keys.
                bool bSave = (OwnerChart != null && (OwnerChart.IsDesignMode || OwnerChart.handlesArrowKeys));

                result = CompileCode(m_codeLang, m_codeType, code, parName, ErrorList, prefix, bSave);
            }
            return result;
        }

        /// <summary>
        /// Used to assemble array of lines into single text block divided by lines
        /// </summary>
        /// <param name="ss">String array to be converted</param>
        /// <returns>Text with two EOLs</returns>
        protected string LinesToText(string[] ss)
        {
            // Lines are joined with a single newline, with none after the last; null or empty
            // input gives an empty string.
            if (ss != null && ss.Length > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < ss.Length; i++)
                {
                    sb.Append(ss[i]);
                    if (i != ss.Length - 1)
                        sb.Append("\n");
                }
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// Converts multi-line string into array of strings each line is one cell.
        /// </summary>
        /// <param name="txt">Multi-line text</param>
        /// <returns>Array of string where each subsequent cell contains one 'text-line'</returns>
        protected string[] TextToLines(string txt)
        {
            if (txt == null || txt.Length == 0)
                return null;

            ArrayList codeLines = new ArrayList();
            int ki = 0;
            while (true)
            {
                int rk = txt.IndexOf("\n", ki);
                if (rk == -1) break;
                codeLines.Add(txt.Substring(ki, rk - ki));
                ki = rk + "\n".Length;

                // A final newline adds no empty last line; for example, "a\nb\n" gives two lines.
                if (ki >= txt.Length)
                    break;
            }
            if (ki < txt.Length)
                codeLines.Add(txt.Substring(ki, txt.Length - ki));

            string[] arr = new string[codeLines.Count];
            codeLines.CopyTo(arr);
            return arr;
        }

        /// <summary>
        /// Evaluates the function that have been previously compiled with the 'parameter' by user.
        /// </summary>
        /// <param name="x">Parameter to be calculated.</param>
        /// <param name="user">User function to be called for calculation, can be null if compiled used.</param>
        /// <param name="compiled">A previously compiled method, can be null if user is used.</param>
        /// <param name="evh">A delegate to be invoked after calc, if required.</param>
        protected double CalcFunction(double x, ISimpleFunction user, object compiled, CalculateFunctionEventHandler evh)
        {
            double result = 0;
            if (user != null)
            {
                result = user.Calculate(x);
            }
            else
            {
                if (compiled != null)
                {
                    // The proxy is used when it exists, otherwise the shared compiler; if neither
                    // exists, the result is 0.
                    if (_fec != null)
                    {
                        result = _fec.Calculate(compiled, x);
                    }
                    else if (_fe != null)
                    {
                        result = _fe.Calculate(compiled, x);
                    }
                }
            }
            // The event handler gets the computed value and may replace it.
            if (evh != null)
            {
                CalculateFunctionEventArgs ee = new CalculateFunctionEventArgs(x, result);
                evh.Invoke(this, ee);
                result = ee.Result;
            }
            return result;
        }

        /// <summary>
        /// Evaluates the function set of data, that have been previously compiled with the 'parameter' by user.
        /// </summary>
        /// <param name="x">Parameter array to be calculated.</param>
        /// <param name="user">User function to be called for calculation, can be null if compiled used.</param>
        /// <param name="compiled">A previously compiled method, can be null if user is used.</param>
        /// <param name="evh">A delegate to be invoked after calc, if required.</param>
        protected double[] CalcFunction(double[] x, ISimpleFunction user, object compiled, CalculateFunctionEventHandler evh)
        {
            // Null or empty input gives null, not an empty array.
            if (x == null || x.Length == 0)
                return null;
            // Stays all zeros if there is no user function and no compiler.
            double[] result = new double[x.Length];
            if (user != null)
            {
                for (int i = 0; i < x.Length; i++)
                {
                    result[i] = user.Calculate(x[i]);
                }
            }
            else
            {
                if (compiled != null)
                {
                    if (_fec != null)
                    {
                        result = _fec.Calculate(compiled, x);
                    }
                    else if (_fe != null)
                    {
                        result = _fe.Calculate(compiled, x);
                    }
                }
            }
            if (evh != null)
            {
                for (int i = 0; i < x.Length; i++)
                {
                    CalculateFunctionEventArgs ee = new CalculateFunctionEventArgs(x[i], result[i]);
                    evh.Invoke(this, ee);
                    result[i] = ee.Result;
                }
            }
            return result;
        }
        /// <summary>
        /// Used to recompile code
        /// </summary>
        protected internal virtual void Recompile()
        { }

        // called to evaluate auto extends
        internal void ExpandRange(ref double xlow, ref double ylow, ref double xhi, ref double yhi)
        {
            DataPoint[] _pti = GetDataPoints(false);
            // For YFunction the x range comes only from the fixed Min/Max below, not from the
            // points.
            bool yfunc = this is YFunction;
            if (_pti != null)
            {
                for (int i = 0; i < _pti.Length; i++)
                {
                    if (double.IsNaN(_pti[i].X) == false &&
                        double.IsNaN(_pti[i].Y) == false)
                    {
                        if (yfunc == false)
                        {
                            if (_pti[i].X < xlow || double.IsNaN(xlow))
                                xlow = _pti[i].X;
                        }
                        // Unlike x, the y bounds are not replaced when they are NaN, so callers
                        // must start them at real numbers.
                        if (_pti[i].Y < ylow)
                            ylow = _pti[i].Y;
                        if (yfunc == false)
                        {
                            if (_pti[i].X > xhi || double.IsNaN(xhi))
                                xhi = _pti[i].X;
                        }
                        if (_pti[i].Y > yhi)
                            yhi = _pti[i].Y;
                    }
                }

                // A fixed Min or Max widens the x range only when auto-scaling for that end is
                // turned off.
                if (yfunc && autoMin == false)
                {
                    if (minValue < xlow || double.IsNaN(xlow))
                        xlow = minValue;
                }

                if (yfunc && autoMax == false)
                {
                    if (maxValue > xhi || double.IsNaN(xhi))
                        xhi = maxValue;
                }
            }
        }

        // called to evaluate auto extends
        internal void ExpandRangeLog(ref double xlow, ref double ylow, ref double xhi, ref double yhi)
        {
            DataPoint[] _pti = GetDataPoints(false);
            bool yfunc = this is YFunction;
            if (_pti != null)
            {
                for (int i = 0; i < _pti.Length; i++)
                {
                    if (double.IsNaN(_pti[i].X) == false &&
                        double.IsNaN(_pti[i].Y) == false)
                    {
                        if (yfunc == false)
                        {
                            if (_pti[i].X < xlow || double.IsNaN(xlow))
                                if (_pti[i].X > 0)
                                    xlow = _pti[i].X;
                        }

                        if (_pti[i].Y < ylow && _pti[i].Y > 0)
                            ylow = _pti[i].Y;

                        if (yfunc == false)
                        {
                            if (_pti[i].X > xhi || double.IsNaN(xhi))
                                if (_pti[i].X > 0)
                                    xhi = _pti[i].X;
                        }

                        if (_pti[i].Y > yhi && _pti[i].Y > 0)
                            yhi = _pti[i].Y;
                    }
                }

                if (yfunc && autoMin == false)
                {
                    if (minValue < xlow || double.IsNaN(xlow))
                        if (minValue > 0)
                            xlow = minValue;
                }

                if (yfunc && autoMax == false)
                {
                    if (maxValue > xhi || double.IsNaN(xhi))
                        if (maxValue > 0)
                            xhi = maxValue;
                }
            }
        }
    }
}
