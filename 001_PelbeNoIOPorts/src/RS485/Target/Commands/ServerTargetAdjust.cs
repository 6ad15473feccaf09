/*
 * Builds one command that can change a target's LED, speaker and IR emitter together. Each setting
 * adds its own entries to the payload in the fixed order LED, speaker, IR. A setting left at
 * NoChange adds nothing, so with all three at NoChange the payload is empty.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerTargetAdjust : TargetCommand
    {
        #region Constructors
        /// <summary>
        /// Uses a fixed destination address string, and gets the ClientAcknowledge reply type from
        /// the other constructor.
        /// </summary>
        public ServerTargetAdjust() : this("FFFFFFF")
        {
        }

        public ServerTargetAdjust(string destinationAddress) : base(destinationAddress, TargetMessageType.ClientAcknowledge)
        {
           
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Target LED mode
        /// </summary>
        public LEDMode LEDMode { get; set; }
        /// <summary>
        /// Number of times to blink if flashing in 10 Hz interval
        /// </summary>
        public byte LEDParameter { get; set; }
        /// <summary>
        /// Target speaker mode
        /// </summary>
        public SpeakerMode SpeakerMode { get; set; }
        /// <summary>
        /// The amount of times the bell rings if ringing
        /// </summary>
        public byte SpeakerParamater { get; set; }
        /// <summary>
        /// Turn on IR emitter ability to transmit
        /// </summary>
        public IRState IRState { get; set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();

            // Off is not sent as the LED mode value itself; it becomes the
            // turn-off-unconditionally code with a zero parameter. For example, LEDMode Off with
            // speaker and IR at NoChange gives two entries: that code, then 0x00.
            if (LEDMode == LEDMode.Off)
            {
                data.AddAsciiByte((byte) TargetCommandType.TurnOffUnconditionally);
                data.AddAsciiByte(0x00);
            }
            else if (LEDMode != LEDMode.NoChange)
            {
                // Any other mode uses the LEDMode value itself as the code, followed by
                // LEDParameter.
                data.AddAsciiByte((byte)LEDMode);
                data.AddAsciiByte(LEDParameter);
            }

            // Speaker handling mirrors the LED branch, with MakeSilent and a zero parameter
            // standing in for Off.
            if (SpeakerMode == SpeakerMode.Off)
            {
                data.AddAsciiByte((byte) TargetCommandType.MakeSilent);
                data.AddAsciiByte(0x00);
            }
            else if (SpeakerMode != SpeakerMode.NoChange)
            {
                data.AddAsciiByte((byte)SpeakerMode);
                data.AddAsciiByte(SpeakerParamater);
            }

            if (IRState != IRState.NoChange)
            {
                // The IR setting is a single entry with no parameter after it.
                data.AddAsciiByte((byte)IRState);
            }

            return data.ToArray();
        }
        #endregion
    }
}
