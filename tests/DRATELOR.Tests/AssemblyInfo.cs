using Xunit;

// Forms are created in most tests, and libgdiplus under Mono does not take two threads building
// forms at once: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
