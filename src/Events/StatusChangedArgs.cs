using System;

namespace Events
{
    /// <summary>
    /// Carries a command text and a flag; when the flag is false the command goes to the
    /// inverter chosen in the form.
    /// </summary>
    public class StatusChangedArgs : EventArgs
    {
        private string command;
        private bool toAllDevices;

        public StatusChangedArgs(string command, bool toAllDevices)
        {
            this.command = command;
            this.toAllDevices = toAllDevices;
        }

        public string GetCommand()
        {
            return command;
        }

        public bool GetToAllDevices()
        {
            return toAllDevices;
        }
    }
}
