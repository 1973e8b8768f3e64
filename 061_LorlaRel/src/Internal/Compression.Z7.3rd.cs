/*
 * Corrects byte errors in a block with a Reed-Solomon style decoder over GF(2^symbolBits). The
 * constructor derives the block sizes from the symbol width and error capacity, fills the antilog
 * and log tables with hpgX, then builds the generator polynomial in log form. A failure during
 * that build clears isValid, and every later decode returns -1. Qpgt creates fresh scratch arrays
 * for each call and hands them to decode. decode computes syndromes, finds the error-locator
 * polynomial by Berlekamp-Massey, searches every field element for its roots, and corrects each
 * located byte in place from an error-evaluator polynomial.
 */
using System;

namespace Internal {

	internal partial class WD5
  {
    private int symbolBits;
    private int errorCapacity;
    /// <summary>
    /// codeLength is 2^symbolBits - 1. It is the number of symbols in a block and the order of
    /// alpha, so every sum of exponents is reduced modulo it.
    /// </summary>
    private int codeLength;
    /// <summary>
    /// dataLength leaves 2 * errorCapacity parity symbols; for 8 bits and capacity 16 that is 255 -
    /// 32 = 223.
    /// </summary>
    private int dataLength;
    private int[] generator;
    private bool isValid;
    /// <summary>
    /// indexOf and alphaTo each hold codeLength + 1 entries. Throughout decode, values in log form
    /// use -1 for zero.
    /// </summary>
    private int[] indexOf;
    private int[] alphaTo;

    /// <summary>
    /// Fills the GF(2^symbolBits) tables from the field's primitive polynomial, whose lower
    /// symbolBits coefficients are given highest bit first (bit symbolBits-1 is x^0; 184 is
    /// x^8+x^4+x^3+x^2+1). alphaTo maps a power of alpha to polynomial form and indexOf back;
    /// the log of zero is -1.
    /// </summary>
    internal void hpgX(uint polynomial)
    {
      int mask = 1;
      // alphaTo[symbolBits] accumulates alpha^symbolBits, the reduction of x^symbolBits by the
      // primitive polynomial.
      alphaTo[symbolBits] = 0;
      for (int i = 0; i < symbolBits; i++)
      {
        alphaTo[i] = mask;
        indexOf[alphaTo[i]] = i;
        if (((polynomial >> (symbolBits - 1 - i)) & 1) != 0)
          alphaTo[symbolBits] ^= mask;
        mask <<= 1;
      }
      indexOf[alphaTo[symbolBits]] = symbolBits;
      // After the first loop, mask is 2^symbolBits. Shifting it back gives the top bit; when that
      // bit is set, the next doubling would leave the field.
      mask >>= 1;
      for (int i = symbolBits + 1; i < codeLength; i++)
      {
        // Multiplying by alpha is a left shift. If the top bit is set, it is cleared before the
        // shift and alpha^symbolBits is XORed in instead.
        if (alphaTo[i - 1] >= mask)
          alphaTo[i] = alphaTo[symbolBits] ^ ((alphaTo[i - 1] ^ mask) << 1);
        else
          alphaTo[i] = alphaTo[i - 1] << 1;
        indexOf[alphaTo[i]] = i;
      }
      // No nonzero power of alpha maps to 0, so the loops never set indexOf[0]. It is set here to
      // -1, the log-of-zero marker that decode tests for.
      indexOf[0] = -1;
    }

    /// <summary>
    /// Multiplies out the product of (x + alpha^i) for i = 1 to the parity count, then converts
    /// every coefficient to log form. It starts from x + alpha; generator[0] = 2 is alpha in
    /// polynomial form because alphaTo[1] is 2. Each pass runs j downward so that generator[j-1]
    /// still holds the previous pass's value when coefficient j becomes generator[j-1] +
    /// generator[j] * alpha^i.
    /// </summary>
    internal void buildGenerator()
    {
      int parity = codeLength - dataLength;
      generator[0] = 2;
      generator[1] = 1;
      for (int i = 2; i <= parity; i++)
      {
        generator[i] = 1;
        for (int j = i - 1; j >= 1; j--)
        {
          if (generator[j] != 0)
          {
            // A negative coefficient or index stops the build with isValid false, which makes
            // decode and Qpgt return -1.
            if (generator[j] < 0)
            {
              isValid = false;
              return;
            }
            int index = (indexOf[generator[j]] + i) % codeLength;
            if (index < 0)
            {
              isValid = false;
              return;
            }
            generator[j] = generator[j - 1] ^ alphaTo[index];
          }
          else
            generator[j] = generator[j - 1];
        }
        generator[0] = alphaTo[(indexOf[generator[0]] + i) % codeLength];
      }
      for (int i = 0; i <= parity; i++)
        generator[i] = indexOf[generator[i]];
    }

    /// <summary>
    /// Returns 0 when all syndromes are zero and data is left untouched. After fixing data in
    /// place, it returns the number of located error positions. It returns -1 when the decoder is
    /// invalid, the locator degree exceeds errorCapacity, or the root count disagrees with that
    /// degree. data must hold at least codeLength bytes, each below 2^symbolBits because it indexes
    /// indexOf.
    /// </summary>
    internal int decode(
      byte[] data,
      int[] recd,
      int[][] elp,
      int[] discrepancy,
      int[] degree,
      int[] stepDegree,
      int[] syndrome,
      int[] root,
      int[] location,
      int[] z,
      int[] error,
      int[] reg,
      int parityCount)
    {
      if (!isValid)
        return -1;
      bool hasError = false;
      // The two loops together fill recd[0..codeLength-1] in log form. The first covers dataLength
      // positions starting at parityCount; the second covers positions 0 up to parityCount.
      int pos = parityCount;
      for (int i = 0; i < dataLength; i++)
      {
        recd[pos] = indexOf[(int)data[pos]];
        ++pos;
      }
      pos = 0;
      for (int i = dataLength; i < codeLength; i++)
      {
        recd[pos] = indexOf[(int)data[pos]];
        ++pos;
      }
      // Syndrome i is the received polynomial at alpha^i, the XOR of alpha^(recd[j] + i*j) over
      // the nonzero symbols. It is stored in log form, so -1 marks a zero syndrome.
      for (int i = 1; i <= parityCount; i++)
      {
        syndrome[i] = 0;
        for (int j = 0; j < codeLength; j++)
        {
          if (recd[j] != -1)
            syndrome[i] = syndrome[i] ^ alphaTo[(recd[j] + i * j) % codeLength];
        }
        if (syndrome[i] != 0)
          hasError = true;
        syndrome[i] = indexOf[syndrome[i]];
      }
      if (!hasError)
        return 0;
      // Row 0 is the starting locator 1 in log form (0 followed by -1s), and row 1 is the locator
      // 1 in polynomial form. degree holds each step's locator degree and stepDegree holds step
      // minus that degree.
      discrepancy[0] = 0;
      discrepancy[1] = syndrome[1];
      elp[0][0] = 0;
      elp[1][0] = 1;
      for (int i = 1; i < parityCount; i++)
      {
        elp[0][i] = -1;
        elp[1][i] = 0;
      }
      degree[0] = 0;
      degree[1] = 0;
      stepDegree[0] = -1;
      stepDegree[1] = 0;
      int step = 0;
      do
      {
        ++step;
        // A zero discrepancy keeps the locator unchanged. The current row is converted to log form
        // after copying, because later steps read earlier rows in log form.
        if (discrepancy[step] == -1)
        {
          degree[step + 1] = degree[step];
          for (int i = 0; i <= degree[step]; i++)
          {
            elp[step + 1][i] = elp[step][i];
            elp[step][i] = indexOf[elp[step][i]];
          }
        }
        else
        {
          // Picks the earlier step q that has a nonzero discrepancy and the largest stepDegree,
          // scanning down from step - 1.
          int q = step - 1;
          while (discrepancy[q] == -1 && q > 0)
            --q;
          if (q > 0)
          {
            int j = q;
            do
            {
              --j;
              if (discrepancy[j] != -1 && stepDegree[q] < stepDegree[j])
                q = j;
            }
            while (j > 0);
          }
          // The new degree is max(degree[step], degree[q] + step - q). For example, degree 1 at
          // step 3 with q = 1 of degree 0 gives max(1, 2) = 2.
          if (degree[step] > degree[q] + step - q)
            degree[step + 1] = degree[step];
          else
            degree[step + 1] = degree[q] + step - q;
          for (int i = 0; i < parityCount; i++)
            elp[step + 1][i] = 0;
          // Adds x^(step-q) * elp[q] scaled by discrepancy[step] / discrepancy[q]. In log form the
          // division is a subtraction, and codeLength is added to keep the sum non-negative.
          for (int i = 0; i <= degree[q]; i++)
          {
            if (elp[q][i] != -1)
              elp[step + 1][i + step - q] = alphaTo[(discrepancy[step] + codeLength - discrepancy[q] + elp[q][i]) % codeLength];
          }
          for (int i = 0; i <= degree[step]; i++)
          {
            elp[step + 1][i] = elp[step + 1][i] ^ elp[step][i];
            elp[step][i] = indexOf[elp[step][i]];
          }
        }
        stepDegree[step + 1] = step - degree[step + 1];
        // While syndromes remain, the next discrepancy is syndrome[step+1] plus elp[step+1][i] *
        // syndrome[step+1-i] summed over i. It is stored in log form.
        if (step < parityCount)
        {
          if (syndrome[step + 1] != -1)
            discrepancy[step + 1] = alphaTo[syndrome[step + 1]];
          else
            discrepancy[step + 1] = 0;
          for (int i = 1; i <= degree[step + 1]; i++)
          {
            if (syndrome[step + 1 - i] != -1 && elp[step + 1][i] != 0)
              discrepancy[step + 1] = discrepancy[step + 1] ^ alphaTo[(syndrome[step + 1 - i] + indexOf[elp[step + 1][i]]) % codeLength];
          }
          discrepancy[step + 1] = indexOf[discrepancy[step + 1]];
        }
      }
      while (step < parityCount && degree[step + 1] <= errorCapacity);
      // The loop stops after the last syndrome or as soon as the locator degree exceeds
      // errorCapacity; step + 1 indexes the final locator.
      ++step;
      if (degree[step] > errorCapacity)
        return -1;
      // Converts the final locator to log form and copies its non-constant coefficients into reg
      // for the root search.
      for (int i = 0; i <= degree[step]; i++)
        elp[step][i] = indexOf[elp[step][i]];
      for (int i = 1; i <= degree[step]; i++)
        reg[i] = elp[step][i];
      int count = 0;
      // On pass i, each reg[j] has grown by j per pass, so it equals elp[j] + i*j and sum is the
      // locator evaluated at alpha^i. A root at alpha^i marks error position codeLength - i.
      for (int i = 1; i <= codeLength; i++)
      {
        int sum = 1;
        for (int j = 1; j <= degree[step]; j++)
        {
          if (reg[j] != -1)
          {
            reg[j] = (reg[j] + j) % codeLength;
            sum ^= alphaTo[reg[j]];
          }
        }
        if (sum == 0)
        {
          root[count] = i;
          location[count] = codeLength - i;
          ++count;
        }
      }
      // A locator of degree d must have exactly d roots here; any other count means the block
      // cannot be corrected.
      if (count != degree[step])
        return -1;
      // The error evaluator is z[i] = syndrome[i] + elp[i] + the sum over j < i of elp[i-j] *
      // syndrome[j], kept in log form. The four branches keep zero terms, marked -1, away from
      // alphaTo.
      for (int i = 1; i <= degree[step]; i++)
      {
        if (syndrome[i] != -1 && elp[step][i] != -1)
          z[i] = alphaTo[syndrome[i]] ^ alphaTo[elp[step][i]];
        else if (syndrome[i] != -1 && elp[step][i] == -1)
          z[i] = alphaTo[syndrome[i]];
        else if (syndrome[i] == -1 && elp[step][i] != -1)
          z[i] = alphaTo[elp[step][i]];
        else
          z[i] = 0;
        for (int j = 1; j < i; j++)
        {
          if (syndrome[j] != -1 && elp[step][i - j] != -1)
            z[i] = z[i] ^ alphaTo[(elp[step][i - j] + syndrome[j]) % codeLength];
        }
        z[i] = indexOf[z[i]];
      }
      for (int i = 0; i < codeLength; i++)
        error[i] = 0;
      // For each location, the numerator is 1 + z[j] * alpha^(j * root) summed over j. The
      // denominator is the product over the other locations of (1 + alpha^(location[j] +
      // root[i])), accumulated as a sum of logs.
      for (int i = 0; i < degree[step]; i++)
      {
        error[location[i]] = 1;
        for (int j = 1; j <= degree[step]; j++)
        {
          if (z[j] != -1)
            error[location[i]] = error[location[i]] ^ alphaTo[(z[j] + j * root[i]) % codeLength];
        }
        // A zero numerator leaves that byte unchanged. Otherwise the error value is numerator
        // divided by denominator, done as a subtraction of logs, and it is XORed into the data
        // byte.
        if (error[location[i]] != 0)
        {
          error[location[i]] = indexOf[error[location[i]]];
          int denominator = 0;
          for (int j = 0; j < degree[step]; j++)
          {
            if (j != i)
              denominator += indexOf[1 ^ alphaTo[(location[j] + root[i]) % codeLength]];
          }
          denominator %= codeLength;
          error[location[i]] = alphaTo[(error[location[i]] - denominator + codeLength) % codeLength];
          data[location[i]] = (byte) ((uint) data[location[i]] ^ (uint) error[location[i]]);
        }
      }
      return count;
    }

    /// <summary>
    /// Example: polynomial 184 with 8 bits and capacity 16 gives codeLength 255, dataLength 223 and
    /// 32 parity symbols. hpgX must fill the tables before buildGenerator reads them.
    /// </summary>
    public WD5(uint polynomial, int bits, int capacity)
    {
      symbolBits = bits;
      errorCapacity = capacity;
      codeLength = (1 << symbolBits) - 1;
      dataLength = codeLength - errorCapacity * 2;
      isValid = true;
      System.Array.Resize<int>(ref alphaTo, codeLength + 1);
      System.Array.Resize<int>(ref indexOf, codeLength + 1);
      System.Array.Resize<int>(ref generator, codeLength - dataLength + 1);
      hpgX(polynomial);
      buildGenerator();
    }

    /// <summary>
    /// Decodes one block in place and returns decode's result. Scratch arrays are sized from the
    /// parity count and errorCapacity and created for each call, so successive calls share only the
    /// tables and generator.
    /// </summary>
    public int Qpgt(byte[] data)
    {
      int[] recd = null;
      int[] discrepancy = null;
      int[] degree = null;
      int[] stepDegree = null;
      int[] syndrome = null;
      int[] root = null;
      int[] location = null;
      int[] z = null;
      int[] error = null;
      int[] reg = null;
      int[][] elp = null;
      if (!isValid)
        return -1;

      int parity = codeLength - dataLength;
      System.Array.Resize<int>(ref recd, codeLength);
      System.Array.Resize<int[]>(ref elp, parity + 2);
      for (int i = 0; i < parity + 2; i++)
        System.Array.Resize<int>(ref elp[i], parity);
      System.Array.Resize<int>(ref discrepancy, parity + 2);
      System.Array.Resize<int>(ref degree, parity + 2);
      System.Array.Resize<int>(ref stepDegree, parity + 2);
      System.Array.Resize<int>(ref syndrome, parity + 1);
      System.Array.Resize<int>(ref root, errorCapacity);
      System.Array.Resize<int>(ref location, errorCapacity);
      System.Array.Resize<int>(ref z, errorCapacity + 1);
      System.Array.Resize<int>(ref error, codeLength);
      System.Array.Resize<int>(ref reg, errorCapacity + 1);
      int result = decode(data, recd, elp, discrepancy, degree, stepDegree, syndrome, root, location, z, error, reg, parity);
      return result;
    }
  }
}
