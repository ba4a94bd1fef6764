/*
 * Data records for one browser task exchange: BrowserTaskArguments carries the required request
 * fields, BrowserTaskReply carries a reply in which every field is nullable, and BrowserTaskPage
 * holds the URL and title nested in that reply.
 */
using System.Diagnostics.CodeAnalysis;

namespace Cortex.Wire.Desktop;

public sealed record BrowserTaskArguments
{
    public required int Protocol { get; init; }

    public required string TaskId { get; init; }

    public required string Goal { get; init; }

    public required bool FollowUp { get; init; }

    public required BrowserTaskModel Model { get; init; }
}

public sealed record BrowserTaskReply
{
    /// <summary>
    /// Every reply member is optional, so a reader must treat null as absent rather than as false
    /// or zero.
    /// </summary>
    public bool? Ok { get; init; }

    public bool? Done { get; init; }

    public bool? Success { get; init; }

    public string? Result { get; init; }

    public double? Steps { get; init; }

    public double? Seconds { get; init; }

    public double? CostUsd { get; init; }

    public IReadOnlyList<string>? Errors { get; init; }

    public string? Error { get; init; }

    public BrowserTaskPage? Page { get; init; }

    public bool? OpenedBrowser { get; init; }

    public bool? Stopped { get; init; }
}

public sealed record BrowserTaskPage
{
    public required string Url { get; init; }

    public required string Title { get; init; }
}
