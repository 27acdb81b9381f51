using Xunit;

// Windows Forms under Mono runs on one thread, and UdpUtil waits only milliseconds for a reply:
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
