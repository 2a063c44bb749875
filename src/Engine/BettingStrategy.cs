using System;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// This class captures the betting strategy variables that needs to be 
    /// recorded for the session.
    /// </summary>
    class BettingStrategy
    {
        #region Public Properties

        /// <summary>
        /// Gets the betting strategy indicator value here.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Gets the maximum value this betting strategy would have caused for 
        /// highlighting the cell in the UI. (Used for Brush Converter).
        /// </summary>
        public decimal HighlightOnValue { get; set; }

        #endregion 
    }
}
