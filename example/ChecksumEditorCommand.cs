// Example host: opens the Checksum transform's editor as the data-flow designer does (see README).
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using Elmelio.Dts.Pipeline.ChecksumTransform;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline;
using Microsoft.SqlServer.Dts.Pipeline.Design;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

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
            IDTSOutput100 sourceOutput = commandLine.AddSource(dataFlow);
            ChecksumTransform checksum = new ChecksumTransform();
            IDTSComponentMetaData100 component = dataFlow.AddComponent(checksum);
            checksum.ProvideComponentProperties();
            IDTSInput100 input = component.InputCollection[0];
            dataFlow.Connect(sourceOutput, input);
            foreach (string name in use)
            {
                int lineageID = sourceOutput.OutputColumnCollection.Cast<IDTSOutputColumn100>().First(c => c.Name == name).LineageID;
                checksum.SetUsageType(input.ID, input.GetVirtualInput(), lineageID, DTSUsageType.UT_READONLY);
            }

            IDtsComponentUI editor = (IDtsComponentUI)Activator.CreateInstance(DataFlowCommandLine.ResolveEditor(typeof(ChecksumTransform)));
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(IErrorCollectionService), new ErrorCollectionService(dataFlow));
            editor.Initialize(component, services);
            bool accepted = editor.Edit(null, variables, new Connections());

            Console.WriteLine("Edit returned: " + accepted);
            Console.WriteLine("Input columns: " + string.Join(", ", input.InputColumnCollection.Cast<IDTSInputColumn100>().Select(c => c.Name + " (" + c.UsageType + ")")));
            return 0;
        }
    }
}
