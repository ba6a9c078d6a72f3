using Xunit;

// BasicClass and the link's frame numbering are shared program state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
