using System;
using System.Collections.ObjectModel;
using ComDLL.Device.DeviceParameters;
using InverterConfig.Core;

namespace InverterConfig.EventArguments
{
    public class PasswordEventArgs : EventArgs
    {
        public Collection<PasswordLevel>? Levels { get; private set; }

        public Connection Connection { get; private set; }

        /// <summary>
        /// Levels may be null, so handlers must check before enumerating.
        /// </summary>
        public PasswordEventArgs(Connection connection, Collection<PasswordLevel>? levels)
        {
            Connection = connection;
            Levels = levels;
        }
    }
}
