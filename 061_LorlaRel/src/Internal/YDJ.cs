/*
 * Parses one class entry from two bit buffers. The numbers and flags come from objBuffer, and the
 * three names come from strBuffer through getTV without unicode conversion. The class name then
 * picks an items_sgt code. read returns what objBuffer.Eof() reports after the last field.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class YDJ  {

        public YDJ(
        ) {
        }

        public bool read(
           Internal.Vl0 t,
           Internal.Cly objBuffer,
           Internal.Cly strBuffer
        )
        {
            YDJ self = this ;
            uint ownerhandle;
            self.ClassID = objBuffer.getBitShort();
            self.ClassType = objBuffer.getBitShort();
            self.ApplicationName = strBuffer.getTV(t, false);
            self.CppClassName = strBuffer.getTV(t, false);
            self.ClassName = strBuffer.getTV(t, false);

            self.ProxyCapFlag = objBuffer.getOneBit();

            self.InstanceCount = objBuffer.getBitShort();

            // InstanceCount becomes a flag: a read value of 498 gives 1, and any other value, 0
            // included, gives 0.
            if (self.InstanceCount==498)
                self.InstanceCount = 1;
            else
                self.InstanceCount = 0;

            // For versions where cTz(t, R2004) holds, five bit longs follow. ownerhandle and the
            // last three are discarded, but they must still be read to move objBuffer past them.
            if (LorlaRel.RENNORIX.__Global.cTz(t, Internal.Vl0.R2004 )) {
                self.OwnerClasses          = objBuffer.getBitLong();
                ownerhandle                = (uint)objBuffer.getBitLong();
                objBuffer.getBitLong();
                objBuffer.getBitLong();
                objBuffer.getBitLong();
            }
            // Names are compared exactly and with case: "LWPOLYLINE" and "LWPLINE" both give 77,
            // and a name not listed gives 0.
            if (self.ClassName == "LWPOLYLINE"   ||  self.ClassName == "LWPLINE")
                self.items_sgt = 77;
            else if (self.ClassName == "HATCH")
                self.items_sgt = 78;
            else if (self.ClassName == "GROUP")
                self.items_sgt = 72;
            else if (self.ClassName == "LAYOUT")
                self.items_sgt = 82;
            else if (self.ClassName == "IMAGE")
                self.items_sgt = 101;
            else if (self.ClassName == "IMAGEDEF")
                self.items_sgt = 102;
            else if (self.ClassName == "DBCOLOR")
                self.items_sgt = 498;
            else
                self.items_sgt = 0;
            bool result=objBuffer.Eof() ;
            return result;
        }

        public string ClassName;
        public string ApplicationName;
        public string CppClassName;
        public int ProxyCapFlag;
        public int OwnerClasses;
        public ushort ClassID;
        public int ClassType;
        public int InstanceCount;
        public int items_sgt;
    }
}
