#region Imports
using System.Windows.Forms;
using System.Drawing.Design;
#endregion

class ScaleMath
{
	internal class Scaler
	{
		static public int ScaleDown(int x, int y)
		{
			while (y > 0)
			{
				x = x / 2;
				y -= 1;
			}
			return x;
		}

		static public int ScaleUp(int x, int y)
		{
			while (y > 0)
			{
				x = x * 2;
				y -= 1;
			}
			return x;
		}
	}
}
