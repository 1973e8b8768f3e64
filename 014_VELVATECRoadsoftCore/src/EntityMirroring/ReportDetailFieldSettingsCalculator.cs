/*
 * Works out how each visible detail field's label and value are laid out so the whole row fits the
 * detail width. The constructor wraps every non-checkbox field and immediately runs the layout
 * pass. That pass measures each main field, abbreviates labels and then inserts line breaks until
 * the summed width fits, and writes the resulting sizes onto the field settings and their unit
 * fields. A spacing value is derived from whatever width is left over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal class ReportDetailFieldSettingsCalculator
    {
        /// <summary>
        /// Float tolerance used to decide whether a field's render width is its label width.
        /// </summary>
        private const double Tolerance = 1e-08;
        private const float UnitValueSpacing = 5f;
        private const float DivideByTwo = 2f;
        /// <summary>
        /// Upper bound on FieldSpacing, in the same twip units as _DetailWidth.
        /// </summary>
        private const double MaxFieldSpacing = 10d;

        private readonly Graphics _CreationGraphics;
        /// <summary>
        /// Compared against ToTwips results, so it is treated as a width in twips.
        /// </summary>
        private readonly double _DetailWidth;
        public List<ReportDetailFieldCalculatedSettings> DetailFields { get; }
        public double FieldSpacing { get; private set; }

        public ReportDetailFieldSettingsCalculator(
            Graphics creationGraphics,
            double detailWidth,
            IEnumerable<ReportDetailField> detailFields,
            ReportSettings reportSettings)
        {
            _CreationGraphics = creationGraphics;
            _DetailWidth = detailWidth;

            DetailFields = new List<ReportDetailFieldCalculatedSettings>(detailFields
                .Where(f => f.ViewType != DALRINOR.Common.Extensions.PCL.ViewType.CheckBox)
                .Select(rdf => new ReportDetailFieldCalculatedSettings(rdf)));

            // Runs the whole layout here, so DetailFields and FieldSpacing are filled as soon as
            // construction returns.
            BuildReportConfiguration(reportSettings);
        }

        /// <summary>
        /// Ensures all labels and values are within the bounds of the entity detail table cell.
        /// </summary>
        private void BuildReportConfiguration(ReportSettings reportSettings)
        {
            var labelFont = new Font(new FontFamily(reportSettings.DetailFieldHeader.FontName), reportSettings.DetailFieldHeader.Size, FontStyle.Bold);
            var valueFont = new Font(new FontFamily(reportSettings.DetailFieldValue.FontName), reportSettings.DetailFieldValue.Size);

            // Only these fields are measured and spaced; grouped, sub-report and hidden fields
            // keep their default settings.
            var fields = DetailFields.Where(f => !f.DetailField.HasGroup && !f.DetailField.IsSubReport && f.DetailField.Visible && f.DetailField.ViewType != DALRINOR.Common.Extensions.PCL.ViewType.CheckBox).ToList();

            // Units fields get no render state of their own; their sizes come from the owning
            // field's state, which measures the field together with its unit fields.
            var renderStates = fields
                .Where(f => !f.DetailField.IsUnitsField)
                .ToDictionary(f => f,
                f => new ReportDetailFieldRenderState(_CreationGraphics, labelFont, valueFont, f.DetailField, GetUnitFields(f)?.Select(rdfs => rdfs.DetailField)))
                .OrderByDescending(f => f.Value.AbbreviationValue)
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

            double totalProjectedWidth = renderStates.Sum(s => s.Value.RenderWidth);

            var totalProjectedTwips = ReportAssembler.ToTwips(totalProjectedWidth);

            // Labels are abbreviated one at a time, starting from the first unabbreviated entry in
            // descending AbbreviationValue order, with the total re-measured after each, until the
            // row fits or no candidate is left.
            while (totalProjectedTwips > _DetailWidth
                && renderStates.Any(s => !s.Value.IsAbbreviated && s.Value.AbbreviationValue > 0))
            {
                var pair = renderStates.First(s => !s.Value.IsAbbreviated);

                pair.Value.IsAbbreviated = true;

                totalProjectedWidth = renderStates.Sum(s => s.Value.RenderWidth);
                totalProjectedTwips = ReportAssembler.ToTwips(totalProjectedWidth);
            }

            // Line breaks are tried in a fixed order of split characters, space first; each pass
            // only runs while the row is still too wide.
            AddOptimalLineBreaks(renderStates, " ", retainSplitChar: false, labelFont, valueFont);

            AddOptimalLineBreaks(renderStates, ":", true, labelFont, valueFont);

            AddOptimalLineBreaks(renderStates, "-", true, labelFont, valueFont);

            AddOptimalLineBreaks(renderStates, "/", true, labelFont, valueFont);

            foreach (var detailField in fields.Where(f => !f.DetailField.IsUnitsField).OrderBy(rdf => rdf.DetailField.Index))
            {
                var reportField = detailField.DetailField;

                var unitFields = GetUnitFields(detailField);
                // Each unit field takes the owning field's measured unit value size.
                if (unitFields.Any())
                {
                    foreach(var field in unitFields)
                    {
                        field.ValueHeight = renderStates[detailField].UnitValueSize.Height;
                        field.ValueWidth = renderStates[detailField].UnitValueSize.Width;
                    }
                }

                detailField.Label = renderStates[detailField].IsAbbreviated ? reportField.FieldNameAbbreviation : reportField.FieldName;
                detailField.LabelHeight = renderStates[detailField].LabelRenderSize.Height;
                detailField.LabelWidth = renderStates[detailField].RenderWidth;

                detailField.ValueHeight = renderStates[detailField].ValueSize.Height;
                detailField.ValueWidth = renderStates[detailField].ValueSize.Width;

                // When the label is the widest part, the spare width under it is handed to the
                // value and its units. For example, a render width of 100, value 60 and unit value
                // 20 give 20 spare. The first unit field takes 5 for spacing, leaving 15, so the
                // value and that unit field each gain 7.5. The spare then drops to 0, and the next
                // unit field's spacing makes it negative, which ends the loop.
                if (Math.Abs(renderStates[detailField].RenderWidth - renderStates[detailField].LabelRenderSize.Width) < Tolerance)
                {
                    var extraWidth = renderStates[detailField].RenderWidth - renderStates[detailField].ValueSize.Width - renderStates[detailField].UnitValueSize.Width;

                    if (unitFields.Any())
                    {
                        foreach(var unitField in unitFields)
                        {
                            extraWidth -= UnitValueSpacing;

                            if (extraWidth <= 0)
                            {
                                break;
                            }

                            var share = extraWidth / DivideByTwo;
                            detailField.ValueWidth += share;
                            unitField.ValueWidth += share;
                            extraWidth -= share * DivideByTwo;
                        }
                    }
                    else
                    {
                        detailField.ValueWidth += extraWidth;
                    }
                }
            }

            // This reuses totalProjectedWidth from the abbreviation loop, not the width after line
            // breaks.
            totalProjectedTwips = ReportAssembler.ToTwips(totalProjectedWidth);

            if (totalProjectedTwips <= _DetailWidth)
            {
                // The spare twips are split evenly across the measured fields and capped at
                // MaxFieldSpacing. For example, 60 spare twips over 4 fields gives 15, which is
                // capped to 10.
                var extraWidth = _DetailWidth - ReportAssembler.ToTwips(renderStates.Sum(s => s.Value.RenderWidth));

                FieldSpacing = Math.Min(MaxFieldSpacing, (extraWidth / fields.Count()));
            }
        }

        /// <summary>
        /// Maps the field's UnitColumns names to entries in DetailFields, taking the first match
        /// for each name and skipping names with no match. The result is an empty list when the
        /// field has no units column.
        /// </summary>
        private IEnumerable<ReportDetailFieldCalculatedSettings> GetUnitFields(ReportDetailFieldCalculatedSettings field)
        {
            if (field.DetailField.HasUnitsColumn)
            {
                var results = new List<ReportDetailFieldCalculatedSettings>();

                foreach (var unitCol in field.DetailField.UnitColumns)
                {
                    if (DetailFields.Any(rdf => rdf.DetailField.FieldColumnName == unitCol))
                    {
                        var unitField = DetailFields.First(rdf => rdf.DetailField.FieldColumnName == unitCol);
                        results.Add(unitField);
                    }
                }

                return results;
            }

            return new List<ReportDetailFieldCalculatedSettings>();
        }

        private void AddOptimalLineBreaks(
            Dictionary<ReportDetailFieldCalculatedSettings, ReportDetailFieldRenderState> renderStates,
            string splitCharacter,
            bool retainSplitChar,
            Font labelFont,
            Font valueFont)
        {
            // Matches the split character only when it is followed by a character other than a
            // newline. A trailing split character, or one that has already been broken, is not
            // matched again.
            var regex = new Regex(splitCharacter + "[^\n]");

            var totalProjectedWidth = renderStates.Sum(s => s.Value.RenderWidth);

            while (ReportAssembler.ToTwips(totalProjectedWidth) > _DetailWidth && renderStates.Any(s =>s.Value.IsAbbreviated &&  regex.IsMatch(s.Key.DetailField.FieldNameAbbreviation)))
            {
                var pair = renderStates.First(s => s.Value.IsAbbreviated && regex.IsMatch(s.Key.DetailField.FieldNameAbbreviation));

                // The field is cloned before editing, so the shared ReportDetailField instance
                // keeps its original abbreviation.
                pair.Key.DetailField = (ReportDetailField)pair.Key.DetailField.Clone();

                // Every occurrence is replaced at once. With retainSplitChar, "A:B" becomes
                // "A:\nB", and with a space, "Lane Width" becomes "Lane\nWidth". Afterwards the
                // regex no longer matches, so each field is broken at most once per split
                // character.
                pair.Key.DetailField.FieldNameAbbreviation = pair.Key.DetailField.FieldNameAbbreviation.Replace(splitCharacter, retainSplitChar ? splitCharacter + "\n" : "\n");

                // Re-measures the field with the broken label so the width total reflects the
                // narrower text.
                pair.Value.CalculateRender(_CreationGraphics, labelFont, valueFont, pair.Key.DetailField, GetUnitFields(pair.Key)?.Select(rdfs => rdfs.DetailField));

                pair.Value.IsAbbreviated = true;

                totalProjectedWidth = renderStates.Sum(s => s.Value.RenderWidth);
            }
        }
    }
}
