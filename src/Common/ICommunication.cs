/*
 * Declares a disposable link contract that mixes serial-port style members (line and byte I/O,
 * timeouts, RTS and CTS lines, encoding, out-buffer discard) with UDP sending, connect and
 * disconnect control, and queries for an SSID list and a MAC address.
 */
using MaskFit.Models.Settings;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;

namespace MaskFit.Common
{
    public interface ICommunication : IDisposable
    {
        PCToolSettings.Connection Connection { get; }
        string Medium { get; }
        string ReadLine();
        void WriteLine(string text);
        string NewLine { get; set; }
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }
        bool RtsEnable { get; set; }
        bool CtsHolding { get; }
        Encoding Encoding { get; set; }
        void Write(byte[] buffer, int offset, int count);
        void SendUDP(string message);
        void DiscardOutBuffer();
        /// <summary>
        /// Connect reports success as a bool, and IsConnected can be read on its own afterwards.
        /// </summary>
        bool Connect();
        void Disconnect();
        bool IsConnected { get; }
        int IsState { get; }
        List<string> GetSSID();
        string GetMAC();
    }
}
