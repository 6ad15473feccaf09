/*
 * Resends server flash commands that need an acknowledgement, on a thread-pool loop, until a
 * matching client acknowledgement from the event hub removes each one. Add appends a command under
 * a lock on this instance and signals the event that wakes the loop. Each pass copies the list,
 * sends every copied command with 25 ms between them, then pauses 100 ms and repeats. When the
 * list is empty the loop resets the event and blocks until the next Add. Stop and Dispose set the
 * cancel flag that ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages ;

namespace TalroDor.Desktop.ViewModels.Helpers
{
  public class ServerFlashAndAcknowledgementSenderCollection : IDisposable
  {
    private readonly List<ServerFlash> _commands = new List<ServerFlash>();
    private readonly ManualResetEvent _threadControl = new ManualResetEvent(false);
    private bool _cancelled;

    private readonly PelbeNo.Common.IEventHub _eventHub;

    public ServerFlashAndAcknowledgementSenderCollection()
      : this(PelbeNo.Common.Container.GetObject<PelbeNo.Common.IEventHub>())
    {
    }

    public ServerFlashAndAcknowledgementSenderCollection(IEventHub eventHub)
    {
      _eventHub = eventHub;
      
      _eventHub.Subscribe<ClientAcknowledgment>(OnClientAcknowledgment);
      // The subscription is made before the loop starts, so an acknowledgement that arrives during
      // the first pass can already remove its command.
      ThreadPool.QueueUserWorkItem(s => SendThread());
      
    }

    public void Add(string destinationAddress, ServerFlashType serverFlashType)
    {
      var serverFlash = new ServerFlash(destinationAddress, serverFlashType) { RequiresAcknowledgement = true};

      lock (this)
      {
        _commands.Add(serverFlash);
      }

      // Signalling outside the lock wakes the loop if it reset the event on an empty list.
      _threadControl.Set();
    }
    public void Stop()
    {
      _cancelled = true;
      // Setting the event wakes a waiting loop. The loop then runs one more pass and exits at the
      // next check of the flag.
      _threadControl.Set();
    }

    private void SendThread()
    {
      while (!_cancelled && _threadControl.WaitOne())
      {
        ServerFlash[] items;

        lock (this)
        {
          // Sending works on this copy outside the lock, so acknowledgements can remove commands
          // while a pass is still running.
          items = _commands.ToArray();
        }

        if (!items.Any())
        {
          // The event is reset only when nothing is pending, so WaitOne blocks until Add sets it
          // again.
          _threadControl.Reset();
          continue;
        }

        foreach (var item in items)
        {
          item.Send();
          Thread.Sleep(25);
        }

        // With three pending commands, a pass takes at least 3 × 25 + 100 = 175 ms before they are
        // resent.
        Thread.Sleep(100);
      }
    }

    private void OnClientAcknowledgment(ClientAcknowledgment clientAcknowledgment)
    {
      lock (this)
      {
        // A match needs both the packet number and the sender's address. If two pending commands
        // match, only the first is removed.
        var item = _commands.FirstOrDefault(x => x.PacketNumber == clientAcknowledgment.AcknowledgmentNumber && x.DestinationAddress == clientAcknowledgment.SourceAddress);
        if (item != null) _commands.Remove(item);
      }
    }

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

     protected bool Disposed;
    
    // Protected implementation of Dispose pattern. 
    protected virtual void Dispose(bool disposing)
    {
      lock(this)
      {
        if (Disposed)
          return;

        if (disposing)
        {
          _eventHub.Unsubscribe<ClientAcknowledgment>(OnClientAcknowledgment);
          _cancelled = true;
          _threadControl.Dispose();
        }
  
        Disposed = true;
      }
    }

    #endregion
  }
}
