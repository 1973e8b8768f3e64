using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Edits the value items of a column at design time: opens the collection editor on its Values.
	/// </summary>
	internal class ValueItemsUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ValueItems items = value as ValueItems;
			if (items != null)
				new ValueItemCollectionUITypeEditor().EditValue(context, provider, items.Values);
			return value;
		}
	}

	/// <summary>
	/// Edits a <see cref="ValueItemCollection"/> at design time.
	/// </summary>
	internal class ValueItemCollectionUITypeEditor : CollectionEditor
	{
		public ValueItemCollectionUITypeEditor()
			: base(typeof(ValueItemCollection))
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(ValueItem);
		}
	}
}
