namespace RouletteMatrix.Engine
{
    /// <summary>
    /// One entry per streak length. Counter n counts how often GSHits or RM was set to n. The WLR
    /// fields are filled by ApplyWLRLogic.
    /// </summary>
    public class StatsCounter
    {
        /// <summary>
        /// Gets or sets the counter number.
        /// </summary>
        public int Counter { get; set; }

        /// <summary>
        /// Gets or sets the RM count.
        /// </summary>
        public int RMCount { get; set; }

        /// <summary>
        /// Gets or sets the Gap size count.
        /// </summary>
        public int GSHitCount { get; set; }

        /// <summary>
        /// Gets or sets the WLR for RMCount
        /// </summary>
        public decimal WLR_RMCount { get; set; }

        /// <summary>
        /// Gets or sets the WLR for GSHitCount
        /// </summary>
        public decimal WLR_GSHitCount { get; set; }

    }
}
