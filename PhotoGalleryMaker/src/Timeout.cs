/*
 * Runs an action asynchronously and waits up to the timeout; if it hasn't finished, throws
 * TimeoutException without stopping it.
 */
using System;

namespace PhotoGalleryMaker
{
    public static class Timeout
    {
        public static void Run(Action action, TimeSpan timeout)
        {
            IAsyncResult asyncResult = action.BeginInvoke(null, null);
            if (asyncResult.AsyncWaitHandle.WaitOne(timeout, false))
            {
                // EndInvoke rethrows any exception the action threw.
                action.EndInvoke(asyncResult);
            }
            else
            {
                throw new TimeoutException("Action failed to complete using the given timeout!");
            }
        }
    }
}
