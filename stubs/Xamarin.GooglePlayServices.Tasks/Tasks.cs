// Stand-in for Xamarin.GooglePlayServices.Tasks (com.google.android.gms.tasks): a task completed once, whose
// listeners are called on the UI thread, also when added after completion.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener
    {
        void OnComplete(Task task);
    }

    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public interface IOnFailureListener
    {
        void OnFailure(Java.Lang.Exception e);
    }

    /// <summary>
    /// The Play Services Task also has IsComplete, IsCanceled and Result, which this stub leaves
    /// out; IsSuccessful here stays false until SetResult runs.
    /// </summary>
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsSuccessful { get; }

        public abstract Java.Lang.Exception Exception { get; }

        public abstract Task AddOnCompleteListener(IOnCompleteListener listener);

        public abstract Task AddOnSuccessListener(IOnSuccessListener listener);

        public abstract Task AddOnFailureListener(IOnFailureListener listener);
    }

    public class TaskCompletionSource : Java.Lang.Object
    {
        readonly CompletionTask _task = new CompletionTask();

        public Task Task => _task;

        /// <summary>
        /// SetResult is the only way to complete a task in this stub, so nothing sets an exception
        /// and every task succeeds; the Play Services TaskCompletionSource also has SetException
        /// and TrySetResult.
        /// </summary>
        public void SetResult(Java.Lang.Object result) => _task.Complete(result, null);

        sealed class CompletionTask : Task
        {
            readonly object _gate = new object();
            readonly List<System.Action> _pending = new List<System.Action>();
            bool _complete;
            Java.Lang.Object _result;
            Java.Lang.Exception _exception;

            public override bool IsSuccessful
            {
                get { lock (_gate) { return _complete && _exception == null; } }
            }

            public override Java.Lang.Exception Exception
            {
                get { lock (_gate) { return _exception; } }
            }

            public override Task AddOnCompleteListener(IOnCompleteListener listener)
            {
                return Add(() => listener.OnComplete(this));
            }

            public override Task AddOnSuccessListener(IOnSuccessListener listener)
            {
                return Add(() =>
                {
                    if (_exception == null)
                    {
                        listener.OnSuccess(_result);
                    }
                });
            }

            public override Task AddOnFailureListener(IOnFailureListener listener)
            {
                return Add(() =>
                {
                    if (_exception != null)
                    {
                        listener.OnFailure(_exception);
                    }
                });
            }

            internal void Complete(Java.Lang.Object result, Java.Lang.Exception exception)
            {
                List<System.Action> toRun;
                lock (_gate)
                {
                    if (_complete)
                    {
                        throw new Java.Lang.IllegalStateException("Task is already complete");
                    }
                    _complete = true;
                    _result = result;
                    _exception = exception;
                    toRun = new List<System.Action>(_pending);
                    _pending.Clear();
                }
                foreach (System.Action callback in toRun)
                {
                    Device.BeginInvokeOnMainThread(callback);
                }
            }

            Task Add(System.Action callback)
            {
                lock (_gate)
                {
                    if (!_complete)
                    {
                        _pending.Add(callback);
                        return this;
                    }
                }
                Device.BeginInvokeOnMainThread(callback);
                return this;
            }
        }
    }
}
