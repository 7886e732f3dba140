using Xunit;

// Windows Forms tests share one display and the preferences store: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
