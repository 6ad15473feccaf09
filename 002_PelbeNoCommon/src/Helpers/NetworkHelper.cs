/*
 * Looks up the MAC address for an IPv4 address by running the ping and arp command-line tools and
 * reshaping the arp output.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace PelbeNo.Common.Helpers
{
    public class NetworkHelper
    {
        public const string IpAddressRegEx = @"^((25[0-5]|(2[0-4]|1\d|[1-9]|)\d)\.?\b){4}$";


        public static string GetMacAddress(string ipAddress)
        {
            // Anything other than four dotted decimal octets from 0 to 255 returns null before any
            // process starts.
            if (ipAddress == null || !Regex.IsMatch(ipAddress, IpAddressRegEx))
            {
                return null;
            }

            // Ping's the local network, so we can use the ArpTable. We don't use the return, so we ignore it.
            new Process { StartInfo = { FileName = "ping", Arguments = ipAddress, UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true } }.Start();

            var pProcess = new Process()
            {
                StartInfo =
                {
                    FileName = "arp",
                    Arguments = "-a " + ipAddress,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };
            pProcess.Start();
            // The output is split on dashes; the address is rebuilt from the last two characters
            // of index 3, indexes 4 to 7, and the first two characters of index 8, joined with
            // colons and upper-cased.
            string[] strOutput = pProcess.StandardOutput.ReadToEnd().Split('-');
            return strOutput.Length < 8 ? null : (strOutput[3].Substring(Math.Max(0, strOutput[3].Length - 2)) + ":" + strOutput[4] + ":" + strOutput[5] + ":" + strOutput[6] + ":" + strOutput[7] + ":" + strOutput[8].Substring(0, 2)).ToUpper();
        }
    }
}
