/*
 * Plain records for chat conversations, messages, saved system prompts and file attachments;
 * conversation and message ids are a fixed prefix plus a new GUID.
 */
namespace TorvoDor.Models;

public record Conversation(
    string Id,
    string Title,
    long CreatedAt,
    long UpdatedAt)
{
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so an id reads as conv_ followed by 32
    /// characters.
    /// </summary>
    public static string NewId() => $"conv_{Guid.NewGuid():N}";
}

public record ChatMessage(
    string Id,
    string ConversationId,
    MessageRole Role,
    string Content,
    long Timestamp,
    string? AttachedFiles = null)
{
    public static string NewId() => $"msg_{Guid.NewGuid():N}";
}

public record SystemPrompt(
    int Id,
    string Name,
    string Prompt,
    string CreatedAt,
    string UpdatedAt);

public record AttachedFile(
    string Id,
    string Name,
    string Type,
    string Base64,
    int Size);
