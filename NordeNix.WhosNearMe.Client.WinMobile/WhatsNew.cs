using System;
using System.Windows.Forms;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
	/// <summary>
	/// Shown once, at the first start of version 1.3, telling what this version brings.
	/// </summary>
	public class WhatsNew : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem okMenuItem;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label newsLabel;

		#region  Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.okMenuItem = new System.Windows.Forms.MenuItem();
			this.titleLabel = new System.Windows.Forms.Label();
			this.newsLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.okMenuItem);
			// 
			// okMenuItem
			// 
			this.okMenuItem.Text = "OK";
			this.okMenuItem.Click += new System.EventHandler(this.okMenuItem_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(128)));
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(240, 30);
			this.titleLabel.Text = "What's new in 1.3";
			// 
			// newsLabel
			// 
			this.newsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.newsLabel.Name = "newsLabel";
			this.newsLabel.Text = "- Message a friend by their Friend ID, even when they are not near you.\n" +
				"- Delete conversations you no longer need.\n" +
				"- A notification when new messages arrive, which Settings can turn off.\n" +
				"- Distances in miles or kilometers.";
			// 
			// WhatsNew
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.newsLabel);
			this.Controls.Add(this.titleLabel);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "WhatsNew";
			this.Text = "What's New";
			this.ResumeLayout(false);
		}

		#endregion

		public WhatsNew()
		{
			InitializeComponent();
		}

		private void okMenuItem_Click(object sender, EventArgs e)
		{
			// A caller using ShowDialog gets OK back when the user leaves through this menu item.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
