/*
 * Reads the serving cell's ids from the phone's radio in the constructor, which blocks the calling
 * thread until the answer arrives or five seconds pass. RIL_Initialize opens a handle with
 * CellTowerInfoResult as the result callback, and RIL_GetCellTowerInfo queues the request. The
 * callback, running on the radio layer's thread, copies four values into the public fields and
 * signals mAnswered, which releases the constructor's wait; the handle is then closed in the
 * finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods
{
    /// <summary>
    /// The serving cell, read from the phone's Radio Interface Layer (ril.dll). Every value stays
    /// zero when the radio does not answer, and the service then locates the device by its IP.
    /// </summary>
    public class GeoDataEntity
    {
        #region Fields
        public int CellID;
        public int MobileCountryCode;
        public int MobileNetworkCode;
        public int LocationCode;
        #endregion Fields

        #region Native
        private delegate void RilResultCallback(uint dwCode, int hrCmdID, IntPtr lpData, uint cbData, uint dwParam);
        private delegate void RilNotifyCallback(uint dwCode, IntPtr lpData, uint cbData, uint dwParam);

        /// <summary>
        /// Sequential layout lets Marshal.PtrToStructure read the native record field by field in
        /// declaration order, so fields here must not be reordered, added or removed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RILCELLTOWERINFO
        {
            public uint cbSize;
            public uint dwParams;
            public uint dwMobileCountryCode;
            public uint dwMobileNetworkCode;
            public uint dwLocationAreaCode;
            public uint dwCellID;
            public uint dwBaseStationID;
            public uint dwBroadcastControlChannel;
            public uint dwRxLevel;
            public uint dwRxLevelFull;
            public uint dwRxLevelSub;
            public uint dwRxQuality;
            public uint dwRxQualityFull;
            public uint dwRxQualitySub;
            public uint dwIdleTimeSlot;
            public uint dwTimingAdvance;
            public uint dwGPRSCellID;
            public uint dwGPRSBaseStationID;
            public uint dwNumBCCH;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            public byte[] rgbBCCH;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] rgbNMR;
        }

        [DllImport("ril.dll")]
        private static extern int RIL_Initialize(uint dwIndex, RilResultCallback pfnResult, RilNotifyCallback pfnNotify, uint dwNotificationClasses, uint dwParam, out IntPtr lphRil);

        [DllImport("ril.dll")]
        private static extern int RIL_GetCellTowerInfo(IntPtr hRil);

        [DllImport("ril.dll")]
        private static extern int RIL_Deinitialize(IntPtr hRil);
        #endregion Native

        /// <summary>
        /// Starts unsignalled; only the callback sets it, and it resets itself after releasing the
        /// one waiting constructor.
        /// </summary>
        private readonly AutoResetEvent mAnswered = new AutoResetEvent(false);

        public GeoDataEntity()
        {
            IntPtr hRil = IntPtr.Zero;
            // Held in a local so the same delegate instance that native code receives can be kept
            // alive until the handle is closed.
            RilResultCallback result = new RilResultCallback(CellTowerInfoResult);
            try
            {
                if (RIL_Initialize(1, result, null, 0, 0, out hRil) != 0)
                    return;

                // A negative return means the request was not queued, so the constructor skips the
                // wait instead of sleeping the full five seconds.
                if (RIL_GetCellTowerInfo(hRil) >= 0)
                    mAnswered.WaitOne(5000, false);
            }
            catch
            {
                // no radio interface layer on this device
            }
            finally
            {
                if (hRil != IntPtr.Zero)
                    RIL_Deinitialize(hRil);
                // Without this, the delegate could be collected while native code still holds a
                // pointer to it.
                GC.KeepAlive(result);
            }
        }

        private void CellTowerInfoResult(uint dwCode, int hrCmdID, IntPtr lpData, uint cbData, uint dwParam)
        {
            // RIL_RESULT_OK is 1
            if (dwCode == 1 && lpData != IntPtr.Zero)
            {
                // Copies the record out of native memory; of its many fields, only the four passed
                // as radio arguments to DoDeviceConnection and DoDeviceHeartbeat are kept.
                RILCELLTOWERINFO info = (RILCELLTOWERINFO)Marshal.PtrToStructure(lpData, typeof(RILCELLTOWERINFO));
                CellID = (int)info.dwCellID;
                MobileCountryCode = (int)info.dwMobileCountryCode;
                MobileNetworkCode = (int)info.dwMobileNetworkCode;
                LocationCode = (int)info.dwLocationAreaCode;
            }
            // Signals even on a failed result, so the constructor returns at once with the fields
            // left zero instead of waiting out the timeout.
            mAnswered.Set();
        }
    }
}
