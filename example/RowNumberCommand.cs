// Example host: a data flow of a source and the Row Number transform (see README).
using System;
using System.Collections.Generic;
using System.IO;
using Elmelio.Dts.Pipeline.RowNumberTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.Example
{
    /// <summary>
    /// rownumber columns=A,B row=a1,b1 row=a2,b2 ... [seed=N] [increment=N] [variable=User::Name]
    /// Source columns are strings; Seed and Increment reach the component as typed. A variable
    /// named by variable= is put in the package (Int32, 0) and set as OutputVariable.
    /// </summary>
    public static class RowNumberCommand
    {
        private const string Usage = "Usage: rownumber columns=A,B row=a1,b1 [row=...] [seed=N] [increment=N] [variable=User::Name]";

        public static int Run(string[] args)
        {
            return Execute(args, Console.Out);
        }

        public static int Execute(string[] args, TextWriter output)
        {
            return Execute(args, output, null);
        }

        /// <summary>
        /// As Execute; edit, when given, gets the data flow, the component and the package's
        /// variables before validation, as the designer opens a component's editor before the
        /// package runs.
        /// </summary>
        public static int Execute(string[] args, TextWriter output, Action<DataFlow, PipelineComponent, Variables> edit)
        {
            DataFlowCommandLine commandLine = DataFlowCommandLine.Parse(args, "seed", "increment", "variable");
            if (commandLine == null)
            {
                output.WriteLine(Usage);
                return 2;
            }
            Dictionary<string, string> properties = new Dictionary<string, string>();
            string value;
            if (commandLine.Options.TryGetValue("seed", out value)) properties["Seed"] = value;
            if (commandLine.Options.TryGetValue("increment", out value)) properties["Increment"] = value;

            // The package: its variables and the data flow.
            Variables variables = new Variables("\\Package");
            if (commandLine.Options.TryGetValue("variable", out value))
            {
                string[] parts = value.Split(new[] { "::" }, StringSplitOptions.None);
                variables.Add(parts.Length == 2 ? parts[0] : "User", parts[parts.Length - 1], 0);
                properties["OutputVariable"] = value;
            }
            DataFlow dataFlow = new DataFlow(new VariableDispenser(variables));
            RowNumberTransform rowNumber = new RowNumberTransform();
            commandLine.AddBehindSource(dataFlow, rowNumber);
            IDTSComponentMetaData100 component = rowNumber.ComponentMetaData;
            foreach (KeyValuePair<string, string> property in properties)
            {
                component.CustomPropertyCollection[property.Key].Value = property.Value;
            }
            if (edit != null)
            {
                edit(dataFlow, rowNumber, variables);
            }

            if (!commandLine.Run(dataFlow, rowNumber, output))
            {
                return 1;
            }
            // The variable the component wrote: the one named by variable=, or the editor's choice.
            string variableName = (string)component.CustomPropertyCollection["OutputVariable"].Value;
            if (variableName.Length > 0)
            {
                output.WriteLine(variables[variableName].QualifiedName + " = " + variables[variableName].Value);
            }
            return dataFlow.Errors.Count == 0 ? 0 : 1;
        }
    }
}
