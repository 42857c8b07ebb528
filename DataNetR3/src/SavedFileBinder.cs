using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace DataNetR3
{
    /// <summary>
    /// Reads back only the types a file this program saved holds, so a project or reports file
    /// from elsewhere can make no other object: those of the program and of the unsigned libraries
    /// it references, directly or through another, and the framework's plain values, versions,
    /// enums, generic collections and drawing types, with their arrays and generic forms. A
    /// delegate is never read. The types are resolved by the given binder, or as recorded when it
    /// is null.
    /// </summary>
    internal sealed class SavedFileBinder : SerializationBinder
    {
        private static readonly HashSet<Assembly> ProgramAssemblies = FindProgramAssemblies();
        private readonly SerializationBinder Resolver;

        public SavedFileBinder(SerializationBinder Resolver)
        {
            this.Resolver = Resolver;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Resolver != null ? Resolver.BindToType(assemblyName, typeName) : Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !Allowed(type))
                throw new SerializationException("Unexpected type in the file: " + typeName);
            return type;
        }

        private static bool Allowed(Type type)
        {
            if (type.HasElementType)
                return Allowed(type.GetElementType());
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
                return Allowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(Allowed);
            if (typeof(Delegate).IsAssignableFrom(type))
                return false;
            return ProgramAssemblies.Contains(type.Assembly) || type.IsPrimitive || type.IsEnum || type == typeof(string) ||
                type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(decimal) || type == typeof(Guid) ||
                type == typeof(Version) || type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Drawing";
        }

        private static HashSet<Assembly> FindProgramAssemblies()
        {
            HashSet<Assembly> found = new HashSet<Assembly>();
            Queue<Assembly> next = new Queue<Assembly>(new[] { typeof(SavedFileBinder).Assembly });
            while (next.Count > 0)
            {
                Assembly assembly = next.Dequeue();
                if (!found.Add(assembly))
                    continue;
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    byte[] key = reference.GetPublicKeyToken();
                    if (key != null && key.Length > 0)
                        continue;
                    try { next.Enqueue(Assembly.Load(reference)); }
                    catch (Exception) { }
                }
            }
            return found;
        }
    }
}
