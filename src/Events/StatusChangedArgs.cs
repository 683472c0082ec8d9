using System;

namespace Events
{
    /// <summary>
    /// Carries a command text and a flag; when the flag is false the command goes to the
    /// inverter chosen in the form.
    /// </summary>
    public class StatusChangedArgs : EventArgs
    {
        private string message;
        private bool succeeded;

        public StatusChangedArgs(string message, bool succeeded)
        {
            this.message = message;
            this.succeeded = succeeded;
        }

        public string GetMessage()
        {
            return message;
        }

        public bool GetSucceeded()
        {
            return succeeded;
        }
    }
}
