using Xunit;

// The game runs on one engine loop and singletons: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
