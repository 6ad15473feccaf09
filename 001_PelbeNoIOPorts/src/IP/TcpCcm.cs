/*
 * Links to an Ethernet bridge over TCP and turns the bytes it receives into Zigbee messages. Open
 * connects within two seconds, enables keep-alive and starts a receive loop. DataReceived queues
 * each chunk it reads, and a long-running task passes the queue, in order, to the XBee frame
 * parser. The parser's frame event raises XbeeMessageReceived and, for frames that build into a
 * hail message, MessageReceived. Both send paths share one lock, and any send or receive failure
 * goes through DropConnection, which runs once per connection, stops the queue and raises
 * LostPortConnection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Web.Common.Helpers;
using DeviceType = PelbeNo.Common.Enums.DeviceType;

namespace PelbeNo.IO.Ports.IP
{
	public class TcpCcm : ITcpCommunicator
	{
		#region Static & Constant

		/// <summary>
		/// Keep-alive settings that every successful Open passes to Configure: the first probe goes
		/// out after 60000 ms of silence, then one every 10000 ms.
		/// </summary>
		private const int KeepAliveMilliseconds = 60000;
		private const int KeepAliveIntervalMilliseconds = 10000;
		private const int DefaultDigiPort = 2101;
		private const int DefaultRaspberryPiPort = 4000;
		/// <summary>
		/// Pause in Open after dropping a live connection and before reconnecting.
		/// </summary>
		public const int TimeoutDuration = 1000;
		/// <summary>
		/// StartReceive allocates a fresh buffer of this size for every read.
		/// </summary>
		private const int BufferSize = 8192;

		#endregion

		#region Events

		// -- PUBLIC EVENTS -- //
		public event EventHandler<TcpCcm> LostPortConnection;

		/// <summary>
		/// Event triggered when communicator receives a message not associated with a command
		/// </summary>
		public event Action<ISerialMessage> MessageReceived;

		public event EventHandler<XbeeEventArgs> XbeeMessageReceived;
		public event EventHandler<XbeeEventArgs> MessageRecieved;
		public event EventHandler<XbeeEventArgs> LostConnection;

		#endregion Events

		#region Fields

		private IXBeeFrameParser _xBeeFrameParser;
		/// <summary>
		/// 0 while a connection is live, 1 once DropConnection has begun. The atomic swap lets only
		/// the first caller tear down, and Open resets the flag after each successful connect.
		/// </summary>
		private int _dropStarted;

		#endregion Fields

		#region Properties

		private TcpClient TcpClient { get; set; }

		/// <summary>
		/// Socket.Connected reflects the result of the last socket operation, so this can stay true
		/// until a send or receive fails.
		/// </summary>
		public bool Connected => TcpClient?.Client != null && TcpClient.Client.Connected;

		public IPAddress IPAddress { get; }

		public string HostName => IPAddress?.ToString();

		public string MacAddress { get; set; }

		public DeviceType DeviceType => DeviceType.EthernetCcm;

		/// <summary>
		/// Same text as HostName; IsPortMatch compares against it.
		/// </summary>
		public string ComPort => "{0}".FormatWith(HostName);

		public readonly EthernetCcmType CcmType;

		/// <summary>
		/// Digi bridges use 2101 and every other type uses 4000.
		/// </summary>
		public int Port
		{
			get
			{
				switch (CcmType)
				{
					case EthernetCcmType.Digi:
						return DefaultDigiPort;

					default:
						return DefaultRaspberryPiPort;
				}
			}
		}

		/// <summary>
		/// Set inside the send lock, before the bytes go out, so it holds the command even when the
		/// send then fails.
		/// </summary>
		public ISerialCommand LastSerialCommand { get; private set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Only stores the target and hooks up the parser; no connection is made until Open. The
		/// parser subscription lasts until Dispose.
		/// </summary>
		public TcpCcm(IPAddress address, string macAddress, EthernetCcmType ccmType)
		{
			IPAddress = address;
			MacAddress = macAddress;
			CcmType = ccmType;
			_xBeeFrameParser = new XBeeFrameParser();
			_xBeeFrameParser.XBeeFrameReceived += _xBeeFrameParser_XBeeFrameRecieved;
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Returns true only when the socket reports connected after setup. A connect timeout or
		/// any exception returns false without raising LostPortConnection.
		/// </summary>
		public bool Open()
		{
			try
			{
				// Reopening a live link first drops it, which raises LostPortConnection, and then
				// waits TimeoutDuration.
				if (TcpClient?.Connected ?? false)
				{
					DropConnection();
					Thread.Sleep(TimeoutDuration);
				}

				// Each connection gets a new queue and token, because DropConnection completes and
				// cancels the old ones for good.
				_receiveQueue = new BlockingCollection<byte[]>();
				_receiveCancellationTokenSource = new CancellationTokenSource();
				Task.Factory.StartNew(
					() => ProcessQueue(_receiveCancellationTokenSource.Token),
					_receiveCancellationTokenSource.Token,
					TaskCreationOptions.LongRunning,
					TaskScheduler.Default);

				TcpClient = new TcpClient();

				// Waits at most 2000 ms. A connect error surfaces from Wait as an exception and is
				// caught below; a timeout disposes and clears the client.
				if (!TcpClient.ConnectAsync(IPAddress, Port).Wait(2000))
				{
					TcpClient.Dispose();
					TcpClient = null;
					return false;
				}

				// DropConnection is rearmed only after the connect succeeds.
				Interlocked.Exchange(ref _dropStarted, 0);

				Configure(TcpClient, KeepAliveMilliseconds, KeepAliveIntervalMilliseconds);

			}
			catch (Exception)
			{
				return false;
			}

			// Runs outside the try, so a failure to start reading goes through DropConnection
			// inside StartReceive.
			StartReceive();

			return Connected;
		}

		/// <summary>
		/// Applies the settings to the client's underlying socket; a null client throws
		/// ArgumentNullException.
		/// </summary>
		public static void Configure(TcpClient client, uint keepAliveTimeMs, uint keepAliveIntervalMs)
		{
			if (client == null)
				throw new ArgumentNullException(nameof(client));

			Configure(client.Client, keepAliveTimeMs, keepAliveIntervalMs);
		}

		public static void Configure(Socket socket, uint keepAliveTimeMs, uint keepAliveIntervalMs)
		{
			if (socket == null)
				throw new ArgumentNullException(nameof(socket));

			// Disables Nagle's algorithm, so small command frames are sent at once instead of
			// being held for coalescing.
			socket.NoDelay = true;

			// Fills the Windows tcp_keepalive structure for SIO_KEEPALIVE_VALS: three 32-bit
			// values in native byte order, in the order on/off, idle time and interval. With
			// Open's values the bytes at offset 4 encode 60000 and those at offset 8 encode 10000.
			byte[] keepAliveValues = new byte[12]; // 3 × 4-byte uint

			BitConverter
				.GetBytes(1u) // onoff = 1 to turn keep-alive on
				.CopyTo(keepAliveValues, 0);

			BitConverter
				.GetBytes(keepAliveTimeMs) // keepalivetime
				.CopyTo(keepAliveValues, 4);

			BitConverter
				.GetBytes(keepAliveIntervalMs) // keepaliveinterval
				.CopyTo(keepAliveValues, 8);

			socket.IOControl(IOControlCode.KeepAliveValues, keepAliveValues, null);
		}

		/// <summary>
		/// Returns true when no connection remains; the drop does nothing if one has already run.
		/// </summary>
		public bool Close()
		{
			DropConnection();
			return !Connected;
		}

		/// <summary>
		/// Returns success once every byte has been handed to the socket; no reply is awaited, and
		/// the message slot of the result is always null here. A closed link fails at once. Any
		/// exception drops the connection and returns a failed result.
		/// </summary>
		public SendCommandCompletedArgs SendCommand(ISerialCommand command)
		{
			if (!Connected)
				return new SendCommandCompletedArgs(false, null, command);

			try
			{
				lock (_sendRootLock)
				{
					LastSerialCommand = command;

					byte[] data = command.ToByteArray();
					SendAllBytes(data);

					return new SendCommandCompletedArgs(true, null, command);
				}
			}
			catch (Exception)
			{
				DropConnection();
				return new SendCommandCompletedArgs(false, null, command);
			}
		}

		/// <summary>
		/// Loops because Socket.Send can accept fewer bytes than asked. For example, 10 bytes
		/// accepted as 6 and then 4 move offset from 0 to 6 to 10. A non-positive count throws into
		/// the caller's catch.
		/// </summary>
		private void SendAllBytes(byte[] data)
		{
			int offset = 0;
			while (offset < data.Length)
			{
				int bytesSent = TcpClient.Client.Send(data, offset, data.Length - offset, SocketFlags.None);
				if (bytesSent <= 0)
					throw new SocketException();
				offset += bytesSent;
			}
		}

		/// <summary>
		/// Starts the send and returns at once. EndSend swallows completion errors, so only a
		/// failure while starting the send drops the connection. On a closed link it does nothing.
		/// </summary>
		public void SendCommandAsync(ISerialCommand command)
		{
			if (!Connected) return;

			try
			{
				 lock (_sendRootLock)
				 {
				 	LastSerialCommand = command;

				 	byte[] data = command.ToByteArray();
				 	TcpClient?.Client?.BeginSend(data, 0, data.Length, SocketFlags.None, EndSend, null);
				 }
			}
			catch
			{
				DropConnection();
			}
		}

		public void ChangeMessageFactory(ISerialMessageFactory messageFactory)
		{
			_messageFactory = messageFactory;
		}

		/// <summary>
		/// Defaults to a hail-message factory; ChangeMessageFactory replaces it and
		/// GetMessageFactory returns the current one.
		/// </summary>
		private ISerialMessageFactory _messageFactory = new ZigbeeHailMessageFactory();

		public ISerialMessageFactory GetMessageFactory()
		{
			return _messageFactory;
		}

		#endregion Public Methods

		/// <summary>
		/// Completion errors are ignored here, so a broken link is only noticed by a later receive
		/// or send.
		/// </summary>
		private void EndSend(IAsyncResult ar)
		{
			try
			{
				TcpClient?.Client?.EndSend(ar);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Issues one read and passes the buffer as the async state, so DataReceived can copy from
		/// it. DataReceived calls this again after each chunk, which forms the receive loop.
		/// </summary>
		private void StartReceive()
		{
			var buffer = new byte[BufferSize];
			try
			{
				TcpClient?.Client?.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, DataReceived, buffer);
			}
			catch
			{
				DropConnection();
			}
		}

		private void DataReceived(IAsyncResult ar)
		{
			if(TcpClient == null)	// may have lost connection while receiving
				return;

			int dataRead = 0;
			try
			{
				// A failure here is reported through the mail helper on a background task, and
				// then the connection is dropped.
				dataRead = TcpClient.Client.EndReceive(ar);
			}
			catch (Exception e)
			{
				Task.Run(() => SmtpHelper.InstanceSmtp.SendException(e, "error@company.example", string.Format("TcpCcm DataReceived() Exception, dataRead={0}", dataRead)));
				DropConnection();
				return;
			}

			// connection lost?
			if (dataRead == 0)
			{
				// A zero-byte read is the peer's orderly shutdown.
				DropConnection();
				return;
			}

			// Copies only the bytes read, for example 37 of 8192, so the parser never sees
			// leftover buffer contents.
			byte[] receivedByte = ((byte[])ar.AsyncState).Take(dataRead).ToArray();
			// After a drop the queue refuses items; the check and the catch cover a drop that
			// races this add.
			if (_receiveQueue != null && !_receiveQueue.IsAddingCompleted)
			{
				try
				{
					_receiveQueue.Add(receivedByte);
				}
				catch (Exception)
				{
				}
			}

			// The next read is issued only after this chunk is queued, so chunks reach the parser
			// in arrival order.
			StartReceive();
		}

		private BlockingCollection<byte[]> _receiveQueue;
		private CancellationTokenSource _receiveCancellationTokenSource;
		/// <summary>
		/// Serializes both send paths, so the bytes of different commands never interleave and
		/// LastSerialCommand matches the last bytes sent.
		/// </summary>
		private readonly object _sendRootLock = new object();
		/// <summary>
		/// Runs on the long-running task started by Open, so the message events fire on this
		/// thread. It ends when DropConnection completes adding or cancels the token. A parser
		/// exception is swallowed for that chunk only, and the loop goes on.
		/// </summary>
		private void ProcessQueue(CancellationToken token)
		{
			try
			{
				foreach (var bytes in _receiveQueue.GetConsumingEnumerable(token))
				{
					if (token.IsCancellationRequested)
						break;

					try
					{
						_xBeeFrameParser.Read(bytes);
					}
					catch (Exception)
					{
					}
				}
			}
			catch (OperationCanceledException)
			{
			}
		}

		private void DropConnection()
		{
			// Only one caller per connection gets past this, whichever of a failed send, a read
			// error, Close, Open or Dispose comes first.
			if (Interlocked.Exchange(ref _dropStarted, 1) == 1)
				return;

			// Stops the consumer first: no more chunks are accepted, and the consuming loop ends.
			_receiveQueue?.CompleteAdding();
			_receiveCancellationTokenSource?.Cancel();

			// A socket already reported as disconnected is not closed, only released.
			if (!Connected)
			{
				TcpClient = null;
				OnDrop();
				return;
			}

			// The client is detached before closing, so concurrent readers of TcpClient see null
			// rather than a closing client.
			TcpClient client = TcpClient;
			TcpClient = null;
			try
			{
				client?.GetStream().Close();
				client?.Close();
			}
			catch
			{
			}
			OnDrop();
		}

		/// <summary>
		/// Passes this instance as both sender and argument.
		/// </summary>
		protected virtual void OnDrop()
		{
			LostPortConnection?.Invoke(this, this);
		}

		private void OnMessageReceived(BaseRxXBeeFrame baseXbeeFrame)
		{
			// Without an XbeeMessageReceived subscriber no hail message is built, so
			// MessageReceived does not fire either.
			if (XbeeMessageReceived == null)
				return;

			// Only 64-bit-address receive frames are decoded; other frame types, and frames the
			// builder returns null for, are dropped.
			var frame = baseXbeeFrame as RxXBeeFrame64BitAddress;
			if (frame == null)
				return;

			ZigbeeHailMessage zigbeeHailMessage = ZigbeeHailMessageBuilder.Factory(frame);
			if (zigbeeHailMessage == null)
				return;

			OnMessageReceived(zigbeeHailMessage);

		}

		protected virtual void OnMessageReceived(ISerialMessage message)
		{
			MessageReceived?.Invoke(message);
		}

		public bool IsPortMatch(string comPort)
		{
			return ComPort.EndsWith(comPort);
		}

		/// <summary>
		/// Runs on the ProcessQueue thread for each complete frame: the raw frame goes out first,
		/// then the decoded message if there is one.
		/// </summary>
		private void _xBeeFrameParser_XBeeFrameRecieved(object sender, RxXBeeFrameEventArgs e)
		{
			XbeeMessageReceived?.Invoke(this, new XbeeEventArgs
			{
				BaseRxXBeeFrame = e.BaseRxXBeeFrame
			});

			OnMessageReceived(e.BaseRxXBeeFrame);
		}

		#region IDisposable

		protected bool Disposed;

		/// <inheritdoc />
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <inheritdoc />
		protected virtual void Dispose(bool disposing)
		{
			// The lock makes cleanup run once under concurrent Dispose calls. Cleanup drops the
			// connection, which raises LostPortConnection if no drop has run yet.
			lock (this)
			{
				// already disposed
				if (Disposed)
					return;
				if (disposing)
				{
					// get rid of managed resources
					_xBeeFrameParser.XBeeFrameReceived -= _xBeeFrameParser_XBeeFrameRecieved;
					_xBeeFrameParser = null;
					DropConnection();
				}

				Disposed = true;
			}
		}

		#endregion
	}
}
