namespace Cortex.Core.Features.EmailDraft;

/// <summary>A recipient line of an email draft.</summary>
public enum EmailRecipientLine
{
    To,
    Cc,
}
