using System;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// A NotImplementedException that names the member which is not implemented (or the case it
	/// does not handle).
	/// </summary>
	public class NotImplementedExceptionEx : NotImplementedException
	{
		public NotImplementedExceptionEx(string message, string memberName = null)
			: base(memberName == null ? message : memberName + ": " + message)
		{
			MemberName = memberName;
		}

		public string MemberName { get; }
	}
}
