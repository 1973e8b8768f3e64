// The images of VELVATEC.Roadsoft.Shared are not in the tree: every resource here is a blank
// placeholder of the usual size (32 pixels for the "_big" and "32" images, else 16).
using System.Collections.Generic;
using System.Drawing;

namespace VELVATEC.Roadsoft.Shared.Properties
{
    /// <summary>
    /// The shared button and menu images of the Roadsoft programs.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// One cached bitmap per name: every get of a name returns the same instance, so a caller
        /// must not dispose it or draw into it, or every other user sees the change.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> _Images = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Icons have their own cache, so an icon and an image may share a name.
        /// </summary>
        private static readonly Dictionary<string, Icon> _Icons = new Dictionary<string, Icon>();

        /// <summary>
        /// size counts only on the first request for a name. Later requests get the cached bitmap
        /// whatever size they pass.
        /// </summary>
        private static Bitmap Image(string name, int size = 16)
        {
            Bitmap image;
            if (!_Images.TryGetValue(name, out image))
                _Images[name] = image = new Bitmap(size, size);
            return image;
        }

        private static Icon Icon(string name)
        {
            Icon icon;
            if (!_Icons.TryGetValue(name, out icon))
                _Icons[name] = icon = System.Drawing.Icon.FromHandle(new Bitmap(16, 16).GetHicon());
            return icon;
        }

        /// <summary>
        /// nameof keys the cache by the property's name, so renaming a property changes its key.
        /// </summary>
        public static Bitmap accept => Image(nameof(accept));
        public static Bitmap add => Image(nameof(add));
        public static Bitmap arrow_refresh => Image(nameof(arrow_refresh));
        public static Bitmap basin_draw16 => Image(nameof(basin_draw16));
        public static Bitmap book_edit => Image(nameof(book_edit));
        public static Bitmap cancel => Image(nameof(cancel));
        public static Bitmap cursor => Image(nameof(cursor));
        public static Icon defaults_icon => Icon(nameof(defaults_icon));
        public static Bitmap delete => Image(nameof(delete));
        public static Bitmap disk => Image(nameof(disk));
        public static Bitmap edit => Image(nameof(edit));
        public static Icon field_visibility_icon => Icon(nameof(field_visibility_icon));
        public static Bitmap find => Image(nameof(find));
        public static Bitmap folder_find => Image(nameof(folder_find));
        public static Bitmap folder_key => Image(nameof(folder_key));
        public static Bitmap image => Image(nameof(image));
        public static Bitmap Key_Add => Image(nameof(Key_Add));
        public static Bitmap Key_Info => Image(nameof(Key_Info));
        public static Bitmap Map_Annotation => Image(nameof(Map_Annotation));
        public static Icon Map_annotation_ico => Icon(nameof(Map_annotation_ico));
        public static Bitmap map_go => Image(nameof(map_go));
        public static Bitmap menu_defaults => Image(nameof(menu_defaults));
        public static Icon multi_edit_icon => Icon(nameof(multi_edit_icon));
        public static Bitmap options => Image(nameof(options));
        public static Icon Options_icon => Icon(nameof(Options_icon));
        public static Bitmap pan => Image(nameof(pan));
        /// <summary>
        /// The 32-pixel images pass their size. All others take the default of 16.
        /// </summary>
        public static Bitmap pan_big => Image(nameof(pan_big), 32);
        public static Bitmap printer => Image(nameof(printer));
        public static Bitmap reminder => Image(nameof(reminder));
        public static Bitmap report => Image(nameof(report));
        public static Bitmap save => Image(nameof(save));
        public static Bitmap segment16 => Image(nameof(segment16));
        public static Bitmap segment32 => Image(nameof(segment32), 32);
        public static Bitmap table_multiple => Image(nameof(table_multiple));
        public static Bitmap tool_select_bare => Image(nameof(tool_select_bare));
        public static Bitmap undo_blue => Image(nameof(undo_blue));
        public static Bitmap undo_green => Image(nameof(undo_green));
        public static Bitmap weather_clouds => Image(nameof(weather_clouds));
        public static Bitmap zoom_extend => Image(nameof(zoom_extend));
        public static Bitmap zoom_extend_big => Image(nameof(zoom_extend_big), 32);
        public static Bitmap zoom_fit => Image(nameof(zoom_fit));
        public static Bitmap zoom_fit_big => Image(nameof(zoom_fit_big), 32);
        public static Bitmap zoom_gps_big => Image(nameof(zoom_gps_big), 32);
        public static Bitmap zoom_in => Image(nameof(zoom_in));
        public static Bitmap zoom_in_big => Image(nameof(zoom_in_big), 32);
        public static Bitmap Zoom_Jurisdiction => Image(nameof(Zoom_Jurisdiction));
        public static Icon zoom_jurisdiction_icon => Icon(nameof(zoom_jurisdiction_icon));
        public static Bitmap zoom_out => Image(nameof(zoom_out));
        public static Bitmap zoom_out_big => Image(nameof(zoom_out_big), 32);
        public static Bitmap Zoom_to__layer_name__Extent => Image(nameof(Zoom_to__layer_name__Extent));
        public static Bitmap Zoom_to_Full_Extent => Image(nameof(Zoom_to_Full_Extent));
        public static Bitmap Zoom_to_Full_Extent_Big => Image(nameof(Zoom_to_Full_Extent_Big), 32);
        public static Bitmap Zoom_to_Selection => Image(nameof(Zoom_to_Selection));
        public static Bitmap Zoom_to_Selection_Big => Image(nameof(Zoom_to_Selection_Big), 32);
    }
}
