/*
 * A design-time property editor that shows a drop-down list of class names and stores the picked
 * name as the property value. EditValue builds a ListBox and calls FillList. FillList works
 * through the EnvDTE and VSLangProj assemblies already loaded in the app domain, using reflection,
 * and walks every project in the solution. It adds each non-abstract class that derives from
 * BaseFormClassName. Reflection handles are resolved once by InitializeReflection and cached in
 * fields. The list box, editor service, current project and solution live in fields for the length
 * of one edit, and a click on the list closes the drop-down.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Subclasses supply BaseFormClassName; the virtual properties decide whether a none entry and
	/// the base class itself appear in the list.
	/// </summary>
	public abstract class DropDownFormClassNameEditor : UITypeEditor
	{
		/// <summary>
		/// Set on each EditValue call; OnListClick uses it to close the drop-down.
		/// </summary>
		private IWindowsFormsEditorService editorService;

		/// <summary>
		/// Built fresh on each edit; AddClassIfMatch appends the found class names to it.
		/// </summary>
		private ListBox listBox;

		/// <summary>
		/// Types from the EnvDTE assembly, found by simple type name in InitializeReflection; their
		/// members are then invoked through reflection instead of typed calls.
		/// </summary>
		private Type projectItemType;

		private Type projectItemsType;

		private Type projectType;

		private Type projectsType;

		private Type dteType;

		private Type solutionType;

		private Type fileCodeModelType;

		private Type codeElementType;

		private Type codeElementsType;

		private Type codeNamespaceType;

		private Type codeClassType;

		/// <summary>
		/// Enum values for element kind and access, parsed once and compared with Equals against
		/// the values read from code elements.
		/// </summary>
		private object namespaceKind;

		private object classKind;

		private object publicAccess;

		private string vbProjectKind;

		private string csharpProjectKind;

		/// <summary>
		/// Property getters and enumerators of the EnvDTE types, fetched by accessor name and
		/// invoked on the objects the designer returns.
		/// </summary>
		private MethodInfo getContainingProject;

		private MethodInfo getProjectKind;

		private MethodInfo getDte;

		private MethodInfo getSolution;

		private MethodInfo getProjects;

		private MethodInfo getProjectsEnumerator;

		private MethodInfo getProjectItems;

		private MethodInfo getProjectItemsEnumerator;

		private MethodInfo getItemName;

		private MethodInfo getFileCodeModel;

		private MethodInfo getSubItems;

		private MethodInfo getCodeElements;

		private MethodInfo getCodeElementsEnumerator;

		private MethodInfo getElementKind;

		private MethodInfo getNamespaceMembers;

		private MethodInfo isDerivedFrom;

		private MethodInfo getIsAbstract;

		private MethodInfo getAccess;

		private MethodInfo getFullName;

		private MethodInfo projectItemsTemplatePath;

		private MethodInfo addFromTemplate;

		/// <summary>
		/// Set only when InitializeReflection reaches its end, so an early return there leaves it
		/// false and the lookup is tried again on the next FillList.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// Project that owns the designed item; AddClassIfMatch accepts non-public classes only
		/// from this project.
		/// </summary>
		private object currentProject;

		private object solution;

		/// <summary>
		/// Looked up again on every FillList call.
		/// </summary>
		private IDesignerHost designerHost;

		/// <summary>
		/// Name passed to IsDerivedFrom to select classes; it can also appear as a fixed list
		/// entry.
		/// </summary>
		protected abstract string BaseFormClassName { get; }

		protected virtual string NoneString => "(none)";

		protected virtual bool IncludeNoneInList => true;

		protected virtual bool IncludeBaseFormClassInList => false;

		/// <summary>
		/// A missing context or instance, or a multi-selection (Instance is an object array), falls
		/// back to the base style, so no drop-down is offered.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context == null || context.Instance == null || context.Instance is object[])
			{
				return base.GetEditStyle(context);
			}

			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Returns value unchanged when there is no context, provider, single instance or editor
		/// service.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || provider == null)
			{
				return value;
			}

			object instance = context.Instance;
			if (instance == null || instance is object[])
			{
				return value;
			}

			editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (editorService == null)
			{
				return value;
			}

			// A new list on each call; the none entry, if shown, goes first, so index 0 means
			// none.
			listBox = new ListBox();
			listBox.Click += OnListClick;
			listBox.BorderStyle = BorderStyle.None;
			if (IncludeNoneInList)
			{
				listBox.Items.Add(NoneString);
			}

			FillList(instance, provider);
			// The base class goes right after the none entry when the search did not already add
			// it: index 1 when none is shown, else index 0.
			if (IncludeBaseFormClassInList && !listBox.Items.Contains(BaseFormClassName))
			{
				listBox.Items.Insert(IncludeNoneInList ? 1 : 0, BaseFormClassName);
			}

			// Preselects the current value when the list holds an equal item, since IndexOf
			// matches by Equals.
			int num = ((value != null) ? listBox.Items.IndexOf(value) : (-1));
			if (num != -1)
			{
				listBox.SelectedIndex = num;
			}

			// Blocks until the drop-down closes, either through OnListClick or by the user
			// dismissing it.
			editorService.DropDownControl(listBox);
			num = listBox.SelectedIndex;
			// Index 0 is read as "none" and stored as an empty string when the list has the none
			// entry; no selection leaves the value unchanged.
			if (num == 0 && IncludeNoneInList)
			{
				value = "";
			}
			else if (num != -1)
			{
				value = listBox.SelectedItem;
			}

			return value;
		}

		/// <summary>
		/// Looks for the EnvDTE and VSLangProj assemblies among those already loaded, comparing
		/// names without regard to case. If either is absent it returns with initialized still
		/// false.
		/// </summary>
		private void InitializeReflection()
		{
			Assembly[] assemblies = Thread.GetDomain().GetAssemblies();
			Assembly assembly = null;
			Assembly assembly2 = null;
			for (int i = 0; i < assemblies.Length; i++)
			{
				string name = assemblies[i].GetName().Name;
				if (string.Compare(name, "EnvDTE", ignoreCase: true, CultureInfo.InvariantCulture) == 0)
				{
					assembly = assemblies[i];
				}
				else if (string.Compare(name, "VSLangProj", ignoreCase: true, CultureInfo.InvariantCulture) == 0)
				{
					assembly2 = assemblies[i];
				}
			}

			if ((object)assembly == null || (object)assembly2 == null)
			{
				return;
			}

			Type type = null;
			Type type2 = null;
			// Types are matched by simple Name only, so when several share a name the last one in
			// GetTypes order wins.
			Type[] types = assembly.GetTypes();
			for (int i = 0; i < types.Length; i++)
			{
				switch (types[i].Name)
				{
					case "ProjectItem":
						projectItemType = types[i];
						break;
					case "ProjectItems":
						projectItemsType = types[i];
						break;
					case "Project":
						projectType = types[i];
						break;
					case "Projects":
						projectsType = types[i];
						break;
					case "_DTE":
						dteType = types[i];
						break;
					case "_Solution":
						solutionType = types[i];
						break;
					case "FileCodeModel":
						fileCodeModelType = types[i];
						break;
					case "CodeElement":
						codeElementType = types[i];
						break;
					case "CodeElements":
						codeElementsType = types[i];
						break;
					case "vsCMElement":
						type = types[i];
						break;
					case "CodeNamespace":
						codeNamespaceType = types[i];
						break;
					case "CodeClass":
						codeClassType = types[i];
						break;
					case "vsCMAccess":
						type2 = types[i];
						break;
				}
			}

			// If _DTE is missing or declares no members, EnvDTE.DTE is used instead; its
			// get_Solution is what FillList needs.
			if ((object)dteType == null || dteType.GetTypeInfo().DeclaredMembers.Count() == 0)
			{
				dteType = assembly.GetType("EnvDTE.DTE", throwOnError: false, ignoreCase: false);
			}

			// These parses need both enum types from the loop above; with a null type Enum.Parse
			// throws and initialized stays false.
			namespaceKind = Enum.Parse(type, "vsCMElementNamespace", ignoreCase: false);
			classKind = Enum.Parse(type, "vsCMElementClass", ignoreCase: false);
			publicAccess = Enum.Parse(type2, "vsCMAccessPublic", ignoreCase: false);
			Type type3 = null;
			types = assembly2.GetTypes();
			for (int i = 0; i < types.Length; i++)
			{
				if (types[i].Name == "PrjKind")
				{
					type3 = types[i];
					break;
				}
			}

			vbProjectKind = (string)type3.GetField("prjKindVBProject").GetValue(null);
			csharpProjectKind = (string)type3.GetField("prjKindCSharpProject").GetValue(null);
			// Getters are looked up by their accessor names (get_X) so they can be invoked like
			// ordinary methods.
			getContainingProject = projectItemType.GetMethod("get_ContainingProject");
			getProjectKind = projectType.GetMethod("get_Kind");
			getDte = projectType.GetMethod("get_DTE");
			getSolution = dteType.GetMethod("get_Solution");
			getProjects = solutionType.GetMethod("get_Projects");
			getProjectsEnumerator = projectsType.GetMethod("GetEnumerator");
			getProjectItems = projectType.GetMethod("get_ProjectItems");
			getProjectItemsEnumerator = projectItemsType.GetMethod("GetEnumerator");
			getItemName = projectItemType.GetMethod("get_Name");
			getFileCodeModel = projectItemType.GetMethod("get_FileCodeModel");
			getSubItems = projectItemType.GetMethod("get_ProjectItems");
			getCodeElements = fileCodeModelType.GetMethod("get_CodeElements");
			getCodeElementsEnumerator = codeElementsType.GetMethod("GetEnumerator");
			getElementKind = codeElementType.GetMethod("get_Kind");
			getNamespaceMembers = codeNamespaceType.GetMethod("get_Members");
			isDerivedFrom = codeClassType.GetMethod("get_IsDerivedFrom");
			getIsAbstract = codeClassType.GetMethod("get_IsAbstract");
			getAccess = codeClassType.GetMethod("get_Access");
			getFullName = codeClassType.GetMethod("get_FullName");
			projectItemsTemplatePath = solutionType.GetMethod("ProjectItemsTemplatePath");
			addFromTemplate = projectItemsType.GetMethod("AddFromTemplate");
			// Set last, so only a run that got this far counts as done.
			initialized = true;
		}

		/// <summary>
		/// Takes the designer host from the component's site when it has one, else from the
		/// provider. Without a host, or without resolved reflection, the list keeps only its fixed
		/// entries.
		/// </summary>
		private void FillList(object A_0, IServiceProvider A_1)
		{
			designerHost = null;
			if (A_0 is Component && ((Component)A_0).Site != null)
			{
				designerHost = ((Component)A_0).Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
			}
			else if (A_1 != null)
			{
				designerHost = A_1.GetService(typeof(IDesignerHost)) as IDesignerHost;
			}

			if (designerHost != null)
			{
				if (!initialized)
				{
					InitializeReflection();
				}

				if (!initialized)
				{
					return;
				}

				// The host serves the ProjectItem of the file being designed; without one there is
				// no project to start from.
				object data = designerHost.GetService(projectItemType);
				if (data == null)
				{
					return;
				}

				// Walks from the item to its containing project, then to the DTE, then to the
				// solution, and enumerates every project in the solution.
				currentProject = getContainingProject.Invoke(data, null);
				solution = getSolution.Invoke(getDte.Invoke(currentProject, null), null);
				object instance = getProjects.Invoke(solution, null);
				System.Collections.IEnumerator enumerator = (System.Collections.IEnumerator)getProjectsEnumerator.Invoke(instance, null);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					// A project whose items throw any exception while being enumerated is skipped,
					// and the loop goes on to the next project.
					try
					{
						System.Collections.IEnumerator enumerator2 = (System.Collections.IEnumerator)getProjectItemsEnumerator.Invoke(getProjectItems.Invoke(current, null), null);
						while (enumerator2.MoveNext())
						{
							AddClassesFromItem(current, enumerator2.Current);
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// An item with a code model is scanned for classes at top level and one namespace level
		/// deep. Namespaces inside namespaces and classes inside classes are not visited. A_0, the
		/// owning project, is carried down for the access check.
		/// </summary>
		private void AddClassesFromItem(object A_0, object data)
		{
			object instance = getFileCodeModel.Invoke(data, null);
			if (instance != null)
			{
				System.Collections.IEnumerator enumerator = (System.Collections.IEnumerator)getCodeElementsEnumerator.Invoke(getCodeElements.Invoke(instance, null), null);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					object obj = getElementKind.Invoke(current, null);
					if (namespaceKind.Equals(obj))
					{
						System.Collections.IEnumerator enumerator2 = (System.Collections.IEnumerator)getCodeElementsEnumerator.Invoke(getNamespaceMembers.Invoke(current, null), null);
						while (enumerator2.MoveNext())
						{
							if (classKind.Equals(getElementKind.Invoke(enumerator2.Current, null)))
							{
								AddClassIfMatch(enumerator2.Current, A_0);
							}
						}
					}
					else if (classKind.Equals(obj))
					{
						AddClassIfMatch(current, A_0);
					}
				}

				return;
			}

			// An item without a code model is treated as a container, and its sub-items are
			// scanned recursively with the same project.
			object obj2 = getSubItems.Invoke(data, null);
			if (obj2 != null)
			{
				System.Collections.IEnumerator enumerator3 = (System.Collections.IEnumerator)getProjectItemsEnumerator.Invoke(obj2, null);
				while (enumerator3.MoveNext())
				{
					AddClassesFromItem(A_0, enumerator3.Current);
				}
			}
		}

		/// <summary>
		/// Adds the class's full name when it derives from BaseFormClassName and is not abstract.
		/// Classes from other projects must also be public; the project test is reference equality
		/// with currentProject.
		/// </summary>
		private void AddClassIfMatch(object A_0, object A_1)
		{
			if ((bool)isDerivedFrom.Invoke(A_0, new object[1] { BaseFormClassName }) && !(bool)getIsAbstract.Invoke(A_0, null) && (A_1 == currentProject || publicAccess.Equals(getAccess.Invoke(A_0, null))))
			{
				listBox.Items.Add(getFullName.Invoke(A_0, null));
			}
		}

		/// <summary>
		/// Any click closes the drop-down, so one click both selects and commits the item.
		/// </summary>
		private void OnListClick(object A_0, EventArgs A_1)
		{
			if (editorService != null)
			{
				editorService.CloseDropDown();
			}
		}
	}
}
