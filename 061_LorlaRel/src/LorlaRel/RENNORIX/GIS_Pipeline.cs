/*
 * Defines the base class for pipeline operations, a sample operation that saves a layer, a
 * registry of operation types, and small internal variable holders with a message operation. Each
 * operation is built for one command line of its parent pipeline and declares its parameters in
 * Initialize. Parse then fills those parameters from the command text. Execute reads them back as
 * typed values through ParamAs helpers, which resolve values against the parent's variables and
 * report problems prefixed with the line and operator name. AsText writes the operation back as
 * command text, and the registry maps names, ignoring case, to MetaClass singletons whose @new
 * creates instances.
 */
using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    //==============================================================================
    //  DRAROVEL_PipelineOperation
    //==============================================================================
    [Serializable()]
    public abstract class DRAROVEL_PipelineOperationAbstract : DRAROVEL_Object
    {
        [Serializable()]
        public class MetaClass
        {
            /// <summary>
            /// Set once by the static constructor; derived MetaClass types declare their own
            /// Instance with new, so this one always stays the abstract-type instance.
            /// </summary>
            public static readonly MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            /// <summary>
            /// Protected internal so derived MetaClass types can chain to it, while other code
            /// reaches the type through Instance.
            /// </summary>
            protected internal MetaClass()
            {
            }
            public virtual Type ActualType()
            {
                return typeof(DRAROVEL_PipelineOperationAbstract);
            }
            /// <summary>
            /// Goes through the virtual ActualType, so a derived MetaClass instance converts to its
            /// own derived Type rather than the abstract one.
            /// </summary>
            public static implicit operator Type(MetaClass aInst)
            {
                return aInst.ActualType();
            }
            public virtual object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                throw new Exception("abstract method");
            }
        }

        // pipeline object that initiate command
        internal DRAROVEL_Pipeline fParent;
        // operator name
        internal string fName;
        // line command
        internal int fLine;
        // param array
        internal LorlaRel.RTL.TObjectList<DRAROVEL_PipelineParameter> fParams;
        // param dictionary
        internal LorlaRel.RTL.TDictionary<string, DRAROVEL_PipelineParameter> fParamsD;
        /// <summary>
        /// Backing field for Result; it reads false until something assigns Result.
        /// </summary>
        internal bool result;

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_PipelineOperationAbstract(DRAROVEL_Pipeline _pipeline, string _name, int _line)
        {
            // Parent, name and line are stored before Initialize runs, so a derived Initialize can
            // already use them and LogError can format them.
            fParent = _pipeline;
            fName = _name;
            fLine = _line;
            // Both collections must exist before Initialize, because defineParam adds to them. The
            // list keeps definition order for AsText and for the single-parameter case in Parse,
            // and the dictionary gives lookup by name.
            fParams = new LorlaRel.RTL.TObjectList<DRAROVEL_PipelineParameter>();
            // Ordinal, case-insensitive keys: "source=A" in a command or a lookup for "SOURCE"
            // both find a parameter defined as "Source".
            fParamsD = new LorlaRel.RTL.TDictionary<string, DRAROVEL_PipelineParameter>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
            // This virtual call runs a derived Initialize before the derived constructor body, so
            // Initialize may rely only on fields set above and not on fields a subclass sets in
            // its own constructor.
            Initialize();
        }

        /// <summary>
        ///   Virtual method to initialize parameters.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        ///   Execute command.
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// Mirrors progress from a running operation into the parent pipeline's busy manager. When
        /// the sender is itself a busy manager, its last entry drives the call: position -1 ends an
        /// event, 0 starts one with that entry's name, indexed value and sender, and any other
        /// value calls PushEvent. For any other sender, _event drives the same three cases, with
        /// "Executing..." as the name and _endPos as the end. _abort is neither read nor changed
        /// here.
        /// </summary>
        internal void eventBusyStub(object _sender, int _event, int _endPos, ref bool _abort)
        {
            if (_sender is DRAROVEL_BusyEventManager)
            {
                DRAROVEL_BusyEventManager manager = (DRAROVEL_BusyEventManager)_sender;
                // Precondition: the sending manager holds at least one entry, since Count - 1
                // selects its most recent one.
                int position = manager.get_Position(manager.Count - 1);
                if (position == -1)
                {
                    fParent.FBusyEventManager.EndEvent();
                }
                else if (position == 0)
                {
                    fParent.FBusyEventManager.StartEvent(manager.get_Name(manager.Count - 1), manager[manager.Count - 1], manager.get_Sender(manager.Count - 1));
                }
                else
                {
                    fParent.FBusyEventManager.PushEvent();
                }
            }
            else
            {
                if (_event == -1)
                {
                    fParent.FBusyEventManager.EndEvent();
                }
                else if (_event == 0)
                {
                    // Example: a plain sender reporting event 0 with end position 250 starts an
                    // "Executing..." event ending at 250 on the parent's manager.
                    fParent.FBusyEventManager.StartEvent("Executing...", _endPos, _sender);
                }
                else
                {
                    fParent.FBusyEventManager.PushEvent();
                }
            }
        }

        /// <summary>
        ///   Define parameter.
        /// </summary>
        /// <param name="_name">parameter name</param>
        /// <param name="_type">parameter type</param>
        /// <param name="_min">min value for numeric parameter type</param>
        /// <param name="_max">max value for numeric parameter type</param>
        /// <param name="_required">whether it is required parameter</param>
        /// <param name="_default">default value of parameter</param>
        /// <param name="_predefined">predefined parameter value, if not empty parameter is read only</param>
        protected internal void defineParam(string _name, DRAROVEL_PipelineParameterType _type, double _min, double _max, bool _required, string _default, string _predefined)
        {
            // Registers the parameter in the dictionary first and the list second, so if the
            // dictionary insert throws for a name, the list is left unchanged. Operations call
            // this from Initialize once for each parameter they accept.
            DRAROVEL_PipelineParameter param = new DRAROVEL_PipelineParameter(_name, _type, _min, _max, _required, _default, _predefined);
            fParamsD.Add(_name, param);
            fParams.Add(param);
        }

        /// <summary>
        /// Adapts event arguments to eventBusyStub: Pos and EndPos are narrowed to int, and Abort
        /// is copied into a local and back out so the by-ref flag round-trips through the stub.
        /// </summary>
        protected internal void DoBusyEvent(object _sender, DRAROVEL_BusyEventArgs _args)
        {
            bool abort = _args.Abort;
            eventBusyStub(_sender, (int)_args.Pos, (int)_args.EndPos, ref abort);
            _args.Abort = abort;
        }

        /// <summary>
        /// Frees both parameter collections; each field is reassigned from the ref variable, so it
        /// holds whatever FreeObject leaves in that reference.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj = fParamsD;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fParamsD = (LorlaRel.RTL.TDictionary<string, DRAROVEL_PipelineParameter>)obj;
            obj = fParams;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fParams = (LorlaRel.RTL.TObjectList<DRAROVEL_PipelineParameter>)obj;
        }

        /// <summary>
        ///   Parse command and initialize parameters.
        /// </summary>
        public void Parse(string _command)
        {
            DRAROVEL_Tokenizer tokParams = new DRAROVEL_Tokenizer();
            object obj;
            try
            {
                // Splits the whole command on spaces; the resulting token list drives the loop
                // below.
                tokParams.Execute(_command, new char[] { ' ' }, true);
                int last = tokParams.Result.Count - 1;
                // Starts at 1, so the first token is skipped; in text written by AsText that token
                // is the operator name.
                for (int i = 1; i <= last; i++)
                {
                    DRAROVEL_Tokenizer tokParam = new DRAROVEL_Tokenizer();
                    try
                    {
                        // Each parameter token is split on '=' into a name part and a value part.
                        tokParam.Execute(tokParams.Result[i], new char[] { '=' }, true);
                        DRAROVEL_PipelineParameter param;
                        // A token whose left side names a defined parameter sets that parameter's
                        // value from its right side. A bare token with no '=' fills the only
                        // parameter when exactly one is defined. Any other token is ignored
                        // without a message. Example: for Say, "Say Text=Hi" and "Say Hi" both set
                        // Text to "Hi".
                        if (fParamsD.TryGetValue(tokParam.Result[0], out param))
                        {
                            param.Value = tokParam.Result[1];
                        }
                        else if ((tokParam.Result.Count == 1) && (fParams.Count == 1))
                        {
                            fParams[0].Value = tokParam.Result[0];
                        }
                    }
                    finally
                    {
                        // Each per-token tokenizer is freed in its own finally, so it is released
                        // even when handling that token throws; the outer tokenizer is released
                        // the same way below.
                        obj = tokParam;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                }
            }
            finally
            {
                obj = tokParams;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        ///   Show form if available
        /// </summary>
        public virtual void ShowForm()
        {
            // The parent pipeline decides which form, if any, is shown for this operation.
            Parent.doShowForm(this);
        }

        /// <summary>
        ///   Return command text for exporting operation to pipeline file
        /// </summary>
        public virtual string AsText()
        {
            // Builds "Name p1=v1 p2=v2" in definition order. Example: for the layer-saving
            // operation with Source=A, Destination=B and Save left at its default, the text is
            // "Name Source=A Destination=B".
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append(fName);
                int last = fParams.Count - 1;
                for (int i = 0; i <= last; i++)
                {
                    DRAROVEL_PipelineParameter param = fParams[i];
                    // Optional parameters still holding their default text are omitted, while
                    // required ones are always written. The comparison is plain string equality,
                    // so a value that differs only in form from the default text is still written.
                    if ((param.Value == param.Default) && (!param.Required))
                    {
                        continue;
                    }
                    string val;
                    // support for , " and space characters
                    if ((LorlaRel.RTL.__Global.Pos(",", param.Value) >= 0)
                        || (LorlaRel.RTL.__Global.Pos("\"", param.Value) >= 0)
                        || (LorlaRel.RTL.__Global.Pos(" ", param.Value) >= 0)
                        || (param.Value == ""))
                    {
                        val = LorlaRel.RTL.__Global.QuotedStr(param.Value, '"');
                    }
                    else
                    {
                        val = param.Value;
                    }
                    sb.Append(' ');
                    sb.Append(param.Name);
                    sb.Append('=');
                    sb.Append(val);
                }
                // The string is produced before the finally block runs, so freeing the builder
                // afterwards does not affect the returned text.
                return sb.ToString();
            }
            finally
            {
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        ///   pipeline owner of operator
        /// </summary>
        public DRAROVEL_Pipeline Parent
        {
            get
            {
                return fParent;
            }
        }

        /// <summary>
        ///   operator name
        /// </summary>
        public string Name
        {
            get
            {
                return fName;
            }
        }

        /// <summary>
        ///   file line
        /// </summary>
        public int Line
        {
            get
            {
                return fLine;
            }
        }

        /// <summary>
        ///   Operator params.
        /// </summary>
        public LorlaRel.RTL.TObjectList<DRAROVEL_PipelineParameter> Params
        {
            get
            {
                return fParams;
            }
        }

        /// <summary>
        /// Result of operation.
        /// </summary>
        public bool Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        /// <summary>
        /// Core lookup behind the typed TryParamAs helpers. It starts _value at "" and copies the
        /// parameter's value when the parameter is defined. A non-empty value is then treated as a
        /// possible variable name: if GetVar returns a string variable, that variable's Value
        /// replaces the text, one level only. The result reports whether the parameter is defined,
        /// even when its value is empty. Example: Text=greeting, with a string variable greeting
        /// holding "Hi", yields "Hi"; Text=Hi with no such variable yields "Hi".
        /// </summary>
        internal bool tryGetParamValue(string _name, ref string _value)
        {
            _value = "";
            DRAROVEL_PipelineParameter param;
            bool found = fParamsD.TryGetValue(_name, out param);
            if (found)
            {
                _value = param.Value;
            }
            if (_value != "")
            {
                object v = Parent.GetVar(_value);
                if (v is Internal.DRAROVEL_PipelineVariableString)
                {
                    _value = (v as Internal.DRAROVEL_PipelineVariableString).Value;
                }
            }
            return found;
        }

        /// <summary>
        /// Try convert parameter as value TRUE or FALSE
        /// </summary>
        /// <returns>
        /// False if parameter is not defined
        /// </returns>
        protected internal bool TryParamAsBool(string _name, ref bool _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            // An undefined or empty parameter counts as not found, so callers can fall back to a
            // default or log. _value is left unchanged in that case.
            if (found && (s != ""))
            {
                _value = LorlaRel.RTL.__Global.StrToBool(s);
            }
            else
            {
                found = false;
            }
            return found;
        }

        protected internal bool TryParamAsInt(string _name, ref int _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            // Same rule as the Boolean case: the text goes to StrToInt only when it is non-empty,
            // and otherwise the result is false.
            if (found && (s != ""))
            {
                _value = LorlaRel.RTL.__Global.StrToInt(s);
            }
            else
            {
                found = false;
            }
            return found;
        }

        protected internal bool TryParamAsFloat(string _name, ref double _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            // DotStrToFloat does the conversion here; undefined or empty values report not found
            // and leave _value alone.
            if (found && (s != ""))
            {
                _value = LorlaRel.RTL.__Global.DotStrToFloat(s);
            }
            else
            {
                found = false;
            }
            return found;
        }

        /// <summary>
        /// Unlike the other TryParamAs helpers, an empty value still counts as found here, so
        /// ParamAsString(name, default) returns "" rather than the default for a defined parameter
        /// left empty.
        /// </summary>
        protected internal bool TryParamAsString(string _name, ref string _value)
        {
            return tryGetParamValue(_name, ref _value);
        }

        protected internal bool TryParamAsColor(string _name, ref DRAROVEL_Color _value)
        {
            // ColorText wraps the string so tryGetParamValue can fill it through ref, and the same
            // struct can then be handed by ref to isColor and colorFromText.
            ColorText text = default(ColorText);
            bool found = tryGetParamValue(_name, ref text.value);
            if (found && !string.IsNullOrEmpty(text.value))
            {
                // Named colors are tested in this order through CompareText; RENDER selects
                // RenderColor. Text matching none of them is passed to colorFromText for parsing.
                if      (isColor(ref text, "AQUA"))    _value = DRAROVEL_Color.Aqua;
                else if (isColor(ref text, "GRAY"))    _value = DRAROVEL_Color.Gray;
                else if (isColor(ref text, "NAVY"))    _value = DRAROVEL_Color.Navy;
                else if (isColor(ref text, "SILVER"))  _value = DRAROVEL_Color.Silver;
                else if (isColor(ref text, "BLACK"))   _value = DRAROVEL_Color.Black;
                else if (isColor(ref text, "GREEN"))   _value = DRAROVEL_Color.Green;
                else if (isColor(ref text, "OLIVE"))   _value = DRAROVEL_Color.Olive;
                else if (isColor(ref text, "TEAL"))    _value = DRAROVEL_Color.Teal;
                else if (isColor(ref text, "BLUE"))    _value = DRAROVEL_Color.Blue;
                else if (isColor(ref text, "LIME"))    _value = DRAROVEL_Color.Lime;
                else if (isColor(ref text, "PURPLE"))  _value = DRAROVEL_Color.Purple;
                else if (isColor(ref text, "WHITE"))   _value = DRAROVEL_Color.White;
                else if (isColor(ref text, "FUCHSIA")) _value = DRAROVEL_Color.Fuchsia;
                else if (isColor(ref text, "MAROON"))  _value = DRAROVEL_Color.Maroon;
                else if (isColor(ref text, "RED"))     _value = DRAROVEL_Color.Red;
                else if (isColor(ref text, "YELLOW"))  _value = DRAROVEL_Color.Yellow;
                else if (isColor(ref text, "RENDER"))  _value = DRAROVEL_Color.RenderColor;
                else _value = colorFromText(ref text, text.value);
            }
            else
            {
                found = false;
            }
            return found;
        }

        protected internal bool TryParamAsField(DRAROVEL_LayerVector _lv, string _name, ref string _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            // The resolved text is copied to _value only when FindField on _lv returns a
            // non-negative index.
            if (found && (s != ""))
            {
                if (_lv.FindField(s) >= 0)
                {
                    _value = s;
                }
            }
            else
            {
                found = false;
            }
            return found;
        }

        protected internal bool TryParamAsCS(string _name, ref DRAROVEL_CSCoordinateSystem _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            if (found && (s != ""))
            {
                // The value names a variable: a viewer or a layer supplies its CS, a coordinate
                // system variable is used as is, and any other result, including null for an
                // unknown name, gives false. Because tryGetParamValue already substituted string
                // variables, a string variable holding a layer's variable name also works here.
                object v = Parent.GetVar(s);
                if (v is IGIS_Viewer)
                {
                    _value = (v as IGIS_Viewer).CS;
                }
                else if (v is DRAROVEL_Layer)
                {
                    _value = (v as DRAROVEL_Layer).CS;
                }
                else if (v is DRAROVEL_CSCoordinateSystem)
                {
                    _value = v as DRAROVEL_CSCoordinateSystem;
                }
                else
                {
                    found = false;
                }
            }
            else
            {
                found = false;
            }
            return found;
        }

        protected internal bool TryParamAsExtent(string _name, ref DRAROVEL_Extent _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            if (found && (s != ""))
            {
                // Viewers and layers supply their own Extent; any other variable kind, or an
                // unknown name, gives false.
                object v = Parent.GetVar(s);
                if (v is IGIS_Viewer)
                {
                    _value = (v as IGIS_Viewer).Extent;
                }
                else if (v is DRAROVEL_Layer)
                {
                    _value = (v as DRAROVEL_Layer).Extent;
                }
                else if (v is Internal.DRAROVEL_PipelineVariableExtent)
                {
                    Internal.DRAROVEL_PipelineVariableExtent e = v as Internal.DRAROVEL_PipelineVariableExtent;
                    // Extent variables store four plain numbers and are turned back into a
                    // DRAROVEL_Extent here.
                    _value = __Global.GisExtent(e.XMin, e.YMin, e.XMax, e.YMax);
                }
                else
                {
                    found = false;
                }
            }
            else
            {
                found = false;
            }
            return found;
        }

        protected internal bool TryParamAsLayer(string _name, ref DRAROVEL_Layer _value)
        {
            string s = null;
            bool found = tryGetParamValue(_name, ref s);
            if (found && (s != ""))
            {
                // Only a layer variable satisfies this; any other kind, or an unknown name, gives
                // false and leaves _value alone.
                object v = Parent.GetVar(s);
                if (v is DRAROVEL_Layer)
                {
                    _value = v as DRAROVEL_Layer;
                }
                else
                {
                    found = false;
                }
            }
            else
            {
                found = false;
            }
            return found;
        }

        //--------------------------------------------------------------------------
        protected internal bool ParamAsBool(string _name)
        {
            bool value = default(bool);
            // Required form: a missing or empty parameter is logged through LogError, and the
            // type's default, false, is returned, so Execute continues with that value.
            if (!TryParamAsBool(_name, ref value))
            {
                LogError(LorlaRel.RTL.__Global.Format("Paramter \"%s\" must be defined", new object[] { _name }));
            }
            return value;
        }

        protected internal bool ParamAsBool(string _name, bool _default)
        {
            bool value = default(bool);
            // Optional form: any failure, including an empty value, yields _default without
            // logging.
            if (!TryParamAsBool(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal int ParamAsInt(string _name)
        {
            int value = default(int);
            // As with the Boolean form, failure logs and returns 0.
            if (!TryParamAsInt(_name, ref value))
            {
                LogError(LorlaRel.RTL.__Global.Format("Paramter \"%s\" must be defined", new object[] { _name }));
            }
            return value;
        }

        protected internal int ParamAsInt(string _name, int _default)
        {
            int value = default(int);
            // Missing or empty text gives _default; only non-empty text is converted.
            if (!TryParamAsInt(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal double ParamAsFloat(string _name)
        {
            double value = default(double);
            // Failure logs and returns 0.0.
            if (!TryParamAsFloat(_name, ref value))
            {
                LogError(LorlaRel.RTL.__Global.Format("Paramter \"%s\" must be defined", new object[] { _name }));
            }
            return value;
        }

        protected internal double ParamAsFloat(string _name, double _default)
        {
            double value = default(double);
            if (!TryParamAsFloat(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal string ParamAsString(string _name)
        {
            string value = default(string);
            // Unlike most required forms, a missing String parameter throws an Exception whose
            // message is just the parameter name. An empty but defined value does not throw,
            // because TryParamAsString counts it as found.
            if (!TryParamAsString(_name, ref value))
            {
                throw new Exception(_name);
            }
            return value;
        }

        protected internal string ParamAsString(string _name, string _default)
        {
            string value = default(string);
            if (!TryParamAsString(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal DRAROVEL_Color ParamAsColor(string _name)
        {
            DRAROVEL_Color value = default(DRAROVEL_Color);
            // Required color form: an undefined or empty value throws an Exception carrying only
            // the parameter name, rather than logging.
            if (!TryParamAsColor(_name, ref value))
            {
                throw new Exception(_name);
            }
            return value;
        }

        protected internal DRAROVEL_Color ParamAsColor(string _name, DRAROVEL_Color _default)
        {
            DRAROVEL_Color value = default(DRAROVEL_Color);
            if (!TryParamAsColor(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal string ParamAsField(DRAROVEL_LayerVector _lv, string _name)
        {
            string value = default(string);
            // Logs when the parameter is undefined or empty, and in that case returns null.
            if (!TryParamAsField(_lv, _name, ref value))
            {
                LogError(LorlaRel.RTL.__Global.Format("Paramter \"%s\" does not exist or is not a field in layer \"%s\" ", new object[] { _name, _lv }));
            }
            return value;
        }

        protected internal string ParamAsField(DRAROVEL_LayerVector _lv, string _name, string _default)
        {
            string value = default(string);
            if (!TryParamAsField(_lv, _name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal DRAROVEL_CSCoordinateSystem ParamAsCS(string _name)
        {
            DRAROVEL_CSCoordinateSystem value = default(DRAROVEL_CSCoordinateSystem);
            // On failure this logs and returns null, so callers receive no coordinate system.
            if (!TryParamAsCS(_name, ref value))
            {
                LogError(LorlaRel.RTL.__Global.Format("Paramter \"%s\" must be defined", new object[] { _name }));
            }
            return value;
        }

        protected internal DRAROVEL_CSCoordinateSystem ParamAsCS(string _name, DRAROVEL_CSCoordinateSystem _default)
        {
            DRAROVEL_CSCoordinateSystem value = default(DRAROVEL_CSCoordinateSystem);
            if (!TryParamAsCS(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal DRAROVEL_Extent ParamAsExtent(string _name)
        {
            DRAROVEL_Extent value = default(DRAROVEL_Extent);
            // On failure this logs and returns the default DRAROVEL_Extent value.
            if (!TryParamAsExtent(_name, ref value))
            {
                LogError(LorlaRel.RTL.__Global.Format("Paramter \"%s\" must be defined", new object[] { _name }));
            }
            return value;
        }

        protected internal DRAROVEL_Extent ParamAsExtent(string _name, DRAROVEL_Extent _default)
        {
            DRAROVEL_Extent value = default(DRAROVEL_Extent);
            if (!TryParamAsExtent(_name, ref value))
            {
                value = _default;
            }
            return value;
        }

        protected internal DRAROVEL_Layer ParamAsLayer(string _name)
        {
            // Reads param.Value directly as the variable name instead of going through
            // tryGetParamValue, so string-variable substitution does not apply here. On any miss,
            // whether the parameter is undefined, the variable is unknown or it is not a layer,
            // this logs using the parameter name and returns null.
            DRAROVEL_PipelineParameter param;
            DRAROVEL_Layer layer = null;
            if (fParamsD.TryGetValue(_name, out param))
            {
                object v = Parent.GetVar(param.Value);
                if (v is DRAROVEL_Layer)
                {
                    layer = v as DRAROVEL_Layer;
                    return layer;
                }
            }
            LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] { _name }));
            return layer;
        }

        protected internal DRAROVEL_LayerVector ParamAsLayerVector(string _name)
        {
            DRAROVEL_PipelineParameter param;
            DRAROVEL_LayerVector layer = null;
            if (fParamsD.TryGetValue(_name, out param))
            {
                // Same lookup as ParamAsLayer, but the variable must be a DRAROVEL_LayerVector; a
                // layer of any other kind logs the same error and returns null.
                object v = Parent.GetVar(param.Value);
                if (v is DRAROVEL_LayerVector)
                {
                    layer = v as DRAROVEL_LayerVector;
                    return layer;
                }
            }
            LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] { _name }));
            return layer;
        }

        protected internal DRAROVEL_LayerPixel ParamAsLayerPixel(string _name)
        {
            DRAROVEL_PipelineParameter param;
            DRAROVEL_LayerPixel layer = null;
            if (fParamsD.TryGetValue(_name, out param))
            {
                // Same lookup again, accepting only a DRAROVEL_LayerPixel variable.
                object v = Parent.GetVar(param.Value);
                if (v is DRAROVEL_LayerPixel)
                {
                    layer = v as DRAROVEL_LayerPixel;
                    return layer;
                }
            }
            LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] { _name }));
            return layer;
        }

        protected internal void LogError(string _msg)
        {
            Parent.doLogError(LorlaRel.RTL.__Global.Format("Line %d: %s %s", new object[] { fLine, fName, _msg }));
        }

        protected internal void LogWarning(string _msg)
        {
            // Same prefix as LogError, but sent to the parent's warning log.
            Parent.doLogWarning(LorlaRel.RTL.__Global.Format("Line %d: %s %s", new object[] { fLine, fName, _msg }));
        }

        public virtual DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            // Each concrete subclass overrides this to return its own MetaClass.Instance; without
            // the override, it reports the abstract MetaClass, whose @new throws.
            return DRAROVEL_PipelineOperationAbstract.MetaClass.Instance;
        }

        internal static DRAROVEL_Color colorFromText(ref DRAROVEL_PipelineOperationAbstract.ColorText _text, string _value)
        {
            // Parsing of colors not found by name is delegated to a temporary
            // DRAROVEL_ParamsRender: the text is assigned to StartColorAsText, StartColor is read
            // back, and the object is freed in finally. The _text argument is not read.
            DRAROVEL_ParamsRender render = new DRAROVEL_ParamsRender();
            try
            {
                render.StartColorAsText = _value;
                return render.StartColor;
            }
            finally
            {
                object obj = render;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        internal static bool isColor(ref DRAROVEL_PipelineOperationAbstract.ColorText _text, string _colorName)
        {
            // A CompareText result of 0 counts as a match against the given color name.
            return LorlaRel.RTL.__Global.CompareText(_colorName, _text.value) == 0;
        }

        /// <summary>
        /// A single-string holder, so the color text can be passed by ref as a struct field.
        /// </summary>
        internal struct ColorText
        {
            public string value;
        }
    }

    //##############################################################################

    // Standard pipeline operator for generic layer
    [Serializable()]
    public class DRAROVEL_PipelineOperationExtendedAbstract : DRAROVEL_PipelineOperationAbstract
    {
        [Serializable()]
        public new class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly new MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            protected internal MetaClass() : base()
            {
            }
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PipelineOperationExtendedAbstract);
            }
            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new DRAROVEL_PipelineOperationExtendedAbstract(_pipeline, _name, _line);
            }
        }

        /// <summary>
        /// Source and Destination are required strings with empty defaults. Save is an optional
        /// Boolean whose default is the text BoolToStr(true, false) returns, so AsText omits Save
        /// while it still holds that text.
        /// </summary>
        public override void Initialize()
        {
            defineParam("Source", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "", "");
            defineParam("Destination", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "", "");
            defineParam("Save", DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, LorlaRel.RTL.__Global.BoolToStr(true, false), "");
        }

        public override void Execute()
        {
            // Destination is resolved as a layer variable. Save falls back to true when undefined
            // or empty, and in that case the layer is saved with SaveAll.
            DRAROVEL_Layer layer = ParamAsLayer("Destination");
            if (ParamAsBool("Save", true))
            {
                layer.SaveAll();
            }
        }

        /// <summary>
        /// Parameters are defined by the base constructor's call to Initialize, so nothing more is
        /// needed here.
        /// </summary>
        public DRAROVEL_PipelineOperationExtendedAbstract(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line)
        {
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_PipelineOperationExtendedAbstract.MetaClass.Instance;
        }
    }

    //##############################################################################

    /// <summary>
    ///   Storage for all pipeline operations.
    /// </summary>
    [Serializable()]
    public class DRAROVEL_PipelineOperations : DRAROVEL_Object
    {
        /// <summary>
        /// Maps operator names to the MetaClass that creates them; keys compare ordinally and
        /// ignore case, matching the parameter dictionary.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, DRAROVEL_PipelineOperationAbstract.MetaClass> fOperationsD;
        /// <summary>
        /// A cache of registered names: Add empties it, and doGetNames refills it on demand.
        /// </summary>
        internal LorlaRel.RTL.TStringList fNames;

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_PipelineOperations()
        {
            fOperationsD = new LorlaRel.RTL.TDictionary<string, DRAROVEL_PipelineOperationAbstract.MetaClass>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
            fNames = new LorlaRel.RTL.TStringList();
        }

        protected internal override void doDestroy()
        {
            object obj = fOperationsD;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fOperationsD = (LorlaRel.RTL.TDictionary<string, DRAROVEL_PipelineOperationAbstract.MetaClass>)obj;
            obj = fNames;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fNames = (LorlaRel.RTL.TStringList)obj;
        }

        internal LorlaRel.RTL.TStringList doGetNames()
        {
            // Rebuilds only when the cache is empty. With no operations registered, the list stays
            // empty and this branch runs again on each call, finding nothing to copy.
            if (fNames.Count < 1)
            {
                try
                {
                    if (fOperationsD != null)
                    {
                        foreach (var pair in fOperationsD)
                        {
                            fNames.Add(pair.Key);
                        }
                    }
                }
                finally
                {
                    // Set in finally so the list is marked sorted even if copying keys throws
                    // partway through.
                    fNames.Sorted = true;
                }
            }
            return fNames;
        }

        /// <summary>
        ///   Add new operator.
        /// </summary>
        /// <param name="_name">
        ///   operator name
        /// </param>
        /// <param name="_type">
        ///   operator type
        /// </param>
        public void Add(string _name, DRAROVEL_PipelineOperationAbstract.MetaClass _type)
        {
            // The insert comes first and the cache is cleared after it, so a throwing insert
            // leaves the cached names as they were, and a successful one makes the next Names read
            // rebuild them.
            fOperationsD.Add(_name, _type);
            fNames.Clear();
        }

        /// <summary>
        ///   Retrieve operator by name.
        /// </summary>
        /// <param name="_name">
        ///   operator name
        /// </param>
        /// <returns>
        ///   requested operator or nil
        /// </returns>
        public DRAROVEL_PipelineOperationAbstract.MetaClass Get(string _name)
        {
            DRAROVEL_PipelineOperationAbstract.MetaClass operation = null;
            // Gives null when the name is not registered; the lookup ignores case, so "say" finds
            // an entry added as "Say".
            fOperationsD.TryGetValue(_name, out operation);
            return operation;
        }

        /// <summary>
        ///   Available operator names.
        /// </summary>
        public LorlaRel.RTL.TStringList Names
        {
            get
            {
                // Returns the cached list itself rather than a copy, so callers share the
                // registry's instance.
                return doGetNames();
            }
        }
    }
}

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Holds an extent as four plain doubles, either copied from a DRAROVEL_Extent or given
    /// directly. TryParamAsExtent turns it back into an extent with GisExtent.
    /// </summary>
    internal class DRAROVEL_PipelineVariableExtent
    {
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;
        public DRAROVEL_PipelineVariableExtent(LorlaRel.RENNORIX.DRAROVEL_Extent _extent)
        {
            XMin = _extent.XMin;
            YMin = _extent.YMin;
            XMax = _extent.XMax;
            YMax = _extent.YMax;
        }
        public DRAROVEL_PipelineVariableExtent(double _xmin, double _ymin, double _xmax, double _ymax)
        {
            XMin = _xmin;
            YMin = _ymin;
            XMax = _xmax;
            YMax = _ymax;
        }
    }

    /// <summary>
    /// A string variable: when a parameter's text names one, tryGetParamValue replaces that text
    /// with this Value.
    /// </summary>
    internal class DRAROVEL_PipelineVariableString
    {
        public string Value;
        public DRAROVEL_PipelineVariableString(string _value)
        {
            Value = _value;
        }
    }

    /// <summary>
    /// Shows a message built from its single Text parameter. Because it defines exactly one
    /// parameter, Parse also accepts the text without the "Text=" prefix.
    /// </summary>
    internal class DRAROVEL_PipelineOperationSay : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract
    {
        public override void Initialize()
        {
            // Text is required, so AsText always writes it, even when it still holds "Say
            // something".
            defineParam("Text", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "Say something", "");
        }

        public override void Execute()
        {
            // After string-variable substitution, the text is looked up again as a variable. If no
            // variable exists, the text itself is shown; a layer shows its Name; any other
            // variable kind leaves msg null when it is passed to doShowMessage.
            string text = ParamAsString("Text");
            object v = Parent.GetVar(text);
            string msg = null;
            if (v == null)
            {
                msg = text;
            }
            else if (v is LorlaRel.RENNORIX.DRAROVEL_Layer)
            {
                msg = (v as LorlaRel.RENNORIX.DRAROVEL_Layer).Name;
            }
            Parent.doShowMessage(msg);
        }

        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            // Returns this class's own MetaClass, so whatever holds it creates Say instances
            // rather than the abstract type.
            return DRAROVEL_PipelineOperationSay.MetaClass.Instance;
        }

        public DRAROVEL_PipelineOperationSay(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line)
        {
        }

        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly new MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            protected internal MetaClass() : base()
            {
            }
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_PipelineOperationSay);
            }
            public override object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new DRAROVEL_PipelineOperationSay(_pipeline, _name, _line);
            }
        }
    }
}
