// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.AllowAllAssemblyVersionsDeserializationBinder,
// which lets a BinaryFormatter read files written by an older build (DataNetR3's ReportsInfoFile). Written from its caller.
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace AuxiliaryLibrary
{
    /// <summary>
    /// Binds every recorded type whatever assembly version it was saved with. Types recorded under the old assembly
    /// and namespace name (e.g. "DataNet") are looked up in the given assembly under the new namespace name
    /// (e.g. "DataNetR3"); other assemblies are matched by simple name among those loaded.
    /// </summary>
    public sealed class AllowAllAssemblyVersionsDeserializationBinder : SerializationBinder
    {
        readonly Assembly assembly;
        readonly string oldName;
        readonly string newName;

        public AllowAllAssemblyVersionsDeserializationBinder(Assembly Assembly, string OldName, string NewName)
        {
            assembly = Assembly;
            oldName = OldName;
            newName = NewName;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Namespaces of the old name, also inside generic arguments: "DataNet.X" -> "DataNetR3.X".
            typeName = Regex.Replace(typeName, @"(?<![\w.])" + Regex.Escape(oldName) + @"\.", newName + ".");
            return Type.GetType(typeName + ", " + assemblyName, ResolveAssembly, null, false);
        }

        Assembly ResolveAssembly(AssemblyName name)
        {
            if (name.Name == oldName || name.Name == assembly.GetName().Name)
                return assembly;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                if (string.Equals(loaded.GetName().Name, name.Name, StringComparison.OrdinalIgnoreCase))
                    return loaded;
            try { return Assembly.Load(name.Name); }
            catch (Exception) { return null; }
        }
    }
}
