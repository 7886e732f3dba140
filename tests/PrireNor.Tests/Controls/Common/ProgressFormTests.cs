/*
 * Runs a ProgressForm whose ProcessMethod raises the tracker value twice and then throws.
 * ShowDialog must return Abort, the method must have seen the value 2, and the form must report
 * Failed while keeping the very same exception object.
 */
using System;
using System.Windows.Forms;
using PrireNor.PM.UI.Controls.Common;
using Xunit;

namespace PrireNor.Tests.Controls.Common
{
    public class ProgressFormTests
    {
        [Fact]
        public void ProcessMethodRunsWithTheTrackerAndItsFailureIsKept()
        {
            InvalidOperationException thrown = new InvalidOperationException("render failed");
            // Starts at -1 so the check on 2 fails if the method never ran.
            int reached = -1;
            using (ProgressForm form = new ProgressForm())
            {
                form.Minimun = 0;
                form.Maximun = 3;
                form.ProcessMethod = delegate(IProgressTracker tracker)
                {
                    tracker.Value += 1;
                    tracker.Value += 1;
                    reached = tracker.Value;
                    throw thrown;
                };

                Assert.Equal(DialogResult.Abort, form.ShowDialog());
                Assert.Equal(2, reached);
                Assert.True(form.Failed);
                Assert.Same(thrown, form.Exception);
            }
        }
    }
}
