using System;
using System.Linq;
using System.Reflection;

namespace Selvadex.Core.UI.Mvvm.Web
{
    /// <summary>
    /// Finds the method or constructor a woven aspect advises.
    /// </summary>
    internal static class ReflectionHelper
    {
        /// <param name="type">Declaring type.</param>
        /// <param name="name">Method name, ".ctor" for a constructor.</param>
        /// <param name="signature">The member's text as MethodBase.ToString() gives it, e.g. "Void .ctor(System.Object)".</param>
        internal static MethodBase GetMethod(Type type, string name, string signature)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodBase[] candidates = name == ".ctor"
                ? type.GetConstructors(flags)
                : type.GetMethods(flags).Where(m => m.Name == name).ToArray<MethodBase>();
            MethodBase method = candidates.FirstOrDefault(m => m.ToString() == signature);
            if (method == null)
                throw new MissingMethodException(type.FullName, signature);
            return method;
        }
    }
}
