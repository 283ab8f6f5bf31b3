// Stand-in for the workflow runtime (System.Activities): the asynchronous code activity, its
// metadata and context, and an invoker that runs one activity to its end.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace System.Activities
{
    public sealed class CodeActivityMetadata
    {
        internal List<RuntimeArgument> Arguments { get; } = new List<RuntimeArgument>();

        internal List<string> ValidationErrors { get; } = new List<string>();

        public void AddArgument(RuntimeArgument argument) => Arguments.Add(argument);

        public void Bind(Argument binding, RuntimeArgument argument) => argument.Bound = binding;

        public void AddValidationError(string message) => ValidationErrors.Add(message);
    }

    public sealed class AsyncCodeActivityContext : ActivityContext
    {
        public object UserState { get; set; }
    }

    public abstract class AsyncCodeActivity : Activity
    {
        /// <summary>
        /// Registers each public argument property under its name; a null one is replaced by an
        /// empty argument first, as the real runtime does.
        /// </summary>
        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => typeof(Argument).IsAssignableFrom(p.PropertyType) && p.CanWrite))
            {
                var argument = (Argument)property.GetValue(this);
                if (argument == null)
                {
                    argument = (Argument)Activator.CreateInstance(property.PropertyType);
                    property.SetValue(this, argument);
                }
                // Here isRequired is always false; the real CacheMetadata takes it from a
                // RequiredArgument attribute on the property.
                var runtimeArgument = new RuntimeArgument(property.Name, argument.ArgumentType, argument.Direction, false);
                metadata.Bind(argument, runtimeArgument);
                metadata.AddArgument(runtimeArgument);
            }
        }

        protected abstract IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state);

        protected abstract void EndExecute(AsyncCodeActivityContext context, IAsyncResult result);

        protected virtual void Cancel(AsyncCodeActivityContext context) { }

        internal void RunCacheMetadata(CodeActivityMetadata metadata) => CacheMetadata(metadata);

        internal IAsyncResult RunBeginExecute(AsyncCodeActivityContext context, AsyncCallback callback) => BeginExecute(context, callback, null);

        internal void RunEndExecute(AsyncCodeActivityContext context, IAsyncResult result) => EndExecute(context, result);
    }

    public class InvalidWorkflowException : Exception
    {
        public InvalidWorkflowException(string message) : base(message) { }
    }

    public static class WorkflowInvoker
    {
        /// <summary>Runs the activity and returns its out-arguments by name.</summary>
        public static IDictionary<string, object> Invoke(Activity workflow)
        {
            // Only an AsyncCodeActivity can be run here; the real WorkflowInvoker runs any
            // activity.
            var activity = (AsyncCodeActivity)workflow;
            var metadata = new CodeActivityMetadata();
            activity.RunCacheMetadata(metadata);
            if (metadata.ValidationErrors.Count > 0)
                throw new InvalidWorkflowException("The following errors were encountered while processing the workflow tree:"
                    + Environment.NewLine + string.Join(Environment.NewLine, metadata.ValidationErrors));

            var context = new AsyncCodeActivityContext();
            foreach (var argument in metadata.Arguments.Where(a => a.Direction == ArgumentDirection.In && a.Bound != null))
                context.Values[argument.Bound] = argument.Bound.Evaluate();

            using (var completed = new ManualResetEventSlim())
            {
                var result = activity.RunBeginExecute(context, _ => completed.Set());
                completed.Wait();
                activity.RunEndExecute(context, result);
            }
            // Only Out arguments are returned; the real WorkflowInvoker also returns InOut
            // arguments.
            return metadata.Arguments.Where(a => a.Direction == ArgumentDirection.Out)
                .ToDictionary(a => a.Name, a => context.GetValue(a.Bound, null));
        }
    }
}
