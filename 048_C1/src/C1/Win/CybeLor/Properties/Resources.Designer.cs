using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace C1.Win.CybeLor.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("C1.Win.CybeLor.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static Bitmap applydata
		{
			get { return (Bitmap)ResourceManager.GetObject("applydata", resourceCulture); }
		}

		internal static Bitmap applyheader
		{
			get { return (Bitmap)ResourceManager.GetObject("applyheader", resourceCulture); }
		}

		internal static Bitmap backcolor
		{
			get { return (Bitmap)ResourceManager.GetObject("backcolor", resourceCulture); }
		}

		internal static Bitmap forecolor
		{
			get { return (Bitmap)ResourceManager.GetObject("forecolor", resourceCulture); }
		}
	}
}
