namespace MDrawProLib
{
	/// <summary>
	/// The coclass interface of the control: the dispatch interface plus its event interface.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("32308001-644D-A583-AD61-00403333EC93")]
	[System.Runtime.InteropServices.CoClass(typeof(MDrawProClass))]
	public interface MDrawPro : _DMDrawPro, _DMDrawProEvents_Event
	{
	}

	/// <summary>
	/// The managed face of the _DMDrawProEvents source interface; the event provider connects
	/// handlers to the control's connection point. Nothing in the tree subscribes through it:
	/// AxMDrawPro takes the events through its own connection point cookie.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.ComEventInterface(typeof(_DMDrawProEvents), typeof(_DMDrawProEvents_EventProvider))]
	public interface _DMDrawProEvents_Event
	{
	}
}
