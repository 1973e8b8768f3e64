using System.Collections.Generic;
using System.Threading.Tasks;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.CopyPaste;
using DALRINOR.Entity.View.Core;
using Xunit;

namespace Tests.EntityStorage
{
	[Collection("EntityStorage")]
	public class CopyPasteTests
	{
		/// <summary>The user ticks every field for copying.</summary>
		private class IncludeAllFields : UIDBHelper.IUIDBHelper
		{
			public IMessageBox MessageBox => null;
			public Task<DialogResult> EditItem(object item) => Task.FromResult(DialogResult.Cancel);
			public Task<DialogResult> EditModelList<T>(string title, ModelListViewModel<T> model) => Task.FromResult(DialogResult.Cancel);

			public void EditPropertyInclusion(IEnumerable<PropertyDefinitionWrapper> props)
			{
				foreach (PropertyDefinitionWrapper prop in props)
				{
					prop.IncludeInCopyPaste = true;
				}
			}
		}

		[Fact]
		public void DuplicatorCopiesValuesButNotTheKey()
		{
			UIDBHelper.Helper = new IncludeAllFields();
			EntityDBInitializer init = EntityDBInitializer.GetOrCreate(typeof(TestOrder), TsqlLanguageService.Current);
			var source = new TestOrder { ID = 5, Name = "Widget", Quantity = 3 };
			var target = new TestOrder { ID = 9 };

			Duplicator.Copy(source, init);
			Duplicator.Paste(target, init);

			Assert.Equal("Widget", target.Name);
			Assert.Equal(3, target.Quantity);
			Assert.Equal(9, target.ID);
		}
	}
}
