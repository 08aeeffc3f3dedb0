using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace BrasaVex.WP7.Tests
{
    /// <summary>
    /// Starts an app through the phone stand-in's start with the actions a user types, each start in
    /// a fresh load context, as each start on the phone is a new process.
    /// </summary>
    internal class Phone : AssemblyLoadContext
    {
        private Phone() : base(true) { }

        internal static string Run(string app, params string[] actions)
        {
            Phone phone = new Phone();
            StringWriter output = new StringWriter();
            Assembly host = phone.LoadFromAssemblyName(new AssemblyName("WindowsPhone"));
            Type appType = phone.LoadFromAssemblyName(new AssemblyName(app)).GetType(app + ".App");
            host.GetType("Microsoft.Phone.Shell.PhoneHost").GetMethod("Run").Invoke(null,
                new object[] { appType, new StringReader(string.Join("\n", actions)), output });
            phone.Unload();
            return output.ToString();
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }
}
