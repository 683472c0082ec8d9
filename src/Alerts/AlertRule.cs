namespace Alerts
{
    /// <summary>
    /// An alert rule edited in FilterForm: up to five conditions joined by connectors, a
    /// target URL with optional login, and the switch settings shown in its status line.
    /// </summary>
    public class AlertRule
    {
        /// <summary>
        /// Hidden flag.
        /// </summary>
        public bool aim;
        /// <summary>
        /// Rule name.
        /// </summary>
        public string ain = "";
        /// <summary>
        /// Connector before each condition: 0 ends the rule (slot 0 has none), 1 or, 2 and,
        /// 3 and 4 the tighter or/and.
        /// </summary>
        public int[] aio = new int[5];
        /// <summary>
        /// Variable of each condition.
        /// </summary>
        public int[] aip = new int[5];
        /// <summary>
        /// Operator of each condition.
        /// </summary>
        public int[] aiq = new int[5];
        /// <summary>
        /// Compared value of each condition.
        /// </summary>
        public int[] air = new int[5];
        public int[] ais = new int[2];
        public int[] ait = new int[2];
        /// <summary>
        /// Seven on/off flags, 1 for on.
        /// </summary>
        public int[] aiu = new int[7];
        public int aiv;
        public int aiw;
        /// <summary>
        /// URL called when the rule fires.
        /// </summary>
        public string aix = "";
        /// <summary>
        /// Login name and password for the URL; empty when not used.
        /// </summary>
        public string aiy = "";
        public string aiz = "";

        /// <summary>
        /// The connectors, as read by the status texts.
        /// </summary>
        public int[] States { get { return aio; } }
    }
}
