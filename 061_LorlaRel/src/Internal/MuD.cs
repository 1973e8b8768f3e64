/*
 * Keeps one parsed table object per file name in a sorted string list, so repeated requests for
 * the same file reuse the already opened table instead of parsing its header again. Destroying the
 * cache frees every cached table and then the list.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class MuD : DRAROVEL_ObjectDisposable
	{
		internal TStringList NpDi;

		protected internal override void doDestroy()
		{
			int index;
			buT table;
			int lastIndex = NpDi.Count - 1;
			index = 0;
			object value;
			if (index <= lastIndex)
			{
				lastIndex++;
				do
				{
					table = NpDi.get_Objects(index) as buT;
					value = table;
					LorlaRel.RTL.__Global.FreeObject(ref value);
					table = (buT) value;
					index++;
				} while (index != lastIndex);
			}
			value = NpDi;
			LorlaRel.RTL.__Global.FreeObject(ref value);
			NpDi = (TStringList) value;
			base.doDestroy();
		}

		public MuD()
		{
			global::NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
			UXQ.Whz0();
			NpDi = new TStringList();
			NpDi.Sorted = true;
		}

		public buT lpD6(string fileName)
		{
			int index = 0;
			buT table = null;
			// A cache hit comes from Find on the sorted list. Otherwise a table is created and
			// cached only if the file exists, and null is returned for a missing file.
			if (NpDi.Find(fileName, ref index))
			{
				table = NpDi.get_Objects(index) as buT;
			}
			else if (LorlaRel.RTL.__Global.FileExists(fileName))
			{
				table = new buT(fileName);
				NpDi.AddObject(fileName, table);
			}
			return table;
		}
	}
}
