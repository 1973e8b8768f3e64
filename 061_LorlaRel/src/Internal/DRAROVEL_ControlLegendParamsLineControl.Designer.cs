namespace Internal
{
    using System;
    using System.Windows.Forms;

    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.WinForms;

    internal class DRAROVEL_ControlLegendParamsLineControl
              : Internal.DRAROVEL_ControlLegendParamsControlBase
    {
        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Line
            mvc;

        private System.Windows.Forms.CheckBox ckbLegend;
        private System.Windows.Forms.GroupBox gpbLine;
        private System.Windows.Forms.GroupBox gpbOutline;

        private System.Windows.Forms.Label lblStyle;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox cmbStyle;
        private System.Windows.Forms.Label lblColor;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbColor;
        private System.Windows.Forms.Label lblWidth;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbWidth;
        private System.Windows.Forms.Label lblPattern;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox cmbPattern;
        private System.Windows.Forms.Label lblSymbolGap;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbSymbolGap;
        private System.Windows.Forms.Label lblSymbolRotate;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox cmbSymbolRotate;

        private System.Windows.Forms.Label lblOStyle;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox cmbOStyle;
        private System.Windows.Forms.Label lblOColor;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbOColor;
        private System.Windows.Forms.Label lblOWidth;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbOWidth;
        private System.Windows.Forms.Label lblOPattern;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox cmbOPattern;

        private System.Windows.Forms.Label lblSmartSize;
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbSmartSize;

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            return mvc.HasPreview;
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        internal void initLegend()
        {
            System.Windows.Forms.RightToLeft lRtl =
                LegendForm.RightToLeft;

            ckbLegend =
             new System.Windows.Forms.CheckBox();

            this.Panel.Controls.Add(
                 ckbLegend);

            ckbLegend.Top =
             gpbOutline.Top +
              gpbOutline.Height +
              ScaleControl(8);
            ckbLegend.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND
                  );
            ckbLegend.Size =
                ckbLegend.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                ckbLegend,
                ScaleControl(16),
                ScaleControl(182)
            );
            if ( lRtl == System.Windows.Forms.RightToLeft.Yes )
                ckbLegend.Anchor =
                    AnchorStyles.Top | AnchorStyles.Right;
            else
                ckbLegend.Anchor =
                    AnchorStyles.Top | AnchorStyles.Left;
        }


        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        internal void initLine()
        {
            System.Windows.Forms.RightToLeft lRtl =
                LegendForm.RightToLeft;

            gpbLine =
             new System.Windows.Forms.GroupBox();

            this.Panel.Controls.Add(
                 gpbLine);

            gpbLine.Top =
                ScaleControl(4);
            gpbLine.Height =
                ScaleControl(512);

            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                gpbLine,
                ScaleControl(8),
                ScaleControl(380)
            );
            if ( lRtl == System.Windows.Forms.RightToLeft.Yes )
                gpbLine.Anchor =
                    AnchorStyles.Top | AnchorStyles.Right;
            else
                gpbLine.Anchor =
                    AnchorStyles.Top | AnchorStyles.Left;

            gpbLine.Text =
                LorlaRel.RENNORIX.__Global._rsrc(
                          LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_LINE
                      );

            lblStyle =
                new System.Windows.Forms.Label();
            lblColor =
                new System.Windows.Forms.Label();
            lblPattern =
                new System.Windows.Forms.Label();
            cmbStyle =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_PenStyleComboBox();
            cmbColor =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_ColorComboBox();
            cmbPattern =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_PatternComboBox();
            lblWidth =
                new System.Windows.Forms.Label();
            lblSymbolGap =
                new System.Windows.Forms.Label();
            lblSymbolRotate =
                new System.Windows.Forms.Label();
            cmbWidth =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_SizeComboBox();
            cmbSymbolGap =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_SizeComboBox();
            cmbSymbolRotate =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_RotationComboBox();
            lblSmartSize =
                new System.Windows.Forms.Label();
            cmbSmartSize =
                new LorlaRel.RENNORIX.WinForms.
                    DRAROVEL_SizeComboBox();

            gpbLine.SuspendLayout();

             gpbLine.Controls.Add(
                       lblStyle);
             gpbLine.Controls.Add(
                       lblColor);
             gpbLine.Controls.Add(
                       lblPattern);
              gpbLine.Controls.Add(
                        cmbStyle);
              gpbLine.Controls.Add(
                        cmbColor);
               gpbLine.Controls.Add(
                         cmbPattern);
             gpbLine.Controls.Add(
                       lblWidth);
               gpbLine.Controls.Add(
                         lblSymbolGap);
               gpbLine.Controls.Add(
                         lblSymbolRotate);
              gpbLine.Controls.Add(
                        cmbWidth);
              gpbLine.Controls.Add(
                        cmbSymbolGap);
              gpbLine.Controls.Add(
                        cmbSymbolRotate);
             gpbLine.Controls.Add(
                       lblSmartSize);
              gpbLine.Controls.Add(
                        cmbSmartSize);
            int lPos;

            lPos = ScaleControl(24);

            lblStyle.Top =
                lPos;
            lblStyle.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_STYLE
                  );
            lblStyle.Size =
                lblStyle.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblStyle,
                ScaleControl(16),
                lblStyle.Width
            );

            lblColor.Top =
                lPos;
            lblColor.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_COLOR
                  );
            lblColor.Size =
                lblColor.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblColor,
                ScaleControl(136),
                lblColor.Width
            );

            lblPattern.Top =
                lPos;
            lblPattern.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_PATTERN
                  );
            lblPattern.Size =
                lblPattern.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblPattern,
                ScaleControl(256),
                lblPattern.Width
            );

            lPos =
                lPos +
                lblStyle.Height +
                ScaleControl(2);

            cmbStyle.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbStyle,
                ScaleControl(16),
                ScaleControl(107)
            );
             cmbStyle.Fill(
                 true
             );
            cmbStyle.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                             doPatternChange
                     );
            cmbStyle.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomStyle
                );
            cmbStyle.GetBitmapEvent +=
                new DRAROVEL_ComboBoxHelperGetBitmapEvent(
                    doGetBitmapPenStyle
               );

            cmbColor.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbColor,
                ScaleControl(136),
                ScaleControl(107)
            );
             cmbColor.Fill(
                 true, true
             );
            cmbColor.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                         doControlChange
                     );
            cmbColor.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomColor
                );

            cmbPattern.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbPattern,
                ScaleControl(256),
                ScaleControl(107)
            );
             cmbPattern.Fill(
                 true
             );
            cmbPattern.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                             doPatternChange
                     );
            cmbPattern.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomStyle
                );
            cmbPattern.GetBitmapEvent +=
                new DRAROVEL_ComboBoxHelperGetBitmapEvent(
                    doGetBitmapPattern
               );

            lPos = lPos + cmbPattern.Height + ScaleControl(16);

            lblWidth.Top =
                lPos;
            lblWidth.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_WIDTH
                  );
            lblWidth.Size =
                lblWidth.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblWidth,
                ScaleControl(16),
                lblWidth.Width
            );

            lblSymbolGap.Top =
                lPos;
            lblSymbolGap.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_SYMBOLGAP
                  );
            lblSymbolGap.Size =
                lblSymbolGap.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblSymbolGap,
                ScaleControl(136),
                lblSymbolGap.Width
            );

            lblSymbolRotate.Top =
                lPos;
            lblSymbolRotate.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_SYMBOLROTATE
                  );
            lblSymbolRotate.Size =
                lblSymbolRotate.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblSymbolRotate,
                ScaleControl(256),
                lblSymbolRotate.Width
            );

            lPos =
                lPos +
                lblSymbolRotate.Height +
                ScaleControl(2);

            cmbWidth.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbWidth,
                ScaleControl(16),
                ScaleControl(107)
            );
             cmbWidth.Fill(
                 false, true, true, true
             );
            cmbWidth.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                         doControlChange
                     );
            cmbWidth.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomSize
                );

            cmbSymbolGap.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbSymbolGap,
                ScaleControl(136),
                ScaleControl(107)
            );
             cmbSymbolGap.Fill(
                 false, false, false, false
             );
            cmbSymbolGap.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                         doControlChange
                     );
            cmbSymbolGap.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomSize
                );

            cmbSymbolRotate.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbSymbolRotate,
                ScaleControl(256),
                ScaleControl(107)
            );
             cmbSymbolRotate.Fill(
                 true
             );
            cmbSymbolRotate.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                         doControlChange
                     );
            cmbSymbolRotate.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomRotation
                );

            lPos =
                lPos +
                cmbSymbolRotate.Height +
                ScaleControl(16);

            lblSmartSize.Top =
                lPos;
            lblSmartSize.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_SMART_SIZE
                  );
            lblSmartSize.Size =
                lblSmartSize.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblSmartSize,
                ScaleControl(16),
                lblSmartSize.Width
            );

            lPos =
                lPos +
                lblSmartSize.Height +
                ScaleControl(2);

            cmbSmartSize.Top =
                lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbSmartSize,
                ScaleControl(16),
                ScaleControl(107)
            );
             cmbSmartSize.Fill(
                 false, false, true, false
             );
            cmbSmartSize.
                 SelectedIndexChanged +=
                     new System.EventHandler(
                             doControlChange
                     );
            cmbSmartSize.CustomEvent +=
                new DRAROVEL_ComboBoxHelperCustomEvent(
                    doCustomSize
                );

            gpbLine.ResumeLayout(false);

            lPos =
                lPos +
                cmbSmartSize.Height +
                ScaleControl(16);

            gpbLine.Height =
                lPos;
        }




        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        internal void initOutline()
        {
            System.Windows.Forms.RightToLeft lRtl =
                LegendForm.RightToLeft;

            gpbOutline =
                new System.Windows.Forms.GroupBox();

            this.Panel.Controls.Add(gpbOutline);

            gpbOutline.Top =
                gpbLine.Top +
                gpbLine.Height +
                ScaleControl(8);

            gpbOutline.Height = ScaleControl(512);

            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                gpbOutline,
                ScaleControl(8),
                ScaleControl(380)
            );
            if (lRtl == System.Windows.Forms.RightToLeft.Yes)
                gpbOutline.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                gpbOutline.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            gpbOutline.Text =
                LorlaRel.RENNORIX.__Global._rsrc(
                 LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_OUTLINE
            );

            lblOStyle = new System.Windows.Forms.Label();
            lblOColor = new System.Windows.Forms.Label();
            lblOPattern = new System.Windows.Forms.Label();
            cmbOStyle = new LorlaRel.RENNORIX.WinForms.
                DRAROVEL_PenStyleComboBox();
            cmbOColor = new LorlaRel.RENNORIX.WinForms.
                DRAROVEL_ColorComboBox();
            cmbOPattern = new LorlaRel.RENNORIX.WinForms.
                DRAROVEL_PatternComboBox();
            lblOWidth = new System.Windows.Forms.Label();
            cmbOWidth = new LorlaRel.RENNORIX.WinForms.
                DRAROVEL_SizeComboBox();

            gpbOutline.SuspendLayout();

            gpbOutline.Controls.Add(lblOStyle);
            gpbOutline.Controls.Add(lblOColor);
            gpbOutline.Controls.Add(lblOPattern);

            gpbOutline.Controls.Add(cmbOStyle);
            gpbOutline.Controls.Add(cmbOColor);
            gpbOutline.Controls.Add(cmbOPattern);

            gpbOutline.Controls.Add(lblOWidth);
            gpbOutline.Controls.Add(cmbOWidth);

            int lPos;
            lPos = ScaleControl(24);

            lblOStyle.Top = lPos;
            lblOStyle.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_STYLE
                  );
            lblOStyle.Size =
                lblOStyle.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblOStyle,
                ScaleControl(16),
                lblOStyle.Width
            );

            lblOColor.Top = lPos;
            lblOColor.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_COLOR
                  );
            lblOColor.Size =
                lblOColor.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblOColor,
                ScaleControl(136),
                lblOColor.Width
            );

            lblOPattern.Top = lPos;
            lblOPattern.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_PATTERN
                  );
            lblOPattern.Size =
                lblOPattern.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblOPattern,
                ScaleControl(256),
                lblOPattern.Width
            );

            lPos =
                lPos +
                lblOStyle.Height +
                ScaleControl(2);

            cmbOStyle.Top = lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbOStyle,
               ScaleControl(16),
                ScaleControl(107)
            );
            cmbOStyle.Fill(false);

            cmbOStyle.SelectedIndexChanged +=
                     new System.EventHandler(
                             doOPatternChange
                     );
            cmbOStyle.CustomEvent +=
                  new LorlaRel.RENNORIX.WinForms.
                        DRAROVEL_ComboBoxHelperCustomEvent(
                                       doCustomStyle
                            );

            cmbOStyle.GetBitmapEvent +=
                  new LorlaRel.RENNORIX.WinForms.
                      DRAROVEL_ComboBoxHelperGetBitmapEvent(
                           doGetBitmapPenStyle
                      );

            cmbOColor.Top = lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbOColor,
                ScaleControl(136),
                ScaleControl(107)
            );
            cmbOColor.Fill(true, true);
            cmbOColor.SelectedIndexChanged +=
                     new System.EventHandler(
                         doControlChange
                     );
            cmbOColor.CustomEvent +=
              new DRAROVEL_ComboBoxHelperCustomEvent(
                                     doCustomColor
                            );

            cmbOPattern.Top = lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbOPattern,
                ScaleControl(256),
                ScaleControl(107)
            );
            cmbOPattern.Fill(false);
            cmbOPattern.SelectedIndexChanged +=
                     new System.EventHandler(
                             doOPatternChange
                     );
            cmbOPattern.CustomEvent +=
                         new DRAROVEL_ComboBoxHelperCustomEvent(
                                     doCustomStyle
                            );
            cmbOPattern.GetBitmapEvent +=
                new DRAROVEL_ComboBoxHelperGetBitmapEvent(
                          doGetBitmapPattern
               );

            lPos =
                lPos +
                cmbOPattern.Height +
                ScaleControl(16);

            lblOWidth.Top = lPos;
            lblOWidth.Text =
                  LorlaRel.RENNORIX.__Global._rsrc(
                      LorlaRel.RENNORIX.__Global.
                          GIS_RS_LEGEND_PRM_WIDTH
                  );
            lblOWidth.Size =
                lblOWidth.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                lblOWidth,
                ScaleControl(16),
                lblOWidth.Width
            );

            lPos =
                lPos +
                lblOWidth.Height +
                ScaleControl(2);

            cmbOWidth.Top = lPos;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
                lRtl,
                null,
                cmbOWidth,
                ScaleControl(16),
                ScaleControl(107)
            );
            cmbOWidth.Fill(
                false, true, true, true
            );
            cmbOWidth.SelectedIndexChanged +=
                     new System.EventHandler(
                             doControlChange
                     );
            cmbOWidth.CustomEvent +=
                         new DRAROVEL_ComboBoxHelperCustomEvent(
                                     doCustomSize
                            );

            gpbOutline.ResumeLayout(false);

            lPos =
                lPos +
                cmbOWidth.Height +
                ScaleControl(16);

            gpbOutline.Height = lPos;
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        protected internal override void init()
        {
            base.init();

            SetCaption(
                              LorlaRel.RENNORIX.__Global._rsrc(
                                  LorlaRel.RENNORIX.__Global.
                                      GIS_RS_LEGEND_PAG_LINE
                              )
            );

            //prepare main object

            mvc =
                LegendForm.MVC.
                    Line;
            mvc.Callback =
                new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent(
                        doCallBack
                    );

            //initialize components
            initLine();
            initOutline();

            initLegend();
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        public override void Read()
        {
            BeginRead();

            try
            {
                ckbLegend.Checked =
                    mvc.
                    ParamsLine.
                             ShowLegend;

                cmbStyle.Value =
                     mvc.
                    ParamsLine.
                             StyleAsText;

                cmbWidth.Value =
                     mvc.
                    ParamsLine.
                             WidthAsText;

                cmbColor.Value =
                    mvc.
                    ParamsLine.
                             ColorAsText;

                cmbPattern.Value =
                     mvc.
                    ParamsLine.
                             PatternAsText;

                cmbSymbolGap.Value =
                     mvc.
                    ParamsLine.
                             SymbolGapAsText;

                cmbSymbolRotate.Value =
                    mvc.
                    ParamsLine.
                             SymbolRotateAsText;

                cmbOStyle.Value =
                    mvc.
                    ParamsLine.
                             OutlineStyleAsText;

                cmbOWidth.Value =
                    mvc.
                    ParamsLine.
                             OutlineWidthAsText;

                cmbOColor.Value =
                    mvc.
                    ParamsLine.
                             OutlineColorAsText;

                cmbOPattern.Value =
                    mvc.
                    ParamsLine.
                             OutlinePatternAsText;

                cmbSmartSize.Value =
                    mvc.
                    ParamsLine.
                             SmartSizeAsText;

                mvc.DoPatternChange();

                mvc.DoOPatternChange();

                mvc.DoSmartSizeFieldChange();
            }
            finally
            {
                EndRead();
            }
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        public override void Write()
        {
            mvc.
                ParamsLine.
                         ShowLegend =
                ckbLegend.
                        Checked;
            mvc.
                ParamsLine.
                     StyleAsText =
                cmbStyle.Value;
            mvc.
                ParamsLine.
                     WidthAsText =
                        cmbWidth.Value;
            mvc.
                ParamsLine.
                     ColorAsText =
                        cmbColor.Value;
            mvc.
                ParamsLine.
                     PatternAsText =
                        cmbPattern.Value;
            mvc.
                ParamsLine.
                     SymbolGapAsText =
                        cmbSymbolGap.Value;
            mvc.
                ParamsLine.
                     SymbolRotateAsText =
                        cmbSymbolRotate.Value;

            mvc.
                ParamsLine.
                     OutlineStyleAsText =
                cmbOStyle.Value;
            mvc.
                ParamsLine.
                     OutlineWidthAsText =
                        cmbOWidth.Value;
            mvc.
                ParamsLine.
                     OutlineColorAsText =
                        cmbOColor.Value;
            mvc.
                ParamsLine.
                     OutlinePatternAsText =
                        cmbOPattern.Value;

            mvc.
                ParamsLine.
                     SmartSizeAsText =
                        cmbSmartSize.Value;
        }




        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        public override void PreparePreview(LorlaRel.RENNORIX.IGIS_Viewer Viewer)
        {
            mvc.PreparePreview(Viewer);
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        public override void UpdatePreview()
        {
            LegendForm.PreviewPanel.Enabled = false;

            if (LegendForm.PreviewViewer.IsEmpty)
                return;

            LegendForm.PreviewPanel.Enabled = true;

            LorlaRel.RENNORIX.DRAROVEL_Layer lLayer;

            lLayer = LegendForm.PreviewViewer.
                Items[0] as LorlaRel.RENNORIX.DRAROVEL_Layer;

            LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector
                PreviewParams;

            PreviewParams =
                lLayer.Params as
                    LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector;

            mvc.
                SectionWrite(
                    PreviewParams
                );

            PreviewParams.Labels.Value = "";
            PreviewParams.Labels.Field = "";

            PreviewParams.Render.Chart = "";
            PreviewParams.Chart.Values = "";

            PreviewParams.Query = "";
            lLayer.Params.MinZoom = 0.0;
            lLayer.Params.MaxZoom = 1.7e+308;
            lLayer.Params.MinScale = 0;
            lLayer.Params.MaxScale = 1.7e+308;

            PreviewParams.Line.Color =
                LorlaRel.RENNORIX.WinForms.__Global.normalize_color(
                    PreviewParams.Line.Color,
                    PreviewParams.Line.ColorAsText
                );

            PreviewParams.Line.OutlineColor =
                LorlaRel.RENNORIX.WinForms.__Global.normalize_color(
                    PreviewParams.Line.OutlineColor,
                    PreviewParams.Line.OutlineColorAsText
                );

            PreviewParams.Line.Width =
                LorlaRel.RENNORIX.WinForms.__Global.normalize_size(
                    LegendForm.PreviewViewer as LorlaRel.RENNORIX.IGIS_Viewer,
                    PreviewParams.Line.Width,
                    PreviewParams.Line.WidthAsText,
                    240
                );

            PreviewParams.Line.OutlineWidth =
                LorlaRel.RENNORIX.WinForms.__Global.normalize_size(
                    LegendForm.PreviewViewer as LorlaRel.RENNORIX.IGIS_Viewer,
                    PreviewParams.Line.OutlineWidth,
                    PreviewParams.Line.OutlineWidthAsText,
                    180
                );

            PreviewParams.Line.SymbolRotate =
                LorlaRel.RENNORIX.WinForms.__Global.normalize_angle(
                    PreviewParams.Line.SymbolRotate,
                    PreviewParams.Line.SymbolRotateAsText
                );
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
                protected internal void doCallBack(
            object Sender,
            LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
        )
        {
            if (!IsReading())
            {
                Write();

                //refresh preview
                UpdatePreview();
            }

            switch (e.Code)
            {
                case 60:
                    updateCommonControls();
                    break;

                case 100:
                    updateLineControls();
                    updateOutlineControls();
                    break;

                case 130:
                    updateOutlineControls();
                    break;
            }
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
                protected internal void doSmartSizeFieldChange(
            object Sender,
            EventArgs EventArgs
        )
        {
            mvc.DoSmartSizeFieldChange();
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
                protected internal void doControlChange(
            object Sender,
            EventArgs EventArgs
        )
        {
            mvc.DoControlChange();
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
                protected internal void doPatternChange(
            object Sender,
            EventArgs EventArgs
        )
        {
            mvc.DoPatternChange();
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
                protected internal void doOPatternChange(
            object Sender,
            EventArgs EventArgs
        )
        {
            mvc.DoOPatternChange();
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
                public DRAROVEL_ControlLegendParamsLineControl(
            LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm aForm
        )
            : base(aForm)
        {
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        internal void updateCommonControls()
        {
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        internal void updateLineControls()
        {
            LorlaRel.RENNORIX.DRAROVEL_SymbolAbstract lSymbol;

            bool IsFont, IsCGM, IsSVG, IsPictureNoVisual, IsLine;
            lSymbol = mvc.ParamsLine.Symbol;
            IsFont = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolFont);
            IsCGM = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolCGM);
            IsSVG = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolSVG);
            IsPictureNoVisual = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);
            IsLine = (lSymbol != null) && ((lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLine) || (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLineEx));
            bool hasBitmap;
            hasBitmap = !LorlaRel.RENNORIX.
                DRAROVEL_Bitmap.
                IsNilOrEmpty(mvc.ParamsLine.Bitmap);
            if (IsFont || IsCGM || IsSVG || IsLine)
            {
                lblColor.Enabled = true;
                cmbColor.Enabled = true;
                lblPattern.Enabled = false;
                cmbPattern.Enabled = false;

                lblSymbolGap.Enabled = true;
                cmbSymbolGap.Enabled = true;
                lblSymbolRotate.Enabled = true;
                cmbSymbolRotate.Enabled = true;
            }
            else
                if (IsPictureNoVisual)
                {
                    lblColor.Enabled = false;
                    cmbColor.Enabled = false;
                    lblPattern.Enabled = false;
                    cmbPattern.Enabled = false;

                    lblSymbolGap.Enabled = true;
                    cmbSymbolGap.Enabled = true;
                    lblSymbolRotate.Enabled = true;
                    cmbSymbolRotate.Enabled = true;
                }
                else
                    if (hasBitmap)
                    {
                        lblColor.Enabled = false;
                        cmbColor.Enabled = false;
                        lblPattern.Enabled = true;
                        cmbPattern.Enabled = true;

                        lblSymbolGap.Enabled = false;
                        cmbSymbolGap.Enabled = false;
                        lblSymbolRotate.Enabled = false;
                        cmbSymbolRotate.Enabled = false;
                    }
                    else
                    {
                        lblColor.Enabled = true;
                        cmbColor.Enabled = true;
                        lblPattern.Enabled = true;
                        cmbPattern.Enabled = true;

                        lblSymbolGap.Enabled = false;
                        cmbSymbolGap.Enabled = false;
                        lblSymbolRotate.Enabled = false;
                        cmbSymbolRotate.Enabled = false;
                    }
        }

        /// <summary>
        /// See Delphi help for details.
        /// </summary>
        internal void updateOutlineControls()
        {
            LorlaRel.RENNORIX.DRAROVEL_SymbolAbstract lSymbol;

            bool IsFont, IsCGM, IsSVG, IsPictureNoVisual, IsLine;
            lSymbol = mvc.ParamsLine.Symbol;
            IsFont = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolFont);
            IsCGM = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolCGM);
            IsSVG = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolSVG);
            IsPictureNoVisual = (lSymbol != null) && (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);
            IsLine = (lSymbol != null) && ((lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLine) || (lSymbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLineEx));
            bool hasBitmap;

            hasBitmap = !LorlaRel.RENNORIX.
                DRAROVEL_Bitmap.
                IsNilOrEmpty(mvc.ParamsLine.OutlineBitmap);
            if (IsFont || IsCGM || IsSVG || IsLine)
            {
                lblOStyle.Enabled = false;
                cmbOStyle.Enabled = false;
                lblOColor.Enabled = true;
                cmbOColor.Enabled = true;
                lblOPattern.Enabled = false;
                cmbOPattern.Enabled = false;
                lblOWidth.Enabled = false;
                cmbOWidth.Enabled = false;
            }
            else
                if (IsPictureNoVisual)
                {
                    lblOStyle.Enabled = false;
                    cmbOStyle.Enabled = false;
                    lblOColor.Enabled = false;
                    cmbOColor.Enabled = false;
                    lblOPattern.Enabled = false;
                    cmbOPattern.Enabled = false;
                    lblOWidth.Enabled = false;
                    cmbOWidth.Enabled = false;
                }
                else
                    if (hasBitmap)
                    {
                        lblOStyle.Enabled = true;
                        cmbOStyle.Enabled = true;
                        lblOColor.Enabled = false;
                        cmbOColor.Enabled = false;
                        lblOPattern.Enabled = true;
                        cmbOPattern.Enabled = true;
                        lblOWidth.Enabled = true;
                        cmbOWidth.Enabled = true;
                    }
                    else
                    {
                        lblOStyle.Enabled = true;
                        cmbOStyle.Enabled = true;
                        lblOColor.Enabled = true;
                        cmbOColor.Enabled = true;
                        lblOPattern.Enabled = true;
                        cmbOPattern.Enabled = true;
                        lblOWidth.Enabled = true;
                        cmbOWidth.Enabled = true;
                    }
        }
    }
}
