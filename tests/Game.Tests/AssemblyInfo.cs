using Xunit;

// The engine stand-in holds one scene graph, clock and PlayerPrefs for the process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
