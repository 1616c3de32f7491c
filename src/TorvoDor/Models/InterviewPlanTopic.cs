using System.Text.Json;

namespace TorvoDor.Models;

/// <summary>
/// One topic of the interview plan: its name and the questions planned under it.
/// </summary>
public record InterviewPlanTopic(string Name, List<string> Questions)
{
    /// <summary>
    /// Reads the interview_plan message the way HandleInterviewQuestions reads questions: every
    /// array-valued entry is a topic named by its key, whose items are question strings or objects
    /// with a "question". Entries that are not arrays, and empty questions, are skipped.
    /// </summary>
    public static List<InterviewPlanTopic> Parse(Dictionary<string, object?> raw)
    {
        var topics = new List<InterviewPlanTopic>();
        foreach (var (key, value) in raw)
        {
            if (value is not JsonElement el || el.ValueKind != JsonValueKind.Array) continue;
            var questions = new List<string>();
            foreach (var item in el.EnumerateArray())
            {
                var q = item.ValueKind switch
                {
                    JsonValueKind.String => item.GetString(),
                    JsonValueKind.Object when item.TryGetProperty("question", out var qEl) => qEl.GetString(),
                    _ => null
                };
                if (!string.IsNullOrEmpty(q)) questions.Add(q);
            }
            topics.Add(new InterviewPlanTopic(key, questions));
        }
        return topics;
    }
}
