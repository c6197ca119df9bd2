using Xunit;

// The tests share the stand-ins' fixed loopback ports, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
