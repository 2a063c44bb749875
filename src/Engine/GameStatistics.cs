using System.Collections.Generic;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// One row per table agent that has a matching board. Setting GSHits or RM also adds to the
    /// shared per-value counters.
    /// </summary>
    public class GameStatistics
    {
        #region Private Variables

        /// <summary>
        /// Stores the counter threshold to end.
        /// </summary>
        private const int COUNTER_THRESHOLD = 200;

        /// <summary>
        /// Internal variable to store the GS hits.
        /// </summary>
        private int _gsHits;

        /// <summary>
        /// Internal variable to store RM hits.
        /// </summary>
        private int _RM;

        /// <summary>
        /// Static variable to capture counters.
        /// </summary>
        private static List<StatsCounter> _counters;

        #endregion

        #region Constructors // Initialization

        /// <summary>
        /// Default constructor
        /// </summary>
        public GameStatistics()
        {
            // The counters are static and created only once, so their tallies accumulate across
            // every instance for the life of the process. Counter n sits at index n-1.
            if (_counters == null)
            {
                _counters = new List<StatsCounter>(COUNTER_THRESHOLD);
                for (int i = 1; i <= COUNTER_THRESHOLD; i++)
                    _counters.Add(new StatsCounter { Counter = i, GSHitCount = 0, RMCount = 0 });
            }

        }

        #endregion 

        #region Public Properties

        /// <summary>
        /// Gets or sets the counters list.
        /// </summary>
        public static List<StatsCounter> Counters
        {
            get { return _counters; }
            set { _counters = value; }
        }

        /// <summary>
        /// Gets or sets the table number relevant for this choice.
        /// </summary>
        public int TableNo { get; set;}

        /// <summary>
        /// Gets or sets spin difference. (Every spin is at spin difference is 0, which for 2 spin difference would have value 2 and so on).
        /// </summary>
        public int SpinDifference { get; set; }

        /// <summary>
        /// Stores the board layout number.
        /// </summary>
        public int BoardNo { get; set;}

        /// <summary>
        /// Stores the Gap size number being monitored.
        /// </summary>
        public int AgentNo { get; set; }

        /// <summary>
        /// Stores the GapSize number being monitored.
        /// </summary>
        public int GapSizeMonitored { get; set; }

        /// <summary>
        /// Stores the Actual Gap size number at the stage of running this layout.
        /// </summary>
        public int GapSize { get; set; }

        /// <summary>
        /// Stores the losses.
        /// </summary>
        public int Losses { get; set; }

        /// <summary>
        /// Stores the wins.
        /// </summary>
        public int Wins { get; set; }

        /// <summary>
        /// Gets Win loss ratio
        /// </summary>
        public decimal WLR
        {
            get
            {
                // Zero when there are no losses. For example, 5 wins and 2 losses give 2.50.
                if (Losses > 0)
                    return decimal.Round((decimal)Wins / Losses, 2);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Gets the consecutive hits for RM and GsHits 
        /// </summary>
        public int BestRow
        {
            get
            {
                return this._RM + this._gsHits;
            }
        }

        /// <summary>
        /// Gets or sets the Gap Size hits.
        /// </summary>
        public int GSHits
        {
            get { return _gsHits; }
            set
            {
                _gsHits = value;

                // Each assignment of a value v from 1 to COUNTER_THRESHOLD adds one to counter v.
                // Zero or less is not tallied, and a value above the threshold is out of range.
                // Assigning the same value twice tallies it twice.
                if (value > 0)
                    _counters[value - 1].GSHitCount += 1;
            }
        }

        /// <summary>
        /// Gets or sets the maximum hit achieved.
        /// </summary>
        public int MaxGSHits { get; set; }

        /// <summary>
        /// Gets or sets the string version of 6 numbers to play with.
        /// </summary>
        public string BetOnNumbers { get; set; }

        /// <summary>
        /// Gets or sets the Id for this row.
        /// </summary>
        public long RowNo { get; set; }

        /// <summary>
        /// Gets or sets the RM count.
        /// </summary>
        public int RM
        {
            get { return _RM; }
            set
            {
                _RM = value;

                // Same tally rule as GSHits, applied to RMCount.
                if (value > 0)
                    _counters[value - 1].RMCount += 1;
            }
        }

        /// <summary>
        /// Gets or sets the cached board layout reference.
        /// </summary>
        public BoardLayout CachedBoardLayout { get; set; }

        #endregion
    }
}
