/*
 * Runs the handler at highest thread priority, then, if a completion is set, passes the handler's
 * return value to it through InvokeAsync.
 */
namespace MaskFit.Tasks {
    using System.Threading;

    public class AsyncTask : CommandTask {

        private AsyncTaskHandler _task;
        private AsyncTaskCompletionHandler _completion;

        public AsyncTask(AsyncTaskHandler task, AsyncTaskCompletionHandler completion) {
            Priority = ThreadPriority.Highest;
            _task = task;
            _completion = completion;
        }

        protected override void startTask() {
            var ret = _task();
            if (_completion != null) {
                InvokeAsync(() => {
                    _completion(ret);
                });
            }
        }
    }
}
