using System.Security;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Timers;
using System.Linq.Expressions;
#if !LEVEL_JAVA && !LEVEL_RTL 
#endif
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using Oracle.ManagedDataAccess.Client;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
namespace LorlaRel.RENNORIX
{
        /// <summary>
	/// Native OCI version of SQL layer.
	/// </summary>
    public class Unit_GisLayerSqlSdeOci
    {
    #region Public
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer("DK-TTKLS", "SQL Layer Connector", DRAROVEL_LayerSqlSdeOci.MetaClass.Instance, ".ttkls;.ttklayer", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Server, 15, true);
        }
        #endregion Public
    }


}
