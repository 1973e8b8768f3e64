/*
 * Codes from 0 to 6. PIC_PICTURECURRENT and PIC_CHECKCLBFORMATS both equal 3.
 */
namespace MDrawProLib
{
	public enum C_PictureDest
	{
		PIC_PICTURE = 0,
		PIC_PICTUREIMAGE = 1,
		PIC_PICTURECLIP = 2,
		PIC_PICTURECURRENT = 3,
		PIC_CHECKCLBFORMATS = 3,
		PIC_BACKPICTURE = 4,
		PIC_FILLPATTERN = 5,
		PIC_MOUSECURSOR = 6,
	}
}
