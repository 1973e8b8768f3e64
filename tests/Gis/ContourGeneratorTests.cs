using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Xunit;

namespace Tests.Gis
{
    // The kernel's contour generator (Internal.INT) is internal; it is driven here as
    // DRAROVEL_ContourGenerator drives it: levels, rows of the grid, and an outline callback.
    public class ContourGeneratorTests
    {
        [ThreadStatic] static List<Tuple<double, float[], float[]>> lines;

        static bool Record(double height, int count, float[] a, float[] b)
        {
            lines.Add(Tuple.Create(height, a.Take(count).ToArray(), b.Take(count).ToArray()));
            return false;
        }

        [Fact]
        public void APeakGivesOneClosedLineAroundItPerLevel()
        {
            Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;
            Type gen = kernel.GetType("Internal.INT", true);
            Type callback = kernel.GetType("LorlaRel.RENNORIX.Internal.oNx", true);
            Type data = kernel.GetType("LorlaRel.RENNORIX.Internal.vNf", true);
            ParameterExpression[] ps = callback.GetMethod("Invoke").GetParameters()
                .Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            MethodInfo record = typeof(ContourGeneratorTests).GetMethod(nameof(Record), BindingFlags.NonPublic | BindingFlags.Static);
            Delegate cb = Expression.Lambda(callback, Expression.Call(record, ps[0], ps[1], ps[2], ps[3]), ps).Compile();

            lines = new List<Tuple<double, float[], float[]>>();
            object g = Activator.CreateInstance(gen, new object[] { 5, 5, cb, Activator.CreateInstance(data) });
            gen.GetMethod("SetGridSizes").Invoke(g, new object[] { 4.0, 0.0 });
            float[][] grid =
            {
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 2, 2, 2, 0 },
                new float[] { 0, 2, 10, 2, 0 },
                new float[] { 0, 2, 2, 2, 0 },
                new float[] { 0, 0, 0, 0, 0 },
            };
            foreach (float[] row in grid)
                Assert.False((bool)gen.GetMethod("ScanGrid").Invoke(g, new object[] { row }));

            // Levels 4 and 8 lie between the peak (10) and the plateau (2): one ring each, closed
            // and around the peak, whose cell centre lies at (2.5, 2.5).
            Assert.Equal(new[] { 4.0, 8.0 }, lines.Select(l => l.Item1).OrderBy(h => h).ToArray());
            foreach (var line in lines)
            {
                float[] a = line.Item2, b = line.Item3;
                Assert.True(a.Length >= 4);
                Assert.Equal(a[0], a[a.Length - 1], 3);
                Assert.Equal(b[0], b[b.Length - 1], 3);
                Assert.True(a.Min() < 2.5 && a.Max() > 2.5 && b.Min() < 2.5 && b.Max() > 2.5);
            }
        }
    }
}
