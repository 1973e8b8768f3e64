/*
 * Gathers the drainage basin icons into one tagged catalogue for the shared image provider. Each
 * entry pairs a delegate that reads a bitmap resource with a list of tags that describe its size
 * and purpose. Static setup runs in two steps: the field initializers build the 25 basin-specific
 * entries, then the static constructor appends shared stormwater image sets. Every instance then
 * hands the same static list and default item to the base class.
 */
using System.Collections.Generic;

using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    /// <summary>
    /// Sealed, so the catalogue can only be changed by editing the static members below.
    /// </summary>
    public sealed class DrainageBasinImageProvider : ImageProvider
    {
        /// <summary>
        /// Fallback image handed to the base class. It carries the Module and 48x48 tags but not
        /// the DrainageBasin tag that every entry in the list has.
        /// </summary>
        private static ImageItem _Default = new ImageItem(
            () => {return Properties.Resources.basin48png;},
            new List<ImageTag>() { ImageTag.Tags.Module, ImageTag.Tags.Size48x48 }
        );

        /// <summary>
        /// Holds 25 entries: five sizes (16, 32, 48, 64 and 128) of the plain basin icon, then five
        /// sizes for each of the Add, Delete, Edit and Draw actions. Only the five plain icons
        /// carry the Module tag, and all 25 carry a DrainageBasin tag built with nameof, so
        /// renaming that type also changes the tag text. Each lambda reads its resource property
        /// when the delegate is invoked, not when this list is built.
        /// </summary>
        private static readonly List<ImageItem> _Bag = new List<ImageItem>() {
            new ImageItem(
                () => {return Properties.Resources.basin16png;}, 
                new List<ImageTag>() {ImageTag.Tags.Module, ImageTag.Tags.Size16x16, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin32png;}, 
                new List<ImageTag>() {ImageTag.Tags.Module, ImageTag.Tags.Size32x32, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin48png;}, 
                new List<ImageTag>() {ImageTag.Tags.Module, ImageTag.Tags.Size48x48, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin64png;}, 
                new List<ImageTag>() {ImageTag.Tags.Module, ImageTag.Tags.Size64x64, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin128png;}, 
                new List<ImageTag>() {ImageTag.Tags.Module, ImageTag.Tags.Size128x128, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_add16;}, 
                new List<ImageTag>() {ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Add, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_add32;}, 
                new List<ImageTag>() {ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Add, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_add48;}, 
                new List<ImageTag>() {ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Add, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_add64;}, 
                new List<ImageTag>() {ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Add, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_add128;}, 
                new List<ImageTag>() {ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Add, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_delete16;}, 
                new List<ImageTag>() {ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Delete, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_delete32;}, 
                new List<ImageTag>() {ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Delete, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_delete48;}, 
                new List<ImageTag>() {ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Delete, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_delete64;}, 
                new List<ImageTag>() {ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Delete, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_delete128;}, 
                new List<ImageTag>() {ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Delete, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_edit16;}, 
                new List<ImageTag>() {ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Edit, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_edit32;}, 
                new List<ImageTag>() {ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Edit, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_edit48;}, 
                new List<ImageTag>() {ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Edit, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_edit64;}, 
                new List<ImageTag>() {ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Edit, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_edit128;}, 
                new List<ImageTag>() {ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Edit, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_draw16;}, 
                new List<ImageTag>() {ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Draw, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_draw32;}, 
                new List<ImageTag>() {ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Draw, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_draw48;}, 
                new List<ImageTag>() {ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Draw, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_draw64;}, 
                new List<ImageTag>() {ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Draw, new ImageTag(nameof(DrainageBasin))}
            ),
            new ImageItem(
                () => {return Properties.Resources.basin_draw128;}, 
                new List<ImageTag>() {ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Draw, new ImageTag(nameof(DrainageBasin))}
            )
        };

        /// <summary>
        /// Static field initializers run before this body, so the 25 basin entries above are
        /// already in the list when the shared sets are added. The list is readonly only as a
        /// reference, which is why entries can still be appended here.
        /// </summary>
        static DrainageBasinImageProvider()
        {
            // The shared Delete set is added after the basin-specific delete icons. The list then
            // holds two groups of images carrying the Delete action tag.
            _Bag.AddRange(StormwaterImageResources.Delete);
            // Adds the shared Help images, which have no basin-specific counterparts in this list.
            _Bag.AddRange(StormwaterImageResources.Help);
            // Adds the shared Map images last, so they come after every other entry in the list.
            _Bag.AddRange(StormwaterImageResources.Map);
        }

        /// <summary>
        /// Passes the static list and default to the base provider. Every instance receives the
        /// same list object, so the static constructor must finish filling it before the first
        /// instance is created, and the language runtime guarantees that order.
        /// </summary>
        public DrainageBasinImageProvider() : base(_Bag, _Default) 
        {
        }
    }
}
