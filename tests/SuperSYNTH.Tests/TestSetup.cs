using Xunit;

// The programs keep their settings in static members, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
