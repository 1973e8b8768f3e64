/*
 * Collects label text style from the children of one node in a single pass, accepting two layouts
 * side by side. Children named property carry a key such as labeling/fontSize together with a
 * value. Other children are elements such as text-style, placement, family, size or color, whose
 * attributes hold the values. Children are handled in document order, so a later child overwrites
 * an earlier one for the same field, and fields that no child mentions keep their previous values.
 * Colours given as separate B, G and R properties are assembled through shared green and blue
 * locals, so the order of those properties matters.
 */
namespace Internal
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	internal class QgisLabelSettings
	{
			
		private string fieldName;
		private string typeface;
		private double size;
		/// <summary>
		/// Filled only from the element layout (text-style or fontSizeUnit); no property key sets
		/// it.
		/// </summary>
		private string sizeUnit;
		private bool bold;
		private bool italic;
		private bool underline;
		private bool strikeout;
		private LorlaRel.RENNORIX.DRAROVEL_Color color;
		private double angle;
		private string alignment;
		private bool draw;
		private bool visible;
		private int placement;
		private int placementFlags;
		private int quadOffset;
		private bool backgroundFilled;
		private LorlaRel.RENNORIX.DRAROVEL_Color backgroundColor;
		private LorlaRel.RENNORIX.DRAROVEL_Color backgroundBorderColor;
		private double backgroundWidth;
		private bool bufferDraw;
		private LorlaRel.RENNORIX.DRAROVEL_Color bufferColor;
		private int scaleMin;
		private int scaleMax;
		private bool useScale;
		private bool extraFlag;

		public QgisLabelSettings()
		{
			mbd.rbKt();
		}

		public string FieldName
		{
			get
			{
				return fieldName;
			}
		}

		public string Typeface
		{
			get
			{
				return typeface;
			}
		}

		public double Size
		{
			get
			{
				return size;
			}
		}

		public string SizeUnit
		{
			get
			{
				return sizeUnit;
			}
		}

		public bool Bold
		{
			get
			{
				return bold;
			}
		}

		public bool Italic
		{
			get
			{
				return italic;
			}
		}

		public bool Underline
		{
			get
			{
				return underline;
			}
		}

		public bool Strikeout
		{
			get
			{
				return strikeout;
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color Color
		{
			get
			{
				return color;
			}
		}

		public double Angle
		{
			get
			{
				return angle;
			}
		}

		public string Alignment
		{
			get
			{
				return alignment;
			}
		}

		/// <summary>
		/// When a layer loads from customproperties, this value also becomes
		/// QgisMapLayer.LabelsEnabled.
		/// </summary>
		public bool Draw
		{
			get
			{
				return draw;
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}
		}

		public int Placement
		{
			get
			{
				return placement;
			}
		}

		public int PlacementFlags
		{
			get
			{
				return placementFlags;
			}
		}

		public int QuadOffset
		{
			get
			{
				return quadOffset;
			}
		}

		public bool BackgroundFilled
		{
			get
			{
				return backgroundFilled;
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color BackgroundColor
		{
			get
			{
				return backgroundColor;
			}
		}

		public double BackgroundWidth
		{
			get
			{
				return backgroundWidth;
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color BackgroundBorderColor
		{
			get
			{
				return backgroundBorderColor;
			}
		}

		public bool BufferDraw
		{
			get
			{
				return bufferDraw;
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color BufferColor
		{
			get
			{
				return bufferColor;
			}
		}

		public int ScaleMin
		{
			get
			{
				return scaleMin;
			}
		}

		public int ScaleMax
		{
			get
			{
				return scaleMax;
			}
		}

		public bool UseScale
		{
			get
			{
				return useScale;
			}
		}


		/// <summary>
		/// Walks the children once by index. With last raised by one, the do-while visits 0 to
		/// Count-1, and the if skips a node with no children.
		/// </summary>
		public void LoadFromXml(LorlaRel.XML.IXMLNode node)
		{
	
			LorlaRel.XML.IXMLNode child;
	
			int i;
	
			string key;
	
			// Green and blue start at 0 on each call and are shared by the text, buffer, shape
			// fill and shape border colours. A colour is built only when its R key arrives, using
			// whatever green and blue hold at that moment. So textColorB 10, textColorG 20,
			// textColorR 30 gives FromRGB(30, 20, 10). If bufferColorG is then missing, the buffer
			// colour reuses that green of 20.
			byte green = (byte)0;
	
			byte blue = (byte)0;
	
			int last = node.ChildNodes.Count-1;
			i = 0;
	    	if (i<=last)
					{
					last++;
					do
						{
						child = node.ChildNodes[i];
						if (child.NodeName == "property")
							{
							key = LorlaRel.RTL.__Global.VarToString(child["key"]);
							// Keys must match exactly, including case and the labeling/ prefix.
							// Unknown keys fall through every test and are skipped.
							if (key == "labeling/fieldName")
								{
								fieldName = LorlaRel.RTL.__Global.VarToString(child["value"]);
								}
							else
								{
								if (key == "labeling/fontFamily")
									{
									typeface = LorlaRel.RTL.__Global.VarToString(child["value"]);
									}
								else
									{
									// labeling/enabled sets Draw to true or false directly, while
									// the element forms further down can only set it to true.
									if (key == "labeling/enabled")
										{
										draw = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
										}
									else
										{
										if (key == "labeling/fontBold")
											{
											bold = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
											}
										else
											{
											if (key == "labeling/fontItalic")
												{
												italic = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
												}
											else
												{
												// fontSize goes through DotStrToFloat, whereas the
												// size element further down goes through VarToInt32.
												if (key == "labeling/fontSize")
													{
													size = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(child["value"]));
													}
												else
													{
													if (key == "labeling/fontStrikeout")
														{
														strikeout = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
														}
													else
														{
														if (key == "labeling/fontUnderline")
															{
															underline = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
															}
														else
															{
															// The B and G keys only store into the shared
															// locals; nothing visible changes until the matching
															// R key arrives.
															if (key == "labeling/textColorB")
																{
																blue = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																}
															else
																{
																if (key == "labeling/textColorG")
																	{
																	green = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																	}
																else
																	{
																	// Builds Color from this red and the green and blue
																	// last stored, so R must come after its own B and G
																	// for them to apply.
																	if (key == "labeling/textColorR")
																		{
																		byte red;
																		red = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																		color = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(red,green,blue);
																		}
																	else
																		{
																		// The displayAll key, not a key named visible, feeds
																		// Visible.
																		if (key == "labeling/displayAll")
																			{
																			visible = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
																			}
																		else
																			{
																			// placement, placementFlags and quadOffset are kept
																			// as raw integers. The placement and text-style
																			// elements below can also set them.
																			if (key == "labeling/placement")
																				{
																				placement = LorlaRel.RTL.__Global.VarToInt32(child["value"]);
																				}
																			else
																				{
																				if (key == "labeling/placementFlags")
																					{
																					placementFlags = LorlaRel.RTL.__Global.VarToInt32(child["value"]);
																					}
																				else
																					{
																					if (key == "labeling/quadOffset")
																						{
																						quadOffset = LorlaRel.RTL.__Global.VarToInt32(child["value"]);
																						}
																					else
																						{
																						if (key == "labeling/bufferDraw")
																							{
																							bufferDraw = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
																							}
																						else
																							{
																							// scaleVisibility sets only UseScale; ScaleMin and
																							// ScaleMax are read whether or not it is true.
																							if (key == "labeling/scaleVisibility")
																								{
																								useScale = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
																								}
																							else
																								{
																								if (key == "labeling/scaleMax")
																									{
																									scaleMax = LorlaRel.RTL.__Global.VarToInt32(child["value"]);
																									}
																								else
																									{
																									if (key == "labeling/scaleMin")
																										{
																										scaleMin = LorlaRel.RTL.__Global.VarToInt32(child["value"]);
																										}
																									else
																										{
																										// The buffer colour follows the same B, G, R
																										// sequence. It overwrites the shared blue and green,
																										// which later shape colours will reuse if their own
																										// B or G is missing.
																										if (key == "labeling/bufferColorB")
																											{
																											blue = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																											}
																										else
																											{
																											if (key == "labeling/bufferColorG")
																												{
																												green = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																												}
																											else
																												{
																												if (key == "labeling/bufferColorR")
																													{
																													byte red;
																													red = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																													bufferColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(red,green,blue);
																													}
																												else
																													{
																													// The fill and border colours below are read whether
																													// or not shapeDraw is true.
																													if (key == "labeling/shapeDraw")
																														{
																														backgroundFilled = LorlaRel.RTL.__Global.VarToBoolean(child["value"]);
																														}
																													else
																														{
																														if (key == "labeling/shapeFillColorB")
																															{
																															blue = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																															}
																														else
																															{
																															if (key == "labeling/shapeFillColorG")
																																{
																																green = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																																}
																															else
																																{
																																// Background fill colour, assembled from the shared
																																// locals in the same way as the text colour.
																																if (key == "labeling/shapeFillColorR")
																																	{
																																	byte red;
																																	red = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																																	backgroundColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(red,green,blue);
																																	}
																																else
																																	{
																																	if (key == "labeling/shapeBorderColorB")
																																		{
																																		blue = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																																		}
																																	else
																																		{
																																		if (key == "labeling/shapeBorderColorG")
																																			{
																																			green = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																																			}
																																		else
																																			{
																																			// Border colour also uses the shared locals, so its
																																			// B and G must come before this key.
																																			if (key == "labeling/shapeBorderColorR")
																																				{
																																				byte red;
																																				red = LorlaRel.RTL.__Global.VarToByte(child["value"]);
																																				backgroundBorderColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(red,green,blue);
																																				}
																																			else
																																				{
																																				// Last property test; any other key is ignored.
																																				if (key == "labeling/shapeBorderWidth")
																																					{
																																					backgroundWidth = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(child["value"]));
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						else
							{
							// In the element layout, text-style carries several values as
							// attributes of one node. A non-empty fieldName turns Draw on, but an
							// empty one leaves Draw as it was instead of clearing it.
							if (child.NodeName == "text-style")
								{
								fieldName = LorlaRel.RTL.__Global.VarToString(child["fieldName"]);
								if (!LorlaRel.RTL.__Global.IsStringEmpty(fieldName))
									{
									draw = true;
									}
								typeface = LorlaRel.RTL.__Global.VarToString(child["fontFamily"]);
								italic = LorlaRel.RTL.__Global.VarToBoolean(child["fontItalic"]);
								size = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(child["fontSize"]));
								sizeUnit = LorlaRel.RTL.__Global.VarToString(child["fontSizeUnit"]);
								placementFlags = LorlaRel.RTL.__Global.VarToInt32(child["placementFlags"]);
								}
							else
								{
								// Sets Placement and QuadOffset from one node's attributes,
								// overwriting any property values read earlier.
								if (child.NodeName == "placement")
									{
									placement = LorlaRel.RTL.__Global.VarToInt32(child["placement"]);
									quadOffset = LorlaRel.RTL.__Global.VarToInt32(child["quadOffset"]);
									}
								else
									{
									// label uses a lowercase fieldname attribute, unlike
									// text-style; here too only a non-empty name sets Draw.
									if (child.NodeName == "label")
										{
										fieldName = LorlaRel.RTL.__Global.VarToString(child["fieldname"]);
										if (!LorlaRel.RTL.__Global.IsStringEmpty(fieldName))
											{
											draw = true;
											}
										}
									else
										{
										if (child.NodeName == "family")
											{
											typeface = LorlaRel.RTL.__Global.VarToString(child["name"]);
											}
										else
											{
											// Read through VarToInt32 and then widened to the
											// double Size field.
											if (child.NodeName == "size")
												{
												size = LorlaRel.RTL.__Global.VarToInt32(child["value"]);
												}
											else
												{
												if (child.NodeName == "fontSizeUnit")
													{
													sizeUnit = LorlaRel.RTL.__Global.VarToString(child["value"]);
													}
												else
													{
													// bold, italic, underline and strikeout elements
													// each keep their flag in an on attribute.
													if (child.NodeName == "bold")
														{
														bold = LorlaRel.RTL.__Global.VarToBoolean(child["on"]);
														}
													else
														{
														if (child.NodeName == "italic")
															{
															italic = LorlaRel.RTL.__Global.VarToBoolean(child["on"]);
															}
														else
															{
															if (child.NodeName == "underline")
																{
																underline = LorlaRel.RTL.__Global.VarToBoolean(child["on"]);
																}
															else
																{
																if (child.NodeName == "strikeout")
																	{
																	strikeout = LorlaRel.RTL.__Global.VarToBoolean(child["on"]);
																	}
																else
																	{
																	// Gives all three channels at once, so it neither
																	// reads nor changes the shared green and blue
																	// locals.
																	if (child.NodeName == "color")
																		{
																		color = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(LorlaRel.RTL.__Global.VarToByte(child["red"]),LorlaRel.RTL.__Global.VarToByte(child["green"]),LorlaRel.RTL.__Global.VarToByte(child["blue"]));
																		}
																	else
																		{
																		// angle and alignment come only from elements; the
																		// property layout has no key for either.
																		if (child.NodeName == "angle")
																			{
																			angle = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(child["value"]));
																			}
																		else
																			{
																			if (child.NodeName == "alignment")
																				{
																				alignment = LorlaRel.RTL.__Global.VarToString(child["value"]);
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						// Every child advances the index, whether or not its name matched.
						i++;
						} while (!(i==last));
					}
		}
	}
}
