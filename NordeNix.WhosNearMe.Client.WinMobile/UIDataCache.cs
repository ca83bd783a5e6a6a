using System;
using System.Data;

namespace NordeNix.WhosNearMe.Client.WinMobile
{
    /// <summary>
    /// The forms' data set: the lists' cells read its columns by index, so the column order matters.
    /// </summary>
    public class UIDataCache : DataSet
    {
        /// <summary>
        /// The three tables are created once and never replaced, so the properties below always
        /// return the same instances the data set holds.
        /// </summary>
        private readonly NearbyUsersDataTable mNearbyUsers = new NearbyUsersDataTable();
        private readonly MessageConversationsDataTable mMessageConversations = new MessageConversationsDataTable();
        private readonly MessagesDataTable mMessages = new MessagesDataTable();

        public UIDataCache()
        {
            DataSetName = "UIDataCache";
            // Added in this order, so Tables[0] is NearbyUsers, Tables[1] MessageConversations and
            // Tables[2] Messages.
            Tables.Add(mNearbyUsers);
            Tables.Add(mMessageConversations);
            Tables.Add(mMessages);
        }

        public NearbyUsersDataTable NearbyUsers
        {
            get { return mNearbyUsers; }
        }

        public MessageConversationsDataTable MessageConversations
        {
            get { return mMessageConversations; }
        }

        public MessagesDataTable Messages
        {
            get { return mMessages; }
        }

        /// <summary>
        /// 0 DeviceProfileID (key), 1 DisplayName, 2 Gender, 3 Age, 4 Distance (text), 5 ImageUrl,
        /// 6 DistanceInt (the raw distance, sorted on).
        /// </summary>
        public class NearbyUsersDataTable : DataTable
        {
            public NearbyUsersDataTable()
                : base("NearbyUsers")
            {
                // Columns.Add returns the new column, so the key is added first and sits at index
                // 0. As the primary key it allows Find, and adding a second row with the same
                // DeviceProfileID throws.
                PrimaryKey = new DataColumn[] { Columns.Add("DeviceProfileID", typeof(int)) };
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("Gender", typeof(string));
                Columns.Add("Age", typeof(string));
                Columns.Add("Distance", typeof(string));
                Columns.Add("ImageUrl", typeof(string));
                // Typed double so that a sort on it is numeric; sorting the Distance text instead
                // would put "10" before "9".
                Columns.Add("DistanceInt", typeof(double));
            }

            public NearbyUsersRow AddNearbyUsersRow(int DeviceProfileID, string DisplayName, string Gender, string Age, string Distance, string ImageUrl, double DistanceInt)
            {
                // NewRow builds the row through NewRowFromBuilder, which is why this cast holds.
                NearbyUsersRow row = (NearbyUsersRow)NewRow();
                // The values must follow the column order above; a value that cannot be stored in
                // its column's type throws.
                row.ItemArray = new object[] { DeviceProfileID, DisplayName, Gender, Age, Distance, ImageUrl, DistanceInt };
                Rows.Add(row);
                return row;
            }

            public NearbyUsersRow FindByDeviceProfileID(int DeviceProfileID)
            {
                // Returns null when no row has this ID.
                return (NearbyUsersRow)Rows.Find(DeviceProfileID);
            }

            /// <summary>
            /// Without this override NewRow would return a plain DataRow and the casts in
            /// AddNearbyUsersRow and FindByDeviceProfileID would fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new NearbyUsersRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(NearbyUsersRow);
            }
        }

        public class NearbyUsersRow : DataRow
        {
            internal NearbyUsersRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int DeviceProfileID
            {
                // Reads the key column by name, so it does not depend on the column order.
                get { return (int)this["DeviceProfileID"]; }
            }
        }

        /// <summary>
        /// 0 DeviceProfileID (key: the other party), 1 DisplayName, 2 Summary, 3 Status, 4 ImageUrl,
        /// 5 LastMessageTimestamp.
        /// </summary>
        public class MessageConversationsDataTable : DataTable
        {
            public MessageConversationsDataTable()
                : base("MessageConversations")
            {
                // Same layout as NearbyUsers: the key is the first column, and there is one row
                // per other party.
                PrimaryKey = new DataColumn[] { Columns.Add("DeviceProfileID", typeof(int)) };
                Columns.Add("DisplayName", typeof(string));
                Columns.Add("Summary", typeof(string));
                Columns.Add("Status", typeof(string));
                Columns.Add("ImageUrl", typeof(string));
                Columns.Add("LastMessageTimestamp", typeof(DateTime));
            }

            public MessageConversationsRow AddMessageConversationsRow(int DeviceProfileID, string DisplayName, string Summary, string Status, string ImageUrl, DateTime LastMessageTimestamp)
            {
                MessageConversationsRow row = (MessageConversationsRow)NewRow();
                // Values in column order, ending with LastMessageTimestamp at index 5.
                row.ItemArray = new object[] { DeviceProfileID, DisplayName, Summary, Status, ImageUrl, LastMessageTimestamp };
                Rows.Add(row);
                return row;
            }

            public MessageConversationsRow FindByDeviceProfileID(int DeviceProfileID)
            {
                return (MessageConversationsRow)Rows.Find(DeviceProfileID);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MessageConversationsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(MessageConversationsRow);
            }
        }

        public class MessageConversationsRow : DataRow
        {
            internal MessageConversationsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int DeviceProfileID
            {
                get { return (int)this["DeviceProfileID"]; }
            }
        }

        /// <summary>
        /// 0 SenderDisplayName, 1 MessageTimestamp, 2 Message.
        /// </summary>
        public class MessagesDataTable : DataTable
        {
            public MessagesDataTable()
                : base("Messages")
            {
                // No primary key, so identical messages may repeat and the table has no Find by
                // key.
                Columns.Add("SenderDisplayName", typeof(string));
                Columns.Add("MessageTimestamp", typeof(DateTime));
                Columns.Add("Message", typeof(string));
            }

            public DataRow AddMessagesRow(string SenderDisplayName, DateTime MessageTimestamp, string Message)
            {
                // The values go in column order. The row is a plain DataRow because this table
                // defines no row type of its own.
                return Rows.Add(SenderDisplayName, MessageTimestamp, Message);
            }
        }
    }
}
