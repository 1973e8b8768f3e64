/*
 * Translates WinForms controls and UI strings using an XML resource named
 * "<TypeName>.Localize.xml", embedded in the same assembly as a given type. Initialize picks a
 * language code and caches the document's strings element in static fields, and GetString then
 * looks up translations there by their English text. LocalizeControl finds the culture element for
 * the language, sets the text and list items of named descendants or tool strip items, and
 * recurses into child controls. Until Initialize runs, the code stays "en" and GetString returns
 * its input unchanged.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

using C1.Win.GaldaTia.Util.Localization;
using System.Globalization;

internal class LocalizationHelper
{
	/// <summary>
	/// Wraps either a Control or a ToolStripItem so both can be updated the same way; each
	/// constructor sets only one of the two fields.
	/// </summary>
	private class LocalizedControl
	{
		public LocalizedControl( System.Windows.Forms.Control control )
		{
			this.control = control;
		}

		public LocalizedControl( System.Windows.Forms.ToolStripItem item )
		{
			this.item = item;
		}

		public string Text
		{
			set
			{
				// The Control wins when set; instances built from a ToolStripItem have a null
				// control, so the item is used.
				if ( this.control != null )
					this.control.Text = value;
				else
					this.item.Text = value;
			}
		}
        /// <summary>
        /// Items are pipe-separated, e.g. "Low|Medium|High" replaces the existing entries with
        /// three; controls other than ComboBox or ListBox are left as they are.
        /// </summary>
        public void SetItems( string items )
        {
            ComboBox comboBox = this.control as ComboBox;
            if ( comboBox != null )
            {
                comboBox.Items.Clear();
                string[] strs = items.Split('|');
                foreach ( string str in strs )
                    comboBox.Items.Add(str);
                return;
            }

            ListBox listBox = this.control as ListBox;
            if ( listBox != null )
            {
                listBox.Items.Clear();
                string[] strs = items.Split('|');
                foreach ( string str in strs )
                    listBox.Items.Add( str );
                return;
            }
        }
        private System.Windows.Forms.Control control;
        private System.Windows.Forms.ToolStripItem item;

	}

	#region Construction
	public static void Initialize( System.Type t, C1.Win.GaldaTia.Util.Localization.Language lang )
	{
		languageCode = LocalizationHelper.GetLanguageCode( lang );
		stringsNode = LocalizationHelper.GetStringsNode( t );
	}
	#endregion

	#region String Resource
	public static string GetString( string index )
	{
		// English is the key language, so no lookup is done; the key is also returned when no
		// strings element was loaded.
		if ( languageCode == "en" || stringsNode == null )
			return index;

		// Matches a string element whose en child has text equal to index, e.g. "Open" matches
		// <string><en>Open</en>...</string>.
		string string1 = string.Format( "string[en = \"{0}\"]", index );
		XmlNode node = LocalizationHelper.stringsNode.SelectSingleNode( string1 );
		if ( node == null )
			return index;

		// Selects the child element named by the language code, e.g. "de"; a missing or empty
		// translation falls back to the English key.
		node = node.SelectSingleNode ( LocalizationHelper.languageCode );
		if ( node == null || string.IsNullOrEmpty( node.InnerText ) )
			return index;

		return node.InnerText;
	}
	#endregion

	private static string GetLanguageCode( Language a )
	{
		// The current UI culture's two-letter name is the default, kept for any Language value not
		// listed below.
		string value = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		switch ( a )
		{
			case Language.Arabic :
				value = "ar";
				break;
			case Language.Czech :
				value = "cs";
				break;
			case Language.Danish :
				value = "da";
				break;
			case Language.Dutch :
				value = "nl";
				break;
			case Language.English :
				value = "en";
				break;
			case Language.Finnish :
				value = "fi";
				break;
			case Language.French :
				value = "fr";
				break;
			case Language.German :
				value = "de";
				break;
			case Language.Greek :
				value = "el";
				break;
			case Language.Hebrew :
				value = "he";
				break;
			case Language.Italian :
				value = "it";
				break;
			case Language.Japanese :
				value = "ja";
				break;
			case Language.Norwegian :
				value = "no";
				break;
			case Language.Polish :
				value = "pl";
				break;
			case Language.Portuguese :
				value = "pt";
				break;
			case Language.Russian :
				value = "ru";
				break;
			case Language.Slovak :
				value = "sk";
				break;
			case Language.Spanish :
				value = "es";
				break;
			case Language.Swedish :
				value = "sv";
				break;
            case Language.Chinese:
                value = "zh";
                break;
            case Language.Turkish:
                value = "tr";
                break;
		}
		return value;
	}

	public static CultureInfo GetCulture( Language a )
	{
        return ( System.Globalization.CultureInfo.GetCultureInfo( LocalizationHelper.GetLanguageCode( a ) ) );
	}

	public static bool LocalizeControl( System.Windows.Forms.Control a, Language b )
	{
		string str1 = LocalizationHelper.GetLanguageCode( b );
		return LocalizationHelper.ApplyLocalization(a, str1);
	}

	/// <summary>
	/// Returns false only when this control's type has no resource or no culture element for lang;
	/// the results for child controls are not used.
	/// </summary>
	private static bool ApplyLocalization( System.Windows.Forms.Control control, string lang )
	{
		XmlNode node = LocalizationHelper.GetCultureNode( ( object ) control, lang );
		if ( node == null )
			return false;

		foreach ( XmlNode node2 in node.ChildNodes )
		{
			// Each child of the culture element is read for a name attribute, which is matched
			// against the control's descendants.
			string name = node2.Attributes[ "name" ].Value;
			LocalizationHelper.LocalizedControl ltm = LocalizationHelper.FindLocalizedControl( control, name );
			if ( ltm != null )
			{
				XmlAttribute attr = node2.Attributes[ "text" ];
				if ( attr != null )
					ltm.Text = attr.Value;

				attr = node2.Attributes[ "items" ];
				if ( attr != null )
					ltm.SetItems( attr.Value );
			}
		}

		// The recursion covers only children whose type comes from the same assembly as the
		// parent, and each such child is looked up by its own type name.
		Assembly a2 = control.GetType().Assembly;
		foreach ( System.Windows.Forms.Control ctrl in control.Controls )
		{
			if ( ctrl.GetType().Assembly == a2 )
				LocalizationHelper.ApplyLocalization( ctrl, lang );
		}

		return true;
	}

	private static LocalizedControl FindLocalizedControl(System.Windows.Forms.Control a, string b)
	{
		// Searches all descendants by Name first; failing that, it checks the items of top-level
		// ToolStrips and then one level of their drop-down items.
		System.Windows.Forms.Control[] arrayOfControl = a.Controls.Find(b, true);
		if (arrayOfControl.Length > 0)
			return new LocalizedControl(arrayOfControl[0]);
		foreach (object localObject1 in a.Controls)
		{
			System.Windows.Forms.ToolStrip localToolStrip = localObject1 as System.Windows.Forms.ToolStrip;
			if (localToolStrip == null)
				continue;
			System.Windows.Forms.ToolStripItem localObject2 = localToolStrip.Items[b];
			if (localObject2 != null)
				return new LocalizedControl(localObject2);
			foreach (object localObject3 in localToolStrip.Items)
			{
				System.Windows.Forms.ToolStripDropDownItem localObject4 = localObject3 as System.Windows.Forms.ToolStripDropDownItem;
				if (localObject4 == null)
					continue;
				System.Windows.Forms.ToolStripItem localToolStripItem = localObject4.DropDownItems[b];
				if (localToolStripItem != null)
					return new LocalizedControl(localToolStripItem);
			}
		}
		return null;
	}

	private static XmlNode GetCultureNode(object a, string b)
	{
		return LocalizationHelper.GetCultureNode(a.GetType(), b);
	}

	private static XmlNode GetCultureNode(System.Type a, string b)
	{
		XmlDocument localXmlDocument = LocalizationHelper.LoadResource(a);
		if (localXmlDocument != null)
		{
			// For example, lang "fr" selects <culture id="fr"> directly under the root element.
			string str = string.Format("culture[@id=\"{0}\"]", b);
			XmlNode localXmlNode = localXmlDocument.DocumentElement.SelectSingleNode(str);
			if (localXmlNode != null)
				return localXmlNode;
		}
		return null;
	}

	private static XmlNode GetStringsNode(System.Type t)
	{
		XmlDocument xmlDocument = LocalizationHelper.LoadResource(t);
		if (xmlDocument != null)
		{
			XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode("strings");
			if (xmlNode != null)
				return xmlNode;
		}
		return null;
	}

	private static XmlDocument LoadResource( System.Type type )
	{
		// Matches by suffix, so "Form1.Localize.xml" also matches "MyApp.Form1.Localize.xml"; the
		// first match in manifest order is loaded.
		string str = string.Format( "{0}.Localize.xml", type.Name );
		Assembly localAssembly = type.Assembly;
		foreach ( string str2 in localAssembly.GetManifestResourceNames() )
		{
			if ( !str2.EndsWith( str ) )
				continue;
			using ( System.IO.Stream localStream = localAssembly.GetManifestResourceStream( str2 ) )
			{
				XmlDocument localXmlDocument = new XmlDocument();
				// With a null resolver, external DTDs and entities referenced by the resource are
				// not fetched.
				localXmlDocument.XmlResolver = null;
				localXmlDocument.Load( localStream );
				return localXmlDocument;
			}
		}
		return null;
	}
        
	/// <summary>
	/// Static state set by Initialize and read by GetString, shared by every caller in the process.
	/// </summary>
	private static XmlNode stringsNode = null;
	private static string languageCode = "en";
}
