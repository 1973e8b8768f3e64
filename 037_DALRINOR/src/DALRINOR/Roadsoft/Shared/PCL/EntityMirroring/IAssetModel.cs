/*
 * Identity and version fields that every asset model carries; all three are marked
 * Browsable(false), so property grids hide them.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IAssetModel
    {
        [Browsable(false)]
        int AssetID { get; }
        [Browsable(false)]
        short FWVersion { get; set; }
        [Browsable(false)]
        string County { get; set; }
    }
}
