// Stands in for the SSIS host API (Microsoft.DataTransformationServices): only the members the Elmelio code calls.
using Microsoft.SqlServer.Dts.Runtime;

namespace Microsoft.DataTransformationServices
{
    /// <summary>The designer's object for a data-flow component, giving the task host of its data flow.</summary>
    public class PipelineDesignTimeObject
    {
        private readonly TaskHost _pipelineTask;

        public PipelineDesignTimeObject(TaskHost pipelineTask)
        {
            _pipelineTask = pipelineTask;
        }

        public TaskHost PipelineTask
        {
            get { return _pipelineTask; }
        }
    }
}
