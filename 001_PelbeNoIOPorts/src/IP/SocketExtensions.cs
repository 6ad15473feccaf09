/*
 * Connects a socket with a time limit: on timeout or any exception the socket is closed and false
 * is returned, so after a false result the socket cannot be reused.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace PelbeNo.IO.Ports.IP
{
    public static class SocketExtensions
    {
        public static bool ConnectTimeout(this Socket socket, EndPoint endpoint, TimeSpan timeout)
        {
            try
            {
                var asyncResult = socket.BeginConnect(endpoint, null, null);
                if (asyncResult.AsyncWaitHandle.WaitOne(timeout, true))
                {
                    socket.EndConnect(asyncResult);
                    return true;
                }
                socket.Close();
                return false;
            }
            catch
            {
                socket.Close();
                return false;
            }
        }
    }
}
