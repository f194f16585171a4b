// Example host: plays the SSIS host's part for the Elmelio plug-ins (see README).
// Usage: Elmelio.Dts.Example <command> [arguments]; each command is a class named <Command>Command with a static Run(string[]).
using System;
using System.Linq;
using System.Reflection;

namespace Elmelio.Dts.Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var commands = typeof(Program).Assembly.GetTypes().Where(t => t.Name.EndsWith("Command") && t.GetMethod("Run", BindingFlags.Public | BindingFlags.Static) != null).ToList();
            Type command = args.Length == 0 ? null : commands.FirstOrDefault(t => string.Equals(t.Name, args[0] + "Command", StringComparison.OrdinalIgnoreCase));
            if (command == null)
            {
                Console.Error.WriteLine("Usage: Elmelio.Dts.Example <command> [arguments]. Commands: " + string.Join(", ", commands.Select(t => t.Name.Substring(0, t.Name.Length - "Command".Length).ToLowerInvariant()).OrderBy(n => n)));
                return 2;
            }
            return (int)command.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
        }

        /// <summary>
        /// The editor type that a plug-in's UITypeName names, as the designer resolves it. The
        /// assemblies are not signed with the vendor's key, so type and assembly names alone are matched.
        /// </summary>
        public static Type ResolveUIType(string uiTypeName)
        {
            return Type.GetType(uiTypeName, name => Assembly.Load(name.Name), null, true);
        }
    }
}
