using System.Windows.Forms;
using LorlaRel.RENNORIX.WinForms;

namespace PreciseConverter
{
    // The designer half of Form1 was missing: the fields are declared in Form1.cs, the handlers in
    // the other Form1.*.cs pieces. Box positions and widths are set again at run time by FormatForm1
    // and the menu handlers; this places the controls inside the boxes and wires the handlers.
    public partial class Form1
    {
        private static T Put<T>(Control parent, T c, string name, string text, int x, int y, int w, int h) where T : Control
        {
            c.Name = name;
            c.Text = text;
            c.Location = new System.Drawing.Point(x, y);
            c.Size = new System.Drawing.Size(w, h);
            parent.Controls.Add(c);
            return c;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1 = new MenuStrip();
            this.toolStripMenuItem1 = new ToolStripMenuItem("Menu");
            this.toolStripTextBox1 = new ToolStripMenuItem("Convert Point", null, this.toolStripTextBox1_Click);
            this.toolStripTextBox2 = new ToolStripMenuItem("Convert File", null, this.toolStripTextBox2_Click);
            this.toolStripTextBox3 = new ToolStripMenuItem("KML to TRK / TRK to DXF", null, this.toolStripTextBox3_Click);
            this.selectFenceFromSHPToolStripMenuItem = new ToolStripMenuItem("Select Fence from SHP", null, this.selectFenceFromSHPToolStripMenuItem_Click);
            this.showZoneTableToolStripMenuItem = new ToolStripMenuItem("Show Zone Table", null, this.showZoneTableToolStripMenuItem_Click);
            this.toolStripTextBox4 = new ToolStripMenuItem("Exit", null, this.toolStripTextBox4_Click);
            this.aboutToolStripMenuItem = new ToolStripMenuItem("About", null, this.aboutToolStripMenuItem_Click);
            this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripTextBox1, this.toolStripTextBox2, this.toolStripTextBox3,
                this.selectFenceFromSHPToolStripMenuItem, this.showZoneTableToolStripMenuItem, this.toolStripTextBox4 });
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1, this.aboutToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // convertPointBox
            // 
            this.convertPointBox = Put(this, new GroupBox(), "convertPointBox", "Convert Point", 32, 48, 690, 130);
            this.groupBox1 = Put(this.convertPointBox, new GroupBox(), "groupBox1", "Input", 15, 20, 270, 100);
            this.longitude0 = Put(this.groupBox1, new Label(), "longitude0", "Longitude / E", 10, 25, 90, 20);
            this.longitudeBox0 = Put(this.groupBox1, new TextBox(), "longitudeBox0", "", 100, 22, 160, 26);
            this.latitude0 = Put(this.groupBox1, new Label(), "latitude0", "Latitude / N", 10, 60, 90, 20);
            this.latitudeBox0 = Put(this.groupBox1, new TextBox(), "latitudeBox0", "", 100, 57, 160, 26);
            this.groupBox2 = Put(this.convertPointBox, new GroupBox(), "groupBox2", "Output", 405, 20, 270, 100);
            this.label1 = Put(this.groupBox2, new Label(), "label1", "Longitude / E", 10, 25, 90, 20);
            this.longitudeBox1 = Put(this.groupBox2, new TextBox(), "longitudeBox1", "", 100, 22, 160, 26);
            this.label3 = Put(this.groupBox2, new Label(), "label3", "Latitude / N", 10, 60, 90, 20);
            this.latitudeBox1 = Put(this.groupBox2, new TextBox(), "latitudeBox1", "", 100, 57, 160, 26);
            this.button_converter = Put(this.convertPointBox, new Button(), "button_converter", "Convert", 305, 55, 80, 30);
            this.latitude0.Click += new System.EventHandler(this.latitude0_Click);
            this.label1.Click += new System.EventHandler(this.label1_Click);
            this.latitudeBox1.TextChanged += new System.EventHandler(this.latitudeBox1_TextChanged);
            this.button_converter.Click += new System.EventHandler(this.button_converter_Click_1);
            // 
            // convertfileBox
            // 
            this.convertfileBox = Put(this, new GroupBox(), "convertfileBox", "Convert File", 32, 48, 690, 130);
            this.groupBox3 = Put(this.convertfileBox, new GroupBox(), "groupBox3", "Input", 15, 20, 420, 100);
            this.label2 = Put(this.groupBox3, new Label(), "label2", "File", 10, 25, 40, 20);
            this.textBox_FilePath = Put(this.groupBox3, new TextBox(), "textBox_FilePath", "", 50, 22, 270, 22);
            this.button_loadfile = Put(this.groupBox3, new Button(), "button_loadfile", "Load", 330, 20, 80, 26);
            this.label5 = Put(this.groupBox3, new Label(), "label5", "Separator", 10, 62, 70, 20);
            this.comboBox_separator = Put(this.groupBox3, new ComboBox(), "comboBox_separator", "", 80, 58, 80, 22);
            this.groupBox4 = Put(this.convertfileBox, new GroupBox(), "groupBox4", "Output", 450, 20, 225, 100);
            this.label9 = Put(this.groupBox4, new Label(), "label9", "Separator", 10, 25, 70, 20);
            this.comboBox_separatorOut = Put(this.groupBox4, new ComboBox(), "comboBox_separatorOut", "", 80, 22, 80, 22);
            this.button_convertFile = Put(this.groupBox4, new Button(), "button_convertFile", "Convert", 80, 58, 100, 30);
            this.comboBox_separator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_separatorOut.DropDownStyle = ComboBoxStyle.DropDownList;
            this.button_loadfile.Click += new System.EventHandler(this.button_loadfile_Click_1);
            this.label9.Click += new System.EventHandler(this.label9_Click);
            this.button_convertFile.Click += new System.EventHandler(this.button_convertFile_Click_1);
            // 
            // kml_trkBox, groupBoxTRKtoDXF
            // 
            this.kml_trkBox = Put(this, new GroupBox(), "kml_trkBox", "KML to TRK", 32, 48, 340, 130);
            this.label14 = Put(this.kml_trkBox, new Label(), "label14", "KML file", 10, 28, 60, 20);
            this.textBox_kmlfile = Put(this.kml_trkBox, new TextBox(), "textBox_kmlfile", "", 70, 25, 170, 22);
            this.button_loadtrk = Put(this.kml_trkBox, new Button(), "button_loadtrk", "Load", 250, 23, 80, 26);
            this.buttonkml_trk = Put(this.kml_trkBox, new Button(), "buttonkml_trk", "Convert to TRK", 110, 75, 120, 30);
            this.label14.Click += new System.EventHandler(this.label14_Click);
            this.button_loadtrk.Click += new System.EventHandler(this.button_loadtrk_Click_1);
            this.buttonkml_trk.Click += new System.EventHandler(this.buttonkml_trk_Click_1);
            this.buttonkml_trk.EnabledChanged += new System.EventHandler(this.buttonkml_trk_EnabledChanged);
            this.groupBoxTRKtoDXF = Put(this, new GroupBox(), "groupBoxTRKtoDXF", "TRK to DXF", 404, 48, 340, 130);
            this.label21 = Put(this.groupBoxTRKtoDXF, new Label(), "label21", "TRK file", 10, 28, 60, 20);
            this.textBoxTrkFile = Put(this.groupBoxTRKtoDXF, new TextBox(), "textBoxTrkFile", "", 70, 25, 170, 22);
            this.buttonLoadTRK = Put(this.groupBoxTRKtoDXF, new Button(), "buttonLoadTRK", "Load", 250, 23, 80, 26);
            this.trkToDXFButton = Put(this.groupBoxTRKtoDXF, new Button(), "trkToDXFButton", "Convert to DXF", 110, 75, 120, 30);
            this.buttonLoadTRK.Click += new System.EventHandler(this.buttonLoadTRK_Click);
            this.trkToDXFButton.Click += new System.EventHandler(this.trkToDXFButton_Click);
            this.trkToDXFButton.EnabledChanged += new System.EventHandler(this.trkToDXFButton_EnabledChanged);
            // 
            // fitSHPBox
            // 
            this.fitSHPBox = Put(this, new GroupBox(), "fitSHPBox", "SHP to TRK", 32, 48, 690, 130);
            this.groupBox6 = Put(this.fitSHPBox, new GroupBox(), "groupBox6", "Input", 15, 20, 420, 100);
            this.label11 = Put(this.groupBox6, new Label(), "label11", "SHP file", 10, 25, 60, 20);
            this.textBox1 = Put(this.groupBox6, new TextBox(), "textBox1", "", 70, 22, 250, 22);
            this.button_LoadSHP = Put(this.groupBox6, new Button(), "button_LoadSHP", "Load", 330, 20, 80, 26);
            this.button2 = Put(this.groupBox6, new Button(), "button2", "Save", 330, 60, 80, 26);
            this.label16 = Put(this.fitSHPBox, new Label(), "label16", "Type / last uid / parts / points", 450, 20, 230, 20);
            this.label10 = Put(this.fitSHPBox, new Label(), "label10", "", 450, 42, 230, 18);
            this.label12 = Put(this.fitSHPBox, new Label(), "label12", "", 450, 62, 230, 18);
            this.label13 = Put(this.fitSHPBox, new Label(), "label13", "", 450, 82, 230, 18);
            this.label15 = Put(this.fitSHPBox, new Label(), "label15", "", 450, 102, 230, 18);
            this.button_LoadSHP.Click += new System.EventHandler(this.button_LoadSHP_Click);
            // 
            // DatumProjBox
            // 
            this.DatumProjBox = Put(this, new GroupBox(), "DatumProjBox", "Datum and Projection", 40, 200, 690, 110);
            this.label4 = Put(this.DatumProjBox, new Label(), "label4", "Input datum", 15, 30, 110, 20);
            this.comboBox_DatumIn = Put(this.DatumProjBox, new ComboBox(), "comboBox_DatumIn", "", 130, 27, 190, 22);
            this.label6 = Put(this.DatumProjBox, new Label(), "label6", "Input projection", 15, 68, 110, 20);
            this.comboBox_ProjIn = Put(this.DatumProjBox, new ComboBox(), "comboBox_ProjIn", "", 130, 65, 190, 22);
            this.label8 = Put(this.DatumProjBox, new Label(), "label8", "Output datum", 360, 30, 110, 20);
            this.comboBox_DatumOut = Put(this.DatumProjBox, new ComboBox(), "comboBox_DatumOut", "", 480, 27, 190, 22);
            this.label7 = Put(this.DatumProjBox, new Label(), "label7", "Output projection", 360, 68, 110, 20);
            this.comboBox_ProjOut = Put(this.DatumProjBox, new ComboBox(), "comboBox_ProjOut", "", 480, 65, 190, 22);
            this.comboBox_DatumIn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_ProjIn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_DatumOut.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_ProjOut.DropDownStyle = ComboBoxStyle.DropDownList;
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // textBox_warning
            // 
            this.textBox_warning = Put(this, new TextBox(), "textBox_warning", "", 40, 330, 690, 40);
            this.textBox_warning.Multiline = true;
            this.textBox_warning.ReadOnly = true;
            // 
            // map screen: GIS, legend, file list, selection mode, go to XY, symbol style, progress
            // 
            this.GIS = Put(this, new DRAROVEL_ViewerWnd(), "GIS", "", 32, 48, 720, 676);
            this.GIS.Paint += new PaintEventHandler(this.GIS_Paint);
            this.GIS.Resize += new System.EventHandler(this.GIS_Resize);
            this.GIS.ZoomChangeEvent += new System.EventHandler(this.GIS_ZoomChangeEvent);
            this.Load_SHP_btn = Put(this, new Button(), "Load_SHP_btn", "Load SHP / SGO", 772, 48, 200, 30);
            this.Load_SHP_btn.Click += new System.EventHandler(this.Load_SHP_btn_Click);
            this.shp_fileListBox = Put(this, new TextBox(), "shp_fileListBox", "", 772, 98, 200, 300);
            this.shp_fileListBox.Multiline = true;
            this.shp_fileListBox.ReadOnly = true;
            this.draroVel_ControlLegend1 = Put(this, new DRAROVEL_ControlLegend(), "draroVel_ControlLegend1", "", 772, 118, 200, 600);
            this.draroVel_ControlLegend1.Paint += new PaintEventHandler(this.draroVel_ControlLegend1_Paint);
            this.label17 = Put(this, new Label(), "label17", "", 32, 730, 300, 18);
            this.label20 = Put(this, new Label(), "label20", "", 32, 710, 300, 18);
            this.radioBtn_Drag = Put(this, new RadioButton(), "radioBtn_Drag", "Pan / Zoom", 30, 34, 100, 22);
            this.radiobtn_Area = Put(this, new RadioButton(), "radiobtn_Area", "Select area", 130, 34, 100, 22);
            this.radioBtn_Drag.CheckedChanged += new System.EventHandler(this.radioBtn_Drag_CheckedChanged);
            this.radiobtn_Area.CheckedChanged += new System.EventHandler(this.radiobtn_Area_CheckedChanged);
            this.Aviso_SGO = Put(this, new Label(), "Aviso_SGO", "", 300, 36, 200, 18);
            this.label19 = Put(this, new Label(), "label19", "Loading", 780, 32, 60, 18);
            this.label19.Click += new System.EventHandler(this.label19_Click);
            this.progressBar1 = Put(this, new ProgressBar(), "progressBar1", "", 840, 32, 130, 18);
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            this.groupBox5 = Put(this, new GroupBox(), "groupBox5", "Go to", 30, 734, 330, 50);
            this.label18 = Put(this.groupBox5, new Label(), "label18", "E, N", 10, 22, 40, 20);
            this.textBox_coordEN = Put(this.groupBox5, new TextBox(), "textBox_coordEN", "", 50, 19, 180, 22);
            this.button_gotoXY = Put(this.groupBox5, new Button(), "button_gotoXY", "Go", 240, 17, 80, 26);
            this.textBox_coordEN.TextChanged += new System.EventHandler(this.textBox_coordEN_TextChanged);
            this.button_gotoXY.Click += new System.EventHandler(this.button_gotoXY_Click);
            this.groupBox7 = Put(this, new GroupBox(), "groupBox7", "Points as", 390, 734, 200, 50);
            this.panel1 = Put(this.groupBox7, new Panel(), "panel1", "", 5, 15, 190, 30);
            this.Symbols_radiobtn = Put(this.panel1, new RadioButton(), "Symbols_radiobtn", "Symbols", 5, 3, 85, 22);
            this.Circles_radiobtn = Put(this.panel1, new RadioButton(), "Circles_radiobtn", "Circles", 95, 3, 85, 22);
            this.Circles_radiobtn.CheckedChanged += new System.EventHandler(this.Circles_radiobtn_CheckedChanged);
            // 
            // dialogs
            // 
            this.openFileDialog1 = new OpenFileDialog();
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk_1);
            this.openFileDialog2 = new OpenFileDialog();
            this.openFileDialog3 = new OpenFileDialog();
            this.openFileDialog4 = new OpenFileDialog();
            this.openFileDialog4.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog4_FileOk);
            this.openFileDialogTRKFileToConvert = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.saveFileDialog2 = new SaveFileDialog();
            this.saveFileDialog3 = new SaveFileDialog();
            this.saveFileDialog3.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog3_FileOk);
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(754, 401);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "PreciseConverter";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
