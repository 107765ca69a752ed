namespace App.Browsers
{
    using System;
    using System.IO;
    using System.Reflection;

    internal class AssemblyLoader
    {
        static AssemblyLoader()
        {
            if (resourceAssembly == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                string assemblyName = executingAssembly.GetName().Name;

                foreach (string resourceName in executingAssembly.GetManifestResourceNames())
                {
                    if (assemblyName == resourceName)
                    {
                        Stream stream = executingAssembly.GetManifestResourceStream(assemblyName);
                        byte[] assemblyBytes = ResourceDecoder.DecodeResource(stream);
                        resourceAssembly = Assembly.Load(assemblyBytes);
                        break;
                    }
                }
            }
        }

        private static readonly Assembly resourceAssembly;

        internal static void RegisterResourceResolver()
        {
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
        }

        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (resourceAssembly != null)
            {
                foreach (string resourceName in resourceAssembly.GetManifestResourceNames())
                {
                    if (resourceName == args.Name)
                    {
                        return resourceAssembly;
                    }
                }

                return null;
            }
            else
            {
                return resourceAssembly;
            }
        }
    }
}
