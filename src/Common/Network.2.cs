using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;

namespace MaskFit.Common
{
    /// <summary>
    /// Wraps the iphlpapi calls that read this device's own IPv4 address, subnet mask, DNS server
    /// and MAC address. The nested structs and enums are marshaled with sequential layout, so field
    /// order, field types and every SizeConst must match the native layout exactly. A reordered or
    /// resized field shifts every field after it. PhysicalAddress uses SizeConst 8, the same figure
    /// as MAX_ADAPTER_ADDRESS_LENGTH, and the two must stay equal. The enum members carry the
    /// native numeric values, so renumbering them changes what is read from unmanaged memory.
    /// </summary>
    class Network{
        #region Definition of content

            #region constant
            /// <summary>
            /// Define constant in IpHlpApi.
            /// </summary>
            public class IpHlpConstants
            {
                /// <summary>
                /// Max length of adapter name.
                /// </summary>
                public const int MAX_ADAPTER_NAME = 128;

                /// <summary>
                /// Max length of adapter name with decoration.
                /// </summary>
                public const int MAX_ADAPTER_NAME_LENGTH = 256;

                /// <summary>
                /// Max length of adapter description.
                /// </summary>
                public const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;

                /// <summary>
                /// Max length of adapter address.
                /// </summary>
                public const int MAX_ADAPTER_ADDRESS_LENGTH = 8;

                /// <summary>
                /// Buffer is too small to store all information.
                /// </summary>
                public const uint ERROR_BUFFER_OVERFLOW = 111;

                /// <summary>
                /// No error.
                /// </summary>
                public const int ERROR_SUCCESS = 0;
            }

            #endregion

            #region StructMarrshal
            
            /// <summary>
            /// SOCKET_ADDRESS (x86)
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public struct SOCKET_ADDRESS
            {
                /// <summary>
                /// Pointer to a sockaddr structure.
                /// </summary>
                public IntPtr lpSockAddr;
                
                /// <summary>
                /// Length of the sockaddr structure, in bytes.
                /// </summary>
                public Int32 iSockaddrLength;
            }

            /// <summary>
            /// SCOPE_LEVEL
            /// </summary>
            public enum SCOPE_LEVEL : int
            {
                /// <summary>
                /// Interface-local.
                /// </summary>
                ScopeLevelInterface = 1,

                /// <summary>
                /// Link-local.
                /// </summary>
                ScopeLevelLink = 2,

                /// <summary>
                /// Subnet-local.
                /// </summary>
                ScopeLevelSubnet = 3,

                /// <summary>
                /// Admin-local.
                /// </summary>
                ScopeLevelAdmin = 4,

                /// <summary>
                /// Site-local.
                /// </summary>
                ScopeLevelSite = 5,

                /// <summary>
                /// Organization-local.
                /// </summary>
                ScopeLevelOrganization = 8,

                /// <summary>
                /// Global.
                /// </summary>
                ScopeLevelGlobal = 14
            }

            /// <summary>
            /// IP_PREFIX_ORIGIN
            /// </summary>
            public enum IP_PREFIX_ORIGIN : int
            {
                /// <summary>
                /// Other.
                /// </summary>
                IpPrefixOriginOther,

                /// <summary>
                /// Manually configured.
                /// </summary>
                IpPrefixOriginManual,

                /// <summary>
                /// Well known prefix.
                /// </summary>
                IpPrefixOriginWellKnown,

                /// <summary>
                /// Dhcp.
                /// </summary>
                IpPrefixOriginDhcp,

                /// <summary>
                /// Router advertisement.
                /// </summary>
                IpPrefixOriginRouterAdvertisement
            }

            /// <summary>
            /// IP_SUFFIX_ORIGIN
            /// </summary>
            public enum IP_SUFFIX_ORIGIN : int
            {
                /// <summary>
                /// Other.
                /// </summary>
                IpSuffixOriginOther,

                /// <summary>
                /// Manually configured.
                /// </summary>
                IpSuffixOriginManual,

                /// <summary>
                /// Well known.
                /// </summary>
                IpSuffixOriginWellKnown,

                /// <summary>
                /// Dhcp.
                /// </summary>
                IpSuffixOriginDhcp,

                /// <summary>
                /// Link layer address.
                /// </summary>
                IpSuffixOriginLinkLayerAddress,

                /// <summary>
                /// Random.
                /// </summary>
                IpSuffixOriginRandom
            }

            /// <summary>
            /// IP_DAD_STATE
            /// </summary>
            public enum IP_DAD_STATE : int
            {
                /// <summary>
                /// Invalid.
                /// </summary>
                IpDadStateInvalid,

                /// <summary>
                /// Tentative.
                /// </summary>
                IpDadStateTentative,

                /// <summary>
                /// Duplicate.
                /// </summary>
                IpDadStateDuplicate,

                /// <summary>
                /// Deprecated.
                /// </summary>
                IpDadStateDeprecated,

                /// <summary>
                /// Preferred.
                /// </summary>
                IpDadStatePreferred
            }

            /// <summary>
            /// GAA_FLAG
            /// </summary>
            public enum GAA_FLAGS : int
            {
                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_DEFAULT = 0,

                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_SKIP_UNICAST = 0x0001,
        
                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_SKIP_ANYCAST = 0x0002,
        
                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_SKIP_MULTICAST = 0x0004,
        
                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_SKIP_DNS_SERVER = 0x0008,
        
                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_INCLUDE_PREFIX = 0x0010,
        
                /// <summary>
                /// Flag.
                /// </summary>
                GAA_FLAG_SKIP_FRIENDLY_NAME = 0x0020,

                /// <summary>
                /// Include all winsServer.
                /// </summary>
                GAA_FLAG_INCLUDE_WINS_INFO = 0x0040,
        
                /// <summary>
                /// Include all Gateway.
                /// </summary>
                GAA_FLAG_INCLUDE_GATEWAYS = 0x0080,

                /// <summary>
                /// Include all interface.
                /// </summary>
                GAA_FLAG_INCLUDE_ALL_INTERFACES = 0x0100,

                /// <summary>
                /// Include all compartment.
                /// </summary>
                GAA_FLAG_INCLUDE_ALL_COMPARTMENTS = 0x0200,

                /// <summary>
                /// Include tunnel binding order.
                /// </summary>
                GAA_FLAG_INCLUDE_TUNNEL_BINDINGORDER = 0x0400
            }

            /// <summary>
            /// MIB_IPADDRROW_W2K
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct MIB_IPADDRROW
            {
                /// <summary>
                /// An IP address for this entry.
                /// </summary>
                public uint _address;
        
                /// <summary>
                /// The index value that identifies the interface to which this entry applies.
                /// </summary>
                public uint _index;
        
                /// <summary>
                /// The subnet mask for this IP address entry.
                /// </summary>
                public uint _mask;
        
                /// <summary>
                /// The value of the broadcast bit.
                /// </summary>
                public uint _broadcastAddress;
        
                /// <summary>
                /// RSVD -The value of the reassembly size.
                /// </summary>
                public uint _reassemblySize;
        
                /// <summary>
                /// RSVD - Reserved.
                /// </summary>
                public UInt16 _unused1;

                /// <summary>
                /// RSVD - identifies whether this entry is transient or part of static table. Port from ipmib.h.
                /// </summary>
                public UInt16 _type;
            }
        
            /// <summary>
            /// SOCKADDR
            /// </summary>
            public struct SOCKADDR
            {
                /// <summary>
                /// sa_family_t sa_family
                /// </summary>
                public int sa_family;

                /// <summary>
                /// char sa_data[14]
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
                public byte[] sa_data;
            }
        
            /// <summary>
            /// SOCKADDR_IN6
            /// </summary>
            public struct SOCKADDRIPV6
            {
                /// <summary>
                /// sa_family_t sa_family
                /// </summary>
                public long sa_family;

                /// <summary>
                /// unsigned char sin_data[14]
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public byte[] sa_data;
            }

            /// <summary>Used for <b>iphlpapi</b> interoperability for GetAdaptersAddresses.</summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public class IP_ADAPTER_ADDRESSES
            {
                /// <summary>ULONG->unsigned int</summary>
                public uint Length;

                /// <summary>DWORD->unsigned int</summary>
                public uint IfIndex;

                /// <summary>
                /// struct _IP_ADAPTER_ADDRESSES* Next
                /// </summary>
                public IntPtr /* IP_ADAPTER_ADDRESSES* */ Next;

                /// <summary>PCHAR->CHAR*</summary>
                public IntPtr AdapterName;

                /// <summary>
                /// PIP_ADAPTER_UNICAST_ADDRESS_LH->_IP_ADAPTER_UNICAST_ADDRESS_LH*
                /// </summary>
                public IntPtr FirstUnicastAddress;

                /// <summary>
                /// PIP_ADAPTER_ANYCAST_ADDRESS_XP->_IP_ADAPTER_ANYCAST_ADDRESS*
                /// </summary>
                public IntPtr FirstAnycastAddress;

                /// <summary>
                /// PIP_ADAPTER_MULTICAST_ADDRESS_XP->_IP_ADAPTER_MULTICAST_ADDRESS*
                /// </summary>
                public IntPtr FirstMulticastAddress;

                /// <summary>
                /// PIP_ADAPTER_DNS_SERVER_ADDRESS_XP->_IP_ADAPTER_DNS_SERVER_ADDRESS_XP*
                /// </summary>
                public IntPtr FirstDnsServerAddress;

                /// <summary>PWCHAR->WCHAR*</summary>
                public IntPtr DnsSuffix;

                /// <summary>PWCHAR->WCHAR*</summary>
                public IntPtr Description;

                /// <summary>PWCHAR->WCHAR*</summary>
                public IntPtr FriendlyName;

                /// <summary>BYTE[MAX_ADAPTER_ADDRESS_LENGTH]</summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
                public byte[] PhysicalAddress;
												
                /// <summary>DWORD->unsigned int</summary>
                public uint PhysicalAddressLength;

                /// <summary>DWORD->unsigned int</summary>
                public uint flags;

                /// <summary>DWORD->unsigned int</summary>
                public uint Mtu;

                /// <summary>DWORD->unsigned int</summary>
                public uint IfType;

                /// <summary>IF_OPER_STATUS->Anonymous_849cadd5_9eab_4f6c_a9e2_eeaabc69f982</summary>
                public uint OperStatus;

                /// <summary>DWORD->unsigned int</summary>
                public uint Ipv6IfIndex;

                /// <summary>DWORD[16]</summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public uint[] ZoneIndices;

                /// <summary>
                /// PIP_ADAPTER_PREFIX_XP->_IP_ADAPTER_PREFIX_XP*
                /// </summary>
                public IntPtr FirstPrefix;
            };

            /// <summary>Used for <b>iphlpapi</b> interoperability for GetAdaptersAddresses.</summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public struct IP_ADAPTER_UNICAST_ADDRESS
            {
                /// <summary>ULONG->unsigned int</summary>
                public uint Length;

                /// <summary>DWORD->unsigned int</summary>
                public uint Flags;

                /// <summary>
                /// struct _IP_ADAPTER_UNICAST_ADDRESS_LH* Next
                /// </summary>
                public IntPtr /* IP_ADAPTER_UNICAST_ADDRESS* */ Next;

                /// <summary>SOCKET_ADDRESS->_SOCKET_ADDRESS</summary>
                public SOCKET_ADDRESS Address;               

                /// <summary>IP_PREFIX_ORIGIN->Anonymous_5dc75795_1bbc_4213_8709_9e2295393298</summary>
                public IP_PREFIX_ORIGIN PrefixOrigin;

                /// <summary>IP_SUFFIX_ORIGIN->Anonymous_adba04eb_23fe_48aa_a3e4_f18a060d9b5f</summary>
                public IP_SUFFIX_ORIGIN SuffixOrigin;

                /// <summary>IP_DAD_STATE->Anonymous_9e0cb597_c8d8_4580_874f_39876874f0c1</summary>
                public IP_DAD_STATE DadState;

                /// <summary>ULONG->unsigned int</summary>
                public uint ValidLifetime;

                /// <summary>ULONG->unsigned int</summary>
                public uint PreferredLifetime;

                /// <summary>ULONG->unsigned int</summary>
                public uint LeaseLifetime;

                /// <summary>UINT8->unsigned char</summary>
                public byte OnLinkPrefixLength;
            };

            /// <summary>Used for <b>iphlpapi</b> interoperability for IP_ADAPTER_DNS_SERVER_ADDRESS.</summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public struct IP_ADAPTER_DNS_SERVER_ADDRESS
            {
                /// <summary>ULONG->unsigned int</summary>
                public uint Length;

                /// <summary>DWORD->unsigned int</summary>
                public uint Flags;

                /// <summary>
                /// struct _IP_ADAPTER_DNS_SERVER_ADDRESS_XP* Next
                /// </summary>
                public IntPtr /* IP_ADAPTER_DNS_SERVER_ADDRESS* */ Next;

                /// <summary>SOCKET_ADDRESS->_SOCKET_ADDRESS</summary>
                public SOCKET_ADDRESS Address;
            };
        #endregion

        #endregion

        #region Interop

            /// <summary>
            /// Interop to Get_IpAddrTable.
            /// </summary>
            /// <param name="pIpAddrTable">Output buffer that receives an array of MIB_IPADDRROW.</param>
            /// <param name="pdwSize">On input, specifies the size of the buffer.On output, 
            /// specified the number of bytes needed if pIpAddrTable is invalid.</param>
            /// <param name="bOrder">True,the return table will be sorted in ascending.</param>
            /// <returns>If the function succeeds,return NO_ERROR.Supplied buffer is too small,
            /// it return ERROR_INSUFFICIENT_BUFFER.</returns>
            /// <remarks> DWORD GetIpAddrTable(  PMIB_IPADDRROW pIpAddrTable,  PULONG pdwSize,  BOOL bOrder)</remarks>
            [DllImport("iphlpapi.dll", SetLastError = true)]
            private static extern int GetIpAddrTable(IntPtr pIpAddrTable, ref int pdwSize, bool bOrder);

            /// <summary>
            /// Interop to Get_AdaptersAddresses.
            /// </summary>
            /// <param name="Family">Address family.</param>
            /// <param name="Flags">GAA_FLAG_INCLUDE_PREFIX.</param>
            /// <param name="Reserved">Reserved.</param>
            /// <param name="pAdapterAddresses">Output buffer that receives a linked list of IP_ADAPTER_ADDRESSES.</param>
            /// <param name="pOutBufLen">On input, specifies the size of the buffer.On output, 
            /// specified the number of bytes needed if pAdapterAddresses is invalid.</param>
            /// <returns>The return value is ERROR_SUCCESS if the function succeeds.
            /// Supplied buffer is too small,it return ERROR_BUFFER_OVERFLOW.</returns>
            [DllImport("iphlpapi.dll")]
            private static extern uint GetAdaptersAddresses(uint Family, uint Flags,IntPtr Reserved,IntPtr pAdapterAddresses,ref uint pOutBufLen);
        
        #endregion

        #region PInvoke - GetIpAddrTable

            /// <summary>
            /// Convert int to String expression of IP .
            /// </summary>
            /// <param name="ipaddr">Input IPv4 address.</param>
            /// <returns>A return value string.</returns>
            private static string IPToString(int ipaddr)
            {
                return String.Format("{0}.{1}.{2}.{3}", ipaddr >> 24 & 0xFF, ipaddr >> 16 & 0xFF, ipaddr >> 8 & 0xFF, ipaddr & 0xFF);
            }

            /// <summary>
            /// PInvoke from GetIpAddrTable.
            /// </summary>
            /// <param name="IPAddr">Returned IPv4 address.</param>
            /// <param name="MaskAddr">Returned SuBnet mask.</param>
            public void Get_IpAddrTable(ref string IPAddr, ref string MaskAddr)
            {
                // Only the first row of the table is used. If the table holds no rows, IPAddr and
                // MaskAddr keep whatever the caller passed in.
                IntPtr buffer = IntPtr.Zero;
                int iBufferSize = 0;
                // This is the sizing call: with a null buffer the function writes the required
                // byte count into iBufferSize. Its return value is not checked, because a
                // too-small result is the expected outcome here.
                GetIpAddrTable(IntPtr.Zero, ref iBufferSize, false);
                buffer = Marshal.AllocHGlobal(iBufferSize);

                // The second call uses the buffer sized by the first one. Any nonzero result is
                // raised as a Win32Exception carrying that error code.
                int iResult = GetIpAddrTable(buffer, ref iBufferSize, false);
                if (iResult != 0)
                {
                   throw new System.ComponentModel.Win32Exception(iResult);
                }

                // This is the row stride. MIB_IPADDRROW is five 32-bit fields and two 16-bit
                // fields, 24 bytes in all.
                int i = Marshal.SizeOf(typeof(MIB_IPADDRROW));
                // The table starts with a 32-bit entry count, followed directly by the rows.
                int num_entries = Marshal.ReadInt32(buffer);

                // Skips the 4-byte count to reach the first row. The address arithmetic is done in
                // a 64-bit long.
                long firstRowAddress = buffer.ToInt64() + 4;
                for (int index = 0; index < num_entries; index++)
                {
                    // Row n starts at buffer + 4 + n * 24.
                    IntPtr rowPtr = new IntPtr((firstRowAddress) + (index * i));
                    MIB_IPADDRROW mibIpRow = (MIB_IPADDRROW)Marshal.PtrToStructure(rowPtr, typeof(MIB_IPADDRROW));
                    // _address is stored in network byte order. NetworkToHostOrder moves the first
                    // octet into the high byte, which is what IPToString prints first.
                    IPAddr = IPToString(IPAddress.NetworkToHostOrder((Int32)mibIpRow._address));
                    MaskAddr = IPToString(IPAddress.NetworkToHostOrder((Int32)mibIpRow._mask));
                    // Stops after the first row, so with several interfaces only the first entry
                    // in table order is reported.
                    break;
                }

                // Frees the table on the success path.
                if (buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }


        #endregion

        #region PInvoke - GetAdaptersAddresses
        /// <summary>
        /// PInvoke from GetAdaptersAddresses.
        /// </summary>
        /// <param name="DNS">Returned DNS address.</param>
        /// <param name="MAC">Returned MAC address.</param>
        public void Get_AdaptersAddresses(ref string DNS,ref string MAC)
        {
            // DNS ends up as the last IPv4 DNS server seen, and MAC comes from the first adapter
            // only. Both ref parameters are left as passed in when nothing is found.
            List<IP_ADAPTER_ADDRESSES> myAdapterAdresses = new List<IP_ADAPTER_ADDRESSES>();
            // The first attempt uses a buffer that holds just one adapter record. When more is
            // needed, the call reports ERROR_BUFFER_OVERFLOW and writes the required size into
            // outBufLen.
            uint outBufLen = (uint)Marshal.SizeOf(typeof(IP_ADAPTER_ADDRESSES));

            IntPtr buffer = Marshal.AllocHGlobal((int)outBufLen);

            // Family 0 asks for both IPv4 and IPv6 data, and flags 0 is GAA_FLAG_DEFAULT.
            uint result = GetAdaptersAddresses(0, 0, IntPtr.Zero, buffer, ref outBufLen);
            // Only one retry is made. If the adapter set grows between the two calls, the second
            // call can still fail and ends in the exception below.
            if (result == IpHlpConstants.ERROR_BUFFER_OVERFLOW)
            {
                // Reallocate memory from GetAdaptersAddresses() output parameter
                Marshal.FreeHGlobal(buffer);
                buffer = Marshal.AllocHGlobal((int)outBufLen);
                result = GetAdaptersAddresses(0, 0, IntPtr.Zero, buffer, ref outBufLen);
            }

            // Both failure cases end in a Win32Exception carrying the last result code.
            if (result != IpHlpConstants.ERROR_SUCCESS
                || buffer == IntPtr.Zero) { throw new System.ComponentModel.Win32Exception((int)result, "GetAdaptersAddresses did not return ERROR_SUCCESS."); }

            // The adapter records form a singly linked list inside buffer. Each record is copied
            // out, and the walk ends on a null Next. The copies keep raw pointers into buffer,
            // such as FirstDnsServerAddress, so buffer must stay allocated until the DNS walk
            // below is done.
            IntPtr head = buffer;
            do
            {
                IP_ADAPTER_ADDRESSES adapterAddresses = new IP_ADAPTER_ADDRESSES();
                adapterAddresses = (IP_ADAPTER_ADDRESSES)Marshal.PtrToStructure(head, typeof(IP_ADAPTER_ADDRESSES));
                myAdapterAdresses.Add(adapterAddresses);
                head = adapterAddresses.Next;
            } while (head != IntPtr.Zero);


            IP_ADAPTER_DNS_SERVER_ADDRESS dns_server_address;
            
            // Only the first adapter is examined, because the loop body ends with break after
            // setting MAC.
            foreach (IP_ADAPTER_ADDRESSES nicAdapter in myAdapterAdresses)
            {
                dns_server_address = new IP_ADAPTER_DNS_SERVER_ADDRESS();
                IntPtr pIpAdapterDnsServerAdd = nicAdapter.FirstDnsServerAddress;

                // An adapter without DNS servers has a null FirstDnsServerAddress, and DNS then
                // stays unchanged.
                if (pIpAdapterDnsServerAdd != IntPtr.Zero)
                {
                    do
                    {
                        dns_server_address = (IP_ADAPTER_DNS_SERVER_ADDRESS)Marshal.PtrToStructure(pIpAdapterDnsServerAdd, typeof(IP_ADAPTER_DNS_SERVER_ADDRESS));

                        SOCKET_ADDRESS socketAddress = dns_server_address.Address;

                        // Next is taken before the address is parsed. The break for a 255 address
                        // below therefore leaves the remaining servers unread.
                        pIpAdapterDnsServerAdd = dns_server_address.Next;

                        IPAddress IpAddress = null;

                        // The first four bytes of the sockaddr are read as an int and compared
                        // with the family codes 2 (IPv4) and 23 (IPv6 on Windows). The four bytes
                        // after them are handed to IPAddress as the IPv4 address.
                        SOCKADDR sockaddr_v4 = (SOCKADDR)Marshal.PtrToStructure(socketAddress.lpSockAddr, typeof(SOCKADDR));
                        if (sockaddr_v4.sa_family == 2)
                        {
                            IpAddress = new IPAddress(sockaddr_v4.sa_data);
                            // Each IPv4 server overwrites DNS. With two servers, the second one is
                            // returned unless the first starts with 255.
                            DNS = IpAddress.ToString();

                            // An IPv4 string always has at least seven characters, so Substring(0,
                            // 3) cannot run past the end.
                            if (DNS.Substring(0, 3) == "255") break;
                        }
                        else if (sockaddr_v4.sa_family == 23)// for IPV6
                        {
                            SOCKADDRIPV6 sockaddr_v6 = (SOCKADDRIPV6)Marshal.PtrToStructure(socketAddress.lpSockAddr, typeof(SOCKADDRIPV6));
                            // An IPv6 server is parsed only to pass the check below; it never
                            // reaches DNS.
                            IpAddress = new IPAddress(sockaddr_v6.sa_data);
                        }
                        // Reached with null for any family other than 2 or 23, which ends the
                        // whole lookup with an exception.
                        if (IpAddress == null)
                        {
                            throw new MemberAccessException("Could not parse the interface's IP Address.");
                        }

                    } while (pIpAdapterDnsServerAdd != IntPtr.Zero);
                }
                // Always formats the first six bytes of PhysicalAddress as lowercase hex pairs,
                // such as 00:1a:2b:3c:4d:5e, whatever PhysicalAddressLength says.
                MAC = string.Format("{0:x2}:{1:x2}:{2:x2}:{3:x2}:{4:x2}:{5:x2}",
                        nicAdapter.PhysicalAddress[0],
                        nicAdapter.PhysicalAddress[1],
                        nicAdapter.PhysicalAddress[2],
                        nicAdapter.PhysicalAddress[3],
                        nicAdapter.PhysicalAddress[4],
                        nicAdapter.PhysicalAddress[5]
                );
                break;

            }
        }
        #endregion
    }
}
