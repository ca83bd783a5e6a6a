/*
 * A full-screen prompt with two soft-key menu items, Accept and Decline. Each sets DialogResult
 * and closes the form, so a caller using ShowDialog reads the user's answer from its return value.
 */
using System;
using System.Windows.Forms;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
	/// <summary>
	/// Asks the user's consent to identify this device to the service. Accepting returns OK,
	/// declining returns Cancel.
	/// </summary>
	public class ConsentForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem acceptMenuItem;
		private System.Windows.Forms.MenuItem declineMenuItem;
		private System.Windows.Forms.Label consentLabel;

		#region  Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.acceptMenuItem = new System.Windows.Forms.MenuItem();
			this.declineMenuItem = new System.Windows.Forms.MenuItem();
			this.consentLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu1.MenuItems.Add(this.declineMenuItem);
			// 
			// acceptMenuItem
			// 
			this.acceptMenuItem.Text = "Accept";
			this.acceptMenuItem.Click += new System.EventHandler(this.acceptMenuItem_Click);
			// 
			// declineMenuItem
			// 
			this.declineMenuItem.Text = "Decline";
			this.declineMenuItem.Click += new System.EventHandler(this.declineMenuItem_Click);
			// 
			// consentLabel
			// 
			this.consentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.consentLabel.Name = "consentLabel";
			this.consentLabel.Text = "Who's Near Me identifies this device to its service with a unique device ID, " +
				"so that it can show you the people near you and they can see and message you.\n\n" +
				"Do you allow Who's Near Me to identify this device?";
			// 
			// ConsentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.consentLabel);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "ConsentForm";
			this.Text = "Consent";
			this.ResumeLayout(false);
		}

		#endregion

		public ConsentForm()
		{
			InitializeComponent();
		}

		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			// This is set before Close so that OK, not a default value, is what ShowDialog
			// returns.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void declineMenuItem_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
