/*
 * Answers the agent's list_coding_jobs call with JSON of at most ten jobs, in the order
 * CodingJobs.List gives them, each reduced to id, source, project, status, time, prompt and
 * summary; the arguments are ignored.
 */
using System.Text.Json;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Features.Mcp.Coding.Jobs;

/// <summary>The agent's "list_coding_jobs" tool: the coding work on this PC, newest first, at most <see cref="Limit"/>.</summary>
public sealed class CodingJobsTool(CodingJobs jobs) : IClientTool
{
    /// <summary>
    /// Caps the list sent to the agent; jobs past the first ten from List are left out.
    /// </summary>
    public const int Limit = 10;

    public const string ToolName = "list_coding_jobs";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct) =>
        Task.FromResult(JsonSerializer.Serialize(new
        {
            jobs = jobs.List().Take(Limit).Select(job => new
            {
                id = job.Id,
                source = job.Source,
                project = job.Project,
                status = job.Status,
                when = job.When,
                prompt = job.Prompt,
                summary = job.Summary,
            }),
        }));
}
