using C1.Win.GaldaTia.Util.Xml.Serialization;
using Xunit;

namespace Tests.Grids
{
    public class LayoutSerializerTypeNameTests
    {
        public class Holder
        {
            public object Tag;
        }

        public class Named
        {
            public string Name { get; set; }
        }

        [Fact]
        public void AnObjectMemberIsNotFilledWithATypeNamedInTheFile()
        {
            string xml = "<Holder><Tag type=\"" + typeof(Named).AssemblyQualifiedName + "\" Name=\"a\" /></Holder>";

            var holder = (Holder)new Serializer().Deserialize(xml, typeof(Holder));

            Assert.Null(holder.Tag);
        }
    }
}
