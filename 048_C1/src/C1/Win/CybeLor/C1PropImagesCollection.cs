/*
 * Holds images in an ordered list so that an image can be referred to by its position, found by
 * reference with IndexOfImage and read back by index.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of images referenced by property values.
	/// </summary>
	public class C1PropImagesCollection : CollectionBase
	{
		internal C1PropImagesCollection(){} 
		
		internal Image this[int index] 
		{
			get 
			{ 
				return ((System.Drawing.Image)base.InnerList[index]);
			}
			set { base.InnerList[index] = value; }
		}
		public int Add(Image m) 
		{ 
			return (base.InnerList.Add(m));
		}
		
		internal int IndexOfImage(Image m) 
		{ 
			return (base.InnerList.IndexOf(m));
		}
		/// <summary>
		/// The copy holds the same Image instances, not copies of them.
		/// </summary>
		internal C1PropImagesCollection Clone()
		{
			C1PropImagesCollection newImgColl = new C1PropImagesCollection();
			foreach (Image img in base.InnerList)
			{
				newImgColl.Add(img);
			}
			return newImgColl;
		}
	}
}
