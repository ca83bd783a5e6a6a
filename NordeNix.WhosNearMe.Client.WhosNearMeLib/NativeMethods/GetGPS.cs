/*
 * Reads the device position through the native GPS driver and keeps it as a cached latitude and
 * longitude. GetCurrentPosition serves the cached value and calls GetPosition at most once every
 * 30 minutes. GetPosition opens the driver, marshals a versioned position structure into native
 * memory, asks for a fix, copies the result back on success and closes the handle. After one
 * failed read a static flag is set, and from then on every call returns the stored 0,0 position
 * without trying again. All of this state is static and shared by every caller, guarded by a lock
 * on the cached position object.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods.Structs.Microsoft.WindowsMobile.Samples.Location;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.WebServicesConnection;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods
{
    internal static class GetGps 
    {
        #region private fields

        /// <summary>
        /// Once set, this class never clears it, so GPS reads stop for the rest of the process.
        /// </summary>
        static bool HasFailed = false;

        #endregion private fields


        /// <summary>
        /// Callers get this object by reference, so they see later readings written into it until a
        /// failure replaces it.
        /// </summary>
        static GeographicalCordinates CurrentPosition = new GeographicalCordinates();

        /// <summary>
        /// Starts at MinValue so the first call always tries a read; only a successful read updates
        /// it.
        /// </summary>
        static DateTime LastUpdate = DateTime.MinValue;

        internal static GeographicalCordinates GetCurrentPosition()
        {
            lock (CurrentPosition)
            {
                if (HasFailed)
                    return CurrentPosition;

                // If the last successful read was 29 minutes ago, the cached values are returned;
                // at 30 minutes or more, a new read is made.
                if (DateTime.Now.Subtract(LastUpdate) >= new TimeSpan(0, 30, 0))
                {
                    try
                    {
                        // No fix (null) fails here, so the GPS is marked as failed, not read as 0,0.
                        GpsPosition Position = GetPosition();
                        CurrentPosition.Latitude = (float)Position.Latitude;
                        CurrentPosition.Longitude = (float)Position.Longitude;
                        LastUpdate = DateTime.Now;
                    }
                    catch
                    {
                        HasFailed = true;
                        // A new object is assigned rather than zeroing the old one, so a caller
                        // holding the previous object keeps its last coordinates.
                        CurrentPosition = new GeographicalCordinates();
                        CurrentPosition.Latitude = 0;
                        CurrentPosition.Longitude = 0;
                    }
                }

                return CurrentPosition;
            }
        }

        #region GPS

        private const Int32 waitFailed = -1;

        private const Int32 eventSet = 3;

        /// <summary>
        /// Returns null on any failure (open, marshalling, a non-zero driver result or an
        /// exception), and a filled structure only when GPSGetPosition returns 0.
        /// </summary>
        private static GpsPosition GetPosition()
        {
            GpsPosition position = null;
            IntPtr hGPSDevice = IntPtr.Zero;

            try
            {
                // Open a GPS device
                //
                hGPSDevice = GPSOpenDevice(IntPtr.Zero, IntPtr.Zero, null, 0);

                // Allocate a native GPS position data
                // structure available from the driver
                //
                IntPtr pPosition = Utils.LocalAlloc(Marshal.SizeOf(typeof(GpsPosition)));
                position = new GpsPosition();

                // Marshal the GPS position to the structure
                //
                position.dwVersion = 1;
                // dwVersion and dwSize tell the driver which layout the buffer holds; they must be
                // in native memory before the call.
                position.dwSize = Marshal.SizeOf(typeof(GpsPosition));
                Marshal.StructureToPtr(position, pPosition, false);

                // Get GPS position data
                //
                Int32 retval = GPSGetPosition(
                    hGPSDevice,
                    pPosition,  // pointer to position
                    500000,     // maximum age is responsibility of application (v1.1+)
                    0           // Positon reports immediately (v1.1+)
                    );

                // Zero is the success code; any other value discards the prepared structure.
                if (retval == 0)
                {
                    // Marshal the pointer to native
                    // position structure to a managed one
                    //
                    position = (GpsPosition)Marshal.PtrToStructure(
                        pPosition,
                        typeof(GpsPosition)
                        );

                }
                else
                    position = null;

                // Free position memory
                //
                Utils.LocalFree(pPosition);
            }
            catch
            {
                position = null;
            }
            finally
            {
                // Close handle if one has been
                // aquired before throwing an exception
                //
                if (hGPSDevice != IntPtr.Zero)
                {
                    GPSCloseDevice(hGPSDevice);
                    hGPSDevice = IntPtr.Zero;
                }
            }

            return position;
        }

        /// <summary>
        /// The device is opened with no event handles, no device name and flags 0, so GetPosition
        /// polls it once instead of waiting on driver events.
        /// </summary>
        [DllImport("gpsapi.dll")]
        private static extern IntPtr GPSOpenDevice(
            IntPtr hNewLocationData,
            IntPtr hDeviceStateChange,
            string szDeviceName,
            Int32 dwFlags
            );

        [DllImport("gpsapi.dll")]
        private static extern Int32 GPSCloseDevice(
            IntPtr hGPSDevice
            );

        [DllImport("gpsapi.dll")]
        private static extern Int32 GPSGetPosition(
            IntPtr hGPSDevice,
            IntPtr pGPSPosition,
            Int32 dwMaximumAge,
            Int32 dwFlags
            );

        [DllImport("gpsapi.dll")]
        private static extern Int32 GPSGetDeviceState(
            IntPtr pGPSDevice
            );

        #endregion


        #region Win32

        /// <summary>
        /// Imports from the core system library for creating, waiting on and signalling events, and
        /// for closing handles.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr CreateEvent(
            IntPtr lpEventAttributes,
            Int32 bManualReset,
            Int32 bInitialState,
            StringBuilder lpName
            );

        [DllImport("coredll.dll")]
        private static extern Int32 CloseHandle(
            IntPtr hObject
            );

        [DllImport("coredll.dll")]
        private static extern Int32 WaitForMultipleObjects(
            Int32 nCount,
            IntPtr lpHandles,
            Int32 fWaitAll,
            Int32 dwMilliseconds
            );

        [DllImport("coredll.dll")]
        private static extern Int32 EventModify(
            IntPtr hHandle,
            Int32 dwFunc
            );

        #endregion
    }
}
