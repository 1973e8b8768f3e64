using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Values of the projection parameters. An angle or a distance that is not set is NaN, an unset
    ///   zone is 0 (see DRAROVEL_CSProjectedCoordinateSystemList.EmptyParams).
    /// </summary>
    public struct DRAROVEL_CSProjParameters
    {
        /// <summary>
        /// The fields here and in DRAROVEL_CSProjParametersInternal must stay the same set. All
        /// copies them one by one, so a field added to only one struct is never carried across.
        /// </summary>
        public double CentralMeridian;
        public double LatitudeOfOrigin;
        public double FalseEasting;
        public double FalseNorthing;
        public double StandardParallel_1;
        public double StandardParallel_2;
        public double PseudoStandardParallel_1;
        /// <summary>
        /// Zone is the only integer field. The UTM projection uses it only when it is nonzero and
        /// at most 60 in magnitude, and a negative zone there means the southern hemisphere.
        /// </summary>
        public int    Zone;
        /// <summary>
        /// Transverse Mercator treats a ScaleFactor of NaN or 0 as 1.
        /// </summary>
        public double ScaleFactor;
        public double LongitudeOfCenter;
        public double LatitudeOfCenter;
        public double Azimuth;
        public double LongitudeOfPoint_1;
        public double LatitudeOfPoint_1;
        public double LongitudeOfPoint_2;
        public double LatitudeOfPoint_2;
        public double XScale;
        public double YScale;
        public double XYPlaneRotation;
        /// <summary>
        /// Custom1 to Custom6 pair by number with Custom1Name to Custom6Name.
        /// </summary>
        public double Custom1;
        public double Custom2;
        public double Custom3;
        public double Custom4;
        public double Custom5;
        public double Custom6;
        public string Custom1Name;
        public string Custom2Name;
        public string Custom3Name;
        public string Custom4Name;
        public string Custom5Name;
        public string Custom6Name;
    }

    /// <summary>
    ///   Parameters as a projection holds them; All reads or writes them as one
    ///   DRAROVEL_CSProjParameters record.
    /// </summary>
    public struct DRAROVEL_CSProjParametersInternal
    {
        public double CentralMeridian;
        public double LatitudeOfOrigin;
        public double FalseEasting;
        public double FalseNorthing;
        public double StandardParallel_1;
        public double StandardParallel_2;
        public double PseudoStandardParallel_1;
        public int    Zone;
        public double ScaleFactor;
        public double LongitudeOfCenter;
        public double LatitudeOfCenter;
        public double Azimuth;
        public double LongitudeOfPoint_1;
        public double LatitudeOfPoint_1;
        public double LongitudeOfPoint_2;
        public double LatitudeOfPoint_2;
        public double XScale;
        public double YScale;
        public double XYPlaneRotation;
        public double Custom1;
        public double Custom2;
        public double Custom3;
        public double Custom4;
        public double Custom5;
        public double Custom6;
        public string Custom1Name;
        public string Custom2Name;
        public string Custom3Name;
        public string Custom4Name;
        public string Custom5Name;
        public string Custom6Name;

        /// <summary>
        ///   All parameters at once.
        /// </summary>
        public DRAROVEL_CSProjParameters All
        {
            // Returns a copy. Both types are structs, so changing a field of the result leaves
            // this record as it was. To change one value through All, read it, modify it and
            // assign it back.
            get
            {
                // result is declared without new, so the compiler rejects this getter if any field
                // of DRAROVEL_CSProjParameters is left unassigned. That catches a field added to
                // the public struct but not here.
                DRAROVEL_CSProjParameters result;
                result.CentralMeridian          = CentralMeridian;
                result.LatitudeOfOrigin         = LatitudeOfOrigin;
                result.FalseEasting             = FalseEasting;
                result.FalseNorthing            = FalseNorthing;
                result.StandardParallel_1       = StandardParallel_1;
                result.StandardParallel_2       = StandardParallel_2;
                result.PseudoStandardParallel_1 = PseudoStandardParallel_1;
                result.Zone                     = Zone;
                result.ScaleFactor              = ScaleFactor;
                result.LongitudeOfCenter        = LongitudeOfCenter;
                result.LatitudeOfCenter         = LatitudeOfCenter;
                result.Azimuth                  = Azimuth;
                result.LongitudeOfPoint_1       = LongitudeOfPoint_1;
                result.LatitudeOfPoint_1        = LatitudeOfPoint_1;
                result.LongitudeOfPoint_2       = LongitudeOfPoint_2;
                result.LatitudeOfPoint_2        = LatitudeOfPoint_2;
                result.XScale                   = XScale;
                result.YScale                   = YScale;
                result.XYPlaneRotation          = XYPlaneRotation;
                result.Custom1                  = Custom1;
                result.Custom2                  = Custom2;
                result.Custom3                  = Custom3;
                result.Custom4                  = Custom4;
                result.Custom5                  = Custom5;
                result.Custom6                  = Custom6;
                result.Custom1Name              = Custom1Name;
                result.Custom2Name              = Custom2Name;
                result.Custom3Name              = Custom3Name;
                result.Custom4Name              = Custom4Name;
                result.Custom5Name              = Custom5Name;
                result.Custom6Name              = Custom6Name;
                return result;
            }
            set
            {
                // The setter has no such check, and a field missed here silently keeps its old
                // value. The names are shared string references, and strings cannot change in
                // place.
                CentralMeridian          = value.CentralMeridian;
                LatitudeOfOrigin         = value.LatitudeOfOrigin;
                FalseEasting             = value.FalseEasting;
                FalseNorthing            = value.FalseNorthing;
                StandardParallel_1       = value.StandardParallel_1;
                StandardParallel_2       = value.StandardParallel_2;
                PseudoStandardParallel_1 = value.PseudoStandardParallel_1;
                Zone                     = value.Zone;
                ScaleFactor              = value.ScaleFactor;
                LongitudeOfCenter        = value.LongitudeOfCenter;
                LatitudeOfCenter         = value.LatitudeOfCenter;
                Azimuth                  = value.Azimuth;
                LongitudeOfPoint_1       = value.LongitudeOfPoint_1;
                LatitudeOfPoint_1        = value.LatitudeOfPoint_1;
                LongitudeOfPoint_2       = value.LongitudeOfPoint_2;
                LatitudeOfPoint_2        = value.LatitudeOfPoint_2;
                XScale                   = value.XScale;
                YScale                   = value.YScale;
                XYPlaneRotation          = value.XYPlaneRotation;
                Custom1                  = value.Custom1;
                Custom2                  = value.Custom2;
                Custom3                  = value.Custom3;
                Custom4                  = value.Custom4;
                Custom5                  = value.Custom5;
                Custom6                  = value.Custom6;
                Custom1Name              = value.Custom1Name;
                Custom2Name              = value.Custom2Name;
                Custom3Name              = value.Custom3Name;
                Custom4Name              = value.Custom4Name;
                Custom5Name              = value.Custom5Name;
                Custom6Name              = value.Custom6Name;
            }
        }
    }
}
