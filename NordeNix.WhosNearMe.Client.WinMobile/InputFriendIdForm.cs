using System;
using System.Windows.Forms;
using Resco.Controls.Keyboard;

using NordeNix.WhosNearMe.Client.WhosNearMeLib;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
    /// <summary>
    /// Represents the form for a user to provide a friends FriendID
    /// </summary>
    public partial class InputFriendIdForm : Form
    {
        /// <summary>
        /// Gets the FriendDeviceProfileID of the user input friend ID.
        /// </summary>
        public int FriendDeviceProfileID { 
            // The text is converted again on every read, so read this only after the dialog closed
            // with OK; after Cancel the text may be empty or unchanged.
            get { return FriendManager.ConvertFromFriendID(friendIDTextBox.Text); }
        }

        private readonly string friendId;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputFriendIdForm"/> class.
        /// </summary>
        /// <param name="FriendID">the FriendID of the current user</param>
        public InputFriendIdForm(string FriendID)
        {
            InitializeComponent();
            // The user's own ID is kept so that OK can refuse it and the label can show it.
            friendId = FriendID;
            yourFriendIDLabel.Text = "Your Friend ID: " + friendId;
        }

        /// <summary>
        /// Handle the inputPanel1_EnabledChanged event
        /// </summary>
        /// <param name="sender">object that threw the event</param>
        /// <param name="e">EventArgs</param>
        private void inputPanel1_EnabledChanged(object sender, EventArgs e)
        {
            // Whenever the system input panel is enabled or disabled, it is hidden again, so only
            // the on-form number pad is used for entry.
            customKeyboard1.HideSipKeyboard(this);
        }

        /// <summary>
        /// Handle the friendIDTextBox_KeyDown event
        /// </summary>
        /// <param name="sender">object that threw the event</param>
        /// <param name="e">KeyEventArgs</param>
        private void friendIDTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                case Keys.NumPad0:
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                    // Digit keys from the top row or the numeric pad are left for the text box to
                    // process.
                    e.Handled = false;
                    break;
                default:
                    // Every other key, including navigation and editing keys, is marked handled.
                    e.Handled = true;
                    break;
            }           
        }

        /// <summary>
        /// Handle the okMenuItem_Click event
        /// </summary>
        /// <param name="sender">object that threw the event</param>
        /// <param name="e">EventArgs</param>
        private void okMenuItem_Click(object sender, EventArgs e)
        {
            //don't allow messaging yourself
            if (friendId == friendIDTextBox.Text)
            {
                // This check runs before the blank check and leaves the dialog open so the user
                // can correct the ID.
                MessageBox.Show("You cannot message yourself.", "Who's Near Me");
                return;
            }

            //if blank just cancel
            if (friendIDTextBox.Text.Length == 0)
            {
                // An empty entry closes as Cancel rather than OK, so callers never convert blank
                // text.
                DialogResult = DialogResult.Cancel;
                Close();                
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }            
        }

        /// <summary>
        /// Handle the cancelMenuItem_Click event
        /// </summary>
        /// <param name="sender">object that threw the event</param>
        /// <param name="e">EventArgs</param>
        private void cancelMenuItem_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Display help information regarding the use of a FriendID
        /// </summary>
        private void ShowFriendIDHelp()
        {
            var firstMessage = "Enter a friend ID to message someone even if they are not located " +
                "near you and would not ever appear on your \"Nearby People\" list.";

            const string FirstMessageCaption = "Friend ID (1 of 3)";
            
            var response = MessageBox.Show(firstMessage, FirstMessageCaption,
                MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

        
            // Each screen is reached only through OK on the one before; Cancel or closing the
            // first box shows nothing more.
            if (response == DialogResult.OK)
            {
                const string SecondMessage = "This feature is primarily intended to be used by people who already " +
                "know each other and would like to use this application as an alternative to text messaging.";

                const string SecondMessageCaption = "Friend ID (2 of 3)";

                response = MessageBox.Show(SecondMessage, SecondMessageCaption,
                MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                const string ThirdMessage = "You will need to ask your friend to provide you with their friend ID.";
                const string ThirdMessageCaption = "Friend ID (3 of 3)";
          
                // The third screen shows only if OK was chosen on the second, so Cancel at any
                // step ends the help sequence.
                if (response == DialogResult.OK)
                {
                    MessageBox.Show(ThirdMessage, ThirdMessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                }
            }           
        }

        /// <summary>
        /// Handle the customKeyboard1_KeyboardKeyUp event
        /// </summary>
        /// <param name="sender">object that threw the event</param>
        /// <param name="e">KeyPressedEventArgs</param>
        private void customKeyboard1_KeyboardKeyUp(object sender, KeyPressedEventArgs e)
        {
            //help was pressed
            if (e.Key.IsIrregularKey)
            {
                // The press is marked handled before the help boxes open, so the keyboard does not
                // also treat "Help" as typed text.
                e.Handled = true;
                ShowFriendIDHelp();
            }
        }     
    }
}
