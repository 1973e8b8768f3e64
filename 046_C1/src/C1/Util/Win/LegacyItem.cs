using System;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace C1.Win.Util.Toolbox
{
	/// <summary>
	/// Toolbox item of a control that is kept for older projects: it is not offered in the toolbox
	/// (this assembly's own copy of the shared piece).
	/// </summary>
	[Serializable]
	internal class LegacyItem : ToolboxItem
	{
		public LegacyItem()
		{
		}

		public LegacyItem(Type toolType)
			: base(toolType)
		{
		}

		protected LegacyItem(SerializationInfo info, StreamingContext context)
		{
			Deserialize(info, context);
		}
	}
}
