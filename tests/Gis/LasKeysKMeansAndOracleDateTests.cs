using System;
using System.Reflection;
using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class LasKeysKMeansAndOracleDateTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void LambertConicOneParallelKeysGiveTheOriginInRadians()
        {
            Type reader = kernel.GetType("LorlaRel.RENNORIX.TLAS_Reader", true);
            Type keysType = reader.GetNestedType("rs", BindingFlags.NonPublic);
            object keys = Activator.CreateInstance(keysType);
            foreach (FieldInfo field in keysType.GetFields())
                if (field.FieldType == typeof(double))
                    field.SetValue(keys, double.NaN);
            keysType.GetField("keyProjCoordTrans").SetValue(keys, 9);
            keysType.GetField("keyProjNatOriginLong").SetValue(keys, 15.0);
            keysType.GetField("keyProjNatOriginLat").SetValue(keys, 45.0);
            var cs = (DRAROVEL_CSProjectedCoordinateSystem)reader.GetMethod("cpv").Invoke(null, new[] {
                keys, DRAROVEL_CSFactory.ByEPSG(4326) as DRAROVEL_CSGeographicCoordinateSystem, __Global.CSUnitsList().ByEPSG(9001) });
            Assert.Equal(15 * Math.PI / 180, cs.ProjectionParams.CentralMeridian, 9);
            Assert.Equal(45 * Math.PI / 180, cs.ProjectionParams.LatitudeOfOrigin, 9);
        }

        [Fact]
        public void KMeansMovesTheLastRowToTheNearerCluster()
        {
            Type type = kernel.GetType("LorlaRel.RENNORIX.T_KMeans", true);
            var rows = new[] { new[] { 4.0 }, new[] { 0.0 }, new[] { 8.0 }, new[] { 5.0 } };
            object km = Activator.CreateInstance(type, all, null, new object[] { rows }, null);
            Assert.True((bool)type.GetMethod("Run").Invoke(km, new object[] { 3, 100 }));
            var clusters = (int[])type.GetProperty("Clusters").GetValue(km);
            Assert.Equal(clusters[0], clusters[3]);
        }

        [Fact]
        public void AnOracleDateBeforeTheEpochKeepsItsTimeOfDay()
        {
            var stored = new DateTime(1850, 6, 1, 10, 30, 15);

            Type paramType = kernel.GetType("LorlaRel.RENNORIX.TParamDesc", true);
            object param = Activator.CreateInstance(paramType, all, null, new object[] { null }, null);
            paramType.GetField("FOCIDataType", all).SetValue(param, Enum.Parse(kernel.GetType("LorlaRel.RENNORIX.TDataType", true), "DateTime"));
            paramType.GetField("FDMLSize", all).SetValue(param, 1);
            paramType.GetMethod("allocBuffer", all).Invoke(param, null);
            try
            {
                paramType.GetMethod("SetDatTime").Invoke(param, new object[] { 0, stored });
                Assert.Equal(stored, (DateTime)paramType.GetMethod("GetDatTime").Invoke(param, new object[] { 0 }));

                Type command = kernel.GetType("LorlaRel.RENNORIX.TOCI_Command", true);
                Type bufferType = command.GetNestedType("FieldBuffer", BindingFlags.NonPublic);
                object buffer = Activator.CreateInstance(bufferType);
                bufferType.GetField("bufptr").SetValue(buffer, paramType.GetField("FValue", all).GetValue(param));
                Assert.Equal(stored, (DateTime)command.GetMethod("readDate").Invoke(null, new[] { buffer }));
            }
            finally
            {
                ((IDisposable)param).Dispose();
            }
        }
    }
}
