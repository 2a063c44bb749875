using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// This class holds information about a table.
    /// </summary>
    public class RouletteTable
    {
        #region Private Variables

        /// <summary>
        /// One board for each ordering of the six groups, 6! = 720. This must not exceed the size
        /// of Permutations.CurrentList.
        /// </summary>
        private const int NO_OF_BOARDS = 720;
        private List<BoardLayout> _boardLayouts;
        private List<TableSearchAgent> _gapSizeAgents;
        private int _tableCode;
        private int[] _sequence;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets list of BoardLayouts.
        /// </summary>
        public List<BoardLayout> Boards { get { return _boardLayouts; } }

        /// <summary>
        /// Gets list of agents waiting to search.
        /// </summary>
        public List<TableSearchAgent> Agents { get { return _gapSizeAgents; } }

        /// <summary>
        /// Gets the table code.
        /// </summary>
        public int TableCode { get { return _tableCode + 1; } }

        /// <summary>
        /// Gets the six seqences of the table.
        /// </summary>
        public int[] Sequence { get { return _sequence; } }

        /// <summary>
        /// Gets the Agent with highest gap size hits.
        /// </summary>
        public TableSearchAgent TopGSHitAgent
        {
            get
            {
                // Requires at least one agent. OrderByDescending is stable, so on ties the agent
                // with the smallest gap size wins.
                return _gapSizeAgents.OrderByDescending(a => a.GapSizeHitCount).First();
            }
        }

        #endregion


        #region Initialization

        public RouletteTable(int tableCode, int[] sequence, int gapSizeMonitors)
        {
            // The sequence must be set before InitBoards reads it. Agents are created after the
            // boards.
            _sequence = sequence;
            this.InitBoards();
            this.InitAgents(gapSizeMonitors);
            // Stored zero-based. TableCode adds one.
            _tableCode = tableCode;
        }

        /// <summary>
        /// Initializes 720 board layouts.
        /// </summary>
        private void InitBoards()
        {
            _boardLayouts = new List<BoardLayout>();
            BoardLayout layout;

            for (int i = 0; i < NO_OF_BOARDS; i++)
            {
                layout = new BoardLayout();
                layout.Initialize(i, this._sequence.ToArray());
                _boardLayouts.Add(layout);
            }
        }

        private void InitBoards1()
        {
            _boardLayouts = new List<BoardLayout>();
            BoardLayout layout;

            for (int i = 0; i < NO_OF_BOARDS; i++)
            {
                layout = new BoardLayout();
                layout.Initialize(i, this._sequence.ToArray());
                _boardLayouts.Add(layout);
            }
        }

        /// <summary>
        /// Initialize agents to perform search at the table level.
        /// </summary>
        /// <param name="gapSizeMonitors">Number of agents the parent object wants run.</param>
        private void InitAgents(int gapSizeMonitors)
        {
            _gapSizeAgents = new List<TableSearchAgent>(gapSizeMonitors);
            TableSearchAgent search;

            // Agents monitor gap sizes 1..gapSizeMonitors, one each.
            for (int i = 1; i <= gapSizeMonitors; i++)
            {
                search = new TableSearchAgent(i, this);
                _gapSizeAgents.Add(search);
            }
        }
        #endregion 

        #region Public Methods

        public void CaptureSpin(object winningNumber)
        {
            // Every board must finish before any agent runs, because agents read each board's
            // GapSize and BoardWon. Parallel.ForEach blocks until done, which gives that order.
            Parallel.ForEach(_boardLayouts, x =>
            {
                x.CaptureSpin(winningNumber);
            });

            Parallel.ForEach(_gapSizeAgents, x =>
            {
                x.CaptureSpin(winningNumber);
            });
        }

        /// <summary>
        /// Converts the 36 digit sequence to string represtation.
        /// </summary>
        /// <returns></returns>
        public string SequenceToString()
        {
            // The trailing dashes keep sequences apart. 1,23 becomes "1-23-" and 12,3 becomes
            // "12-3-".
            var sb = new StringBuilder(36);
            foreach (var x in _sequence)
            {
                sb.Append(x.ToString());
                sb.Append("-");
            }
            return sb.ToString();
        }

        #endregion
    }
}
