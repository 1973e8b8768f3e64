using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Internal. Utility class.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public static class ImageUtil
    {
        #region Dark Theme auxiliary stuff

        internal readonly static Image AppMenuArrow;
        internal readonly static Image AppMenuBackArrow;
        internal readonly static Image AppMenuBackArrowDark;

        #endregion

        #region DragCursor

        /// <summary>
        /// Returns the drag cursor image.
        /// </summary>
        public readonly static Cursor DragMoveCursor = CreateCursor("DragMove.cur");

        #endregion

        #region GroupGlyph

        /// <summary>
        /// Returns the group's expand glyph image.
        /// </summary>
        public readonly static Image GroupGlyph = LoadImage("GroupGlyph.png");

        #endregion

        #region DefaultLargeImage

        /// <summary>
        /// Returns the default large image used on QAT.
        /// </summary>
        public readonly static Image DefaultLargeImage = LoadImage("OtherOptions.png");
		
		#endregion

		#region Embedded resources

        /// <summary>
        /// The namespace prefix of the embedded resources, including its trailing dot, found on the
        /// first lookup and reused afterwards.
        /// </summary>
        private static string _dummyResourcePrefix;
        private static Image miscSpritesheet;
        private static int totalMiscImages;

        /// <summary>
        /// Finds the first manifest resource ending in "." + name, ignoring case, and remembers
        /// everything before name as the prefix. For "A.B.GroupGlyph.png" the prefix is "A.B.".
        /// Returns null when nothing matches.
        /// </summary>
        private static Stream ExtractResources(Assembly thisExe, string name)
        {
            name = "." + name;
            string[] resources = thisExe.GetManifestResourceNames();

            Stream stream = null;
            for (int i = 0; i < resources.Length; i++)
            {
                string resource = resources[i];
                if (resource.EndsWith(name, StringComparison.OrdinalIgnoreCase))
                {
                    _dummyResourcePrefix = resource.Substring(0, resource.Length - name.Length + 1);
                    stream = thisExe.GetManifestResourceStream(resource);
                    break;
                }
            }
            return stream;
        }

        /// <summary>
        /// After the prefix is known, lookups use exact names, so name must match the resource's
        /// case. A missing name gives a null stream.
        /// </summary>
        private static Stream GetStreamEmbedded_(string name)
        {
            Assembly _myAssembly = Assembly.GetExecutingAssembly();

            if (_dummyResourcePrefix == null)
                return ExtractResources(_myAssembly, name);
            return _myAssembly.GetManifestResourceStream(_dummyResourcePrefix + name);
        }

        internal static Cursor CreateCursor(string filename)
        {
            return new Cursor(GetStreamEmbedded_(filename));
        }

        internal static Image LoadImage(string filename)
        {
            return Image.FromStream(GetStreamEmbedded_(filename));
        }

        /// <summary>
        /// The order must match the column order in MiscImages.png, because each value is used as
        /// the column index and the number of values as the column count.
        /// </summary>
        private enum MiscImageItem
        {
            AddLauncher,
            AddToHotItems,
            AddToQat,
            AutomaticColor,
            CopyAction,
            CutAction,
            DefaultImage,
            DeleteAction,
            FloatieActions,
            FloatieColor,
            FloatieImage,
            FloatieLocalize,
            FloatieMisc,
            FloatieText,
            ItemVisibility,
            LoadTemplate,
            MoreColors,
            PasteAction,
            RemoveFromHotItems,
            RemoveFromQat,
            RemoveLauncher,
            RibbonButton,
            RibbonCheckBox,
            RibbonColorPicker,
            RibbonComboBox,
            RibbonContextualTabGroup,
            RibbonControlHost,
            RibbonDatePicker,
            RibbonGallery,
            RibbonGroup,
            RibbonLabel,
            RibbonMenu,
            RibbonNumericBox,
            RibbonProgressBar,
            RibbonRadioButton,
            RibbonSeparator,
            RibbonSplitButton,
            RibbonTab,
            RibbonTextBox,
            RibbonTimePicker,
            RibbonToggleButton,
            RibbonToggleGroup,
            RibbonToolBar,
            RibbonTrackBar,
            SaveTemplate
        }

        /// <summary>
        /// Returns the add launcher image.
        /// </summary>
        public static Image AddLauncher
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.AddLauncher); }
        }

        /// <summary>
        /// Returns the add to hot items image.
        /// </summary>
        public static Image AddToHotItems
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.AddToHotItems); }
        }

        /// <summary>
        /// Returns the add to QAT image.
        /// </summary>
        public static Image AddToQat
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.AddToQat); }
        }

        /// <summary>
        /// Returns the automatic color image.
        /// </summary>
        internal static Image AutomaticColor2
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.AutomaticColor); }
        }

        /// <summary>
        /// Returns the copy action image.
        /// </summary>
        public static Image CopyAction
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.CopyAction); }
        }

        /// <summary>
        /// Returns the cut action image.
        /// </summary>
        public static Image CutAction
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.CutAction); }
        }

        /// <summary>
        /// Returns the default image used on instantiated items.
        /// </summary>
        public static Image DefaultImage
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.DefaultImage); }
        }

        /// <summary>
        /// Returns the delete action image.
        /// </summary>
        public static Image DeleteAction
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.DeleteAction); }
        }

        /// <summary>
        /// Returns the "Ribbon Floatie Actions" image.
        /// </summary>
        public static Image FloatieActions
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.FloatieActions); }
        }

        /// <summary>
        /// Returns the "Ribbon Floatie Color" image.
        /// </summary>
        public static Image FloatieColor
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.FloatieColor); }
        }

        /// <summary>
		/// Returns the "Ribbon Floatie Image" image.
		/// </summary>
		public static Image FloatieImage
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.FloatieImage); }
        }

        internal static Image FloatieLocalize2
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.FloatieLocalize); }
        }

        /// <summary>
        /// Returns the "Ribbon Floatie Misc" image used by RibbonFloatie.
        /// </summary>
        public static Image FloatieMisc
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.FloatieMisc); }
        }

        /// <summary>
        /// Returns the "Ribbon Floatie Text" image.
        /// </summary>
        public static Image FloatieText
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.FloatieText); }
        }

        /// <summary>
        /// Returns the Item Visibility image.
        /// </summary>
        public static Image ItemVisibility
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.ItemVisibility); }
        }

        /// <summary>
        /// Returns the Load Template image.
        /// </summary>
        public static Image LoadTemplate
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.LoadTemplate); }
        }

        internal static Image MoreColors2
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.MoreColors); }
        }

        /// <summary>
        /// Returns the paste action image.
        /// </summary>
        public static Image PasteAction
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.PasteAction); }
        }

        /// <summary>
        /// Returns the remove from hot items image.
        /// </summary>
        public static Image RemoveFromHotItems
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RemoveFromHotItems); }
        }

        /// <summary>
        /// Returns the remove from QAT image.
        /// </summary>
        public static Image RemoveFromQat
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RemoveFromQat); }
        }

        /// <summary>
        /// Returns the remove launcher image.
        /// </summary>
        public static Image RemoveLauncher
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RemoveLauncher); }
        }

        /// <summary>
        /// Returns the ribbon button image.
        /// </summary>
        public static Image RibbonButton
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonButton); }
        }

        /// <summary>
        /// Returns the ribbon checkbox image.
        /// </summary>
        public static Image RibbonCheckBox
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonCheckBox); }
        }

        /// <summary>
        /// Returns the ribbon radio button image.
        /// </summary>
        public static Image RibbonRadioButton
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonRadioButton); }
        }

        /// <summary>
        /// Returns the ribbon color picker image.
        /// </summary>
        public static Image RibbonColorPicker
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonColorPicker); }
        }

        /// <summary>
        /// Returns the ribbon combobox image.
        /// </summary>
        public static Image RibbonComboBox
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonComboBox); }
        }

        /// <summary>
        /// Returns the ribbon contextual tab group image.
        /// </summary>
        public static Image RibbonContextualTabGroup
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonContextualTabGroup); }
        }

        /// <summary>
        /// Returns the ribbon control host image. This can be any control.
        /// </summary>
        public static Image RibbonControlHost
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonControlHost); }
        }

        /// <summary>
        /// Returns the ribbon date picker image.
        /// </summary>
        public static Image RibbonDatePicker
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonDatePicker); }
        }

        /// <summary>
        /// Returns the ribbon gallery image.
        /// </summary>
        public static Image RibbonGallery
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonGallery); }
        }

        /// <summary>
        /// Returns the ribbon group image.
        /// </summary>
        public static Image RibbonGroup
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonGroup); }
        }

        /// <summary>
        /// Returns the ribbon label image.
        /// </summary>
        public static Image RibbonLabel
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonLabel); }
        }

        /// <summary>
        /// Returns the ribbon menu image.
        /// </summary>
        public static Image RibbonMenu
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonMenu); }
        }

        /// <summary>
        /// Returns the ribbon numeric box image.
        /// </summary>
        public static Image RibbonNumericBox
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonNumericBox); }
        }

        /// <summary>
        /// Returns the ribbon progress bar image.
        /// </summary>
        public static Image RibbonProgressBar
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonProgressBar); }
        }

        /// <summary>
        /// Returns the ribbon separator image.
        /// </summary>
        public static Image RibbonSeparator
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonSeparator); }
        }

        /// <summary>
        /// Returns the ribbon split button image.
        /// </summary>
        public static Image RibbonSplitButton
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonSplitButton); }
        }

        /// <summary>
        /// Returns the ribbon tab image.
        /// </summary>
        public static Image RibbonTab
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonTab); }
        }

        /// <summary>
        /// Returns the ribbon text box image.
        /// </summary>
        public static Image RibbonTextBox
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonTextBox); }
        }

        /// <summary>
        /// Returns the ribbon time picker image.
        /// </summary>
        public static Image RibbonTimePicker
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonTimePicker); }
        }

        /// <summary>
        /// Returns the ribbon toggle button image.
        /// </summary>
        public static Image RibbonToggleButton
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonToggleButton); }
        }

        /// <summary>
        /// Returns the ribbon toggle group image.
        /// </summary>
        public static Image RibbonToggleGroup
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonToggleGroup); }
        }

        /// <summary>
        /// Returns the ribbon tool bar image.
        /// </summary>
        public static Image RibbonToolBar
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonToolBar); }
        }

        /// <summary>
        /// Returns the ribbon track bar image.
        /// </summary>
        public static Image RibbonTrackBar
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.RibbonTrackBar); }
        }

        /// <summary>
        /// Returns the Save Template image.
        /// </summary>
        public static Image SaveTemplate
        {
            get { return GetMiscImageFromSpritesheet(MiscImageItem.SaveTemplate); }
        }

        /// <summary>
        /// Each image is cut once and cached, so every getter returns the same shared Image
        /// instance.
        /// </summary>
        private static Dictionary<MiscImageItem, Image> MiscImageCollection = new Dictionary<MiscImageItem, Image>();

        /// <summary>
        /// Loads the sprite sheet on first use and then cuts out the column for index. There is no
        /// locking here.
        /// </summary>
        private static Image GetMiscImageFromSpritesheet(MiscImageItem index)
        {
            Image img;
            if (!MiscImageCollection.TryGetValue(index, out img))
            {
                if (miscSpritesheet == null)
                {
                    miscSpritesheet = LoadImage("MiscImages.png");
                    // The column count comes from the enum, so adding a value without adding a
                    // sprite column changes where every column is cut.
                    totalMiscImages = Enum.GetNames(typeof(MiscImageItem)).Length;
                }

                img = UiHelpers.ExtractImageColumn(miscSpritesheet, (int)index, totalMiscImages);
                MiscImageCollection.Add(index, img);
            }
            return img;
        }

        /// <summary>
        /// Runs before any static member is first used. Embedded resources must exist with these
        /// names.
        /// </summary>
        static ImageUtil()
        {
            AppMenuArrow = LoadImage("AppMenuArrow.png");
            AppMenuBackArrow = LoadImage("AppMenuBackArrow.png");
            AppMenuBackArrowDark = LoadImage("AppMenuBackArrow_Dark.png");
        }
        #endregion
    }
}
