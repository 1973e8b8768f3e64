namespace VELVATEC.Roadsoft.Culvert
{
    partial class SurveyDockParentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyDockParentForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DockingTab = new C1.Win.C1Command.C1DockingTab();
            this._GeneralTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyGeneralControl = new VELVATEC.Roadsoft.Culvert.SurveyGeneralControl();
            this._GeneralPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this._CrossingTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyCrossingControl = new VELVATEC.Roadsoft.Culvert.SurveyCrossingControl();
            this._CrossingPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._SpansTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveySpanControl = new VELVATEC.Roadsoft.Culvert.SurveySpanControl();
            this._SpanPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this._StreamTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyStreamControl = new VELVATEC.Roadsoft.Culvert.SurveyStreamControl();
            this._StreamPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this._RoadTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyRoadControl = new VELVATEC.Roadsoft.Culvert.SurveyRoadControl();
            this._RoadPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this._ErosionTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyErosionControl = new VELVATEC.Roadsoft.Culvert.SurveyErosionControl();
            this._ErosionPanel = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this._SummaryTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveySummaryControl = new VELVATEC.Roadsoft.Culvert.SurveySummaryControl();
            this._SummaryPanel = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this._PassabilityTab = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyPassabilityControl = new VELVATEC.Roadsoft.Culvert.SurveyPassabilityControl();
            this._PassabilityPanel = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this._SurveyPhotoViewerControl = new VELVATEC.Roadsoft.Culvert.SurveyPhotoViewerControl();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DockingTab)).BeginInit();
            this._DockingTab.SuspendLayout();
            this._GeneralTab.SuspendLayout();
            this._GeneralPanel.SuspendLayout();
            this._CrossingTab.SuspendLayout();
            this._CrossingPanel.SuspendLayout();
            this._SpansTab.SuspendLayout();
            this._SpanPanel.SuspendLayout();
            this._StreamTab.SuspendLayout();
            this._StreamPanel.SuspendLayout();
            this._RoadTab.SuspendLayout();
            this._RoadPanel.SuspendLayout();
            this._ErosionTab.SuspendLayout();
            this._ErosionPanel.SuspendLayout();
            this._SummaryTab.SuspendLayout();
            this._SummaryPanel.SuspendLayout();
            this._PassabilityTab.SuspendLayout();
            this._PassabilityPanel.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._DockingTab, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(540, 696);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _DockingTab
            // 
            this._DockingTab.Alignment = System.Windows.Forms.TabAlignment.Left;
            this._DockingTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DockingTab.CanMoveTabs = true;
            this._DockingTab.Controls.Add(this._GeneralTab);
            this._DockingTab.Controls.Add(this._CrossingTab);
            this._DockingTab.Controls.Add(this._SpansTab);
            this._DockingTab.Controls.Add(this._StreamTab);
            this._DockingTab.Controls.Add(this._RoadTab);
            this._DockingTab.Controls.Add(this._ErosionTab);
            this._DockingTab.Controls.Add(this._SummaryTab);
            this._DockingTab.Controls.Add(this._PassabilityTab);
            this._DockingTab.Controls.Add(this.c1DockingTabPage1);
            this._DockingTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockingTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DockingTab.Location = new System.Drawing.Point(3, 3);
            this._DockingTab.Name = "_DockingTab";
            this._DockingTab.SelectedTabBold = true;
            this._DockingTab.Size = new System.Drawing.Size(534, 651);
            this._DockingTab.SplitterWidth = 6;
            this._DockingTab.TabAreaBorder = true;
            this._DockingTab.TabAreaSpacing = 4;
            this._DockingTab.TabIndex = 1;
            this._DockingTab.TabLayout = C1.Win.C1Command.ButtonLayoutEnum.FixRows;
            this._DockingTab.TabLook = C1.Win.C1Command.ButtonLookFlags.TextAndImage;
            this._DockingTab.TabsSpacing = 1;
            this._DockingTab.TabStyle = C1.Win.C1Command.TabStyleEnum.OneNote;
            this._DockingTab.TextDirection = C1.Win.C1Command.TabTextDirectionEnum.Horizontal;
            this._DockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this._DockingTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this._DockingTab.SelectedIndexChanged += new System.EventHandler(this._DockingTab_SelectedIndexChanged);
            // 
            // _GeneralTab
            // 
            this._GeneralTab.Controls.Add(this._SurveyGeneralControl);
            this._GeneralTab.Controls.Add(this._GeneralPanel);
            this._GeneralTab.Location = new System.Drawing.Point(77, 0);
            this._GeneralTab.Name = "_GeneralTab";
            this._GeneralTab.Size = new System.Drawing.Size(457, 651);
            this._GeneralTab.TabIndex = 0;
            this._GeneralTab.Text = "  General";
            // 
            // _SurveyGeneralControl
            // 
            this._SurveyGeneralControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyGeneralControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveyGeneralControl.Location = new System.Drawing.Point(0, 26);
            this._SurveyGeneralControl.Name = "_SurveyGeneralControl";
            this._SurveyGeneralControl.Size = new System.Drawing.Size(457, 625);
            this._SurveyGeneralControl.TabIndex = 5;
            // 
            // _GeneralPanel
            // 
            this._GeneralPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._GeneralPanel.Controls.Add(this.label2);
            this._GeneralPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._GeneralPanel.Location = new System.Drawing.Point(0, 0);
            this._GeneralPanel.Name = "_GeneralPanel";
            this._GeneralPanel.Size = new System.Drawing.Size(457, 26);
            this._GeneralPanel.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(143, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "General Information";
            // 
            // _CrossingTab
            // 
            this._CrossingTab.Controls.Add(this._SurveyCrossingControl);
            this._CrossingTab.Controls.Add(this._CrossingPanel);
            this._CrossingTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CrossingTab.Location = new System.Drawing.Point(77, 0);
            this._CrossingTab.Name = "_CrossingTab";
            this._CrossingTab.Size = new System.Drawing.Size(457, 651);
            this._CrossingTab.TabIndex = 1;
            this._CrossingTab.Text = " Crossing";
            // 
            // _SurveyCrossingControl
            // 
            this._SurveyCrossingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyCrossingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveyCrossingControl.Location = new System.Drawing.Point(0, 26);
            this._SurveyCrossingControl.Name = "_SurveyCrossingControl";
            this._SurveyCrossingControl.Size = new System.Drawing.Size(457, 625);
            this._SurveyCrossingControl.TabIndex = 6;
            // 
            // _CrossingPanel
            // 
            this._CrossingPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._CrossingPanel.Controls.Add(this.label1);
            this._CrossingPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._CrossingPanel.Location = new System.Drawing.Point(0, 0);
            this._CrossingPanel.Name = "_CrossingPanel";
            this._CrossingPanel.Size = new System.Drawing.Size(457, 26);
            this._CrossingPanel.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Crossing Information";
            // 
            // _SpansTab
            // 
            this._SpansTab.Controls.Add(this._SurveySpanControl);
            this._SpansTab.Controls.Add(this._SpanPanel);
            this._SpansTab.Location = new System.Drawing.Point(77, 0);
            this._SpansTab.Name = "_SpansTab";
            this._SpansTab.Size = new System.Drawing.Size(457, 651);
            this._SpansTab.TabIndex = 2;
            this._SpansTab.Text = " Structure";
            // 
            // _SurveySpanControl
            // 
            this._SurveySpanControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveySpanControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveySpanControl.Location = new System.Drawing.Point(0, 26);
            this._SurveySpanControl.Name = "_SurveySpanControl";
            this._SurveySpanControl.Size = new System.Drawing.Size(457, 625);
            this._SurveySpanControl.TabIndex = 7;
            // 
            // _SpanPanel
            // 
            this._SpanPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._SpanPanel.Controls.Add(this.label7);
            this._SpanPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._SpanPanel.Location = new System.Drawing.Point(0, 0);
            this._SpanPanel.Name = "_SpanPanel";
            this._SpanPanel.Size = new System.Drawing.Size(457, 26);
            this._SpanPanel.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(3, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(190, 16);
            this.label7.TabIndex = 0;
            this.label7.Text = "Structure/Span Information";
            // 
            // _StreamTab
            // 
            this._StreamTab.Controls.Add(this._SurveyStreamControl);
            this._StreamTab.Controls.Add(this._StreamPanel);
            this._StreamTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._StreamTab.Location = new System.Drawing.Point(77, 0);
            this._StreamTab.Name = "_StreamTab";
            this._StreamTab.Size = new System.Drawing.Size(457, 651);
            this._StreamTab.TabIndex = 3;
            this._StreamTab.Text = "   Stream";
            // 
            // _SurveyStreamControl
            // 
            this._SurveyStreamControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyStreamControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveyStreamControl.Location = new System.Drawing.Point(0, 26);
            this._SurveyStreamControl.Name = "_SurveyStreamControl";
            this._SurveyStreamControl.Size = new System.Drawing.Size(457, 625);
            this._SurveyStreamControl.TabIndex = 6;
            // 
            // _StreamPanel
            // 
            this._StreamPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._StreamPanel.Controls.Add(this.label3);
            this._StreamPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._StreamPanel.Location = new System.Drawing.Point(0, 0);
            this._StreamPanel.Name = "_StreamPanel";
            this._StreamPanel.Size = new System.Drawing.Size(457, 26);
            this._StreamPanel.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(178, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "Stream/Riffle Information";
            // 
            // _RoadTab
            // 
            this._RoadTab.Controls.Add(this._SurveyRoadControl);
            this._RoadTab.Controls.Add(this._RoadPanel);
            this._RoadTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._RoadTab.Location = new System.Drawing.Point(77, 0);
            this._RoadTab.Name = "_RoadTab";
            this._RoadTab.Size = new System.Drawing.Size(457, 651);
            this._RoadTab.TabIndex = 4;
            this._RoadTab.Text = "    Road";
            // 
            // _SurveyRoadControl
            // 
            this._SurveyRoadControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyRoadControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveyRoadControl.Location = new System.Drawing.Point(0, 26);
            this._SurveyRoadControl.Name = "_SurveyRoadControl";
            this._SurveyRoadControl.Size = new System.Drawing.Size(457, 625);
            this._SurveyRoadControl.TabIndex = 6;
            // 
            // _RoadPanel
            // 
            this._RoadPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._RoadPanel.Controls.Add(this.label4);
            this._RoadPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._RoadPanel.Location = new System.Drawing.Point(0, 0);
            this._RoadPanel.Name = "_RoadPanel";
            this._RoadPanel.Size = new System.Drawing.Size(457, 26);
            this._RoadPanel.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(3, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(126, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Road Information";
            // 
            // _ErosionTab
            // 
            this._ErosionTab.Controls.Add(this._SurveyErosionControl);
            this._ErosionTab.Controls.Add(this._ErosionPanel);
            this._ErosionTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ErosionTab.Location = new System.Drawing.Point(77, 0);
            this._ErosionTab.Name = "_ErosionTab";
            this._ErosionTab.Size = new System.Drawing.Size(457, 651);
            this._ErosionTab.TabIndex = 5;
            this._ErosionTab.Text = "  Erosion";
            // 
            // _SurveyErosionControl
            // 
            this._SurveyErosionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyErosionControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveyErosionControl.Location = new System.Drawing.Point(0, 26);
            this._SurveyErosionControl.Name = "_SurveyErosionControl";
            this._SurveyErosionControl.Size = new System.Drawing.Size(457, 625);
            this._SurveyErosionControl.TabIndex = 6;
            // 
            // _ErosionPanel
            // 
            this._ErosionPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._ErosionPanel.Controls.Add(this.label5);
            this._ErosionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._ErosionPanel.Location = new System.Drawing.Point(0, 0);
            this._ErosionPanel.Name = "_ErosionPanel";
            this._ErosionPanel.Size = new System.Drawing.Size(457, 26);
            this._ErosionPanel.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(3, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(141, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Erosion Information";
            // 
            // _SummaryTab
            // 
            this._SummaryTab.Controls.Add(this._SurveySummaryControl);
            this._SummaryTab.Controls.Add(this._SummaryPanel);
            this._SummaryTab.Location = new System.Drawing.Point(77, 0);
            this._SummaryTab.Name = "_SummaryTab";
            this._SummaryTab.Size = new System.Drawing.Size(457, 651);
            this._SummaryTab.TabIndex = 6;
            this._SummaryTab.Text = " Summary";
            // 
            // _SurveySummaryControl
            // 
            this._SurveySummaryControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveySummaryControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveySummaryControl.Location = new System.Drawing.Point(0, 26);
            this._SurveySummaryControl.Name = "_SurveySummaryControl";
            this._SurveySummaryControl.Size = new System.Drawing.Size(457, 625);
            this._SurveySummaryControl.TabIndex = 6;
            // 
            // _SummaryPanel
            // 
            this._SummaryPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._SummaryPanel.Controls.Add(this.label6);
            this._SummaryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._SummaryPanel.Location = new System.Drawing.Point(0, 0);
            this._SummaryPanel.Name = "_SummaryPanel";
            this._SummaryPanel.Size = new System.Drawing.Size(457, 26);
            this._SummaryPanel.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(3, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(152, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "Summary Information";
            // 
            // _PassabilityTab
            // 
            this._PassabilityTab.Controls.Add(this._SurveyPassabilityControl);
            this._PassabilityTab.Controls.Add(this._PassabilityPanel);
            this._PassabilityTab.Location = new System.Drawing.Point(77, 0);
            this._PassabilityTab.Name = "_PassabilityTab";
            this._PassabilityTab.Size = new System.Drawing.Size(457, 651);
            this._PassabilityTab.TabIndex = 7;
            this._PassabilityTab.Text = "Passability";
            // 
            // _SurveyPassabilityControl
            // 
            this._SurveyPassabilityControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyPassabilityControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurveyPassabilityControl.Location = new System.Drawing.Point(0, 26);
            this._SurveyPassabilityControl.Name = "_SurveyPassabilityControl";
            this._SurveyPassabilityControl.Size = new System.Drawing.Size(457, 625);
            this._SurveyPassabilityControl.TabIndex = 7;
            // 
            // _PassabilityPanel
            // 
            this._PassabilityPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._PassabilityPanel.Controls.Add(this.label8);
            this._PassabilityPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._PassabilityPanel.Location = new System.Drawing.Point(0, 0);
            this._PassabilityPanel.Name = "_PassabilityPanel";
            this._PassabilityPanel.Size = new System.Drawing.Size(457, 26);
            this._PassabilityPanel.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(3, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(203, 16);
            this.label8.TabIndex = 0;
            this.label8.Text = "Fish Passage Determination";
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this._SurveyPhotoViewerControl);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(77, 0);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(457, 651);
            this.c1DockingTabPage1.TabIndex = 8;
            this.c1DockingTabPage1.Text = "  Photos";
            // 
            // _SurveyPhotoViewerControl
            // 
            this._SurveyPhotoViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyPhotoViewerControl.Location = new System.Drawing.Point(0, 0);
            this._SurveyPhotoViewerControl.Name = "_SurveyPhotoViewerControl";
            this._SurveyPhotoViewerControl.Size = new System.Drawing.Size(457, 651);
            this._SurveyPhotoViewerControl.TabIndex = 0;
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(115)))), ((int)(((byte)(169)))));
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._SaveButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1, 658);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(538, 37);
            this._FlowLayoutPanel.TabIndex = 2;
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CancelButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this._CancelButton.FlatAppearance.BorderSize = 0;
            this._CancelButton.Location = new System.Drawing.Point(461, 2);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(5);
            this._CancelButton.Size = new System.Drawing.Size(76, 33);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = false;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._SaveButton.Location = new System.Drawing.Point(380, 2);
            this._SaveButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._SaveButton.Size = new System.Drawing.Size(79, 33);
            this._SaveButton.TabIndex = 0;
            this._SaveButton.Text = "Apply";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = false;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // SurveyDockParentForm
            // 
            this.AcceptButton = this._SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 696);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.StreamCrossingSurvey_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SurveyDockParentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stream Crossing Survey";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SurveyDockParentForm_FormClosing);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DockingTab)).EndInit();
            this._DockingTab.ResumeLayout(false);
            this._GeneralTab.ResumeLayout(false);
            this._GeneralPanel.ResumeLayout(false);
            this._GeneralPanel.PerformLayout();
            this._CrossingTab.ResumeLayout(false);
            this._CrossingPanel.ResumeLayout(false);
            this._CrossingPanel.PerformLayout();
            this._SpansTab.ResumeLayout(false);
            this._SpanPanel.ResumeLayout(false);
            this._SpanPanel.PerformLayout();
            this._StreamTab.ResumeLayout(false);
            this._StreamPanel.ResumeLayout(false);
            this._StreamPanel.PerformLayout();
            this._RoadTab.ResumeLayout(false);
            this._RoadPanel.ResumeLayout(false);
            this._RoadPanel.PerformLayout();
            this._ErosionTab.ResumeLayout(false);
            this._ErosionPanel.ResumeLayout(false);
            this._ErosionPanel.PerformLayout();
            this._SummaryTab.ResumeLayout(false);
            this._SummaryPanel.ResumeLayout(false);
            this._SummaryPanel.PerformLayout();
            this._PassabilityTab.ResumeLayout(false);
            this._PassabilityPanel.ResumeLayout(false);
            this._PassabilityPanel.PerformLayout();
            this.c1DockingTabPage1.ResumeLayout(false);
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private C1.Win.C1Command.C1DockingTab _DockingTab;
        private C1.Win.C1Command.C1DockingTabPage _GeneralTab;
        private SurveyGeneralControl _SurveyGeneralControl;
        private System.Windows.Forms.Panel _GeneralPanel;
        private System.Windows.Forms.Label label2;
        private C1.Win.C1Command.C1DockingTabPage _CrossingTab;
        private SurveyCrossingControl _SurveyCrossingControl;
        private System.Windows.Forms.Panel _CrossingPanel;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Command.C1DockingTabPage _StreamTab;
        private SurveyStreamControl _SurveyStreamControl;
        private System.Windows.Forms.Panel _StreamPanel;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1Command.C1DockingTabPage _RoadTab;
        private SurveyRoadControl _SurveyRoadControl;
        private System.Windows.Forms.Panel _RoadPanel;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1Command.C1DockingTabPage _ErosionTab;
        private System.Windows.Forms.Panel _ErosionPanel;
        private System.Windows.Forms.Label label5;
        private C1.Win.C1Command.C1DockingTabPage _SummaryTab;
        private SurveySummaryControl _SurveySummaryControl;
        private System.Windows.Forms.Panel _SummaryPanel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _CancelButton;
        private SurveyErosionControl _SurveyErosionControl;
        private C1.Win.C1Command.C1DockingTabPage _SpansTab;
        private System.Windows.Forms.Panel _SpanPanel;
        private System.Windows.Forms.Label label7;
        private SurveySpanControl _SurveySpanControl;
        private C1.Win.C1Command.C1DockingTabPage _PassabilityTab;
        private System.Windows.Forms.Panel _PassabilityPanel;
        private System.Windows.Forms.Label label8;
        private SurveyPassabilityControl _SurveyPassabilityControl;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private SurveyPhotoViewerControl _SurveyPhotoViewerControl;
    }
}
