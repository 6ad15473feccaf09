/*
 * Runs SerialPortCommunicator against a socat pseudo-terminal pair. The communicator opens one end
 * as its serial port, while the test reads and writes the other end as a file and plays the
 * infrared device. The constructor starts socat and waits for both links, and Dispose kills socat
 * and deletes the link folder, so each test gets its own pair. The test sends ServerAreYouThere,
 * checks the seven framed bytes that reach the device, writes back a ClientAnnounce frame and
 * waits for the parsed message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Infrared;
using PelbeNo.IO.Ports.Infrared.Commands;
using PelbeNo.IO.Ports.Infrared.Messages;
using Xunit;

namespace PelbeNo.IO.Ports.Tests
{
    /// <summary>
    /// The port is one end of a pseudo-terminal pair made by socat; the test plays the device on
    /// the other end.
    /// </summary>
    public sealed class SerialPortCommunicatorTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pty-" + Guid.NewGuid().ToString("N"));
        private readonly Process _socat;

        public SerialPortCommunicatorTests()
        {
            Directory.CreateDirectory(_folder);
            _socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={PortPath} pty,raw,echo=0,link={DevicePath}") { UseShellExecute = false });
            // Polls up to 50 times at 100 ms, about five seconds, until socat has made both links.
            // If it never does, opening them fails later in the test.
            for (var i = 0; i < 50 && !(File.Exists(PortPath) && File.Exists(DevicePath)); i++)
            {
                Thread.Sleep(100);
            }

            // The shared Container gets a fresh EventHub for each test instance.
            Container.SetObject(new EventHub());
        }

        private string PortPath => Path.Combine(_folder, "port");
        private string DevicePath => Path.Combine(_folder, "device");

        [Fact]
        public void CommandIsWrittenToThePortAndTheDeviceReplyIsParsed()
        {
            using (var device = new FileStream(DevicePath, FileMode.Open, FileAccess.ReadWrite))
            using (var communicator = new SerialPortCommunicator(PortPath, 9600, new InfraredMessageFactory()))
            {
                ClientAnnounce announce = null;
                var received = new ManualResetEventSlim();
                communicator.MessageReceived += m =>
                {
                    announce = m as ClientAnnounce;
                    received.Set();
                };
                // The handler is attached before Open so that a reply arriving at once is not
                // missed.
                Assert.True(communicator.Open());

                new ServerAreYouThere(communicator).Send();

                // Reading loops until all 7 bytes have arrived, because one Read on the
                // pseudo-terminal can return fewer.
                var written = new byte[7];
                var count = 0;
                while (count < written.Length)
                {
                    count += device.Read(written, count, written.Length - count);
                }

                // Four zero data bytes follow the start byte 0x7E and the command 0x01. The last
                // byte, 0x7F, is the byte sum 0x7E + 0x01, the same checksum rule the reply below
                // uses.
                Assert.Equal(new byte[] { 0x7E, 0x01, 0, 0, 0, 0, 0x7F }, written);

                // Announce, software 1.2, then the byte sum as checksum.
                var reply = new byte[] { 0x7E, 0x00, 0x00, 0x01, 0x00, 0x02, 0x81 };
                device.Write(reply, 0, reply.Length);
                device.Flush();

                // The 5-second bound covers the communicator's read and parse of the reply.
                Assert.True(received.Wait(5000));
                Assert.Equal(1, announce.SoftwareVersionMajor);
                Assert.Equal(2, announce.SoftwareVersionMinor);
            }
        }

        public void Dispose()
        {
            // Kill is called only if socat is still running. WaitForExit then ensures the process
            // is gone before the folder with its links is deleted.
            if (!_socat.HasExited)
            {
                _socat.Kill();
            }

            _socat.WaitForExit();
            Directory.Delete(_folder, true);
        }
    }
}
