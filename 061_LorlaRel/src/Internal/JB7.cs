/*
 * Wraps a native database handle as a connection object. Open picks a flag value and passes
 * Server, as UTF-8 bytes, with the handle field by reference to D2. Close passes an assigned
 * handle to RP and then zeroes it. Every native result code goes through CAlU, which throws on any
 * nonzero code.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Text;
using Internal;

namespace Internal {
	internal class JB7 : DRAROVEL_AnyConnection {
		private IntPtr handle;

		/// <summary>
		/// A zero code returns at once. For any other code, the text read from the handle through
		/// pL and bir is used. The caller's message is used only when no handle is assigned or that
		/// text is empty.
		/// </summary>
		internal void CAlU(int resultCode, string message) {
			string errorMessage = null;
			if (resultCode == 0) {
				return;
			}
			if (LorlaRel.RENNORIX.__Global.AssignedPtr(handle)) {
				IntPtr pvalue = LorlaRel.RENNORIX.__Global.pL(handle);
				errorMessage = LorlaRel.RENNORIX.__Global.bir(pvalue);
			}
			if (global::LorlaRel.RTL.__Global.IsStringEmpty(errorMessage)) {
				errorMessage = message;
			}
			throw new global::LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR), errorMessage, 0);
		}
		protected internal override void doDestroy() {
			Close();
			handle = IntPtr.Zero;
			base.doDestroy();
		}
		public JB7() {
			handle = IntPtr.Zero;
		}
		public override void Open() {
			var connection = this;
			// Read-only mode is chosen only when the ReadOnly parameter compares equal to "TRUE"
			// through CompareText.
			bool readOnly = global::LorlaRel.RTL.__Global.CompareText(Params.get_Values("ReadOnly"), "TRUE") == 0;
			int flags;
			// When Server names an existing file, readOnly selects one of two flag values.
			// Otherwise a third value is used and readOnly plays no part.
			if (LorlaRel.RENNORIX.__Global.SafeFileExists(Server)) {
				if (readOnly) {
					flags = 65537;
				} else {
					flags = 65538;
				}
			} else {
				flags = 6;
			}
			byte[] tmp_Server = Encoding.UTF8.GetBytes(Server);
			connection.CAlU(LorlaRel.RENNORIX.__Global.D2(tmp_Server, ref handle, flags, 0), global::LorlaRel.RTL.__Global.Format("failed to open database %s", new object[] { Server }));
		}
		public override void Close() {
			var connection = this;
			// If CAlU throws, the handle is not zeroed and stays assigned. After a successful
			// close, later calls, including the one from doDestroy, do nothing.
			if (LorlaRel.RENNORIX.__Global.AssignedPtr(handle)) {
				connection.CAlU(LorlaRel.RENNORIX.__Global.RP(handle), "failed to close database");
				handle = IntPtr.Zero;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public IntPtr yAlO() {
			return handle;
		}
		public override global::LorlaRel.RENNORIX.DRAROVEL_AnyConnection.MetaClass GetMetaClass() {
			return MetaClass.Instance;
		}
		public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_AnyConnection.MetaClass {
			static MetaClass() {
				Instance = new MetaClass();
			}
			public static readonly MetaClass Instance;
			protected internal MetaClass() {
			}
			public override System.Type ActualType() {
				return typeof(JB7);
			}
			public override object @new() {
				return new JB7();
			}
		}
	}
}
