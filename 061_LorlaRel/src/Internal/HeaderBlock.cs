/*
 * Reads an 80-byte fixed-layout block from a stream into thirteen fields in declaration order: two
 * single bytes and eleven fixed-size byte arrays. It returns the sum of the values the read calls
 * return. Its first two fields have the same sizes as those of the extended header block.
 */
namespace Internal
{
    using LorlaRel.RTL;

    internal struct HeaderBlock
    {
        public byte[] Field01;
        public byte Field02;
        public byte[] Field03;
        public byte[] Field04;
        public byte[] Field05;
        public byte[] Field06;
        public byte[] Field07;
        public byte[] Field08;
        public byte[] Field09;
        public byte[] Field10;
        public byte[] Field11;
        public byte Field12;
        public byte[] Field13;

        public int Read(LorlaRel.RTL.DRAROVEL_BaseStream stream)
        {
            this.Field01 = new byte[3];
            this.Field03 = new byte[8];
            this.Field04 = new byte[8];
            this.Field05 = new byte[4];
            this.Field06 = new byte[4];
            this.Field07 = new byte[4];
            this.Field08 = new byte[3];
            this.Field09 = new byte[12];
            this.Field10 = new byte[4];
            this.Field11 = new byte[4];
            this.Field13 = new byte[0x18];
            // Left-to-right evaluation of the sum keeps the reads in field order; each length must
            // match its allocation above.
            int result = stream.Read(this.Field01, 0, 3) + stream.ReadByte(ref this.Field02, 1) + stream.Read(this.Field03, 0, 8) + stream.Read(this.Field04, 0, 8) + stream.Read(this.Field05, 0, 4) + stream.Read(this.Field06, 0, 4) + stream.Read(this.Field07, 0, 4) + stream.Read(this.Field08, 0, 3) + stream.Read(this.Field09, 0, 12) + stream.Read(this.Field10, 0, 4) + stream.Read(this.Field11, 0, 4) + stream.ReadByte(ref this.Field12, 1) + stream.Read(this.Field13, 0, 0x18);
            return result;
        }
    }
}
