/*
 * Checks that a BaseTask whose startTask throws raises DidTerminate on the thread that started it,
 * with the thrown exception attached. The test pumps until the handler has run, then checks that
 * the task has stopped.
 */
using System;
using System.Threading;
using MaskFit.Tasks;
using Xunit;

namespace MaskFit.Tests
{
    public class TaskTests
    {
        class FailingTask : BaseTask
        {
            protected override void startTask() { throw new InvalidOperationException("broken"); }
        }

        [Fact]
        public void DidTerminateReachesTheCreatingThreadWithTheException()
        {
            var task = new FailingTask();
            TaskDidTerminateEventArgs args = null;
            int thread = -1;
            task.DidTerminate += (s, e) => { thread = Thread.CurrentThread.ManagedThreadId; args = e; };
            task.Start();
            Assert.True(BoardFixture.PumpUntil(() => args != null, 5000));
            // The handler must run on this test's thread, not on the task's worker thread.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
            Assert.Equal("broken", args.Exception.Message);
            Assert.False(task.IsRunning);
        }
    }
}
