namespace LocalGPRSserver
	{
    /// <summary>
    /// The current state of the BTS
    /// </summary>
    public enum BTSstates
	{
        /// <summary>
        /// The state of the BTS has not been determined yet
        /// </summary>
        NeverDetermined,
        /// <summary>
        /// The current status of the BTS is unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// BTS is active
        /// </summary>
        Active,
        /// <summary>
        /// BTS is stopped
        /// </summary>
        Stopped,
        /// <summary>
        /// BTS is in the process of starting
        /// </summary>
        Starting
	}
}
