/*
 * Opens a GDI printer device context on the LPT1: port through the pcl.dll driver and wraps the
 * document and page calls made on it. Callers construct the object, call StartDoc, then StartPage
 * and EndPage around each page drawn through Graphics, then EndDoc. Dispose, or the finalizer,
 * deletes the context. Every wrapper throws APIException when the underlying call returns zero or
 * less.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using MaskFit;

namespace MaskFit.Common
{
	public class Printing : IDisposable
	{
		public const int LaserDraftDpi = 150;

		public const int InkjetDraftDpi = 150;

		public const string PrinterDevice = "LPT1:";

		public const string PCL_DLL = "pcl.dll";

		private int _dpi;

		/// <summary>
		/// Probes the port by opening LPT1: with no sharing and closing the handle at once, so it
		/// also reports false while another handle holds the port.
		/// </summary>
		public static bool IsAvailable
		{
			get
			{
				IntPtr port = PlatformAPI.CreateFile("LPT1:", 3221225472u, 0u, IntPtr.Zero, 3u, 0u, IntPtr.Zero);
				if (port == PlatformAPI.INVALID_HANDLE_VALUE)
				{
					return false;
				}
				PlatformAPI.CloseHandle(port);
				return true;
			}
		}

		private IntPtr _hDeviceContext = IntPtr.Zero;

		/// <summary>
		/// Fills a DEVMODE whose dmFields flags choose which fields the driver applies; throws if
		/// CreateDC returns zero, leaving no context stored.
		/// </summary>
		public Printing()
		{
			PlatformAPI.DEVMODE devmode = default(PlatformAPI.DEVMODE);
			devmode.dmSize = (short)Marshal.SizeOf((object)devmode);
			devmode.dmPaperSize = 9;
			devmode.dmPrintQuality = -1;
			// Dpi reports this fixed value, not one queried from the device.
			_dpi = 150;
			devmode.dmFields = 0x402;
			IntPtr hdc = PlatformAPI.CreateDC("pcl.dll", "Printer", "LPT1:", ref devmode);
			if (hdc == IntPtr.Zero)
			{
				throw new PlatformAPI.APIException("CreateDC");
			}
			_hDeviceContext = hdc;
		}

		/// <summary>
		/// Zeroing the handle makes repeat calls do nothing, so the finalizer after an explicit
		/// Dispose does not delete the context twice.
		/// </summary>
		public void Dispose()
		{
			if (_hDeviceContext != IntPtr.Zero)
			{
				PlatformAPI.DeleteDC(_hDeviceContext);
				_hDeviceContext = IntPtr.Zero;
			}
		}

		~Printing()
		{
			Dispose();
		}

		public int StartDoc(string docName, string output)
		{
			PlatformAPI.DOCINFO docInfo = default(PlatformAPI.DOCINFO);
			docInfo.cbSize = Marshal.SizeOf((object)docInfo);
			docInfo.lpszDocName = docName;
			docInfo.lpszOutput = output;
			docInfo.lpszDatatype = null;
			docInfo.fwType = 0;
			int ret = PlatformAPI.StartDoc(_hDeviceContext, ref docInfo);
			if (ret <= 0)
			{
				throw new PlatformAPI.APIException("StartDoc");
			}
			return ret;
		}

		public int StartPage()
		{
			int ret = PlatformAPI.StartPage(_hDeviceContext);
			if (ret <= 0)
			{
				throw new PlatformAPI.APIException("StartPage");
			}
			return ret;
		}

		public int EndPage()
		{
			int ret = PlatformAPI.EndPage(_hDeviceContext);
			if (ret <= 0)
			{
				throw new PlatformAPI.APIException("EndPage");
			}
			return ret;
		}

		public int EndDoc()
		{
			int ret = PlatformAPI.EndDoc(_hDeviceContext);
			if (ret <= 0)
			{
				throw new PlatformAPI.APIException("EndDoc");
			}
			return ret;
		}

		/// <summary>
		/// Each read creates a new Graphics on the same context, owned by the caller.
		/// </summary>
		public System.Drawing.Graphics Graphics
		{
			get
			{
				return Graphics.FromHdc(_hDeviceContext);
			}
		}

		public int Dpi
		{
			get
			{
				return _dpi;
			}
		}
	}
}
