/*
 * Carries raw packet bytes and a text message to event handlers; PacketBytes starts null and
 * Message starts empty.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps
{
    public class IppPacketEventArgs : EventArgs
    {
        private byte[] _packetBytes = null;
        private string _message = string.Empty;
        public byte[] PacketBytes
        {
            get { return _packetBytes; }
            set { _packetBytes = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
