using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The kind of a treatment (zlkROAD_TreatmentType.Code; codes above 0 are real kinds): 3 preventive,
    /// 2 rehabilitation, 1 reconstruction (as the strategy charts count them), 0 none.
    /// </summary>
    public enum TreatmentType : byte
    {
        NONE = 0,
        Reconstruction = 1,
        Rehabilitation = 2,
        Preventative = 3,
        PreventativeMaintenance = Preventative,
        PR = Preventative,
        Rehab = Rehabilitation,
        D = Rehabilitation,
        Recon = Reconstruction,
        C = Reconstruction,
        Resurface = 4 // chosen: no file shows its code; the multi-edit compares a treatment's Type with this name
    }

    /// <summary>
    /// A road treatment (table zlkROAD_Treatment, read by ROAD_GetTreatments): the surface type it belongs to,
    /// the rating range that triggers it, the rating it resets to and its costs.
    /// </summary>
    public class Treatment
    {
        /// <summary>The treatment of ActivityID 0, handed out without a database call.</summary>
        public static readonly Treatment UndefinedTreatment = new Treatment("", "", 0, 0, 0, 0, 0, 0, false, "", "", 0, 0, 0, 0, 0, 0, false);
        public static Treatment UndefinedValue { get { return UndefinedTreatment; } }

        /// <summary>The treatments of a surface type.</summary>
        public static List<Treatment> GetTreatmentsBySurfaceType(int surfTypeID)
        {
            return DAL.OMDAL.Treatment.GetTreatmentsBySurfaceType(surfTypeID);
        }

        public Treatment(string name, string type, byte minTrig, byte maxTrig, byte reset, double surface, double shoulder,
                         double costPerLaneMile, bool resurfacing, string rallanexClass, string rallanexTreatment, int surfTypeID,
                         short id, int typeCode, int rallanexClassCode, int rallanexTreatmentCode, int rallanexLifeExpectancy, bool archived)
        {
            Name = name;
            Type = type;
            MinTrig = minTrig;
            MaxTrig = maxTrig;
            Reset = reset;
            Surface = surface;
            Shoulder = shoulder;
            CostPerLaneMile = costPerLaneMile;
            Resurfacing = resurfacing;
            RALLANEXClass = rallanexClass;
            RALLANEXTreatment = rallanexTreatment;
            SurfTypeID = surfTypeID;
            ID = id;
            TypeCode = typeCode;
            RALLANEXClassCode = rallanexClassCode;
            RALLANEXTreatmentCode = rallanexTreatmentCode;
            RALLANEXLifeExpectancy = rallanexLifeExpectancy;
            Archived = archived;
        }

        /// <summary>Loads the treatment of this ActivityID through the road OM's DAL.</summary>
        public Treatment(short activityID)
        {
            Treatment stored = DAL.OMDAL.Treatment.LoadFromID(activityID);
            foreach (var property in typeof(Treatment).GetProperties())
                if (property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(this, property.GetValue(stored));
        }

        public void Save()
        {
            DAL.OMDAL.Treatment.Save(this);
        }

        public short ID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public byte MinTrig { get; set; }
        public byte MaxTrig { get; set; }
        public byte Reset { get; set; }
        /// <summary>Surface cost, $ per square yard.</summary>
        public double Surface { get; set; }
        /// <summary>Shoulder cost, $ per square yard.</summary>
        public double Shoulder { get; set; }
        /// <summary>The surface cost as text (the current culture's number format).</summary>
        public string SurfaceString { get { return Surface.ToString(); } set { Surface = double.Parse(value); } }
        /// <summary>The shoulder cost as text (the current culture's number format).</summary>
        public string ShoulderString { get { return Shoulder.ToString(); } set { Shoulder = double.Parse(value); } }
        public double CostPerLaneMile { get; set; }
        public bool Resurfacing { get; set; }
        public string RALLANEXClass { get; set; }
        public string RALLANEXTreatment { get; set; }
        public int SurfTypeID { get; set; }
        public int TypeCode { get; set; }
        public int RALLANEXClassCode { get; set; }
        public int RALLANEXTreatmentCode { get; set; }
        public int RALLANEXLifeExpectancy { get; set; }
        public bool Archived { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>Treatments are the same when their IDs are (a list read again holds new objects).</summary>
        public override bool Equals(object obj)
        {
            var other = obj as Treatment;
            return other != null && other.ID == ID;
        }

        public override int GetHashCode()
        {
            return ID;
        }
    }

    public interface ITreatmentDAL
    {
        void Delete(int ID);
        void Archive(Treatment treat);
        void Save(Treatment treat);
        Treatment LoadFromID(int ActivityID);
        List<Treatment> GetTreatmentsBySurfaceType(int surfTypeID);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        ITreatmentDAL Treatment { get; }
        Strategy.IStrategyDALs Strategy { get; }
    }
}
