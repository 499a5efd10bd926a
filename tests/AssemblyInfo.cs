// The tests share the engine stand-in's static state: one collection, no parallel runs.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
