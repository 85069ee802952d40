using Xunit;

// The libraries keep static state and files beside the program: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
