/*
 * Shows one profile photo filling the screen above a bottom toolbar, and closes on a tap. The
 * constructor picks the bitmap: ID 1 gets the local default image, while any other ID is
 * downloaded from the URL that WebImages builds for it. The download blocks until the image
 * arrives, and the result is handed to the picture box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
    public class FullScreenPhoto : Form
    {
        private System.ComponentModel.IContainer components = null;
        private AspectRatioPictureBox aspectRatioPictureBox1;
        private Resco.Controls.CommonControls.ToolbarControl toolbarControl1;
        private Resco.Controls.CommonControls.ToolbarItem Back;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullScreenPhoto));
            toolbarControl1 = new Resco.Controls.CommonControls.ToolbarControl();
            Back = new Resco.Controls.CommonControls.ToolbarItem();
            aspectRatioPictureBox1 = new AspectRatioPictureBox();
            SuspendLayout();
            // 
            // toolbarControl1
            // 
            toolbarControl1.ArrowsTransparency = 140;
            toolbarControl1.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbarControl1.BackgroundImage")));
            toolbarControl1.Dock = DockStyle.Bottom;
            toolbarControl1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            toolbarControl1.Items.Add(Back);
            toolbarControl1.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            toolbarControl1.Location = new System.Drawing.Point(0, 270);
            toolbarControl1.Name = "toolbarControl1";
            toolbarControl1.SelectedIndex = -1;
            toolbarControl1.Size = new System.Drawing.Size(240, 50);
            toolbarControl1.StretchBackgroundImage = true;
            toolbarControl1.TabIndex = 2;
            toolbarControl1.SelectionChanged += new EventHandler(toolbarControl1_SelectionChanged_1);
            // 
            // Back
            // 
            Back.BackColor = System.Drawing.Color.Empty;
            Back.CustomSize = new System.Drawing.Size(50, 50);
            Back.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("Back.ImageDefault")));
            Back.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("Back.ImagePressed")));
            Back.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            // 
            // aspectRatioPictureBox1
            // 
            aspectRatioPictureBox1.BackColor = System.Drawing.Color.Black;
            aspectRatioPictureBox1.Dock = DockStyle.Fill;
            aspectRatioPictureBox1.Location = new System.Drawing.Point(0, 0);
            aspectRatioPictureBox1.Name = "aspectRatioPictureBox1";
            aspectRatioPictureBox1.Restrict = false;
            aspectRatioPictureBox1.Size = new System.Drawing.Size(240, 270);
            aspectRatioPictureBox1.TabIndex = 0;
            aspectRatioPictureBox1.Text = "aspectRatioPictureBox1";
            aspectRatioPictureBox1.Click += new EventHandler(aspectRatioPictureBox1_Click);
            // 
            // FullScreenPhoto
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            ClientSize = new System.Drawing.Size(240, 320);
            Controls.Add(aspectRatioPictureBox1);
            Controls.Add(toolbarControl1);
            Location = new System.Drawing.Point(0, 0);
            MinimizeBox = false;
            Name = "FullScreenPhoto";
            Text = "Full Screen Photo";
            WindowState = FormWindowState.Maximized;
            ResumeLayout(false);
        }

        public FullScreenPhoto(int DisplayImageID)
        {
            InitializeComponent();

            if (DisplayImageID == 1)
            {
                aspectRatioPictureBox1.Photo = new System.Drawing.Bitmap(WebImages.m_defaultImage);
            }
            else
            {
                // The request runs on the UI thread inside the constructor, so the form cannot
                // appear before the image has arrived. If the request fails, GetResponse throws a
                // WebException out of the constructor.
                WebRequest request = WebRequest.Create(WebImages.GetImageUrl(DisplayImageID, true));
                using (WebResponse wrs = request.GetResponse())
                using (Stream stream = wrs.GetResponseStream())
                {
                    // The Bitmap is built while the response stream is still open, and both the
                    // stream and the response are disposed on leaving the using blocks.
                    aspectRatioPictureBox1.Photo = new System.Drawing.Bitmap(stream);
                }
            }
        }

        /// <summary>
        /// A tap anywhere on the photo closes the form.
        /// </summary>
        private void aspectRatioPictureBox1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolbarControl1_SelectionChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Back is the only toolbar item, so any selection on the toolbar closes the form.
        /// </summary>
        private void toolbarControl1_SelectionChanged_1(object sender, EventArgs e)
        {
            Close();
        }
    }
}
