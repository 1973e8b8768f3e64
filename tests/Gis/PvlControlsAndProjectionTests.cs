using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using Xunit;

namespace Tests.Gis
{
    public class PvlControlsAndProjectionTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        static DRAROVEL_PvlContext NewContext()
        {
            // Each test gets a fresh host panel, so no controls are shared between tests.
            return new DRAROVEL_PvlContext(new Panel(), 96, 1, 1, false);
        }

        /// <summary>
        /// Non-public constructors are reached too. The default binder picks the constructor from
        /// the runtime types of _args.
        /// </summary>
        static object NewInternal(string _type, params object[] _args)
        {
            return Activator.CreateInstance(kernel.GetType(_type, true),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, _args, null);
        }

        [Fact]
        public void AMiddlePageOfAPlainListIsNeitherFirstNorLast()
        {
            var pages = new DRAROVEL_PvlPages(NewContext());
            pages.AddPage();
            pages.AddPage();
            pages.AddPage();
            // Index 1 of three pages is the middle one, so both checks must be false.
            pages.Activate(1, null);
            Assert.False(pages.IsLast());
            Assert.False(pages.IsFirst());
        }

        [Fact]
        public void NodesCreatedOrMovedToAnIndexStandThereInTheNodeList()
        {
            var tree = new DRAROVEL_PvlTree(NewContext());
            tree.Root.CreateNode("a");
            tree.Root.CreateNode("c");
            // The index inserts before the item at that position, so b lands between a and c.
            tree.Root.CreateNode("b", 1);
            Assert.Equal(new[] { "a", "b", "c" }, tree.Root.Nodes.Select(n => n.Caption));

            var parent = tree.Root[0];
            parent.CreateNode("x");
            parent.CreateNode("y");
            // After the insert, Root[2] is c. Moving it to index 1 of parent puts it between x and
            // y.
            tree.Root[2].MoveNode(parent, 1);
            Assert.Equal(new[] { "x", "c", "y" }, parent.Nodes.Select(n => n.Caption));
            // The native TreeNode children must follow the same order as the wrapper's Nodes list.
            var native = (TreeNode)parent.NativeControl;
            Assert.Equal(new[] { "x", "c", "y" }, native.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void AValidatorOnAValidFieldShowsNoAlarm()
        {
            // An empty field is valid for a text validator, and 5 lies in a value validator's
            // default range.
            var empty = new DRAROVEL_PvlEdit(NewContext());
            NewInternal("Internal.TTextValidator", NewInternal("Internal.TEditValidatorControl", empty));
            // ARGB values are compared because Color equality also compares names and known-color
            // state.
            Assert.NotEqual(Color.FromArgb(250, 224, 224).ToArgb(), ((TextBox)empty.NativeControl).BackColor.ToArgb());

            var five = new DRAROVEL_PvlEdit(NewContext());
            five.Text = "5";
            NewInternal("Internal.TValueValidator", NewInternal("Internal.TEditValidatorControl", five));
            Assert.NotEqual(Color.FromArgb(198, 31, 31).ToArgb(), ((TextBox)five.NativeControl).ForeColor.ToArgb());
        }

        [Fact]
        public void ASouthernPointOfANorthPolarStereographicGoesBack()
        {
            var wgs = DRAROVEL_CSFactory.ByEPSG(4326);
            var polar = DRAROVEL_CSFactory.ByWKT(
                "PROJCS[\"Sphere_North_Polar_Stereographic\",GEOGCS[\"Sphere\",DATUM[\"D_Sphere\",SPHEROID[\"Sphere\",6371000,0]]," +
                "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Polar_Stereographic\"]," +
                "PARAMETER[\"latitude_of_origin\",90],PARAMETER[\"central_meridian\",0],PARAMETER[\"scale_factor\",1]," +
                "PARAMETER[\"false_easting\",0],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]");

            // A southern point, far from the north polar origin, must still round-trip to 7
            // decimals.
            var pt = new DRAROVEL_Point(20, -30);
            var back = wgs.FromCS(polar, polar.FromCS(wgs, pt));
            Assert.Equal(pt.X, back.X, 7);
            Assert.Equal(pt.Y, back.Y, 7);
        }

        [Fact]
        public void AnEllipsoidalEqualAreaCylindricalScalesByItsStandardParallel()
        {
            var cea = DRAROVEL_CSFactory.ByWKT(
                "PROJCS[\"WGS_84_Cylindrical_Equal_Area_45\",GEOGCS[\"WGS_84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS_84\",6378137,298.257223563]]," +
                "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Cylindrical_Equal_Area\"]," +
                "PARAMETER[\"standard_parallel_1\",45],PARAMETER[\"central_meridian\",0]," +
                "PARAMETER[\"false_easting\",0],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]");

            // k0 = cos 45° / sqrt(1 - e² sin² 45°) on the ellipsoid.
            double es = 0.00669437999014;
            // With sin² 45° = 0.5, k0 ≈ 0.70711 / 0.99833 ≈ 0.70829, so 10° gives about 788.5 km
            // of easting.
            double k0 = Math.Cos(Math.PI / 4) / Math.Sqrt(1 - es * 0.5);
            var p = cea.FromCS(DRAROVEL_CSFactory.ByEPSG(4326), new DRAROVEL_Point(10, 0));
            Assert.Equal(6378137 * k0 * 10 * Math.PI / 180, p.X, 3);
        }

        [Fact]
        public void TheMeasureOfAnXymPointIsItsRange()
        {
            var point = new DRAROVEL_ShapePoint(null, null, false, -1, null, DRAROVEL_DimensionType.XYM);
            point.AddPart();
            point.AddPoint3D(new DRAROVEL_Point3D { X = 1, Y = 2, Z = 0, M = 7 });
            // The single M value 7 must be both the minimum and the maximum measure.
            Assert.Equal(7.0, point.PointsMMin);
            Assert.Equal(7.0, point.PointsMMax);
        }
    }
}
