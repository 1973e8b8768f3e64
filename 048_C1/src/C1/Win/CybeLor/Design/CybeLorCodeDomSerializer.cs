using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Reflection;
using System.CodeDom;

namespace C1.Win.CybeLor.Design
{
	/// <summary>
	/// Serializer for the list control: it flushes images, raises the control's serializing flag,
	/// and moves the PropBag assignment to the end of the generated statements.
	/// </summary>
	internal class CybeLorCodeDomSerializer :
		CodeDomSerializer
	{
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			// use the base serializer...
			CodeDomSerializer baseSerializer = GetBaseSerializer(manager);
			return baseSerializer.Deserialize(manager, codeObject);
		}

		/// <summary>
		/// Asks for the serializer registered for Component, so the stock control code generation
		/// does the real work and this class only reorders its output.
		/// </summary>
		private CodeDomSerializer GetBaseSerializer(IDesignerSerializationManager manager)
		{
			// we need to get the base serializer who understands how to serialize controls	
			return (CodeDomSerializer)manager.GetSerializer(typeof(Component), typeof(CodeDomSerializer));
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			if (value != null)
			{
				// Make sure that images are saved and their names
				// populated into the collections before serializer
				// decides whether code generation is needed:
				//
				Type type = value.GetType().BaseType.BaseType;
				MethodInfo saveImages = type.GetMethod("saveImages", flags);
				// invoke saveImages method
				saveImages.Invoke(value, null);
			}

			// set this to null
			object code = null;

			// use the base serializer
			code = GetBaseSerializer(manager).Serialize(manager, value); 
			// A null result means the base serializer produced no code, so there is nothing to
			// reorder and the flag is never raised.
			if (code == null) return code;

			if (value != null)
			{
				// set the serialization flag to true.
				Type type = value.GetType().BaseType.BaseType;
				FieldInfo info = type.GetField("m_serializing", flags);
				// The flag is raised only after base serialization, around the reordering; it is
				// lowered again below, but an exception in between would leave it set.
				info.SetValue(value, true);
				if (code is CodeStatementCollection)
				{
					// find the "PropBag" property and remove it -
					// it must be the last property being serialized.

					CodeStatementCollection col = (CodeStatementCollection)code;
					CodeAssignStatement assign = null;
					foreach (object o in col)
					{
						CodeAssignStatement stmt = o as CodeAssignStatement;
						if (stmt != null)
						{
							CodePropertyReferenceExpression pr = stmt.Left as CodePropertyReferenceExpression;
							// Only the first PropBag assignment is moved; the break also avoids
							// changing the collection while it is still being enumerated.
							if (pr != null && pr.PropertyName == "PropBag")
							{
								// remove this property and add it to the end of statement collection:
								assign = stmt;
								col.Remove(stmt);
								break;
							}
						}
					}
					// Appending puts PropBag after every other property assignment, so when the
					// designer code runs, the blob is applied last and is not overwritten by later
					// property setters.
					if (assign != null)
						col.Add(assign);
				}
				info.SetValue(value, false);
			}

			return code;
		}
	}

	/// <summary>
	/// Same reordering as the list serializer, but the image and flag work is done on the combo's
	/// private _dropDownList, which holds the PropBag data.
	/// </summary>
	internal class C1ComboCodeDomSerializer :
		CodeDomSerializer
	{
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			return GetBaseSerializer(manager).Deserialize(manager, codeObject);
		}

		private CodeDomSerializer GetBaseSerializer(IDesignerSerializationManager manager)
		{
			// we need to get the base serializer who understands how to serialize controls	
			return (CodeDomSerializer)manager.GetSerializer(typeof(Component), typeof(CodeDomSerializer));
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			object code = null;
			BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

			if (value != null)
			{
				// the drop-down list owned by the combo holds the PropBag properties:
				object owner = value.GetType().GetField("_dropDownList", flags).GetValue(value);
				if (owner != null)
				{
					// Make sure that images are saved and their names
					// populated into the collections before serializer
					// decides whether code generation is needed:
					//
					Type type = owner.GetType().BaseType;
					MethodInfo saveImages = type.GetMethod("saveImages", flags);
					saveImages.Invoke(owner, null);

					// set the serialization flag to true.
					FieldInfo info = owner.GetType().BaseType.GetField("m_serializing", flags);
					// Unlike the list serializer, the flag is raised before base serialization,
					// and this method never resets it to false.
					info.SetValue(owner, true);
					code = GetBaseSerializer(manager).Serialize(manager, value);
					if (code is CodeStatementCollection)
					{
						// find the "PropBag" property and remove it -
						// it must be the last property being serialized.

						CodeStatementCollection col = (CodeStatementCollection)code;
						CodeAssignStatement assign = null;
						foreach (object o in col)
						{
							CodeAssignStatement stmt = o as CodeAssignStatement;
							if (stmt != null)
							{
								CodePropertyReferenceExpression pr = stmt.Left as CodePropertyReferenceExpression;
								if (pr != null && pr.PropertyName == "PropBag")
								{
									// remove this property and add it to the end of statement collection:
									assign = stmt;
									col.Remove(stmt);
									break;
								}
							}
						}
						if (assign != null)
							col.Add(assign);
					}
				}
			}
			return code;
		}
	}

	/// <exclude/>
	public class PropBagAttribute : Attribute
	{
		/// <exclude/>
		public PropBagAttribute()
		{ }
	}

	/// <exclude/>
	public class LayoutAttribute : Attribute
	{
		/// <exclude/>
		public LayoutAttribute()
		{ }
	}
}
