// Stand-in for MicroFlow's Flow (the MicroFlow package is not served here): a flow builds its graph
// (Build) each time it runs, then runs it from the initial node. A node that faults hands its
// exception to the default fault handler, a cancelled one goes to the default cancellation handler;
// the flow then ends. Without such a handler, the flow's task faults or is cancelled.
using System;
using System.Threading.Tasks;

namespace MicroFlow
{
    public abstract partial class Flow
    {
        public abstract string Name { get; }

        protected abstract void Build(FlowBuilder builder);

        protected virtual ILogger CreateFlowExecutionLogger()
        {
            return null;
        }

        public Task RunAsync()
        {
            return Run();
        }

        private async Task Run()
        {
            var builder = new FlowBuilder();
            Build(builder);
            if (builder.InitialNode == null)
            {
                throw new InvalidOperationException(string.Format("Flow '{0}' has no initial node.", Name));
            }

            var logger = CreateFlowExecutionLogger();
            Write(logger, "Flow '{0}' started", Name);

            var node = builder.InitialNode;
            Exception fault = null;
            while (node != null)
            {
                var current = node;
                Write(logger, "Node '{0}'", current.Name);
                try
                {
                    node = await current.Execute(fault).ConfigureAwait(false);
                    fault = null;
                }
                catch (OperationCanceledException)
                {
                    if (builder.DefaultCancellationHandler == null || current == builder.DefaultCancellationHandler)
                    {
                        throw;
                    }

                    Write(logger, "Node '{0}' cancelled", current.Name);
                    node = builder.DefaultCancellationHandler;
                    fault = null;
                }
                catch (Exception exception)
                {
                    if (logger != null)
                    {
                        logger.Exception(string.Format("Node '{0}' faulted", current.Name), exception);
                    }

                    if (builder.DefaultFaultHandler == null || current == builder.DefaultFaultHandler)
                    {
                        throw;
                    }

                    node = builder.DefaultFaultHandler;
                    fault = exception;
                }
            }

            Write(logger, "Flow '{0}' ended", Name);
        }

        private static void Write(ILogger logger, string format, string name)
        {
            if (logger != null)
            {
                logger.Write(LogLevel.Info, format, name);
            }
        }
    }
}
