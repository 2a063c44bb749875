using System.Collections.Generic;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// This class represents unique set of 36 numbers that forms 6x6 BoardLayout Number Matrix.
    /// </summary>
    public class BoardLayout
    {
        #region Private Variables

        /// <summary>
        /// Stores the layout identity number.
        /// </summary>
        private int _layoutCode;

        /// <summary>
        /// Stores the 36 numbers in sequential order.
        /// </summary>
        private int[] _boardNumbers;

        /// <summary>
        /// Stores the agent instance.
        /// </summary>
        private BoardGapSizeAgent _boardGapSizeAgent;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Layout identity number.
        /// </summary>
        public int LayoutCode { get { return _layoutCode; } }

        /// <summary>
        /// Gets the agent instance relevant for the layout.
        /// </summary>
        public BoardGapSizeAgent Agent { get { return _boardGapSizeAgent; } }

        /// <summary>
        /// Gets the 36 numbers forming the layout.
        /// </summary>
        public int[] LayoutNumbers { get { return _boardNumbers; } }

        #endregion

        #region Private Properties

        /// <summary>
        /// Stores a reference to parent table.
        /// </summary>
        private RouletteTable _parentTable;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BoardLayout()
        {
            _boardNumbers = new int[36];
        }

        #endregion 

        #region Methods

        /// <summary>
        /// Initialize object instance.
        /// </summary>
        /// <param name="layoutCode">Layout no for the board</param>
        /// <param name="sequence">Sequence of the numbers in the table</param>
        public void Initialize(int layoutCode, int[] sequence)
        {
            // Permutations.CurrentList must already be filled, and layoutCode must be a valid
            // index into it.
            List<List<int>> currentList = Permutations.CurrentList;


            // Stored one-based, so layout 0 reports code 1.
            _layoutCode = layoutCode + 1;
            List<int> layout = currentList[layoutCode];
            int count = 1;
            int startIndex;
            foreach (int j in layout)
            {
                // Each value j (1..6) of the permutation chooses the six-slot group, starting at
                // (j-1)*6, that takes the next six numbers of the sequence. For layout [3,1,...],
                // sequence[0..5] goes to indices 12..17 and sequence[6..11] goes to 0..5. The
                // sequence needs at least 36 numbers.
                for (int i = 1; i <= 6; i++)
                {
                    startIndex = ((j * 6) - 6) + (i - 1);
                    _boardNumbers[startIndex] = sequence[count - 1];
                    count++;
                }
            }

            // Each board tracks its gap with a spin difference of 0.
            _boardGapSizeAgent = new BoardGapSizeAgent(0, this);
        }

        /// <summary>
        /// Capture spin and pass to agent to process
        /// </summary>
        /// <param name="spinNumber"></param>
        public void CaptureSpin(object spinNumber)
        {
            // The game has already incremented Spins for this spin, so the count includes it. A
            // game instance must exist.
            int numberOfSpins = RouletteGame.GetInstance().Spins;
            _boardGapSizeAgent.CaptureSpin((int)spinNumber, numberOfSpins);
        }

        #endregion
    }
}
