namespace C1.Win.BeldaTor
{
    using System;

    /// <summary>
    ///     A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public static class Strings
    {
        private static System.Resources.ResourceManager s_ResourceManager;

        /// <summary>
        ///     Gets or sets the ResourceManager instance used by this class.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get { return Strings.s_ResourceManager; }
            set { Strings.s_ResourceManager = value; }
        }

        /// <summary>
        ///     Gets the CultureInfo instance used by this class.
        /// </summary>
        public static global::System.Globalization.CultureInfo UICulture
        {
            get { return System.Globalization.CultureInfo.CurrentUICulture; }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string Error
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Error"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string Warning
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Warning"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string DefaultPrintJobName
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "BeldaTor"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string Null
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Null"); }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string BarCodeSupplementSpacingOutOfRange
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "SupplementSpacing should be greater than 0."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string BarCodeAreaTooSmall
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Barcode [{0}] cannot be drawn within specified bounds."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string BarCodeBarHeightOutOfRange
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "BarHeight should be greater than 0."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string BarCodeNarrowBarWidthOutOfRange
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "NarrowBarWidth should be greater than 0."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string BarCodeNarrowWideRatioOutOfRange
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "NarrowWideRatio is out of range (should be 0 or between 2 and 3)."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string BarCodeErrorInvalidData
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Invalid barcode data."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PageRangeInvalidRange
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "The first page number must be less or equal than last."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PageRangeSyntaxError
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "\"{0}\" specifies invalid page range, use the form 1, 5-7, 12-"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PageRangeOutOfRange
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "\"{0}\" specifies invalid page range, it should contain page numbers from 1 to {1}"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PageRangeAllPages
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "All"); }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PdfOptionsErrorOwnerPwdMismatch
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Owner passwords you typed do not match."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PdfOptionsErrorUserPwdMismatch
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "User passwords you typed do not match."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string PdfOptionsRestrictionsWarning
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "If owner password is not specified, any document restrictions will be ignored. Do you want to continue?"); }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSInvalidParameters
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Report cannot be generated because invalid parameters were specified."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportCsv
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "CSV"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportPdf
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Adobe PDF"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportExcel
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Microsoft Excel"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportXlsx
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Open XML Excel"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportWord
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Microsoft Word"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportDocx
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Open XML Word"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportBmp
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Bmp image"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportEmf
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Enhanced metafile"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportGif
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Gif image"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportJpeg
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Jpeg image"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportPng
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Png image"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportTiff
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Tiff image"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SSRSExportMhtml
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Web archive (MHTML)"); }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportGif
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "GIF images"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportJpeg
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "JPEG images"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportPng
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "PNG images"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportBmp
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "BMP images"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportTiff
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "TIFF images"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportEmf
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Compressed metafiles"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportPdf
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Adobe PDF"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportC1Pdf
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Adobe PDF"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportHtml
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "HTML document"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportRtf
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "RTF document"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportDocx
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Open XML Word"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportXls
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Microsoft Excel"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportXlsx
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Open XML Excel"); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ExportCsv
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Comma Separated Values"); }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string SaveAsFmt
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Save as {0}"); }
        }


        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ParameterCanNotBeNull
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Value of [{0}] parameter cannot be null."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ParameterCanNotBeEmpty
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Value of [{0}] parameter cannot be empty."); }
        }

        [C1.Win.Localization.EndUserLocalizeOptions]
        public static string ParameterInvalidValue
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Parameter [{0}] has [{1}] type, [{2}]({3}) cannot be used as parameter value."); }
        }
        public static string HtmlFilterFileNameIsEmpty
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "HtmlFilter requires not empty FileName if SingleFile is false."); }
        }

        public static string DocumentSourceBusy
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "The {0} is busy."); }
        }

        public static string InvalidString
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "String [{0}] does not represent an instance of type [{1}]."); }
        }

        public static string ObjectAlreadyAddedToDocument
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Object already added to the document."); }
        }

        public static string NameAlreadyExists
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "[{0}] with name [{1}] already exists."); }
        }

        public static string NameCantBeNullOrEmpty
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Name of [{0}] can not be null or empty."); }
        }

        public static string ItemAlreadyHasOwner
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "The item already has the owner."); }
        }


        public static string AliasAlreadyUsed
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Alias [{0}] cannot be used for type [{1}] because it is already used."); }
        }

        public static string IdAlreadyUsed
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Id [{0}] cannot be used for type [{1}] because it is already used."); }
        }

        public static string TypeAlreadyAliased
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Alias [{0}] cannot be used for type [{1}] because this type already has a registered alias."); }
        }

        public static string InvalidBarCodeNone
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "RenderBarCode.BarCodeType cannot be set to BarCodeType.None."); }
        }

        public static string CanNotResolveType
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Type [{0}] specified for [{1}] cannot be resolved."); }
        }

        public static string TypeNameNotSpecified
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "[{0}] has no type specified."); }
        }

        public static string CannotSerializeObject
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Cannot serialize object of type [{0}]."); }
        }

        public static string NoParameterlessConstructor
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Type [{0}] has no parameterless constructor."); }
        }

        public static string ReferenceAlreadyResolved
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Reference [{0}] already resolved."); }
        }

        public static string IC1SerializableNotSupported
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Type [{0}] does not support IC1Serializable interface."); }
        }

        public static string ExpectedEnumerationType
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Type [{0}] is not enumeration."); }
        }

        public static string IListNotSupported
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Type [{0}] does not support IList interface."); }
        }

        public static string ReadObjectError
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Exception during deserialize [{0}] node, error:\r\n{1}"); }
        }

        public static string UnknownType
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Unknown type [{0}]."); }
        }

        public static string PaginatedNotSupported
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "{0} does not support Paginated mode of generation."); }
        }

        public static string NonPaginatedNotSupported
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "{0} does not support non Paginated mode of generation."); }
        }

        public static string CanNoCreatePrintJob
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Can not create print job for [{0}] printer.\r\nException:\r\n{1}"); }
        }

        public static string PrintError
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Error while printing on [{0}] printer."); }
        }

        public static string DocumentLocationNotSpecified
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "SOLTEVEXDocumentSource.DocumentLocation property not specified."); }
        }

        public static string ChildRecNotFound
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "[0x{0:X2}] record does not contain [0x{1:X2}] record."); }
        }

        public static string InvalidPaperSize
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Invalid paper size with code {0}."); }
        }

        public static string XlsFilterInvalidToleranceValue
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Value must be from [0] to [10]"); }
        }
    }
}
