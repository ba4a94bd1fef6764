namespace Cortex.Core.Voice;

/// <summary>What the coding panel shows first: the files a session touches, or the agent's own words.</summary>
public enum CodingLayer
{
    Files,
    Claude,
}
