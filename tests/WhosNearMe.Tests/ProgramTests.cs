/*
 * Runs the program's forms on the desktop against the service started through StandInServer, each
 * test being one user task from start-up to messaging. A device is chosen by the id in
 * DeviceID.dat and placed by RIL_CELLTOWER. Connect, SendAs and the static DeviceManager calls
 * therefore act as whichever device the file names at that moment. Forms a test opens are kept in
 * mForms and disposed, together with the files and the variable, in Dispose. Helpers reach private
 * fields, handlers and methods by name, so renaming one of these in the program breaks the tests
 * that use it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Controls;
using NordeNix.WhosNearMe.Client.WinMobile.UILogic.Images;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;
using NordeNix.WhosNearMe.Client.WinMobile;
using Resco.Controls.AdvancedList;
using TabPage = Resco.Controls.CommonControls.TabPage;
using TabItem = Resco.Controls.CommonControls.TabItem;
using Resco.Controls.DetailView;
using Resco.Controls.OutlookControls;
using ToolbarControl = Resco.Controls.CommonControls.ToolbarControl;
using Xunit;

namespace WhosNearMe.Tests
{
    /// <summary>
    /// The program's jobs, driving its forms as the program does, against the stand-in service. A
    /// test acts as a device by writing its id into DeviceID.dat, and places it by a cell.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Static so that the static helpers Connect and SendAs share it with the instance tests.
        /// </summary>
        private static readonly string DeviceIdPath = FilePathBuilder.GetPathForFilename("DeviceID.dat");
        /// <summary>
        /// Every form a test creates is added here, so Dispose releases it even when an assertion
        /// fails first.
        /// </summary>
        private readonly List<Form> mForms = new List<Form>();

        public ProgramTests()
        {
            StandInServer server = StandInServer.Default;
            // StartUpConnectsOnlyAfterConsent deletes this file and then sees the WhatsNew form,
            // so writing it here keeps start-up from showing the notes. Deleting the ini makes
            // each test begin with the settings loaded when none are saved.
            File.WriteAllText(FilePathBuilder.GetPathForFilename("Update13.dat"), "1");
            File.Delete(FilePathBuilder.GetPathForFilename("WhosNearMe.ini"));
        }

        public void Dispose()
        {
            foreach (Form form in mForms)
                form.Dispose();
            Environment.SetEnvironmentVariable("RIL_CELLTOWER", null);
            // Removes every file a test may write in the program's folder, whether or not it
            // exists.
            foreach (string file in new[] { "DeviceID.dat", "WhosNearMe.ini", "DeletedMessages.dat", "Update13.dat" })
                File.Delete(FilePathBuilder.GetPathForFilename(file));
        }

        /// <summary>Connects a new device in the cell given (by IP when null); it stays the current device.</summary>
        internal static DeviceManager Connect(string cell)
        {
            Environment.SetEnvironmentVariable("RIL_CELLTOWER", cell);
            // A fresh GUID each time makes every Connect a new device. The file keeps naming the
            // last one, which forms opened afterwards act as.
            File.WriteAllText(DeviceIdPath, Guid.NewGuid().ToString("N"));
            return DeviceManager.PerformInitialConnection();
        }

        internal static int Id(DeviceManager device)
        {
            return device.CurrentUserProfile.DeviceProfileID;
        }

        /// <summary>Sends a message as the device whose id is given, then makes the current device current again.</summary>
        internal static void SendAs(string deviceId, int toProfileId, string message)
        {
            // SendMessage takes no sender, so the sender is switched by rewriting DeviceID.dat
            // around the call and then writing the previous id back.
            string current = File.ReadAllText(DeviceIdPath);
            File.WriteAllText(DeviceIdPath, deviceId);
            DeviceManager.SendMessage(toProfileId, message);
            File.WriteAllText(DeviceIdPath, current);
        }

        internal MainApplicationForm ShowMain()
        {
            MainApplicationForm main = new MainApplicationForm();
            mForms.Add(main);
            main.Show();
            return main;
        }

        internal static void Heartbeat(MainApplicationForm main)
        {
            bool done = false;
            // Subscribing before DoHeartbeat keeps the completion from being missed. Unsubscribing
            // afterwards stops handlers piling up on the same manager across calls.
            DeviceManager manager = Ui.Get<DeviceManager>(main, "ThisDeviceManager");
            EventHandler handler = delegate { done = true; };
            manager.HeartbeatCompleted += handler;
            main.DoHeartbeat();
            Ui.WaitFor(() => done);
            manager.HeartbeatCompleted -= handler;
        }

        /// <summary>Closes the main form, which a user can only minimize or end with the process.</summary>
        internal static bool Close(MainApplicationForm main)
        {
            // A delegate built for the same method and target compares equal, so -= detaches the
            // form's own MainApplicationForm_Closing handler. Close then really closes the form
            // instead of leaving it open as ClosingTheMainWindowMinimizesIt expects.
            MethodInfo minimize = typeof(MainApplicationForm).GetMethod("MainApplicationForm_Closing", BindingFlags.Instance | BindingFlags.NonPublic);
            main.Closing -= (CancelEventHandler)Delegate.CreateDelegate(typeof(CancelEventHandler), main, minimize);
            main.Close();
            // Returns true so it can stand as the last term of an answer's boolean chain, as in
            // AnOptionalUpdateIsOfferedAndAnAnnouncementShown.
            return true;
        }

        internal static UIDataCache Cache(Form form)
        {
            return Ui.Get<UIDataCache>(form, "dataCache");
        }

        [Fact]
        public void StartUpConnectsOnlyAfterConsent()
        {
            // With neither Update13.dat nor a device id, start-up shows two forms before it stops:
            // the WhatsNew notes and the consent form, which is declined.
            File.Delete(FilePathBuilder.GetPathForFilename("Update13.dat"));
            File.Delete(DeviceIdPath);
            using (Ui ui = new Ui(f => f is WhatsNew ? Ui.Menu(f, "OK") : f is ConsentForm && Ui.Menu(f, "Decline")))
            {
                Application.Run(new SplashScreen());
                Assert.Equal(2, ui.Seen.Count);
            }
            // Declining leaves no device id, yet Update13.dat is written, so the notes are not
            // shown on the next start.
            Assert.False(File.Exists(DeviceIdPath));
            Assert.True(File.Exists(FilePathBuilder.GetPathForFilename("Update13.dat")));

            MainApplicationForm shown = null;
            int tabShown = -1;
            using (Ui ui = new Ui(f =>
            {
                if (f is ConsentForm)
                    return Ui.Menu(f, "Accept");
                if (!(f is MainApplicationForm))
                    return false;
                shown = (MainApplicationForm)f;
                tabShown = Ui.Get<Resco.Controls.CommonControls.TabControl>(f, "tabControl1").SelectedIndex;
                Close(shown);
                return true;
            }))
            {
                // Accepting lets start-up write the device id and open the main form. The answer
                // records that form and its tab, then closes it, which ends Application.Run.
                Application.Run(new SplashScreen());
            }
            Assert.NotNull(shown);
            Assert.True(File.Exists(DeviceIdPath));
            // The main form is expected to open on its third tab, index 2.
            Assert.Equal(2, tabShown);
        }

        [Fact]
        public void ARequiredUpdateDownloadsTheCabAndExits()
        {
            // A device id already exists, so only the update's two messages are expected and no
            // consent form.
            File.WriteAllText(DeviceIdPath, Guid.NewGuid().ToString("N"));
            string cab = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WhosNearMe.cab");
            File.Delete(cab);
            // The service reports 2.0 as a required version. Yes starts the download and OK
            // dismisses the completion notice.
            using (StandInServer.Start("--required", "2.0"))
            using (Ui ui = new Ui(f => Ui.Press(f, "Yes") || Ui.Press(f, "OK")))
            {
                Application.Run(new SplashScreen());
                // Only the part of each seen text before the first colon, its title, is compared.
                Assert.Equal(new[] { "Required Update", "Download Complete" }, ui.Seen.Select(text => text.Split(':')[0]));
            }
            // The download lands as WhosNearMe.cab in the Personal folder; the file is deleted
            // before and after the run.
            Assert.True(File.Exists(cab));
            File.Delete(cab);
        }

        [Fact]
        public void TheNearbyListShowsTheUsersFoundSortedByDistance()
        {
            // The cells put one user 1 mile and another 5 miles from the device connected last,
            // which the main form acts as.
            DeviceManager fiveMiles = Connect("310,410,7002,1003");
            DeviceManager oneMile = Connect("310,410,7001,1002");
            // Age 27 and GenderID 3 give the row texts checked below; the five-mile user keeps no
            // age or gender.
            oneMile.CurrentUserProfile.Age = 27;
            oneMile.CurrentUserProfile.GenderID = 3;
            oneMile.SaveProfile();
            Connect("310,410,7001,1001");
            MainApplicationForm main = ShowMain();

            DataView rows = Cache(main).NearbyUsers.DefaultView;
            // Column 0 holds the DeviceProfileID, and the default view's order is the shown order,
            // so the nearer user must come first.
            List<int> order = rows.Cast<DataRowView>().Select(r => (int)r[0]).ToList();
            Assert.True(order.IndexOf(Id(oneMile)) < order.IndexOf(Id(fiveMiles)));
            DataRow near = Cache(main).NearbyUsers.FindByDeviceProfileID(Id(oneMile));
            // Columns 2 to 4 hold the gender, age and distance texts. GenderID 3 reads Female, age
            // 27 reads 27yrs, and a missing age reads --.
            Assert.Equal(new object[] { "Female", "27yrs", "1 mi" }, new[] { near[2], near[3], near[4] });
            DataRow far = Cache(main).NearbyUsers.FindByDeviceProfileID(Id(fiveMiles));
            Assert.Equal(new object[] { "Unspecified", "--", "5 mi" }, new[] { far[2], far[3], far[4] });
            // The Nearby tab's label is the number of rows in the view.
            Assert.Equal(rows.Count.ToString(), Ui.Get<TabPage>(main, "NearbyPage").TabItem.Text);

            // UnitsMeasure 1 takes effect at the next heartbeat, when the one-mile user, about 1.6
            // km away, reads 2 km.
            Ui.Get<DeviceManager>(main, "ThisDeviceManager").AppSettings.UnitsMeasure = 1;
            Heartbeat(main);
            Assert.Equal("2 km", Cache(main).NearbyUsers.FindByDeviceProfileID(Id(oneMile))[4]);
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndAppliedToTheNextHeartbeat()
        {
            // Both devices connect without a cell, and the first is still expected in the second
            // one's nearby list.
            DeviceManager aged27 = Connect(null);
            aged27.CurrentUserProfile.Age = 27;
            aged27.SaveProfile();
            Connect(null);
            MainApplicationForm main = ShowMain();
            Assert.NotNull(Cache(main).NearbyUsers.FindByDeviceProfileID(Id(aged27)));

            using (new Ui(f =>
            {
                if (!(f is SettingsForm))
                    return false;
                // A minimum of 40 excludes the 27-year-old. The maximum of 30, below that minimum,
                // is expected in the ini as 41.
                Ui.Get<ItemNumeric>(f, "MinAgeNumeric").NumericValue = 40;
                Ui.Get<ItemNumeric>(f, "MaxAgeNumeric").NumericValue = 30;
                f.Close();
                return true;
            }))
            {
                // OnClick is protected, so it is called by name; the settings form it opens is set
                // and closed by the answer.
                Ui.Call(Ui.Get<ImageButton>(main, "settingsBtn"), "OnClick", EventArgs.Empty);
                // Waits until the 27-year-old drops out of the nearby list after the settings form
                // closes.
                Ui.WaitFor(() => Cache(main).NearbyUsers.FindByDeviceProfileID(Id(aged27)) == null);
            }
            string ini = File.ReadAllText(FilePathBuilder.GetPathForFilename("WhosNearMe.ini"));
            Assert.Contains("MinAge=40", ini);
            Assert.Contains("MaxAge=41", ini);
        }

        [Fact]
        public void TheProfileIsLoadedAndSavedWithABlankNameAsAnonymous()
        {
            DeviceManager device = Connect(null);
            device.CurrentUserProfile.DisplayName = "Zed";
            device.CurrentUserProfile.Intrests = "chess";
            device.SaveProfile();
            MainApplicationForm main = ShowMain();
            ItemTextBox name = Ui.Get<ItemTextBox>(main, "DisplayNameTextBox");
            ItemNumeric age = Ui.Get<ItemNumeric>(main, "AgeTextBox");
            Assert.Equal("Zed", name.Text);
            Assert.Equal("chess", Ui.Get<ItemTextBox>(main, "IntrestsTextBox").Text);
            // No age was saved, so the numeric box shows its NoneText.
            Assert.Equal(age.NoneText, age.Text);

            // A name of two spaces is expected to be saved as Anonymous, and combo index 2 as
            // GenderID 3.
            name.Text = "  ";
            Ui.Get<ItemComboBox>(main, "GenderComboBox").SelectedIndex = 2;
            using (new Ui(f => Ui.Press(f, "OK")))
                Ui.Call(Ui.Get<ImageButton>(main, "saveProfileBtn"), "OnClick", EventArgs.Empty);

            // The profile is read back from the service by id, so the assertions check what was
            // stored rather than the form's fields.
            ProfileEntityEx saved = DeviceManager.GetProfile(Id(device));
            Assert.Equal("Anonymous", saved.DisplayName);
            Assert.Equal(3, saved.GenderID);
            // The untouched age stays null instead of becoming zero.
            Assert.Null(saved.Age);
        }

        [Fact]
        public void AConversationIsLoadedAMessageSentAndNewerOnesFetched()
        {
            DeviceManager friend = Connect(null);
            string friendDevice = File.ReadAllText(DeviceIdPath);
            DeviceManager me = Connect(null);
            // The friend's message exists before the conversation opens, so it is loaded as the
            // first row; column 2 holds the message text.
            SendAs(friendDevice, Id(me), "hello");

            MessageConversation conversation = new MessageConversation(Id(friend));
            mForms.Add(conversation);
            conversation.Show();
            DataTable messages = Ui.Get<UIDataCache>(conversation, "m_uiCache").Messages;
            Assert.Equal("hello", messages.Rows[0][2]);

            TextBox text = Ui.Get<TextBox>(conversation, "textBox1");
            text.Text = "hi back";
            // Sending adds the reply as the second row at once and empties the box.
            Ui.Call(Ui.Get<ImageButton>(conversation, "sendBtn"), "OnClick", EventArgs.Empty);
            Assert.Equal("hi back", messages.Rows[1][2]);
            Assert.Equal("", text.Text);

            SendAs(friendDevice, Id(me), "later");
            // The timer tick fetches messages newer than those shown, so 'later' is appended after
            // the two already there without repeating them.
            Ui.Call(conversation, "timer1_Tick", null, EventArgs.Empty);
            Assert.Equal(new object[] { "hello", "hi back", "later" }, messages.Rows.Cast<DataRow>().Select(r => r[2]));
        }

        [Fact]
        public void ConversationsShowUnreadCountsAndDeleteHidesOneUntilANewerMessage()
        {
            DeviceManager friend = Connect(null);
            string friendDevice = File.ReadAllText(DeviceIdPath);
            DeviceManager me = Connect(null);
            // Two unread messages from one friend are expected to read as '2 msg (last on ...' and
            // '2 new' on the conversation row.
            SendAs(friendDevice, Id(me), "one");
            SendAs(friendDevice, Id(me), "two");
            MainApplicationForm main = ShowMain();

            DataRow row = Cache(main).MessageConversations.FindByDeviceProfileID(Id(friend));
            Assert.StartsWith("2 msg (last on ", (string)row[2]);
            Assert.Equal("2 new", row[3]);
            TabItem tab = Ui.Get<TabPage>(main, "MessagesPage").TabItem;
            // The Messages tab shows one conversation with new messages, in Crimson.
            Assert.Equal(" 1", tab.Text);
            Assert.Equal(Color.Crimson, tab.ForeColor);

            main.SelectTab(1);
            AdvancedList list = Ui.Get<AdvancedList>(main, "messageList");
            // The first tap expands the row. The second, at 187,57 inside the expanded row,
            // deletes the conversation.
            Ui.Tap(list, 100, 20);
            Ui.Tap(list, 187, 57);
            Assert.Null(Cache(main).MessageConversations.FindByDeviceProfileID(Id(friend)));
            // A heartbeat with no newer message keeps it hidden, since the delete time is kept as
            // in DeletedMessagesManager.
            Heartbeat(main);
            Assert.Null(Cache(main).MessageConversations.FindByDeviceProfileID(Id(friend)));

            // A message sent after the delete is newer than the stored time, so the conversation
            // shows again.
            SendAs(friendDevice, Id(me), "three");
            Heartbeat(main);
            Assert.NotNull(Cache(main).MessageConversations.FindByDeviceProfileID(Id(friend)));
        }

        [Fact]
        public void AProfileShowsItsAgeLastCheckInAndMissingTexts()
        {
            // Keys are days before now for LastContact, from half a day to forty days, each mapped
            // to the text the profile should show.
            Dictionary<double, string> checkIns = new Dictionary<double, string>
            {
                { 0.5, "Within 24 hours" }, { 3, "Over 1 day ago" }, { 10, "Over 1 week ago" }, { 40, "Over 1 month ago" }
            };
            foreach (KeyValuePair<double, string> checkIn in checkIns)
            {
                ProfileEntityEx profile = new ProfileEntityEx();
                profile.DisplayName = "Ann";
                profile.GenderID = 3;
                // A blank text and an empty one both show (none), and an unset Age shows ??.
                profile.Intrests = " ";
                profile.AdditionalInformation = "";
                profile.DisplayImageID = 1;
                profile.LastContact = DateTime.UtcNow.AddDays(-checkIn.Key);
                ViewProfile view = new ViewProfile(profile);
                mForms.Add(view);
                Assert.Equal(checkIn.Value, Ui.Get<Label>(view, "LastOnlineLabel").Text);
                Assert.Equal("Age: ??", Ui.Get<Label>(view, "AgeLabel").Text);
                Assert.Equal("Gender: Female", Ui.Get<Label>(view, "GenderLabel").Text);
                Assert.Equal("(none)", Ui.Get<Label>(view, "IntrestsLabel").Text);
                Assert.Equal("(none)", Ui.Get<Label>(view, "AdditionalInformationLabel").Text);
            }
        }

        [Fact]
        public void TheFriendIdFormRefusesTheOwnIdAndCancelsWhenBlank()
        {
            // The form is given 1234 as the user's own friend ID.
            InputFriendIdForm form = new InputFriendIdForm("1234");
            mForms.Add(form);
            bool refused = false;
            using (Ui ui = new Ui(f =>
            {
                if (!(f is InputFriendIdForm))
                    return Ui.Press(f, "OK");
                TextBox friendId = Ui.Get<TextBox>(f, "friendIDTextBox");
                // Entering the own ID and pressing OK must leave the form visible, with a warning
                // that is answered with OK.
                friendId.Text = "1234";
                Ui.Menu(f, "OK");
                refused = f.Visible;
                // A blank ID then closes the form with DialogResult.Cancel.
                friendId.Text = "";
                Ui.Menu(f, "OK");
                return true;
            }))
            {
                Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                Assert.Contains(ui.Seen, text => text.Contains("You cannot message yourself."));
            }
            Assert.True(refused);
        }

        [Fact]
        public void MessageFriendInTheFooterOpensTheFriendIdFormAndRefusesABadId()
        {
            DeviceManager me = Connect(null);
            MainApplicationForm main = ShowMain();
            main.SelectTab(1);
            AdvancedList list = Ui.Get<AdvancedList>(main, "messageList");
            // The footer's first cell formats the user's own ID.
            Assert.Equal("Your ID: {0}", ((TextCell)list.Templates[list.FooterRow.TemplateIndex][0]).FormatString);

            using (Ui ui = new Ui(f =>
            {
                if (!(f is InputFriendIdForm))
                    return Ui.Press(f, "OK");
                // Appending a digit to the own friend ID gives an ID that is expected to be
                // reported as invalid.
                Ui.Get<TextBox>(f, "friendIDTextBox").Text = FriendManager.ConvertToFriendID(Id(me)) + "1";
                return Ui.Menu(f, "OK");
            }))
            {
                // The tap at 55,20 opens the friend ID form, whose text carries the user's own
                // friend ID; the invalid-ID message follows it.
                Ui.Tap(list, 55, 20);
                Assert.Equal(2, ui.Seen.Count);
                Assert.Contains("Your Friend ID: " + FriendManager.ConvertToFriendID(Id(me)), ui.Seen[0]);
                Assert.EndsWith("You entered an invalid Friend ID.", ui.Seen[1]);
            }
        }

        [Fact]
        public void EnterSendsAMessage()
        {
            DeviceManager friend = Connect(null);
            Connect(null);
            MessageConversation conversation = new MessageConversation(Id(friend));
            mForms.Add(conversation);
            conversation.Show();
            TextBox text = Ui.Get<TextBox>(conversation, "textBox1");
            text.Text = "on my way";
            // Focus makes the text box the control the key is delivered to.
            text.Focus();
            // Return as the window system hands it to the box: the key goes down, then comes as a character.
            Key(conversation, Keys.Enter);
            // 0x102 is WM_CHAR, carrying a carriage return after the key-down. Afterwards the
            // message is expected to be sent, the box emptied and the send button disabled.
            Ui.Call(text, "WndProc", Message.Create(text.Handle, 0x102, (IntPtr)'\r', IntPtr.Zero));
            Assert.Equal("on my way", Ui.Get<UIDataCache>(conversation, "m_uiCache").Messages.Rows[0][2]);
            Assert.Equal("", text.Text);
            Assert.False(Ui.Get<ImageButton>(conversation, "sendBtn").Enabled);
        }

        /// <summary>Taps the toolbar item with the given index; the items are 50 wide, centred.</summary>
        private static void TapToolbarItem(Form form, int count, int item)
        {
            ToolbarControl toolbar = Ui.All<ToolbarControl>(form).Single();
            // The items form a centred block of count times 50, and the tap hits one item's
            // centre. On a 240-wide toolbar with 4 items, item 2 is tapped at (240 - 200) / 2 +
            // 100 + 25 = 145.
            Ui.Tap(toolbar, (toolbar.Width - count * 50) / 2 + item * 50 + 25, 25);
        }

        [Fact]
        public void ProfileInAConversationOpenedFromAProfileGoesBackToIt()
        {
            Connect(null);
            ViewProfile view = new ViewProfile(DeviceManager.GetProfile(Id(Connect(null))));
            mForms.Add(view);
            int views = 0;
            using (new Ui(f =>
            {
                if (f is ViewProfile)
                {
                    // Message on the first profile; Back on any other one
                    TapToolbarItem(f, 4, ++views == 1 ? 2 : 0);
                    return true;
                }
                // In the conversation, whose toolbar has 3 items, item 1 is tapped. views must
                // stay 1, so this shows no new profile form. The conversation is then closed, and
                // Back on the first profile ends its ShowDialog.
                TapToolbarItem(f, 3, 1);
                f.Close();
                TapToolbarItem(view, 4, 0);
                return true;
            }))
            {
                view.ShowDialog();
            }
            Assert.Equal(1, views);
        }

        [Fact]
        public void AFemaleProfileIsSentAsFemaleWithTheAdRequest()
        {
            DeviceManager device = Connect(null);
            device.CurrentUserProfile.GenderID = 3;
            device.SaveProfile();
            ShowMain();
            // Showing the main form passes the saved GenderID 3 on as the ad environment's gender,
            // female.
            Assert.Equal("female", NordeNix.WhosNearMe.Client.WinMobile.UILogic.MMEnvironment.Gender);
        }

        [Fact]
        public void AConnectionFailureIsShownAndLogged()
        {
            File.WriteAllText(DeviceIdPath, Guid.NewGuid().ToString("N"));
            string log = FilePathBuilder.GetPathForFilename("ErrorLog.txt");
            File.Delete(log);
            // Web requests go through a proxy that cannot be reached, so connecting fails. The
            // finally block puts StandInServer.Default back as the proxy so later tests connect
            // again.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            try
            {
                using (Ui ui = new Ui(f => Ui.Press(f, "OK")))
                {
                    Application.Run(new SplashScreen());
                    // The failure is expected as one message with an empty title.
                    Assert.Equal(new[] { ": Could not connect to service.  Check your connectivity or try again later." }, ui.Seen);
                }
            }
            finally
            {
                StandInServer.Default.UseAsProxy();
            }
            // The error log names the WebException behind the failure.
            Assert.Contains("WebException", File.ReadAllText(log));
            File.Delete(log);
        }

        [Fact]
        public void AnOptionalUpdateIsOfferedAndAnAnnouncementShown()
        {
            File.WriteAllText(DeviceIdPath, Guid.NewGuid().ToString("N"));
            // Answers No to an update, OK to a message, and closes the main form, which ends
            // Application.Run.
            Func<Form, bool> answer = f => Ui.Press(f, "No") || Ui.Press(f, "OK") || (f is MainApplicationForm && Close((MainApplicationForm)f));
            using (StandInServer.Start("--latest", "1.4"))
            using (Ui ui = new Ui(answer))
            {
                Application.Run(new SplashScreen());
                // An optional update to 1.4 is offered, and after No, start-up goes on to People
                // Nearby.
                Assert.Equal(new[] { "Optional Update", "People Nearby" }, ui.Seen.Select(text => text.Split(':')[0]));
            }
            using (StandInServer.Start("--announce", "Welcome back"))
            using (Ui ui = new Ui(answer))
            {
                Application.Run(new SplashScreen());
                // An announcement shows as a message titled Who's Near Me carrying its text,
                // before People Nearby.
                Assert.Equal(new[] { "Who's Near Me", "People Nearby" }, ui.Seen.Select(text => text.Split(':')[0]));
                Assert.Contains("Welcome back", ui.Seen[0]);
            }
        }

        [Fact]
        public void ANearbyRowExpandsToViewTheProfileAndMessage()
        {
            DeviceManager other = Connect("310,410,7004,1005");
            other.CurrentUserProfile.DisplayName = "Cleo";
            other.SaveProfile();
            Connect("310,410,7004,1005");
            // With OnlyWithName and MaxDistance 5 saved before the form opens, the named user Cleo
            // is the first row.
            SettingsEntity settings = SettingsEntity.LoadSettings();
            settings.OnlyWithName = true;
            settings.MaxDistance = 5;
            settings.SaveSettings();
            MainApplicationForm main = ShowMain();
            AdvancedList list = Ui.Get<AdvancedList>(main, "nearbyUsersList");
            Assert.Equal("Cleo", Cache(main).NearbyUsers.DefaultView[0][1]);

            using (Ui ui = new Ui(f =>
            {
                // Each form opened from the row is answered by tapping its first toolbar item; a
                // profile's toolbar has 4 items, the other form's 3.
                TapToolbarItem(f, f is ViewProfile ? 4 : 3, 0);
                return true;
            }))
            {
                // The first tap makes row 0 active and expands it. The taps at y 57 hit the
                // expanded row, at x 100 for View Profile and at x 187 for Message.
                Ui.Tap(list, 100, 20);
                Assert.Equal(0, list.ActiveRowIndex);
                Ui.Tap(list, 100, 57);
                Ui.Tap(list, 187, 57);
                Assert.Equal(new[] { "View Profile: Cleo", "Message" }, ui.Seen.Select(text => text.Split(':')[0] + (text.Contains("Cleo") ? ": Cleo" : "")));
            }
        }

        [Fact]
        public void TheFullScreenPhotoShowsTheLargePhotoAndATapClosesIt()
        {
            DeviceManager device = Connect(null);
            using (Bitmap picture = new Bitmap(100, 50))
            using (MemoryStream png = new MemoryStream())
            {
                picture.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                // The PNG is uploaded as the profile image, and the test waits until
                // DisplayImageID moves off 1.
                DeviceManager.SaveProfileImage(Id(device), png.ToArray());
            }
            int imageId = 1;
            Ui.WaitFor(() => (imageId = DeviceManager.GetProfile(Id(device)).DisplayImageID) != 1);

            FullScreenPhoto photo = new FullScreenPhoto(imageId);
            mForms.Add(photo);
            AspectRatioPictureBox box = Ui.Get<AspectRatioPictureBox>(photo, "aspectRatioPictureBox1");
            // The 100 by 50 picture comes back as the large photo at 960 by 480, keeping its 2 to
            // 1 shape.
            Assert.Equal(new Size(960, 480), box.Photo.Size);
            photo.Show();
            // A click on the photo hides the form.
            Ui.Call(box, "OnClick", EventArgs.Empty);
            Assert.False(photo.Visible);

            FullScreenPhoto byDefault = new FullScreenPhoto(1);
            mForms.Add(byDefault);
            // Image id 1 shows the default image.
            Assert.Equal(WebImages.m_defaultImage.Size, Ui.Get<AspectRatioPictureBox>(byDefault, "aspectRatioPictureBox1").Photo.Size);
        }

        [Fact]
        public void NewMessagesRaiseANotificationOnlyWhileTheyAreTurnedOn()
        {
            Connect(null);
            string friendDevice = File.ReadAllText(DeviceIdPath);
            DeviceManager me = Connect(null);
            MainApplicationForm main = ShowMain();
            Notification notification = Ui.Get<Notification>(main, "notification1");

            SendAs(friendDevice, Id(me), "ping");
            Heartbeat(main);
            // A heartbeat that finds the new message shows the notification with the count.
            Assert.True(notification.Visible);
            Assert.Contains("1 new messages!", notification.Text);
            // Submitting 'view' hides the notification and switches the main form to the Messages
            // tab, index 1.
            Ui.Call(notification, "Submit", "view");
            Assert.False(notification.Visible);
            Assert.Equal(1, Ui.Get<Resco.Controls.CommonControls.TabControl>(main, "tabControl1").SelectedIndex);

            // With ShowNotifications off, a further new message leaves the notification hidden.
            Ui.Get<DeviceManager>(main, "ThisDeviceManager").AppSettings.ShowNotifications = false;
            SendAs(friendDevice, Id(me), "ping again");
            Heartbeat(main);
            Assert.False(notification.Visible);
        }

        [Fact]
        public void KeysMoveTheActiveRowAndChangeTabs()
        {
            // Three devices connect, so the last one's nearby list has rows for the keys to move
            // through.
            Connect(null);
            Connect(null);
            Connect(null);
            MainApplicationForm main = ShowMain();
            AdvancedList list = Ui.Get<AdvancedList>(main, "nearbyUsersList");
            Resco.Controls.CommonControls.TabControl tabs = Ui.Get<Resco.Controls.CommonControls.TabControl>(main, "tabControl1");

            list.Focus();
            // From no active row, the first Down activates row 0 and the second row 1. Enter then
            // makes the active row inactive, and Right moves to the next tab.
            Key(main, Keys.Down);
            Key(main, Keys.Down);
            Assert.Equal(1, list.ActiveRowIndex);
            Key(main, Keys.Up);
            Assert.Equal(0, list.ActiveRowIndex);
            Key(main, Keys.Enter);
            Assert.Equal(-1, list.ActiveRowIndex);
            Key(main, Keys.Right);
            Assert.Equal(1, tabs.SelectedIndex);
            // Whatever holds the focus: the tab strip, the profile's view, a button.
            tabs.Focus();
            Key(main, Keys.Right);
            Assert.Equal(2, tabs.SelectedIndex);
            Ui.Get<DetailView>(main, "userProfileView").Focus();
            Key(main, Keys.Right);
            Assert.Equal(3, tabs.SelectedIndex);
            Ui.Get<ImageButton>(main, "minimizeBtn").Focus();
            Key(main, Keys.Left);
            Assert.Equal(2, tabs.SelectedIndex);
        }

        /// <summary>A key pressed on the keyboard, handed to the focused control as the window system does.</summary>
        private static void Key(Form form, Keys key)
        {
            // Follows ActiveControl down from the form to the innermost focused control, which is
            // where a key is delivered.
            Control focused = form;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            // 0x100 is WM_KEYDOWN. PreProcessControlMessage gets the first chance, as in the
            // message loop, and WndProc runs only when the key was not processed there.
            Message message = Message.Create(focused.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            if (focused.PreProcessControlMessage(ref message) != PreProcessControlState.MessageProcessed)
                Ui.Call(focused, "WndProc", message);
        }

        [Fact]
        public void ClosingTheMainWindowMinimizesIt()
        {
            Connect(null);
            MainApplicationForm main = ShowMain();
            main.Close();
            // Close, with the form's Closing handler in place, leaves the form undisposed and sets
            // its border to FixedDialog.
            Assert.False(main.IsDisposed);
            Assert.Equal(FormBorderStyle.FixedDialog, main.FormBorderStyle);
        }

        [Fact]
        public void AnUnhandledExceptionIsReportedAndWarnedOf()
        {
            // The handler is private and static on Program, so it is fetched by reflection.
            MethodInfo handler = typeof(SplashScreen).Assembly.GetType("NordeNix.WhosNearMe.Client.WinMobile.Program")
                .GetMethod("CurrentDomain_UnhandledException", BindingFlags.Static | BindingFlags.NonPublic);
            using (Ui ui = new Ui(f => Ui.Press(f, "OK")))
            {
                // The exception is passed as terminating, and a single warning that the program
                // will now close is expected.
                handler.Invoke(null, new object[] { AppDomain.CurrentDomain, new UnhandledExceptionEventArgs(new InvalidOperationException("crash 42"), true) });
                Assert.Contains("will now close", ui.Seen.Single());
            }
            // The report must reach the service, whose output is watched for the exception's
            // message.
            Assert.True(StandInServer.Default.WaitForOutput("crash 42"));
        }
    }
}
