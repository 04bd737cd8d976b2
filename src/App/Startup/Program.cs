/*
 * Runs the application only when RuntimeBootstrap.hkq(2448) returns false. When the first of more
 * than three arguments is the server switch, WebFileSystem.WebStoreServer runs instead. Otherwise
 * TLS, DPI awareness and culture are set, and the file to open is picked from the arguments before
 * the host runs.
 */
using ApplicationHost;
using Startup2;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Elvora.UTI;

namespace App.Startup
{
	internal static class Program
	{
		[DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
		private static extern bool SetProcessDPIAware();

		[DllImport("Shcore.dll", EntryPoint = "SetProcessDpiAwareness")]
		private static extern int SetProcessDpiAwareness(int value);

		[STAThread]
		private static void Main(string[] args)
		{
			if (!RuntimeBootstrap.hkq(2448))
			{
				if (args != null && args.Length > 3 && args[0] == WebFileSystem.WebStoreServer.Switch)
				{
					WebFileSystem.WebStoreServer.Run(args);
					return;
				}
				try
				{
					ServicePointManager.Expect100Continue = true;
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
				}
				catch
				{
					// Setting a protocol the runtime does not support throws, so TLS 1.2 alone is
					// tried next; if that also throws, the default stays.
					try
					{
						ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
					}
					catch
					{
					}
				}
				if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
				{
					SetProcessDPIAware();
				}
				string path = string.Empty;
				if (args != null)
				{
					// For an argument with the hkr prefix, the text after its first five
					// characters, trimmed, names the culture, and an unknown name throws. Of the
					// other arguments, the last that names an existing file wins, so with two
					// files the second is opened.
					for (int i = 0; i < args.Length; i++)
					{
						string text = args[i];
						if (!string.IsNullOrEmpty(text))
						{
							if (text.StartsWith(RuntimeBootstrap.hkr(118838)))
							{
								string name = text.Substring(5).Trim();
								CultureInfo cultureInfo = new CultureInfo(name);
								Thread.CurrentThread.CurrentCulture = cultureInfo;
								Thread.CurrentThread.CurrentUICulture = cultureInfo;
							}
							else if (File.Exists(text))
							{
								path = text;
							}
						}
					}
				}
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Bootstrap.Startup2.EnsureInitialized();
				UTIViewFactory.System = DefaultViewFactory.Create();
				HostApplication.Run(path);
			}
		}
	}
}
