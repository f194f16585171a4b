// Example host: opens the Row Number transform's editor as the designer does (see README).
using System;
using System.IO;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.Example
{
    /// <summary>
    /// rownumbereditor takes rownumber's arguments and builds the same data flow; before it runs,
    /// the Row Number component's editor opens (UITypeName resolved, Initialize, Edit), and the
    /// component's properties are printed when it closes. The run that follows uses them.
    /// </summary>
    public static class RowNumberEditorCommand
    {
        public static int Run(string[] args)
        {
            return Execute(args, Console.Out);
        }

        public static int Execute(string[] args, TextWriter output)
        {
            return RowNumberCommand.Execute(args, output, (dataFlow, component, variables) => Edit(dataFlow, component, variables, output));
        }

        private static void Edit(DataFlow dataFlow, PipelineComponent component, Variables variables, TextWriter output)
        {
            bool accepted = DataFlowCommandLine.Edit(dataFlow, component, variables);

            output.WriteLine("Editor: " + (accepted ? "OK" : "Cancel"));
            foreach (IDTSCustomProperty100 property in component.ComponentMetaData.CustomPropertyCollection)
            {
                output.WriteLine(property.Name + " = " + property.Value);
            }
        }
    }
}
