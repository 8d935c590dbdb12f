/*
 * Asks the device to reset through the RTP special function DORBETEC.Reset with a quoted reason.
 * Subscribers learn through RebootRequested whether to only disconnect or to disconnect and
 * reconnect. The flagged overloads do nothing unless rebootAfterSave is true. In that case they
 * send the reset (RebootUI skips this step), raise the event and then run the callback, which must
 * not be null.
 */
using System;

using InverterConfig.Core.Enums;

namespace InverterConfig.Core.Reboot
{
    public delegate void RebootEvent(object sender, ActionAfterRebootEventArgs e);

    public class ActionAfterRebootEventArgs : EventArgs
    {
        public ActionAfterRebootEventArgs(ActionAfterReboot action)
        {
            Action = action;
        }

        public ActionAfterReboot Action { get; private set; }
    }

    public class RebootService
    {
        public event RebootEvent RebootRequested;

        public void Reboot(Connection connection, bool rebootAfterSave, bool reconnectAfterReboot, Action callback, string rebootReason)
        {
            if (rebootAfterSave)
            {
                // The reset command goes out before subscribers are told to disconnect.
                connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>(string.Format("DORBETEC.Reset \"{0}\"", EscapeReason(rebootReason)));
                ActionAfterReboot actionAfterReboot = reconnectAfterReboot ? ActionAfterReboot.DisconnectReconnect : ActionAfterReboot.Disconnect;
                OnRebootRequested(actionAfterReboot);

                // Run the specified method after the call to DORBETEC.Reset
                callback();
            }
        }

        public void Reboot(Connection connection, string rebootReason)
        {
            connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>(string.Format("DORBETEC.Reset \"{0}\"", EscapeReason(rebootReason)));
        }

        public void RebootUI(bool rebootAfterSave, bool reconnectAfterReboot, Action callback)
        {
            if (rebootAfterSave)
            {
                ActionAfterReboot actionAfterReboot = reconnectAfterReboot ? ActionAfterReboot.DisconnectReconnect : ActionAfterReboot.Disconnect;
                OnRebootRequested(actionAfterReboot);

                callback();
            }
        }

        protected void OnRebootRequested(ActionAfterReboot actionAfterReboot)
        {
            if (this.RebootRequested != null)
            {
                this.RebootRequested(this, new ActionAfterRebootEventArgs(actionAfterReboot));
            }
        }

        private static string EscapeReason(string rebootReason)
        {
            // Null becomes empty and double quotes become single quotes, so the reason cannot end
            // the quoted argument early; a reason of say "hi" becomes say 'hi'.
            return (rebootReason ?? string.Empty).Replace("\"", "'");
        }
    }
}
