/*
 * Minimizes a Windows Forms form by calling the native ShowWindow from coredll.dll on its window
 * handle, after first giving it a normal window with border and boxes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NordeNix.WhosNearMe.Client.WinMobile.UILogic.NativeMethods
{
	public class MinimizeWindow
	{
		/// <summary>
		/// The Win32 ShowWindow command value for minimizing.
		/// </summary>
		private const int SW_MINIMIZED = 6;

		[DllImport("coredll.dll", EntryPoint="ShowWindow")]
		private static extern int ShowWindow(System.IntPtr hWnd, int nCmdShow);

		public static void Minimize(System.Windows.Forms.Form frm)
		{
			// The form gets a normal, boxed window before ShowWindow is called.
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			frm.WindowState = FormWindowState.Normal;
			frm.ControlBox = true;
			frm.MinimizeBox = true;
			frm.MaximizeBox = true;
			ShowWindow(frm.Handle, SW_MINIMIZED);
		}
	}
}
