/*
 * Reads one XML layer description into private fields that the getters expose, covering scale
 * range, geometry, id, data source, name, style, transparency, labels and pipe. LoadFromXml fills
 * everything in one call and runs ParseDataSource once dataSource is set, which splits the source
 * into Path and Scope. Label data takes one of three forms: a single QgisLabelSettings from
 * labelattributes or labeling/settings, a list of QgisLabelRule from labeling/rules, or
 * customproperties when labels are off.
 */
namespace Internal
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	internal class QgisMapLayer : Kdy
	{

		private string geometry;
		private string id;
		private string dataSource;
		private string path;
		private string scope;
		private string layerName;
		private kdT style;
		private double minScale;
		private double maxScale;
		private string geometryType;
		private string labelField;
		private bool labelsEnabled;
		private QgisLabelSettings labelSettings;
		private int transparency;
		private idi pipe;
		private bool ruleBasedLabels;
		private LorlaRel.RTL.TList<QgisLabelRule> labelRules;

		public QgisMapLayer()
		{
			mbd.rbKt();
		}
		
		/// <summary>
		/// Splits dataSource at '|' into Path and Scope. For "roads.shp|layerid=0|subset=type != 2"
		/// there are three pieces, so Path is "roads.shp" and Scope is the text after the first '='
		/// of the third piece, "type != 2", with "!=" rewritten as "&lt;&gt;". A source without '|'
		/// gives the whole text as Path and an empty Scope. With two or four pieces, Scope keeps
		/// its earlier value.
		/// </summary>
		internal void ParseDataSource()
		{
			if (LorlaRel.RTL.__Global.Pos(new string('|',1),dataSource) >= 0)
				{
				LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
				try
					{
					tokenizer.ExecuteEx(dataSource,'|','\'');
					path = tokenizer.Result[0];
					if (tokenizer.Result.Count == 3)
						{
						scope = tokenizer.Result[2];
						scope = LorlaRel.RTL.__Global.Copy(scope,LorlaRel.RTL.__Global.Pos(new string('=',1),scope) + 1,scope != null ? scope.Length : 0);
						scope = LorlaRel.RTL.__Global.StringReplace(scope,"!=","<>",1);
						}
					}
				finally
					{
					// FreeObject takes an object by ref, so the tokenizer passes through a local
					// and is cast back. Being in finally, it is released even when ExecuteEx or
					// the indexing throws.
					object obj = tokenizer;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					tokenizer = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer) obj;
					}
				}
			else
				{
				path = dataSource;
				scope = "";
				}
		}

		public void LoadFromXml(LorlaRel.XML.IXMLNode node)
		{
			// Scales are read only when hasScaleBasedVisibilityFlag is exactly "1". minimumScale
			// and maximumScale win over minScale and maxScale, and when neither spelling is
			// present the field keeps its earlier value.
			if (LorlaRel.RTL.__Global.VarToString(node["hasScaleBasedVisibilityFlag"]) == new string('1',1))
				{
				if (node.HasAttribute("minimumScale"))
					{
					minScale = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["minimumScale"]));
					}
				else
					{
					if (node.HasAttribute("minScale"))
						{
						minScale = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["minScale"]));
						}
					}
				if (node.HasAttribute("maximumScale"))
					{
					maxScale = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["maximumScale"]));
					}
				else
					{
					if (node.HasAttribute("maxScale"))
						{
						maxScale = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["maxScale"]));
						}
					}
				}
			else
				{
				minScale = 0;
				maxScale = 0;
				}
			geometryType = LorlaRel.RTL.__Global.VarToString(node["geometry"]);
			geometry = LorlaRel.RTL.__Global.VarToString(node["geometry"]);
			id = node.ChildNodes.FindNode("id").Text;
			dataSource = node.ChildNodes.FindNode("datasource").Text;
			// Must come after the dataSource assignment, because ParseDataSource reads that field.
			ParseDataSource();
			layerName = node.ChildNodes.FindNode("layername").Text;
			itiB(node.ChildNodes.FindNode("srs"));
			// Each style node found replaces the style made before it, so when several are present
			// the later checks win, with graduatedsymbol last.
			LorlaRel.XML.IXMLNode child = node.ChildNodes.FindNode("renderer-v2");
			if (child != null)
				{
				style = new kdT(LorlaRel.RTL.__Global.VarToString(child["type"]));
				style.FtWh(child);
				}
			child = node.ChildNodes.FindNode("singlesymbol");
			if (child != null)
				{
				style = new kdT("singlesymbol");
				style.FtWh(child);
				}
			child = node.ChildNodes.FindNode("uniquevalue");
			if (child != null)
				{
				style = new kdT("uniquevalue");
				style.FtWh(child);
				}
			child = node.ChildNodes.FindNode("graduatedsymbol");
			if (child != null)
				{
				style = new kdT("graduatedsymbol");
				style.FtWh(child);
				}
			child = node.ChildNodes.FindNode("layerTransparency");
			if (child != null)
				{
				// Stores the complement of layerTransparency, so 30 gives 70. Non-numeric text or
				// a missing node gives 100.
				transparency = 100 - LorlaRel.RTL.__Global.StrToIntDef(child.Text,0);
				}
			else
				{
				transparency = 100;
				}
			child = node.ChildNodes.FindNode("label");
			// An explicit label node decides by its text alone. Only when it is absent does the
			// presence of a labeling node switch labels on.
			if (child != null)
				{
				labelsEnabled = child.Text == "1";
				}
			else
				{
				labelsEnabled = false;
				child = node.ChildNodes.FindNode("labeling");
				if (child != null)
					{
					labelsEnabled = true;
					}
				}
			if (labelsEnabled)
				{
				child = node.ChildNodes.FindNode("labelfield");
				if (child != null)
					{
					labelField = child.Text;
					}
				child = node.ChildNodes.FindNode("labelattributes");
				if (child != null)
					{
					labelSettings = new QgisLabelSettings();
					labelSettings.LoadFromXml(child);
					}
				// A labeling node with settings replaces any labelattributes result and supplies
				// the field name; otherwise its rules children become LabelRules.
				child = node.ChildNodes.FindNode("labeling");
				if (child != null)
					{
					LorlaRel.XML.IXMLNode subNode = child.ChildNodes.FindNode("settings");
					if (subNode != null)
						{
						labelSettings = new QgisLabelSettings();
						labelSettings.LoadFromXml(child.ChildNodes["settings"]);
						labelField = labelSettings.FieldName;
						ruleBasedLabels = false;
						}
					else
						{
						subNode = child.ChildNodes.FindNode("rules");
						if (subNode != null)
							{
							ruleBasedLabels = true;
							labelRules = new LorlaRel.RTL.TList<QgisLabelRule>();
							int i;
							QgisLabelRule rule;
							// Visits indices 0 to Count-1: last is raised by one so the do-while
							// stops after the final child, and the if skips an empty rules node.
							// Every child is added, even one that QgisLabelRule.LoadFromXml leaves
							// unfilled.
							int last = subNode.ChildNodes.Count-1;
							i = 0;
					    	if (i<=last)
									{
									last++;
									do
										{
										rule = new QgisLabelRule();
										rule.LoadFromXml(subNode.ChildNodes[i]);
										labelRules.Add(rule);
										i++;
										} while (!(i==last));
									}
							}
						}
					}
				}
			else
				{
				// With labels off, customproperties can still switch them on, because its Draw
				// value decides LabelsEnabled.
				child = node.ChildNodes.FindNode("customproperties");
				if (child != null)
					{
					if (labelSettings == null)
						{
						labelSettings = new QgisLabelSettings();
						}
					labelSettings.LoadFromXml(child);
					labelsEnabled = labelSettings.Draw;
					}
				}
			child = node.ChildNodes.FindNode("pipe");
			if (child != null)
				{
				pipe = new idi();
				pipe.utAT(child);
				}
		}

		public string Id
		{
			get
			{
				return id;
			}
		}

		public kdT Style
		{
			get
			{
				return style;
			}
		}

		public string Scope
		{
			get
			{
				return scope;
			}
		}

		public string Path
		{
			get
			{
				return path;
			}
		}

		public double MinScale
		{
			get
			{
				return minScale;
			}
		}

		public double MaxScale
		{
			get
			{
				return maxScale;
			}
		}

		public string LabelField
		{
			get
			{
				return labelField;
			}
		}

		public bool LabelsEnabled
		{
			get
			{
				return labelsEnabled;
			}
		}

		public QgisLabelSettings LabelSettings
		{
			get
			{
				return labelSettings;
			}
		}

		public int Transparency
		{
			get
			{
				return transparency;
			}
		}

		public idi Pipe
		{
			get
			{
				return pipe;
			}
		}

		public bool RuleBasedLabels
		{
			get
			{
				return ruleBasedLabels;
			}
		}

		public LorlaRel.RTL.TList<QgisLabelRule> LabelRules
		{
			get
			{
				return labelRules;
			}
		}

		public string DataSource
		{
			get
			{
				return dataSource;
			}
		}

		public string LayerName
		{
			get
			{
				return layerName;
			}
		}

		public string Geometry
		{
			get
			{
				return geometry;
			}
		}

		public string GeometryType
		{
			get
			{
				return geometryType;
			}
		}
	}
}
