namespace NordeNix.WhosNearMe.Client.WinMobile
{
    partial class InputFriendIdForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Resco.Controls.Keyboard.Layout layout1 = new Resco.Controls.Keyboard.Layout();
            this.keyDescriptor1 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor2 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor3 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor5 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor6 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor7 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor8 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.KD2 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor9 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor10 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.keyDescriptor4 = new Resco.Controls.Keyboard.KeyDescriptor();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.okMenuItem = new System.Windows.Forms.MenuItem();
            this.cancelMenuItem = new System.Windows.Forms.MenuItem();
            this.headerLabel = new System.Windows.Forms.Label();
            this.friendIDTextBox = new System.Windows.Forms.TextBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.customKeyboard1 = new Resco.Controls.Keyboard.CustomKeyboard();
            this.yourFriendIDLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.Dock = System.Windows.Forms.DockStyle.Left;
            label2.Location = new System.Drawing.Point(0, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(10, 268);
            // 
            // label3
            // 
            label3.Dock = System.Windows.Forms.DockStyle.Right;
            label3.Location = new System.Drawing.Point(190, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(50, 268);
            // 
            // label4
            // 
            label4.Dock = System.Windows.Forms.DockStyle.Top;
            label4.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            label4.Location = new System.Drawing.Point(10, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(180, 2);
            // 
            // keyDescriptor1
            // 
            this.keyDescriptor1.Bounds = new System.Drawing.Rectangle(0, 0, 58, 48);
            this.keyDescriptor1.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor1.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor1.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor1.Keys = System.Windows.Forms.Keys.D7;
            this.keyDescriptor1.KeyText = "D7";
            this.keyDescriptor1.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor1.Name = "KD7";
            this.keyDescriptor1.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor1.Text = "7";
            this.keyDescriptor1.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor2
            // 
            this.keyDescriptor2.Bounds = new System.Drawing.Rectangle(60, 0, 58, 48);
            this.keyDescriptor2.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor2.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor2.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor2.Keys = System.Windows.Forms.Keys.D8;
            this.keyDescriptor2.KeyText = "D8";
            this.keyDescriptor2.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor2.Name = "KD8";
            this.keyDescriptor2.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor2.Text = "8";
            this.keyDescriptor2.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor3
            // 
            this.keyDescriptor3.Bounds = new System.Drawing.Rectangle(120, 0, 58, 48);
            this.keyDescriptor3.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor3.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor3.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor3.Keys = System.Windows.Forms.Keys.D9;
            this.keyDescriptor3.KeyText = "D9";
            this.keyDescriptor3.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor3.Name = "KD9";
            this.keyDescriptor3.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor3.Text = "9";
            this.keyDescriptor3.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor5
            // 
            this.keyDescriptor5.Bounds = new System.Drawing.Rectangle(0, 50, 58, 48);
            this.keyDescriptor5.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor5.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor5.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor5.Keys = System.Windows.Forms.Keys.D4;
            this.keyDescriptor5.KeyText = "D4";
            this.keyDescriptor5.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor5.Name = "KD4";
            this.keyDescriptor5.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor5.Text = "4";
            this.keyDescriptor5.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor6
            // 
            this.keyDescriptor6.Bounds = new System.Drawing.Rectangle(60, 50, 58, 48);
            this.keyDescriptor6.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor6.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor6.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor6.Keys = System.Windows.Forms.Keys.D5;
            this.keyDescriptor6.KeyText = "D5";
            this.keyDescriptor6.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor6.Name = "KD5";
            this.keyDescriptor6.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor6.Text = "5";
            this.keyDescriptor6.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor7
            // 
            this.keyDescriptor7.Bounds = new System.Drawing.Rectangle(120, 50, 58, 48);
            this.keyDescriptor7.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor7.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor7.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor7.Keys = System.Windows.Forms.Keys.D6;
            this.keyDescriptor7.KeyText = "D6";
            this.keyDescriptor7.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor7.Name = "KD6";
            this.keyDescriptor7.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor7.Text = "6";
            this.keyDescriptor7.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor8
            // 
            this.keyDescriptor8.Bounds = new System.Drawing.Rectangle(0, 100, 58, 48);
            this.keyDescriptor8.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor8.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor8.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor8.Keys = System.Windows.Forms.Keys.D1;
            this.keyDescriptor8.KeyText = "D1";
            this.keyDescriptor8.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor8.Name = "KD1";
            this.keyDescriptor8.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor8.Text = "1";
            this.keyDescriptor8.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // KD2
            // 
            this.KD2.Bounds = new System.Drawing.Rectangle(60, 100, 58, 48);
            this.KD2.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.KD2.ForeColor = System.Drawing.Color.White;
            this.KD2.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.KD2.Keys = System.Windows.Forms.Keys.D2;
            this.KD2.KeyText = "D2";
            this.KD2.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.KD2.Name = null;
            this.KD2.SelectedForeColor = System.Drawing.Color.White;
            this.KD2.Text = "2";
            this.KD2.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor9
            // 
            this.keyDescriptor9.Bounds = new System.Drawing.Rectangle(120, 100, 58, 48);
            this.keyDescriptor9.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor9.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor9.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor9.Keys = System.Windows.Forms.Keys.D3;
            this.keyDescriptor9.KeyText = "D3";
            this.keyDescriptor9.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor9.Name = "KD3";
            this.keyDescriptor9.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor9.Text = "3";
            this.keyDescriptor9.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor10
            // 
            this.keyDescriptor10.Bounds = new System.Drawing.Rectangle(0, 150, 58, 50);
            this.keyDescriptor10.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor10.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor10.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Black, Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor10.Keys = System.Windows.Forms.Keys.D0;
            this.keyDescriptor10.KeyText = "D0";
            this.keyDescriptor10.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Key;
            this.keyDescriptor10.Name = "KD0";
            this.keyDescriptor10.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor10.Text = "0";
            this.keyDescriptor10.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // keyDescriptor4
            // 
            this.keyDescriptor4.Bounds = new System.Drawing.Rectangle(60, 150, 118, 50);
            this.keyDescriptor4.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Bold);
            this.keyDescriptor4.ForeColor = System.Drawing.Color.White;
            this.keyDescriptor4.GradientBackColor = new Resco.Controls.Keyboard.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(228)))), ((int)(((byte)(239))))), System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(192))))), Resco.Controls.Keyboard.FillDirection.Diagonal);
            this.keyDescriptor4.IsIrregularKey = true;
            this.keyDescriptor4.KeyText = "Help";
            this.keyDescriptor4.KeyValueSource = Resco.Controls.Keyboard.KeyDescriptor.KeyDataSource.Text;
            this.keyDescriptor4.Name = "KeyDescriptor1";
            this.keyDescriptor4.SelectedForeColor = System.Drawing.Color.White;
            this.keyDescriptor4.Text = "Help";
            this.keyDescriptor4.TextAlignment = Resco.Controls.Keyboard.Alignment.Center;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.okMenuItem);
            this.mainMenu1.MenuItems.Add(this.cancelMenuItem);
            // 
            // okMenuItem
            // 
            this.okMenuItem.Text = "OK";
            this.okMenuItem.Click += new System.EventHandler(this.okMenuItem_Click);
            // 
            // cancelMenuItem
            // 
            this.cancelMenuItem.Text = "Cancel";
            this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
            // 
            // headerLabel
            // 
            this.headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.headerLabel.Location = new System.Drawing.Point(10, 2);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(180, 18);
            this.headerLabel.Text = "Please enter a Friend ID:";
            // 
            // friendIDTextBox
            // 
            this.friendIDTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.friendIDTextBox.ForeColor = System.Drawing.Color.Maroon;
            this.friendIDTextBox.Location = new System.Drawing.Point(10, 20);
            this.friendIDTextBox.MaxLength = 12;
            this.friendIDTextBox.Name = "friendIDTextBox";
            this.friendIDTextBox.Size = new System.Drawing.Size(180, 21);
            this.friendIDTextBox.TabIndex = 6;
            this.friendIDTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.friendIDTextBox_KeyDown);
            // 
            // inputPanel1
            // 
            this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Top;
            this.label7.Location = new System.Drawing.Point(10, 41);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(180, 5);
            // 
            // customKeyboard1
            // 
            this.customKeyboard1.BackColor = System.Drawing.Color.White;
            this.customKeyboard1.Dock = System.Windows.Forms.DockStyle.Top;
            layout1.Height = 200;
            layout1.KeyDescriptors.Add(this.keyDescriptor1);
            layout1.KeyDescriptors.Add(this.keyDescriptor2);
            layout1.KeyDescriptors.Add(this.keyDescriptor3);
            layout1.KeyDescriptors.Add(this.keyDescriptor5);
            layout1.KeyDescriptors.Add(this.keyDescriptor6);
            layout1.KeyDescriptors.Add(this.keyDescriptor7);
            layout1.KeyDescriptors.Add(this.keyDescriptor8);
            layout1.KeyDescriptors.Add(this.KD2);
            layout1.KeyDescriptors.Add(this.keyDescriptor9);
            layout1.KeyDescriptors.Add(this.keyDescriptor10);
            layout1.KeyDescriptors.Add(this.keyDescriptor4);
            layout1.Name = "Layout1";
            layout1.UseSkin = Resco.Controls.Keyboard.SkinType.None;
            layout1.Width = 180;
            this.customKeyboard1.KeyboardLayouts.Add(layout1);
            this.customKeyboard1.Location = new System.Drawing.Point(10, 46);
            this.customKeyboard1.Name = "customKeyboard1";
            this.customKeyboard1.Size = new System.Drawing.Size(180, 200);
            this.customKeyboard1.TabIndex = 1;
            this.customKeyboard1.TabStop = false;
            this.customKeyboard1.KeyboardKeyUp += new Resco.Controls.Keyboard.KeyPressedEventHandler(this.customKeyboard1_KeyboardKeyUp);
            // 
            // yourFriendIDLabel
            // 
            this.yourFriendIDLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.yourFriendIDLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.yourFriendIDLabel.Location = new System.Drawing.Point(10, 246);
            this.yourFriendIDLabel.Name = "yourFriendIDLabel";
            this.yourFriendIDLabel.Size = new System.Drawing.Size(180, 15);
            this.yourFriendIDLabel.Text = "Your Friend ID:";
            this.yourFriendIDLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // InputFriendIdForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.yourFriendIDLabel);
            this.Controls.Add(this.customKeyboard1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.friendIDTextBox);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(label4);
            this.Controls.Add(label2);
            this.Controls.Add(label3);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "InputFriendIdForm";
            this.Text = "Friend ID";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.TextBox friendIDTextBox;
        private System.Windows.Forms.MenuItem okMenuItem;
        private System.Windows.Forms.MenuItem cancelMenuItem;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Label label7;
        private Resco.Controls.Keyboard.CustomKeyboard customKeyboard1;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor1;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor2;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor3;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor5;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor6;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor7;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor8;
        private Resco.Controls.Keyboard.KeyDescriptor KD2;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor9;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor10;
        private Resco.Controls.Keyboard.KeyDescriptor keyDescriptor4;
        private System.Windows.Forms.Label yourFriendIDLabel;
    }
}
