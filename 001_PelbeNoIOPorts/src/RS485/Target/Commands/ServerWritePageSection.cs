/*
 * Sends one section of a page to a target and expects a ClientAcknowledge within 1500 ms. The
 * payload is the PageSection value followed by every byte of SectionData, each added through
 * AddAsciiByte. No command code comes before the section.
 */
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace PelbeNo.IO.Ports.RS485.Target.Commands
{
    [ExcludeFromCodeCoverage]
    public class ServerWritePageSection : TargetCommand
    {
        #region Constructors
        public ServerWritePageSection(string destinationAddress, PageSection section, byte[] sectionData) : base(destinationAddress, TargetMessageType.ClientAcknowledge)
        {
            Section = section;
            SectionData = sectionData;
            ResponseTimeoutMilliseconds = 1500;
        }
        #endregion

        #region Public Properties
        public PageSection Section { get; private set; }
        public byte[] SectionData { get; private set; }
        #endregion

        #region Public Methods
        protected override byte[] GetCommandData()
        {
            var data = new System.Collections.Generic.List<byte>();
            data.AddAsciiByte((byte)Section);
            
            // The length of SectionData is not checked. An empty array sends only the section
            // entry. A null array throws NullReferenceException here, when the payload is built,
            // not in the constructor.
            foreach (var datum in SectionData)
            {
                data.AddAsciiByte(datum);
            }
            
            return data.ToArray();
        }
        #endregion
    }
}
