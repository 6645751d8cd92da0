/*
 * Holds the PC tool's connection settings. The constructor checks that "#Type" matches this class,
 * validates and reads the PC tool, Wi-Fi and generator values from JSON, and reads the device's
 * TCP/IP values from the Windows registry under the configured adapter. JsonObject writes back
 * only the JSON-backed values under the same keys, so the registry fields are re-read each time an
 * instance is built.
 */
using System;
using MaskFit.Models.Configuration;
using MaskFit.Models.Json;
using String = System.String;

namespace MaskFit.Models.Settings
{
    public class PCToolSettings : ObjectConvertible
    {
        public const string Key = "PCToolSettings";
        private const string RegistryKeyTcpipFormat = @"HKEY_LOCAL_MACHINE\Comm\{0}\Parms\Tcpip";
        public static string RegistryKeyTcpip
        { 
            get 
            {
                // The adapter name comes from the DeviceNetwork section of the global
                // configuration and fills the placeholder in the key format.
                string adapter = Config.Instance.JsonObject["DeviceNetwork"]["Adaptor"].AsString;
                return string.Format(RegistryKeyTcpipFormat, adapter);
            }
        }
        public const string TcpipEnableDHCPKey = "EnableDHCP";
        public const string TcpipDefaultGatewayKey = "DefaultGateway";
        public const string TcpipIpAddressKey = "IpAddress";
        public const string TcpipSubnetmaskKey = "Subnetmask";

        /// <summary>
        /// Fallbacks used when the registry has no value for these entries.
        /// </summary>
        private const string TcpipIpAddressDefault = "192.168.1.100";
        private const string TcpipSubnetmaskDefault = "255.255.255.0";
        private const string TcpipDefaultGatewayDefault = "192.168.1.1";
        
        public const string PCToolHostKey = "PCToolHost";
        public const string PCToolPortKey = "PCToolPort";
        public const string PCToolConnectionKey = "PCToolConnection";
        /// <summary>
        /// GWiFiCommunication reports WiFi through its Connection property.
        /// </summary>
        public enum Connection
        {
            Serial = 0,
            Lan = 1,
            WiFi = 2,
            Generator = 3
        }
        public string PCToolHost { get; set; }
        public int PCToolPort { get; set; }
        public int PCToolConnection { get; set; }

        public const string WiFiUsesDhcpKey = "WiFiUsesDhcp";
        public const string WiFiIpAddressKey = "WiFiIpAddress";
        public const string WiFiSubnetMaskKey = "WiFiSubnetMask";
         public const string WiFiDefaultGatewayKey = "WiFiDefaultGateway";
        public const string WiFiSsidKey = "WiFiSsid";
        public const string WiFiPasswordKey = "WiFiPassword";
        public const string ShowWiFiPasswordKey = "ShowWiFiPassword";
        public bool WiFiUsesDhcp { get; set; }
        public string WiFiIpAddress { get; set; }
        public string WiFiSubnetMask { get; set; }
        public string WiFiDefaultGateway { get; set; }
        public string WiFiSsid { get; set; }
        public string WiFiPassword { get; set; }
        public bool ShowWiFiPassword { get; set; }

        public const string GeneratorIPKey = "GeneratorIP";
        public const string GeneratorPortKey = "GeneratorPort";
        public const string GeneratorConnectionKey = "GeneratorConnection";
        public string GeneratorIP { get; set; }
        public int GeneratorPort { get; set; }
        public int GeneratorConnection { get; set; }

        public bool EnableDHCP { get; set; }
        public string IpAddress { get; set; }
        public string DafaultGateway { get; set; }
        public string Subnetmask { get; set; }

        public PCToolSettings(Json.Object jObj)
        {
            //Serial Connection
            if (this.GetType().FullName != jObj["#Type"].AsString)
                throw new ArgumentException("Invalid", "#Type");
            string pCToolHost = jObj[PCToolHostKey].AsString;
            double? pCToolPort = jObj[PCToolPortKey].AsDouble;
            // Required, and must lie between 0 and 65535; the int cast below drops any fraction.
            if (pCToolPort == null || pCToolPort < 0 || pCToolPort > 65535)
                throw new ArgumentException("Invalid", PCToolPortKey);

            this.PCToolHost = pCToolHost;
            this.PCToolPort = (int)pCToolPort;
            double? pCToolConnection = jObj[PCToolConnectionKey].AsDouble;
            // Optional; when absent, PCToolConnection stays 0.
            if (pCToolConnection != null)
                this.PCToolConnection = (int)pCToolConnection;

            //Wi-Fi Connection
            bool? wiFiUsesDhcp = jObj[WiFiUsesDhcpKey].AsBool;
            // WiFiUsesDhcp and ShowWiFiPassword are required and throw when missing. The Wi-Fi
            // string values are stored as read, without checks.
            if (wiFiUsesDhcp == null)
                throw new ArgumentException("Invalid", WiFiUsesDhcpKey);

            this.WiFiUsesDhcp = (bool)wiFiUsesDhcp;
            string wifiIpAddress = jObj[WiFiIpAddressKey].AsString;
            this.WiFiIpAddress = wifiIpAddress;
            string wifiSsid = jObj[WiFiSsidKey].AsString;
            this.WiFiSsid = wifiSsid;
            string wifiPassword = jObj[WiFiPasswordKey].AsString;
            this.WiFiPassword = wifiPassword;
            string wifiSubnetMask = jObj[WiFiSubnetMaskKey].AsString;
            this.WiFiSubnetMask = wifiSubnetMask;
            string wifiDefaultGateway = jObj[WiFiDefaultGatewayKey].AsString;
            this.WiFiDefaultGateway = wifiDefaultGateway;
            bool? showWiFiPassword = jObj[ShowWiFiPasswordKey].AsBool;
            if (showWiFiPassword == null)
                throw new ArgumentException("Invalid", ShowWiFiPasswordKey);
            this.ShowWiFiPassword = (bool)showWiFiPassword;
            
            // Device network TCP/IP
            string keyPathTcpip = RegistryKeyTcpip;
            // Registry.GetValue returns the default 1 when the value is missing but null when the
            // key itself does not exist. In that case the ?? operator gives 0, so DHCP reads as
            // off.
            int enableDHCP = (int?)Microsoft.Win32.Registry.GetValue(keyPathTcpip, TcpipEnableDHCPKey, 1) ?? 0;
            string defaultIpAdress = TcpipIpAddressDefault;
            object objAddress = Microsoft.Win32.Registry.GetValue(keyPathTcpip, TcpipIpAddressKey, TcpipIpAddressDefault);
            // A multi-string value yields an array, and only its first entry is used. A plain
            // string is used directly. Anything else keeps the fallback.
            if ((objAddress is string[]) && ((string[])objAddress).Length > 0)
                defaultIpAdress = ((string[])objAddress)[0];
            else if (objAddress is String)
                defaultIpAdress = (string)objAddress;

            string defaultGateway = TcpipDefaultGatewayDefault;
            objAddress = Microsoft.Win32.Registry.GetValue(keyPathTcpip, TcpipDefaultGatewayKey, TcpipDefaultGatewayDefault);
            if ((objAddress is string[]) && ((string[])objAddress).Length > 0)
                defaultGateway = ((string[])objAddress)[0];
            else if (objAddress is String)
                defaultGateway = (string)objAddress;

            string subnetMask = TcpipSubnetmaskDefault;
            objAddress = Microsoft.Win32.Registry.GetValue(keyPathTcpip, TcpipSubnetmaskKey, TcpipSubnetmaskDefault);
            if ((objAddress is string[]) && ((string[])objAddress).Length > 0)
                subnetMask = ((string[])objAddress)[0];
            else if (objAddress is String)
                subnetMask = (string)objAddress;

            this.EnableDHCP = (enableDHCP == 0) ? false : true;
            this.IpAddress = defaultIpAdress;
            this.DafaultGateway = defaultGateway;
            this.Subnetmask = subnetMask;

            //Generator
            string generatorIP = jObj[GeneratorIPKey].AsString;
            double? generatorPort = jObj[GeneratorPortKey].AsDouble;
            double? generatorConnection = jObj[GeneratorConnectionKey].AsDouble;
            // Both generator values are required, and the port has the same 0 to 65535 range as
            // the PC tool port.
            if (generatorPort == null || generatorPort < 0 || generatorPort > 65535)
                throw new ArgumentException("Invalid", GeneratorPortKey);
            if (generatorConnection == null)
                throw new ArgumentException("Invalid", GeneratorConnectionKey);

            this.GeneratorIP = generatorIP;
            this.GeneratorPort = (int)generatorPort;
            this.GeneratorConnection = (int)generatorConnection;
        }

        /// <summary>
        /// Ints are written as doubles, matching the AsDouble reads in the constructor. A round
        /// trip through this object therefore rebuilds the same JSON-backed values.
        /// </summary>
        public Json.Object JsonObject
        {
            get
            {
                Json.Object jObj = new Json.Object();
                jObj.Set("#Type", GetType().FullName);
                jObj.Set(PCToolHostKey, this.PCToolHost);
                jObj.Set(PCToolPortKey, (double)this.PCToolPort);
                jObj.Set(PCToolConnectionKey, (double)this.PCToolConnection);

                jObj.Set(WiFiUsesDhcpKey, this.WiFiUsesDhcp);
                jObj.Set(WiFiIpAddressKey, WiFiIpAddress);
                jObj.Set(WiFiSsidKey, this.WiFiSsid);
                jObj.Set(WiFiPasswordKey, this.WiFiPassword);
                jObj.Set(WiFiSubnetMaskKey, this.WiFiSubnetMask);
                jObj.Set(WiFiDefaultGatewayKey, this.WiFiDefaultGateway);
                jObj.Set(ShowWiFiPasswordKey, this.ShowWiFiPassword);

                jObj.Set(GeneratorIPKey, this.GeneratorIP);
                jObj.Set(GeneratorPortKey, (double)this.GeneratorPort);
                jObj.Set(GeneratorConnectionKey, (double)this.GeneratorConnection);

                return jObj;
            }
        }
    }
}
