/*
 * Renders a form into an 800 by 480 bitmap, saves it as a time-stamped PNG in a Screenshots folder
 * on writable USB storage, and shows the outcome on the LEDs. TakeScreenshot drives the steps, and
 * any failure along the way yields false. The LEDs turn yellow on success or red on failure, then
 * return to green after a blocking half second.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.IO;
using System.Drawing.Imaging;

using MaskFit.Models;

namespace MaskFit.Common
{
    public class Screenshot
    {
        private Rectangle screenBounds = new Rectangle(0, 0, 800, 480);

        private SerialCommand _serialCommand = SerialCommand.Instance;

        private const string ScreenshotDir = "Screenshots";

        /// <summary>
        /// volatile keeps the double-checked lock in Instance from handing a partly constructed
        /// object to another thread.
        /// </summary>
        private static volatile Screenshot _instance = null;
        private static object _instanceLock = new Object();
        /// <summary>
        /// The second null check inside the lock stops two threads from both creating the instance.
        /// </summary>
        public static Screenshot Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                            _instance = new Screenshot();
                    }
                }
                return _instance;
            }
        }

        public Screenshot()
        {
        }

        /// <summary>
        /// Returns false without rendering when no writable USB storage is found. The LED feedback
        /// runs in every case.
        /// </summary>
        public bool TakeScreenshot(Form form)
        {
            bool result = false;

            UsbStorage storage = GetFirstUsbDrive();
            if (storage != null)
            {
                result = DoScreenshot(storage, form);
            }
            
            NotifyResult(result);
            return result;
        }

        private UsbStorage GetFirstUsbDrive()
        {
            UsbStorage usb = UsbStorage.GetWritableDatabase();
            return usb;
        }

        private bool DoScreenshot(UsbStorage storage, Form form)
        {
            Bitmap bitmap = GetScreenImage(form);
            DirectoryInfo dir = GetScreenshotDirectory(storage);
            if (bitmap == null || dir == null)
                return false;
            return SaveImageToFile(dir, bitmap);
        }

        private void NotifyResult(bool result)
        {
            if (result)
                _serialCommand.SetLedYellow();
            else
                _serialCommand.SetLedRed();
            // Keeps the result colour visible before green is restored, blocking the caller.
            System.Threading.Thread.Sleep(500);
            _serialCommand.SetLedGreen();
        }

        /// <summary>
        /// Any exception from DrawToBitmap yields null, which DoScreenshot treats as failure.
        /// </summary>
        private Bitmap GetScreenImage(Form form)
        {
            Bitmap bitmap = new Bitmap(screenBounds.Width, screenBounds.Height);
            try
            {
                form.DrawToBitmap(bitmap, screenBounds);
            }
            catch (Exception)
            {
                bitmap = null;
            }
            return bitmap;
        }

        private bool SaveImageToFile(DirectoryInfo dir, Bitmap bitmap)
        {
            const string ext = ".png";
            string now = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            string name = "screen_" + now + ext;
            FileInfo resultFile = new FileInfo(Path.Combine(dir.FullName, name));
            try
            {
                bitmap.Save(resultFile.FullName, ImageFormat.Png);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the folder when it is missing. An IOException during creation yields null, which
        /// DoScreenshot reports as failure, while other exception types propagate.
        /// </summary>
        private static DirectoryInfo GetScreenshotDirectory(StorageInfo storage)
        {
            string path = Path.Combine(storage.Path, ScreenshotDir);
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
            {
                try
                {
                    di.Create();
                }
                catch (System.IO.IOException)
                {
                    di = null;
                }
            }
            return di;
        }

    }
}
