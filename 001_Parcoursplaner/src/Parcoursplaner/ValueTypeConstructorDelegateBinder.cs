/*
 * Binds a constructor named by a metadata token so that it runs on storage the caller already
 * holds, rather than on a new object. Each static non-public field of the type named by the first
 * token receives a delegate to a dynamic method. That method takes a reference to the constructed
 * type, followed by the constructor's arguments, and returns nothing. Tokens resolve against a
 * module handle captured once in the static constructor. Token failures propagate to the caller,
 * while a failure on one field leaves that field unset and the loop moves on.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Parcoursplaner
{
    internal sealed class ValueTypeConstructorDelegateBinder
    {
        /// <summary>
        /// This module handle is captured once, and every token in Bind is resolved against it.
        /// </summary>
        private static readonly ModuleHandle module;
        static ValueTypeConstructorDelegateBinder()
        { if (typeof(MulticastDelegate) == null) { } else { module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; }; }
        public static void Bind(int typeToken, int constructorToken, int declaringTypeToken)
        {
            Type proxyType;
            ConstructorInfo constructor;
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
                // This value means resolve the constructor alone. Otherwise the declaring type is
                // resolved and passed as the generic context.
                if (declaringTypeToken == 16777215)
                {
                    resolved = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(constructorToken));
                }
                else
                {
                    resolved = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(constructorToken), module.ResolveTypeHandle(declaringTypeToken));
                }
                constructor = (ConstructorInfo)resolved;
            }
            catch (Exception)
            { throw; }
            foreach (FieldInfo field in proxyType.GetFields
                (BindingFlags.Static | BindingFlags.NonPublic
            | BindingFlags.GetField))
            {
                try
                {
                    parameters = constructor.GetParameters();
                    // The extra slot holds a reference to the value being initialized. For
                    // example, a constructor taking (int, int) gives count 3, types [T&, int,
                    // int], and emits Ldarg_0, Ldarg_1 and Ldarg_2.
                    count = parameters.Length + 1;
                    types = new Type[count];
                    types[0] = constructor.DeclaringType.MakeByRefType();
                    for (index = 1; index < count; index++)
                    { types[index] = parameters[index - 1].ParameterType; }
                    // A null return type makes the dynamic method return void, because the result
                    // is written through argument 0 rather than returned.
                    dynamicMethod = new DynamicMethod(string.Empty, null, types, proxyType, true);
                    il = dynamicMethod.GetILGenerator();
                    // Because of the reference slot, count is at least 1 here, so this check
                    // always passes and argument 0 is always loaded.
                    if (count > 0)
                    { il.Emit(OpCodes.Ldarg_0); }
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
                    // Call runs the constructor on the address in argument 0, filling the caller's
                    // existing value. Newobj would create a separate instance instead.
                    il.Emit(OpCodes.Call, constructor);
                    il.Emit(OpCodes.Ret);
                    // If creating the delegate or writing the field throws, the empty catch leaves
                    // that field unchanged.
                    target = dynamicMethod.CreateDelegate(proxyType);
                    field.SetValue(null, target);
                }
                catch (Exception)
                { }
            }
        }
    }
}
