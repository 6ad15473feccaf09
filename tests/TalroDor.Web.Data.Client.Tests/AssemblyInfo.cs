using Xunit;

// The stand-in servers listen on the fixed loopback ports of App.config, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
