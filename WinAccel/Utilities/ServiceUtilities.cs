using System;
using System.ServiceProcess;

namespace WinAccel.Utilities
{
    internal static class ServiceUtilities
    {
        /// <summary>
        /// Whether the service with the display name is running. A service list that cannot be
        /// read counts as not running.
        /// </summary>
        internal static bool IsRunning(string displayName)
        {
            try
            {
                foreach (ServiceController service in ServiceController.GetServices())
                {
                    if (service.DisplayName == displayName)
                    {
                        return service.Status == ServiceControllerStatus.Running;
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (NotImplementedException)
            {
            }
            return false;
        }
    }
}
