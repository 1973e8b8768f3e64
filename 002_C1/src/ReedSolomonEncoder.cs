/*
 * Appends Reed-Solomon check symbols over the QR Code field. The data part of an array is treated
 * as a polynomial, shifted up by the number of check symbols and divided by a cached generator
 * polynomial, and the remainder fills the array's tail.
 */
using System;
using System.Collections;


/// <summary> <p>Implements Reed-Solomon encoding, as the name implies.</p>
/// </summary>
sealed class ReedSolomonEncoder
{
    private GaloisField256 field;
    private ArrayList cachedGenerators;

    public ReedSolomonEncoder(GaloisField256 fld)
    {
        // Equals is reference equality here, so only the QRCodeField instance itself is accepted.
        if (!GaloisField256.QRCodeField.Equals(fld))
        {
            throw new System.ArgumentException("Only QR Code is supported at this time");
        }
        this.field = fld;
        cachedGenerators = ArrayList.Synchronized(new ArrayList(10));
        cachedGenerators.Add(new GaloisPoly(fld, new int[] { 1 }));
    }

    private GaloisPoly getGenerator(int degree)
    {
        if (degree >= cachedGenerators.Count)
        {
            GaloisPoly lastGenerator = (GaloisPoly)cachedGenerators[cachedGenerators.Count - 1];
            for (int d = cachedGenerators.Count; d <= degree; d++)
            {
                // The degree-d generator is the previous one times (x + a^(d−1)); cache entry d
                // holds degree d, starting from the constant 1.
                GaloisPoly nextGenerator = lastGenerator.Multiply(new GaloisPoly(field, new int[] { 1, field.Exp(d - 1) }));
                cachedGenerators.Add(nextGenerator);
                lastGenerator = nextGenerator;
            }
        }
        return (GaloisPoly)cachedGenerators[degree];
    }

    public void Encode(int[] toEncode, int ecBytes)
    {
        if (ecBytes == 0)
        {
            throw new System.ArgumentException("No error correction bytes");
        }

        // toEncode holds data followed by ecBytes slots: 10 entries with 4 check symbols leave 6
        // data symbols.
        int dataBytes = toEncode.Length - ecBytes;
        if (dataBytes <= 0)
        {
            throw new System.ArgumentException("No data bytes provided");
        }
        GaloisPoly generator = this.getGenerator(ecBytes);
        int[] infoCoefficients = new int[dataBytes];
        Array.Copy(toEncode, 0, infoCoefficients, 0, dataBytes);

        GaloisPoly info = new GaloisPoly(field, infoCoefficients);
        info = info.MultiplyByMonomial(ecBytes, 1);

        int[] remainder = info.Divide(generator)[1].Coefficients;
        // don't care about the quotient

        int numZeroCoeffs = ecBytes - remainder.Length;
        // A remainder shorter than ecBytes is right-aligned: a 3-term remainder for 4 slots writes
        // one zero at index 6 and the terms at indexes 7 to 9.
        for (int i = 0; i < numZeroCoeffs; i++)
        {
            toEncode[dataBytes + i] = 0;
        }
        System.Array.Copy(remainder, 0, toEncode, dataBytes + numZeroCoeffs, remainder.Length);
    }
}
