/*
 * Entry point on a single-threaded apartment, as Windows Forms requires; it runs three setup
 * calls, applies a table flag, then passes a new P to PWP.
 */
using System;
using System.Windows.Forms;
#pragma warning disable CS0164, CS0219, CS0414, CS1030, CS1701, CS1702, CS1717, CS0168, CS0108, CS0109, CS0162, CS0169, CS0251, CS0618, CS1591, CS1658, CS0628, CS0675
namespace A
{
    internal static class V
    {
        [STAThread]
        private static void Main()
        {
            SP.bhi();
            global::A.Y.c();
            KWP.Y();
            IWP.Y(XP.Y(51020) != 0);
            PWP.Y(new P());
        }
    }
}
