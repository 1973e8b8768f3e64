/*
 * Keeps a sign library item's picture as a decoded System.Drawing image next to the base item's
 * image bytes. The constructor decodes those bytes and falls back to the built-in empty sign image
 * when they are null or cannot be decoded. Assigning DisplayImage disposes the replaced image and
 * writes the new one back to the base bytes, so both forms stay in step.
 */
using System;
using System.Drawing;
using System.IO;
using DALRINOR.Common.Extensions;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
	public class SignLibraryItemWindows : SignLibraryItem
	{
		#region Static members
		/// <summary>
		/// Scales by the smaller of the two ratios so both sides fit in 350 by 350 and the aspect
		/// ratio is kept. For example, 1000 by 300 gives ratios 0.35 and about 1.17, so 0.35 wins
		/// and the result is 350 by 105. An image already within bounds comes back as the same
		/// instance. A resized image is a new object, and the input is disposed, so callers must
		/// drop their reference to it.
		/// </summary>
		public static Image GetResizedImage(Image image)
		{
			int maxWidth = 350;
			int maxHeight = 350;
			Image result;
			if (image.Width > maxWidth || image.Height > maxHeight)
			{
				double widthRatio = (double)maxWidth / (double)image.Width;
				double heightRatio = (double)maxHeight / (double)image.Height;
				double ratio = widthRatio < heightRatio ? widthRatio : heightRatio;
				int newHeight = Convert.ToInt32(image.Height * ratio);
				int newWidth = Convert.ToInt32(image.Width * ratio);
				Image thumb = image.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);
				using (MemoryStream memStream = new MemoryStream())
				{
					thumb.Save(memStream, System.Drawing.Imaging.ImageFormat.Png);
					memStream.Seek(0, SeekOrigin.Begin);
					result = System.Drawing.Image.FromStream(memStream);
					image.Dispose();
				}
			}
			else
			{
				result = image;
			}
			return result;
		}
		#endregion

		#region Constructors
		public SignLibraryItemWindows(byte[] image, string mutcdCode, string description, SignType signType, FunctionalClass functionClass,
			BackgroundColor backColor, LegendColor legColor, LegendColor auxColor1, LegendColor auxColor2, bool boldSymbol, SheetShape sheetShape)
			: base(image, mutcdCode, description, signType, functionClass, backColor,
			legColor, auxColor1, auxColor2, boldSymbol, sheetShape)
		{
			try
			{
				this.DisplayImage = null;
				if (image != null)
				{
					using (MemoryStream memStream = new MemoryStream(image))
					{
						_CurrentDisplayImage = System.Drawing.Image.FromStream(memStream);
					}
				}
				else
				{
					_CurrentDisplayImage = Properties.Resources.EmptySignImage;
				}
			}
			catch (Exception)
			{
				_CurrentDisplayImage = Properties.Resources.EmptySignImage;
			}
		}
		#endregion

		#region Data Properties
		private Image _CurrentDisplayImage;
		public Image DisplayImage
		{
			get { return _CurrentDisplayImage; }
			// Assigning null disposes the old image and clears the field, but raises no change
			// notice and leaves the base bytes untouched. Only a non-null value updates Image.
			set
			{
				if (_CurrentDisplayImage != value)
				{
					//Dispose of the old image if it exists:
					if (_CurrentDisplayImage != null)
					{
						_CurrentDisplayImage.Dispose();
					}
					_CurrentDisplayImage = value;
					if (value != null)
					{
						OnPropertyChanged("DisplayImage");
						this.Image = value.ConvertToByteArray();
					}
				}
			}
		}
		#endregion
	}
}
