using System.Text.RegularExpressions;

namespace TorvoDor.Models;

public record InterviewQuestion(string Topic, string Question, string Justification)
{
    public string Id { get; } = Guid.NewGuid().ToString();

    /// <summary>
    /// Strips LLM artifacts (bracketed asides, stray parens) from topic text
    /// so the user sees clean labels.
    /// </summary>
    public string DisplayTopic => CleanText(Topic);

    public string DisplayQuestion => CleanText(Question);
    public string DisplayJustification => CleanText(Justification);

    /// <summary>
    /// Steps run in this order so "([aside])" empties to "()" and is then removed. For example,
    /// "Tell me (  ) about [Note: x]  arrays" gives "Tell me about arrays".
    /// </summary>
    internal static string CleanText(string text)
    {
        // Remove bracket asides like [Note: ...] or [note: ...]
        var cleaned = Regex.Replace(text, @"\s*\[[^\]]*\]", "");
        // Remove empty parens left behind
        cleaned = Regex.Replace(cleaned, @"\s*\(\s*\)", "");
        // Collapse multiple spaces
        cleaned = Regex.Replace(cleaned, @"\s{2,}", " ");
        return cleaned.Trim();
    }
}
