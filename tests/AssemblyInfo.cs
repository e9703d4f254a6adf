using Xunit;

// EventCenter, the BaseData tables and the Time stand-in are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
