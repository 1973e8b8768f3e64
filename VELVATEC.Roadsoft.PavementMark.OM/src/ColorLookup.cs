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
        public bool ContainsID(int id)
        {
            return this.Any(v => v.ID == id);
        }
    }

    public partial class Lookups
    {
        /// <summary>The colours of LMARK_zlk_Color as a lookup: how it is filled is lost.</summary>
        public static ColorLookup ColorLookup
        {
            get { throw new NotSupportedException("Lookups.ColorLookup: how the linear marking colour lookup is filled is lost."); }
        }

        /// <summary>The line styles: their table is lost.</summary>
        public static Lookup<LineStyleLookupValue> LineStyleLookup
        {
            get { throw new NotSupportedException("Lookups.LineStyleLookup: the linear marking line style table is lost."); }
        }
    }
}
