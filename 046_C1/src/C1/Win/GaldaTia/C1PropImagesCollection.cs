using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Localization;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Design;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// This is a Collection of Images used for Heading from User.
	/// </summary>
	public class C1PropImagesCollection : CollectionBase
	{
		/// <summary>
		/// Plain list of heading images with no owner, notification or type check beyond the Image
		/// casts.
		/// </summary>
		internal C1PropImagesCollection()
		{
		}

		/// <summary>
		/// Gets or sets a Picture element at specified index.
		/// </summary>
		internal System.Drawing.Image this[int index]
		{
			get
			{
				return (Image)InnerList[index];
			}
			set
			{
				InnerList[index] = value;
			}
		}

		/// <summary>
		/// Adds a Picture to the collection at the end.
		/// </summary>
		/// <param name="m">Image to be added</param>
		/// <returns>Returns the Index where image was placed.</returns>
		public int Add(System.Drawing.Image m)
		{
            return InnerList.Add(m);
		}

		/// <summary>
		/// Finds a specified image.
		/// </summary>
		/// <param name="m">Image to be found.</param>
		/// <returns>Returns the index of the image if found, otherwise -1</returns>
		internal int IndexOfImage(Image m)
		{
			return InnerList.IndexOf(m);
		}

		/// <summary>
		/// Shallow copy: the new collection holds the same Image objects, not clones.
		/// </summary>
		internal C1PropImagesCollection Copy()
		{
			C1PropImagesCollection copy = new C1PropImagesCollection();
			foreach (Image m in this.InnerList)
				copy.Add(m);
			return copy;
		}
	}
}
