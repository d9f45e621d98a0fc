// Stand-in for SetupSoftwareUpdateNotificationReg, the maker's library (not available here):
// removes a driver's Software Update Notification registration, HKLM SOFTWARE\Brother\SoftwareUpdateNotification\<driverName>.
using Microsoft.Win32;

namespace SetupSoftwareUpdateNotificationReg
{
    public static class SoftwareUpdateNotification
    {
        public static void RemoveReg(string driverName)
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Brother\SoftwareUpdateNotification\" + driverName, false);
        }
    }
}
