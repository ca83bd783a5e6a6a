/*
 * Starts the mobile client by routing unhandled exceptions to one reporting handler, setting
 * outbound HTTP options, then running the splash screen form until it closes.
 */
using System;
using System.Windows.Forms;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
    static class Program
    {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
        static void Main()
        {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			// UI-thread exceptions end the program through the handler below, as on the phone. Mono
			// ignores the mode and raises ThreadException instead.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

			// Requests send their body at once instead of first waiting for a 100-Continue reply.
			System.Net.ServicePointManager.Expect100Continue = false;
			// Allows up to 50 simultaneous connections per host.
			System.Net.ServicePointManager.DefaultConnectionLimit = 50;

			Application.Run(new SplashScreen());
			Application.Exit();
        }

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// Marked as terminating so the user sees the closing message before the process exits
			// with code 1.
			CurrentDomain_UnhandledException(sender, new UnhandledExceptionEventArgs(e.Exception, true));
			Environment.Exit(1);
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// Any failure while reporting is swallowed so the handler itself cannot throw.
				DeviceManager.SendErrorReport(
					"Unhandled Exception",
					e.ExceptionObject.ToString(),
					e.IsTerminating ? "Is Terminating" : "Is NOT Terminating");
			}
			catch
			{ 
			}

			// Non-terminating exceptions are only reported, never shown.
			if (e.IsTerminating)
			{
                MessageBox.Show("An unexpected error occured in the Who's Near Me application.  The error has been reported and the application will now close.");
			}
		}
    }
}
