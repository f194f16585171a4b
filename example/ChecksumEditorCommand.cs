// Example host: opens the Checksum transform's editor as the data-flow designer does (see README).
using System;
using System.Linq;
using Elmelio.Dts.Pipeline.ChecksumTransform;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;

namespace Elmelio.Dts.Example
{
    /// <summary>
    /// checksumeditor columns=A,B [use=A]
    /// A source with those string columns feeds a Checksum transform (use= chooses columns
    /// beforehand). The editor named by the transform's UITypeName is created, initialized with
    /// the step's metadata and the designer's services, and shown; after it closes the step's
    /// input columns are printed.
    /// </summary>
    public static class ChecksumEditorCommand
    {
        private const string Usage = "Usage: checksumeditor columns=A,B [use=A]";

        public static int Run(string[] args)
        {
            DataFlowCommandLine commandLine = DataFlowCommandLine.Parse(args, "use");
            string[] use = commandLine == null ? null : commandLine.List("use") ?? new string[0];
            if (commandLine == null || use.Except(commandLine.Columns).Any())
            {
                Console.WriteLine(Usage);
                return 2;
            }

            Variables variables = new Variables("\\Package");
            DataFlow dataFlow = new DataFlow(new VariableDispenser(variables));
            ChecksumTransform checksum = ChecksumCommand.Add(dataFlow, commandLine, use);
            bool accepted = DataFlowCommandLine.Edit(dataFlow, checksum, variables);

            Console.WriteLine("Edit returned: " + accepted);
            Console.WriteLine("Input columns: " + string.Join(", ", checksum.ComponentMetaData.InputCollection[0].InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name + " (" + c.UsageType + ")")));
            return 0;
        }
    }
}
