// The tests run one at a time: under Mono the test host has crashed natively (in its assembly loader) while
// several tests started at once and loaded assemblies together.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
