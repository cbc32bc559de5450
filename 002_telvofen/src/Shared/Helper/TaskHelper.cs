using System;
using System.Threading.Tasks;
using Shared.Commons;

namespace Shared.Helper
{
    /// <summary>
    ///     Waits for the calls to the services: a call that fails (or takes longer than its timeout, in ms) answers
    ///     the default value instead of throwing; GetResult keeps the answer or the exception in a TaskResult.
    ///     The screens show their own loading, so showProgressLoadding asks for nothing more here.
    /// </summary>
    public static class TaskHelper
    {
        public static async Task<T> Get<T>(Task<T> task, bool showProgressLoadding = true, int timeout = 0)
        {
            var result = await GetResult(task, timeout).ConfigureAwait(false);
            return result.GetResult<T>();
        }

        public static async Task Get(Task task)
        {
            await GetResult(WithoutResult(task)).ConfigureAwait(false);
        }

        public static async Task<TaskResult> GetResult<T>(Task<T> task)
        {
            return await GetResult(task, 0).ConfigureAwait(false);
        }

        private static async Task<TaskResult> GetResult<T>(Task<T> task, int timeout)
        {
            try
            {
                // With a timeout, the task is not cancelled when the delay wins: it keeps running
                // and its later result is not used. A timeout of 0 or less waits without limit.
                if (timeout > 0 && await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false) != task)
                {
                    return new TaskResult(new TimeoutException());
                }
                return new TaskResult(await task.ConfigureAwait(false));
            }
            catch (Exception ex)
            {
                // Every failure is logged before it becomes a result, so callers never see the
                // exception thrown.
                App.Droid.Helpers.AppLog.Log(ex);
                return new TaskResult(ex);
            }
        }

        /// <summary>
        /// Gives a Task with no value the same catching and logging as Task&lt;T&gt;.
        /// </summary>
        private static async Task<bool> WithoutResult(Task task)
        {
            await task.ConfigureAwait(false);
            return true;
        }
    }
}
