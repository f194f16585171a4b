// Example host: what the data-flow commands share (see README).
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Design;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Design;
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
        /// Adds a source component whose output has the string columns and, behind it, the
        /// pipeline component (ProvideComponentProperties, its input attached to the source's
        /// output). Returns the source's output.
        /// </summary>
        public IDTSOutput100 AddBehindSource(DataFlow dataFlow, PipelineComponent component)
        {
            IDTSOutput100 sourceOutput = dataFlow.AddComponent("Source").OutputCollection.New();
            sourceOutput.Name = "Source Output";
            foreach (string name in Columns)
            {
                IDTSOutputColumn100 column = sourceOutput.OutputColumnCollection.New();
                column.Name = name;
                column.SetDataTypeProperties(DataType.DT_WSTR, 50, 0, 0, 0);
            }
            dataFlow.AddComponent(component);
            component.ProvideComponentProperties();
            dataFlow.Connect(sourceOutput, component.ComponentMetaData.InputCollection[0]);
            return sourceOutput;
        }

        /// <summary>
        /// Validates the component and, when it is valid, runs the rows through it (PreExecute,
        /// ProcessInput, PostExecute) and prints them with its output columns. Prints the
        /// validation status and the errors and warnings fired; returns whether it ran.
        /// </summary>
        public bool Run(DataFlow dataFlow, PipelineComponent component, TextWriter output)
        {
            DTSValidationStatus status = component.Validate();
            output.WriteLine("Validation: " + status);
            if (status != DTSValidationStatus.VS_ISVALID)
            {
                PrintEvents(dataFlow, output);
                output.WriteLine("Nothing was run.");
                return false;
            }

            IDTSInput100 input = component.ComponentMetaData.InputCollection[0];
            PipelineBuffer buffer = dataFlow.CreateBuffer(input, Rows);
            component.PreExecute();
            component.ProcessInput(input.ID, buffer);
            component.PostExecute();

            IEnumerable<string> header = Columns.Concat(component.ComponentMetaData.OutputCollection[0].OutputColumnCollection.Cast<IDTSOutputColumn100>().Select(c => c.Name));
            output.WriteLine(string.Join("\t", header));
            foreach (object[] row in buffer.Rows)
            {
                output.WriteLine(string.Join("\t", row));
            }
            PrintEvents(dataFlow, output);
            return true;
        }

        private static void PrintEvents(DataFlow dataFlow, TextWriter output)
        {
            foreach (string error in dataFlow.Errors) output.WriteLine("Error: " + error);
            foreach (string warning in dataFlow.Warnings) output.WriteLine("Warning: " + warning);
        }

        /// <summary>
        /// Opens the component's editor as the designer does: creates the type its UITypeName
        /// names, initializes it with the component's metadata and a service provider holding the
        /// designer's variable service and error collection, and returns what Edit returns.
        /// </summary>
        public static bool Edit(DataFlow dataFlow, PipelineComponent component, Variables variables)
        {
            DtsPipelineComponentAttribute attribute = (DtsPipelineComponentAttribute)Attribute.GetCustomAttribute(component.GetType(), typeof(DtsPipelineComponentAttribute));
            IDtsComponentUI editor = (IDtsComponentUI)Activator.CreateInstance(Program.ResolveUIType(attribute.UITypeName));
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(IDtsVariableService), new VariableService(variables));
            services.AddService(typeof(IErrorCollectionService), new ErrorCollectionService(dataFlow));
            editor.Initialize(component.ComponentMetaData, services);
            return editor.Edit(null, variables, new Connections());
        }
    }
}
