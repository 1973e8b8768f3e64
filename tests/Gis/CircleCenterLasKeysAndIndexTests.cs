using System;
using System.Reflection;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class CircleCenterLasKeysAndIndexTests
    {
        /// <summary>
        /// These types are internal, so they are loaded by name from the assembly and called
        /// through reflection.
        /// </summary>
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        [Theory]
        [InlineData("Internal.GeometryUtils")]
        [InlineData("Internal.EditorGeometry")]
        public void ACircleIsFoundThroughAHorizontalChordAndAPointAboveItsEnd(string type)
        {
            // Chord (0,0)-(2,0) with (2,2) above its end gives centre (1,1). The fourth argument
            // is written back into args[3] by Invoke.
            var args = new object[] { new DRAROVEL_Point(0, 0), new DRAROVEL_Point(2, 0), new DRAROVEL_Point(2, 2), new DRAROVEL_Point(0, 0) };
            Assert.True((bool)kernel.GetType(type, true).GetMethod("CircleCenter").Invoke(null, args));
            Assert.Equal(1.0, ((DRAROVEL_Point)args[3]).X, 9);
            Assert.Equal(1.0, ((DRAROVEL_Point)args[3]).Y, 9);
        }

        [Fact]
        public void TransverseMercatorKeysWithoutScaleFactorGiveScaleOne()
        {
            Type reader = kernel.GetType("LorlaRel.RENNORIX.TLAS_Reader", true);
            Type keysType = reader.GetNestedType("rs", BindingFlags.NonPublic);
            object keys = Activator.CreateInstance(keysType);
            foreach (FieldInfo field in keysType.GetFields())
                if (field.FieldType == typeof(double))
                    field.SetValue(keys, double.NaN);
            keysType.GetField("keyProjCoordTrans").SetValue(keys, 1);
            keysType.GetField("keyProjNatOriginLong").SetValue(keys, 15.0);
            keysType.GetField("keyProjFalseEasting").SetValue(keys, 500000.0);
            var cs = (DRAROVEL_CSProjectedCoordinateSystem)reader.GetMethod("cpv").Invoke(null, new[] {
                keys, DRAROVEL_CSFactory.ByEPSG(4326) as DRAROVEL_CSGeographicCoordinateSystem, __Global.CSUnitsList().ByEPSG(9001) });
            // With no scale factor key, the scale factor must come out as 1.
            Assert.Equal(1.0, cs.ProjectionParams.ScaleFactor);
        }

        [Fact]
        public void AnIndexEntryAddedAgainBehindAnotherUidAtItsPointIsKeptOnce()
        {
            Type listType = kernel.GetType("Internal.IndexEntryList", true);
            object list = Activator.CreateInstance(listType);
            MethodInfo add = listType.GetMethod("AddEntry");
            // Uid 1 is added again after uid 2 at the same point, and the list must still hold
            // only two entries.
            foreach (long uid in new long[] { 1, 2, 1 })
                add.Invoke(list, new object[] { new DRAROVEL_Point(3, 4), uid });
            Assert.Equal(2, (int)listType.GetProperty("Count").GetValue(list));
        }
    }
}
