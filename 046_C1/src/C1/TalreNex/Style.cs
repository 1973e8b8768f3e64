/*
 * Holds the formatting attributes of a document element as a sparse table keyed by small integer
 * property ids, with an optional expression string per id. Any attribute is resolved by looking
 * first at the style's own table, then at its owner, then up either the Parent or the
 * AmbientParent chain, as chosen by the property's descriptor, and finally at a built-in default.
 * The static descriptor array s_PropDescs is indexed by the same ids and supplies each property's
 * name, inheritance kind, default and XML serializer type. Grouped settings such as padding,
 * borders, grid lines, image alignment and shadow are exposed through short-lived view objects
 * that read and write the same table. Styles round-trip through a native binary format and through
 * XML, and both paths rebuild the owner link and the Font object after reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
        /// <summary>
        /// Besides its table, a style links to other styles through Parent and AmbientParent, and
        /// those setters keep _childCount on the linked style current. A style that uses the same
        /// parent for both links adds two to that parent's count.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
	[ClassSerialization(true)]
        internal class Style : IDictionaryItemLinkOwner, IC1NativeSerializable
	{
                #region ** object model

		#region ** consts
		/// <summary>
		/// Default font name and size, used by the FontName and FontSize descriptors and by the
		/// default Font in s_PropDescs, which is built once when the static table is initialised.
		/// </summary>
		internal const string c_DefFontName = "Arial";
		internal const float  c_DefFontSize = 10;

		/// <summary>
		/// Property ids double as indexes into s_PropDescs and as bit positions in the calculated
		/// and data-dependent flag sets, so each constant must equal the position of its
		/// descriptor. For example, c_propSpacingTop = 1 selects the second entry, named
		/// "SpacingTop".
		/// </summary>
		internal const int c_propSpacingLeft = 0;
		internal const int c_propSpacingTop = 1;
		internal const int c_propSpacingRight = 2;
		internal const int c_propSpacingBottom = 3;

		/// <summary>
		/// The four border sides hold LineDef values whose descriptors default to null, so an unset
		/// side resolves to null and IsHasBorders reports no borders.
		/// </summary>
		internal const int c_propBorderLeft = 4;
		internal const int c_propBorderTop = 5;
		internal const int c_propBorderRight = 6;
		internal const int c_propBorderBottom = 7;

		/// <summary>
		/// Padding and spacing sides hold LengthBase values with null defaults; the GetPadding and
		/// GetSpacing accessors turn a null result into LengthAbs.Predefined.Empty.
		/// </summary>
		internal const int c_propPaddingLeft = 8;
		internal const int c_propPaddingTop = 9;
		internal const int c_propPaddingRight = 10;
		internal const int c_propPaddingBottom = 11;

		/// <summary>
		/// The seven image-alignment descriptors are ambient, so unset values follow the
		/// AmbientParent chain and the owner's ambient lookups.
		/// </summary>
		internal const int c_propImageAlignAlignHorz = 12;
		internal const int c_propImageAlignAlignVert = 13;
		internal const int c_propImageAlignStretchHorz = 14;
		internal const int c_propImageAlignStretchVert = 15;
		internal const int c_propImageAlignKeepAspectRatio = 16;
		internal const int c_propImageAlignTileHorz = 17;
		internal const int c_propImageAlignTileVert = 18;

		/// <summary>
		/// Same layout as the image-alignment ids, but these descriptors are not ambient, so unset
		/// values come from the Parent chain and the owner's non-ambient lookup.
		/// </summary>
		internal const int c_propBackgroundImageAlignAlignHorz = 19;
		internal const int c_propBackgroundImageAlignAlignVert = 20;
		internal const int c_propBackgroundImageAlignStretchHorz = 21;
		internal const int c_propBackgroundImageAlignStretchVert = 22;
		internal const int c_propBackgroundImageAlignKeepAspectRatio = 23;
		internal const int c_propBackgroundImageAlignTileHorz = 24;
		internal const int c_propBackgroundImageAlignTileVert = 25;

		/// <summary>
		/// The value stored under this id is a DictionaryImageLink owned by this style, never a
		/// bare Image or name; SetPropValue creates the link or reuses the existing one.
		/// </summary>
		internal const int c_propBackgroundImage = 26;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public const int c_propFont = 27;
		internal const int c_propBrush = 28;
		[EditorBrowsable(EditorBrowsableState.Never)]
		public const int c_propTextColor = 29;
		internal const int c_propTextAngle = 30;
		internal const int c_propTextAlignHorz = 31;
		internal const int c_propTextAlignVert = 32;
		internal const int c_propLineSpacing = 33;
		internal const int c_propWordWrap = 34;
		internal const int c_propTextPosition = 35;

		/// <summary>
		/// Hyperlink attribute ids are split: visited and hover here, normal and active at 53 and
		/// 54. All four descriptors are ambient, and the active one has a null default.
		/// </summary>
		internal const int c_propVisitedHyperlinkAttrs = 36;
		internal const int c_propHoverHyperlinkAttrs = 37;

		/// <summary>
		/// These two flags back JustifyLastLine and JustifyEndOfLines. The second is stored
		/// inverted, so setting JustifyEndOfLines to true writes false under
		/// c_propEolIsEndOfParagraph.
		/// </summary>
		internal const int c_propTreatLastLineNotEndOfParagraph = 38;
		internal const int c_propEolIsEndOfParagraph = 39;
		internal const int c_propMeasureTrailingSpaces = 40;

		/// <summary>
		/// Six grid-line ids, all LineDef with null defaults and not ambient. GridLinesTemp reads
		/// them as one group, and IsHasGridLines tests whether any of them resolves.
		/// </summary>
		internal const int c_propGridLineLeft = 41;
		internal const int c_propGridLineTop = 42;
		internal const int c_propGridLineRight = 43;
		internal const int c_propGridLineBottom = 44;
		internal const int c_propGridLineVert = 45;
		internal const int c_propGridLineHorz = 46;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public const int c_propBackColor = 47;
		internal const int c_propMinOrphanLines = 48;
		internal const int c_propClientAreaOnly = 49;
		internal const int c_propShapeLine = 50;
		internal const int c_propShapeFillBrush = 51;
		internal const int c_propShapeFillColor = 52;
		internal const int c_propHyperlinkAttrs = 53;
		internal const int c_propActiveHyperlinkAttrs = 54;

		internal const int c_propFlowAlign = 55;
		internal const int c_propFlowAlignChildren = 56;
		internal const int c_propTextIndent = 57;

		/// <summary>
		/// The six font attribute ids are contiguous, from 58 to 63. SetPropValue relies on that
		/// range check to send them to UpdateFont, and GetFontPropValue answers them from a stored
		/// Font.
		/// </summary>
		internal const int c_propFontName = 58;
		internal const int c_propFontSize = 59;
		internal const int c_propFontBold = 60;
		internal const int c_propFontItalic = 61;
		internal const int c_propFontUnderline = 62;
		internal const int c_propFontStrikeout = 63;

		internal const int c_propCharSpacing = 64;
		internal const int c_propCharWidth = 65;

		/// <summary>
		/// The descriptor names for these two ids are "RadiusX" and "RadiusY", not "BorderRadiusX".
		/// That name is what the XML Values list writes and what GetPropDescIndex matches when
		/// reading it back.
		/// </summary>
		internal const int c_propBorderRadiusX = 66;
		internal const int c_propBorderRadiusY = 67;
		internal const int c_propWordWrapMode = 68;

		/// <summary>
		/// The shadow defaults are transparency 100, size 100, distance 2 mm, angle 45 and black.
		/// With transparency at 100, IsShadowVisible returns false, so a shadow stays hidden until
		/// a lower transparency is set.
		/// </summary>
		internal const int c_propShadowTransparency = 69;
		internal const int c_propShadowSize = 70;
		internal const int c_propShadowDistance = 71;
		internal const int c_propShadowAngle = 72;
		internal const int c_propShadowColor = 73;
		internal const int c_propRightToLeft = 74;

		/// <summary>
		/// c_propMaxAttrIndex is the highest id, 74, and c_propMax is the number of ids, 75, which
		/// equals the number of entries in s_PropDescs.
		/// </summary>
		internal const int c_propMaxAttrIndex = 74;

		internal const int c_propMax = 75;
		#endregion ** consts

		/// <summary>
		/// _owner is asked for values before any parent in GetPropValueNoDef, and it supplies the
		/// image dictionary. It is not counted in _childCount. After native reading it is taken
		/// from the reader's object stack.
		/// </summary>
		private IStyleOwner _owner;

		/// <summary>
		/// Created on the first access to Children. Once it exists, HasChildren is true and
		/// ShouldSerialize returns true, even if the collection is empty.
		/// </summary>
		private StyleCollection _children;
		/// <summary>
		/// _ambientParent is followed for ids whose descriptor is ambient, and _parent for all
		/// other ids. Both hold references to other Style objects, not copies.
		/// </summary>
		private Style _ambientParent;
		private Style _parent;
		/// <summary>
		/// Counts the styles whose Parent or AmbientParent points at this style. Only those two
		/// setters change it, so a style linked through both adds two.
		/// </summary>
		private int _childCount;

		// Flags indicating the values, which are not default and are not
		// inherited from other styles but calculated in runtime. Such
		// properties are serialized in Preview style xml.
		private FlagSet _calculatedValues;

		// Flags indicating the values, which are not default and are not
		// inherited from other styles but calculated in runtime and are data-binding
		// dependent. These values should be calculated each time.
		private FlagSet _dataDependentValues;

		// Properties are saved to the file and accessed via
		// the table below.
		private ValuesTable _values;
		/// <summary>
		/// Expression strings are keyed by the same ids as _values, and an id may have both a value
		/// and an expression. SetPropExpr removes an entry when given null or an empty string, so
		/// the table never holds empty expressions.
		/// </summary>
		private ExprsTable _exprs;
                #endregion ** object model

                #region ** native serialization

                #region ** pids
                /// <summary>
                /// Native field ids for Style. NS_DeserializeProp switches on the same numbers
                /// NS_Serialize writes, so a renumbered id no longer matches fields already written
                /// under the old number.
                /// </summary>
                [EditorBrowsable(EditorBrowsableState.Never)]
                internal const int c_pidFirst = 1;
        private const int c_pidCalculatedValues		= 2;
		private const int c_pidDataDependentValues	= 3;
		private const int c_pidExprs				= 4;
		private const int c_pidValues				= 5;
		private const int c_pidParent				= 6;
		private const int c_pidAmbientParent		= 7;
		private const int c_pidChildren				= 8;
		private const int c_pidOwner				= 9;
                #endregion ** pids

        #region ** Values Table
        /// <summary>
        /// The base PropsHashtable writes and reads its own fields. This subclass adds the object
        /// array under id 1001 and hands any other id back to the base in NS_DeserializeProp.
        /// </summary>
        private class ValuesTable : PropsHashtable<object>
        {
                #region ** pids
                internal const int c_pidFirst = 1001;
                private const int c_pidValues = 1001;
                #endregion ** pids

                #region ** overrides
                internal override void NS_Serialize(NativeWriter writer)
                {
                        base.NS_Serialize(writer);

                        writer.WriteObjectArrayField(c_pidValues, Values, false, true);
                }

                internal override void NS_DeserializeProp(NativeReader reader)
                {
                        switch (reader.Position)
                        {
                                case c_pidValues:
                                        Values = reader.ReadObjectArray<object>();
                                        break;

                                default:
                                        base.NS_DeserializeProp(reader);
                                        break;
                        }
                }
                #endregion ** overrides
        }
        #endregion ** Values Table

        #region ** Expressions Table
        /// <summary>
        /// Same arrangement as ValuesTable, but for string expressions, so the array is written
        /// with WriteStringArrayField and read back with ReadStringArray.
        /// </summary>
        private class ExprsTable : PropsHashtable<string>
        {
                #region ** pids
                internal const int c_pidFirst = 1001;
                private const int c_pidValues = 1001;
                #endregion ** pids

                #region ** overrides
                internal override void NS_Serialize(NativeWriter writer)
                {
                        base.NS_Serialize(writer);

                        writer.WriteStringArrayField(c_pidValues, Values);
                }

                internal override void NS_DeserializeProp(NativeReader reader)
                {
                        switch (reader.Position)
                        {
                                case c_pidValues:
                                        Values = reader.ReadStringArray();
                                        break;

                                default:
                                        base.NS_DeserializeProp(reader);
                                        break;
                        }
                }
                #endregion ** overrides
        }
        #endregion ** Expressions Table

                /// <summary>
                /// Writes only the parts that carry data: flag sets and tables are skipped when
                /// empty or absent, so every id is optional to the reader. Parent and AmbientParent
                /// are written as object references that NS_DeserializeProp resolves through
                /// ReadIntoObject callbacks, and the children go out through
                /// OwnedCollectionSerializer.
                /// </summary>
                internal virtual void NS_Serialize(NativeWriter writer)
                {
                        if (_calculatedValues.ShouldSerialize())
                                writer.WriteSerializableField(c_pidCalculatedValues, _calculatedValues);

						if (_dataDependentValues.ShouldSerialize())
							writer.WriteSerializableField(c_pidDataDependentValues, _dataDependentValues);

						if (_exprs != null && _exprs.ShouldSerialize())
							writer.WriteNestedField(c_pidExprs, _exprs, false/*nextOldVersion*/, false/*embeddedType*/);

                        if (_values != null && _values.ShouldSerialize())
							writer.WriteNestedField(c_pidValues, _values, false/*nextOldVersion*/, false/*embeddedType*/);

                        writer.SerializedObject(c_pidParent, _parent);
                        writer.SerializedObject(c_pidAmbientParent, _ambientParent);
                        writer.WriteListField(c_pidChildren, _children, OwnedCollectionSerializer.Instance, false);
                }

                /// <summary>
                /// Reads fields until the flag reports no more, then rebuilds what is derived
                /// rather than read: the owner, the owner of each image link, and the Font object.
                /// The font step runs only when the stack scan found an owner, so that scan has to
                /// come first.
                /// </summary>
                internal virtual void NS_Deserialize(NativeReader reader)
                {
                        while (reader.ReadFlag())
                                NS_DeserializeProp(reader);

                        // restore member fields
                        _owner = null;
                        // Starting at Count - 2 skips the topmost stack entry and walks outward,
                        // so the nearest enclosing object that implements IStyleOwner becomes the
                        // owner. If there is none, _owner stays null.
                        for (int i = ((NativeReaderContext) reader).Context.ObjectStack.Count - 2; i >= 0; i--)
                        {
                                IStyleOwner styleOwner = ((NativeReaderContext) reader).Context.ObjectStack[i] as IStyleOwner;

                                if (styleOwner != null)
                                {
                                        _owner = styleOwner;
                                        break;
                                }
                        }

                        // circular links restoration
                        if (_values != null)
                        {
                                // Each DictionaryItemLink value read from the stream is pointed
                                // back at this style as its owner; values of other types are left
                                // as they were read.
                                for (int i = 0; i < _values.Count; i++)
                                {
                                        DictionaryItemLink link = _values.Values[i] as DictionaryItemLink;

                                        if (link != null)
                                                link.Owner = this;
                                }
                        }

                        // font restoration
                        if (_owner != null)
                        {
                                // When the Font entry holds a string, it is parsed back into a
                                // Font with the same invariant-culture converter and stored
                                // through SetPropValue, which also clears the calculated and
                                // data-dependent flags for the font id.
                                int propIndex = GetPropIndex(c_propFont);

                                if (propIndex != -1)
                                {
                                        string fontDesc = _values.Values[propIndex] as string;

                                        if (fontDesc != null)
                                                SetPropValue(c_propFont, TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(null, CultureInfo.InvariantCulture, fontDesc));
                                }
                        }
                }

                /// <summary>
                /// Dispatches one field by its id. An id with no case falls out of the switch and
                /// is ignored.
                /// </summary>
                internal virtual void NS_DeserializeProp(NativeReader reader)
                {
                        switch (reader.Position)
                        {
                                case c_pidCalculatedValues:
										reader.ReadSerializable(ref _calculatedValues);
                                        break;

								case c_pidDataDependentValues:
										reader.ReadSerializable(ref _dataDependentValues);
									break;

								case c_pidExprs:
									// A fresh table is handed to the reader to fill, and the
									// object the reader returns replaces it.
									_exprs = new ExprsTable();
									_exprs = (ExprsTable)reader.ReadObject(_exprs, null, typeof(ExprsTable));
									break;

								case c_pidValues:
									_values = new ValuesTable();
									_values = (ValuesTable)reader.ReadObject(_values, null, typeof(ValuesTable));
									break;

								case c_pidParent:
                                        // Parent and AmbientParent are assigned through their
                                        // properties inside the callbacks, so the referenced
                                        // style's _childCount is increased when the reference is
                                        // applied.
                                        reader.ReadIntoObject(delegate(object v) { Parent = (Style) v; });
                                        break;

                                case c_pidAmbientParent:
                                        reader.ReadIntoObject(delegate(object v) { AmbientParent = (Style) v; });
                                        break;

                                case c_pidChildren:
                                        _children = (StyleCollection) reader.ReadObject(_children, OwnedCollectionSerializer.Instance, typeof(StyleCollection));
                                        break;

                                case c_pidOwner:
                                        reader.ReadIntoObject(delegate(object v) { _owner = (IStyleOwner) v; });
                                        break;
                        }
                }
                #endregion ** native serialization

                #region ** xml serialization
                /// <summary>
                /// Writes the calculated flags as a comma-separated list of descriptor names; for
                /// example, flags 0 and 27 give "SpacingLeft,Font". It returns null when no flag is
                /// set.
                /// </summary>
                [XmlAttribute("CalculatedValues")]
                private string SerializeCalculatedValues
                {
                        get
                        {
                                if (_calculatedValues.GetInternalValue() == decimal.Zero)
                                        return null;
                                
								StringBuilder sb = new StringBuilder();

                                // Walks 128 flag positions and names each set position through
                                // s_PropDescs[i].
                                for (int i = 0; i < 128; i++)
                                {
                                        if (_calculatedValues.IsSet(i))
                                        {
                                                sb.Append(s_PropDescs[i].Name);
                                                sb.Append(",");
                                        }
                                }

                                // Removes the trailing comma the loop leaves after the last name.
                                if (sb.Length > 0)
                                        sb.Remove(sb.Length - 1, 1);

                                return sb.ToString();
                        }
                        // Clears every flag first, then sets one flag per recognised name. Names
                        // are matched case-insensitively and unknown names are skipped, so
                        // "font,Bogus" sets only flag 27.
                        set
                        {
                                _calculatedValues.RemoveAll();

                                string[] propNameArray = value.Split(',');

                                foreach (string propName in propNameArray)
                                {
                                        int propDescIndex = GetPropDescIndex(propName);

                                        if (propDescIndex >= 0)
                                                _calculatedValues.Set(propDescIndex, true);
                                }
							}
							}

				/// <summary>
				/// Same name-list encoding as CalculatedValues, applied to the data-dependent
				/// flags.
				/// </summary>
				[XmlAttribute("DataDependentValues")]
				private string SerializeDataDependentValues
					{
						get
						{
							if (_dataDependentValues.GetInternalValue() == decimal.Zero)
								return null;

							StringBuilder sb = new StringBuilder();

							for (int i = 0; i < 128; i++)
							{
								if (_dataDependentValues.IsSet(i))
								{
									sb.Append(s_PropDescs[i].Name);
									sb.Append(",");
								}
							}

							if (sb.Length > 0)
								sb.Remove(sb.Length - 1, 1);

							return sb.ToString();
	}
						set
						{
							_dataDependentValues.RemoveAll();

							string[] propNameArray = value.Split(',');

							foreach (string propName in propNameArray)
							{
								int propDescIndex = GetPropDescIndex(propName);

								if (propDescIndex >= 0)
									_dataDependentValues.Set(propDescIndex, true);
							}
						}
						}

				/// <summary>
				/// Writes each expression as "Name=expression", using the descriptor name for its
				/// id. Returns null when there is no expression table or it is empty.
				/// </summary>
				[XmlElement("Exprs")]
				private string[] SerializeExprs
				{
					get
                        {
							if (_exprs == null || _exprs.IsEmpty())
								return null;

							List<string> s = new List<string>();

							for (int i = 0; i < _exprs.Count; i++)
							{
						s.Add(string.Format("{0}={1}", s_PropDescs[_exprs.Keys[i]].Name, _exprs.Values[i]));
                }

							return s.ToArray();
                        }
					// A null or empty array sets the table to null. Otherwise the table is created
					// if needed, emptied with Clear2, and refilled, so entries missing from the
					// XML do not survive.
					set
					{
                                if (value == null || value.Length == 0)
                        {
							_exprs = null;
                                        return;
                                }

						if (_exprs == null)
							_exprs = new ExprsTable();

						_exprs.Clear2();

						for (int i = 0; i< value.Length; i++)
                                {
							// The split happens at the first '=', so an expression may itself
							// contain '='; for example, "LineSpacing=a=b" stores "a=b" under
							// LineSpacing.
							int index = value[i].IndexOf('=');
							int propDescIndex = GetPropDescIndex(value[i].Substring(0, index));

							if (propDescIndex >= 0)
							{
								_exprs.SetValue(propDescIndex, value[i].Substring(index + 1));
                        }
                        }
                }
                }

				/// <summary>
				/// Turns each stored value into a PropSerializer subclass chosen by the
				/// descriptor's SerializerType, so the XML carries a typed Value per property. A
				/// Font goes out as an invariant-culture string through FontPropSerializer.
				/// </summary>
				[XmlElement("Values")]
				[SerializationType(C1TypeSerializationEnum.None)]
				private List<PropSerializer> SerializeValues
                {
					get
                        {
							if (_values == null || _values.IsEmpty())
                                return null;

							List<PropSerializer> s = new List<PropSerializer>();

							for (int i = 0; i < _values.Count; i++)
							{
								// Activator builds the serializer through its parameterless
								// constructor. The type comes from the descriptor at the key's
								// index, which ties each key to its descriptor position.
								PropSerializer ps = (PropSerializer)Activator.CreateInstance(s_PropDescs[_values.Keys[i]].SerializerType);

								ps.Name = s_PropDescs[_values.Keys[i]].Name;
								ps.Value = _values.Values[i];

								s.Add(ps);
							}

							return s;
                        }
                        // Rebuilds the table from the list. Entries whose name matches no
                        // descriptor are dropped, and image links are given this style as owner
                        // before they are stored.
                        set
                        {
							if (value == null || value.Count <= 0)
                        {
								_values = null;
                                return;
                        }

							if (_values == null)
								_values = new ValuesTable();

							_values.Clear2();

							for (int i = 0; i < value.Count; i++)
							{
								int propDescIndex = GetPropDescIndex(value[i].Name);

								if (propDescIndex >= 0)
								{
									DictionaryImageLink dil = value[i].Value as DictionaryImageLink;

									if (dil != null)
										dil.Owner = this;

									// Values are stored directly with SetValue: font attributes
									// are not merged into a Font and no flags change. A Font
									// arrives here as its string form.
									_values.SetValue(propDescIndex, value[i].Value);
								}
                        }
						}
                }


		/// <summary>
		/// Setting the owner also turns a font string left by the Values list back into a Font, the
		/// same step NS_Deserialize performs after native reading.
		/// </summary>
		[FieldMarker]
		[XmlAttribute("Owner")]
		private IStyleOwner SerializeOwner
		{
			get	{ return _owner; }
			set
			{
				_owner = value;

				// font restoration
				if (_owner != null)
				{
					int propIndex = GetPropIndex(c_propFont);

					if (propIndex != -1)
					{
						string fontDesc = _values.Values[propIndex] as string;

						if (fontDesc != null)
							SetPropValue(c_propFont, TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(null, CultureInfo.InvariantCulture, fontDesc));
					}
				}
			}
		}

		/// <summary>
		/// Assigns through Parent so the referenced style's _childCount stays correct;
		/// SerializeAmbientParent does the same through AmbientParent.
		/// </summary>
		[FieldMarker]
		[XmlAttribute("Parent")]
                private Style SerializeParent
                {
                        get
			{ return _parent; }
                        set
			{ Parent = value; }
                }

		[FieldMarker]
		[XmlAttribute("AmbientParent")]
                private Style SerializeAmbientParent
                {
                        get
			{ return _ambientParent; }
                        set
			{ AmbientParent = value; }
                }

		[SerializationType(C1TypeSerializationEnum.None)]
		[XmlElement("Children")]
		[SerializationOptions(false, true)]
                private StyleCollection SerializeChildren
		{
			get	{ return _children; }
			set	{ _children = value; }
		}


		// Properties

		[XmlAttribute("SpacingLeft")]
		[OptionMarker]
		private LengthBase _spacingLeft
		{
                        // Each of these private XML properties maps one attribute straight onto
                        // the local table through GetProp and SetProp. Reads see only this style's
                        // own entry, or null when it is unset, with no inheritance or default.
                        // Writes skip the font merging and flag updates that SetPropValue
                        // performs.
                        get { return (LengthBase)GetProp(c_propSpacingLeft); }
			set	{ SetProp(c_propSpacingLeft, value); }
		}

		[XmlAttribute("SpacingRight")]
		[OptionMarker]
		private LengthBase _spacingRight
		{
                        get { return (LengthBase)GetProp(c_propSpacingRight); }
			set	{ SetProp(c_propSpacingRight, value); }
		}

		[XmlAttribute("SpacingTop")]
		[OptionMarker]
		private LengthBase _spacingTop
		{
                        get { return (LengthBase)GetProp(c_propSpacingTop); }
			set	{ SetProp(c_propSpacingTop, value); }
		}

		[XmlAttribute("SpacingBottom")]
		[OptionMarker]
		private LengthBase _spacingBottom
		{
                        get	{ return	(LengthBase)GetProp(c_propSpacingBottom); }
			set	{ SetProp(c_propSpacingBottom, value); }
		}

		[XmlAttribute("PaddingLeft")]
		[OptionMarker]
		private LengthBase _paddingLeft
		{
                        get { return (LengthBase)GetProp(c_propPaddingLeft); }
			set	{ SetProp(c_propPaddingLeft, value); }
		}

		[XmlAttribute("PaddingRight")]
		[OptionMarker]
		private LengthBase _paddingRight
		{
                        get { return (LengthBase)GetProp(c_propPaddingRight); }
			set	{ SetProp(c_propPaddingRight, value); }
		}

		[XmlAttribute("PaddingTop")]
		[OptionMarker]
		private LengthBase _paddingTop
		{
                        get { return (LengthBase)GetProp(c_propPaddingTop); }
			set	{ SetProp(c_propPaddingTop, value); }
		}

		[XmlAttribute("PaddingBottom")]
		[OptionMarker]
		private LengthBase _paddingBottom
		{
                        get	{ return	(LengthBase)GetProp(c_propPaddingBottom); }
			set	{ SetProp(c_propPaddingBottom, value); }
		}

		[XmlAttribute("BorderLeft")]
		[OptionMarker]
		private LineDef _borderLeft
		{
                        get { return (LineDef)GetProp(c_propBorderLeft); }
			set	{ SetProp(c_propBorderLeft, value); }
		}

		[XmlAttribute("BorderRight")]
		[OptionMarker]
		private LineDef _borderRight
		{
                        get { return (LineDef)GetProp(c_propBorderRight); }
			set	{ SetProp(c_propBorderRight, value); }
		}

		[XmlAttribute("BorderTop")]
		[OptionMarker]
		private LineDef _borderTop
		{
                        get	{ return	(LineDef)GetProp(c_propBorderTop); }
			set	{ SetProp(c_propBorderTop, value); }
		}

		[XmlAttribute("BorderBottom")]
		[OptionMarker]
		private LineDef _borderBottom
		{
                        get	{ return	(LineDef)GetProp(c_propBorderBottom); }
			set	{ SetProp(c_propBorderBottom, value); }
		}

		[XmlAttribute("BorderRadiusX")]
		[OptionMarker]
		private LengthBase _borderRadiusX
		{
                        get	{ return	(LengthBase)GetProp(c_propBorderRadiusX); }
			set	{ SetProp(c_propBorderRadiusX, value); }
		}

		[XmlAttribute("BorderRadiusY")]
		[OptionMarker]
		private LengthBase _borderRadiusY
		{
                        get { return (LengthBase)GetProp(c_propBorderRadiusY); }
			set	{ SetProp(c_propBorderRadiusY, value); }
		}


		// ImageAlign Properties
		[XmlAttribute("IA_AlignHorz")]
		[OptionMarker]
		private ImageAlignHorzEnum _imageAlign_AlignHorz
		{
                        get
			{
                                return (ImageAlignHorzEnum)GetProp(c_propImageAlignAlignHorz);
			}
			set
			{
				SetProp(c_propImageAlignAlignHorz, value);
			}
		}

		[XmlAttribute("IA_AlignVert")]
		[OptionMarker]
		private ImageAlignVertEnum _imageAlign_AlignVert
		{
                        get
			{
                                return (ImageAlignVertEnum)GetProp(c_propImageAlignAlignVert);
				}
			set
			{
				SetProp(c_propImageAlignAlignVert, value);
			}
		}

		[XmlAttribute("IA_StretchHorz")]
		[OptionMarker]
		private bool _imageAlign_StretchHorz
		{
                        get { return (bool)GetProp(c_propImageAlignStretchHorz); }
			set	{ SetProp(c_propImageAlignStretchHorz, value); }
		}

		[XmlAttribute("IA_StretchVert")]
		[OptionMarker]
		private bool _imageAlign_StretchVert
		{
                        get { return (bool)GetProp(c_propImageAlignStretchVert); }
			set	{ SetProp(c_propImageAlignStretchVert, value); }
		}

		[XmlAttribute("IA_KeepAspectRatio")]
		[OptionMarker]
		private bool _imageAlign_KeepAspectRatio
		{
                        get
			{
                                return (bool)GetProp(c_propImageAlignKeepAspectRatio);
			}
			set
			{
				SetProp(c_propImageAlignKeepAspectRatio, value);
			}
		}

		[XmlAttribute("IA_TileHorz")]
		[OptionMarker]
		private bool _imageAlign_TileHorz
		{
                        get

			{
                                return (bool)GetProp(c_propImageAlignTileHorz);
			}
			set
			{
				SetProp(c_propImageAlignTileHorz, value);
			}
		}

		[XmlAttribute("IA_TileVert")]
		[OptionMarker]
		private bool _imageAlign_TileVert
		{
                        get

			{
                                return (bool)GetProp(c_propImageAlignTileVert);
				}
			set
			{
				SetProp(c_propImageAlignTileVert, value);
			}
		}


		// BackgroundImageAlign Properties
		[XmlAttribute("BIA_AlignHorz")]
		[OptionMarker]
		private ImageAlignHorzEnum _backgroundImageAlign_AlignHorz
		{
                        get
			{
                                return (ImageAlignHorzEnum)GetProp(c_propBackgroundImageAlignAlignHorz);
			}
			set
			{
				SetProp(c_propBackgroundImageAlignAlignHorz, value);
			}
		}

		[XmlAttribute("BIA_AlignVert")]
		[OptionMarker]
		private ImageAlignVertEnum _backgroundImageAlign_AlignVert
		{
                        get
			{
                                return (ImageAlignVertEnum)GetProp(c_propBackgroundImageAlignAlignVert);
			}
			set
			{
				SetProp(c_propBackgroundImageAlignAlignVert, value);
			}
		}

		[XmlAttribute("BIA_StretchHorz")]
		[OptionMarker]
		private bool _backgroundImageAlign_StretchHorz
		{
                        get { return (bool)GetProp(c_propBackgroundImageAlignStretchHorz); }
			set	{ SetProp(c_propBackgroundImageAlignStretchHorz, value); }
		}

		[XmlAttribute("BIA_StretchVert")]
		[OptionMarker]
		private bool _backgroundImageAlign_StretchVert
		{
                        get { return (bool)GetProp(c_propBackgroundImageAlignStretchVert); }
			set	{ SetProp(c_propBackgroundImageAlignStretchVert, value); }
		}

		[XmlAttribute("BIA_KeepAspectRatio")]
		[OptionMarker]
		private bool _backgroundImageAlign_KeepAspectRatio
		{
                        get
			{
                                return (bool)GetProp(c_propBackgroundImageAlignKeepAspectRatio);
			}
			set
			{
				SetProp(c_propBackgroundImageAlignKeepAspectRatio, value);
			}
		}

		[XmlAttribute("BIA_TileHorz")]
		[OptionMarker]
		private bool _backgroundImageAlign_TileHorz
		{
                        get

			{
                                return (bool)GetProp(c_propBackgroundImageAlignTileHorz);
			}
			set
			{
				SetProp(c_propBackgroundImageAlignTileHorz, value);
			}
		}

		[XmlAttribute("BIA_TileVert")]
		[OptionMarker]
		private bool _backgroundImageAlign_TileVert
		{
                        get

			{
                                return (bool)GetProp(c_propBackgroundImageAlignTileVert);
				}
			set
			{
				SetProp(c_propBackgroundImageAlignTileVert, value);
			}
		}


		[XmlElement("BackgroundImage")]
		[SerializationType(C1TypeSerializationEnum.None)]
		[OptionMarker]
		private DictionaryImageLink _backgroundImage
		{
                        get
			{
				return	(DictionaryImageLink)GetProp(c_propBackgroundImage);
			}
			set
			{
				SetProp(c_propBackgroundImage, value);
			}
		}

		[XmlElement("Brush")]
		[SerializationType(C1TypeSerializationEnum.None)]
		[OptionMarker]
		private C1DBrush _brush
		{
                        get
			{
				// Wraps the stored Brush in a new C1DBrush for XML. The setter stores the Brush
				// returned by BuildBrush; _shapeFillBrush does the same for its own id.
				return new C1DBrush((Brush)GetProp(c_propBrush));
			}
			set
			{
				SetProp(c_propBrush, value.BuildBrush());
			}
		}

		[XmlAttribute("TextColor")]
		[OptionMarker]
		private Color _textColor
		{
                        get
			{
				return (Color)GetProp(c_propTextColor);
			}
			set
			{
				SetProp(c_propTextColor, value);
			}
		}

		[XmlAttribute("TextAngle")]
		[OptionMarker]
		private float _textAngle
		{
                        get { return (float)GetProp(c_propTextAngle); }
			set	{ SetProp(c_propTextAngle, value); }
		}

		[XmlAttribute("TextAlignHorz")]
		[OptionMarker]
		private AlignHorzEnum _textAlignHorz
		{
                        get
			{
                                return (AlignHorzEnum)GetProp(c_propTextAlignHorz);
			}
			set
			{
				SetProp(c_propTextAlignHorz, value);
			}
		}

		[XmlAttribute("TextAlignVert")]
		[OptionMarker]
		private AlignVertEnum _textAlignVert
		{
                        get
			{
                                return (AlignVertEnum)GetProp(c_propTextAlignVert);
			}
			set
			{
				SetProp(c_propTextAlignVert, value);
			}
		}

		[XmlAttribute("LineSpacing")]
		[OptionMarker]
		private float _lineSpacing
		{
                        get { return (float)GetProp(c_propLineSpacing); }
			set	{ SetProp(c_propLineSpacing, value); }
		}

		[XmlAttribute("WordWrap")]
		[OptionMarker]
		private bool _wordWrap
		{
                        get { return (bool)GetProp(c_propWordWrap); }
			set	{ SetProp(c_propWordWrap, value); }
		}

		[XmlAttribute("TextPosition")]
		[OptionMarker]
		private TextPositionEnum _textPosition
		{
                        get
			{
                                return (TextPositionEnum)GetProp(c_propTextPosition);
			}
			set
			{
				SetProp(c_propTextPosition, value);
			}
		}

		[XmlAttribute("TreatLastLineNotEndOfParagraph")]
		[OptionMarker]
		private bool _treatLastLineNotEndOfParagraph
		{
                        get { return (bool)GetProp(c_propTreatLastLineNotEndOfParagraph); }
			set	{ SetProp(c_propTreatLastLineNotEndOfParagraph, value); }
		}

		[XmlAttribute("EolIsEndOfParagraph")]
		[OptionMarker]
		private bool _eolIsEndOfParagraph
		{
                        get { return (bool)GetProp(c_propEolIsEndOfParagraph); }
			set	{ SetProp(c_propEolIsEndOfParagraph, value); }
		}

		[XmlAttribute("MeasureTrailingSpaces")]
		[OptionMarker]
		private bool _measureTrailingSpaces
		{
                        get { return (bool)GetProp(c_propMeasureTrailingSpaces); }
			set	{ SetProp(c_propMeasureTrailingSpaces, value); }
		}

		[XmlAttribute("BackColor")]
		[OptionMarker]
		private Color _backColor
		{
                        get
			{
				return (Color)GetProp(c_propBackColor);
			}
			set
			{
				SetProp(c_propBackColor, value);
			}
		}

		[XmlElement("ActiveHyperlinkAttrs")]
		[OptionMarker]
		private C1HyperlinkAttrs _activeHyperlinkAttrs
		{
			get	{ return (C1HyperlinkAttrs)GetProp(c_propActiveHyperlinkAttrs); }
			set	{ SetProp(c_propActiveHyperlinkAttrs, value); }
		}

		[XmlElement("HyperlinkAttrs")]
		[OptionMarker]
		private C1HyperlinkAttrs _hyperlinkAttrs
		{
			get	{ return (C1HyperlinkAttrs)GetProp(c_propHyperlinkAttrs); }
			set	{ SetProp(c_propHyperlinkAttrs, value); }
		}

		[XmlElement("VisitedHyperlinkAttrs")]
		[OptionMarker]
		private C1HyperlinkAttrs _visitedHyperlinkAttrs
		{
                        get	{ return (C1HyperlinkAttrs)GetProp(c_propVisitedHyperlinkAttrs); }
			set	{ SetProp(c_propVisitedHyperlinkAttrs, value); }
		}

		[XmlElement("HoverHyperlinkAttrs")]
		[OptionMarker]
		private C1HyperlinkAttrs _hoverHyperlinkAttrs
		{
                        get	{ return (C1HyperlinkAttrs)GetProp(c_propHoverHyperlinkAttrs); }
			set	{ SetProp(c_propHoverHyperlinkAttrs, value); }
		}

		[XmlAttribute("MinOrphanLines")]
		[OptionMarker]
		private int _minOrphanLines
		{
                        get { return (int)GetProp(c_propMinOrphanLines); }
			set	{ SetProp(c_propMinOrphanLines, value); }
		}

		[XmlAttribute("ClientAreaOnly")]
		[OptionMarker]
		private bool _clientAreaOnly
		{
                        get { return (bool)GetProp(c_propClientAreaOnly); }
			set	{ SetProp(c_propClientAreaOnly, value); }
		}

		[XmlAttribute("ShapeFillColor")]
		[OptionMarker]
		private Color _shapeFillColor
		{
                        get
			{
				return (Color)GetProp(c_propShapeFillColor);
			}
			set
			{
				SetProp(c_propShapeFillColor, value);
			}
		}

		[XmlElement("ShapeFillBrush")]
		[SerializationType(C1TypeSerializationEnum.None)]
		[OptionMarker]
		private C1DBrush _shapeFillBrush
		{
                        get

			{
				return new C1DBrush((Brush)GetProp(c_propShapeFillBrush));
			}
			set
			{
				SetProp(c_propShapeFillBrush, value.BuildBrush());
			}
		}

		[XmlAttribute("ShapeLine")]
		[OptionMarker]
		private LineDef _shapeLine
		{
                        get
			{
				return (LineDef)GetProp(c_propShapeLine);
			}
			set
			{
				SetProp(c_propShapeLine, value);
			}
		}

		[XmlAttribute("FlowAlign")]
		[OptionMarker]
		private FlowAlignEnum _flowAlign
		{
                        get
			{
                                return (FlowAlignEnum)GetProp(c_propFlowAlign);
			}
			set
			{
				SetProp(c_propFlowAlign, value);
			}
		}

		[XmlAttribute("FlowAlignChildren")]
		[OptionMarker]
		private FlowAlignEnum _flowAlignChildren
		{
                        get
			{
                                return (FlowAlignEnum)GetProp(c_propFlowAlignChildren);
			}
			set
			{
				SetProp(c_propFlowAlignChildren, value);
			}
		}

		[XmlAttribute("TextIndent")]
		[OptionMarker]
		private LengthBase _textIndent
		{
                        get
			{
				return	(LengthBase)GetProp(c_propTextIndent);
			}
			set
			{
				SetProp(c_propTextIndent, value);
			}
		}

		[XmlAttribute("CharSpacing")]
		[OptionMarker]
		private LengthBase _charSpacing
		{
                        get
			{
				return	(LengthBase)GetProp(c_propCharSpacing);
			}
			set
			{
				SetProp(c_propCharSpacing, value);
			}
		}

		[XmlAttribute("CharWidth")]
		[OptionMarker]
		private float _charWidth
		{
                        get { return (float)GetProp(c_propCharWidth); }
			set	{ SetProp(c_propCharWidth, value); }
		}

		[XmlAttribute("WordWrapMode")]
		[OptionMarker]
		private WordWrapMode _wordWrapMode
		{
                        get
			{
                                return (WordWrapMode)GetProp(c_propWordWrapMode);
			}
			set
			{
				SetProp(c_propWordWrapMode, value);
			}
		}

		[XmlAttribute("ShadowTransparency")]
		[OptionMarker]
		private float _shadowTransparency
		{
                        get { return (float)GetProp(c_propShadowTransparency); }
			set
			{
				SetProp(c_propShadowTransparency, value);
			}
		}

		[XmlAttribute("ShadowSize")]
		[OptionMarker]
		private float _shadowSize
		{
                        get { return (float)GetProp(c_propShadowSize); }
			set	{ SetProp(c_propShadowSize, value); }
		}

		[XmlAttribute("ShadowDistance")]
		[OptionMarker]
		private LengthBase _shadowDistance
		{
                        get	{ return	(LengthBase)GetProp(c_propShadowDistance); }
			set	{ SetProp(c_propShadowDistance, value); }
		}

		[XmlAttribute("ShadowAngle")]
		[OptionMarker]
		private float _shadowAngle
		{
                        get { return (float)GetProp(c_propShadowAngle); }
			set	{ SetProp(c_propShadowAngle, value); }
		}

		[XmlAttribute("GridLineLeft")]
		[OptionMarker]
		private LineDef _gridLineLeft
		{
                        get
			{
				return (LineDef)GetProp(c_propGridLineLeft);
			}
			set
			{
				SetProp(c_propGridLineLeft, value);
			}
		}

		[XmlAttribute("GridLineRight")]
		[OptionMarker]
		private LineDef _gridLineRight
		{
                        get
			{
				return (LineDef)GetProp(c_propGridLineRight);
			}
			set
			{
				SetProp(c_propGridLineRight, value);
			}
		}

		[XmlAttribute("GridLineTop")]
		[OptionMarker]
		private LineDef _gridLineTop
		{
                        get
			{
				return (LineDef)GetProp(c_propGridLineTop);
			}
			set
			{
				SetProp(c_propGridLineTop, value);
			}
		}

		[XmlAttribute("GridLineBottom")]
		[OptionMarker]
		private LineDef _gridLineBottom
		{
                        get
			{
				return (LineDef)GetProp(c_propGridLineBottom);
			}
			set
			{
				SetProp(c_propGridLineBottom, value);
			}
		}

		[XmlAttribute("GridLineVert")]
		[OptionMarker]
		private LineDef _gridLineVert
		{
                        get
			{
				return (LineDef)GetProp(c_propGridLineVert);
			}
			set
			{
				SetProp(c_propGridLineVert, value);
			}
		}

		[XmlAttribute("GridLineHorz")]
		[OptionMarker]
		private LineDef _gridLineHorz
		{
                        get
			{
				return (LineDef)GetProp(c_propGridLineHorz);
			}
			set
			{
				SetProp(c_propGridLineHorz, value);
			}
		}

		[XmlAttribute("Font")]
		[OptionMarker]
		private string _font
		{
                        get
			{
				// Reads the stored Font as an invariant-culture string. The setter stores the
				// string unchanged, and it stays a string until SerializeOwner or NS_Deserialize
				// converts it back.
				return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(null, CultureInfo.InvariantCulture, GetProp(c_propFont));
			}
			set
			{
				SetProp(c_propFont, value);
			}
		}

		[XmlAttribute("FontName")]
		[OptionMarker]
		private string _fontName
		{
                        get
			{
				return (string)GetProp(c_propFontName);
			}
			set
			{
				SetProp(c_propFontName, value);
			}
		}

		[XmlAttribute("FontSize")]
		[OptionMarker]
		private float _fontSize
		{
                        get { return (float)GetProp(c_propFontSize); }
			set	{ SetProp(c_propFontSize, value); }
		}

		[XmlAttribute("FontBold")]
		[OptionMarker]
		private bool _fontBold
		{
                        get { return (bool)GetProp(c_propFontBold); }
			set	{ SetProp(c_propFontBold, value); }
		}

		[XmlAttribute("FontItalic")]
		[OptionMarker]
		private bool _fontItalic
		{
                        get { return (bool)GetProp(c_propFontItalic); }
			set	{ SetProp(c_propFontItalic, value); }
		}

		[XmlAttribute("FontUnderline")]
		[OptionMarker]
		private bool _fontUnderline
		{
                        get { return (bool)GetProp(c_propFontUnderline); }
			set	{ SetProp(c_propFontUnderline, value); }
		}

		[XmlAttribute("FontStrikeout")]
		[OptionMarker]
		private bool _fontStrikeout
		{
                        get { return (bool)GetProp(c_propFontStrikeout); }
			set	{ SetProp(c_propFontStrikeout, value); }
                }
                #endregion ** xml serialization

		/// <summary>
		/// Local-only lookup: returns the stored object or null, without consulting parents, the
		/// owner or defaults.
		/// </summary>
		private object GetProp(int propKey)
		{
			int index = GetPropIndex(propKey);

			if (index != -1)
				return _values.Values[index];

			return null;
		}

		/// <summary>
		/// Creates the table on demand and stores the value as given, without touching flags or a
		/// stored Font.
		/// </summary>
		private void SetProp(int propKey, object value)
		{
			if(_values == null)
				_values = new ValuesTable();

			_values.SetValue(propKey, value);
		}

		/// <summary>
		/// Answers a font attribute from a locally stored Font. A style whose Font is Arial 12 bold
		/// therefore reports FontSize 12 and FontBold true without separate entries. Returns null
		/// for other ids or when no Font is stored here.
		/// </summary>
		private object GetFontPropValue(int propKey)
		{
			int fontIndex = GetPropIndex(c_propFont);

			if (fontIndex != -1)
			{
				switch (propKey)
				{
					case c_propFontName:		return ((Font)_values.Values[fontIndex]).Name;
					case c_propFontSize:		return ((Font)_values.Values[fontIndex]).Size;
					case c_propFontBold:		return ((Font)_values.Values[fontIndex]).Bold;
					case c_propFontItalic:		return ((Font)_values.Values[fontIndex]).Italic;
					case c_propFontUnderline:	return ((Font)_values.Values[fontIndex]).Underline;
					case c_propFontStrikeout:	return ((Font)_values.Values[fontIndex]).Strikeout;
				}
			}

			return null;
		}

		#region ** style properties descriptions
		/// <summary>
		/// Positions must match the c_prop ids. Ambient true sends an unset value up AmbientParent
		/// and the owner's ambient lookups, and false sends it up Parent and the owner's
		/// non-ambient lookup. GetPropValue returns the default only when the whole chain yields
		/// null, so a null default leaves callers to handle null.
		/// </summary>
		private static readonly PropDesc[] s_PropDescs = {
	new PropDesc("SpacingLeft",						false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("SpacingTop",						false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("SpacingRight",					false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("SpacingBottom",					false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("BorderLeft",						false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("BorderTop",						false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("BorderRight",						false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("BorderBottom",					false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("PaddingLeft",						false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("PaddingTop",						false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("PaddingRight",					false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("PaddingBottom",					false, null, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("ImageAlign_AlignHorz",		true, ImageAlignHorzEnum.Left, typeof(ImageAlignHorzEnum), typeof(ImageAlignHorzEnumPropSerializer)),
	new PropDesc("ImageAlign_AlignVert",		true, ImageAlignVertEnum.Top, typeof(ImageAlignVertEnum), typeof(ImageAlignVertEnumPropSerializer)),
	new PropDesc("ImageAlign_StretchHorz",	true, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("ImageAlign_StretchVert",	true, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("ImageAlign_KeepAspectRatio",true, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("ImageAlign_TileHorz",		true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("ImageAlign_TileVert",		true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("BackgroundImageAlign_AlignHorz",		false, ImageAlignHorzEnum.Left, typeof(ImageAlignHorzEnum), typeof(ImageAlignHorzEnumPropSerializer)),
	new PropDesc("BackgroundImageAlign_AlignVert",		false, ImageAlignVertEnum.Top, typeof(ImageAlignVertEnum), typeof(ImageAlignVertEnumPropSerializer)),
	new PropDesc("BackgroundImageAlign_StretchHorz",	false, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("BackgroundImageAlign_StretchVert",	false, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("BackgroundImageAlign_KeepAspectRatio",false, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("BackgroundImageAlign_TileHorz",		false, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("BackgroundImageAlign_TileVert",		false, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("BackgroundImage",				false, null, typeof(DictionaryImageLink), typeof(DictionaryImageLinkPropSerializer)),
	new PropDesc("Font",						true, new Font(c_DefFontName, c_DefFontSize), typeof(Font), typeof(FontPropSerializer)),
	new PropDesc("Brush",						false, null, typeof(Brush), typeof(BrushPropSerializer)),
	new PropDesc("TextColor",					true, Color.Black, typeof(Color), typeof(ColorPropSerializer)),
	new PropDesc("TextAngle",					true, 0f, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("TextAlignHorz",				true, AlignHorzEnum.Left, typeof(AlignHorzEnum), typeof(AlignHorzEnumPropSerializer)),
	new PropDesc("TextAlignVert",				true, AlignVertEnum.Top, typeof(AlignVertEnum), typeof(AlignVertEnumPropSerializer)),
	new PropDesc("LineSpacing",					true, 100f, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("WordWrap",					true, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("TextPosition",				false, TextPositionEnum.Normal, typeof(TextPositionEnum), typeof(TextPositionEnumPropSerializer)),
	new PropDesc("VisitedHyperlinkAttrs",			true, C1HyperlinkTextAttrs.VisitedDefault, typeof(C1HyperlinkTextAttrs), typeof(C1HyperlinkTextAttrsPropSerializer)),
	new PropDesc("HoverHyperlinkAttrs",				true, C1HyperlinkTextAttrs.HoverDefault, typeof(C1HyperlinkTextAttrs), typeof(C1HyperlinkTextAttrsPropSerializer)),
	new PropDesc("TreatLastLineNotEndOfParagraph",	true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("EolIsEndOfParagraph",				true, true, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("MeasureTrailingSpaces",			true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("GridLineLeft",					false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("GridLineTop",						false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("GridLineRight",					false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("GridLineBottom",					false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("GridLineVert",					false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("GridLineHorz",					false, null, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("BackColor",					false, Color.Empty, typeof(Color), typeof(ColorPropSerializer)),
	new PropDesc("MinOrphanLines",				false, 0, typeof(int), typeof(IntPropSerializer)),
	new PropDesc("ClientAreaOnly",				false, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("ShapeLine",					false, LineDef.Default, typeof(LineDef), typeof(LineDefPropSerializer)),
	new PropDesc("ShapeFillBrush",				false, null, typeof(Brush), typeof(BrushPropSerializer)),
	new PropDesc("ShapeFillColor",				false, Color.Transparent, typeof(Color), typeof(ColorPropSerializer)),
	new PropDesc("HyperlinkAttrs",				true, C1HyperlinkTextAttrs.NormalDefault, typeof(C1HyperlinkTextAttrs), typeof(C1HyperlinkTextAttrsPropSerializer)),
	new PropDesc("ActiveHyperlinkAttrs",		true, null, typeof(C1HyperlinkTextAttrs), typeof(C1HyperlinkTextAttrsPropSerializer)),
	new PropDesc("FlowAlign",					false, FlowAlignEnum.Default, typeof(FlowAlignEnum), typeof(FlowAlignEnumPropSerializer)),
	new PropDesc("FlowAlignChildren",			false, FlowAlignEnum.Near, typeof(FlowAlignEnum), typeof(FlowAlignEnumPropSerializer)),
	new PropDesc("TextIndent",					false, null, typeof(LengthBase), typeof(LengthBasePropSerializer)),
	new PropDesc("FontName",					true, c_DefFontName, typeof(string), typeof(StringPropSerializer)),
	new PropDesc("FontSize",					true, c_DefFontSize, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("FontBold",					true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("FontItalic",					true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("FontUnderline",				true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("FontStrikeout",				true, false, typeof(bool), typeof(BoolPropSerializer)),
	new PropDesc("CharSpacing",					true, LengthAbs.Predefined.Empty, typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("CharWidth",					true, 100f, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("RadiusX",						false, null, typeof(LengthBase), typeof(LengthBasePropSerializer)),
	new PropDesc("RadiusY",						false, null, typeof(LengthBase), typeof(LengthBasePropSerializer)),
	new PropDesc("WordWrapMode",				true, WordWrapMode.Normal, typeof(WordWrapMode), typeof(WordWrapModePropSerializer)),
	new PropDesc("ShadowTransparency",			true, 100f, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("ShadowSize",					true, 100f, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("ShadowDistance",				true, new LengthAbs(2, UnitTypeEnum.Mm), typeof(LengthAbs), typeof(LengthBasePropSerializer)),
	new PropDesc("ShadowAngle",					true, 45f, typeof(float), typeof(FloatPropSerializer)),
	new PropDesc("ShadowColor",					true, Color.Black, typeof(Color), typeof(ColorPropSerializer)),
	new PropDesc("RightToLeft",					true, false, typeof(bool), typeof(BoolPropSerializer))
		};

		/// <summary>
		/// Per-property metadata. Name is used for the XML name lists and for case-insensitive
		/// lookup, Ambient chooses the inheritance chain, DefaultValue ends every lookup, and
		/// SerializerType is created for each stored value when writing XML.
		/// </summary>
		private struct PropDesc
		{
			public string	Name;
			public bool		Ambient;
			public object	DefaultValue;
			public Type		Type;
			public Type SerializerType;

			public PropDesc(string name, bool ambient, object defaultValue, Type type, Type serializerType)
			{
				Name = name;
				Ambient = ambient;
				DefaultValue = defaultValue;
				Type = type;

				SerializerType = serializerType;
			}
		}
		#endregion

		#region ** serializers
		/// <summary>
		/// Base of the XML value carriers. Name holds the descriptor name and each subclass holds
		/// one typed Value. Subclass setters cast their input, so a value of another type raises
		/// InvalidCastException.
		/// </summary>
		[ClassSerialization(true)]
		internal abstract class PropSerializer
		{
			[XmlAttribute("Name")]
			private string _name;

			public abstract object Value { get; set; }

			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}
		}

		/// <summary>
		/// Each typed carrier below stores its value in a private field marked as the "Value" XML
		/// attribute or element. For enums, floats and bools, the getter returns the field boxed.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class BoolPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private bool _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (bool)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class IntPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private int _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (int)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class FloatPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private float _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (float)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class LengthBasePropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private LengthBase _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (LengthBase)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class LineDefPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private LineDef _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (LineDef)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class ImageAlignHorzEnumPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private ImageAlignHorzEnum _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (ImageAlignHorzEnum)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class ImageAlignVertEnumPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private ImageAlignVertEnum _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (ImageAlignVertEnum)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class StringPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private string _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (string)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class DictionaryImageLinkPropSerializer : PropSerializer
		{
			[XmlElement("Value")]
			[SerializationType(C1TypeSerializationEnum.None)]
			private DictionaryImageLink _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (DictionaryImageLink)value; }
			}
		}

		/// <summary>
		/// The Value setter accepts a Font but keeps its invariant-culture string, and the getter
		/// returns that string. This is why fonts come back into the table as strings and need
		/// converting afterwards.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class FontPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private string _value;

			public override object Value
			{
				get { return _value; }
				set { _value = TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(null, CultureInfo.InvariantCulture, (Font)value); }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class AlignHorzEnumPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private AlignHorzEnum _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (AlignHorzEnum)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class AlignVertEnumPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private AlignVertEnum _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (AlignVertEnum)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class TextPositionEnumPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private TextPositionEnum _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (TextPositionEnum)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class C1HyperlinkTextAttrsPropSerializer : PropSerializer
		{
			[XmlElement("Value")]
			private C1HyperlinkTextAttrs _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (C1HyperlinkTextAttrs)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class FlowAlignEnumPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private FlowAlignEnum _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (FlowAlignEnum)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class WordWrapModePropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private WordWrapMode _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (WordWrapMode)value; }
			}
		}
		    
                [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "C1.TalreNex.Serialization")]
		internal class BrushPropSerializer : PropSerializer
		{
			/// <summary>
			/// XML sees the brush as a C1DBrush element built from the stored Brush; reading the
			/// element back calls BuildBrush to get the Brush again.
			/// </summary>
			[XmlElement("Brush")]
			[SerializationType(C1TypeSerializationEnum.None)]
			private C1DBrush SerializeValue
			{
				get	{ return new C1DBrush(_value); }
				set	{ _value = value.BuildBrush(); }
			}
			private Brush _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (Brush)value; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId="C1.TalreNex.Serialization")]
		internal class ColorPropSerializer : PropSerializer
		{
			[XmlAttribute("Value")]
			private Color _value;

			public override object Value
			{
				get { return _value; }
				set { _value = (Color)value; }
			}
		}

		#endregion
	
		#region ** style temporal objects
		/// <summary>
		/// Base for the group views. A view holds only the style reference and a set of ids, so it
		/// owns no data, and every read or write goes to that style's tables at the moment it is
		/// made.
		/// </summary>
		private class StyleTempObject
		{
			protected Style m_Style;

			public StyleTempObject(Style style)
			{
				System.Diagnostics.Debug.Assert(style != null);

				m_Style = style;
			}
		}
   
		/// <summary>
		/// View over four LengthBase ids, used for both Padding and Spacing by passing different
		/// ids. Getters resolve through GetPropValue, so they include inherited values and
		/// defaults. Setters accept only absolute units.
		/// </summary>
		private class OffsetsTemp : StyleTempObject, IOffsets
		{
			private int _left;
			private int _top;
			private int _right;
			private int _bottom;

			public OffsetsTemp(Style style, int left, int top, int right, int bottom)
				: base(style)
			{
				_left = left;
				_top = top;
				_right = right;
				_bottom = bottom;
			}

			/// <summary>
			/// Rejects a Unit that is not absolute by throwing before anything is written, so a
			/// failed set leaves the style unchanged.
			/// </summary>
			private void CheckWidth(Unit width)
			{
				if (!width.IsAbs)
				{
					throw new Exception(string.Format("Spacing or Padding defined as [{0}] but it must be specified in absolute units.", width));
				}
			}

			public Unit Left
			{
				// These descriptors default to null, so GetPropValue can return null here; the
				// result is wrapped in a Unit either way.
				get { return new Unit((LengthBase)m_Style.GetPropValue(_left, null)); }
				set { CheckWidth(value); m_Style.SetPropValue(_left, value.AsUnit); }
			}

			public Unit Top
			{
				get { return new Unit((LengthBase)m_Style.GetPropValue(_top, null)); }
				set { CheckWidth(value); m_Style.SetPropValue(_top, value.AsUnit); }
			}

			public Unit Right
			{
				get { return new Unit((LengthBase)m_Style.GetPropValue(_right, null)); }
				set { CheckWidth(value); m_Style.SetPropValue(_right, value.AsUnit); }
			}

			public Unit Bottom
			{
				get { return new Unit((LengthBase)m_Style.GetPropValue(_bottom, null)); }
				set { CheckWidth(value); m_Style.SetPropValue(_bottom, value.AsUnit); }
			}

			/// <summary>
			/// Checks the unit once, then writes the same length to all four sides.
			/// </summary>
			public Unit All
			{
				set
				{
					CheckWidth(value);
					m_Style.SetPropValue(_left, value.AsUnit);
					m_Style.SetPropValue(_top, value.AsUnit);
					m_Style.SetPropValue(_right, value.AsUnit);
					m_Style.SetPropValue(_bottom, value.AsUnit);
				}
			}

			/// <summary>
			/// The expression accessors work on this style's expression table only and are
			/// independent of the value setters; an empty string removes the expression.
			/// </summary>
			public string LeftExpr { get { return m_Style.GetPropExpr(_left); } set { m_Style.SetPropExpr(_left, value); } }
			public string TopExpr { get { return m_Style.GetPropExpr(_top); } set { m_Style.SetPropExpr(_top, value); } }
			public string RightExpr { get { return m_Style.GetPropExpr(_right); } set { m_Style.SetPropExpr(_right, value); } }
			public string BottomExpr { get { return m_Style.GetPropExpr(_bottom); } set { m_Style.SetPropExpr(_bottom, value); } }

			/// <summary>
			/// Removes only local values; expressions for these ids stay in place.
			/// </summary>
			void IOffsets.ResetAll()
			{
				m_Style.DeletePropValue(_left);
				m_Style.DeletePropValue(_top);
				m_Style.DeletePropValue(_right);
				m_Style.DeletePropValue(_bottom);
			}

			void IOffsets.ResetLeft() { m_Style.DeletePropValue(_left); }
			/// <summary>
			/// True only for a value stored locally on this style, not for one it inherits.
			/// </summary>
			bool IOffsets.HasLeft { get { return m_Style.GetPropIndex(_left) >= 0; } }

			void IOffsets.ResetTop() { m_Style.DeletePropValue(_top); }
			bool IOffsets.HasTop { get { return m_Style.GetPropIndex(_top) >= 0; } }

			void IOffsets.ResetRight() { m_Style.DeletePropValue(_right); }
			bool IOffsets.HasRight { get { return m_Style.GetPropIndex(_right) >= 0; } }

			void IOffsets.ResetBottom() { m_Style.DeletePropValue(_bottom); }
			bool IOffsets.HasBottom { get { return m_Style.GetPropIndex(_bottom) >= 0; } }
		}

		/// <summary>
		/// View over four LineDef sides plus two corner radii. Only the radii go through the
		/// absolute-unit check; sides accept any LineDef, including null, which removes the local
		/// value.
		/// </summary>
		private class BordersTemp : StyleTempObject, IBorders
		{
			private int _left;
			private int _top;
			private int _right;
			private int _bottom;
			private int _radiusX;
			private int _radiusY;

			public BordersTemp(Style style, int left, int top, int right, int bottom, int radiusX, int radiusY)
				: base(style)
			{
				_left = left;
				_top = top;
				_right = right;
				_bottom = bottom;
				_radiusX = radiusX;
				_radiusY = radiusY;
			}

			private void CheckWidth(Unit width)
			{
				if (!width.IsAbs)
				{
					throw new Exception(string.Format("RadiusX or RadiusY defined as [{0}] but it must be specified in absolute units.", width));
				}
			}

			public LineDef Left
			{
				get { return (LineDef)m_Style.GetPropValue(_left, null); }
				set { m_Style.SetPropValue(_left, value); }
			}

			public LineDef Top
			{
				get { return (LineDef)m_Style.GetPropValue(_top, null); }
				set { m_Style.SetPropValue(_top, value); }
			}

			public LineDef Right
			{
				get { return (LineDef)m_Style.GetPropValue(_right, null); }
				set { m_Style.SetPropValue(_right, value); }
			}

			public LineDef Bottom
			{
				get { return (LineDef)m_Style.GetPropValue(_bottom, null); }
				set { m_Style.SetPropValue(_bottom, value); }
			}

			public LineDef All
			{
				set
				{
					m_Style.SetPropValue(_left, value);
					m_Style.SetPropValue(_top, value);
					m_Style.SetPropValue(_right, value);
					m_Style.SetPropValue(_bottom, value);
				}
			}

			public Unit RadiusX
			{
				get { return new Unit((LengthBase)m_Style.GetPropValue(_radiusX, null)); }
				set { CheckWidth(value); m_Style.SetPropValue(_radiusX, value.AsUnit); }
			}

			public Unit RadiusY
			{
				get { return new Unit((LengthBase)m_Style.GetPropValue(_radiusY, null)); }
				set { CheckWidth(value); m_Style.SetPropValue(_radiusY, value.AsUnit); }
			}

			/// <summary>
			/// True only when both radii resolve to non-empty LengthAbs values. A null radius, or
			/// one held as another LengthBase type that the 'as' cast turns into null, counts as
			/// not round.
			/// </summary>
			public bool IsRound
			{
				get
				{
					LengthAbs length = m_Style.GetPropValue(_radiusX, null) as LengthAbs;

					if (length == null || length.IsEmpty)
						return false;

					length = m_Style.GetPropValue(_radiusY, null) as LengthAbs;

					if (length == null || length.IsEmpty)
						return false;

					return true;
				}
			}

			public string LeftExpr { get { return m_Style.GetPropExpr(_left); } set { m_Style.SetPropExpr(_left, value); } }
			public string TopExpr { get { return m_Style.GetPropExpr(_top); } set { m_Style.SetPropExpr(_top, value); } }
			public string RightExpr { get { return m_Style.GetPropExpr(_right); } set { m_Style.SetPropExpr(_right, value); } }
			public string BottomExpr { get { return m_Style.GetPropExpr(_bottom); } set { m_Style.SetPropExpr(_bottom, value); } }
			public string RadiusXExpr { get { return m_Style.GetPropExpr(_radiusX); } set { m_Style.SetPropExpr(_radiusX, value); } }
			public string RadiusYExpr { get { return m_Style.GetPropExpr(_radiusY); } set { m_Style.SetPropExpr(_radiusY, value); } }

			void IBorders.ResetAll()
			{
				m_Style.DeletePropValue(_left);
				m_Style.DeletePropValue(_top);
				m_Style.DeletePropValue(_right);
				m_Style.DeletePropValue(_bottom);
				m_Style.DeletePropValue(_radiusX);
				m_Style.DeletePropValue(_radiusY);
			}

			void IBorders.ResetLeft() { m_Style.DeletePropValue(_left); }
			bool IBorders.HasLeft { get { return m_Style.GetPropIndex(_left) >= 0; } }

			void IBorders.ResetTop() { m_Style.DeletePropValue(_top); }
			bool IBorders.HasTop { get { return m_Style.GetPropIndex(_top) >= 0; } }

			void IBorders.ResetRight() { m_Style.DeletePropValue(_right); }
			bool IBorders.HasRight { get { return m_Style.GetPropIndex(_right) >= 0; } }

			void IBorders.ResetBottom() { m_Style.DeletePropValue(_bottom); }
			bool IBorders.HasBottom { get { return m_Style.GetPropIndex(_bottom) >= 0; } }

			void IBorders.ResetRadiusX() { m_Style.DeletePropValue(_radiusX); }
			bool IBorders.HasRadiusX { get { return m_Style.GetPropIndex(_radiusX) >= 0; } }

			void IBorders.ResetRadiusY() { m_Style.DeletePropValue(_radiusY); }
			bool IBorders.HasRadiusY { get { return m_Style.GetPropIndex(_radiusY) >= 0; } }
		}

		/// <summary>
		/// One class serves both ImageAlign and BackgroundImageAlign. The caller supplies the seven
		/// ids, and those ids also decide whether unset values are inherited through AmbientParent
		/// or Parent.
		/// </summary>
		private class ImageAlignTemp : StyleTempObject, IImageAlign
		{
			private int _alignHorz;
			private int _alignVert;
			private int _keepAspectRatio;
			private int _stretchHorz;
			private int _stretchVert;
			private int _tileHorz;
			private int _tileVert;

			public ImageAlignTemp(Style style, int alignHorz, int alignVert, int keepAspectRatio, int stretchHorz, int stretchVert, int tileHorz, int tileVert)
				: base(style)
			{
				_alignHorz = alignHorz;
				_alignVert = alignVert;
				_keepAspectRatio = keepAspectRatio;
				_stretchHorz = stretchHorz;
				_stretchVert = stretchVert;
				_tileHorz = tileHorz;
				_tileVert = tileVert;
			}

			public ImageAlignHorzEnum AlignHorz
			{
				get { return (ImageAlignHorzEnum)m_Style.GetPropValue(_alignHorz, null); }
				set { m_Style.SetPropValue(_alignHorz, value); }
			}

			public ImageAlignVertEnum AlignVert
			{
				get { return (ImageAlignVertEnum)m_Style.GetPropValue(_alignVert, null); }
				set { m_Style.SetPropValue(_alignVert, value); }
			}

			public bool KeepAspectRatio
			{
				get { return (bool)m_Style.GetPropValue(_keepAspectRatio, null); }
				set { m_Style.SetPropValue(_keepAspectRatio, value); }
			}

			public bool StretchHorz
			{
				get { return (bool)m_Style.GetPropValue(_stretchHorz, null); }
				set { m_Style.SetPropValue(_stretchHorz, value); }
			}

			public bool StretchVert
			{
				get { return (bool)m_Style.GetPropValue(_stretchVert, null); }
				set { m_Style.SetPropValue(_stretchVert, value); }
			}

			public bool TileHorz
			{
				get { return (bool)m_Style.GetPropValue(_tileHorz, null); }
				set { m_Style.SetPropValue(_tileHorz, value); }
			}

			public bool TileVert
			{
				get { return (bool)m_Style.GetPropValue(_tileVert, null); }
				set { m_Style.SetPropValue(_tileVert, value); }
			}

			/// <summary>
			/// StretchHorz, StretchVert and KeepAspectRatio all default to true, so BestFit reads
			/// true when nothing is set. Setting it false clears only KeepAspectRatio and leaves
			/// both stretches true. Setting it to its current value writes nothing.
			/// </summary>
			public bool BestFit
			{
				get { return (StretchHorz & StretchVert & KeepAspectRatio); }

				set
				{
					if (BestFit != value)
					{
						if (value)
						{
							StretchHorz = true;
							StretchVert = true;
							KeepAspectRatio = true;
						}
						else
						{
							KeepAspectRatio = false;
						}
					}
				}
			}

			public string AlignHorzExpr { get { return m_Style.GetPropExpr(_alignHorz); } set { m_Style.SetPropExpr(_alignHorz, value); } }
			public string AlignVertExpr { get { return m_Style.GetPropExpr(_alignVert); } set { m_Style.SetPropExpr(_alignVert, value); } }
			public string KeepAspectRatioExpr { get { return m_Style.GetPropExpr(_keepAspectRatio); } set { m_Style.SetPropExpr(_keepAspectRatio, value); } }
			public string StretchHorzExpr { get { return m_Style.GetPropExpr(_stretchHorz); } set { m_Style.SetPropExpr(_stretchHorz, value); } }
			public string StretchVertExpr { get { return m_Style.GetPropExpr(_stretchVert); } set { m_Style.SetPropExpr(_stretchVert, value); } }
			public string TileHorzExpr { get { return m_Style.GetPropExpr(_tileHorz); } set { m_Style.SetPropExpr(_tileHorz, value); } }
			public string TileVertExpr { get { return m_Style.GetPropExpr(_tileVert); } set { m_Style.SetPropExpr(_tileVert, value); } }

			void IImageAlign.ResetAll()
			{
				m_Style.DeletePropValue(_alignHorz);
				m_Style.DeletePropValue(_alignVert);
				m_Style.DeletePropValue(_keepAspectRatio);
				m_Style.DeletePropValue(_stretchHorz);
				m_Style.DeletePropValue(_stretchVert);
				m_Style.DeletePropValue(_tileHorz);
				m_Style.DeletePropValue(_tileVert);
			}

			void IImageAlign.ResetAlignHorz() { m_Style.DeletePropValue(_alignHorz); }
			bool IImageAlign.HasAlignHorz { get { return m_Style.GetPropIndex(_alignHorz) >= 0; } }

			void IImageAlign.ResetAlignVert() { m_Style.DeletePropValue(_alignVert); }
			bool IImageAlign.HasAlignVert { get { return m_Style.GetPropIndex(_alignVert) >= 0; } }

			void IImageAlign.ResetStretchHorz() { m_Style.DeletePropValue(_stretchHorz); }
			bool IImageAlign.HasStretchHorz { get { return m_Style.GetPropIndex(_stretchHorz) >= 0; } }

			void IImageAlign.ResetStretchVert() { m_Style.DeletePropValue(_stretchVert); }
			bool IImageAlign.HasStretchVert { get { return m_Style.GetPropIndex(_stretchVert) >= 0; } }

			void IImageAlign.ResetKeepAspectRatio() { m_Style.DeletePropValue(_keepAspectRatio); }
			bool IImageAlign.HasKeepAspectRatio { get { return m_Style.GetPropIndex(_keepAspectRatio) >= 0; } }

			void IImageAlign.ResetTileHorz() { m_Style.DeletePropValue(_tileHorz); }
			bool IImageAlign.HasTileHorz { get { return m_Style.GetPropIndex(_tileHorz) >= 0; } }

			void IImageAlign.ResetTileVert() { m_Style.DeletePropValue(_tileVert); }
			bool IImageAlign.HasTileVert { get { return m_Style.GetPropIndex(_tileVert) >= 0; } }
		}

		/// <summary>
		/// View over the six grid-line ids. Getters resolve with inheritance and defaults, and Has
		/// and Reset look only at this style's own entries.
		/// </summary>
		private class GridLinesTemp : StyleTempObject, IGridLines
		{
			private int _left;
			private int _top;
			private int _right;
			private int _bottom;
			private int _vert;
			private int _horz;

			public GridLinesTemp(Style style, int left, int top, int right, int bottom, int vert, int horz)
				: base(style)
			{
				_left = left;
				_top = top;
				_right = right;
				_bottom = bottom;
				_vert = vert;
				_horz = horz;
			}

			public LineDef Left
			{
				get { return (LineDef)m_Style.GetPropValue(_left, null); }
				set { m_Style.SetPropValue(_left, value); }
			}

			public LineDef Top
			{
				get { return (LineDef)m_Style.GetPropValue(_top, null); }
				set { m_Style.SetPropValue(_top, value); }
			}

			public LineDef Right
			{
				get { return (LineDef)m_Style.GetPropValue(_right, null); }
				set { m_Style.SetPropValue(_right, value); }
			}

			public LineDef Bottom
			{
				get { return (LineDef)m_Style.GetPropValue(_bottom, null); }
				set { m_Style.SetPropValue(_bottom, value); }
			}

			public LineDef Vert
			{
				get { return (LineDef)m_Style.GetPropValue(_vert, null); }
				set { m_Style.SetPropValue(_vert, value); }
			}

			public LineDef Horz
			{
				get { return (LineDef)m_Style.GetPropValue(_horz, null); }
				set { m_Style.SetPropValue(_horz, value); }
			}

			/// <summary>
			/// Writes one LineDef to all six ids, including the inner vertical and horizontal
			/// lines.
			/// </summary>
			public LineDef All
			{
				set
				{
					m_Style.SetPropValue(_left, value);
					m_Style.SetPropValue(_top, value);
					m_Style.SetPropValue(_right, value);
					m_Style.SetPropValue(_bottom, value);
					m_Style.SetPropValue(_vert, value);
					m_Style.SetPropValue(_horz, value);
				}
			}

			public string LeftExpr { get { return m_Style.GetPropExpr(_left); } set { m_Style.SetPropExpr(_left, value); } }
			public string TopExpr { get { return m_Style.GetPropExpr(_top); } set { m_Style.SetPropExpr(_top, value); } }
			public string RightExpr { get { return m_Style.GetPropExpr(_right); } set { m_Style.SetPropExpr(_right, value); } }
			public string BottomExpr { get { return m_Style.GetPropExpr(_bottom); } set { m_Style.SetPropExpr(_bottom, value); } }
			public string VertExpr { get { return m_Style.GetPropExpr(_vert); } set { m_Style.SetPropExpr(_vert, value); } }
			public string HorzExpr { get { return m_Style.GetPropExpr(_horz); } set { m_Style.SetPropExpr(_horz, value); } }

			void IGridLines.ResetAll()
			{
				m_Style.DeletePropValue(_left);
				m_Style.DeletePropValue(_top);
				m_Style.DeletePropValue(_right);
				m_Style.DeletePropValue(_bottom);
				m_Style.DeletePropValue(_vert);
				m_Style.DeletePropValue(_horz);
			}

			void IGridLines.ResetLeft() { m_Style.DeletePropValue(_left); }
			bool IGridLines.HasLeft { get { return m_Style.GetPropIndex(_left) >= 0; } }

			void IGridLines.ResetTop() { m_Style.DeletePropValue(_top); }
			bool IGridLines.HasTop { get { return m_Style.GetPropIndex(_top) >= 0; } }

			void IGridLines.ResetRight() { m_Style.DeletePropValue(_right); }
			bool IGridLines.HasRight { get { return m_Style.GetPropIndex(_right) >= 0; } }

			void IGridLines.ResetBottom() { m_Style.DeletePropValue(_bottom); }
			bool IGridLines.HasBottom { get { return m_Style.GetPropIndex(_bottom) >= 0; } }

			void IGridLines.ResetVert() { m_Style.DeletePropValue(_vert); }
			bool IGridLines.HasVert { get { return m_Style.GetPropIndex(_vert) >= 0; } }

			void IGridLines.ResetHorz() { m_Style.DeletePropValue(_horz); }
			bool IGridLines.HasHorz { get { return m_Style.GetPropIndex(_horz) >= 0; } }
		}

		/// <summary>
		/// View over the five shadow ids. Distance must be absolute and Transparency must lie in 0
		/// to 100; Size, Angle and Color are written unchecked.
		/// </summary>
		private class ShadowTemp : StyleTempObject, IShadow
		{
			private int _transparency;
			private int _size;
			private int _distance;
			private int _angle;
			private int _color;

			public ShadowTemp(Style style, int transparency, int size, int distance, int angle, int color)
				: base(style)
			{
				_transparency = transparency;
				_size = size;
				_distance = distance;
				_angle = angle;
				_color = color;
			}

			/// <summary>
			/// Applied only to Distance, the one shadow setting held as a length.
			/// </summary>
			private void CheckSize(Unit width)
			{
				if (!width.IsAbs)
				{
					throw new Exception(string.Format("Shadow.Distance defined as [{0}] but it must be specified in absolute units.", width));
				}
			}

			/// <summary>
			/// Accepts 0 to 100 inclusive. 100 is also the default and makes IsShadowVisible return
			/// false.
			/// </summary>
			private void CheckTransparency(float transparency) // [0..100]
			{
				if (transparency < 0f || transparency > 100f)
				{
					throw new Exception(string.Format("Transparency shoule be between 0 and 100.", transparency));
				}
			}

			/// <summary>
			/// The range check runs before the write, so an out-of-range value throws and leaves
			/// the stored transparency unchanged.
			/// </summary>
			public float Transparency { get { return  (float)m_Style.GetPropValue(_transparency, null); } set { CheckTransparency(value); m_Style.SetPropValue(_transparency, value); } }

			public float Size
			{
				get { return (float)m_Style.GetPropValue(_size, null); }
				set { m_Style.SetPropValue(_size, value); }
			}

			public Unit Distance
			{
				get { return new Unit((LengthBase)m_Style.GetPropValue(_distance, null)); }
				set { CheckSize(value); m_Style.SetPropValue(_distance, value.AsUnit); }
			}

			public float Angle
			{
				get { return (float)m_Style.GetPropValue(_angle, null); }
				set { m_Style.SetPropValue(_angle, value); }
			}

			public Color Color
			{
				get { return (Color)m_Style.GetPropValue(_color, null); }
				set { m_Style.SetPropValue(_color, value); }
			}

			public string TransparencyExpr { get { return m_Style.GetPropExpr(_transparency); } set { m_Style.SetPropExpr(_transparency, value); } }
			public string SizeExpr { get { return m_Style.GetPropExpr(_size); } set { m_Style.SetPropExpr(_size, value); } }
			public string DistanceExpr { get { return m_Style.GetPropExpr(_distance); } set { m_Style.SetPropExpr(_distance, value); } }
			public string AngleExpr { get { return m_Style.GetPropExpr(_angle); } set { m_Style.SetPropExpr(_angle, value); } }
			public string ColorExpr { get { return m_Style.GetPropExpr(_color); } set { m_Style.SetPropExpr(_color, value); } }


			void IShadow.ResetAll()
			{
				m_Style.DeletePropValue(_transparency);
				m_Style.DeletePropValue(_size);
				m_Style.DeletePropValue(_distance);
				m_Style.DeletePropValue(_angle);
				m_Style.DeletePropValue(_color);
			}

			void IShadow.ResetTransparency() { m_Style.DeletePropValue(_transparency); }
			bool IShadow.HasTransparency { get { return m_Style.GetPropIndex(_transparency) >= 0; } }

			void IShadow.ResetSize() { m_Style.DeletePropValue(_size); }
			bool IShadow.HasSize { get { return m_Style.GetPropIndex(_size) >= 0; } }

			void IShadow.ResetDistance() { m_Style.DeletePropValue(_distance); }
			bool IShadow.HasDistance { get { return m_Style.GetPropIndex(_distance) >= 0; } }

			void IShadow.ResetAngle() { m_Style.DeletePropValue(_angle); }
			bool IShadow.HasAngle { get { return m_Style.GetPropIndex(_angle) >= 0; } }

			void IShadow.ResetColor() { m_Style.DeletePropValue(_color); }
			bool IShadow.HasColor { get { return m_Style.GetPropIndex(_color) >= 0; } }
                }
                #endregion
	
		#region ** object model
		/// <summary>
		/// Leaves the owner, both parents and both tables null. CreateInlineStyle uses this
		/// constructor and then sets only the owner.
		/// </summary>
		internal Style()
		{
		}
	
		/// <summary>
		/// Needs a non-null owner. Both parents are set to the owner's Style, so that style, when
		/// it is not null, gains two in _childCount.
		/// </summary>
		internal Style(IStyleOwner owner)
		:this()
		{
			_owner = owner;
			Parent = _owner.Style;
			AmbientParent = _owner.Style;
		}

		#region ** interface IDictionaryItemLinkOwner
		// Reports owner for images
		Dictionary IDictionaryItemLinkOwner.Dictionary
                {
			// Image links ask their owner for the dictionary, and this forwards to _owner, so an
			// owner must be set before a link resolves an item name.
			get
			{
				return _owner.Dictionary;
		}
                }
		#endregion
                
		#region *** public properties

		/// <summary>
		/// How many Parent and AmbientParent links point at this style; both links count.
		/// </summary>
		internal int ChildCount
		{
			get { return _childCount;}
                }
                #endregion

                #region public

		// Reinitialize style to initial state, i.e, remove all values and parent links.
		public void Clear()
		{
			// free all elements
			_parent = null;
			_ambientParent = null;
			// Resetting both flag sets and dropping both tables leaves no local values or
			// expressions. _children and _owner are not touched.
			_calculatedValues.RemoveAll();
			_dataDependentValues.RemoveAll();
			_values = null;
			_exprs = null;
			_childCount = 0;
		}

		/// <summary>
		/// Replaces this style's parents, values, table flags and expressions with those of source;
		/// the owner and children are not copied. Values are shared by reference, except the
		/// background image, which gets a new DictionaryImageLink owned by this style. Expression
		/// arrays are cloned.
		/// </summary>
		public void AssignNonInheritedFrom(Style source)
		{
			Parent = source._parent;
			AmbientParent = source._ambientParent;

			// Clone values
			if (source._values == null || source._values.Count <= 0)
			{
				_values = null;
			}
			else
			{
				if (_values == null)
					_values = new ValuesTable();

				List<int> keys = new List<int>();
				List<object> values = new List<object>();

				// Copies the table's flag state together with its keys and values, so the copy
				// reports the same set of ids as the source.
				_values.Flags = source._values.Flags;

				if (source._values.Keys != null)
				{
					for (int i = 0; i < source._values.Keys.Length; i++)
					{
						keys.Add(source._values.Keys[i]);

						// A fresh link per copy means each style owns its own link; editing the
						// image on one does not change the other.
						if(source._values.Keys[i] == c_propBackgroundImage)
						{
							DictionaryImageLink dil = new DictionaryImageLink((IDictionaryItemLinkOwner)this);
							dil.AssignFrom((DictionaryImageLink)source._values.Values[i]);

							values.Add(dil);

							continue;
                        }

					values.Add(source._values.Values[i]);
                }
                }

				// The rebuilt arrays replace the table's keys and values wholesale, so none of
				// this style's earlier values survive.
				_values.Keys = keys.ToArray();
				_values.Values = values.ToArray();
            }

			// Clone expressions
			if (source._exprs == null || source._exprs.Count <= 0)
			{
				_exprs = null;
				return;
			}

			// Reached only when source has expressions; an empty source table set _exprs to null
			// and returned above.
			if (_exprs == null)
				_exprs = new ExprsTable();

			_exprs.Flags = source._exprs.Flags;
			// Cloning the arrays keeps later expression edits on either style from showing up in
			// the other.
			_exprs.Keys = (int[])source._exprs.Keys.Clone();
			_exprs.Values = (string[])source._exprs.Values.Clone();
		}


		/// <summary>
		/// True only when a non-empty expression table exists; a table emptied by removals counts
		/// as no expressions.
		/// </summary>
		public bool HasExprs { get { return _exprs != null && !_exprs.IsEmpty(); } }
 		#endregion

		#region *** properties
		public IStyleOwner Owner {get{ return _owner;}}

		// Link with the parent style. The child inherits all the style properties of the parent in case nothing is modified in the child.
		public Style Parent
		{
			get {return 	_parent;}
			// Moves one count from the old parent to the new one. Assigning the same parent again
			// decrements and then increments, leaving the count unchanged, and null is allowed on
			// either side.
			set {
				if(_parent != null)
					_parent._childCount--;
				_parent = value;
				if(_parent != null)
					_parent._childCount++;
			}
			}

		/// <summary>
		/// Sets Parent and AmbientParent to the same style; that style's _childCount rises by two.
		/// </summary>
		public Style Parents // this property should be used when client sets both parents equal
			{
			set	{
				Parent = value; 
				AmbientParent = value;}
			}
		// Children styles
		public StyleCollection Children 
		{ 
			// Creates the collection on first read with this style as its owner, so reading
			// Children makes HasChildren true from then on.
			get {
				// Create collection on demand
				if(_children == null)
					_children = new StyleCollection(this);
                        return _children; 
			}
		}

		/// <summary>
		/// Reports whether the collection exists, not whether it contains any styles.
		/// </summary>
		public bool HasChildren
                {
			get { return _children != null;}
                }
                
		// Link with the “ambient” parent style. The child inherits all the “ambient” properties of the parent in case nothing is modified in the child.
		public Style AmbientParent 
		{ 
			get {return 	_ambientParent;}
			// Same counting rule as Parent: the old ambient parent loses one and the new one gains
			// one.
			set {
				if(_ambientParent!=null)
					_ambientParent._childCount--;

                                _ambientParent = value; 

				if(_ambientParent != null)
					_ambientParent._childCount++;}
			}

		/// <summary>
		/// The getter resolves the link through GetPropValue, so it can come from a parent, and
		/// returns its LinkedImage. The setter passes an Image, and BackgroundImageName a string,
		/// into the same locally owned link.
		/// </summary>
		public Image BackgroundImage
		{
			get {	DictionaryImageLink dil =(DictionaryImageLink)GetPropValue(c_propBackgroundImage, null);
                                return dil == null ? null : dil.LinkedImage;}
			set {SetPropValue(c_propBackgroundImage, value);}
		}
                
		public string BackgroundImageName
		{
			get
                        {
				DictionaryImageLink dil =(DictionaryImageLink)GetPropValue(c_propBackgroundImage, null);
				return dil == null ? null : dil.ItemName;
                        }
			set {SetPropValue(c_propBackgroundImage, value);}
                }

		public void ResetBackgroundImage()
		{
			DeletePropValue(c_propBackgroundImage);
                }
                
		public bool HasBackgroundImage
                {
			get {return GetPropIndex(c_propBackgroundImage) >= 0;}
                }
                
		/// <summary>
		/// Most public properties follow one pattern. The getter resolves through GetPropValue and
		/// so includes inherited values and defaults. The setter stores locally through
		/// SetPropValue and clears the calculated and data-dependent flags. Reset removes only the
		/// local value, and Has is true only for a local value.
		/// </summary>
		public Brush Brush
		{
			get {return	(Brush)GetPropValue(c_propBrush, null);}
			set {SetPropValue(c_propBrush, value);}
                }

		public void ResetBrush()
		{
			DeletePropValue(c_propBrush);
                }
                
		public bool HasBrush
                {
			get {return GetPropIndex(c_propBrush) >= 0;}
                }
                
		/// <summary>
		/// TextColor is ambient with a black default, so an unset value comes from AmbientParent
		/// and its owner chain before falling back to black.
		/// </summary>
		public Color TextColor
		{
			get {return (Color)GetPropValue(c_propTextColor, null);}
			set {SetPropValue(c_propTextColor, value);}
                }

		public void ResetTextColor()
		{
			DeletePropValue(c_propTextColor);
                }
                
		public bool HasTextColor
                {
			get {return GetPropIndex(c_propTextColor) >= 0;}
                }
                
		public float TextAngle
		{
			get {return (float)GetPropValue(c_propTextAngle, null);}
			set {SetPropValue(c_propTextAngle, value);}
                }

		public void ResetTextAngle()
		{
			DeletePropValue(c_propTextAngle);
                }
                
		public bool HasTextAngle
                {
			get {return GetPropIndex(c_propTextAngle) >= 0;}
                }
                
		public AlignHorzEnum TextAlignHorz
		{
			get {return	(AlignHorzEnum)GetPropValue(c_propTextAlignHorz, null);}
			set {SetPropValue(c_propTextAlignHorz, value);}
                }

		public void ResetTextAlignHorz()
		{
			DeletePropValue(c_propTextAlignHorz);
                }
                
		public bool HasTextAlignHorz
                {
			get {return GetPropIndex(c_propTextAlignHorz) >= 0;}
                }
                
		public AlignVertEnum TextAlignVert
		{
			get {return	(AlignVertEnum)GetPropValue(c_propTextAlignVert, null);}
			set {SetPropValue(c_propTextAlignVert, value);}
                }

		public void ResetTextAlignVert()
		{
			DeletePropValue(c_propTextAlignVert);
                }
                
		public bool HasTextAlignVert
                {
			get {return GetPropIndex(c_propTextAlignVert) >= 0;}
                }
                
		public float LineSpacing
		{
			get {return (float)GetPropValue(c_propLineSpacing, null);}
			set {SetPropValue(c_propLineSpacing, value);}
                }

		public void ResetLineSpacing()
		{
			DeletePropValue(c_propLineSpacing);
                }
                
		public bool HasLineSpacing
                {
			get {return GetPropIndex(c_propLineSpacing) >= 0;}
                }
                
		public bool WordWrap
		{
			get {return (bool)GetPropValue(c_propWordWrap, null);}
			set {SetPropValue(c_propWordWrap, value);}
                }

		public void ResetWordWrap()
		{
			DeletePropValue(c_propWordWrap);
                }
                
		public bool HasWordWrap
                {
			get {return GetPropIndex(c_propWordWrap) >= 0;}
                }
                
		public TextPositionEnum TextPosition
		{
			get {return	(TextPositionEnum)GetPropValue(c_propTextPosition, null);}
			set {SetPropValue(c_propTextPosition, value);}
                }

		public void ResetTextPosition()
		{
			DeletePropValue(c_propTextPosition);
                }
                
		public bool HasTextPosition
                {
			get {return GetPropIndex(c_propTextPosition) >= 0;}
                }
                
		public C1HyperlinkAttrs HyperlinkAttrs
		{
			get {return (C1HyperlinkAttrs)GetPropValue(c_propHyperlinkAttrs, null);}
			set {SetPropValue(c_propHyperlinkAttrs, value);}
                }

		public void ResetHyperlinkAttrs()
		{
			DeletePropValue(c_propHyperlinkAttrs);
                }
                
		public bool HasHyperlinkAttrs
                {
			get {return GetPropIndex(c_propHyperlinkAttrs) >= 0;}
                }
                
		public C1HyperlinkAttrs VisitedHyperlinkAttrs
		{
			get {return (C1HyperlinkAttrs)GetPropValue(c_propVisitedHyperlinkAttrs, null);}
			set {SetPropValue(c_propVisitedHyperlinkAttrs, value);}
                }

		public void ResetVisitedHyperlinkAttrs()
		{
			DeletePropValue(c_propVisitedHyperlinkAttrs);
                }
                
		public bool HasVisitedHyperlinkAttrs
                {
			get {return GetPropIndex(c_propVisitedHyperlinkAttrs) >= 0;}
                }
                
		public C1HyperlinkAttrs HoverHyperlinkAttrs
		{
			get {return (C1HyperlinkAttrs)GetPropValue(c_propHoverHyperlinkAttrs, null);}
			set {SetPropValue(c_propHoverHyperlinkAttrs, value);}
                }

		public void ResetHoverHyperlinkAttrs()
		{
			DeletePropValue(c_propHoverHyperlinkAttrs);
                }
                
		public bool HasHoverHyperlinkAttrs
                {
			get {return GetPropIndex(c_propHoverHyperlinkAttrs) >= 0;}
                }
                
		public C1HyperlinkAttrs ActiveHyperlinkAttrs
		{
			get {return (C1HyperlinkAttrs)GetPropValue(c_propActiveHyperlinkAttrs, null);}
			set {SetPropValue(c_propActiveHyperlinkAttrs, value);}
                }

		public void ResetActiveHyperlinkAttrs()
		{
			DeletePropValue(c_propActiveHyperlinkAttrs);
                }
                
		public bool HasActiveHyperlinkAttrs
                {
			get {return GetPropIndex(c_propActiveHyperlinkAttrs) >= 0;}
                }
                
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use JustifyLastLine instead.")]
		public bool TreatLastLineNotEndOfParagraph
		{
			get {return (bool)GetPropValue(c_propTreatLastLineNotEndOfParagraph, null);}
			set {SetPropValue(c_propTreatLastLineNotEndOfParagraph, value);}
                }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use JustifyEndOfLines instead.")]
		public bool EolIsEndOfParagraph
		{
			get {return (bool)GetPropValue(c_propEolIsEndOfParagraph, null);}
			set {SetPropValue(c_propEolIsEndOfParagraph, value);}
                }

		/// <summary>
		/// MeasureTrailingSpaces is ambient with a default of false; it also stands in for the
		/// descriptor list's own use of the same id.
		/// </summary>
		public bool MeasureTrailingSpaces
		{
			get {return (bool)GetPropValue(c_propMeasureTrailingSpaces, null);}
			set {SetPropValue(c_propMeasureTrailingSpaces, value);}
		}

		public void ResetMeasureTrailingSpaces()
		{
			DeletePropValue(c_propMeasureTrailingSpaces);
                }
                
		public bool HasMeasureTrailingSpaces
                {
			get {return GetPropIndex(c_propMeasureTrailingSpaces) >= 0;}
		}

		/// <summary>
		/// The getter returns a new live view each time. The setter copies another IOffsets' four
		/// values and four expressions, as in style.Padding = other.Padding, and a null expression
		/// in the source removes the local one.
		/// </summary>
		public IOffsets Padding
		{
			get { return new OffsetsTemp(this, c_propPaddingLeft, c_propPaddingTop, c_propPaddingRight, c_propPaddingBottom) ; }

			set
			{
				SetPropValue(c_propPaddingLeft, value.Left.AsUnit);
				SetPropValue(c_propPaddingTop, value.Top.AsUnit);
				SetPropValue(c_propPaddingRight, value.Right.AsUnit);
				SetPropValue(c_propPaddingBottom, value.Bottom.AsUnit);

				SetPropExpr(c_propPaddingLeft, value.LeftExpr);
				SetPropExpr(c_propPaddingTop, value.TopExpr);
				SetPropExpr(c_propPaddingRight, value.RightExpr);
				SetPropExpr(c_propPaddingBottom, value.BottomExpr);
			}
		}

		public IOffsets Spacing
		{
			get { return new OffsetsTemp(this, c_propSpacingLeft, c_propSpacingTop, c_propSpacingRight, c_propSpacingBottom) ; }

			set
			{
				SetPropValue(c_propSpacingLeft, value.Left.AsUnit);
				SetPropValue(c_propSpacingTop, value.Top.AsUnit);
				SetPropValue(c_propSpacingRight, value.Right.AsUnit);
				SetPropValue(c_propSpacingBottom, value.Bottom.AsUnit);

				SetPropExpr(c_propSpacingLeft, value.LeftExpr);
				SetPropExpr(c_propSpacingTop, value.TopExpr);
				SetPropExpr(c_propSpacingRight, value.RightExpr);
				SetPropExpr(c_propSpacingBottom, value.BottomExpr);
			}
		}

		/// <summary>
		/// Copies four sides and two radii from another IBorders; the side expressions come from
		/// the source's expression properties.
		/// </summary>
		public IBorders Borders
		{
			get { return new BordersTemp(this, c_propBorderLeft, c_propBorderTop, c_propBorderRight, c_propBorderBottom, c_propBorderRadiusX, c_propBorderRadiusY) ; }

			set
			{
				SetPropValue(c_propBorderLeft, value.Left);
				SetPropValue(c_propBorderTop, value.Top);
				SetPropValue(c_propBorderRight, value.Right);
				SetPropValue(c_propBorderBottom, value.Bottom);
				SetPropValue(c_propBorderRadiusX, value.RadiusX.AsUnit);
				SetPropValue(c_propBorderRadiusY, value.RadiusY.AsUnit);

				SetPropExpr(c_propBorderLeft, value.LeftExpr);
				SetPropExpr(c_propBorderTop, value.TopExpr);
				SetPropExpr(c_propBorderRight, value.RightExpr);
				SetPropExpr(c_propBorderBottom, value.BottomExpr);
				SetPropExpr(c_propBorderRadiusX, (string)value.RadiusX);
				SetPropExpr(c_propBorderRadiusY, (string)value.RadiusY);
			}
		}

		/// <summary>
		/// Copies all five values and expressions from another IShadow straight through
		/// SetPropValue, without ShadowTemp's range and unit checks.
		/// </summary>
		public IShadow Shadow
		{
			get { return new ShadowTemp(this, c_propShadowTransparency, c_propShadowSize, c_propShadowDistance, c_propShadowAngle, c_propShadowColor); }

			set
			{
				SetPropValue(c_propShadowTransparency, value.Transparency);
				SetPropValue(c_propShadowSize, value.Size);
				SetPropValue(c_propShadowDistance, value.Distance.AsUnit);
				SetPropValue(c_propShadowAngle, value.Angle);
				SetPropValue(c_propShadowColor, value.Color);

				SetPropExpr(c_propShadowTransparency, value.TransparencyExpr);
				SetPropExpr(c_propShadowSize, value.SizeExpr);
				SetPropExpr(c_propShadowDistance, value.DistanceExpr);
				SetPropExpr(c_propShadowAngle, value.AngleExpr);
				SetPropExpr(c_propShadowColor, value.ColorExpr);
			}
		}

		public IGridLines GridLines
		{
			get { return new GridLinesTemp(this, c_propGridLineLeft, c_propGridLineTop, c_propGridLineRight, c_propGridLineBottom, c_propGridLineVert, c_propGridLineHorz) ; }

			set
			{
				SetPropValue(c_propGridLineLeft, value.Left);
				SetPropValue(c_propGridLineTop, value.Top);
				SetPropValue(c_propGridLineRight, value.Right);
				SetPropValue(c_propGridLineBottom, value.Bottom);
				SetPropValue(c_propGridLineVert, value.Vert);
				SetPropValue(c_propGridLineHorz, value.Horz);

				SetPropExpr(c_propGridLineLeft, value.LeftExpr);
				SetPropExpr(c_propGridLineTop, value.TopExpr);
				SetPropExpr(c_propGridLineRight, value.RightExpr);
				SetPropExpr(c_propGridLineBottom, value.BottomExpr);
				SetPropExpr(c_propGridLineVert, value.VertExpr);
				SetPropExpr(c_propGridLineHorz, value.HorzExpr);
			}
		}

		/// <summary>
		/// Copies seven values and seven expressions. Values read from a view include what that
		/// view's style inherits, so they become local here.
		/// </summary>
		public IImageAlign ImageAlign
		{
			get { return new ImageAlignTemp(this, c_propImageAlignAlignHorz, c_propImageAlignAlignVert, c_propImageAlignKeepAspectRatio, c_propImageAlignStretchHorz, c_propImageAlignStretchVert, c_propImageAlignTileHorz, c_propImageAlignTileVert) ; }

			set
			{
				SetPropValue(c_propImageAlignAlignHorz, value.AlignHorz);
				SetPropValue(c_propImageAlignAlignVert, value.AlignVert);
				SetPropValue(c_propImageAlignKeepAspectRatio, value.KeepAspectRatio);
				SetPropValue(c_propImageAlignStretchHorz, value.StretchHorz);
				SetPropValue(c_propImageAlignStretchVert, value.StretchVert);
				SetPropValue(c_propImageAlignTileHorz, value.TileHorz);
				SetPropValue(c_propImageAlignTileVert, value.TileVert);

				SetPropExpr(c_propImageAlignAlignHorz, value.AlignHorzExpr);
				SetPropExpr(c_propImageAlignAlignVert, value.AlignVertExpr);
				SetPropExpr(c_propImageAlignKeepAspectRatio, value.KeepAspectRatioExpr);
				SetPropExpr(c_propImageAlignStretchHorz, value.StretchHorzExpr);
				SetPropExpr(c_propImageAlignStretchVert, value.StretchVertExpr);
				SetPropExpr(c_propImageAlignTileHorz, value.TileHorzExpr);
				SetPropExpr(c_propImageAlignTileVert, value.TileVertExpr);
			}
		}

		public IImageAlign BackgroundImageAlign
		{
			get { return new ImageAlignTemp(this, c_propBackgroundImageAlignAlignHorz, c_propBackgroundImageAlignAlignVert, c_propBackgroundImageAlignKeepAspectRatio, c_propBackgroundImageAlignStretchHorz, c_propBackgroundImageAlignStretchVert, c_propBackgroundImageAlignTileHorz, c_propBackgroundImageAlignTileVert) ; }

			set
			{
				SetPropValue(c_propBackgroundImageAlignAlignHorz, value.AlignHorz);
				SetPropValue(c_propBackgroundImageAlignAlignVert, value.AlignVert);
				SetPropValue(c_propBackgroundImageAlignKeepAspectRatio, value.KeepAspectRatio);
				SetPropValue(c_propBackgroundImageAlignStretchHorz, value.StretchHorz);
				SetPropValue(c_propBackgroundImageAlignStretchVert, value.StretchVert);
				SetPropValue(c_propBackgroundImageAlignTileHorz, value.TileHorz);
				SetPropValue(c_propBackgroundImageAlignTileVert, value.TileVert);

				SetPropExpr(c_propBackgroundImageAlignAlignHorz, value.AlignHorzExpr);
				SetPropExpr(c_propBackgroundImageAlignAlignVert, value.AlignVertExpr);
				SetPropExpr(c_propBackgroundImageAlignKeepAspectRatio, value.KeepAspectRatioExpr);
				SetPropExpr(c_propBackgroundImageAlignStretchHorz, value.StretchHorzExpr);
				SetPropExpr(c_propBackgroundImageAlignStretchVert, value.StretchVertExpr);
				SetPropExpr(c_propBackgroundImageAlignTileHorz, value.TileHorzExpr);
				SetPropExpr(c_propBackgroundImageAlignTileVert, value.TileVertExpr);
			}
		}

		/// <summary>
		/// BackColor is not ambient and defaults to Color.Empty, which IsHasBackground treats as no
		/// background colour.
		/// </summary>
		public Color BackColor
		{
			get { return (Color)GetPropValue(c_propBackColor, null); }
			set {SetPropValue(c_propBackColor, value);}
                }

		public void ResetBackColor()
		{
			DeletePropValue(c_propBackColor);
                }
                
		public bool HasBackColor
                {
			get {return GetPropIndex(c_propBackColor) >= 0;}
                }
                
		public int MinOrphanLines
		{
			get {return (int)GetPropValue(c_propMinOrphanLines, null);}
			set {SetPropValue(c_propMinOrphanLines, value);}
                }

		public void ResetMinOrphanLines()
		{
			DeletePropValue(c_propMinOrphanLines);
                }
                
		public bool HasMinOrphanLines
                {
			get {return GetPropIndex(c_propMinOrphanLines) >= 0;}
                }
                
		public bool ClientAreaOnly
		{
			get {return (bool)GetPropValue(c_propClientAreaOnly, null);}
			set {SetPropValue(c_propClientAreaOnly, value);}
                }

		public void ResetClientAreaOnly()
		{
			DeletePropValue(c_propClientAreaOnly);
                }
                
		public bool HasClientAreaOnly
                {
			get {return GetPropIndex(c_propClientAreaOnly) >= 0;}
                }
                
		public Brush ShapeFillBrush
		{
			get {return	(Brush)GetPropValue(c_propShapeFillBrush, null);}
			set {SetPropValue(c_propShapeFillBrush, value);}
                }

		public void ResetShapeFillBrush()
		{
			DeletePropValue(c_propShapeFillBrush);
                }
                
		public bool HasShapeFillBrush
                {
			get {return GetPropIndex(c_propShapeFillBrush) >= 0;}
                }
                
		public Color ShapeFillColor
		{
			get {return (Color)GetPropValue(c_propShapeFillColor, null);}
			set {SetPropValue(c_propShapeFillColor, value);}
                }

		public void ResetShapeFillColor()
		{
			DeletePropValue(c_propShapeFillColor);
                }
                
		public bool HasShapeFillColor
                {
			get {return GetPropIndex(c_propShapeFillColor) >= 0;}
                }
                
		public LineDef ShapeLine
		{
			get {return	(LineDef)GetPropValue(c_propShapeLine, null);}
			set {SetPropValue(c_propShapeLine, value);}
                }

		public void ResetShapeLine()
		{
			DeletePropValue(c_propShapeLine);
                }
                
		public bool HasShapeLine
                {
			get {return GetPropIndex(c_propShapeLine) >= 0;}
                }
                
		public FlowAlignEnum FlowAlign
		{
			get {return	(FlowAlignEnum)GetPropValue(c_propFlowAlign, null);}
			set {SetPropValue(c_propFlowAlign, value);}
                }

		public void ResetFlowAlign()
		{
			DeletePropValue(c_propFlowAlign);
                }
                
		public bool HasFlowAlign
                {
			get {return GetPropIndex(c_propFlowAlign) >= 0;}
                }
                
		public FlowAlignEnum FlowAlignChildren
		{
			get {return	(FlowAlignEnum)GetPropValue(c_propFlowAlignChildren, null);}
			set {SetPropValue(c_propFlowAlignChildren, value);}
                }

		public void ResetFlowAlignChildren()
		{
			DeletePropValue(c_propFlowAlignChildren);
                }
                
		public bool HasFlowAlignChildren
                {
			get {return GetPropIndex(c_propFlowAlignChildren) >= 0;}
                }
                
		/// <summary>
		/// The getter wraps whatever resolves, including a null from the null default; the setter
		/// stores the Unit's AsUnit length without an absolute-unit check.
		/// </summary>
		public Unit TextIndent
		{
			get {return new Unit((LengthBase)GetPropValue(c_propTextIndent, null));}
			set {SetPropValue(c_propTextIndent, value.AsUnit);}
                }

		public void ResetTextIndent()
		{
			DeletePropValue(c_propTextIndent);
                }
                
		public bool HasTextIndent
                {
			get {return GetPropIndex(c_propTextIndent) >= 0;}
                }
                
		/// <summary>
		/// Unlike TextIndent, CharSpacing rejects non-absolute units with an exception before
		/// storing anything.
		/// </summary>
		public Unit CharSpacing
		{
			get { return new Unit((LengthBase)GetPropValue(c_propCharSpacing, null)); }

			set
	                {
				if (!value.IsAbs)
	                        {
					throw new Exception(string.Format("CharSpacing defined as [{0}] but it must be specified in absolute units.", value));
	                        }

				SetPropValue(c_propCharSpacing, value.AsUnit);
        }
        }

		public void ResetCharSpacing()
		{
			DeletePropValue(c_propCharSpacing);
        }
        
		public bool HasCharSpacing
                {
			get {return GetPropIndex(c_propCharSpacing) >= 0;}
                }
                
		public float CharWidth
		{
			get {return (float)GetPropValue(c_propCharWidth, null) ;}
			set {SetPropValue(c_propCharWidth, value);}
                }

		public void ResetCharWidth()
		{
			DeletePropValue(c_propCharWidth);
                }
                
		public bool HasCharWidth
                {
			get {return GetPropIndex(c_propCharWidth) >= 0;}
                }
                
		/// <summary>
		/// Another name for TreatLastLineNotEndOfParagraph that shares its id, so the obsolete and
		/// new properties always read the same value.
		/// </summary>
		public bool JustifyLastLine
		{
			get {return (bool)GetPropValue(c_propTreatLastLineNotEndOfParagraph, null);}
			set {SetPropValue(c_propTreatLastLineNotEndOfParagraph, value);}
		}

		public void ResetJustifyLastLine()
		{
			DeletePropValue(c_propTreatLastLineNotEndOfParagraph);
		}

		public bool HasJustifyLastLine
		{
			get {return GetPropIndex(c_propTreatLastLineNotEndOfParagraph) >= 0;}
		}

		/// <summary>
		/// Inverts EolIsEndOfParagraph, whose default is true, so JustifyEndOfLines reads false
		/// when nothing is set.
		/// </summary>
		public bool JustifyEndOfLines
		{
			get {return !(bool)GetPropValue(c_propEolIsEndOfParagraph, null);}
			set {SetPropValue(c_propEolIsEndOfParagraph, !value);}
		}

		public void ResetJustifyEndOfLines()
		{
			DeletePropValue(c_propEolIsEndOfParagraph);
		}

		public bool HasJustifyEndOfLines
                {
			get {return GetPropIndex(c_propEolIsEndOfParagraph) >= 0;}
                }
                
		public WordWrapMode WordWrapMode
                {
			get {return	(WordWrapMode)GetPropValue(c_propWordWrapMode, null);}
			set {SetPropValue(c_propWordWrapMode, value);}
                }

		public void ResetWordWrapMode()
		{
			DeletePropValue(c_propWordWrapMode);
                }
                
		public bool HasWordWrapMode
                {
			get {return GetPropIndex(c_propWordWrapMode) >= 0;}
                }

		public bool RightToLeft
		{
			get { return (bool)GetPropValue(c_propRightToLeft, null); }
			set { SetPropValue(c_propRightToLeft, value); }
		}

		public void ResetRightToLeft()
		{
			DeletePropValue(c_propRightToLeft);
		}

		public bool HasRightToLeft
                {
			get { return GetPropIndex(c_propRightToLeft) >= 0; }
                }

		/// <summary>
		/// The getter returns GetFont's result without its created flag; the caller gets a Font
		/// either way.
		/// </summary>
		public Font Font
		{
			get
			{
				bool created = false;

				return GetFont(null, out created);
			}

			set
			{
				// Stores the whole Font and then removes the six separate attribute entries, so
				// later reads of FontName and the rest are answered from the Font through
				// GetFontPropValue.
				SetPropValue(c_propFont, value);

				_values.Remove(c_propFontName);
				_values.Remove(c_propFontSize);
				_values.Remove(c_propFontBold);
				_values.Remove(c_propFontItalic);
				_values.Remove(c_propFontUnderline);
				_values.Remove(c_propFontStrikeout);
			}
		}

		public void ResetFont()
		{
			DeletePropValue(c_propFont);
		}

		public bool HasFont
                {
			get {return GetPropIndex(c_propFont) >= 0;}
                }
                
		/// <summary>
		/// The setter stores the attribute and, when a Font is stored locally, UpdateFont rebuilds
		/// that Font with the new name; the other font attribute setters work the same way.
		/// </summary>
		public string FontName
		{
			get {return(string)GetPropValue(c_propFontName, null);}
			set {SetPropValue(c_propFontName, value);}
                }

		public void ResetFontName()
                {
			DeletePropValue(c_propFontName);
                }
                
		public bool HasFontName
                {
			get {return GetPropIndex(c_propFontName) >= 0;}
                }
                
		public float FontSize
		{
			get {return (float)GetPropValue(c_propFontSize, null);}
			set {SetPropValue(c_propFontSize, value);}
                }

		public void ResetFontSize()
                {
			DeletePropValue(c_propFontSize);
                }
                
		public bool HasFontSize
                {
			get {return GetPropIndex(c_propFontSize) >= 0;}
                }
                
		public bool FontBold
		{
			get {return (bool)GetPropValue(c_propFontBold, null);}
			set {SetPropValue(c_propFontBold, value);}
                }

		public void ResetFontBold()
                {
			DeletePropValue(c_propFontBold);
                }
                
		public bool HasFontBold
                {
			get {return GetPropIndex(c_propFontBold) >= 0;}
                }
                
		public bool FontItalic
		{
			get {return(bool)GetPropValue(c_propFontItalic, null);}
			set {SetPropValue(c_propFontItalic, value);}
                }

		public void ResetFontItalic()
                {
			DeletePropValue(c_propFontItalic);
                }
                
		public bool HasFontItalic
                {
			get {return GetPropIndex(c_propFontItalic) >= 0;}
                }
                
		public bool FontUnderline
		{
			get {return (bool)GetPropValue(c_propFontUnderline, null);}
			set {SetPropValue(c_propFontUnderline, value);}
                }

		public void ResetFontUnderline()
                {
			DeletePropValue(c_propFontUnderline);
                }
                
		public bool HasFontUnderline
                {
			get {return GetPropIndex(c_propFontUnderline) >= 0;}
                }
                
		public bool FontStrikeout
		{
			get {return (bool)GetPropValue(c_propFontStrikeout, null);}
			set {SetPropValue(c_propFontStrikeout, value);}
                }

		public void ResetFontStrikeout()
                {
			DeletePropValue(c_propFontStrikeout);
                }
                
		public bool HasFontStrikeout
                {
			get {return GetPropIndex(c_propFontStrikeout) >= 0;}
                }
		#endregion

		#region ** public attribute expressions
		/// <summary>
		/// Expression accessors read and write only this style's expression table. Expressions are
		/// not inherited from parents, and assigning an empty string removes the entry.
		/// </summary>
		public string BackColorExpr { get { return GetPropExpr(c_propBackColor); } set { SetPropExpr(c_propBackColor, value); } }
		public string BackgroundImageExpr { get { return GetPropExpr(c_propBackgroundImage); } set { SetPropExpr(c_propBackgroundImage, value); } }
		public string BrushExpr { get { return GetPropExpr(c_propBrush); } set { SetPropExpr(c_propBrush, value); } }
		public string TextColorExpr { get { return GetPropExpr(c_propTextColor); } set { SetPropExpr(c_propTextColor, value); } }
		public string TextAngleExpr { get { return GetPropExpr(c_propTextAngle); } set { SetPropExpr(c_propTextAngle, value); } }
		public string TextAlignHorzExpr { get { return GetPropExpr(c_propTextAlignHorz); } set { SetPropExpr(c_propTextAlignHorz, value); } }
		public string TextAlignVertExpr { get { return GetPropExpr(c_propTextAlignVert); } set { SetPropExpr(c_propTextAlignVert, value); } }
		public string LineSpacingExpr { get { return GetPropExpr(c_propLineSpacing); } set { SetPropExpr(c_propLineSpacing, value); } }
		public string WordWrapExpr { get { return GetPropExpr(c_propWordWrap); } set { SetPropExpr(c_propWordWrap, value); } }
		public string TextPositionExpr { get { return GetPropExpr(c_propTextPosition); } set { SetPropExpr(c_propTextPosition, value); } }
		public string HyperlinkAttrsExpr { get { return GetPropExpr(c_propHyperlinkAttrs); } set { SetPropExpr(c_propHyperlinkAttrs, value); } }
		public string VisitedHyperlinkAttrsExpr { get { return GetPropExpr(c_propVisitedHyperlinkAttrs); } set { SetPropExpr(c_propVisitedHyperlinkAttrs, value); } }
		public string HoverHyperlinkAttrsExpr { get { return GetPropExpr(c_propHoverHyperlinkAttrs); } set { SetPropExpr(c_propHoverHyperlinkAttrs, value); } }
		public string ActiveHyperlinkAttrsExpr { get { return GetPropExpr(c_propActiveHyperlinkAttrs); } set { SetPropExpr(c_propActiveHyperlinkAttrs, value); } }
		public string MeasureTrailingSpacesExpr { get { return GetPropExpr(c_propMeasureTrailingSpaces); } set { SetPropExpr(c_propMeasureTrailingSpaces, value); } }
		public string MinOrphanLinesExpr { get { return GetPropExpr(c_propMinOrphanLines); } set { SetPropExpr(c_propMinOrphanLines, value); } }
		public string ClientAreaOnlyExpr { get { return GetPropExpr(c_propClientAreaOnly); } set { SetPropExpr(c_propClientAreaOnly, value); } }
		public string ShapeFillBrushExpr { get { return GetPropExpr(c_propShapeFillBrush); } set { SetPropExpr(c_propShapeFillBrush, value); } }
		public string ShapeFillColorExpr { get { return GetPropExpr(c_propShapeFillColor); } set { SetPropExpr(c_propShapeFillColor, value); } }
		public string ShapeLineExpr { get { return GetPropExpr(c_propShapeLine); } set { SetPropExpr(c_propShapeLine, value); } }
		public string FlowAlignExpr { get { return GetPropExpr(c_propFlowAlign); } set { SetPropExpr(c_propFlowAlign, value); } }
		public string FlowAlignChildrenExpr { get { return GetPropExpr(c_propFlowAlignChildren); } set { SetPropExpr(c_propFlowAlignChildren, value); } }
		public string TextIndentExpr { get { return GetPropExpr(c_propTextIndent); } set { SetPropExpr(c_propTextIndent, value); } }
		public string CharSpacingExpr { get { return GetPropExpr(c_propCharSpacing); } set { SetPropExpr(c_propCharSpacing, value); } }
		public string CharWidthExpr { get { return GetPropExpr(c_propCharWidth); } set { SetPropExpr(c_propCharWidth, value); } }
		public string JustifyLastLineExpr { get { return GetPropExpr(c_propTreatLastLineNotEndOfParagraph); } set { SetPropExpr(c_propTreatLastLineNotEndOfParagraph, value); } }
		/// <summary>
		/// The expression is stored under c_propEolIsEndOfParagraph as given; the inversion applied
		/// to JustifyEndOfLines values is not applied to its expression.
		/// </summary>
		public string JustifyEndOfLinesExpr { get { return GetPropExpr(c_propEolIsEndOfParagraph); } set { SetPropExpr(c_propEolIsEndOfParagraph, value); } }
		public string WordWrapModeExpr { get { return GetPropExpr(c_propWordWrapMode); } set { SetPropExpr(c_propWordWrapMode, value); } }
		public string FontNameExpr { get { return GetPropExpr(c_propFontName); } set { SetPropExpr(c_propFontName, value); } }
		public string FontSizeExpr { get { return GetPropExpr(c_propFontSize); } set { SetPropExpr(c_propFontSize, value); } }
		public string FontBoldExpr { get { return GetPropExpr(c_propFontBold); } set { SetPropExpr(c_propFontBold, value); } }
		public string FontItalicExpr { get { return GetPropExpr(c_propFontItalic); } set { SetPropExpr(c_propFontItalic, value); } }
		public string FontUnderlineExpr { get { return GetPropExpr(c_propFontUnderline); } set { SetPropExpr(c_propFontUnderline, value); } }
		public string FontStrikeoutExpr { get { return GetPropExpr(c_propFontStrikeout); } set { SetPropExpr(c_propFontStrikeout, value); } }
		#endregion ** public attribute expressions

		#region ** value and expression access
		/// <summary>
		/// Linear search with a case-insensitive compare. It returns -1 for unknown names, and
		/// every caller skips those.
		/// </summary>
		private int GetPropDescIndex(string propName)
		{
			for (int i = 0; i < s_PropDescs.Length; i++)
			{
				if (String.Compare(s_PropDescs[i].Name, propName, true) == 0)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// With clearDataBindingDependent false, an id flagged both calculated and data-dependent
		/// keeps its value and flags, while an id flagged only calculated is deleted and unflagged.
		/// With true, both kinds are cleared. The same call is then applied to every style in an
		/// existing Children collection.
		/// </summary>
		internal void ClearCalculatedValues(bool clearDataBindingDependent)
		{
			for (int i = 0; i < 128; i++)
			{
				if (_calculatedValues.IsSet(i))
				{
					// Data-dependent entries are kept in this mode and left for a later call with
					// true to clear.
					if (!clearDataBindingDependent && _dataDependentValues.IsSet(i))
						continue;

					DeletePropValue(i);
					_calculatedValues.Set(i, false);
					_dataDependentValues.Set(i, false);
				}
			}

			// Uses HasChildren so that clearing never creates an empty children collection.
			if(HasChildren)
			{
				foreach(object obj in _children)
					((Style)obj).ClearCalculatedValues(clearDataBindingDependent);
			}
		}

		/// <summary>
		/// Returns -1 when there is no expression table or the id has no entry.
		/// </summary>
		internal int GetPropExprIndex(int propKey)
		{
			return _exprs != null ? _exprs.IndexOf2(propKey) : -1;
		}
		internal string GetPropExpr(int propKey)
		{
			int index = GetPropExprIndex(propKey);
			
			if (index != -1)
				return _exprs.Values[index];

			return null;
		}
		/// <summary>
		/// A null or empty expression removes the entry and never creates a table; a non-empty one
		/// creates the table on demand and replaces any earlier expression for the id.
		/// </summary>
		internal void SetPropExpr(int propKey, string expr)
		{
			if (String.IsNullOrEmpty(expr))
			{
				if (_exprs != null)
					_exprs.Remove(propKey);
			}
			else
			{
				if (_exprs == null)
					_exprs = new ExprsTable();

				_exprs.SetValue(propKey, expr);
			}
		}
		/// <summary>
		/// Returns -1 when there is no table or no entry; the Has properties test for a result of 0
		/// or more.
		/// </summary>
		internal int GetPropIndex(int propKey)
		{
			return _values != null ? _values.IndexOf2(propKey) : -1;
		}

		/// <summary>
		/// Checks this style's own table first; when there is no local entry, font attributes can
		/// still be answered from a local Font, and anything else yields null.
		/// </summary>
		internal object InternalGetPropValue(int propKey, PropertyContext context)
		{
			int propIndex = GetPropIndex(propKey);

			if (propIndex != -1)
				return _values.Values[propIndex];

			return GetFontPropValue(propKey); // font resolving
		}

		/// <summary>
		/// Overwrites both flags for the id, so a plain SetPropValue, which passes false and false,
		/// clears any earlier calculated or data-dependent marking.
		/// </summary>
		internal void SetPropFlags(int propKey, bool calculated, bool dataDependent)
		{
			_calculatedValues.Set(propKey, calculated);
			_dataDependentValues.Set(propKey, dataDependent);
		}

		/// <summary>
		/// Keeps a locally stored Font in step with a changed attribute by replacing it with a new
		/// Font; with no local Font it does nothing, and GetFont combines the attributes later. For
		/// example, a stored Arial 10 Bold becomes Bold and Italic when FontItalic is set true, and
		/// Regular when FontBold is then set false.
		/// </summary>
		private void UpdateFont(int propKey, object value)
		{
			int fontIndex = GetPropIndex(c_propFont);

			if (fontIndex == -1)
				return;

			Font font = (Font)_values.Values[fontIndex];

			FontStyle newFontStyle;

			switch (propKey)
			{
				case c_propFontName:
					// Name and size changes keep the old font's style, unit, GDI character set and
					// vertical flag.
					_values.SetValue(c_propFont, new Font((string)value, font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont));
					break;

				case c_propFontSize:
					_values.SetValue(c_propFont, new Font(font.Name, (float)value, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont));
					break;

				case c_propFontBold:
				case c_propFontItalic:
				case c_propFontUnderline:
				case c_propFontStrikeout:
					FontStyle style = FontStyle.Regular;

					switch (propKey)
					{
						case c_propFontBold: style = FontStyle.Bold; break;
						case c_propFontItalic: style = FontStyle.Italic; break;
						case c_propFontUnderline: style = FontStyle.Underline; break;
						case c_propFontStrikeout: style = FontStyle.Strikeout; break;
					}

					newFontStyle = font.Style;

					// Adds the style bit for true and clears it for false, leaving the other bits
					// of the current style as they are.
					if ((bool)value)
						newFontStyle |= style;
					else
						newFontStyle &= ~style;

					// Written with SetValue directly, so replacing the Font does not change the
					// flags for the font id.
					_values.SetValue(c_propFont, new Font(font, newFontStyle));
					break;
			}
		}

		/// <summary>
		/// A null value removes the local entry. A background image goes into a reusable link, a
		/// font attribute also updates a local Font, and everything else is stored as given. The
		/// flags are written last in every case, removal included.
		/// </summary>
		internal void SetPropValue(int propKey, object value, bool calculated, bool dataDependent)
		{
			if (value == null)
			{
				if (_values != null)
					_values.Remove(propKey);
			}
			else
			{
				if (_values == null)
					_values = new ValuesTable();

				// The table holds the link itself; later sets change the same link's ItemName or
				// LinkedImage instead of replacing it.
				if (propKey == c_propBackgroundImage)
				{
					DictionaryImageLink dil;

					int propIndex = GetPropIndex(c_propBackgroundImage);

					if (propIndex != -1)
						dil = (DictionaryImageLink)_values.Values[propIndex];
					else
					{
						dil = new DictionaryImageLink((IDictionaryItemLinkOwner)this);
						_values.SetValue(propKey, dil);
					}

					// A string sets the dictionary item name; any other non-null value is cast to
					// Image, so other types raise InvalidCastException.
					if (value is string)
						dil.ItemName = (string)value;
					else
						dil.LinkedImage = (Image)value;
				}
				else
				if (propKey >= c_propFontName && propKey <= c_propFontStrikeout)
				{
					// The attribute entry is kept even when UpdateFont also rewrites a local Font,
					// so both forms are present.
					_values.SetValue(propKey, value);
					UpdateFont(propKey, value);
				}
				else
				{
					_values.SetValue(propKey, value);
				}
			}

			// Runs after a removal as well, so calculated or data-dependent flags can be set for
			// an id that has no value.
			SetPropFlags(propKey, calculated, dataDependent);
		}

		internal void SetPropValue(int propKey, object value)
		{
			SetPropValue(propKey, value, false, false);
			}

		/// <summary>
		/// The assert only checks the id range in debug builds; the descriptor default is returned
		/// unchanged.
		/// </summary>
		internal object GetDefaultPropValue(int propKey)
		{
			System.Diagnostics.Debug.Assert(propKey >= 0 && propKey < s_PropDescs.Length);

			return s_PropDescs[propKey].DefaultValue;
        }

		/// <summary>
		/// A full lookup followed by the default. For example, LineSpacing unset everywhere
		/// resolves to 100f from its descriptor.
		/// </summary>
		internal object GetPropValue(int propKey, PropertyContext context)
					{
			object obj = GetPropValueNoDef(propKey, context);

			if (obj == null)
				obj = s_PropDescs[propKey].DefaultValue;

			return obj;
					}

		/// <summary>
		/// The search order is: the local value or one read from a local Font, then _owner.GetProp.
		/// For ambient ids it continues with the AmbientParent chain, the owner's ambient value and
		/// the owner's AmbientParent style; for other ids, with the Parent chain and the owner's
		/// non-ambient value. A null result means no level supplied a value, which lets
		/// GetPropValue substitute the default.
		/// </summary>
		internal object GetPropValueNoDef(int propKey, PropertyContext context)
					{
			object obj = InternalGetPropValue(propKey, context);

				if (obj != null)
				return obj;

			// The owner is asked before any parent, so an owner value overrides an inherited one
			// but not a local one.
			if (_owner != null)
			{
				obj = _owner.GetProp(propKey, context);

				if (obj != null)
					return obj;
			}

			// Each recursive call repeats the whole search in the parent, including that parent's
			// own owner, so a TextColor set on an ambient grandparent is reached through two calls
			// unless an owner on the way supplies one first.
			if(s_PropDescs[propKey].Ambient)
			{
				Style parentStyle = AmbientParent;

				if (parentStyle != null)
				{
					obj = parentStyle.GetPropValueNoDef(propKey, context);

					if (obj != null)
						return obj;
				}

				if(_owner != null)
				{
					obj = _owner.GetAmbientPropValue(propKey, context);

					if(obj != null)
						return obj;
					
					// When this style's ambient chain yields nothing, the search continues in the
					// style of the owner's ambient parent, and that result is returned even if it
					// is null.
					IStyleOwner styleOwner = _owner.AmbientParent;

					if (styleOwner != null && styleOwner.HasStyle)
						return styleOwner.Style.GetPropValueNoDef(propKey, context);
				}
			}
			else //not ambient
			{
				Style parentStyle = Parent;

				if (parentStyle != null)
				{
					obj = parentStyle.GetPropValueNoDef(propKey, context);

					if (obj != null)
						return obj;
				}

				// For non-ambient ids, the owner's answer is final, including null.
				if(_owner != null)
					return _owner.GetNonAmbientPropValue(propKey, context);
			}

			return null;
        }
        
		/// <summary>
		/// Uses the same parent walk as GetPropValueNoDef but makes no owner lookups at any level,
		/// so only values stored in styles or read from their Fonts count.
		/// </summary>
		internal object GetPropValueNoDefTable(int propKey, PropertyContext context)
		{
			object obj = InternalGetPropValue(propKey, context);

			if (obj != null)
				return obj;

			if(s_PropDescs[propKey].Ambient)
			{
				Style parentStyle = AmbientParent;

				if (parentStyle != null)
				{
					obj = parentStyle.GetPropValueNoDefTable(propKey, context);

					if (obj != null)
						return obj;
				}
			}
			else //not ambient
			{
				Style parentStyle = Parent;

				if (parentStyle != null)
				{
					obj = parentStyle.GetPropValueNoDefTable(propKey, context);

					if (obj != null)
						return obj;
				}
			}
				
			return null;
		}

		/// <summary>
		/// Removes only the value; flags and any expression for the id are left as they were.
		/// </summary>
		internal void DeletePropValue(int propKey)
		{
			if (_values != null)
				_values.Remove(propKey);
				}

		/// <summary>
		/// True when the resolved fill colour is not empty by ConversionHelpers' test, or when a
		/// fill brush resolves.
		/// </summary>
		internal bool IsHasShapeFill(PropertyContext context)
				{
			return	!ConversionHelpers.IsEmptyColor(GetShapeFillColor(context)) || GetShapeFillBrush(context) != null;
				}

		/// <summary>
		/// The grid-line descriptors default to null, so this is true only when at least one of the
		/// six lines resolves somewhere in the chain.
		/// </summary>
		internal bool IsHasGridLines(PropertyContext context)
				{
			return	GetPropValue(c_propGridLineLeft, context) != null ||
					GetPropValue(c_propGridLineVert, context) != null ||
					GetPropValue(c_propGridLineRight, context) != null ||
					GetPropValue(c_propGridLineTop, context) != null ||
					GetPropValue(c_propGridLineHorz, context) != null ||
					GetPropValue(c_propGridLineBottom, context) != null;
        }

		/// <summary>
		/// True when any of the four border sides resolves to a LineDef, whether local or
		/// inherited.
		/// </summary>
		internal bool IsHasBorders(PropertyContext context)
                {
			return	GetPropValue(c_propBorderLeft, context) != null ||
					GetPropValue(c_propBorderTop, context) != null ||
					GetPropValue(c_propBorderRight, context) != null ||
					GetPropValue(c_propBorderBottom, context) != null;
        }

		/// <summary>
		/// BackColor defaults to Color.Empty, and Brush and BackgroundImage default to null, so a
		/// style with none of these set anywhere returns false.
		/// </summary>
		internal bool IsHasBackground(PropertyContext context)
                {
			return	!ConversionHelpers.IsEmptyColor((Color)GetPropValue(c_propBackColor, context)) ||
					GetPropValue(c_propBrush, context) != null ||
					GetPropValue(c_propBackgroundImage, context) != null;
		}

		/// <summary>
		/// For example, transparency 30 with size 100 is visible, while transparency 100 or a size
		/// of 0 is hidden.
		/// </summary>
		internal bool IsShadowVisible(PropertyContext context)
		{
			if ((float)GetPropValue(c_propShadowTransparency, context) >= 100)
				return false;

			if ((float)GetPropValue(c_propShadowSize, context) <= 0)
				return false;

			return true;
		}

		/// <summary>
		/// The radius getters turn null into LengthAbs.Predefined.Empty, so an unset radius counts
		/// as not round.
		/// </summary>
		internal bool IsBorderRound(PropertyContext context)
		{
			if (GetBorderRadiusX(context).IsEmpty)
                        return false;
				
			if(GetBorderRadiusY(context).IsEmpty)
                        return false;
				
			return true;
		}

		/// <summary>
		/// Children and the owner do not count here, so a style with only children is empty by this
		/// test even though ShouldSerialize still returns true for it.
		/// </summary>
		internal bool IsEmpty()
		{
			if (_values == null || _values.IsEmpty())
				if (_exprs == null || _exprs.IsEmpty())
					if (_parent == null)
						return _ambientParent == null;

			return false;
		}

		/// <summary>
		/// True when anything local exists, when either parent link is set, when another style
		/// links to this one, or when the children collection has been created.
		/// </summary>
		internal bool ShouldSerialize()
                {
			if (_values == null || _values.IsEmpty())
				if (_exprs == null || _exprs.IsEmpty())
					if (_parent == null && _ambientParent == null && _childCount <= 0)
                                return HasChildren;
                                
			return true;
		}

		/// <summary>
		/// Writes the same LineDef to all four sides through SetPropValue, clearing each side's
		/// flags; the corner radii are left alone.
		/// </summary>
		internal void SetAllBorders(LineDef border)
		{
			SetPropValue(c_propBorderLeft, border);
			SetPropValue(c_propBorderTop, border);
			SetPropValue(c_propBorderRight, border);
			SetPropValue(c_propBorderBottom, border);
		}

		/// <summary>
		/// The link can come from a parent, and it counts only when the link itself reports a
		/// value, so an empty link gives false.
		/// </summary>
		internal bool HasActualBackgroundImage(PropertyContext context)
        {
			DictionaryImageLink dil = (DictionaryImageLink)GetPropValue(c_propBackgroundImage, context);

			if (dil == null)
				return false;

			return dil.HasValue;
		}

		/// <summary>
		/// Each of the seven settings resolves separately, so a style can mix local, inherited and
		/// default values. The constructor receives the stretch flags before KeepAspectRatio, which
		/// differs from the order of the ids.
		/// </summary>
		internal ImageAlign GetImageAlign(PropertyContext context)
        {
                return new ImageAlign(
				(ImageAlignHorzEnum)GetPropValue(c_propImageAlignAlignHorz, context),
				(ImageAlignVertEnum)GetPropValue(c_propImageAlignAlignVert, context),
				(bool)GetPropValue(c_propImageAlignStretchHorz, context),
				(bool)GetPropValue(c_propImageAlignStretchVert, context),
				(bool)GetPropValue(c_propImageAlignKeepAspectRatio, context),
                (bool)GetPropValue(c_propImageAlignTileHorz, context),
                (bool)GetPropValue(c_propImageAlignTileVert, context));
                }

		/// <summary>
		/// Same as GetImageAlign but over the non-ambient background ids, so values come from the
		/// Parent chain.
		/// </summary>
		internal ImageAlign GetBackgroundImageAlign(PropertyContext context)
                {
			return new ImageAlign(
				(ImageAlignHorzEnum)GetPropValue(c_propBackgroundImageAlignAlignHorz, context),
				(ImageAlignVertEnum)GetPropValue(c_propBackgroundImageAlignAlignVert, context),
				(bool)GetPropValue(c_propBackgroundImageAlignStretchHorz, context),
				(bool)GetPropValue(c_propBackgroundImageAlignStretchVert, context),
				(bool)GetPropValue(c_propBackgroundImageAlignKeepAspectRatio, context),
                (bool)GetPropValue(c_propBackgroundImageAlignTileHorz, context),
                (bool)GetPropValue(c_propBackgroundImageAlignTileVert, context));
                }

		internal Brush GetBrush(PropertyContext context)
                {
			return	(Brush)GetPropValue(c_propBrush, context);
                }

		internal Color GetTextColor(PropertyContext context)
                {
			return (Color)GetPropValue(c_propTextColor, context);
                }

		internal Color GetBackColor(PropertyContext context)
                {
			return (Color)GetPropValue(c_propBackColor, context);
                }

		internal float GetTextAngle(PropertyContext context)
                {
			return (float)GetPropValue(c_propTextAngle, context);
			}

		internal AlignHorzEnum GetTextAlignHorz(PropertyContext context)
		{
			return (AlignHorzEnum)GetPropValue(c_propTextAlignHorz, context);
		}

		internal AlignVertEnum GetTextAlignVert(PropertyContext context)
		{
			return (AlignVertEnum)GetPropValue(c_propTextAlignVert, context);
		}

		internal float GetLineSpacing(PropertyContext context)
		{
			return (float)GetPropValue(c_propLineSpacing, context);
		}

		internal bool GetWordWrap(PropertyContext context)
		{
			return (bool)GetPropValue(c_propWordWrap, context);
		}

		internal TextPositionEnum GetTextPosition(PropertyContext context)
		{
			return (TextPositionEnum)GetPropValue(c_propTextPosition, context);
		}

		internal C1HyperlinkAttrs GetHyperlinkAttrs(PropertyContext context)
        {
			return (C1HyperlinkAttrs)GetPropValue(c_propHyperlinkAttrs, context);
        }

		internal C1HyperlinkAttrs GetVisitedHyperlinkAttrs(PropertyContext context)
		{
			return (C1HyperlinkAttrs)GetPropValue(c_propVisitedHyperlinkAttrs, context);
		}

		internal C1HyperlinkAttrs GetHoverHyperlinkAttrs(PropertyContext context)
		{
			return (C1HyperlinkAttrs)GetPropValue(c_propHoverHyperlinkAttrs, context);
		}

		internal C1HyperlinkAttrs GetActiveHyperlinkAttrs(PropertyContext context)
		{
			return (C1HyperlinkAttrs)GetPropValue(c_propActiveHyperlinkAttrs, context);
		}

		internal bool GetMeasureTrailingSpaces(PropertyContext context)
		{
			return (bool)GetPropValue(c_propMeasureTrailingSpaces, null);
		}

		/// <summary>
		/// Returns the effective font. A Font stored locally is returned as it is. Otherwise the
		/// resolved Font is compared with the six resolved attributes, and if any differ a new Font
		/// is built and created is set to true. For example, an inherited Arial 10 Regular with
		/// FontSize resolving to 12 gives new Font("Arial", 12, Regular) and created = true; when
		/// all six match, the resolved instance is returned and created stays false.
		/// </summary>
		internal Font GetFont(PropertyContext context, out bool created)
					{
			created = false;

			// Font was specified
			if (_values != null && _values.ContainsFlag(c_propFont))
				return (Font)GetPropValue(c_propFont, context);

			// Check attributes
			Font font = (Font)GetPropValue(c_propFont, context);

			// The six attribute descriptors all have non-null defaults, so these lookups return a
			// value unless a null was stored directly in the table.
			object fontName = GetPropValue(c_propFontName, context);
			object fontSize = GetPropValue(c_propFontSize, context);
			object fontBold = GetPropValue(c_propFontBold, context);
			object fontItalic = GetPropValue(c_propFontItalic, context);
			object fontUnderline = GetPropValue(c_propFontUnderline, context);
			object fontStrikeout = GetPropValue(c_propFontStrikeout, context);

			// Only a difference triggers a new Font; matching attributes, including those read
			// back from an inherited Font, reuse the existing instance.
			if ((fontName != null && ((string)fontName) != font.Name) ||
				(fontSize != null && ((float)fontSize) != font.Size) ||
				(fontBold != null && ((bool)fontBold) != font.Bold) ||
				(fontItalic != null && ((bool)fontItalic) != font.Italic) ||
				(fontStrikeout != null && ((bool)fontStrikeout) != font.Strikeout) ||
				(fontUnderline != null && ((bool)fontUnderline) != font.Underline))
			{
				FontStyle fontStyle = FontStyle.Regular;
				string fn = fontName == null ? font.Name : (string)fontName;
				float fs = fontSize == null ? font.Size : (float)fontSize;

				if (fontBold == null ? font.Bold : (bool)fontBold)
					fontStyle |= FontStyle.Bold;
				if (fontItalic == null ? font.Italic : (bool)fontItalic)
					fontStyle |= FontStyle.Italic;
				if (fontUnderline == null ? font.Underline : (bool)fontUnderline)
					fontStyle |= FontStyle.Underline;
				if (fontStrikeout == null ? font.Strikeout : (bool)fontStrikeout)
					fontStyle |= FontStyle.Strikeout;

				// Tells the caller that this Font was made here and is the caller's to dispose,
				// unlike a stored or inherited one.
				created = true;
				// The new font takes only name, size and style; its unit and character set are the
				// Font constructor's defaults, not the base font's.
				return new Font(fn, fs, fontStyle);
			}
			else
				return font;
					}

		/// <summary>
		/// Wraps the result so that disposing the FontRef disposes the font only when GetFont
		/// created it.
		/// </summary>
		internal FontRef GetFont(PropertyContext context)
		{
			bool disposeFont;
			return new FontRef(GetFont(context, out disposeFont), disposeFont);
				}

		internal bool GetFontUnderline(PropertyContext context)
				{
			return	(bool)GetPropValue(c_propFontUnderline, context);
				}
                
		internal string GetFontName(PropertyContext context)
                {
			return	(string)GetPropValue(c_propFontName, context);
                }

		internal float GetFontSize(PropertyContext context)
                {
			return (float)GetPropValue(c_propFontSize, context);
                }

		internal bool GetFontBold(PropertyContext context)
                {
			return (bool)GetPropValue(c_propFontBold, context);
				}

		internal bool GetFontItalic(PropertyContext context)
				{
			return (bool)GetPropValue(c_propFontItalic, context);
				}
                
		internal bool GetFontStrikeout(PropertyContext context)
                {
			return (bool)GetPropValue(c_propFontStrikeout, context);
                }

		/// <summary>
		/// The padding, spacing and radius getters all map a null result, which comes from the null
		/// defaults, to LengthAbs.Predefined.Empty, so callers never receive null.
		/// </summary>
		internal LengthAbs GetPaddingLeft(PropertyContext context)
                {
			LengthAbs unit = (LengthAbs)GetPropValue(c_propPaddingLeft, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
                }
                
		internal LengthAbs GetPaddingTop(PropertyContext context)
                {
			LengthAbs unit = (LengthAbs)GetPropValue(c_propPaddingTop, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
                }
                
		internal LengthAbs GetPaddingRight(PropertyContext context)
                {
			LengthAbs unit = (LengthAbs)GetPropValue(c_propPaddingRight, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
			}

		internal LengthAbs GetPaddingBottom(PropertyContext context)
				{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propPaddingBottom, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
				}

		internal LengthAbs GetSpacingLeft(PropertyContext context)
				{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propSpacingLeft, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
				}

		internal LengthAbs GetSpacingTop(PropertyContext context)
				{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propSpacingTop, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
				}
                
		internal LengthAbs GetSpacingRight(PropertyContext context)
                {
			LengthAbs unit = (LengthAbs)GetPropValue(c_propSpacingRight, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
			}

		internal LengthAbs GetSpacingBottom(PropertyContext context)
		{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propSpacingBottom, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
		}

		internal LineDef GetBorderLeft(PropertyContext context)
                {
			return	(LineDef)GetPropValue(c_propBorderLeft, context);
                }

		internal LineDef GetBorderTop(PropertyContext context)
                {
			return	(LineDef)GetPropValue(c_propBorderTop, context);
                }
                
		internal LineDef GetBorderRight(PropertyContext context)
                {
			return	(LineDef)GetPropValue(c_propBorderRight, context);
                }
                
		internal LineDef GetBorderBottom(PropertyContext context)
			{
			return	(LineDef)GetPropValue(c_propBorderBottom, context);
			}

		/// <summary>
		/// Casts with (LengthAbs), so the stored radius must be an absolute length; the BordersTemp
		/// setters enforce that on input.
		/// </summary>
		internal LengthAbs GetBorderRadiusX(PropertyContext context)
				{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propBorderRadiusX, context);
			if(unit != null)
				return unit;
			
			return LengthAbs.Predefined.Empty;
				}
                
		internal LengthAbs GetBorderRadiusY(PropertyContext context)
				{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propBorderRadiusY, context);
			if(unit != null)
				return unit;
			
			return LengthAbs.Predefined.Empty;
				}

		internal LineDef GetGridLineLeft(PropertyContext context)
		{
			return (LineDef)GetPropValue(c_propGridLineLeft, context);
				}

		internal LineDef GetGridLineTop(PropertyContext context)
                {
			return (LineDef)GetPropValue(c_propGridLineTop, context);
                }
                
		internal LineDef GetGridLineRight(PropertyContext context)
                {
			return (LineDef)GetPropValue(c_propGridLineRight, context);
                }
                
		internal LineDef GetGridLineBottom(PropertyContext context)
                {
			return (LineDef)GetPropValue(c_propGridLineBottom, context);
                }

		internal LineDef GetGridLineHorz(PropertyContext context)
				{
			return	(LineDef)GetPropValue(c_propGridLineHorz, context);
				}
                
		internal LineDef GetGridLineVert(PropertyContext context)
				{
			return (LineDef)GetPropValue(c_propGridLineVert, context);
				}
                
		internal bool GetJustifyLastLine(PropertyContext context)
                {
			return	(bool)GetPropValue(c_propTreatLastLineNotEndOfParagraph, context);
                }

		/// <summary>
		/// Inverted like the public JustifyEndOfLines: with the default EolIsEndOfParagraph of
		/// true, this returns false.
		/// </summary>
		internal bool GetJustifyEndOfLines(PropertyContext context)
                {
			return	!(bool)GetPropValue(c_propEolIsEndOfParagraph, context);
                }

		internal WordWrapMode GetWordWrapMode(PropertyContext context)
                {
			return	(WordWrapMode)GetPropValue(c_propWordWrapMode, context);
                }

		internal bool GetRightToLeft(PropertyContext context)
		{
			return (bool)GetPropValue(c_propRightToLeft, context);
		}

		internal LengthAbs GetCharSpacing(PropertyContext context)
		{
			LengthAbs unit = (LengthAbs)GetPropValue(c_propCharSpacing, context);
			if (unit != null)
				return unit;

			return LengthAbs.Predefined.Empty;
		}

		internal float GetCharWidth(PropertyContext context)
                {
			return (float)GetPropValue(c_propCharWidth, context);
                }

		internal int GetMinOrphanLines(PropertyContext context)
                {
			return (int)GetPropValue(c_propMinOrphanLines, context);
                }

		internal bool GetClientAreaOnly(PropertyContext context)
		{
			return (bool)GetPropValue(c_propClientAreaOnly, context);
		}

		internal Brush GetShapeFillBrush(PropertyContext context)
		{
			return (Brush)GetPropValue(c_propShapeFillBrush, context);
		}

		internal Color GetShapeFillColor(PropertyContext context)
				{
			return (Color)GetPropValue(c_propShapeFillColor, context);
                }

		internal LineDef GetShapeLine(PropertyContext context)
                {
			return (LineDef)GetPropValue(c_propShapeLine, context);
                }

		internal FlowAlignEnum GetFlowAlign(PropertyContext context)
                {
			return (FlowAlignEnum)GetPropValue(c_propFlowAlign, context);
                }

		internal FlowAlignEnum GetFlowAlignChildren(PropertyContext context)
                {
			return (FlowAlignEnum)GetPropValue(c_propFlowAlignChildren, context);
                }

		/// <summary>
		/// Returns a LengthBase rather than a LengthAbs, since TextIndent has no absolute-unit
		/// check, and uses the empty absolute length when nothing resolves.
		/// </summary>
		internal LengthBase GetTextIndent(PropertyContext context)
                {
			LengthBase unit = (LengthBase) GetPropValue(c_propTextIndent, context);
			if(unit != null)
				return unit;
			return LengthAbs.Predefined.Empty;
                }
		#endregion

		#region ** static method
		/// <summary>
		/// Unlike the owner constructor, this sets no parent links, so no _childCount changes and
		/// inheritance rests on the owner lookups in GetPropValueNoDef.
		/// </summary>
		internal static Style CreateInlineStyle(IStyleOwner owner)
                {
			return new Style() { _owner = owner };
                }

		/// <summary>
		/// Resolves a property for an owner that may have no style. With a style, the style decides
		/// everything. With neither a style nor an owner, the default is returned. Otherwise the
		/// owner steps of GetPropValueNoDef are followed, ending at the descriptor default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static object GetPropValue(Style style, IStyleOwner owner, int propKey, PropertyContext context)
		{
			if (style != null)
				return style.GetPropValue(propKey, context);

			if(owner == null)
				return s_PropDescs[propKey].DefaultValue;
				
			object value = owner.GetProp(propKey, context);
			if (value != null)
				return value;

			if(s_PropDescs[propKey].Ambient)
			{
				value = owner.GetAmbientPropValue(propKey, context);
				if (value != null)
					return value;

				// When the owner's ambient parent has a style, its result is returned as it is, so
				// a null from there is not replaced by the descriptor default.
				IStyleOwner ambientParent = owner.AmbientParent;

				if (ambientParent != null && ambientParent.HasStyle)
					return ambientParent.Style.GetPropValueNoDef(propKey, context);
			}
			else // not ambient
			{
				value = owner.GetNonAmbientPropValue(propKey, context);
				if (value != null)
					return value;
			}

			return s_PropDescs[propKey].DefaultValue;
		}
		#endregion

	/// <summary>
	/// Pairs a Font with whether it must be disposed, so a using block around GetFont's result
	/// frees only fonts created for the call.
	/// </summary>
	internal struct FontRef : IDisposable
	{
		private Font _font;
		private bool _disposeFont;

		public FontRef(Font font, bool disposeFont)
		{
			_font = font;
			_disposeFont = disposeFont;
		}

		/// <summary>
		/// Disposes only an owned font and then nulls the field. Because FontRef is a struct, only
		/// the copy being disposed is cleared, and other copies still hold the reference.
		/// </summary>
		public void Dispose()
		{
			if(_disposeFont && _font != null)
			{
				_font.Dispose();
				_font = null;
			}
		}

		public Font Font {get { return _font;}}

		/// <summary>
		/// Lets a FontRef be used where a Font is expected; the conversion does not transfer or end
		/// disposal responsibility.
		/// </summary>
		public static implicit operator Font(FontRef value)
		{
			return value._font;
                }
                }
		#endregion

                #region ** native serialization

		/// <summary>
		/// The explicit interface members forward to the virtual NS_Serialize and NS_Deserialize,
		/// which a subclass can override.
		/// </summary>
		void IC1NativeSerializable.Serialize(NativeWriter writer) { NS_Serialize(writer); }
		void IC1NativeSerializable.Deserialize(NativeReader reader) { NS_Deserialize(reader); }

                #endregion  ** native serialization
	}
}
