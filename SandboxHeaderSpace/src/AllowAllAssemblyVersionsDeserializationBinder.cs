using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Reflection;

namespace SandboxHeaderSpace
{
    public sealed class AllowAllAssemblyVersionsDeserializationBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves every type against the running assembly, whatever assembly name or version the
        /// stream recorded, so objects saved by other builds still load.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            try
            {
                Type typeToDeserialize = null;

                string exeAssembly = Assembly.GetExecutingAssembly().FullName;

                assemblyName = exeAssembly; //Instead of the current executable storing as name of the binded assembly, the name of the executable assembly
                typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));

                return typeToDeserialize;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
            
        }
    }
}
