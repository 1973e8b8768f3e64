/*
 * Reads and writes the per-field rules of a vector layer as an XML document whose root element is
 * "LorlaRel" and which holds a "Fields" list of "Field" elements. ParseFldx loads the file and
 * walks from the root through Fields and Field into the ValueChecks, ValueAliases and Values
 * sections. It builds a DRAROVEL_FieldRule for each field and attaches it to the layer field whose
 * name matches. SaveFldx builds the same tree in reverse from the layer fields that carry rules.
 * Enum values travel as fixed strings, so the parse and save string tables must stay in step, and
 * defaults are omitted on save and restored on read.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;
    using Internal;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;

    /// <summary>
    /// Provides properties and methods for manipulating with field rules.
    /// </summary>
    public class DRAROVEL_FieldRulesOperations
    {
        /// <summary>
        /// Parse an FLDX file.
        /// </summary>
        /// <param name="_path">
        /// FLDX file name
        /// </param>
        /// <param name="_parent"> 
        /// parent layer
        /// </param>
        /// <returns>
        /// True if file sucessfully loaded
        /// </returns>
        public static bool ParseFldx(
            string    _path,
            object    _parent
        )
        {
            DRAROVEL_LayerVector  layer;
            IXMLDocument doc ;
            IXMLNode     node;
            bool ret = false;
                
            // The as cast gives a null layer when the parent is not a DRAROVEL_LayerVector, and
            // that null is passed on to the parsers unchanged.
            layer = _parent as DRAROVEL_LayerVector;
            doc = new DRAROVEL_XMLDocument();
            try {
                // The whole file is loaded before any layer field is touched, so a file that fails
                // to load changes no rules.
                doc.LoadFromFile(_path);
                node = doc.DocumentElement;
              
                // A root element other than "LorlaRel" returns false without touching the layer;
                // an exception from loading or parsing leaves through the finally block instead of
                // returning.
                if (node.NodeName != "LorlaRel") return ret;
                // Rules are assigned field by field as they are parsed. An exception part-way,
                // such as an unknown field name or enum string, leaves the fields read before it
                // with their new rules and the later ones with their old rules.
                fldx_ParseRoot(node, layer);
                
              }
            finally { 
                // The document is freed on every path, including the early false return and any
                // exception.
                object obj = doc;
                FreeObject(ref obj);
            }

            // True is reached only when the root matched and parsing finished without an
            // exception; parse failures surface as exceptions, not as false.
            ret = true;

            return ret;
        }

        /// <summary>
        /// Save an FLDX file.
        /// </summary>
        /// <param name="_path">
        /// FLDX file name
        /// </param>
        /// <param name="_parent"> 
        /// parent layer
        /// </param>
        public static void SaveFldx(
            string _path,
            object _parent
        )
        {
            DRAROVEL_LayerVector layer;
            IXMLDocument doc;

            layer = _parent as DRAROVEL_LayerVector;
            doc = new DRAROVEL_XMLDocument();
            try {
                doc.Active = true;
                // ParseFldx rejects any root name other than LorlaRel, so this name must match the
                // one it checks.
                IXMLNode tatuk = doc.AddChild("LorlaRel");

                // fldx_SaveRoot reports whether at least one field was written. When none was, no
                // empty document is saved and an existing file at the path is deleted instead;
                // embedded SQL paths are neither written nor deleted here.
                if( fldx_SaveRoot( tatuk, layer ) ) {
                    // do not save to sql
                    if (!__Global.IsEmbeddedSQLPath(_path))
                        doc.SaveToFile(_path);
                }
                else {
                    // do not save to sql
                    if (!__Global.IsEmbeddedSQLPath(_path) && FileExists(_path) )
                        DeleteFile(_path);
                }
            }
            finally { 
                // Freed in finally so the document is released even when a save helper throws on
                // an enum value it cannot map.
                object obj = doc;
                FreeObject(ref obj);
            }
        }

        #region Private

        /// <summary>
        /// Reads one ValueCheck element into a DRAROVEL_FieldValueCheck and appends it to
        /// _parent.Checks. Child elements may come in any order, a repeated element keeps its last
        /// value, and unknown element names are ignored.
        /// </summary>
        private static void fldx_ParseValueChecksValueCheck(
            IXMLNode           node,
            DRAROVEL_FieldValueChecks _parent
        )
        {
            IXMLNode          tmp;
            IXMLNodeList      list;
            int               i;
            string mode = "";
            DRAROVEL_FieldValueCheckMode
                              eMode;
            string formula = "";
            DRAROVEL_FieldValueCheckFormula
                              eFormula;
            string content = "";
            string message = "";

            list = node.ChildNodes;
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                // Name matching uses string equality, so it is exact and case-sensitive.
                if (tmp.NodeName == "Mode")
                    mode = tmp.NodeValue as string;
                else if (tmp.NodeName == "Formula")
                    formula = tmp.NodeValue as string;
                else if (tmp.NodeName == "Content")
                    content = tmp.NodeValue as string;
                else if (tmp.NodeName == "Message")
                    message = tmp.NodeValue as string;

            }

            // An empty or absent Mode means OnEdit, which matches fldx_SaveValueCheck writing Mode
            // only for AfterEdit. Any other text, for example "onedit" in lower case, throws with
            // the offending string as the argument.
            if (mode == "AfterEdit")
                eMode = DRAROVEL_FieldValueCheckMode.AfterEdit;
            else if (mode == "OnEdit")
                eMode = DRAROVEL_FieldValueCheckMode.OnEdit;
            else if (mode == "")
                eMode = DRAROVEL_FieldValueCheckMode.OnEdit;
            else
                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNTESTED), mode, 0);

            // Unlike Mode, Formula has no default: an absent or empty Formula matches no branch
            // and throws, so every ValueCheck must carry one of these strings, which mirror the
            // switch in fldx_SaveValueCheck.
            if (formula == "Required")
                eFormula = DRAROVEL_FieldValueCheckFormula.Required;
            else if (formula == "Regex")
                eFormula = DRAROVEL_FieldValueCheckFormula.Regex;
            else if (formula == "Expression")
                eFormula = DRAROVEL_FieldValueCheckFormula.Expression;
            else if (formula == "StringEQ")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringEQ;
            else if (formula == "StringNE")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringNE;
            else if (formula == "StringLT")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringLT;
            else if (formula == "StringLE")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringLE;
            else if (formula == "StringGT")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringGT;
            else if (formula == "StringGE")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringGE;
            else if (formula == "StringIn")
                eFormula = DRAROVEL_FieldValueCheckFormula.StringIn;
            else if (formula == "TextEQ")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextEQ;
            else if (formula == "TextNE")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextNE;
            else if (formula == "TextLT")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextLT;
            else if (formula == "TextLE")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextLE;
            else if (formula == "TextGT")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextGT;
            else if (formula == "TextGE")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextGE;
            else if (formula == "TextIn")
                eFormula = DRAROVEL_FieldValueCheckFormula.TextIn;
            else if (formula == "NumberRequired")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberRequired;
            else if (formula == "NumberEQ")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberEQ;
            else if (formula == "NumberNE")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberNE;
            else if (formula == "NumberLT")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberLT;
            else if (formula == "NumberLE")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberLE;
            else if (formula == "NumberGT")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberGT;
            else if (formula == "NumberGE")
                eFormula = DRAROVEL_FieldValueCheckFormula.NumberGE;
            else if (formula == "DateRequired")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateRequired;
            else if (formula == "DateEQ")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateEQ;
            else if (formula == "DateNE")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateNE;
            else if (formula == "DateLT")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateLT;
            else if (formula == "DateLE")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateLE;
            else if (formula == "DateGT")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateGT;
            else if (formula == "DateGE")
                eFormula = DRAROVEL_FieldValueCheckFormula.DateGE;
            else
                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNTESTED), formula, 0);

            // Content and Message stay "" when absent. Checks are appended in document order with
            // no duplicate test, so a file that lists the same check twice yields two entries.
            _parent.Checks.Add(new DRAROVEL_FieldValueCheck(eMode, eFormula, content, message));
        }

        /// <summary>
        /// Visits only the ValueCheck children of a ValueChecks element and appends each one to the
        /// field's check list; other element names are skipped.
        /// </summary>
        private static void fldx_ParseValueChecks (
            IXMLNode           node,
            DRAROVEL_FieldValueChecks _parent
        )
        {
            IXMLNode          tmp;
            IXMLNodeList      list;
            int               i;

            list = node.ChildNodes;
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName == "ValueCheck")
                    fldx_ParseValueChecksValueCheck( tmp , _parent );

            }
        }

        /// <summary>
        /// Builds one alias pair from the Alias and Value children of a ValueAlias element. A
        /// missing child leaves that side as "", and the pair is appended even when both sides are
        /// empty.
        /// </summary>
        private static void fldx_ParseValueAliasesValueAlias(
            IXMLNode           node,
            DRAROVEL_FieldValueAliases _parent
        )
        {
            IXMLNode          tmp;
            IXMLNodeList      list;
            int               i;
            string                alias = "";
            string       value = "";

            list = node.ChildNodes;
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName == "Alias")
                    alias = tmp.NodeValue as string;
                else if (tmp.NodeName == "Value")
                    value = tmp.NodeValue as string;

            }

            _parent.Aliases.Add(new DRAROVEL_FieldValueAlias(alias, value));
        }
        
        /// <summary>
        /// Walks a ValueAliases element and turns each ValueAlias child into an appended alias
        /// pair, in document order.
        /// </summary>
        private static void fldx_ParseValueAliases (
            IXMLNode           node,
            DRAROVEL_FieldValueAliases _parent
        )
        {
            IXMLNode          tmp;
            IXMLNodeList      list;
            int               i;

            list = node.ChildNodes;
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName == "ValueAlias")
                    fldx_ParseValueAliasesValueAlias(tmp, _parent);

            }
        }

        /// <summary>
        /// Appends the text of each Item child to _parent.Items, keeping document order and
        /// duplicates; clearing the list is done by fldx_ParseValues, not here.
        /// </summary>
        private static void fldx_ParseValuesItems (
            IXMLNode           node,
            DRAROVEL_FieldValues _parent
        )
        {
            IXMLNode          tmp;
            IXMLNodeList      list;
            int               i;

            list = node.ChildNodes;
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName == "Item")
                    _parent.Items.Add(tmp.NodeValue as string);

            }
        }

        /// <summary>
        /// Fills the value list, its display mode and its default value from a Values element.
        /// </summary>
        private static void fldx_ParseValues (
            IXMLNode           node,
            DRAROVEL_FieldValues _parent
        )
        {
            IXMLNode          tmp;
            IXMLNodeList      list;
            int               i;
            string mode = "";
            DRAROVEL_FieldValuesMode
                              eMode;
            string defaultvalue;

            list = node.ChildNodes;
            // Items are cleared once before the loop, so the file replaces any existing list. If a
            // Values element held two Items children, their entries would be concatenated.
            _parent.Items.Clear();
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName == "Mode")
                    mode = tmp.NodeValue as string;
                else if (tmp.NodeName == "Items")
                    fldx_ParseValuesItems(tmp, _parent);
                else if (tmp.NodeName == "DefaultValue")
                {
                    // An empty DefaultValue is stored as Unassigned() rather than as an empty
                    // string, while an absent DefaultValue element leaves the previous default
                    // untouched.
                    defaultvalue = tmp.NodeValue as string;
                    if (!IsStringEmpty(defaultvalue))
                        _parent.FDefaultValue = defaultvalue;
                    else
                        _parent.FDefaultValue = Unassigned();
                } 
            }

            // Mode is resolved after the loop, so it may appear before or after Items. An absent
            // Mode gives Edit, which fldx_SaveValues encodes by writing no Mode element; unknown
            // text throws.
            if (mode == "SelectList")
                eMode = DRAROVEL_FieldValuesMode.SelectList;
            else if (mode == "MultiLine")
                eMode = DRAROVEL_FieldValuesMode.MultiLine;
            else if (mode == "Hidden")
                eMode = DRAROVEL_FieldValuesMode.Hidden;
            else if (mode == "")
                eMode = DRAROVEL_FieldValuesMode.Edit;
            else
                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNTESTED), mode, 0);

            _parent.Mode = eMode;
        }

        /// <summary>
        /// Builds a fresh DRAROVEL_FieldRule from one Field element and attaches it to the layer
        /// field named by its Name child. Sections are parsed straight into the new rule's
        /// ValueChecks, ValueAliases and Values objects as they are met.
        /// </summary>
        private static void fldx_ParseField(
            IXMLNode         node,
            DRAROVEL_LayerVector _parent
        )
        {
            IXMLNode     tmp;
            IXMLNodeList list;
            int          i;
            string      name = null;
            DRAROVEL_FieldRule field;
            int findfieldpos;

            list = node.ChildNodes;
            field = new DRAROVEL_FieldRule();
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName == "Name")
                    name = tmp.NodeValue as string;
                else if (tmp.NodeName == "Caption")
                    field.FCaption = tmp.NodeValue as string;
                else if (tmp.NodeName == "LongName")
                    field.FLongName = tmp.NodeValue as string;
                else if (tmp.NodeName == "ValueFormat")
                    field.FValueFormat = tmp.NodeValue as string;
                else if (tmp.NodeName == "ValueChecks")
                    fldx_ParseValueChecks(tmp, field.ValueChecks);
                else if (tmp.NodeName == "ValueAliases")
                    fldx_ParseValueAliases( tmp , field.ValueAliases );
                else if (tmp.NodeName == "Values")
                    fldx_ParseValues(tmp, field.Values);

            }
            // Caption falls back to the Name text: for example, <Name>ROAD</Name> with no Caption
            // gives the caption "ROAD". Because fldx_SaveField omits an empty caption, this
            // fallback is how such a field reads back.
            if( field.Caption == "" )
                field.FCaption = name;

            // A negative index from FindField means the layer has no such field. The partly built
            // rule is freed before throwing, because no field takes ownership of it.
            findfieldpos = _parent.FindField(name);
            if (findfieldpos < 0)
            {
                object obj = field;
                FreeObject(ref obj);
                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_FIELDNOEXIST),
                                  name, 0);
            }

            // The layer field owns its rule object, so an existing rule is freed before the new
            // one replaces it; parsing a file twice still leaves one rule per field.
            if (_parent.FieldInfo(findfieldpos).Rules != null)
                FreeObjectNotNil(_parent.FieldInfo(findfieldpos).Rules);
            _parent.FieldInfo(findfieldpos).Rules = field;
        }
        
        /// <summary>
        /// Passes each Field child to fldx_ParseField in document order, so a later Field with the
        /// same Name replaces the rule set by an earlier one.
        /// </summary>
        private static void fldx_ParseFields (
            IXMLNode         node,
            DRAROVEL_LayerVector _parent
        )
        {
            IXMLNode     tmp;
            IXMLNodeList list;
            int          i;

            list = node.ChildNodes;
            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName != "Field") continue;
                fldx_ParseField(tmp , _parent);

            }
        }

        /// <summary>
        /// Only Fields children of the root are followed, and several Fields elements are processed
        /// one after another.
        /// </summary>
        private static void fldx_ParseRoot(
            IXMLNode         node,
            DRAROVEL_LayerVector _parent
        )
        {
            IXMLNode     tmp;
            IXMLNodeList list;
            int          i;

            list = node.ChildNodes;

            for (i = 0; i < list.Count; i++) {
                tmp = list[i];

                if (tmp.NodeName != "Fields") continue;
                fldx_ParseFields(tmp, _parent);

            }
        }

        /// <summary>
        /// Writes one ValueAlias element whose Alias and Value children are always emitted, even
        /// when empty, so each pair is written as its own element.
        /// </summary>
        private static void fldx_SaveValueAlias(
            IXMLNode     node,
            DRAROVEL_FieldValueAlias value
        )
        {
            IXMLNode tmp;
            IXMLNode subtmp;

            tmp = node.AddChild("ValueAlias",-1);
            subtmp = tmp.AddChild("Alias",-1);
            subtmp.NodeValue = value.Alias;
            subtmp = tmp.AddChild("Value",-1);
            subtmp.NodeValue = value.Value;
        }

        /// <summary>
        /// Writes a ValueAliases wrapper with one ValueAlias per entry, in list order; the wrapper
        /// is written even when the list is empty.
        /// </summary>
        private static void fldx_SaveValueAliases(
            IXMLNode          node,
            DRAROVEL_FieldValueAliases _parent
        )
        {
            IXMLNode tmp;
            int      i;

            tmp = node.AddChild("ValueAliases",-1);

            for (i = 0; i < _parent.Aliases.Count; i++)
                fldx_SaveValueAlias(tmp, _parent.Aliases[i]);
        }
        
        /// <summary>
        /// Serialises one check. The formula switch is the inverse of the string table in
        /// fldx_ParseValueChecksValueCheck, and a formula outside it throws with "ValueCheck" as
        /// the argument rather than writing text the parser would reject.
        /// </summary>
        private static void fldx_SaveValueCheck(
            IXMLNode     node,
            DRAROVEL_FieldValueCheck value
        )
        {
            IXMLNode tmp;
            IXMLNode subtmp;
            string formula;
                
            tmp = node.AddChild("ValueCheck", -1);

            switch (value.Formula){
                case DRAROVEL_FieldValueCheckFormula.Required:
                    formula = "Required";
                    break;
                case DRAROVEL_FieldValueCheckFormula.Regex:
                    formula = "Regex";
                    break;
                case DRAROVEL_FieldValueCheckFormula.Expression:
                    formula = "Expression";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringEQ:
                    formula = "StringEQ";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringNE:
                    formula = "StringNE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringLT:
                    formula = "StringLT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringLE:
                    formula = "StringLE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringGT:
                    formula = "StringGT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringGE:
                    formula = "StringGE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.StringIn:
                    formula = "StringIn";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextEQ:
                    formula = "TextEQ";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextNE:
                    formula = "TextNE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextLT:
                    formula = "TextLT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextLE:
                    formula = "TextLE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextGT:
                    formula = "TextGT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextGE:
                    formula = "TextGE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.TextIn:
                    formula = "TextIn";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberRequired:
                    formula = "NumberRequired";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberEQ:
                    formula = "NumberEQ";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberNE:
                    formula = "NumberNE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberLT:
                    formula = "NumberLT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberLE:
                    formula = "NumberLE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberGT:
                    formula = "NumberGT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.NumberGE:
                    formula = "NumberGE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateRequired:
                    formula = "DateRequired";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateEQ:
                    formula = "DateEQ";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateNE:
                    formula = "DateNE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateLT:
                    formula = "DateLT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateLE:
                    formula = "DateLE";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateGT:
                    formula = "DateGT";
                    break;
                case DRAROVEL_FieldValueCheckFormula.DateGE:
                    formula = "DateGE";
                    break;
                default:
                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNTESTED), "ValueCheck", 0);
            }
            // Mode is written only for AfterEdit; a missing Mode reads back as OnEdit.
            if (value.Mode == DRAROVEL_FieldValueCheckMode.AfterEdit)
            {
                subtmp = tmp.AddChild("Mode", -1);
                subtmp.NodeValue = "AfterEdit";
            }
            if (!IsStringEmpty(formula))
            {
                subtmp = tmp.AddChild("Formula", -1);
                subtmp.NodeValue = formula;
            }
            // Empty Content and Message are omitted, and the parser's "" defaults restore them on
            // read.
            if (!IsStringEmpty(value.Content))
            {
                subtmp = tmp.AddChild("Content", -1);
                subtmp.NodeValue = value.Content;
            }
            if (!IsStringEmpty(value.Message))
            {
            subtmp = tmp.AddChild("Message", -1);
            subtmp.NodeValue = value.Message;
            }
        }
        
        /// <summary>
        /// Writes a ValueChecks wrapper, even for an empty list, followed by one ValueCheck per
        /// entry in order.
        /// </summary>
        private static void fldx_SaveValueChecks(
            IXMLNode           node,
            DRAROVEL_FieldValueChecks _parent
        )
        {
            IXMLNode tmp;
            int      i;

            tmp = node.AddChild("ValueChecks", -1);

            for (i = 0; i < _parent.Checks.Count; i++)
                fldx_SaveValueCheck(tmp, _parent.Checks[i]);
        }

        /// <summary>
        /// Serialises the value list settings, writing each child only when it differs from what
        /// the parser assumes when that child is absent.
        /// </summary>
        private static void fldx_SaveValues(
            IXMLNode         node,
            DRAROVEL_FieldValues _parent
        )
        {
            IXMLNode      tmp, tmp2, tmp3;
            int           i;
            string mode;
            
            tmp = node.AddChild("Values", -1);

            // Edit maps to "" so that no Mode element is written, which matches the parser's rule
            // that a missing Mode means Edit. An enum value not listed here throws with "Values"
            // as the argument.
            switch (_parent.Mode) {
                case DRAROVEL_FieldValuesMode.SelectList:
                    mode = "SelectList";
                    break;
                case DRAROVEL_FieldValuesMode.MultiLine:
                    mode = "MultiLine";
                    break;
                case DRAROVEL_FieldValuesMode.Hidden:
                    mode = "Hidden";
                    break;
                case DRAROVEL_FieldValuesMode.Edit:
                    mode = "";
                    break;
                default:
                    throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNTESTED), "Values", 0);
            }
            if (!IsStringEmpty(mode))
            {
                tmp2 = tmp.AddChild("Mode", -1);
                tmp2.NodeValue = mode;
            }
            // Items is written only when the list has entries; on read, an absent Items still
            // leaves the list cleared.
            if (_parent.Items.Count > 0)
            {
                tmp2 = tmp.AddChild("Items", -1);
                for (i = 0; i < _parent.Items.Count; i++) {
                    tmp3 = tmp2.AddChild("Item", -1);
                    tmp3.NodeValue = _parent.Items[i];
                }
            }
            // The as cast turns a non-string default into null before the emptiness test, so
            // DefaultValue is written only for a string value.
            if (!IsStringEmpty(_parent.DefaultValue as string))
            {
                tmp2 = tmp.AddChild("DefaultValue", -1);
                tmp2.NodeValue = _parent.DefaultValue;
            }
        }

        /// <summary>
        /// Writes one Field element for the field at index. The Name written is field.NewName,
        /// which the parser later passes to FindField, so the two must agree for the file to load.
        /// The caller passes only fields whose Rules is set.
        /// </summary>
        private static void fldx_SaveField (
            IXMLNode         node,
            DRAROVEL_LayerVector _parent,
            int              index
        )
        {
            IXMLNode      tmp, tmp2;
            DRAROVEL_FieldInfo field;
            DRAROVEL_FieldRule ruleField;

            field = _parent.FieldInfo(index);
            ruleField = field.Rules as DRAROVEL_FieldRule;

            tmp = node.AddChild("Field", -1);

            if (!IsStringEmpty(field.NewName))
            {
                tmp2 = tmp.AddChild("Name", -1);
                tmp2.NodeValue = field.NewName;
            }
            if (!IsStringEmpty(ruleField.LongName))
            {
                tmp2 = tmp.AddChild("LongName", -1);
                tmp2.NodeValue = ruleField.LongName;
            }
            if (!IsStringEmpty(ruleField.Caption))
            {
                tmp2 = tmp.AddChild("Caption", -1);
                tmp2.NodeValue = ruleField.Caption;
            }
            if (!IsStringEmpty(ruleField.ValueFormat))
            {
                tmp2 = tmp.AddChild("ValueFormat", -1);
                tmp2.NodeValue = ruleField.ValueFormat;
            }
            // Each section is written only when its object exists. Section order here is free,
            // because the parser accepts children in any order.
            if (ruleField.ValueAliases != null)
                fldx_SaveValueAliases(tmp, ruleField.ValueAliases);
            if (ruleField.ValueChecks != null)
                fldx_SaveValueChecks(tmp, ruleField.ValueChecks);
            if (ruleField.Values != null)
                fldx_SaveValues(tmp, ruleField.Values);
        }

        /// <summary>
        /// Adds the Fields element and writes a Field for every field that is neither deleted nor
        /// without rules, then returns whether any was written. For example, three fields where one
        /// is deleted and one has no rules yield one Field and true; the Fields element is added
        /// even when the result is false.
        /// </summary>
        private static bool fldx_SaveRoot(
            IXMLNode         node,
            DRAROVEL_LayerVector _parent
        )
        {
            int           i;
            IXMLNode      tmp;
            DRAROVEL_FieldInfo field;
            bool          any = false;

            tmp = node.AddChild("Fields", -1);

            for (i = 0; i < _parent.Fields.Count; i++) {
                field = _parent.FieldInfo(i);
                if (field.Deleted) continue;
                if (field.Rules == null) continue;

                any = true;
                fldx_SaveField(tmp,
                               _parent,
                               i);
            }
            return any;
        }
        #endregion //Private
   }
}
