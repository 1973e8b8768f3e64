namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// Whether the database holds intersection shapes (the intersection layer's feature table has rows).
        /// </summary>
        public static bool IntersectionLayerHasData()
        {
            const string table = "RSUser.TTK_Intersection_FEA";
            if (!VELVATEC.Common.DB.CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, table))
                return false;
            object count = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM " + table);
            return count != null && !(count is System.DBNull) && System.Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// The framework distribution in the local framework data folder, when it is valid and is the one asked for
        /// (same jurisdiction and map version). Otherwise the user is asked to load it (FrameworkLoadForm, which copies it
        /// to that folder); null when the user cancels or the folder still holds no valid distribution.
        /// </summary>
        public static DistributionInfo GetLocalDataDistributionInfo(System.Windows.Forms.IWin32Window owner, FWVersionInfo fwVersionInfo, FrameworkLoadType loadType)
        {
            DistributionInfo local = LocalDistributionInfo();
            if (local != null && Matches(local, fwVersionInfo))
                return local;

            if (!FrameworkLoadForm.GetData(owner, loadType, fwVersionInfo))
                return null;

            local = LocalDistributionInfo();
            return local != null && Matches(local, fwVersionInfo) ? local : null;
        }

        private static DistributionInfo LocalDistributionInfo()
        {
            if (!System.IO.Directory.Exists(VELVATEC.Roadsoft.Shared.SharedUtils.FrameworkDataLocalFolder))
                return null;
            var local = new DistributionInfo(true);
            return local.IsValid ? local : null;
        }

        private static bool Matches(DistributionInfo distribution, FWVersionInfo fwVersionInfo)
        {
            return fwVersionInfo == null ||
                   (distribution.FrameworkVersionInfo.Equals(fwVersionInfo, false) && distribution.FrameworkVersionInfo.MapVersion == fwVersionInfo.MapVersion);
        }
    }
}
