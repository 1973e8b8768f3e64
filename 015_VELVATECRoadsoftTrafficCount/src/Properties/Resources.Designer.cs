namespace VELVATEC.Roadsoft.TrafficCount.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELVATEC.Roadsoft.TrafficCount.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap add32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap application_form
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("application_form", resourceCulture); }
        }

        internal static System.Drawing.Bitmap box
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("box", resourceCulture); }
        }

        internal static System.Drawing.Icon building
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("building", resourceCulture); }
        }

        internal static System.Drawing.Bitmap building_add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("building_add", resourceCulture); }
        }

        internal static System.Drawing.Bitmap building_delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("building_delete", resourceCulture); }
        }

        internal static System.Drawing.Bitmap building_edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("building_edit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap building1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("building1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bullet_delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bullet_delete", resourceCulture); }
        }

        internal static System.Drawing.Bitmap bullet_disk
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bullet_disk", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Calculate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Calculate", resourceCulture); }
        }

        internal static System.Drawing.Icon calculator_edit_icon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("calculator_edit_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap car
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("car", resourceCulture); }
        }

        internal static System.Drawing.Bitmap car_add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("car_add", resourceCulture); }
        }

        internal static System.Drawing.Icon car_add_icon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("car_add_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap car_blue
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("car_blue", resourceCulture); }
        }

        internal static System.Drawing.Bitmap car_conv
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("car_conv", resourceCulture); }
        }

        internal static System.Drawing.Bitmap car_delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("car_delete", resourceCulture); }
        }

        internal static System.Drawing.Icon car1
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("car1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap car45
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("car45", resourceCulture); }
        }

        internal static System.Drawing.Icon chart_curve
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("chart_curve", resourceCulture); }
        }

        internal static System.Drawing.Bitmap chart_curve_add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("chart_curve_add", resourceCulture); }
        }

        internal static System.Drawing.Icon Counter
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("Counter", resourceCulture); }
        }

        internal static System.Drawing.Bitmap database_edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("database_edit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap database_lightning
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("database_lightning", resourceCulture); }
        }

        internal static System.Drawing.Bitmap diskette
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("diskette", resourceCulture); }
        }

        internal static System.Drawing.Bitmap dumptruck
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("dumptruck", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ExportFromDatabase_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ExportFromDatabase_16x16", resourceCulture); }
        }

        internal static System.Drawing.Icon ExportFromDatabase_32x32
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("ExportFromDatabase_32x32", resourceCulture); }
        }

        internal static System.Drawing.Icon find_icon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("find_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Hand_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Hand_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ImportToDatabase_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ImportToDatabase_16x16", resourceCulture); }
        }

        internal static System.Drawing.Icon ImportToDatabase_32x32_icon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("ImportToDatabase_32x32_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap layers
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("layers", resourceCulture); }
        }

        internal static System.Drawing.Bitmap line_split
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("line_split", resourceCulture); }
        }

        internal static System.Drawing.Icon lorry
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("lorry", resourceCulture); }
        }

        internal static System.Drawing.Bitmap lorry_add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("lorry_add", resourceCulture); }
        }

        internal static System.Drawing.Icon lorry_flatbed
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("lorry_flatbed", resourceCulture); }
        }

        internal static System.Drawing.Bitmap map_edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("map_edit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap map_magnify
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("map_magnify", resourceCulture); }
        }

        internal static System.Drawing.Icon map_magnify_icon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("map_magnify_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap page_tick
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("page_tick", resourceCulture); }
        }

        internal static System.Drawing.Bitmap question_mark_gray_bold
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("question_mark_gray_bold", resourceCulture); }
        }

        internal static System.Drawing.Bitmap question_mark_orange1_bold
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("question_mark_orange1_bold", resourceCulture); }
        }

        internal static System.Drawing.Bitmap save_close
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_close", resourceCulture); }
        }

        internal static System.Drawing.Bitmap SaveAdd_16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SaveAdd_16", resourceCulture); }
        }

        internal static System.Drawing.Icon SelectedSegments_icon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("SelectedSegments_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap SelectSegments
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SelectSegments", resourceCulture); }
        }

        internal static System.Drawing.Bitmap split
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("split", resourceCulture); }
        }

        internal static System.Drawing.Bitmap split32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("split32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_go
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_go", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tool_select_clear
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tool_select_clear", resourceCulture); }
        }
    }
}
