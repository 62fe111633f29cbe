using Xunit;

// Every test class shares one database (stubs/start), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
