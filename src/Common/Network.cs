/*
 * Reads local network settings through the Windows IP Helper API by platform invoke.
 * Get_IpAddrTable fills its two ref strings with the dotted IPv4 address and mask from the first
 * row of the IPv4 address table. Get_AdaptersAddresses fills its ref strings with a DNS server
 * address and the MAC of the first adapter. Both ask the API for a buffer size, allocate unmanaged
 * memory with Marshal.AllocHGlobal, then copy native records out with Marshal.PtrToStructure. The
 * nested structs and class mirror native layouts field for field, so their field order and sizes
 * must not change.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;

namespace MaskFit.Common
{
    class Network
    {
        /// <summary>
        /// Members take consecutive values from 0, and IP_ADAPTER_UNICAST_ADDRESS fields of these
        /// enum types are marshaled as those integers, so their order must stay as it is.
        /// </summary>
        public enum IP_DAD_STATE
        {
            IpDadStateInvalid = 0,
            IpDadStateTentative,
            IpDadStateDuplicate,
            IpDadStateDeprecated,
            IpDadStatePreferred
        }
        public enum IP_PREFIX_ORIGIN
        {
            IpPrefixOriginOther = 0,
            IpPrefixOriginManual,
            IpPrefixOriginWellKnown,
            IpPrefixOriginDhcp,
            IpPrefixOriginRouterAdvertisement
        }
        public enum IP_SUFFIX_ORIGIN
        {
            IpSuffixOriginOther = 0,
            IpSuffixOriginManual,
            IpSuffixOriginWellKnown,
            IpSuffixOriginDhcp,
            IpSuffixOriginLinkLayerAddress,
            IpSuffixOriginRandom
        }

        /// <summary>
        /// Declared as a class, so each PtrToStructure call returns a new object. Its IntPtr fields
        /// point into the unmanaged buffer it was copied from and are valid only while that buffer
        /// stays allocated.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public class IP_ADAPTER_ADDRESSES
        {
            public uint Length;
            public uint IfIndex;
            /// <summary>
            /// Points to the next adapter record in the same buffer; null ends the list.
            /// </summary>
            public IntPtr Next;
            public IntPtr AdapterName;
            public IntPtr FirstUnicastAddress;
            public IntPtr FirstAnycastAddress;
            public IntPtr FirstMulticastAddress;
            public IntPtr FirstDnsServerAddress;

            public IntPtr DnsSuffix;
            public IntPtr Description;
            public IntPtr FriendlyName;
            /// <summary>
            /// Fixed eight-byte array matching MAX_ADAPTER_ADDRESS_LENGTH; only the first
            /// PhysicalAddressLength bytes hold the hardware address.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PhysicalAddress;
            public uint PhysicalAddressLength;
            public uint flags;
            public uint Mtu;
            public uint IfType;
            public uint OperStatus;
            public uint Ipv6IfIndex;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] ZoneIndices;
            public IntPtr FirstPrefix;
        }
        public enum SCOPE_LEVEL
        {
            ScopeLevelInterface = 1,
            ScopeLevelLink = 2,
            ScopeLevelSubnet = 3,
            ScopeLevelAdmin = 4,
            ScopeLevelSite = 5,
            ScopeLevelOrganization = 8,
            ScopeLevelGlobal = 14
        }

        /// <summary>
        /// Bit values that can be OR-ed together for the Flags argument of GetAdaptersAddresses,
        /// e.g. SKIP_ANYCAST | SKIP_MULTICAST gives 6.
        /// </summary>
        public enum GAA_FLAGS
        {
            /// <summary>
            /// GAA_FLAG_DEFAULT = 0
            /// </summary>
            GAA_FLAG_DEFAULT = 0,
            /// <summary>
            /// GAA_FLAG_SKIP_UNICAST = 1
            /// </summary>
            GAA_FLAG_SKIP_UNICAST = 1,
            /// <summary>
            /// GAA_FLAG_SKIP_ANYCAST = 2
            /// </summary>
            GAA_FLAG_SKIP_ANYCAST = 2,
            /// <summary>
            /// GAA_FLAG_SKIP_MULTICAST = 4
            /// </summary>
            GAA_FLAG_SKIP_MULTICAST = 4,
            /// <summary>
            /// GAA_FLAG_SKIP_DNS_SERVER = 8
            /// </summary>
            GAA_FLAG_SKIP_DNS_SERVER = 8,
            /// <summary>
            /// GAA_FLAG_INCLUDE_PREFIX = 16
            /// </summary>
            GAA_FLAG_INCLUDE_PREFIX = 16,
            /// <summary>
            /// GAA_FLAG_SKIP_FRIENDLY_NAME = 32
            /// </summary>
            GAA_FLAG_SKIP_FRIENDLY_NAME = 32,
            /// <summary>
            /// GAA_FLAG_INCLUDE_WINS_INFO = 64
            /// </summary>
            GAA_FLAG_INCLUDE_WINS_INFO = 64,
            /// <summary>
            /// GAA_FLAG_INCLUDE_GATEWAYS = 128
            /// </summary>
            GAA_FLAG_INCLUDE_GATEWAYS = 128,
            /// <summary>
            /// GAA_FLAG_INCLUDE_ALL_INTERFACES = 0x0100
            /// </summary>
            GAA_FLAG_INCLUDE_ALL_INTERFACES = 0x0100,
            /// <summary>
            /// GAA_FLAG_INCLUDE_ALL_COMPARTMENTS = 0x0200
            /// </summary>
            GAA_FLAG_INCLUDE_ALL_COMPARTMENTS = 0x0200,
            /// <summary>
            /// GAA_FLAG_INCLUDE_TUNNEL_BINDINGORDER = 0x0400
            /// </summary>
            GAA_FLAG_INCLUDE_TUNNEL_BINDINGORDER = 0x0400,
        }

        /// <summary>
        /// IpHlpConstants is a class of IpHlp Constants.
        /// </summary>
        public class IpHlpConstants
        {
            /// <summary>
            /// MAX_ADAPTER_NAME = 128
            /// </summary>
            public const int MAX_ADAPTER_NAME = 128;
            /// <summary>
            /// MAX_ADAPTER_NAME_LENGTH = 256
            /// </summary>
            public const int MAX_ADAPTER_NAME_LENGTH = 256;
            /// <summary>
            /// MAX_ADAPTER_DESCRIPTION_LENGTH = 128
            /// </summary>
            public const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
            /// <summary>
            /// MAX_ADAPTER_ADDRESS_LENGTH = 8
            /// </summary>
            public const int MAX_ADAPTER_ADDRESS_LENGTH = 8;
            /// <summary>
            /// ERROR_BUFFER_OVERFLOW = 111
            /// </summary>
            public const uint ERROR_BUFFER_OVERFLOW = 111;
            /// <summary>
            /// ERROR_SUCCESS = 0 
            /// </summary>
            public const int ERROR_SUCCESS = 0;
        }
        /// <summary>
        /// The head of Length, Flags, Next and Address is shared with
        /// IP_ADAPTER_DNS_SERVER_ADDRESS, so both lists are walked the same way through Next.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct IP_ADAPTER_UNICAST_ADDRESS
        {
            public uint Length;
            public uint Flags;
            public IntPtr Next;
            public SOCKET_ADDRESS Address;

            public IP_PREFIX_ORIGIN PrefixOrigin;
            public IP_SUFFIX_ORIGIN SuffixOrigin;
            public IP_DAD_STATE DadState;
            public uint ValidLifetime;
            public uint PreferredLifetime;
            public uint LeaseLifetime;
            public byte OnLinkPrefixLength;
        }

        /// <summary>
        /// The IP_ADAPTER_DNS_SERVER_ADDRESS structure specifies the address of a DNS server for a particular network adapter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct IP_ADAPTER_DNS_SERVER_ADDRESS
        {
            public uint Length;
            public uint Flags;
            /// <summary>
            /// Next links to the following DNS server entry in the same unmanaged buffer; null ends
            /// the list.
            /// </summary>
            public IntPtr Next;
            public SOCKET_ADDRESS Address;
        }
        [StructLayout(LayoutKind.Sequential)]
        public struct SOCKADDR
        {
            public int sa_family;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] sa_data;
        }
        /// <summary>
        /// No StructLayout is given, but C# structs default to sequential layout. The 8-byte
        /// sa_family spans the family, port and flow-info fields at the start of a sockaddr_in6, so
        /// sa_data lines up with the 16 address bytes.
        /// </summary>
        public struct SOCKADDRIPV6
        {
               public long sa_family;
            
               [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
               public byte[] sa_data;
        }
        /// <summary>
        /// lpSockAddr points to a socket address of iSockaddrLength bytes. Its leading family field
        /// decides whether it is read as SOCKADDR or as SOCKADDRIPV6.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public struct SOCKET_ADDRESS
        {
            public IntPtr lpSockAddr;
            public int iSockaddrLength;
        }

        /// <summary>
        /// Mirrors one 24-byte row of the IPv4 address table: five 32-bit fields, then two 16-bit
        /// fields. _address and _mask hold their bytes in network order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public struct MIB_IPADDRROW
        {
            public UInt32 _address;
            public UInt32 _index;
            public UInt32 _mask;
            public UInt32 _broadcastAddress;
            public UInt32 _reassemblySize;
            public UInt16 _unused1;
            public UInt16 _type;
        };

        /// <summary>
        /// When the buffer is too small, returns ERROR_BUFFER_OVERFLOW and writes the required size
        /// into pOutBufLen. A Family of 0 (AF_UNSPEC) requests both IPv4 and IPv6 adapters.
        /// </summary>
        [DllImport("iphlpapi.dll", CharSet = CharSet.Auto)] 
        private static extern uint GetAdaptersAddresses(uint Family, uint Flags,
            IntPtr Reserved, IntPtr pAdapterAddresses,
            ref uint pOutBufLen);

        /// <summary>
        /// When called with a null buffer, reports the needed size through pdwSize. A bOrder of
        /// false leaves the rows unsorted.
        /// </summary>
        [DllImportAttribute("iphlpapi.dll", EntryPoint = "GetIpAddrTable", SetLastError = true)]
        private static extern int GetIpAddrTable(IntPtr pIpAddrTable, ref int pdwSize,
            bool bOrder);
        
        public void Get_IpAddrTable(ref string IPAddr, ref string MaskAddr)
        {
            IntPtr buf = IntPtr.Zero;
            int dwSize = 0;

            // This first call only measures the table: its return value is ignored, and dwSize
            // receives the number of bytes the table needs.
            GetIpAddrTable(IntPtr.Zero, ref dwSize, false);

            buf = Marshal.AllocHGlobal(dwSize);

            int ret = GetIpAddrTable(buf, ref dwSize, false);
            // Any nonzero status becomes a Win32Exception carrying that error code.
            if (ret != 0)
            {
                throw new System.ComponentModel.Win32Exception(ret);
            }

            int rowsize = Marshal.SizeOf(typeof(MIB_IPADDRROW));
            // The table starts with a 4-byte entry count, so the rows begin 4 bytes past buf. With
            // 24-byte rows, row 2 sits at buf + 4 + 48.
            int rowCount = Marshal.ReadInt32(buf);
            IntPtr temprow = (IntPtr)((long)buf + 4);
            for (int count = 0; count < rowCount; count++)
            {
                IntPtr temprow2 = temprow + count * rowsize;
                MIB_IPADDRROW currow = (MIB_IPADDRROW)Marshal.PtrToStructure(temprow2, typeof(MIB_IPADDRROW));
             
                IPAddr = IPToString(IPAddress.NetworkToHostOrder((Int32)currow._address));
                MaskAddr = IPToString(IPAddress.NetworkToHostOrder((Int32)currow._mask));

                // Only the first row is used, whichever interface the table lists first. With zero
                // rows, both ref strings keep the values passed in.
                break;
            }

            if (buf != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buf);
            }
        }
        /// <summary>
        /// Prints the most significant byte first. The &amp; 0xFF keeps each octet within 0 to 255,
        /// even for negative input where the arithmetic shift brings in sign bits.
        /// </summary>
        private static string IPToString(Int32 ipaddr)
        {
            return string.Format("{0}.{1}.{2}.{3}", (ipaddr >> 24) & 0xFF, (ipaddr >> 16) & 0xFF, (ipaddr >> 8) & 0xFF, (ipaddr >> 0) & 0xFF);
        }

        public void Get_AdaptersAddresses(ref string DNS, ref string MAC)
        {
            List<IP_ADAPTER_ADDRESSES> _ip_adapter_list = new List<IP_ADAPTER_ADDRESSES>();

            // Starts with room for one record. If the API needs more, it reports
            // ERROR_BUFFER_OVERFLOW along with the required size, and the block is freed and
            // reallocated at that size for a single retry.
            uint outBufLen = (uint)Marshal.SizeOf(typeof(IP_ADAPTER_ADDRESSES));

            IntPtr ptr = Marshal.AllocHGlobal((int)outBufLen);

            uint pret = GetAdaptersAddresses(0, 0, IntPtr.Zero, ptr, ref outBufLen);
            if ((pret == IpHlpConstants.ERROR_BUFFER_OVERFLOW))
            {
                Marshal.FreeHGlobal(ptr);
                ptr = Marshal.AllocHGlobal((int)outBufLen);
                pret = GetAdaptersAddresses(0, 0, IntPtr.Zero, ptr, ref outBufLen);
            }

            // Any other status, including a second overflow, ends in the Win32Exception of the
            // else branch.
            if ((pret == IpHlpConstants.ERROR_SUCCESS) && (ptr != IntPtr.Zero))
            {
                IntPtr curpAdapterAddresses = ptr;

                IP_ADAPTER_ADDRESSES pCurrentAdapterAddress;
                // Copies each native adapter record into a managed object until Next is null. The
                // loop runs at least once, starting with the record at the start of the buffer.
                do
                {
                    pCurrentAdapterAddress = new IP_ADAPTER_ADDRESSES();
                    pCurrentAdapterAddress = (IP_ADAPTER_ADDRESSES)Marshal.PtrToStructure(curpAdapterAddresses, typeof(IP_ADAPTER_ADDRESSES));

                    _ip_adapter_list.Add(pCurrentAdapterAddress);
                    curpAdapterAddresses = pCurrentAdapterAddress.Next;

                }
                while (curpAdapterAddresses != IntPtr.Zero);

                // Only the first adapter is examined, because the body ends with a break after MAC
                // is set.
                foreach (IP_ADAPTER_ADDRESSES currentAdapterAddress in _ip_adapter_list)
                {
                    IP_ADAPTER_DNS_SERVER_ADDRESS DNS_address = new IP_ADAPTER_DNS_SERVER_ADDRESS();
                    IntPtr ldns = currentAdapterAddress.FirstDnsServerAddress;
                    // An adapter with no DNS servers goes straight to the MAC formatting, leaving
                    // DNS unchanged.
                    if((ldns != IntPtr.Zero))
                    do
                    {
                        DNS_address = (IP_ADAPTER_DNS_SERVER_ADDRESS)Marshal.PtrToStructure(ldns, typeof(IP_ADAPTER_DNS_SERVER_ADDRESS));
                        SOCKET_ADDRESS temp_saddr = DNS_address.Address;
                        ldns = DNS_address.Next;

                        IPAddress serverIP = null;
                        // sa_family reads four bytes, covering both the two-byte family and the
                        // two-byte port that follows it in a sockaddr_in. The test against 2
                        // (AF_INET) therefore matches only when those port bytes are zero, and
                        // sa_data then lines up with the four IPv4 address bytes.
                        SOCKADDR temp_addr = (SOCKADDR)Marshal.PtrToStructure(temp_saddr.lpSockAddr, typeof(SOCKADDR));
                        if (temp_addr.sa_family == 2)
                        {
                            //.IS IPv4 Address
                            serverIP = new IPAddress(temp_addr.sa_data);
                            DNS = serverIP.ToString();

                            // In a do-while, continue jumps to the while test. The walk therefore
                            // moves to the next server while the address does not start with 255
                            // and stops at one that does, so DNS ends as the last IPv4 server
                            // visited.
                            if (DNS.Substring(0, 3) != "255") continue;
                            break;
                        }
                        else if(temp_addr.sa_family == 23)
                        {
                            //.IS IPv6 Address
                            SOCKADDRIPV6 temp6_addr = (SOCKADDRIPV6)Marshal.PtrToStructure(temp_saddr.lpSockAddr, typeof(SOCKADDRIPV6));
                            // IPv6 servers are parsed but never written to DNS.
                            serverIP = new IPAddress(temp6_addr.sa_data);
                        }
                        // A family other than 2 or 23 leaves serverIP null, which throws here.
                        if (serverIP == null)
                            throw new MemberAccessException("Could not parse the interface's IP Address.");
                    } while (ldns != IntPtr.Zero);

                    // Formats the first six bytes of PhysicalAddress as lowercase hex pairs, e.g.
                    // 00:1a:2b:3c:4d:5e, whatever PhysicalAddressLength says.
                    MAC = string.Format("{0:x2}:{1:x2}:{2:x2}:{3:x2}:{4:x2}:{5:x2}",
                    currentAdapterAddress.PhysicalAddress[0], currentAdapterAddress.PhysicalAddress[1],
                    currentAdapterAddress.PhysicalAddress[2], currentAdapterAddress.PhysicalAddress[3],
                    currentAdapterAddress.PhysicalAddress[4], currentAdapterAddress.PhysicalAddress[5]);

                    break;
                }
            }
            else
                throw new Win32Exception((int)pret, "GetAdaptersAddresses did not return ERROR_SUCCESS.");
        }
    }
}
