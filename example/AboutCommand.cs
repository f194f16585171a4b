// about [assembly file]: opens the About dialog, as a plug-in's About button does, for the assembly
// given, e.g. the File Watcher task's dll (default: the library, Elmelio.Dts).
using System;
using System.Reflection;
using Elmelio.Dts.Design.Controls;

namespace Elmelio.Dts.Example
{
    public static class AboutCommand
    {
        public static int Run(string[] args)
        {
            Assembly assembly = args.Length > 0 ? Assembly.LoadFrom(args[0]) : typeof(AboutButton).Assembly;
            using (AboutButton button = new AboutButton())
            {
                button.Assembly = assembly;
                Console.WriteLine("About " + assembly.GetName().Name);
                button.ShowDialog();
            }
            return 0;
        }
    }
}
