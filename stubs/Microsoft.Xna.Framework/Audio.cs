// Stand-in for XNA 4.0's sound (Microsoft.Xna.Framework.Audio): no sound device exists here, so
// no sound file is read and a cue that plays writes "cue: NAME" to standard output instead.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name)
        {
            return new Cue(name);
        }

        public void PlayCue(string name)
        {
            GetCue(name).Play();
        }
    }

    public enum AudioStopOptions
    {
        AsAuthored,
        Immediate
    }

    public class Cue : IDisposable
    {
        internal Cue(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void Play()
        {
            Console.WriteLine("cue: " + Name);
        }

        // Nothing sounds, so stopping and disposing have nothing to end.
        public void Stop(AudioStopOptions options) { }

        public void Dispose() { }
    }
}
