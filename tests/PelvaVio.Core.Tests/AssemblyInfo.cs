// The core's tests run one at a time: under Mono the test host has crashed natively while several of them
// started at once (logging, serialization, queues and the event broker initialising together).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
