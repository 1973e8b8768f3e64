using System;
using System.Linq;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    public partial class ColorLookupValue
    {
        private string _Name;

        public string Name { get { return _Name; } set { if (_Name != value) { _Name = value; OnPropertyChanged(nameof(Name)); } } }
    }

    /// <summary>The marking colours of LMARK_zlk_Color.</summary>
    public class ColorLookup : Lookup<ColorLookupValue>
    {
        /// <summary>The colours as stored (columns chosen: the name, abbreviation and description columns as LMARK_LinearPartial's).</summary>
        public ColorLookup(IDBConnectionProvider connectionProvider)
            : base("SELECT ID, Name, Abbreviation, Description FROM LMARK_zlk_Color ORDER BY ID", connectionProvider)
        {
        }

        public bool ContainsID(int id)
        {
            return this.Any(v => v.ID == id);
        }
    }

    public partial class Lookups
    {
        private static ColorLookup _ColorLookup;
        private static Lookup<LineStyleLookupValue> _LineStyleLookup;

        /// <summary>The colours of LMARK_zlk_Color, read through DAL.OMDAL on first access.</summary>
        public static ColorLookup ColorLookup
        {
            get { return _ColorLookup ?? (_ColorLookup = new ColorLookup(DAL.OMDAL.LinearMarkType.ConnectionProvider)); }
        }

        /// <summary>The line styles (solid, broken, ...), read through DAL.OMDAL on first access.</summary>
        public static Lookup<LineStyleLookupValue> LineStyleLookup
        {
            // name chosen: LMARK_zlk_LineStyle, as LMARK_zlk_Color
            get { return _LineStyleLookup ?? (_LineStyleLookup = new Lookup<LineStyleLookupValue>("SELECT ID, Description, Abbreviation FROM LMARK_zlk_LineStyle ORDER BY ID", DAL.OMDAL.LinearMarkType.ConnectionProvider)); }
        }
    }
}
