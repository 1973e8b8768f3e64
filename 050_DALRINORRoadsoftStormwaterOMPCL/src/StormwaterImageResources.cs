/*
 * Groups image entries under Delete, Help and Map getters. Each entry pairs a delegate that
 * returns an image from Resources with a list of tags, and each getter builds a new list on every
 * access. Delete and Help each offer the same picture at five sizes from 16x16 to 128x128, tagged
 * with both its size and its action, so a consumer can choose an image by tag.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Properties;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public static class StormwaterImageResources
    {
        #region Actions
        public static IEnumerable<ImageItem> Delete
        {
            get
            {
                var images = new List<ImageItem>();
                // The lambda is stored rather than the image, so Resources.delete16 is read only
                // when that delegate is called, not when the list is built.
                images.Add(new ImageItem(() => { return Resources.delete16; }, new List<ImageTag>() { ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Delete }));
                images.Add(new ImageItem(() => { return Resources.delete32; }, new List<ImageTag>() { ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Delete }));
                images.Add(new ImageItem(() => { return Resources.delete48; }, new List<ImageTag>() { ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Delete }));
                images.Add(new ImageItem(() => { return Resources.delete64; }, new List<ImageTag>() { ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Delete }));
                // This entry pairs Size128x128 with the Delete tag, so a lookup for Delete at
                // 128x128 matches only this item among the five.
                images.Add(new ImageItem(() => { return Resources.delete128; }, new List<ImageTag>() { ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Delete }));
                return images;
            }
        }
        #endregion

        #region Help
        public static IEnumerable<ImageItem> Help
        {
            get
            {
                var images = new List<ImageItem>();
                // Same five-size pattern as Delete, using the blue help images and the Help action
                // tag.
                images.Add(new ImageItem(() => { return Resources.help_blue16; }, new List<ImageTag>() { ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Help }));
                images.Add(new ImageItem(() => { return Resources.help_blue32; }, new List<ImageTag>() { ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Help }));
                images.Add(new ImageItem(() => { return Resources.help_blue48; }, new List<ImageTag>() { ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Help }));
                images.Add(new ImageItem(() => { return Resources.help_blue64; }, new List<ImageTag>() { ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Help }));
                images.Add(new ImageItem(() => { return Resources.help_blue128; }, new List<ImageTag>() { ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Help }));
                return images;
            }
        }
        #endregion

        #region Map
        public static IEnumerable<ImageItem> Map
        {
            get
            {
                // Seven map entries, each carrying a single map tag and, unlike Delete and Help,
                // no size tag, so they cannot be told apart by size.
                var images = new List<ImageItem>();
                images.Add(new ImageItem(() => { return Resources.map_TemporaryShape48; }, new List<ImageTag>() { RoadsoftMapTags.MapTemporaryShape }));
                images.Add(new ImageItem(() => { return Resources.map_ClickSelect48; }, new List<ImageTag>() { RoadsoftMapTags.MapClickSelect }));
                images.Add(new ImageItem(() => { return Resources.map_SelectShape48; }, new List<ImageTag>() { RoadsoftMapTags.MapSelect }));
                images.Add(new ImageItem(() => { return Resources.map_DragSelect48; }, new List<ImageTag>() { RoadsoftMapTags.MapDragSelect }));
                images.Add(new ImageItem(() => { return Resources.map_Pan48; }, new List<ImageTag>() { RoadsoftMapTags.MapPan }));
                images.Add(new ImageItem(() => { return Resources.map_EditMode48; }, new List<ImageTag>() { RoadsoftMapTags.MapEditMode }));
                images.Add(new ImageItem(() => { return Resources.map_Zoom48; }, new List<ImageTag>() { RoadsoftMapTags.MapZoom }));
                return images;
            }
        }
        #endregion
    }
}
