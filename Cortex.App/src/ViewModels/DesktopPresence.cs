/*
 * Holds a linked flag and an optional machine name, compared by value as a record.
 */
namespace Cortex.App.ViewModels;

public sealed record DesktopPresence(bool Linked, string? Machine);
