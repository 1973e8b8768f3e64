/*
 * Describes one feature table of a coverage, built either from a record's value, table and
 * description fields or from the parent alone. The constructor derives the shape type and an
 * upper-case layer name once. FpXK then reads the table's records through a Wun reader and passes
 * each one to the target file.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class nuI
	{
		internal string KpX0;
		internal string vpXO;
		internal string WpXS;
		internal string cpXc;//description
		internal quo NpXt;
		internal DRAROVEL_ShapeType VpX1;

		public nuI(quo parent, Oug record)
		{
			global::NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
			UXQ.Whz0();
			NpXt = parent;
			KpX0 = LorlaRel.RTL.__Global.Trim(record.wpEV("value").tpEF());
			WpXS = LorlaRel.RTL.__Global.Trim(record.wpEV("table").tpEF());
			cpXc = LorlaRel.RTL.__Global.Trim(record.wpEV("description").tpEF());
			string text = cpXc;
			// The second character of the upper-cased extension string picks the shape: 'A'
			// polygon, 'L' arc, 'P' point, and anything else a point labelled Text. An empty
			// extension leaves the default shape and adds no suffix.
			string text2 = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RENNORIX.__Global.GetFileExt(TableName));
			if (!LorlaRel.RTL.__Global.IsStringEmpty(text2))
			{
				if (text2[1] == 'A')
				{
					VpX1 = DRAROVEL_ShapeType.Polygon;
					text += " Area";
				}
				else if (text2[1] == 'L')
				{
					VpX1 = DRAROVEL_ShapeType.Arc;
					text += " Line";
				}
				else if (text2[1] == 'P')
				{
					VpX1 = DRAROVEL_ShapeType.Point;
					text += " Point";
				}
				else
				{
					VpX1 = DRAROVEL_ShapeType.Point;
					text += " Text";
				}
			}
			// The layer name is the upper-cased description plus suffix, with spaces, '/', '(' and
			// ')' replaced by '_'.
			text = LorlaRel.RTL.__Global.UpperCase(text);
			text = LorlaRel.RTL.__Global.StringReplace(text, " ", "_", 1);
			text = LorlaRel.RTL.__Global.StringReplace(text, "/", "_", 1);
			text = LorlaRel.RTL.__Global.StringReplace(text, "(", "_", 1);
			text = LorlaRel.RTL.__Global.StringReplace(text, ")", "_", 1);
			vpXO = text;
		}

		public nuI(quo parent)
		{
			global::NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
			UXQ.Whz0();
			NpXt = parent;
			KpX0 = "";
			// Without a record, the value is empty and the table and description stay null.
			vpXO = LorlaRel.RTL.__Global.UpperCase(parent.Fpp0());
		}

		public void FpXK(DRAROVEL_FileVPF file, ref bool abort)
		{
			nuI self = this;
			// Progress advances before the table is read, so each table counts as one busy step.
			file.BusyPos = file.BusyPos + 1;
			file.hXzn(file, new DRAROVEL_BusyEventArgs((long) file.BusyPos, (long) file.BusyCount, abort));
			Wun reader = default(Wun);
			int recordCount = 0;
			reader = new Wun(this);
			try
			{
				for (Oug record = null; reader.tpX4(); )
				{
					record = reader.QpXy();
					recordCount++;
					// The layer is registered only on the first record, so a table without records
					// adds no layer.
					if (recordCount == 1)
					{
						file.jXz3(self.YpXP().Coverage.Name + "_" + self.kpXB(),
							self.YpXP().Coverage.RpXp() + "\\" + self.ppXk(),
							self.YpXP().Coverage.Name + "\\" + WpXS, VpX1);
					}
					record.BpDp(file);
				}
			}
			finally
			{
				object value = reader;
				LorlaRel.RTL.__Global.FreeObject(ref value);
				reader = (Wun) value;
			}
		}

		public string fpX2()
		{
			nuI self = this;
			string result = self.TableName + " (" + self.kpXB() + ")";
			return result;
		}

		public string opXI()//Value
		{
			return KpX0;
		}

		public string kpXB()
		{
			return vpXO;
		}

		public string TableName // readonly
		{
			get
			{
				return WpXS;
			}
		}

		public string ppXk()//description
		{
			return cpXc;
		}

		public quo YpXP()
		{
			return NpXt;
		}

		public DRAROVEL_ShapeType ShapeType // readonly
		{
			get
			{
				return VpX1;
			}
		}
	}
}
