/*
 * Shows a startup screen and, once its timer fires, runs the startup sequence on the UI thread.
 * The sequence is a one-time what's-new dialog guarded by a marker file, a consent prompt when
 * consent is not yet recorded, creation of the main form, and a check of that form's
 * InitialConnectionInfo against version 1.3. Depending on the outcome it offers an update
 * download, shows an announcement, or opens the main form modally. The static mainForm field holds
 * that form. The splash closes itself once the sequence ends, whether the main form was shown, an
 * update stopped startup, the connection failed or consent was declined.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection ;using NordeNix.WhosNearMe.Client.WhosNearMeLib ;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic;
using System.Web.Services.Protocols ;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label SplashInfoLabel;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Timer timer1;
        private NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox aspectRatioPictureBox1;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Represents the primary form for the program
		/// </summary>
		internal static MainApplicationForm mainForm;
		
		/// <summary>
		/// Disposes the designer container only when called from Dispose(), then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			} 
			base.Dispose( disposing );
		}
		#region  Windows Form Designer generated code 

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.label1 = new System.Windows.Forms.Label();
			this.SplashInfoLabel = new System.Windows.Forms.Label();
			this.statusLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.aspectRatioPictureBox1 = new NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();

			// label1
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 41);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 10);
			// 
			// SplashInfoLabel
			// 
			this.SplashInfoLabel.BackColor = System.Drawing.Color.White;
			this.SplashInfoLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.SplashInfoLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.SplashInfoLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(128)));
			this.SplashInfoLabel.Location = new System.Drawing.Point(0, 51);
			this.SplashInfoLabel.Name = "SplashInfoLabel";
			this.SplashInfoLabel.Size = new System.Drawing.Size(240, 35);
			this.SplashInfoLabel.Text = "Who\'s Near Me";
			this.SplashInfoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// statusLabel
			// 
			this.statusLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.statusLabel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.statusLabel.ForeColor = System.Drawing.Color.Gray;
			this.statusLabel.Location = new System.Drawing.Point(0, 86);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(240, 20);
			this.statusLabel.Text = "Connecting to service...";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.label3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label3.Location = new System.Drawing.Point(0, 244);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(240, 50);
			this.label3.Text = "you can also connect at www.nearby-connect.example";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			
			// timer1
			this.timer1.Enabled = true;
			this.timer1.Interval = 50;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// aspectRatioPictureBox1
			// 
			this.aspectRatioPictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.aspectRatioPictureBox1.Location = new System.Drawing.Point(0, 0);
			this.aspectRatioPictureBox1.Name = "aspectRatioPictureBox1";
			this.aspectRatioPictureBox1.Photo = ((System.Drawing.Bitmap)(resources.GetObject("aspectRatioPictureBox1.Photo")));
			this.aspectRatioPictureBox1.Restrict = false;
			this.aspectRatioPictureBox1.Size = new System.Drawing.Size(240, 41);
			this.aspectRatioPictureBox1.TabIndex = 6;
			this.aspectRatioPictureBox1.Text = "aspectRatioPictureBox1";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 219);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(240, 25);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// SplashScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.SplashInfoLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.aspectRatioPictureBox1);
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.Text = "Who\'s Near Me";
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Sets the title after InitializeComponent so it replaces the designer's title. With a '.'
		/// decimal separator, N1 turns 1.3 into "1.3", the Replace finds no "0." and the title
		/// becomes "Who's Near Me 1.3"; a value of 0.9 would show as ".9".
		/// </summary>
		public SplashScreen()
		{
			InitializeComponent();

            // place the proper version number in the pane title
            this.Text = "Who's Near Me " + String.Format("{0:N1}", 1.3).Replace("0.", ".");
			
		}

		/// <summary>
		/// The 50 ms timer lets the splash paint before the blocking startup work begins. Disabling
		/// it first makes it fire only once, because the modal dialogs opened below pump messages
		/// and further ticks could otherwise start the sequence again.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			StartApplication();
		}


		
		/// <summary>
		/// Runs the whole startup sequence in order; each step may show a modal dialog, so this
		/// call returns only after the main form, if it was opened, has been closed.
		/// </summary>
		private void StartApplication()
		{

			// show what's new if this is a new update
			if (!System.IO.File.Exists(FilePathBuilder.GetPathForFilename("Update13.dat")))
			{
				// The marker file is written only after the dialog closes, so the what's-new
				// dialog keeps appearing at each start until the file exists.
				WhatsNew w = new WhatsNew();
				w.ShowDialog();
				using (System.IO.StreamWriter sw = System.IO.File.CreateText(FilePathBuilder.GetPathForFilename("Update13.dat")))
				{
					sw.Write("1");
					sw.Close();
				}
			}
			
			bool exitNow = false;

			// if consent has never been answered, prompt for it now
			bool shouldContinue = true;
			bool isNewConsent = false;
			// Declining the consent form skips the connection and the main form entirely;
			// accepting sets isNewConsent so the main form later opens on its third tab.
			if (!SettingsEntity.IsConsented)
			{
				ConsentForm consent = new ConsentForm();
				if (consent.ShowDialog() != DialogResult.OK)
					shouldContinue = false;
				else
					isNewConsent = true;
			}

			if (shouldContinue)
			{
				try
				{
					// Any exception from constructing the form or from reading its
					// InitialConnectionInfo is caught below and ends startup.
					mainForm = new MainApplicationForm();

					// force update of software if version is newer than local version
                    if (mainForm.InitialConnectionInfo.RequiredVersion > 1.3 )
                    {
                        // A required update ends startup whichever button is pressed, because
                        // exitNow is set outside the Yes branch.
                        if (MessageBox.Show("You must update this software to a newer version before you will be able to connect.  Would you like to download the latest version now?", "Required Update", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            statusLabel.Text = "Downloading Latest Version...";
                            Cursor.Current = Cursors.WaitCursor;
                            // Lets the status label and wait cursor repaint before the blocking
                            // download starts.
                            Application.DoEvents();

                            if (UpdateManager.DownloadLatestCab())
                                MessageBox.Show("The latest version has been downloaded to your My Documents folder and is named WhosNearMe.cab.  Please run this file to install the update.",
                                    "Download Complete",
                                    MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
                            else
                                MessageBox.Show("The latest version could not be downloaded.  Please visit nordenix.com to download the update.",
                                    "Download Failed",
                                    MessageBoxButtons.OK,
                                     MessageBoxIcon.None,
                                     MessageBoxDefaultButton.Button1);
                            
                        }

                        exitNow = true;
                    }
                    else if (mainForm.InitialConnectionInfo.LatestVersion > 1.3)
                    {
                        // Unlike the required case, exitNow is set only when the user accepts the
                        // download; declining continues to the main form. The announcement is
                        // shown only when neither update case applies.
                        if (MessageBox.Show("An optional update to this software is available.  Would you like to download the latest version now?", "Optional Update", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            statusLabel.Text = "Downloading Latest Version...";
                            Cursor.Current = Cursors.WaitCursor;
                            Application.DoEvents();

                            if (UpdateManager.DownloadLatestCab())
                                MessageBox.Show("The latest version has been downloaded to your My Documents folder and is named WhosNearMe.cab.  Please run this file to install the update.",
                                    "Download Complete",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.None,
                                    MessageBoxDefaultButton.Button1);
                            else
                                MessageBox.Show("The latest version could not be downloaded.  Please visit nordenix.com to download the update.",
                                    "Download Failed",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.None,
                                    MessageBoxDefaultButton.Button1);

                            exitNow = true;
                        }
                    }
                    else if (mainForm.InitialConnectionInfo.IsAnouncement)
                        MessageBox.Show(mainForm.InitialConnectionInfo.AnoncementText, "Who's Near Me", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

				}
				catch(SoapException se)
				{
					// The service's fault message is shown to the user as it stands.
					MessageBox.Show(se.Message, "Could not connect", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    exitNow = true;
				}
                catch (Exception ex)
                {
                    // Any other failure gets a generic message, and the exception is written to
                    // the error log.
                    MessageBox.Show("Could not connect to service.  Check your connectivity or try again later.");
                    ErrorLogFile.WriteExceptionToLog(ex);
                    exitNow = true;
                }

                if (!exitNow)
                {
                    // if they just consented, switch to the third tab
                    if (isNewConsent)
                        mainForm.SelectTab(2);

                    // Blocks until the main form closes.
                    mainForm.ShowDialog();
                }
            }

			// Reached on every handled outcome, so the splash never stays open behind or after the
			// main form.
			this.Close();		
		}
	}
}
