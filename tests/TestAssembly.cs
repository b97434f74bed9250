using Xunit;

// SydaLia keeps the UDP local port in process-wide settings, and SiteKeeper keeps one manager and one set of
// settings: test classes that open connections or use them must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
