/*
 * Fills delegate fields at run time: for the type whose TypeDef token is 0x2000000 plus typemdt,
 * each public field, set as static, gets a delegate to the method resolved from that field's
 * metadata token plus 0x6000000.
 */
namespace RuntimeBinding
{
    using System;
    using System.Reflection;

    internal class DelegateBinder
    {
        internal static Module ManifestModule;

        internal delegate void ObjectCallback(object o);

        static DelegateBinder()
        {
            ManifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
        }

        internal static void BindDelegates(int typemdt)
        {
            Type type = ManifestModule.ResolveType(0x2000000 + typemdt);
            foreach (FieldInfo info in type.GetFields())
            {
                MethodInfo info2 = (MethodInfo)ManifestModule.ResolveMethod(info.MetadataToken + 0x6000000);
                info.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(info.FieldType, info2));
            }
        }
    }
}
