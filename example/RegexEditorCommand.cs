// regexeditor <value> <caption> [root=<SSIS root>]: records the SSIS root in the host's setup key,
// as the host's setup does, opens the regular expression editor with the value and the caption,
// as a grid column's "..." button does, and prints what it returns.
using System;
using System.IO;
using Elmelio.Dts.Design.Controls;
using Microsoft.Win32;

namespace Elmelio.Dts.Example
{
    public static class RegexEditorCommand
    {
        /// <summary>
        /// The host's setup key; its default value is the SSIS root folder.
        /// </summary>
        public const string DtsPathKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\150\SSIS\Setup\DTSPath";

        public static int Run(string[] args)
        {
            if (args.Length < 2 || args.Length > 3 || (args.Length == 3 && !args[2].StartsWith("root=", StringComparison.Ordinal)))
            {
                Console.WriteLine("Usage: regexeditor <value> <caption> [root=<SSIS root folder>]");
                return 2;
            }
            // Default: the SSIS folder beside the program, which holds PipelineComponents/RegExTransform.xml.
            string root = args.Length == 3 ? args[2].Substring(5) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SSIS");
            SetDtsRoot(root);
            Console.WriteLine("SSIS root: " + Path.GetFullPath(root));

            using (IKUIColumnEditorDialog editor = (IKUIColumnEditorDialog)Activator.CreateInstance(typeof(RegularExpressionEditor)))
            {
                Console.WriteLine("Returned: " + editor.Edit(args[0], args[1]));
            }
            return 0;
        }

        /// <summary>
        /// Records the SSIS root in the setup key, as the host's setup does. Under Mono the
        /// LocalMachine registry lives in files under MONO_REGISTRY_PATH (default /etc/mono/registry).
        /// </summary>
        public static void SetDtsRoot(string root)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DtsPathKey))
            {
                key.SetValue(null, Path.GetFullPath(root));
            }
        }
    }
}
