/*
 * Declares the public int enums used by the XML code: document and parse options, SAX tokenizer
 * states, element sub-states, DOM node types and detected text encodings.
 */
#pragma warning restore 1591

namespace LorlaRel.XML
{
	/// <summary>
	/// Values run from 0 to 5 and are not bits: OR-ing doNodeAutoIndent (1) and doAttrNull (2)
	/// gives 3, which is doAutoPrefix.
	/// </summary>
	public enum TXMLDocOption : int
	{
		doNodeAutoCreate = 0x00,
		doNodeAutoIndent = 0x01,
		doAttrNull = 0x02,
		doAutoPrefix = 0x03,
		doNamespaceDecl = 0x04,
		doAutoSave = 0x05
	}
	public enum TParseOption : int
	{
		poResolveExternals = 0x00,
		poValidateOnParse = 0x01,
		poPreserveWhiteSpace = 0x02,
		poAsyncLoad = 0x03
	}
	/// <summary>
	/// States are numbered 0 to 33 in decimal with no gaps; Outside is 0 and is therefore the
	/// default.
	/// </summary>
	public enum T_saxState : int
	{
		Outside = 0,
		Inside = 1,
		ProcInstName = 2,
		ProcInst = 3,
		ProcInstEnd = 4,
		ElementName = 5,
		Element = 6,
		ElementEnd = 7,
		ElementEmptyEnd = 8,
		Exclamation = 9,
		Comment1 = 10,
		Comment2 = 11,
		CommentEnd1 = 12,
		CommentEnd2 = 13,
		CDATA1 = 14,
		CDATA2 = 15,
		CDATA3 = 16,
		CDATA4 = 17,
		CDATA5 = 18,
		CDATA6 = 19,
		CDATA7 = 20,
		CDATAEnd1 = 21,
		CDATAEnd2 = 22,
		DOCTYPE1 = 23,
		DOCTYPE2 = 24,
		DOCTYPE3 = 25,
		DOCTYPE4 = 26,
		DOCTYPE5 = 27,
		DOCTYPE6 = 28,
		DOCTYPE7 = 29,
		DOCTYPE8 = 30,
		CharEntRef = 31,
		Quote1 = 32,
		Quote2 = 33
	}
	public enum T_saxElementState : int
	{
		Whitespace = 0,
		RequireWhitespace = 1,
		EPrefix = 2,
		EName = 3,
		APrefix = 4,
		AName = 5,
		Axmlns1 = 6,
		Axmlns2 = 7,
		Axmlns3 = 8,
		Axmlns4 = 9,
		Axmlns5 = 10,
		AValue = 11,
		AValue0 = 12,
		AValue1 = 13,
		AValue2 = 14,
		ACharEntRef = 15,
		DTD = 16
	}
	/// <summary>
	/// Values 1 to 12 follow the DOM nodeType numbering, with 0 reserved.
	/// </summary>
	public enum TNodeType : int
	{
		ntReserved = 0x00,
		ntElement = 0x01,
		ntAttribute = 0x02,
		ntText = 0x03,
		ntCData = 0x04,
		ntEntityRef = 0x05,
		ntEntity = 0x06,
		ntProcessingInstr = 0x07,
		ntComment = 0x08,
		ntDocument = 0x09,
		ntDocType = 0x0A,
		ntDocFragment = 0x0B,
		ntNotation = 0x0C
	}
	/// <summary>
	/// xetUnknown is 0, so default(TXMLEncodingType) is xetUnknown.
	/// </summary>
	public enum TXMLEncodingType : int
	{
		xetUnknown = 0x00,
		xetUCS_4BE = 0x01,
		xetUCS_4LE = 0x02,
		xetUCS_4Order2134 = 0x03,
		xetUCS_4Order3412 = 0x04,
		xetUTF_16BE = 0x05,
		xetUTF_16LE = 0x06,
		xetUTF_8 = 0x07,
		xetUCS_4Like = 0x08,
		xetUTF_16BELike = 0x09,
		xetUTF_16LELike = 0x0A,
		xetUTF_8Like = 0x0B,
		xetEBCDICLike = 0x0C
	}
}
