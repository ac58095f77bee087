/*
 * Synchronous wrappers over ServiceController that start, stop, restart and query a Windows
 * service by name. Start and stop log progress when given a logger and block until the service
 * reaches the target status or the timeout passes. They rewrap any failure, including a timeout,
 * as TaggingSessionServerException, so its error code is derived from the cause. Restart and
 * status lookup let exceptions pass unwrapped. Each call creates its own controller.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;

namespace Renmevik.Component.TaggingSession
{
    internal class WindowsServiceUtilities
    {
        /// <summary>
        /// Start is sent whatever the current status is. Any failure is logged through Dump and
        /// thrown again wrapped.
        /// </summary>
        public static void StartService(
           string serviceName, ILogger logger, int timeoutMilliseconds, string[] args)
        {
            if (logger != null)
            {
                logger.LogInfo(string.Format(@"****** ServiceServer.WSU.StartService before service.Start"));
            }

            ServiceController service = new ServiceController(serviceName);
            TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

            try
            {
                service.Start(args);
                if (logger != null)
                {
                    logger.LogInfo(string.Format(@"****** ServiceServer.WSU.StartService after service.Start"));
                }
                // When the limit passes, WaitForStatus throws the ServiceProcess TimeoutException,
                // and the wrapper maps that to ServiceDisabled.
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                if (logger != null)
                {
                    logger.LogInfo(string.Format(@"****** ServiceServer.WSU.StartService after service.WaitForStatus"));
                }
            }
            catch (Exception ex)
            {
                string msg = TaggingSessionServerException.Dump(ex, @"    ");
                if (logger != null)
                {
                    logger.LogError(string.Format(@"****** ServiceServer.WSU.StartService ERROR\n{0}", msg));
                }
                throw new TaggingSessionServerException(ex);
            }
        }

        public static void StopService(
           string serviceName, ILogger logger, int timeoutMilliseconds)
        {
            if(logger != null)
            {
                logger.LogInfo(string.Format(@"****** ServiceServer.WSU.StopService before service.Stop"));
            }

            
            ServiceController service = new ServiceController(serviceName);
            TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

            try
            {
                // Only a running service is stopped; any other status, including StartPending,
                // returns at once without waiting.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    if (logger != null)
                    {
                        logger.LogInfo(string.Format(@"****** ServiceServer.WSU.StopService after service.Stop"));
                    }

                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                    if (logger != null)
                    {
                        logger.LogInfo(string.Format(@"****** ServiceServer.WSU.StopService after service.WaitForStatus"));
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = TaggingSessionServerException.Dump(ex, @"    ");
                if (logger != null)
                {
                    logger.LogError(string.Format(@"****** ServiceServer.WSU.StopService ERROR\n{0}", msg));
                }
                throw new TaggingSessionServerException(ex);
            }
        }

        /// <summary>
        /// The stop wait and the start wait share one budget: with 60000 ms and a stop that takes
        /// 15000 ms, the start gets about 45000 ms. If the service was not running, the clock
        /// starts at entry, so nearly the whole budget goes to the start.
        /// </summary>
        public static void RestartService(
           string serviceName, int timeoutMilliseconds)
        {
            ServiceController service = new ServiceController(serviceName);
            int millisec1 = Environment.TickCount;
            TimeSpan timeout;
            if(service.Status == ServiceControllerStatus.Running)
            {
                millisec1 = Environment.TickCount;
                timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
            }

            // count the rest of the timeout
            int millisec2 = Environment.TickCount;
            timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));

            service.Start();
            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
        }

        /// <summary>
        /// Reads the status once from a new controller; exceptions from ServiceController are not
        /// caught here.
        /// </summary>
        public static ServiceControllerStatus GetServiceStatus(string serviceName)
        {
            ServiceController service = new ServiceController(serviceName);
            return service.Status;
        }
    }

}
