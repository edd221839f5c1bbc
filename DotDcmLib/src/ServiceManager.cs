using System;
using System.ServiceProcess;

namespace DotDcmLib
{
    /// <summary>
    /// Every operation throws ArgumentNullException for a null or empty name and
    /// ServiceNotFoundException when no installed service matches.
    /// </summary>
    public static class ServiceManager
    {
        /// <summary>
        /// Starts the specified service.
        /// </summary>
        /// <param name="serviceName">The case insensitive name of the service.</param>
        /// <exception cref="ServiceManager.ServiceNotFoundException">Thrown when the service is not foind.</exception>
        public static void StartService(string serviceName)
        {
            // Start returns without waiting for the service to reach Running.
            GetService(serviceName).Start();
        } // StartService

        /// <summary>
        /// Stops the specified service.
        /// </summary>
        /// <param name="serviceName">The case insensitive name of the service.</param>
        /// <exception cref="ServiceManager.ServiceNotFoundException">Thrown when the service is not foind.</exception>
        public static void StopService(string serviceName)
        {
            // Stop returns without waiting for the service to reach Stopped.
            GetService(serviceName).Stop();
        } // StopService

        /// <summary>
        /// Gets the status of the serice.
        /// </summary>
        /// <param name="serviceName">The case insensitive name of the service.</param>
        /// <returns>An instance of the ServiceControllerStatus enum specifing the service status.</returns>
        /// <exception cref="ServiceManager.ServiceNotFoundException">Thrown when the service is not foind.</exception>
        public static ServiceControllerStatus GetServiceStatus(string serviceName)
        {
            return GetService(serviceName).Status;
        } // GetServiceStatus

        /// <summary>
        /// Gets a ServiceContoller instance representing a requested service.
        /// </summary>
        /// <param name="serviceName">The case insensitive name of the requested service.</param>
        /// <returns>The ServiceController instance. Please note that service names are case insensitive.</returns>
        /// <exception cref="ServiceManager.ServiceNotFoundException">Thrown when the service is not foind.</exception>
        private static ServiceController GetService(string serviceName)
        {
            // An empty name is rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentNullException("serviceName");
            }

            // Every call scans all installed services; matching is on ServiceName, not the display
            // name.
            foreach (ServiceController contoller in ServiceController.GetServices())
            {
                // ToLower uses the current culture, so its casing rules decide the match.
                if (contoller.ServiceName.ToLower().Equals(serviceName.ToLower()))
                {
                    return contoller;
                }//if
            } // for each ServiceController

            // the requested service does not exist
            throw new ServiceNotFoundException("Service not found", serviceName);
        } // GetService

        #region inner classes
        /// <summary>
        /// An exception that is thrown when a requested service is not found.
        /// </summary>
        public class ServiceNotFoundException : ApplicationException
        {
            /// <summary>
            /// Yields a message such as "Service not found. Service name: x".
            /// </summary>
            public ServiceNotFoundException(string message, string serviceName) : base(message + ". Service name: " + serviceName) { }
        }//class ServiceNotFoundException
        #endregion

    } // ServiceManager
} // namespace DotDcmLib
