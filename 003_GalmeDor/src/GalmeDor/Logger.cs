/*
 * Log(Exception) passes the exception's text to Log(string), and GetLog reads back what the
 * repository stored. A repository that fails only leaves a line starting "Logger: " in the debug
 * output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CommonServiceLocator;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;

namespace GalmeDor
{
    // The app's log: every line goes to the debug output and to the ILogRepository, which is either set here
    // or resolved from the service locator. Logging never throws.
    public static class Logger
    {
        private static ILogRepository _repository;

        public static ILogRepository Repository
        {
            get
            {
                if (_repository != null)
                    return _repository;
                try
                {
                    // When no repository was set, this lookup runs again on every access and is
                    // not cached, so a registration made later is still found. With no provider,
                    // or a lookup that throws, the result is null and the line goes to debug
                    // output only.
                    return ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current.GetInstance<ILogRepository>() : null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set => _repository = value;
        }

        public static void Log(string message)
        {
            Debug.WriteLine(message);
            try
            {
                Repository?.Log(message);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Logger: " + ex.Message);
            }
        }

        public static void Log(Exception exception)
        {
            Log(exception?.ToString());
        }

        public static IEnumerable<ILog> GetLog()
        {
            try
            {
                // No repository, or a null result from it, gives an empty sequence, so callers can
                // enumerate without checking.
                return Repository?.GetLog() ?? Enumerable.Empty<ILog>();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Logger: " + ex.Message);
                return Enumerable.Empty<ILog>();
            }
        }
    }
}
