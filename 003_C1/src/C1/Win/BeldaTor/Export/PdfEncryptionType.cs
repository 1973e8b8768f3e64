/*
 * PDF encryption kinds; Standard40 is 2, so Standard128 is 3 and Aes128 is 4.
 */
namespace C1.Win.BeldaTor.Export
{
	public enum PdfEncryptionType
	{
		NotPermit = 0,
		Standard40 = 2,
		Standard128,
		Aes128,
	}
}
