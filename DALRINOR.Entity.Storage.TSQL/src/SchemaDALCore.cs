using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DALRINOR.Entity.Storage.TSQL
{
	/// <summary>
	/// What the schema helpers share: reading a T-SQL script file into the batches it runs as.
	/// </summary>
	public static class SchemaDALCore
	{
		/// <summary>A line that holds only the batch separator GO (any case).</summary>
		private static readonly Regex BatchSeparator = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

		/// <summary>
		/// Reads the script and cuts it into batches at the GO lines, in the order they stand; batches holding
		/// only blanks are left out.
		/// </summary>
		public static IEnumerable<string> ReadSqlScript(string schemaFile)
		{
			var batches = new List<string>();
			var batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(schemaFile))
			{
				if (BatchSeparator.IsMatch(line))
				{
					AddBatch(batches, batch);
					continue;
				}

				batch.AppendLine(line);
			}

			AddBatch(batches, batch);
			return batches;
		}

		private static void AddBatch(List<string> batches, StringBuilder batch)
		{
			string text = batch.ToString();
			if (!string.IsNullOrWhiteSpace(text))
			{
				batches.Add(text);
			}

			batch.Clear();
		}
	}
}
