/*
 * Contract over NAudio playback: PlaySound takes and returns an IWavePlayer along with a device
 * id, a repeat flag and a stop handler, StopSound has an optional disposeReaders flag, and
 * GetOutputDeviceId resolves a device id from a preferred one.
 */
using System;
using NAudio.Wave;

namespace TalroDor.Desktop.ViewModels.Shows
{
    public interface IAudioService
    {
        void StopSound(IWavePlayer waveOutput, bool disposeReaders = false);

        IWavePlayer PlaySound(IWavePlayer waveOutput, string fileName, string soundDeviceId, bool repeat, EventHandler<StoppedEventArgs> playbackStopped);

        string GetOutputDeviceId(string preferredOutputDeviceId);
    }
}
