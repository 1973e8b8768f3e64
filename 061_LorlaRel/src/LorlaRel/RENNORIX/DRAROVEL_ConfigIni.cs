/*
 * Keeps configuration for layers, groups and sub-layers in an INI file held in FIni. A caller
 * first picks a target with SetLayer, SetGroup or SetSubLayer. Each resolves a number by scanning
 * numbered sections for a matching Name or Path, then counts the consecutive extra sections that
 * exist. SetSection and its siblings then set the Section property, which readParam, writeParam
 * and the zone and custom-parameter helpers read and write. Most writes set FMustSave; Save copies
 * the old file to a backup and then writes the in-memory INI out, while Lock and Unlock compare
 * text snapshots so unchanged content does not force a save.
 */
using System;
using System.Runtime;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.IO;


namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// INI-backed configuration: each layer lives in sections named "LorlaRel Layer&lt;n&gt;",
	/// groups in "LorlaRel Group&lt;n&gt;", sub-layers in "LorlaRel Layer&lt;n&gt;.&lt;m&gt;", with
	/// extra sections suffixed " &lt;k&gt;".
	/// </summary>
	public class DRAROVEL_ConfigIni : DRAROVEL_Config
	{
		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_Config.MetaClass
		{

			/// <summary>
			/// Created once in the static constructor and hides the base MetaClass's Instance, so
			/// code reaching it through this type gets the INI factory.
			/// </summary>
			new public static readonly DRAROVEL_ConfigIni.MetaClass Instance;
			static MetaClass()
			{
			 Instance = new DRAROVEL_ConfigIni.MetaClass();
			}
			protected internal MetaClass():base()
			{
			}


			public override System.Type ActualType()
			{
			 return typeof( DRAROVEL_ConfigIni);
			}
			public override object @new( object _layer, string _path)
			{
			 return  new DRAROVEL_ConfigIni( _layer, _path);
			}
		}

		/// <summary>
		/// Returns the shared factory instance rather than a new one, so every DRAROVEL_ConfigIni
		/// reports the same MetaClass object.
		/// </summary>
		public override LorlaRel.RENNORIX.DRAROVEL_Config.MetaClass GetMetaClass()
		{
		 return DRAROVEL_ConfigIni.MetaClass.Instance; 
		}

		/// <summary>
		/// Owned by this object: created in the constructor, replaced by Reread and freed in
		/// doDestroy.
		/// </summary>
		internal LorlaRel.RTL.TIniFile FIni;
		/// <summary>
		/// Snapshot of the whole INI text taken by Lock; empty means Unlock has nothing to compare
		/// against.
		/// </summary>
		internal string FLockedText;
		/// <summary>
		/// Number of consecutive existing sections for the current layer, or for the current group
		/// after SetGroup, since both build methods write this same field.
		/// </summary>
		internal int FSectionCount;
		/// <summary>
		/// Number of consecutive non-empty sections for the current sub-layer, set by
		/// buildSubParamList.
		/// </summary>
		internal int FSubSectionCount;
		/// <summary>
		/// Index last chosen by SetSection, SetSubSection or SetGroupSection; the three share it.
		/// </summary>
		internal int FSectionIndex;
		/// <summary>
		/// Holds the layer number after SetLayer but the group number after SetGroup; int.MaxValue
		/// makes the section-name builders return an empty name.
		/// </summary>
		internal int FLayerNo;
		internal int FSubLayerNo;
		/// <summary>
		/// Returns 0 for a null layer, the 1-based index of the first "LorlaRel Layer&lt;n&gt;"
		/// section whose Name (or Path file name without extension) equals the layer name, or
		/// int.MaxValue when none matches.
		/// </summary>
		protected internal int getLayerNo( object _layer)
		{
			int _i;
			string _s;
			string _name;
			int result;
			result = 0;
			if( _layer == null) {
				return result;
			}
			result = int.MaxValue;
			_name = null;
			if( _layer!=null) {
				_name = (_layer as LorlaRel.RENNORIX.DRAROVEL_Layer).Name;
			}

			// Numbering starts at 1 and the scan stops at the first section that has neither a
			// Name nor a Path, so a gap in the numbering hides every later layer.
			for (_i=1;  _i<= 999999; _i++) {
				_s = __Global.ParamString(FIni.ReadString("LorlaRel Layer"+LorlaRel.RTL.__Global.IntToStr(_i), "Name", ""), "");
				if( LorlaRel.RTL.__Global.IsStringEmpty( _s)) {
					// With no Name, the Path's file name stands in: a Path of "dir/roads.shp" is
					// compared as "roads".
					_s = __Global.GetFileNameNoExt( __Global.ParamString(FIni.ReadString("LorlaRel Layer"+LorlaRel.RTL.__Global.IntToStr(_i), "Path", ""), ""));
				}
				if( LorlaRel.RTL.__Global.IsStringEmpty( _s)) {
					break;
				}
				if( _s == _name) {
					result = _i;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Same lookup as getLayerNo but over "LorlaRel Group&lt;n&gt;" sections; 0 for null,
		/// int.MaxValue when no group matches.
		/// </summary>
		protected internal int getGroupNo( object _layer)
		{
			int _i;
			string _s;
			string _name;
			int result;
			result = 0;
			if( _layer == null) {
				return result;
			}
			result = int.MaxValue;
			_name = null;
			if( _layer!=null) {
				_name = (_layer as LorlaRel.RENNORIX.DRAROVEL_Layer).Name;
			}

			// Stops at the first group section with neither Name nor Path, exactly as getLayerNo
			// does for layers.
			for (_i=1;  _i<= 999999; _i++) {
				_s = __Global.ParamString(FIni.ReadString("LorlaRel Group"+LorlaRel.RTL.__Global.IntToStr(_i), "Name", ""), "");
				if( LorlaRel.RTL.__Global.IsStringEmpty( _s)) {
					_s = __Global.GetFileNameNoExt( __Global.ParamString(FIni.ReadString("LorlaRel Group"+LorlaRel.RTL.__Global.IntToStr(_i), "Path", ""), ""));
				}
				if( LorlaRel.RTL.__Global.IsStringEmpty( _s)) {
					break;
				}
				if( _s == _name) {
					result = _i;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Scans the sub-layer sections of FLayerNo, so SetLayer must run first. It returns 0 both
		/// for a null layer and when no section matches, which is the same value as a match on
		/// sub-layer 0.
		/// </summary>
		protected internal int getSubLayerNo( object _layer)
		{
			int _i;
			string _s;
			string _name;
			int result;
			result = 0;
			if( _layer == null) {
				return result;
			}
			_name = null;
			if( _layer!=null) {
				_name = (_layer as LorlaRel.RENNORIX.DRAROVEL_Layer).Name;
			}

			// Starts at sub-layer 0, section 0; with FLayerNo 3 the first name read is "LorlaRel
			// Layer3.0".
			for (_i=0;  _i<= 999999; _i++) {
				_s = __Global.ParamString(FIni.ReadString( getSubSectionName( FLayerNo, _i, 0), "Name", ""), "");
				if( LorlaRel.RTL.__Global.IsStringEmpty( _s)) {
					_s = __Global.GetFileNameNoExt( __Global.ParamString(FIni.ReadString( getSubSectionName( FLayerNo, _i, 0), "Path", ""), ""));
				}
				if( LorlaRel.RTL.__Global.IsStringEmpty( _s)) {
					break;
				}
				if( _s == _name) {
					result = _i;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Sets FSectionCount to the number of consecutive sections that exist from index 0 upward
		/// for FLayerNo. With layer 2 and sections "LorlaRel Layer2" and "LorlaRel Layer2 1"
		/// present but not "LorlaRel Layer2 2", the count is 2.
		/// </summary>
		protected internal void buildParamList( bool _uselayer)
		{
			int _i;
			string _section;
			LorlaRel.RTL.TStringList _list;
			object _obj;

			FSectionCount = 0;
			if( FIni == null) {
				return;
			}
			// Without a layer, exactly one section (the base one) is counted and the file is not
			// consulted.
			if( !_uselayer) {
				FSectionCount++;
				return;
			}
			_list = new LorlaRel.RTL.TStringList();
			try {
				for (_i=0;  _i<= 999999; _i++) {
					_section = getSectionName( FLayerNo, _i);
					if( FIni.SectionExists( _section)) {
						FSectionCount++;
					}
					else {
						break;
					}
					// A DRAROVEL_ConfigProjectIni on layer 0 never counts more than its base
					// section.
					if( this is DRAROVEL_ConfigProjectIni && FLayerNo == 0) {
						break;
					}
				}
			}
			finally
			{
				_obj = _list;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_list = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Same counting as buildParamList, over the group section names of FLayerNo; it overwrites
		/// the same FSectionCount.
		/// </summary>
		protected internal void buildGroupParamList( bool _uselayer)
		{
			int _i;
			string _section;
			LorlaRel.RTL.TStringList _list;
			object _obj;

			FSectionCount = 0;
			if( FIni == null) {
				return;
			}
			if( !_uselayer) {
				FSectionCount++;
				return;
			}
			_list = new LorlaRel.RTL.TStringList();
			try {
				for (_i=0;  _i<= 999999; _i++) {
					_section = getGroupSectionName( FLayerNo, _i);
					if( FIni.SectionExists( _section)) {
						FSectionCount++;
					}
					else {
						break;
					}
					if( this is DRAROVEL_ConfigProjectIni && FLayerNo == 0) {
						break;
					}
				}
			}
			finally
			{
				_obj = _list;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_list = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Counts sub-sections of (FLayerNo, FSubLayerNo) into FSubSectionCount, so both numbers
		/// must already be set.
		/// </summary>
		protected internal void buildSubParamList( bool _uselayer)
		{
			int _i;
			string _section;
			LorlaRel.RTL.TStringList _list;
			object _obj;

			FSubSectionCount = 0;
			if( FIni == null) {
				return;
			}
			if( !_uselayer) {
				FSubSectionCount++;
				return;
			}
			_list = new LorlaRel.RTL.TStringList();
			try {
				for (_i=0;  _i<= 999999; _i++) {
					_section = getSubSectionName( FLayerNo, FSubLayerNo, _i);
					// Presence is judged by the key list, so a section that exists but has no keys
					// ends the count, unlike the SectionExists test used for layers and groups.
					FIni.ReadSection( _section, _list);
					if( _list.Count > 0) {
						FSubSectionCount++;
					}
					else {
						break;
					}
					if( this is DRAROVEL_ConfigProjectIni && FLayerNo == 0) {
						break;
					}
				}
			}
			finally
			{
				_obj = _list;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_list = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Numbers above 999999 yield an empty name, which readParam and writeParam treat as "no
		/// section". Example: layer 3, section 2 gives "LorlaRel Layer3 2"; layer 0, section 0
		/// gives "LorlaRel Layer".
		/// </summary>
		protected internal virtual string getSectionName( int _layer_no, int _section)
		{
			string result;
			if( _layer_no > 999999) {
				result = "";
			}
			else {
				result = "LorlaRel Layer";
				if( _layer_no > 0) {
					result += LorlaRel.RTL.__Global.IntToStr( _layer_no);
				}
				if( _section > 0) {
					result = result+" "+LorlaRel.RTL.__Global.IntToStr( _section);
				}
			}
			return result;
		}

		/// <summary>
		/// Same scheme as getSectionName with "Group": group 2, section 1 gives "LorlaRel Group2
		/// 1"; group 0, section 0 gives "LorlaRel Group".
		/// </summary>
		protected internal virtual string getGroupSectionName( int _group_no, int _section)
		{
			string result;
			if( _group_no > 999999) {
				result = "";
			}
			else {
				result = "LorlaRel Group";
				if( _group_no > 0) {
					result += LorlaRel.RTL.__Global.IntToStr( _group_no);
				}
				if( _section > 0) {
					result = result+" "+LorlaRel.RTL.__Global.IntToStr( _section);
				}
			}
			return result;
		}

		/// <summary>
		/// Example: layer 3, sub-layer 1, section 2 gives "LorlaRel Layer3.1 2"; layer 0, sub-layer
		/// 1 gives "LorlaRel Layer.1".
		/// </summary>
		protected internal virtual string getSubSectionName( int _layer_no, int _sLayer_no, int _section)
		{
			string result;
			if( _layer_no > 999999) {
				result = "";
			}
			else {
				result = "LorlaRel Layer";
				if( _layer_no > 0) {
					result = result+LorlaRel.RTL.__Global.IntToStr( _layer_no)+"."+LorlaRel.RTL.__Global.IntToStr( _sLayer_no);
				}
				else {
					result = result+"."+LorlaRel.RTL.__Global.IntToStr( _sLayer_no);
				}
				if( _section > 0) {
					result = result+" "+LorlaRel.RTL.__Global.IntToStr( _section);
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the string "nil" both when no section is selected and when the key is missing,
		/// because "nil" is the default passed to ReadString and ParamString; readZones uses that
		/// value to find the end of a list.
		/// </summary>
		protected internal override string readParam( string _name)
		{
			DRAROVEL_ConfigIni __self = this;
			string result;
			if( !LorlaRel.RTL.__Global.IsStringEmpty( __self.Section)) {
				result = __Global.ParamString(FIni.ReadString( __self.Section, _name, "nil"), "nil", false);
			}
			else {
				result = "nil";
			}
			return result;
		}

		/// <summary>
		/// Reverses writeCustomParam: keys stored as "name.key" in the current section are read
		/// back through readParam and put into _list under the part after the prefix and dot.
		/// </summary>
		protected internal override void readCustomParam( string _name, LorlaRel.RTL.TStrings _list)
		{
			DRAROVEL_ConfigIni __self = this;
			int _i;
			string _s, _s1;
			LorlaRel.RTL.TStringList _tmpList;
			object _obj;

			_tmpList = new LorlaRel.RTL.TStringList();
			try {
				FIni.ReadSectionValues( __self.Section, _tmpList);
				for( _i = 0; _i <= _tmpList.Count-1; _i++ ){
					// The key is used only when Pos of name+"." within it returns 0, and the
					// substring then starts at name.Length+2 for up to 1024 characters.
					if( LorlaRel.RTL.__Global.Pos(_name+".",_tmpList.get_Names(_i) ) == 0) {
						_s = LorlaRel.RTL.__Global.Copy( _tmpList.get_Names(_i), 
							(LorlaRel.RTL.__Global.IsStringEmpty(_name)?0:_name.Length) + 2, 
							1024);
						_s1 = readParam( _tmpList.get_Names(_i));
						_list.set_Values( _s, _s1);
					}
				}
			}
			finally
			{
				_obj = _tmpList;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_tmpList = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Values and defaults pass through ConstructParamString before storage, so the text
		/// written to the file is the encoded form rather than _value itself.
		/// </summary>
		protected internal override void writeParam( string _name, string _value, string _default)
		{
			DRAROVEL_ConfigIni __self = this;
			string _param;
			string _dparam;

			_param = __Global.ConstructParamString(_value);
			_dparam = __Global.ConstructParamString(_default);
			if( !LorlaRel.RTL.__Global.IsStringEmpty( __self.Section)) {
				if( __self.WriteFull) {
					FIni.WriteString( __self.Section, _name, _param);
				}
				else {
					// Outside WriteFull mode a value equal to its default under CompareText is
					// removed rather than written. writeZones and writeCustomParam pass "" as the
					// default, so their empty entries delete the key.
					if( LorlaRel.RTL.__Global.CompareText( _value, _default) != 0) {
						FIni.WriteString( __self.Section, _name, _param);
					}
					else {
						FIni.DeleteKey( __self.Section, _name);
					}
				}
				// Set even when the key was only deleted; nothing is written or flagged when
				// Section is empty.
				FMustSave = true;
			}
		}

		/// <summary>
		/// Each Name=Value entry of _list becomes key "name.Name" in the current section, written
		/// with an empty default.
		/// </summary>
		protected internal override void writeCustomParam( string _name, LorlaRel.RTL.TStrings _list)
		{
			int _i;
			string _rname;
			string _rvalue;

			for( _i = 0; _i <= _list.Count-1; _i++ ){
				_rname = _list.get_Names(_i);
				_rvalue = _list.get_ValueFromIndex(_i);
				writeParam( _name+"."+_rname, _rvalue, "");
			}
		}

		/// <summary>
		/// Removes keys of the current section that are matched against the upper-cased forms of
		/// name1 through name9, the numbering used by writeZones.
		/// </summary>
		protected internal override void clearZones( string _name)
		{
			DRAROVEL_ConfigIni __self = this;
			int _i, _j;
			string _s;
			LorlaRel.RTL.TStringList _tmpList;
			object _obj;

			_tmpList = new LorlaRel.RTL.TStringList();
			try {
				FIni.ReadSection( __self.Section, _tmpList);
				for( _i = 0; _i <= _tmpList.Count-1; _i++ ){
					_s = LorlaRel.RTL.__Global.UpperCase( _tmpList.get_Names(_i));
					// Only indexes 1 to 9 are tested, so zone keys numbered 10 and above are not
					// matched here.
					for( _j = 1; _j <= 9; _j++ ){
						if( LorlaRel.RTL.__Global.Pos(
							LorlaRel.RTL.__Global.UpperCase(
								LorlaRel.RTL.__Global.Format("%s%d",
									new Object[]{_name, _j})), _s) == 0
						) {
							FIni.DeleteKey( __self.Section, _s);
						}
					}
				}
			}
			finally
			{
				_obj = _tmpList;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_tmpList = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Reads name1, name2, ... until readParam returns "nil". If name1 is already missing,
		/// _list is left untouched instead of being cleared.
		/// </summary>
		protected internal override void readZones( string _name, LorlaRel.RTL.TStringList _list)
		{
			int _i;
			string _s;
			DRAROVEL_Tokenizer _tk;
			object _obj;

			_s = readParam(LorlaRel.RTL.__Global.Format("%s%d",new Object[]{_name, 1}));
			if( _s == "nil") {
				return;
			}
			_list.Clear();
			for (_i=1;  _i<= 999999; _i++) {
				_s = readParam(LorlaRel.RTL.__Global.Format("%s%d",new Object[]{_name, _i}));
				if( _s == "nil") {
					break;
				}
				if( _name == "Pixel.TransparentZone") {
					_tk = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
					try {
						_tk.ExecuteEx( _s, ',');
						// Transparent-zone entries with more than one token whose last token is
						// neither BGR nor RGB get ",BGR" appended: "a,b" is returned as "a,b,BGR".
						if( _tk.Result.Count > 1 && LorlaRel.RTL.__Global.CompareText( _tk.Result[_tk.Result.Count-1], "BGR") != 0 && 
							!(LorlaRel.RTL.__Global.CompareText( _tk.Result[_tk.Result.Count-1], "RGB") == 0)) {
							_s += (",BGR");
						}
					}
					finally
					{
						_obj = _tk;
						LorlaRel.RTL.__Global.FreeObject( ref _obj );
						_tk = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)_obj;
					}
				}
				_list.Add( _s);
			}
		}

		/// <summary>
		/// Writes entries as name1, name2, ... in list order and stops at the first empty entry, so
		/// later entries are not written.
		/// </summary>
		protected internal override void writeZones( string _name, LorlaRel.RTL.TStringList _list, LorlaRel.RTL.TStringList _default)
		{
			int _i, _j;
			string _st;
			DRAROVEL_Tokenizer _tk;
			DRAROVEL_Color _clr;
			object _obj;

			for (_i=1;  _i<= _list.Count ; _i++) {
				if( LorlaRel.RTL.__Global.IsStringEmpty( _list[_i-1])) {
					break;
				}
				_st = _list[_i-1];
				if( _name == "Pixel.TransparentZone") {

					_tk = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
					try {
						_tk.ExecuteEx( _st, ',');
						// When the last token is not "BGR", every token is parsed as a colour
						// (Black on failure), re-encoded and joined, and "BGR" is appended: two
						// tokens "x,y" become "cx,cy,BGR".
						if( _tk.Result.Count > 1 && !(LorlaRel.RTL.__Global.CompareText( _tk.Result[_tk.Result.Count-1], "BGR") == 0)) {
							_st = "";
							for( _j = 0; _j <= _tk.Result.Count-1; _j++ ){
								_clr = __Global.ParamColor(_tk.Result[_j], DRAROVEL_Color.Black);
								_st += (__Global.ConstructParamColor(_clr)+",");
							}
							_st += "BGR";
						}
					}
					finally
					{
						_obj = _tk;
						LorlaRel.RTL.__Global.FreeObject( ref _obj );
						_tk = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)_obj;
					}
				}
				// The empty default means, outside WriteFull mode, an entry whose text compares
				// equal to "" is deleted rather than written.
				writeParam(
					LorlaRel.RTL.__Global.Format("%s%d",new Object[]{_name, _i}), 
					_st, "");
			}
		}

		protected internal override string fget_FileName()
		{
			DRAROVEL_ConfigIni __self = this;
			string v;
			v = __self.IniObj.FileName;
			return v;
		}
		/// <summary>
		/// Frees the INI object before the base teardown runs.
		/// </summary>
		protected internal override void doDestroy()
		{
			object _obj;
			_obj = FIni;
			LorlaRel.RTL.__Global.FreeObject( ref _obj );
			FIni = (LorlaRel.RTL.TIniFile)_obj;
			base.doDestroy();
		}
		/// <summary>
		/// Version defaults to 10000 when the base constructor left it 0. The path is made absolute
		/// once and used both for the INI object and FConfigPath.
		/// </summary>
		public DRAROVEL_ConfigIni( object _layer, string _path):base( _layer, _path)
		{
			if (FVersion == 0) FVersion = 10000;

			UseRelativePath = true;
			WriteFull = false;
			FConfigFormat = DRAROVEL_ConfigFormat.Ini;

			FIni = new LorlaRel.RTL.TIniFile( 	__Global.GetPathAbsolute( "", _path));
			FConfigPath = __Global.GetPathAbsolute( "", _path);
			FSectionCount = 0;
			Section = "";
			// Must follow creating FIni, because SetLayer counts sections by reading it; Section
			// is cleared first so nothing is selected until SetLayer picks one.
			SetLayer( _layer);
		}
		/// <summary>
		/// Replaces the INI object with a fresh one loaded from the same file name, so in-memory
		/// changes not written by Save are not carried into the new object; FMustSave is left as it
		/// was.
		/// </summary>
		public override void Reread()
		{
			string _path;
			object _obj;
			if( FIni == null) {
				return;
			}
			_path = FIni.FileName;
			_obj = FIni;
			LorlaRel.RTL.__Global.FreeObject( ref _obj );
			FIni = (LorlaRel.RTL.TIniFile)_obj;
			FIni = new LorlaRel.RTL.TIniFile( _path);
		}

		/// <summary>
		/// Does nothing unless a change was flagged or the INI object has no file name.
		/// </summary>
		public override void Save()
		{
			string _path;

			if (FMustSave == false) return;

			_path = FIni.FileName;
			if( LorlaRel.RTL.__Global.IsStringEmpty( _path)) {
				return;
			}
			// The old backup is deleted before the current file is copied to the backup name, so
			// after a save the backup holds the previous file contents.
			if( __Global.SafeFileExists( __Global.GetBackupName( _path))) {
				LorlaRel.RTL.__Global.DeleteFile( __Global.GetBackupName( _path));
			}
			if( __Global.SafeFileExists( _path)) {
				LorlaRel.RTL.__Global.CopyFile( _path, __Global.GetBackupName(_path), true);
			}
			FIni.UpdateFile();
			FMustSave = false;
		}

		/// <summary>
		/// Captures the full INI text only when no save is pending; otherwise the snapshot is
		/// cleared so Unlock changes nothing.
		/// </summary>
		public override void Lock()
		{
			DRAROVEL_ConfigIni __self = this;
			LorlaRel.RTL.TStringList _tmpList;
			object _obj;
			if( !__self.MustSave) {
				_tmpList = new LorlaRel.RTL.TStringList();
				try {
					__self.IniObj.GetStrings( _tmpList);
					FLockedText = _tmpList.Text;
				}
				finally
				{
					_obj = _tmpList;
					LorlaRel.RTL.__Global.FreeObject( ref _obj );
					_tmpList = (LorlaRel.RTL.TStringList)_obj;
				}
			}
			else {
				FLockedText = "";
			}
		}

		/// <summary>
		/// If the text is identical to the Lock snapshot, the pending-save flag is cleared, so
		/// edits that end up restoring the same content do not trigger a write. The snapshot is
		/// always discarded.
		/// </summary>
		public override void Unlock()
		{
			DRAROVEL_ConfigIni __self = this;
			LorlaRel.RTL.TStringList _tmpList;
			object _obj;
			if( !LorlaRel.RTL.__Global.IsStringEmpty( FLockedText)) {
				_tmpList = new LorlaRel.RTL.TStringList();
				try {
					__self.IniObj.GetStrings( _tmpList);
					if( FLockedText == _tmpList.Text) {
						FMustSave = false;
					}
				}
				finally
				{
					_obj = _tmpList;
					LorlaRel.RTL.__Global.FreeObject( ref _obj );
					_tmpList = (LorlaRel.RTL.TStringList)_obj;
				}
			}
			FLockedText = "";
		}

		public override void SetLayer( object _layer)
		{
			DRAROVEL_ConfigIni __self = this;
			// A plain DRAROVEL_ConfigIni always uses the unnumbered base section, whatever layer is
			// passed; only subclasses look the layer up by name.
			if( __Global.IsSameType(this, typeof(DRAROVEL_ConfigIni))) {
				FLayerNo = __self.getLayerNo(null);
				__self.buildParamList( true);
			}
			else {
				// A layer not found gives int.MaxValue, which yields an empty Section, so
				// readParam then returns "nil" and writeParam writes nothing.
				FLayerNo = __self.getLayerNo( _layer);
				__self.buildParamList( _layer!=null);
			}
			// Always selects index 0, the layer's base section; its return value is ignored.
			SetSection( 0, false);
		}

		/// <summary>
		/// Both branches do the same work: find the sub-layer under the current FLayerNo, count its
		/// sections, then select sub-section 0.
		/// </summary>
		public override void SetSubLayer( object _layer)
		{
			DRAROVEL_ConfigIni __self = this;
			if( __Global.IsSameType(this, typeof(DRAROVEL_ConfigIni))) {
				FSubLayerNo = __self.getSubLayerNo( _layer);
				__self.buildSubParamList( _layer!=null);
			}
			else {
				FSubLayerNo = __self.getSubLayerNo( _layer);
				__self.buildSubParamList( _layer!=null);
			}
			SetSubSection( 0, false);
		}

		/// <summary>
		/// Writes the layer's Name, passed twice through ConstructParamString, into the Name key of
		/// the base section for (_layerno, _sublayer), the key getSubLayerNo later compares
		/// against.
		/// </summary>
		public override void AddSubLayer( object _layer, int _layerno, int _sublayer)
		{

			DRAROVEL_ConfigIni __self = this;
			string _section;
			string _name;

			_section = this.getSubSectionName(_layerno, _sublayer, 0);
			_name = __Global.ConstructParamString((_layer as LorlaRel.RENNORIX.DRAROVEL_Layer).Name);

			__self.IniObj.WriteString(_section, "Name", __Global.ConstructParamString(_name));

		}
		
		/// <summary>
		/// Uses the layer and section fields for groups: FLayerNo and FSectionCount are
		/// overwritten, so a later SetSection works on the group number unless SetLayer is called
		/// again.
		/// </summary>
		public override void SetGroup( object _layer)
		{
			DRAROVEL_ConfigIni __self = this;
			if( __Global.IsSameType(this, typeof(DRAROVEL_ConfigIni))) {
				FLayerNo = __self.getGroupNo(null);
				__self.buildGroupParamList( true);
			}
			else {
				FLayerNo = __self.getGroupNo( _layer);
				__self.buildGroupParamList( _layer!=null);
			}
			SetGroupSection( 0);
		}

		/// <summary>
		/// The Section name is set even when _index is past FSectionCount; the result only reports
		/// whether that section was counted. _force is not used.
		/// </summary>
		public override bool SetSection( int _index, bool _force)
		{
			DRAROVEL_ConfigIni __self = this;
			bool result;
			result = false;
			FSectionIndex = _index;
			__self.Section = getSectionName( FLayerNo, FSectionIndex);
			if( FSectionIndex < FSectionCount) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Builds the name from FLayerNo and FSubLayerNo and checks against FSubSectionCount, not
		/// FSectionCount.
		/// </summary>
		public override bool SetSubSection( int _index, bool _force)
		{
			DRAROVEL_ConfigIni __self = this;
			bool result;
			result = false;
			FSectionIndex = _index;
			__self.Section = getSubSectionName( FLayerNo, FSubLayerNo, FSectionIndex);
			if( FSectionIndex < FSubSectionCount) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Checks against FSectionCount, which holds the group count only after SetGroup.
		/// </summary>
		public override bool SetGroupSection( int _index)
		{
			DRAROVEL_ConfigIni __self = this;
			bool result;
			result = false;
			FSectionIndex = _index;
			__self.Section = getGroupSectionName( FLayerNo, FSectionIndex);
			if( FSectionIndex < FSectionCount) {
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Erases the extra sections 1, 2, ... of the current layer until one has no keys; the base
		/// section (index 0) is kept. FMustSave is set only if something was erased.
		/// </summary>
		public override void ClearSections()
		{
			int _i;
			string _name;
			LorlaRel.RTL.TStringList _list;
			object _obj;

			_list = new LorlaRel.RTL.TStringList();
			try {
				for (_i=1;  _i<= 999999; _i++) {
					_name = getSectionName( FLayerNo, _i);
					FIni.ReadSection( _name, _list);
					if( _list.Count == 0) {
						break;
					}
					FIni.EraseSection( _name);
					FMustSave = true;
				}
			}
			finally
			{
				_obj = _list;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_list = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Same as ClearSections for the extra sections of the current sub-layer.
		/// </summary>
		public override void ClearSubSections()
		{
			int _i;
			string _name;
			LorlaRel.RTL.TStringList _list;
			object _obj;

			_list = new LorlaRel.RTL.TStringList();
			try {
				for (_i=1;  _i<= 999999; _i++) {
					_name = getSubSectionName( FLayerNo, FSubLayerNo, _i);
					FIni.ReadSection( _name, _list);
					if( _list.Count == 0) {
						break;
					}
					FIni.EraseSection( _name);
					FMustSave = true;
				}
			}
			finally
			{
				_obj = _list;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_list = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Same as ClearSections over group section names built from FLayerNo.
		/// </summary>
		public override void ClearGroups()
		{
			int _i;
			string _name;
			LorlaRel.RTL.TStringList _list;
			object _obj;

			_list = new LorlaRel.RTL.TStringList();
			try {
				for (_i=1;  _i<= 999999; _i++) {
					_name = getGroupSectionName( FLayerNo, _i);
					FIni.ReadSection( _name, _list);
					if( _list.Count == 0) {
						break;
					}
					FIni.EraseSection( _name);
					FMustSave = true;
				}
			}
			finally
			{
				_obj = _list;
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
				_list = (LorlaRel.RTL.TStringList)_obj;
			}
		}

		/// <summary>
		/// Erases whatever Section names, including the base section, and always flags a save.
		/// </summary>
		public override void ClearActiveSection()
		{
			DRAROVEL_ConfigIni __self = this;
			FIni.EraseSection( __self.Section);
			FMustSave = true;
		}

		public override void ReadSectionValues( string _name, LorlaRel.RTL.TStrings _list)
		{
			FIni.ReadSectionValues( _name, _list);
		}

		public override void SetStrings( LorlaRel.RTL.TStrings _list)
		{
			DRAROVEL_ConfigIni __self = this;
			__self.IniObj.SetStrings( _list);
		}

		public override void GetStrings( LorlaRel.RTL.TStrings _list)
		{
			DRAROVEL_ConfigIni __self = this;
			__self.IniObj.GetStrings( _list);
		}
		
		/// <summary>
		/// Exposes the owned INI object; it becomes a different object after Reread, so a stored
		/// reference should not be kept.
		/// </summary>
		public TIniFile IniObj
		{
			get { return FIni; }
		}
	}
}
