/*
 * Checks three cases of Timeout.Run: an action that finishes in time runs and Run returns, an
 * exception the action throws reaches the caller with its type and message, and an action running
 * 2 s against a 100 ms limit makes Run throw TimeoutException.
 */
using System;
using System.Threading;
using Xunit;

namespace PhotoGalleryMaker.Tests
{
    public class TimeoutTests
    {
        [Fact]
        public void Run_ReturnsInTime_RethrowsTheActionsException_AndThrowsWhenItOverruns()
        {
            bool ran = false;
            Timeout.Run(() => ran = true, TimeSpan.FromSeconds(5));
            Assert.True(ran);

            InvalidOperationException thrown = Assert.Throws<InvalidOperationException>(
                () => Timeout.Run(() => { throw new InvalidOperationException("broken"); }, TimeSpan.FromSeconds(5)));
            Assert.Equal("broken", thrown.Message);

            Assert.Throws<TimeoutException>(() => Timeout.Run(() => Thread.Sleep(2000), TimeSpan.FromMilliseconds(100)));
        }
    }
}
