/*
 * Shows an error dialog for a single exception. The constructor stores the exception. Load writes
 * ten lines of system and exception details into the read-only message box and copies them to the
 * clipboard, and the close button closes the form. cgw has bsk called with this form both at load
 * and when the form is closing.
 */
namespace A;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ClassLibGlobal;

public sealed class YP : Form
{
  private Label label1;
  private PictureBox pictureBox1;
  private Label label2;
  private Label label3;
  /// <summary>
  /// Set once by the constructor before InitializeComponent runs, and read only in YP_Load.
  /// </summary>
  private Exception exception;
  private TextBox txt_meldung;
  private TextBox textBox1;
  private LinkLabel linkLabel1;
  private ControlLibWinF.taste_flat b_schliessen;
  private Container components;
  private ClassGlobalWinF cgw = new ClassGlobalWinF(EP.Y(57085));

  public YP(Exception Y)
  {
    this.exception = Y;
    this.InitializeComponent();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (this.components != null)
        this.components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    ComponentResourceManager resources = new ComponentResourceManager(typeof (YP));
    this.label1 = new Label();
    this.label2 = new Label();
    this.label3 = new Label();
    this.txt_meldung = new TextBox();
    this.textBox1 = new TextBox();
    this.pictureBox1 = new PictureBox();
    this.linkLabel1 = new LinkLabel();
    this.b_schliessen = new ControlLibWinF.taste_flat();
    ((ISupportInitialize) this.pictureBox1).BeginInit();
    this.SuspendLayout();
    this.label1.Font = new Font(EP.Y(40994), 11f, FontStyle.Bold, GraphicsUnit.Point, (byte) byte.MaxValue);
    this.label1.ForeColor = Color.Blue;
    this.label1.Location = new Point(105, 12);
    this.label1.Name = EP.Y(29700);
    this.label1.Size = new Size(278, 18);
    this.label1.TabIndex = 4;
    this.label1.Text = EP.Y(65465);
    this.label2.ForeColor = SystemColors.ControlText;
    this.label2.Location = new Point(11, 32);
    this.label2.Name = EP.Y(30948);
    this.label2.Size = new Size(52, 20);
    this.label2.TabIndex = 7;
    this.label2.Text = EP.Y(65526);
    this.label3.ForeColor = SystemColors.ControlText;
    this.label3.Location = new Point(11, 52);
    this.label3.Name = EP.Y(51987);
    this.label3.Size = new Size(52, 20);
    this.label3.TabIndex = 10;
    this.label3.Text = resources.GetString(EP.Y(65916));
    this.txt_meldung.BackColor = SystemColors.Window;
    this.txt_meldung.BorderStyle = BorderStyle.None;
    this.txt_meldung.ForeColor = SystemColors.ControlText;
    this.txt_meldung.HideSelection = false;
    this.txt_meldung.Location = new Point(11, 96);
    this.txt_meldung.Multiline = true;
    this.txt_meldung.Name = EP.Y(64173);
    this.txt_meldung.ReadOnly = true;
    this.txt_meldung.ScrollBars = ScrollBars.Vertical;
    this.txt_meldung.Size = new Size(377, 116);
    this.txt_meldung.TabIndex = 13;
    this.textBox1.BackColor = SystemColors.Control;
    this.textBox1.BorderStyle = BorderStyle.None;
    this.textBox1.ForeColor = Color.Navy;
    this.textBox1.Location = new Point(130, 32);
    this.textBox1.Multiline = true;
    this.textBox1.Name = EP.Y(65939);
    this.textBox1.ReadOnly = true;
    this.textBox1.Size = new Size(258, 15);
    this.textBox1.TabIndex = 14;
    this.textBox1.Text = EP.Y(65956);
    this.pictureBox1.Image = (Image) Resources.error;
    this.pictureBox1.Location = new Point(11, 12);
    this.pictureBox1.Name = EP.Y(66102);
    this.pictureBox1.Size = new Size(40, 40);
    this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
    this.pictureBox1.TabStop = false;
    this.linkLabel1.Location = new Point(130, 52);
    this.linkLabel1.Name = EP.Y(66125);
    this.linkLabel1.Size = new Size(51, 18);
    this.linkLabel1.TabIndex = 17;
    this.linkLabel1.TabStop = true;
    this.linkLabel1.Text = EP.Y(66146);
    this.b_schliessen.BackColor = Color.Transparent;
    this.b_schliessen.Cursor = Cursors.Hand;
    this.b_schliessen.FlatAppearance.BorderColor = Color.FromArgb(173, 173, 173);
    this.b_schliessen.FlatAppearance.CheckedBackColor = Color.White;
    this.b_schliessen.FlatAppearance.MouseDownBackColor = Color.FromArgb(204, 228, 247);
    this.b_schliessen.FlatAppearance.MouseOverBackColor = Color.FromArgb(229, 241, 251);
    this.b_schliessen.FlatStyle = FlatStyle.Flat;
    this.b_schliessen.ForeColor = Color.FromArgb(64, 64, 64);
    this.b_schliessen.Image = Resources.beenden_16;
    this.b_schliessen.ImageAlign = ContentAlignment.MiddleLeft;
    this.b_schliessen.Location = new Point(285, 218);
    this.b_schliessen.Name = EP.Y(62165);
    this.b_schliessen.Size = new Size(103, 22);
    this.b_schliessen.TabIndex = 27;
    this.b_schliessen.Text = EP.Y(38699);
    this.b_schliessen.TextImageRelation = TextImageRelation.ImageBeforeText;
    this.b_schliessen.Vom_Ursprung = false;
    this.b_schliessen.Click += new EventHandler(this.b_schliessen_Click);
    this.AutoScaleBaseSize = new Size(5, 14);
    this.BackColor = SystemColors.Control;
    this.ClientSize = new Size(400, 250);
    this.Controls.Add((Control) this.b_schliessen);
    this.Controls.Add((Control) this.txt_meldung);
    this.Controls.Add((Control) this.linkLabel1);
    this.Controls.Add((Control) this.textBox1);
    this.Controls.Add((Control) this.label3);
    this.Controls.Add((Control) this.label2);
    this.Controls.Add((Control) this.pictureBox1);
    this.Controls.Add((Control) this.label1);
    this.ForeColor = Color.Black;
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = EP.Y(66201);
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = EP.Y(66234);
    this.FormClosing += new FormClosingEventHandler(this.YP_FormClosing);
    this.Load += new EventHandler(this.YP_Load);
    ((ISupportInitialize) this.pictureBox1).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  private void b_schliessen_Click(object sender, EventArgs e)
  {
    this.Close();
    this.Visible = false;
  }

  private void YP_Load(object sender, EventArgs e)
  {
    try
    {
      // Each entry is a label text followed by a value; the last one concatenates InnerException,
      // which gives just the label when it is null.
      string[] lines = new string[10]
      {
        EP.Y(66285),
        EP.Y(66312) + Convert.ToString(Environment.OSVersion.Platform),
        EP.Y(66339) + Environment.OSVersion.Version.ToString(),
        EP.Y(66364) + Convert.ToString(Application.ProductVersion),
        EP.Y(66387) + Convert.ToString(Application.ExecutablePath),
        EP.Y(66418) + Convert.ToString(DateTime.Now),
        EP.Y(66455) + this.exception.GetType().ToString(),
        EP.Y(66482) + this.exception.Message,
        EP.Y(66521) + this.exception.StackTrace,
        EP.Y(66554) + this.exception.InnerException
      };
      this.txt_meldung.Lines = lines;
      string str = "";
      string[] body = this.txt_meldung.Lines;
      // Rebuilds one string from the box's lines, with the separator appended after every line,
      // the last one included.
      for (int index = 0; index < body.Length; ++index)
        str = str + body[index] + EP.Y(66579);
      // Passing true asks the clipboard to keep the text after the application exits.
      Clipboard.SetDataObject((object) str, true);
    }
    catch (Exception ex)
    {
      // Any failure here, such as the clipboard being unavailable, shows the exception message and
      // then a second notice, and the form still finishes loading.
      MessageBox.Show(ex.Message);
      MessageBox.Show(EP.Y(66590), EP.Y(13554), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    this.cgw.bsk(this, 0, 0);
  }

  private void YP_FormClosing(object sender, FormClosingEventArgs e)
  {
    this.cgw.bsk(this, 0, 0);
  }
}
