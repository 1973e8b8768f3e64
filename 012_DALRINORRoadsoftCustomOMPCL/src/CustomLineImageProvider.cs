/*
 * Supplies the custom line's images as a shared bag of tagged, lazily evaluated image items plus a
 * default module icon. Add images at every size prefer the module type's user icon when it has any
 * elements. Edit images are fixed resources, and delete, help and map images come from the
 * stormwater resources. Every provider instance passes the same static bag and default to the base
 * class.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.BaseShapeLayer;
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
	public sealed class CustomLineImageProvider : ImageProvider
	{
		/// <summary>
		/// Passed to the base as the default item and tagged only as the module image.
		/// </summary>
		private static ImageItem _Default = new ImageItem(() => Properties.Resources.DefaultIcon, new List<ImageTag> { ImageTag.Tags.Module });
		/// <summary>
		/// Each lambda runs when its image is requested, not here, so the line context is opened at
		/// that time. The add items use the user icon when it is non-null and non-empty, and
		/// otherwise add16 for 16x16 and add32 for every larger size.
		/// </summary>
		static private readonly List<ImageItem> _Bag = new List<ImageItem>
		{
			new ImageItem(() => { return App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon != null && App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon.Any() ? App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon : Properties.Resources.add16; }, new List<ImageTag> { ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Add, new ImageTag("Custom") }),
            new ImageItem(() => { return App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon != null && App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon.Any() ? App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon : Properties.Resources.add32; }, new List<ImageTag> { ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Add, new ImageTag("Custom") }),
            new ImageItem(() => { return App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon != null && App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon.Any() ? App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon : Properties.Resources.add32; }, new List<ImageTag> { ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Add, new ImageTag("Custom") }),
            new ImageItem(() => { return App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon != null && App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon.Any() ? App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon : Properties.Resources.add32; }, new List<ImageTag> { ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Add, new ImageTag("Custom") }),
            new ImageItem(() => { return App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon != null && App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon.Any() ? App.CustomLine.DBContext.CustomLine.RoadsoftModuleType.UserIcon : Properties.Resources.add32; }, new List<ImageTag> { ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Add, new ImageTag("Custom") }),
            new ImageItem(() => { return Properties.Resources.edit; }, new List<ImageTag> { ImageTag.Tags.Size16x16, ImageTag.Tags.Actions.Edit, new ImageTag("Custom") }),
            new ImageItem(() => { return Properties.Resources.edit; }, new List<ImageTag> { ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Edit, new ImageTag("Custom") }),
            new ImageItem(() => { return Properties.Resources.edit; }, new List<ImageTag> { ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Edit, new ImageTag("Custom") }),
            new ImageItem(() => { return Properties.Resources.edit; }, new List<ImageTag> { ImageTag.Tags.Size64x64, ImageTag.Tags.Actions.Edit, new ImageTag("Custom") }),
            new ImageItem(() => { return Properties.Resources.edit; }, new List<ImageTag> { ImageTag.Tags.Size128x128, ImageTag.Tags.Actions.Edit, new ImageTag("Custom") }),
 		};
 
		/// <summary>
		/// Runs after the field initializers, so _Bag already holds the ten add and edit items when
		/// the shared delete, help and map items are appended.
		/// </summary>
		static CustomLineImageProvider()
		{
			_Bag.AddRange(StormwaterImageResources.Delete);
			_Bag.AddRange(StormwaterImageResources.Help);
			_Bag.AddRange(StormwaterImageResources.Map);
		}
		/// <summary>
		/// Every instance shares the same list, so anything appended to it shows in all providers.
		/// </summary>
		public CustomLineImageProvider() : base(_Bag, _Default) { }
	}
}
