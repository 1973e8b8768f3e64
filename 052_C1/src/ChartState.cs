/*
 * Captures the first chart group's type and display options as an eight-bit mask, plus a saved
 * view, so they can be described as localized text or reapplied later. Bit 0 means scatter and bit
 * 1 bar, with neither meaning surface; bits 2 to 7 are meshed, shaded, contoured, zoned, drop
 * lines and the XY 2D view. CaptureFlags builds the mask, ToInt and SetFlags convert it to and
 * from an int, and RestoreChart reapplies it through ApplyFlags before restoring the view.
 */
using System;
using System.Collections;
using C1.Win.C1Chart3D;

internal class ChartState
{
	BitArray ad = new BitArray(8, false);


	public BitArray Flags
	{
		get { return ad; }
		set { ad = value; }
	}
	/// <summary>
	/// An int yields a 32-bit array rather than 8 bits, though only bits 0 to 7 are read.
	/// </summary>
	public void SetFlags(int actions)
	{
		int[] temp = new int[] {actions};
		ad = new BitArray(temp);
	}

	/// <summary>
	/// When bit 0 is set, bits 2 to 4 are skipped; for example 33 (bits 0 and 5) gives "Scatter
	/// chart, zoned."
	/// </summary>
	public string Describe(int actions)
	{
		string s = "";
		BitArray b= new BitArray(new int[]{actions});

		if (b[0] == true)
			s += Localizer.GetString("Scatter chart");
		else
		{
			if (b[1] == true)
				s += Localizer.GetString("Bar chart");
			else
				s += Localizer.GetString("Surface chart");

			if (b[2] == true)
				s += Localizer.GetString(", meshed");

			if (b[3] == true)
				s += Localizer.GetString(", shaded");

			if (b[4] == true)
				s += Localizer.GetString(", contoured");
		}
		if (b[5] == true)
			s += Localizer.GetString(", zoned");

		if (b[6] == true)
			s += Localizer.GetString(", drop lines");

		if (b[7] == true)
			s += Localizer.GetString(", 2D projection");
		
		return s + ".";
	}
	public Chart3DViewState ViewState
	{
		get { return _originView; }
		set { _originView = value; }
	}
	Chart3DViewState _originView;
	/// <summary>
	/// Reads only ChartGroups[0], so the chart needs at least one group.
	/// </summary>
	public ChartState(C1Chart3D ctcontrol)
	{
		Flags = CaptureFlags(ctcontrol);
		_chartData = ctcontrol.ChartGroups[0].ChartData;
		_ctcontrol = ctcontrol;
		_originView = ctcontrol.ChartArea.View.Save();
	}

	/// <summary>
	/// Index 0 is the lowest bit, so bits 0 and 5 set give 1 + 32 = 33.
	/// </summary>
	public static int ToInt(BitArray b)
	{
		int sum = 0;
		int b2 = 1;
		for (int i = 0; i < b.Length; i ++ )
		{
			if (b[i] == true)
			{
				sum += b2;
			}
			b2 *= 2;
		}
		return sum;
	}

	public static BitArray CaptureFlags(C1Chart3D ctcontrol)
	{
		BitArray temp = new BitArray(8, false);

		if (ctcontrol.ChartGroups[0].ChartType == Chart3DTypeEnum.Scatter)
			temp[0] = true;
		else if (ctcontrol.ChartGroups[0].ChartType == Chart3DTypeEnum.Bar)
			temp[1] = true;

		temp[2] = ctcontrol.ChartGroups[0].Elevation.IsMeshed;
		temp[3] = ctcontrol.ChartGroups[0].Elevation.IsShaded;
		temp[4] = ctcontrol.ChartGroups[0].Contour.IsContoured;
		temp[5] = ctcontrol.ChartGroups[0].Contour.IsZoned;
		temp[6] = ctcontrol.ChartGroups[0].Elevation.DropLines;
		temp[7] = ctcontrol.ChartArea.View.View3D == View3DEnum.XY_2D_Pos;

		return temp;
	}

	/// <summary>
	/// A null control is ignored; ApplyFlags runs inside this update bracket, and the view is
	/// restored only when one was saved.
	/// </summary>
	public void RestoreChart(C1Chart3D ctcontrol)
	{
		if (ctcontrol == null)
			return;
		
		ctcontrol.IncrementUpdateDepth();

		ApplyFlags(ctcontrol);
		if (_originView != null)
			ctcontrol.ChartArea.View.Restore(this._originView);

		ctcontrol.EndUpdateInvalidate();
	}


	internal void ApplyFlags(C1Chart3D ctcontrol)
	{
		ctcontrol.IncrementUpdateDepth();
		if (Flags[0] == true)
			ctcontrol.ChartGroups[0].ChartType = Chart3DTypeEnum.Scatter;
		else if (Flags[1] == true)
			ctcontrol.ChartGroups[0].ChartType = Chart3DTypeEnum.Bar;
		else
			ctcontrol.ChartGroups[0].ChartType = Chart3DTypeEnum.Surface;

		ctcontrol.ChartGroups[0].Elevation.IsMeshed = Flags[2];
		ctcontrol.ChartGroups[0].Elevation.IsShaded= Flags[3];
		ctcontrol.ChartGroups[0].Contour.IsContoured = Flags[4];
		ctcontrol.ChartGroups[0].Contour.IsZoned = Flags[5];
		ctcontrol.ChartGroups[0].Elevation.DropLines= Flags[6];
		// When bit 7 is clear, only an XY 2D view is reset to Default; other views stay as they
		// are.
		if (Flags[7])
			ctcontrol.ChartArea.View.View3D = View3DEnum.XY_2D_Pos;

		else if (ctcontrol.ChartArea.View.View3D == View3DEnum.XY_2D_Pos)
			ctcontrol.ChartArea.View.View3D = View3DEnum.Default;

		ctcontrol.EndUpdateInvalidate();
	}

	private Chart3DData _chartData;
	public Chart3DData Data
	{
		get{return _chartData;}
	}

	private C1Chart3D _ctcontrol;
	public C1Chart3D Chart
	{
		get{return _ctcontrol;}
	}
}
