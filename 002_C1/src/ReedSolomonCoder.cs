/// <summary>
/// Reed-Solomon error correction over a Galois field. InitializeGaloisField builds log and antilog
/// tables from a primitive polynomial, BuildGenerator forms the generator polynomial from them, and
/// ComputeRemainder divides the data by it in a shift-register loop, leaving the check symbols in
/// Remainder. The calls must come in that order because each reads arrays the previous one fills,
/// and every ComputeRemainder call replaces Remainder.
/// </summary>
internal class ReedSolomonCoder
{
    private int _modulus;
    private int _size;
    private int[] _log;
    private int[] _antilog;
    private int[] _generator;
    public int[] Remainder;

    public int RemainderAt(int index)
    {
        return Remainder[index];
    }
    public void InitializeGaloisField(int poly)
    {
        int bits = 0;
        int top = 1;
        // This finds the polynomial's degree. For 0x12D the loop stops at top=512 with bits=9, and
        // the adjustment gives top=256, bits=8 and a modulus of 255.
        for (; top <= poly; top <<= 1) ++bits;
        top >>= 1; --bits;
        _modulus = (1 << bits) - 1;
        _log = new int[_modulus + 1];
        _antilog = new int[_modulus];
        int value = 1;
        for (int i = 0; i < _modulus; ++i)
        {
            _antilog[i] = value;
            _log[value] = i;
            value <<= 1;
            // Each step multiplies by x. When the top bit appears, XOR with poly reduces the value
            // back below top.
            if ((value & top) != 0)
                value ^= poly;
        }
    }
    public void BuildGenerator(int size, int start)
    {
        _generator = new int[size + 1];
        _size = size;
        _generator[0] = 1;
        for (int i = 1; i <= size; i++)
        {
            _generator[i] = 1;
            // This multiplies the running polynomial by (x + a^start) in place, working from high
            // to low so each coefficient still reads its unshifted lower neighbour. Zero
            // coefficients skip the multiply because zero has no logarithm.
            for (int j = i - 1; j > 0; --j)
            {
                if (_generator[j] != 0)
                    _generator[j] = _antilog[(_log[_generator[j]] + start) % _modulus];
                _generator[j] ^= _generator[j - 1];
            }
            _generator[0] = _antilog[(_log[_generator[0]] + start) % _modulus];
            start++;
        }
    }
    public void ComputeRemainder(int count, int[] data)
    {
        Remainder = new int[_size];
        for (int i = 0; i < _size; ++i)
            Remainder[i] = 0;
        for (int i = 0; i < count; ++i)
        {
            // Feedback is the top register XOR the next data symbol. Each register then takes its
            // lower neighbour plus feedback times its generator coefficient, computed as a sum of
            // logs modulo the field size.
            int feedback = Remainder[_size - 1] ^ data[i];
            int next;
            for (next = _size - 1; next > 0; next--)
                Remainder[next] = ((feedback != 0) && (_generator[next] != 0)) ? Remainder[next - 1] ^ _antilog[(_log[feedback] + _log[_generator[next]]) % _modulus] : Remainder[next - 1];
            Remainder[0] = (feedback != 0 && _generator[0] != 0) ? _antilog[(_log[feedback] + _log[_generator[0]]) % _modulus] : 0;
        }
    }

    /// <summary>
    /// Data Matrix error correction of one block: GF(256) over 0x12D, generator roots a^1 to
    /// a^eccCount; the codewords come back in the order they are placed in the symbol.
    /// </summary>
    public static byte[] EncodeDataMatrix(byte[] data, int offset, int count, int eccCount)
    {
        var coder = new ReedSolomonCoder();
        coder.InitializeGaloisField(0x12D);
        coder.BuildGenerator(eccCount, 1);
        var values = new int[count];
        for (int i = 0; i < count; i++)
            values[i] = data[offset + i];
        coder.ComputeRemainder(count, values);
        var result = new byte[eccCount];
        for (int i = 0; i < eccCount; i++)
            result[i] = (byte)coder.RemainderAt(eccCount - 1 - i);
        return result;
    }
}
