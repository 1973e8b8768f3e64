using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PreciseConverter;
using Xunit;

namespace Tests.PreciseConverter
{
    public class ConverterTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pc-" + Guid.NewGuid().ToString("N"));
        private readonly Form1 form;

        // Begins behind the trial check: the per-user folder (ApplicationData, XDG_CONFIG_HOME under Mono) is a
        // fresh one holding the trial start that Form1's own idia() gives, as a new install records it.
        public ConverterTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            double start = (double)typeof(Form1).GetMethod("idia", Any).Invoke(null, null);
            File.WriteAllText(Path.Combine(dir, "msupgrt.dll"), start + ",");
            form = new Form1();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private T Get<T>(string field) { return (T)typeof(Form1).GetField(field, Any).GetValue(form); }

        private void Click(string handler) { typeof(Form1).GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty }); }

        private void Choose(string combo, object item) { Get<ComboBox>(combo).SelectedItem = item; }

        // The next file dialog opens on this path and is accepted as a user would, with its OK button.
        private string Answer(string dialog, string name)
        {
            string path = Path.Combine(dir, name);
            Get<FileDialog>(dialog).FileName = path;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                var top = Application.OpenForms[Application.OpenForms.Count - 1];
                if (top.AcceptButton == null) return;
                timer.Stop();
                top.AcceptButton.PerformClick();
            };
            timer.Start();
            return path;
        }

        private void ToUtm24S()
        {
            Choose("comboBox_DatumOut", "WGS 84");
            Choose("comboBox_ProjOut", "UTM Zone 24S");
        }

        [Fact]
        public void ConvertsAFileOfLongitudeLatitudeToUtmWithTheChosenSeparators()
        {
            Click("toolStripTextBox2_Click");
            File.WriteAllText(Path.Combine(dir, "in.txt"), "-39.0,-10.0\n-40.5,-22.5\n");
            Answer("openFileDialog1", "in.txt");
            Click("button_loadfile_Click_1");
            ToUtm24S();
            Choose("comboBox_separator", ',');
            Choose("comboBox_separatorOut", '\t');
            string output = Answer("saveFileDialog1", "out.txt");
            Click("button_convertFile_Click_1");

            Assert.Equal(new[] { "  500000.0\t 8894587.5", "  345704.8\t 7511055.3" }, File.ReadAllLines(output));
        }

        [Fact]
        public void AWrongSeparatorGivesTheSeparatorHint()
        {
            Click("toolStripTextBox2_Click");
            File.WriteAllText(Path.Combine(dir, "in.txt"), "-39.0,-10.0\n");
            Answer("openFileDialog1", "in.txt");
            Click("button_loadfile_Click_1");
            Choose("comboBox_separator", ';');
            Answer("saveFileDialog1", "out.txt");
            Click("button_convertFile_Click_1");

            Assert.Contains("Check if you chose the right separator", Get<TextBox>("textBox_warning").Text);
        }

        [Fact]
        public void LoadsAKmlTrackAndWritesItAsATrkInTheOutputSystem()
        {
            Click("toolStripTextBox3_Click");
            File.WriteAllText(Path.Combine(dir, "track.kml"), "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Placemark><LineString>"
                + "<coordinates>-39.0,-10.0,0 -40.5,-22.5,0</coordinates></LineString></Placemark></kml>");
            Answer("openFileDialog2", "track.kml");
            Click("button_loadtrk_Click_1");
            ToUtm24S();
            string trk = Answer("saveFileDialog2", "track.trk");
            Click("buttonkml_trk_Click_1");

            Assert.Equal(new[] { "  500000.0\t 8894587.5\t0.00\t0.00 /7,1", "  345704.8\t 7511055.3\t0.00\t0.00" }, File.ReadAllLines(trk));
        }

        [Fact]
        public void ShowsALoadedShapefileInTheViewer()
        {
            Click("selectFenceFromSHPToolStripMenuItem_Click");
            WritePointShapefile(Path.Combine(dir, "WELLS"), -39.5, -10.5, -38.5, -9.5);
            Answer("openFileDialog4", "WELLS.shp");
            Click("Load_SHP_btn_Click");

            Assert.Contains("WELLS.shp - Point", Get<TextBox>("shp_fileListBox").Text);
            Assert.False((bool)Get<object>("GIS").GetType().GetProperty("IsEmpty").GetValue(Get<object>("GIS")));
        }

        // A point shapefile (.shp, .shx, .dbf with one numeric field ID) holding the given points as x, y pairs.
        private static void WritePointShapefile(string stem, params double[] xy)
        {
            int n = xy.Length / 2;
            Action<BinaryWriter, int> big = (w, v) => w.Write(System.Net.IPAddress.HostToNetworkOrder(v));
            Action<BinaryWriter, int> header = (w, words) =>
            {
                big(w, 9994); for (int i = 0; i < 5; i++) big(w, 0); big(w, words);
                w.Write(1000); w.Write(1);
                w.Write(Math.Min(xy[0], xy[2])); w.Write(Math.Min(xy[1], xy[3])); w.Write(Math.Max(xy[0], xy[2])); w.Write(Math.Max(xy[1], xy[3]));
                for (int i = 0; i < 4; i++) w.Write(0.0);
            };
            using (var shp = new BinaryWriter(File.Create(stem + ".shp")))
            using (var shx = new BinaryWriter(File.Create(stem + ".shx")))
            {
                header(shp, 50 + n * 14); header(shx, 50 + n * 4);
                for (int i = 0; i < n; i++)
                {
                    big(shx, 50 + i * 14); big(shx, 10);
                    big(shp, i + 1); big(shp, 10); shp.Write(1); shp.Write(xy[2 * i]); shp.Write(xy[2 * i + 1]);
                }
            }
            using (var dbf = new BinaryWriter(File.Create(stem + ".dbf")))
            {
                dbf.Write(new byte[] { 3, 126, 1, 1 }); dbf.Write(n); dbf.Write((short)65); dbf.Write((short)6); dbf.Write(new byte[20]);
                dbf.Write(System.Text.Encoding.ASCII.GetBytes("ID\0\0\0\0\0\0\0\0\0N")); dbf.Write(new byte[4]); dbf.Write((byte)5); dbf.Write(new byte[15]);
                dbf.Write((byte)0x0D);
                for (int i = 0; i < n; i++) dbf.Write(System.Text.Encoding.ASCII.GetBytes(" " + (i + 1).ToString().PadLeft(5)));
                dbf.Write((byte)0x1A);
            }
        }
    }
}
