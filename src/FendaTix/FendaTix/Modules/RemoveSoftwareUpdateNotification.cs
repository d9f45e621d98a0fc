/*
 * Passes a driver name on to SoftwareUpdateNotification.RemoveReg to remove its registry data.
 */
using SetupSoftwareUpdateNotificationReg;

namespace FendaTix
{
    public class RemoveSoftwareUpdateNotification
    {
        public static void RemoveRegistry(string driverName)
        {
            SoftwareUpdateNotification.RemoveReg(driverName);
        }
    }
}
