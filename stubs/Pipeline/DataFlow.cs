// Stands in for the SSIS host API (Microsoft.SqlServer.Dts.Pipeline); not the real product.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.SqlServer.Dts.Design;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using Microsoft.SqlServer.Dts.Runtime;
using Microsoft.SqlServer.Dts.Runtime.Wrapper;

namespace Microsoft.SqlServer.Dts.Pipeline
{
    /// <summary>
    /// Host side only: the stand-in's data flow. It creates component metadata (IDs and lineage
    /// IDs from one counter), attaches upstream outputs to inputs, makes buffers, serves as the
    /// buffer manager and collects the errors and warnings components fire.
    /// </summary>
    public sealed class DataFlow : IDTSBufferManager100
    {
        #region Private Variables

        private readonly List<ComponentMetaData> _components = new List<ComponentMetaData>();
        private readonly IDTSVariableDispenser100 _variableDispenser;
        private int _lastId;

        #endregion

        #region Constructors

        /// <summary>
        /// A data flow whose components lock variables through variableDispenser.
        /// </summary>
        public DataFlow(VariableDispenser variableDispenser)
        {
            _variableDispenser = DtsConvert.GetExtendedInterface(variableDispenser);
            Messages = new List<IComponentErrorInfo>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Errors fired by the components, as "subcomponent: description".
        /// </summary>
        public IList<string> Errors
        {
            get { return Descriptions(TraceLevel.Error); }
        }

        public IList<string> Warnings
        {
            get { return Descriptions(TraceLevel.Warning); }
        }

        /// <summary>
        /// The errors and warnings fired by the components, in the order they were fired.
        /// </summary>
        internal List<IComponentErrorInfo> Messages { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Metadata of a component with no code, e.g. a source the caller fills with outputs and
        /// columns.
        /// </summary>
        public IDTSComponentMetaData100 AddComponent(string name)
        {
            ComponentMetaData component = new ComponentMetaData(this, name);
            _components.Add(component);
            return component;
        }

        /// <summary>
        /// Empty metadata for a pipeline component, handed to it together with the variable
        /// dispenser and this buffer manager; ProvideComponentProperties is the caller's to call.
        /// </summary>
        public IDTSComponentMetaData100 AddComponent(PipelineComponent component)
        {
            IDTSComponentMetaData100 metaData = AddComponent(component.GetType().Name);
            component.ComponentMetaData = metaData;
            ((ComponentMetaData)metaData).Component = component;
            component.VariableDispenser = _variableDispenser;
            component.BufferManager = this;
            return metaData;
        }

        /// <summary>
        /// Attaches an upstream output to an input and gives the input a buffer.
        /// </summary>
        public void Connect(IDTSOutput100 output, IDTSInput100 input)
        {
            Input target = (Input)input;
            if (target.Upstream != null)
            {
                throw new InvalidOperationException(string.Format("The input {0} is already attached.", input.Name));
            }
            target.Upstream = (Output)output;
            target.Buffer = NextId();
        }

        /// <summary>
        /// A buffer for the input: each row holds the upstream output's values in column order,
        /// followed by empty cells for the columns of the outputs synchronous to the input.
        /// </summary>
        public PipelineBuffer CreateBuffer(IDTSInput100 input, IEnumerable<object[]> upstreamRows)
        {
            int upstreamCount = ((Input)input).UpstreamColumns().Count();
            List<IDTSOutputColumn100> layout = Layout((Input)input);
            List<object[]> rows = new List<object[]>();
            foreach (object[] values in upstreamRows)
            {
                if (values.Length != upstreamCount)
                {
                    throw new ArgumentException(string.Format("A row has {0} values; the upstream output has {1} columns.", values.Length, upstreamCount));
                }
                object[] row = new object[layout.Count];
                values.CopyTo(row, 0);
                rows.Add(row);
            }
            return new PipelineBuffer(layout.Select(c => c.DataType).ToArray(), rows);
        }

        int IDTSBufferManager100.FindColumnByLineageID(int hBufferType, int lineageID)
        {
            Input input = _components.SelectMany(c => c.InputCollection.Cast<Input>()).FirstOrDefault(i => i.Buffer == hBufferType && hBufferType != 0);
            if (input == null)
            {
                throw new ArgumentException(string.Format("There is no buffer {0}.", hBufferType));
            }
            int index = Layout(input).FindIndex(c => c.LineageID == lineageID);
            if (index < 0)
            {
                throw new ArgumentException(string.Format("Buffer {0} has no column with lineage ID {1}.", hBufferType, lineageID));
            }
            return index;
        }

        #endregion

        #region Internal Methods

        internal int NextId()
        {
            return ++_lastId;
        }

        private IList<string> Descriptions(TraceLevel level)
        {
            return Messages.Where(m => m.Level == level).Select(m => m.Description).ToList();
        }

        /// <summary>
        /// The columns of the input's buffer: the upstream output's, then those of the outputs
        /// synchronous to the input.
        /// </summary>
        private static List<IDTSOutputColumn100> Layout(Input input)
        {
            IEnumerable<IDTSOutputColumn100> synchronous = input.Component.OutputCollection.Cast<IDTSOutput100>()
                .Where(o => o.SynchronousInputID == input.ID)
                .SelectMany(o => o.OutputColumnCollection.Cast<IDTSOutputColumn100>());
            return input.UpstreamColumns().Cast<IDTSOutputColumn100>().Concat(synchronous).ToList();
        }

        #endregion
    }
}
