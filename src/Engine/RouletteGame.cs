/*
 * Holds the single running game: it fills the shared list of 720 column orderings, builds the
 * requested number of tables, each with a distinct shuffled 1–36 sequence, and feeds every spin to
 * them. Each CaptureSpin raises the spin count first, lets every table update its boards and
 * gap-size agents in parallel, then rebuilds one statistics row per agent that currently has a
 * matching board, sorted by gap-size hits. Row monitors, one per sorted row position, persist
 * across spins and count consecutive spins in which the board last seen at that position did not
 * win. Those counts and the hit counts feed the shared StatsCounter histogram, which ApplyWLRLogic
 * turns into ratios offset by BettingStrategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;

namespace RouletteMatrix.Engine
{
    public class RouletteGame
    {
        #region Private Variables

        /// <summary>
        /// Boards per table; also the limit passed to Permutations.Permut, matching the 6 × 5 × 4 ×
        /// 3 × 2 × 1 orderings of the six column groups.
        /// </summary>
        private const int NO_OF_BOARDS = 720;
        private List<int> _spinHistory;
        /// <summary>
        /// Counts every spin, zero included; BoardLayout.CaptureSpin reads it through Spins to pick
        /// the matrix column, so it must already be raised when the tables see the spin.
        /// </summary>
        private int _spins;
        private int _validSpins;
        private static RouletteGame _instance;

        private List<RouletteTable> _tables;
        private int _maxGSHits;
        private int _maxRM;
        private int _lossStrategy;
        /// <summary>
        /// One monitor per row position of the sorted statistics, kept between spins so a
        /// position's count can carry over.
        /// </summary>
        private List<RowMonitor> _rowMonitors;
        private List<GameStatistics> _gameStatsCollection;
        private Random _random;
        /// <summary>
        /// Static so Where(...) in InitializeRandomTables can check new sequences against all
        /// tables built for this game; the constructor replaces it with an empty set.
        /// </summary>
        private static HashSet<string> _randomLayouts;

        #endregion

        #region Public Properties

        public static HashSet<string> RandomLayouts
        {
            get { return _randomLayouts; }
            set
            {
                // Locks on the current game object, so it relies on a game having been created.
                lock (_instance)
                {
                    _randomLayouts = value;
                }
            }
        }

        public List<GameStatistics> GameStatsCollection { get { return this._gameStatsCollection; } }

        /// <summary>
        /// TableSearchAgent counts a loss when its consecutive hit count becomes exactly this
        /// value.
        /// </summary>
        public int LossStrategy
        {
            get
            {
                return this._lossStrategy;
            }
            set
            {
                this._lossStrategy = value;
            }
        }

        public int MaxGSHits { get { return _maxGSHits; } }

        public int MaxRM { get { return _maxRM; } }

        public int Spins { get { return this._spins; } }

        public int NoOfTables { get { return _tables.Count; } }

        public int NoOfBoards { get { return _tables.Count * NO_OF_BOARDS; } }

        public List<int> SpinHistory { get { return _spinHistory; } }

        /// <summary>
        /// WorkingSet64 is divided by 1024 × 1024 in long arithmetic before conversion, so the
        /// result is whole mebibytes with the remainder dropped.
        /// </summary>
        public decimal MemoryInUse
        {
            get
            {
                Process proc = Process.GetCurrentProcess();
                long mem = proc.WorkingSet64;
                return mem / (1024 * 1024);
            }
        }

        /// <summary>
        /// Offset used by ApplyWLRLogic to pair counters and by WLRToBrushConverter to choose its
        /// cutoff.
        /// </summary>
        public int BettingStrategy { get; set; }
       #endregion 

        #region Static Methods

        /// <summary>
        /// Returns null until CreateGame has run; BoardLayout, TableSearchAgent and
        /// WLRToBrushConverter read the game through it.
        /// </summary>
        public static RouletteGame GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Create a start the game.
        /// </summary>
        /// <param name="gapSizeMonitors">Number of monitors to run</param>
        /// <param name="noOfTables">Number of tables to run</param>
        public static RouletteGame CreateGame(int gapSizeMonitors, int noOfTables)
        {
            RouletteGame game = new RouletteGame(gapSizeMonitors, noOfTables);
            _instance = game;
            return game;
        }

        #endregion 

        #region Private Static Methods

        /// <summary>
        /// Private constructore
        /// </summary>
        /// <param name="gapSizeMonitors"></param>
        /// <param name="noOfTables"></param>
        private RouletteGame(int gapSizeMonitors, int noOfTables)
        {
            
            // The generated orderings must exist before any table is built, because
            // BoardLayout.Initialize indexes Permutations.CurrentList by layout number.
            _random = new Random();
            _randomLayouts = new HashSet<string>();
            int[] perm = new int[10];
            for (int i = 1; i <= 6; i++)
                perm[i] = i;

            Permutations.Permut(1, 6, perm, NO_OF_BOARDS);

            // Tables are built before _instance points to this game.
            this.InitializeRandomTables(gapSizeMonitors, noOfTables);
            _rowMonitors = new List<RowMonitor>();
            _gameStatsCollection = new List<GameStatistics>();
            _spinHistory = new List<int>();
            _spins = 0;
            _validSpins = 0;
            _maxGSHits = 0;
            _maxRM = 0;
            _instance = this;
        }

        #endregion 

        #region Public Methods

        /// <summary>
        /// External method to capture the spin.
        /// </summary>
        /// <param name="winningNumber"></param>
        /// <param name="calcRM">Whether this spin runs the row monitors (RM and Row#).</param>
        public void CaptureSpin(object winningNumber, bool calcRM = true)
        {
            // Raised before the tables run so each board agent maps this spin to the right matrix
            // column, e.g. the first spin gives count 1 and matrix column 1.
            _spins++;

            // The cast unboxes the argument, so it must be a boxed int or an InvalidCastException
            // is thrown.
            if ((int)winningNumber != 0)
                _validSpins++;

            _spinHistory.Add((int)winningNumber);
            // Tables run in parallel; each updates its boards before its agents, so statistics are
            // gathered only after all tables have finished.
            Parallel.For(0, this._tables.Count, i =>
            {
                this._tables[i].CaptureSpin(winningNumber);  
            });

            CalculateGameStatistics(calcRM);
        }

        /// <summary>
        /// Gets the game statistics based on other game statistics.
        /// </summary>
        /// <returns>A list of game statistics object.</returns>
        public List<GameStatistics> CalculateGameStatistics(bool calcRM)
        {
            List<GameStatistics> collection = new List<GameStatistics>();

            foreach (var t in _tables)
                foreach (var a in t.Agents)
                {
                    // Agents with no board at their gap size this spin get no row.
                    var board = a.TopBoardMatchingGapSize;

                    if (board != null)
                    {
                        // Setting GSHits also increments the shared counter at index GSHits − 1,
                        // so every call adds to the histogram again; a value above 200 would throw
                        // ArgumentOutOfRangeException there.
                        collection.Add(new GameStatistics
                        {
                            TableNo = t.TableCode,
                            AgentNo = a.GapSize,
                            GapSize = board.Agent.GapSize,
                            BoardNo = a.TopBoardMatchingGapSize.LayoutCode,
                            GapSizeMonitored = a.GapSize,
                            GSHits = a.GapSizeHitCount,
                            MaxGSHits = a.MaxGapSizeHitCount,
                            SpinDifference = board.Agent.SpinDifference,
                            BetOnNumbers = board.Agent.BetOnNumbers,
                            CachedBoardLayout = board,
                            Losses = a.LossSizeHits,
                            Wins = a.Wins
                        });
                    }
                }

            // Highest hit count first, so row 1 is the top agent; List.Sort is not stable, so rows
            // with equal hits may swap between spins.
            collection.Sort((g1, g2) => { return g2.GSHits.CompareTo(g1.GSHits); });

            if (calcRM)
                ApplyRowMonitorLogic(ref collection);

            // After the descending sort, the first row holds the largest hit count of this spin.
            if (collection.Count > 0 && _maxGSHits < collection[0].GSHits)
                _maxGSHits = collection[0].GSHits;

            this._gameStatsCollection = collection;
            return collection;
        }

        /// <summary>
        /// Applies the row monitor logic across a game statistic collection.
        /// </summary>
        private void ApplyRowMonitorLogic(ref List<GameStatistics> gameCollection)
        {
            // Row numbers start at 1, matching monitor index rowNo − 1.
            int rowNo = 1;
            foreach (var g in gameCollection)
            {
                g.RowNo = rowNo;
                RowMonitor rowMonitor;

                // A position seen for the first time starts at 0 without a win check, since it has
                // no earlier board.
                if (rowNo > _rowMonitors.Count)
                {
                    rowMonitor = new RowMonitor { count = 0 };
                    _rowMonitors.Add(rowMonitor);
                }
                else
                {
                    rowMonitor = _rowMonitors[rowNo - 1];

                    // BoardAgent is the board held at this position on the previous call; its
                    // BoardWon already reflects the current spin, because the boards were updated
                    // first. E.g. a count of 2 with no win becomes 3.
                    if (rowMonitor.BoardAgent.BoardWon)
                        rowMonitor.count = 0;
                    else
                        rowMonitor.count += 1;
                }

                // Stores this spin's board so the next call judges the position by it.
                rowMonitor.BoardAgent = g.CachedBoardLayout.Agent;
                // Setting RM also increments the shared counter at index count − 1 when count is
                // above 0.
                g.RM = rowMonitor.count;
                rowNo++;
            }

            // With no row monitors yet (no rows on every monitored spin so far), rmMax is 0.
            int rmMax = _rowMonitors.OrderByDescending(r => r.count).Select(r => r.count).FirstOrDefault();
            // rmMax includes monitors past the current row count, which keep the count from the
            // last spin that reached them.
            if (rmMax > _maxRM)
                _maxRM = rmMax;
            
            ApplyWLRLogic();
        }

        public void ApplyWLRLogic()
        {
            // StatsCounter is a class, so the copied array holds the shared objects and the writes
            // below change GameStatistics.Counters.
            var counters = GameStatistics.Counters.ToArray(); 
            
            // Each counter is divided by the one BettingStrategy places further on; the last
            // BettingStrategy entries keep their previous ratios. E.g. with strategy 2, RMCount 40
            // at index 0 and 10 at index 2 gives 4.0.
            for(int i=0; i < counters.Length - BettingStrategy; i++)
            {
                // A zero denominator gives 0 rather than a division error; decimal.Round rounds
                // midpoints to even, so 0.25 becomes 0.2.
                if (counters[i + BettingStrategy].RMCount > 0)
                    counters[i].WLR_RMCount =
                        decimal.Round((decimal)counters[i].RMCount /
                        counters[i + BettingStrategy].RMCount, 1);
                else
                    counters[i].WLR_RMCount = 0;

                if (counters[i + BettingStrategy].GSHitCount > 0)
                    counters[i].WLR_GSHitCount =
                        decimal.Round((decimal)counters[i].GSHitCount /
                        counters[i + BettingStrategy].GSHitCount, 1);
                else
                    counters[i].WLR_GSHitCount = 0;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method intializes the RM counters.
        /// </summary>
        private void InitializeRowMonitors()
        {
            int rmCount = 100;
            _rowMonitors = new List<RowMonitor>(rmCount);

            for (int i = 0; i < rmCount; i++)
                _rowMonitors.Add(new RowMonitor { BoardAgent = null, count = 0 });
        }

        /// <summary>
        /// Initialize all 720 tables with permutated sequences.
        /// </summary>
        /// <param name="gapSizeMonitors">Number of agents per table</param>
        private void InitializeTables(int gapSizeMonitors)
        {
            FileStream fs = System.IO.File.Open("BoardLayoutNumbers.txt", FileMode.Open);
            StreamReader reader = new StreamReader(fs);
            fs.Position = 0;

            int[] nums;
            short tableCount = 0;

            _tables = new List<RouletteTable>();

            int[] perm = new int[7];
            for (int i = 1; i <= 6; i++)
                perm[i] = i;

            Permutations.Permut(1, 6, perm, NO_OF_BOARDS);

            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                string[] num = line.Split(' ');
                nums = new int[36];

                for (int i = 0; i < num.Length; i++)
                    nums[i] = int.Parse(num[i]);

                RouletteTable table = new RouletteTable(tableCount, nums, gapSizeMonitors);
                _tables.Add(table);

                tableCount++;
            }

            fs.Close();
            fs.Dispose();
        }

        private void InitializeRandomTables(int gapSizeMonitors, int noOfTables)
        {
            List<int> tableSequence;


            _tables = new List<RouletteTable>();

            // The same array is reshuffled for each table, so every attempt starts from the
            // previous order.
            int[] nums = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36 };
            for (short tableCount = 0; tableCount < noOfTables; tableCount++)
            {
                RouletteTable table;
                // A full table with 720 boards is built before the duplicate check, and is
                // discarded if its sequence string is already recorded.
                do
                {
                    Shuffle<int>(nums);

                    tableSequence = new List<int>(36);
                    tableSequence.AddRange(nums);
                    table = new RouletteTable(tableCount, tableSequence.ToArray(), gapSizeMonitors);
                }
                while (RouletteGame.RandomLayouts.Where(t => t == table.SequenceToString()).Count() != 0);

                // Recording the string keeps later tables of this game from reusing the sequence.
                RouletteGame.RandomLayouts.Add(table.SequenceToString());
                _tables.Add(table);
            }
        }

        /// <summary>
        /// Scrambles the values in the array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        private void Shuffle<T>(T[] array)
        {
            var n = array.Length;
            // NextDouble is below 1, so r stays within i..n − 1; on the last pass, i = 35 with n =
            // 36, r is always 35.
            for (int i = 0; i < n; i++)
            {
                // Pick a random index from i up to the end of the array.
                int r = i + (int)(_random.NextDouble() * (n - i));
                T t = array[r];
                array[r] = array[i];
                array[i] = t;
            }
        }
#endregion
    }
}
