using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using LorlaRel.RENNORIX;
namespace LorlaRel.RENNORIX {
	public static partial class __Global {
	}
}
