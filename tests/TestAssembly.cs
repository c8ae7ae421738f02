using Xunit;

// The tests share process-wide singletons (LECLibrary, the broadcast listener) and the fixed local ports
// of the device stand-in, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
