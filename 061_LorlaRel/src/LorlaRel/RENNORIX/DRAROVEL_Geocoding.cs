/*
 * Turns free-text addresses into positions on the arcs or points of a vector layer, and turns
 * positions back into formatted addresses. Formula text from LoadFormulas or FormulasString fills
 * matchingFields through splitFields and is handed to addressMatching. ParseEx turns the field
 * groups that addressMatching parses into SQL scopes and runs them through layer.Loop, while Parse
 * uses a built-in splitter over roadNameField and the four range fields instead. Every hit is
 * appended at the same index to the five found lists, which the indexer and the get_ methods read
 * until Clear or the next Parse or ParseEx empties them. When adding to the layer is requested, a
 * matched arc is cut at the geocoded position into pieces kept in layerGeocoded, and with
 * OSMGeocoding set the public calls go to the separate engine in osmGeocoder instead.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using LorlaRel.RTL;
		
	/// <summary>
	///   <para>
	///     Utility object used only in forward and reverse geocoding.
	///   </para>
	/// </summary>
	/// <remarks>
	/// <para>
	///  Sample:
	/// </para>
	/// <para>
	/// <example>
	/// <code><![CDATA[DIM LTA AS DRAROVEL_LayerTabFile 
	///DIM LGC AS DRAROVEL_Geocoding 
	///DIM Lresult AS TObjectList 
	///DIM n AS INTEGER 
	///LTA=DRAROVEL_LayerTabFile.Create("roads.tab") 
	///LGC=DRAROVEL_Geocoding.Create(LTA) 
	///LGC.LoadFormulas("", "M:/DIST1/Dist1.fmt", "") 
	///Lresult=LGC.Match("100 Main") 
	///FOR n = 0 TO Lresult.Count-1 DO 
	///    PRINT Lresult[n].Values["HOUSENUMBER"], " ", Lresult[n].Values["STREETNAME"] 
	///NEXT 
	///PAUSE 
	///LTA.Dispose 
	///DISPOSE LGC 
	/// ]]></code>
	/// </example>
	/// </para>
	/// </remarks>
	public class DRAROVEL_Geocoding : DRAROVEL_BaseObjectDisposable
	{
		/// <summary>
		/// Merged formula text in ini form; fset_Formulas and LoadFormulas both store it here and
		/// pass it on to addressMatching.FormulasString, and the FormulasString getter returns it
		/// unchanged.
		/// </summary>
		internal string             formulasText;                           // formulas string
		/// <summary>
		/// Column holding the road name; Parse builds its LIKE filters on it, and the captions of
		/// the Parse path read it for each matched arc.
		/// </summary>
		internal string             roadNameField;                          // name of street field
		/// <summary>
		/// The four range column names below are read only by matchStreet, the Parse path; ParseEx
		/// takes its ranges from the house number GEOfield instead, LeftField and LeftAlias for the
		/// left side, RightField and RightAlias for the right.
		/// </summary>
		internal string             lFromField;                             // lfrom field
		internal string             lToField;                               // lto field
		internal string             rFromField;                             // rfrom field
		internal string             rToField;                               // rto field
		/// <summary>
		/// These four names are compared with GEOfield.Name, not with layer columns, to decide how
		/// each parsed value becomes SQL; the entry named by uniqueNameField is sent to
		/// readWordChars by splitFields.
		/// </summary>
		internal string             cityNameField;                          // city name field
		internal string             streetNameField;                        // street name field
		internal string             houseNumberField;                       // house number field
		internal string             uniqueNameField;                        // unique name field
		/// <summary>
		/// Sideways distance of a street result point from its arc; addSegment and addStreetSegment
		/// also keep the point at least 1.5 times this far from either arc end.
		/// </summary>
		internal double             offsetValue;                            // offset
		/// <summary>
		/// foundUids, foundUidsEx, foundPoints, foundQueries and foundQueriesEx are parallel: entry
		/// i of each describes the same result, so every add routine appends to all five and
		/// clearFound empties all five together.
		/// </summary>
		internal TObjectList<Object>    foundUids;                          // temporary list of uids of founded master lines
		/// <summary>
		/// Holds the second arc uid for a crossing, -2 for a side-less street result, -1 for a
		/// sided one and 0 for a point result.
		/// </summary>
		internal TObjectList<Object>    foundUidsEx;                        // temporary list of uids of cross street (-2) or parallel road (-1)
		internal TObjectList<Object>    foundPoints;                        // temporary list of points of founded addrec
		/// <summary>
		/// Caption per result: "name &amp; name" or "name number" on the Parse path, formatAddress
		/// or getAddress output on the ParseEx path.
		/// </summary>
		internal TStrings           foundQueries;                           // contains the description of founded addrec
		/// <summary>
		/// Per-result list of "NAME=value;" or "NAME,L=...;NAME,R=...;" pairs built from the
		/// matched shape; it stays empty on the Parse path.
		/// </summary>
		internal TStrings           foundQueriesEx;                         // contains the fields of founded addrec
		/// <summary>
		/// SQL filter ReverseGeocode applies to its layer scan, read from the REVERSE section of
		/// the formulas; empty when the formulas set none.
		/// </summary>
		internal string             reverseRestrictQuery;                   // reverse restrict query expression
		/// <summary>
		/// Backing flag of OSMGeocoding; the public entry points test it first and hand the call to
		/// osmGeocoder while it is set.
		/// </summary>
		internal bool               useOSM;                                 // using OSM geocoding

		/// <summary>
		/// Callback used on point layers: when assigned, the house number is not turned into SQL;
		/// scanLayer passes the requested number and each point's field value to it and keeps the
		/// point only when it returns true.
		/// </summary>
		protected internal DRAROVEL_AddressEvent FOnAddress;

		/// <summary>
		///   <para>
		///     Layer associated with the geocoding.
		///   </para>
		/// </summary>
		internal DRAROVEL_LayerVector   layer;

		/// <summary>
		///   <para>
		///     Temporary layer where geocoding results will be saved (if any).
		///   </para>
		/// </summary>
		internal DRAROVEL_LayerVector   layerGeocoded;

		/// <summary>
		///   <para>
		///     Type of shape where to search. Supported only DRAROVEL_ShapeType.Arc or DRAROVEL_ShapeType.Point.
		///   </para>
		/// </summary>
		internal DRAROVEL_ShapeType     shapeType;

		/// <summary>
		///   <para>
		///     Address matching object used with the geocoding object.
		///   </para>
		/// </summary>
		internal DRAROVEL_AddressMatching addressMatching;
		/// <summary>
		/// Sorted so Find can look up keys made of the upper-cased caption, " UID:" and the arc
		/// uid; a key already present means that arc was already cut into layerGeocoded during this
		/// run.
		/// </summary>
		internal TStringList        addedAddresses;     // list of addrec alread added to a results layer
		/// <summary>
		/// GEOfield entries in first-seen order from the FIELDS section; orderFields sorts each
		/// parsed group into this order before scopes are built.
		/// </summary>
		internal TObjectList<Object>    matchingFields; // matching fields list
		/// <summary>
		/// Layer column names split from the uniqueNameField entry; addCrossingEx treats two arcs
		/// as the same road when every one of these columns is equal on both.
		/// </summary>
		internal TStrings           wordChars;          // wordchars list
		/// <summary>
		/// Template expanded by formatAddress, taken from OUTPUT/StandardAddress or from the
		/// built-in default when that key is missing.
		/// </summary>
		internal string             standardAddress;    // standard address
		/// <summary>
		/// Built in the constructor whatever the mode, and consulted only while useOSM is true.
		/// </summary>
		internal Object             osmGeocoder;

		/// <summary>
		/// The indexer and the get_ accessors read result _idx from the engine or from the matching
		/// found list; _idx must lie between 0 and the result count of the last parse minus one.
		/// </summary>
		protected internal long fget_Uid(Int32 _idx)
		{
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).fgetUid( _idx);
			else
				return ((foundUids[_idx]) as GEOuid).UID_val;
		}
		/// <summary>
		/// Second uid or marker of result _idx, as described for foundUidsEx.
		/// </summary>
		protected internal long fget_UidEx(Int32 _idx)
		{
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).fgetUidEx( _idx);
			else
				return ((foundUidsEx[_idx]) as GEOuid).UID_val;
		}
		/// <summary>
		/// Geocoded point of result _idx, shifted sideways for sided street results.
		/// </summary>
		protected internal DRAROVEL_Point fget_Point(Int32 _idx)
		{
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).fgetPoint( _idx);
			else
				return ((foundPoints[_idx]) as GEOpoint).GEO_val;
		}
		/// <summary>
		/// Caption of result _idx.
		/// </summary>
		protected internal String fget_Query(Int32 _idx)
		{
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).fgetAddress( _idx);
			else
				return foundQueries[_idx];
		}
		/// <summary>
		/// Field list of result _idx; empty for results of the Parse path.
		/// </summary>
		protected internal String fget_QueryEx(Int32 _idx)
		{
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).fgetAddressText( _idx);
			else
				return foundQueriesEx[_idx];
		}
		/// <summary>
		/// Loads formula text given directly, without a language file or any merging: the text is
		/// read as an in-memory ini, FIELDS feeds splitFields, and OUTPUT and REVERSE give
		/// standardAddress and reverseRestrictQuery. An empty value, or a destroyed object whose
		/// matchingFields is null, leaves everything as it was. Any failure inside surfaces as
		/// EGIS_Exception naming "custom definition" as the step.
		/// </summary>
		protected internal void fset_Formulas(String _value)
		{
			if (LorlaRel.RTL.__Global.IsStringEmpty(_value))
				return;
			
			if (matchingFields == null)
				return;

			try
			{
				// Cleared first so fields of earlier formulas cannot survive; splitFields clears
				// again only when the FIELDS section has entries.
				clearFormulas();
				TMemIniFile ini = new TMemIniFile("first");
				TStrings st = new TStringList();
				try
				{
					st.Text = _value;
					// SetStrings loads the text into the in-memory ini so its sections can be read
					// by name.
					ini.SetStrings(st);

					TStrings fld = new TStringList();
					try
					{
						ini.ReadSectionValues("FIELDS", fld); // read "FIELDS" section
						splitFields(fld); // split fields
					}
					finally
					{
						object objTemp_fld = fld;
						LorlaRel.RTL.__Global.FreeObject(ref objTemp_fld);
						fld = (TStrings)objTemp_fld;
					}

					// The ini is written back out, so formulasText holds the ini's own rendering
					// of the sections rather than the raw input value.
					ini.GetStrings(st);
					formulasText = st.Text;                                    // load all formulas to Match routine
					addressMatching.FormulasString = formulasText;

					ini.GetStrings(st);
					formulasText = st.Text;
					// The default template is used when OUTPUT has no StandardAddress key; its
					// token names are the GEOfield names formatAddress looks up.
					standardAddress = ini.ReadString("OUTPUT", "StandardAddress", "<HOUSENUMBER>< ><DIRPREFIX>< ><STREETNAME>< ><STREETTYPE>< ><DIRSUFFIX><,>< ><CITYNAME><,>< ><ZIPCODE><-><ZIP4CODE>");
					reverseRestrictQuery = ini.ReadString("REVERSE", "RestrictQuery", "");
				}
				finally
				{
					object objTemp_st = st;
					LorlaRel.RTL.__Global.FreeObject(ref objTemp_st);
					st = (TStrings)objTemp_st;

					object objTemp_ini = ini;
					LorlaRel.RTL.__Global.FreeObject(ref objTemp_ini);
					ini = (TMemIniFile)objTemp_ini;
				}
			}
			catch (Exception)
			{
				// The inner exception is dropped, so callers see only the read error and the step
				// name.
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), "custom definition", 0);
			}
			addressMatching.FormulasString = formulasText;
		}
		/// <summary>
		/// Called at the start of every Parse and ParseEx and by Clear, so results of separate runs
		/// never mix and the five lists keep matching indexes.
		/// </summary>
		internal void clearFound()                   // clear found addrec
		{
			foundUids.Clear();
			foundUidsEx.Clear();
			foundPoints.Clear();
			foundQueries.Clear();
			foundQueriesEx.Clear();
		}
		internal void clearFormulas()                // clear formulas array
		{
			matchingFields.Clear();
		}
		/// <summary>
		/// Builds matchingFields from "KEY=VALUE" lines of a FIELDS section. A key "NAME,L" or
		/// "NAME,R" sets only that side, a bare NAME both; a value "field,alias" sets column and
		/// alias, a bare value only the column. E.g. "HOUSENUMBER,L=lfrom,lto" gives LeftField
		/// lfrom and LeftAlias lto, while "STREETNAME=name" puts name on both sides with empty
		/// aliases. Lines sharing a NAME merge into one GEOfield, and the uniqueNameField line goes
		/// to readWordChars instead. An empty list returns before clearing, keeping the old fields.
		/// </summary>
		internal void splitFields(TStrings fields)      // split fields to master_lower_field, master_upper_field, cross_lower_field, cross_upper_field
		{
			FieldsState state=new FieldsState() { geocoding=this};

			if (fields.Count == 0)
				return;

			clearFormulas();

			for (int i = 0, stop_=fields.Count - 1; i <= stop_; i++)
			{
				String key = fields.get_Names(i);
				String value = fields.get_Values(key);

				if (key == uniqueNameField)
					readWordChars(ref state, value);
				else
				{
					int left = 0, right = 0;

					// Pos yields -1 when the comma is absent; only the letter right after the
					// first comma is looked at, and anything but L or R counts as both sides.
					state.pos = LorlaRel.RTL.__Global.Pos(new String(',', 1), key);
					String name;
					if (state.pos > -1)
					{
						name = LorlaRel.RTL.__Global.Copy(key, 0, state.pos - 0);
						if (key[state.pos + 1] == 'L')
							left = 1;
						else
							if (key[state.pos + 1] == 'R')
							right = 1;
					}
					else
						name = key;

					String tname = "";
					String malias = "";
					state.pos = LorlaRel.RTL.__Global.Pos(new String(',', 1), value);
					if (state.pos > -1)
					{
						tname = LorlaRel.RTL.__Global.Copy(value, 0, state.pos - 0);
						// Everything after the first comma becomes the alias, further commas
						// included.
						malias = LorlaRel.RTL.__Global.Copy(value, state.pos + 1, LorlaRel.RTL.__Global.StringLast(value) - state.pos);
					}

					// Linear search by name; running off the end means a new field, appended so
					// its first appearance fixes its place in the order.
					int j = 0;
					GEOfield field = null;
					for (; j < matchingFields.Count; j++)
					{
						field = (GEOfield)(matchingFields[j]);
						if (((GEOfield)(matchingFields[j])).Name == name)
							break;
					}
					if (j == matchingFields.Count)
					{
						field = new GEOfield();
						matchingFields.Add(field);
						field.Name = name;
					}

					// Without a comma the whole value is the column name and the alias of that
					// side is cleared.
					if (LorlaRel.RTL.__Global.IsStringEmpty(tname))
					{
						if (left == 1)
						{
							field.LeftField = value;
							field.LeftAlias = "";
						}
						else
							if (right == 1)
						{
							field.RightField = value;
							field.RightAlias = "";
						}
						else
						{
							field.LeftField = value;
							field.LeftAlias = "";
							field.RightField = value;
							field.RightAlias = "";
						}
					}
					else
						if (left == 1)
					{
						field.LeftField = tname;
						field.LeftAlias = malias;
					}
					else
						if (right == 1)
					{
						field.RightField = tname;
						field.RightAlias = malias;
					}
					else
					{
						field.LeftField = tname;
						field.LeftAlias = malias;
						field.RightField = tname;
						field.RightAlias = malias;
					}
				}
			}
		}
		/// <summary>
		/// Returns a pattern for Format, not a finished expression: "(%s LIKE '%s')" for string
		/// columns and "(%s = %s)" for other types and for columns the layer lacks. E.g. string
		/// column name with value Main gives "(name LIKE 'Main')", numeric column zip with 123
		/// gives "(zip = 123)". Every caller in this class runs the value through quoteValue before
		/// filling either pattern.
		/// </summary>
		internal String makeSqlExpression(String fieldName)              // make sql expression
		{
			int index = layer.FindField(fieldName);
			bool isString = index >= 0 ? layer.FieldInfo(index).FieldType == DRAROVEL_FieldType.String : false;
			String res;
			
			if (isString)
				res = "(%s LIKE '%s')";
			else
				res = "(%s = %s)";
			
			return res;
		}
		/// <summary>
		/// Moves each group's name=value lines into matchingFields order, with lines whose names
		/// are unknown ending up after the known ones. E.g. with fields [STREETNAME, HOUSENUMBER]
		/// the group ["HOUSENUMBER=12","STREETNAME=MAIN"] becomes
		/// ["STREETNAME=MAIN","HOUSENUMBER=12"]. The scope builders read lines in this order, so
		/// SQL conditions come out in definition order however the parser listed them, and equal
		/// groups give equal scope text.
		/// </summary>
		internal void orderFields(TObjectList<Object> addresses)   // set proper order of fields
		{
			for (int i = 0, stop_=addresses.Count - 1; i <= stop_; i++)
			{
				TStrings values = (TStrings)(addresses[i]);
				int position = 0;

				for (int j = 0, stop__=matchingFields.Count - 1; j <= stop__; j++)
				{
					String name = ((GEOfield)(matchingFields[j])).Name;
					int index = values.IndexOfName(name);
					if (index >= 0)
					{
						if (index != position)
						{
							String line = values[index];
							values.Delete(index);
							values.Insert(position, line);
						}
						position = position + 1;
						// Once every line of the group has been placed, the remaining fields
						// cannot match anything.
						if (position == values.Count)
							break;
					}
				}
			}
		}
		/// <summary>
		/// Trims leading and trailing spaces and collapses inner runs to one. Stage 0 skips leading
		/// blanks, stage 1 copies a word, and stage 2 holds a pending blank that is written only
		/// when another non-blank follows, which is how trailing blanks vanish. Only ' ' counts, so
		/// tabs and no-break spaces pass through. E.g. "  12  Main St " gives "12 Main St".
		/// </summary>
		internal String removeWhiteChars(String text)              // remove unnecessary white chars
		{
			String res="";
			int stage = 0;
			for (int i = 0, stop_=LorlaRel.RTL.__Global.StringLast(text); i <= stop_; i++)
				switch (stage)
				{
					case 0:
						if (text[i] != ' ')
						{
							res += new String(text[i], 1);
							stage = 1;
						}

						break;
					case 1:
						if (text[i] == ' ')
							stage = 2;
						else
							res += new String(text[i], 1);

						break;
					case 2:
						if (text[i] != ' ')
						{
							res = res + " " + new String(text[i], 1);
							stage = 1;
						}

						break;
				} // switch

			return res;
		}
		/// <summary>
		/// Splits at '&amp;' for the Parse path: text before the first '&amp;' goes to first, the
		/// rest to second, and every '&amp;' is dropped. Both parts get no-break spaces turned into
		/// spaces, blank runs collapsed and then splitAddress, which keeps just the street part;
		/// any number is discarded. E.g. "Main St &amp; Oak Ave" gives "Main St" and "Oak Ave".
		/// Returns whether an '&amp;' was seen, which is what makes Parse choose crossing matching.
		/// </summary>
		internal bool splitByDelimiter(String address,
						  ref String first,
						  ref String second) // split address by filed delimiter
		{
			bool delimited = false;
			String firstPart = "";
			String secondPart = "";			
			delimited = false;
			for (int i = 0, stop_=LorlaRel.RTL.__Global.StringLast(address); i <= stop_; i++)
				if (address[i] == '&')
					delimited = true;
				else
					if (!delimited)
					firstPart += new String(address[i], 1);
				else
					secondPart += new String(address[i], 1);

			{
				System.Text.StringBuilder _sb_=null ;
				try
				{
					// Char 160 is the no-break space; replacing it before removeWhiteChars runs
					// lets such blanks be collapsed like ordinary ones.
					_sb_=new System.Text.StringBuilder(firstPart);
					for (int i = 0, stop_=_sb_.Length - 1; i <= stop_; i++)
						if (_sb_[i] == (char)160)
							_sb_[i] = ' ';
					firstPart=_sb_.ToString();
				}
				finally
				{
					Object _o_ = _sb_; 
					LorlaRel.RTL.__Global.FreeObject(ref _o_);
					_sb_=(System.Text.StringBuilder)_o_;
				}
			}

			{
				System.Text.StringBuilder _sb_=null ;
				try
				{
					_sb_=new System.Text.StringBuilder(secondPart);
					for (int i = 0, stop_=_sb_.Length - 1; i <= stop_; i++)
						if (_sb_[i] == (char)160)
							_sb_[i] = ' ';
					secondPart=_sb_.ToString();
				}
				finally
				{
					Object _o_ = _sb_; 
					LorlaRel.RTL.__Global.FreeObject(ref _o_);
					_sb_=(System.Text.StringBuilder)_o_;
				}
			}

			// One number variable serves both calls and is thrown away; crossings are matched by
			// street name only.
			int number = 0;
			splitAddress(removeWhiteChars(firstPart),                     // extract address ranges
				 ref first,
				 ref number);
			splitAddress(removeWhiteChars(secondPart),
				 ref second,
				 ref number);
			return delimited;
		}
		/// <summary>
		/// Splits "street [number]" with a four-stage scan: leading digits and the first word go to
		/// the street; after the first space, non-digits keep extending the street until a digit
		/// starts the number, and the first non-digit after that number ends the scan. E.g. "Main
		/// St 100 A" gives street "Main St" and 100, while "100 Main" gives street "100 Main" and
		/// no number, as a leading number stays with the street. A missing number, or digits
		/// StrToInt rejects, leave int.MaxValue, which matchStreet reads as no number.
		/// </summary>
		internal bool splitAddress(String address,
						ref String street,
						ref int number) // split address
		{
			String streetPart = "";
			String numberPart = "";
			int stage = 0;
			bool finished = false;
			for (int i = 0, stop_=LorlaRel.RTL.__Global.StringLast(address); i <= stop_ && !finished; i++)
			{
				char ch = address[i];
				switch (stage)
				{
					case 0:
						if ((ch >= '0' && ch <= '9'))
							streetPart += new String(ch, 1);
						else
						{
							streetPart += new String(ch, 1);
							stage = 1;
						}

						break;
					case 1:
						if (ch == ' ')
						{
							streetPart += new String(ch, 1);
							stage = 2;
						}
						else
							streetPart += new String(ch, 1);

						break;
					case 2:
						if ((ch >= '0' && ch <= '9'))
						{
							numberPart += new String(ch, 1);
							stage = 3;
						}
						else
							streetPart += new String(ch, 1);

						break;
					case 3:
						if ((ch >= '0' && ch <= '9'))
							numberPart += new String(ch, 1);
						else
							finished = true;

						break;
				} // switch
			}

			street = removeWhiteChars(streetPart);

			{
				System.Text.StringBuilder _sb_=null ;
				try
				{
					_sb_=new System.Text.StringBuilder(street);
					for (int i = 0, stop_=_sb_.Length - 1; i <= stop_; i++)
						if (_sb_[i] == (char)160)
							_sb_[i] = ' ';
					street=_sb_.ToString();
				}
				finally
				{
					Object _o_ = _sb_; 
					LorlaRel.RTL.__Global.FreeObject(ref _o_);
					_sb_=(System.Text.StringBuilder)_o_;
				}
			}

			// int.MaxValue rather than 0 marks a missing number, since 0 can be a range bound
			// stored on an arc.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(numberPart))
				try
				{
					number = LorlaRel.RTL.__Global.StrToInt(numberPart);
				}
				catch (Exception)
				{
					number = int.MaxValue;
					numberPart = "";
				}
			else
				number = int.MaxValue;

			return true;
		}
		/// <summary>
		/// Finds where arcs of two streets meet. Phase one indexes both end vertices of every arc
		/// whose roadNameField matches the first street in a GEOcross; phase two looks up both ends
		/// of each arc matching the second street and calls addCrossing for each indexed arc
		/// sharing that node. A leading '+' asks for an exact name: "+Main" gives "name like
		/// 'Main'", "Main" gives "name like 'Main%'". Returns foundQueries.Count, stopping at 256
		/// results, or at the first one when firstMatch is set.
		/// </summary>
		internal int matchCrossing(String firstStreet,
					   String secondStreet,
					   bool firstMatch)           // forward intersections matching
		{
			int res = 0;
			GEOcross lst = new GEOcross();
			try
			{
				{
					DRAROVEL_ShapeArc shp;
					String mask;
					DRAROVEL_Point ptg;

					// first phase
					// process first street shapes
					if (LorlaRel.RTL.__Global.Pos(new String('+', 1), firstStreet) == 0)   // exact search
						mask = LorlaRel.RTL.__Global.Format("%s like '%s'", new Object[]{roadNameField, quoteValue(LorlaRel.RTL.__Global.Copy(firstStreet, 1, 1024))});
					else
						mask = LorlaRel.RTL.__Global.Format("%s like '%s%%'", new Object[]{roadNameField, quoteValue(firstStreet)});

					// In the mask, Pos returning 0 means '+' is the first character; Copy from
					// index 1 drops it and keeps at most 1024 characters, and '%%' in the pattern
					// becomes a literal '%' wildcard.
					var firstShapes = layer.Loop(__Global.GisWholeWorld(), mask);
					if (firstShapes != null)
					{
						foreach (var ms in firstShapes)
						{
							if (!(ms is DRAROVEL_ShapeArc))
								continue;

							shp = (DRAROVEL_ShapeArc)ms;
							if ((int)shp.TagInternal != 0) // skip fake shapes
								continue;

							// Only the first vertex of the first part and the last vertex of the
							// last part are indexed, so only streets meeting at arc ends can be
							// found.
							ptg = shp.GetPoint(0, 0);
							lst.AddNode(ptg,
									shp.Uid);
							ptg = shp.GetPoint(shp.GetNumParts() - 1,
											   shp.GetPartSize(shp.GetNumParts() - 1) - 1);
							lst.AddNode(ptg,
									shp.Uid);
						}
					}

					// With no first-street arcs there is nothing to meet, so the second scan is
					// skipped.
					if (lst.Count == 0)
						return foundQueries.Count;

					if (LorlaRel.RTL.__Global.Pos(new String('+', 1), secondStreet) == 0)        // exact search
						mask = LorlaRel.RTL.__Global.Format("%s like '%s'", new Object[]{roadNameField, quoteValue(LorlaRel.RTL.__Global.Copy(secondStreet, 1, 1024))});
					else
						mask = LorlaRel.RTL.__Global.Format("%s like '%s%%'", new Object[]{roadNameField, quoteValue(secondStreet)});

					var secondShapes = layer.Loop(__Global.GisWholeWorld(), mask);
					if (secondShapes != null)
					{
						foreach (var ms in secondShapes)
						{
							if (ms is DRAROVEL_ShapeArc)   // only arcs
							{
								shp = (DRAROVEL_ShapeArc)ms;

								TStrings nodeList = new TStringList();
								try
								{
									ptg = shp.GetPoint(0,
													   0);
									nodeList.Clear();
									// FindNodes refills nodeList with strings that are parsed as
									// uids of indexed first-street arcs ending at ptg.
									lst.FindNodes(ptg, ref nodeList);
									for (int i = 0, stop_=nodeList.Count - 1; i <= stop_; i++)
									{
										addCrossing(LorlaRel.RTL.__Global.StrToInt(nodeList[i]),
											shp.Uid,
											ptg);
										// 256 is the result cap shared by all the matchers in this
										// class.
										if (foundQueries.Count >= 256)
											return foundQueries.Count;
										if (firstMatch) // if first match is enabled
											return foundQueries.Count;
									}

									ptg = shp.GetPoint(shp.GetNumParts() - 1,
													   shp.GetPartSize(shp.GetNumParts() - 1) - 1);
									nodeList.Clear();
									lst.FindNodes(ptg, ref nodeList);
									for (int i = 0, stop_=nodeList.Count - 1; i <= stop_; i++)
									{
										addCrossing(LorlaRel.RTL.__Global.StrToInt(nodeList[i]),
											shp.Uid,
											ptg);
										if (foundQueries.Count >= 256)
											return foundQueries.Count;
										if (firstMatch) // if first match is enabled
											return foundQueries.Count;
									} // for i
								}
								finally
								{
									object omda = nodeList;
									LorlaRel.RTL.__Global.FreeObject(ref omda);
									nodeList = (TStrings)omda;
								} // finally
							}
						}
					}
				}
			}
			finally
			{
				object o1da = lst;
				LorlaRel.RTL.__Global.FreeObject(ref o1da);
				lst = (GEOcross)o1da;

				// Set in the finally block, so the count is returned even when a cap or firstMatch
				// ends the scan early.
				res = foundQueries.Count;
			}
			return res;
		}
		/// <summary>
		/// Places "street number" on arcs. With a number, SQL keeps arcs of that name where any of
		/// the four ranges contains it; each arc is then tested per side with a parity rule, and
		/// the fraction (number-from)/(to-from) becomes the position, e.g. from 100, to 198 and
		/// number 150 give 50/98, about 0.51. Without a number every arc of that name is added at
		/// its middle with no side. Returns e.res, the count of results added by this call.
		/// </summary>
		internal int matchStreet(String street,
					   int number,
					   bool firstMatch,
					   bool addToLayer)           // forward street matching
		{
			int leftFrom;
			int leftTo;
			int rightFrom;
			int rightTo;
			bool leftMatch;
			bool rightMatch;
			bool parity;
			long bestUID = -1;
			// bestpos -1 means no fallback position yet, which keeps an empty scan from adding
			// anything afterwards.
			SegmentState e = new SegmentState() { geocoding = this};
			e._number = number;
			e._addToLayer = addToLayer;
			e.res = 0;
			e.bestshp = null;
			e.bestpos = -1;
			e.bestside = 0;
			e.found = false;
			e.shp = null;

			String mask;
			String streetValue;
			// first phase
			// process addresses from both sides of roads
			if (e._number != int.MaxValue) // when number is known
			{
				// prepare sql
				if (LorlaRel.RTL.__Global.Pos(new String('+', 1), street) == 0)  // exact search
				{
					mask = "(" + roadNameField + " like '%s') and ";
					streetValue = quoteValue(LorlaRel.RTL.__Global.Copy(street, 1, 1024));
				}
				else
				{
					mask = "(" + roadNameField + " like '%s%%') and ";
					streetValue = quoteValue(street);
				}

				// Each range appears twice with its bounds swapped so descending ranges such as
				// 198..100 match as well; all eight %d slots are filled with the same number.
				mask += "( ( (" + lFromField + " <= %d) and (" + lToField + " >= %d ) ) or " +
						"  ( (" + lToField + " <= %d) and (" + lFromField + " >= %d ) ) or " +
						"  ( (" + rFromField + " <= %d) and (" + rToField + " >= %d ) ) or " +
						"  ( (" + rToField + " <= %d) and (" + rFromField + " >= %d ) ) " + ")";

				mask = LorlaRel.RTL.__Global.Format(mask,
									   new Object[] { streetValue,
													e._number, e._number, e._number, e._number,
													e._number, e._number, e._number, e._number });

				// scan the layer
				e.res = 0;

				var shapes = layer.Loop(__Global.GisWholeWorld(), mask);
				if (shapes != null)
				{
					foreach (var ms in shapes)
					{
						if (!(ms is DRAROVEL_ShapeArc))   // only arcs
							continue;

						e.shp = (DRAROVEL_ShapeArc)ms;

						// Zero-length arcs are skipped, as no position can be taken along them.
						if (!(e.shp.Length() > 0))
							continue; // empty shape

						try
						{
							// A range value that does not parse as an integer counts as 0, which
							// as an even bound makes odd numbers fail the parity test.
							leftFrom = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(e.shp.GetField(lFromField)));
						}
						catch (Exception)
						{
							leftFrom = 0;
						}

						try
						{
							leftTo = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(e.shp.GetField(lToField)));
						}
						catch (Exception)
						{
							leftTo = 0;
						}

						try
						{
							rightFrom = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(e.shp.GetField(rFromField)));
						}
						catch (Exception)
						{
							rightFrom = 0;
						}

						try
						{
							rightTo = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(e.shp.GetField(rToField)));
						}
						catch (Exception)
						{
							rightTo = 0;
						}

						// addSegment reads bestshp, so it is set before the side tests.
						e.bestshp = e.shp;
						bestUID = e.shp.Uid;
						// process range for left side of road
						leftMatch = (leftFrom <= e._number) && (e._number <= leftTo) || (leftTo <= e._number) && (e._number <= leftFrom);
						// The parity test holds only when from, number and to are all even or all
						// odd: from 1, to 99 accepts 43, giving (1-1)==(1-1), but rejects 42,
						// giving 1 against -1, and a mixed range such as 1..100 rejects every
						// number. Equal from and to put the point at the middle, 0.5.
						parity = (((leftFrom & 1) - (e._number & 1) == (e._number & 1) - (leftTo & 1)));
						if (leftMatch && parity)
						{
							// side for left road side
							e.bestside = -1; // left road side

							// position on line
							if (leftTo != leftFrom) // incline with be not used
								e.bestpos = (1.0 * (e._number - leftFrom) / (leftTo - leftFrom));
							else
								e.bestpos = 0.5;

							addSegment(ref e);       // add addrec to array
							if (e.res >= 256)
								return e.res;
							if (firstMatch) // if first match is enabled
								return e.res;
						}

						// process range for right side of road
						rightMatch = (rightFrom <= e._number) && (e._number <= rightTo) || (rightTo <= e._number) && (e._number <= rightFrom);
						parity = (((rightFrom & 1) - (e._number & 1) == (e._number & 1) - (rightTo & 1)));
						if (rightMatch && parity)
						{
							// side for right road side
							e.bestside = 1; // right road side

							// position on line
							if (rightTo != rightFrom) // incline with be not used
								e.bestpos = (1.0 * (e._number - rightFrom) / (rightTo - rightFrom));
							else
								e.bestpos = 0.5;

							addSegment(ref e);       // add addrec to array
							if (firstMatch) // if first match is enabled
								return e.res;
						}

						// put geocoded address to address line parts correlated to given number
						if (leftMatch)
						{
							// This position is recomputed for every arc, so after the loop it
							// describes the last arc scanned; it is used only when no arc passed
							// the parity test, taking the right side whenever the left range does
							// not contain the number.
							e.bestside = -1; // left road side
							if (leftTo != leftFrom) // incline with be not used
								e.bestpos = (1.0 * (e._number - leftFrom) / (leftTo - leftFrom));
							else
								e.bestpos = 0.5;
						}
						else
						{
							e.bestside = 1; // right road side
							if (rightTo != rightFrom) // incline with be not used
								e.bestpos = (1.0 * (e._number - rightFrom) / (rightTo - rightFrom));
							else
								e.bestpos = 0.5;
						}
					} // for
				}

				// Fallback: with no parity match, the last scanned arc is fetched again by uid and
				// added once, provided its fraction is not negative.
				if (!e.found && (e.bestpos >= 0))
				{
					e.bestshp = layer.GetShape(bestUID);
					addSegment(ref e);       // add addrec to array
					if (e.res >= 256)
						return e.res;
					if (firstMatch) // if first match is enabled
						return e.res;
				}
			}

			// second phase
			// process all roads from the layer if address number is not given
			if (e._number == int.MaxValue) // when number is not given
			{
				// prepare sql
				if (LorlaRel.RTL.__Global.Pos(new String('+', 1), street) == 0)  // exact search
				{
					mask = "(" + roadNameField + " like '%s') ";
					streetValue = quoteValue(LorlaRel.RTL.__Global.Copy(street, 1, 1024));
				}
				else
				{
					mask = "(" + roadNameField + " like '%s%%') ";
					streetValue = quoteValue(street);
				}

				mask = LorlaRel.RTL.__Global.Format(mask,
									   new Object[] { streetValue });

				// scan the layer
				var shapes = layer.Loop(__Global.GisWholeWorld(), mask);
				if (shapes != null)
				{
					foreach (var ms in shapes)
					{
						{
							if (!(ms is DRAROVEL_ShapeArc))   // only arcs
								continue;
							e.shp = (DRAROVEL_ShapeArc)ms;
						}

						if (!(e.shp.Length() > 0))
							continue; // empty shape

						e.bestshp = e.shp;
						// No range is known, so the point goes to the arc's middle with no
						// sideways offset and the result is marked -2.
						e.bestpos = 0.5;
						e.bestside = 0;

						addSegment(ref e);       // add addrec to array
						if (e.res >= 256)
							return e.res;
						if (firstMatch) // if first match is enabled
							return e.res;
					} // for I
				}
			}
			return e.res;
		}
		/// <summary>
		/// Formats with side 0 and number 0, so no house number is printed and side-dependent
		/// fields resolve to RightField.
		/// </summary>
		internal String getAddress(long uid)                // proper value of name from be layerVector based on UID
		{
			String res = formatAddress(uid,
								0,
								0);
			return res;
		}
		/// <summary>
		/// Expands standardAddress for one shape. A &lt;TOKEN&gt; inserts that field's value,
		/// &lt;,&gt; adds a comma only after text not already ending in one, and &lt; &gt; and
		/// &lt;-&gt; only mark a separator written before the next non-empty value, so missing
		/// fields leave no stray blanks; '\' emits the next character literally. E.g.
		/// "&lt;HOUSENUMBER&gt;&lt; &gt;&lt;STREETNAME&gt;&lt;,&gt;&lt; &gt;&lt;CITYNAME&gt;" with
		/// number 12, street Main and an empty city gives "12 Main,". HOUSENUMBER on an arc prints
		/// the number argument, 0 meaning none.
		/// </summary>
		internal String formatAddress(long uid,
						  int side,
						  int number)     // proper value of name from be layerVector based on UID
		{
			StreetState s=new StreetState() { geocoding = this, _uid = uid, _bestside = side};

			string token;
			String res = "";
			bool space = false;
			bool dash = false;
			
			for (int i = 0, stop_=LorlaRel.RTL.__Global.StringLast(standardAddress); i <= stop_; i++)
				switch (standardAddress[i])
				{
					case '<':
						i = i + 1;
						token = "";
						// Reads up to the closing '>', which the outer loop then steps past;
						// without one the rest of the template becomes the token.
						for (; i <= stop_; i++)
						{
							if (standardAddress[i] == '>')
								break;

							token += new String(standardAddress[i], 1);
						}
						if (token == new String(',', 1))
						{
							if (!LorlaRel.RTL.__Global.IsStringEmpty(res) && res[LorlaRel.RTL.__Global.StringLast(res)] != ',')
								res += token;

							space = false;
							dash = false;
						}
						else
							if (token == new String(' ', 1))
						{
							// A separator before any text is dropped because res is still empty.
							if (!LorlaRel.RTL.__Global.IsStringEmpty(res))
								space = true;
							else
								space = false;

							dash = false;
						}
						else
							if (token == new String('-', 1))
						{
							if (!LorlaRel.RTL.__Global.IsStringEmpty(res))
								dash = true;
							else
								dash = false;
						}
						else
							if (token == "HOUSENUMBER" && ((layer.GetShape( s._uid) as DRAROVEL_ShapeArc) != null))
						{
							// On point shapes this branch is not taken, and HOUSENUMBER is read
							// from the layer like any other field.
							String value;
							if (number == 0)
								value = "";
							else
								value = LorlaRel.RTL.__Global.IntToStr(number);

							if (!LorlaRel.RTL.__Global.IsStringEmpty(value))
							{
								if (space)
									res += " ";

								if (dash)
									res += "-";

								res += value;
							}

							space = false;
							dash = false;
						}
						else
						{
							// fieldForSide maps the token to a column for the chosen side; a token
							// missing from matchingFields maps to "".
							String value = LorlaRel.RTL.__Global.VarToString(layer.GetField(s._uid,fieldForSide( ref s, token)));
							if (!LorlaRel.RTL.__Global.IsStringEmpty(value))
							{
								if (space)
									res += " ";

								if (dash)
									res += "-";

								res += value;
							}

							space = false;
							dash = false;
						}

						break;
					// The pending blank is written before the escaped character, but a pending
					// dash is dropped.
					case '\\':
						i = i + 1;
						if (i <= stop_)
						{
							if (space)
								res += " ";

							res += new String(standardAddress[i], 1);
							space = false;
							dash = false;
						}

						break;
					// Literal characters flush a pending blank and drop a pending dash.
					default:
						if (space)
							res += " ";

						res += new String(standardAddress[i], 1);
						space = false;
						dash = false;
						break;
				} // switch

			return res;
		}
		/// <summary>
		/// Same '&amp;' split as splitByDelimiter, but the parts are left raw for addressMatching,
		/// which does its own parsing. Returns whether an '&amp;' was seen; text after the first
		/// '&amp;' goes to second with later '&amp;' characters dropped.
		/// </summary>
		internal bool splitIntersection(String address,
						  ref String first,
						  ref String second) // split address by filed delimiter
		{
			bool delimited = false;
			String firstPart = "";
			String secondPart = "";
			
			delimited = false;
			for (int i = 0, stop_=LorlaRel.RTL.__Global.StringLast(address); i <= stop_; i++)
				if (address[i] == '&')
					delimited = true;
				else
					if (!delimited)
					firstPart += new String(address[i], 1);
				else
					secondPart += new String(address[i], 1);

			first = firstPart;
			second = secondPart;
			return delimited;
		}
		/// <summary>
		/// Keeps only groups with a non-empty value under streetNameField; without that name
		/// configured both lists are emptied. The second list is filtered only when the first kept
		/// something, so callers check both counts, as Match and ParseEx do.
		/// </summary>
		internal void restrictGroups(
						ref TObjectList<Object> first,
						ref TObjectList<Object> second) // remove unnecessary groups of fields if restriction exists
		{
			if (LorlaRel.RTL.__Global.IsStringEmpty(streetNameField))
			{
				first.Clear();
				second.Clear();
				return;
			}

			int i = 0;
			while (i < first.Count)
			{
				TStrings al = (TStrings)(first[i]);
				if (LorlaRel.RTL.__Global.IsStringEmpty(al.get_Values(streetNameField)))
					first.Delete(i);
				else
					i++;
			}

			if (first.Count > 0)
			{
				i = 0;
				while (i < second.Count)
				{
					TStrings al = (TStrings)(second[i]);
					if (LorlaRel.RTL.__Global.IsStringEmpty(al.get_Values(streetNameField)))
						second.Delete(i);
					else
						i++;
				}
			}
		}
		/// <summary>
		/// Matches crossings from parsed groups. Each group of the first list is turned into a left
		/// and a right SQL scope from its fields' LeftField and RightField columns, and collectEnds
		/// indexes end vertices of arcs in those scopes; each group of the second list goes through
		/// findCrossings, which pairs its arcs with indexed arcs sharing an end. Returns
		/// foundQueries.Count, stopping at 256 results or at the first result with firstMatch.
		/// </summary>
		internal int matchCrossingEx(TObjectList<Object> first,
					   TObjectList<Object> second,
					   bool firstMatch,
					   bool extendedScope)  // extended intersections matching
		{
			int res = 0;
			if (first.Count == 0 || second.Count == 0)
				return res;

			// set proper order of fields
			orderFields(first);
			// Both lists are reordered in place, including lists passed in by a caller of ParseEx.
			orderFields(second);

			// The flags are copied into the shared state so appendCrossingExpression and
			// findCrossings can read them.
			CrossingState m = new CrossingState() { geocoding = this,_extendedScope = extendedScope,_firstMatch = firstMatch};
			m.lst = new GEOcross();
			m.crossings = new GEOmatches();
			try
			{
				for (int i = 0, stop_=first.Count - 1; i <= stop_; i++)
				{
					TStrings als = (TStrings)(first[i]);

					String fName = "";
					int fNNullRest = 0;
					String sName = "";
					int sNNullRest = 0;

					m.fld = null;

					// Lines whose name is not in matchingFields are skipped here, whereas
					// matchStreetEx drops the whole group.
					for (int j = 0, stop__=als.Count - 1; j <= stop__; j++)
					{
						m.fld = null;
						for (int k = 0, stop___=matchingFields.Count - 1; k <= stop___; k++)
						{
							if (((GEOfield)(matchingFields[k])).Name == als.get_Names(j))
							{
								m.fld = (GEOfield)(matchingFields[k]);
								break;
							}
						}

						if (m.fld == null)
							continue;

						m.value = als.get_Values(m.fld.Name);   // field value

						// A side stays usable only while every known field has a column for it:
						// the first field without one sets the flag, stops further additions and
						// keeps that side from being searched at all. E.g. STREETNAME on both
						// sides and CITYNAME only on the right leave the left side unsearched and
						// give the right scope both name conditions.
						if (fNNullRest == 0 && !LorlaRel.RTL.__Global.IsStringEmpty(m.fld.LeftField))  // create end expression for matching
							appendCrossingExpression(ref m,
								ref fName,
								m.fld.LeftField);
						else
							fNNullRest = 1;                              // expression already set
						if (sNNullRest == 0 && !LorlaRel.RTL.__Global.IsStringEmpty(m.fld.RightField))
							appendCrossingExpression(ref m,
								ref sName,
								m.fld.RightField);
						else
							sNNullRest = 1;
					}

					if (fNNullRest == 0)
					{
						collectEnds(ref m,
							fName);       // global scope search for first matching creteria
						// Identical scope text would index the same arcs a second time, so the
						// right scan is skipped.
						if (fName == sName)
							sNNullRest = 1;
					}

					if (sNNullRest == 0)
						collectEnds(ref m,
							sName);       // global scope search for first matching creteria
				}

				// No indexed end vertex means no crossing can exist, so the second list is not
				// scanned.
				if (m.lst.Count == 0)
					return foundQueries.Count;

				for (int i = 0, stop_=second.Count - 1; i <= stop_; i++)
				{
					TStrings als = (TStrings)(second[i]);

					String fName = "";
					int fNNullRest = 0;
					String sName = "";
					int sNNullRest = 0;

					m.fld = null;

					for (int j = 0, stop__=als.Count - 1; j <= stop__; j++)
					{
						for (int k = 0, stop___=matchingFields.Count - 1; k <= stop___; k++)
							if (((GEOfield)(matchingFields[k])).Name == als.get_Names(j))
							{
								m.fld = (GEOfield)(matchingFields[k]);
								break;
							}

						if (m.fld == null)
							continue;

						m.value = als.get_Values(m.fld.Name);   // field value

						if (fNNullRest == 0 && !LorlaRel.RTL.__Global.IsStringEmpty(m.fld.LeftField))  // create end expression for matching
							appendCrossingExpression(ref m,
								ref fName,
								m.fld.LeftField);
						else
							fNNullRest = 1;                              // expression already set
						if (sNNullRest == 0 && !LorlaRel.RTL.__Global.IsStringEmpty(m.fld.RightField))
							appendCrossingExpression(ref m,
								ref sName,
								m.fld.RightField);
						else
							sNNullRest = 1;
					}

					if (fNNullRest == 0)
					{
						findCrossings(ref m,
							fName);       // global scope search for first matching creteria

						// Same 256-result cap as in the other matchers.
						if (foundQueries.Count >= 256) // if found addrec counter is too big
							return foundQueries.Count;

						// With firstMatch the run ends once any crossing has been recorded.
						if (m._firstMatch && foundQueries.Count > 0) // if first match is enabled
							return foundQueries.Count;
						if (fName == sName)
							sNNullRest = 1;
					}

					if (sNNullRest == 0)
					{
						findCrossings(ref m,
							sName);       // global scope search for first matching creteria

						if (foundQueries.Count >= 256) // if found addrec counter is too big
							return foundQueries.Count;

						if (m._firstMatch && foundQueries.Count > 0) // if first match is enabled
							return foundQueries.Count;
					}
				}
			}
			finally
			{
				// Both helper structures are freed here even when the loops return early.
				object omdb = m.crossings;
				LorlaRel.RTL.__Global.FreeObject(ref omdb);
				m.crossings = (GEOmatches)omdb;

				object o1dc = m.lst;
				LorlaRel.RTL.__Global.FreeObject(ref o1dc);
				m.lst = (GEOcross)o1dc;

				res = foundQueries.Count;
			}
			return res;
		}
		/// <summary>
		/// Matches street or point addresses from parsed groups. For each group the fields build a
		/// left and a right SQL scope; on arc layers the house number is kept out of the SQL and
		/// stored in the state for scanLayer's range test. scanLayer runs the left scope, then the
		/// right unless both are the same text. Results add up over groups in s.res, which is
		/// returned; 256 results, or any result with firstMatch, end the run.
		/// </summary>
		internal int matchStreetEx(TObjectList<Object> addresses,
					   bool firstMatch,
					   bool extendedScope,
					   bool addToLayer)  // extended street matching
		{
			// set proper order of fields
			orderFields(addresses);

			MatchState s = new MatchState() { geocoding = this, _addToLayer = addToLayer,_extendedScope = extendedScope,_firstMatch = firstMatch};
			s.res = 0;
			s.number = 0;
			s.bestshp = null;
			s.bestpos = -1;
			s.bestside = 0;
			s.found = false;
			s.shp = null;

			for (int i = 0, stop_=addresses.Count - 1; i <= stop_; i++)
			{
				TStrings als = (TStrings)(addresses[i]);

				int leftNNullRest = 0;       // left expression already set flag
				s.lscope = "";               // left scope sql
				int rightNNullRest = 0;
				s.rscope = "";               // right scope sql
				s.fld = null;                // current field definition
				// addrange and doOnAddress are reset per group, while number keeps the value of
				// earlier groups.
				s.addrange = 0;              // range matchecd
				s.doOnAddress = 0;

				// Receives the column the address callback is compared with, set by
				// appendExpression on point layers.
				String nlscope = "";        // house number field for address event
				String nrscope = "";

				for (int j = 0, stop__=als.Count - 1; j <= stop__; j++)
				{
					s.fld = null;
					for (int k = 0, stop___=matchingFields.Count - 1; k <= stop___; k++)
						if (((GEOfield)(matchingFields[k])).Name == als.get_Names(j))
						{
							s.fld = (GEOfield)(matchingFields[k]);
							break;
						}

					// An unknown name leaves fld null, which makes the check after this loop skip
					// the whole group.
					if (s.fld == null)
						break;

					s.value = als.get_Values(s.fld.Name);

					// As in matchCrossingEx, a field without a left column disables the left scan
					// for the group.
					if (leftNNullRest == 0 && !LorlaRel.RTL.__Global.IsStringEmpty(s.fld.LeftField)) // create end expression for matching
						appendExpression(ref s,
							ref s.lscope,
							ref nlscope,
							s.fld.LeftField);
					else
						leftNNullRest = 1;                                   // expression already set
					if (rightNNullRest == 0 && !LorlaRel.RTL.__Global.IsStringEmpty(s.fld.RightField))
						appendExpression(ref s,
							ref s.rscope,
							ref nrscope,
							s.fld.RightField);
					else
						rightNNullRest = 1;
				}

				if (s.fld == null)
					continue;

				if (leftNNullRest == 0)
				{
					scanLayer(ref s,
						s.lscope,
						nlscope);            // scan the layer

					if (s.res >= 256)
						return s.res;

					if (s._firstMatch && s.found)
						return s.res;

					// Equal scope text selects the same shapes, so a right scan would only repeat
					// the left one.
					if (s.lscope == s.rscope)
						rightNNullRest = 1;
				}

				if (rightNNullRest == 0)
				{
					scanLayer(ref s,
						s.rscope,
						nrscope);            // scan the layer

					if (s.res >= 256)
						return s.res;

					if (s._firstMatch && s.found) // if first match is enabled
						return s.res;
				}
			}

			return s.res;
		}
		/// <summary>
		/// Frees the lists, addressMatching and osmGeocoder owned by this object; layer and
		/// layerGeocoded are not freed here, layerGeocoded being registered with the viewer's Ref.
		/// </summary>
		protected internal override void doDestroy()
		{
			clearFound();

			{
				Object oo = foundUids;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				foundUids = (TObjectList<Object>)oo;
			}

			{
				Object oo = foundUidsEx;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				foundUidsEx = (TObjectList<Object>)oo;
			}

			{
				Object oo = foundPoints;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				foundPoints = (TObjectList<Object>)oo;
			}

			{
				Object oo = foundQueries;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				foundQueries = (TStrings)oo;
			}

			{
				Object oo = foundQueriesEx;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				foundQueriesEx = (TStrings)oo;
			}

			{
				Object oo = addressMatching;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				addressMatching = (DRAROVEL_AddressMatching)oo;
			}

			{
				Object oo = addedAddresses;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				addedAddresses = (TStringList)oo;
			}

			{
				Object oo = matchingFields;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				matchingFields = (TObjectList<Object>)oo;
			}

			{
				Object oo = wordChars;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				wordChars = (TStrings)oo;
			}

			{
				Object oo = osmGeocoder;
				LorlaRel.RTL.__Global.FreeObject(ref oo);
				osmGeocoder = oo;
			}

			base.doDestroy();
		}
		/// <summary>
		///   <para>
		///     Create an instance of DRAROVEL_Geocoding object.
		///   </para>
		/// </summary>
		/// <param name="_layer">
		///   <para>
		///     layer associated with the gecoding
		///   </para>
		/// </param>
		public DRAROVEL_Geocoding(DRAROVEL_LayerVector _layer) : this(_layer, DRAROVEL_ShapeType.Arc)
		{
		}

		/// <summary>
		///   <para>
		///     Create an instance of DRAROVEL_Geocoding object.
		///   </para>
		/// </summary>
		/// <param name="_layer">
		///   <para>
		///     layer associated with the gecoding
		///   </para>
		/// </param>
		/// <param name="_shpType">
		///   <para>
		///     shape type to be used (DRAROVEL_ShapeType.Arc or DRAROVEL_ShapeType.Point only)
		///   </para>
		/// </param>
		public DRAROVEL_Geocoding(DRAROVEL_LayerVector _layer,
							DRAROVEL_ShapeType _shpType)
		{
			// Sorted so the Find calls in the add routines can recognize keys already added.
			addedAddresses = new TStringList();
			addedAddresses.Sorted = true;
			layer = _layer;
			// The results layer is looked up by name in the viewer's Ref and reused when found;
			// otherwise it is created as an inactive layer with the source layer's structure and
			// registered there.
			layerGeocoded = layer.Viewer.Ref.Get("DRAROVEL_Geocoding") as DRAROVEL_LayerVector;
			
			if (layerGeocoded == null)                                // if geocodeding layer is not found - create new one
			{
				layerGeocoded = new DRAROVEL_LayerVector();
				layerGeocoded.Name = "DRAROVEL_Geocoding";
				layerGeocoded.Active = false;
				layerGeocoded.ImportStructure(layer);
				// Extra columns tie each piece to its source: GEOCODESPLITMASTER holds the source
				// arc uid, GEOCODESPLITTYPE is 1 for the start piece, 2 for the end piece and 3
				// for the helper line, and GEOCODESPLITMVALUE is the cut position as a fraction of
				// the arc length.
				layerGeocoded.AddField("GEOCODESPLITMASTER", DRAROVEL_FieldType.Number, 9, 0);
				layerGeocoded.AddField("GEOCODESPLITTYPE", DRAROVEL_FieldType.Number, 1, 0); // type of split
				layerGeocoded.AddField("GEOCODESPLITMVALUE", DRAROVEL_FieldType.Float, 1, 0); // value of master split
				// Same coordinate system as the source layer, so pieces copied from it keep
				// matching coordinates.
				layerGeocoded.CS = layer.CS;             // use the same system as primary layer
				layer.Viewer.Ref.Add(layerGeocoded);
			}
			
			shapeType = _shpType;
			addressMatching = new DRAROVEL_AddressMatching();
			offsetValue = 0;					   // offate default value
			// Defaults are set through the properties; Parse needs them to match the source
			// layer's column names.
			RoadName = "name";    // default field names
			LFrom = "lfrom";
			LTo = "lto";
			RFrom = "rfrom";
			RTo = "rto";
			cityNameField = "CITYNAME";
			streetNameField = "STREETNAME";
			houseNumberField = "HOUSENUMBER";
			uniqueNameField = "UNIQUENAME";
			
			foundUids = new TObjectList<Object>();    // create addrec arrays
			foundUidsEx = new TObjectList<Object>();
			foundPoints = new TObjectList<Object>();
			foundQueries = new TStringList();
			foundQueriesEx = new TStringList();
			useOSM = false;                 // default geocoding mode
			matchingFields = new TObjectList<Object>(); // create formulas array
			wordChars = new TStringList();
			
			// The alternative engine is built up front for the same layer and shape type;
			// OSMGeocoding only chooses which one answers.
			osmGeocoder = new global::Internal.GeocodingEngine(_layer, _shpType );
		}

		/// <summary>
		/// Clear results layer.
		/// </summary>
		public void Clear()
		{
			// Empties the results, forgets which arcs were cut, and calls RevertShapes on the
			// results layer; the engine is cleared too when it is in use.
			if (OSMGeocoding)
				(osmGeocoder as global::Internal.GeocodingEngine).Clear();
			
			clearFound();
			addedAddresses.Clear();
			if (layerGeocoded != null)
				layerGeocoded.RevertShapes();
		}

		/// <summary>
		///   <para>
		///     Load formula file (see internals).
		///   </para>
		/// </summary>
		/// <param name="_languageFileName">
		///   <para>
		///     language file name; file will be taken from commonfiles/geocoding
		///     directory; could be empty; then set one common language
		///   </para>
		/// </param>
		/// <param name="_fmtFileName">
		///   <para>
		///     formula file name; file will be taken from commonfiles/geocoding
		///     directory
		///   </para>
		/// </param>
		/// <remarks>
		/// Sample usage is presented in example in DRAROVEL_Geocoding.
		/// </remarks>
		public void LoadFormulas( String _languageFileName,
								String _fmtFileName)
		{
			// Same as the three-argument form with no custom definition.
			LoadFormulas( _languageFileName,
							  _fmtFileName,
							  "" );
		}

		/// <summary>
		///   <para>
		///     Load formula file (see internals).
		///   </para>
		/// </summary>
		/// <param name="_languageFileName">
		///   <para>
		///     language file name; file will be taken from commonfiles/geocoding
		///     directory; could be empty; then set one common language
		///   </para>
		/// </param>
		/// <param name="_fmtFileName">
		///   <para>
		///     formula file name; file will be taken from commonfiles/geocoding
		///     directory
		///   </para>
		/// </param>
		/// <param name="_customDefinition">
		///   <para>
		///     should be always empty (reserved for future use)
		///   </para>
		/// </param>
		public void LoadFormulas( String _languageFileName,
								String _fmtFileName,
								String _customDefinition)
		{
			// Merges up to three formula sources into finalIni: the language file is the base and
			// its FIELDS set matchingFields, then the format file and the custom text are merged
			// over it with mergeSections, so later sources win key by key. The merged text goes to
			// addressMatching, and OUTPUT and REVERSE give the address template and the reverse
			// filter. A missing file or any other failure becomes EGIS_Exception naming the step
			// that was running.
			FormulasState a=new FormulasState() { geocoding = this};
			String stepname = null;
			// matchingFields is null only after doDestroy.
			if (matchingFields == null)
				return;

			try
			{
				a.finalIni = new TMemIniFile("final");          // create final ini file
				a.iniFile = new TMemIniFile("second");          // create second ini file

				TStrings source = new TStringList();
				try
				{
					if (!LorlaRel.RTL.__Global.IsStringEmpty(_languageFileName))          // if language file exists
					{
						stepname = _languageFileName;
						source.Text = __Global.GetCommonFilesItem("Geocoding", _languageFileName);

						// An empty read means the file was not found; Abort interrupts the load
						// and the catch below reports stepname.
						if (LorlaRel.RTL.__Global.IsStringEmpty(source.Text))                        // file no found - common message
							LorlaRel.RTL.__Global.Abort();

						a.finalIni.SetStrings(source);

						TStrings fld = new TStringList();       // read this section for lang file only
						try
						{
							a.finalIni.ReadSectionValues("FIELDS",
													   fld); // read "FIELDS" section
							splitFields(fld); // split fields
						}
						finally
						{
							object objTemp_fld = fld;
							LorlaRel.RTL.__Global.FreeObject(ref objTemp_fld);
							fld = (TStrings)objTemp_fld;
						}

					}

					if (!LorlaRel.RTL.__Global.IsStringEmpty(_fmtFileName))               // if format file exists
					{
						stepname = _fmtFileName;
						
						source.Text = __Global.GetCommonFilesItem("Geocoding", _fmtFileName);

						if (LorlaRel.RTL.__Global.IsStringEmpty(source.Text))                        // file no found - common message
							LorlaRel.RTL.__Global.Abort();
						
						a.iniFile.SetStrings(source);
						// Sections of the format file replace or override those of the language
						// file.
						mergeSections(ref a);           // add sections from fmt file to final file
					}

					if (!LorlaRel.RTL.__Global.IsStringEmpty(_customDefinition))          // if custom definition exists
					{
						stepname = "custom definition";
						source.Text = _customDefinition;
						a.iniFile.SetStrings(source);
						mergeSections(ref a);           // add sections from custom file to final file
					}

					// Cleared so the ini's full rendering replaces the last source text.
					source.Clear();                           // load all formulas to Match routine
					a.finalIni.GetStrings(source);           // get all formulas to Match routine
					formulasText = source.Text;
					standardAddress = a.finalIni.ReadString("OUTPUT",
													  "StandardAddress",
													  "<HOUSENUMBER>< ><DIRPREFIX>< ><STREETNAME>< ><STREETTYPE>< ><DIRSUFFIX><,>< ><CITYNAME><,>< ><ZIPCODE><-><ZIP4CODE>");
					reverseRestrictQuery = a.finalIni.ReadString("REVERSE",
													  "RestrictQuery",
													  "");
				}
				finally
				{
					object objTemp_source = source;
					LorlaRel.RTL.__Global.FreeObject(ref objTemp_source);
					source = (TStrings)objTemp_source;

					object objTemp_iniFile = a.iniFile;
					LorlaRel.RTL.__Global.FreeObject(ref objTemp_iniFile);
					a.iniFile = (TMemIniFile)objTemp_iniFile;

					object objTemp_finalIni = a.finalIni;
					LorlaRel.RTL.__Global.FreeObject(ref objTemp_finalIni);
					a.finalIni = (TMemIniFile)objTemp_finalIni;
				}
			}
			catch (Exception)
			{
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), stepname, 0);
			}

			addressMatching.FormulasString = formulasText;
		}

		/// <summary>
		///   <para>
		///     Match addresses with the formula and link them with layer; returns
		///     the list of matching addresses.
		///   </para>
		/// </summary>
		/// <param name="_addr">
		///   <para>
		///     address to match
		///   </para>
		/// </param>
		/// <param name="_resolvedAddresses">
		///   <para>
		///     matched addresses if no such addresses has been matched - the result
		///     will be empty
		///   </para>
		/// </param>
		/// <param name="_resolvedAddresses2">
		///   <para>
		///     matched addresses (for intersections only)
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     true if given address has been successfully parsed
		///   </para>
		/// </returns>
		public bool Match(String _addr,
						  ref TObjectList<Object> _resolvedAddresses,
						  ref TObjectList<Object> _resolvedAddresses2)
		{
			// Only parses: the formulas split the address into field groups, and the layer is not
			// searched. On arc layers an '&' makes both halves be parsed and filtered by
			// restrictGroups, and true is returned only when both lists stay non-empty; otherwise
			// true means the whole text gave at least one group.
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).Match( _addr, ref _resolvedAddresses, ref _resolvedAddresses2);
			
			bool res = false;
			String fAddr = null;
			String sAddr = null;

			// if no formulas return no result
			if (addressMatching == null || matchingFields.Count == 0)
				return res;

			// parse address to get two intersecting streets or street and number
			if (shapeType == DRAROVEL_ShapeType.Arc &&
				splitIntersection(_addr,
					 ref fAddr,
					 ref sAddr))
			{
				// successfuly parsed streets intersection
				if (addressMatching.Match(fAddr, ref _resolvedAddresses) > 0 && addressMatching.Match(sAddr, ref _resolvedAddresses2) > 0)
				{
					restrictGroups(ref _resolvedAddresses,
						  ref _resolvedAddresses2);
					if (_resolvedAddresses.Count > 0 && _resolvedAddresses2.Count > 0)
						res = true;
				}
			}
			else // process single adress list
			{
				if (addressMatching.Match(_addr, ref _resolvedAddresses) > 0)
					res = true;
			}
			return res;
		}

		/// <summary>
		///   <para>
		///     Match addresses with the formula and link them with layer; returns
		///     the number of matching addresses.
		///   </para>
		/// </summary>
		/// <param name="_addr">
		///   <para>
		///     address to match
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     number of addresses parsed and linked with layer
		///   </para>
		/// </returns>
		public int Parse(String _addr)
		{
			// Parse with firstMatch and addToLayer both on.
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).Parse( _addr);
			
			return Parse(_addr,
							 true,
							 true);
		}
		/// <summary>
		///   <para>
		///     Match addresses with the formula and link them with layer; returns
		///     the number of matching addresses.
		///   </para>
		/// </summary>
		/// <param name="_addr">
		///   <para>
		///     address to match
		///   </para>
		/// </param>
		/// <param name="_firstMatch">
		///   <para>
		///     True if only first matching address be returned. Otherwise maximum
		///     256 addresses will be returned
		///   </para>
		/// </param>
		/// <param name="_addToLayer">
		///   <para>
		///     True if matched objects to be added to a geocoded temporary layer
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     number of addresses parsed
		///   </para>
		/// </returns>
		public int Parse(String _addr, 
						bool _firstMatch, 
						bool _addToLayer)
		{
			// Simple path that needs no formulas: an '&' gives a crossing match on roadNameField,
			// anything else a street and number match. Results are cleared first. Only arc layers
			// are handled; other shape types return 0.
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).ParseLimited( _addr,  _firstMatch, _addToLayer);
			
			int res = 0;

			// parse address line with regular expressions
			String fAddr = "";								// first street
			String sAddr = "";								// second street or house number
			int hnum = 0;									// house number if used function possle

			layer.RaiseBusyPrepare(this ,
				__Global._rsrc(__Global.GIS_RS_BUSY_GEOCODE)
				);
			try
			{
				clearFound();							   // clear variables of found addrec
				addedAddresses.Clear();
				if (shapeType != DRAROVEL_ShapeType.Arc)
					return res;  // only arcs now

				// Only splitByDelimiter's result picks the branch; splitAddress returns true in
				// every case, so each address without '&' reaches matchStreet.
				if (splitByDelimiter(_addr,				// split address by field delimiter
							 ref fAddr,
							 ref sAddr))
					res = matchCrossing(fAddr,
								   sAddr,
								   _firstMatch);
				else
					if (splitAddress(_addr,	// split address
								  ref fAddr,
								  ref hnum))
					res = matchStreet(fAddr,
								   hnum,
								   _firstMatch,
								   _addToLayer);
			}
			finally
			{
				// Released in finally, so the busy state raised above is cleared even on an early
				// return or an exception.
				layer.RaiseBusyRelease(this );  // free bussyEvent
			}

			return res;
		}
		/// <summary>
		///   <para>
		///     Extended version of Parse.
		///   </para>
		/// </summary>
		/// <param name="_addr">
		///   <para>
		///     address to match
		///   </para>
		/// </param>
		/// <param name="_firstMatch">
		///   <para>
		///     True if only first matching address will be returned. Otherwise a
		///     maximum of 256 addresses be returned
		///   </para>
		/// </param>
		/// <param name="_extendedScope">
		///   <para>
		///     True if use a common scope to be selected. Otherwise a scope will be
		///     taken from defintiion.
		///   </para>
		/// </param>
		/// <param name="_addToLayer">
		///   <para>
		///     True if matched objects to be added to a geocoded temporary layer
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     array of addresses to be matched
		///   </para>
		/// </returns>
		public int ParseEx( String _addr,
						  bool   _firstMatch    = true,
						  bool   _extendedScope = true,
						  bool   _addToLayer    = true)
		{
			// Formula path: addressMatching parses the address into groups, which matchCrossingEx
			// or matchStreetEx match. Point layers are allowed, but only arc layers treat '&' as a
			// crossing. Without formulas 0 is returned before the earlier results are cleared.
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).ParseEx( _addr, _firstMatch, _extendedScope, _addToLayer);
			
			int res = 0;

			String fAddr = null;
			String sAddr = null;
			
			TObjectList<Object> oldAddrecs;
			TObjectList<Object> oldAddrecs2;
			
			layer.RaiseBusyPrepare( this, __Global._rsrc(__Global.GIS_RS_BUSY_GEOCODE) );
			try
			{
				// if no formulas return no result
				if (addressMatching == null || matchingFields.Count == 0)
					return res;
				
				// clear array of founded addrecs
				clearFound();							   // clear variables of found addrec
				addedAddresses.Clear();
				// Only arc and point layers can be matched; other types return 0 after the results
				// were cleared.
				if (shapeType != DRAROVEL_ShapeType.Arc && shapeType != DRAROVEL_ShapeType.Point)
					return res;
				
				oldAddrecs = null;
				oldAddrecs2 = null;
				try
				{
					// parse address to get two intersecting streets or street and number
					if (shapeType == DRAROVEL_ShapeType.Arc &&
						splitIntersection(_addr,
								 ref fAddr,
								 ref sAddr))
					{
						// successfuly parsed streets intersection
						if (addressMatching.Match(fAddr, ref oldAddrecs) > 0 && addressMatching.Match(sAddr, ref oldAddrecs2) > 0)
						{
							restrictGroups(ref oldAddrecs,
								 ref oldAddrecs2);
							if (oldAddrecs.Count > 0 && oldAddrecs2.Count > 0)
								res = matchCrossingEx(oldAddrecs,
										   oldAddrecs2,
										   _firstMatch,
										   _extendedScope);
						}
					}
					else // process single adress list
					{
						if (addressMatching.Match(_addr, ref oldAddrecs) > 0)
							res = matchStreetEx(oldAddrecs,
									   _firstMatch,
									   _extendedScope,
									   _addToLayer);
					}
				}
				finally
				{
					// The group lists start as null and are freed only when addressMatching filled
					// them.
					if (oldAddrecs != null)
					{
						object objTemp_oldAddrecs = oldAddrecs;
						LorlaRel.RTL.__Global.FreeObject(ref objTemp_oldAddrecs);
						oldAddrecs = (TObjectList<Object>)objTemp_oldAddrecs;
					}

					if (oldAddrecs2 != null)
					{
						object objTemp_oldAddrecs2 = oldAddrecs2;
						LorlaRel.RTL.__Global.FreeObject(ref objTemp_oldAddrecs2);
						oldAddrecs2 = (TObjectList<Object>)objTemp_oldAddrecs2;
					}
				}
			}
			finally
			{
				layer.RaiseBusyRelease( this);        // free bussyEvent
			}

			return res;
		}
		/// <summary>
		///   <para>
		///     Same as ParseEx, but based on already parsed list of arguments
		///     to be parsed.
		///   </para>
		/// </summary>
		/// <param name="_resolvedAddresses">
		///   <para>
		///     list of argumens to be parsed.
		///   </para>
		/// </param>
		/// <param name="_resolvedAddresses2">
		///   <para>
		///     list of second arguments to be parsed (applies only to two street
		///     intersection)
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     number of addresses parsed
		///   </para>
		/// </returns>
		public int ParseEx(TObjectList<Object> _resolvedAddresses, 
						  TObjectList<Object> _resolvedAddresses2, 
						  bool                _firstMatch = true,
						  bool                _extendedScope = true,
						  bool                _addToLayer    = true)
		{
			// ParseEx on groups the caller has already parsed, e.g. with Match; they are reordered
			// in place by orderFields but not freed, and restrictGroups is not applied. A
			// non-empty second list on an arc layer means a crossing.
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).ParseLists( _resolvedAddresses,  _resolvedAddresses2,  _firstMatch, _extendedScope, _addToLayer);
			
			int res = 0;

			layer.RaiseBusyPrepare( this, __Global._rsrc(__Global.GIS_RS_BUSY_GEOCODE) );
			try
			{
				// if no formulas return no result
				if (addressMatching == null || matchingFields.Count == 0)
					return res;

				clearFound();							   // clear variables of found addrec
				addedAddresses.Clear();
				if (shapeType != DRAROVEL_ShapeType.Arc && shapeType != DRAROVEL_ShapeType.Point)
					return res;

				// Without first-list groups nothing is matched; a second list alone is ignored.
				if (_resolvedAddresses == null || _resolvedAddresses.Count == 0)
					return res;

				if (shapeType == DRAROVEL_ShapeType.Arc && _resolvedAddresses2 != null && _resolvedAddresses2.Count > 0)
					res = matchCrossingEx(_resolvedAddresses,
							   _resolvedAddresses2,
							   _firstMatch,
							   _extendedScope);
				else
					res = matchStreetEx(_resolvedAddresses,
							   _firstMatch,
							   _extendedScope,
							   _addToLayer);
			}
			finally
			{
				layer.RaiseBusyRelease( this );        // free bussyEvent
			}

			return res;
		}
		/// <summary>
		///   <para>
		///     Do a reverse geocoding analysis.
		///   </para>
		/// </summary>
		/// <param name="_ptg">
		///   <para>
		///     point for analysis
		///   </para>
		/// </param>
		/// <param name="_prec">
		///   <para>
		///     maximum distance from point
		///   </para>
		/// </param>
		/// <param name="_shp">
		///   <para>
		///     street's shapematched;if null then no shape was matched
		///   </para>
		/// </param>
		/// <param name="_address">
		///   <para>
		///     matched address; if null then no address was matched
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     distance between source point and matching shape
		///   </para>
		/// </returns>
		public double ReverseGeocode(DRAROVEL_Point _ptg,
									 double _prec,
									 ref DRAROVEL_Shape _shp,
									 ref String _address)
		{
			// Delegates with no extra SQL.
			if (OSMGeocoding)
				return (osmGeocoder as global::Internal.GeocodingEngine).Reverse( _ptg,  _prec, ref _shp, ref _address);

			return ReverseGeocode(_ptg,
									 _prec,
									 ref _shp,
									 ref _address,
									 "");
		}
		/// <summary>
		///   <para>
		///     Do a reverse geocoding analysis.
		///   </para>
		/// </summary>
		/// <param name="_ptg">
		///   <para>
		///     point for analysis
		///   </para>
		/// </param>
		/// <param name="_prec">
		///   <para>
		///     maximum distance from point
		///   </para>
		/// </param>
		/// <param name="_shp">
		///   <para>
		///     street's shapematched;if null then no shape was matched
		///   </para>
		/// </param>
		/// <param name="_address">
		///   <para>
		///     matched address; if null then no address was matched
		///   </para>
		/// </param>
		/// <param name="_additionalQuery">
		///   <para>
		///     additional sql query, will be join as "and" to ReverseRestrictQuery
		///   </para>
		/// </param>
		/// <returns>
		///   <para>
		///     distance between source point and matching shape
		///   </para>
		/// </returns>
		public double ReverseGeocode(DRAROVEL_Point _ptg,
									 double _prec,
									 ref DRAROVEL_Shape _shp,
									 ref String _address,
									 String _additionalQuery)
		{
			// Finds the nearest shape within _prec of a point and returns its address. The layer
			// is scanned over the square _ptg±_prec with reverseRestrictQuery and _additionalQuery
			// joined by "and"; arcs are ranked by the distance GetDistanceOnLine gives, which also
			// yields the side and the length along the arc used to interpolate the house number.
			// Returns that nearest distance, or 1.7e308 when nothing lies within _prec, in which
			// case _shp is null and _address empty.
			ReverseState a=new ReverseState() { _shp = _shp,geocoding = this};
			double res;

			try
			{
				int side = 0;
				int updis = 0;
				double dr = 0;
				// The engine call sits inside the try, so the finally still copies a._shp out to
				// _shp.
				if (OSMGeocoding)
				{
					res = (osmGeocoder as global::Internal.GeocodingEngine).ReverseEx( _ptg,  _prec, ref a._shp, ref _address,  _additionalQuery);
					return res ;
				}

				a._shp = null;
				_address = "";
				String query = reverseRestrictQuery;
				
				if (!LorlaRel.RTL.__Global.IsStringEmpty(_additionalQuery))
				{
					// E.g. a restrict query "A=1" and an additional query "B=2" become "(A=1) and
					// (B=2)".
					if (!LorlaRel.RTL.__Global.IsStringEmpty(query))
						query = "(" + query + ") and (" + _additionalQuery + ")";
					else
						query = _additionalQuery;
				}
				
				// Starting value above any real distance, so the first shape within _prec becomes
				// the best one.
				double distance2 = 1.7e308;
				
				long bestUid = -1;

				var shapes = layer.Loop(__Global.GisExtent(_ptg.X - _prec,
						   _ptg.Y - _prec,
						   _ptg.X + _prec,
						   _ptg.Y + _prec), 
						   query);
					
				if (shapes != null)
				{
					foreach (var maql in shapes)
					{
						// shapeType decides how shapes are measured; each shape is cast to the
						// type expected for it.
						if (shapeType == DRAROVEL_ShapeType.Arc)
						{
							DRAROVEL_Shape shpr = (DRAROVEL_ShapeArc)maql;
							double dp = ((shpr as DRAROVEL_ShapeArc)).GetDistanceOnLine(_ptg,
										 ref side,
										 ref updis,
										 ref dr,
										 -1);
							
							// Strict less-than keeps the first of equally near shapes.
							if ((dr < distance2) && (dr <= _prec))
							{
								bestUid = shpr.Uid;
								distance2 = dr;
								a.distance = dp;
								a.side = side;
							}
						}
						else
							if (shapeType == DRAROVEL_ShapeType.Point)
						{
							DRAROVEL_Shape shpr = (DRAROVEL_ShapePoint)maql;
							dr = shpr.Distance(_ptg, _prec);
							if ((dr < distance2) && (dr <= _prec))
							{
								bestUid = shpr.Uid;
								distance2 = dr;
							}
						}
					}
				}
				
				// When nothing qualified, _shp stays null and _address empty.
				if (bestUid != -1)
				{
					a._shp = layer.GetShape(bestUid);
					if (shapeType == DRAROVEL_ShapeType.Arc)
					{
						// Side and along-arc distance of the best arc feed getHouseNumber, whose
						// result formatAddress prints as the house number.
						_address = formatAddress(bestUid,
											 a.side,
											 getHouseNumber(ref a));    // process expression
						if (LorlaRel.RTL.__Global.IsStringEmpty(_address))
						{
							// When the first side gives an empty address the other side is tried,
							// -1 becoming 1 and anything else -1.
							if (a.side == -1)
								a.side = 1;
							else
								a.side = -1;

							_address = formatAddress(bestUid,
												 a.side,
												 getHouseNumber(ref a));
						}
					}
					else
						if (shapeType == DRAROVEL_ShapeType.Point)
						_address = getAddress(bestUid);
				}

				res = distance2;
			}
			finally
			{
				_shp = a._shp;
			}

			return res;
		}
		/// <summary>
		///   <para>
		///     Add point to internal list of artificial geocoded edges. Added point
		///     become a center for potential forward geocoding.
		///   </para>
		/// </summary>
		/// <param name="_ptg">
		///   <para>
		///     point to add
		///   </para>
		/// </param>
		/// <param name="_prec">
		///   <para>
		///     tolerance
		///   </para>
		/// </param>
		/// <param name="_shape">
		///   <para>
		///     if assigned then point will be added to given shape
		///   </para>
		/// </param>
		/// <returns></returns>
		public bool AddPoint(DRAROVEL_Point _ptg,
							 double _prec,
							 DRAROVEL_ShapeArc _shape)
		{
			// Ties a point to the nearest arc, or to _shape when given, and records the link in
			// layerGeocoded: the arc is cut at the point's projection into a start and an end
			// piece, and a two-point helper line runs from that projection to _ptg. Returns false
			// when _shape is farther than _prec or no arc is found. When the projection falls on
			// an arc end, no cut is made and only the helper is added.
			DRAROVEL_ShapeArc  shpr;
			double distance = 0;
			DRAROVEL_Point pnt = new DRAROVEL_Point();
			int side;
			int updis;
			double value;
			int tsplit;
			DRAROVEL_Shape shp0,
					 shp1,
					 shp2;
			DRAROVEL_Point s0,
					 s1;
			Int32 ic, ip;
			double disl, dish;

			bool res = false;
			side = 0;
			updis = 0;
			if (_shape != null)
			{
				// The huge limit lets Distance2Part measure from any distance and fill pnt with
				// the nearest point of part 0; the distance is then checked against _prec.
				distance = _shape.Distance2Part(_ptg,
												  1.7e308,
												  0,
												  ref pnt);

				if (distance > _prec) // distance too long
					return res;

				shpr = _shape;
			}
			else
			{
				// LocateEx looks for the nearest shape within _prec and fills distance, side and
				// pnt; a non-arc result becomes null through the as-cast.
				shpr = (layer.LocateEx(_ptg,
									 _prec,
									 -1,
									 ref distance,
									 ref side,
									 ref pnt) as DRAROVEL_ShapeArc);
			}

			if (shpr == null)
				return res;

			// attach layer's point to the source shapre
			shpr.Lock(DRAROVEL_Lock.Projection);
			try
			{
				// value is the length from the arc start to pnt measured along the line.
				value = shpr.GetDistanceOnLine(pnt,
											   ref side,
											   ref updis,
											   ref distance);

				tsplit = shpr.GetPartSize(0);
				ic = 0;

				// begining
				dish = shpr.Length();
				// The fraction is clamped to 0..1, with values within 1e-7 of an end snapped to
				// it; e.g. value 50 on an arc 200 long gives 0.25.
				if (LorlaRel.RTL.__Global.Abs(dish) < 0.0000001)
					disl = 0;
				else
					disl = value /
							  dish;
				
				if (disl > 1)
					disl = 1;
				else
					if (LorlaRel.RTL.__Global.Abs(disl - 1) < 0.0000001)
					disl = 1;
				
				if (disl < 0)
					disl = 0;
				else
					if (LorlaRel.RTL.__Global.Abs(disl) < 0.0000001)
					disl = 0;

				// The cut is made only strictly inside the arc.
				if (disl > 0 && disl < 1)
				{
					shp0 = layerGeocoded.AddShape(shpr,
										  true);         // begining
					shp0.Lock(DRAROVEL_Lock.Projection);
					try
					{
						shp0.SetField("GEOCODESPLITMASTER",
									  shpr.Uid);
						shp0.SetField("GEOCODESPLITTYPE",
									  1);
						shp0.SetField("GEOCODESPLITMVALUE",
									  disl);
						shp0.TagInternal = (IntPtr)1; // dummy
						// The piece's geometry is rebuilt after Reset from the source arc's
						// vertices.
						shp0.Reset();
						shp0.AddPart();

						distance = 0;
						s0 = shpr.GetPoint(0, 0);
						shp0.AddPoint(s0);
						// Walks the vertices of part 0 adding segment lengths; vertices before the
						// cut go into the start piece, and ic keeps the first vertex at or past
						// it, where the end piece resumes. E.g. vertices at lengths 0, 40, 80 and
						// 200 with the cut at 50: the start piece is v0, v1 and the cut point, ic
						// is 2, so the end piece is the cut point, v2 and v3. Only part 0 is
						// copied.
						for (ip = 1; ip <= tsplit - 1; ip++)
						{
							s1 = shpr.GetPoint(0, ip);
							distance += __Global.GisPoint2Point(s0, s1);
							if (distance < value)
							{
								shp0.AddPoint(s1);
								s0 = s1;
							}
							else
							{
								ic = ip;
								break;
							}
						}

						shp0.AddPoint(shpr.GetPointOnLine(value, 0));
					}
					finally
					{
						shp0.Unlock();
					}

					// The end piece starts at the cut point and continues from vertex ic to the
					// last vertex of part 0.
					shp1 = layerGeocoded.AddShape(shpr,
										  true);         // ending
					shp1.Lock(DRAROVEL_Lock.Projection);
					try
					{
						shp1.SetField("GEOCODESPLITMASTER",
									  shpr.Uid);
						shp1.SetField("GEOCODESPLITTYPE",
									  2);
						shp1.SetField("GEOCODESPLITMVALUE",
									  disl);
						shp1.TagInternal = (IntPtr)1; // dummy
						shp1.Reset();
						shp1.AddPart();
						shp1.AddPoint(shpr.GetPointOnLine(value,0));
						for (ip = ic; ip <= tsplit - 1; ip++)
						{
							s0 = shpr.GetPoint(0, ip);
							shp1.AddPoint(s0);
						}
					}
					finally
					{
						shp1.Unlock();
					}
				}

				shp2 = layerGeocoded.AddShape(shpr,
									  true);             // helper for reverse geocoding
				shp2.Lock(DRAROVEL_Lock.Projection);
				try
				{
					shp2.SetField("GEOCODESPLITMASTER",
								  shpr.Uid);
					shp2.SetField("GEOCODESPLITTYPE",
								  3);
					shp2.SetField("GEOCODESPLITMVALUE",
								  disl);
					// Tag 2 marks the helper line; tagged shapes are skipped when arc ends are
					// indexed for crossings.
					shp2.TagInternal = (IntPtr)2; // helper
					shp2.Reset();
					shp2.AddPart();
					// The helper runs from the arc at the cut position to the added point itself.
					shp2.AddPoint(shpr.GetPointOnLine(value, 0));
					shp2.AddPoint(_ptg);
				}
				finally
				{
					shp2.Unlock();
				}
			}
			finally
			{
				shpr.Unlock();
			}

			res = true;  // ok
			return res;
		}
		/// <summary>
		///   <para>
		///     Formulas as a string.
		///   </para>
		/// </summary>
		public String FormulasString
		{
			get
			{
					return formulasText  ;
			}
			set
			{
				// Setting parses the text through fset_Formulas; the getter returns the stored ini
				// rendering.
				fset_Formulas(value);
			}
		}

		/// <summary>
		///   <para>
		///     Layer associated with geocoding.
		///   </para>
		/// </summary>
		public DRAROVEL_LayerVector LayerGeocoded
		{
            get
            {
				return layerGeocoded;
            }
		}

		/// <summary>
		///   <para>
		///     Distance from road line (in projection coordinates).
		///   </para>
		/// </summary>
		public double Offset
		{
            get
            {
			return offsetValue ;
            }
			// Takes effect on the next parse; 0 puts every street result at the middle of its arc
			// with no sideways shift.
			set
			{
				offsetValue = value;
			}
		}

		/// <summary>
		///   <para>
		///     Name of street field.
		///   </para>
		/// </summary>
		public String RoadName
		{
            get
            {
				return roadNameField;
            }
			// Used by Parse's name filters and by the captions of its results.
			set
			{
				roadNameField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Lower value of left house number range.
		///   </para>
		/// </summary>
		public String LFrom
		{
            get
            {
				return lFromField;
            }
			set
			{
				lFromField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Upper value of left house number range.
		///   </para>
		/// </summary>
		public String LTo
		{
            get
            {
				return lToField;
            }
			set
			{
				lToField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Lower value of right house number range.
		///   </para>
		/// </summary>
		public String RFrom
		{
            get
            {
				return rFromField;
            }
			set
			{
				rFromField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Upper value of right house number range.
		///   </para>
		/// </summary>
		public String RTo
		{
            get
            {
				return rToField;
            }
			set
			{
				rToField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Name of field containing city. Used in reverse geocoding to return
		///     address only within the same city (a city given by _address parameter).
		///   </para>
		/// </summary>
		public String CityName
		{
            get
            {
				return cityNameField;
            }
			// Compared with GEOfield names so that the value of this field gets wildcard-aware
			// name matching.
			set
			{
				cityNameField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Name of field containing street name (i.e.: with directions).
		///   </para>
		/// </summary>
		public String StreetName
		{
            get
            {
				return streetNameField;
            }
			set
			{
				// Groups without a value for this name are dropped by restrictGroups; the name
				// also selects wildcard-aware matching.
				streetNameField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Name of field containing house number (numeric).
		///   </para>
		/// </summary>
		public String HouseNumber
		{
            get
            {
				return houseNumberField;
            }
			set
			{
				// Names the GEOfield whose value is the house number and whose columns and aliases
				// hold the ranges used by ParseEx and reverse geocoding.
				houseNumberField = value;
			}
		}

		/// <summary>
		///   <para>
		///     Name of field containing unique name uses for a list of sources.
		///   </para>
		/// </summary>
		public String UniqueName
		{
            get
            {
				return uniqueNameField;
            }
			set
			{
				// splitFields sends the FIELDS entry of this name to readWordChars instead of
				// making a GEOfield.
				uniqueNameField = value;
			}
		}
		
		
		/// <summary>
		/// Uid of the matched shape of result _idx from the last parse.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Uid")]
		public long this[Int32 _idx]
		{
			get
			{
				return fget_Uid(_idx);
			} 
		}
		
		/// <summary>
		/// Second uid for a crossing, otherwise a marker: -2 side-less street, -1 sided street, 0
		/// point.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public long get_UidEx (Int32 _idx)
		{
				return fget_UidEx(_idx);
		}
		
		/// <summary>
		/// Geocoded point of result _idx.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public DRAROVEL_Point get_Point(Int32 _idx)
		{
				return fget_Point(_idx);
		}
		
		/// <summary>
		/// Caption of result _idx.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public String get_Query(Int32 _idx)
		{
				return fget_Query(_idx);
		}
		
		/// <summary>
		/// Field list of result _idx.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public String get_QueryEx(Int32 _idx)
		{
				return fget_QueryEx(_idx);
		}

		/// <summary>
		///   <para>
		///     plain sql if only address match is needed for reverse geocoding
		///   </para>
		/// </summary>
		public String ReverseRestrictQuery
		{
            // Read-only; it changes only when formulas are loaded.
            get
            {
				return reverseRestrictQuery;
            }
		}

		/// <summary>
		///   <para>
		///     Use OpenStreetMap geocoding service.
		///   </para>
		/// </summary>
		public bool OSMGeocoding
		{
            get
            {
				return useOSM;
            }
			set
			{
				// Switching mode does not move results; each path answers from its own store.
				useOSM = value;
			}
		}
		
		public event DRAROVEL_AddressEvent AddressEvent
		{
			add
			{
				// Handlers are combined into one delegate, which scanLayer calls with the
				// requested and the stored value.
				FOnAddress = System.Delegate.Combine(FOnAddress, value) as DRAROVEL_AddressEvent;
			}
			remove
			{
				FOnAddress = System.Delegate.Remove(FOnAddress, value) as DRAROVEL_AddressEvent;
			}
		}

        /// <summary>
        /// Scratch position shared between splitFields and readWordChars.
        /// </summary>
        internal struct FieldsState
        {
            public DRAROVEL_Geocoding geocoding;
            public int pos;
        }

        /// <summary>
        /// Splits the definition at '+' into column names, skipping empty items, after clearing the
        /// earlier list: "name+city++zip" gives name, city and zip.
        /// </summary>
        internal static void readWordChars(ref DRAROVEL_Geocoding.FieldsState state, String definition)
        {
           
            state.geocoding.wordChars.Clear();
            state.pos = LorlaRel.RTL.__Global.Pos(new String('+', 1), definition); // all wordchars definitions are split by '+'
            while (state.pos > -1)
            {
                String item = LorlaRel.RTL.__Global.Copy(definition, 0, state.pos - 0);
                if (!LorlaRel.RTL.__Global.IsStringEmpty(item))
                    state.geocoding.wordChars.Add(item);

                definition = LorlaRel.RTL.__Global.Copy(definition, state.pos + 1, LorlaRel.RTL.__Global.StringLast(definition) - state.pos);
                state.pos = LorlaRel.RTL.__Global.Pos(new String('+', 1), definition);
            }
            if (!LorlaRel.RTL.__Global.IsStringEmpty(definition))
                state.geocoding.wordChars.Add(definition);
        }

        /// <summary>
        /// Records one crossing of the Parse path. Arcs with equal road names are skipped, as are
        /// crossings at a point already recorded, whatever arcs met there. The caption is "first
        /// &amp; second".
        /// </summary>
        internal void addCrossing(
                        long firstUid,
                        long secondUid,
                        DRAROVEL_Point ptg)
        {
            if (Object.Equals(layer.GetField(firstUid, roadNameField), layer.GetField(secondUid, roadNameField)))
                return; // skip identical results

            {
                // check for similar results already found
                int i = foundPoints.Count - 1;
                while (i >= 0)
                {
                    if (__Global.GisIsSamePoint(((GEOpoint)(foundPoints[i])).GEO_val, ptg))
                        return; // skip

                    i--;
                } // while
            }

            foundUids.Add(new GEOuid(firstUid));
            foundUidsEx.Add(new GEOuid(secondUid));
            foundPoints.Add(new GEOpoint(ptg));
            foundQueries.Add(LorlaRel.RTL.__Global.Format("%s & %s", new Object[]{layer.GetField(firstUid, roadNameField) as string,
														  layer.GetField(secondUid, roadNameField) as string}));
            foundQueriesEx.Add("");
        }

        /// <summary>
        /// State passed by ref between matchStreet and addSegment; res counts results added in this
        /// run, and found tells whether any arc passed the range and parity test.
        /// </summary>
        internal struct SegmentState
        {
            public DRAROVEL_ShapeArc shp;
            public DRAROVEL_Shape bestshp;
            public bool found;
            public int res;
            public double bestpos;
            public DRAROVEL_Geocoding geocoding;
            public int bestside;
            public int _number;
            public bool _addToLayer;
        }

        /// <summary>
        /// Adds one street result. The fraction bestpos becomes a length along the arc kept lim =
        /// 1.5 × offset away from both ends, and the point is shifted by +offset for side 1,
        /// -offset for side -1 and not at all for side 0. E.g. length 100 and offset 10 give lim
        /// 15: 0.05 becomes 15, 0.5 becomes 50, 0.95 becomes 85; an arc shorter than 30, a negative
        /// fraction or an offset of 0 put the point at the middle. With addToLayer the arc is then
        /// cut as in AddPoint, once per caption and uid.
        /// </summary>
        internal static void addSegment(ref DRAROVEL_Geocoding.SegmentState state)
        {
            DRAROVEL_Point pg;
            double dis, dism, lim;
            int tsplit;
            DRAROVEL_Shape shp1, shp2, shp3;
            int ic, ip;
            double disl, dist;
            DRAROVEL_Point s0, s1;
            String atl;
			int reto = 0;
			
            state.shp = state.bestshp as DRAROVEL_ShapeArc;
            // Non-arc shapes add nothing and are not counted.
            if (state.shp == null)
                return;

            state.found = true;
            // Counted before the layer key is checked, so repeated hits on one arc each count and
            // each appear in the results.
            state.res = state.res + 1;

            state.shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                // get the shift from the begining for the point
                dism = state.shp.Length();
                dis = state.bestpos;

                lim = 1.5 * state.geocoding.offsetValue;

                if (lim == 0)
                    dis = dism / 2;
                else
                    if (dism < 2 * lim || dis < 0)
                    dis = dism / 2;
                else
                    if (dis * dism < lim)
                    dis = lim;
                else
                    if (dis * dism > dism - lim)
                    dis = dism - lim;
                else
                    dis = dis * dism;

                if (state.bestside == 1) // use signed offset
                    pg = state.shp.GetPointOnLine(dis,
                      state.geocoding.offsetValue);
                else
                    if (state.bestside == -1) // for backside only
                    pg = state.shp.GetPointOnLine(dis,
                       -state.geocoding.offsetValue);
                else
                    pg = state.shp.GetPointOnLine(dis,
                       0);
            }
            finally
            {
                state.shp.Unlock();
            }


            state.geocoding.foundUids.Add(new GEOuid(state.bestshp.Uid));
            if (state.bestside == 0)
                state.geocoding.foundUidsEx.Add(new GEOuid(-2)); // cross
            else
                state.geocoding.foundUidsEx.Add(new GEOuid(-1)); // sid

            state.geocoding.foundPoints.Add(new GEOpoint(pg));

            /* prepare output string */
            if (state.bestside != 0)
                atl = LorlaRel.RTL.__Global.Format("%s %d",
                   new Object[]{ state.shp.GetField(state.geocoding.roadNameField) as string,
							  state._number});
            else
                atl = LorlaRel.RTL.__Global.Format("%s",
                   new Object[]{ state.shp.GetField(state.geocoding.roadNameField) as string});

            // Sided results are captioned with the road name and the number, side-less ones with
            // the name only.
            state.geocoding.foundQueries.Add(atl);
            state.geocoding.foundQueriesEx.Add("");

            // Without addToLayer nothing is cut and addedAddresses is left untouched.
            if (!state._addToLayer)
                return;

            // The key pairs the upper-cased caption with the uid, so the same address on the same
            // arc is cut only once per run.
            atl = LorlaRel.RTL.__Global.UpperCase(atl) + " UID:" + LorlaRel.RTL.__Global.IntToStr(state.shp.Uid);
			
            if ((state.geocoding.addedAddresses.Find(atl,ref reto))) // check if already added
                return;

            state.geocoding.addedAddresses.Add(atl);

            /* add geocoded line */
            if (state.shp.GetNumParts() < 0)
                return;

            tsplit = state.shp.GetPartSize(0);
            if (tsplit < 0)
                return;

            state.shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                // Same clamping as in AddPoint: the fraction of the arc length, snapped to 0 or 1
                // within 1e-7.
                if (LorlaRel.RTL.__Global.Abs(dism) < 0.0000001)
                    disl = 0;
                else
                    disl = dis /
                      dism;

                if (disl > 1)
                    disl = 1;
                else
                    if (LorlaRel.RTL.__Global.Abs(disl - 1) < 0.0000001)
                    disl = 1;

                if (disl < 0)
                    disl = 0;
                else
                    if (LorlaRel.RTL.__Global.Abs(disl) < 0.0000001)
                    disl = 0;

                // The cut is made only strictly inside the arc; an end position adds no start or
                // end piece.
                if (disl > 0 && disl < 1)
                {
                    shp1 = state.geocoding.layerGeocoded.AddShape(state.shp,
                              true); // begining
                    shp1.Lock(DRAROVEL_Lock.Projection);
                    try
                    {
                        shp1.SetField("GEOCODESPLITMASTER",
                          state.shp.Uid);
                        shp1.SetField("GEOCODESPLITTYPE",
                          1);
                        shp1.SetField("GEOCODESPLITMVALUE",
                          disl);
                        shp1.TagInternal = (IntPtr)1; // dummy
                        shp1.Reset();
                        shp1.AddPart();

                        dist = 0;
                        s0 = state.shp.GetPoint(0, 0);
                        shp1.AddPoint(s0);
                        ic = 0;
                        for (ip = 1; ip <= tsplit - 1; ip++)
                        {
                            s1 = state.shp.GetPoint(0, ip);
                            dist += __Global.GisPoint2Point(s0, s1);
                            if (dist < dis)
                            {
                                shp1.AddPoint(s1);
                                s0 = s1;
                            }
                            else
                            {
                                ic = ip;
                                break;
                            }
                        }

                        shp1.AddPoint(state.shp.GetPointOnLine(dis,
                          0));
                    }
                    finally
                    {
                        shp1.Unlock();
                    }

                    shp2 = state.geocoding.layerGeocoded.AddShape(state.shp,
                              true); // ending
                    shp2.Lock(DRAROVEL_Lock.Projection);
                    try
                    {
                        shp2.SetField("GEOCODESPLITMASTER",
                          state.shp.Uid);
                        shp2.SetField("GEOCODESPLITTYPE",
                          2);
                        shp2.SetField("GEOCODESPLITMVALUE",
                          disl);
                        shp2.TagInternal = (IntPtr)1; // dummy
                        shp2.Reset();
                        shp2.AddPart();
                        shp2.AddPoint(state.shp.GetPointOnLine(dis,0));
                        for (ip = ic; ip <= tsplit - 1; ip++)
                        {
                            s0 = state.shp.GetPoint(0, ip);
                            shp2.AddPoint(s0);
                        }
                    }
                    finally
                    {
                        shp2.Unlock();
                    }
                }
            }
            finally
            {
                state.shp.Unlock();
            }

            // Side-less results get no helper line, since their point lies on the arc itself.
            if (state.bestside == 1 || state.bestside == -1)
            {

                /* helper shape for reverse geocoding*/
                state.shp.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    shp3 = state.geocoding.layerGeocoded.AddShape(state.shp); // helper for reverse geocoding
                    shp3.Lock(DRAROVEL_Lock.Projection);
                    try
                    {
                        shp3.SetField("GEOCODESPLITMASTER",
                          state.shp.Uid);
                        shp3.SetField("GEOCODESPLITTYPE",
                          3);
                        shp3.SetField("GEOCODESPLITMVALUE",
                          disl);
                        shp3.TagInternal = (IntPtr)2; // helper
                        shp3.Reset();
                        shp3.AddPart();
                        shp3.AddPoint(state.shp.GetPointOnLine(dis, 0));
                        shp3.AddPoint(pg);
                    }
                    finally
                    {
                        shp3.Unlock();
                    }
                }
                finally
                {
                    state.shp.Unlock();
                }
            }
        }

		
        internal struct StreetState
        {
            public DRAROVEL_Geocoding geocoding;
            public long _uid;
            public int _bestside;
        }


        /// <summary>
        /// Returns the column for a token: LeftField for side -1 on arcs, RightField for every
        /// other side and for point shapes; "" when no GEOfield carries that name.
        /// </summary>
        internal static String fieldForSide(ref StreetState state, String name)
        {
			Int32  ie;
			GEOfield field;
			String res = "";
            for (ie = 0; ie <= state.geocoding.matchingFields.Count - 1; ie++)
            {
                field = (GEOfield)(state.geocoding.matchingFields[ie]);
                if (field.Name == name)
                {
                    if ((state.geocoding.layer.GetShape(state._uid) as DRAROVEL_ShapeArc) != null)
                    {
                        if (state._bestside == -1)
                            res = field.LeftField;
                        else
                            if (state._bestside == 1)
                            res = field.RightField;
                        else
                            res = field.RightField;
                    }
                    else
                        res = field.RightField;
                    break;
                }
            }
			return res ;

        }
        /// <summary>
        /// State for matchCrossingEx: lst indexes end vertices of first-list arcs, crossings
        /// collects the GEOmatch pairs, and fld and value carry the field being turned into SQL.
        /// </summary>
        internal struct CrossingState
        {
            public DRAROVEL_Geocoding geocoding;
            public GEOfield fld;
            public String value;
            public bool _extendedScope;
            public DRAROVEL_ShapeArc shp;
            public DRAROVEL_Point ptg;

            public GEOcross lst;
            public TStrings nodeList;
            public GEOmatches crossings;
            public bool _firstMatch;
        }

        /// <summary>
        /// Records one crossing of the ParseEx path. Arcs equal on every wordChars column count as
        /// one road and are skipped, while an empty wordChars list skips nothing; a repeat of the
        /// same uid pair at the same point is skipped too. QueryEx lists each field of the first
        /// arc, then "&amp;;", then the second arc, with house number fields left empty, e.g.
        /// "STREETNAME=Main;HOUSENUMBER,L=;HOUSENUMBER,R=;&amp;;STREETNAME=Oak;...".
        /// </summary>
        internal static void addCrossingEx(ref CrossingState state,
						   long firstUid,
						   long secondUid,
						   DRAROVEL_Point ptg)
        {
            // The loop breaks at the first differing column; reaching the last column without a
            // difference returns.
            for (int i = 0, stop_=state.geocoding.wordChars.Count - 1; i <= stop_; i++)
                if (!Object.Equals(state.geocoding.layer.GetField(firstUid, state.geocoding.wordChars[i]), state.geocoding.layer.GetField(secondUid, state.geocoding.wordChars[i])))
                    break;
                else
                if (i == state.geocoding.wordChars.Count - 1)
                    return;

            for (int i = state.geocoding.foundUids.Count - 1; i >= 0; i--)
                if (((GEOuid)(state.geocoding.foundUids[i])).UID_val == firstUid && ((GEOuid)(state.geocoding.foundUidsEx[i])).UID_val == secondUid && __Global.GisIsSamePoint(((GEOpoint)(state.geocoding.foundPoints[i])).GEO_val, ptg))
                    return;

            state.geocoding.foundUids.Add(new GEOuid(firstUid));
            state.geocoding.foundUidsEx.Add(new GEOuid(secondUid));
            state.geocoding.foundPoints.Add(new GEOpoint(ptg));
            state.geocoding.foundQueries.Add(state.geocoding.getAddress(firstUid) + " & " + state.geocoding.getAddress(secondUid));


            String atl = "";
            for (int i = 0, stop_=state.geocoding.matchingFields.Count - 1; i <= stop_; i++)
            {
                state.fld = (GEOfield)(state.geocoding.matchingFields[i]);
                if (state.fld.Name == state.geocoding.houseNumberField)
                {
                    atl += state.fld.Name + ",L=" + ";";
                    atl += state.fld.Name + ",R=" + ";";
                }
                else
                {
                    String t = LorlaRel.RTL.__Global.VarToString(state.geocoding.layer.GetField(firstUid, state.fld.LeftField));
                    // A field read from one column on both sides is written once without the L or
                    // R suffix.
                    if (state.fld.LeftField == state.fld.RightField)
                        atl += state.fld.Name + "=" + t + ";";
                    else
                    {
                        atl += state.fld.Name + ",L=" + t + ";";
                        t = LorlaRel.RTL.__Global.VarToString(state.geocoding.layer.GetField(firstUid, state.fld.RightField));
                        atl += state.fld.Name + ",R=" + t + ";";
                    }
                }
            }

            atl += "&;";
            for (int i = 0, stop_=state.geocoding.matchingFields.Count - 1; i <= stop_; i++)
            {
                state.fld = (GEOfield)(state.geocoding.matchingFields[i]);
                if (state.fld.Name == state.geocoding.houseNumberField)
                {
                    atl += state.fld.Name + ",L=" + ";";
                    atl += state.fld.Name + ",R=" + ";";
                }
                else
                {
                    String t = LorlaRel.RTL.__Global.VarToString(state.geocoding.layer.GetField(secondUid, state.fld.LeftField));
                    if (state.fld.LeftField == state.fld.RightField)
                        atl += state.fld.Name + "=" + t + ";";
                    else
                    {
                        atl += state.fld.Name + ",L=" + t + ";";
                        t = LorlaRel.RTL.__Global.VarToString(state.geocoding.layer.GetField(secondUid, state.fld.RightField));
                        atl += state.fld.Name + ",R=" + t + ";";
                    }
                }
            }

            state.geocoding.foundQueriesEx.Add(atl);
        }


        /// <summary>
        /// Turns state.value into SQL for a crossing scope and ANDs it onto scope. For street and
        /// city names a '*' at either end becomes a LIKE wildcard: "*Main*" means contains, "*Main"
        /// ends with, "Main*" starts with; a plain value is a prefix match with extended scope,
        /// else a typed match from makeSqlExpression. House number fields add nothing. Other fields
        /// may list alternatives with '|': "A|B|C" gives "((f = A) or (f = B) or (f = C))" on a
        /// numeric column.
        /// </summary>
        internal static void appendCrossingExpression(ref DRAROVEL_Geocoding.CrossingState state,
						   ref String scope,
						   String field)
        {
			String arb ;
            
            // Stars are stripped before quoting; for "*Main*" the copy starts after the first star
            // and stops before the last, leaving Main.
            if (state.fld.Name == state.geocoding.streetNameField ||
               state.fld.Name == state.geocoding.cityNameField)
            {
                // create value expression
                if (state.value[0] == '*' && state.value[LorlaRel.RTL.__Global.StringLast(state.value)] == '*')
                    arb =  LorlaRel.RTL.__Global.Format("(%s like '%%%s%%')",
                         new Object[] {field, 
							 quoteValue(LorlaRel.RTL.__Global.Copy(state.value, 1, LorlaRel.RTL.__Global.StringLast(state.value) - 1))});
                else
                    if (state.value[0] == '*')
                    arb = LorlaRel.RTL.__Global.Format("(%s like '%%%s')",
                         new Object[] {field, 
							 quoteValue(LorlaRel.RTL.__Global.Copy(state.value, 1, LorlaRel.RTL.__Global.StringLast(state.value)))});
                else
                    if (state.value[LorlaRel.RTL.__Global.StringLast(state.value)] == '*')
                    arb =  LorlaRel.RTL.__Global.Format("(%s like '%s%%')",
                         new Object[] {field, 
							 quoteValue(LorlaRel.RTL.__Global.Copy(state.value, 0, LorlaRel.RTL.__Global.StringLast(state.value)))});
                else
                    if (state._extendedScope == true)
                    arb = LorlaRel.RTL.__Global.Format("(%s like '%s%%')",
                         new Object[] {field, 
							 quoteValue(state.value)});
                else
                    arb = LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                         new Object[] {field, 
							 quoteValue(state.value)});

                if (LorlaRel.RTL.__Global.IsStringEmpty(scope))
                    scope = arb;
                else
                    scope = scope + " and " + arb;
            }
            else
            {
                if (state.fld.Name == state.geocoding.houseNumberField)
                    return;

                int j;
                if ((j = LorlaRel.RTL.__Global.Pos(new String('|', 1), state.value)) > -1)
                {
                    arb = "";
                    do
                    {
                        if (LorlaRel.RTL.__Global.IsStringEmpty(arb))
                            arb = new String('(', 1);
                        else
                            arb += " or ";

                        arb += LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                            new Object[]{ field,
								   quoteValue(LorlaRel.RTL.__Global.Copy(state.value, 0, j - 0))});
                        // state.value is consumed piece by piece; after the loop it holds only the
                        // last alternative, which is appended below.
                        state.value = LorlaRel.RTL.__Global.Copy(state.value, j + 1, LorlaRel.RTL.__Global.StringLast(state.value) - j);
                    }
                    while (!((j = LorlaRel.RTL.__Global.Pos(new String('|', 1), state.value)) == -1));

                    arb = arb + " or " + LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                                                new Object[]{ field,
							   quoteValue(state.value)}); // add latest record
                    arb += ")";
                }
                else
                    arb = LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                                        new Object[]{ field,
							   quoteValue(state.value)});

                if (LorlaRel.RTL.__Global.IsStringEmpty(scope))
                    scope = arb;
                else
                    scope = scope + " and " + arb;
            }
        }

		
        /// <summary>
        /// Indexes both end vertices of every untagged arc in scope into state.lst, as the first
        /// phase of matchCrossing does.
        /// </summary>
        internal static void collectEnds(ref DRAROVEL_Geocoding.CrossingState state,
						   String scope)
        {
            
            {
				var shapes = state.geocoding.layer.Loop(__Global.GisWholeWorld(),	
						   scope);
					
				if (	shapes != null)
				{
					foreach (var item in shapes)
					{
                        if (!(item is DRAROVEL_ShapeArc)) continue;
                        state.shp = (DRAROVEL_ShapeArc)item;
                        if ((int)state.shp.TagInternal != 0) continue; // skip fake shapes

                        DRAROVEL_ShapeArc shper = state.shp;
                        state.ptg = shper.GetPoint(0, 0);
                        state.lst.AddNode(state.ptg,
                                state.shp.Uid);
                        state.ptg = shper.GetPoint(shper.GetNumParts() - 1,
                                               shper.GetPartSize(shper.GetNumParts() - 1) - 1);
                        state.lst.AddNode(state.ptg, state.shp.Uid);
					}
				}
			}
        }


        /// <summary>
        /// Pairs arcs of scope with indexed arcs sharing an end vertex, then records the pairs.
        /// crossings is not cleared between calls within one matchCrossingEx, so pairs from earlier
        /// groups are offered again and left to addCrossingEx's duplicate check. With firstMatch
        /// the scan stops at the first pair and only the first entry of crossings is passed on.
        /// </summary>
        internal static void findCrossings(ref DRAROVEL_Geocoding.CrossingState state,
						   String scope)
        {
            int j;
            GEOmatch match;
            {
				DRAROVEL_LayerVectorEnumeratorFactory shapes = state.geocoding.layer.Loop(__Global.GisWholeWorld(), 
						   scope);
					
				if (shapes != null)
				{
					foreach (var item in shapes)
					{
						if (item is DRAROVEL_ShapeArc)
						{
							state.shp = (DRAROVEL_ShapeArc)item;
							DRAROVEL_ShapeArc shper = state.shp;
							state.ptg = shper.GetPoint(0, 0);
							state.nodeList = new TStringList();
							try
							{
								state.nodeList.Clear();
								// FindNodes refills nodeList with strings parsed as uids of
								// indexed arcs ending at ptg.
								state.lst.FindNodes(state.ptg, ref state.nodeList);
								for (int i = 0, stop_=state.nodeList.Count - 1; i <= stop_; i++)
								{
									state.crossings.AddMatch(state.ptg,
												LorlaRel.RTL.__Global.StrToInt(state.nodeList[i]),
												state.shp.Uid);

									// foundQueries grows only in the loop after the scan, so
									// during the scan this sees results of earlier calls.
									if (state.geocoding.foundQueries.Count >= 256) // if found addrec counter is too big
										break;

									if (state._firstMatch) // if first match is enabled
										break;
								}

								state.ptg = shper.GetPoint(shper.GetNumParts() - 1,
													   shper.GetPartSize(shper.GetNumParts() - 1) - 1);
								state.nodeList.Clear();
								state.lst.FindNodes(state.ptg, ref state.nodeList);
								for (int i = 0, stop_=state.nodeList.Count - 1; i <= stop_; i++)
								{
									state.crossings.AddMatch(state.ptg,
												LorlaRel.RTL.__Global.StrToInt(state.nodeList[i]),
												state.shp.Uid);

									if (state.geocoding.foundQueries.Count >= 256) // if found addrec counter is too big
										break;

									if (state._firstMatch) // if first match is enabled
										break;
								}
							}
								
							finally
							{
								object objTemp_nodeList = state.nodeList;
								LorlaRel.RTL.__Global.FreeObject(ref objTemp_nodeList);
								state.nodeList = (TStrings)objTemp_nodeList;
							}

							if (state.geocoding.foundQueries.Count >= 256) // if found addrec counter is too big
								break;

							// Any pair stops the scan when firstMatch is set.
							if (state.crossings.Count > 0 && state._firstMatch) // if first match is enabled
								break;
						}
					}
				}
			};
            // Pairs become results only here, after the scan has finished.
            for (j = 0; j <= state.crossings.Count - 1; j++)
            {
                match = (GEOmatch)(state.crossings[j]);
                addCrossingEx(ref state,
                  match.FirstUid,
                  match.SecondUid,
                  match.Point);
                if (state._firstMatch) // if first match is enabled
                    break; // finish
            } // for J
		}

        /// <summary>
        /// Adds one result of the ParseEx path on an arc, placing the point as addSegment does. An
        /// arc already in the results is skipped, so each arc yields at most one result per run
        /// even when both sides match. The caption comes from formatAddress and QueryEx from the
        /// arc's fields, listing the house number for each side whose range contains it. With
        /// addToLayer the arc is cut into layerGeocoded once per key.
        /// </summary>
        internal static void addStreetSegment(ref DRAROVEL_Geocoding.MatchState state)
        {
            DRAROVEL_Point pg;
            double dis, dism, lim;
            int tsplit;
            DRAROVEL_Shape shp1, shp2, shp3;
            int ic, ip;
            double disl, dist;
            DRAROVEL_Point s0, s1;
            String atl;
			int reto = 0;

            // bestshp is an arc here; the casts below rely on scanLayer passing only arcs to this
            // routine.
            state.shp = state.bestshp;
            if (state.shp == null)
                return;

            state.shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                // get the shift from the begining for the point
                dism = state.shp.Length();
                dis = state.bestpos;

                lim = 1.5 * state.geocoding.offsetValue;

                if (lim == 0)
                    dis = dism / 2;
                else
                    if (dism < 2 * lim || dis < 0)
                    dis = dism / 2;
                else
                    if (dis * dism < lim)
                    dis = lim;
                else
                    if (dis * dism > dism - lim)
                    dis = dism - lim;
                else
                    dis = dis * dism;

                if (state.bestside == 1) // use signed offset
                    pg = ((DRAROVEL_ShapeArc)(state.shp)).GetPointOnLine(dis,
                         state.geocoding.offsetValue);
                else
                    if (state.bestside == -1) // for backside only
                    pg = ((DRAROVEL_ShapeArc)(state.shp)).GetPointOnLine(dis,
                      -state.geocoding.offsetValue);
                else
                    pg = ((DRAROVEL_ShapeArc)(state.shp)).GetPointOnLine(dis,
                      0);
            }
            finally
            {
                state.shp.Unlock();
            }

            // Checked after the point is computed but before anything is counted, so a skipped arc
            // leaves res and found unchanged.
            for (int i = 0, stop_=state.geocoding.foundUids.Count - 1; i <= stop_; i++)
                if (((GEOuid)(state.geocoding.foundUids[i])).UID_val == state.bestshp.Uid)
                    return; // master line already exists on list

            state.found = true;
            state.res = state.res + 1;
            state.geocoding.foundUids.Add(new GEOuid(state.bestshp.Uid));
            if (state.bestside == 0)
                state.geocoding.foundUidsEx.Add(new GEOuid(-2)); // cross
            else
                state.geocoding.foundUidsEx.Add(new GEOuid(-1)); // sid

            state.geocoding.foundPoints.Add(new GEOpoint(pg));
            state.geocoding.foundQueries.Add(state.geocoding.formatAddress(state.bestshp.Uid, state.bestside, state.number));

            /* prepare output string */
            atl = "";
            for (int i = 0, stop_=state.geocoding.matchingFields.Count - 1; i <= stop_; i++)
            {
                state.fld = (GEOfield)(state.geocoding.matchingFields[i]);
                if (state.fld.Name == state.geocoding.houseNumberField)
                {
					// E.g. number 42 with left range 2..100 and right range 1..99 gives
					// "HOUSENUMBER,L=42;HOUSENUMBER,R=42;", since only containment, not parity, is
					// checked here.
					if (state.addrange == 1) 
					{
						String ne = LorlaRel.RTL.__Global.IntToStr(state.number);
						if (((state.number >= state.nlfrom) && (state.number <= state.nlto)) || ((state.number >= state.nlto) && (state.number <= state.nlfrom)))
							atl += state.fld.Name + ",L=" + ne + ";";
						if (((state.number >= state.nrfrom) && (state.number <= state.nrto)) || ((state.number >= state.nrto) && (state.number <= state.nrfrom)))
							atl += state.fld.Name + ",R=" + ne + ";";
					}
					else
					{
						atl += state.fld.Name + ",L=" + ";";
						atl += state.fld.Name + ",R=" + ";";
					}
                }
                else
                {
                    String t = LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.LeftField));
                    if (state.fld.LeftField == state.fld.RightField)
                        atl += state.fld.Name + "=" + t + ";";
                    else
                    {
                        atl += state.fld.Name + ",L=" + t + ";";
                        t = LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.RightField));
                        atl += state.fld.Name + ",R=" + t + ";";
                    }
                }
            }

            state.geocoding.foundQueriesEx.Add(atl);

            if (!state._addToLayer)
                return;

            atl = LorlaRel.RTL.__Global.UpperCase(atl) + " UID:" + LorlaRel.RTL.__Global.IntToStr(state.shp.Uid);
            if ((state.geocoding.addedAddresses.Find(atl,ref reto))) // check if already added
                return;

            state.geocoding.addedAddresses.Add(atl);

            /* add geocoded line */
            if (state.shp.GetNumParts() < 0)
                return;

            tsplit = state.shp.GetPartSize(0);
            if (tsplit < 0)
                return;

            state.shp.Lock(DRAROVEL_Lock.Projection);

            try
            {
                // process position on line
                disl = dis / state.shp.Length();

                // Here the start and end pieces are added whatever the fraction, end positions
                // included.
                shp1 = state.geocoding.layerGeocoded.AddShape(
                          state.shp,
                          true); // begining
                shp1.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    shp1.SetField("GEOCODESPLITMASTER",
                         state.shp.Uid);
                    shp1.SetField("GEOCODESPLITTYPE",
                         1);
                    shp1.SetField("GEOCODESPLITMVALUE",
                         disl);
                    shp1.TagInternal = (IntPtr)1; // dummy
                    shp1.Reset();
                    shp1.AddPart();

                    dist = 0;
                    s0 = state.shp.GetPoint(0, 0);
                    shp1.AddPoint(s0);
                    ic = 0;
                    for (ip = 1; ip <= tsplit - 1; ip++)
                    {
                        s1 = state.shp.GetPoint(0, ip);
                        dist += __Global.GisPoint2Point(s0, s1);
                        if (dist < dis)
                        {
                            shp1.AddPoint(s1);
                            s0 = s1;
                        }
                        else
                        {
                            ic = ip;
                            break;
                        }
                    }

                    shp1.AddPoint(((DRAROVEL_ShapeArc)(state.shp)).GetPointOnLine(dis, 0));
                }
                finally
                {
                    shp1.Unlock();
                }
                shp2 = state.geocoding.layerGeocoded.AddShape(
                          state.shp,
                          true); // ending
                shp2.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    shp2.SetField("GEOCODESPLITMASTER",
                          state.shp.Uid);
                    shp2.SetField("GEOCODESPLITTYPE",
                          2);
                    shp2.SetField("GEOCODESPLITMVALUE",
                          disl);
                    shp2.TagInternal = (IntPtr)1; // dummy
                    shp2.Reset();
                    shp2.AddPart();
                    shp2.AddPoint(((DRAROVEL_ShapeArc)(state.shp)).GetPointOnLine(dis, 0));
                    for (ip = ic; ip <= tsplit - 1; ip++)
                    {
                        s0 = state.shp.GetPoint(0, ip);
                        shp2.AddPoint(s0);
                    }
                }
                finally
                {
                    shp2.Unlock();
                }
            }
            finally
            {
                state.shp.Unlock();
            }

            if (state.bestside == 1 || state.bestside == -1)
            {

                /* helper shapes for reverse geocoding*/
                state.shp.Lock(DRAROVEL_Lock.Projection);
                try
                {
                    shp3 = state.geocoding.layerGeocoded.AddShape(state.shp); // helper for reverse geocoding
                    shp3.Lock(DRAROVEL_Lock.Projection);
                    try
                    {
                        shp3.SetField("GEOCODESPLITMASTER",
                              state.shp.Uid);
                        shp3.SetField("GEOCODESPLITTYPE",
                              3);
                        shp3.SetField("GEOCODESPLITMVALUE",
                              disl);
                        shp3.TagInternal = (IntPtr)2; // helper
                        shp3.Reset();
                        shp3.AddPart();
                        shp3.AddPoint(((DRAROVEL_ShapeArc)(state.shp)).GetPointOnLine(dis, 0));
                        shp3.AddPoint(pg);
                    }
                    finally
                    {
                        shp3.Unlock();
                    }
                }
                finally
                {
                    state.shp.Unlock();
                }
            }
        }

        /// <summary>
        /// Adds a point shape as a result at its own first vertex, marked 0 in foundUidsEx and
        /// captioned by getAddress. QueryEx lists every field, house number included, as read from
        /// the shape. No pieces are added to layerGeocoded for points.
        /// </summary>
        internal static void addPointResult(ref DRAROVEL_Geocoding.MatchState state)
        {
            state.shp = state.bestshp as DRAROVEL_ShapePoint;
            if (state.shp == null)
                return;

            state.found = true;
            state.res = state.res + 1;

            DRAROVEL_Point pg = ((DRAROVEL_ShapePoint)(state.shp)).GetPoint(0, 0);
            state.geocoding.foundUids.Add(new GEOuid(state.bestshp.Uid));
            state.geocoding.foundUidsEx.Add(new GEOuid(0)); // point
            state.geocoding.foundPoints.Add(new GEOpoint(pg));

            /* prepare output string */
            state.geocoding.foundQueries.Add(state.geocoding.getAddress(state.bestshp.Uid));

            /* prepare output string */
            String atl = "";
            for (int i = 0, stop_=state.geocoding.matchingFields.Count - 1; i <= stop_; i++)
            {
                state.fld = (GEOfield)(state.geocoding.matchingFields[i]);
                String t = LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.LeftField));
                if (state.fld.LeftField == state.fld.RightField)
                    atl += state.fld.Name + "=" + t + ";";
                else
                {
                    atl += state.fld.Name + ",L=" + t + ";";
                    t = LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.RightField));
                    atl += state.fld.Name + ",R=" + t + ";";
                }
            }

            state.geocoding.foundQueriesEx.Add(atl);
        }

        /// <summary>
        /// State passed by ref through scanLayer and its helpers: lscope and rscope are the SQL of
        /// the current group, number and addrange carry the parsed house number, nlfrom to nrto
        /// hold the ranges of the arc being tested, and res and found add up over all groups.
        /// </summary>
        internal struct MatchState
        {
            public DRAROVEL_Shape shp;
            public DRAROVEL_Shape bestshp;
            public double bestpos;
            public DRAROVEL_Geocoding geocoding;
            public int bestside;
            public bool found;
            public int res;
            public int number;
            public GEOfield fld;
            public int addrange;
            public int nlfrom;
            public int nlto;
            public int nrfrom;
            public int nrto;
            public bool _addToLayer;
            public String value;
            public bool _extendedScope;
            public String hnmatch;
            public int doOnAddress;
            public String lscope;
            public String rscope;
            public bool _firstMatch;
            public bool matchside;
        }

        /// <summary>
        /// Works like the street and city branch of appendCrossingExpression, except that the value
        /// is quoted before its stars are looked at.
        /// </summary>
        internal static void appendNameExpression(ref DRAROVEL_Geocoding.MatchState state,
						   ref String scope,
						   String   field)
        {
            String value = quoteValue(state.value);        // quotation
            String f;
            if (value[0] == '*' && value[LorlaRel.RTL.__Global.StringLast(value)] == '*')
                f = LorlaRel.RTL.__Global.Format("(%s like '%%%s%%')",
                  new Object[]{field,
							 LorlaRel.RTL.__Global.Copy(value, 1, LorlaRel.RTL.__Global.StringLast(value) - 1)});
            else
                if (value[0] == '*')
                f = LorlaRel.RTL.__Global.Format("(%s like '%%%s')",
                  new Object[]{field,
							 LorlaRel.RTL.__Global.Copy(value, 1, LorlaRel.RTL.__Global.StringLast(value))});
            else
                if (value[LorlaRel.RTL.__Global.StringLast(value)] == '*')
                f = LorlaRel.RTL.__Global.Format("(%s like '%s%%')",
                  new Object[]{field,
							 LorlaRel.RTL.__Global.Copy(value, 0, LorlaRel.RTL.__Global.StringLast(value))});
            else
                if (state._extendedScope == true)
                f = LorlaRel.RTL.__Global.Format("(%s like '%s%%')",
                  new Object[]{field,
							 value});
            else
                f = LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                  new Object[]{field,
							 value});

            if (LorlaRel.RTL.__Global.IsStringEmpty(scope))
                scope = f;
            else
                scope = scope + " and " + f;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a SQL string literal: O'Hara becomes
        /// O''Hara. Empty input is returned unchanged.
        /// </summary>
        internal static String quoteValue(String value)
        {
            if (LorlaRel.RTL.__Global.IsStringEmpty(value))
                return value;

            String res = "";

            for (int i = 0, stop_=LorlaRel.RTL.__Global.StringLast(value); i <= stop_; i++)
                if (value[i] == (char)39)
                    res += "''";
                else
                    res += new String(value[i], 1);

            return res;
        }

        /// <summary>
        /// One typed comparison, used for point house numbers when no address callback is set.
        /// </summary>
        internal static void appendValueExpression(ref DRAROVEL_Geocoding.MatchState state,
						   ref String scope,
						   String field)
        {
            String e = LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                    	                  new Object[]{field,
							 quoteValue(state.value)});

            if (LorlaRel.RTL.__Global.IsStringEmpty(scope))
                scope = e;
            else
                scope = scope + " and " + e;
        }

        /// <summary>
        /// Same '|' handling as in appendCrossingExpression: "A|B" on a string column gives "((f
        /// LIKE 'A') or (f LIKE 'B'))"; a value without '|' gives a single comparison.
        /// </summary>
        internal static void appendListExpression(ref DRAROVEL_Geocoding.MatchState state,
						   ref String scope,
						   String field)
        {
            String e;
            int j;
            if ((j = LorlaRel.RTL.__Global.Pos(new String('|', 1), state.value)) > -1)
            {
                e = "";
                do
                {
                    if (LorlaRel.RTL.__Global.IsStringEmpty(e))
                        e = new String('(', 1);
                    else
                        e += " or ";

                    e += LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                       new Object[]{ field,
								  quoteValue(LorlaRel.RTL.__Global.Copy(state.value, 0, j - 0))});
                    state.value = LorlaRel.RTL.__Global.Copy(state.value, j + 1, LorlaRel.RTL.__Global.StringLast(state.value) - j);
                }
                while (!((j = LorlaRel.RTL.__Global.Pos(new String('|', 1), state.value)) == -1));

                e = e + " or " + LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                                      new Object[]{ field,
								   quoteValue(state.value)}); // add latest record
                e += ")";
            }
            else
                e = LorlaRel.RTL.__Global.Format(state.geocoding.makeSqlExpression(field),
                                  new Object[]{ field,
								   quoteValue(state.value)});

            if (LorlaRel.RTL.__Global.IsStringEmpty(scope))
                scope = e;
            else
                scope = scope + " and " + e;
        }

        /// <summary>
        /// Picks the SQL form for the current field: names get wildcard matching and other fields
        /// '|' lists. House numbers depend on the layer: on arcs the value is parsed into
        /// state.number for scanLayer's range test and adds no SQL; on points it becomes a typed
        /// comparison, or, with an AddressEvent handler, is left to that handler, addressField
        /// receiving the column to compare.
        /// </summary>
        internal static void appendExpression(ref DRAROVEL_Geocoding.MatchState state,
						   ref String scope,
						   ref String   addressField,
						   String   field)
        {
            if (state.fld.Name == state.geocoding.streetNameField ||
               state.fld.Name == state.geocoding.cityNameField)
                appendNameExpression(ref state,
                  ref scope,
                  field);
            else
                if (state.fld.Name == state.geocoding.houseNumberField)
            {
                if (state.geocoding.shapeType == DRAROVEL_ShapeType.Arc)
                {
                    state.addrange = 1;
                    state.number = LorlaRel.RTL.__Global.StrToInt(state.value);
                }
                else
                    if (state.geocoding.FOnAddress == null)
                    appendValueExpression(ref state,
                      ref scope,
                      field);
                else
                {
                    state.hnmatch = state.value;
                    addressField = field;

                    state.doOnAddress = 1;
                }
            }
            else
                appendListExpression(ref state,
                  ref scope,
                  field);
        }

        /// <summary>
        /// Runs one scope and adds its hits. Arcs without a house number are added whole at their
        /// middle. Otherwise the house number GEOfield's LeftField/LeftAlias and
        /// RightField/RightAlias give the left and right ranges, and leftScope and rightScope say
        /// which side this scope stands for, both when the two scopes are equal text. Equal ranges
        /// on both sides containing the number give a side-less result; then each side is tested
        /// with the parity rule of matchStreet. Points are filtered by the address callback when
        /// one is in use.
        /// </summary>
        internal static void scanLayer(ref DRAROVEL_Geocoding.MatchState state,
						   String   scope,
						   String addressField)
        {
            // Value the address callback must return for a point to be kept.
            bool ap=true;
			int i;
			int leftScope = 0;
			int rightScope = 0;

            if (state.addrange == 1)
            {
                if (scope == state.lscope)
                    leftScope = 1;

                if (scope == state.rscope)
                    rightScope = 1;
            }

            {
				DRAROVEL_LayerVectorEnumeratorFactory shapes = state.geocoding.layer.Loop(__Global.GisWholeWorld(), scope);
					
				if (shapes != null)
				{
					foreach (var item in shapes)
					{
						if (state.geocoding.shapeType == DRAROVEL_ShapeType.Arc && ((item as DRAROVEL_ShapeArc) != null))
						{
							state.shp = (DRAROVEL_ShapeArc)item;
							if (!(state.shp.Length() > 0))
								continue; // empty shape
							state.bestshp = state.shp;

							// addrange 0 means the group held no house number, so the arc is taken
							// whole.
							if (state.addrange == 0)
							{
								state.bestpos = 0.5;
								state.bestside = 0;
								addStreetSegment(ref state);

								if (state.res >= 256) // if found addrec counter is too big
									return;

								if (state._firstMatch) // if first match is enabled
									return;
							}
							else
							{
								// Looks up the house number field; its columns and aliases, not
								// the four range properties, supply the ranges.
								state.fld = null; // left side first
								for (i = 0; i <= state.geocoding.matchingFields.Count - 1; i++)
								{
									state.fld = (GEOfield)(state.geocoding.matchingFields[i]);
									if (state.fld.Name == state.geocoding.houseNumberField) // get street number field
										break;
								}

								try
								{
									state.nlfrom = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.LeftField)));
								}
								catch (Exception)
								{
									state.nlfrom = 0;
								}

								try
								{
									state.nlto = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.LeftAlias)));
								}
								catch (Exception)
								{
									state.nlto = 0;
								}

								try
								{
									state.nrfrom = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.RightField)));
								}
								catch (Exception)
								{
									state.nrfrom = 0;
								}

								try
								{
									state.nrto = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(state.shp.GetField(state.fld.RightAlias)));
								}
								catch (Exception)
								{
									state.nrto = 0;
								}

								// Both scopes must be the same text and both ranges equal; parity
								// is not checked for this side-less case.
								if (leftScope == 1 && rightScope == 1 && (state.nlfrom == state.nrfrom) && (state.nlto == state.nrto) &&
								    ((state.nlfrom <= state.number && state.number <= state.nlto) || (state.nlto <= state.number && state.number <= state.nlfrom)))
								{
									state.bestside = 0; // both road sides
									if (state.nlto != state.nlfrom) // incline with be not used
										state.bestpos = (1.0 * (state.number - state.nlfrom) / (state.nlto - state.nlfrom));
									else
										state.bestpos = 0.5;

									addStreetSegment(ref state);       // add addrec to array
									if (state.res >= 256)
										return;
									if (state._firstMatch) // if first match is enabled
										return;
								}

								// Parity must hold as in matchStreet: from, number and to all even
								// or all odd.
								if (leftScope == 1 &&
								    ((state.nlfrom <= state.number && state.number <= state.nlto) || (state.nlto <= state.number && state.number <= state.nlfrom)))
								{
									state.matchside = (((state.nlfrom & 1) - (state.number & 1)) == ((state.number & 1) - (state.nlto & 1)));
									// side for left road side
									if (state.matchside)
									{
										state.bestside = -1; // left road side
										if (state.nlto != state.nlfrom) // incline with be not used
											state.bestpos = (1.0 * (state.number - state.nlfrom) / (state.nlto - state.nlfrom));
										else
											state.bestpos = 0.5;

										addStreetSegment(ref state);       // add addrec to array
										if (state.res >= 256)
											return;
										if (state._firstMatch) // if first match is enabled
											return;
									}
								}

								if (rightScope == 1 &&
								    ((state.nrfrom <= state.number && state.number <= state.nrto) || (state.nrto <= state.number && state.number <= state.nrfrom)))
								{
									state.matchside = (((state.nrfrom & 1) - (state.number & 1)) == ((state.number & 1) - (state.nrto & 1)));
									if (state.matchside) // side for right road side
									{
										state.bestside = 1; // right road side
										if (state.nrto != state.nrfrom) // incline with be not used
											state.bestpos = (1.0 * (state.number - state.nrfrom) / (state.nrto - state.nrfrom));
										else
											state.bestpos = 0.5;

										addStreetSegment(ref state);       // add addrec to array
										if (state.res >= 256)
											return;
										if (state._firstMatch) //if first match is enabled
											return;
									}
								}
							}
						}
						else
							if (state.geocoding.shapeType == DRAROVEL_ShapeType.Point && ((item as DRAROVEL_ShapePoint) != null))
						{
							state.shp = (DRAROVEL_ShapePoint)item;
							// With doOnAddress 1 the handler gets the requested number and the
							// point's addressField value, and an answer other than true skips the
							// point; with doOnAddress 0 every point in scope is kept.
							if (state.doOnAddress != 0 && (state.doOnAddress != 1 || (state.geocoding.FOnAddress(state.hnmatch, LorlaRel.RTL.__Global.VarToString(state.shp.GetField(addressField))) != ap)))
								continue;

							state.bestshp = state.shp;
							addPointResult(ref state);

							if (state.res >= 256) // if found addrec counter is too big
								return;

							if (state._firstMatch) // if first match is enabled
								return;
						}

					}
				}
			};
		}


        /// <summary>
        /// Two ini images for LoadFormulas: finalIni gathers the merged result, and iniFile holds
        /// the source currently being merged in.
        /// </summary>
        internal struct FormulasState
        {
            public TMemIniFile iniFile;
            public TMemIniFile finalIni;
            public DRAROVEL_Geocoding geocoding;
        }

        /// <summary>
        /// Merges every section of iniFile into finalIni. FIELDS and WORDCHARS replace the target
        /// section with keys of empty value dropped, and FIELDS is split into matchingFields again;
        /// OUTPUT replaces the target keeping empty values. Other sections merge key by key: a key
        /// in the source replaces the target's, and an empty value deletes it. E.g. target [A] x=1,
        /// y=2 and source [A] y=, z=3 leave x=1 and z=3.
        /// </summary>
        internal static void mergeSections(ref DRAROVEL_Geocoding.FormulasState state)
        {
            TStrings vals = new TStringList();
            TStrings fvals = new TStringList();
            TStrings sections = new TStringList();
            state.iniFile.ReadSections(sections); // read all sections

            for (int i = 0, stop_=sections.Count - 1; i <= stop_; i++)
            {
                String s = sections[i]; // current section name
                state.iniFile.ReadSectionValues(s,
                    fvals); // read current section key and values
                // wordChars is filled from the uniqueNameField entry of FIELDS; the WORDCHARS
                // section is only copied across.
                if (s == "FIELDS")
                {
                    state.finalIni.EraseSection(s); // erase all values from local_lang_file
                    // for all keys and values from local formula file
                    // used for external definitions
                    for (int _j3=0, stop__=fvals.Count - 1; _j3 <= stop__; _j3++)
                    {
                        String k = fvals.get_Names(_j3);
                        String v = fvals.get_Values(k);
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(v))
                            state.finalIni.WriteString(s,
                                                k,
                                                v); // just write section as is to local_lang_file
                    } // for J

                    // same structures for both stages
                    state.geocoding.splitFields(fvals);
                }
                else if (s == "WORDCHARS")
                {
                    state.finalIni.EraseSection(s); // erase all values from local_lang_file

                    // for all keys and values from local formula file
                    // used for external definitions
                    for (int _j3=0, stop__=fvals.Count - 1; _j3 <= stop__; _j3++)
                    {
                        String k = fvals.get_Names(_j3);
                        String v = fvals.get_Values(k);
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(v))
                            state.finalIni.WriteString(s,
                                                k,
                                                v); // just write section as is to local_lang_file
                    } // for J
                }
                else if (s == "OUTPUT")
                {
                    state.finalIni.EraseSection(s); // erase all values from local_lang_file

                    // for all keys and values from local formula file
                    // used for external definitions
                    for (int _j3=0, stop__=fvals.Count - 1; _j3 <= stop__; _j3++)
                    {
                        String k = fvals.get_Names(_j3);
                        String v = fvals.get_Values(k);
                        state.finalIni.WriteString(s,
                                          k,
                                          v); // just write all sections as is to final ini file
                    } // for J
                }
                else
                {
                    // else for all sections merge key by key, value by value
                    state.finalIni.ReadSectionValues(s,
                        vals);  // read current section's key and values from first file
                    // (if don't exist returns empty)

                    // read all key value pairs from current section in second formula file
                    for (int _j3=0, stop__=fvals.Count - 1; _j3 <= stop__; _j3++)
                    {
                        String k = fvals.get_Names(_j3);
                        String v = fvals.get_Values(k);
                        if (vals.IndexOfName(k) > -1)
                            state.finalIni.DeleteKey(s,
                                              k); // value from formula file will override language file values.
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(v))
                            state.finalIni.WriteString(s,
                                              k,
                                              v); // just write this key value pair as is to local_lang_file
                    } // for J
                }
            } // for I

            {
                Object objTemp_vals = vals;
                LorlaRel.RTL.__Global.FreeObject(ref objTemp_vals);
                vals = (TStrings)objTemp_vals;
            }

            {
                Object objTemp_fvals = fvals;
                LorlaRel.RTL.__Global.FreeObject(ref objTemp_fvals);
                fvals = (TStrings)objTemp_fvals;
            }

            {
                Object objTemp_sections = sections;
                LorlaRel.RTL.__Global.FreeObject(ref objTemp_sections);
                sections = (TStrings)objTemp_sections;
            }
        }




        /// <summary>
        /// Results of the nearest-arc search handed to getHouseNumber: the side, and distance, the
        /// length along the arc from its start.
        /// </summary>
        internal struct ReverseState
        {
            public DRAROVEL_Shape _shp;
            public DRAROVEL_Geocoding geocoding;
            public int side; // left/right
            public double distance;
        }

        /// <summary>
        /// Interpolates a house number on the chosen side: side -1 reads LeftField/LeftAlias of the
        /// house number field, other sides RightField/RightAlias, and values that fail to parse
        /// count as 0. The arc ends give from or to exactly; between them the offset is rounded to
        /// steps of 2 so parity is kept. E.g. 100..198 on an arc 200 long at distance 50: 50×98/200
        /// = 24.5, halved 12.25, rounded 12, doubled 24, giving 124; for 198..100 it is 174.
        /// </summary>
        internal static int getHouseNumber(ref DRAROVEL_Geocoding.ReverseState state)
        {
            // get first available number sequence
            DRAROVEL_ShapeArc shpr = state._shp as DRAROVEL_ShapeArc;
            GEOfield fld = null;
			int res = 0;
            for (int i = 0, stop_=state.geocoding.matchingFields.Count - 1; i <= stop_; i++)
            {
                fld = (GEOfield)(state.geocoding.matchingFields[i]);
                if (fld.Name == state.geocoding.houseNumberField) // get street number field
                    break;
            }

            // fld is null only when matchingFields is empty; the result is then 0, which
            // formatAddress prints as no number.
            if (fld == null)
                return res;

			Int32 numberFrom;
            Int32 numberTo;
            if (state.side == -1)
            {
                try
                {
                    numberFrom = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(shpr.GetField(fld.LeftField)));
                }
                catch (Exception)
                {
                    numberFrom = 0;
                }

                try
                {
                    numberTo = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(shpr.GetField(fld.LeftAlias)));
                }
                catch (Exception)
                {
                    numberTo = 0;
                }
            }
            else
            {
                try
                {
                    numberFrom = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(shpr.GetField(fld.RightField)));
                }
                catch (Exception)
                {
                    numberFrom = 0;
                }

                try
                {
                    numberTo = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.VarToString(shpr.GetField(fld.RightAlias)));
                }
                catch (Exception)
                {
                    numberTo = 0;
                }
            }

            // determine exact number
            if (state.distance == 0)
                res = numberFrom;
            else
                if (state.distance == shpr.Length())
                res = numberTo;
            else
                if (numberFrom < numberTo)
                res = (int)(numberFrom + LorlaRel.RTL.__Global.RoundS(((state.distance * (numberTo - numberFrom)) / shpr.Length()) / 2) * 2);
            else
                res = (int)(numberFrom - LorlaRel.RTL.__Global.RoundS(((state.distance * (numberFrom - numberTo)) / shpr.Length()) / 2) * 2);

            return res;
        }
    }
}
//&end
//==================================================================================================
