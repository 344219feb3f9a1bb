using Xunit;

// The tests share process-wide state (environment variables, the app's singletons), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
