namespace NordeNix.WhosNearMe.Client.WinMobile
{
    partial class MainApplicationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainApplicationForm));
            this.tabControl1 = new Resco.Controls.CommonControls.TabControl();
            this.NearbyPage = new Resco.Controls.CommonControls.TabPage();
            this.nearbyUsersList = new Resco.Controls.AdvancedList.AdvancedList();
            this.RowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.imageCell3 = new Resco.Controls.AdvancedList.ImageCell();
            this.textCell1 = new Resco.Controls.AdvancedList.TextCell();
            this.Gender = new Resco.Controls.AdvancedList.TextCell();
            this.Age = new Resco.Controls.AdvancedList.TextCell();
            this.Distance = new Resco.Controls.AdvancedList.TextCell();
            this.SelectedRowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.imageCell4 = new Resco.Controls.AdvancedList.ImageCell();
            this.textCell5 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell6 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell7 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell8 = new Resco.Controls.AdvancedList.TextCell();
            this.ViewProfile = new Resco.Controls.AdvancedList.ButtonCell();
            this.Message = new Resco.Controls.AdvancedList.ButtonCell();
            this.MessagesPage = new Resco.Controls.CommonControls.TabPage();
            this.messageList = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate2 = new Resco.Controls.AdvancedList.RowTemplate();
            this.messageImage = new Resco.Controls.AdvancedList.ImageCell();
            this.textCell10 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell11 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell13 = new Resco.Controls.AdvancedList.TextCell();
            this.rowTemplate2b = new Resco.Controls.AdvancedList.RowTemplate();
            this.messageImageb = new Resco.Controls.AdvancedList.ImageCell();
            this.textCell10b = new Resco.Controls.AdvancedList.TextCell();
            this.textCell11b = new Resco.Controls.AdvancedList.TextCell();
            this.textCell13b = new Resco.Controls.AdvancedList.TextCell();
            this.OpenButton = new Resco.Controls.AdvancedList.ButtonCell();
            this.DeleteButton = new Resco.Controls.AdvancedList.ButtonCell();
            this.MessageFooterTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell3 = new Resco.Controls.AdvancedList.TextCell();
            this.MessageFriendBtn = new Resco.Controls.AdvancedList.ButtonCell();
            this.tabPage3 = new Resco.Controls.CommonControls.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.saveProfileBtn = new Resco.Controls.OutlookControls.ImageButton();
            this.changePhotoBtn = new Resco.Controls.OutlookControls.ImageButton();
            this.label1 = new System.Windows.Forms.Label();
            this.userProfileView = new Resco.Controls.DetailView.DetailView();
            this.LabelOrder = new Resco.Controls.DetailView.Item();
            this.item1 = new Resco.Controls.DetailView.Item();
            this.DisplayNameTextBox = new Resco.Controls.DetailView.ItemTextBox();
            this.GenderComboBox = new Resco.Controls.DetailView.ItemComboBox();
            this.AgeTextBox = new Resco.Controls.DetailView.ItemNumeric();
            this.itemPageBreak1 = new Resco.Controls.DetailView.ItemPageBreak();
            this.IntrestsTextBox = new Resco.Controls.DetailView.ItemTextBox();
            this.AdditionalInformation = new Resco.Controls.DetailView.ItemTextBox();
            this.itemPageBreak2 = new Resco.Controls.DetailView.ItemPageBreak();
            this.tabPage4 = new Resco.Controls.CommonControls.TabPage();
            this.exitBtn = new Resco.Controls.OutlookControls.ImageButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.minimizeBtn = new Resco.Controls.OutlookControls.ImageButton();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.forceRefreshBtn = new Resco.Controls.OutlookControls.ImageButton();
            this.settingsBtn = new Resco.Controls.OutlookControls.ImageButton();
            this.optionsTitle = new System.Windows.Forms.Label();
            this.notification1 = new Microsoft.WindowsCE.Forms.Notification();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mmAdControl = new NordeNix.WhosNearMe.Client.WinMobile.UILogic.MMAdControl();
            this.tabControl1.SuspendLayout();
            this.NearbyPage.SuspendLayout();
            this.MessagesPage.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.TabPages.Add(this.NearbyPage);
            this.tabControl1.TabPages.Add(this.MessagesPage);
            this.tabControl1.TabPages.Add(this.tabPage3);
            this.tabControl1.TabPages.Add(this.tabPage4);
            this.tabControl1.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("tabControl1.BackgroundImage")));
            this.tabControl1.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Left;
            this.tabControl1.DockType = Resco.Controls.CommonControls.TabsDockType.Bottom;
            this.tabControl1.EnableArrowsTransparency = false;
            this.tabControl1.EnableTouchScrolling = false;
            this.tabControl1.Location = new System.Drawing.Point(0, 42);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 3;
            this.tabControl1.Size = new System.Drawing.Size(240, 252);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.Text = "tabControl1";
            this.tabControl1.ToolbarSize = new System.Drawing.Size(240, 50);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // NearbyPage
            // 
            this.NearbyPage.BackColor = System.Drawing.SystemColors.Control;
            this.NearbyPage.Controls.Add(this.nearbyUsersList);
            this.NearbyPage.Location = new System.Drawing.Point(0, 0);
            this.NearbyPage.Name = "NearbyPage";
            this.NearbyPage.Size = new System.Drawing.Size(240, 202);
            // 
            // NearbyPage.TabItem
            // 
            this.NearbyPage.TabItem.CustomSize = new System.Drawing.Size(70, 50);
            this.NearbyPage.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            this.NearbyPage.TabItem.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.NearbyPage.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault")));
            this.NearbyPage.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed")));
            this.NearbyPage.TabItem.Name = "";
            this.NearbyPage.TabItem.Text = "0";
            this.NearbyPage.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            // 
            // nearbyUsersList
            // 
            this.nearbyUsersList.BackColor = System.Drawing.Color.White;
            this.nearbyUsersList.DataRows.Clear();
            this.nearbyUsersList.DelayLoad = true;
            this.nearbyUsersList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nearbyUsersList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.nearbyUsersList.KeyNavigation = true;
            this.nearbyUsersList.Location = new System.Drawing.Point(0, 0);
            this.nearbyUsersList.Name = "nearbyUsersList";
            this.nearbyUsersList.ScrollbarWidth = 15;
            this.nearbyUsersList.SelectedTemplateIndex = 1;
            this.nearbyUsersList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.One;
            this.nearbyUsersList.ShowScrollbar = false;
            this.nearbyUsersList.Size = new System.Drawing.Size(240, 202);
            this.nearbyUsersList.TabIndex = 1;
            this.nearbyUsersList.Templates.Add(this.RowTemplate);
            this.nearbyUsersList.Templates.Add(this.SelectedRowTemplate);
            this.nearbyUsersList.TouchScrolling = true;
            this.nearbyUsersList.TouchSensitivity = 12;
            this.nearbyUsersList.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.nearbyUsersList_ButtonClick);
            // 
            // RowTemplate
            // 
            this.RowTemplate.BackColor = System.Drawing.Color.White;
            this.RowTemplate.CellTemplates.Add(this.imageCell3);
            this.RowTemplate.CellTemplates.Add(this.textCell1);
            this.RowTemplate.CellTemplates.Add(this.Gender);
            this.RowTemplate.CellTemplates.Add(this.Age);
            this.RowTemplate.CellTemplates.Add(this.Distance);
            this.RowTemplate.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.AdvancedList.FillDirection.Horizontal);
            this.RowTemplate.Height = 40;
            this.RowTemplate.Name = "RowTemplate";
            // 
            // imageCell3
            // 
            this.imageCell3.Alignment = Resco.Controls.AdvancedList.Alignment.Left;
            this.imageCell3.AutoResize = true;
            this.imageCell3.CellSource.ColumnIndex = 5;
            this.imageCell3.Name = "imageCell3";
            this.imageCell3.Location = new System.Drawing.Point(5, 5);
            this.imageCell3.Size = new System.Drawing.Size(32, 32);
            // 
            // textCell1
            // 
            this.textCell1.CellSource.ColumnIndex = 1;
            this.textCell1.Location = new System.Drawing.Point(60, 2);
            this.textCell1.Name = "DisplayName";
            this.textCell1.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(102)))));
            this.textCell1.SelectedForeColor = System.Drawing.Color.Black;
            this.textCell1.Size = new System.Drawing.Size(232, 16);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // Gender
            // 
            this.Gender.Alignment = Resco.Controls.AdvancedList.Alignment.BottomLeft;
            this.Gender.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Gender.CellSource.ColumnIndex = 2;
            this.Gender.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.Gender.Location = new System.Drawing.Point(60, 20);
            this.Gender.Name = "Gender";
            this.Gender.Size = new System.Drawing.Size(112, 16);
            // 
            // Age
            // 
            this.Age.Alignment = Resco.Controls.AdvancedList.Alignment.BottomLeft;
            this.Age.CellSource.ColumnIndex = 3;
            this.Age.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.Age.Location = new System.Drawing.Point(147, 20);
            this.Age.Name = "Age";
            this.Age.Size = new System.Drawing.Size(50, 16);
            // 
            // Distance
            // 
            this.Distance.Alignment = Resco.Controls.AdvancedList.Alignment.BottomRight;
            this.Distance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Distance.CellSource.ColumnIndex = 4;
            this.Distance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.Distance.Location = new System.Drawing.Point(170, 20);
            this.Distance.Name = "City";
            this.Distance.Size = new System.Drawing.Size(70, 16);
            // 
            // SelectedRowTemplate
            // 
            this.SelectedRowTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.SelectedRowTemplate.CellTemplates.Add(this.imageCell4);
            this.SelectedRowTemplate.CellTemplates.Add(this.textCell5);
            this.SelectedRowTemplate.CellTemplates.Add(this.textCell6);
            this.SelectedRowTemplate.CellTemplates.Add(this.textCell7);
            this.SelectedRowTemplate.CellTemplates.Add(this.textCell8);
            this.SelectedRowTemplate.CellTemplates.Add(this.ViewProfile);
            this.SelectedRowTemplate.CellTemplates.Add(this.Message);
            this.SelectedRowTemplate.ForeColor = System.Drawing.Color.White;
            this.SelectedRowTemplate.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.AdvancedList.FillDirection.Horizontal);
            this.SelectedRowTemplate.Height = 80;
            this.SelectedRowTemplate.Name = "SelectedRowTemplate";
            // 
            // imageCell4
            // 
            this.imageCell4.Alignment = Resco.Controls.AdvancedList.Alignment.Left;
            this.imageCell4.AutoResize = true;
            this.imageCell4.CellSource.ColumnIndex = 5;
            this.imageCell4.Name = "imageCell4";
            this.imageCell4.Location = new System.Drawing.Point(5, 5);
            this.imageCell4.Size = new System.Drawing.Size(48, 48);
            // 
            // textCell5
            // 
            this.textCell5.CellSource.ColumnIndex = 1;
            this.textCell5.Location = new System.Drawing.Point(60, 2);
            this.textCell5.Name = "DisplayName";
            this.textCell5.Size = new System.Drawing.Size(232, 16);
            this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // textCell6
            // 
            this.textCell6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell6.CellSource.ColumnIndex = 2;
            this.textCell6.Location = new System.Drawing.Point(60, 20);
            this.textCell6.Name = "Gender";
            this.textCell6.Size = new System.Drawing.Size(112, 16);
            // 
            // textCell7
            // 
            this.textCell7.CellSource.ColumnIndex = 3;
            this.textCell7.Location = new System.Drawing.Point(145, 20);
            this.textCell7.Name = "Age";
            this.textCell7.Size = new System.Drawing.Size(50, 16);
            // 
            // textCell8
            // 
            this.textCell8.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.textCell8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell8.CellSource.ColumnIndex = 4;
            this.textCell8.Location = new System.Drawing.Point(170, 20);
            this.textCell8.Name = "Distance";
            this.textCell8.Size = new System.Drawing.Size(64, 16);
            // 
            // ViewProfile
            // 
            this.ViewProfile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.ViewProfile.BorderColor = System.Drawing.Color.White;
            this.ViewProfile.ButtonStyle = Resco.Controls.AdvancedList.ButtonCell.ButtonType.BackgroundImage;
            this.ViewProfile.CellSource.ConstantData = "-1";
            this.ViewProfile.ForeColor = System.Drawing.Color.White;
            this.ViewProfile.Location = new System.Drawing.Point(60, 42);
            this.ViewProfile.Name = "ViewProfile";
            this.ViewProfile.PressedBackColor = System.Drawing.Color.White;
            this.ViewProfile.PressedBorderColor = System.Drawing.Color.White;
            this.ViewProfile.PressedForeColor = System.Drawing.Color.White;
            this.ViewProfile.Selectable = true;
            this.ViewProfile.Size = new System.Drawing.Size(80, 30);
            this.ViewProfile.Text = "View Profile";
            // 
            // Message
            // 
            this.Message.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Message.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.Message.BorderColor = System.Drawing.Color.White;
            this.Message.ButtonStyle = Resco.Controls.AdvancedList.ButtonCell.ButtonType.BackgroundImage;
            this.Message.CellSource.ConstantData = "-1";
            this.Message.ForeColor = System.Drawing.Color.White;
            this.Message.Location = new System.Drawing.Point(150, 42);
            this.Message.Name = "Message";
            this.Message.PressedBackColor = System.Drawing.Color.White;
            this.Message.PressedBorderColor = System.Drawing.Color.White;
            this.Message.PressedForeColor = System.Drawing.Color.White;
            this.Message.Selectable = true;
            this.Message.Size = new System.Drawing.Size(75, 30);
            this.Message.Text = "Message";
            // 
            // MessagesPage
            // 
            this.MessagesPage.BackColor = System.Drawing.SystemColors.Control;
            this.MessagesPage.Controls.Add(this.messageList);
            this.MessagesPage.Location = new System.Drawing.Point(0, 0);
            this.MessagesPage.Name = "MessagesPage";
            this.MessagesPage.Size = new System.Drawing.Size(240, 202);
            // 
            // MessagesPage.TabItem
            // 
            this.MessagesPage.TabItem.CustomSize = new System.Drawing.Size(70, 50);
            this.MessagesPage.TabItem.FocusedColor = System.Drawing.Color.Transparent;
            this.MessagesPage.TabItem.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.MessagesPage.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault1")));
            this.MessagesPage.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed1")));
            this.MessagesPage.TabItem.Name = "";
            this.MessagesPage.TabItem.Text = " 0";
            this.MessagesPage.TabItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomLeft;
            // 
            // messageList
            // 
            this.messageList.BackColor = System.Drawing.Color.White;
            this.messageList.DataRows.Clear();
            this.messageList.FooterRow.TemplateIndex = 2;
            this.messageList.DelayLoad = true;
            this.messageList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.messageList.KeyNavigation = true;
            this.messageList.Location = new System.Drawing.Point(0, 0);
            this.messageList.Name = "messageList";
            this.messageList.ScrollbarWidth = 5;
            this.messageList.SelectedTemplateIndex = 1;
            this.messageList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.One;
            this.messageList.ShowScrollbar = false;
            this.messageList.Size = new System.Drawing.Size(240, 202);
            this.messageList.TabIndex = 2;
            this.messageList.Templates.Add(this.rowTemplate2);
            this.messageList.Templates.Add(this.rowTemplate2b);
            this.messageList.Templates.Add(this.MessageFooterTemplate);
            this.messageList.TouchScrolling = true;
            this.messageList.TouchSensitivity = 12;
            this.messageList.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.messageList_ButtonClick);
            this.messageList.CellClick += new Resco.Controls.AdvancedList.CellEventHandler(this.messageList_CellClick);
            // 
            // rowTemplate2
            // 
            this.rowTemplate2.BackColor = System.Drawing.Color.White;
            this.rowTemplate2.CellTemplates.Add(this.messageImage);
            this.rowTemplate2.CellTemplates.Add(this.textCell10);
            this.rowTemplate2.CellTemplates.Add(this.textCell11);
            this.rowTemplate2.CellTemplates.Add(this.textCell13);
            this.rowTemplate2.Height = 40;
            this.rowTemplate2.Name = "rowTemplate2";
            // 
            // messageImage
            // 
            this.messageImage.Alignment = Resco.Controls.AdvancedList.Alignment.Left;
            this.messageImage.AutoResize = true;
            this.messageImage.CellSource.ColumnIndex = 4;
            this.messageImage.Name = "messageImage";
            this.messageImage.Location = new System.Drawing.Point(5, 5);
            this.messageImage.Size = new System.Drawing.Size(32, 32);
            // 
            // textCell10
            // 
            this.textCell10.CellSource.ColumnIndex = 1;
            this.textCell10.Location = new System.Drawing.Point(60, 2);
            this.textCell10.Name = "MessageFrom";
            this.textCell10.Size = new System.Drawing.Size(145, 16);
            this.textCell10.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // textCell11
            // 
            this.textCell11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell11.CellSource.ColumnIndex = 2;
            this.textCell11.Location = new System.Drawing.Point(60, 20);
            this.textCell11.Name = "LastMessage";
            this.textCell11.Size = new System.Drawing.Size(300, 16);
            // 
            // textCell13
            // 
            this.textCell13.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.textCell13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell13.CellSource.ColumnIndex = 3;
            this.textCell13.Location = new System.Drawing.Point(170, 2);
            this.textCell13.Name = "ReadStatus";
            this.textCell13.Size = new System.Drawing.Size(64, 16);
            // 
            // rowTemplate2b
            // 
            this.rowTemplate2b.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.rowTemplate2b.CellTemplates.Add(this.messageImageb);
            this.rowTemplate2b.CellTemplates.Add(this.textCell10b);
            this.rowTemplate2b.CellTemplates.Add(this.textCell11b);
            this.rowTemplate2b.CellTemplates.Add(this.textCell13b);
            this.rowTemplate2b.CellTemplates.Add(this.OpenButton);
            this.rowTemplate2b.CellTemplates.Add(this.DeleteButton);
            this.rowTemplate2b.ForeColor = System.Drawing.Color.White;
            this.rowTemplate2b.Height = 80;
            this.rowTemplate2b.Name = "rowTemplate2b";
            // 
            // messageImageb
            // 
            this.messageImageb.Alignment = Resco.Controls.AdvancedList.Alignment.Left;
            this.messageImageb.AutoResize = true;
            this.messageImageb.CellSource.ColumnIndex = 4;
            this.messageImageb.Location = new System.Drawing.Point(5, 5);
            this.messageImageb.Name = "messageImageb";
            this.messageImageb.Selectable = true;
            this.messageImageb.Size = new System.Drawing.Size(48, 48);
            // 
            // textCell10b
            // 
            this.textCell10b.CellSource.ColumnIndex = 1;
            this.textCell10b.Location = new System.Drawing.Point(60, 2);
            this.textCell10b.Name = "MessageFromb";
            this.textCell10b.Size = new System.Drawing.Size(145, 16);
            this.textCell10b.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // textCell11b
            // 
            this.textCell11b.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell11b.CellSource.ColumnIndex = 2;
            this.textCell11b.Location = new System.Drawing.Point(60, 20);
            this.textCell11b.Name = "LastMessageb";
            this.textCell11b.Size = new System.Drawing.Size(300, 16);
            // 
            // textCell13b
            // 
            this.textCell13b.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.textCell13b.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCell13b.CellSource.ColumnIndex = 3;
            this.textCell13b.Location = new System.Drawing.Point(170, 2);
            this.textCell13b.Name = "ReadStatusb";
            this.textCell13b.Size = new System.Drawing.Size(64, 16);
            // 
            // OpenButton
            // 
            this.OpenButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))));
            this.OpenButton.BorderColor = System.Drawing.Color.White;
            this.OpenButton.ButtonStyle = Resco.Controls.AdvancedList.ButtonCell.ButtonType.BackgroundImage;
            this.OpenButton.ForeColor = System.Drawing.Color.White;
            this.OpenButton.Location = new System.Drawing.Point(60, 42);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.PressedBackColor = System.Drawing.Color.White;
            this.OpenButton.PressedBorderColor = System.Drawing.Color.White;
            this.OpenButton.Selectable = true;
            this.OpenButton.Size = new System.Drawing.Size(75, 30);
            this.OpenButton.Text = "Open";
            // 
            // DeleteButton
            // 
            this.DeleteButton.BackColor = System.Drawing.Color.IndianRed;
            this.DeleteButton.BorderColor = System.Drawing.Color.White;
            this.DeleteButton.ButtonStyle = Resco.Controls.AdvancedList.ButtonCell.ButtonType.BackgroundImage;
            this.DeleteButton.ForeColor = System.Drawing.Color.White;
            this.DeleteButton.Location = new System.Drawing.Point(150, 42);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.PressedBackColor = System.Drawing.Color.Red;
            this.DeleteButton.PressedBorderColor = System.Drawing.Color.White;
            this.DeleteButton.Selectable = true;
            this.DeleteButton.Size = new System.Drawing.Size(75, 30);
            this.DeleteButton.Text = "Delete";
            // 
            // MessageFooterTemplate
            // 
            this.MessageFooterTemplate.CellTemplates.Add(this.textCell3);
            this.MessageFooterTemplate.CellTemplates.Add(this.MessageFriendBtn);
            this.MessageFooterTemplate.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(228)))), ((int)(((byte)(239))))), System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(228)))), ((int)(((byte)(239))))), System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(228)))), ((int)(((byte)(239))))), Resco.Controls.AdvancedList.FillDirection.Horizontal);
            this.MessageFooterTemplate.Height = 35;
            this.MessageFooterTemplate.Name = "MessageFooterTemplate";
            // 
            // textCell3
            // 
            this.textCell3.AutoHeight = true;
            this.textCell3.CellSource.ColumnIndex = 0;
            this.textCell3.ForeColor = System.Drawing.Color.Maroon;
            this.textCell3.FormatString = "Your ID: {0}";
            this.textCell3.Location = new System.Drawing.Point(107, 11);
            this.textCell3.Size = new System.Drawing.Size(175, 10);
            this.textCell3.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // MessageFriendBtn
            // 
            this.MessageFriendBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.MessageFriendBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(228)))), ((int)(((byte)(239)))));
            this.MessageFriendBtn.ButtonStyle = Resco.Controls.AdvancedList.ButtonCell.ButtonType.BackgroundImage;
            this.MessageFriendBtn.ForeColor = System.Drawing.Color.White;
            this.MessageFriendBtn.Location = new System.Drawing.Point(5, 10);
            this.MessageFriendBtn.Name = "MessageFriendBtn";
            this.MessageFriendBtn.PressedBackColor = System.Drawing.Color.Black;
            this.MessageFriendBtn.PressedBorderColor = System.Drawing.Color.White;
            this.MessageFriendBtn.Selectable = true;
            this.MessageFriendBtn.Size = new System.Drawing.Size(100, 20);
            this.MessageFriendBtn.Text = "Message Friend";
            // 
            // tabPage3
            // 
            this.tabPage3.AutoScroll = true;
            this.tabPage3.BackColor = System.Drawing.Color.White;
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.userProfileView);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(240, 202);
            // 
            // tabPage3.TabItem
            // 
            this.tabPage3.TabItem.CustomSize = new System.Drawing.Size(50, 50);
            this.tabPage3.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault2")));
            this.tabPage3.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed2")));
            this.tabPage3.TabItem.Name = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.saveProfileBtn);
            this.panel1.Controls.Add(this.changePhotoBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 153);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 35);
            // 
            // saveProfileBtn
            // 
            this.saveProfileBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.saveProfileBtn.BorderColor = System.Drawing.Color.White;
            this.saveProfileBtn.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.BackgroundImage;
            this.saveProfileBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.saveProfileBtn.ForeColor = System.Drawing.Color.White;
            this.saveProfileBtn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.saveProfileBtn.Location = new System.Drawing.Point(119, 0);
            this.saveProfileBtn.Name = "saveProfileBtn";
            this.saveProfileBtn.Size = new System.Drawing.Size(121, 35);
            this.saveProfileBtn.TabIndex = 7;
            this.saveProfileBtn.TextDefault = "Save Profile";
            this.saveProfileBtn.VistaButtonInflate = new System.Drawing.Size(-5, -4);
            this.saveProfileBtn.Click += new System.EventHandler(this.saveProfileBtn_Click);
            // 
            // changePhotoBtn
            // 
            this.changePhotoBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.changePhotoBtn.BorderColor = System.Drawing.Color.White;
            this.changePhotoBtn.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.BackgroundImage;
            this.changePhotoBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.changePhotoBtn.ForeColor = System.Drawing.Color.White;
            this.changePhotoBtn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.changePhotoBtn.Location = new System.Drawing.Point(0, 0);
            this.changePhotoBtn.Name = "changePhotoBtn";
            this.changePhotoBtn.Size = new System.Drawing.Size(113, 35);
            this.changePhotoBtn.TabIndex = 6;
            this.changePhotoBtn.TextDefault = "Change Photo";
            this.changePhotoBtn.VistaButtonInflate = new System.Drawing.Size(-5, -4);
            this.changePhotoBtn.Click += new System.EventHandler(this.changePhotoBtn_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 143);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 10);
            // 
            // userProfileView
            // 
            this.userProfileView.Dock = System.Windows.Forms.DockStyle.Top;
            this.userProfileView.ForeColor = System.Drawing.Color.White;
            this.userProfileView.GradientBackColor = new Resco.Controls.DetailView.GradientColor(System.Drawing.Color.White, System.Drawing.Color.White, Resco.Controls.DetailView.FillDirection.Vertical);
            this.userProfileView.Items.Add(this.LabelOrder);
            this.userProfileView.Items.Add(this.item1);
            this.userProfileView.Items.Add(this.DisplayNameTextBox);
            this.userProfileView.Items.Add(this.GenderComboBox);
            this.userProfileView.Items.Add(this.AgeTextBox);
            this.userProfileView.Items.Add(this.itemPageBreak1);
            this.userProfileView.Items.Add(this.IntrestsTextBox);
            this.userProfileView.Items.Add(this.AdditionalInformation);
            this.userProfileView.Items.Add(this.itemPageBreak2);
            this.userProfileView.KeyNavigation = true;
            this.userProfileView.LabelWidth = 63;
            this.userProfileView.Location = new System.Drawing.Point(0, 0);
            this.userProfileView.Name = "userProfileView";
            this.userProfileView.PagesLocation = Resco.Controls.DetailView.RescoPagesLocation.Bottom;
            this.userProfileView.PagingStyle = Resco.Controls.DetailView.RescoPageStyle.Arrows;
            this.userProfileView.SeparatorWidth = 4;
            this.userProfileView.Size = new System.Drawing.Size(240, 143);
            this.userProfileView.SplitArrows = true;
            this.userProfileView.TabIndex = 0;
            this.userProfileView.TabStop = false;
            this.userProfileView.TouchScrolling = true;
            this.userProfileView.ItemLostFocus += new Resco.Controls.DetailView.ItemEventHandler(this.userProfileView_ItemLostFocus);
            this.userProfileView.ItemGotFocus += new Resco.Controls.DetailView.ItemEventHandler(this.userProfileView_ItemGotFocus);
            this.userProfileView.ItemChanged += new Resco.Controls.DetailView.ItemEventHandler(this.userProfileView_ItemChanged);
            // 
            // LabelOrder
            // 
            this.LabelOrder.Enabled = false;
            this.LabelOrder.Height = -1;
            this.LabelOrder.Label = "Your Profile";
            this.LabelOrder.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.LabelOrder.LabelBackColor = System.Drawing.Color.White;
            this.LabelOrder.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LabelOrder.LabelForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.LabelOrder.LabelHeight = 19;
            this.LabelOrder.Name = "LabelOrder";
            this.LabelOrder.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            // 
            // item1
            // 
            this.item1.Enabled = false;
            this.item1.Height = -1;
            this.item1.ItemBorder = Resco.Controls.DetailView.ItemBorder.Rectangle;
            this.item1.LabelHeight = 8;
            this.item1.Name = "item1";
            this.item1.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            // 
            // DisplayNameTextBox
            // 
            this.DisplayNameTextBox.AutoHeight = true;
            this.DisplayNameTextBox.Height = 25;
            this.DisplayNameTextBox.ItemBorder = Resco.Controls.DetailView.ItemBorder.Bottom;
            this.DisplayNameTextBox.Label = "Display Name:";
            this.DisplayNameTextBox.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.DisplayNameTextBox.MaxLength = 25;
            this.DisplayNameTextBox.Name = "DisplayNameTextBox";
            this.DisplayNameTextBox.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            this.DisplayNameTextBox.TextBackColor = System.Drawing.Color.White;
            this.DisplayNameTextBox.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            // 
            // GenderComboBox
            // 
            this.GenderComboBox.AutoHeight = true;
            this.GenderComboBox.DropDownStyle = Resco.Controls.DetailView.RescoComboBoxStyle.OnlySelect;
            this.GenderComboBox.Height = 23;
            this.GenderComboBox.ItemBorder = Resco.Controls.DetailView.ItemBorder.Bottom;
            this.GenderComboBox.Label = "Gender:";
            this.GenderComboBox.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.GenderComboBox.Name = "GenderComboBox";
            this.GenderComboBox.StringData = new string[] {
        "Unspecified",
        "Male",
        "Female"};
            this.GenderComboBox.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            this.GenderComboBox.TextBackColor = System.Drawing.Color.White;
            this.GenderComboBox.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            // 
            // AgeTextBox
            // 
            this.AgeTextBox.AllowNoneValue = true;
            this.AgeTextBox.AutoHeight = true;
            this.AgeTextBox.Height = 23;
            this.AgeTextBox.ItemBorder = Resco.Controls.DetailView.ItemBorder.Bottom;
            this.AgeTextBox.ItemWidth = 80;
            this.AgeTextBox.Label = "Age:";
            this.AgeTextBox.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.AgeTextBox.Maximum = new decimal(new int[] {
            125,
            0,
            0,
            0});
            this.AgeTextBox.Minimum = new decimal(new int[] {
            13,
            0,
            0,
            0});
            this.AgeTextBox.Name = "AgeTextBox";
            this.AgeTextBox.NewLine = false;
            this.AgeTextBox.NumericValue = new decimal(new int[] {
            13,
            0,
            0,
            0});
            this.AgeTextBox.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            this.AgeTextBox.TextBackColor = System.Drawing.Color.White;
            this.AgeTextBox.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            // 
            // itemPageBreak1
            // 
            this.itemPageBreak1.Name = "itemPageBreak1";
            this.itemPageBreak1.Text = "General";
            // 
            // IntrestsTextBox
            // 
            this.IntrestsTextBox.Height = 35;
            this.IntrestsTextBox.ItemBorder = Resco.Controls.DetailView.ItemBorder.Bottom;
            this.IntrestsTextBox.Label = "Interests:";
            this.IntrestsTextBox.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.IntrestsTextBox.MaxLength = 250;
            this.IntrestsTextBox.MultiLine = true;
            this.IntrestsTextBox.Name = "IntrestsTextBox";
            this.IntrestsTextBox.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            this.IntrestsTextBox.TextBackColor = System.Drawing.Color.White;
            this.IntrestsTextBox.WordWrap = true;
            // 
            // AdditionalInformation
            // 
            this.AdditionalInformation.Height = 40;
            this.AdditionalInformation.ItemBorder = Resco.Controls.DetailView.ItemBorder.Bottom;
            this.AdditionalInformation.Label = "Additional Information:";
            this.AdditionalInformation.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.AdditionalInformation.MaxLength = 5000;
            this.AdditionalInformation.MultiLine = true;
            this.AdditionalInformation.Name = "AdditionalInformation";
            this.AdditionalInformation.Style = Resco.Controls.DetailView.RescoItemStyle.Flat;
            this.AdditionalInformation.TextBackColor = System.Drawing.Color.White;
            this.AdditionalInformation.WordWrap = true;
            // 
            // itemPageBreak2
            // 
            this.itemPageBreak2.Name = "itemPageBreak2";
            this.itemPageBreak2.Text = "Additional";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.White;
            this.tabPage4.Controls.Add(this.exitBtn);
            this.tabPage4.Controls.Add(this.panel3);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Controls.Add(this.optionsTitle);
            this.tabPage4.Location = new System.Drawing.Point(0, 0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(240, 202);
            // 
            // tabPage4.TabItem
            // 
            this.tabPage4.TabItem.CustomSize = new System.Drawing.Size(50, 50);
            this.tabPage4.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault3")));
            this.tabPage4.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed3")));
            this.tabPage4.TabItem.Name = "";
            // 
            // exitBtn
            // 
            this.exitBtn.BackColor = System.Drawing.Color.Maroon;
            this.exitBtn.BorderColor = System.Drawing.Color.White;
            this.exitBtn.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.BackgroundImage;
            this.exitBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.exitBtn.ForeColor = System.Drawing.Color.White;
            this.exitBtn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.exitBtn.Location = new System.Drawing.Point(0, 111);
            this.exitBtn.Name = "exitBtn";
            this.exitBtn.Size = new System.Drawing.Size(240, 40);
            this.exitBtn.TabIndex = 4;
            this.exitBtn.TextDefault = "Exit Application";
            this.exitBtn.VistaButtonInflate = new System.Drawing.Size(-5, -5);
            this.exitBtn.Click += new System.EventHandler(this.exitBtn_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.minimizeBtn);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 71);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 40);
            // 
            // minimizeBtn
            // 
            this.minimizeBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.minimizeBtn.BorderColor = System.Drawing.Color.White;
            this.minimizeBtn.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.BackgroundImage;
            this.minimizeBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.minimizeBtn.ForeColor = System.Drawing.Color.White;
            this.minimizeBtn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.minimizeBtn.Location = new System.Drawing.Point(120, 0);
            this.minimizeBtn.Name = "minimizeBtn";
            this.minimizeBtn.Size = new System.Drawing.Size(120, 40);
            this.minimizeBtn.TabIndex = 8;
            this.minimizeBtn.TextDefault = "Minimize App";
            this.minimizeBtn.VistaButtonInflate = new System.Drawing.Size(-5, -5);
            this.minimizeBtn.Click += new System.EventHandler(this.minimizeBtn_Click);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(0, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 22);
            this.label2.Text = "Copyright 2011 SynergeTech Solutions";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.forceRefreshBtn);
            this.panel2.Controls.Add(this.settingsBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 31);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 40);
            // 
            // forceRefreshBtn
            // 
            this.forceRefreshBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.forceRefreshBtn.BorderColor = System.Drawing.Color.White;
            this.forceRefreshBtn.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.BackgroundImage;
            this.forceRefreshBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.forceRefreshBtn.ForeColor = System.Drawing.Color.White;
            this.forceRefreshBtn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.forceRefreshBtn.Location = new System.Drawing.Point(120, 0);
            this.forceRefreshBtn.Name = "forceRefreshBtn";
            this.forceRefreshBtn.Size = new System.Drawing.Size(120, 40);
            this.forceRefreshBtn.TabIndex = 8;
            this.forceRefreshBtn.TextDefault = "Refresh Data";
            this.forceRefreshBtn.VistaButtonInflate = new System.Drawing.Size(-5, -5);
            this.forceRefreshBtn.Click += new System.EventHandler(this.forceRefreshBtn_Click);
            // 
            // settingsBtn
            // 
            this.settingsBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.settingsBtn.BorderColor = System.Drawing.Color.White;
            this.settingsBtn.ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.BackgroundImage;
            this.settingsBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.settingsBtn.ForeColor = System.Drawing.Color.White;
            this.settingsBtn.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.settingsBtn.Location = new System.Drawing.Point(0, 0);
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.Size = new System.Drawing.Size(120, 40);
            this.settingsBtn.TabIndex = 4;
            this.settingsBtn.TextDefault = "Settings";
            this.settingsBtn.VistaButtonInflate = new System.Drawing.Size(-5, -5);
            this.settingsBtn.Click += new System.EventHandler(this.settingsBtn_Click);
            // 
            // optionsTitle
            // 
            this.optionsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.optionsTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.optionsTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.optionsTitle.Location = new System.Drawing.Point(0, 0);
            this.optionsTitle.Name = "optionsTitle";
            this.optionsTitle.Size = new System.Drawing.Size(240, 31);
            this.optionsTitle.Text = "Who\'s Near Me v0.05";
            this.optionsTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // notification1
            // 
            this.notification1.Caption = "New Messages";
            this.notification1.Icon = ((System.Drawing.Icon)(resources.GetObject("notification1.Icon")));
            this.notification1.Text = "";
            this.notification1.ResponseSubmitted += new Microsoft.WindowsCE.Forms.ResponseSubmittedEventHandler(this.notification1_ResponseSubmitted);
            // 
            // mmAdControl
            // 
            this.mmAdControl.BackColor = System.Drawing.Color.White;
            this.mmAdControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.mmAdControl.Location = new System.Drawing.Point(0, 0);
            this.mmAdControl.Name = "mmAdControl";
            this.mmAdControl.Size = new System.Drawing.Size(240, 42);
            this.mmAdControl.TabIndex = 3;
            // 
            // MainApplicationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.mmAdControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainApplicationForm";
            this.Text = "Who\'s Near Me?";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainApplicationForm_Closing);
            this.Resize += new System.EventHandler(this.MainApplicationForm_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainApplicationForm_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.NearbyPage.ResumeLayout(false);
            this.MessagesPage.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Resco.Controls.CommonControls.TabControl tabControl1;
        private Resco.Controls.CommonControls.TabPage NearbyPage;
        private Resco.Controls.CommonControls.TabPage MessagesPage;
        private Resco.Controls.CommonControls.TabPage tabPage3;
        private Resco.Controls.DetailView.DetailView userProfileView;
        private Resco.Controls.DetailView.ItemTextBox DisplayNameTextBox;
        private Resco.Controls.DetailView.ItemComboBox GenderComboBox;
        private Resco.Controls.DetailView.ItemNumeric AgeTextBox;
        private Resco.Controls.DetailView.ItemTextBox IntrestsTextBox;
        private Resco.Controls.DetailView.ItemTextBox AdditionalInformation;
        private Resco.Controls.AdvancedList.AdvancedList nearbyUsersList;
        private Resco.Controls.AdvancedList.RowTemplate RowTemplate;
        private Resco.Controls.AdvancedList.ImageCell imageCell3;
        private Resco.Controls.AdvancedList.TextCell textCell1;
        private Resco.Controls.AdvancedList.TextCell Gender;
        private Resco.Controls.AdvancedList.TextCell Age;
        private Resco.Controls.AdvancedList.TextCell Distance;
        private Resco.Controls.AdvancedList.RowTemplate SelectedRowTemplate;
        private Resco.Controls.AdvancedList.ImageCell imageCell4;
        private Resco.Controls.AdvancedList.TextCell textCell5;
        private Resco.Controls.AdvancedList.TextCell textCell6;
        private Resco.Controls.AdvancedList.TextCell textCell7;
        private Resco.Controls.AdvancedList.TextCell textCell8;
        private Resco.Controls.AdvancedList.ButtonCell ViewProfile;
        private Resco.Controls.AdvancedList.ButtonCell Message;
        private Resco.Controls.CommonControls.TabPage tabPage4;
        private Resco.Controls.AdvancedList.AdvancedList messageList;
        private Resco.Controls.AdvancedList.RowTemplate rowTemplate2;
        private Resco.Controls.AdvancedList.ImageCell messageImage;
        private Resco.Controls.AdvancedList.TextCell textCell10;
        private Resco.Controls.AdvancedList.TextCell textCell11;
        private Resco.Controls.AdvancedList.TextCell textCell13;
        private Resco.Controls.AdvancedList.RowTemplate rowTemplate2b;
        private Resco.Controls.AdvancedList.ImageCell messageImageb;
        private Resco.Controls.AdvancedList.TextCell textCell10b;
        private Resco.Controls.AdvancedList.TextCell textCell11b;
        private Resco.Controls.AdvancedList.TextCell textCell13b;
        private Microsoft.WindowsCE.Forms.Notification notification1;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private Resco.Controls.AdvancedList.ButtonCell OpenButton;
        private Resco.Controls.AdvancedList.ButtonCell DeleteButton;
        private System.Windows.Forms.Label optionsTitle;
        private System.Windows.Forms.Label label2;
        private Resco.Controls.OutlookControls.ImageButton exitBtn;
        private System.Windows.Forms.Panel panel1;
        private Resco.Controls.OutlookControls.ImageButton saveProfileBtn;
        private Resco.Controls.OutlookControls.ImageButton changePhotoBtn;
        private WhosNearMe.Client.WinMobile.UILogic.MMAdControl mmAdControl;
        private Resco.Controls.AdvancedList.RowTemplate MessageFooterTemplate;
        private Resco.Controls.AdvancedList.ButtonCell MessageFriendBtn;
        private Resco.Controls.AdvancedList.TextCell textCell3;
        private Resco.Controls.DetailView.Item LabelOrder;
        private Resco.Controls.DetailView.ItemPageBreak itemPageBreak1;
        private System.Windows.Forms.Label label1;
        private Resco.Controls.DetailView.ItemPageBreak itemPageBreak2;
        private Resco.Controls.DetailView.Item item1;
        private System.Windows.Forms.Panel panel3;
        private Resco.Controls.OutlookControls.ImageButton minimizeBtn;
        private System.Windows.Forms.Panel panel2;
        private Resco.Controls.OutlookControls.ImageButton forceRefreshBtn;
        private Resco.Controls.OutlookControls.ImageButton settingsBtn;
    }
}
