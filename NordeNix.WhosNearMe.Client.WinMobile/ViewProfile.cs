/*
 * Shows one profile read-only and offers actions on it through a four-item toolbar. The
 * constructor stores the given ProfileEntityEx and fills the labels at once: name, age, gender
 * lookup, a coarse last-checked-in bucket, and interests and additional information with "(none)"
 * for blank text. It then sizes those two labels to their text. The picture's URL is kept in the
 * picture box's Tag and used to load the image. Toolbar positions 0 to 3 close the form, show the
 * photo full screen, open a message conversation, or block the user's device after a confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Resco.Controls.AdvancedList ;

using NordeNix.WhosNearMe.Client.WhosNearMeLib ;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images;


namespace NordeNix.WhosNearMe.Client.WinMobile
{
	public class ViewProfile : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label GenderLabel;
		private System.Windows.Forms.Label AgeLabel;
		private System.Windows.Forms.Label DisplayNameLabel;
		private System.Windows.Forms.Label IntrestsLabel;
		private System.Windows.Forms.Label AdditionalInformationLabel;
		private System.Windows.Forms.Label label2;
		private Resco.Controls.CommonControls.ToolbarControl toolbarControl1;
		private Resco.Controls.CommonControls.ToolbarItem Back;
		private Resco.Controls.CommonControls.ToolbarItem Photo;
		private Resco.Controls.CommonControls.ToolbarItem Message;
		private Resco.Controls.CommonControls.ToolbarItem Block;
		private System.Windows.Forms.Label LastOnlineLabel;
		private System.Windows.Forms.Panel panel2;
	    private NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox ProfilePicture;
		// ----------------------------------------------
		// properties
		// ----------------------------------------------

		/// <summary>
		/// Represents the Profile being viewed
		/// </summary>
		private ProfileEntityEx Profile;


		// ----------------------------------------------
		// constructor and disposal
		// ----------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only when called from Dispose(), then lets the base
			// form clean up.
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			} 
			base.Dispose( disposing );
		}


		#region  Windows Form Designer generated code 

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewProfile));
			this.panel1 = new System.Windows.Forms.Panel();
			this.GenderLabel = new System.Windows.Forms.Label();
			this.AgeLabel = new System.Windows.Forms.Label();
			this.DisplayNameLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ProfilePicture = new NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls.AspectRatioPictureBox();
			this.IntrestsLabel = new System.Windows.Forms.Label();
			this.AdditionalInformationLabel = new System.Windows.Forms.Label();
			this.toolbarControl1 = new Resco.Controls.CommonControls.ToolbarControl();
			this.Back = new Resco.Controls.CommonControls.ToolbarItem();
			this.Photo = new Resco.Controls.CommonControls.ToolbarItem();
			this.Message = new Resco.Controls.CommonControls.ToolbarItem();
			this.Block = new Resco.Controls.CommonControls.ToolbarItem();
			this.LastOnlineLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();

			// label1
			label1.Dock = System.Windows.Forms.DockStyle.Top;
			label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
			label1.Location = new System.Drawing.Point(0, 113);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(240, 20);
			label1.Text = "Interests:";

			// label3
			label3.Dock = System.Windows.Forms.DockStyle.Top;
			label3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
			label3.Location = new System.Drawing.Point(0, 153);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(240, 20);
			label3.Text = "Additional Information:";

			// label5
			label5.Dock = System.Windows.Forms.DockStyle.Top;
			label5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
			label5.Location = new System.Drawing.Point(0, 73);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(240, 20);
			label5.Text = "Last Checked In:";

			
			// panel1
			this.panel1.BackColor = System.Drawing.Color.White;			
			this.panel1.Controls.Add(this.GenderLabel);
			this.panel1.Controls.Add(this.AgeLabel);
			this.panel1.Controls.Add(this.DisplayNameLabel);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 73);
			// 
			// GenderLabel
			// 
			this.GenderLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.GenderLabel.Location = new System.Drawing.Point(72, 46);
			this.GenderLabel.Name = "GenderLabel";
			this.GenderLabel.Size = new System.Drawing.Size(168, 20);
			this.GenderLabel.Text = "Gender";
			// 
			// AgeLabel
			// 
			this.AgeLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.AgeLabel.Location = new System.Drawing.Point(72, 26);
			this.AgeLabel.Name = "AgeLabel";
			this.AgeLabel.Size = new System.Drawing.Size(168, 20);
			this.AgeLabel.Text = "Age";
			// 
			// DisplayNameLabel
			// 
			this.DisplayNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.DisplayNameLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.DisplayNameLabel.ForeColor = System.Drawing.Color.Maroon;
			this.DisplayNameLabel.Location = new System.Drawing.Point(72, 6);
			this.DisplayNameLabel.Name = "DisplayNameLabel";
			this.DisplayNameLabel.Size = new System.Drawing.Size(168, 20);
			this.DisplayNameLabel.Text = "Display Name";
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(72, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(168, 6);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ProfilePicture);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(72, 73);
			// 
			// ProfilePicture
			// 
			this.ProfilePicture.Location = new System.Drawing.Point(6, 5);
			this.ProfilePicture.Name = "ProfilePicture";
			this.ProfilePicture.Restrict = false;
			this.ProfilePicture.Size = new System.Drawing.Size(60, 60);
			this.ProfilePicture.TabIndex = 5;
			this.ProfilePicture.Click += new System.EventHandler(this.ProfilePicture_Click);

			// IntrestsLabel
			this.IntrestsLabel.BackColor = System.Drawing.Color.White;
			this.IntrestsLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.IntrestsLabel.Location = new System.Drawing.Point(0, 133);
			this.IntrestsLabel.Name = "IntrestsLabel";
			this.IntrestsLabel.Size = new System.Drawing.Size(240, 20);
						
			// AdditionalInformationLabel

			this.AdditionalInformationLabel.BackColor = System.Drawing.Color.White;
			this.AdditionalInformationLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.AdditionalInformationLabel.Location = new System.Drawing.Point(0, 173);
			this.AdditionalInformationLabel.Name = "AdditionalInformationLabel";
			this.AdditionalInformationLabel.Size = new System.Drawing.Size(240, 39);
			
			// toolbarControl1
			// 
			this.toolbarControl1.ArrowsTransparency = ((System.Byte)(140));
			this.toolbarControl1.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbarControl1.BackgroundImage")));
			this.toolbarControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolbarControl1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.toolbarControl1.Items.Add(this.Back);
			this.toolbarControl1.Items.Add(this.Photo);
			this.toolbarControl1.Items.Add(this.Message);
			this.toolbarControl1.Items.Add(this.Block);
			this.toolbarControl1.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Center;
			this.toolbarControl1.Location = new System.Drawing.Point(0, 244);
			this.toolbarControl1.Name = "toolbarControl1";
			this.toolbarControl1.SelectedIndex = -1;
			this.toolbarControl1.Size = new System.Drawing.Size(240, 50);
			this.toolbarControl1.StretchBackgroundImage = true;
			this.toolbarControl1.TabIndex = 1;
			this.toolbarControl1.SelectionChanged += new System.EventHandler(this.toolbarControl1_SelectionChanged);
			// 
			// Back
			// 
			this.Back.BackColor = System.Drawing.Color.Empty;
			this.Back.CustomSize = new System.Drawing.Size(50, 50);
			this.Back.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("Back.ImageDefault")));
			this.Back.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("Back.ImagePressed")));
			this.Back.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.Back.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Momentary;
			// 
			// Photo
			// 
			this.Photo.BackColor = System.Drawing.Color.Empty;
			this.Photo.CustomSize = new System.Drawing.Size(50, 50);
			this.Photo.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("Photo.ImageDefault")));
			this.Photo.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("Photo.ImagePressed")));
			this.Photo.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.Photo.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Momentary;
			// 
			// Message
			// 
			this.Message.BackColor = System.Drawing.Color.Empty;
			this.Message.CustomSize = new System.Drawing.Size(50, 50);
			this.Message.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("Message.ImageDefault")));
			this.Message.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("Message.ImagePressed")));
			this.Message.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.Message.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Momentary;
			// 
			// Block
			// 
			this.Block.BackColor = System.Drawing.Color.Empty;
			this.Block.CustomSize = new System.Drawing.Size(50, 50);
			this.Block.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("Block.ImageDefault")));
			this.Block.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("Block.ImagePressed")));
			this.Block.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			this.Block.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Momentary;
			// 
			// LastOnlineLabel
			// 
			this.LastOnlineLabel.BackColor = System.Drawing.Color.White;
			this.LastOnlineLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.LastOnlineLabel.Location = new System.Drawing.Point(0, 93);
			this.LastOnlineLabel.Name = "LastOnlineLabel";
			this.LastOnlineLabel.Size = new System.Drawing.Size(240, 20);
			// 
			// ViewProfile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.toolbarControl1);
			this.Controls.Add(this.AdditionalInformationLabel);
			this.Controls.Add(label3);
			this.Controls.Add(this.IntrestsLabel);
			this.Controls.Add(label1);
			this.Controls.Add(this.LastOnlineLabel);
			this.Controls.Add(label5);
			this.Controls.Add(this.panel1);
			this.MinimizeBox = false;
			this.Name = "ViewProfile";
			this.Text = "View Profile";
			this.Load += new System.EventHandler(this.ViewProfile_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		// ----------------------------------------------
		// Constructors
		// ----------------------------------------------
		/// <summary>
		/// Constructor which accepts a profile object to view
		/// </summary>
		/// <param name="profile">The profile to display</param>
		public ViewProfile ( ProfileEntityEx profile )
		{
			
			// Must run before LoadProfile, which writes into the controls created here.
			InitializeComponent();


			this.Profile = profile;
			

			LoadProfile();
		}

		
		/// <summary>
		/// loads the profile onto the form
		/// </summary>
		private void LoadProfile()
		{

			// load the basic profile information		
			DisplayNameLabel.Text = Profile.DisplayName;
			// A null Age shows as "Age: ??".
			AgeLabel.Text = "Age: " + ((Profile.Age==null)?"??":Profile.Age.Value.ToString());
			GenderLabel.Text = "Gender: " + DataTypeLookup.GetGender(Profile.GenderID);

			
			// translate last contact to a proper text string
			
			TimeSpan ts = DateTime.UtcNow.ToLocalTime().Subtract (Profile.LastContact.ToLocalTime());
			// ts.Days counts whole days only. For example, 30 days 5 hours gives 30 and falls to
			// "Over 1 week ago", 31 days gives "Over 1 month ago", 1 day 2 hours gives "Over 1 day
			// ago", and 23 hours gives "Within 24 hours". A LastContact in the future gives a
			// negative span and also lands in the last branch.
			if (ts.Days > 30)
				LastOnlineLabel.Text = "Over 1 month ago";
			else if (ts.Days > 7)
				LastOnlineLabel.Text = "Over 1 week ago";
			else if (ts.Days >= 1)
				LastOnlineLabel.Text = "Over 1 day ago";
			else
				LastOnlineLabel.Text = "Within 24 hours";

			// fill out intrests and aditional info
			IntrestsLabel.Text = Profile.Intrests;
            // Whitespace-only text counts as empty, so it is shown as "(none)".
            if (IntrestsLabel.Text.Trim().Length == 0)
                IntrestsLabel.Text = "(none)";
            AdditionalInformationLabel.Text = Profile.AdditionalInformation;
            if (AdditionalInformationLabel.Text.Trim().Length == 0)
                AdditionalInformationLabel.Text = "(none)";
		
			// resize the labels to fit the content
			FixLabelHeights();

			

			// The URL is kept in the Tag so that later loads reuse it without rebuilding it.
			ProfilePicture.Tag = WebImages.GetImageUrl( Profile.DisplayImageID, false ) ;


			WebImages.LoadImageToPictureBox(ProfilePicture.Tag.ToString(), ProfilePicture);

		}

		/// <summary>
		/// Determines proper label heights based on content of given label
		/// </summary>
		private void FixLabelHeights()
		{
			// Each height becomes the measured height of the label's text wrapped to its current
			// client rectangle. Interests gets 15 px extra, additional information none. It must
			// run after the texts are set.
			IntrestsLabel.Height = UILogic.NativeMethods.MeasureStringSample.CFMeasureString.MeasureString(IntrestsLabel, IntrestsLabel.Text, IntrestsLabel.ClientRectangle).Height + 15;
			AdditionalInformationLabel.Height = UILogic.NativeMethods.MeasureStringSample.CFMeasureString.MeasureString(AdditionalInformationLabel, AdditionalInformationLabel.Text, AdditionalInformationLabel.ClientRectangle).Height;
		}
		
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

	


		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (ProfilePicture.Tag.ToString().Length > 0)
				WebImages.LoadImageToPictureBox(ProfilePicture.Tag.ToString(), ProfilePicture);
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			this.ViewFullscreenPhoto();
		}

        private void ViewFullscreenPhoto()
        {
            // The wait cursor covers the constructor call and is reset before the modal
            // ShowDialog. The form is disposed once the dialog closes.
            Cursor.Current = Cursors.WaitCursor;
            FullScreenPhoto fullscreen = new FullScreenPhoto(Profile.DisplayImageID);
            Cursor.Current = Cursors.Default;
            fullscreen.ShowDialog();
            fullscreen.Dispose();

        }

        private void ProfilePicture_Click(object sender, EventArgs e)
        {
            this.ViewFullscreenPhoto();
        }

		

		private void toolbarControl1_SelectionChanged(object sender, System.EventArgs e)
		{
			// The indexes follow the order in which the items were added to the toolbar: Back,
			// Photo, Message, Block.
			if (toolbarControl1.SelectedIndex == 0)
			{
				this.Close();
			}
			else if (toolbarControl1.SelectedIndex == 1)
			{
				this.ViewFullscreenPhoto();
			}
			else if (toolbarControl1.SelectedIndex == 2)
			{
				// Opened modally with this form as owner, then disposed once the conversation
				// closes.
				MessageConversation conversationWindow = new MessageConversation(Profile.DeviceProfileID);
				conversationWindow.ShowDialog(this);
				conversationWindow.Dispose();
			}
			else if (toolbarControl1.SelectedIndex == 3)
			{
				// The default button is No, so an accidental confirm does not block the user.
				if (MessageBox.Show("Are you sure you want to block this user?", "Block User", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)== DialogResult.Yes)
				{
					Cursor.Current = Cursors.WaitCursor;
					// The call blocks under the wait cursor. After the confirmation message the
					// form closes, since the blocked profile no longer needs viewing.
					DeviceManager.BlockUser(Profile.DeviceProfileID);
					Cursor.Current = Cursors.Default;
					MessageBox.Show("This user's device has been blocked.");

					this.Close();
				}
			}
		}

		private void ViewProfile_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
