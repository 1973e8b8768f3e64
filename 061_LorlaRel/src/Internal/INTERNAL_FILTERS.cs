/*
 * Defines pipeline operations that create pixel, grid and vector layers, add a field to a vector
 * layer, and apply a colour ramp to a pixel layer. Each operation declares its named parameters
 * with defineParam in Initialize. Execute then reads them back through the ParamAs helpers,
 * substitutes defaults, and acts on the pipeline's Parent: it reads and writes named variables
 * with GetVar and SetVar and registers new layers in Parent.GIS. Each operation has a nested
 * MetaClass singleton whose @new builds an instance from a pipeline, a name and a line. The pixel
 * and grid creators share one abstract base and differ only in the flag IsGrid returns.
 */
namespace Internal
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Shapes;
    using LorlaRel.RENNORIX;
    /// <summary>
    /// Shared base for the pixel and grid layer creators. Subclasses supply only IsGrid, whose
    /// result is passed to Build, so the same parameter handling produces either kind of layer.
    /// </summary>
    internal abstract class PipelineCreateLayerPixelAbstract : DRAROVEL_PipelineOperationAbstract
    {
        /// <summary>
        /// Parameter names are constants because Initialize declares them and Execute reads them
        /// back by the same string. Changing one spelling without the other would leave Execute
        /// seeing only defaults.
        /// </summary>
        public const string WidthParam = "Width";
        public const string HeightParam = "Height";
        public const string PixelSizeParam = "PixelSize";
        /// <summary>
        /// These defaults match the fallbacks Execute passes to ParamAsInt and ParamAsFloat. A
        /// pixel size of 0 selects the width/height form of Build.
        /// </summary>
        public const int DefaultWidth = 1024;
        public const int DefaultHeight = 0;
        public const double DefaultPixelSize = 0;
        /// <summary>
        /// Returns the fixed grid flag handed to layer.Build: true in PipelineCreateLayerGrid and
        /// false in PipelineCreateLayerPixel.
        /// </summary>
        protected internal abstract bool IsGrid();
        /// <summary>
        /// Declares nine parameters. Only Result has true in the fifth argument, and its default
        /// "$layer1" is the variable name that receives the new layer.
        /// </summary>
        public override void Initialize()
        {
            PipelineCreateLayerPixelAbstract op;
            op = this;
            op.defineParam(
                "Result",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                true,
                "$layer1",
                "");
            op.defineParam(
                "Name",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                "Path",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "c:\\path\\to\\layer.extension",
                "");
            op.defineParam(
                "CS",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "$cs1",
                "");
            op.defineParam(
                "Extent",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "$ext1",
                "");
            // Width and Height are the only parameters here given 64 and 80000 in the third and
            // fourth arguments, where the others pass NaN.
            op.defineParam(
                WidthParam,
                DRAROVEL_PipelineParameterType.Int,
                64,
                80000,
                false,
                LorlaRel.RTL.__Global.IntToStr(DefaultWidth),
                "");
            // The height default uses the literal 0 rather than DefaultHeight, so the two agree
            // only while DefaultHeight stays 0.
            op.defineParam(
                HeightParam,
                DRAROVEL_PipelineParameterType.Int,
                64,
                80000,
                false,
                LorlaRel.RTL.__Global.IntToStr(0),
                "");
            op.defineParam(
                PixelSizeParam,
                DRAROVEL_PipelineParameterType.Float,
                Double.NaN,
                Double.NaN,
                false,
                LorlaRel.RTL.__Global.DotFloatToStr(0),
                "");
            // Save defaults to true, matching the fallback Execute passes to ParamAsBool.
            op.defineParam(
                "Save",
                DRAROVEL_PipelineParameterType.Boolean,
                Double.NaN,
                Double.NaN,
                false,
                LorlaRel.RTL.__Global.BoolToStr(true, false),
                "");
        }

        /// <summary>
        /// Builds a pixel layer, either in memory or at Path, optionally saves it, adds it to
        /// Parent.GIS, and stores it under the Result variable name. The variable is set only after
        /// the layer has been registered in GIS.
        /// </summary>
        public override void Execute()
        {
            PipelineCreateLayerPixelAbstract op;
            op = this;
            string varName;
            DRAROVEL_CSCoordinateSystem cs;
            DRAROVEL_Extent extent;
            string layerName;
            // Missing Name, Path, CS and Extent fall back to an empty name, an empty path, the
            // unknown coordinate system and GisNoWorld.
            layerName = op.ParamAsString("Name", "");
            string path;
            path = op.ParamAsString("Path", "");
            cs = op.ParamAsCS("CS", __Global.CSUnknownCoordinateSystem());
            extent = op.ParamAsExtent("Extent", __Global.GisNoWorld());
            int width;
            int height;
            double pixelSize;
            // The Width text is first tried as a pipeline variable name. If that variable holds a
            // pixel layer, its BitWidth is copied, so Width can name an existing layer whose size
            // should be matched. Otherwise the text is read as an integer, so "2048" gives 2048.
            varName = op.ParamAsString(WidthParam);
            object source;
            source = op.Parent.GetVar(varName);
            if (source is DRAROVEL_LayerPixel) {
                width = (source as DRAROVEL_LayerPixel).BitWidth;
            }
            else {
                width = op.ParamAsInt(WidthParam, DefaultWidth);
            }
            // Height follows the same rule, copying BitHeight from a pixel layer variable or
            // reading an integer with 0 as fallback. Width and height may therefore come from two
            // different layers.
            varName = op.ParamAsString(HeightParam);
            source = op.Parent.GetVar(varName);
            if (source is DRAROVEL_LayerPixel) {
                height = (source as DRAROVEL_LayerPixel).BitHeight;
            }
            else {
                height = op.ParamAsInt(HeightParam, 0);
            }
            pixelSize = op.ParamAsFloat(PixelSizeParam, 0);
            DRAROVEL_LayerPixel layer;
            // An empty Path builds an in-memory DRAROVEL_LayerPixel. Otherwise the layer class is
            // chosen by GisCreateLayer from the path. The cast throws if that path yields a layer
            // that is not a pixel layer.
            if (LorlaRel.RTL.__Global.IsStringEmpty(path)) {
                layer = new DRAROVEL_LayerPixel();
            }
            else {
                layer = (DRAROVEL_LayerPixel)__Global.GisCreateLayer(layerName, path);
            }

            // Name is assigned after construction in both branches, so an in-memory layer carries
            // it too.
            layer.Name = layerName;
            // A pixel size within 1e-12 of zero chooses the width/height overload. For example,
            // PixelSize 0 with Width 2048 passes 2048 and the height to Build. PixelSize 2.5
            // passes 2.5 instead, and the width and height read above go unused.
            if (__Global.GisIsSameValue(
                pixelSize,
                0,
                1e-12)) {
                layer.Build(
                path,
                IsGrid(),
                cs,
                extent,
                width,
                height,
                layer.DefaultSubFormat);
            }
            else {
                layer.Build(
                path,
                IsGrid(),
                cs,
                extent,
                pixelSize,
                layer.DefaultSubFormat);
            }
            // Set after Build, so this value replaces whatever Build left on the layer.
            layer.Params.Pixel.GridShadow = false;
            // Saving happens before the layer is added to GIS. With Save false, the layer is still
            // registered and stored in the variable without being written.
            if (op.ParamAsBool("Save", true)) {
                layer.SaveAll();
            }

            op.Parent.GIS.Add(layer);
            // Result is read without a fallback. The layer is stored under that name so later
            // operations can fetch it with GetVar, as the Width and Height lookups above do.
            varName = op.ParamAsString("Result");
            op.Parent.SetVar(varName, layer);
        }

        /// <summary>
        /// Returns this class's own metaclass singleton; each subclass overrides this to return its
        /// own.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineCreateLayerPixelAbstract.MetaClass.Instance;
        }

        protected internal PipelineCreateLayerPixelAbstract(DRAROVEL_Pipeline pipeline, string name, int line) : base(pipeline, name, line)
        {
        }

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly PipelineCreateLayerPixelAbstract.MetaClass Instance;
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// The static constructor creates Instance before the class is first used. Each derived
            /// metaclass builds its own Instance the same way.
            /// </summary>
            static MetaClass()
            {
                Instance = new PipelineCreateLayerPixelAbstract.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineCreateLayerPixelAbstract);
            }

            /// <summary>
            /// Throws because the abstract base cannot be instantiated, so requesting the base
            /// operation through this metaclass fails at run time.
            /// </summary>
            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                throw new Exception("abstract method");
            }
        }
    }

    /// <summary>
    /// Grid variant whose only added behaviour is IsGrid returning true, which is passed on to
    /// Build.
    /// </summary>
    internal class PipelineCreateLayerGrid : PipelineCreateLayerPixelAbstract
    {
        /// <summary>
        /// Holds the same value that IsGrid returns.
        /// </summary>
        public const bool GridValue = true;
        protected internal override bool IsGrid()
        {
            bool result;
            result = true;
            return result;
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineCreateLayerGrid.MetaClass.Instance;
        }

        public PipelineCreateLayerGrid(DRAROVEL_Pipeline pipeline, string name, int line) : base(pipeline, name, line)
        {
        }

        public class MetaClass : PipelineCreateLayerPixelAbstract.MetaClass
        {
            public static readonly PipelineCreateLayerGrid.MetaClass Instance;
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new PipelineCreateLayerGrid.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineCreateLayerGrid);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineCreateLayerGrid(_pipeline, _name, _line);
            }
        }
    }

    /// <summary>
    /// Pixel variant, identical to the grid operation except that IsGrid returns false.
    /// </summary>
    internal class PipelineCreateLayerPixel : PipelineCreateLayerPixelAbstract
    {
        public const bool GridValue = false;
        protected internal override bool IsGrid()
        {
            bool result;
            result = false;
            return result;
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineCreateLayerPixel.MetaClass.Instance;
        }

        public PipelineCreateLayerPixel(DRAROVEL_Pipeline pipeline, string name, int line) : base(pipeline, name, line)
        {
        }

        public class MetaClass : PipelineCreateLayerPixelAbstract.MetaClass
        {
            public static readonly PipelineCreateLayerPixel.MetaClass Instance;
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new PipelineCreateLayerPixel.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineCreateLayerPixel);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineCreateLayerPixel(_pipeline, _name, _line);
            }
        }
    }

    /// <summary>
    /// Creates a vector layer. Its parameter handling mirrors the pixel creator, but the shape and
    /// dimension types are chosen from text and there is no sizing step.
    /// </summary>
    internal class PipelineCreateLayerVector : DRAROVEL_PipelineOperationAbstract
    {
        public const string ShapeTypeParam = "ShapeType";
        public const string DimensionTypeParam = "DimensionType";
        public override void Initialize()
        {
            PipelineCreateLayerVector op;
            op = this;
            // Unlike the pixel creator, the Result default here is "Layer".
            op.defineParam(
                "Result",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                true,
                "Layer",
                "");
            op.defineParam(
                "Name",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                "Path",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "c:\\path\\to\\layer.extension",
                "");
            op.defineParam(
                "CS",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "$cs1",
                "");
            op.defineParam(
                "Extent",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "$ext1",
                "");
            // The option lists give the accepted texts. Execute matches each entry and maps
            // anything else to Unknown.
            op.defineParam(
                ShapeTypeParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "Unknown",
                "!Unknown|Point|MultiPoint|Arc|Polygon");
            op.defineParam(
                DimensionTypeParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "XY",
                "!Unknown|XY|XYZ|XYM|XYZM");
            op.defineParam(
                "Save",
                DRAROVEL_PipelineParameterType.Boolean,
                Double.NaN,
                Double.NaN,
                false,
                LorlaRel.RTL.__Global.BoolToStr(true, false),
                "");
        }

        /// <summary>
        /// Converts the ShapeType and DimensionType texts into enum values, then creates the layer
        /// in memory or from Path. It builds the layer, optionally saves it, registers it in GIS
        /// and stores it under Result.
        /// </summary>
        public override void Execute()
        {
            PipelineCreateLayerVector op;
            op = this;
            string text;
            DRAROVEL_CSCoordinateSystem cs;
            DRAROVEL_Extent extent;
            string layerName;
            layerName = op.ParamAsString("Name", "");
            string path;
            path = op.ParamAsString("Path", "");
            cs = op.ParamAsCS("CS", __Global.CSUnknownCoordinateSystem());
            extent = op.ParamAsExtent("Extent", __Global.GisNoWorld());
            text = op.ParamAsString(ShapeTypeParam);
            DRAROVEL_LayerVector layer;
            DRAROVEL_ShapeType shapeType;
            // Texts are compared with CompareText one at a time. A value outside the list, such as
            // "Line", gives Unknown rather than an error.
            if (LorlaRel.RTL.__Global.CompareText(text, "Unknown") == 0) {
                shapeType = DRAROVEL_ShapeType.Unknown;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Point") == 0) {
                shapeType = DRAROVEL_ShapeType.Point;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "MultiPoint") == 0) {
                shapeType = DRAROVEL_ShapeType.MultiPoint;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Arc") == 0) {
                shapeType = DRAROVEL_ShapeType.Arc;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Polygon") == 0) {
                shapeType = DRAROVEL_ShapeType.Polygon;
            }
            else {
                shapeType = DRAROVEL_ShapeType.Unknown;
            }

            // Same mapping for dimensions. The Initialize default is XY, but an unmatched text
            // such as "XZ" still falls back to Unknown, not XY.
            text = op.ParamAsString(DimensionTypeParam);
            DRAROVEL_DimensionType dimension;
            if (LorlaRel.RTL.__Global.CompareText(text, "Unknown") == 0) {
                dimension = DRAROVEL_DimensionType.Unknown;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "XY") == 0) {
                dimension = DRAROVEL_DimensionType.XY;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "XYZ") == 0) {
                dimension = DRAROVEL_DimensionType.XYZ;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "XYM") == 0) {
                dimension = DRAROVEL_DimensionType.XYM;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "XYZM") == 0) {
                dimension = DRAROVEL_DimensionType.XYZM;
            }
            else {
                dimension = DRAROVEL_DimensionType.Unknown;
            }

            // As in the pixel creator, an empty Path gives an in-memory layer and otherwise
            // GisCreateLayer picks the class. The cast throws if the result is not a vector layer.
            if (LorlaRel.RTL.__Global.IsStringEmpty(path)) {
                layer = new DRAROVEL_LayerVector();
            }
            else {
                layer = (DRAROVEL_LayerVector)__Global.GisCreateLayer(layerName, path);
            }

            layer.Name = layerName;
            // The coordinate system is set on the layer before Build, because this Build overload
            // takes only the path, extent, shape and dimension.
            layer.CS = cs;
            layer.Build(
            path,
            extent,
            shapeType,
            dimension);
            if (op.ParamAsBool("Save", true)) {
                layer.SaveAll();
            }

            op.Parent.GIS.Add(layer);
            text = op.ParamAsString("Result");
            op.Parent.SetVar(text, layer);
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineCreateLayerVector.MetaClass.Instance;
        }

        public PipelineCreateLayerVector(DRAROVEL_Pipeline pipeline, string name, int line) : base(pipeline, name, line)
        {
        }

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly PipelineCreateLayerVector.MetaClass Instance;
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new PipelineCreateLayerVector.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineCreateLayerVector);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineCreateLayerVector(_pipeline, _name, _line);
            }
        }
    }

    /// <summary>
    /// Adds one attribute field to an existing vector layer named by the Layer parameter. It
    /// creates no layer and sets no variable.
    /// </summary>
    internal class PipelineFieldAdd : DRAROVEL_PipelineOperationAbstract
    {
        public const string TypeParam = "Type";
        public const string WidthParam = "Width";
        public const string DecimalParam = "Decimal";
        public const string DefaultFieldName = "NewField";
        /// <summary>
        /// These match the IntToStr(6) and IntToStr(0) defaults in Initialize and the literal
        /// fallbacks in Execute.
        /// </summary>
        public const int DefaultWidth = 6;
        public const int DefaultDecimal = 0;
        public override void Initialize()
        {
            PipelineFieldAdd op;
            op = this;
            op.defineParam(
                "Layer",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                true,
                "$layer1",
                "");
            op.defineParam(
                "Name",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                true,
                DefaultFieldName,
                "");
            // Type lists five texts, and Execute maps each of them to a DRAROVEL_FieldType.
            op.defineParam(
                TypeParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                true,
                "Number",
                "!String|Number|Float|Boolean|Date");
            op.defineParam(
                WidthParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                LorlaRel.RTL.__Global.IntToStr(6),
                "");
            op.defineParam(
                DecimalParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                LorlaRel.RTL.__Global.IntToStr(0),
                "");
        }

        /// <summary>
        /// Name, Width and Decimal fall back to "NewField", 6 and 0. For example, Type "Float" with
        /// Width 10 and Decimal 3 calls AddField with the name, Float, 10 and 3.
        /// </summary>
        public override void Execute()
        {
            PipelineFieldAdd op;
            op = this;
            string text;
            DRAROVEL_LayerVector layer;
            DRAROVEL_FieldType fieldType;
            string fieldName;
            fieldName = op.ParamAsString("Name", DefaultFieldName);
            int width;
            width = op.ParamAsInt(WidthParam, 6);
            int decimals;
            decimals = op.ParamAsInt(DecimalParam, 0);
            layer = op.ParamAsLayerVector("Layer");
            text = op.ParamAsString(TypeParam);
            // Unmatched type texts fall back to Number, the same value as the Initialize default.
            if (LorlaRel.RTL.__Global.CompareText(text, "String") == 0) {
                fieldType = DRAROVEL_FieldType.String;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Number") == 0) {
                fieldType = DRAROVEL_FieldType.Number;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Float") == 0) {
                fieldType = DRAROVEL_FieldType.Float;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Boolean") == 0) {
                fieldType = DRAROVEL_FieldType.Boolean;
            }
            else if (LorlaRel.RTL.__Global.CompareText(text, "Date") == 0) {
                fieldType = DRAROVEL_FieldType.Date;
            }
            else {
                fieldType = DRAROVEL_FieldType.Number;
            }

            layer.AddField(fieldName, fieldType, width, decimals);
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineFieldAdd.MetaClass.Instance;
        }

        public PipelineFieldAdd(DRAROVEL_Pipeline pipeline, string name, int line) : base(pipeline, name, line)
        {
        }

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly PipelineFieldAdd.MetaClass Instance;
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new PipelineFieldAdd.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineFieldAdd);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineFieldAdd(_pipeline, _name, _line);
            }
        }
    }

    /// <summary>
    /// Applies a colour ramp to an existing pixel layer. Value bounds and step sizes are derived
    /// from the layer when they are not given.
    /// </summary>
    internal class PipelineGenerateRamp : DRAROVEL_PipelineOperationAbstract
    {
        public const string StartColorParam = "StartColor";
        public const string MidColorParam = "MidColor";
        public const string EndColorParam = "EndColor";
        public const string MinValueParam = "MinValue";
        public const string MidValueParam = "MidValue";
        public const string MaxValueParam = "MaxValue";
        public const string UseMiddleParam = "UseMiddle";
        /// <summary>
        /// DefaultUseMiddle and DefaultColorSpace repeat the literal true and "HSL" that Initialize
        /// and Execute use directly.
        /// </summary>
        public const bool DefaultUseMiddle = true;
        public const string RampIntervalParam = "RampInterval";
        public const string LegendIntervalParam = "LegendInterval";
        public const string ColorSpaceParam = "ColorSpace";
        public const string ColorSpaceRgb = "RGB";
        public const string ColorSpaceHsl = "HSL";
        public const string ColorSpaceHsl360 = "HSL360";
        public const string DefaultColorSpace = "HSL";
        public override void Initialize()
        {
            PipelineGenerateRamp op;
            op = this;
            op.defineParam(
                "Layer",
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                true,
                "$layer1",
                "");
            op.defineParam(
                StartColorParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                MidColorParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                EndColorParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            // Min, Mid and Max have empty defaults, so Execute's fallbacks, which are taken from
            // the layer, apply.
            op.defineParam(
                MinValueParam,
                DRAROVEL_PipelineParameterType.Float,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                MidValueParam,
                DRAROVEL_PipelineParameterType.Float,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                MaxValueParam,
                DRAROVEL_PipelineParameterType.Float,
                Double.NaN,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                UseMiddleParam,
                DRAROVEL_PipelineParameterType.Boolean,
                Double.NaN,
                Double.NaN,
                false,
                LorlaRel.RTL.__Global.BoolToStr(true, false),
                "");
            // Both intervals pass 0 as the third argument and have empty defaults. Execute derives
            // their fallbacks from the value range.
            op.defineParam(
                RampIntervalParam,
                DRAROVEL_PipelineParameterType.Float,
                0,
                Double.NaN,
                false,
                "",
                "");
            op.defineParam(
                LegendIntervalParam,
                DRAROVEL_PipelineParameterType.Float,
                0,
                Double.NaN,
                false,
                "",
                "");
            // ColorSpace offers HSL, HSL360 and RGB, and Execute treats any other text as HSL.
            op.defineParam(
                ColorSpaceParam,
                DRAROVEL_PipelineParameterType.String,
                Double.NaN,
                Double.NaN,
                false,
                "HSL",
                "HSL|HSL360|RGB");
        }

        /// <summary>
        /// Busy state is opened with BusyPrepare at the start and released in a finally block, so the
        /// release pairs with the prepare on every path.
        /// </summary>
        public override void Execute()
        {
            PipelineGenerateRamp op;
            op = this;
            string layerName;
            string colorSpace;
            DRAROVEL_LayerPixel layer;
            object source;
            layer = null;
            op.Parent.GIS.BusyPrepare(this, Name);
            try {
            // The Layer text is looked up first as a pipeline variable and, only if that returns
            // null, as a layer name in GIS. It can therefore name a variable set by an earlier
            // operation or a layer already in GIS. A variable holding something other than a pixel
            // layer is not retried in GIS and leads to the error below.
            layerName = op.ParamAsString("Layer");
            source = op.Parent.GetVar(layerName);
            if (source == null) {
                source = op.Parent.GIS.Get(layerName);
            }
            if (source is DRAROVEL_LayerPixel) {
                layer = source as DRAROVEL_LayerPixel;
            }
            else {
                // Logging the error ends execution here, since the code below reads MinHeight
                // from layer, which is still null at this point.
                op.LogError(
                    LorlaRel.RTL.__Global.Format(
                    "Layer \"%s\" does not exists or is wrong type",
                    new object[] { layerName }));
                return;
            }

            // Colours default to Blue, Lime and Red for the start, middle and end.
            DRAROVEL_Color startColor;
            startColor = op.ParamAsColor(StartColorParam, DRAROVEL_Color.Blue);
            DRAROVEL_Color midColor;
            midColor = op.ParamAsColor(MidColorParam, DRAROVEL_Color.Lime);
            DRAROVEL_Color endColor;
            endColor = op.ParamAsColor(EndColorParam, DRAROVEL_Color.Red);
            colorSpace = op.ParamAsString(ColorSpaceParam);
            DRAROVEL_ColorInterpolationMode mode;
            if (LorlaRel.RTL.__Global.CompareText(colorSpace, ColorSpaceRgb) == 0) {
                mode = DRAROVEL_ColorInterpolationMode.RGB;
            }
            else if (LorlaRel.RTL.__Global.CompareText(colorSpace, "HSL") == 0) {
                mode = DRAROVEL_ColorInterpolationMode.HSL;
            }
            else if (LorlaRel.RTL.__Global.CompareText(colorSpace, ColorSpaceHsl360) == 0) {
                mode = DRAROVEL_ColorInterpolationMode.HSL360;
            }
            else {
                mode = DRAROVEL_ColorInterpolationMode.HSL;
            }

            Single minValue;
            Single maxValue;
            Single midValue;
            // Bounds default to the layer's MinHeight and MaxHeight. The middle defaults to the
            // mean of the bounds actually chosen, so an explicit MinValue shifts it. For example,
            // min 0 and max 200 give a mid of 100, a ramp interval of 2 and a legend interval of
            // 20. All of these values are narrowed to Single.
            minValue = (Single)op.ParamAsFloat(
                MinValueParam,
                layer.MinHeight);
            maxValue = (Single)op.ParamAsFloat(
                MaxValueParam,
                layer.MaxHeight);
            midValue = (Single)op.ParamAsFloat(
                MidValueParam,
                (minValue + maxValue) / 2);
            Single rampInterval;
            Single legendInterval;
            bool useMiddle;
            useMiddle = op.ParamAsBool(
                UseMiddleParam,
                true);
            // The ramp step defaults to a hundredth, and the legend step to a tenth, of maxValue
            // minus minValue. When min equals max, both steps are 0.
            rampInterval = (Single)op.ParamAsFloat(
                RampIntervalParam,
                (maxValue - minValue) / 100);
            legendInterval = (Single)op.ParamAsFloat(
                LegendIntervalParam,
                (maxValue - minValue) / 10);
            // The GIS busy handler is attached to the layer before GenerateRamp runs.
            layer.FOnBusy = op.Parent.GIS.AssignedBusyEvent();
            layer.GenerateRamp(
            startColor,
            midColor,
            endColor,
            minValue,
            midValue,
            maxValue,
            useMiddle,
            rampInterval,
            legendInterval,
            null,
            true,
            mode);
            }
            finally {
            Parent.GIS.BusyRelease(
            this);
            }
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineGenerateRamp.MetaClass.Instance;
        }

        public PipelineGenerateRamp(DRAROVEL_Pipeline pipeline, string name, int line) : base(pipeline, name, line)
        {
        }

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly PipelineGenerateRamp.MetaClass Instance;
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new PipelineGenerateRamp.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineGenerateRamp);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineGenerateRamp(_pipeline, _name, _line);
            }
        }
    }
}
