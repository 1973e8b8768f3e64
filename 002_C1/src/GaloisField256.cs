using System;


/// <summary> <p>This class contains utility methods for performing mathematical operations over
/// the Galois Fields. Operations use a given primitive polynomial in calculations.</p>
/// 
/// <p>Throughout this package, elements of the GF are represented as an <code>int</code>
/// for convenience and speed (but at the cost of memory).
/// </p>
/// </summary>
sealed class GaloisField256
{
    /// <summary>
    /// expTable[i] holds 2^i in the field and logTable inverts it; both have size entries.
    /// </summary>
    private int[] expTable;
    private int[] logTable;
    private GaloisPoly zero;
    private GaloisPoly one;

    internal GaloisPoly Zero
    {
        get
        {
            return zero;
        }
    }

    internal GaloisPoly One
    {
        get
        {
            return one;
        }
    }

    /// <summary> Create a representation of GF(size) using the given primitive polynomial.
    /// 
    /// </summary>
    /// <param name="primitive">irreducible polynomial whose coefficients are represented by
    /// the bits of an int, where the least-significant bit represents the constant
    /// coefficient
    /// </param>
    /// <param name="size">the size of the field
    /// </param>
    private GaloisField256(System.Int32 primitive, System.Int32 size)
    {
        expTable = new System.Int32[size];
        logTable = new System.Int32[size];
        int x = 1;
        for (int i = 0; i < size; i++)
        {
            expTable[i] = x;
            x <<= 1; // x = x * 2; we're assuming the generator alpha is 2
            // Once x reaches size, XOR with the primitive clears the overflow bit and brings it
            // back into range.
            if (x >= size)
            {
                x ^= primitive;
            }
        }
        // Stops at size - 1, so the wrap-around entry at index 255 cannot overwrite logTable[1]
        // with 255.
        for (int i = 0; i < size - 1; i++)
        {
            logTable[expTable[i]] = i;
        }
        // logTable[0] == 0 but this should never be used
        zero = new GaloisPoly(this, new int[] { 0 });
        one = new GaloisPoly(this, new int[] { 1 });
    }

    /// <returns> the monomial representing coefficient * x^degree
    /// </returns>
    internal GaloisPoly Monomial(int degree, int coefficient)
    {
        // Coefficients are stored highest power first, so degree 2 with coefficient 5 gives {5, 0,
        // 0}.
        if (degree < 0)
        {
            throw new System.ArgumentException();
        }
        if (coefficient == 0)
        {
            return zero;
        }
        int[] coefficients = new int[degree + 1];
        coefficients[0] = coefficient;
        return new GaloisPoly(this, coefficients);
    }

    /// <returns> sum or difference of left and right in GF size
    /// </returns>
    internal static int Add(int left, int right)
    {
        // In characteristic 2, addition and subtraction are both XOR, so this one method serves
        // for both.
        return left ^ right;
    }

    /// <returns> 2 to the power of power in GF size
    /// </returns>
    internal int Exp(int power)
    {
        // power must lie in 0..size-1; the index is not reduced.
        return expTable[power];
    }

    /// <returns> base 2 log of value in GF size
    /// </returns>
    internal int Log(int value)
    {
        // Zero has no logarithm, and logTable[0] holds no meaningful value.
        if (value == 0)
        {
            throw new System.ArgumentException();
        }
        return logTable[value];
    }

    /// <returns> multiplicative inverse of value
    /// </returns>
    internal int Inverse(int value)
    {
        if (value == 0)
        {
            throw new System.ArithmeticException();
        }
        // The nonzero elements form a group of 255, so the inverse of 2^k is 2^(255-k).
        return expTable[expTable.Length - 1 - logTable[value]];
    }

    /// <returns> product of left and right in GF size
    /// </returns>
    internal int Multiply(int left, int right)
    {
        // Zero has no log, so it must be handled before the table lookup.
        if (left == 0 || right == 0)
        {
            return 0;
        }
        if (left == 1)
        {
            return right;
        }
        if (right == 1)
        {
            return left;
        }
        // The modulo keeps the index in 0..254: logs 200 and 100 give expTable[45].
        return expTable[(logTable[left] + logTable[right]) % (expTable.Length - 1)];
    }

    /// <summary>
    /// These are shared single instances, and Equals on this class compares references, so callers
    /// must pass these exact objects.
    /// </summary>
    public static readonly GaloisField256 AlternateField = new GaloisField256(301, 256);

    public static readonly GaloisField256 QRCodeField = new GaloisField256(285, 256);

    /// <summary>GF(64) with x^6 + x + 1, the field of MaxiCode's error correction.</summary>
    public static readonly GaloisField256 MaxiCodeField = new GaloisField256(0x43, 64);

}
