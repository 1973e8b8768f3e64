using System;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Collections.Generic;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        /// <summary>
        /// Metadata key whose value, when not empty, adds one more extension to the project filter
        /// in GisSupportedFiles.
        /// </summary>
        public const string METADATA_CONFIGFACTORY_ALIASES_TTKPROJECT = "DRAROVEL_ConfigFactory.Aliases.ttkproject";


        // This variable is not used in a multithreaded environment.
        // (Not a problem!)
        internal static System.Boolean isAssemblyChecked;

        // This variable is not used in a multithreaded environment.
        // (Not a problem!)
        internal static System.Boolean isSelfRendererRegistred;

        // Default of a new coordinate system's IgnoreVertCS; the metadata entry
        // DRAROVEL_CSCoordinateSystem.IgnoreVertCS sets it.
        internal static System.Boolean IGNORE_VERTCS;
        #region Properties

        #endregion
        #region Consts 
            public const System.String GIS_TTKGP_NAME = "LorlaRel Project File" ;

            // configuration
            public const System.String GIS_INI_CODEPAGE          = "CodePage"       ;

            // transformation
            public const System.String GIS_TRN_HEADER            = "LorlaRel Rectify" ;
            /// <summary>
            /// Key in the GIS_TRN_HEADER section of a rectify file that names the transform method.
            /// </summary>
            public const System.String GIS_TRN_METHOD            = "Method"           ;
            /// <summary>
            /// The only method value GisTransformFactory turns into a transform.
            /// </summary>
            public const System.String GIS_TRN_POLYNOMIAL        = "Polynomial"       ;
        #endregion

        #region Private
            // localization
            public static System.String GIS_RS_GENERAL_ALLFILES = "All files" ;
            /// <summary>
            /// Title of the first open filter entry, which holds every mask collected into
            /// lst_common.
            /// </summary>
            public static System.String GIS_RS_GENERAL_COMMONFILES = "Any supported files" ;
            public static System.String GIS_RS_GENERAL_ALLPROJECT = "All project files" ;
            public static System.String GIS_RS_GENERAL_ALLVECTOR = "All vector files" ;
            public static System.String GIS_RS_GENERAL_ALLVECTOR3D = "All 3D vector files" ;
            public static System.String GIS_RS_GENERAL_ALLGRID = "All grid files" ;
            public static System.String GIS_RS_GENERAL_ALLPIXEL = "All raster files" ;

            /// <summary>
            /// Resource key whose translated value "1" switches on bidirectional text in _rsbidi.
            /// </summary>
            public static System.String GIS_RS_BIDIRECTIONAL = "Bidirectional";
        #endregion

        // not used in a multithreaded environment
        // (Not a problem!)
        internal static System.Boolean isSelfLocalized;

        /// <summary>
        /// Register base renderers is any are not registered.
        /// </summary>
        public static void SelfRegisterRenderers()
        {
            if (isSelfRendererRegistred)
                return;

            // The flag keeps the result of the invocation, so a failed attempt is retried on the
            // next call.
            isSelfRendererRegistred = SelfInvokeClassMethod("Unit_", "SelfRegisterRenderer");
        }
        #region Localization
        #endregion

        // not used in a multithreaded environment
        // (Not a problem!)
        internal static System.Boolean forceShapeFixing;

        /// <summary>
        /// Modify topology fixing flag.
        /// </summary>
        /// <param name="_mode">
        /// new activity
        /// </param>
        public static void GisTopologyForceShapeFixing(System.Boolean _mode)
        {
            // Only the flag is stored. Code that reads forceShapeFixing decides what it changes.
            forceShapeFixing = _mode;
        }
    };

};
