/*
 * Event data that carries an Execution together with its ExecutionResult; the constructor sets
 * both once, and the two read-only properties only hand them back.
 */
namespace Ixdevex
{
    using System;

    using Ixdevex.Util;

    public class CommittedEventArgs : EventArgs
    {
        Execution execution;
        ExecutionResult executionResult;
        public CommittedEventArgs(Execution execution, ExecutionResult executionResult)
        {
            this.execution = execution;
            this.executionResult = executionResult;
        }
        public Execution Execution { get { return execution; } }
        public ExecutionResult ExecutionResult { get { return executionResult; } }
    }
}
