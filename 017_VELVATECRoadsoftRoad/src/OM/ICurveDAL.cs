using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// Curve IDs are short here but int in ICurveDetailDAL.Load.
    /// </summary>
    public interface ICurveDAL
    {
        Curve Load(short curveID);
        void Delete(short curveID);
        void Save(Curve curve);
        DataTable GetCurveList();
    }

    public interface ICurveDetailDAL
    {
        CurveDetail Load(int curveID);
        void Save(CurveDetail cd);
    }
}
