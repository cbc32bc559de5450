using System;

namespace Shared.Commons
{
    /// <summary>
    ///     The end of a call to a service: its answer, or the exception it threw.
    /// </summary>
    public class TaskResult
    {
        private readonly object result;
        private readonly Exception exception;

        public TaskResult(object result)
        {
            this.result = result;
        }

        public TaskResult(Exception exception)
        {
            this.exception = exception;
        }

        /// <summary>
        /// Built with a null exception, this is false.
        /// </summary>
        public bool IsException
        {
            get { return exception != null; }
        }

        /// <summary>
        /// Gives default(T) when the result is null, of another type, or absent because an
        /// exception is held. A 0 or null cannot tell these cases apart.
        /// </summary>
        public T GetResult<T>()
        {
            if (result is T)
            {
                return (T)result;
            }
            return default(T);
        }
    }
}
