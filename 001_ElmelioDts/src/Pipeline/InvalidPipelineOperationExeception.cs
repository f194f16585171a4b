namespace Elmelio.Dts.Pipeline
{
	using System;

	/// <summary>
	/// This exception serves a wrapper for the PipelineComponentHResultException exception. Allowing for a custom exception message to be set.
	/// </summary>
	public sealed class InvalidPipelineOperationExeception : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidPipelineOperationExeception"/> class.
		/// </summary>
		/// <param name="message">one or more error messages.</param>
		public InvalidPipelineOperationExeception(string message)
			: base(message)
		{
		}
	}
}
