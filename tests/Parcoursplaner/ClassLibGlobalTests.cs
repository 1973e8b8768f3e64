using System.IO;
using ClassLibGlobal;
using Xunit;

namespace Tests.Parcoursplaner
{
    public class ClassLibGlobalTests
    {
        public class Person
        {
            public string vorname;
            public int alter;
        }

        [Fact]
        public void ObjectSerializationRoundTrips()
        {
            var serialisierer = new ClassObjektSerialisieren();
            string xml = serialisierer.SerialisiereObjektInString(new Person { vorname = "Anna", alter = 31 }, typeof(Person));

            var zurueck = (Person)serialisierer.DeserialisiereObjektAusString(xml, typeof(Person));

            Assert.Equal("Anna", zurueck.vorname);
            Assert.Equal(31, zurueck.alter);
        }

        [Fact]
        public void NationalDinNumberIsSplitIntoItsParts()
        {
            // Area code before the slash, subscriber number up to the dash, extension after it.
            var nummer = new ClassTelefonnummer("030/123456-12", 49, "00", "0");

            Assert.Equal(ClassTelefonnummer.TelefonnummerFormat.DIN5008National, nummer.Format);
            Assert.Equal("030", nummer.Ortskennzahl);
            Assert.Equal("123456", nummer.Teilnehmernummer);
            Assert.Equal("12", nummer.Durchwahl);
            // The dialable number joins the parts without separators: "030" + "123456" + "12".
            Assert.Equal("03012345612", nummer.WaehlbareNummer);
        }

        [Fact]
        public void SharedMemoryReturnsTheWrittenValues()
        {
            // Mapped memory names are shared across processes, so each run uses a unique one.
            var speicher = new class_mmf("parcours_test_" + System.Guid.NewGuid().ToString("N"));
            speicher.mmf_aktivieren();

            // Both writes return false, yet both values are read back below.
            Assert.False(speicher.mmf_schreiben("hindernis", "Oxer"));
            Assert.False(speicher.mmf_schreiben("hoehe", "120"));
            var gelesen = speicher.mmf_lesen();

            Assert.Equal(2, gelesen.Count);
            Assert.Equal("Oxer", gelesen["hindernis"]);
            Assert.Equal("120", gelesen["hoehe"]);
        }

        [Fact]
        public void SmoothScalingStopsAtTheEndValue()
        {
            using (var panel = new System.Windows.Forms.Panel { Width = 100 })
            {
                // The call returns only once scaling is done, since Width is checked straight
                // after it.
                new class_sanftes_skalieren().skaliere_gebremst(panel, "Width", 110, 10, 1, false);

                Assert.Equal(110, panel.Width);
            }
        }

        [Fact]
        public void ZipHelperPacksAndUnpacksAFile()
        {
            // GetTempFileName creates both files; finally removes them.
            string quelle = Path.GetTempFileName(), ziel = Path.GetTempFileName();
            try
            {
                File.WriteAllText(quelle, "Parcours Steilsprung Oxer");
                byte[] gepackt = ClassZip.komprimiere_filestream_zu_bytearray(File.OpenRead(quelle));

                Assert.True(ClassZip.dekomprimiere_bytearray_zu_datei(ziel, gepackt, out bool ist_c1komprimiert));
                // Data packed by komprimiere_filestream_zu_bytearray is not reported as
                // c1-compressed.
                Assert.False(ist_c1komprimiert);
                Assert.Equal("Parcours Steilsprung Oxer", File.ReadAllText(ziel));
            }
            finally
            {
                File.Delete(quelle);
                File.Delete(ziel);
            }
        }
    }
}
