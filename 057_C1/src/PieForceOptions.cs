using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Diagnostics.CodeAnalysis;using System.ComponentModel;namespace C1.Chart{/// <summary>
/// Options of the force-directed layout of pie labels.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[SuppressMessage("SonarQube", "S1450", Justification = "<Pending>")]
public class PieForceOptions : INotifyPropertyChanged
{private static PieForceOptions instance;
/// <summary>
/// Gets the instance.
/// </summary>
/// <value>
/// The instance.
/// </value>
public static PieForceOptions Instance{get{if (instance == null){instance = new PieForceOptions();}
// Created on first access. Every LabelRingArranger reads this one shared object, so a change
// affects all pie layouts built afterwards.
return instance;}}/// <summary>Occurs when a property value changes.</summary>
/// <summary>
/// Raised by SetField only when a value actually changes.
/// </summary>
public event PropertyChangedEventHandler PropertyChanged;
/// <summary>
/// Sets the field.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="field">The field.</param>
/// <param name="value">The value.</param>
/// <param name="propertyName">Name of the property.</param>
/// <returns></returns>
protected bool SetField<T>(ref T field, T value, string propertyName){if (EqualityComparer<T>.Default.Equals(field, value)){return false;}
// For double, Equals treats NaN as equal to NaN, so assigning NaN twice raises the event only
// once.
field = value;this.OnPropertyChanged(propertyName);return true;}private void OnPropertyChanged(string propertyName) {if (PropertyChanged != null){PropertyChanged(this, new PropertyChangedEventArgs(propertyName));}}/// <summary>
/// Gets or sets the delta.
/// </summary>
/// <value>
/// The delta.
/// </value>
public double RadialDelta{get{return radialDelta;}set{this.SetField<double>(ref radialDelta, value, "RadialDelta");}}private double radialDelta = 5;
/// <summary>
/// Gets or sets the collide strength.
/// </summary>
/// <value>
/// The collide strength.
/// </value>
public double CollideStrength{get{return this.collideStrength;}set{this.SetField<double>(ref this.collideStrength, value, "CollideStrength");}}private double collideStrength = 0.25;
/// <summary>
/// Gets or sets the radial strength.
/// </summary>
/// <value>
/// The radial strength.
/// </value>
public double RadialStrength{get{return this.radialStrength;}set{this.SetField<double>(ref this.radialStrength, value, "RadialStrength");}}private double radialStrength = 5;
/// <summary>
/// Gets or sets the iterations.
/// </summary>
/// <value>
/// The iterations.
/// </value>
public int Iterations{get{return this.iterations;}set{this.SetField<int>(ref this.iterations, value, "Iterations");}}private int iterations = 2;}}
