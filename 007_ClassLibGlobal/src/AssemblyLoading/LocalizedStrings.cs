using System;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.CodeDom.Compiler;
namespace AssemblyLoading {
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal sealed class LocalizedStrings {
        static System.Resources.ResourceManager resourceMan;
        static System.Globalization.CultureInfo resourceCulture;
        internal LocalizedStrings() {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager(StringTable.ReadString(1), typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string biso_feld_setzen_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(8), resourceCulture);
            }
        }
        internal static string biso_feld_setzen_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(53), resourceCulture);
            }
        }
        internal static string biso_feld_setzen_02_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(98), resourceCulture);
            }
        }
        internal static string biso_feld_setzen_02_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(143), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(188), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(271), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_02_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(354), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_02_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(437), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_03_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(520), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_03_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(603), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_04_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(686), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_04_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(769), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_05_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(852), resourceCulture);
            }
        }
        internal static string datenspeicherung_ergebnisauswertung_05_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(935), resourceCulture);
            }
        }
        internal static string email_senden_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1018), resourceCulture);
            }
        }
        internal static string email_senden_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1055), resourceCulture);
            }
        }
        internal static string email_senden_02_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1092), resourceCulture);
            }
        }
        internal static string email_senden_02_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1129), resourceCulture);
            }
        }
        internal static string email_senden_03_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1166), resourceCulture);
            }
        }
        internal static string email_senden_03_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1203), resourceCulture);
            }
        }
        internal static string email_senden_04_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1240), resourceCulture);
            }
        }
        internal static string email_senden_04_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1277), resourceCulture);
            }
        }
        internal static string email_senden_05_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1314), resourceCulture);
            }
        }
        internal static string email_senden_05_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1351), resourceCulture);
            }
        }
        internal static string email_senden_06_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1388), resourceCulture);
            }
        }
        internal static string email_senden_06_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1425), resourceCulture);
            }
        }
        internal static string ist_server_per_ping_erreichbar_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1462), resourceCulture);
            }
        }
        internal static string ist_server_per_ping_erreichbar_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1535), resourceCulture);
            }
        }
        internal static string ist_server_ueber_port_erreichbar_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1608), resourceCulture);
            }
        }
        internal static string ist_server_ueber_port_erreichbar_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1685), resourceCulture);
            }
        }
        internal static string link_oeffnen_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1762), resourceCulture);
            }
        }
        internal static string link_oeffnen_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1799), resourceCulture);
            }
        }
        internal static string pdf_oeffnen_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1836), resourceCulture);
            }
        }
        internal static string pdf_oeffnen_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1871), resourceCulture);
            }
        }
        internal static string pdf_oeffnen_02_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1906), resourceCulture);
            }
        }
        internal static string pdf_oeffnen_02_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1941), resourceCulture);
            }
        }
        internal static string pdf_oeffnen_03_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(1976), resourceCulture);
            }
        }
        internal static string pdf_oeffnen_03_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(2011), resourceCulture);
            }
        }
        internal static string proxy_einrichten_01_de {
            get {
                return ResourceManager.GetString(StringTable.ReadString(2046), resourceCulture);
            }
        }
        internal static string proxy_einrichten_01_en {
            get {
                return ResourceManager.GetString(StringTable.ReadString(2091), resourceCulture);
            }
        }
    }
    internal class AssemblyInfoAttribute : Attribute {
        public AssemblyInfoAttribute(string str) {
        }
    }
}
