using DALRINOR.Common.WinForms.EntityMirroring;
using Xunit;

namespace Tests.EntityView
{
	public class DefaultValuesClearTests
	{
		// Clearing the defaults window's instance leaves it empty instead of throwing.
		[Fact]
		public void DefaultableCanBeCleared()
		{
			using (var content = new DefaultValuesDockContent())
			{
				content.Defaultable = new Sign();
				content.Defaultable = null;
				Assert.Null(content.Defaultable);
			}
		}
	}
}
