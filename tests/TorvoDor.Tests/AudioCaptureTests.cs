/*
 * Tests AudioCaptureService by feeding it synthetic device buffers. Feed builds a 440 Hz tone in
 * 10 ms blocks, and Samples decodes each emitted chunk with NAudio and checks that it is 16 kHz
 * mono 16-bit WAV. The tests expect three things. On the loopback path, speech between silences
 * raises one start, its chunks and one stop. Quiet audio raises nothing until SystemMode is
 * Continuous. Microphone input raises only MicAudioDetected. InterviewTests reuses Feed and
 * LoopbackFormat to drive a live interview.
 */
using NAudio.Wave;
using TorvoDor.Models;
using TorvoDor.Services;

namespace TorvoDor.Tests;

public class AudioCaptureTests
{
    /// <summary>
    /// 48 kHz stereo 32-bit float. InterviewTests passes this same format to both the system and
    /// the microphone paths.
    /// </summary>
    internal static readonly WaveFormat LoopbackFormat = WaveFormat.CreateIeeeFloatWaveFormat(48000, 2);

    /// <summary>
    /// Feeds a 440 Hz tone (amplitude 0 for silence) in 10 ms buffers, as a device delivers it.
    /// </summary>
    internal static void Feed(Action<byte[]> process, WaveFormat format, double seconds, double amplitude)
    {
        // Frames per 10 ms buffer: 48000 / 100 = 480 at 48 kHz, and 441 at 44.1 kHz.
        var frames = format.SampleRate / 100;
        // The buffer count is seconds * 100, so 2.0 s gives 200 buffers and 0.5 s gives 50.
        for (var b = 0; b < seconds * 100; b++)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            for (var i = 0; i < frames; i++)
            {
                // The phase uses the running frame index b * frames + i, so the tone carries on
                // across buffer edges without a jump. Every channel gets the same value.
                var v = amplitude * Math.Sin(2 * Math.PI * 440 * (b * frames + i) / format.SampleRate);
                // Float formats get the raw sample. Any other encoding is written as 16-bit scaled
                // by short.MaxValue, so 0.3 becomes 9830.
                for (var c = 0; c < format.Channels; c++)
                    if (format.Encoding == WaveFormatEncoding.IeeeFloat) writer.Write((float)v);
                    else writer.Write((short)(v * short.MaxValue));
            }
            process(stream.ToArray());
        }
    }

    /// <summary>
    /// Reads one chunk with NAudio's own reader: a 44-byte header, 16 kHz mono 16-bit PCM.
    /// </summary>
    private static short[] Samples(byte[] wav)
    {
        using var reader = new WaveFileReader(new MemoryStream(wav));
        Assert.Equal(new WaveFormat(16000, 16, 1), reader.WaveFormat);
        // The 44-byte WAV header must be the whole difference between the byte array and the
        // reader's data length.
        Assert.Equal(44, wav.Length - reader.Length);
        // Reads the samples straight from the bytes after the header, two bytes per Int16.
        return Enumerable.Range(0, (int)reader.Length / 2).Select(i => BitConverter.ToInt16(wav, 44 + i * 2)).ToArray();
    }

    [Fact]
    public void SpeechBetweenSilencesGivesOneStartItsChunksAndOneStop()
    {
        var audio = new AudioCaptureService();
        var log = new List<string>();
        var chunks = new List<short[]>();
        long stoppedAt = 0;
        audio.CandidateSpeechStarted += () => log.Add("start");
        audio.SpeechDetected += wav => { log.Add("chunk"); chunks.Add(Samples(wav)); };
        audio.CandidateSpeechStopped += ms => { log.Add("stop"); stoppedAt = ms; };
        var before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        void Process(byte[] b) => audio.ProcessSystemBuffer(b, LoopbackFormat);
        // 0.5 s of silence, 2.0 s of tone at 0.3, then 1.5 s of silence. The trailing silence
        // outlasts the 720 ms hangover, so the stop falls inside the fed audio.
        Feed(Process, LoopbackFormat, 0.5, 0);
        Feed(Process, LoopbackFormat, 2.0, 0.3);
        Feed(Process, LoopbackFormat, 1.5, 0);

        Assert.Equal("start", log[0]);
        Assert.Equal("stop", log[^1]);
        Assert.Equal(1, log.Count(e => e == "start"));
        Assert.Equal(1, log.Count(e => e == "stop"));
        // The stop carries a Unix-millisecond wall-clock time that lies between the test's start
        // and now.
        Assert.InRange(stoppedAt, before, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        // The tone, plus the 720 ms hangover, give or take the 30 ms frame at each edge.
        Assert.True(chunks.Count >= 3);
        // Every chunk but the last is exactly one second at 16 kHz; only the last may be short.
        Assert.All(chunks[..^1], c => Assert.Equal(16000, c.Length));
        // (2.0 + 0.72 ∓ 0.06) s at 16 kHz gives a total of 42560 to 44480 samples.
        Assert.InRange(chunks.Sum(c => c.Length), (2.0 + 0.72 - 0.06) * 16000, (2.0 + 0.72 + 0.06) * 16000);
        // A 0.3 amplitude at 16 bits peaks near 9830; the 0.28 to 0.31 range leaves room for
        // resampling.
        Assert.InRange(chunks[0].Max(), 0.28 * 32767, 0.31 * 32767);
    }

    [Fact]
    public void QuietAudioGivesNothingWhileSearchingButPlainChunksInBackgroundMonitoring()
    {
        var audio = new AudioCaptureService();
        var events = 0;
        var chunks = new List<short[]>();
        audio.CandidateSpeechStarted += () => events++;
        audio.CandidateSpeechStopped += _ => events++;
        audio.SpeechDetected += wav => chunks.Add(Samples(wav));
        void Process(byte[] b) => audio.ProcessSystemBuffer(b, LoopbackFormat);

        Feed(Process, LoopbackFormat, 1.0, 0);
        // An amplitude of 0.002 is expected to stay below speech detection, so no events and no
        // chunks appear.
        Feed(Process, LoopbackFormat, 2.0, 0.002);
        Assert.Equal(0, events);
        Assert.Empty(chunks);

        // In Continuous mode, 2.5 s fed in must give exactly two one-second chunks, with no start
        // or stop events. The leftover half second is not emitted.
        audio.SystemMode = AudioCaptureMode.Continuous;
        Feed(Process, LoopbackFormat, 1.0, 0);
        Feed(Process, LoopbackFormat, 1.5, 0.3);
        Assert.Equal(0, events);
        Assert.Equal([16000, 16000], chunks.Select(c => c.Length));
    }

    [Fact]
    public void MicrophoneSamplesGiveSecondChunksWithoutSystemEvents()
    {
        var audio = new AudioCaptureService();
        var mic = new List<short[]>();
        var system = 0;
        audio.MicAudioDetected += wav => mic.Add(Samples(wav));
        audio.SpeechDetected += _ => system++;
        audio.CandidateSpeechStarted += () => system++;
        var format = new WaveFormat(44100, 16, 1);

        // 2.5 s of 44.1 kHz mono 16-bit tone is expected to come out as two one-second 16 kHz
        // chunks.
        Feed(b => audio.ProcessMicBuffer(b, format), format, 2.5, 0.3);

        Assert.Equal([16000, 16000], mic.Select(c => c.Length));
        Assert.InRange(mic[1].Max(), 0.28 * 32767, 0.31 * 32767);
        // Microphone input must raise neither SpeechDetected nor CandidateSpeechStarted.
        Assert.Equal(0, system);
    }
}
