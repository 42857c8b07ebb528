// The program's classes keep process-wide state (settings, trial files, the Windows Forms thread), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
