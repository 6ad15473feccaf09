/*
 * Plays mp3 or wav files from a Sound folder beside the application's base directory through a
 * WASAPI output, optionally looping them with LoopStream. PlaySound resolves the path, stops the
 * player it was given, opens a reader, picks a device through GetOutputDevice, records the reader
 * in a shared list and starts playback. Callers keep the returned player and pass it back to
 * PlaySound or StopSound. StopSound stops and disposes a playing player and can dispose every
 * recorded reader. Playback errors are swallowed, and user notifications about them are limited to
 * one per 10 seconds.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Shows;
using System;
using System.Collections.Generic;
using System.Linq;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using TalroDor.Web.Data.Client;
using PelbeNo.Web.Common.Helpers;
using System.IO;

namespace TalroDor.Desktop.ViewModels.Shows
{
    public class AudioService : IAudioService
    {
        /// <summary>
        /// Tries the preferred id first, then the default multimedia render endpoint, then the
        /// first active render endpoint, and returns null if none is found. Errors from the lookup
        /// by id are swallowed, so an unknown id falls through to the defaults.
        /// </summary>
        public MMDevice GetOutputDevice(string preferredOutputDeviceId)
        {
            MMDeviceEnumerator devEnum = new MMDeviceEnumerator();
            var outputDevice = (MMDevice)null;
            try
            {
                if (!string.IsNullOrEmpty(preferredOutputDeviceId))
                {
                    outputDevice = devEnum.GetDevice(preferredOutputDeviceId);
                }
            }
            catch
            {
            }

            if (outputDevice == null && devEnum.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
            {
                outputDevice = devEnum.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
            }
            else if (outputDevice == null)
            {
                try
                {
                    var deviceCollection = devEnum.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);
                    outputDevice = deviceCollection.FirstOrDefault();
                }
                catch
                {
                }
            }

            return outputDevice;
        }

        public string GetOutputDeviceId(string preferredOutputDeviceId)
        {
            // Null when no output device could be found.
            return GetOutputDevice(preferredOutputDeviceId)?.ID;
        }

        private bool ValidFilePath(string path)
        {
            return System.IO.File.Exists(path); ;
        }

        /// <summary>
        /// Resolved from the container once per instance, and used with ?. so that a missing
        /// service only skips the notification.
        /// </summary>
        PelbeNo.Common.Interfaces.INotificationService _notificationService = Container.GetObject<PelbeNo.Common.Interfaces.INotificationService>();
        /// <summary>
        /// Starts at construction time, so an error in the first 10 seconds after construction
        /// produces no notification.
        /// </summary>
        DateTime _lastErrorNotification = DateTime.Now;
        /// <summary>
        /// Readers opened by PlaySound, kept so that StopSound can dispose them later; both methods
        /// lock on this list.
        /// </summary>
        List<IWaveProvider> _waveProviders = new List<IWaveProvider>();

        /// <summary>
        /// Returns null for an empty name or a missing file. After an exception or when no device
        /// is found, it returns the current waveOutput, which is the passed-in player unless a new
        /// one was already created.
        /// </summary>
        public IWavePlayer PlaySound(IWavePlayer waveOutput, string fileName, string soundDeviceId, bool repeat, EventHandler<StoppedEventArgs> playbackStopped)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                    return null;

                // With base directory C:\App\bin\, the ".." is collapsed and the folder becomes
                // C:\App\Data\Sound.
                string baseFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "Sound"));
                fileName = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, fileName));

                if (!ValidFilePath(fileName))
                    return null;

                // Stops the previous player but keeps its readers, because disposeReaders is
                // false.
                StopSound(waveOutput, false);

                // Takes the text after the last dot and lowercases it, so "Alarm.MP3" gives "mp3".
                // A name with no dot yields the whole name and falls to the default case.
                var extension = fileName.Split('.')?.LastOrDefault()?.ToLower();
                IWaveProvider waveProvider;
                switch (extension)
                {
                    case "mp3":
                        var mp3Reader = new NAudio.Wave.Mp3FileReader(fileName);
                        waveProvider = repeat ? new LoopStream(mp3Reader) : (IWaveProvider)mp3Reader;
                        break;
                    case "wav":
                        var wavReader = new NAudio.Wave.WaveFileReader(fileName);
                        waveProvider = repeat ? new LoopStream(wavReader) : (IWaveProvider)wavReader;
                        break;
                    default:
                        // This is caught by the handler below and ends up as a throttled
                        // notification instead of escaping.
                        throw new NotImplementedException("File type not supported: " + fileName);
                }

                var outputDevice = GetOutputDevice(soundDeviceId);
                if (outputDevice != null)
                {
                    // Shared mode, no event sync and 300 ms latency. A new player is created for
                    // every call.
                    waveOutput = new WasapiOut(outputDevice, AudioClientShareMode.Shared, false, 300);
                    if (playbackStopped != null)
                    {
                        waveOutput.PlaybackStopped += playbackStopped;
                    }
                    lock (_waveProviders)
                    {
                        // The reader is recorded before Init and Play, so a later StopSound with
                        // disposeReaders set can release it.
                        _waveProviders.Add(waveProvider);
                    }
                    waveOutput.Init(waveProvider);
                    waveOutput.Play();
                }
            }
            catch (Exception ex)
            {
                // Throttles notifications: after one is shown at t=0, an error at t=4 s stays
                // silent, and one at t=11 s is shown.
                if (DateTime.Now - _lastErrorNotification > TimeSpan.FromSeconds(10))
                {
                    _notificationService?.Error("Error playing sound file " + fileName + ": " + ex.Message);
                    _lastErrorNotification = DateTime.Now;
                }
            }
            return waveOutput;
        }

        public void StopSound(IWavePlayer waveOutput, bool disposeReaders = false)
        {
            if (waveOutput != null)
            {
                // Locks on the player object itself, so concurrent stops of the same player run
                // one at a time.
                lock (waveOutput)
                {
                    try
                    {
                        // Only a player that is Playing is stopped and disposed; a paused or
                        // already stopped player is left as it is.
                        if (waveOutput.PlaybackState == PlaybackState.Playing)
                        {
                            waveOutput.Stop();
                            waveOutput.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are reported by mail and to the error service instead of being
                        // rethrown, so a stop never throws from here.
                        SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation("Error disposing of AudioService waveOutput", ex, "error@mail.example", "Audio Service Exception");
                        ErrorService.Instance.SendException(ex, null, "Error disposing of AudioService waveOutput");
                    }
                }
            }

            lock (_waveProviders)
            {
                // Readers are released only when disposeReaders is true. The list is then cleared
                // even if some disposals failed.
                if (disposeReaders && _waveProviders.Any())
                {
                    foreach (var wp in _waveProviders)
                    {
                        try
                        {
                            // if we pause, we don't want to dispose of stream until we're ready to play something else
                            if (wp is Mp3FileReader mp)
                            {
                                mp.Dispose();
                            }
                            else if (wp is WaveFileReader w)
                            {
                                w.Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation("Error disposing of AudioService wave provider", ex, "error@mail.example", "Audio Service Exception");
                            ErrorService.Instance.SendException(ex, null, "Error disposing of AudioService wave provider");
                        }
                    }
                    _waveProviders.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Wraps a WaveStream and rewinds it to position 0 when it runs out, so Read keeps filling the
    /// caller's buffer and playback repeats.
    /// </summary>
    public class LoopStream : WaveStream
    {
        /// <summary>
        /// True from construction. When false, the stream ends when its source ends.
        /// </summary>
        public bool EnableLooping { get; set; }

        private WaveStream sourceStream;

        //creates a new Loopstream
        public LoopStream(WaveStream sourceStream)
        {
            this.sourceStream = sourceStream;
            this.EnableLooping = true;
        }

        //Return source stream's wave format
        public override WaveFormat WaveFormat
        {
            get { return sourceStream.WaveFormat; }
        }

        //LoopStream simply returns 
        public override long Length
        {
            get { return sourceStream.Length; }
        }

        //LoopStream simply passes on positioning to source stream
        public override long Position
        {
            get { return sourceStream.Position; }
            set { sourceStream.Position = value; }
        }

        /// <summary>
        /// Example: count 4096 with 1000 bytes left in the source. The first read returns 1000, the
        /// next returns 0 at a non-zero position, so the source is rewound and 3096 more bytes are
        /// read from its start, and 4096 is returned. A source that yields nothing at position 0
        /// breaks the loop instead of spinning forever.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int totalBytesRead = 0;

            while (totalBytesRead < count)
            {
                // read from the source stream
                int bytesRead = sourceStream.Read(buffer, offset + totalBytesRead, count - totalBytesRead);

                // if no bytes were read from source stream
                if (bytesRead == 0)
                {
                    // exit loop if end of stream reached and looping disabled, or no bytes read from non-empty stream
                    if (sourceStream.Position == 0 || !EnableLooping)
                        break;

                    // loop source stream back to start if looping is enabled
                    sourceStream.Position = 0;
                }

                // After a rewind bytesRead is 0, so the total is unchanged and the loop reads
                // again.
                totalBytesRead += bytesRead;
            }
            // Less than count is returned only when looping is off or the source has no data.
            return totalBytesRead;
        }
    }
}
