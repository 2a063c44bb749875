namespace RouletteMatrix.Engine
{
    /// <summary>
    /// For one ranked row, counts the spins since the board agent held at that row last won.
    /// </summary>
    class RowMonitor
    {
        /// <summary>
        /// Gets and sets the count.
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// Gets and sets the board agent.
        /// </summary>
        public BoardGapSizeAgent BoardAgent { get; set; }
    }
}
