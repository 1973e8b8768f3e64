using System.Drawing.Design;
using C1.Win.BeldaTor.Serialization;
using C1.Util.Localization;

namespace C1.Win.BeldaTor
{
}
