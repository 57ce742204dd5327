/*
 * Starts the signer as a tray application. Init parses the first command-line argument, stores its
 * request GUID, shows the tray icon, starts a secure WebSocket server with the Echo and Sign
 * services and arms a one-shot timer. Unless ResetTimerClientConnected is called again before
 * connectionTimeout passes, the timer logs an error and shuts the application down. Each instance
 * registers itself in Current when constructed, and SignatureManager reads RequestGuid and Options
 * through it. Exit stops the server and frees the timer and the icon.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Logging.ObjectLogFormatters;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Resources;
using Daltetec.ElRecept.Signer.Logging;
using Daltetec.ElRecept.Signer.Properties;
using Daltetec.ElRecept.Signer.Server;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Daltetec.ElRecept.Signer.Initialization
{
	public class WpfClientInitializer : WpfClientInitializerBase
	{
		private static readonly object log;
		/// <summary>
		/// Each constructor call sets this, so Current is the most recently created instance.
		/// </summary>
		private static WpfClientInitializer currentInstance;

		private readonly Timer timerClientConnected;
		/// <summary>
		/// Infinite until Init reads the argument, so a reset before then never fires.
		/// </summary>
		private TimeSpan connectionTimeout = Timeout.InfiniteTimeSpan;
		private System.Windows.Forms.NotifyIcon trayIcon;
		private WebSocketServer server;

		static WpfClientInitializer()
		{
			log = LoggingService.Service.CreateLogger(typeof(WpfClientInitializer));
		}

		public WpfClientInitializer()
		{
			currentInstance = this;
			// Created without a due time, so it stays idle until ResetTimerClientConnected calls
			// Change.
			timerClientConnected = new Timer(TimerClientConnected_Elapsed);
		}

		public static WpfClientInitializer Current
		{
			get
			{
				return currentInstance;
			}
		}

		public string RequestGuid { get; private set; }

		#region Methods

		[Log(LoggingStages = Selvadex.Core.Aspects.MethodBoundaryStage.All)]
		public override void Init(string[] args)
		{
			base.Init(args);
			ObjectLogFormatterFactory.RegisterLogFormatter(typeof(MessageEventArgs), new MessageEventLogFormatter());

			ArgumentsParser arguments;

			try
			{
				arguments = new ArgumentsParser(args.FirstOrDefault()).Parse();
			}
			catch (Exception exception)
			{
				LoggingService.Service.Error(log, "Invalid application arguments:", exception);
				MessageBox.Show(Common.EXC_INVALID_APP_ARGUMENTS, Common.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
				// Shutting down and returning here leaves the server unstarted and RequestGuid
				// null.
				Application.Current.Shutdown();
				return;
			}

			RequestGuid = arguments.RequestGuid;
			CreateTrayIcon(arguments.TestingMode);
			StartServer(arguments.ServerPort);

			// The argument is in seconds; zero makes the timer fire at once.
			connectionTimeout = TimeSpan.FromSeconds(arguments.ConnectionTimeout);
			ResetTimerClientConnected();
		}

		[Log]
		public virtual void Exit()
		{
			server?.Stop();
			timerClientConnected.Dispose();
			trayIcon?.Dispose();
		}

		public void ResetTimerClientConnected()
		{
			// The infinite period makes the timer fire once; each call restarts the countdown from
			// the full timeout.
			timerClientConnected.Change(connectionTimeout, Timeout.InfiniteTimeSpan);
		}

		[Log]
		public override void ChangeLanguage(string lang)
		{
			base.ChangeLanguage(lang);

			// OfType skips separators and any other items that are not menu items.
			foreach (MenuItem menuItem in TrayContextMenu.Items.OfType<MenuItem>())
			{
				UpdateMenuITemHeader(menuItem);
			}
		}

		protected void UpdateMenuITemHeader(MenuItem menuItem)
		{
			// Refreshes the bound header so it picks up the new language; the recursion below
			// handles submenus.
			menuItem.GetBindingExpression(MenuItem.HeaderProperty)?.UpdateTarget();

			foreach (Object item in menuItem.Items)
			{
				if (item is MenuItem menuItemInt)
				{
					UpdateMenuITemHeader(menuItemInt);
				}
			}
		}

		private static ContextMenu TrayContextMenu
		{
			get { return (ContextMenu)Application.Current.FindResource("TrayContextMenu"); }
		}

		private void CreateTrayIcon(bool testingMode)
		{
			using (Stream iconStream = typeof(App).Assembly.GetManifestResourceStream(typeof(App).Namespace + ".icons.app_32.png"))
			using (Bitmap iconBitmap = new Bitmap(iconStream))
			{
				trayIcon = new System.Windows.Forms.NotifyIcon
				{
					Icon = Icon.FromHandle(iconBitmap.GetHicon()),
					Text = Common.UI_APP_TITLE,
					Visible = true
				};
			}

			// Any mouse button opens the WPF context menu.
			trayIcon.MouseUp += (sender, e) => TrayContextMenu.IsOpen = true;

			if (testingMode)
			{
				trayIcon.ShowBalloonTip(5000, Common.UI_APP_TITLE, Common.UI_TESTING_CONNECTIVITY, System.Windows.Forms.ToolTipIcon.Info);
			}
		}

		private void StartServer(int port)
		{
			server = new WebSocketServer("wss://" + Settings.Default.WebSocketServerDomain + ":" + port);
			// The TLS certificate is read from esigner.pfx in the application's base directory
			// without a password.
			server.SslConfiguration.ServerCertificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "esigner.pfx"));
			server.AddWebSocketService<Echo>("/Echo");
			server.AddWebSocketService<Server.Sign>("/Sign");
			server.Start();
		}

		private void TimerClientConnected_Elapsed(object state)
		{
			LoggingService.Service.Error(log, Common.EXC_CANNOT_CONNECT_TO_SERVER);
			// The timer calls back on a thread-pool thread, so Shutdown is passed to the UI thread
			// through the dispatcher.
			Application.Current.Dispatcher.Invoke(new Action(() => Application.Current.Shutdown()));
		}

		#endregion
	}
}
