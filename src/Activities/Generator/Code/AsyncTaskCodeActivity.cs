using System;
using System.Activities;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.WebClient.Activities.Generator.Code
{
	/// <summary>
	/// Runs a task-based ExecuteAsync as an AsyncCodeActivity. The task's result is a callback that
	/// EndExecute calls with its own context, the only one on which output arguments can be set.
	/// </summary>
	public abstract class AsyncTaskCodeActivity : AsyncCodeActivity
	{
		protected abstract Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken);

		protected sealed override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
		{
			var cancellation = new CancellationTokenSource();
			context.UserState = cancellation;
			var completion = new TaskCompletionSource<Action<AsyncCodeActivityContext>>(state);
			ExecuteAsync(context, cancellation.Token).ContinueWith(task =>
			{
				if (task.IsFaulted)
					completion.TrySetException(task.Exception.InnerExceptions);
				else if (task.IsCanceled)
					completion.TrySetCanceled();
				else
					completion.TrySetResult(task.Result);
				callback?.Invoke(completion.Task);
			}, TaskScheduler.Default);
			return completion.Task;
		}

		protected sealed override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
		{
			// GetResult rethrows the task's own exception rather than an AggregateException.
			var onCompleted = ((Task<Action<AsyncCodeActivityContext>>)result).GetAwaiter().GetResult();
			onCompleted(context);
		}

		protected override void Cancel(AsyncCodeActivityContext context)
		{
			((CancellationTokenSource)context.UserState).Cancel();
		}
	}
}
