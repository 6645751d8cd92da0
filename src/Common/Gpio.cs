/*
 * Gives the program one shared handle to the device opened as "GIO1:" and reads single pin values
 * from it. Instance builds the object on first use; the constructor opens the device for shared
 * read and write, GetBit sends a bit number through DeviceIoControl and returns the driver's
 * 4-byte reply as an int, and the finalizer closes the handle.
 */
using System;
using System.Text;

namespace MaskFit.Common
{
    public class Gpio
    {
        private static Gpio _instance = null;
        private static object _instanceLock = new object();

        private IntPtr _gpio;

        // Gpio
        public const int PowSW = 59;
        /// <summary>
        /// Values that GetBit(PowSW) is compared against: the pressed state reads as 0 and the
        /// normal state as 1.
        /// </summary>
        public const int PowSW_Normal = 1;
        public const int PowSW_Pressed = 0;

        private Gpio()
        {
            var gpio = PlatformAPI.CreateFile(
                "GIO1:",
                PlatformAPI.GENERIC_READ | PlatformAPI.GENERIC_WRITE,
                PlatformAPI.FILE_SHARE_WRITE | PlatformAPI.FILE_SHARE_READ,
                IntPtr.Zero,
                PlatformAPI.OPEN_EXISTING,
                0,
                IntPtr.Zero
            );
            
            _gpio = gpio;
        }

        public static Gpio Instance
        {
            get
            {
                // The first check skips the lock once the instance exists; the second check,
                // inside the lock, stops two threads that both saw null from each building an
                // instance.
                if (_instance is null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance is null)
                        {
                            _instance = new Gpio();
                        }
                    }
                }
                return _instance;
            }
        }

        ~Gpio()
        {
            PlatformAPI.CloseHandle(_gpio);
        }

        public int GetBit(int bitNumber)
        {
            int BytesWritten = 0;
            byte[] inBuf = BitConverter.GetBytes(bitNumber);
            // Zero-filled, so GetBit returns 0 if the driver writes nothing into it.
            byte[] outBuf = new byte[sizeof(int)];

            PlatformAPI.DeviceIoControl(_gpio, PlatformAPI.IOCTL_GPIO_GETBIT, inBuf, inBuf.Length, outBuf, outBuf.Length, ref BytesWritten, IntPtr.Zero);
            return BitConverter.ToInt32(outBuf, 0);
        }
    }
}
