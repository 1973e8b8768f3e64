/*
 * GdbConnectionHolder keeps a name, a dialect number and up to three connection handles of
 * different kinds. Its doDestroy releases whichever handles are set and then calls the base.
 * LongBox carries a long in a reference object.
 */
using LorlaRel.RENNORIX;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    internal class GdbConnectionHolder : DRAROVEL_ObjectDisposable
    {
        protected internal string Name;
        protected internal int Dialect;
        /// <summary>
        /// Released through ReleaseInterface on destruction instead of Close.
        /// </summary>
        protected internal object ComConnection;
        protected internal DRAROVEL_AnyConnection AnyConnection;
        protected internal System.Data.Common.DbConnection NetConnection;

        /// <summary>
        /// Each handle is null-checked first, so kinds that were never set are skipped.
        /// </summary>
        protected internal override void doDestroy()
        {
            if (ComConnection != null)
            {
                LorlaRel.RTL.__Global.ReleaseInterface(ref ComConnection);
                ComConnection = null;
            }

            if (AnyConnection != null)
            {
                AnyConnection.Close();
                object obj = AnyConnection;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                // FreeObject takes a ref object, which this typed field cannot be passed as. The
                // value therefore goes through a local, and whatever the call leaves is written
                // back.
                AnyConnection = (DRAROVEL_AnyConnection)obj;
            }

            if (NetConnection != null)
            {
                NetConnection.Close();
                object obj = NetConnection;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                NetConnection = (System.Data.Common.DbConnection)obj;
            }

            base.doDestroy();
        }

        public GdbConnectionHolder()
        {
            ComConnection = null;
            AnyConnection = null;
            NetConnection = null;
        }
    }

    /// <summary>
    /// Value is a public mutable field, so holders of one LongBox share and change one long.
    /// </summary>
    internal class LongBox
    {
        public long Value = 0;

        public LongBox(long a)
        {
            Value = a;
        }
    }
}
