// Stand-in for the Impinj Octane SDK reader class (Impinj.OctaneSdk.dll), which no package
// registry serves. It holds only the members PelbeNo.IO.Ports calls. No Speedway reader can be
// reached here, so Connect always fails and no tags are ever reported.
using System;
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    public enum ApplicationConnectionState
    {
        Disconnected,
        Connected
    }

    public class OctaneSdkException : Exception
    {
        public OctaneSdkException(string message) : base(message)
        {
        }
    }

    public class ConnectionChangedEventArgs : EventArgs
    {
        public ConnectionChangedEventArgs(ApplicationConnectionState state)
        {
            State = state;
        }

        public ApplicationConnectionState State { get; }
    }

    public class StartedEventArgs : EventArgs
    {
    }

    public class StoppedEventArgs : EventArgs
    {
    }

    public class Tag
    {
        public string Epc { get; set; }
        public int AntennaPortNumber { get; set; }
    }

    public class TagReport
    {
        public List<Tag> Tags { get; } = new List<Tag>();
    }

    public class TagsReportedEventArgs : EventArgs
    {
        public TagsReportedEventArgs(TagReport tagReport)
        {
            TagReport = tagReport;
        }

        public TagReport TagReport { get; }
    }

    public class AntennaSettings
    {
        public double TxPowerInDbm { get; set; }
    }

    public class AntennaSettingsGroup
    {
        public List<AntennaSettings> Elements { get; } = new List<AntennaSettings>();
    }

    public class Settings
    {
        public AntennaSettingsGroup Antennas { get; } = new AntennaSettingsGroup();
    }

    public class SpeedwayReader
    {
        public event EventHandler<ConnectionChangedEventArgs> Connected;
        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
        public event EventHandler<ConnectionChangedEventArgs> ConnectionLost;
        public event EventHandler<ConnectionChangedEventArgs> Disconnected;
        /// <summary>
        /// Never raised by this stub; the Octane SDK raises it with each tag report from a running
        /// reader.
        /// </summary>
        public event EventHandler<TagsReportedEventArgs> TagsReported;
        public event EventHandler<StartedEventArgs> Started;
        public event EventHandler<StoppedEventArgs> Stopped;

        /// <summary>
        /// Throws for every address, so nothing here ever holds a connected reader; the Octane SDK
        /// connects when a reader answers at the address.
        /// </summary>
        public void Connect(string address)
        {
            throw new OctaneSdkException($"No reader answers at {address}.");
        }

        public void Disconnect()
        {
            Disconnected?.Invoke(this, new ConnectionChangedEventArgs(ApplicationConnectionState.Disconnected));
        }

        public void Start()
        {
            throw new OctaneSdkException("The reader is not connected.");
        }

        public void Stop()
        {
            throw new OctaneSdkException("The reader is not connected.");
        }

        public Settings QueryFactorySettings()
        {
            throw new OctaneSdkException("The reader is not connected.");
        }

        public void ClearSettings()
        {
            throw new OctaneSdkException("The reader is not connected.");
        }

        public void ApplySettings(Settings settings)
        {
            throw new OctaneSdkException("The reader is not connected.");
        }
    }
}
