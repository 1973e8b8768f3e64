/*
 * Attribute placed on chart properties to give their category in the chart property tab (default
 * Misc) and whether they are shown (default true).
 */
using System;

[AttributeUsage(AttributeTargets.Property)]
internal class ChartPropertyAttribute : Attribute
{
	private bool _enabled = true;
	public ChartPropertyAttribute(bool enable) { _enabled = enable; }

	private string _category = "Misc";
	public ChartPropertyAttribute(string category) { _category = category; }
	
	public bool Visible { get { return _enabled; } set { _enabled = value; } }
	public string Category { get { return _category; } set { _category = value; } }
}
