/// <summary>
/// Data Matrix ECC 000-140 (ISO/IEC 16022 Annex E), the legacy error-checking modes that the
/// DataMatrix options offer besides ECC 200. Their encodation schemes, convolutional codes,
/// randomising stream and module placement grids are in no file of this tree and in no served
/// library, so a symbol in these modes is reported as a BarCodeException, which the control shows
/// in place of the symbol; ECC 200 is drawn by DataMatrixBarCode2.
/// </summary>
internal class DataMatrixEcc000140Renderer : DataMatrixBarCode
{
	protected override void AllocateBuffer()
	{
		throw new C1.BarCode.BarCodeException("Data Matrix " + EccMode + " is not available: the tables of ECC 000-140 are in no file of this build; use ECC200.");
	}
}
