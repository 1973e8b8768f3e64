/*
 * Offers two public entry points for line symbols. DRAROVEL_LineSymbolParser forwards each call to
 * one Internal.LineSymbolParser created in its constructor, so every method on an instance works
 * on that same object. DRAROVEL_PredefinedLineSymbolList fills three index-aligned tables in its
 * constructor: start patterns, line patterns and end patterns. It also keeps a string for each
 * start and each end that is fed into the %s slots of a line pattern. PrepareSymbol joins a start,
 * the filled line pattern and an end into one symbol expression.
 */
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using LorlaRel.RTL;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX {
	/// <summary>
	/// String parsers and converters for predefined line symbols.
	/// </summary>
	public class DRAROVEL_LineSymbolParser {
		/// <summary>
		/// Always holds an Internal.LineSymbolParser; every method casts it back to that type.
		/// </summary>
		internal object oParser;

		/// <summary>
		/// Public constructor.
		/// </summary>
		public DRAROVEL_LineSymbolParser() : base() {
			// Created once per wrapper; every method below casts and calls this same instance
			// rather than a fresh one.
			oParser = new global::Internal.LineSymbolParser();
		}

		/// <summary>
		/// Convert MultiSymbol expression into Symbol expression.
		/// </summary>
		/// <param name="_str">MultiSymbol expression</param>
		/// <param name="_err_s">start position of invalid statement</param>
		/// <param name="_err_l">length of invalid statement</param>
		/// <return>false on invalid expression</return>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public bool Parse(
			string _str, ref int _err_s, ref int _err_l
		)
		{
			// The caller's two ref ints are passed straight through, so whatever Validate writes
			// to them reaches the caller unchanged.
			bool res = (oParser as global::Internal.LineSymbolParser).Validate(
				_str, ref _err_s, ref _err_l
				);
			return res;
		}

		/// <summary>
		/// Compact the symbol.
		/// </summary>
		/// <param name="_str">Symbol expression</param>
		/// <returns>Compacted Symbol expression.</returns>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public String Compactify(
			string _str
		)
		{
			// The short form is returned as is; this wrapper adds no handling of null or empty
			// input.
			string res = (oParser as global::Internal.LineSymbolParser).ToShortForm(
				_str
				);
			return res;
		}

		/// <summary>
		/// Expand the symbol.
		/// </summary>
		/// <param name="_str">Symbol expression</param>
		/// <returns>Expanded Symbol expression.</returns>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public String Expand(
			string _str
		)
		{
			// The pretty form is returned unchanged, with no checks on _str added here.
			string res = (oParser as global::Internal.LineSymbolParser).ToPrettyForm(
				_str
			);
			return res;
		}

		/// <summary>
		/// True is symbol is closed.
		/// </summary>
		/// <returns>True is symbol is closed.</returns>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public bool IsClosed(
			
		)
		{
			// Takes no input, so the answer depends only on what the wrapped instance holds from
			// earlier calls on this wrapper.
			bool res = (oParser as global::Internal.LineSymbolParser).IsComplete(
				);
			return res;
		}

		/// <summary>
		/// Reset generator.
		/// </summary>
		public void Reset(
		)
		{
			(oParser as global::Internal.LineSymbolParser).Reset(
				);
		}
	}

	/// <summary>
	/// Contains predefined line styles.
	/// </summary>
	public class DRAROVEL_PredefinedLineSymbolList {

		/// <summary>
		/// Start patterns by index; index 0 is empty so that a symbol can have no start. Kept the
		/// same length as vEtale.
		/// </summary>
		internal TList<String> oStarts;
		/// <summary>
		/// Line patterns with %s slots, filled by GetLine or PrepareSymbol; index 0 is an empty
		/// pattern.
		/// </summary>
		internal TList<String> oLines;
		/// <summary>
		/// End patterns by index; index 0 is empty. Kept the same length as vItale.
		/// </summary>
		internal TList<String> oEnds;
		/// <summary>
		/// Per-start string, index-aligned with oStarts, that PrepareSymbol passes into the line
		/// pattern's slots; for example, start 6 gives 120S and start 0 gives 0%.
		/// </summary>
		internal TList<String> vEtale;
		/// <summary>
		/// Indices into oLines whose patterns take the four-value argument set instead of the
		/// five-value one; makeLines fills it with 19, 20, 23 and 24.
		/// </summary>
		internal TList<int> lEtale;
		/// <summary>
		/// Per-end string, index-aligned with oEnds and read for every end index including 0
		/// (100%); for example, end 5 gives -120S.
		/// </summary>
		internal TList<String> vItale;

		/// <summary>
		/// Each Add to oStarts is paired with one Add to vEtale, keeping both lists at 17 entries
		/// with matching indices; adding a start without its vEtale entry would shift every later
		/// pairing.
		/// </summary>
		internal void makeStarts() {
			oStarts = new TList<string>();
			vEtale = new TList<string>();

			oStarts.Add(@"");
			vEtale.Add(@"0%"); // 0

			oStarts.Add(@"LINE(40S)");
			vEtale.Add(@"40S"); // 1

			oStarts.Add(@"MOVE(0 -40S)DRAW(0 40S)LINE(40S)");
			vEtale.Add(@"40S"); // 2

			oStarts.Add(@"MOVE(0 40S)DRAW(0 -40S)LINE(40S)");
			vEtale.Add(@"40S"); // 3

			oStarts.Add(@"MOVE(0 -40S)DRAW(0 80S)MOVE(0 -40S)LINE(40S)");
			vEtale.Add(@"40S"); // 4

			oStarts.Add(@"OUTLINE(0 0 -80S 40S)OUTLINE(0 0 -80S -40S)LINE(40S)");
			vEtale.Add(@"40S"); // 5

			oStarts.Add(@"OUTLINE(0 0 80S 40S)OUTLINE(0 0 80S -40S)LINE(120S)");
			vEtale.Add(@"120S"); // 6

			oStarts.Add(@"FILL(0 40S 80S -40S -80S -40S 0 80S)MOVE(80S 0)LINE(40S)");
			vEtale.Add(@"120S"); // 7

			oStarts.Add(@"FILL(0 0 80S 40S 0 -80S -80S 40S)MOVE(80S 0)LINE(40S)");
			vEtale.Add(@"120S"); // 8

			oStarts.Add(@"OUTLINE(0 40S 80S -40S -80S -40S 0 80S)MOVE(80S 0)LINE(40S)");
			vEtale.Add(@"120S"); // 9

			oStarts.Add(@"OUTLINE(0 0 80S 40S 0 -80S -80S 40S)MOVE(80S 0)LINE(40S)");
			vEtale.Add(@"120S"); // 10

			oStarts.Add(@"OUTLINE(-20S -20S 40S 0 0 40S -40S 0 0 -40S)MOVE(20S 0)LINE(40S)");
			vEtale.Add(@"60S"); // 11

			oStarts.Add(@"FILL(-20S -20S 40S 0 0 40S -40S 0 0 -40S)MOVE(20S 0)LINE(40S)");
			vEtale.Add(@"60S"); // 12

			oStarts.Add(@"OUTLINE(-40S 0 40S 40S 40S -40S -40S -40S -40S 40S)MOVE(40S 0)LINE(40S)");
			vEtale.Add(@"80S"); // 13

			oStarts.Add(@"FILL(-40S 0 40S 40S 40S -40S -40S -40S -40S 40S)MOVE(40S 0)LINE(40S)");
			vEtale.Add(@"80S"); // 14

			oStarts.Add(@"OUTLINE(-40S 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 40S)MOVE(40S 0)LINE(40S)");
			vEtale.Add(@"80S"); // 15

			oStarts.Add(@"FILL(-40S 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 40S)MOVE(40S 0)LINE(40S)");
			vEtale.Add(@"80S"); // 16
		} // makeStarts

		/// <summary>
		/// Builds 68 line patterns. Right after each pattern that needs the four-value arguments,
		/// its index is recorded as oLines.Count - 1, so the recorded number stays correct wherever
		/// that pattern sits in the order.
		/// </summary>
		internal void makeLines() {
			oLines = new TList<string>();
			lEtale = new TList<int>();

			oLines.Add(@"");

			oLines.Add(@"LINE(%s)");
			oLines.Add(@"FOR(%s)LINE(80S)MOVE(40S 0)END()");
			oLines.Add(@"FOR(%s)LINE(80S)MOVE(20S 0)LINE(10S)MOVE(10S 0)LINE(10S)MOVE(10S 0)LINE(10S)MOVE(20S 0)END()");
			oLines.Add(@"MOVE(0 20S)LINE(%s)GOTO(%s)MOVE(0 -20S)LINE(%s)MOVE(0 20S)");
			oLines.Add(@"MOVE(0 20S)FOR(%s)LINE(80S)MOVE(40S 0)END()GOTO(%s)MOVE(0 -20S)FOR(%s)LINE(80S)MOVE(40S 0)END()MOVE(0 20S)");
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(0 -40S)FOR(%s)LINE(80S)MOVE(40S 0)END()MOVE(0 40S)");
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(0 40S)FOR(%s)LINE(80S)MOVE(40S 0)END()MOVE(0 -40S)");
			// Index 8 holds five %s slots, the most of any pattern here, matching the five values
			// in the non-etale argument arrays.
			oLines.Add(@"MOVE(0 20S)LINE(%s)GOTO(%s)MOVE(0 -20S)LINE(%s)GOTO(%s)FOR(%s)MOVE(0 20S)DRAW(0 -40S)MOVE(80S 0)END()MOVE(0 20S)");
			oLines.Add(@"LINE(%s)COLOR(255,255,255)WIDTH(5W)GOTO(%s)FOR(%s)LINE(50S)MOVE(50S 0)END()");

			oLines.Add(@"FOR(%s)DRAW(0 20S 40S 0 0 -40S 40S 0 0 20S)END()");
			oLines.Add(@"FOR(%s)DRAW(20S 20S 40S -40S 20S 20S)END()");
			oLines.Add(@"FOR(%s)DRAW(0 20S 20S 20S 40S 0 20S -20S 0 -40S 20S -20S 40S 0 20S 20S 0 20S)END()");
			oLines.Add(@"FOR(%s)DRAW(5S 10S, 20S 10S, 20S 0, 20S -10S, 10S -20S, 20S -10S, 20S 0, 20S 10S, 5S 10S)END()");
			oLines.Add(@"FOR(%s)MOVE(0 20S)DRAW(0 -40S)MOVE(40S 20S)END()");
			oLines.Add(@"FOR(%s)MOVE(0 -20S)DRAW(40S 40S)MOVE(0 20S)END()");
			oLines.Add(@"FOR(%s)MOVE(0 20S)DRAW(40S -40S)MOVE(0 20S)END()");
			oLines.Add(@"FOR(%s)FILL(0 0 40S 40S 40S -40S -80S 0)MOVE(80S 0)END()");
			oLines.Add(@"FOR(%s)FILL(0 0 40S -40S 40S 40S -80S 0)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(40S 0)DRAW(-80S 40S)MOVE(80S -40S)DRAW(-80S -40S)GOTO(%s)MOVE(%s 0)");
			// Records index 19, the pattern just added, whose four slots are the LINE length, two
			// GOTO targets and the final MOVE offset.
			lEtale.Add(oLines.Count - 1);
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(-40S 0)DRAW(80S 40S)MOVE(-80S -40S)DRAW(80S -40S)GOTO(%s)MOVE(%s 0)");
			lEtale.Add(oLines.Count - 1);
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(80S 0)FOR(%s)DRAW(-80S 40S)MOVE(80S -40S)DRAW(-80S -40S)MOVE(320S 40S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(80S 40S)MOVE(-80S -40S)DRAW(80S -40S)MOVE(160S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FILL(40S 0 -80S 40S 0 -80S 80S 40S)GOTO(%s)MOVE(%s 0)");
			lEtale.Add(oLines.Count - 1);
			oLines.Add(@"LINE(%s)GOTO(%s)FILL(-40S 0 80S 40S 0 -80S -80S 40S)GOTO(%s)MOVE(%s 0)");
			lEtale.Add(oLines.Count - 1);
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(80S 0)FOR(%s)FILL(0 0 -80S -40S 0 80S 80S -40S)MOVE(240S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(80S 0)FOR(%s)FILL(-80S 0 80S 40S 0 -80S -80S 40S)MOVE(240S 0)END()");
			oLines.Add(@"FOR(%s)MOVE(80S 0)DRAW(-80S 40S 0 -80S 80S 40S)LINE(160S)END()");
			oLines.Add(@"FOR(%s)DRAW(80S 40S 0 -80S -80S 40S)MOVE(80S 0)LINE(160S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)MOVE(0 -40S)DRAW(0 40S)MOVE(240S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)MOVE(0 40S)DRAW(0 -40S)MOVE(240S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)MOVE(0 40S)DRAW(0 -80S)MOVE(240S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)MOVE(20S -40S)DRAW(0 40S)MOVE(80S 0S)DRAW(0 60S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)MOVE(20S 0)FOR(%s)MOVE(0 40S)DRAW(0 -80S)MOVE(20W 80S)DRAW(0 -80S)MOVE(120S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)WIDTH(8W)FOR(%s)MOVE(0 -20S)DRAW(40S 40S)MOVE(-40S 0)DRAW(40S -40S)MOVE(80S 40S)END()");

			oLines.Add(@"FOR(%s)DRAW(0 -40S 40S 0 0 40S)LINE(80S)END()");
			oLines.Add(@"FOR(%s)DRAW(0 40S 40S 0 0 -40S)LINE(80S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(0 -40S 40S 0 0 40S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(0 40S 40S 0 0 -40S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 0 40S 40S 0 0 -40S)MOVE(120S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 0 -40S 40S 0 0 40S)MOVE(120S 0)END()");
			oLines.Add(@"FOR(%s)MOVE(0 -20S)DRAW(0 40S 40S 0 0 -40S -40S 0)MOVE(40S 20S)LINE(80S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 -20S 0 40S 40S 0 0 -40S -40S 0)MOVE(120S 0)END()");
			oLines.Add(@"FOR(%s)DRAW(40S -40S 40S 40S)LINE(80S)END()");
			oLines.Add(@"FOR(%s)DRAW(40S 40S 40S -40S)LINE(80S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(40S -40S 40S 40S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(40S 40S 40S -40S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 40S 40S 40S -40S -80S 0)MOVE(160S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 40S -40S 40S 40S  -80S 0)MOVE(160S 0)END()");
			oLines.Add(@"FOR(%s)DRAW(40S -40S 40S 40S -40S 40S -40S -40S)MOVE(80S 0)LINE(80S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 40S -40S 40S 40S -40S 40S -40S -40S)MOVE(160S 0)END()");
			oLines.Add(@"FOR(%s)DRAW(0 -20S 20S -20S 40S 0 20S 20S 0 20S)LINE(80S)END()");
			oLines.Add(@"FOR(%s)DRAW(0 20S 20S 20S 40S 0 20S -20S 0 -20S)LINE(80S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(0 -20S 20S -20S 40S 0 20S 20S 0 20S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)DRAW(0 20S 20S 20S 40S 0 20S -20S 0 -20S)MOVE(80S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 0 20S 20S 20S 40S 0 20S -20S 0 -20S)MOVE(160S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 0 -20S 20S -20S 40S 0 20S 20S 0 20S)MOVE(160S 0)END()");
			oLines.Add(@"FOR(%s)DRAW(0 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 20S)MOVE(80S 0)LINE(80S)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 0 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 20S)MOVE(160S 0)END()");
			oLines.Add(@"LINE(%s)GOTO(%s)FOR(%s)FILL(0 0 0 10S 10S 10S 20S 0 10S -10S 0 -20S -10S -10S -20S 0 -10S 10S 0 10S)MOVE(120S 0)END()");
			oLines.Add(@"FOR(%s)MOVE(0 -20S)DRAW(40S 40S)MOVE(-40S 0)DRAW(40S -40S)MOVE(80S 40S)END()");
			oLines.Add(@"FOR(%s)MOVE(0 -20S)DRAW(0 40S 40S 0 0 -40S -40S 0)MOVE(120S 20S)END()");
			oLines.Add(@"FOR(-120S)FILL(0 -10S 0 20S 20S 0 0 -20S -20S 0)MOVE(60S 0)END()");
			oLines.Add(@"FOR(%s)FILL(0 -20S 0 40S 40S 0 0 -40S -40S 0)MOVE(120S 0)END()");
			oLines.Add(@"FOR(%s)DRAW(40S -40S 40S 40S -40S 40S -40S -40S)MOVE(160S 0)END()");
			oLines.Add(@"FOR(%s)FILL(0 0 40S -40S 40S 40S -40S 40S -40S -40S)MOVE(160S 0)END()");
			oLines.Add(@"FOR(%s)DRAW(0 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 20S)MOVE(160S 0)END()");
			oLines.Add(@"FOR(%s)FILL(0 0 0 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 20S)MOVE(160S 0)END()");
		} // makeLines

		/// <summary>
		/// Same pairing rule as makeStarts: each oEnds entry gets exactly one vItale entry, giving
		/// 17 of each.
		/// </summary>
		internal void makeEnds() {
			oEnds = new TList<string>();
			vItale = new TList<string>();

			oEnds.Add(@"");
			vItale.Add(@"100%"); // 0

			oEnds.Add(@"LINE(40S)");
			vItale.Add(@"-40S"); // 1

			oEnds.Add(@"LINE(40S)MOVE(0 -40S)DRAW(0 40S)");
			vItale.Add(@"-40S"); // 2

			oEnds.Add(@"LINE(40S)MOVE(0 40S)DRAW(0 -40S)");
			vItale.Add(@"-40S"); // 3

			oEnds.Add(@"LINE(40S)MOVE(0 -40S)DRAW(0 80S)");
			vItale.Add(@"-40S"); // 4

			oEnds.Add(@"LINE(120S)OUTLINE(0 0 -80S 40S)OUTLINE(0 0 -80S -40S)");
			vItale.Add(@"-120S"); // 5

			oEnds.Add(@"LINE(40S)OUTLINE(0 0 80S 40S)OUTLINE(0 0 80S -40S)");
			vItale.Add(@"-40S"); // 6

			oEnds.Add(@"LINE(40S)FILL(0 40S 80S -40S -80S -40S 0 80S)");
			vItale.Add(@"-120S"); // 7

			oEnds.Add(@"LINE(40S)FILL(0 0 80S 40S 0 -80S -80S 40S)");
			vItale.Add(@"-120S"); // 8

			oEnds.Add(@"LINE(40S)OUTLINE(0 40S 80S -40S -80S -40S 0 80S)");
			vItale.Add(@"-120S"); // 9

			oEnds.Add(@"LINE(40S)OUTLINE(0 0 80S 40S 0 -80S -80S 40S)");
			vItale.Add(@"-120S"); // 10

			oEnds.Add(@"LINE(40S)OUTLINE(0 -20S 40S 0 0 40S -40S 0 0 -40S)");
			vItale.Add(@"-60S"); // 11

			oEnds.Add(@"LINE(40S)FILL(0 -20S 40S 0 0 40S -40S 0 0 -40S)");
			vItale.Add(@"-60S"); // 12

			oEnds.Add(@"LINE(40S)OUTLINE(0 0 40S 40S 40S -40S -40S -40S -40S 40S)");
			vItale.Add(@"-80S"); // 13

			oEnds.Add(@"LINE(40S)FILL(0 0 40S 40S 40S -40S -40S -40S -40S 40S)");
			vItale.Add(@"-80S"); // 14

			oEnds.Add(@"LINE(40S)OUTLINE(0 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 40S)");
			vItale.Add(@"-80S"); // 15

			oEnds.Add(@"LINE(40S)FILL(0 20S 20S 20S 40S 0 20S -20S 0 -40S -20S -20S -40S 0 -20S 20S 0 40S)");
			vItale.Add(@"-80S"); // 16
		} // makeEnds

		/// <summary>
		/// The counts read the lists built by the constructor: 17 starts, 68 lines and 17 ends.
		/// </summary>
		internal int getStartCount() {
			int res = oStarts.Count;
			return res;
		}

		internal int getLineCount() {
			int res = oLines.Count;
			return res;
		}

		internal int getEndCount() {
			int res = oEnds.Count;
			return res;
		}

		/// <summary>
		/// Linear scan over lEtale; true only for the indices recorded in makeLines, and false for
		/// any other value, including negative ones.
		/// </summary>
		internal bool lIsEtaleLine(int _index) {
			bool res = false;

			for (int i = 0; i <= lEtale.Count - 1; i++) {
				if (_index == lEtale[i]) {
					res = true;
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		public DRAROVEL_PredefinedLineSymbolList() : base() {
			// The three builders each create their own lists and do not depend on one another's
			// order. All must run before GetLine or PrepareSymbol, which read every table and
			// lEtale.
			makeStarts();
			makeLines();
			makeEnds();
		}

		/// <summary>
		/// Get start style by index.
		/// </summary>
		/// <param name="_idx">start index.</param>
		/// <returns>Start line splye expression.</returns>
		public String GetStart(int _idx) {
			// No range check here; an _idx outside 0..16 goes straight to the TList indexer.
			String res = oStarts[_idx];
			return res;
		}

		/// <summary>
		/// Get line style by index.
		/// </summary>
		/// <param name="_idx">line index.</param>
		/// <returns>Line style expression.</returns>
		public string GetLine(int _idx) {
			// Etale patterns get 100%, 50%, 100% and the char '0' for their four slots; other
			// patterns get 100% and 0% alternating over five slots.
			if (lIsEtaleLine(_idx)) {
				return LorlaRel.RTL.__Global.Format(oLines[_idx], new object[] { "100%", "50%", "100%", '0' });
			} else {
				return LorlaRel.RTL.__Global.Format(oLines[_idx], new object[] { "100%", "0%", "100%", "0%", "100%" });
			}
		}

		/// <summary>
		/// Get end style by index.
		/// </summary>
		/// <param name="_idx">end index.</param>
		/// <returns>End style expression.</returns>
		public string GetEnd(int _idx) {
			string res = oEnds[_idx];
			return res;
		}

		/// <summary>
		/// Compile a shapeline symbol from a start, line and end indexes.
		/// </summary>
		/// <param name="_start">start index</param>
		/// <param name="_line">line index</param>
		/// <param name="_end">end index</param>
		/// <returns>symbol expression</returns>
		public string PrepareSymbol(int _start, int _line, int _end) {
			// The builder is released in the finally block below, after the return value has
			// already been taken from it.
			StringBuilder res = new StringBuilder();
			try {
				// Index 0 is skipped because its pattern is empty, but vEtale[0] is still read
				// below, so _start must be a valid index even then.
				if (_start > 0) res.Append(oStarts[_start]);

				// Example: _start 1, _line 1 and _end 1 give etale 40S and italic -40S, so
				// LINE(%s) becomes LINE(-40S) and the result is LINE(40S)LINE(-40S)LINE(40S).
				string etale = vEtale[_start];
				string italic = vItale[_end];

				string line;
				if (lIsEtaleLine(_line)) {
					line = LorlaRel.RTL.__Global.Format(oLines[_line], new object[] { italic, "50%", "100%", italic });
				} else {
					// Other patterns alternate over five slots: the end's value goes to slots 1, 3
					// and 5, and the start's value goes to slots 2 and 4.
					line = LorlaRel.RTL.__Global.Format(oLines[_line], new object[] { italic, etale, italic, etale, italic });
				}

				// Line index 0 is an empty pattern, so when an end follows, GOTO(100%) is written
				// before it instead; with _end 0 as well, the empty formatted line adds nothing.
				if ((_line == 0) && (_end != 0)) {
					res.Append(@"GOTO(100%)");
				} else {
					res.Append(line);
				}

				// End 0 adds nothing, matching its empty pattern, although its vItale entry of
				// 100% was already used above.
				if (_end > 0) res.Append(oEnds[_end]);
				return res.ToString();
			} finally {
				// FreeObject takes a ref object, so the builder is first copied into a local of
				// that type.
				object obj = res;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
		}

		/// <summary>
		/// Number of start styles.
		/// </summary>
		public int StartCount { get { return getStartCount(); } }

		/// <summary>
		/// Number of line styles.
		/// </summary>
		public int LineCount { get { return getLineCount(); } }

		/// <summary>
		/// Number of end styles.
		/// </summary>
		public int EndCount { get { return getEndCount(); } }
	}

}
