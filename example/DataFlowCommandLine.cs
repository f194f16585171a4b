// Example host: what the data-flow commands share (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Elmelio.Dts.Example
{
    /// <summary>
    /// The arguments of a data-flow command: columns=A,B, row=a1,b1 (any number, one value per
    /// column) and the command's own key=value options.
    /// </summary>
    internal sealed class DataFlowCommandLine
    {
        public string[] Columns { get; private set; }

        public List<object[]> Rows { get; } = new List<object[]>();

        public Dictionary<string, string> Options { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Null when an argument is not one of columns=, row= or the options named, when columns=
        /// is missing or when a row has another number of values.
        /// </summary>
        public static DataFlowCommandLine Parse(string[] args, params string[] optionKeys)
        {
            DataFlowCommandLine commandLine = new DataFlowCommandLine();
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                if (eq < 0)
                    return null;
                string key = arg.Substring(0, eq);
                string value = arg.Substring(eq + 1);
                if (key == "columns") commandLine.Columns = value.Split(',');
                else if (key == "row") commandLine.Rows.Add(value.Split(','));
                else if (optionKeys.Contains(key)) commandLine.Options[key] = value;
                else return null;
            }
            if (commandLine.Columns == null || commandLine.Rows.Any(r => r.Length != commandLine.Columns.Length))
                return null;
            return commandLine;
        }

        /// <summary>
        /// The option's value split at commas, or null when it is not given.
        /// </summary>
        public string[] List(string key)
        {
            string value;
            return Options.TryGetValue(key, out value) ? value.Split(',') : null;
        }

        /// <summary>
        /// Adds a source component whose output has the string columns, and returns that output.
        /// </summary>
        public IDTSOutput100 AddSource(DataFlow dataFlow)
        {
            IDTSOutput100 sourceOutput = dataFlow.AddComponent("Source").OutputCollection.New();
            sourceOutput.Name = "Source Output";
            foreach (string name in Columns)
            {
                IDTSOutputColumn100 column = sourceOutput.OutputColumnCollection.New();
                column.Name = name;
                column.SetDataTypeProperties(DataType.DT_WSTR, 50, 0, 0, 0);
            }
            return sourceOutput;
        }

        public static void PrintEvents(DataFlow dataFlow, TextWriter output)
        {
            foreach (string error in dataFlow.Errors) output.WriteLine("Error: " + error);
            foreach (string warning in dataFlow.Warnings) output.WriteLine("Warning: " + warning);
        }

        /// <summary>
        /// The editor type that a component's UITypeName names.
        /// </summary>
        public static Type ResolveEditor(Type componentType)
        {
            DtsPipelineComponentAttribute attribute = (DtsPipelineComponentAttribute)Attribute.GetCustomAttribute(componentType, typeof(DtsPipelineComponentAttribute));
            return Program.ResolveUIType(attribute.UITypeName);
        }
    }
}
