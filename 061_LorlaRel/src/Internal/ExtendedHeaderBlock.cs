/*
 * Reads a fixed-layout binary block from a stream into 43 public fields: four single bytes and 39
 * byte arrays of fixed sizes. Read first allocates every array at its size, then fills the fields
 * one after another in declaration order, so field order mirrors byte order in the stream. The
 * requested lengths add up to 647 bytes. Read returns the sum of the values that the 43 read calls
 * return.
 */
namespace Internal
{
    using LorlaRel.RTL;

    /// <summary>
    /// Being a struct, Read fills the instance it is called on; calling Read through a copy leaves
    /// the original's fields unchanged.
    /// </summary>
    internal struct ExtendedHeaderBlock
    {
        public byte[] Field01;
        /// <summary>
        /// Single-byte fields such as this one are filled by ReadByte through a ref argument rather
        /// than by an array read.
        /// </summary>
        public byte Field02;
        public byte[] Field03;
        public byte[] Field04;
        public byte[] Field05;
        public byte[] Field06;
        public byte[] Field07;
        public byte[] Field08;
        public byte[] Field09;
        public byte Field10;
        public byte[] Field11;
        public byte[] Field12;
        public byte[] Field13;
        public byte[] Field14;
        public byte[] Field15;
        public byte[] Field16;
        public byte Field17;
        public byte Field18;
        public byte[] Field19;
        public byte[] Field20;
        public byte[] Field21;
        public byte[] Field22;
        public byte[] Field23;
        public byte[] Field24;
        public byte[] Field25;
        public byte[] Field26;
        public byte[] Field27;
        public byte[] Field28;
        public byte[] Field29;
        public byte[] Field30;
        public byte[] Field31;
        public byte[] Field32;
        public byte[] Field33;
        public byte[] Field34;
        public byte[] Field35;
        public byte[] Field36;
        public byte[] Field37;
        public byte[] Field38;
        public byte[] Field39;
        public byte[] Field40;
        public byte[] Field41;
        public byte[] Field42;
        public byte[] Field43;

        public int Read(LorlaRel.RTL.DRAROVEL_BaseStream stream)
        {
            // New arrays are allocated on every call, so arrays handed out after an earlier Read
            // are not overwritten by a later one.
            this.Field01 = new byte[3];
            this.Field03 = new byte[2];
            this.Field04 = new byte[0x1b];
            this.Field05 = new byte[0x1a];
            this.Field06 = new byte[5];
            this.Field07 = new byte[15];
            this.Field08 = new byte[8];
            this.Field09 = new byte[2];
            this.Field11 = new byte[4];
            this.Field12 = new byte[4];
            this.Field13 = new byte[4];
            this.Field14 = new byte[8];
            this.Field15 = new byte[0x10];
            this.Field16 = new byte[9];
            this.Field19 = new byte[4];
            this.Field20 = new byte[3];
            this.Field21 = new byte[5];
            this.Field22 = new byte[10];
            this.Field23 = new byte[4];
            this.Field24 = new byte[0x16];
            this.Field25 = new byte[9];
            this.Field26 = new byte[9];
            this.Field27 = new byte[7];
            this.Field28 = new byte[8];
            this.Field29 = new byte[7];
            this.Field30 = new byte[8];
            this.Field31 = new byte[7];
            this.Field32 = new byte[8];
            this.Field33 = new byte[7];
            this.Field34 = new byte[8];
            this.Field35 = new byte[9];
            this.Field36 = new byte[4];
            this.Field37 = new byte[4];
            this.Field38 = new byte[4];
            this.Field39 = new byte[4];
            this.Field40 = new byte[2];
            this.Field41 = new byte[0x65];
            this.Field42 = new byte[100];
            this.Field43 = new byte[0x9c];
            // C# evaluates the operands of + from left to right, so the reads run in exactly this
            // sequence. Reordering the terms would change which bytes land in which field. Each
            // length here must stay equal to the allocation above it.
            int result = stream.Read(this.Field01, 0, 3) + stream.ReadByte(ref this.Field02, 1) + stream.Read(this.Field03, 0, 2) + stream.Read(this.Field04, 0, 0x1b) + stream.Read(this.Field05, 0, 0x1a) + stream.Read(this.Field06, 0, 5) + stream.Read(this.Field07, 0, 15) + stream.Read(this.Field08, 0, 8) + stream.Read(this.Field09, 0, 2) + stream.ReadByte(ref this.Field10, 1) + stream.Read(this.Field11, 0, 4) + stream.Read(this.Field12, 0, 4) + stream.Read(this.Field13, 0, 4) + stream.Read(this.Field14, 0, 8) + stream.Read(this.Field15, 0, 0x10) + stream.Read(this.Field16, 0, 9) + stream.ReadByte(ref this.Field17, 1) + stream.ReadByte(ref this.Field18, 1) + stream.Read(this.Field19, 0, 4) + stream.Read(this.Field20, 0, 3) + stream.Read(this.Field21, 0, 5) + stream.Read(this.Field22, 0, 10) + stream.Read(this.Field23, 0, 4) + stream.Read(this.Field24, 0, 0x16) + stream.Read(this.Field25, 0, 9) + stream.Read(this.Field26, 0, 9) + stream.Read(this.Field27, 0, 7) + stream.Read(this.Field28, 0, 8) + stream.Read(this.Field29, 0, 7) + stream.Read(this.Field30, 0, 8) + stream.Read(this.Field31, 0, 7) + stream.Read(this.Field32, 0, 8) + stream.Read(this.Field33, 0, 7) + stream.Read(this.Field34, 0, 8) + stream.Read(this.Field35, 0, 9) + stream.Read(this.Field36, 0, 4) + stream.Read(this.Field37, 0, 4) + stream.Read(this.Field38, 0, 4) + stream.Read(this.Field39, 0, 4) + stream.Read(this.Field40, 0, 2) + stream.Read(this.Field41, 0, 0x65) + stream.Read(this.Field42, 0, 100) + stream.Read(this.Field43, 0, 0x9c);
            // The total is returned without any check, so judging whether the whole block was read
            // is left to the caller.
            return result;
        }
    }
}
