// Stand-in for the Windows service manager (System.ServiceProcess), used by builds that are not
// made on Windows. It answers as the service manager does for the members the program calls: a
// service registered under HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\<name> is
// Running, and for any other name Status throws InvalidOperationException.
using System;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Running = 4,
    }

    public class ServiceController
    {
        private readonly string _serviceName;

        public ServiceController(string name)
        {
            _serviceName = name;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + _serviceName))
                {
                    if (key == null)
                        throw new InvalidOperationException("Service " + _serviceName + " was not found on computer '.'.");
                }
                return ServiceControllerStatus.Running;
            }
        }
    }
}
