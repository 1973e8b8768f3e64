/*
 * Represents a square matrix of doubles stored as jagged rows, with builders for rotations and
 * translations, arithmetic, and solving through an LU factorisation. Determinant, Invert and Solve
 * share one sequence: prepareSwaps records row swaps in FSwaps, applySwaps reorders this matrix's
 * rows, LUDecomposition factors them, forward and backward substitution solve through the factors,
 * and the swaps are undone or the rows overwritten before FSwaps goes through FreeObject. The
 * rotation and translation builders grow a smaller matrix to the size they write, keeping existing
 * values in the top-left block.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using Rndkcms 		= LorlaRel.RTL.__Global;

	using DK  			= LorlaRel.RENNORIX;

	public class DRAROVEL_SquareMatrix 
	{

		/// <summary>
		/// One array per row. The constructors and the growth blocks keep it at Dimension rows of
		/// Dimension entries each, and get_Row hands out these row arrays directly.
		/// </summary>
		internal double[][] FElements;
		internal double getElement( int _row, int _col )
		{
			double value = FElements[_row][_col];
			return value;
		}
		internal void setElement( int _row, int _col, double _value )
		{
			FElements[_row][_col] = _value;
		}

		internal double[] getRow( int _row )
		{
			double[] value = FElements[_row];
			return value;
		}
		/// <summary>
		/// Copies values into the existing row array element by element instead of replacing the
		/// array. _values needs at least Dimension entries, and any extra entries are ignored.
		/// </summary>
		internal void setRow( int _row, double[] _values )
		{
			int c;
			for (c = 0; c <= Dimension - 1; c++)
				FElements[_row][c] = _values[c];
		}
		/// <summary>
		/// Holds the swap list built by prepareSwaps, typed as object and cast back by each reader.
		/// It is valid only between prepareSwaps and the FreeObject call in Determinant, Invert or
		/// Solve.
		/// </summary>
		internal object FSwaps;

		/// <summary>
		/// Records one swap only for columns whose diagonal is exactly zero. The chosen row is the
		/// one with the largest absolute value in that column, searching every row, including rows
		/// above the diagonal. If the whole column is zero, MaxI stays equal to cnt and the record
		/// swaps a row with itself. Each record is computed with the earlier records already applied.
		/// </summary>
		internal void prepareSwaps()
		{
			double MaxVal;
			int MaxI;
			double[] TmpRow;
			DRAROVEL_SuwapRecord SuwapRecord = default(DRAROVEL_SuwapRecord);
			LorlaRel.RTL.TList<DRAROVEL_SuwapRecord> Suwaps = new LorlaRel.RTL.TList<DRAROVEL_SuwapRecord> ();

			int cnt;
			int cnt1;
			for (cnt = 0; cnt <= Dimension - 1; cnt++)
			{
				MaxVal = 0;
				MaxI = cnt;
				if (FElements[cnt][cnt] == 0)
				{
					// MaxVal starts at 0 and the test is strictly greater, so on ties the lowest
					// row index wins.
					for (cnt1 = 0; cnt1 <= Dimension - 1; cnt1++)
						if (Rndkcms.Abs(this[cnt1, cnt]) > MaxVal)
						{
							MaxVal = Rndkcms.Abs(this[cnt1, cnt]);
							MaxI = cnt1;
						}
					SuwapRecord.MaxJ = cnt;
					SuwapRecord.MaxI = MaxI;
					Suwaps.Add(SuwapRecord);
					TmpRow = FElements[cnt];
					FElements[cnt] = FElements[MaxI];
					FElements[MaxI] = TmpRow;
				}
			}

			// The first loop swapped real rows so later columns were searched in the reordered
			// matrix. This loop undoes those swaps in reverse order, so the matrix leaves
			// prepareSwaps in its original order and callers reapply the swaps with applySwaps.
			for (cnt = Suwaps.Count - 1; cnt >= 0; cnt--)
			{
				TmpRow = FElements[Suwaps[cnt].MaxJ];
				FElements[Suwaps[cnt].MaxJ] = FElements[Suwaps[cnt].MaxI];
				FElements[Suwaps[cnt].MaxI] = TmpRow;
			}

			// applySwaps, unapplySwaps and applySwapsToVector read Suwaps.Count from this field,
			// so prepareSwaps must run before any of them.
			FSwaps = Suwaps;
		}

		/// <summary>
		/// Replays the records in the order they were made, which reproduces the row order
		/// prepareSwaps saw. s may be this matrix or another of the same Dimension, as in Invert,
		/// which passes an identity matrix.
		/// </summary>
		internal void applySwaps( DRAROVEL_SquareMatrix s )
		{
			LorlaRel.RTL.TList<DRAROVEL_SuwapRecord>  Suwaps = FSwaps as LorlaRel.RTL.TList<DRAROVEL_SuwapRecord>;
			double[] TmpVec;
			int i;
			for (i = 0; i <= Suwaps.Count - 1; i++)
			{
				// set_Row overwrites the MaxJ row array in place, so its old values are taken out
				// through Copy first. Without that step the second set_Row would write back values
				// that were already overwritten.
				TmpVec = Rndkcms.Copy<double>(s.get_Row(Suwaps[i].MaxJ), 0, Dimension);
				s.set_Row(Suwaps[i].MaxJ, s.get_Row(Suwaps[i].MaxI));
				s.set_Row(Suwaps[i].MaxI, TmpVec);
			}
		}

		/// <summary>
		/// Walks the records from last to first. Each swap is its own inverse, so reversing the
		/// order returns the rows to where they were before applySwaps.
		/// </summary>
		private void unapplySwaps( DRAROVEL_SquareMatrix s )
		{
			LorlaRel.RTL.TList<DRAROVEL_SuwapRecord>  Suwaps = FSwaps as LorlaRel.RTL.TList<DRAROVEL_SuwapRecord>;
			double[] TmpVec;
			int i;
			for (i = Suwaps.Count - 1; i >= 0; i--)
			{
				TmpVec = Rndkcms.Copy<double>(s.get_Row(Suwaps[i].MaxJ), 0, Dimension);
				s.set_Row(Suwaps[i].MaxJ, s.get_Row(Suwaps[i].MaxI));
				s.set_Row(Suwaps[i].MaxI, TmpVec);
			}
		}

		/// <summary>
		/// Permutes a right-hand side the same way applySwaps permutes rows, so entry i still pairs
		/// with row i after the reordering.
		/// </summary>
		internal void applySwapsToVector( double[] _vec )
		{
			LorlaRel.RTL.TList<DRAROVEL_SuwapRecord>  Suwaps = FSwaps as LorlaRel.RTL.TList<DRAROVEL_SuwapRecord>;
			double TmpV;
			int i;
			for (i = 0; i <= Suwaps.Count - 1; i++)
			{
				TmpV = _vec[Suwaps[i].MaxJ];
				_vec[Suwaps[i].MaxJ] = _vec[Suwaps[i].MaxI];
				_vec[Suwaps[i].MaxI] = TmpV;
			}
		}

		/// <summary>
		/// Solves lower * y = _vec from the top row down. Each y[row] uses only the y values
		/// already found and divides by the diagonal, and only the lower triangle is read. Example:
		/// lower [[2,0],[4,1]] and _vec (2,6) give y0 = 2/2 = 1, then y1 = (6 - 4*1)/1 = 2.
		/// </summary>
		internal double[] forwardSubstitution( DRAROVEL_SquareMatrix _lower, double[] _vec )
		{
			double[] Result = null;

			double Sum;
			int row;
			int col;

			System.Array.Resize<double> (ref Result, Dimension);
			int oLo = Dimension - 1;
			for (row = 0; row <= oLo; row++)
			{
				Sum = 0;
				for (col = 0; col <= row - 1; col++)
					Sum = Sum + _lower[row, col] * Result[col];

				Result[row] = (_vec[row] - Sum) / _lower[row, row];
			}
			return Result;
		}

		/// <summary>
		/// Solves upper * x = _vec from the bottom row up, reading only the diagonal and the
		/// entries to its right. Example: upper [[1,0.5],[0,1]] and _vec (1,2) give x1 = 2, then x0
		/// = (1 - 0.5*2)/1 = 0.
		/// </summary>
		internal double[] backwardSubstitution( DRAROVEL_SquareMatrix _upper, double[] _vec )
		{
			double[] Result = null;

			double Sum;
			int row;
			int col;

			System.Array.Resize<double> (ref Result, Dimension);
			int oHi = 0;
			for (row = Dimension - 1; row >= oHi; row--)
			{
				Sum = 0;
				for (col = Dimension - 1; col >= row + 1; col--)
					Sum = Sum + _upper[row, col] * Result[col];

				Result[row] = (_vec[row] - Sum) / _upper[row, row];
			}
			return Result;
		}

		public DRAROVEL_SquareMatrix()
		{
			int cnt;
			int iOld;
			int i;
			int j;

			FDimension = 2;

			i = Dimension;
			j = Dimension;

			// FElements is still null here, so iOld stays 0 and every row is created by
			// Array.Resize as a fresh zero-filled array.
			iOld = 0;
			if (FElements != null)
				iOld = FElements.Length;

			if ((iOld > 0) && (FElements[0].Length != j))
				iOld = 0;

			System.Array.Resize<double[]> (ref FElements, i);
			for (cnt = iOld; cnt <= i - 1; cnt++)
				System.Array.Resize<double> (ref FElements[cnt], j);
		}

		public DRAROVEL_SquareMatrix(int _dim)
		{
			int cnt;
			int iOld;
			int i;
			int j;



			// Sizes below 2 are raised to 2, so Cofactor's minor of a 2 by 2 matrix is also 2 by
			// 2.
			if (_dim < 2)
				FDimension = 2;
			else
				FDimension = _dim;

			i = Dimension;
			j = Dimension;

			iOld = 0;
			if (FElements != null)
				iOld = FElements.Length;

			if ((iOld > 0) && (FElements[0].Length != j))
				iOld = 0;

			System.Array.Resize<double[]> (ref FElements, i);
			for (cnt = iOld; cnt <= i - 1; cnt++)
				System.Array.Resize<double> (ref FElements[cnt], j);

		}

		public DRAROVEL_SquareMatrix(double[][] _mtr)
		{
			int cnt;
			int iOld;
			int i;
			int j;









			// The size is the smaller of the row count and the first row's length, so a 3 by 4
			// input yields 3 by 3 taken from its left three columns.
			FDimension = Rndkcms.Min(((_mtr != null) ? ((_mtr.Length) ) : ((0))), ((_mtr[0] != null) ? ((_mtr[0].Length) ) : ((0))));

			i = Dimension;
			j = Dimension;

			iOld = 0;
			if (FElements != null)
				iOld = FElements.Length;

			if ((iOld > 0) && (FElements[0].Length != j))
				iOld = 0;

			System.Array.Resize<double[]> (ref FElements, i);
			for (cnt = iOld; cnt <= i - 1; cnt++)
				System.Array.Resize<double> (ref FElements[cnt], j);

			// The rows built from _mtr replace the zero rows allocated just above.
			for (cnt = 0; cnt <= Dimension - 1; cnt++)
				FElements[cnt] = Rndkcms.Copy<double>(_mtr[cnt], 0, Dimension);

		}

		public DRAROVEL_SquareMatrix Clone()
		{
			// Dimension carries over because every row of FElements has Dimension entries, and
			// each row is rebuilt through Copy in that constructor.
			DRAROVEL_SquareMatrix Result = new DRAROVEL_SquareMatrix(FElements);
			return Result;
		}

		/// <summary>
		/// Returns false on a size mismatch or at the first element differing by more than 1e-15 in
		/// absolute terms.
		/// </summary>
		public bool Equal( DRAROVEL_SquareMatrix _mtr )
		{
			double D;
			int j;
			int k;
			bool Result = false;

			if (Dimension != _mtr.Dimension)
				return Result;

			for (j = 0; j <= Dimension - 1; j++)
				for (k = 0; k <= Dimension - 1; k++)
				{
					D = FElements[j][k] - _mtr[j, k];
					if (Rndkcms.Abs(D) > 1e-15)
						return Result;

				}
			Result = true;
			return Result;
		}

		public void MakeIdentity()
		{
			int row;
			int col;

			for (row = 0; row <= Dimension - 1; row++)
				for (col = 0; col <= Dimension - 1; col++)
					if (row == col)
						FElements[row][col] = 1;
					else
						FElements[row][col] = 0;

		}

		/// <summary>
		/// Writes only the top-left 2 by 2 block and leaves other entries of a larger matrix as
		/// they were. With _cwise true and angle pi/2, sin is 1 and cos is about 6e-17, which snaps
		/// to 0, giving [[0,1],[-1,0]]. Multiply then maps (1,0) to (0,-1).
		/// </summary>
		public void Make2DRotation( double _angle, bool _cwise )
		{
			double SinX = 0;
			double CosX = 0;
			double o;
			if (Dimension < 2)
			{
				int cnt;
				int iOld;
				int i;
				int j;

				FDimension = 2;

				i = Dimension;
				j = Dimension;

				iOld = 0;
				if (FElements != null)
					iOld = FElements.Length;

				if ((iOld > 0) && (FElements[0].Length != j))
					iOld = 0;

				System.Array.Resize<double[]> (ref FElements, i);
				for (cnt = iOld; cnt <= i - 1; cnt++)
					System.Array.Resize<double> (ref FElements[cnt], j);
			}

			// o flips the sign of the sine terms, so _cwise false yields the transpose of the
			// _cwise true matrix.
			if (_cwise)
				o = 1;
			else
				o = -1;
			Rndkcms.SinCos(_angle, ref SinX, ref CosX);
			// Values this small come from rounding at multiples of pi/2, and zeroing them keeps
			// those rotations exact.
			if (Rndkcms.Abs(SinX) < 1e-14)
				SinX = 0;

			if (Rndkcms.Abs(CosX) < 1e-14)
				CosX = 0;

			FElements[0][0] = CosX;
			FElements[0][1] = o * SinX;
			FElements[1][0] = -(o * SinX);
			FElements[1][1] = CosX;
		}

		/// <summary>
		/// Writes the top-left 3 by 3 block as a rotation that leaves axis 0 fixed, and leaves the
		/// entries outside that block unchanged.
		/// </summary>
		public void Make3DRotationX( double _angle, bool _cwise )
		{
			double SinX = 0;
			double CosX = 0;
			double o;
			if (Dimension < 3)
			{
				int cnt;
				int iOld;
				int i;
				int j;

				FDimension = 3;

				i = Dimension;
				j = Dimension;

				iOld = 0;
				if (FElements != null)
					iOld = FElements.Length;

				// Rows are reused only if the first row already has the new width. When growing
				// from 2 to 3, FElements[0].Length is 2, so iOld drops to 0. Rows 0 and 1 are then
				// widened with their values kept, and row 2 is created as zeros.
				if ((iOld > 0) && (FElements[0].Length != j))
					iOld = 0;

				System.Array.Resize<double[]> (ref FElements, i);
				for (cnt = iOld; cnt <= i - 1; cnt++)
					System.Array.Resize<double> (ref FElements[cnt], j);
			}

			if (_cwise)
				o = 1;
			else
				o = -1;
			Rndkcms.SinCos(_angle, ref SinX, ref CosX);
			if (Rndkcms.Abs(SinX) < 1e-14)
				SinX = 0;

			if (Rndkcms.Abs(CosX) < 1e-14)
				CosX = 0;

			FElements[0][0] = 1;
			FElements[0][1] = 0;
			FElements[0][2] = 0;
			FElements[1][0] = 0;
			FElements[1][1] = CosX;
			FElements[1][2] = o * SinX;
			FElements[2][0] = 0;
			FElements[2][1] = -(o * SinX);
			FElements[2][2] = CosX;
		}

		/// <summary>
		/// Same pattern about axis 1. Here the positive sine for o = 1 sits below the diagonal, at
		/// [2][0], unlike the X and Z forms.
		/// </summary>
		public void Make3DRotationY( double _angle, bool _cwise )
		{
			double SinX = 0;
			double CosX = 0;
			double o;
			if (Dimension < 3)
			{
				int cnt;
				int iOld;
				int i;
				int j;

				FDimension = 3;

				i = Dimension;
				j = Dimension;

				iOld = 0;
				if (FElements != null)
					iOld = FElements.Length;

				if ((iOld > 0) && (FElements[0].Length != j))
					iOld = 0;

				System.Array.Resize<double[]> (ref FElements, i);
				for (cnt = iOld; cnt <= i - 1; cnt++)
					System.Array.Resize<double> (ref FElements[cnt], j);
			}

			if (_cwise)
				o = 1;
			else
				o = -1;
			Rndkcms.SinCos(_angle, ref SinX, ref CosX);
			if (Rndkcms.Abs(SinX) < 1e-14)
				SinX = 0;

			if (Rndkcms.Abs(CosX) < 1e-14)
				CosX = 0;

			FElements[0][0] = CosX;
			FElements[0][1] = 0;
			FElements[0][2] = -(o * SinX);
			FElements[1][0] = 0;
			FElements[1][1] = 1;
			FElements[1][2] = 0;
			FElements[2][0] = o * SinX;
			FElements[2][1] = 0;
			FElements[2][2] = CosX;
		}

		/// <summary>
		/// Places the 2D rotation block in rows and columns 0 and 1 and sets [2][2] to 1.
		/// </summary>
		public void Make3DRotationZ( double _angle, bool _cwise )
		{
			double SinX = 0;
			double CosX = 0;
			double o;
			if (Dimension < 3)
			{
				int cnt;
				int iOld;
				int i;
				int j;

				FDimension = 3;

				i = Dimension;
				j = Dimension;

				iOld = 0;
				if (FElements != null)
					iOld = FElements.Length;

				if ((iOld > 0) && (FElements[0].Length != j))
					iOld = 0;

				System.Array.Resize<double[]> (ref FElements, i);
				for (cnt = iOld; cnt <= i - 1; cnt++)
					System.Array.Resize<double> (ref FElements[cnt], j);
			}

			if (_cwise)
				o = 1;
			else
				o = -1;
			Rndkcms.SinCos(_angle, ref SinX, ref CosX);
			if (Rndkcms.Abs(SinX) < 1e-14)
				SinX = 0;

			if (Rndkcms.Abs(CosX) < 1e-14)
				CosX = 0;

			FElements[0][0] = CosX;
			FElements[0][1] = o * SinX;
			FElements[0][2] = 0;
			FElements[1][0] = -(o * SinX);
			FElements[1][1] = CosX;
			FElements[1][2] = 0;
			FElements[2][0] = 0;
			FElements[2][1] = 0;
			FElements[2][2] = 1;
		}

		public void Add3DTranslation( double[] _trans )
		{
			// A null or short array still runs the full translation with zeros, so the matrix
			// still grows to 4 and gets its last row. Entries past index 2 are ignored.
			if ((_trans != null ? _trans.Length : 0) < 3)
				Add3DTranslation(0, 0, 0);
			else
				Add3DTranslation(_trans[0], _trans[1], _trans[2]);

		}

		/// <summary>
		/// Fills only column 3 and row 3, so a rotation already in the top-left 3 by 3 block
		/// survives and the result is a 4 by 4 homogeneous transform.
		/// </summary>
		public void Add3DTranslation( double _dx, double _dy, double _dz )
		{
			int cnt;
			int iOld;
			int i;
			int j;

			if (Dimension < 4)
			{
				FDimension = 4;

				i = Dimension;
				j = Dimension;

				iOld = 0;
				if (FElements != null)
					iOld = FElements.Length;

				if ((iOld > 0) && (FElements[0].Length != j))
					iOld = 0;

				System.Array.Resize<double[]> (ref FElements, i);
				for (cnt = iOld; cnt <= i - 1; cnt++)
					System.Array.Resize<double> (ref FElements[cnt], j);
			}

			FElements[0][3] = _dx;
			FElements[1][3] = _dy;
			FElements[2][3] = _dz;
			FElements[3][0] = 0;
			FElements[3][1] = 0;
			FElements[3][2] = 0;
			FElements[3][3] = 1;
		}

		/// <summary>
		/// k and l become 1 once the loops pass the removed row or column, shifting the source
		/// index by one. For a 2 by 2 matrix only T[0,0] is filled, and T[1,1] = 1 makes the
		/// determinant equal T[0,0]. Example: for [[a,b],[c,d]], Cofactor(0,1) gives T[0,0] = c and
		/// sign -1, so the result is -c.
		/// </summary>
		public double Cofactor( int _row, int _col )
		{
			DRAROVEL_SquareMatrix T;
			int i;
			int j;
			int k;
			int l;
			double DetT;



			i = Dimension - 1;
			T = new DRAROVEL_SquareMatrix(i);

			try
			{
				k = 0;
				l = 0;
				for (i = 0; i <= Dimension - 2; i++)
				{
					if (i == _row)
						k = 1;

					l = 0;
					for (j = 0; j <= Dimension - 2; j++)
					{
						if (j == _col)
							l = 1;

						T[i, j] = FElements[i + k][j + l];
					}
				}
				if (Dimension == 2)
					T[1, 1] = 1;
				DetT = T.Determinant();
			}
			finally
			{
				// T goes through FreeObject in finally, so this also runs when Determinant throws.
				object obj = T;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			T = (DRAROVEL_SquareMatrix)obj;
			}

			// (_row + _col) % 2 is 0 or 1, which gives the same sign as the full exponent.
			double Result = Rndkcms.Power(-1, ((_row + _col) % 2)) * DetT;

			return Result;
		}

		/// <summary>
		/// Swaps the rows of this matrix in place during the computation, then undoes the swaps
		/// before returning. Returns 0 when the decomposition meets a zero pivot.
		/// </summary>
		public double Determinant()
		{
			DRAROVEL_SquareMatrix Lower;
			DRAROVEL_SquareMatrix Upper;
			double LVal;
			double UVal;
			int i;
			int j;
			int k;
			double Result = 0;

			// The swaps move zero diagonals away first, because LUDecomposition does no pivoting
			// of its own.
			prepareSwaps();
			applySwaps(this);
			if (!LUDecomposition(out Lower, out Upper))
			{
				unapplySwaps(this);
				{
					object obj = FSwaps;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					FSwaps = obj;
				};
				{
					object obj = Lower;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Lower = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Upper;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Upper = (DRAROVEL_SquareMatrix)obj;
				};
				return Result;
			}

			// Every swap record flips the sign, including one that swaps a row with itself.
			j = (FSwaps as LorlaRel.RTL.TList<DRAROVEL_SuwapRecord> ).Count;
			k = Dimension - 1;
			// The determinant of lower times upper is the product of both diagonals. Example: for
			// [[0,1],[1,0]], one record swaps the rows, the result is the identity, both products
			// are 1, and the answer is (-1)^1 = -1.
			LVal = Lower[0, 0];
			UVal = Upper[0, 0];
			int oLo = k;
			for (i = 1; i <= oLo; i++)
			{
				LVal *= Lower[i, i];
				UVal *= Upper[i, i];
			}

			unapplySwaps(this);
			{
				object obj = FSwaps;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				FSwaps = obj;
			};
			{
				object obj = Lower;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				Lower = (DRAROVEL_SquareMatrix)obj;
			};
			{
				object obj = Upper;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				Upper = (DRAROVEL_SquareMatrix)obj;
			};
			Result = Rndkcms.Power(-1, j) * LVal * UVal;
			return Result;
		}

		public void Transpose()
		{
			double TmpD;
			int row;
			int col;

			int oLo = Dimension - 1;
			for (row = 0; row <= oLo; row++)
			{
				int oLo1 = Dimension - 1;
				// col starts at row + 1 so each pair is swapped once. Visiting every pair would
				// swap it twice and restore the original.
				for (col = row + 1; col <= oLo1; col++)
				{
					TmpD = FElements[row][col];
					FElements[row][col] = FElements[col][row];
					FElements[col][row] = TmpD;
				}
			}
		}

		/// <summary>
		/// Crout factorisation of the current rows: lower gets a general diagonal and upper a unit
		/// diagonal. For each k, column k of lower is filled from row k down, then row k of upper
		/// from column k right. Example: [[2,1],[4,3]] gives lower column (2,4) and upper row
		/// (1,0.5), then lower[1,1] = 3 - 4*0.5 = 1.
		/// </summary>
		public bool LUDecomposition( out DRAROVEL_SquareMatrix _lower, out DRAROVEL_SquareMatrix _upper )
		{
			double Sum;
			int i;
			int j;
			int k;
			int m;
			bool Result = false;

			_lower = new DRAROVEL_SquareMatrix(Dimension);
			_upper = new DRAROVEL_SquareMatrix(Dimension);
			i = Dimension - 1;
			int oLo = i;
			for (j = 0; j <= oLo; j++)
				_upper[j, j] = 1;

			int oLo1 = i;
			for (k = 0; k <= oLo1; k++)
			{
				int oLo2 = i;
				for (j = k; j <= oLo2; j++)
				{
					Sum = 0;
					for (m = 0; m <= k - 1; m++)
						Sum = Sum + _lower[j, m] * _upper[m, k];

					_lower[j, k] = FElements[j][k] - Sum;
					// An exact zero here would be the divisor below. Both outputs go through
					// FreeObject and false is returned, while values merely close to zero pass.
					if ((j == k) && (_lower[j, k] == 0))
					{
						{
							object obj = _lower;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							_lower = (DRAROVEL_SquareMatrix)obj;
						};
						{
							object obj = _upper;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							_upper = (DRAROVEL_SquareMatrix)obj;
						};
						return Result;
					}
				}

				oLo2 = i;
				for (j = k; j <= oLo2; j++)
				{
					Sum = 0;
					for (m = 0; m <= k - 1; m++)
						Sum = Sum + _lower[k, m] * _upper[m, j];

					_upper[k, j] = (FElements[k][j] - Sum) / _lower[k, k];
				}
			}

			Result = true;
			return Result;
		}

		/// <summary>
		/// With P*A = L*U, column c of the inverse solves L*U*x = P*e_c. Temp is the identity with
		/// the swaps applied and then transposed, so its row c is P*e_c. Each solution is written
		/// as row c of this matrix, and the closing Transpose turns rows into columns. On failure
		/// the rows are restored and false is returned.
		/// </summary>
		public bool Invert()
		{
			DRAROVEL_SquareMatrix Lower;
			DRAROVEL_SquareMatrix Upper;
			DRAROVEL_SquareMatrix Temp;
			DRAROVEL_SquareMatrix Result;
			int k;
			int cnt;
			bool o1 = false;

			prepareSwaps();
			applySwaps(this);
			if (!LUDecomposition(out Lower, out Upper))
			{
				unapplySwaps(this);
				{
					object obj = FSwaps;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					FSwaps = obj;
				};
				{
					object obj = Lower;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Lower = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Upper;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Upper = (DRAROVEL_SquareMatrix)obj;
				};
				return o1;
			}

			k = Dimension - 1;
			Temp = new DRAROVEL_SquareMatrix(Dimension);
			Temp.MakeIdentity();
			applySwaps(Temp);
			Temp.Transpose();
			Result = new DRAROVEL_SquareMatrix(Dimension);
			try
			{
				int oLo = k;
				for (cnt = 0; cnt <= oLo; cnt++)
				{
					// Result holds each forward-pass vector y, one per row, as input to the
					// backward pass.
					Result.set_Row(cnt, forwardSubstitution(Lower, Temp.get_Row(cnt)));
				}

				int oLo1 = k;
				for (cnt = 0; cnt <= oLo1; cnt++)
				{
					// Every row of this matrix is overwritten here, so the applied swaps need no
					// undoing on success.
					set_Row(cnt, backwardSubstitution(Upper, Result.get_Row(cnt)));
				}
			}
			finally
			{
				{
					object obj = FSwaps;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					FSwaps = obj;
				};
				{
					object obj = Temp;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Temp = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Lower;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Lower = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Upper;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Upper = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Result;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Result = (DRAROVEL_SquareMatrix)obj;
				};
			}

			Transpose();
			o1 = true;
			return o1;
		}

		/// <summary>
		/// Returns null when the sizes differ. Entries are accumulated in place through the
		/// indexer, and magnitudes below 1e-15 are set to 0.
		/// </summary>
		public DRAROVEL_SquareMatrix Multiply( DRAROVEL_SquareMatrix _mtr )
		{
			DRAROVEL_SquareMatrix Result;
			int i;
			int j;
			int k;
			int m;
			DRAROVEL_SquareMatrix DK3 = null;

			if (Dimension != _mtr.Dimension)
			{
				DK3 = null;
				return DK3;
			}

			i = Dimension - 1;
			Result = new DRAROVEL_SquareMatrix(Dimension);
			int oLo = i;
			for (j = 0; j <= oLo; j++)
			{
				int oLo1 = i;
				for (k = 0; k <= oLo1; k++)
				{
					Result[j, k] = 0;
					int oLo2 = i;
					for (m = 0; m <= oLo2; m++)
					{
						Result[j, k] = Result[j, k] + FElements[j][m] * _mtr[m, k];
					}

					if (Rndkcms.Abs(Result[j, k]) < 1e-15)
						Result[j, k] = 0;

				}
			}
			DK3 = Result;
			return DK3;
		}

		public double[] Multiply( double[] _vec )
		{
			double[] Result = null;
			double[] DK3 = null;

			// A null vector counts as length 0, fails this check and yields null.
			if (Dimension != ((_vec != null) ? ((_vec.Length) ) : ((0))))
			{
				DK3 = null;
				return DK3;
			}

			int i = Dimension - 1;
			int j;
			int k;
			System.Array.Resize<double> (ref Result, Dimension);
			int oLo = i;
			j = 0;
			// oLo and oLo1 count down from Dimension - 1 and break once negative, so each loop
			// runs Dimension times; for Dimension 2, k takes 0 and 1.
			while (true)
			{
				Result[j] = 0;
				int oLo1 = i;
				k = 0;
				while (true)
				{
					Result[j] = Result[j] + FElements[j][k] * _vec[k];
					k++;
					if (--oLo1 < 0)
						break;
				}

				if (Rndkcms.Abs(Result[j]) < 1e-15)
					Result[j] = 0;

				j++;
				if (--oLo < 0)
					break;
			}
			DK3 = Result;
			return DK3;
		}

		public void MultiplyBy( double _val )
		{
			int row;
			int col;

			int oLo = Dimension - 1;
			for (row = 0; row <= oLo; row++)
				for (col = oLo; col >= 0; col--)
					FElements[row][col] = _val * FElements[row][col];

		}

		/// <summary>
		/// Returns null for a wrong-length vector or when LUDecomposition fails. Example:
		/// [[2,1],[4,3]] with (2,6) needs no swaps and gives y = (1,2), then x = (0,2). As a check,
		/// 2*0 + 1*2 = 2 and 4*0 + 3*2 = 6.
		/// </summary>
		public double[] Solve( double[] _vec )
		{
			DRAROVEL_SquareMatrix Lower;
			DRAROVEL_SquareMatrix Upper;
			double[] Temp = null;
			double[] TmpV = null;
			double[] TmpR = null;
			double[] Result = null;

			if (Dimension != ((_vec != null) ? ((_vec.Length) ) : ((0))))
			{
				return Result;
			}

			prepareSwaps();
			applySwaps(this);
			if (!LUDecomposition(out Lower, out Upper))
			{
				unapplySwaps(this);
				{
					object obj = FSwaps;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					FSwaps = obj;
				};
				{
					object obj = Lower;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Lower = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Upper;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Upper = (DRAROVEL_SquareMatrix)obj;
				};
				return Result;
			}

			System.Array.Resize<double> (ref Temp, Dimension);
			Temp = Rndkcms.Copy<double>(_vec, 0, Dimension);
			// The swaps go to Temp rather than _vec, so the caller's array keeps its order.
			applySwapsToVector(Temp);
			System.Array.Resize<double> (ref TmpV, Dimension);
			System.Array.Resize<double> (ref TmpR, Dimension);
			try
			{
				TmpV = forwardSubstitution(Lower, Temp);
				TmpR = backwardSubstitution(Upper, TmpV);
			}
			finally
			{
				// Runs in finally so this matrix gets its row order back even if a substitution
				// throws.
				unapplySwaps(this);
				{
					object obj = FSwaps;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					FSwaps = obj;
				};
				{
					object obj = Lower;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Lower = (DRAROVEL_SquareMatrix)obj;
				};
				{
					object obj = Upper;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					Upper = (DRAROVEL_SquareMatrix)obj;
				};
			}

			Result = TmpR;
			return Result;
		}

		public int Dimension
		{
			get
			{
				return FDimension;
			}
		}

		/// <summary>
		/// Every growth block sets this before resizing, and the resize loops use it for both row
		/// count and row length.
		/// </summary>
		internal int FDimension;

		/// <summary>
		/// Other .NET languages see this indexer under the name Element. It only forwards to
		/// getElement and setElement.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Element")]
		public double this[int _row, int _col]
		{
			get
			{
				return getElement(_row, _col);
			}
			set
			{
				setElement(_row, _col, value);
			}
		}

		/// <summary>
		/// Returns the live row array, so writes to it change the matrix, whereas set_Row copies
		/// values in.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public double[] get_Row( int _row )
		{
			return getRow(_row);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_Row( int _row, double[] value )
		{
			setRow(_row, value);
		}
	}
}
