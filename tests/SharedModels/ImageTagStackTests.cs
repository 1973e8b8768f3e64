using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;
using Xunit;

namespace Tests.SharedModels
{
	public class ImageTagStackTests
	{
		private sealed class Images : ImageProvider
		{
			public Images(IEnumerable<ImageItem> images, ImageItem defaultImage) : base(images, defaultImage) { }
		}

		// With no image for the whole tag set, the last tag given is dropped first.
		[Fact]
		public void FallbackDropsTheLastTagFirst()
		{
			var module = new ImageItem(() => new byte[0], new[] { ImageTag.Tags.Module, ImageTag.Tags.Size16x16 });
			var add = new ImageItem(() => new byte[0], new[] { ImageTag.Tags.Size32x32, ImageTag.Tags.Actions.Add });
			var provider = new Images(new[] { module, add }, null);

			Assert.Same(module, provider.GetImageItem(new ImageTagStack(ImageTag.Tags.Module, ImageTag.Tags.Size32x32)));
		}
	}
}
