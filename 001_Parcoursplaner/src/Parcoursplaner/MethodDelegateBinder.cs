/*
 * Makes a delegate for a method named by a metadata token and stores it in the static non-public
 * fields of a type named by another token. Static methods are bound directly to each field's type.
 * Instance methods get a dynamic method instead, which takes the instance as an extra first
 * argument and forwards every argument. The module handle is captured once in the static
 * constructor, and all tokens must come from that module. Token failures reach the caller, while
 * per-field failures are swallowed.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Parcoursplaner
{
    internal sealed class MethodDelegateBinder
    {
        /// <summary>
        /// All three tokens given to Bind are resolved against this single module handle.
        /// </summary>
        private static readonly ModuleHandle module;
        static MethodDelegateBinder()
        { if (typeof(MulticastDelegate) == null) { } else { module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; }; }
        public static void Bind(int typeToken, int methodToken, int declaringTypeToken)
        {
            Type proxyType;
            MethodInfo method;
            object resolved;
            Delegate target;
            ParameterInfo[] parameters;
            int count;
            Type[] types;
            int index;
            DynamicMethod dynamicMethod;
            ILGenerator il;
            byte argIndex;
            try
            {
                proxyType = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
                // This value means resolve the method alone. Any other value is resolved as a type
                // and passed as context, which generic declaring types require.
                if (declaringTypeToken == 16777215)
                {
                    resolved = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken));
                }
                else
                {
                    resolved = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken), module.ResolveTypeHandle(declaringTypeToken));
                }
                method = (MethodInfo)resolved;
            }
            catch (Exception)
            { throw; }
            foreach (FieldInfo field in proxyType.GetFields
                (BindingFlags.Static | BindingFlags.NonPublic
            | BindingFlags.GetField))
            {
                try
                {
                    // A static method needs no instance slot, so the delegate is created straight
                    // from it using the field's own type and no IL is emitted.
                    if (method.IsStatic)
                    {
                        target = Delegate.CreateDelegate(field.FieldType, method);
                    }
                    else
                    {
                        parameters = method.GetParameters();
                        // One slot is added for the instance. For example, an instance method
                        // taking two parameters gives count 3 and types [object, p1, p2].
                        count = parameters.Length + 1;
                        types = new Type[count];
                        // For a struct, the instance is passed by reference, so the call acts on
                        // the caller's storage rather than on a boxed copy. For a class, the
                        // instance is passed as object.
                        if (method.DeclaringType.IsValueType)
                        {
                            types[0] = method.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            types[0] = typeof(object);
                        }
                        for (index = 1; index < count; index++)
                        { types[index] = parameters[index - 1].ParameterType; }
                        dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, types, proxyType, true);
                        il = dynamicMethod.GetILGenerator();
                        // Argument 0 is always emitted because the instance slot always exists
                        // here. The remaining checks start at 1.
                        il.Emit(OpCodes.Ldarg_0);
                        if (count > 1)
                        { il.Emit(OpCodes.Ldarg_1); }
                        if (count > 2)
                        { il.Emit(OpCodes.Ldarg_2); }
                        if (count > 3)
                        { il.Emit(OpCodes.Ldarg_3); }
                        if (count > 4)
                        {
                            for (argIndex = 4; argIndex < count; argIndex++) { il.Emit(OpCodes.Ldarg_S, argIndex); }
                        }
                        // The field's accessibility chooses the dispatch, not the method's. A
                        // protected internal field gets callvirt and any other non-public field
                        // gets call.
                        il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
                        il.Emit(OpCodes.Ret);
                        // This path creates the delegate as proxyType, while the static path above
                        // uses field.FieldType.
                        target = dynamicMethod.CreateDelegate(proxyType);
                    }
                    field.SetValue(null, target);
                }
                catch (Exception)
                { }
            }
        }
    }
}
