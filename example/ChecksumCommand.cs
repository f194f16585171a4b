// Example host: a data flow of a source and the Checksum transform (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elmelio.Dts.Pipeline.ChecksumTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Elmelio.Dts.Example
{
    /// <summary>
    /// checksum columns=A,B row=a1,b1 row=a2,b2 ... [use=B,A]
    /// Source columns are strings. use= chooses the checksummed columns in that order (default:
    /// all, in source order), through the design-time component as the editor does.
    /// </summary>
    public static class ChecksumCommand
    {
        private const string Usage = "Usage: checksum columns=A,B row=a1,b1 [row=...] [use=A,B]";

        public static int Run(string[] args)
        {
            return Execute(args, Console.Out);
        }

        public static int Execute(string[] args, TextWriter output)
        {
            DataFlowCommandLine commandLine = DataFlowCommandLine.Parse(args, "use");
            string[] use = commandLine == null ? null : commandLine.List("use") ?? commandLine.Columns;
            if (commandLine == null || use.Except(commandLine.Columns).Any())
            {
                output.WriteLine(Usage);
                return 2;
            }

            DataFlow dataFlow = new DataFlow(new VariableDispenser(new Variables("\\Package")));
            IDTSOutput100 sourceOutput = commandLine.AddSource(dataFlow);

            ChecksumTransform checksum = new ChecksumTransform();
            IDTSComponentMetaData100 component = dataFlow.AddComponent(checksum);
            checksum.ProvideComponentProperties();
            IDTSInput100 input = component.InputCollection[0];
            dataFlow.Connect(sourceOutput, input);

            CManagedComponentWrapper designTimeComponent = component.Instantiate();
            IDTSVirtualInput100 virtualInput = input.GetVirtualInput();
            foreach (string name in use)
            {
                int lineageID = sourceOutput.OutputColumnCollection.Cast<IDTSOutputColumn100>().First(c => c.Name == name).LineageID;
                designTimeComponent.SetUsageType(input.ID, virtualInput, lineageID, DTSUsageType.UT_READONLY);
            }

            DTSValidationStatus status = checksum.Validate();
            output.WriteLine("Validation: " + status);
            if (status != DTSValidationStatus.VS_ISVALID)
            {
                DataFlowCommandLine.PrintEvents(dataFlow, output);
                output.WriteLine("Nothing was run.");
                return 1;
            }

            PipelineBuffer buffer = dataFlow.CreateBuffer(input, commandLine.Rows);
            checksum.PreExecute();
            checksum.ProcessInput(input.ID, buffer);

            output.WriteLine("Checksum of: " + string.Join(", ", input.InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name)));
            output.WriteLine(string.Join("\t", commandLine.Columns.Concat(new[] { component.OutputCollection[0].OutputColumnCollection[0].Name })));
            foreach (object[] row in buffer.Rows)
            {
                output.WriteLine(string.Join("\t", row));
            }
            DataFlowCommandLine.PrintEvents(dataFlow, output);
            return dataFlow.Errors.Count == 0 ? 0 : 1;
        }
    }
}
