using Xunit;

// Mono's Windows Forms is not safe for windows made on several threads at once: test classes that
// create forms (here and in other folders) must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
