/*
 * Holds a fixed set of OpenStreetMap tag keys to drop, and turns other keys into field names made
 * of plain characters. The OSM layer calls IsIgnored before it stores a tag and NormalizeFieldName
 * before it writes a tag to a shape field. The dictionary lives from construction until doDestroy
 * frees it.
 */
namespace Internal
{
	using System;
	using System.Text ;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

/// <summary>
/// Class temporary storing keys in hash table.
/// </summary>
internal class OsmTagFilter : DRAROVEL_ObjectDisposable
{
    /// <summary>
    /// Only key presence is used; the stored Int32 values are never read here.
    /// </summary>
    private TDictionary<string, Int32> ignoredKeys ;

        protected internal override void doDestroy()
        {
			Object obj = ignoredKeys;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			ignoredKeys = null;
			base.doDestroy();
		}

        public OsmTagFilter()
            : base()
        {
            ignoredKeys = new TDictionary<string, Int32>();

            ignoredKeys.Add("created_by", 0);
            ignoredKeys.Add("converted_by", 0);
            ignoredKeys.Add("ele", 0);
            ignoredKeys.Add("source", 0);
            ignoredKeys.Add("time", 0);
            ignoredKeys.Add("note", 0);
            ignoredKeys.Add("fixme", 0);
            ignoredKeys.Add("FIXME", 0);
            ignoredKeys.Add("email", 0);
            ignoredKeys.Add("source:addr", 0);
            ignoredKeys.Add("wikipedia", 0);
            ignoredKeys.Add("wikidata", 0);
            ignoredKeys.Add("website", 0);
            ignoredKeys.Add("TODO", 0);
            ignoredKeys.Add("url", 0);

        }
        /// <summary>
        /// True only when the key is in the set built by the constructor.
        /// </summary>
        public Boolean IsIgnored(String _key)
        {
            Boolean  res = ignoredKeys.ContainsKey(_key);
            return res;
        }
        public String NormalizeFieldName(String _key)
        {
            Int32    i, count;
            Char  ch;
            String name;
            StringBuilder sb;
            Boolean[] charset = new Boolean[128];
            sb = new StringBuilder();
			try
			{

            name = _key;

            charset = LorlaRel.RENNORIX.__Global.PrepareCharSet(new String[] { "AZ", "az", new String('_', 1), "09" });
            count = 0;
            Int32 _STAT_FOR_6_TO = LorlaRel.RTL.__Global.StringLast(name);
            for (i = 0; i <= _STAT_FOR_6_TO; i++)
            {
                ch = name[i];
                // Every character above 127 becomes '_' without consulting the set, and the rest
                // are kept only if InCharSet accepts them. For example, straße gives stra_e. Each
                // visited character yields exactly one output character.
                if (ch > 127)
                {
                    sb.Append('_');
                    count++;
                }
                else if (!LorlaRel.RENNORIX.__Global.InCharSet(ch, charset))
                {
                    sb.Append('_');
                    count++;
                }
                else
                    sb.Append(ch);
            }
            return sb.ToString();
		}
		finally
		{
			// The builder is freed in finally, after ToString has already produced the result.
			Object obj = sb;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
		}
        }
    }
}
