using System.Collections.Generic;
using System.Reflection;
using System;
namespace Tellelix.TestUI.Console
{
    class Program
    {
        static void Main(string[] args)
        {
            List<Assembly> availableAssemblies = new List<Assembly>(); // all Assemblies that will be looked up
            // Assembly.Load throws if either name cannot be resolved, so the menu never starts
            // without both libraries.
            availableAssemblies.Add(Assembly.Load(new AssemblyName("Tellelix.Project.X")));
            availableAssemblies.Add(Assembly.Load(new AssemblyName("Tellelix.Project.Y")));
            // Only classes under these namespace prefixes are listed, so new folders must be added
            // here to show up.
            List<String> folders = new List<string>();      // relevant folders, namespaces will be taken from here, easier then write down all 
            folders.Add("Tellelix.Project.X.Folder");
            folders.Add("Tellelix.Project.Y");
            // The renderer is passed as a type rather than an instance; the manager sets
            // TestUIManager on it before calling the render methods.
            Core.Entities.TestUIManager m = new Core.Entities.TestUIManager(availableAssemblies, folders, true, typeof(Renderer.TestUIRendererConsole))
            {
                Name = "Project Test Console"
            };
            // Start hands control to the manager, and the renderer drives navigation from then on.
            m.Start();
        }
    }
}
