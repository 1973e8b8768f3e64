using System;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// An unsurfaced road condition index (URCI) sample: the inspected stretch of a PR and its results.
    /// </summary>
    public class URCISample
    {
        public int ID { get; set; }
        public PR PR { get; set; }
        public decimal BMP { get; set; }
        public decimal EMP { get; set; }
        public double BegLatitude { get; set; }
        public double BegLongitude { get; set; }
        public double EndLatitude { get; set; }
        public double EndLongitude { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Area { get; set; }
        public DateTime InspectionDate { get; set; }
        public string Inspector { get; set; }
        public string Remarks { get; set; }
        public short TotalDeductValue { get; set; }
        public short qValue { get; set; }
        public short URCI { get; set; }
        public string RatingDescription { get; set; }
    }
}
