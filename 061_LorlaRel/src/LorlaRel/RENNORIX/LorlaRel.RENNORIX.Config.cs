/*
 * Keeps project and style settings in INI form and general settings in XML form, each class
 * plugging into the shared config base through overridden hooks and a singleton MetaClass. The
 * project INI class numbers layer sections as "LorlaRel Layer<n>" and sublayer sections as
 * "LorlaRel Layer<n>.<m>". BuildProject rebuilds the whole INI text from the viewer's current
 * layers and hierarchy, carrying old section contents over to new numbers. The shape-style class
 * round-trips its INI content as one '|'-delimited string. The XML class routes every read, write
 * and section move through its DRAROVEL_XmlFile, and Save writes a backup before updating the
 * file.
 */
using System.Runtime.InteropServices;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// INI config for a whole project, where each persistent layer of a viewer gets its own
	/// numbered section.
	/// </summary>
	public class DRAROVEL_ConfigProjectIni : DRAROVEL_ConfigIni
	{
		public class MetaClass : DRAROVEL_ConfigIni.MetaClass
		{
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ConfigProjectIni);
			}

			public override object @new(object _layer, string _path)
			{
				return new DRAROVEL_ConfigProjectIni(_layer, _path);
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct HierarchyWriteState
		{
			public DRAROVEL_ViewerRef vwr_ref;
		}

		/// <summary>
		/// Counts consecutive layer sections from "LorlaRel Layer1" whose Path is non-empty and
		/// stops at the first gap, so sections 1, 2 and 4 give 2. The bound of 999999 matches the
		/// highest number getSectionName accepts.
		/// </summary>
		protected internal override int fget_PrjLayersCount()
		{
			int result;
			string text;
			int result2 = 0;
			int num = 999999;
			result = 1;
			if (result <= num)
			{
				num++;
				do
				{
					text = FIni.ReadString("LorlaRel Layer" + LorlaRel.RTL.__Global.IntToStr(result), "Path", "");
					if (LorlaRel.RTL.__Global.IsStringEmpty(text))
					{
						return result2;
					}
					result2 = result;
					result++;
				}
				while (result != num);
			}
			return result2;
		}

		protected internal override string fget_PrjLayerName(int _index)
		{
			return __Global.ParamString(FIni.ReadString(getSectionName(_index, 0), "Name", ""), "");
		}

		protected internal override string fget_PrjLayerPath(int _index)
		{
			return __Global.ParamString(FIni.ReadString(getSectionName(_index, 0), "Path", ""), "");
		}

		protected internal override string fget_PrjLayerConfig(int _index)
		{
			// When the section has no Config key, the layer's Path, already passed through
			// ParamString, serves as the default.
			return FIni.ReadString(getSectionName(_index, 0), "Config", fget_PrjLayerPath(_index));
		}

		protected internal override bool fget_IsProject()
		{
			return true;
		}

		/// <summary>
		/// Numbers above 999999 give an empty name, and 0 gives the main section. For example, (3,
		/// 0) gives "LorlaRel Layer3" and (3, 2) gives "LorlaRel Layer3 2".
		/// </summary>
		protected internal override string getSectionName(int _layer_no, int _section)
		{
			string result;
			if (_layer_no > 999999)
			{
				result = "";
			}
			else if (_layer_no == 0)
			{
				result = "LorlaRel";
			}
			else
			{
				result = "LorlaRel Layer";
				// A negative number gives the bare prefix "LorlaRel Layer" without a number.
				if (_layer_no > 0)
				{
					result += LorlaRel.RTL.__Global.IntToStr(_layer_no);
				}
				if (_section > 0)
				{
					result = result + " " + LorlaRel.RTL.__Global.IntToStr(_section);
				}
			}
			return result;
		}

		/// <summary>
		/// Like getSectionName but with a sublayer index, so (3, 1, 2) gives "LorlaRel Layer3.1 2".
		/// A negative layer number drops both numbers.
		/// </summary>
		protected internal override string getSubSectionName(int _layer_no, int _sLayer_no, int _section)
		{
			string result;
			if (_layer_no > 999999)
			{
				result = "";
			}
			else if (_layer_no == 0)
			{
				result = "LorlaRel";
			}
			else
			{
				result = "LorlaRel Layer";
				if (_layer_no > 0)
				{
					// Sublayer names look like "LorlaRel Layer3.0"; sublayer indexes start at 0.
					result = result + LorlaRel.RTL.__Global.IntToStr(_layer_no) + "." + LorlaRel.RTL.__Global.IntToStr(_sLayer_no);
				}
				if (_section > 0)
				{
					result = result + " " + LorlaRel.RTL.__Global.IntToStr(_section);
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the file text in memory and replaces all of it at once through SetStrings at
		/// the end. Output order is the main section, then one section group per persistent layer
		/// in viewer order, then the other kept sections, then the hierarchy.
		/// </summary>
		public override void BuildProject(IGIS_Viewer _viewer)
		{
			TStringList tStringList = new TStringList();
			TStringList tStringList2 = new TStringList();
			TStringList tStringList3 = new TStringList();
			try
			{
				// tStringList2 holds every section name from the old file, and tStringList3 is
				// reused as scratch space for each section's values.
				FIni.ReadSections(tStringList2);
				FIni.ReadSectionValues("LorlaRel", tStringList3);
				tStringList.Append(LorlaRel.RTL.__Global.Format("[%s]", new object[] { "LorlaRel" }));
				tStringList.AddStrings(tStringList3);
				int num = 0;
				int num2 = 0;
				int num3 = 0;
				string text;
				string text10;
				num3 = _viewer.Items.Count;
				num = 1;
				if (num <= num3)
				{
					int num4 = num3 + 1;
					do
					{
						int num5 = 0;
						// Items are indexed from 0 while num runs from 1 to the item count.
						DRAROVEL_Layer draroVel_Layer = _viewer.Items[num - 1] as DRAROVEL_Layer;
						if (!draroVel_Layer.IsPersistent)
						{
						}
						else
						{
							// Only persistent layers take a new number, so skipped layers leave no
							// gaps in the rebuilt numbering.
							num2++;
							// num6 is the layer's number in the old file; 0 means it has none
							// there, and a fresh section is written below.
							int num6 = getLayerNo(draroVel_Layer);
							if (num6 != 0)
							{
								text = LorlaRel.RTL.__Global.UpperCase(getSectionName(num6, 0));
								string text2 = text + " ";
								string text3 = text + ".";
								// Unlike text3, this prefix keeps its original case because it is
								// matched against the raw section name.
								string text4 = "LorlaRel Layer" + LorlaRel.RTL.__Global.IntToStr(num6) + ".";
								int num7 = tStringList2.Count - 1;
								int num8 = 0;
								if (num8 <= num7)
								{
									int num9 = num7 + 1;
									do
									{
										// The main, hierarchy and group sections are never treated
										// as layer sections.
										if ((LorlaRel.RTL.__Global.CompareText("LorlaRel", tStringList2[num8]) == 0 || LorlaRel.RTL.__Global.CompareText("LorlaRel Hierarchy", tStringList2[num8]) == 0) || LorlaRel.RTL.__Global.CompareText("LorlaRel Group", tStringList2[num8]) == 0)
										{
										}
										else
										{
											string text5 = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.Trim(tStringList2[num8]));
											string text6 = text5 + " ";
											// Pos looks for the layer name followed by a space,
											// which matches "LORLAREL LAYER3" and "LORLAREL LAYER3
											// 2" but not "LORLAREL LAYER31"; a space is appended
											// to the section so the bare name also matches.
											int num10 = LorlaRel.RTL.__Global.Pos(text2, text6);
											// With no space match, a match on "name." is tried
											// next, which catches sublayer sections such as
											// "LORLAREL LAYER3.0".
											if (num10 == -1)
											{
												text6 = text5;
												num10 = LorlaRel.RTL.__Global.Pos(text3, text6);
											}
											if (num10 == 0)
											{
												// Marks that the old file had a section for this
												// layer, so the fresh-section branch below is
												// skipped.
												num5 = 1;
												// Only the layer's own main section gets its Name
												// and Path refreshed in the old file. This happens
												// before ReadSectionValues below reads it, so the
												// copied section carries the current values.
												if (text == text5)
												{
													FIni.WriteString(getSectionName(num6, 0), "Name", __Global.ConstructParamString(draroVel_Layer.Name));
													if (WriteFull || !LorlaRel.RTL.__Global.IsStringEmpty(draroVel_Layer.Path))
													{
														FIni.WriteString(getSectionName(num6, 0), "Path", __Global.ConstructParamString(RelativePath(draroVel_Layer.PathWithDriver)));
													}
													if (draroVel_Layer.SubLayers != null)
													{
														int num11 = draroVel_Layer.SubLayers.Count - 1;
														int num12 = 0;
														if (num12 <= num11)
														{
															int num13 = num11 + 1;
															do
															{
																string text7 = LorlaRel.RTL.__Global.Format("%s", new object[] { getSubSectionName(num6, num12, 0) });
																// Sublayers that have no section under the old
																// number are added through AddSubLayer, with the old
																// layer number.
																if (tStringList2.IndexOf(text7) == -1)
																{
																	AddSubLayer(draroVel_Layer.SubLayers[num12], num6, num12);
																}
																num12++;
															}
															while (num12 != num13);
														}
													}
												}
												// This copies the old section under the new layer
												// number. For example, with old section "LorlaRel
												// Layer3 2", text is "LORLAREL LAYER3", the first 15
												// characters are cut off, and " 2" is added to
												// "LorlaRel Layer1" when num2 is 1.
												FIni.ReadSectionValues(tStringList2[num8], tStringList3);
												string draroVel_Config = "[%s%s]";
												object[] obj =
													new object[2]
													{
														getSectionName(num2, 0),
														null
													};
												int num14 = 1;
												string text8 = tStringList2[num8];
												string text9 = text;
												int val;
												if (text != null)
												{
													int num15 = text9.Length;
													val = num15;
												}
												else
												{
													val = 0;
												}
												obj[num14] = LorlaRel.RTL.__Global.Copy(text8, val + 0, 2048);
												text10 = LorlaRel.RTL.__Global.Format(draroVel_Config, obj);
												tStringList.Append(text10);
												tStringList.AddStrings(tStringList3);
												// flag is true when this section is itself a
												// sublayer section of the old layer, so the sublayer
												// pass below runs only for non-sublayer sections.
												bool flag = LorlaRel.RTL.__Global.Pos(text4, tStringList2[num8]) >= 0;
												if (draroVel_Layer.SubLayers != null && !flag)
												{
													int num16 = draroVel_Layer.SubLayers.Count - 1;
													int num17 = 0;
													if (num17 <= num16)
													{
														int num18 = num16 + 1;
														do
														{
															// For each sublayer, a section under the new number
															// is appended only when neither the old-number nor
															// the new-number sublayer section appears in the old
															// section list.
															text10 = LorlaRel.RTL.__Global.Format("%s", new object[] { getSubSectionName(num6, num17, 0) });
															if (tStringList2.IndexOf(text10) == -1)
															{
																text10 = LorlaRel.RTL.__Global.Format("%s", new object[] { getSubSectionName(num2, num17, 0) });
																if (tStringList2.IndexOf(text10) == -1)
																{
																	FIni.ReadSectionValues(text10, tStringList3);
																	text10 = LorlaRel.RTL.__Global.Format("[%s]", new object[] { getSubSectionName(num2, num17, 0) });
																	tStringList.Append(text10);
																	tStringList.AddStrings(tStringList3);
																}
															}
															num17++;
														}
														while (num17 != num18);
													}
												}
											}
										}
										num8++;
									}
									while (num8 != num9);
								}
							}
							// A layer with no old section gets a new one built from its live
							// properties: Name always, and Path only when WriteFull is set or the
							// path is non-empty.
							if (num5 == 0)
							{
								text10 = LorlaRel.RTL.__Global.Format("[%s]", new object[] { getSectionName(num2, 0) });
								tStringList.Append(text10);
								tStringList.Append(LorlaRel.RTL.__Global.Format("%s=%s", new object[] { "Name", __Global.ConstructParamString(draroVel_Layer.Name) }));
								if (WriteFull || !LorlaRel.RTL.__Global.IsStringEmpty(draroVel_Layer.Path))
								{
									tStringList.Append(LorlaRel.RTL.__Global.Format("%s=%s", new object[] { "Path", __Global.ConstructParamString(RelativePath(draroVel_Layer.PathWithDriver)) }));
								}
								if (draroVel_Layer.SubLayers != null)
								{
									int num7 = draroVel_Layer.SubLayers.Count - 1;
									int num8 = 0;
									if (num8 <= num7)
									{
										int num9 = num7 + 1;
										do
										{
											text10 = LorlaRel.RTL.__Global.Format("[%s]", new object[] { getSubSectionName(num2, num8, 0) });
											tStringList.Append(text10);
											string fromUTF = __Global.ConstructParamString(
												(draroVel_Layer.SubLayers[num8] as DRAROVEL_Layer).Name);
											tStringList.Append(LorlaRel.RTL.__Global.Format("%s=%s", new object[] { "Name", fromUTF }));
											// Sublayer paths come from Path rather than
											// PathWithDriver. Emptiness is tested after
											// RelativePath and ConstructParamString have been
											// applied.
											fromUTF = __Global.ConstructParamString(RelativePath((draroVel_Layer.SubLayers[num8] as DRAROVEL_Layer).Path));
											if (WriteFull || !LorlaRel.RTL.__Global.IsStringEmpty(fromUTF))
											{
												tStringList.Append(LorlaRel.RTL.__Global.Format("%s=%s", new object[] { "Path", fromUTF }));
											}
											num8++;
										}
										while (num8 != num9);
									}
								}
							}
						}
						num++;
					}
					while (num != num4);
				}
				// flag2 records whether the old file had a hierarchy section, so one is appended
				// at the end only when it was missing.
				bool flag2 = false;
				text = LorlaRel.RTL.__Global.UpperCase("LorlaRel Layer");
				num3 = tStringList2.Count - 1;
				int num19 = 0;
				if (num19 <= num3)
				{
					int num20 = num3 + 1;
					do
					{
						if (LorlaRel.RTL.__Global.CompareText("LorlaRel", LorlaRel.RTL.__Global.Trim(tStringList2[num19])) == 0)
						{
						}
						else if (LorlaRel.RTL.__Global.CompareText("LorlaRel Hierarchy", LorlaRel.RTL.__Global.Trim(tStringList2[num19])) == 0)
						{
							// The old hierarchy section keeps its name as written, but its content
							// is replaced with the viewer's current hierarchy and groups.
							tStringList.Append(LorlaRel.RTL.__Global.Format("[%s]", new object[] { tStringList2[num19] }));
							tStringList3.Text = _viewer.Hierarchy.GetHierarchy(DRAROVEL_ConfigFormat.Ini);
							tStringList.AddStrings(tStringList3);
							tStringList3.Text = _viewer.Hierarchy.GetGroups();
							tStringList.AddStrings(tStringList3);
							flag2 = true;
						}
						else if (LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase("LorlaRel Group"), LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.Trim(tStringList2[num19]))) < 0)
						{
							// A section whose upper-cased name starts with "LORLAREL LAYER" gets
							// Pos 0 and is skipped, because the first pass already produced the
							// layer sections.
							if (LorlaRel.RTL.__Global.Pos(text, LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.Trim(tStringList2[num19]))) != 0)
							{
								FIni.ReadSectionValues(tStringList2[num19], tStringList3);
								text10 = LorlaRel.RTL.__Global.Format("[%s]", new object[] { tStringList2[num19] });
								tStringList.Append(text10);
								tStringList.AddStrings(tStringList3);
							}
						}
						num19++;
					}
					while (num19 != num20);
				}
				if (!flag2)
				{
					tStringList.Append(LorlaRel.RTL.__Global.Format("[%s]", new object[] { "LorlaRel Hierarchy" }));
					tStringList3.Text = _viewer.Hierarchy.GetHierarchy(DRAROVEL_ConfigFormat.Ini);
					tStringList.AddStrings(tStringList3);
					tStringList3.Text = _viewer.Hierarchy.GetGroups();
					tStringList.AddStrings(tStringList3);
				}
				// Replaces the whole file content with the rebuilt text; old layer sections not
				// copied above are gone after this.
				FIni.SetStrings(tStringList);
			}
			finally
			{
				object objToFree = tStringList;
				LorlaRel.RTL.__Global.FreeObject(ref objToFree);
				tStringList = (TStringList)objToFree;
				objToFree = tStringList2;
				LorlaRel.RTL.__Global.FreeObject(ref objToFree);
				tStringList2 = (TStringList)objToFree;
				objToFree = tStringList3;
				LorlaRel.RTL.__Global.FreeObject(ref objToFree);
				tStringList3 = (TStringList)objToFree;
			}
			// Runs only when the try block finished without an exception, because it comes after
			// the finally block.
			FMustSave = true;
		}

		/// <summary>
		/// Writes every top-level hierarchy group, and through writeGroup all nested groups, each
		/// as a DRAROVEL_LayerGroup config. All of them share one viewer reference, which is freed
		/// at the end.
		/// </summary>
		public override void WriteHierarchyGroups(IGIS_Viewer _viewer)
		{
			HierarchyWriteState state =
				default(HierarchyWriteState);
			state.vwr_ref = new DRAROVEL_ViewerRef();
			try
			{
				state.vwr_ref.Ref = _viewer;
				int num = _viewer.Hierarchy.GroupsCount - 1;
				int num2 = 0;
				if (num2 <= num)
				{
					int num3 = num + 1;
					do
					{
						writeGroup(ref state, _viewer.Hierarchy[num2]);
						num2++;
					}
					while (num2 != num3);
				}
			}
			finally
			{
				object a = state.vwr_ref;
				LorlaRel.RTL.__Global.FreeObject(ref a);
				state.vwr_ref = (DRAROVEL_ViewerRef)a;
			}
			FMustSave = true;
		}

		/// <summary>
		/// Returns a newly created list filled with the hierarchy section's values; the caller
		/// takes ownership and must free it.
		/// </summary>
		public override object ReadHierarchyGroups()
		{
			TStringList tStringList = 
				null;
			tStringList = new TStringList();
			ReadSectionValues("LorlaRel Hierarchy", tStringList);
			return tStringList;
		}

		public override DRAROVEL_Config.MetaClass GetMetaClass()
		{
			return DRAROVEL_ConfigProjectIni.MetaClass.Instance;
		}

		public DRAROVEL_ConfigProjectIni(object _layer, string _path)
			: base(_layer, _path)
		{
		}

		/// <summary>
		/// Writes one group, then recurses depth-first into its child groups, so each parent is
		/// written before its children. The temporary DRAROVEL_LayerGroup is freed right after
		/// WriteConfig, before recursion starts.
		/// </summary>
		internal static void writeGroup(ref HierarchyWriteState _state, IGIS_HierarchyGroup _group)
		{
			int num = 0;
			DRAROVEL_LayerGroup draroVel_LayerGroup = 			new DRAROVEL_LayerGroup();
			try
			{
				draroVel_LayerGroup.Name = _group.Name;
				draroVel_LayerGroup.Caption = _group.Caption;
				draroVel_LayerGroup.Active = _group.Active;
				draroVel_LayerGroup.Collapsed = _group.Collapsed;
				// The group gets the shared viewer reference from the state, not the viewer
				// itself.
				draroVel_LayerGroup.Viewer = _state.vwr_ref;
				draroVel_LayerGroup.WriteConfig();
			}
			finally
			{
				object a = draroVel_LayerGroup;
				LorlaRel.RTL.__Global.FreeObject(ref a);
				draroVel_LayerGroup = (DRAROVEL_LayerGroup)a;
			}
			int num2 = _group.GroupsCount - 1;
			num = 0;
			if (num <= num2)
			{
				int num3 = num2 + 1;
				do
				{
					writeGroup(ref _state, _group[num]);
					num++;
				}
				while (num != num3);
			}
		}
	}
	/// <summary>
	/// Style config with no backing file whose whole INI content can be read and set as one
	/// '|'-delimited string through Text.
	/// </summary>
	public class DRAROVEL_ConfigShapeStyle : DRAROVEL_ConfigIni
	{
		public class MetaClass : DRAROVEL_ConfigIni.MetaClass
		{
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ConfigShapeStyle);
			}

			/// <summary>
			/// Not an override: it takes no layer or path, matching the parameterless constructor.
			/// </summary>
			public object @new()
			{
				return new DRAROVEL_ConfigShapeStyle();
			}
		}

		protected internal override bool fget_IsShapeStyle()
		{
			return true;
		}

		/// <summary>
		/// With a content of "[LorlaRel]", "Color=red" and "Size=2", Text gives "Color=red|Size=2".
		/// </summary>
		protected internal string fget_Text()
		{
			TStringList tStringList = 			null;
			try
			{
				tStringList = new TStringList();
				tStringList.Delimiter = '|';
				// StrictDelimiter makes '|' the only separator, so spaces inside values do not
				// split entries.
				tStringList.StrictDelimiter = true;
				GetStrings(tStringList);
				// Line 0 is the "[LorlaRel]" header and is dropped so the text holds only the
				// values; fset_Text puts it back.
				tStringList.Delete(0);
				return tStringList.DelimitedText;
			}
			finally
			{
				object obj = tStringList;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				tStringList = (TStringList)obj;
			}
		}

		protected internal void fset_Text(string _value)
		{
			TStringList tStringList = 
				null;
			try
			{
				tStringList = new TStringList();
				tStringList.Delimiter = '|';
				tStringList.StrictDelimiter = true;
				tStringList.DelimitedText = _value;
				tStringList.Insert(0, "[LorlaRel]");
				SetStrings(tStringList);
			}
			finally
			{
				object obj = tStringList;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				tStringList = (TStringList)obj;
			}
		}

		/// <summary>
		/// Built with no layer and an empty path, so its content lives only in memory and is filled
		/// through Text or SetStrings.
		/// </summary>
		public DRAROVEL_ConfigShapeStyle()
			: base(null, "")
		{
			FVersion = 11000;
			Section = "LorlaRel";
		}

		public string Text
		{
			get
			{
				return fget_Text();
			}
			set
			{
				fset_Text(value);
			}
		}

		public override DRAROVEL_Config.MetaClass GetMetaClass()
		{
			return DRAROVEL_ConfigShapeStyle.MetaClass.Instance;
		}
	}
	/// <summary>
	/// Config that stores everything in an XML file, with sections, layers, sublayers and zones
	/// mapped to nodes of DRAROVEL_XmlFile.
	/// </summary>
	public class DRAROVEL_ConfigXml : DRAROVEL_Config
	{
		public class MetaClass : DRAROVEL_Config.MetaClass
		{
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ConfigXml);
			}

			public override object @new(object _layer, string _path)
			{
				return new DRAROVEL_ConfigXml(_layer, _path);
			}
		}

		/// <summary>
		/// Created in the constructor, recreated by Reread, and freed in doDestroy; every override
		/// here goes through it.
		/// </summary>
		internal DRAROVEL_XmlFile FXmlFile;

		protected internal override string readParam(string _name)
		{
			// "nil" is the read default and is also passed to ParamString as the value to map.
			return __Global.ParamString(FXmlFile.ReadString(_name, "nil"), "nil", false);
		}

		/// <summary>
		/// Lists the child nodes under _name and reads each one as "_name.child" into _list as a
		/// Name=Value pair, overwriting entries with the same name.
		/// </summary>
		protected internal override void readCustomParam(string _name, TStrings _list)
		{
			int num = 0;
			TStringList tStringList = 
				null;
			try
			{
				tStringList = new TStringList();
				FXmlFile.GetNodes(_name, tStringList);
				int num3 = tStringList.Count - 1;
				num = 0;
				if (num <= num3)
				{
					int num4 = num3 + 1;
					do
					{
						string text = ReadString(_name + "." + tStringList[num], "");
						_list.set_Values(tStringList[num], text);
						num++;
					}
					while (num != num4);
				}
			}
			finally
			{
				object obj = tStringList;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				tStringList = (TStringList)obj;
			}
		}

		protected internal override void writeParam(string _name, string _value, string _default)
		{
			string toUTF = __Global.ConstructParamString(_value);
			string toUTF2 = __Global.ConstructParamString(_default);
			// Makes sure the current section node exists before the key is written under it.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(Section))
			{
				FXmlFile.AddSection(Section);
			}
			// With WriteFull off, a value equal to its default (compared case-insensitively) is
			// removed rather than stored. For example, value "10" with default "10" deletes the
			// key.
			if (WriteFull)
			{
				FXmlFile.WriteString(_name, toUTF);
			}
			else if (LorlaRel.RTL.__Global.CompareText(toUTF, toUTF2) != 0)
			{
				FXmlFile.WriteString(_name, toUTF);
			}
			else
			{
				FXmlFile.DeleteKey(_name);
			}
			FMustSave = true;
		}

		protected internal override void writeCustomParam(string _name, TStrings _list)
		{
			// With WriteFull off, the empty value equals the empty default, so the plain _name key
			// is deleted; with WriteFull on it is written empty. Each Name=Value entry then goes
			// to "_name.Name" by the same rule.
			writeParam(_name, "", "");
			int num = _list.Count - 1;
			int num2 = 0;
			if (num2 <= num)
			{
				int num3 = num + 1;
				do
				{
					string key = _list.get_Names(num2);
					string valueFromIndex = _list.get_ValueFromIndex(num2);
					writeParam(_name + "." + key, valueFromIndex, "");
					num2++;
				}
				while (num2 != num3);
			}
		}

		protected internal override void clearZones(string _name)
		{
			FXmlFile.ClearZones(_name);
		}

		protected internal override void readZones(string _name, TStringList _list)
		{
			FXmlFile.ReadZoneValues(_name, _list);
		}

		/// <summary>
		/// An empty list writes nothing, not even the zone node. Otherwise values are added with
		/// their index until the first empty string, and later items are not written. _default is
		/// not used.
		/// </summary>
		protected internal override void writeZones(string _name, TStringList _list, TStringList _default)
		{
			if (_list.Count == 0)
			{
				return;
			}
			FXmlFile.AddZone(_name);
			int num = _list.Count - 1;
			int num2 = 0;
			if (num2 <= num)
			{
				int num3 = num + 1;
				while (true)
				{
					string s = _list[num2];
					if (LorlaRel.RTL.__Global.IsStringEmpty(s))
					{
						break;
					}
					FXmlFile.AddZoneValue(num2, __Global.ConstructParamString(s));
					num2++;
					if (num2 == num3)
					{
						break;
					}
				}
			}
			// Reached on every path after AddZone, so the zone opened above is always closed.
			FXmlFile.EndZone();
		}

		protected internal override void fset_Section(string _section)
		{
			base.fset_Section(_section);
			// Also moves the file's active node, so later reads and writes go to the new section.
			FXmlFile.SetActiveNode(_section);
		}

		protected internal override string fget_FileName()
		{
			return FXmlFile.FileName;
		}

		/// <summary>
		/// The XML file is freed before the base class is torn down.
		/// </summary>
		protected internal override void doDestroy()
		{
			object obj = FXmlFile;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			FXmlFile = (DRAROVEL_XmlFile)obj;
			base.doDestroy();
		}

		public DRAROVEL_ConfigXml(object _layer, string _path)
			: base(_layer, _path)
		{
			// Sets the version to 11000 only when the base constructor left it at 0.
			if (FVersion == 0)
			{
				FVersion = 11000;
			}
			UseRelativePath = true;
			WriteFull = false;
			FConfigFormat = DRAROVEL_ConfigFormat.Xml;
			// The file object must exist before Section and SetLayer run, because both work on it.
			FXmlFile = new DRAROVEL_XmlFile(__Global.GetPathAbsolute("", _path));
			Section = "";
			SetLayer(_layer);
		}

		/// <summary>
		/// Throws away the in-memory XML and reloads it from the same file name, so unsaved changes
		/// are lost and FMustSave keeps its value.
		/// </summary>
		public override void Reread()
		{
			if (FXmlFile == null)
			{
				return;
			}
			string fileName = FXmlFile.FileName;
			object obj = FXmlFile;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			FXmlFile = (DRAROVEL_XmlFile)obj;
			FXmlFile = new DRAROVEL_XmlFile(fileName);
		}

		/// <summary>
		/// Does nothing unless something changed and a file name is set. It replaces the previous
		/// backup with a copy of the current file before writing the update, and with an empty name
		/// FMustSave stays set.
		/// </summary>
		public override void Save()
		{
			if (FMustSave)
			{
				string fileName = FXmlFile.FileName;
				if (!LorlaRel.RTL.__Global.IsStringEmpty(fileName))
				{
					if (__Global.SafeFileExists(__Global.GetBackupName(fileName)))
					{
						LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(fileName));
					}
					if (__Global.SafeFileExists(fileName))
					{
						LorlaRel.RTL.__Global.CopyFile(fileName, __Global.GetBackupName(fileName), true);
					}
					FXmlFile.UpdateFile();
					FMustSave = false;
				}
			}
		}

		/// <summary>
		/// Locking is a no-op for XML configs, as is Unlock below.
		/// </summary>
		public override void Lock()
		{
		}

		public override void Unlock()
		{
		}

		/// <summary>
		/// When IsSameType reports this object as DRAROVEL_ConfigXml, AddLayer is called whatever
		/// _layer is. Otherwise a null layer selects the viewer node and a layer selects its node
		/// by Name; section 0 is then selected in every case.
		/// </summary>
		public override void SetLayer(object _layer)
		{
			if (__Global.IsSameType(this, typeof(DRAROVEL_ConfigXml)))
			{
				FXmlFile.AddLayer("", "");
			}
			else if (_layer == null)
			{
				FXmlFile.SetViewer();
			}
			else
			{
				FXmlFile.SetLayer((_layer as DRAROVEL_Layer).Name);
			}
			SetSection(0, false);
		}

		public override void SetSubLayer(object _layer)
		{
			if (_layer != null)
			{
				FXmlFile.SetSubLayer((_layer as DRAROVEL_Layer).Name);
			}
			SetSubSection(0, false);
		}

		/// <summary>
		/// XML configs add no sublayer sections here.
		/// </summary>
		public override void AddSubLayer(object _layer, int _layerno, int _sublayer)
		{
		}

		/// <summary>
		/// Selects the group node by the layer's Name.
		/// </summary>
		public override void SetGroup(object _layer)
		{
			FXmlFile.SetGroup((_layer as DRAROVEL_Layer).Name);
		}

		public override bool SetSection(int _index, bool _force)
		{
			return FXmlFile.SetSection(_index, _force);
		}

		public override bool SetSubSection(int _index, bool _force)
		{
			return FXmlFile.SetSubSection(_index, _force);
		}

		/// <summary>
		/// Group sections use the sublayer-section slot of the XML file without forcing.
		/// </summary>
		public override bool SetGroupSection(int _index)
		{
			return FXmlFile.SetSubSection(_index, false);
		}

		public override void ClearSections()
		{
			FXmlFile.ClearSections();
			FMustSave = true;
		}

		public override void ClearSubSections()
		{
			FXmlFile.ClearSubSections();
			FMustSave = true;
		}

		/// <summary>
		/// Only marks the config as changed; the XML file is not touched.
		/// </summary>
		public override void ClearGroups()
		{
			FMustSave = true;
		}

		public override void ClearActiveSection()
		{
			FXmlFile.ClearActiveNode();
			FMustSave = true;
		}

		/// <summary>
		/// Collects child node names under _name, then resets to the root, so each "_name.child"
		/// path is read from the root. The active node is left at the root afterward.
		/// </summary>
		public override void ReadSectionValues(string _name, TStrings _list)
		{
			int num = 0;
			TStringList tStringList = 
				null;
			try
			{
				FXmlFile.SetActiveNode(_name);
				tStringList = new TStringList();
				FXmlFile.GetNodes(_name, tStringList);
				FXmlFile.SetRoot();
				int num3 = tStringList.Count - 1;
				num = 0;
				if (num <= num3)
				{
					int num4 = num3 + 1;
					do
					{
						string text = ReadString(_name + "." + tStringList[num], "");
						_list.set_Values(tStringList[num], text);
						num++;
					}
					while (num != num4);
				}
			}
			finally
			{
				object obj = tStringList;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				tStringList = (TStringList)obj;
			}
		}

		public override void SetStrings(TStrings _list)
		{
			FXmlFile.SetStrings(_list);
		}

		public override void GetStrings(TStrings _list)
		{
			FXmlFile.GetStrings(_list);
		}

		/// <summary>
		/// Exposes the underlying XML file object, which this config still owns and frees.
		/// </summary>
		public DRAROVEL_XmlFile IniObj => FXmlFile;

		public override DRAROVEL_Config.MetaClass GetMetaClass()
		{
			return DRAROVEL_ConfigXml.MetaClass.Instance;
		}
	}
}
