/*
 * Per-source pipeline for incoming hail frames. Add turns a frame into a message and queues it for
 * publishing unless an equal message is still remembered from the last second. One background
 * thread drains that queue and publishes each message. A second thread drops remembered messages
 * once their second has passed. The two queues are shared between the caller and these threads,
 * and a ManualResetEvent wakes each worker.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public class ZigbeeHailHostDeviceThread
    {
        #region Private Members
        readonly ManualResetEvent _duplicateManualResetEvent = new ManualResetEvent(false);
        private readonly ConcurrentQueue<ZigbeeHailMessage> _messageQueue = new ConcurrentQueue<ZigbeeHailMessage>();
        private readonly ManualResetEvent _processMessageHandler = new ManualResetEvent(false);
        private readonly ConcurrentQueue<PerishableZigbeeHailMessage> _perishableZigbeeHailMessages = new ConcurrentQueue<PerishableZigbeeHailMessage>();
        #endregion

        #region Constructors
        public ZigbeeHailHostDeviceThread(string sourceAddress)
        {
            SourceAddress = sourceAddress;

            new Thread(ProcessMessage) {IsBackground = true}.Start();

            new Thread(ClearRawHailMessageDictionary) {IsBackground = true}.Start();
        }
        #endregion

        #region Properties
        public string SourceAddress { get; }
        #endregion

        #region Public Methods
        public void Add(RxXBeeFrame64BitAddress rxXBeeFrame64BitAddress)
        {
            // The factory may return null, and then the frame is ignored and no counters change.
            var zigbeeHailMessage = ZigbeeHailMessageBuilder.Factory(rxXBeeFrame64BitAddress);

            if (zigbeeHailMessage == null) return;

            // Contains scans the queue with PerishableZigbeeHailMessage equality, meaning the same
            // type, packet number and acknowledgement number.
            var perishableZigbeeHailMessage = new PerishableZigbeeHailMessage(zigbeeHailMessage);

            //Only send if it is a new message. No duplicates.
            if (!_perishableZigbeeHailMessages.Contains(perishableZigbeeHailMessage))
            {
                QueueMessage(zigbeeHailMessage);
                _perishableZigbeeHailMessages.Enqueue(perishableZigbeeHailMessage);
            }

            ++Diagnostics.UniqueMessages;
            Diagnostics.IncrementMessage(SourceAddress, zigbeeHailMessage.Type);

            // Wakes the cleanup thread, which resets its event whenever the queue empties.
            _duplicateManualResetEvent.Set();
        }
        public void QueueMessage(ZigbeeHailMessage zigbeeHailMessage)
        {
            _messageQueue.Enqueue(zigbeeHailMessage);
            _processMessageHandler.Set();
        }
        #endregion

        #region Private Methods
        private void ClearRawHailMessageDictionary(object state)
        {
            while (_duplicateManualResetEvent.WaitOne())
            {
                if (!_perishableZigbeeHailMessages.TryPeek(out var temp))
                    _duplicateManualResetEvent.Reset();
                else
                {
                    var remainingTime = temp.RemainingTime;
                    // The head is the oldest entry, and every entry expires one second after
                    // creation, so queue order is expiry order. If the head has time left, the
                    // thread sleeps for that long and then checks again.
                    if (remainingTime.TotalMilliseconds <= 0)
                        _perishableZigbeeHailMessages.TryDequeue(out temp);
                    else
                        Thread.Sleep(remainingTime);
                }
            }

            _duplicateManualResetEvent.Reset();
        }

        private void ProcessMessage(object state)
        {
            while (_processMessageHandler.WaitOne())
            {
                // Drains every queued message before resetting and publishes them in arrival order
                // on this one thread.
                while (_messageQueue.TryDequeue(out var zigbeeHailMessage))
                    zigbeeHailMessage.PublishMessage();

                _processMessageHandler.Reset();
            }
        }
        #endregion
    }
}
