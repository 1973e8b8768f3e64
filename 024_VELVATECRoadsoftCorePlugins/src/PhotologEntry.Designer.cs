using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public class PhotologEntry
    {
        public int ModuleID { get; set; }
        public int ShapeID { get; set; }
        public int PRNo { get; set; }
        public int FWSegID { get; set; }
        public string PtID { get; set; }
        public decimal RefMiles { get; set; }
        public decimal MP { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public string ImagePath { get; set; }
        public string ImageName { get; set; }
        public string ModuleName { get; set; }
        public string DatabaseName { get; set; }
        public string RoadName { get; set; }
        public Dictionary<string, string> userFields { get; set; }

        public PhotologEntry() { }

        public PhotologEntry(int modID, int id, int prNumber, int FWsegment, string pointID, decimal milePoint, decimal referenceMiles, double X, double Y, string imagePath, string imgName, string modName, string db_name, string road, Dictionary<string, string> fields)
        {
            ModuleID = modID;
            ShapeID = id;
            PRNo = prNumber;
            FWSegID = FWsegment;
            PtID = pointID;
            MP = milePoint;
            RefMiles = referenceMiles;
            Longitude = X;
            Latitude = Y;
            ImagePath = imagePath;
            ImageName = imgName;
            ModuleName = modName;
            DatabaseName = db_name;
            RoadName = road;
            userFields = fields;
        }

        public override string ToString()
        {
            return "MP: " + MP.ToString();
        }
    }
}
