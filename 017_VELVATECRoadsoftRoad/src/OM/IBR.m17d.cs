using System;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class IBR
    {
        /// <summary>
        /// The IBR number of the three ratings. Lost: no file shows how it is derived or where it is
        /// stored.
        /// </summary>
        public int IBRNumber
        {
            get { throw new NotSupportedException("IBR.IBRNumber is lost."); }
        }

        /// <summary>The region crew that entered the rating (shown when given).</summary>
        public string RegionCrew { get; set; }

        /// <summary>The JALLETEC crew that entered the rating (shown when given).</summary>
        public string JALLETECCrew { get; set; }
    }
}
