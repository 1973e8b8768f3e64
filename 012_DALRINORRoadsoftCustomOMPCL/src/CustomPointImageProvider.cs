/*
 * Builds one static catalogue of images for custom points, tagged by size, by action and with a
 * Custom tag, and hands it to the shared ImageProvider base. The static constructor fills the
 * default module icon and the list once per type; every instance then passes those same two
 * objects to the base, so all providers share one list. Add images come first at five sizes, then
 * edit images at the same sizes, then the Stormwater delete, help and map sets in that order.
 */
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    using DALRINOR.Roadsoft.Custom.OM.PCL.Properties;
    using Stormwater.OM.PCL;
    using System.Linq;

    public sealed class CustomPointImageProvider : DALRINOR.Roadsoft.Shared.PCL.ImageProvider
    {
        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so _Default
        /// and _Bag are filled before the instance constructor reads them.
        /// </summary>
        static CustomPointImageProvider()
        {
            // The default item carries only the Module tag and reads the bundled DefaultIcon
            // resource.
            _Default = new DALRINOR.Roadsoft.Shared.PCL.ImageItem(() => Resources.DefaultIcon, new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Module });
            // Each add image is given as a delegate, so its UserIcon check runs whenever that
            // delegate is invoked and reads the module type as it is at that time. A UserIcon that
            // is null or empty falls back to a bundled icon: add16 for the 16x16 item and add32
            // for the 32x32 through 128x128 items; a non-empty UserIcon is returned unchanged for
            // all five sizes. The edit items always use the bundled edit resource.
            _Bag = new List<DALRINOR.Roadsoft.Shared.PCL.ImageItem>()
            {
                new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon != null && App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon.Any()
                                                                ? App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon
                                                                : Resources.add16,
                                      new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size16x16, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Add, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }
                ),
                new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon != null && App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon.Any()
                                                                ? App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon
                                                                : Resources.add32,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size32x32, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Add, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon != null && App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon.Any()
                                                                ? App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon
                                                                : Resources.add32,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size48x48, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Add, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon != null && App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon.Any()
                                                                ? App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon
                                                                : Resources.add32,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size64x64, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Add, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon != null && App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon.Any()
                                                                ? App.CustomPoint.DBContext.CustomPoint.RoadsoftModuleType.UserIcon
                                                                : Resources.add32,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size128x128, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Add, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>Resources.edit,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size16x16, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Edit, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>Resources.edit,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size32x32, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Edit, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>Resources.edit,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size48x48, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Edit, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>Resources.edit,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size64x64, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Edit, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
                                  new DALRINOR.Roadsoft.Shared.PCL.ImageItem(()=>Resources.edit,
                                          new List<DALRINOR.Roadsoft.Shared.PCL.ImageTag>() { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size128x128, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Edit, new DALRINOR.Roadsoft.Shared.PCL.ImageTag("Custom") }),
            };

            // The Stormwater resource sets supply the delete, help and map images, so this
            // provider has no resources of its own for those actions; they are appended after the
            // custom add and edit items.
            _Bag.AddRange(StormwaterImageResources.Delete);
            _Bag.AddRange(StormwaterImageResources.Help);
            _Bag.AddRange(StormwaterImageResources.Map);
        }

        /// <summary>
        /// Default item handed to the base constructor together with the list; assigned only in the
        /// static constructor.
        /// </summary>
        private static readonly DALRINOR.Roadsoft.Shared.PCL.ImageItem _Default;
        /// <summary>
        /// One list shared by every instance; readonly fixes the reference, not the contents.
        /// </summary>
        private static readonly List<DALRINOR.Roadsoft.Shared.PCL.ImageItem> _Bag;

        /// <summary>
        /// No per-instance state: each new provider is built from the same static list and default
        /// item.
        /// </summary>
        public CustomPointImageProvider()
            : base(_Bag, _Default)
        {
        }
    }
}
