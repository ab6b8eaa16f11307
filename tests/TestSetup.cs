global using Xunit;
global using CobaltCore;
global using Cobalt.Core;
global using Leftovers;

// The game keeps its registries and settings in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
