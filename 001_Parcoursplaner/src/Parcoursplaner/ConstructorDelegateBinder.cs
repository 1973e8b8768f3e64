/*
 * Builds a method at run time that calls a constructor named by a metadata token, and stores a
 * delegate to it in the static non-public fields of a type that is also named by a token. The
 * static constructor captures a module handle once, and Bind resolves all three tokens against it,
 * so the tokens must belong to that module. If token resolution fails, Bind throws to its caller.
 * If one field fails, that failure is swallowed and the remaining fields are still tried.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Parcoursplaner
{
    internal sealed class ConstructorDelegateBinder
    {
        /// <summary>
        /// Handle of the first module of the executing assembly. Every token passed to Bind is
        /// resolved against this module.
        /// </summary>
        private static readonly ModuleHandle module;
        /// <summary>
        /// typeof never yields null, so the else branch always runs and the handle is set before
        /// Bind can be called.
        /// </summary>
        static ConstructorDelegateBinder()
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
                // When declaringTypeToken equals this value, the constructor is resolved on its
                // own. Any other value is resolved as a type and passed as context, which
                // GetMethodFromHandle needs for members of generic types.
                if (declaringTypeToken == 16777215)
                {
                    resolved = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(constructorToken));
                }
                else
                {
                    resolved = MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(constructorToken), module.ResolveTypeHandle(declaringTypeToken));
                }
                // If the token names an ordinary method rather than a constructor, this cast
                // throws, and the catch below rethrows it.
                constructor = (ConstructorInfo)resolved;
            }
            catch (Exception)
            { throw; }
            // Both internal and protected internal fields match NonPublic. The signature and IL
            // are rebuilt for each field, so a type with two fields gets two separate dynamic
            // methods.
            foreach (FieldInfo field in proxyType.GetFields
                (BindingFlags.Static | BindingFlags.NonPublic
            | BindingFlags.GetField))
            {
                try
                {
                    parameters = constructor.GetParameters();
                    count = parameters.Length;
                    types = new Type[count];
                    for (index = 0; index < count; index++)
                    { types[index] = parameters[index].ParameterType; }
                    // The return type is the constructed type and the parameters copy the
                    // constructor's. Passing true skips visibility checks, so non-public
                    // constructors can be emitted against.
                    dynamicMethod = new DynamicMethod(string.Empty, constructor.DeclaringType, types, proxyType, true);
                    il = dynamicMethod.GetILGenerator();
                    // Arguments are pushed in order. Indexes 0 to 3 use the short opcodes and the
                    // rest use Ldarg_S with a byte index. For example, six parameters emit Ldarg_0
                    // to Ldarg_3, then Ldarg_S 4 and Ldarg_S 5.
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
                    // Newobj allocates the object, runs the constructor on the pushed arguments,
                    // and leaves the new object for Ret to return.
                    il.Emit(OpCodes.Newobj, constructor);
                    il.Emit(OpCodes.Ret);
                    target = dynamicMethod.CreateDelegate(proxyType);
                    // A static field takes null as its target object.
                    field.SetValue(null, target);
                }
                catch (Exception)
                { }
            }
        }
    }
}
