/*
 * Three small checks. DatabaseService keeps settings in a file that separate instances share: the
 * last write wins and an unset key reads as null. InterviewPlanTopic.Parse keeps the array-valued
 * entries as topics and keeps strings and question objects as questions. UpdateService runs its
 * callback only when the adapter reports a ready download, and lets neither a false result nor an
 * adapter exception reach the caller.
 */
using System.Text.Json;
using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.Tests;

public class FoundationTests
{
    [Fact]
    public void DatabaseKeepsSettingAcrossInstancesAndGivesNullForMissingKey()
    {
        var path = StubFixture.TempDbPath();
        new DatabaseService(path).SetSetting("theme", "Dark");
        // A second instance on the same path overwrites the value written by the first.
        new DatabaseService(path).SetSetting("theme", "Light");

        var db = new DatabaseService(path);
        Assert.Equal("Light", db.GetSetting("theme"));
        Assert.Null(db.GetSetting("base_url"));
    }

    [Fact]
    public void PlanParseKeepsTopicsAndSkipsEntriesThatAreNotTopics()
    {
        var raw = JsonSerializer.Deserialize<Dictionary<string, object?>>("""
            {"Arrays": ["Reverse an array", {"question": "Find a duplicate"}, {"note": "x"}],
             "Design": [{"question": "Design a cache"}],
             "interview_id": "abc"}
            """)!;

        var plan = InterviewPlanTopic.Parse(raw);

        Assert.Equal(["Arrays", "Design"], plan.Select(t => t.Name));
        // The {"note": "x"} item has no question and is dropped, and the string-valued
        // interview_id is not a topic.
        Assert.Equal(["Reverse an array", "Find a duplicate"], plan[0].Questions);
    }

    /// <summary>
    /// An adapter whose check result comes from the delegate, which may throw to act out a failed
    /// check.
    /// </summary>
    private sealed class FakeVelopack(Func<bool> check) : IVelopackAdapter
    {
        public Task<bool> CheckAndDownloadAsync() => Task.FromResult(check());
        public void ApplyUpdatesAndRestart() { }
    }

    [Fact]
    public async Task UpdateCallbackRunsOnlyWhenADownloadIsReady()
    {
        var calls = 0;
        await new UpdateService(new FakeVelopack(() => true)).CheckAndDownloadAsync(() => calls++);
        Assert.Equal(1, calls);

        await new UpdateService(new FakeVelopack(() => false)).CheckAndDownloadAsync(() => calls++);
        // An adapter that throws HttpRequestException must neither run the callback nor fault the
        // awaited call.
        await new UpdateService(new FakeVelopack(() => throw new HttpRequestException("offline"))).CheckAndDownloadAsync(() => calls++);
        Assert.Equal(1, calls);
    }
}
