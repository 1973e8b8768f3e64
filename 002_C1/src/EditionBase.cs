/*
 * Holds the defaults shared by editions: an empty GUID and name and a null product code, which
 * derived editions replace. It also supplies a version read from the assembly that contains this
 * code, which every shown edition inherits unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime;
using System.Resources;

internal class EditionBase: ProductInfo
{
	public override Guid ProductId => Guid.Empty;
	public override string ProductName => string.Empty;
	public override Version ProductVersion => Assembly.GetExecutingAssembly().GetName().Version;
	public virtual string ProductCode => null;
}
