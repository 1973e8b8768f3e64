/*
 * Finds and loads the print-document and preview assemblies by name at run time and resolves their
 * types through reflection into static fields. Load must succeed, as reported by IsAvailable,
 * before the other members can do anything. Preview, print and assign each take a C1PrintDocument,
 * save it to a memory stream, load that stream into an instance of the loaded document type and
 * generate it. They then hand the result to a preview form, a print manager or a preview pane.
 * Export providers are read once, filtered, sorted and cached statically, and file-dialog filters
 * are built from them. Progress text goes to the PrintInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.IO;
using System.Security.Permissions;
using System.Security;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.TalreNex;
using System.Security.Policy;
using C1.Win;
using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;

internal class ExportEngine
{
    /// <summary>
    /// Receives progress messages and supplies the grid and the preview form class name used by
    /// ShowPreview.
    /// </summary>
    private PrintInfo printInfo;
    /// <summary>
    /// Initializes a new instance of the <see cref="ExportEngine"/> class.
    /// </summary>
    public ExportEngine(PrintInfo pi)
    {
        this.printInfo = pi;
    }

    /// <summary>
    /// Gets a value indicating whether the C1PrintDocument Assembly load was successful.
    /// </summary>
    public static bool IsAvailable
    {
        // Load sets or clears the two assemblies together, so both are present only after a fully
        // successful load.
        get { return (PrintDocumentAssembly != null && PreviewAssembly != null); }
    }

    /// <summary>
    /// Takes the last version-like suffix from the executing assembly's name and appends it to the
    /// requested name. For an executing assembly named "Grid.4", the regex finds ".4", so
    /// "C1.PrintDocument" becomes "C1.PrintDocument.4". A name with no such suffix is left
    /// unchanged.
    /// </summary>
    private static Assembly GetAssembly(string assemblyNameWithouVersion)
    {
        string s = Assembly.GetExecutingAssembly().GetName().Name;
        Regex r = new Regex(@"\.[0-9][0-9\.]*");
        string buildVersion = r.Matches(s).Cast<Match>().LastOrDefault()?.Value ?? string.Empty;
        assemblyNameWithouVersion = assemblyNameWithouVersion + buildVersion;
        try
        {
            return Assembly.Load(assemblyNameWithouVersion);
        }
        catch
        {
            try
            {
                // If the plain load throws, a partial-name load is tried next. Any second failure
                // yields null, which callers treat as "not found".
                return Assembly.LoadWithPartialName(assemblyNameWithouVersion);
            }
            catch
            {
                return null;
            }
        }
    }

    //---------------------------------------------------------------
	public static bool Load()
	{
		// Once a load has succeeded, later calls return at once and reuse the cached assemblies
		// and types.
		if (IsAvailable)
			return true;

		string printDocumentAssemblyName = "C1.PrintDocument";
        string pvAsmName = "C1.Win.RibbonPreview";
        string pvTypeName = "C1.Win.RibbonPreview.MellaRaPreview";
        PrintDocumentAssembly = GetAssembly(printDocumentAssemblyName);
		bool isFallback = false;
		// If the print-document assembly is not found, a second assembly and preview name pair is
		// tried, and isFallback records which pair is in use.
		if (PrintDocumentAssembly == null)
        {
			isFallback = true;
            string reportAssemblyName = "C1.C1Report";
            pvAsmName = "C1.Win.MellaRaPreview";
			PrintDocumentAssembly = GetAssembly(reportAssemblyName);
			pvTypeName = "C1.Win.MellaRaPreview.MellaRaPreview";
        }
        if (PrintDocumentAssembly != null)
		{
            PreviewAssembly = GetAssembly(pvAsmName);
            if (PreviewAssembly == null)
            {
                // The second preview candidate depends on which print-document assembly was found,
                // and both candidates share one preview control type name.
                pvAsmName = isFallback ? "C1.Win.C1Report" : "C1.Win.PrintPreview";
                pvTypeName = "C1.Win.C1Preview.C1PrintPreviewControl";
                PreviewAssembly = GetAssembly(pvAsmName);
            }
            if (PreviewAssembly != null)
			{
                //validate version of preview assembly
                AssemblyName previewAssemblyName = PreviewAssembly.GetName();
                // The preview assembly is rejected if its major version is below 2, if both its
                // minor version is below 6 and its build is below 20143, or if its version is not
                // exactly equal to that of the print-document assembly.
                if (previewAssemblyName.Version.Major < 2 || (previewAssemblyName.Version.Minor < 6 && previewAssemblyName.Version.Build < 20143)
                    || previewAssemblyName.Version.CompareTo(PrintDocumentAssembly.GetName().Version) != 0)
                {
                    PreviewAssembly = null;
                }
			}
			if (PreviewAssembly == null)
			{
				// Without a usable preview assembly, the print-document assembly is dropped as
				// well, so IsAvailable stays false.
				PrintDocumentAssembly = null;
			}
		}
		if (PrintDocumentAssembly != null && PreviewAssembly != null)
		{
			try
			{
                // If any type lookup here returns null, the following member access throws, and
                // the catch block clears every cached assembly and type.
                PreviewPaneType = PreviewAssembly.GetType(pvTypeName);
				// This type is needed later to set ZoomFactor on the control's inner pane.
				PreviewPanePreviewPaneType = PreviewPaneType.GetProperty("PreviewPane").PropertyType;
				C1PrintDocumentType = PrintDocumentAssembly.GetType("C1.C1Preview.C1PrintDocument");
				C1PrintManagerType = PrintDocumentAssembly.GetType("C1.C1Preview.C1PrintManager");
				ExportProviderType = PrintDocumentAssembly.GetType("C1.C1Preview.Export.ExportProvider");
				ExportProvidersType = PrintDocumentAssembly.GetType("C1.C1Preview.Export.ExportProviders");
			}
			catch
			{
				PrintDocumentAssembly = null;
				PreviewAssembly = null;
				PreviewPaneType = null;
				PreviewPanePreviewPaneType = null;
				C1PrintDocumentType = null;
				C1PrintManagerType = null;
				ExportProviderType = null;
				ExportProvidersType = null;
			}
		}

		if (!IsAvailable)
		{
			// The error box appears on every failed call, because nothing records an earlier
			// failure.
			MessageBox.Show(Strings.CouldNotInitializeC1Preview, "CybeLor", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		return true;
	}
	
	//---------------------------------------------------------------
	private static object GetC1PrintDocument()
	{
		return Activator.CreateInstance(C1PrintDocumentType);
	}
	/// <summary>
	/// Returns null if the document cannot be created, if Load or Generate cannot be found, or if
	/// loading throws. Load errors are shown in a message box, using the inner exception's message
	/// when there is one.
	/// </summary>
	private object LoadDocumentIntoPrintDocument(Stream stream)
	{
		object prtdoc = GetC1PrintDocument();
		if (prtdoc == null)
			return null;

		printInfo.SetProgressText(Strings.RenderingDocument);
		//load the print document
		MethodInfo mi = C1PrintDocumentType.GetMethod("Load", new Type[] { typeof(Stream) });
		if (mi == null)
			return null;
		try
		{
			mi.Invoke(prtdoc, new object[] { stream });
		}
		catch (TargetInvocationException x)
		{
			MessageBox.Show(x.InnerException != null ? x.InnerException.Message : x.Message, "CybeLor", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return null;
		}

		mi = C1PrintDocumentType.GetMethod("Generate", new Type[0]);
		if (mi == null)
			return null;
		// The handler is found by its method name, so renaming _longOpGenerating breaks this
		// lookup. Its parameters are typed object so that a delegate can be made for the event's
		// handler type, which is known only at run time.
		MethodInfo logGen = typeof(ExportEngine).GetMethod("_longOpGenerating", BindingFlags.Instance | BindingFlags.NonPublic);
		EventInfo ev = C1PrintDocumentType.GetEvent("LongOperation");
		Delegate del = Delegate.CreateDelegate(ev.EventHandlerType, this, logGen);
		ev.AddEventHandler(prtdoc, del);
		mi.Invoke(prtdoc, null);
		// The handler is attached only while Generate runs.
		ev.RemoveEventHandler(prtdoc, del);

		return prtdoc;
	}
	private void _longOpGenerating(object sender, object e)
	{
		// The unboxing cast requires Complete to be a double.
		double percent = (double)e.GetType().GetProperty("Complete").GetValue(e, null);
		printInfo.SetProgressText(string.Format(Strings.RenderingDocumentComplete, percent));
	}

	private object CreatePreviewControl()
	{
		object pc = null;
		try
		{
			// The constructor taking one string argument is tried first, and the parameterless
			// constructor is used if that call throws.
			pc = Activator.CreateInstance(PreviewPaneType, new object[] { "RAFbARwBAwHfACkAWwD4ADUB" });
		}
		catch
		{
			pc = Activator.CreateInstance(PreviewPaneType);
		}
		return pc;
	}

	/// <summary>
	/// Saves the document into a memory stream and rewinds it to position 0, so that the later Load
	/// reads it from the start.
	/// </summary>
	private Stream StreamifyDocument(C1PrintDocument doc)
	{
		MemoryStream ms = new MemoryStream();
		// The progress handler is attached only while the document is being saved.
		doc.LongOperation += new LongOperationEventHandler(this._longOpPreparing);
        printInfo.SetProgressText(Strings.PreparingDocument);
		doc.SaveToStream(ms);
		doc.LongOperation -= new LongOperationEventHandler(this._longOpPreparing);
		ms.Position = 0;
		return ms;
	}
	private void _longOpPreparing(object sender, LongOperationEventArgs e)
	{
		printInfo.SetProgressText(string.Format(Strings.PreparingDocumentComplete, e.Complete));
	}

	public void ShowPreview(C1PrintDocument doc)
	{
		// Returns without any message when loading has not succeeded or the preview type is
		// missing.
		if (!IsAvailable || PreviewPaneType == null)
			return;
		Stream ms = StreamifyDocument(doc);

		object prtdoc = LoadDocumentIntoPrintDocument(ms);
		if (prtdoc == null)
			return;

		object pc = CreatePreviewControl();
		if (pc == null)
			return;
		// The form is disposed when the modal dialog closes, at the end of the using block.
		using (PrintForm form = PrintForm.CreatePreviewForm(printInfo.PreviewFormClassName, printInfo.grid))
		{
			PreviewPaneType.GetProperty("Dock").SetValue(pc, DockStyle.Fill, null);
			PreviewPaneType.GetProperty("Parent").SetValue(pc, form, null);
			PreviewPaneType.GetProperty("Document").SetValue(pc, prtdoc, null);
			object prvpane = PreviewPaneType.GetProperty("PreviewPane").GetValue(pc, null);
			// The grid's zoom setting is given in percent and is divided by 100, so 75 becomes
			// 0.75.
			PreviewPanePreviewPaneType.GetProperty("ZoomFactor").SetValue(prvpane, printInfo.grid.PreviewInfo.ZoomFactor / 100, null);

			if(!printInfo.grid.PreviewInfo.ToolBars)
			{
				// If the ToolBars property is missing, the toolbars are left as they are.
				PropertyInfo pi = PreviewPaneType.GetProperty("ToolBars"); // may be not supported by older assemblies
				object toolbars = pi != null ? pi.GetValue(pc, null) : null;
				if (toolbars != null)
				{
					Type toolbarsType = toolbars.GetType();
					// Each of these five toolbars is found by property name and hidden when it is
					// present.
					string[] barTypes = new string[] { "File", "Navigation", "Page", "Text", "Zoom" };
					foreach (string barType in barTypes)
					{
						object bar = toolbarsType.GetProperty(barType).GetValue(toolbars, null);
						if (bar != null)
							bar.GetType().GetProperty("Visible").SetValue(bar, false, null);
					}
				}
			}
			// The progress text is cleared before the modal dialog blocks the thread.
			printInfo.SetProgressText("");
			form.ShowDialog();
		}
	}

	public void Print(C1PrintDocument doc)
	{
		if (!IsAvailable || C1PrintManagerType == null)
			return;

		Stream ms = StreamifyDocument(doc);
		object prtdoc = LoadDocumentIntoPrintDocument(ms);
		if (prtdoc != null)
		{
			object iprintman = Activator.CreateInstance(C1PrintManagerType);
			if (iprintman != null)
			{
				C1PrintManagerType.GetProperty("Document").SetValue(iprintman, prtdoc, null);
				// Print is called with a null PrinterSettings argument.
				MethodInfo mi = C1PrintManagerType.GetMethod("Print", new Type[] { typeof(PrinterSettings) });
				if (mi != null)
					mi.Invoke(iprintman, new object[] { null });
			}
		}
		printInfo.SetProgressText("");
	}

	/// <summary>
	/// A null document clears the pane's Document. Otherwise the pane gets the document that was
	/// loaded and generated, or null if loading failed.
	/// </summary>
	internal void AssignDocument(object prvpane, C1.TalreNex.C1PrintDocument doc)
	{
		if (doc != null)
		{
			Stream s = StreamifyDocument(doc);
			prvpane.GetType().GetProperty("Document").SetValue(prvpane,
				LoadDocumentIntoPrintDocument(s), null);
			printInfo.SetProgressText("");
		}
		else
			prvpane.GetType().GetProperty("Document").SetValue(prvpane, null, null);
	}
	
	/// <summary>
	/// Does nothing unless the exporter already has a document. ShowOptions is set to false before
	/// Export(string) is called. The progress text is cleared in either case.
	/// </summary>
	public void Export(object exporter, string filename)
	{
		Type t = exporter.GetType();
		if (t.GetProperty("Document").GetValue(exporter, null) != null)
		{
			t.GetProperty("ShowOptions").SetValue(exporter, false, null);
			MethodInfo mi = t.GetMethod("Export", new Type[] { typeof(string) });
			if (mi != null)
				mi.Invoke(exporter, new object[] { filename });
		}
		printInfo.SetProgressText("");
	}

	private static Assembly PrintDocumentAssembly = null;
	private static Assembly PreviewAssembly = null;
	private static Type PreviewPaneType = null;
	private static Type PreviewPanePreviewPaneType = null;
	private static Type C1PrintDocumentType = null;
	private static Type C1PrintManagerType = null;
	private static Type ExportProviderType = null;
	private static Type ExportProvidersType = null;
	/// <summary>
	/// Stays null until GetExportProviders succeeds, and a failed attempt resets it to null so the
	/// next call tries again.
	/// </summary>
	static List<object> RegisteredProviders = null;
	
	/// <summary>
	/// Gets a filter string for available export formats.
	/// </summary>
	/// <returns></returns>
	public static string GetExportFilter()
	{
		if (!IsAvailable || ExportProvidersType == null)
			return string.Empty;

		// The filter is built only once and cached in _fileFilter. A provider with format name
		// "PDF" and extension "pdf" adds "PDF (*.pdf)|*.pdf", and the entries are joined with "|".
		if (_fileFilter == string.Empty)
		{
			if (RegisteredProviders == null)
				GetExportProviders();
			for (int i = 0; i < RegisteredProviders.Count; i++)
			{
				_fileFilter += ExportProviderType.GetProperty("FormatName").GetValue(RegisteredProviders[i], null)?.ToString() +
					" (*." + ExportProviderType.GetProperty("DefaultExtension").GetValue(RegisteredProviders[i], null)?.ToString() + ")|*." +
					ExportProviderType.GetProperty("DefaultExtension").GetValue(RegisteredProviders[i], null)?.ToString();
				if (i < RegisteredProviders.Count - 1)
					_fileFilter += "|";
			}
		}
		return _fileFilter;
	}

	/// <summary>
	/// Returns filter string for not null elements from exportProvoders.
	/// </summary>
	/// <param name="exportProviders">List of selected providers form exportProvoders.</param>
	/// <returns></returns>
	public static string GetExportFilterFor(List<object> exportProviders)
	{
		string fileFilter = string.Empty;
		if (!IsAvailable || ExportProvidersType == null)
			return fileFilter;

		// Uses the same entry format as GetExportFilter, but the result is neither cached nor
		// limited to the registered providers.
		for (int i = 0; i < exportProviders.Count; i++)
		{
			fileFilter += ExportProviderType.GetProperty("FormatName").GetValue(exportProviders[i], null)?.ToString() +
				" (*." + ExportProviderType.GetProperty("DefaultExtension").GetValue(exportProviders[i], null)?.ToString() + ")|*." +
				ExportProviderType.GetProperty("DefaultExtension").GetValue(exportProviders[i], null)?.ToString();
			if (i < exportProviders.Count - 1)
				fileFilter += "|";
		}
		return fileFilter;
	}

	/// <summary>
	/// Gets the registered providers list.
	/// </summary>
	/// <returns></returns>
	public static List<object> GetExportProviders()
	{
		// Keeps only the providers whose CanExportObject returns true for a new, empty print
		// document instance, then sorts them in ascending order by PreferredOrdinal. If any
		// reflective step throws, the cache is left null.
		if (RegisteredProviders == null)
		{
			try
			{
				PropertyInfo geaepi = ExportProvidersType.GetProperty("RegisteredProviders");
				if (geaepi != null)
				{
					// RegisteredProviders is read as a static property, so no target object is
					// passed.
					object providers = geaepi.GetValue(null, null);
					if (providers != null)
					{
						MethodInfo cancebi = ExportProviderType.GetMethod("CanExportObject", new Type[] { typeof(object) });
						object prtdoc = GetC1PrintDocument();
						int countp = (int)ExportProvidersType.GetProperty("Count").GetValue(providers, null);
						RegisteredProviders = new List<object>();
						for (int i = 0; i < countp; ++i)
						{
							object provider = ExportProvidersType.GetProperty("Item", new Type[] { typeof(int) }).
								GetValue(providers, new object[] { i });
							if ((bool)cancebi.Invoke(provider, new object[] { prtdoc }))
							{
								RegisteredProviders.Add(provider);
							}
						}
						RegisteredProviders.Sort((a, b) =>
						{
							int ao = (int)ExportProviderType.GetProperty("PreferredOrdinal").GetValue(a, null);
							int bo = (int)ExportProviderType.GetProperty("PreferredOrdinal").GetValue(b, null);
							return Comparer<int>.Default.Compare(ao, bo);
						});
					}
				}
			}
			catch
			{
				RegisteredProviders = null;
			}
		}
		return RegisteredProviders;
	}
	/// <summary>
	/// Gets the subset of the registered providers that export to the given extension.
	/// </summary>
	/// <param name="extension">Export file extension.</param>
	/// <returns></returns>
	public static List<object> GetExportProvidersByExtension(string extension)
	{
		if (RegisteredProviders == null)
			GetExportProviders();

		try
		{
			List<object> lstProviders = new List<object>();
			for (int i = 0; i < RegisteredProviders.Count; i++)
			{
				string defaultExtension = (string)ExportProviderType.GetProperty("DefaultExtension").GetValue(RegisteredProviders[i], null);
				// Matching ignores case through ToLower, and a null extension returns every
				// registered provider. Any exception makes the method return null instead of a
				// list.
				if (extension == null || defaultExtension.ToLower() == extension.ToLower())
					lstProviders.Add(RegisteredProviders[i]);
			}

			return lstProviders;
		}
		catch
		{
			return null;
		}
	}
	// strings
	static string _fileFilter = string.Empty;
}
