using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace DALRINOR.Common.PCL
{
    /// <summary>
    /// How the fields of a text file's rows are told apart.
    /// </summary>
    public enum FieldType
    {
        Delimited,
        FixedWidth
    }

    /// <summary>
    /// Reads a delimited text file (such as CSV) row by row, or all at once into a table.
    /// Fields may be quoted ("a,b"); a doubled quote inside a quoted field stands for one quote.
    /// </summary>
    public class TextFileParser : IDisposable
    {
        private readonly TextReader _Reader;
        private string[] _Fields = new string[0];

        public TextFileParser(string fileName)
        {
            _Reader = new StreamReader(fileName, Encoding.Default, true);
        }

        /// <summary>Only delimited files are read.</summary>
        public FieldType TextFieldType { get; set; } = FieldType.Delimited;

        /// <summary>The character between fields; a comma when not set.</summary>
        public char? ColumnDelimiter { get; set; }

        /// <summary>Whether GetDataTable takes the column names from the first row.</summary>
        public bool FirstRowHasHeader { get; set; }

        /// <summary>Whether the fields are trimmed of white space.</summary>
        public bool TrimResults { get; set; }

        /// <summary>Whether rows with nothing in them are passed over.</summary>
        public bool SkipEmptyRows { get; set; }

        /// <summary>The 1-based line number in the file of the row last read.</summary>
        public int FileRowNumber { get; private set; }

        /// <summary>The number of fields of the row last read.</summary>
        public int ColumnCount => _Fields.Length;

        /// <summary>A field of the row last read.</summary>
        public string this[int index] => _Fields[index];

        /// <summary>Reads the next row; false at the end of the file.</summary>
        public bool Read()
        {
            if (TextFieldType != FieldType.Delimited)
            {
                throw new NotSupportedException("TextFileParser reads delimited files only.");
            }

            while (true)
            {
                string line = _Reader.ReadLine();
                if (line == null)
                {
                    return false;
                }

                FileRowNumber++;
                if (SkipEmptyRows && line.Trim().Length == 0)
                {
                    continue;
                }

                _Fields = Split(line);
                return true;
            }
        }

        /// <summary>
        /// Every remaining row as a table of string columns: named by the first row when FirstRowHasHeader is
        /// set, else Column1, Column2, ... Missing fields of a short row are empty strings.
        /// </summary>
        public DataTable GetDataTable()
        {
            var rows = new List<string[]>();
            while (Read())
            {
                rows.Add(_Fields);
            }

            var table = new DataTable();
            int count = 0;
            foreach (string[] row in rows)
            {
                count = Math.Max(count, row.Length);
            }

            string[] header = FirstRowHasHeader && rows.Count > 0 ? rows[0] : new string[0];
            for (int i = 0; i < count; i++)
            {
                string name = i < header.Length && header[i].Trim().Length > 0 ? header[i].Trim() : "Column" + (i + 1);
                table.Columns.Add(table.Columns.Contains(name) ? "Column" + (i + 1) : name, typeof(string));
            }

            for (int r = FirstRowHasHeader ? 1 : 0; r < rows.Count; r++)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < count; i++)
                {
                    row[i] = i < rows[r].Length ? rows[r][i] : string.Empty;
                }

                table.Rows.Add(row);
            }

            return table;
        }

        private string[] Split(string line)
        {
            char delimiter = ColumnDelimiter ?? ',';
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == delimiter)
                {
                    fields.Add(Finish(field));
                }
                else
                {
                    field.Append(c);
                }
            }

            fields.Add(Finish(field));
            return fields.ToArray();
        }

        private string Finish(StringBuilder field)
        {
            string value = TrimResults ? field.ToString().Trim() : field.ToString();
            field.Clear();
            return value;
        }

        public void Dispose()
        {
            _Reader.Dispose();
        }
    }
}
