/*
 * Keeps the LDCSettings passed in and gives its base class a null connection provider. Neither of
 * its two methods returns normally, because each throws NotImplementedException.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.LDC.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Driveway
{
    public class DrivewayDefaultDAL : DALRINOR.Common.DB.PCL.DALBase, IDrivewayDefaultDAL
    {
        LDCSettings Settings;

        /// <summary>
        /// Passing null means ConnectionProvider is null for this class.
        /// </summary>
        public DrivewayDefaultDAL(LDCSettings settings)
            : base(null)
        {
            Settings = settings;
        }

        public DataTable GetDrivewayDefault()
        {
            DataTable tble = new DataTable();
            throw new System.NotImplementedException("You forgot to take care of this code.");
        }

        public void Save(DrivewayDefault DrivewayDefault)
        {
            throw new System.NotImplementedException("You forgot to take care of this code.");
        }

     }
}
