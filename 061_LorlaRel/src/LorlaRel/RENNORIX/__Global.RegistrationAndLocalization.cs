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

        // This variable is not used in a multithreaded environment.
        // (Not a problem!)
        internal static LorlaRel.RENNORIX.DRAROVEL_ThreadClass isRegularProcedure;

        // This variable is not used in a multithreaded environment.
        // (Not a problem!)
        internal static LorlaRel.RENNORIX.DRAROVEL_RendererManager isRendererManager;


        /// <summary>
        ///   Gain access to localization callback handler.
        /// </summary>
        public static DRAROVEL_LocalizedNotification LocalizedNotification = null;

        /// <summary>
        /// Create a layer by given name and path based on automatic detection of layer type.
        /// </summary>
        /// <param name="_name">
        /// name of the layer in memory
        /// </param>
        /// <param name="_path">
        /// path to the file
        /// </param>
        /// <returns>
        /// DRAROVEL_Layer class
        /// </returns>
        public static LorlaRel.RENNORIX.DRAROVEL_Layer GisCreateLayer(System.String _name, System.String _path)
        {
            // GisCreateLayer tries sources in a fixed order: the driver named in a project, the
            // cached driver for this extension, every registered driver in priority order, and
            // finally online services.
            LorlaRel.RENNORIX.__Global.CreateLayerState utils;
            System.String drivername, newpath, layerpath, extension, lastpath;
            System.Int32 n, index_ext;
            LorlaRel.RENNORIX.DRAROVEL_RegistredLayer rl, newrl;
            System.Int32 idx ;
            System.Type[] types;
            System.Object[] parameters;
            System.Object obj;
            utils = new LorlaRel.RENNORIX.__Global.CreateLayerState();
            drivername = null;
            newpath = null;
            // Registration must be complete before the registry lists are read. It also guarantees
            // that lstRegisteredLayers and lstCommonLayers exist.
            SelfRegisterLayers();
            // Empty type and argument arrays select the public parameterless constructor when only
            // a System.Type is registered.
            types = new System.Type[0];
            parameters = new System.Object[0];
            LorlaRel.RENNORIX.DRAROVEL_Layer result = null;
            // if DRAROVEL_ConfigFactory is stored in DRAROVEL_ConfigFactory list
            n = LorlaRel.RTL.__Global.Pos("://", _path);
            // Local paths, and embedded SQL paths without "://", go through MSO so that a project
            // file can supply the real layer path and a driver name. Any other server address is
            // used exactly as given.
            if(!IsServerPath(_path))
            {
                // try to obtain filename and path from project file
                layerpath = MSO(ref utils, _path, ref drivername);
            } else
            if(IsEmbeddedSQLPath(_path) && n<0)
            {
                // try to obtain filename and path from project file
                layerpath = MSO(ref utils, _path, ref drivername);
            }
            else
            {
                layerpath = _path;
            }

            utils.ext = GetFileExt(layerpath);
            // utils.fname is filled only for paths without an extension, and is empty otherwise,
            // so the matching helpers see either an extension or a bare name, never both.
            if (LorlaRel.RTL.__Global.IsStringEmpty(utils.ext))
                utils.fname = GetFileName(layerpath);
            else
                utils.fname = ""; 

            // A driver name named in a project file takes precedence over extension-based
            // detection. Names are compared with CompareText, unlike SetDriverPriority, which uses
            // exact ==.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(drivername))
            {
                for (n = 0; n <= lstRegisteredLayers.Count-1; n++)
                {
                    rl = lstRegisteredLayers[n];
                    if (LorlaRel.RTL.__Global.CompareText(rl.DriverName, drivername) == 0)
                    {
                        if (rl.LayerClass != null)
                            result = rl.LayerClass.@new() as LorlaRel.RENNORIX.DRAROVEL_Layer;
                        else 
                            result = rl.LayerClassEx.GetConstructor(types).Invoke(parameters) as LorlaRel.RENNORIX.DRAROVEL_Layer;
                        // A registered class whose constructor does not produce a DRAROVEL_Layer is
                        // skipped, and the search moves to the next driver with the same name.
                        if (result == null)
                            continue;

                        // pre-recognize
                        if (!result.PreRecognize(layerpath, ref newpath))
                        {
                            // result takes back whatever FreeObject leaves in obj. The null test
                            // after the loop depends on that to tell "rejected" from "accepted".
                            obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                        }
                        else
                            break;
                    }
                }

                // driver found or layer recognized
                if (result != null)
                {
                    // The path stored here is the caller's original _path, not layerpath, because
                    // when a driver name was resolved layerpath may point somewhere else. The
                    // other two success exits store layerpath instead.
                    result.Path = GetPathAbsolute("", _path); //NOTE: One more time set original path(important for OWC)

                    result.Name = _name;
                    return result;
                }

                // name of layer has no more meaning now (file is given by user)
                layerpath = _path;
            }			

            // optimization
            if (lstCommonLayers.TryGetValue(utils.ext, out index_ext))
            {
                // index_ext is a position in lstRegisteredLayers recorded when the full scan last
                // succeeded. It is only meaningful while the registry keeps the order it had then.
                rl = lstRegisteredLayers[index_ext];
                if (rl.LayerClass != null)
                    result = rl.LayerClass.@new() as LorlaRel.RENNORIX.DRAROVEL_Layer;
                else
                    result = rl.LayerClassEx.GetConstructor(types).Invoke(parameters) as LorlaRel.RENNORIX.DRAROVEL_Layer;
                if (result != null)
                {
                    if (!result.PreRecognize(layerpath, ref newpath)) 
                    {
                        obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                    }
                    else
                    {
                        result.Path = GetPathAbsolute("", layerpath); //NOTE: One more time set original path(important for OWC)
                        result.Name = _name;
                        return result;
                    }
                }
            }

            // try to load all possible layers
            for (n = 0; n <= lstRegisteredLayers.Count-1; n++)
            {
                rl = lstRegisteredLayers[n];
                if (XS1(ref utils, rl.Extensions))
                {
                    // A constructor that throws only logs a warning, so one broken driver cannot
                    // stop detection by the others.
                    try
                    {
                        if (rl.LayerClass != null)
                            result = rl.LayerClass.@new() as LorlaRel.RENNORIX.DRAROVEL_Layer;
                        else
                            result = rl.LayerClassEx.GetConstructor(types).Invoke(parameters) as LorlaRel.RENNORIX.DRAROVEL_Layer;
                    }
                    catch (Exception ex)
                    {
                        LorlaRel.RENNORIX.DRAROVEL_Logger.AsWarning(ex.Message, "");
                        result = null;
                    }

                    if (result is LorlaRel.RENNORIX.DRAROVEL_Layer)
                    {
                        if (!result.PreRecognize(layerpath, ref newpath)) 
                        {
                            obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;

                            // This branch applies only to ".tab" files whose PreRecognize reported
                            // a different path through newpath. If newpath differs, the TAB points
                            // at another file, which is opened by its own extension. If it is the
                            // same, the TAB itself is the image source.
                            if (CST(ref utils, ".tab") && !LorlaRel.RTL.__Global.IsStringEmpty(newpath))
                            {
                                // destination file of pixel TAB
                                if (layerpath != newpath)
                                {
                                    lastpath = layerpath;
                                    layerpath = newpath;
                                    utils.ext = GetFileExt(layerpath);
                                    // The inner search reuses utils with the new extension, so
                                    // utils.ext no longer holds the TAB extension once this loop
                                    // starts. A layer found here gets PathTAB set to the original
                                    // TAB path.
                                    for (idx = 0; idx <= lstRegisteredLayers.Count-1; idx++)
                                    {
                                        newrl = lstRegisteredLayers[idx];
                                        if (XS1(ref utils, newrl.Extensions))
                                        {
                                            if (newrl.LayerClass != null)
                                                result = newrl.LayerClass.@new() as LorlaRel.RENNORIX.DRAROVEL_Layer;
                                            else
                                                result = newrl.LayerClassEx.GetConstructor(types).Invoke(parameters) as LorlaRel.RENNORIX.DRAROVEL_Layer;
                                            if (!result.PreRecognize(layerpath, ref newpath)) 
                                            {
                                                obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                                            }
                                            else
                                            {
                                                (result as LorlaRel.RENNORIX.DRAROVEL_LayerPixel).PathTAB = lastpath ;  
                                                break;
                                            }
                                        }
                                    }
                                    // Leaving the outer loop here skips the cache update at the
                                    // bottom, so TAB redirections are never cached.
                                    if (result != null)
                                        break;
                                }
                                else // source file of pixel TAB
                                {
                                    result = SSS(ref utils, newpath);
                                    if (result != null)
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Only the first extension that succeeds is cached, and it maps to
                            // position n in the sorted registry. Later hits for the same extension
                            // go through the shortcut above before the full scan. The dictionary
                            // compares keys without regard to case, so ".SHP" and ".shp" share one
                            // entry.
                            if (!lstCommonLayers.ContainsKey(utils.ext))
                                lstCommonLayers.AddOrSetValue(utils.ext, n);
                            break;
                        }
                    }
                }
            }

            // handle dynamic services
            if ((result == null) && xSc(ref utils, _path))
            {
                result = new LorlaRel.RENNORIX.DRAROVEL_LayerWMS();
                if (!result.PreRecognize(_path, ref newpath))
                {
                    obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                }
                
                if (result == null)
                {
                    result = new LorlaRel.RENNORIX.DRAROVEL_LayerWFS();
                    if (!result.PreRecognize(_path, ref newpath))
                    {
                    	obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                    }
                }
                
                if (result == null)
                {
                    result = new LorlaRel.RENNORIX.DRAROVEL_LayerWCS();
                    if (!result.PreRecognize(_path, ref newpath))
                    {
                        obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                    }
                }
                
                if (result == null)
                {
                    result = new LorlaRel.RENNORIX.DRAROVEL_LayerWMTS();
                    if (!result.PreRecognize(_path, ref newpath))
                    {
                        obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                    }
                }
                
                if (result == null)
                {
                    result = new LorlaRel.RENNORIX.DRAROVEL_LayerJSON();
                    if (!result.PreRecognize(_path, ref newpath))
                    {
                        obj = result; LorlaRel.RTL.__Global.FreeObject(ref obj); result = (LorlaRel.RENNORIX.DRAROVEL_Layer)obj;
                    }
                }

                // Because of this final fallback, an address accepted by xSc always yields a
                // layer, even when no probe succeeded.
                if (result == null) // try to initialize WMS layer without access to server
                    result = new LorlaRel.RENNORIX.DRAROVEL_LayerWMS();
            }

            // Null is returned only when no driver, no cached extension, no scan candidate and no
            // service matched.
            if (result == null)
                return result;

            result.Path = GetPathAbsolute("", layerpath); //NOTE: One more time set original path(important for OWC)
            result.Name = _name;

            return result;
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        public static void RegisterLayer(System.String _driverName, System.String _driverInfo,
                                                    LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass _class, System.String _extensions,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType, System.Int32 _operations)
        {
            // Without an explicit priority, a layer is registered at 100, the low priority.
            RegisterLayer(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations, /*TPriority.Low*/100, false);
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        /// <param name="_common">
        /// if True that layer is not shown in open dialog forms
        /// </param>
        public static void RegisterLayer(System.String _driverName, System.String _driverInfo,
                                                    LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass _class, System.String _extensions,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType, System.Int32 _operations, System.Boolean _common)
        {
            // Common layers get 100 and normal ones 110, so a normal layer sharing an extension
            // with a common one is tried first once the registry is sorted.
            RegisterLayer(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations,
                                                    _common ? /*TPriority.Low*/100 : /*TPriority.Normal*/110, _common);
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        /// <param name="_priority">
        /// specified layer priority when autodetecting file type
        /// </param>
        /// <param name="_common">
        /// if True that layer is not shown in open dialog forms
        /// </param>
        public static void RegisterLayer(System.String _driverName, System.String _driverInfo,
                                LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass _class, System.String _extensions,
                                LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType,
                                System.Int32 _operations, System.Int32 _priority, System.Boolean _common)
        {
            LorlaRel.RENNORIX.DRAROVEL_RegistredLayer newrl;

            newrl = new LorlaRel.RENNORIX.DRAROVEL_RegistredLayer();
            newrl.DriverName = _driverName;
            newrl.DriverInfo = _driverInfo;
            newrl.LayerClass = _class;
            // LayerClassEx is the runtime type of the metaclass object, not the layer type.
            // Creation therefore goes through LayerClass whenever it is set.
            newrl.LayerClassEx = _class == null ? (System.Type)null : _class.GetType();
            newrl.Extensions = _extensions;
            newrl.LayerType = _layerType;
            newrl.FormatType = _formatType;
            newrl.Operations = _operations;
            newrl.Priority = _priority;
            newrl.Common = _common;


            // This overload does not call SelfRegisterLayers before adding, unlike the
            // RegisterLayerClass overloads.
            if (lstRegisteredLayers == null)
                lstRegisteredLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_RegistredLayer>(true);

            // The registry is re-sorted after every addition so that scans in GisCreateLayer see
            // drivers in priority order, and the higher-priority one wins for a shared extension.
            lstRegisteredLayers.Add(newrl);
            lstRegisteredLayers.Sort(new LorlaRel.RTL.TListSortCompare(CompareRegisteredLayers));
            // have to be immediatly sorted to replace files with same extensions


            if (lstCommonLayers == null)
                lstCommonLayers = new LorlaRel.RTL.TDictionary<System.String, System.Int32>(System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Register your custom renderer in LorlaRel.
        /// </summary>
        /// <param name="_name">
        /// renderer name
        /// </param>
        /// <param name="_class">
        /// renderer class
        /// </param>
        public static void RegisterRenderer(System.String _name, 
                             LorlaRel.RENNORIX.DRAROVEL_RendererAbstract.MetaClass _class)
        {
            // RendererManager creates the manager on first use, so registering a renderer never
            // needs separate initialization.
            RendererManager().Add(_name, _class);
        }

        /// <summary>
        /// <para>Get instance of renderers manager. You may add your own renderer and all
        /// application wide available renderers to your layers.</para>
        /// <para>Renderer Manager is guaranteed to be initialized. If no unit
        /// with given renderer has been included it will try to locate entry
        /// in the given module of this type.</para>
        /// </summary>
        /// <returns>
        /// renderermanager instance
        /// </returns>
        public static LorlaRel.RENNORIX.DRAROVEL_RendererManager RendererManager()
        {
            if (isRendererManager == null)
                isRendererManager = new LorlaRel.RENNORIX.DRAROVEL_RendererManager();

            LorlaRel.RENNORIX.DRAROVEL_RendererManager result = isRendererManager;
            return result;
        }

        /// <summary>
        /// Return reference to symbols repository.
        /// </summary>
        /// <returns>
        /// symbol list
        /// </returns>
        public static LorlaRel.RENNORIX.DRAROVEL_SymbolList SymbolList()
        {
            LorlaRel.RENNORIX.DRAROVEL_ThreadClass threadLock;
            // The instance is tested again after locking so that only one symbol list is created
            // when the first test passes in more than one caller.
            if (symbolListInstance == null)
            {
                threadLock = new LorlaRel.RENNORIX.DRAROVEL_ThreadClass();
                try
                {
                    threadLock.LockThread();
                    try
                    {
                        if (symbolListInstance == null)
                            symbolListInstance = new LorlaRel.RENNORIX.DRAROVEL_SymbolList();
                    }
                    finally
                    {
                        threadLock.UnlockThread();
                    }
                }
                finally
                {
                    object __temp_object_10 = threadLock; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_10); threadLock = (LorlaRel.RENNORIX.DRAROVEL_ThreadClass)__temp_object_10;
                }
            }
            LorlaRel.RENNORIX.DRAROVEL_SymbolList result = symbolListInstance;
            return result;
        }

        // not used in a multithreaded environment
        // (Not a problem!)
        internal static LorlaRel.RENNORIX.DRAROVEL_SymbolList symbolListInstance;

        /// <summary>
        /// Return common filters.
        /// </summary>
        /// <param name="_mode">
        /// count flag
        /// </param>
        /// <param name="_save">
        /// if True then only save filters
        /// </param>
        /// <param name="_fileformats">
        /// if True then take registered layer names, otherwise filenames
        /// </param>
        /// <returns>
        /// filter in platform specific form
        /// </returns>
        public static System.String GisSupportedFiles(LorlaRel.RENNORIX.DRAROVEL_FileType _mode, System.Boolean _save, System.Boolean _fileformats)
        {
            LorlaRel.RENNORIX.__Global.SupportedFilesState utils;
            System.String result, stmplt;
            System.Int32 n;
            LorlaRel.RENNORIX.__Global.SupportedFilesState fUtils;

            fUtils = new LorlaRel.RENNORIX.__Global.SupportedFilesState();
            utils = fUtils;
            SelfRegisterLayers();

            // Each entry has the form "title|masks|", as in "All grid files|*.grd;*.asc|". The
            // trailing bar is what lets entries be joined into one dialog filter string.
            stmplt = "%s|%s|";
            // This long form repeats the masks in the title, as in "All files (*.*)|*.*|".
            utils.stmplt_lng = "%s (%s)|%s|";

            // 1-st step
            // collect common masks
            utils.lst_project = new LorlaRel.RTL.TStringList();
            utils.lst_project.Sorted = true;
            // A ';' delimiter with StrictDelimiter makes DelimitedText join masks as
            // "*.shp;*.dxf", without quoting masks that contain spaces.
            utils.lst_project.Delimiter = ';';
            utils.lst_project.StrictDelimiter = true;
            utils.lst_vector = new LorlaRel.RTL.TStringList();
            utils.lst_vector.Sorted = true;
            utils.lst_vector.Delimiter = ';';
            utils.lst_vector.StrictDelimiter = true;
            utils.lst_vector3D = new LorlaRel.RTL.TStringList();
            utils.lst_vector3D.Sorted = true;
            utils.lst_vector3D.Delimiter = ';';
            utils.lst_vector3D.StrictDelimiter = true;
            utils.lst_pixel = new LorlaRel.RTL.TStringList();
            utils.lst_pixel.Sorted = true;
            utils.lst_pixel.Delimiter = ';';
            utils.lst_pixel.StrictDelimiter = true;
            utils.lst_grid = new LorlaRel.RTL.TStringList();
            utils.lst_grid.Sorted = true;
            utils.lst_grid.Delimiter = ';';
            utils.lst_grid.StrictDelimiter = true;
            utils.lst_common = new LorlaRel.RTL.TStringList();
            utils.lst_common.Sorted = true;
            utils.lst_common.Delimiter = ';';
            utils.lst_common.StrictDelimiter = true;
            utils.lst_all = new LorlaRel.RTL.TStringList();
            utils.lst_all.Sorted = true;
            utils.lst_all.Delimiter = ';';
            utils.lst_all.StrictDelimiter = true;

            // 2-nd step
            // prepare masks for all possible layers
            utils.lst_files = new LorlaRel.RTL.TStringList();
            utils.lst_names = new LorlaRel.RTL.TStringList();
            utils.lst_unique = new LorlaRel.RTL.TStringList();
            // The list stays sorted while the per-format entries are collected, so they appear
            // alphabetically. The group entries are added later with sorting switched off.
            utils.lst_files.Sorted = true; // a little acceleration

            try
            {
                if (!_save)
                {
                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Project & _mode) != 0))
                    {
                        // additional formats hardcoded to project filter
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, "MapInfo WorkFile", "*.wor", "");
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, "ArcExplorer Project File", "*.aep", "");
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, "ArcView 3.xx Project File", "*.apr", "");
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, "MapInfoX Project File", "*.gst", "");
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, "QGIS Project File", "*.qgs;*.qgz", "*.qgs;*.qgz");
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, GIS_TTKGP_NAME, "*.ttkproject;*.ttkgp", "*.ttkproject;*.ttkgp");
                        // A configured alias extension adds one more project mask under the same
                        // project title, for example "*" plus ".myproj" giving "*.myproj". An
                        // empty setting adds nothing.
                        var ex = GisMetadataAsString(METADATA_CONFIGFACTORY_ALIASES_TTKPROJECT, "");
                        if(!RTL.__Global.IsStringEmpty(ex))
                            DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, GIS_TTKGP_NAME, "*"+ex, "");

                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Vector & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Vector,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Read,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Vector
                           );
                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Vector3D & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Vector3D,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Read,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Vector3D
                           );
                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Grid & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Grid,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Read,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Grid
                           );
                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Pixel & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Pixel,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Read,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Pixel
                           );
                    }

                    // 3-rd step
                    // collect list of all filters
                    // special filters into list
                    utils.lst_files.Sorted = false; // a little acceleration
                    // Every entry from here on is inserted at index 0, so the final order is the
                    // reverse of the insertion order. The filter reads Any supported, Project, 3D
                    // vector, Vector, Grid, Raster, the per-format entries, then All files last.
                    utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(utils.stmplt_lng, new System.Object[] { _rsrc(GIS_RS_GENERAL_ALLFILES), "*.*", "*.*" }));

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Pixel & _mode) != 0))
                        utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(stmplt, new System.Object[] { _rsrc(GIS_RS_GENERAL_ALLPIXEL), utils.lst_pixel.DelimitedText }));

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Grid & _mode) != 0))
                        utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(stmplt, new System.Object[] { _rsrc(GIS_RS_GENERAL_ALLGRID), utils.lst_grid.DelimitedText }));

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Vector & _mode) != 0))
                        utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(stmplt, new System.Object[] { _rsrc(GIS_RS_GENERAL_ALLVECTOR), utils.lst_vector.DelimitedText }));

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Vector3D & _mode) != 0))
                        utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(stmplt, new System.Object[] { _rsrc(GIS_RS_GENERAL_ALLVECTOR3D), utils.lst_vector3D.DelimitedText }));

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Project & _mode) != 0))
                        utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(stmplt, new System.Object[] { _rsrc(GIS_RS_GENERAL_ALLPROJECT), utils.lst_project.DelimitedText }));

                    utils.lst_files.Insert(0, LorlaRel.RTL.__Global.Format(stmplt, new System.Object[] { _rsrc(GIS_RS_GENERAL_COMMONFILES), utils.lst_common.DelimitedText }));
                }
                else
                {
                    // Save filters have no "All files", no combined groups and no 3D vector
                    // section, so every entry names one concrete format to write.
                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Project & _mode) != 0))
                    {
                    	// When projects are requested explicitly, sorting is switched off so that
                    	// ".ttkproject" is listed before ".ttkgp" in the save dialog.
                    	if (((LorlaRel.RENNORIX.DRAROVEL_FileType.Project & _mode) != 0))
                    		utils.lst_files.Sorted = false; // a little acceleration
                    
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, GIS_TTKGP_NAME, "*.ttkproject", "");
                        DSX(ref utils, LorlaRel.RENNORIX.DRAROVEL_FileType.Project, GIS_TTKGP_NAME, "*.ttkgp", "");
                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Vector & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Vector,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Write,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Vector
                           );
                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Grid & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Grid,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Write,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Grid
                           );
                    }

                    if (((LorlaRel.RENNORIX.DRAROVEL_FileType.All & _mode) != 0) || ((LorlaRel.RENNORIX.DRAROVEL_FileType.Pixel & _mode) != 0))
                    {
                        sSt(ref utils, LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType.Pixel,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType.Write,
                            LorlaRel.RENNORIX.DRAROVEL_FileType.Pixel
                           );
                    }

                    utils.lst_files.Sorted = false; // a little acceleration
                }
            }
            finally
            {
                // The result is assembled in finally, so the lists are always released. An
                // exception from collection still propagates after this block, and in that case
                // the assembled string is not returned.
                if (_fileformats)
                {
                    result = utils.lst_names.Text ;
                }
                else
                {
                    // final string
                    stmplt = utils.lst_files.Text;
                    result = "" ;
                    // Line breaks from the list's Text are dropped, so the entries join into one
                    // string such as "A|*.a|B|*.b|". The last character, the final '|', is then
                    // removed.
                    for (n = 0; stmplt != null && n <= stmplt.Length-1; ++n)
                    {
                        if ((stmplt[n] == '\r') || (stmplt[n] == '\n'))
                            continue;

                        result += new System.String(stmplt[n], 1) ;
                    }
                }

                // An empty result is left as it is, so nothing is removed from a zero-length
                // string.
                if (!LorlaRel.RTL.__Global.IsStringEmpty(result))
                    result = result.Remove(result.Length-1,1);

                object __temp_object_0 = utils.lst_files; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_0); utils.lst_files = (LorlaRel.RTL.TStringList)__temp_object_0;
                object __temp_object_1 = utils.lst_names; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_1); utils.lst_names = (LorlaRel.RTL.TStringList)__temp_object_1;
                object __temp_object_2 = utils.lst_unique; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_2); utils.lst_unique = (LorlaRel.RTL.TStringList)__temp_object_2;
                object __temp_object_3 = utils.lst_all; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_3); utils.lst_all = (LorlaRel.RTL.TStringList)__temp_object_3;
                object __temp_object_4 = utils.lst_common; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_4); utils.lst_common = (LorlaRel.RTL.TStringList)__temp_object_4;
                object __temp_object_5 = utils.lst_project; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_5); utils.lst_project = (LorlaRel.RTL.TStringList)__temp_object_5;
                object __temp_object_6 = utils.lst_vector; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_6); utils.lst_vector = (LorlaRel.RTL.TStringList)__temp_object_6;
                object __temp_object_7 = utils.lst_vector3D; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_7); utils.lst_vector3D = (LorlaRel.RTL.TStringList)__temp_object_7;
                object __temp_object_8 = utils.lst_pixel; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_8); utils.lst_pixel = (LorlaRel.RTL.TStringList)__temp_object_8;
                object __temp_object_9 = utils.lst_grid; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_9); utils.lst_grid = (LorlaRel.RTL.TStringList)__temp_object_9;
            }

            return result;
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        /// <param name="_priority">
        /// specified layer priority when autodetecting file type
        /// </param>
        /// <param name="_common">
        /// if True that layer is not shown in open dialog forms
        /// </param>
        internal static void RegisterLayerClass(System.String _driverName, System.String _driverInfo,
                                                    System.Type _class, System.String _extensions,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType, System.Int32 _operations,
                                                    System.Int32 _priority, System.Boolean _common)
        {
            LorlaRel.RENNORIX.DRAROVEL_RegistredLayer newrl;

            SelfRegisterLayers();

            newrl = new LorlaRel.RENNORIX.DRAROVEL_RegistredLayer();
            newrl.DriverName = _driverName;
            newrl.DriverInfo = _driverInfo;
            // With LayerClass null, GisCreateLayer creates instances through the parameterless
            // constructor of _class.
            newrl.LayerClass = null;
            newrl.LayerClassEx = _class;
            newrl.Extensions = _extensions;
            newrl.LayerType = _layerType;
            newrl.FormatType = _formatType;
            newrl.Operations = _operations;
            newrl.Priority = _priority;
            newrl.Common = _common;


            if (lstRegisteredLayers == null)
                lstRegisteredLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_RegistredLayer>(true);

            lstRegisteredLayers.Add(newrl);
            lstRegisteredLayers.Sort(new LorlaRel.RTL.TListSortCompare(CompareRegisteredLayers));
            // have to be immediatly sorted to replace files with same extensions


            if (lstCommonLayers == null)
                lstCommonLayers = new LorlaRel.RTL.TDictionary<System.String, System.Int32>(System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        /// <param name="_priority">
        /// specified layer priority when autodetecting file type
        /// </param>
        /// <param name="_common">
        /// if True that layer is not shown in open dialog forms
        /// </param>
        internal static void RegisterLayerClass(System.String _driverName, System.String _driverInfo, 
                            System.Type _class,
                            System.String _extensions,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType _operations,
                            System.Int32 _priority, System.Boolean _common)
        {
            LorlaRel.RENNORIX.__Global.TV utils ;
            LorlaRel.RENNORIX.DRAROVEL_RegistredLayer newrl;

            utils = new LorlaRel.RENNORIX.__Global.TV();

            utils._operations = _operations;

            SelfRegisterLayers();

            newrl = new LorlaRel.RENNORIX.DRAROVEL_RegistredLayer();
            newrl.DriverName = _driverName;
            newrl.DriverInfo = _driverInfo;
            newrl.LayerClass = null;
            newrl.LayerClassEx = _class;
            newrl.Extensions = _extensions;
            newrl.LayerType = _layerType;
            newrl.FormatType = _formatType;
            // The operation set is converted through qSo before it is stored in the registry
            // entry.
            newrl.Operations = qSo(ref utils);
            newrl.Priority = _priority;
            newrl.Common = _common;


            if (lstRegisteredLayers == null)
                lstRegisteredLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_RegistredLayer>(true);

            lstRegisteredLayers.Add(newrl);
            lstRegisteredLayers.Sort(new LorlaRel.RTL.TListSortCompare(CompareRegisteredLayers));
            // have to be immediatly sorted to replace files with same extensions


            if (lstCommonLayers == null)
                lstCommonLayers = new LorlaRel.RTL.TDictionary<System.String, System.Int32>(System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Register supported layers if any registered layers exists it is skipped.
        /// </summary>
        public static void SelfRegisterLayers()
        {
            System.Reflection.Assembly assembly;
            System.Type[] types;
            System.Object[] parameters = null;
            System.Reflection.MethodInfo method;
            System.Object obj;

            // After one complete pass the assembly is never scanned again, so drivers added later
            // must use RegisterLayer or RegisterLayerClass directly.
            if (isAssemblyChecked)
                return;

            try {
                if (isRegularProcedure != null)
                    isRegularProcedure.LockThread();

                try {
                    assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    try {
                        // When some types fail to load, e.Types still lists the loadable ones and
                        // holds null for the rest, hence the null skip below.
                        types = assembly.GetTypes();
                    } catch (System.Reflection.ReflectionTypeLoadException e) {
                        types = e.Types;
                    }

                    if (types != null)
                    {
                        foreach(var tx in types)
                        {
                            if (tx == null)
                                continue;
                            try
                            {
                                // GetMethod throws when a type has several overloads with this
                                // name. Such types are skipped rather than aborting the scan.
                                method = tx.GetMethod("SelfRegisterLayer");
                            } 
                            catch (System.Exception)
                            {
                                continue;
                            }

                        	// Invoke with a null target and null arguments expects a static
                        	// SelfRegisterLayer taking no parameters.
                        	if (method != null)
                                method.Invoke(null, parameters);
                        }
                    }

                    // The flag is set only after every type was visited. An exception from one
                    // SelfRegisterLayer leaves it false, so the next call scans again.
                    isAssemblyChecked = true;

                    // avoid language resource init on each layer
                    _rsrc("");
                } finally {
                    if (isRegularProcedure != null)
                        isRegularProcedure.UnlockThread();
                }
            } finally {
                // The lock object is released after the first scan attempt, and later calls find
                // isRegularProcedure null and skip locking.
                obj = isRegularProcedure; LorlaRel.RTL.__Global.FreeObject(ref obj); isRegularProcedure = (LorlaRel.RENNORIX.DRAROVEL_ThreadClass)obj;
            }
        }

        /// <summary>
        /// Modify registered priority.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_priority">
        /// new priority
        /// </param>
        public static void SetDriverPriority(System.String _driverName, System.Int32 _priority)
        {
            int i;
            LorlaRel.RENNORIX.DRAROVEL_RegistredLayer rl;

            if (lstRegisteredLayers != null)
            {
                // Every entry with this exact, case-sensitive driver name is updated. The list is
                // then re-sorted so detection order follows the new priority.
                for (i = lstRegisteredLayers.Count-1; i >= 0; i--)
                {
                    rl = lstRegisteredLayers[i];
                    if ((rl != null) && (rl.DriverName == _driverName))
                        rl.Priority = _priority;
                }

                lstRegisteredLayers.Sort(new LorlaRel.RTL.TListSortCompare(CompareRegisteredLayers));
            }
        }


        /// <summary>
        /// Modify localization.
        /// </summary>
        /// <param name="_fn">
        /// customize the given method for calling on ReactiveUI string, if nil
        /// load default localization.
        /// </param>
        public static void GisLocalizedStrings(LorlaRel.RENNORIX.DRAROVEL_GetLocalizedString _fn)
        {
            LorlaRel.RENNORIX.__Global.O2 utils;
            LorlaRel.RENNORIX.__Global.O2 fUtils;

            fUtils = new LorlaRel.RENNORIX.__Global.O2();
            utils = fUtils;

            utils._fn = _fn ;

            // A null callback restores the built-in localization. Any other callback replaces it.
            if (utils._fn == null)
                InitializeResourceStrings(ref utils) ;
            else
                nSH(ref utils) ;

            if (LocalizedNotification != null)
                LocalizedNotification.Notify() ;
        }

        /// <summary>
        /// Returns a resource string for a given resource name.
        /// </summary>
        /// <param name="_r">
        /// string with resource
        /// </param>
        /// <returns>
        /// translated resource
        /// </returns>
        public static System.String _rsrc(System.String _r)
        {
            // The first call installs the default localization, which is why SelfRegisterLayers
            // calls _rsrc("") once.
            if (LocalizedNotification == null) {
                LocalizedNotification = new LorlaRel.RENNORIX.DRAROVEL_LocalizedNotification();
                LorlaRel.RENNORIX.__Global.GisLocalizedStrings(null);
            }

            // The text is returned exactly as given, and null stays null.
            System.String result = _r;
            return result;
        }

        /// <summary>
        /// Initialize localization if not previously done
        /// </summary>
        public static void SelfLocalizeStrings()
        {
            if (isSelfLocalized)
                return;

            // A new notification object is assigned even when one already exists, replacing any
            // handler attached to the earlier object.
            LorlaRel.RENNORIX.__Global.LocalizedNotification = new LorlaRel.RENNORIX.DRAROVEL_LocalizedNotification();
            LorlaRel.RENNORIX.__Global.GisLocalizedStrings(null);

            isSelfLocalized = true;
        }

        /// <summary>
        /// Customized strings for capturing localized string.
        /// </summary>
        /// <param name="_localization">
        /// localization strings provided as
        /// speherical_ellipsoid=Speherical Ellipsoid=Data envelope is
        /// bigger than datasets preferd.=Data envelope is ...
        /// </param>
        /// <param name="_errpath">
        /// path where to save errors if any occurs while parsiong localization.
        /// </param>
        public static void GisLocalizedStringsFromString(System.String _localization, System.String _errpath)
        {
            if (LocalizedNotification == null) {
                LocalizedNotification = new LorlaRel.RENNORIX.DRAROVEL_LocalizedNotification();
                LorlaRel.RENNORIX.__Global.GisLocalizedStrings(null);
            }

            Internal.WAT cb ;
            LorlaRel.RTL.TStringList lst = new LorlaRel.RTL.TStringList();

            try {
                // Each line of _localization becomes one list entry for the callback object to
                // look up.
                lst.Text = _localization;
                cb = new Internal.WAT(lst, _errpath);
                try {   
                    LorlaRel.RENNORIX.__Global.GisLocalizedStrings(new LorlaRel.RENNORIX.DRAROVEL_GetLocalizedString(cb.G5QZ));
                    return;
                } 
                finally
                {
                    // The callback object is released right after GisLocalizedStrings returns, so
                    // the strings are taken in during that call.
                    object __temp_object_5 = cb; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_5); cb = (Internal.WAT)__temp_object_5;
                }
            } finally {
                object __temp_object_6 = lst; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_6); lst = (LorlaRel.RTL.TStringList)__temp_object_6;
            }
        }

        /// <summary>
        /// Customized strings for capturing localized string.
        /// </summary>
        /// <param name="_path">
        /// path in which to look for localization strings it should contain .ini
        /// file
        /// </param>
        /// <param name="_language">
        /// section in .ini file
        /// </param>
        /// <param name="_errpath">
        /// path where to save errors if any occurs while parsiong localization.
        /// </param>
        public static void GisLocalizedStringsFromFile(System.String _path, System.String _language, System.String _errpath)
        {
            if (LocalizedNotification == null) {
                LocalizedNotification = new LorlaRel.RENNORIX.DRAROVEL_LocalizedNotification();
                LorlaRel.RENNORIX.__Global.GisLocalizedStrings(null);
            }

            Internal.WAT cb ;
            LorlaRel.RTL.TMemIniFile ini = new LorlaRel.RTL.TMemIniFile(_path);
            LorlaRel.RTL.TStringList lst = new LorlaRel.RTL.TStringList();

            System.String cp;
            System.Int32 inicp;

            try {
                // Only the section named by _language is read. A missing section leaves the list
                // empty.
                ini.ReadSectionValues(_language, lst);
                try
                {
                    // A missing or unparsable code page value is ignored, and loading continues
                    // with the strings as read.
                    cp = lst.get_Values(GIS_INI_CODEPAGE);
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(cp)) {
                        inicp = LorlaRel.RTL.__Global.StrToInt(cp);
                    }
                }
                catch (Exception)
                {
                    // error ignored
                }
                cb = new Internal.WAT(lst, _errpath);
                try {
                    LorlaRel.RENNORIX.__Global.GisLocalizedStrings(new LorlaRel.RENNORIX.DRAROVEL_GetLocalizedString(cb.G5QZ));
                    return;
                } 
                finally
                {
                    object __temp_object_7 = cb; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_7); cb = (Internal.WAT)__temp_object_7;
                }
            } finally {
                object __temp_object_8 = lst; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_8); lst = (LorlaRel.RTL.TStringList)__temp_object_8;
                object __temp_object_9 = ini; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_9); ini = (LorlaRel.RTL.TMemIniFile)__temp_object_9;
            }
        }

        /// <summary>
        /// Create and returns requested Tranform class.
        /// </summary>
        /// <param name="_path">
        /// path to the rectify file
        /// </param>
        /// <returns>
        /// Requested transform class
        /// </returns>
        public static LorlaRel.RENNORIX.DRAROVEL_Transform GisTransformFactory(System.String _path)
        {
            LorlaRel.RENNORIX.DRAROVEL_ConfigIni ini ;
            LorlaRel.RENNORIX.DRAROVEL_Transform result;

            // The file is opened only to read the method name. The chosen transform loads the same
            // path again on its own.
            ini = new LorlaRel.RENNORIX.DRAROVEL_ConfigIni(null, _path);
            try {
                ini.Section = GIS_TRN_HEADER;

                // The method name is compared without regard to case, so "polynomial" also selects
                // the polynomial transform. A missing key reads as "" and gives null.
                if (LorlaRel.RTL.__Global.CompareText(ini.ReadString(GIS_TRN_METHOD, ""), GIS_TRN_POLYNOMIAL) == 0) {
                    result = new LorlaRel.RENNORIX.DRAROVEL_TransformPolynomial();
                    result.LoadFromFile(_path);
                } else {
                    result = null;
                }
            }
            finally
            {
                object __temp_object_11 = ini; LorlaRel.RTL.__Global.FreeObject(ref __temp_object_11); ini = (LorlaRel.RENNORIX.DRAROVEL_ConfigIni)__temp_object_11;
            }
            return result;
        }

        /// <summary>
        /// Return common filters.
        /// </summary>
        /// <param name="_mode">
        /// count flag
        /// </param>
        /// <param name="_save">
        /// if True then only save filters
        /// </param>
        /// <returns>
        /// filter in platform specific form
        /// </returns>
        public static System.String GisSupportedFiles(LorlaRel.RENNORIX.DRAROVEL_FileType _mode, System.Boolean _save)
        {
            System.String res = GisSupportedFiles(_mode, _save, false);
            return res;
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        internal static void RegisterLayerClass(System.String _driverName, System.String _driverInfo,
                                                    System.Type _class, System.String _extensions,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType, System.Int32 _operations)
        {
            RegisterLayerClass(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations, /*TPriority.Low*/100, false);
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        /// <param name="_common">
        /// if True that layer is not shown in open dialog forms
        /// </param>
        internal static void RegisterLayerClass(System.String _driverName, System.String _driverInfo,
                                                    System.Type _class, System.String _extensions,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType, System.Int32 _operations, System.Boolean _common)
        {
            // Unlike RegisterLayer, the _common flag does not change the priority here; it stays
            // at 100.
            RegisterLayerClass(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations,
                                                    /*TPriority.Low*/100, _common);
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        internal static void RegisterLayerClass(System.String _driverName, System.String _driverInfo,
                                                    System.Type _class, System.String _extensions,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType,
                                                    LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType _operations)
        {
            RegisterLayerClass(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations, /*TPriority.Low*/100, false);
        }

        /// <summary>
        /// Register your layer in LorlaRel. Layer will be automatically
        /// available in: open dialog, application filters etc.
        /// </summary>
        /// <param name="_driverName">
        /// driver name
        /// </param>
        /// <param name="_driverInfo">
        /// driver description
        /// </param>
        /// <param name="_class">
        /// class of METACLASS type
        /// </param>
        /// <param name="_extensions">
        /// list of file extensions supported supported by this layer
        /// </param>
        /// <param name="_layerType">
        /// type of the layer
        /// </param>
        /// <param name="_formatType">
        /// supported types: read xor write
        /// </param>
        /// <param name="_operations">
        /// supported operations
        /// </param>
        /// <param name="_common">
        /// if True that layer is not shown in open dialog forms
        /// </param>
        internal static void RegisterLayerClass(System.String _driverName, System.String _driverInfo,
                            System.Type _class,
                            System.String _extensions,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredLayerType _layerType, LorlaRel.RENNORIX.DRAROVEL_RegisteredFormatType _formatType,
                            LorlaRel.RENNORIX.DRAROVEL_RegisteredOperationType _operations, System.Boolean _common)
        {
            RegisterLayerClass(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations,
                                                    /*TPriority.Low*/100, _common);
        }

        /// <summary>
        /// Returns a resource string without & for a given resource name.
        /// </summary>
        /// <param name="_r">
        /// string with no-ampersand resource
        /// </param>
        /// <returns>
        /// translated no-ampersand resource
        /// </returns>
        public static System.String _rsrcna(System.String _r)
        {
            System.String result = default(System.String);
            // A null text gives null. Otherwise every '&' is removed, so "&Open" becomes "Open".
            if (_rsrc(_r) != null)
                result = _rsrc(_r).Replace(new System.String('&',1), "");
            return result;
        }

        /// <summary>
        /// Indicates client bidirectional language support.
        /// </summary>
        /// <returns>
        /// true if bidirecitonal mode required
        /// </returns>
        public static System.Boolean _rsbidi()
        {
            // Bidirectional mode is on only when the string for this key is exactly "1". Any other
            // value, including an empty one, means off.
            System.Boolean result = _rsrc(GIS_RS_BIDIRECTIONAL) == new System.String('1',1);
            return result;
        }
    }
}
