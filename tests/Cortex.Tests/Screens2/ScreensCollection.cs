namespace Cortex.Tests.Screens2;

/// <summary>The screens keep what they stand in for in static fields, as one probe run poses one
/// state at a time; these tests run apart from every other test so no two pose at once.</summary>
[CollectionDefinition("Screens2", DisableParallelization = true)]
public sealed class ScreensCollection;
