// Example host: a data flow of a source and the Checksum transform (see README).
using System;
using System.IO;
using System.Linq;
using Elmelio.Dts.Pipeline.ChecksumTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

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
            ChecksumTransform checksum = Add(dataFlow, commandLine, use);
            output.WriteLine("Checksum of: " + string.Join(", ", checksum.ComponentMetaData.InputCollection[0].InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name)));
            return commandLine.Run(dataFlow, checksum, output) && dataFlow.Errors.Count == 0 ? 0 : 1;
        }

        /// <summary>
        /// Adds a Checksum transform behind the command line's source and chooses the columns
        /// named, in that order, through the design-time component as the editor does.
        /// </summary>
        internal static ChecksumTransform Add(DataFlow dataFlow, DataFlowCommandLine commandLine, string[] use)
        {
            ChecksumTransform checksum = new ChecksumTransform();
            IDTSOutput100 sourceOutput = commandLine.AddBehindSource(dataFlow, checksum);
            IDTSInput100 input = checksum.ComponentMetaData.InputCollection[0];
            CManagedComponentWrapper designTimeComponent = checksum.ComponentMetaData.Instantiate();
            IDTSVirtualInput100 virtualInput = input.GetVirtualInput();
            foreach (string name in use)
            {
                int lineageID = sourceOutput.OutputColumnCollection.Cast<IDTSOutputColumn100>().First(c => c.Name == name).LineageID;
                designTimeComponent.SetUsageType(input.ID, virtualInput, lineageID, DTSUsageType.UT_READONLY);
            }
            return checksum;
        }
    }
}
