/*
 * Supplies the drainage-pipe images to the shared ImageProvider base. Each entry pairs a lambda
 * that reads an embedded resource with a list of tags naming a pixel size and, for most entries,
 * an action and the "DrainagePipe" tag. The static fields build the catalogue once, and the static
 * constructor appends shared stormwater entries for delete, help and map. Every instance then
 * hands the same list and fallback item to the base constructor. Because the loaders are lambdas,
 * no bitmap resource is read while the list is built.
 */
using System.Collections.Generic;

using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    public sealed class DrainagePipeImageProvider : ImageProvider
	{
		/// <summary>
		/// Fallback item handed to the base constructor alongside the list. It carries the Module
		/// and 48x48 tags and loads the same pipe48png resource as the third entry of _Bag. Being
		/// static, one item is shared by all instances.
		/// </summary>
		private static ImageItem _Default = new ImageItem(() => Properties.Resources.pipe48png,
			new List<ImageTag>()
			{
				ImageTag.Tags.Module,
				ImageTag.Tags.Size48x48
			});

		/// <summary>
		/// Entries come in runs of five sizes: 16, 32, 48, 64 and 128 pixels. The Module icons come
		/// first, then the Add, Delete, Edit and Draw icons, which also carry the DrainagePipe tag,
		/// then the Link icons, which carry only size and action tags. The field is readonly only
		/// as a reference, so the static constructor can still append to the list.
		/// </summary>
		private static readonly List<ImageItem> _Bag = new List<ImageItem>()
		{
            new ImageItem(() => Properties.Resources.pipe16png, new List<ImageTag>()
            {
                ImageTag.Tags.Module,
                ImageTag.Tags.Size16x16
            }),
            new ImageItem(() => Properties.Resources.pipe32png, new List<ImageTag>()
            {
                ImageTag.Tags.Module,
                ImageTag.Tags.Size32x32
            }),
            new ImageItem(() => Properties.Resources.pipe48png, new List<ImageTag>()
            {
                ImageTag.Tags.Module,
                ImageTag.Tags.Size48x48
            }),
            new ImageItem(() => Properties.Resources.pipe64png, new List<ImageTag>()
            {
                ImageTag.Tags.Module,
                ImageTag.Tags.Size64x64
            }),
            new ImageItem(() => Properties.Resources.pipe128png, new List<ImageTag>()
            {
                ImageTag.Tags.Module,
                ImageTag.Tags.Size128x128
            }),
			new ImageItem(() => Properties.Resources.pipe16png,
				new List<ImageTag>()
				{
					ImageTag.Tags.Size16x16,
					ImageTag.Tags.Actions.Add,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_add32,
				new List<ImageTag>() {
					ImageTag.Tags.Size32x32,
					ImageTag.Tags.Actions.Add,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_add48,
				new List<ImageTag>() {
					ImageTag.Tags.Size48x48,
					ImageTag.Tags.Actions.Add,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_add64,
				new List<ImageTag>() {
					ImageTag.Tags.Size64x64,
					ImageTag.Tags.Actions.Add,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_add128,
				new List<ImageTag>() {
					ImageTag.Tags.Size128x128,
					ImageTag.Tags.Actions.Add,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_delete16,
				new List<ImageTag>() {
					ImageTag.Tags.Size16x16,
					ImageTag.Tags.Actions.Delete,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_delete32,
				new List<ImageTag>() {
					ImageTag.Tags.Size32x32,
					ImageTag.Tags.Actions.Delete,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_delete48,
				new List<ImageTag>() {
					ImageTag.Tags.Size48x48,
					ImageTag.Tags.Actions.Delete,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_delete64,
				new List<ImageTag>() {
					ImageTag.Tags.Size64x64,
					ImageTag.Tags.Actions.Delete,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_delete128,
				new List<ImageTag>() {
					ImageTag.Tags.Size128x128,
					ImageTag.Tags.Actions.Delete,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_edit16,
				new List<ImageTag>() {
					ImageTag.Tags.Size16x16,
					ImageTag.Tags.Actions.Edit,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_edit32,
				new List<ImageTag>() {
					ImageTag.Tags.Size32x32,
					ImageTag.Tags.Actions.Edit,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_edit48,
				new List<ImageTag>() {
					ImageTag.Tags.Size48x48,
					ImageTag.Tags.Actions.Edit,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_edit64,
				new List<ImageTag>() {
					ImageTag.Tags.Size64x64,
					ImageTag.Tags.Actions.Edit,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_edit128,
				new List<ImageTag>() {
					ImageTag.Tags.Size128x128,
					ImageTag.Tags.Actions.Edit,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_draw16,
				new List<ImageTag>() {
					ImageTag.Tags.Size16x16,
					ImageTag.Tags.Actions.Draw,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_draw32,
				new List<ImageTag>() {
					ImageTag.Tags.Size32x32,
					ImageTag.Tags.Actions.Draw,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_draw48,
				new List<ImageTag>() {
					ImageTag.Tags.Size48x48,
					ImageTag.Tags.Actions.Draw,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_draw64,
				new List<ImageTag>() {
					ImageTag.Tags.Size64x64,
					ImageTag.Tags.Actions.Draw,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_draw128,
				new List<ImageTag>() {
					ImageTag.Tags.Size128x128,
					ImageTag.Tags.Actions.Draw,
					new ImageTag("DrainagePipe")
				}),
			new ImageItem(() => Properties.Resources.pipe_link16,
				new List<ImageTag>() {
					ImageTag.Tags.Size16x16,
					ImageTag.Tags.Actions.Link
				}),
			new ImageItem(() => Properties.Resources.pipe_link32,
				new List<ImageTag>() {
					ImageTag.Tags.Size32x32,
					ImageTag.Tags.Actions.Link
				}),
			new ImageItem(() => Properties.Resources.pipe_link48,
				new List<ImageTag>() {
					ImageTag.Tags.Size48x48,
					ImageTag.Tags.Actions.Link
				}),
			new ImageItem(() => Properties.Resources.pipe_link64,
				new List<ImageTag>() {
					ImageTag.Tags.Size64x64,
					ImageTag.Tags.Actions.Link
				}),
			new ImageItem(() => Properties.Resources.pipe_link128,
				new List<ImageTag>() {
                    ImageTag.Tags.Size128x128,
					ImageTag.Tags.Actions.Link
				})
		};

		/// <summary>
		/// C# runs the static field initializers before this body, so _Bag is already filled when
		/// the shared stormwater entries are appended after the pipe entries. The body runs once,
		/// before the first instance is created, so the entries are not added again for each
		/// instance.
		/// </summary>
		static DrainagePipeImageProvider()
		{
			_Bag.AddRange(StormwaterImageResources.Delete);
			_Bag.AddRange(StormwaterImageResources.Help);
			_Bag.AddRange(StormwaterImageResources.Map);
		}

		/// <summary>
		/// Every instance passes the same static list object and default item to the base
		/// constructor, including the shared stormwater entries added by the static constructor.
		/// </summary>
		public DrainagePipeImageProvider() : base(_Bag, _Default)
		{ 
		}
	}
}
