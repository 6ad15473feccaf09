/*
 * Holds one discovered network service: a display name, a primary address plus an address list, an
 * optional port, a MAC, a version and free-form properties.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace PelbeNo.IO.Ports.IP
{
    public class MdnsResult
    {
        public string DisplayName { get; set; }

        public IPAddress IPAddress { get; set; }

        public List<IPAddress> IPAddresses { get; set; } = new List<IPAddress>();

        public int? Port { get; set; }

        public string MacAddress { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Keys compare case-insensitively, so "Version" and "version" name one entry; a dictionary
        /// assigned by a caller replaces this comparer.
        /// </summary>
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
