/*
 * Measures the room a report detail field needs on a GDI+ surface. The full label, the abbreviated
 * label and the longest value are each measured. Unit fields are laid side by side after the
 * value, and each width gets per-character padding on top. Callers then choose the label form
 * through IsAbbreviated and read the column width from RenderWidth.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
    /// <summary>
    /// Holds a field's label and value dimensions. The constructor only stores the field, so every
    /// size stays 0 until it is assigned.
    /// </summary>
    [DebuggerDisplay("Label={Label}, Field={DetailField.Name}")]
    class ReportDetailFieldCalculatedSettings
    {
        public float LabelHeight { get; set; }
        public float ValueHeight { get; set; }

        public float ValueWidth { get; set; }

        public ReportDetailField DetailField { get; set; }

        public float LabelWidth { get; set; }

        public string Label { get; set; }

        public ReportDetailFieldCalculatedSettings(ReportDetailField detailField)
        {
            this.DetailField = detailField;
        }
    }

    static class ReportRenderHelperExtensions {
        public static int AddBonusSpace(this string str) {
            // Padding is one unit per occurrence of these characters. For example, "COG (m)"
            // yields 5 (C, O, G, '(' and ')'). The match is case-sensitive, so "cog" yields 0.
            char[] bonusCharacters = new[] { '(', ')', 'C', 'O', 'G' };
            return str.Count(a => bonusCharacters.Contains(a));
        }
    }

    class ReportDetailFieldRenderState
    {
        
        internal ReportDetailFieldRenderState(Graphics graphics, Font labelFont, Font valueFont, ReportDetailField field, IEnumerable<ReportDetailField> unitField = null)
        {
            this.CalculateRender(graphics, labelFont, valueFont, field, unitField);
        }

        /// <summary>
        /// Recomputes every size from scratch, so it can run again after fonts or values change. A
        /// null name, abbreviation or longest value throws inside AddBonusSpace.
        /// </summary>
        public void CalculateRender(Graphics graphics, Font labelFont, Font valueFont, ReportDetailField field, IEnumerable<ReportDetailField> unitFields = null)
        {
            var labelMeasure = graphics.MeasureString(field.FieldName, labelFont);
            var abbrevMeasure = graphics.MeasureString(field.FieldNameAbbreviation, labelFont);
            var valueMeasure = graphics.MeasureString(field.LongestValue, valueFont);

            if (unitFields != null) {
                // Unit widths add up left to right with no gap between them. The height is the
                // tallest of the units and the main value.
                this.UnitValueSize = new SizeF(0,0);
                foreach (ReportDetailField unitField in unitFields) {
                    var measureUnitVal = graphics.MeasureString(unitField.LongestValue, valueFont);
                    float width = this.UnitValueSize.Width + measureUnitVal.Width + unitField.LongestValue.AddBonusSpace();
                    float height = Math.Max(measureUnitVal.Height, Math.Max(valueMeasure.Height, this.UnitValueSize.Height));
                    this.UnitValueSize = new SizeF(width, height);
                }
            }
            else
                this.UnitValueSize = new SizeF(0, 0);

            this.LabelSize = new SizeF(labelMeasure.Width + field.FieldName.AddBonusSpace(), labelMeasure.Height);
            this.LabelAbbrevSize = new SizeF(abbrevMeasure.Width + field.FieldNameAbbreviation.AddBonusSpace(), abbrevMeasure.Height);
            this.ValueSize = new SizeF(valueMeasure.Width + field.LongestValue.AddBonusSpace(), valueMeasure.Height);
        }

        public SizeF LabelSize { get; set; }

        public SizeF LabelAbbrevSize { get; set; }

        public SizeF LabelRenderSize
        {
            get
            {
                if (!this.IsAbbreviated)
                {
                    return this.LabelSize;
                }
                else
                {
                    return this.LabelAbbrevSize;
                }
            }
        }

        public SizeF ValueSize { get; set; }

        public SizeF UnitValueSize { get; set; }

        public bool IsAbbreviated { get; set; }

        /// <summary>
        /// Gives the width that abbreviating the label would save, passed through
        /// ReportAssembler.ToTwips. For example, a label of 80, an abbreviation of 30 and value
        /// plus units of 40 give max(80,40) − max(30,40) = 40. A label already narrower than the
        /// value gives 0.
        /// </summary>
        public double AbbreviationValue => ReportAssembler.ToTwips(Math.Max(this.LabelSize.Width, this.ValueSize.Width + this.UnitValueSize.Width) - Math.Max(this.LabelAbbrevSize.Width, this.ValueSize.Width + this.UnitValueSize.Width));

        /// <summary>
        /// The 5-unit gap between value and units is added only when the units have width. A field
        /// without units is as wide as the wider of its label and value.
        /// </summary>
        public float RenderWidth => Math.Max(this.LabelRenderSize.Width, (this.ValueSize.Width + this.UnitValueSize.Width) + (this.UnitValueSize.Width == 0 ? 0 : 5));
    }
}
