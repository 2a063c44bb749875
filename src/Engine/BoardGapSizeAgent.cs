using System;
using System.Linq;
using System.Text;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// This class will capture details of the spin and check if the board layout recorded at this spin matches the Gap Size.
    /// </summary>
    public class BoardGapSizeAgent
    {
        #region Private Variables

        /// <summary>
        /// Stores the current gap size.
        /// </summary>
        private int _gapSize;

        /// <summary>
        /// Stores the layout code.
        /// </summary>
        private int _layoutCode;

        /// <summary>
        /// Stores whether the board won on the last spin.
        /// </summary>
        private bool _boardWon;

        /// <summary>
        /// Stores the spin difference.
        /// </summary>
        private int _spinDifference;

        /// <summary>
        /// Stores the owning board layout.
        /// </summary>
        private BoardLayout _owner;

        /// <summary>
        /// Stores the six numbers to bet on.
        /// </summary>
        private int[] _betOnNumbers;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Gap size tracked for this agent.
        /// </summary>
        public int GapSize { get { return _gapSize; } }

        /// <summary>
        /// Gets a flag value to indicate a board win.
        /// </summary>
        public bool BoardWon { get { return _boardWon; } }

        /// <summary>
        /// Gets the Spin difference for which the layout was applied.
        /// </summary>
        public int SpinDifference { get { return _spinDifference; } }

        /// <summary>
        /// Gets the spin number at which the Gap Size for the layout was zero.
        /// </summary>
        public int LayoutCode { get { return _spinDifference; } }

        /// <summary>
        /// Gets the string version of six numbers to bet on.
        /// </summary>
        public string BetOnNumbers
        {
            // Builds a comma-separated list such as "4, 17, 9, 30, 2, 25". The separator is
            // skipped after index 5, so the last of the six numbers has no trailing comma.
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _betOnNumbers.Length; i++)
                {
                    sb.Append(_betOnNumbers[i].ToString());
                    if (i < 5)
                        sb.Append(", ");
                }
                return sb.ToString();
            }
        }

        #endregion

        #region Intialization

        ///<summary>
        /// Parameterised constructor.
        ///</summary>
        public BoardGapSizeAgent(int spinDifference, BoardLayout owner)
        {
            _layoutCode = spinDifference;
            _spinDifference = spinDifference;
            _owner = owner;
            // All six slots stay 0 until the first CaptureSpin fills them.
            _betOnNumbers = new int[6];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the Gap size for every spin and calls the logic to bet
        /// </summary>
        /// <param name="spinNumber">Value of the spin</param>
        /// <param name="gameSpinCount">Number of spins in the game</param>
        public void CaptureSpin(int spinNumber, int gameSpinCount)
        {
            // Reset on every spin, so BoardWon reflects only the most recent spin.
            _boardWon = false;
            // Columns cycle 1..6 with the number of spins since the offset. With 28 spins and
            // difference 0, the matrix column is 4.
            int matrixColumn = GetMatrixColumn(gameSpinCount - _spinDifference);
            int boardColumn = GetBoardColumn(spinNumber);
            // A hit means the spin landed in the expected column. Gap size then counts consecutive
            // misses since the last hit.
            if (boardColumn == matrixColumn)
             {
                _boardWon = true;
                _gapSize = 0;
            }
            else
                _gapSize++;

            // Column c from 1 to 5 bets on LayoutNumbers[c*6 .. c*6+5], the group after column c.
            // Column 6 wraps to the first group, indices 0..5. For example, column 2 uses indices
            // 12..17.
            int offset = matrixColumn == 6 ? 0 : matrixColumn * 6;

            //First Betting strategy: Six numbers for next spins
            for (int i = 0; i < 6; i++)
                _betOnNumbers[i] = this._owner.LayoutNumbers[offset + i];
          }

        /// <summary>
        /// Does the transformation to fit the spin#28 to 6x6 matrix column#4 etc..
        /// </summary>
        /// <param name="spinCount">Spin X in the game sequence to be transformed.</param>
        /// <returns>Transformed matrix column</returns>
        private int GetMatrixColumn(int spinCount)
        {
            // Values up to 6 are returned unchanged. Larger values map to 1..6, so 7 gives 1, 12
            // gives 6 and 28 gives 4.
            if (spinCount > 6)
            {
                double d = (double)spinCount / 6;
                if (spinCount != (int)d * 6)
                    return spinCount - (int)d * 6;
                else
                    return 6;
            }
            else
                return spinCount;
        }

        /// <summary>
        /// Does the transformation to fit the board layout value 28 to 6x6 matrix column#4 etc..
        /// </summary>
        /// <param name="spinNumber">Spin number in the layout matrix to be transformed</param>
        /// <returns>Transformed matrix column</returns>
        private int GetBoardColumn(int spinNumber)
        {
            // Index is the one-based position of the number in the layout. A number not in the
            // layout, such as 0, gives index 0 and column 0, which never equals a matrix column,
            // so that spin always counts as a miss.
            int index = Array.FindIndex(this._owner.LayoutNumbers, x => x == spinNumber) + 1;
            // Integer division. Position 12 gives column 2 and position 13 gives column 3.
            double d = index / 6;
            return index % 6 == 0 ? (int)d : (int)Math.Floor(d) + 1;
        }

        #endregion
    }
}
