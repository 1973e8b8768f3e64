/*
 * Immutable polynomial over a GaloisField256 field, with coefficients stored highest power first
 * and leading zeros stripped on construction. Coefficient arithmetic comes from the shared field
 * object, addition being XOR. Add, Multiply and the monomial helpers build new instances, and
 * Divide combines them into long division, which the Reed-Solomon encoder uses to form its
 * remainder.
 */
using System;
using System.Text;

/// <summary> <p>Represents a polynomial whose coefficients are elements of a GF.
/// Instances of this class are immutable.</p>
/// </summary>
sealed class GaloisPoly
{
    private GaloisField256 _field;
    private int[] _coefficients;
    /// <summary>
    /// Returns the stored array itself, not a copy, so callers must not modify it.
    /// </summary>
    internal int[] Coefficients
    {
        get
        {
            return _coefficients;
        }
    }

    internal int Degree
    {
        get
        {
            return _coefficients.Length - 1;
        }
    }

    internal bool IsZero
    {
        get
        {
            // Checking only the leading coefficient suffices because the constructor leaves a
            // nonzero leading term on every polynomial except the single-element zero.
            return _coefficients[0] == 0;
        }
    }

    /// <summary> </summary>
    /// <param name="field">the field instance to use
    /// to perform computations
    /// </param>
    /// <param name="coefficients">array coefficients as ints representing elements of GF(size), arranged
    /// from most significant (highest-power term) coefficient to least significant
    /// </param>
    internal GaloisPoly(GaloisField256 field, int[] coefficients)
    {
        if (coefficients == null || coefficients.Length == 0)
        {
            throw new System.ArgumentException();
        }
        this._field = field;
        int coefficientsLength = coefficients.Length;
        // Normalization example: {0, 0, 3, 1} becomes {3, 1}, degree 1; an all-zero array becomes
        // the field's shared zero array {0}.
        if (coefficientsLength > 1 && coefficients[0] == 0)
        {
            // Leading term must be non-zero for anything except the constant polynomial "0"
            int firstNonZero = 1;
            while (firstNonZero < coefficientsLength && coefficients[firstNonZero] == 0)
            {
                firstNonZero++;
            }
            if (firstNonZero == coefficientsLength)
            {
                this._coefficients = field.Zero._coefficients;
            }
            else
            {
                this._coefficients = new int[coefficientsLength - firstNonZero];
                Array.Copy(coefficients, firstNonZero, _coefficients, 0, _coefficients.Length);
            }
        }
        else
        {
            // The caller's array is kept, not copied, so it must not be changed afterwards.
            this._coefficients = coefficients;
        }
    }

    /// <returns> coefficient of x^degree term in this polynomial
    /// </returns>
    internal int GetCoefficient(int degree)
    {
        // Degrees count from the end of the array: in {3, 1}, degree 0 maps to index 1 and returns
        // 1.
        return _coefficients[_coefficients.Length - 1 - degree];
    }

    /// <summary> </summary>
    /// <param name="point">
    /// </param>
    /// <returns> evaluation of this polynomial at a given point
    /// </returns>
    internal int Evaluate(int point)
    {
        if (point == 0)
        {
            // Just return the x^0 coefficient
            return this.GetCoefficient(0);
        }
        int size = _coefficients.Length;
        if (point == 1)
        {
            // Just the sum of the coefficients
            int result = 0;
            // At point 1 every power is 1, so the value is the XOR of all coefficients.
            for (int i = 0; i < size; i++)
            {
                result = GaloisField256.Add(result, _coefficients[i]);
            }
            return result;
        }
        // Horner's rule from the highest term: {3, 1} at point 2 gives 2·3 = 6, then 6 XOR 1 = 7.
        int result2 = _coefficients[0];
        for (int i = 1; i < size; i++)
        {
            result2 = GaloisField256.Add(_field.Multiply(point, result2), _coefficients[i]);
        }
        return result2;
    }

    internal GaloisPoly Add(GaloisPoly other)
    {
        // GaloisField256 does not override Equals, so both polynomials must hold the same field
        // object.
        if (!_field.Equals(other._field))
            throw new System.ArgumentException("GF256Polys do not have same GF256 field");
        if (IsZero)
            return other;
        if (other.IsZero)
            return this;

        // Aligns the shorter array with the low-order end: {1, 2, 3} + {5, 6} copies 1, then 2 XOR
        // 5 = 7 and 3 XOR 6 = 5, giving {1, 7, 5}.
        int[] smallerCoefficients = this._coefficients;
        int[] largerCoefficients = other._coefficients;
        if (smallerCoefficients.Length > largerCoefficients.Length)
        {
            int[] temp = smallerCoefficients;
            smallerCoefficients = largerCoefficients;
            largerCoefficients = temp;
        }
        int[] sumDiff = new int[largerCoefficients.Length];
        int lengthDiff = largerCoefficients.Length - smallerCoefficients.Length;
        // Copy high-order terms only found in higher-degree polynomial's coefficients
        Array.Copy(largerCoefficients, 0, sumDiff, 0, lengthDiff);

        for (int i = lengthDiff; i < largerCoefficients.Length; i++)
        {
            sumDiff[i] = GaloisField256.Add(smallerCoefficients[i - lengthDiff], largerCoefficients[i]);
        }

        // Equal leading terms cancel, and the constructor then drops the resulting leading zeros,
        // so a sum can have a lower degree than either input.
        return new GaloisPoly(_field, sumDiff);
    }

    internal GaloisPoly Multiply(GaloisPoly other)
    {
        if (!_field.Equals(other._field))
            throw new System.ArgumentException("GF256Polys do not have same GF256 field");
        if (IsZero || other.IsZero)
            return _field.Zero;

        int[] aCoefficients = this._coefficients;
        int aLength = aCoefficients.Length;
        int[] bCoefficients = other._coefficients;
        int bLength = bCoefficients.Length;
        // Schoolbook convolution: each pair of terms adds its field product into position i + j,
        // giving aLength + bLength − 1 coefficients.
        int[] product = new int[aLength + bLength - 1];

        for (int i = 0; i < aLength; i++)
        {
            int aCoeff = aCoefficients[i];
            for (int j = 0; j < bLength; j++)
            {
                product[i + j] = GaloisField256.Add(product[i + j], _field.Multiply(aCoeff, bCoefficients[j]));
            }
        }
        return new GaloisPoly(_field, product);
    }

    internal GaloisPoly MultiplyByScalar(int scalar)
    {
        if (scalar == 0)
        {
            return _field.Zero;
        }
        if (scalar == 1)
        {
            // Returning this for a scalar of 1 is possible because instances are never modified.
            return this;
        }
        int size = _coefficients.Length;
        int[] product = new int[size];
        for (int i = 0; i < size; i++)
        {
            product[i] = _field.Multiply(_coefficients[i], scalar);
        }
        return new GaloisPoly(_field, product);
    }

    internal GaloisPoly MultiplyByMonomial(int degree, int coefficient)
    {
        if (degree < 0)
        {
            throw new System.ArgumentException();
        }
        if (coefficient == 0)
        {
            return _field.Zero;
        }
        int size = _coefficients.Length;
        // Trailing zeros shift every term up by degree: {3, 1} times 1·x^2 becomes {3, 1, 0, 0}.
        int[] product = new int[size + degree];
        for (int i = 0; i < size; i++)
        {
            product[i] = _field.Multiply(_coefficients[i], coefficient);
        }
        return new GaloisPoly(_field, product);
    }

    internal GaloisPoly[] Divide(GaloisPoly other)
    {
        if (!_field.Equals(other._field))
            throw new System.ArgumentException("GF256Polys do not have same GF256 field");
        if (other.IsZero)
        {
            throw new System.ArgumentException("Divide by 0");
        }

        GaloisPoly quotient = _field.Zero;
        GaloisPoly remainder = this;

        // The divisor's leading coefficient is inverted once and reused to scale every step.
        int denominatorLeadingTerm = other.GetCoefficient(other.Degree);
        int inverseDenominatorLeadingTerm = _field.Inverse(denominatorLeadingTerm);

        // Each pass XORs scale·x^degreeDifference times the divisor into the remainder, cancelling
        // its leading term, until the remainder is zero or of lower degree than the divisor; the
        // result is {quotient, remainder}.
        while (remainder.Degree >= other.Degree && !remainder.IsZero)
        {
            int degreeDifference = remainder.Degree - other.Degree;
            int scale = _field.Multiply(remainder.GetCoefficient(remainder.Degree), inverseDenominatorLeadingTerm);

            GaloisPoly term = other.MultiplyByMonomial(degreeDifference, scale);
            GaloisPoly iterationQuotient = _field.Monomial(degreeDifference, scale);
            quotient = quotient.Add(iterationQuotient);
            remainder = remainder.Add(term);
        }

        return new GaloisPoly[] { quotient, remainder };
    }

    public override String ToString()
    {
        StringBuilder result = new StringBuilder(8 * Degree);
        for (int degree = Degree; degree >= 0; degree--)
        {
            int coefficient = GetCoefficient(degree);
            if (coefficient != 0)
            {
                if (coefficient < 0)
                {
                    result.Append(" - ");
                    coefficient = -coefficient;
                }
                else
                {
                    if (result.Length > 0)
                    {
                        result.Append(" + ");
                    }
                }
                // Coefficients print as powers of the generator a through Log, and a coefficient
                // of 1 on a non-constant term is left out: {1, 2, 1} prints as "x^2 + ax + 1".
                if (degree == 0 || coefficient != 1)
                {
                    int alphaPower = _field.Log(coefficient);
                    if (alphaPower == 0)
                    {
                        result.Append('1');
                    }
                    else if (alphaPower == 1)
                    {
                        result.Append('a');
                    }
                    else
                    {
                        result.Append("a^");
                        result.Append(alphaPower);
                    }
                }
                if (degree != 0)
                {
                    if (degree == 1)
                    {
                        result.Append('x');
                    }
                    else
                    {
                        result.Append("x^");
                        result.Append(degree);
                    }
                }
            }
        }
        return result.ToString();
    }
}
