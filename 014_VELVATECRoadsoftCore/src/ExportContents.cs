/*
 * Carries export metadata and round-trips it through an XML file with DataContractSerializer:
 * program and database version strings, map version, origin jurisdiction code, the chosen
 * jurisdictions, data types, legal systems and function classes, a federal-aid flag and a
 * DataTable. The exporting constructor fills the version fields from the current database and
 * release version and takes the rest from the caller and the ViewManager. Export then writes a few
 * XML comments followed by the serialized object. Import checks that the file exists and calls
 * Deserialize, wrapping any read failure in a CoreException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Runtime.Serialization;
using System.Data;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// DataMember sits on the private fields, so the fields, not the properties, define the XML.
    /// DataContractSerializer does not run the exporting constructor when it reads, so imported
    /// values come only from the file.
    /// </summary>
    [DataContract]
    public class ExportContents {
        [DataMember]
        private string _ProgramVersion;
        [DataMember]
        private string _ProgramRevision;

        [DataMember]
        private string _DatabaseVersion;
        [DataMember]
        private string _DatabaseStatus;

        [DataMember]
        private bool _IsFederalAid;
        [DataMember]
        private string _MapVersion;

        [DataMember]
        private Int32 _JurisdictionCodeOrigin;
        [DataMember]
        private Dictionary<int , string> _Jurisdictions;
        [DataMember]
        private List<string> _DataTypes;
        [DataMember]
        private Dictionary<short , string> _LegalSystems;
        [DataMember]
        private Dictionary<short , string> _FunctionClasses;
        /// <summary>
        /// The constructor never assigns this field, so it is serialized only if the FWSegs
        /// property is set before Export.
        /// </summary>
        [DataMember]
        private DataTable _FWSegs;

        private static ExportContents Deserialize(string exportFile) {
            ExportContents ec = null;

            using (FileStream exportStream = new FileStream(exportFile , FileMode.Open , FileAccess.Read)) {
                XmlReaderSettings xrs = new XmlReaderSettings();
                using (XmlReader reader = XmlReader.Create(exportStream , xrs)) {
                    // The cast is needed because ReadObject returns object; a file whose root is
                    // not an ExportContents contract fails here.
                    ec = (ExportContents)new DataContractSerializer(typeof(ExportContents)).ReadObject(reader);
                }
            }
            return ec;
        }

        // used when importing     
        public static ExportContents Import(string file) {
            // This check runs before the try block, so a missing file surfaces as
            // FileNotFoundException rather than being wrapped in a CoreException.
            if (!File.Exists(file)) {
                throw new FileNotFoundException("Unable to import selected file: " + Environment.NewLine + file);
            }
            ExportContents ec = null;
            try {
                ec = Deserialize(file);
            }
            catch (Exception ex) {
                // Malformed XML, a wrong root element and I/O errors all reach callers as a
                // CoreException carrying the file path, with the original as the inner exception.
                throw new CoreException("Exception thrown trying to import file: " + Environment.NewLine + file , ex);
            }
            return ec;
        }
        public string ProgramVersion {
            get { return _ProgramVersion; }
        }
        public string ProgramRevision {
            get { return _ProgramRevision; }
        }
        public string DatabaseVersion {
            get { return _DatabaseVersion; }
        }
        public string DatabaseStatus {
            get { return _DatabaseStatus; }
        }

        public int JurisdictionCodeOrigin {
            get { return _JurisdictionCodeOrigin; }
        }

        public bool IsFederalAid { get => _IsFederalAid; set => _IsFederalAid = value; }
        public string MapVersion { get => _MapVersion; }
        public Dictionary<int , string> Jurisdictions {
            get { return _Jurisdictions; }
            set { _Jurisdictions = value; }
        }
        public List<string> DataTypes {
            get { return _DataTypes; }
            set { _DataTypes = value; }
        }
        public Dictionary<short , string> LegalSystems {
            get { return _LegalSystems; }
            set { _LegalSystems = value; }
        }
        public Dictionary<short , string> FunctionClasses {
            get { return _FunctionClasses; }
            set { _FunctionClasses = value; }
        }

        public DataTable FWSegs { get => _FWSegs; set => _FWSegs = value; }

        // use when exporting   
        public ExportContents(ViewManager viewManager , Dictionary<int ,string> jurisdictions , List<string> dataTypes , 
            Dictionary<short, string> legalSystems , Dictionary<short , string> functionClasses , 
            bool isFederalAid) {

            var dbInfo = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo);
            // The revision is appended only when it is above zero: 3.2 with revision 0 gives
            // "3.2", and 3.2 with revision 5 gives "3.2.5".
            _DatabaseVersion = string.Format("{0}.{1}" , dbInfo.CurrentDBVersion.Major , dbInfo.CurrentDBVersion.Minor);
            if (dbInfo.CurrentDBVersion.Revision > 0) {
                _DatabaseVersion += string.Format(".{0}" , dbInfo.CurrentDBVersion.Revision);
            }
            _DatabaseStatus = dbInfo.Status.ToSafeString();

            // Only Major.Minor go into the program version; the revision is kept in its own field.
            _ProgramVersion = CoreUtils.ReleaseVersion.Major.ToSafeString()+ "." + CoreUtils.ReleaseVersion.Minor.ToSafeString();
            _ProgramRevision = CoreUtils.ReleaseVersion.Revision.ToSafeString();

            _MapVersion = viewManager.CurrentFrameworkMapVersion;
            _JurisdictionCodeOrigin = viewManager.CurrentFrameworkJurisdictionCode;
            _Jurisdictions = jurisdictions;
            _DataTypes = dataTypes;
            _LegalSystems = legalSystems;
            _FunctionClasses = functionClasses;
            _IsFederalAid = isFederalAid;

        }

        public void Export(string exportFile) {
            // FileMode.Create overwrites any existing file at this path.
            using (FileStream exportStream = new FileStream(exportFile , FileMode.Create)) {
                XmlWriterSettings xwSettings = new XmlWriterSettings();
                xwSettings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(exportStream , xwSettings)) {
                    DataContractSerializer ser = new DataContractSerializer(typeof(ExportContents));

                    // These XML comments are not data members, so Import does not restore them;
                    // they only describe the source of the file.
                    writer.WriteComment($"Roadsoft Version: {CoreUtils.ReleaseVersionString}");
                    // If the version lookup throws, the exception is only traced, and the comment
                    // below uses the description of this default value.
                    SqlServerVersion sqlServerVersion = default(SqlServerVersion);
                    try {
                        sqlServerVersion = SMO.GetServerVersion((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo);
                    }
                    catch (Exception ex) {
                        System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Determining SQL Server version: "+ex.ToHumanReadableString() ,typeof(ExportContents).Name);
                    }
                    writer.WriteComment("SQL Server Version: "+ sqlServerVersion.GetEnumDescription().Replace("SQL " , string.Empty));
                    writer.WriteComment("SQL Server Name: "+((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Server);

                    // The object is written after the comments, so it forms the document's root
                    // element.
                    ser.WriteObject(writer , this);
                }
            }
        }

    }
}
