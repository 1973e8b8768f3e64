using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    public interface ICulvertDAL : IDAL
    {
        DataTable GetCulvert(int culvertID);
        void Save(Culvert culvert);
    }

    public interface ICulvertDefaultDAL : IDAL
    {
        /// <summary>
        /// Takes no key: the defaults are fetched as one table.
        /// </summary>
        DataTable GetCulvertDefault();
        void Save(CulvertDefault culvertDefault);
    }

    public interface ICulvertLocationDAL : IDAL
    {
        void Delete(int culvertID);
        DataTable GetCulvertLocation(int culvertID);
        /// <summary>
        /// Keyed by prno, not by culvert ID.
        /// </summary>
        DataTable GetCulvertLocations(int prno);
    }
}
