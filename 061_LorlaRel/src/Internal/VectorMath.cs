/*
 * Single-precision 3D vector helpers that return through out parameters. TriangleNormal chains
 * Subtract, CrossProduct and Normalize to get a unit normal from two edges that start at the first
 * corner.
 */
namespace Internal
{
	internal class VectorMath
	{
		public static void Add(out LorlaRel.RENNORIX.DRAROVEL_SingleVector result, LorlaRel.RENNORIX.DRAROVEL_SingleVector left, LorlaRel.RENNORIX.DRAROVEL_SingleVector right)
		{
			result.X = (left.X + right.X);
			result.Y = (left.Y + right.Y);
			result.Z = (left.Z + right.Z);
		}
		public static void Subtract(out LorlaRel.RENNORIX.DRAROVEL_SingleVector result, LorlaRel.RENNORIX.DRAROVEL_SingleVector left, LorlaRel.RENNORIX.DRAROVEL_SingleVector right)
		{
			result.X = (left.X - right.X);
			result.Y = (left.Y - right.Y);
			result.Z = (left.Z - right.Z);
		}
		public static void CrossProduct(out LorlaRel.RENNORIX.DRAROVEL_SingleVector result, LorlaRel.RENNORIX.DRAROVEL_SingleVector left, LorlaRel.RENNORIX.DRAROVEL_SingleVector right)
		{
			result.X = (left.Y * right.Z) - (left.Z * right.Y);
			result.Y = (left.Z * right.X) - (left.X * right.Z);
			result.Z = (left.X * right.Y) - (left.Y * right.X);
		}
		/// <summary>
		/// Length is computed in double and each component is cast back to float. A zero vector
		/// cannot be divided, so it becomes (0, 1, 0).
		/// </summary>
		public static void Normalize(out LorlaRel.RENNORIX.DRAROVEL_SingleVector result, LorlaRel.RENNORIX.DRAROVEL_SingleVector vector)
		{
			double length;
			result = vector;
			length = LorlaRel.RTL.__Global.Sqrt((LorlaRel.RTL.__Global.Sqr(vector.X) + LorlaRel.RTL.__Global.Sqr(vector.Y)) + LorlaRel.RTL.__Global.Sqr(vector.Z));
			if (length == 0)
			{
				result.Y = 1;
				return;
			}
			result.X = (float) (result.X / length);
			result.Y = (float) (result.Y / length);
			result.Z = (float) (result.Z / length);
		}
		/// <summary>
		/// The normal follows the right-hand rule on the corner order: (0,0,0), (1,0,0), (0,1,0)
		/// give edges (1,0,0) and (0,1,0) and normal (0,0,1). Swapping the last two corners gives
		/// (0,0,-1). A degenerate triangle gets (0,1,0).
		/// </summary>
		public static LorlaRel.RENNORIX.DRAROVEL_SingleVector TriangleNormal(LorlaRel.RENNORIX.DRAROVEL_SingleVector first, LorlaRel.RENNORIX.DRAROVEL_SingleVector second, LorlaRel.RENNORIX.DRAROVEL_SingleVector third)
		{
			LorlaRel.RENNORIX.DRAROVEL_SingleVector normal = new LorlaRel.RENNORIX.DRAROVEL_SingleVector();
			LorlaRel.RENNORIX.DRAROVEL_SingleVector edge2, edge1;
			Subtract(out edge1, second, first);
			Subtract(out edge2, third, first);
			CrossProduct(out normal, edge1, edge2);
			Normalize(out normal, normal);
			LorlaRel.RENNORIX.DRAROVEL_SingleVector result = normal;
			return result;
		}
		public VectorMath()
		{
			mbd.rbKt();
		}
	}
}
