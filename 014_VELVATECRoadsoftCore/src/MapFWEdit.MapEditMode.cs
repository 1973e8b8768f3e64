using DALRINOR.Common.WinForms;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Custom.OM.PCL;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Extensions;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : RSLDCBaseForm
    {
        /// <summary>
        /// The real edit modes start at 1, so the default value 0 is None and never maps to a real edit mode.
        /// </summary>
        private enum MapEditMode { None = 0, AddNewSegment = 1, EditExisting, SplitSegment, MergeSegments }
    }
}
