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
            string[] columns = null;
            string[] use = null;
            List<object[]> rows = new List<object[]>();
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                string key = eq < 0 ? arg : arg.Substring(0, eq);
                string value = eq < 0 ? null : arg.Substring(eq + 1);
                if (key == "columns" && value != null) columns = value.Split(',');
                else if (key == "row" && value != null) rows.Add(value.Split(','));
                else if (key == "use" && value != null) use = value.Split(',');
                else
                {
                    output.WriteLine(Usage);
                    return 2;
                }
            }
            if (columns == null || rows.Any(r => r.Length != columns.Length) || (use != null && use.Except(columns).Any()))
            {
                output.WriteLine(Usage);
                return 2;
            }

            DataFlow dataFlow = new DataFlow(new VariableDispenser(new Variables("\\Package")));

            IDTSComponentMetaData100 source = dataFlow.AddComponent("Source");
            IDTSOutput100 sourceOutput = source.OutputCollection.New();
            sourceOutput.Name = "Source Output";
            foreach (string name in columns)
            {
                IDTSOutputColumn100 column = sourceOutput.OutputColumnCollection.New();
                column.Name = name;
                column.SetDataTypeProperties(DataType.DT_WSTR, 50, 0, 0, 0);
            }

            ChecksumTransform checksum = new ChecksumTransform();
            IDTSComponentMetaData100 component = dataFlow.AddComponent(checksum);
            checksum.ProvideComponentProperties();
            IDTSInput100 input = component.InputCollection[0];
            dataFlow.Connect(sourceOutput, input);

            CManagedComponentWrapper designTimeComponent = component.Instantiate();
            IDTSVirtualInput100 virtualInput = input.GetVirtualInput();
            foreach (string name in use ?? columns)
            {
                int lineageID = sourceOutput.OutputColumnCollection.Cast<IDTSOutputColumn100>().First(c => c.Name == name).LineageID;
                designTimeComponent.SetUsageType(input.ID, virtualInput, lineageID, DTSUsageType.UT_READONLY);
            }

            DTSValidationStatus status = checksum.Validate();
            output.WriteLine("Validation: " + status);
            if (status != DTSValidationStatus.VS_ISVALID)
            {
                PrintErrors(dataFlow, output);
                output.WriteLine("Nothing was run.");
                return 1;
            }

            PipelineBuffer buffer = dataFlow.CreateBuffer(input, rows);
            checksum.PreExecute();
            checksum.ProcessInput(input.ID, buffer);

            output.WriteLine("Checksum of: " + string.Join(", ", input.InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name)));
            output.WriteLine(string.Join("\t", columns.Concat(new[] { component.OutputCollection[0].OutputColumnCollection[0].Name })));
            foreach (object[] row in buffer.Rows)
            {
                output.WriteLine(string.Join("\t", row));
            }
            PrintErrors(dataFlow, output);
            return dataFlow.Errors.Count == 0 ? 0 : 1;
        }

        private static void PrintErrors(DataFlow dataFlow, TextWriter output)
        {
            foreach (string error in dataFlow.Errors) output.WriteLine("Error: " + error);
            foreach (string warning in dataFlow.Warnings) output.WriteLine("Warning: " + warning);
        }
    }
}
