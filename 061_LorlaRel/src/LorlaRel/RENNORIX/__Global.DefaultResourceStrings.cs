/*
 * Fills the resource-string fields of the partial __Global class with their built-in English
 * texts: button captions, numbered error messages, file-dialog filters, legend and wizard labels,
 * template-designer and coordinate-system captions, busy-state messages, drawing-editor prompts
 * and a long table of area names. InitializeResourceStrings is one straight run of assignments
 * with no branches, loops or reads of earlier results, so each field it names gets the same text
 * on every call. Most values are string literals, but some copy another __Global member, so those
 * members must already hold their text when this method runs. Message texts carry %s and %d
 * placeholders that stay in the stored string until something fills them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
        /// <summary>
        /// Assigns each resource field below its default English text by plain assignment, one
        /// statement per field. A later call overwrites every listed field again, so any text
        /// swapped in between (for example a translation) is replaced by these defaults. Statement
        /// order has no effect on the result, because no assignment reads a field set earlier in
        /// this method; the only outside inputs are the other __Global members copied on some
        /// lines.
        /// </summary>
        internal static void InitializeResourceStrings( ref O2 state )
        {
            // This message carries no four-digit code prefix, unlike the GIS_RS_ERR_ messages
            // further down, so it stands apart from that numbered scheme.
            GIS_RS_SHOULD_NOT_BE_CALLED = "Method should not be called";
            // Button captions. Some carry an ampersand before one letter and some carry none; the
            // ampersand is stored as part of the text, so moving it changes the marked letter
            // while the visible word stays the same.
            GIS_RS_BTN_OK = "OK";
            GIS_RS_BTN_DONE = "Done";
            GIS_RS_BTN_APPLY = "Apply";
            GIS_RS_BTN_CANCEL = "Cancel";
            GIS_RS_BTN_RESET = "&Reset";
            // The trailing " ..." on these captions is literal text kept in the stored value, not
            // a placeholder, so it appears exactly as written wherever the caption is shown.
            GIS_RS_BTN_SELECT = "&Select ...";
            GIS_RS_BTN_WIZARD = "&Wizard ...";
            // The ">>" and "<<" arrows belong to the captions themselves. Next puts them after the
            // word and Previous puts them before it, and the ampersand still marks the first
            // letter of each word.
            GIS_RS_BTN_NEXT = "&Next >>";
            GIS_RS_BTN_PREVIOUS = "<< &Previous";
            GIS_RS_BTN_HELP = "Help";
            // Captions for confirmation and warning dialogs. These hold only the title text and
            // carry no format placeholders.
            GIS_RS_DLG_QUESTION_CAPTION = "Confirmation";
            GIS_RS_DLG_WARNING_CAPTION = "Warning";
            // Numbered error messages start here. Each text begins with a four-digit code, then a
            // space, then the message, and codes are grouped by subject: 000x general calls, 001x
            // shapes and fields, 003x files, 008x layers, 014x geometry encodings, 02xx coordinate
            // systems, 03xx 3D, 04xx and 05xx GPU back ends, 06xx raster algebra. Across this
            // block every code is distinct, so a new message needs a code not already used here.
            GIS_RS_ERR_UNIMPLEMENTED = "0001 Unimplemented feature";
            GIS_RS_ERR_UNTESTED = "0002 Untested case";
            GIS_RS_ERR_INI_PARAMS = "0003 Ini parameters are incorrect";
            // The %s marks where a name is inserted. Filled with "Layer1", the text reads "0004
            // Abstract class Layer1. Use one of derived class".
            GIS_RS_ERR_ABSTRACT_CLASS = "0004 Abstract class %s. Use one of derived class";
            GIS_RS_ERR_ABSTRACT_METHOD = "0005 Abstract method call. %s.";
            GIS_RS_ERR_BAD_CALL = "0006 Improper call of the method (bad parameters?) %s";
            GIS_RS_ERR_NOTLICENSED = "0007 Not licensed use of %s.";
            GIS_RS_ERR_WRONGSHAPE = "0010 Wrong or incompatible shape type";
            GIS_RS_ERR_WRONGFIELD = "0011 Wrong or incompatible field type";
            GIS_RS_ERR_SQLQUERY = "0020 Wrong expression \"%s\"";
            // The file messages 0030 to 0032 take two placeholders in order: first the quoted file
            // name for %s, then a number for %d. With "a.shp" and 5 the text becomes "0030 Error
            // during file "a.shp" mapping (code 5)". Swapping the argument order would put the
            // number inside the quotes.
            GIS_RS_ERR_FILEMAPPING = "0030 Error during file \"%s\" mapping (code %d)";
            GIS_RS_ERR_FILEREAD = "0031 Error during file \"%s\" reading (code %d)";
            GIS_RS_ERR_FILEWRITE = "0032 Error during writing file \"%s\" (code %d)";
            // From 0033 to 0038 each file message takes only the quoted file name through %s and
            // has no numeric placeholder, unlike the three lines above.
            GIS_RS_ERR_FILEEXIST = "0033 File \"%s\" already exist";
            GIS_RS_ERR_FILEBADFORMAT = "0034 File \"%s\" has wrong format or was corrupted";
            GIS_RS_ERR_FILENEWERVERSION = "0035 File \"%s\" was created in a newer version of program";
            GIS_RS_ERR_FILEEXTENSION = "0036 Unrecognized file extension for \"%s\"";
            GIS_RS_ERR_FILEPASSWORD = "0037 File \"%s\" is password protected";
            GIS_RS_ERR_FILEDELETE = "0038 File \"%s\" can not be deleted";
            // Field messages (005x), editability (0060) and value-parsing messages (007x) follow.
            // Where the bad text is shown, it sits inside escaped double quotes around %s, so the
            // quotes appear in the final message and make an empty value visible as "".
            GIS_RS_ERR_GEOMETRY = "0040 Error in geometry data";
            GIS_RS_ERR_FIELDEXIST = "0050 Field \"%s\" already exist";
            GIS_RS_ERR_FIELDNOEXIST = "0051 Field \"%s\" does not exist or is marked as deleted";
            GIS_RS_ERR_FIELDREADONLY = "0052 Field \"%s\" is read-only";
            GIS_RS_ERR_NOEDITABLE = "0060 Shape is not editable";
            GIS_RS_ERR_WRONGFLOAT = "0070 Wrong float value \"%s\"";
            GIS_RS_ERR_WRONGBOOLEAN = "0071 Wrong boolean value \"%s\"";
            GIS_RS_ERR_WRONGDATE = "0072 Wrong date value \"%s\"";
            GIS_RS_ERR_WRONGVALUE = "0073 Wrong value \"%s\"";
            // The layer messages 0080 to 0088 quote the layer name through %s, except 0083 and
            // 0085, which insert their text after a colon with no surrounding quotes.
            GIS_RS_ERR_LAYEREXIST = "0080 Layer \"%s\" already exist";
            GIS_RS_ERR_LAYERNOEXIST = "0081 Layer \"%s\" does not exist";
            GIS_RS_ERR_LAYERBADEXTENT = "0082 Layer \"%s\" has bad extent. Probably world file is corrupted";
            GIS_RS_ERR_LAYERMISSED = "0083 Layer(s) can not be opened: %s";
            GIS_RS_ERR_LAYERBADFORMAT = "0084 Layer \"%s\" has wrong format or was corrupted";
            GIS_RS_ERR_LAYERSQLERROR = "0085 Can not connect to SQL based layer: %s";
            GIS_RS_ERR_LAYERSAVERROR = "0086 Layer \"%s\" can not be saved. Layer is read only or is opened by another application";
            GIS_RS_ERR_LAYERUNKNOWN = "0087 Layer \"%s\" format is not registered";
            GIS_RS_ERR_LAYERNOTGRID = "0088 Layer \"%s\" is not a grid";
            GIS_RS_ERR_TXTFILESTRUCT = "0090 File structure error in file \"%s\" at line %d";
            // This text ends in a colon and a space, with no placeholder after them. Only the file
            // name is filled through %s; whatever follows the colon has to be appended to the
            // formatted result.
            GIS_RS_ERR_E00ENTRY = "0091 File \"%s\" has no entry: ";
            GIS_RS_ERR_ADOJOIN = "0100 Invalid ADO join \"%s\"";
            GIS_RS_ERR_BADPARAM = "0110 Invalid parameter \"%s\"";
            GIS_RS_ERR_BADPIXELFORMAT = "0120 Unsupported pixel format (color depth)";
            GIS_RS_ERR_BADPIXELSIZE = "0121 Unsupported pixel size - layer pixel size does not match layer extent proportions";
            GIS_RS_ERR_BADPIXELBAND = "0122 Invalid pixel band \"%s\"";
            GIS_RS_ERR_IMAGETOBIG = "0130 Image is too big";
            GIS_RS_ERR_BITMAPDOESNOTEXISTS = "0131 Bitmap does not exit";
            // Two placeholders in this order: a description for %s, then a character position for
            // %d. Filled with "',' expected" and 14, it ends "... at position 14 within geometry
            // text representation".
            GIS_RS_ERR_UNSUPPORTED_PARSING = "0139 Parse error %s at position %d within geometry text representation";
            // The %s%d pair has no separator, so the two arguments are run together. With "ab" and
            // 12 the text ends "Unsupported WKB type ab12". The EWKB and GDO messages below use
            // the same joined form.
            GIS_RS_ERR_UNSUPPORTEDWKB = "0140 Unsupported WKB type %s%d";
            GIS_RS_ERR_UNSUPPORTEDWKT = "0141 Unsupported WKT type \"%s\"";
            GIS_RS_ERR_UNSUPPORTEDEWKB = "0147 Unsupported EWKB type %s%d";
            GIS_RS_ERR_UNSUPPORTEDEWKT = "0148 Unsupported EWKT type \"%s\"";
            // The codes in this run are not in ascending order in the source: 0147 and 0148 come
            // before 0143 and 0142, and 0149 comes after 0146. To look up a code, search for its
            // text, and check the whole block when adding one.
            GIS_RS_ERR_UNSUPPORTEDJSON = "0143 Unsupported JSON type \"%s\"";
            GIS_RS_ERR_UNSUPPORTEDGDO = "0142 Unsupported GDO type %s%d";
            GIS_RS_ERR_UNSUPPORTEDGML = "0144 Unsupported GML type \"%s\"";
            // Two placeholders, a feature name and then a number inside parentheses. With "curves"
            // and 3 the text ends "Unsupported feature curves (3)".
            GIS_RS_ERR_UNSUPPORTEDFEATURE = "0145 Unsupported feature %s (%d)";
            GIS_RS_ERR_UNSUPPORTEDDIALECT = "0146 Unsupported dialect %s";
            GIS_RS_ERR_UNSUPPORTED_DIM = "0149 Different types of dimensionality not allowed in a geometry collection";
            // Topology messages (015x), the pixel-store size rule (0160) and server messages
            // (017x) follow. The server messages quote the accessed address through %s, except
            // 0171, which quotes the server's own error text.
            GIS_RS_ERR_TOPOLOGY_CANTBEFIXED = "0150 Shape can not be fixed";
            GIS_RS_ERR_TOPOLOGY_EMPTYAFTERFIX = "0151 Shape is empty after fix";
            GIS_RS_ERR_PIXELSTORE_WRONGSOURCE = "0160 Source bitmap must be the same size as Cell Size of the PixelStore";
            GIS_RS_ERR_SERVER_WRONGURL = "0170 Server not recognized upon accessing \"%s\"";
            GIS_RS_ERR_SERVER_ERROR = "0171 Server reports error \"%s\"";
            GIS_RS_ERR_SERVER_TIMEOUT = "0172 Server response timed out while accessing \"%s\"";
            GIS_RS_ERR_SERVER_AUTHORIZATIONREQ = "0173 Server authorization required upon accessing \"%s\"";
            // Two %s placeholders, filled in order: the layer name goes inside the quotes and the
            // exception text follows "Exception message : ".
            GIS_RS_ERR_PAINT_EXCEPTION = "0180 Unexpected error upon drawing \"%s\" layer. Exception message : %s";
            // Each lookup failure from 0200 to 0205 quotes a joined %s%d pair, so a text part and
            // a number print together inside one pair of quotes. With "EPSG:" and 4326 the result
            // reads "0200 Ellipsoid "EPSG:4326" not found.".
            GIS_RS_ERR_PRJ_ELLIPSOID_NOEXIST = "0200 Ellipsoid \"%s%d\" not found.";
            GIS_RS_ERR_PRJ_UNITS_NOEXIST = "0201 Units \"%s%d\" not found.";
            GIS_RS_ERR_PRJ_PRIMEMERIDIAN_NOEXIST = "0202 prime meridian \"%s%d\" not found.";
            GIS_RS_ERR_PRJ_DATUM_NOEXIST = "0203 Datum \"%s%d\" not found.";
            GIS_RS_ERR_PRJ_GEOCS_NOEXIST = "0204 Geocs \"%s%d\" not found.";
            GIS_RS_ERR_PRJ_PROJECTION_NOEXIST = "0205 Projection \"%s%d\" not found.";
            // Messages 0206, 0207 and 0209 take no arguments, while 0208 quotes one %s. The next
            // code after 0209 here is 0217, so the numbers in this group are not continuous.
            GIS_RS_ERR_PRJ_INCOMPATIBLE_CS = "0206 Selected coordinate system is not compatible with your project";
            GIS_RS_ERR_PRJ_NOTSOLVABLE = "0207 Coordinate can not be converted between systems";
            GIS_RS_ERR_PRJ_NOTSAVEABLE = "0208 Selected coordinate system can not be saved \"%s\"";
            GIS_RS_ERR_CS_NOTCONVERTIBLE = "0209 Coordinate systems are not convertible.";
            GIS_RS_ERR_COORDINATE_INVALID = "0217 Coordinate \"%s\" invalid";
            // Grid wizard validation messages. 0220 and 0221 state fixed ordering rules between
            // the minimum, middle and maximum values. 0222 and 0223 put the smallest allowed step
            // into %s as text, so the caller decides how that number is formatted.
            GIS_RS_ERR_GRIDWIZARD_MINMAX = "0220 The maximum value must be higher than the minimum value.";
            GIS_RS_ERR_GRIDWIZARD_MIDDLE = "0221 The middle value must be higher than the minimum value, and lower than the maximum value.";
            GIS_RS_ERR_GRIDWIZARD_RAMPINTERVAL = "0222 Level every value is too small. The minimum possible value is %s.";
            GIS_RS_ERR_GRIDWIZARD_LEGENDINTERVAL = "0223 Legend every value is too small. The minimum possible value is %s.";
            GIS_RS_ERR_FIELDFACTOR_NOFIELDS = "0230 Please assign Field values first";
            // The 3D messages 0300 to 0302 each take a quoted %s followed by a %d. In 0300 the
            // number sits in parentheses; in 0301 and 0302 it follows a colon directly after the
            // closing quote.
            GIS_RS_ERR_3D_FAIL = "0300 3D Mode error \"%s\" (%d)";
            GIS_RS_ERR_3D_GEOMETRYSIZE = "0301 3D Mode error: geometry size exceeded on \"%s\":%d)";
            GIS_RS_ERR_3D_TOPOLOGY = "0302 3D Mode error: wrong topology on \"%s\":%d";
            // The OpenCL (04xx) and CUDA (05xx) groups use the same three-step pattern: x00 for
            // not available, x01 for a program that did not load, x02 for a program that did not
            // execute. None of these take arguments.
            GIS_RS_ERR_OPENCL_NOT_AVAILABLE = "0400 OpenCL is not available.";
            GIS_RS_ERR_OPENCL_LOAD = "0401 OpenCL program did not load correctly.";
            GIS_RS_ERR_OPENCL_EXECUTION = "0402 OpenCL program did not execute correctly.";
            GIS_RS_ERR_NVCUDA_NOT_AVAILABLE = "0500 CUDA is not available.";
            GIS_RS_ERR_NVCUDA_LOAD = "0501 CUDA program did not load correctly.";
            GIS_RS_ERR_NVCUDA_EXECUTION = "0502 CUDA program did not execute correctly.";
            // Raster algebra messages 0600 to 0602 report, in that order, no layers, no pixel
            // layers, and an expression with errors. All three are fixed texts.
            GIS_RS_ERR_RALGEBRA_NO_LAYERS = "0600 No layers are defined.";
            GIS_RS_ERR_RALGEBRA_NO_PIXEL = "0601 No pixel layers are defined.";
            GIS_RS_ERR_RALGEBRA_EXPRESSION = "0602 Expression contains errors.";
            // These three service messages carry no four-digit code prefix, unlike the numbered
            // messages around them. Only the third takes an argument: a %d for the status code, so
            // 404 yields "... Status code: 404".
            GIS_RS_ERR_OSM_ERROR = "Unable to complete the request due to an error.";
            GIS_RS_ERR_OSM_TIMEOUT = "The service did not respond in a timely fashion.";
            GIS_RS_ERR_OSM_NO_ACCESS = "Cound not access the service. Status code: %d";
            // Code 0800 opens a group of its own, and the message names the library file the
            // renderer needs. It takes no placeholders.
            GIS_RS_ERR_SKIASHARP_LOAD = "0800 Error during loading the SkiaSharp renderer. Please add SkiaSharp.dll to the project.";

            // Group names shown in file-type choices. They hold only the description text; the
            // wildcard patterns are in the separate filter strings further down.
            GIS_RS_GENERAL_ALLFILES = "All Files";
            GIS_RS_GENERAL_COMMONFILES = "Common files";
            GIS_RS_GENERAL_ALLSUPPORTED = "All Supported Files";
            GIS_RS_GENERAL_ALLPROJECT = "All Project Files";
            GIS_RS_GENERAL_ALLVECTOR = "All Vector Files";
            GIS_RS_GENERAL_ALLVECTOR3D = "All Vector 3D Files";
            GIS_RS_GENERAL_ALLGRID = "All Grid Files";
            GIS_RS_GENERAL_ALLPIXEL = "All Pixel Files";
            GIS_RS_GENERAL_DEFAULT_LAYERNAME = "Layer";
            // This value copies the current reference in __Global.GIS_INI_CUSTOM when the method
            // runs. If that member is reassigned later, this field keeps the old text, and if the
            // member is still null at this point, this field is null too.
            GIS_RS_GENERAL_CUSTOM = __Global.GIS_INI_CUSTOM;
            GIS_RS_GENERAL_BYFIELD = "By field";
            GIS_RS_GENERAL_BYRENDERER = "By renderer";
            GIS_RS_GENERAL_EXTENT = "Extent";
            // new string('0', 1) builds a one-character string holding the digit zero, equal in
            // content to the literal "0".
            GIS_RS_BIDIRECTIONAL = new string( '0', 1 );

            // Legend captions. The dialog titles for vector and raster put the layer name after
            // "Vector: " or "Raster: " through %s.
            GIS_RS_LEGEND_NONE = "None";
            GIS_RS_LEGEND_DLGVECTOR = "Vector: %s";
            GIS_RS_LEGEND_DLGPIXEL = "Raster: %s";
            GIS_RS_LEGEND_OTHER = "Other";

            // Here, and on several lines below, legend section and page names are copied from
            // other __Global members, such as INI keys, XML tag names and MIF keywords, instead of
            // being written out. A caption and its stored key therefore share one text, as it
            // stands when this method runs.
            GIS_RS_LEGEND_SEC_VISIBLE = __Global.GIS_INI_VISIBLE;
            GIS_RS_LEGEND_SEC_HIDDEN = "Hidden";
            GIS_RS_LEGEND_SEC_SCALE = "Scale";
            GIS_RS_LEGEND_SEC_QUERY = __Global.GIS_INI_QUERY;
            GIS_RS_LEGEND_SEC_RENDERER = "Renderer";
            GIS_RS_LEGEND_PAG_LAYER = "Layer";
            GIS_RS_LEGEND_PAG_GENERAL = "General";
            GIS_RS_LEGEND_PAG_SECTIONS = __Global.GIS_XML_SECTIONS_TAG;
            GIS_RS_LEGEND_PAG_SECTION = __Global.GIS_XML_SECTION_TAG;
            GIS_RS_LEGEND_PAG_RENDERER = "Renderer";
            GIS_RS_LEGEND_PAG_LINE = __Global.MIF_LINE;
            GIS_RS_LEGEND_PAG_AREA = "Area";
            GIS_RS_LEGEND_PAG_MARKER = "Marker";
            GIS_RS_LEGEND_PAG_LABEL = "Label";
            GIS_RS_LEGEND_PAG_CHART = "Chart";
            GIS_RS_LEGEND_PAG_PIXEL = __Global.GIS_INI_INTERPRETATION_PIXEL;
            GIS_RS_LEGEND_PAG_GRID = __Global.GIS_INI_INTERPRETATION_GRID;
            GIS_RS_LEGEND_PAG_THRESHOLD = "Threshold";
            GIS_RS_LEGEND_PAG_RAMP = "Ramp";
            GIS_RS_LEGEND_PAG_3D = "3D";

            // Tab captions. The ampersand can sit anywhere in the word: "Secon&d" marks the last
            // letter and "Li&ne" the third. That lets tabs starting with the same letter still
            // mark different ones.
            GIS_RS_LEGEND_TAB_PARAMS = "&Parameters";
            GIS_RS_LEGEND_TAB_INFO = "&Info";
            GIS_RS_LEGEND_TAB_FIRST = "&First";
            GIS_RS_LEGEND_TAB_SECOND = "Secon&d";
            GIS_RS_LEGEND_TAB_LINE = "Li&ne";
            GIS_RS_LEGEND_TAB_AREA = "&Area";
            GIS_RS_LEGEND_TAB_OUTLINE = "&Outline";
            GIS_RS_LEGEND_TAB_MARKER = "&Marker";
            GIS_RS_LEGEND_TAB_LABEL = "La&bel";
            GIS_RS_LEGEND_TAB_POSITION = "Positio&n";
            GIS_RS_LEGEND_TAB_SMART = "Smart si&ze";
            GIS_RS_LEGEND_TAB_CHART = "&Chart";
            GIS_RS_LEGEND_TAB_VALUES14 = "&Values 1-4";
            GIS_RS_LEGEND_TAB_VALUES58 = "V&alues 5-8";

            // Parameter labels for the legend pages. Texts such as "(slower!)" and "(must be
            // logical)" are part of the visible label, not notes in the code, and are shown with
            // the label.
            GIS_RS_LEGEND_PRM_VISIBLE = "&Visible";
            GIS_RS_LEGEND_PRM_PATH = "&Path";
            GIS_RS_LEGEND_PRM_NAME = "&Name";
            GIS_RS_LEGEND_PRM_CAPTION = "&Caption";
            GIS_RS_LEGEND_PRM_CATEGORY = "&Category";
            GIS_RS_LEGEND_PRM_CS = "Coordinate System";
            GIS_RS_LEGEND_PRM_SELECT = "Select";
            GIS_RS_LEGEND_PRM_BASEMAP = "Ba&semap";
            GIS_RS_LEGEND_PRM_CACHEDPAINT = "Cache&d Paint";
            GIS_RS_LEGEND_PRM_INCREMENTALPAINT = "Incre&mental Paint";
            GIS_RS_LEGEND_PRM_LABELSONTOP = "&Labels on top";
            GIS_RS_LEGEND_PRM_MINSCALE = "&Minimum scale";
            GIS_RS_LEGEND_PRM_SCALE_CURRENT = "&Current";
            GIS_RS_LEGEND_PRM_MAXSCALE = "Ma&ximum scale";
            GIS_RS_LEGEND_PRM_TRANSPARENCY = "&Transparency";
            GIS_RS_LEGEND_PRM_ADDITION = "&Addition";
            GIS_RS_LEGEND_PRM_INTERPRETATION = "&Interpretation";
            GIS_RS_LEGEND_PRM_INFO = "&File information";
            GIS_RS_LEGEND_PRM_COMMENTS = "&User comments";
            GIS_RS_LEGEND_PRM_CODEPAGE = "F&rom CodePage";
            GIS_RS_LEGEND_PRM_IGNORESHAPEPARAMS = "Ignore s&hape parameters";
            // The parenthesised warnings in this label and in the query and expression labels
            // below tell the user which kind of value the field expects: logical for the query,
            // numeric for the render expression.
            GIS_RS_LEGEND_PRM_MULTIPASSRENDERING = "&Multipass rendering (slower!)";
            GIS_RS_LEGEND_PRM_QUERY = "Render if &query matches (must be logical)";
            GIS_RS_LEGEND_PRM_LEGEND = "&Legend";
            GIS_RS_LEGEND_PRM_ZONES = "&Number of zones";
            GIS_RS_LEGEND_PRM_MINVAL = "&Minimum value";
            GIS_RS_LEGEND_PRM_MAXVAL = "Ma&ximium value";
            GIS_RS_LEGEND_PRM_STARTCOLOR = "&Start color";
            GIS_RS_LEGEND_PRM_MIDDLECOLOR = "&Middle color";
            GIS_RS_LEGEND_PRM_ENDCOLOR = "&End color";
            GIS_RS_LEGEND_PRM_DEFAULTCOLOR = "Default co&lor";
            GIS_RS_LEGEND_PRM_STARTSIZE = "Start &size";
            GIS_RS_LEGEND_PRM_ENDSIZE = "End s&ize";
            GIS_RS_LEGEND_PRM_DEFAULTSIZE = "Default si&ze";
            GIS_RS_LEGEND_PRM_EXPRESSION = "Render &Expression (must be numeric)";
            GIS_RS_LEGEND_PRM_ROUND = "&Round";

            // Chart kind names and general styling labels. The colour label is copied from
            // __Global.GIS_INI_STEM_COLOR, the same source used for the colour labels in the
            // template designer and the colour control later in this method.
            GIS_RS_LEGEND_PRM_CHART_PIE = "Pie";
            GIS_RS_LEGEND_PRM_CHART_BAR = "Bar";
            GIS_RS_LEGEND_PRM_STYLE = "S&tyle";
            GIS_RS_LEGEND_PRM_WIDTH = "&Width";
            GIS_RS_LEGEND_PRM_HEIGHT = "&Height";
            GIS_RS_LEGEND_PRM_HEIGHT_THRESHOLD = "&Height threshold";
            GIS_RS_LEGEND_PRM_HEIGHT_RANGE = "&Height range";
            GIS_RS_LEGEND_PRM_USERENDERER = "Use renderer";
            GIS_RS_LEGEND_PRM_COLOR = __Global.GIS_INI_STEM_COLOR;
            GIS_RS_LEGEND_PRM_BITMAP = "Bitmap";
            GIS_RS_LEGEND_PRM_PATTERN = "&Pattern";
            GIS_RS_LEGEND_PRM_SHIELD = "S&hield";
            GIS_RS_LEGEND_PRM_SYMBOL = "Symbol";
            GIS_RS_LEGEND_PRM_SYMBOLGAP = "Symbol &Gap";
            GIS_RS_LEGEND_PRM_SYMBOLROTATE = "Symbol &Rotate";
            GIS_RS_LEGEND_PRM_LABELROTATE = "&Label Rotate";
            GIS_RS_LEGEND_PRM_SYMBOLSIZE = "Symbol S&ize";
            GIS_RS_LEGEND_PRM_SIZE = "&Size";
            GIS_RS_LEGEND_PRM_FIELD = "Fi&eld";
            GIS_RS_LEGEND_PRM_VALUE = "Val&ue";
            GIS_RS_LEGEND_PRM_FONT = "&Font";
            GIS_RS_LEGEND_PRM_POSITION = "&Position";
            GIS_RS_LEGEND_PRM_FLOW = "&Flow";
            GIS_RS_LEGEND_PRM_ALIGNMENT = "&Alignment";
            // Text-flow and alignment choices. Only the centre caption is copied from another
            // member (__Global.MIF_CENTER); the rest are literals.
            GIS_RS_LEGEND_PRM_SINGLELINE = "Single line";
            GIS_RS_LEGEND_PRM_LEFTJUSTIFY = "Left justify";
            GIS_RS_LEGEND_PRM_CENTER = __Global.MIF_CENTER;
            GIS_RS_LEGEND_PRM_RIGHTJUSTIFY = "Right justify";
            GIS_RS_LEGEND_PRM_FOLLOW = "Follow";
            GIS_RS_LEGEND_PRM_AVOIDOVERLAP = "Avoi&d overlap";
            GIS_RS_LEGEND_PRM_AVOIDDUPLICATES = "Avoid d&uplicates";
            GIS_RS_LEGEND_PRM_MINIMUM = "&Minimum value";
            GIS_RS_LEGEND_PRM_MAXIMUM = "Ma&ximum value";
            GIS_RS_LEGEND_PRM_MIN = "&Min";
            GIS_RS_LEGEND_PRM_MAX = "Ma&x";
            GIS_RS_LEGEND_PRM_VALUES = "Values";
            GIS_RS_LEGEND_PRM_LEGENDS = "Legends";
            GIS_RS_LEGEND_PRM_RED = "&Red";
            GIS_RS_LEGEND_PRM_GREEN = "&Green";
            GIS_RS_LEGEND_PRM_BLUE = "&Blue";
            GIS_RS_LEGEND_PRM_BRIGHTNESS = "Br&ightness";
            GIS_RS_LEGEND_PRM_CONTRAST = "&Contrast";
            GIS_RS_LEGEND_PRM_REDBAND = "Red band";
            GIS_RS_LEGEND_PRM_GREENBAND = "Green band";
            GIS_RS_LEGEND_PRM_BLUEBAND = "Blue band";
            GIS_RS_LEGEND_PRM_ALPHABAND = "Alpha band";
            GIS_RS_LEGEND_PRM_BAND = "Band";
            GIS_RS_LEGEND_PRM_INVERSION = "I&nversion";
            GIS_RS_LEGEND_PRM_GRAYSCALE = "&Grayscale";
            GIS_RS_LEGEND_PRM_HISTOGRAM = "&Histogram";
            GIS_RS_LEGEND_PRM_PAGE = "&Page";
            GIS_RS_LEGEND_PRM_CONTRASTENHANCED = "&Contrast enhanced";
            GIS_RS_LEGEND_PRM_INCLUDEINLEGEND = "&Include in legend";
            GIS_RS_LEGEND_PRM_SHADOW = "&Shadow";
            GIS_RS_LEGEND_PRM_ALIASING = "&Antialiasing";
            GIS_RS_LEGEND_PRM_GRIDBAND = "&Grid band";
            GIS_RS_LEGEND_PRM_GRIDSMOOTHCOLOR = "&Smooth colors";
            // "off" and "default" are stored in lower case, as are the Z and M option words below,
            // so they can be shown inside a sentence or list without changing case.
            GIS_RS_LEGEND_PRM_OFF = "off";
            GIS_RS_LEGEND_PRM_DEFAULT = "default";
            GIS_RS_LEGEND_PRM_TREAT_AS_2D = "Treat layer as &2D";
            GIS_RS_LEGEND_PRM_TREAT_AS_DEM = "Treat layer as &Elevation Model (DEM)";
            GIS_RS_LEGEND_PRM_TREAT_AS_3DSHAPES = "Treat layer as &3D Objects";
            // The Normalized Z and Normalized M groups offer the same three choices, off, max and
            // range, and both range entries are copied from __Global.KML_RANGE, so the two groups
            // always show the same word for that choice.
            GIS_RS_LEGEND_PRM_NORMALIZED_Z_LBL = "Normalized Z:";
            GIS_RS_LEGEND_PRM_NORMALIZED_Z_OFF = "off";
            GIS_RS_LEGEND_PRM_NORMALIZED_Z_MAX = "max";
            GIS_RS_LEGEND_PRM_NORMALIZED_Z_RANGE = __Global.KML_RANGE;
            GIS_RS_LEGEND_PRM_NORMALIZED_M_LBL = "Normalized M:";
            GIS_RS_LEGEND_PRM_NORMALIZED_M_OFF = "off";
            GIS_RS_LEGEND_PRM_NORMALIZED_M_MAX = "max";
            GIS_RS_LEGEND_PRM_NORMALIZED_M_RANGE = __Global.KML_RANGE;
            // The percent signs in these two labels are part of the text, marking the value as a
            // percentage. They are not followed by s or d like the placeholders in the message
            // strings.
            GIS_RS_LEGEND_PRM_SCALE_Z = "&Scale Z (%):";
            GIS_RS_LEGEND_PRM_SCALE_M = "S&cale M (%):";
            GIS_RS_LEGEND_PRM_FALSE_Z = "&False Z:";
            GIS_RS_LEGEND_PRM_FALSE_M = "F&alse M:";
            // Choices for adjusting Z: relative to 0, relative to DEM, or equal DEM. The label and
            // the options are separate fields, so each option can be listed under the label.
            GIS_RS_LEGEND_PRM_ADJUST_Z = "Adjust &Z:";
            GIS_RS_LEGEND_PRM_RELATIVE_0 = "relative to 0";
            GIS_RS_LEGEND_PRM_RELATIVE_DEM = "relative to DEM";
            GIS_RS_LEGEND_PRM_EQUAL_DEM = "equal DEM";
            GIS_RS_LEGEND_PRM_ADJUST_BASEMENT = "Adjust &basement:";
            GIS_RS_LEGEND_PRM_LOWEST = "lowest";
            GIS_RS_LEGEND_PRM_SMART_SIZE = "Smart size";
            // Three brush names for fills: transparent, solid and clear.
            GIS_RS_LEGEND_PRM_BRUSH_TRANSPARENT = "Transparent";
            GIS_RS_LEGEND_PRM_BRUSH_SOLID = "Solid";
            GIS_RS_LEGEND_PRM_BRUSH_CLEAR = "Clear";
            GIS_RS_LEGEND_PRM_SCOPE = "Scope (must be logical)";

            // Labels for the config-file preference and the aggregation settings. The method label
            // is copied from __Global.GIS_TRN_METHOD; radius and threshold are literals.
            GIS_RS_LEGEND_PRM_USECONFIG = "Prefer styling from config file";
            GIS_RS_LEGEND_PRM_AGGREGATION = "Aggregation";
            GIS_RS_LEGEND_PRM_AGGR_METHOD = __Global.GIS_TRN_METHOD;
            GIS_RS_LEGEND_PRM_AGGR_RADIUS = "Radius";
            GIS_RS_LEGEND_PRM_AGGR_THRESHOLD = "Threshold";

            // Font-symbol dialog. Bold, italic and underline carry ampersands, while "Strikeout"
            // has none.
            GIS_RS_LEGEND_DLGFONT = "Font Symbol";
            GIS_RS_LEGEND_DLGFONT_LBLFONT = "&Font:";
            GIS_RS_LEGEND_DLGFONT_LETTER = "&Letter:";
            GIS_RS_LEGEND_DLGFONT_CODE = "&Code:";
            GIS_RS_LEGEND_DLGFONT_CHKBOLD = "&Bold";
            GIS_RS_LEGEND_DLGFONT_CHKITALIC = "&Italic";
            GIS_RS_LEGEND_DLGFONT_CHKUNDERLINE = "&Underline";
            GIS_RS_LEGEND_DLGFONT_STRIKEOUT = "Strikeout";

            GIS_RS_LEGEND_DLGBITMAP = "Bitmap";
            GIS_RS_LEGEND_DLGBITMAP_FILE = "&File ...";
            // A filter made of pipe-separated pairs: display text, then semicolon-separated
            // wildcards. This one has four pairs, eight segments in total, and the first pair
            // joins the patterns of the other three. Adding or removing a single segment shifts
            // every later label onto a pattern, so pairs must be added or removed whole.
            GIS_RS_LEGEND_DLGBITMAP_FILTER =
                "All Supported Files|*.bmp;*.jpg;*.jpeg;*.png" +
                "|Windows Bitmap (.BMP)|*.bmp" +
                "|JPEG Image (.JPG;.JPEG)|*.jpg;*.jpeg" +
                "|Portable Network Graphic (.PNG)|*.png";

            GIS_RS_LEGEND_DLGSYMBOL = "Symbol";
            GIS_RS_LEGEND_DLGSYMBOL_TRANSPARENT = "&Transparent";
            GIS_RS_LEGEND_DLGSYMBOL_FONT = "Fo&nt ...";
            GIS_RS_LEGEND_DLGSYMBOL_FILE = "&File ...";
            GIS_RS_LEGEND_DLGSYMBOL_LIB = "&Library ...";
            // Eight pairs, sixteen segments. The first pair's patterns list every extension named
            // in the later pairs. Unlike the bitmap filter above, JPEG appears only as *.jpg here,
            // without *.jpeg.
            GIS_RS_LEGEND_DLGSYMBOL_FILTER =
                "All Supported Files|*.cgm;*.bmp;*.jpg;*.png;*.wmf;*.svg;*.svgz;*.sym" +
                "|Computer Graphic Metafile (.CGM)|*.cgm" +
                "|Windows Bitmap (.BMP)|*.bmp" +
                "|JPEG Image (.JPG)|*.jpg" +
                "|Portable Network Graphic (.PNG)|*.png" +
                "|Scalable Vector Graphics (.SVG;.SVGZ)|*.svg;*.svgz" +
                "|LorlaRel Symbol (.SYM)|*.sym" +
                "|Windows Metafile (.WMF)|*.wmf";
            // One pair on its own, identical in text to the SVG pair inside the symbol filter
            // above. Changing one of them does not change the other.
            GIS_RS_LEGEND_DLGSYMBOL_FILTER_SVG = "Scalable Vector Graphics (.SVG;.SVGZ)|*.svg;*.svgz";
            // The open filter is one pair covering three extensions, while the save filter below
            // offers only two. Files of the third type can be opened but not saved through these
            // filters.
            GIS_RS_LEGEND_CONFIG_FILTER_OPEN =
                "All Supported Files|*.ttkstyle;*.ini;*.sld";

            // Two pairs, so saving can target either extension. The second description marks that
            // format as outdated in its own words.
            GIS_RS_LEGEND_CONFIG_FILTER_SAVE =
                "LorlaRel Layer Style (*.ttkstyle)|*.ttkstyle" +
                "|LorlaRel Layer Style - obsolate (*.ini)|*.ini";

            GIS_RS_LEGEND_DLGLIB = "Symbol Library";

            // Rendering and grid-ramp wizard captions. The %d in the three count labels takes a
            // number: with 50, "First %d values:" becomes "First 50 values:".
            GIS_RS_LEGEND_WIZARD_RENDER = "Rendering Wizard";
            GIS_RS_LEGEND_WIZARD_GRID = "Grid Ramp Wizard";
            GIS_RS_LEGEND_WIZARD_VALLIMIT = "First %d values:";
            GIS_RS_LEGEND_WIZARD_RECLIMIT = "From %d records:";
            GIS_RS_LEGEND_WIZARD_VALUES = "%d values:";
            GIS_RS_LEGEND_WIZARD_FORMULA = "&Formula (select field and/or add SQL like formula)";
            GIS_RS_LEGEND_WIZARD_RDBUNIQUE = "&Unique values";
            GIS_RS_LEGEND_WIZARD_RDBCONTINOUS = "&Continuous values";
            GIS_RS_LEGEND_WIZARD_CHKFILTERED = "Filtered search";
            GIS_RS_LEGEND_WIZARD_RDBLIMITSCAN = "&Limited scan inside visible extent";
            GIS_RS_LEGEND_WIZARD_RDBFULLSCAN = "F&ull scan of the layer (slower!)";
            GIS_RS_LEGEND_WIZARD_LBLUNIQUE = "List of un&iques";
            GIS_RS_LEGEND_WIZARD_LBLMIN = "&Minimum value";
            GIS_RS_LEGEND_WIZARD_LBLMAX = "Ma&ximum value";
            GIS_RS_LEGEND_WIZARD_LBLSTEP = "&Level every";
            GIS_RS_LEGEND_WIZARD_LBLLEGSTEP = "&Legend every";
            GIS_RS_LEGEND_WIZARD_CHKAVG = "&Use middle value";
            GIS_RS_LEGEND_WIZARD_CHKLOG = "Use &logarithmic scale";
            GIS_RS_LEGEND_WIZARD_GRPSHAPE = __Global.GIS_INI_LAYERSQL_FEATURES;
            GIS_RS_LEGEND_WIZARD_GRPVALUE = "Render by";
            GIS_RS_LEGEND_WIZARD_RDBMARKER = "&Marker";
            GIS_RS_LEGEND_WIZARD_RDBLINE = "&Line";
            GIS_RS_LEGEND_WIZARD_RDBAREA = "&Area";
            GIS_RS_LEGEND_WIZARD_RBDSIZE = "&Size / Width";
            GIS_RS_LEGEND_WIZARD_RBDCOLOR = "&Color";
            GIS_RS_LEGEND_WIZARD_OUTLINEWIDTH = "Outline &width";
            GIS_RS_LEGEND_WIZARD_OUTLINECOLOR = "Outline colo&r";
            // Same text as GIS_RS_LEGEND_WIZARD_VALLIMIT except that it has no trailing colon, so
            // the two fields cannot be swapped without changing what is shown.
            GIS_RS_LEGEND_WIZARD_OVERLIMIT = "First %d values";
            GIS_RS_LEGEND_WIZARD_USEHSL = "&Use HSL";
            // Ramp and classification controls. Ramp choices cover making a new ramp, adding to
            // the existing one, or picking from a list; reverse, discrete and the two show options
            // change how the list is displayed.
            GIS_RS_LEGEND_WIZARD_RAMPS = "&Ramps";
            GIS_RS_LEGEND_WIZARD_RAMP_NEW = "&Create new ramp";
            GIS_RS_LEGEND_WIZARD_RAMP_ADD = "&Add new ramp to existing ramp";
            GIS_RS_LEGEND_WIZARD_RAMP_SELECT = "&Select ramp from list";
            GIS_RS_LEGEND_WIZARD_RAMP_REVERSE = "&Reverse";
            GIS_RS_LEGEND_WIZARD_RAMP_DISCRETE = "&Discrete";
            GIS_RS_LEGEND_WIZARD_RAMP_SHOWALL = "Show &all";
            GIS_RS_LEGEND_WIZARD_RAMP_SHOWNAMES = "Show names";
            GIS_RS_LEGEND_WIZARD_CLASSIFY_SIMPLE = "&Simple classification";
            GIS_RS_LEGEND_WIZARD_CLASSIFY_ADVANCED = "&Advanced classification";
            GIS_RS_LEGEND_WIZARD_CLASSIFY_METHOD = "&Method";
            GIS_RS_LEGEND_WIZARD_CLASSIFY_CLASSES = "&Classes";
            GIS_RS_LEGEND_WIZARD_CLASSIFY_INTERVAL = "&Interval";

            // "Other" appears here and also in GIS_RS_LEGEND_OTHER as two separate fields. "Test"
            // is the sample text for a default label.
            GIS_RS_LEGEND_TEXT_OTHER = "Other";
            GIS_RS_LEGEND_TEXT_DEFAULTLABEL = "Test";

            // The line break here is written as LF followed by CR ("\n\r"), so the question ends
            // up on its own line after a break of those two characters. The line-symbol hints
            // below use the same order.
            GIS_RS_LEGEND_UPDATE_STATS =
                "It seems that layer styling uses some statistics, that are not yet available." +
                "\n\r" +
                "Do you want to update statistics now?";

            // The %d takes the limit on unique values. With 1000 the prompt begins "The layer has
            // more than 1000 unique values".
            GIS_RS_LEGEND_TOO_MANY_UNIQUE =
                "The layer has more than %d unique values, the result could be incomplete. Continue?";

            // Eleven classification-method captions, one per field. Only the display text is set
            // here; the field suffixes are left as they are.
            GIS_RS_CLASSIFY_METHOD_DI = "Defined Interval";
            GIS_RS_CLASSIFY_METHOD_EI = "Equal Interval";
            GIS_RS_CLASSIFY_METHOD_GI = "Geometrical Interval";
            GIS_RS_CLASSIFY_METHOD_NB = "Natural Breaks";
            GIS_RS_CLASSIFY_METHOD_KM = "K-Means";
            GIS_RS_CLASSIFY_METHOD_KMS = "K-Means Spatial";
            GIS_RS_CLASSIFY_METHOD_QN = "Quantile";
            GIS_RS_CLASSIFY_METHOD_QR = "Quartile";
            GIS_RS_CLASSIFY_METHOD_SD = "Standard Deviation";
            GIS_RS_CLASSIFY_METHOD_SDC = "Standard Deviation with Central";
            GIS_RS_CLASSIFY_METHOD_UQ = "Unique";

            // Nine aggregation-method captions: three that start with "Binning - ", five with
            // "Clustering - ", and one shape-reduction entry. The prefix is part of each caption,
            // so methods of one kind sort together when listed by text.
            GIS_RS_AGGREGATION_METHOD_BIN_HEX_FLAT = "Binning - Flat-topped Hexagons";
            GIS_RS_AGGREGATION_METHOD_BIN_HEX_POINTY = "Binning - Pointy-topped Hexagons";
            GIS_RS_AGGREGATION_METHOD_BIN_SQUARE = "Binning - Squares";
            GIS_RS_AGGREGATION_METHOD_CLSTR_DBSCAN = "Clustering - DBSCAN";
            GIS_RS_AGGREGATION_METHOD_CLSTR_SQUARE_GRID = "Clustering - Square Grid";
            GIS_RS_AGGREGATION_METHOD_CLSTR_HEX_GRID_FLAT = "Clustering - Flat-topped Hexagonal Grid";
            GIS_RS_AGGREGATION_METHOD_CLSTR_HEX_GRID_POINTY = "Clustering - Pointy-topped Hexagonal Grid";
            GIS_RS_AGGREGATION_METHOD_CLSTR_MOVING_AVG = "Clustering - Moving Average";
            GIS_RS_AGGREGATION_METHOD_SHAPE_REDUCTION = "Shape Reduction";

            // Field-factor and custom-size dialogs. Both have their own "&Units" label field, so
            // changing one does not change the other.
            GIS_RS_FIELDFACTOR = "Use field values";
            GIS_RS_FIELDFACTOR_FIELD = "Field &Name:";
            GIS_RS_FIELDFACTOR_FACTOR = "&Factor:";
            GIS_RS_FIELDFACTOR_UNITS = "&Units";
            GIS_RS_FIELDFACTOR_FORMAT = "&Format";

            GIS_RS_CUSTOMSIZE = "Define custom values";
            GIS_RS_CUSTOMSIZE_VALUE = "&Value";
            GIS_RS_CUSTOMSIZE_UNITS = "&Units";

            // Attribute-grid menu items and field dialog labels. The three items ending in " ..."
            // differ from the copy item, which has no trailing dots.
            GIS_RS_ATTRIBUTES_MNUADD = "&Add field ...";
            GIS_RS_ATTRIBUTES_MNUMODIFY = "&Modify field ...";
            GIS_RS_ATTRIBUTES_MNUDELETE = "&Delete field ...";
            GIS_RS_ATTRIBUTES_MNUCOPYTOCLIPBOARD = "&Copy to clipboard";
            GIS_RS_ATTRIBUTES_DLG_LBLNAME = "&Name";
            GIS_RS_ATTRIBUTES_DLG_LBLTYPE = "&Type";

            // Five field-type names for the type chooser, in this order: string, number, float,
            // boolean, date.
            GIS_RS_ATTRIBUTES_DLG_CMBTYPE_STRING = "String";
            GIS_RS_ATTRIBUTES_DLG_CMBTYPE_NUMBER = "Number";
            GIS_RS_ATTRIBUTES_DLG_CMBTYPE_FLOAT = "Float";
            GIS_RS_ATTRIBUTES_DLG_CMBTYPE_BOOLEAN = "Boolean";
            GIS_RS_ATTRIBUTES_DLG_CMBTYPE_DATE = "Date";

            GIS_RS_ATTRIBUTES_DLG_LBLWIDTH = "&Width";
            GIS_RS_ATTRIBUTES_DLG_LBLDECIMAL = "&Decimal";
            GIS_RS_ATTRIBUTES_DLG_NEWFIELD = "New field";
            GIS_RS_ATTRIBUTES_DLG_ADD = "Add field";
            // The modify and delete titles quote the field name through %s. With "AREA", the
            // delete title reads "Delete field "AREA"".
            GIS_RS_ATTRIBUTES_DLG_MODIFY = "Modify field \"%s\"";
            GIS_RS_ATTRIBUTES_DLG_DELETE = "Delete field \"%s\"";

            // Aggregate captions. "COUNT" is a literal in upper case, and the UID caption is
            // copied from __Global.GIS_FIELD_UID.
            GIS_RS_ATTRIBUTES_DLG_COUNT = "COUNT";
            GIS_RS_ATTRIBUTES_DLG_UID = __Global.GIS_FIELD_UID;
            // The spaces inside the parentheses are part of each template. With field "AREA", sum
            // gives "sum( AREA )", and avg, min and max produce the same shape.
            GIS_RS_ATTRIBUTES_DLG_SUM = "sum( %s )";
            GIS_RS_ATTRIBUTES_DLG_AVG = "avg( %s )";
            GIS_RS_ATTRIBUTES_DLG_MIN = "min( %s )";
            GIS_RS_ATTRIBUTES_DLG_MAX = "max( %s )";

            // Validation messages for each field kind. Each quotes the field name through %s and,
            // unlike the GIS_RS_ERR_ texts, has no numeric code prefix.
            GIS_RS_ATTR_INVALID_FLOAT = "Float field \"%s\" has invalid value.";
            GIS_RS_ATTR_INVALID_NUMERIC = "Numeric field \"%s\" has invalid value.";
            GIS_RS_ATTR_INVALID_LOGICAL = "Logical field \"%s\" has invalid value.";
            GIS_RS_ATTR_INVALID_DATE = "Date field \"%s\" has invalid value.";
            GIS_RS_ATTR_INVALID_ALPHANUM = "Alphanumeric field \"%s\" has invalid value.";

            // Print preview captions. "Help" also appears in GIS_RS_BTN_HELP as a separate field.
            GIS_RS_PREVIEW_DLG = "Print Preview";
            GIS_RS_PREVIEW_PRINT = "Print";
            GIS_RS_PREVIEW_PRINTERSETUP = "Printer setup";
            GIS_RS_PREVIEW_NEXTPAGE = "Next Page";
            GIS_RS_PREVIEW_PREVPAGE = "Previous page";
            GIS_RS_PREVIEW_HELP = "Help";

            // Template designer captions. "New" is copied from
            // __Global.GIS_INI_LAYERSQL_VERSION_NEW instead of being written as a literal.
            GIS_RS_TPL_DESIGNER = "Print Template Designer";
            GIS_RS_TPL_DESIGNER_NEW = __Global.GIS_INI_LAYERSQL_VERSION_NEW;
            GIS_RS_TPL_DESIGNER_OPEN = "Open";
            GIS_RS_TPL_DESIGNER_SAVEAS = "Save As";
            GIS_RS_TPL_DESIGNER_PRINTERS = "Printers...";
            GIS_RS_TPL_DESIGNER_LANDSCAPE = "Landscape";
            GIS_RS_TPL_DESIGNER_WIREFRAME = "Wireframe";
            // Opening accepts two template extensions, while saving writes only *.ttktemplate. The
            // image filter adds an "Any|*.*" pair, so any file can be picked.
            GIS_RS_TPL_DESIGNER_FILTER_OPEN = "Print template|*.tpl;*.ttktemplate";
            GIS_RS_TPL_DESIGNER_FILTER_SAVE = "Print template|*.ttktemplate";
            GIS_RS_TPL_DESIGNER_FILTER_IMG = "All supported files|*.png;*.svg;*.bmp;*.jpg;*.jpeg|Any|*.*";

            // Structure panel commands for reordering and deleting items, plus the extent and
            // inspector captions. None of these take placeholders.
            GIS_RS_TPL_DESIGNER_STRUCTURE = "Structure";
            GIS_RS_TPL_DESIGNER_MOVEDOWN = "Move Down";
            GIS_RS_TPL_DESIGNER_MOVEUP = "Move Up";
            GIS_RS_TPL_DESIGNER_MOVEFRONT = "Bring to Front";
            GIS_RS_TPL_DESIGNER_MOVEBACK = "Send to Back";
            GIS_RS_TPL_DESIGNER_DELETE = "Delete";
            GIS_RS_TPL_DESIGNER_VIEWERWND = "Change Extent";
            GIS_RS_TPL_DESIGNER_OBJECTINSPECTOR = "Object Inspector";
            GIS_RS_TPL_DESIGNER_OBJECTINSPECTOR_SNAP = "Snap";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE = "Palette";
            // Tool palette item names. Legend is copied from __Global.GIS_INI_LEGEND; the rest are
            // literals.
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_MAP = "Map";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_LEGEND = __Global.GIS_INI_LEGEND;
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_SCALE = "Scale";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_NORTHARROW = "North arrow";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_BOX = "Box";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_FRAME = "Frame";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_TEXT = "Text";
            GIS_RS_TPL_DESIGNER_TOOLPALETTE_GRAPHIC = "Graphic";
            GIS_RS_TPL_DESIGNER_MODEL = "Model";
            GIS_RS_TPL_DESIGNER_PREVIEW = "Preview";
            GIS_RS_TPL_DESIGNER_NOTDEFINED = "not defined";

            // Property names in the object inspector. Several, such as user, top, bottom, colour,
            // graphics, font and dividers, are copied from other __Global members, so they keep
            // whatever text those members hold when this method runs.
            GIS_RS_TPL_DESIGNER_FIELD_NAME = "Name";
            GIS_RS_TPL_DESIGNER_FIELD_INDEX = "Objects";
            GIS_RS_TPL_DESIGNER_FIELD_NONE = "NONE";
            GIS_RS_TPL_DESIGNER_FIELD_USER = __Global.GIS_KEY_USER;
            GIS_RS_TPL_DESIGNER_FIELD_LEFT = "Left";
            GIS_RS_TPL_DESIGNER_FIELD_TOP = __Global.GIS_TPL_DESIGNER_FLD_TOP;
            GIS_RS_TPL_DESIGNER_FIELD_RIGHT = "Right";
            GIS_RS_TPL_DESIGNER_FIELD_BOTTOM = __Global.GIS_TPL_DESIGNER_FLD_BOTTOM;
            GIS_RS_TPL_DESIGNER_FIELD_COLOR = __Global.GIS_INI_STEM_COLOR;
            GIS_RS_TPL_DESIGNER_FIELD_FRAME = "Frame";
            GIS_RS_TPL_DESIGNER_FIELD_WIDTH = "Width";
            GIS_RS_TPL_DESIGNER_FIELD_PATH = "Path";
            GIS_RS_TPL_DESIGNER_FIELD_TEXT = "Text";
            GIS_RS_TPL_DESIGNER_FIELD_GRAPHICS = __Global.GIS_TPL_DESIGNER_FLD_GRAPHICS;
            GIS_RS_TPL_DESIGNER_FIELD_FONT = __Global.MIF_FONT;
            GIS_RS_TPL_DESIGNER_FIELD_SIZE = "Size";
            GIS_RS_TPL_DESIGNER_FIELD_STYLE = "Style";
            GIS_RS_TPL_DESIGNER_FIELD_ALIGN = "Align";
            GIS_RS_TPL_DESIGNER_FIELD_BACKGROUND = "Background";
            GIS_RS_TPL_DESIGNER_FIELD_XMIN = "XMin";
            GIS_RS_TPL_DESIGNER_FIELD_YMIN = "YMin";
            GIS_RS_TPL_DESIGNER_FIELD_XMAX = "XMax";
            GIS_RS_TPL_DESIGNER_FIELD_YMAX = "YMax";
            GIS_RS_TPL_DESIGNER_FIELD_COMPACTVIEW = "Compact";
            GIS_RS_TPL_DESIGNER_FIELD_DRAWICONSTYLE = "Icon Style";
            GIS_RS_TPL_DESIGNER_FIELD_REVERSEORDER = "Reverse Order";
            GIS_RS_TPL_DESIGNER_FIELD_DIVIDERS = __Global.GIS_TPL_DESIGNER_FLD_DIVIDERS;
            // Numbered pairs for divider and fill colours. The digits 1 and 2 belong to the shown
            // text.
            GIS_RS_TPL_DESIGNER_FIELD_DIVIDERCOLOR1 = "Divider 1";
            GIS_RS_TPL_DESIGNER_FIELD_DIVIDERCOLOR2 = "Divider 2";
            GIS_RS_TPL_DESIGNER_FIELD_COLOR1 = "Color 1";
            GIS_RS_TPL_DESIGNER_FIELD_COLOR2 = "Color 2";
            // Font style words for the designer, separate from the font dialog's fields with the
            // same words.
            GIS_RS_TPL_DESIGNER_FONT_BOLD = "Bold";
            GIS_RS_TPL_DESIGNER_FONT_ITALIC = "Italic";
            GIS_RS_TPL_DESIGNER_FONT_UNDERLINE = "Underline";
            GIS_RS_TPL_DESIGNER_FONT_STRIKEOUT = "Strikeout";
            GIS_RS_TPL_DESIGNER_FIELD_YES = "Yes";
            GIS_RS_TPL_DESIGNER_FIELD_NO = "No";
            // Position editor. The caption is copied from __Global.LOCAL_XML_POSITION, and the
            // eight anchors cover left, right, top and bottom, each against margin or border.
            GIS_RS_TPL_DESIGNER_POSITION = __Global.LOCAL_XML_POSITION;
            GIS_RS_TPL_DESIGNER_POSITION_VALUE = "&Value";
            GIS_RS_TPL_DESIGNER_POSITION_UNIT = "&Unit";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR = "&Anchor";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_LM = "left margin";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_RM = "right margin";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_LB = "left border";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_RB = "right border";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_TM = "top margin";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_BM = "bottom margin";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_TB = "top border";
            GIS_RS_TPL_DESIGNER_POSITION_ANCHOR_BB = "bottom border";
            GIS_RS_TPL_DESIGNER_FONTSTYLE = "Font Style";
            // Close prompt. The ampersand in "Don&'t Save" sits just before the apostrophe and
            // marks it, and the Save button text is copied from __Global.GIS_PIPELINE_PARAM_SAVE.
            GIS_RS_TPL_DESIGNER_CLOSE_SAVEQUERY = "Save changes?";
            GIS_RS_TPL_DESIGNER_CLOSE_DONTSAVE = "Don&'t Save";
            GIS_RS_TPL_DESIGNER_CLOSE_SAVE = __Global.GIS_PIPELINE_PARAM_SAVE;

            // GPS readout labels. Time is copied from __Global.TAB_TIME, and "undefined" is lower
            // case for a missing reading.
            GIS_RS_GPS_TIME = __Global.TAB_TIME;
            GIS_RS_GPS_LONGITUDE = "Longitude";
            GIS_RS_GPS_LATITUDE = "Latitude";
            GIS_RS_GPS_PRECISION = "Precision";
            GIS_RS_GPS_ALTITUDE = "Altitude";
            GIS_RS_GPS_SPEED = "Speed";
            GIS_RS_GPS_COURSE = "Course";
            GIS_RS_GPS_SATELLITES = "Satellites";
            GIS_RS_GPS_UNDEFINED = "undefined";

            // Coordinate system dialog. The _MOBILE variants are shorter forms of the labels just
            // above them, and the unknown-system entry copies __Global.SDO_ERROR_MSG_UNKNOWN.
            GIS_RS_CS_HELPER_MORE = "Type fragment of the name to narrow the search";
            GIS_RS_CS_DLG = "Coordinate System";
            GIS_RS_CS_GEOGCS = "Geographic system:";
            GIS_RS_CS_PROJCS = "Projected system:";
            GIS_RS_CS_UNKNOWN = "Turn off (unknown system)";
            GIS_RS_CS_GEOGCS_MOBILE = "Geographic";
            GIS_RS_CS_PROJCS_MOBILE = "Projected";
            GIS_RS_CS_UNKNOWN_MOBILE = __Global.SDO_ERROR_MSG_UNKNOWN;
            GIS_RS_CS_ASWKT_MOBILE = "As WKT";
            // Coordinate system setup labels, one per editable setting. The projection and zone
            // captions are copied from __Global.MIF_PROJECTION and __Global.GIS_XML_ZONE_TAG.
            GIS_RS_CSSETUP_DLG = "Coordinate System Setup";
            GIS_RS_CSSETUP_GEOGCS = "Geographic System";
            GIS_RS_CSSETUP_PROJCS = "Projected System";
            GIS_RS_CSSETUP_PROJCS_WKT = "WKT";
            GIS_RS_CSSETUP_DATUM = "Datum";
            GIS_RS_CSSETUP_PRIME_MERIDIAN = "Prime Meridian";
            GIS_RS_CSSETUP_PROJECTION = __Global.MIF_PROJECTION;
            GIS_RS_CSSETUP_UNIT = "Unit";
            GIS_RS_CSSETUP_CENTRAL_MERIDIAN = "Central Meridian";
            GIS_RS_CSSETUP_LATITUDE_OF_ORIGIN = "Latitude Of Origin";
            GIS_RS_CSSETUP_FALSE_EASTING = "False Easting";
            GIS_RS_CSSETUP_FALSE_NORTHING = "False Northing";
            GIS_RS_CSSETUP_STANDARD_PARELLEL_1 = "Standard Parallel 1";
            GIS_RS_CSSETUP_STANDARD_PARALLEL_2 = "Standard Parallel 2";
            GIS_RS_CSSETUP_PSEUDO_STANDARD_PARALLEL_1 = "Pseudo Standard Parallel 1";
            GIS_RS_CSSETUP_ZONE = __Global.GIS_XML_ZONE_TAG;
            GIS_RS_CSSETUP_SCALE_FACTOR = "Scale Factor";
            GIS_RS_CSSETUP_LONGITUDE_OF_CENTER = "Longitude Of Center";
            GIS_RS_CSSETUP_LATITUDE_OF_CENTER = "Latitude Of Center";
            GIS_RS_CSSETUP_AZIMUTH = "Azimuth";
            GIS_RS_CSSETUP_LONGITUDE_OF_POINT_1 = "Longitude Of Point 1";
            GIS_RS_CSSETUP_LATITUDE_OF_POINT_1 = "Latitude of Point 1";
            GIS_RS_CSSETUP_LONGITUDE_OF_POINT_2 = "Longitude Of Point 2";
            GIS_RS_CSSETUP_LATITUDE_OF_POINT_2 = "Latitude Of Point 2";
            GIS_RS_CSSETUP_X_SCALE = "X Scale";
            GIS_RS_CSSETUP_Y_SCALE = "Y Scale";
            GIS_RS_CSSETUP_XY_PLANE_ROTATION = "XY Plane Rotation";
            GIS_RS_CSSETUP_CENTRAL_PARALLEL = "Central Parallel";
            GIS_RS_CSSETUP_IMPORT = "Import...";
            GIS_RS_CSSETUP_EXPORT = "Export...";
            // One filter pair that accepts only *.prj files for WKT import and export.
            GIS_RS_CSSETUP_WKT_FILTER = "WKT Projection file|*.prj";
            GIS_RS_CSSETUP_PRETTY_WKT = "Pretty WKT";

            // 3D view settings labels. The rotation caption is copied from
            // __Global.LOCAL_XML_ROTATION.
            GIS_RS_3D_REFERENCE_POINT = "Reference point";
            GIS_RS_3D_LIGHTS = "Lights";
            GIS_RS_3D_SHADOW_INTESITY = "Shadows";
            GIS_RS_3D_BASEPLANE = "Base plane";
            GIS_RS_3D_WIREFRAME = "Wireframe";
            GIS_RS_3D_EDGES = "Edges";
            GIS_RS_3D_SCALE_Z = "Scale Z (%)";
            GIS_RS_3D_SCALE_M = "Scale M (%)";
            GIS_RS_3D_FLOOD = "Flood";
            GIS_RS_3D_WALL = "Wall";
            GIS_RS_3D_ROTATION = __Global.LOCAL_XML_ROTATION;
            GIS_RS_3D_XYZ_POSITION = "XYZ Position";
            GIS_RS_3D_CAMERA_ANGLE = "Camera angle";
            GIS_RS_3D_SUN_POSITION = "Sun Position";
            GIS_RS_3D_COORDINATE_VERTICAL = "Vertical";
            GIS_RS_3D_COORDINATE_HORIZONTAL = "Horizontal";
            GIS_RS_3D_COORDINATE_DISTANCE = "Distance";
            GIS_RS_3D_COORDINATE_TILT = "Tilt";
            // Each new string(c, 1) call builds a one-letter string, here "X", then "Y" and "Z"
            // below, the same as writing the letter as a literal.
            GIS_RS_3D_COORDINATE_X = new string( 'X', 1 );
            GIS_RS_3D_COORDINATE_Y = new string( 'Y', 1 );
            GIS_RS_3D_COORDINATE_Z = new string( 'Z', 1 );
            // Reference-height choices for 3D: base, zero, lowest, highest, on DEM, and fly on
            // DEM. All are lower case so they read as options.
            GIS_RS_3D_REFERENCE_BASE = "base";
            GIS_RS_3D_REFERENCE_ZERO = "zero";
            GIS_RS_3D_REFERENCE_LOWEST = "lowest";
            GIS_RS_3D_REFERENCE_HIGHEST = "highest";
            GIS_RS_3D_REFERENCE_ON_DEM = "on DEM";
            GIS_RS_3D_REFERENCE_FLY_ON_DEM = "fly on DEM";
            // Wall choices for 3D: off, colour or texture. The colour word is copied from
            // __Global.KML_COLOR.
            GIS_RS_3D_WALLS_OFF = "off";
            GIS_RS_3D_WALLS_COLOR = __Global.KML_COLOR;
            GIS_RS_3D_WALLS_TEXTURE = "texture";

            // Line symbol editor captions. The file label is copied from __Global.TAB_FILE.
            GIS_RS_LS_FRM_CAPTION = "Line Symbol Editor";
            GIS_RS_LS_LBL_FILE = __Global.TAB_FILE;
            GIS_RS_LS_LBL_COMMANDS = "Commands";
            GIS_RS_LS_LBL_UNITSYMBOLS = "Symbol units";
            GIS_RS_LS_BTN_OPEN = "Open...";
            GIS_RS_LS_BTN_SAVE_AS = "Save As...";
            GIS_RS_LS_LBL_PREVIEW = "Preview";
            GIS_RS_LS_LBL_WIZARD = "Wizard";
            GIS_RS_LS_LBL_WIZARD_APPLY = "Apply";
            GIS_RS_LS_LBL_CODE = "Code";
            // The unrecognised sequence goes inside single quotes through %s, and "Click here to
            // mark." is part of the message text.
            GIS_RS_LS_ERR_GENERIC =
            "Error: Unrecognized character sequence: '%s'. Click here to mark.";

            // Every command hint below follows the same three parts, each ended by LF then CR:
            // what the command does, a "Parameters :" line and an "Example :" line. In GOTO(10%)
            // the percent sign is part of the example, in the % unit listed in
            // GIS_RS_LS_UNITS_HINT.
            GIS_RS_LS_CMD_GOTO_HINT =
                "Move drawing position along the shape to an arbitrary position.\n\r" +
                "Parameters : position\n\r" +
                "Example : GOTO(10%)";
            GIS_RS_LS_CMD_MOVE_HINT =
                "Move drawing along line by delta.\n\r" +
                "Parameters : dx,dy\n\r" +
                "Example : MOVE(10,-10)";
            // The FOR hint says a negative distance is counted from the end of the line, and that
            // with no argument it repeats over 100% of the line.
            GIS_RS_LS_CMD_FOR_HINT =
                "Start of the loop. Parameters for the distance the loop will be repeated.\n\r" +
                "A negative value means calculation starting from the end of the line.\n\r" +
                "Parameters : distance (default is 100%) \n\r" +
                "Example : FOR(50%)";
            // END takes no parameters, so its hint has only the description and the example, with
            // no "Parameters :" part.
            GIS_RS_LS_CMD_END_HINT =
                "End of the loop.\n\r" +
                "Example : END()";
            // DRAW takes coordinate pairs. The example DRAW(5,5,5,-5) gives two points, (5,5) and
            // (5,-5).
            GIS_RS_LS_CMD_DRAW_HINT =
                "Draw a vector segment.\n\r" +
                "Parameters : x1,y1,x2,y2,..,xn,yn\n\r" +
                "Example : DRAW(5,5,5,-5)";
            GIS_RS_LS_CMD_LINE_HINT =
                "Draw parallel line on current drawing position offset.\n\r" +
                "Parameters : distance \n\r" +
                "Example : LINE(100%)";
            GIS_RS_LS_CMD_OUTLINE_HINT =
                "Draw a line symbol with the rotation point at the place of the current drawing position.\n\r" +
                "Parameters : x1,y1,x2,y2,..,xn,yn \n\r" +
                "Example : OUTLINE(5,5,-10,0,0,-10,10,0,0,-10)";
            // The FILL example separates its pairs with spaces, while OUTLINE above uses commas
            // throughout. Both describe the same x1,y1,...,xn,yn parameter list.
            GIS_RS_LS_CMD_FILL_HINT =
                "Draw a filled symbol with the rotation point at the place of the current drawing position.\n\r" +
                "Parameters : x1,y1,x2,y2,..,xn,yn \n\r" +
                "Example : FILL(5,5 -10,0 0,-10 10,0 0,-10)";
            GIS_RS_LS_CMD_WIDTH_HINT =
                "Change line width.\n\r" +
                "Parameters : width\n\r" +
                "Example : WIDTH(10W)";
            // COLOR takes either three values for red, green and blue, or a single mode where 0
            // selects line/area colour and 1 selects outline colour. The example uses three 255
            // values.
            GIS_RS_LS_CMD_COLOR_HINT =
                "Change drawing color value or color mode.\n\r" +
                "Parameters : r, g, b or mode (0-line/area, 1-outline color)\n\r" +
                "Example : COLOR(255,255,255)";

            // One line per unit letter. By these definitions, a twip is 1/1440 inch and a default
            // X unit is 1/96 inch, so 1 X = 1440 / 96 = 15 twips.
            GIS_RS_LS_UNITS_HINT =
                "X - default; device independent pixel - 1 pixel in 96 DPI\n\r" +
                "P - screen pixel\n\r" +
                "T - twip (1/1440 of inch)\n\r" +
                "W - 1/10 of line width\n\r" +
                "S - scaled device independent pixel\n\r" +
                "% - percentage of line length";

            // Pipeline parameter editor. The value column title is copied from
            // __Global.GIS_BAND_GRID, and the %s placeholders take the operation name or the
            // parameter name.
            GIS_RS_PLNPRMEDT_NAME_COL_TITLE = "Parameter";
            GIS_RS_PLNPRMEDT_REQUIRED_COL_TITLE = "Required";
            GIS_RS_PLNPRMEDT_VALUE_COL_TITLE = __Global.GIS_BAND_GRID;
            GIS_RS_PLNPRMEDT_FORM_CAPTION = "Pipeline operation: %s";
            GIS_RS_PLNPRMEDT_NO_OPERATION = "The operation has not been defined.";
            GIS_RS_PLNPRMEDT_NO_PARAMS = "The operation %s has no parameters.";
            GIS_RS_PLNPRMEDT_REQUIRED_PARAM = "The parameter %s is required.";
            GIS_RS_PLNPRMEDT_REQUIRED_YES = "yes";

            // Colour-control labels. RGB and HSL are copied from __Global colour-space members,
            // while HSV, CMYK and HCL are literals.
            GIS_RS_COLOR_CONTROL_RGB = __Global.GIS_COLORSPACE_RGB;
            GIS_RS_COLOR_CONTROL_HSL = __Global.GIS_COLORSPACE_HSL;
            GIS_RS_COLOR_CONTROL_HSV = "HSV";
            GIS_RS_COLOR_CONTROL_CMYK = "CMYK";
            GIS_RS_COLOR_CONTROL_HCL = "HCL";
            GIS_RS_COLOR_CONTROL_ALPHA = "Alpha";
            GIS_RS_COLOR_CONTROL_TYPE = __Global.TAB_TYPE;
            // Palette group names. The three sequential groups differ only in the Single, Double
            // or Triple Hue wording.
            GIS_RS_COLOR_CONTROL_PALETTE_QUALITATIVE = "Qualitative colors";
            GIS_RS_COLOR_CONTROL_PALETTE_DIVERGING = "Diverging colors";
            GIS_RS_COLOR_CONTROL_PALETTE_COLORBLIND = "Color-blind friendly";
            GIS_RS_COLOR_CONTROL_PALETTE_STANDARD = "Standard colors";
            GIS_RS_COLOR_CONTROL_PALETTE_SEQUENTIAL_1 = "Sequential (Single Hue) colors";
            GIS_RS_COLOR_CONTROL_PALETTE_SEQUENTIAL_2 = "Sequential (Double Hue) colors";
            GIS_RS_COLOR_CONTROL_PALETTE_SEQUENTIAL_3 = "Sequential (Triple Hue) colors";
            // The value label copies __Global.GIS_BAND_GRID, the same source as the pipeline
            // editor's value column above. The names of the individual colour channels follow.
            GIS_RS_COLOR_CONTROL_VALUE = __Global.GIS_BAND_GRID;
            GIS_RS_COLOR_CONTROL_RED = "Red";
            GIS_RS_COLOR_CONTROL_GREEN = "Green";
            GIS_RS_COLOR_CONTROL_BLUE = "Blue";
            GIS_RS_COLOR_CONTROL_HUE = "Hue";
            GIS_RS_COLOR_CONTROL_SAT = "Saturation";
            GIS_RS_COLOR_CONTROL_LUM = "Luminescence";
            GIS_RS_COLOR_CONTROL_LIGHTNESS = "Lightness";
            GIS_RS_COLOR_CONTROL_CYAN = "Cyan";
            GIS_RS_COLOR_CONTROL_MAGENTA = "Magenta";
            GIS_RS_COLOR_CONTROL_YELLOW = "Yellow";
            GIS_RS_COLOR_CONTROL_KEY = "Key";
            GIS_RS_COLOR_CONTROL_CHROMA = "Chroma";
            GIS_RS_COLOR_CONTROL_HEX = "Hex";
            GIS_RS_COLOR_CONTROL_COLOR = __Global.GIS_INI_STEM_COLOR;
            GIS_RS_COLOR_CONTROL_PREVIEW = "Preview";
            GIS_RS_COLOR_CONTROL_CURRENT = "Current";

            // Trailing asterisks on some of these captions are part of the stored text, so
            // removing one changes what is displayed.
            GIS_RS_CONTROL_VARIOUS_CBH_BOLD = "Bold*";
            GIS_RS_CONTROL_VARIOUS_CBH_ITALIC = "Italics*";
            GIS_RS_CONTROL_VARIOUS_CBH_UNDERLINE = "Underline";
            GIS_RS_CONTROL_VARIOUS_CBH_FONT = "Font*";
            GIS_RS_CONTROL_VARIOUS_CBH_NEW_LINE = "New Line";
            GIS_RS_CONTROL_VARIOUS_CBH_HORIZONTAL_LINE = "Horizontal line*";

            // Statistics prompt title and the fast scan option.
            GIS_RS_STATISTICS_DLG_FORM_NAME = "Statistics calculation required";
            GIS_RS_STATISTICS_DLG_FAST_SCAN = "Fast scan";

            // Busy-state captions. Those acting on a file or layer quote its name through %s, so
            // with "roads" the open message reads "Opening "roads"".
            GIS_RS_BUSY_DEFAULT = "Busy";
            GIS_RS_BUSY_PAINT = "Painting";
            GIS_RS_BUSY_READ = "Reading \"%s\"";
            GIS_RS_BUSY_OPEN = "Opening \"%s\"";
            GIS_RS_BUSY_SAVE = "Saving \"%s\"";
            GIS_RS_BUSY_RTREE = "Building RTree \"%s\"";
            GIS_RS_BUSY_EXPORT = "Exporting \"%s\"";

            // Data loading and routing progress captions. Geocoding is copied from
            // __Global.GIS_COMMONFILES_GEOCODING.
            GIS_RS_BUSY_DATA_LOAD = "Loading data";
            GIS_RS_BUSY_GEOCODE = __Global.GIS_COMMONFILES_GEOCODING;
            GIS_RS_BUSY_ROUTE_BUILD = "Build routing";
            GIS_RS_BUSY_ROUTE_UPDATE = "Update routing";
            GIS_RS_BUSY_ROUTE_FIND = "Finding route";

            GIS_RS_BUSY_EDIT = "Editing";

            // General calculation and interpolation progress captions. Each interpolation caption
            // names its method and ends with "...".
            GIS_RS_BUSY_CALCULATE = "Calculating";
            GIS_RS_BUSY_PROCESSING_CELLS = "Processing cells";
            GIS_RS_BUSY_RECLASSIFY = "Reclassifying raster data";
            GIS_RS_BUSY_INTERPOLATION_KRIGING = "Executing Kriging...";
            GIS_RS_BUSY_INTERPOLATION_IDW = "Executing IDW...";
            GIS_RS_BUSY_INTERPOLATION_HEATMAP = "Executing Gaussian Heatmap...";
            GIS_RS_BUSY_INTERPOLATION_SPLINES = "Executing Splines...";
            GIS_RS_BUSY_INTERPOLATION_TINTOGRID = "Executing Tin To Grid...";
            GIS_RS_BUSY_INTERPOLATION_PCTOGRID = "Executing PointCloud To Grid...";

            // Contour, Fourier, hillshade, algebra, slope, vectorisation and tiling progress
            // captions, all fixed texts except the tile counter below.
            GIS_RS_BUSY_CONTOUR_GENERATE = "Generating contours...";
            GIS_RS_BUSY_CONTOUR_POLYLINES = "Generating polylines...";
            GIS_RS_BUSY_CONTOUR_EXPANDGRID = "Expanding grid...";
            GIS_RS_BUSY_CONTOUR_ARCTOPOLYG = "Converting arcs to polygons...";
            GIS_RS_BUSY_CONTOUR_ERASEPOLYG = "Erasing polygons...";
            GIS_RS_BUSY_FOURIER_DFT = "Executing DFT...";
            GIS_RS_BUSY_FOURIER_IDFT = "Executing Inverse DFT...";
            GIS_RS_BUSY_FOURIER_FFT = "Executing FFT...";
            GIS_RS_BUSY_FOURIER_IFFT = "Executing IFFT...";
            GIS_RS_BUSY_HILLSHADE_GENERATE = "Executing Hillshade...";
            GIS_RS_BUSY_ALGEBRA = "Executing Raster Algebra...";
            GIS_RS_BUSY_SLOPE = "Executing Slope...";
            GIS_RS_BUSY_VECTORIZATION_GRIDTOPOINT = "Executing Grid To Point...";
            GIS_RS_BUSY_VECTORIZATION_GRIDTOPOLYGON = "Executing Grid To Polygon...";
            GIS_RS_BUSY_TILING = "Executing Tiles...";
            // Two %d placeholders in order, the current tile and then the total. With 3 and 10 the
            // text reads "Tile 3 of 10...".
            GIS_RS_BUSY_TILING_TILEIOFN = "Tile %d of %d...";
            // This caption ends with a space after the three dots, so it is one character longer
            // than the same text without it.
            GIS_RS_BUSY_TOPOLOGY_UNION = "Executing Union... ";
            GIS_RS_BUSY_VIEWSHED = "Executing Viewshed...";
            GIS_RS_BUSY_VIEWSHED_TRACERAY = "Tracing rays...";
            GIS_RS_BUSY_VIEWSHED_FRESNEL = "Executing Fresnel Zone...";

            // Statistics progress captions, with counting occurrences listed as a separate step.
            GIS_RS_BUSY_STATISTICS_COMPLETE = "Completing statistics...";
            GIS_RS_BUSY_STATISTICS_COLLECT = "Collecting statistics...";
            GIS_RS_BUSY_STATISTICS_CALCULATE = "Calculating statistics...";
            GIS_RS_BUSY_STATISTICS_OCCURRENCES = "Counting occurrences...";
            // Hydrology progress captions. Some end in "..." and some, such as the upstream trace
            // and the basin steps, have no dots; the text is stored exactly as written.
            GIS_RS_BUSY_HYDROLOGY_DOWNSTREAM = "Tracing downstream...";
            GIS_RS_BUSY_HYDROLOGY_UPSTREAM = "Tracing upstream";
            GIS_RS_BUSY_HYDROLOGY_SINK = "Executing Sink...";
            GIS_RS_BUSY_HYDROLOGY_DIRECTIONS = "Executing Flow Direction...";
            GIS_RS_BUSY_HYDROLOGY_ACCUMULATION = "Executing Flow Accumulation...";
            GIS_RS_BUSY_HYDROLOGY_ACC_NIDP = "Creating NIDP Matrix...";
            GIS_RS_BUSY_HYDROLOGY_FILL = "Executing Fill Sinks...";
            // The two stages and two sections here describe steps inside the fill-sinks operation
            // started by the caption just above.
            GIS_RS_BUSY_HYDROLOGY_FILL_STAGE1 = "Initializing the surface...";
            GIS_RS_BUSY_HYDROLOGY_FILL_STAGE2 = "Draining the excess water...";
            GIS_RS_BUSY_HYDROLOGY_FILL_SECTION1 = "Draining border cells...";
            GIS_RS_BUSY_HYDROLOGY_FILL_SECTION2 = "Iteratively DEM scanning...";
            // Resolve-flats progress captions. The steps listed under it cover edge search,
            // labelling, the two gradients, elevation change and flow directions.
            GIS_RS_BUSY_HYDROLOGY_FLAT = "Executing Resolve Flats...";
            GIS_RS_BUSY_HYDROLOGY_FLAT_EDGES = "Searching for low and heigh edges...";
            GIS_RS_BUSY_HYDROLOGY_FLAT_LABELS = "Labelling flats...";
            GIS_RS_BUSY_HYDROLOGY_FLAT_HIGHER = "Building a gradient away from higher terain...";
            GIS_RS_BUSY_HYDROLOGY_FLAT_LOWER = "Building a gradient towards lower terrain...";
            GIS_RS_BUSY_HYDROLOGY_FLAT_ALTER = "Altering the elevation...";
            GIS_RS_BUSY_HYDROLOGY_FLAT_FLOW = "Determining flow directions across flats...";
            // Basin and stream captions. Delineating and labelling basins, like outlet search, end
            // without dots.
            GIS_RS_BUSY_HYDROLOGY_BASIN = "Executing Basins...";
            GIS_RS_BUSY_HYDROLOGY_BASIN_OUTLETS = "Searching outlets";
            GIS_RS_BUSY_HYDROLOGY_BASIN_DELINEATE = "Delineating basins";
            GIS_RS_BUSY_HYDROLOGY_BASIN_LABEL = "Labeling basins";
            GIS_RS_BUSY_HYDROLOGY_STREAMTOVEC = "Executing StreamsToPolyline";
            GIS_RS_BUSY_HYDROLOGY_STREAM_ORDER = "Executing StreamOrder";

            // Prompts for the drawing editor, each asking for one input: a point, a corner, a
            // radius, an angle, a chord length or a distance.
            GIS_RS_EDITOR_SPECIFY_FIRST_POINT = "Specify the first point";
            GIS_RS_EDITOR_SPECIFY_SECOND_POINT = "Specify the second point";
            GIS_RS_EDITOR_SPECIFY_THIRD_POINT = "Specify the third point";
            GIS_RS_EDITOR_SPECIFY_NEXT_POINT = "Specify next point";
            GIS_RS_EDITOR_SPECIFY_LAST_POINT = "Specify the last point";
            GIS_RS_EDITOR_SPECIFY_CENTER_POINT = "Specify the center point";
            GIS_RS_EDITOR_SPECIFY_FIRST_CORNER = "Specify the first corner";
            GIS_RS_EDITOR_SPECIFY_NEXT_CORNER = "Specify next corner";
            GIS_RS_EDITOR_SPECIFY_RADIUS = "Specify the radius";
            GIS_RS_EDITOR_SPECIFY_ANGLE = "Specify the angle";
            GIS_RS_EDITOR_SPECIFY_CHORD = "Specify the chord length";
            GIS_RS_EDITOR_SPECIFY_DISTANCE_POINT = "Specify the distance to the next point";

            // Area names in a single table. Each field name ends in a number and the value is the
            // matching human-readable area text. The number suffixes rise with gaps, for example
            // 1027 is followed by 1030.
            GIS_RS_EPSG_1024 = "Afghanistan";
            GIS_RS_EPSG_1025 = "Albania";
            GIS_RS_EPSG_1026 = "Algeria";
            GIS_RS_EPSG_1027 = "American Samoa";
            GIS_RS_EPSG_1030 = "Anguilla";
            GIS_RS_EPSG_1031 = "Antarctica";
            GIS_RS_EPSG_1033 = "Argentina";
            GIS_RS_EPSG_1036 = "Australia";
            GIS_RS_EPSG_1037 = "Austria";
            GIS_RS_EPSG_1038 = "Azerbaijan";
            GIS_RS_EPSG_1040 = "Bahrain";
            GIS_RS_EPSG_1041 = "Bangladesh";
            GIS_RS_EPSG_1044 = "Belgium";
            GIS_RS_EPSG_1047 = "Bermuda";
            GIS_RS_EPSG_1049 = "Bolivia";
            GIS_RS_EPSG_1051 = "Botswana";
            GIS_RS_EPSG_1053 = "Brazil";
            GIS_RS_EPSG_1057 = "Burkina Faso";
            GIS_RS_EPSG_1058 = "Burundi";
            GIS_RS_EPSG_1060 = "Cameroon";
            GIS_RS_EPSG_1061 = "Canada";
            GIS_RS_EPSG_1063 = "Cayman Islands";
            GIS_RS_EPSG_1066 = "Chile";
            GIS_RS_EPSG_1067 = "China";
            GIS_RS_EPSG_1069 = "Cocos (Keeling) Islands";
            GIS_RS_EPSG_1070 = "Colombia";
            GIS_RS_EPSG_1072 = "Congo";
            GIS_RS_EPSG_1076 = "Croatia";
            GIS_RS_EPSG_1077 = "Cuba";
            GIS_RS_EPSG_1078 = "Cyprus";
            GIS_RS_EPSG_1079 = "Czech Republic";
            GIS_RS_EPSG_1080 = "Denmark";
            GIS_RS_EPSG_1081 = "Djibouti";
            GIS_RS_EPSG_1082 = "Dominica";
            GIS_RS_EPSG_1085 = "Ecuador";
            GIS_RS_EPSG_1086 = "Egypt";
            GIS_RS_EPSG_1089 = "Eritrea";
            GIS_RS_EPSG_1090 = "Estonia";
            GIS_RS_EPSG_1091 = "Ethiopia";
            GIS_RS_EPSG_1094 = "Fiji";
            GIS_RS_EPSG_1095 = "Finland";
            GIS_RS_EPSG_1096 = "France";
            GIS_RS_EPSG_1100 = "Gabon";
            GIS_RS_EPSG_1104 = "Ghana";
            GIS_RS_EPSG_1105 = "Gibraltar";
            GIS_RS_EPSG_1106 = "Greece";
            GIS_RS_EPSG_1107 = "Greenland";
            GIS_RS_EPSG_1108 = "Grenada";
            GIS_RS_EPSG_1110 = "Guam";
            GIS_RS_EPSG_1112 = "Guinea";
            GIS_RS_EPSG_1113 = "Guinea-Bissau";
            GIS_RS_EPSG_1114 = "Guyana";
            GIS_RS_EPSG_1118 = "China - Hong Kong";
            GIS_RS_EPSG_1119 = "Hungary";
            GIS_RS_EPSG_1120 = "Iceland";
            GIS_RS_EPSG_1122 = "Indonesia";
            GIS_RS_EPSG_1123 = "Iran, Islamic Republic of";
            GIS_RS_EPSG_1128 = "Jamaica";
            GIS_RS_EPSG_1129 = "Japan";
            GIS_RS_EPSG_1131 = "Kazakhstan";
            GIS_RS_EPSG_1132 = "Kenya";
            GIS_RS_EPSG_1135 = "Korea, Republic of (South Korea)";
            GIS_RS_EPSG_1136 = "Kuwait";
            GIS_RS_EPSG_1139 = "Latvia";
            GIS_RS_EPSG_1141 = "Lesotho";
            GIS_RS_EPSG_1142 = "Liberia";
            GIS_RS_EPSG_1145 = "Lithuania";
            GIS_RS_EPSG_1146 = "Luxembourg";
            GIS_RS_EPSG_1149 = "Madagascar";
            GIS_RS_EPSG_1150 = "Malawi";
            GIS_RS_EPSG_1152 = "Maldives";
            GIS_RS_EPSG_1153 = "Mali";
            GIS_RS_EPSG_1154 = "Malta";
            GIS_RS_EPSG_1160 = "Mexico";
            GIS_RS_EPSG_1165 = "Montserrat";
            GIS_RS_EPSG_1166 = "Morocco";
            GIS_RS_EPSG_1167 = "Mozambique";
            GIS_RS_EPSG_1169 = "Namibia";
            GIS_RS_EPSG_1172 = "Netherlands";
            GIS_RS_EPSG_1175 = "New Zealand";
            GIS_RS_EPSG_1178 = "Nigeria";
            GIS_RS_EPSG_1183 = "Oman";
            GIS_RS_EPSG_1184 = "Pakistan";
            GIS_RS_EPSG_1188 = "Paraguay";
            GIS_RS_EPSG_1189 = "Peru";
            GIS_RS_EPSG_1191 = "Pitcairn";
            GIS_RS_EPSG_1192 = "Poland";
            GIS_RS_EPSG_1193 = "Portugal";
            GIS_RS_EPSG_1195 = "Qatar";
            GIS_RS_EPSG_1197 = "Romania";
            GIS_RS_EPSG_1198 = "Russian Federation";
            GIS_RS_EPSG_1200 = "Saint Kitts and Nevis";
            GIS_RS_EPSG_1201 = "Saint Lucia";
            GIS_RS_EPSG_1202 = "Saint Vincent and the Grenadines";
            GIS_RS_EPSG_1206 = "Saudi Arabia";
            GIS_RS_EPSG_1207 = "Senegal";
            GIS_RS_EPSG_1209 = "Sierra Leone";
            GIS_RS_EPSG_1210 = "Singapore";
            GIS_RS_EPSG_1211 = "Slovakia (Slovak Republic)";
            GIS_RS_EPSG_1212 = "Slovenia";
            GIS_RS_EPSG_1214 = "Somalia";
            GIS_RS_EPSG_1215 = "South Africa";
            GIS_RS_EPSG_1218 = "Sri Lanka";
            GIS_RS_EPSG_1219 = "Saint Helena";
            GIS_RS_EPSG_1221 = "Sudan";
            GIS_RS_EPSG_1222 = "Suriname";
            GIS_RS_EPSG_1224 = "Swaziland";
            GIS_RS_EPSG_1225 = "Sweden";
            GIS_RS_EPSG_1226 = "Israel";
            GIS_RS_EPSG_1227 = "Syrian Arab Republic";
            GIS_RS_EPSG_1228 = "Taiwan, Province of China";
            GIS_RS_EPSG_1230 = "Tanzania, United Republic of";
            GIS_RS_EPSG_1231 = "Thailand";
            GIS_RS_EPSG_1235 = "Trinidad and Tobago";
            GIS_RS_EPSG_1236 = "Tunisia";
            GIS_RS_EPSG_1237 = "Turkey";
            GIS_RS_EPSG_1243 = "United Arab Emirates (UAE)";
            GIS_RS_EPSG_1247 = "Uruguay";
            GIS_RS_EPSG_1251 = "Venezuela";
            GIS_RS_EPSG_1252 = "Vietnam";
            GIS_RS_EPSG_1257 = "Yemen";
            GIS_RS_EPSG_1259 = "Congo, The Democratic Republic of the Congo (Zaire)";
            GIS_RS_EPSG_1260 = "Zambia";
            GIS_RS_EPSG_1261 = "Zimbabwe";
            GIS_RS_EPSG_1262 = "World";
            GIS_RS_EPSG_1264 = "UK - Great Britain onshore";
            GIS_RS_EPSG_1271 = "Africa - Ethiopia and Sudan";
            GIS_RS_EPSG_1273 = "Antigua";
            GIS_RS_EPSG_1275 = "Netherlands - onshore";
            GIS_RS_EPSG_1282 = "Australia - Tasmania";
            GIS_RS_EPSG_1286 = "Europe - Liechtenstein and Switzerland";
            GIS_RS_EPSG_1287 = "Indonesia - Banga & Belitung Islands";
            GIS_RS_EPSG_1301 = "Portugal - central Azores - Graciosa, Terceira, Sao Jorge, Pico, Faial";
            GIS_RS_EPSG_1305 = "Europe - Ireland (Republic and Ulster)";
            GIS_RS_EPSG_1309 = "Asia - Malaysia (west) and Singapore";
            GIS_RS_EPSG_1312 = "Venezuela - Lake Maracaibo";
            GIS_RS_EPSG_1314 = "Portugal - Madeira Islands";
            GIS_RS_EPSG_1316 = "Indonesia - Sulawesi SW";
            GIS_RS_EPSG_1317 = "Angola - Cabinda offshore";
            GIS_RS_EPSG_1322 = "Trinidad and Tobago - Tobago";
            GIS_RS_EPSG_1323 = "USA - conus";
            GIS_RS_EPSG_1325 = "North America - all Canada and USA subunits";
            GIS_RS_EPSG_1328 = "Indonesia - Kalimantan E - Mahakam delta";
            GIS_RS_EPSG_1331 = "USA - Alaska - St. George Island";
            GIS_RS_EPSG_1332 = "USA - Alaska - St. Lawrence Island";
            GIS_RS_EPSG_1333 = "USA - Alaska - St. Paul Island";
            GIS_RS_EPSG_1334 = "USA - Hawaii";
            GIS_RS_EPSG_1335 = "Caribbean - Puerto Rico and the Virgin Islands";
            GIS_RS_EPSG_1336 = "Canada - CSRS98";
            GIS_RS_EPSG_1338 = "Iran - Taheri refinery";
            GIS_RS_EPSG_1339 = "Trinidad and Tobago - Trinidad";
            GIS_RS_EPSG_1340 = "Yemen - South Yemen";
            GIS_RS_EPSG_1341 = "South America - all countries";
            GIS_RS_EPSG_1343 = "Germany - east Germany all states";
            GIS_RS_EPSG_1344 = "Portugal - western Azores - Flores, Corvo";
            GIS_RS_EPSG_1345 = "Portugal - eastern Azores - Sao Miguel, Santa Maria";
            GIS_RS_EPSG_1346 = "Qatar - onshore";
            GIS_RS_EPSG_1352 = "Norway - onshore";
            GIS_RS_EPSG_1355 = "Indonesia - Sumatra";
            GIS_RS_EPSG_1360 = "Indonesia - Kalimantan E";
            GIS_RS_EPSG_1362 = "Asia - Brunei and East Malaysia";
            // From here on some names contain the degree sign and minute marks. The source file
            // must keep an encoding that holds them, or these texts change.
            GIS_RS_EPSG_1365 = "Algeria - N of 32°N";
            GIS_RS_EPSG_1367 = "Canada - Ontario";
            GIS_RS_EPSG_1368 = "Canada - Quebec";
            GIS_RS_EPSG_1372 = "USA - Alabama";
            GIS_RS_EPSG_1373 = "USA - Arizona";
            GIS_RS_EPSG_1374 = "USA - Arkansas";
            GIS_RS_EPSG_1376 = "USA - Colorado";
            GIS_RS_EPSG_1379 = "USA - Florida";
            GIS_RS_EPSG_1380 = "USA - Georgia";
            GIS_RS_EPSG_1382 = "USA - Illinois";
            GIS_RS_EPSG_1383 = "USA - Brirotra";
            GIS_RS_EPSG_1384 = "USA - Iowa";
            GIS_RS_EPSG_1385 = "USA - Kansas";
            GIS_RS_EPSG_1386 = "USA - Kentucky";
            GIS_RS_EPSG_1387 = "USA - Louisiana";
            GIS_RS_EPSG_1388 = "USA - Maine";
            GIS_RS_EPSG_1391 = "USA - Renteno";
            GIS_RS_EPSG_1392 = "USA - Minnesota";
            GIS_RS_EPSG_1393 = "USA - Mississippi";
            GIS_RS_EPSG_1394 = "USA - Missouri";
            GIS_RS_EPSG_1396 = "USA - Nebraska";
            GIS_RS_EPSG_1397 = "USA - Nevada";
            GIS_RS_EPSG_1399 = "USA - New Jersey";
            GIS_RS_EPSG_1400 = "USA - New Mexico";
            GIS_RS_EPSG_1401 = "USA - New York";
            GIS_RS_EPSG_1403 = "USA - North Dakota";
            GIS_RS_EPSG_1404 = "USA - Ohio";
            GIS_RS_EPSG_1405 = "USA - Oklahoma";
            GIS_RS_EPSG_1410 = "USA - South Dakota";
            GIS_RS_EPSG_1411 = "USA - Tennessee";
            GIS_RS_EPSG_1413 = "USA - Utah";
            GIS_RS_EPSG_1415 = "USA - Virginia";
            GIS_RS_EPSG_1417 = "USA - West Virginia";
            GIS_RS_EPSG_1418 = "USA - Wisconsin";
            GIS_RS_EPSG_1419 = "USA - Wyoming";
            GIS_RS_EPSG_1447 = "Canada - New Brunswick";
            GIS_RS_EPSG_1489 = "Tunisia - offshore";
            GIS_RS_EPSG_1494 = "Vietnam - Meekong delta";
            GIS_RS_EPSG_1533 = "Canada - Prince Edward Island";
            GIS_RS_EPSG_1546 = "USA - Hawaii - island of Hawaii";
            GIS_RS_EPSG_1547 = "USA - Hawaii - Maui";
            GIS_RS_EPSG_1548 = "USA - Hawaii - Oahu";
            GIS_RS_EPSG_1549 = "USA - Hawaii - Kauai";
            GIS_RS_EPSG_1550 = "USA - Hawaii - Niihau";
            GIS_RS_EPSG_1623 = "Asia - Middle East - Lebanon and Syria";
            GIS_RS_EPSG_1717 = "Nigeria - offshore deep water";
            GIS_RS_EPSG_1754 = "Brazil - offshore Amazon Cone";
            GIS_RS_EPSG_2157 = "USA - Alaska - Aleutian Islands";
            GIS_RS_EPSG_2282 = "Cote d'Ivoire (Ivory Coast) - Abidjan area";
            GIS_RS_EPSG_2283 = "Australia - Australian Capital Territory (ACT)";
            GIS_RS_EPSG_2284 = "Australia - Northern Territory (NT)";
            GIS_RS_EPSG_2286 = "Australia - New South Wales (NSW and Victoria";
            GIS_RS_EPSG_2288 = "American Samoa - Tutuila and Aunu'u islands";
            GIS_RS_EPSG_2289 = "American Samoa - Ofu, Olesega and Ta'u islands";
            GIS_RS_EPSG_2297 = "USA - California - N of 38°N";
            GIS_RS_EPSG_2298 = "USA - California - S of 38°N";
            GIS_RS_EPSG_2307 = "Brazil - Campos; Espirito Santo and Santos basins";
            GIS_RS_EPSG_2308 = "Brazil - Tucano basin north";
            GIS_RS_EPSG_2309 = "Brazil - Tucano basin central";
            GIS_RS_EPSG_2310 = "Brazil - Tucano basin south";
            GIS_RS_EPSG_2311 = "Africa - Kenya and Tanzania";
            GIS_RS_EPSG_2312 = "Africa - Botswana, Lesotho, Malawi, Swaziland, Zaire, Zambia, Zimbabwe";
            GIS_RS_EPSG_2313 = "Canada - Nova Scotia";
            GIS_RS_EPSG_2315 = "Colombia - Cusiana";
            GIS_RS_EPSG_2316 = "Angola - offshore block 5";
            GIS_RS_EPSG_2317 = "Angola - offshore block 2";
            GIS_RS_EPSG_2318 = "Angola - offshore block 3";
            GIS_RS_EPSG_2319 = "Angola - offshore block 7";
            GIS_RS_EPSG_2320 = "Angola - offshore blocks 7 8 24 + WGC spec";
            GIS_RS_EPSG_2321 = "Angola - offshore blocks 1 and 16";
            GIS_RS_EPSG_2322 = "Angola - offshore blocks 3  7  15 and 17";
            GIS_RS_EPSG_2323 = "Angola - offshore blocks 1 16 and 18";
            GIS_RS_EPSG_2324 = "Angola - offshore blocks 2  3 17 and 31-33";
            GIS_RS_EPSG_2325 = "Argentina - Neuquen province Chos Malal area";
            GIS_RS_EPSG_2326 = "Germany - former west Germany";
            GIS_RS_EPSG_2327 = "Syria - Al Whaleed area";
            GIS_RS_EPSG_2328 = "Syria - Shaddadeh area";
            GIS_RS_EPSG_2330 = "Europe - North Sea";
            GIS_RS_EPSG_2333 = "Norway - offshore 62°N..65°N and W of 5°E";
            GIS_RS_EPSG_2334 = "Norway - North Sea - offshore S of 62°N";
            GIS_RS_EPSG_2335 = "Spain - Balearic Islands";
            GIS_RS_EPSG_2336 = "Spain - mainland except northwest";
            GIS_RS_EPSG_2337 = "Spain - northwest";
            GIS_RS_EPSG_2338 = "Europe - Portugal and Spain";
            GIS_RS_EPSG_2339 = "Italy - Sardinia";
            GIS_RS_EPSG_2340 = "Italy - Sicily";
            GIS_RS_EPSG_2341 = "Egypt - Gulf of Suez";
            GIS_RS_EPSG_2342 = "Europe - common offshore";
            GIS_RS_EPSG_2343 = "Europe - British Isles";
            GIS_RS_EPSG_2344 = "Europe - Finland and Norway";
            GIS_RS_EPSG_2345 = "Asia - Middle East - Iraq; Israel; Jordan; Lebanon; Kuwait; Saudi Arabia; Syria";
            // Unlike its neighbours, this value names a change from one system to another rather
            // than a geographic area.
            GIS_RS_EPSG_2346 = "WGS72BE to WGS84";
            GIS_RS_EPSG_2347 = "Algeria - N of 31°30'N";
            GIS_RS_EPSG_2348 = "Brunei - offshore";
            GIS_RS_EPSG_2349 = "Brunei - onshore";
            GIS_RS_EPSG_2350 = "Mozambique - A";
            GIS_RS_EPSG_2351 = "Mozambique - B";
            GIS_RS_EPSG_2352 = "Mozambique - C";
            GIS_RS_EPSG_2353 = "Mozambique - D";
            GIS_RS_EPSG_2354 = "Indonesia - Kalimantan";
            GIS_RS_EPSG_2355 = "Falkland Islands - East Falkland Island";
            GIS_RS_EPSG_2356 = "Ecuador - Galapagos";
            GIS_RS_EPSG_2357 = "Argentina - Tierra del Fuego";
            GIS_RS_EPSG_2358 = "Thailand - Bongkot field";
            GIS_RS_EPSG_2359 = "Vietnam - near 16°N";
            GIS_RS_EPSG_2360 = "Vietnam - Con Son Island";
            GIS_RS_EPSG_2361 = "Myanmar (Burma) - Moattama area";
            GIS_RS_EPSG_2362 = "Iran - Kangan district";
            GIS_RS_EPSG_2363 = "Venezuela - east";
            GIS_RS_EPSG_2364 = "Philippines - excluding Mindanao";
            GIS_RS_EPSG_2365 = "Philippines - Mindanao";
            GIS_RS_EPSG_2369 = "Seychelles - Mahe Island";
            GIS_RS_EPSG_2370 = "Europe - Boznia and Herzegovina; Croatia; Serbia; Slovenia";
            GIS_RS_EPSG_2371 = "Nigeria - south";
            GIS_RS_EPSG_2372 = "Italy - mainland";
            GIS_RS_EPSG_2375 = "Canada - Saskatchewan";
            GIS_RS_EPSG_2376 = "Canada - Alberta";
            GIS_RS_EPSG_2377 = "USA - Delaware and Maryland";
            GIS_RS_EPSG_2378 = "USA - New England - south (CT, MA, NH, RI, VT)";
            GIS_RS_EPSG_2379 = "USA - Texas E of 100°W";
            GIS_RS_EPSG_2380 = "USA - Texas W of 100°W";
            GIS_RS_EPSG_2381 = "USA - Oregon and Washington";
            GIS_RS_EPSG_2382 = "USA - Idaho and Montana - E of 113°W";
            GIS_RS_EPSG_2383 = "USA - Idaho and Montana - W of 113°W";
            GIS_RS_EPSG_2384 = "Canada - Alberta and British Columbia";
            GIS_RS_EPSG_2385 = "Panama - Canal Zone";
            GIS_RS_EPSG_2386 = "Greenland - Hayes Peninsula";
            GIS_RS_EPSG_2387 = "USA - Alaska - Aleutian Islands east of 180°";
            GIS_RS_EPSG_2388 = "USA - Alaska - Aleutian Islands west of 180°";
            GIS_RS_EPSG_2389 = "USA - conus east of Mississippi River";
            GIS_RS_EPSG_2390 = "USA - conus west of Mississippi River";
            GIS_RS_EPSG_2391 = "Oman - Masirah Island";
            GIS_RS_EPSG_2392 = "UAE - Abu al Bu Khoosh";
            GIS_RS_EPSG_2394 = "UK - Great Britain and UKCS";
            GIS_RS_EPSG_2395 = "UK - England";
            GIS_RS_EPSG_2396 = "UK - England; Wales; Isle of Man";
            GIS_RS_EPSG_2397 = "UK - Scotland";
            GIS_RS_EPSG_2398 = "UK - Wales";
            GIS_RS_EPSG_2399 = "South America - Bolivia; Chile; Colombia; Ecuador; Guyana; Peru; Venezuela";
            GIS_RS_EPSG_2400 = "Bolivia - Madidi";
            GIS_RS_EPSG_2401 = "Bolivia - Block 20";
            GIS_RS_EPSG_2402 = "Chile - north";
            GIS_RS_EPSG_2403 = "Chile - south";
            GIS_RS_EPSG_2404 = "Oman - block 4";
            GIS_RS_EPSG_2405 = "Kazakstan - Caspian Sea";
            GIS_RS_EPSG_2406 = "Qatar - offshore";
            GIS_RS_EPSG_2407 = "Greenland - south";
            GIS_RS_EPSG_2408 = "Japan - Okinawa";
            GIS_RS_EPSG_2409 = "Asia - Japan and South Korea";
            GIS_RS_EPSG_2410 = "Canada - NWT; Nunavut; Saskatchewan";
            GIS_RS_EPSG_2411 = "Asia - India and Nepal";
            GIS_RS_EPSG_2412 = "USA - Alaska excluding Aleutian Islands";
            GIS_RS_EPSG_2413 = "Bahamas (Except San Salvador Island)";
            GIS_RS_EPSG_2414 = "Bahamas (San Salvador Island)";
            GIS_RS_EPSG_2415 = "Canada - Manitoba and Ontario";
            GIS_RS_EPSG_2416 = "Canada - New Brunswick; Newfoundland; Nova Scotia; Quebec";
            GIS_RS_EPSG_2417 = "Canada - Yukon";
            GIS_RS_EPSG_2418 = "Caribbean - central";
            GIS_RS_EPSG_2419 = "Central America -";
            GIS_RS_EPSG_2420 = "Europe - west";
            GIS_RS_EPSG_2421 = "Europe - west central";
            GIS_RS_EPSG_2424 = "USA - HARN";
            // Each Japan entry covers a block 40 minutes of latitude by 1 degree of longitude. For
            // example 45°20'N..46°N is 40 minutes and 141°E..142°E is one degree, and each row of
            // blocks moves 40 minutes south.
            GIS_RS_EPSG_2425 = "Japan - 45°20'N..46°N; 141°E..142°E";
            GIS_RS_EPSG_2426 = "Japan - 45°20'N..46°N; 142°E..143°E";
            GIS_RS_EPSG_2427 = "Japan - 44°40'N..45°20'N; 141°E..142°E";
            GIS_RS_EPSG_2428 = "Japan - 44°40'N..45°20'N; 142°E..143°E";
            GIS_RS_EPSG_2429 = "Japan - 44°N..44N40'N; 141°E..142°E";
            GIS_RS_EPSG_2430 = "Japan - 44°N..44°40'N; 142°E..143°E";
            GIS_RS_EPSG_2431 = "Japan - 44°N..44°40'N; 143°E..144°E";
            GIS_RS_EPSG_2432 = "Japan - 44°N..44°40'N; 144°E..145°E";
            GIS_RS_EPSG_2433 = "Japan - 43°20'N..44°N; 141°E..142°E";
            GIS_RS_EPSG_2434 = "Japan - 43°20'N..44°N; 142°E..143°E";
            GIS_RS_EPSG_2435 = "Japan - 43°20'N..44°N; 143°E..144°E";
            GIS_RS_EPSG_2436 = "Japan - 43°20'N..44°N; 144°E..145°E";
            GIS_RS_EPSG_2437 = "Japan - 43°20'N..44°N; 145°E..146°E";
            GIS_RS_EPSG_2438 = "Japan - 42°40'N..43°20'N; 140°E..141°E";
            GIS_RS_EPSG_2439 = "Japan - 42°40'N..43°20'N; 141°E..142°E";
            GIS_RS_EPSG_2440 = "Japan - 42°40'N..43°20'N; 142°E..143°E";
            GIS_RS_EPSG_2441 = "Japan - 42°40'N..43°20'N; 143°E..144°E";
            GIS_RS_EPSG_2442 = "Japan - 42°40'N..43°20'N; 144°E..145°E";
            GIS_RS_EPSG_2443 = "Japan - 42°40'N..43°20'N; 145°E..146°E";
            GIS_RS_EPSG_2444 = "Japan - 42°N..42°40'N; 139°E..140°E";
            GIS_RS_EPSG_2445 = "Japan - 42°N..42°40'N; 140°E..141°E";
            GIS_RS_EPSG_2446 = "Japan - 42°N..42°40'N; 141°E..142°E";
            GIS_RS_EPSG_2447 = "Japan - 42°N..42°40'N; 142°E..143°E";
            GIS_RS_EPSG_2448 = "Japan - 42°N..42°40'N; 143°E..144°E";
            GIS_RS_EPSG_2449 = "Japan - 41°20'N..42°N; 140°..141°E";
            GIS_RS_EPSG_2450 = "Japan - 41°20'N..42°N; 141°..142°E";
            GIS_RS_EPSG_2451 = "Japan - 40°40'N..41°20'N; 140°E..141°E";
            GIS_RS_EPSG_2452 = "Japan - 40°40'N..41°20'N; 141°E..142°E";
            GIS_RS_EPSG_2453 = "Japan - 40°N..40°40'N; 139°E..140°E";
            GIS_RS_EPSG_2454 = "Japan - 40°N..40°40'N; 140°E..141°E";
            GIS_RS_EPSG_2455 = "Japan - 40°N..40°40'N; 141°E..142°E";
            GIS_RS_EPSG_2456 = "Japan - 39°20'E..40°N; 139°E..140°E";
            GIS_RS_EPSG_2457 = "Japan - 39°20'E..40°N; 140°E..141°E";
            GIS_RS_EPSG_2458 = "Japan - 39°20'E..40°N; 141°E..142°E";
            GIS_RS_EPSG_2459 = "Japan - 38°40'E..39°20'N; 139°E..140°E";
            GIS_RS_EPSG_2460 = "Japan - 38°40'E..39°20'N; 140°E..141°E";
            GIS_RS_EPSG_2461 = "Japan - 38°40'E..39°20'N; 141°E..142°E";
            GIS_RS_EPSG_2462 = "Japan - 38°E..38°40'N; 139°E..140°E";
            GIS_RS_EPSG_2463 = "Japan - 38°E..38°40'N; 140°E..141°E";
            GIS_RS_EPSG_2464 = "Japan - 38°E..38°40'N; 141°E..142°E";
            GIS_RS_EPSG_2465 = "Japan - 37°20'E..38°N; 136°E..137°E";
            GIS_RS_EPSG_2466 = "Japan - 37°20'E..38°N; 137°E..138°E";
            GIS_RS_EPSG_2467 = "Japan - 37°20'E..38°N; 138°E..139°E";
            GIS_RS_EPSG_2468 = "Japan - 37°20'E..38°N; 139°E..140°E";
            GIS_RS_EPSG_2469 = "Japan - 37°20'E..38°N; 140°E..141°E";
            GIS_RS_EPSG_2470 = "Japan - 37°20'E..38°N; 141°E..142°E";
            GIS_RS_EPSG_2471 = "Japan - 36°40'E..37°20'N; 136°E..137°E";
            GIS_RS_EPSG_2472 = "Japan - 36°40'E..37°20'N; 137°E..138°E";
            GIS_RS_EPSG_2473 = "Japan - 36°40'E..37°20'N; 138°E..139°E";
            GIS_RS_EPSG_2474 = "Japan - 36°40'E..37°20'N; 139°E..140°E";
            GIS_RS_EPSG_2475 = "Japan - 36°40'E..37°20'N; 140°E..141°E";
            GIS_RS_EPSG_2476 = "Japan - 36°N..37°40'N; 136°E..137°E";
            GIS_RS_EPSG_2477 = "Japan - 36°N..37°40'N; 137°E..138°E";
            GIS_RS_EPSG_2478 = "Japan - 36°N..37°40'N; 138°E..139°E";
            GIS_RS_EPSG_2479 = "Japan - 36°N..37°40'N; 139°E..140°E";
            GIS_RS_EPSG_2480 = "Japan - 36°N..37°40'N; 140°E..141°E";
            GIS_RS_EPSG_2481 = "Japan - 35°20'N..36°N; 132°E..133°E";
            GIS_RS_EPSG_2482 = "Japan - 35°20'N..36°N; 133°E..134°E";
            GIS_RS_EPSG_2483 = "Japan - 35°20'N..36°N; 134°E..135°E";
            GIS_RS_EPSG_2484 = "Japan - 35°20'N..36°N; 135°E..136°E";
            GIS_RS_EPSG_2485 = "Japan - 35°20'N..36°N; 136°E..137°E";
            GIS_RS_EPSG_2486 = "Japan - 35°20'N..36°N; 137°E..138°E";
            GIS_RS_EPSG_2487 = "Japan - 35°20'N..36°N; 138°E..139°E";
            GIS_RS_EPSG_2488 = "Japan - 35°20'N..36°N; 139°E..140°E";
            GIS_RS_EPSG_2489 = "Japan - 35°20'N..36°N; 140°E..141°E";
            GIS_RS_EPSG_2490 = "Japan - 34°40'N..35°20'N; 132°E..133°E";
            GIS_RS_EPSG_2491 = "Japan - 34°40'N..35°20'N; 133°E..134°E";
            GIS_RS_EPSG_2492 = "Japan - 34°40'N..35°20'N; 134°E..135°E";
            GIS_RS_EPSG_2493 = "Japan - 34°40'N..35°20'N; 135°E..136°E";
            GIS_RS_EPSG_2494 = "Japan - 34°40'N..35°20'N; 136°E..137°E";
            GIS_RS_EPSG_2495 = "Japan - 34°40'N..35°20'N; 137°E..138°E";
            GIS_RS_EPSG_2496 = "Japan - 34°40'N..35°20'N; 138°E..139°E";
            GIS_RS_EPSG_2497 = "Japan - 34°40'N..35°20'N; 139°E..140°E";
            GIS_RS_EPSG_2498 = "Japan - 34°40'N..35°20'N; 140°E..141°E";
            // These entries have a space inside "34° 40'N" that the neighbouring entries lack.
            // Code that matches these names exactly has to include that space.
            GIS_RS_EPSG_2499 = "Japan - 34°N..34° 40'N; 130°E..131°E";
            GIS_RS_EPSG_2500 = "Japan - 34°N..34° 40'N; 131°E..132°E";
            GIS_RS_EPSG_2501 = "Japan - 34°N..34° 40'N; 132°E..133°E";
            GIS_RS_EPSG_2502 = "Japan - 34°N..34° 40'N; 133°E..134°E";
            GIS_RS_EPSG_2503 = "Japan - 34°N..34° 40'N; 134°E..135°E";
            GIS_RS_EPSG_2504 = "Japan - 34°N..34° 40'N; 135°E..136°E";
            GIS_RS_EPSG_2505 = "Japan - 34°N..34° 40'N; 136°E..137°E";
            GIS_RS_EPSG_2506 = "Japan - 34°N..34° 40'N; 137°E..138°E";
            GIS_RS_EPSG_2507 = "Japan - 34°N..34° 40'N; 138°E..139°E";
            GIS_RS_EPSG_2508 = "Japan - 33°20'N..34°N; 129°E..130°E";
            GIS_RS_EPSG_2509 = "Japan - 33°20'N..34°N; 130°E..131°E";
            GIS_RS_EPSG_2510 = "Japan - 33°20'N..34°N; 131°E..132°E";
            GIS_RS_EPSG_2511 = "Japan - 33°20'N..34°N; 132°E..133°E";
            GIS_RS_EPSG_2512 = "Japan - 33°20'N..34°N; 133°E..134°E";
            GIS_RS_EPSG_2513 = "Japan - 33°20'N..34°N; 134°E..135°E";
            GIS_RS_EPSG_2514 = "Japan - 33°20'N..34°N; 135°E..136°E";
            GIS_RS_EPSG_2515 = "Japan - 33°20'N..34°N; 136°E..137°E";
            GIS_RS_EPSG_2516 = "Japan - 32°40'N..33°20'N; 129°E..130°E";
            GIS_RS_EPSG_2517 = "Japan - 32°40'N..33°20'N; 130°E..131°E";
            GIS_RS_EPSG_2518 = "Japan - 32°40'N..33°20'N; 131°E..132°E";
            GIS_RS_EPSG_2519 = "Japan - 32°40'N..33°20'N; 132°E..133°E";
            GIS_RS_EPSG_2520 = "Japan - 32°40'N..33°20'N; 133°E..134°E";
            GIS_RS_EPSG_2521 = "Japan - 32°40'N..33°20'N; 134°E..135°E";
            GIS_RS_EPSG_2522 = "Japan - 32°N..32° 40'N; 130°E..131°E";
            GIS_RS_EPSG_2523 = "Japan - 32°N..32° 40'N; 131°E..132°E";
            GIS_RS_EPSG_2524 = "Japan - 31°20'N..32°N; 130°E..131°E";
            GIS_RS_EPSG_2525 = "Japan - 31°20'N..32°N; 131°E..132°E";
            GIS_RS_EPSG_2526 = "Japan - 30°40'N..31°20'N; 130°E..131°E";
            GIS_RS_EPSG_2547 = "Yugoslavia - Montenegro";
            GIS_RS_EPSG_2555 = "Cameroon - coastal area";
            GIS_RS_EPSG_2570 = "Greenland - Scoresbysund area";
            GIS_RS_EPSG_2571 = "Greenland - Ammassalik area";
            GIS_RS_EPSG_2574 = "Congo - coastal area and offshore";
            GIS_RS_EPSG_2577 = "Indonesia - Java Sea - ONWJ";
            GIS_RS_EPSG_2588 = "Indonesia - Java Sea - E";
            GIS_RS_EPSG_2590 = "Cameroon - Garoua area";
            GIS_RS_EPSG_2593 = "Asia - Azerbaijan and Georgia";
            GIS_RS_EPSG_2594 = "Azerbaijan - coastal area Baku to Astara";
            GIS_RS_EPSG_2595 = "Egypt - Western Desert";
            GIS_RS_EPSG_2598 = "Algeria - District 3";
            GIS_RS_EPSG_2599 = "Algeria - In Amenas";
            GIS_RS_EPSG_2600 = "Algeria - Hassi Bir Reikaz";
            GIS_RS_EPSG_2601 = "Norway - offshore N of 62°N; Svalbard; Jan Mayen";
            GIS_RS_EPSG_2770 = "Indonesia - Kalimantan NE";
            GIS_RS_EPSG_2771 = "Niger - SE";
            GIS_RS_EPSG_2780 = "Malaysia - East Malaysia - offshore";
            GIS_RS_EPSG_2781 = "Iran - Kharg Island";
            GIS_RS_EPSG_2782 = "Iran - Lavan Island and Balal field";
            GIS_RS_EPSG_2783 = "Iran - South Pars block 2";
            GIS_RS_EPSG_2785 = "Libya - Murzuq";
            GIS_RS_EPSG_2786 = "Libya - Mabruk";
            GIS_RS_EPSG_2816 = "French Southern Territories - Kerguelen";
            // From here the field suffixes jump to six-digit numbers, and the values name islands
            // and small areas.
            GIS_RS_EPSG_907024 = "Ascension Island";
            GIS_RS_EPSG_907025 = "Marcus Island";
            GIS_RS_EPSG_907026 = "Iwo Jima";
            GIS_RS_EPSG_907027 = "USA - Florida; Bahama Islands";
            GIS_RS_EPSG_907028 = "Phoenix Islands";
            GIS_RS_EPSG_907029 = "Antarctica - Camp McMurdo";
            GIS_RS_EPSG_907030 = "New Zealand - Chatham Island";
            GIS_RS_EPSG_907031 = "Antarctica - Deception Island";
            GIS_RS_EPSG_907032 = "Guadalcanal Island";
            GIS_RS_EPSG_907033 = "Easter Island";
            GIS_RS_EPSG_907034 = "Marshall Islands";
            GIS_RS_EPSG_907035 = "Gizo Island";
            GIS_RS_EPSG_907036 = "Old Yugoslavia";
            GIS_RS_EPSG_907037 = "Efate & Erromango Islands";
            GIS_RS_EPSG_907038 = "Diego Garcia";
            GIS_RS_EPSG_907039 = "Johnston Island";
            GIS_RS_EPSG_907040 = "Caroline Islands";
            GIS_RS_EPSG_907041 = "Midway Island";
            GIS_RS_EPSG_907042 = "Spain - Canary Islands";
            GIS_RS_EPSG_907043 = "Mascarene Island";
            GIS_RS_EPSG_901044 = "Salvage Islands";
            GIS_RS_EPSG_907045 = "Tristan da Cunha";
            GIS_RS_EPSG_907046 = "Tern Island";
            GIS_RS_EPSG_907047 = "Wake Atoll";
            // Last assignment in the method. No work follows it, so an added entry can go anywhere
            // in the list without changing the result.
            GIS_RS_EPSG_907048 = "Burkina Faso; Niger";
        }
    }
}
