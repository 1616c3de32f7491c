using System.Buffers.Binary;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using TorvoDor.Models;

// NAudio 3 marks the WasapiCapture classes obsolete (for WasapiRecorder); they still work.
#pragma warning disable CS0618

namespace TorvoDor.Services;

/// <summary>
/// Captures the interviewer's microphone and the candidate's side (WASAPI loopback of the output
/// device) and hands both out as WAV chunks of about 1 s, 16 kHz mono 16-bit PCM. In
/// Vad mode the system audio also runs through an energy voice-activity detector.
/// Events fire on the capture threads.
/// </summary>
public class AudioCaptureService
{
    private const int Rate = 16000;
    private const int ChunkSamples = Rate;
    private const int FrameSamples = Rate * 30 / 1000;
    /// <summary>
    /// A 30 ms frame at or above this RMS (about -40 dBFS) counts as speech. Three such frames in a
    /// row start a segment; 24 frames (720 ms) below it end one.
    /// </summary>
    private const float SpeechRms = 0.01f;
    private const int StartFrames = 3;
    private const int HangoverFrames = 24;

    private readonly Stream16k _mic = new("Microphone");
    private readonly Stream16k _system = new("System audio");
    private Timer? _gapTimer;
    private long _lastSystemBufferMs;

    public event Action<byte[]>? MicAudioDetected;
    public event Action<byte[]>? SpeechDetected;
    public event Action? CandidateSpeechStarted;
    public event Action<long>? CandidateSpeechStopped;

    /// <summary>
    /// The mode ProcessSystemBuffer applies, set by StartCaptureAsync. Any mode but
    /// Vad sends plain chunks.
    /// </summary>
    internal AudioCaptureMode SystemMode { get; set; } = AudioCaptureMode.Vad;

    /// <summary>
    /// Starts the microphone saved as mic_device_id (else the default), replacing a running
    /// capture. Throws when it cannot start.
    /// </summary>
    public Task StartMicrophoneCaptureAsync() => Task.Run(() => Start(_mic, false, "mic_device_id"));

    public void StopMicrophoneCapture() => Stop(_mic);

    /// <summary>
    /// Starts loopback capture of the output saved as output_device_id (else the default) in the
    /// given mode, replacing a running capture. Throws when it cannot start.
    /// </summary>
    public Task StartCaptureAsync(AudioCaptureMode mode) => Task.Run(() =>
    {
        StopCapture();
        SystemMode = mode;
        Start(_system, true, "output_device_id");
        _gapTimer = new Timer(_ => FillSystemGap(), null, 250, 250);
    });

    public void StopCapture()
    {
        _gapTimer?.Dispose();
        _gapTimer = null;
        Stop(_system);
    }

    public static List<AudioDevice> GetInputDevices() => ListDevices(DataFlow.Capture);

    public static List<AudioDevice> GetOutputDevices() => ListDevices(DataFlow.Render);

    /// <summary>
    /// Takes one microphone buffer as delivered; each completed second goes to MicAudioDetected.
    /// </summary>
    internal void ProcessMicBuffer(ReadOnlySpan<byte> data, WaveFormat format)
    {
        foreach (var sample in _mic.Convert(data, format))
            if (_mic.Add(sample) is { } wav) MicAudioDetected?.Invoke(wav);
    }

    /// <summary>
    /// Takes one system-audio buffer as delivered: in Vad mode through the detector,
    /// otherwise straight into SpeechDetected chunks.
    /// </summary>
    internal void ProcessSystemBuffer(ReadOnlySpan<byte> data, WaveFormat format)
    {
        _lastSystemBufferMs = Environment.TickCount64;
        var samples = _system.Convert(data, format);
        if (SystemMode != AudioCaptureMode.Vad) SendSpeech(samples);
        else foreach (var sample in samples) Detect(sample);
    }

    private void SendSpeech(IEnumerable<float> samples)
    {
        foreach (var v in samples)
            if (_system.Add(v) is { } wav) SpeechDetected?.Invoke(wav);
    }

    /// <summary>
    /// Frames the 16 kHz samples for the detector. The frames that started speech are sent with
    /// it, and the hangover too; then the rest is flushed and the stop raised.
    /// </summary>
    private void Detect(float sample)
    {
        var s = _system;
        s.Frame[s.FrameLen++] = sample;
        if (s.FrameLen < FrameSamples) return;
        s.FrameLen = 0;
        double energy = 0;
        foreach (var v in s.Frame) energy += v * v;
        var speech = Math.Sqrt(energy / FrameSamples) >= SpeechRms;

        if (!s.Speaking)
        {
            s.Run = speech ? s.Run + 1 : 0;
            if (!speech) { s.Held.Clear(); return; }
            s.Held.AddRange(s.Frame);
            if (s.Run < StartFrames) return;
            s.Speaking = true;
            s.Run = 0;
            Console.WriteLine("[Audio] VAD: speech started");
            CandidateSpeechStarted?.Invoke();
            SendSpeech(s.Held);
            s.Held.Clear();
            return;
        }

        SendSpeech(s.Frame);
        s.Run = speech ? 0 : s.Run + 1;
        if (s.Run < HangoverFrames) return;
        s.Speaking = false;
        s.Run = 0;
        if (s.Flush() is { } rest) SpeechDetected?.Invoke(rest);
        var at = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Console.WriteLine($"[Audio] VAD: speech stopped at {at}");
        CandidateSpeechStopped?.Invoke(at);
    }

    /// <summary>
    /// Loopback delivers nothing while no application plays, so an open segment would never end:
    /// a gap of over 200 ms in the buffers is fed to the detector as silence.
    /// </summary>
    private void FillSystemGap()
    {
        lock (_system)
        {
            var gap = Environment.TickCount64 - _lastSystemBufferMs;
            if (!_system.Speaking || gap < 200) return;
            _lastSystemBufferMs += gap;
            for (var i = gap * Rate / 1000; i > 0 && _system.Speaking; i--) Detect(0f);
        }
    }

    private void Start(Stream16k stream, bool loopback, string settingKey)
    {
        Stop(stream);
        var device = OpenDevice(loopback ? DataFlow.Render : DataFlow.Capture, settingKey);
        WasapiCapture? capture = null;
        try
        {
            capture = loopback ? new WasapiLoopbackCapture(device) : new WasapiCapture(device, true, 100);
            var format = capture.WaveFormat;
            if (!Stream16k.Supports(format)) throw new NotSupportedException($"Unsupported capture format {format}");
            capture.DataAvailable += (_, e) =>
            {
                lock (stream)
                {
                    if (stream.Capture != capture) return;
                    if (loopback) ProcessSystemBuffer(e.BufferSpan, format);
                    else ProcessMicBuffer(e.BufferSpan, format);
                }
            };
            capture.RecordingStopped += (_, e) =>
            {
                if (e.Exception != null) Console.WriteLine($"[Audio] {stream.Name} capture ended: {e.Exception.Message}");
            };
            lock (stream) { stream.Reset(); stream.Capture = capture; stream.Device = device; }
            capture.StartRecording();
            Console.WriteLine($"[Audio] {stream.Name} capture started on {device.FriendlyName} ({format})");
        }
        catch
        {
            lock (stream) { stream.Capture = null; stream.Device = null; }
            capture?.Dispose();
            device.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Detaches the capture under the lock, disposing it outside: disposing waits for the capture
    /// thread, which may wait on the lock. Unsent audio is dropped.
    /// </summary>
    private static void Stop(Stream16k stream)
    {
        WasapiCapture? capture;
        MMDevice? device;
        lock (stream)
        {
            (capture, device, stream.Capture, stream.Device) = (stream.Capture, stream.Device, null, null);
            stream.Reset();
        }
        if (capture == null) return;
        try { capture.StopRecording(); capture.Dispose(); device?.Dispose(); }
        catch (Exception ex) { Console.WriteLine($"[Audio] {stream.Name} stop failed: {ex.Message}"); }
        Console.WriteLine($"[Audio] {stream.Name} capture stopped");
    }

    /// <summary>
    /// The device saved under settingKey while it is active, else the default one.
    /// </summary>
    private static MMDevice OpenDevice(DataFlow flow, string settingKey)
    {
        using var enumerator = new MMDeviceEnumerator();
        string? id = null;
        try
        {
            id = App.Database?.GetSetting(settingKey);
            if (!string.IsNullOrEmpty(id))
            {
                var saved = enumerator.GetDevice(id);
                if (saved.State == DeviceState.Active) return saved;
                saved.Dispose();
            }
        }
        catch (Exception ex) { Console.WriteLine($"[Audio] Saved {settingKey} unusable: {ex.Message}"); }
        if (!string.IsNullOrEmpty(id)) Console.WriteLine($"[Audio] Saved device {id} not available — using the default");
        return enumerator.GetDefaultAudioEndpoint(flow, Role.Console);
    }

    /// <summary>
    /// Active endpoints of one direction, the default marked. Where they cannot be listed the
    /// failure is logged and the list is empty, so the settings page still opens.
    /// </summary>
    private static List<AudioDevice> ListDevices(DataFlow flow)
    {
        var list = new List<AudioDevice>();
        try
        {
            using var enumerator = new MMDeviceEnumerator();
            string? defaultId = null;
            if (enumerator.TryGetDefaultAudioEndpoint(flow, Role.Console, out var def))
                using (def) defaultId = def.ID;
            using var devices = enumerator.EnumerateAudioEndPoints(flow, DeviceState.Active);
            foreach (var device in devices)
                using (device) list.Add(new AudioDevice(device.ID, device.FriendlyName, device.ID == defaultId));
        }
        catch (Exception ex) { Console.WriteLine($"[Audio] Listing {flow} devices failed: {ex.Message}"); }
        return list;
    }

    /// <summary>
    /// One stream's capture, resampler, chunk being filled and detector state.
    /// </summary>
    private sealed class Stream16k(string name)
    {
        public string Name { get; } = name;
        public WasapiCapture? Capture;
        public MMDevice? Device;
        public readonly float[] Frame = new float[FrameSamples];
        public readonly List<float> Held = [];
        public int FrameLen, Run;
        public bool Speaking;
        private readonly short[] _chunk = new short[ChunkSamples];
        private int _chunkLen, _sum;
        private double _acc;
        private long _phase;
        private float _last;

        public static bool Supports(WaveFormat f) =>
            f.SampleRate > 0 && f.Channels > 0 && (IsFloat(f) ? f.BitsPerSample == 32 : f.BitsPerSample is 16 or 24 or 32);

        private static bool IsFloat(WaveFormat f) => f.Encoding == WaveFormatEncoding.IeeeFloat
            || (f is WaveFormatExtensible x && x.SubFormat == AudioMediaSubtypes.MEDIASUBTYPE_IEEE_FLOAT);

        public void Reset()
        {
            FrameLen = Run = _chunkLen = _sum = 0;
            Speaking = false;
            Held.Clear();
            _acc = _phase = 0;
            _last = 0;
        }

        /// <summary>
        /// Averages the channels of each frame, then the input frames falling on each 16 kHz
        /// sample, keeping the remainder for the next buffer. An unsupported format gives nothing.
        /// </summary>
        public List<float> Convert(ReadOnlySpan<byte> data, WaveFormat f)
        {
            var output = new List<float>();
            if (!Supports(f)) return output;
            bool isFloat = IsFloat(f);
            int width = f.BitsPerSample / 8, frame = width * f.Channels;
            for (var i = 0; i + frame <= data.Length; i += frame)
            {
                float mix = 0;
                for (var c = i; c < i + frame; c += width)
                    mix += isFloat ? BinaryPrimitives.ReadSingleLittleEndian(data[c..])
                        : BinaryPrimitives.ReadInt16LittleEndian(data[(c + width - 2)..]) / 32768f;
                _acc += mix / f.Channels;
                _sum++;
                for (_phase += Rate; _phase >= f.SampleRate; _phase -= f.SampleRate)
                {
                    if (_sum > 0) { _last = (float)(_acc / _sum); _acc = 0; _sum = 0; }
                    output.Add(_last);
                }
            }
            return output;
        }

        /// <summary>
        /// Appends a sample; gives the chunk as WAV when it holds a full second.
        /// </summary>
        public byte[]? Add(float sample)
        {
            _chunk[_chunkLen++] = (short)Math.Round(Math.Clamp(sample, -1f, 1f) * short.MaxValue);
            return _chunkLen == ChunkSamples ? Flush() : null;
        }

        public byte[]? Flush()
        {
            if (_chunkLen == 0) return null;
            var wav = new byte[44 + _chunkLen * 2];
            var w = wav.AsSpan();
            "RIFF"u8.CopyTo(w);
            "WAVEfmt "u8.CopyTo(w[8..]);
            "data"u8.CopyTo(w[36..]);
            BinaryPrimitives.WriteInt32LittleEndian(w[4..], wav.Length - 8);
            BinaryPrimitives.WriteInt32LittleEndian(w[16..], 16);
            BinaryPrimitives.WriteInt32LittleEndian(w[20..], 1 | 1 << 16); // PCM, mono
            BinaryPrimitives.WriteInt32LittleEndian(w[24..], Rate);
            BinaryPrimitives.WriteInt32LittleEndian(w[28..], Rate * 2);
            BinaryPrimitives.WriteInt32LittleEndian(w[32..], 2 | 16 << 16); // block 2 bytes, 16 bits
            BinaryPrimitives.WriteInt32LittleEndian(w[40..], _chunkLen * 2);
            for (var i = 0; i < _chunkLen; i++) BinaryPrimitives.WriteInt16LittleEndian(w[(44 + i * 2)..], _chunk[i]);
            _chunkLen = 0;
            return wav;
        }
    }
}
