/*
 * Holds one downloadable cleanup item as a key, a label and a detail.
 */
namespace Cortex.App.Settings;

public sealed record CleanupDownload(string Key, string Label, string Detail);
