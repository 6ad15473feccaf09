/*
 * Wraps one network RFID reader, turning the reader SDK's connect, start, stop and tag-report
 * callbacks into ConnectionState, IsListening and a TagRead event. OpenPort and StartListening
 * each reset an AutoResetEvent, call the SDK, then block for up to one second until the matching
 * callback arrives, so the flags show what the reader reported. Listening is refused until
 * OpenPort has connected.
 */
namespace PelbeNo.IO.Ports.RFID
{
	using System;
	using System.Threading;
	using Common.Interfaces;
	using EventArguments;
	using Impinj.OctaneSdk;
	using Enums;

	public class RfidCommunicator : IRfidCommunicator
	{
		private readonly SpeedwayReader _speedwayReader;

		// this holds the two connection states
		// connected / disconnected
		private RfidConnectionState _connectionState;
		public event EventHandler<TagReadEventArgs> TagRead;
		/// <summary>
		/// Holds the last exception caught by OpenPort, StartListening or StopListening; a later
		/// success does not clear it.
		/// </summary>
		public Exception Error { get; private set; }

		public const double DefaultAntennaPower = 25;
		public const RfidMode DefaultRfidMode = RfidMode.Entry;
		public event EventHandler<RfidConnectionStateChangedEventArgs> ConnectionStateChanged;
		/// <summary>
		/// The connect, connection-changed and disconnect callbacks signal the first handle, which
		/// OpenPort waits on; the started and stopped callbacks signal the second, which
		/// StartListening waits on.
		/// </summary>
		private readonly AutoResetEvent _connectionChangeAutoReset = new AutoResetEvent(false);
		private readonly AutoResetEvent _listeningChangeAutoReset = new AutoResetEvent(false);
		private double _antennaPower;

		public RfidCommunicator(string ipAddress, string macAddress, string applicationVersion, double? power)
		{
			ConnectionState = RfidConnectionState.Disconnected;

			IpAddress = ipAddress;
			MacAddress = macAddress;
			ApplicationVersion = applicationVersion;

			AntennaPower = power ?? DefaultAntennaPower;

			_speedwayReader = new SpeedwayReader();
			_speedwayReader.Connected += SpeedwayReaderConnected;
			_speedwayReader.ConnectionChanged += SpeedwayReaderOnConnectionChanged;
			_speedwayReader.ConnectionLost += SpeedwayReaderDisconnected;
			_speedwayReader.Disconnected += SpeedwayReaderDisconnected;
			_speedwayReader.TagsReported += SpeedwayReaderTagsReported;
			_speedwayReader.Started += SpeedwayReaderStarted;
			_speedwayReader.Stopped += SpeedwayReaderStopped;
		}

		public string IpAddress { get; }

		public double AntennaPower
		{
			get { return _antennaPower; }
			// Clamps to the range 10 to 30, so setting 35 stores 30 and setting 5 stores 10. A
			// change only reaches the reader when ApplyReaderSettings next runs.
			set { _antennaPower = Math.Max(10, Math.Min(30, value)); }
		}

		public string ApplicationVersion { get; set; }

		public RfidConnectionState ConnectionState
		{
			get { return _connectionState; }
			set
			{
				if (_connectionState == value)
				{
					return;
				}

				_connectionState = value;
				OnConnectionStateChanged();
			}
		}

		public bool IsConnected => ConnectionState == RfidConnectionState.Connected;

		public RfidMode RfidMode { get; set; }

		public bool IsListening { get; private set; }

		public string MacAddress { get; set; }

		/// <summary>
		/// Returns true only if a callback arrives within one second and the reader is then
		/// Connected, so ApplyReaderSettings succeeds. An empty IpAddress returns false without
		/// touching the reader.
		/// </summary>
		public bool OpenPort()
		{
			try
			{
				if (string.IsNullOrEmpty(IpAddress))
				{
					return false;
				}

				// reconnect
				if (ConnectionState == RfidConnectionState.Connected)
				{
					_speedwayReader.Disconnect();
				}

				// Clearing any stale signal first stops an earlier callback from satisfying the
				// wait below before this connect has answered.
				_connectionChangeAutoReset.Reset();

				_speedwayReader.Connect(IpAddress);

				var waitSuccess = _connectionChangeAutoReset.WaitOne(1000);

				return waitSuccess && ApplyReaderSettings();
			}
			catch (Exception ex)
			{
				Error = ex;
				if (ConnectionState == RfidConnectionState.Connected)
				{
					ClosePort();
				}

				return false;
			}
		}

		/// <summary>
		/// Errors from the SDK disconnect are swallowed. The finally block forces Disconnected,
		/// which raises ConnectionStateChanged if the reader was Connected.
		/// </summary>
		public void ClosePort()
		{
			try
			{
				_speedwayReader.Disconnect();
			}
			catch (Exception)
			{
			}
			finally
			{
				ConnectionState = RfidConnectionState.Disconnected;
			}
		}

		/// <summary>
		/// Returns false while disconnected and true at once if already listening. Otherwise it
		/// returns whether the Started callback arrives within one second.
		/// </summary>
		public bool StartListening()
		{
			if (ConnectionState == RfidConnectionState.Disconnected)
			{
				return false;
			}

			if (IsListening)
			{
				return true;
			}

			try
			{
				ApplyReaderSettings();

				_listeningChangeAutoReset.Reset();

				_speedwayReader.Start();

				return _listeningChangeAutoReset.WaitOne(1000);
			}
			catch (Exception ex)
			{
				Error = ex;
				// A failed start is treated as a lost connection, so the caller must call OpenPort
				// again before listening.
				ConnectionState = RfidConnectionState.Disconnected;
				IsListening = false;
				return false;
			}
		}


		/// <summary>
		/// Sends the stop request without waiting; IsListening only turns false when the Stopped
		/// callback arrives.
		/// </summary>
		public void StopListening()
		{
			// just to make sure we don't call the method if we aren't in a valid state
			if (ConnectionState == RfidConnectionState.Disconnected || !IsListening)
			{
				return;
			}

			try
			{
				_speedwayReader.Stop();
			}
			catch (Exception ex)
			{
				Error = ex;
			}
		}


		public bool Refresh()
		{
			if (IsConnected)
			{
				ClosePort();
			}

			OpenPort();

			return ConnectionState == RfidConnectionState.Connected;
		}

		public void SetAntennaPower(double power)
		{
			AntennaPower = power;
		}

		public void SetMode(RfidMode mode)
		{
			RfidMode = mode;
		}

		private void SpeedwayReaderOnConnectionChanged(object sender, ConnectionChangedEventArgs connectionChangedEventArgs)
		{
			ConnectionState = connectionChangedEventArgs.State == ApplicationConnectionState.Connected
			                  ? RfidConnectionState.Connected
			                  : RfidConnectionState.Disconnected;

			_connectionChangeAutoReset.Set();
		}

		private void SpeedwayReaderDisconnected(object sender, ConnectionChangedEventArgs e)
		{
			ConnectionState = RfidConnectionState.Disconnected;
			_connectionChangeAutoReset.Set();
		}

		private void SpeedwayReaderConnected(object sender, ConnectionChangedEventArgs e)
		{
			ConnectionState = RfidConnectionState.Connected;
			_connectionChangeAutoReset.Set();
		}

		private void SpeedwayReaderTagsReported(object sender, TagsReportedEventArgs e)
		{
			// Loop through each tag in the current report
			foreach (var t in e.TagReport.Tags)
			{
				// Process tag found event
				OnTagRead(t.Epc, t.AntennaPortNumber);
			}
		}

		private void SpeedwayReaderStopped(object sender, StoppedEventArgs e)
		{
			IsListening = false;
			_listeningChangeAutoReset.Set();
		}

		private void SpeedwayReaderStarted(object sender, StartedEventArgs e)
		{
			IsListening = true;
			_listeningChangeAutoReset.Set();
		}

		protected virtual void OnTagRead(string tag, int antenna)
		{
			var e = new TagReadEventArgs(tag, antenna);
			var handler = TagRead;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnConnectionStateChanged()
		{
			var e = new RfidConnectionStateChangedEventArgs(ConnectionState);
			var handler = ConnectionStateChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Runs only while Connected and returns false otherwise. It builds on the reader's factory
		/// settings, so anything not set here reverts to factory values. It then clears the
		/// reader's settings and applies the new ones.
		/// </summary>
		private bool ApplyReaderSettings()
		{
			if (ConnectionState == RfidConnectionState.Connected)
			{
				// Power is rounded to the nearest quarter. 25.1 is 100.4 quarters, which rounds to
				// 100, giving 25.0. A midpoint such as 25.375 is 101.5 quarters, which rounds to
				// even 102, giving 25.5.
				var settings = _speedwayReader.QueryFactorySettings();

				// data is better in 0.25 db increments
				AntennaPower = Math.Round(AntennaPower * 4, MidpointRounding.ToEven) / 4;

				foreach (var antenna in settings.Antennas.Elements)
				{
					antenna.TxPowerInDbm = AntennaPower;
				}

				_speedwayReader.ClearSettings();
				_speedwayReader.ApplySettings(settings);
				return true;
			}

			return false;
		}
	}
}
