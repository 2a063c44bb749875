using System.Linq;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// This agents is to monitor all 720 board as 1 big table
    /// </summary>
    public class TableSearchAgent
    {
        #region Private Variables

        /// <summary>
        /// Stores the information about the board matching the gap size exactly.
        /// </summary>
        private BoardLayout _topBoardMatchingGapSize;

        /// <summary>
        /// Stores the count of number of spins from the hit gap.
        /// </summary>
        private int _gapSizeHitCount;

        /// <summary>
        /// Stores the gap size under test.
        /// </summary>
        private int _gapSize;

        /// <summary>
        /// Stores the max gap size hit achieved.
        /// </summary>
        private int _maxGapSizeHitCount;

        private int _lossSizeHits;

        private int _wins;

        private RouletteTable _owner;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the count of Gap size hits.
        /// </summary>
        public int GapSizeHitCount { get { return _gapSizeHitCount; } }

        /// <summary>
        /// Gets the gap size being monitored by this agent.
        /// </summary>
        public int GapSize { get { return _gapSize; } }

        /// <summary>
        /// Gets the maximum Gap size hit achieved.
        /// </summary>
        public int MaxGapSizeHitCount { get { return _maxGapSizeHitCount; } }

        public int LossSizeHits { get { return _lossSizeHits; } }

        public int Wins { get { return _wins; } }

        /// <summary>
        /// Gets the reference to top board matching the gap.
        /// </summary>
        public BoardLayout TopBoardMatchingGapSize { get { return _topBoardMatchingGapSize; } }

        public RouletteTable Owner { get { return _owner; } }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="gapSize">Gap size being monitored.</param>
        public TableSearchAgent(int gapSize, RouletteTable owner)
        {
            _gapSize = gapSize;
            this._owner = owner;
        }

        #endregion

        #region Methods

        public void CaptureSpin(object spinNumber)
        {
            // Checks the board chosen on the previous spin. Its board has already processed this
            // spin, since tables run boards before agents. A win resets the hit count.
            if (_topBoardMatchingGapSize != null &&
                _topBoardMatchingGapSize.Agent.BoardWon)
            {
                _gapSizeHitCount = 0;
                _wins++;
            }


             // Picks the board with the lowest LayoutCode whose gap equals the monitored size, or
             // null when none does.
             BoardLayout bd = _owner.Boards
                                 .Where(b => b.Agent.GapSize == this._gapSize)
                                 .OrderBy(b=>b.LayoutCode)
                                 .FirstOrDefault();

             if (bd != null)
             {
                 // Counts the spins since the last win on which some board had this gap.
                 _gapSizeHitCount++;

                 // A loss is counted once, when the count reaches exactly LossStrategy. With 5, it
                 // is counted on the fifth spin and not again after. A LossStrategy of 0 never
                 // matches here.
                 if (_gapSizeHitCount == RouletteGame.GetInstance().LossStrategy)
                     _lossSizeHits++;


                 if (_gapSizeHitCount > _maxGapSizeHitCount)
                     _maxGapSizeHitCount = _gapSizeHitCount;

                 _topBoardMatchingGapSize = bd;
             }
             else
                 _topBoardMatchingGapSize = null;
        }

        #endregion
    }
}
