/*
 * Drives the roulette engine the way the main window does. A game is created and given its loss
 * and betting strategies, then fed spins one by one through CaptureSpin. Each test checks the
 * ranked rows in GameStatsCollection and the static GameStatistics.Counters list that every game
 * shares. Because that list outlives a game, some tests null it first so their tallies start
 * clean.
 */
using System.Collections.Generic;
using System.Linq;
using RouletteMatrix.Engine;
using Xunit;

// The engine keeps static state (the game instance, the counters, the permutation list).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RouletteMatrix.Tests
{
    /// <summary>
    /// One test for each job the main window asks of the engine, driven as MainWindow does.
    /// </summary>
    public class EngineJobTests
    {
        /// <summary>
        /// Builds the game for the given agent and table counts, then sets the two strategy
        /// properties that later spins are scored under.
        /// </summary>
        private static RouletteGame StartEngine(int agents, int tables, int lossStrategy = 26, int bettingStrategy = 10)
        {
            RouletteGame game = RouletteGame.CreateGame(agents, tables);
            game.LossStrategy = lossStrategy;
            game.BettingStrategy = bettingStrategy;
            return game;
        }

        [Fact]
        public void StartEngine_BuildsDistinctShuffledTablesOf720Boards()
        {
            RouletteGame game = StartEngine(2, 3);

            // Three tables of 720 boards each gives 2160 boards. Each RandomLayouts entry is a
            // dash-joined sequence with a trailing dash, and its numbers must sort to exactly
            // 1..36.
            Assert.Equal(3, game.NoOfTables);
            Assert.Equal(3 * 720, game.NoOfBoards);
            Assert.Empty(game.GameStatsCollection);
            Assert.Equal(3, RouletteGame.RandomLayouts.Count);
            foreach (string sequence in RouletteGame.RandomLayouts)
                Assert.Equal(Enumerable.Range(1, 36),
                    sequence.TrimEnd('-').Split('-').Select(int.Parse).OrderBy(n => n));
        }

        [Fact]
        public void Spin_BuildsRankedRowsAndTallies()
        {
            // Clears the counters so the tallies built below are compared only against what this
            // game records.
            GameStatistics.Counters = null;
            RouletteGame game = StartEngine(3, 2);
            int[] spins = { 17, 0, 32, 5, 0, 11, 26, 8 };
            int[] gsTally = new int[200], rmTally = new int[200];
            int maxGS = 0, maxRM = 0;

            for (int s = 0; s < spins.Length; s++)
            {
                game.CaptureSpin(spins[s]);
                List<GameStatistics> rows = game.GameStatsCollection;
                Assert.NotEmpty(rows);
                // The key is unique per table and agent pair while agent numbers stay below 100,
                // so no pair gets two rows.
                Assert.Equal(rows.Count, rows.Select(g => g.TableNo * 100 + g.AgentNo).Distinct().Count());
                // The spin index walks columns 1 to 6. Column 6 maps to offset 0 and the rest to
                // column times 6. For example, s = 0 gives offset 6, so the bet numbers are layout
                // numbers 7 to 12, while s = 5 gives the first six.
                int column = (s % 6) + 1, offset = column == 6 ? 0 : column * 6;

                for (int r = 0; r < rows.Count; r++)
                {
                    GameStatistics row = rows[r];
                    BoardLayout board = row.CachedBoardLayout;
                    // Rows are numbered from 1 and sorted by GSHits, highest first.
                    Assert.Equal(r + 1, row.RowNo);
                    if (r > 0)
                        Assert.True(rows[r - 1].GSHits >= row.GSHits);
                    Assert.Equal(row.GapSizeMonitored, board.Agent.GapSize);
                    Assert.Equal(row.GapSizeMonitored, row.GapSize);
                    Assert.Equal(board.LayoutCode, row.BoardNo);
                    Assert.Equal(string.Join(", ", board.LayoutNumbers.Skip(offset).Take(6)), row.BetOnNumbers);
                    if (spins[s] == 0)
                        Assert.False(board.Agent.BoardWon);
                    if (row.GSHits > 0) gsTally[row.GSHits - 1]++;
                    if (row.RM > 0) rmTally[row.RM - 1]++;
                    maxRM = System.Math.Max(maxRM, row.RM);
                }
                // Because of that ordering, the first row carries the spin's highest GSHits.
                maxGS = System.Math.Max(maxGS, rows[0].GSHits);
            }

            Assert.Equal(spins.Length, game.Spins);
            Assert.Equal(spins, game.SpinHistory);
            // Counter i must equal the number of rows, over all spins, whose GSHits was i + 1.
            // RMCount is tallied the same way.
            Assert.Equal(gsTally, GameStatistics.Counters.Select(c => c.GSHitCount));
            Assert.Equal(rmTally, GameStatistics.Counters.Select(c => c.RMCount));
            Assert.Equal(maxGS, game.MaxGSHits);
            Assert.Equal(maxRM, game.MaxRM);
        }

        [Fact]
        public void BetStrategy_SetsEachWLRToItsCounterOverTheOneBettingStrategyAhead()
        {
            RouletteGame game = StartEngine(1, 1, bettingStrategy: 2);
            int[] rm = { 30, 7, 10, 3, 0, 9 }, gs = { 1, 4, 3, 0, 6, 20 };
            // Every WLR starts at 9 so entries the logic leaves alone stay visible.
            GameStatistics.Counters = Enumerable.Range(0, 6).Select(i => new StatsCounter
            {
                Counter = i + 1, RMCount = rm[i], GSHitCount = gs[i], WLR_RMCount = 9, WLR_GSHitCount = 9
            }).ToList();

            // With betting strategy 2, each WLR is its count divided by the count two counters
            // ahead, to one decimal place. For example, 7 / 3 gives 2.3, a zero divisor gives 0,
            // and the last two counters have nothing ahead and keep 9.
            game.ApplyWLRLogic();

            Assert.Equal(new[] { 3.0m, 2.3m, 0m, 0.3m, 9m, 9m }, GameStatistics.Counters.Select(c => c.WLR_RMCount));
            Assert.Equal(new[] { 0.3m, 0m, 0.5m, 0m, 9m, 9m }, GameStatistics.Counters.Select(c => c.WLR_GSHitCount));
        }

        [Fact]
        public void LossStrategy_CountsOneLossWhenGSHitsReachIt()
        {
            // Agent 2 first finds a board with gap 2 on spin 2, and no board wins on 0, so its hit
            // count runs 1, 2, 3 over spins 2 to 4.
            RouletteGame game = StartEngine(2, 1, lossStrategy: 2);
            // The loss is counted once, when GSHits reaches the strategy value of 2, and is not
            // counted again at 3.
            int[] spins = { 7, 20, 0, 0 }, gsHits = { 0, 1, 2, 3 }, losses = { 0, 0, 1, 1 };

            for (int s = 0; s < spins.Length; s++)
            {
                game.CaptureSpin(spins[s]);
                // With one table, agent 2 has at most one row, and on the first spin it has none.
                GameStatistics row = game.GameStatsCollection.SingleOrDefault(g => g.AgentNo == 2);
                Assert.Equal(gsHits[s], row?.GSHits ?? 0);
                Assert.Equal(losses[s], row?.Losses ?? 0);
            }
        }

        [Fact]
        public void RMCalculationsOff_LeavesRowsUnmonitoredUntilTurnedBackOn()
        {
            RouletteGame game = StartEngine(3, 2);
            game.CaptureSpin(17);
            game.CaptureSpin(5);
            int[] rmCounts = GameStatistics.Counters.Select(c => c.RMCount).ToArray();

            // Passing false still produces rows but leaves RM and RowNo at 0 and the counters
            // unchanged.
            game.CaptureSpin(32, false);
            game.CaptureSpin(11, false);
            Assert.NotEmpty(game.GameStatsCollection);
            Assert.All(game.GameStatsCollection, g => Assert.Equal((0, 0L), (g.RM, g.RowNo)));
            Assert.Equal(rmCounts, GameStatistics.Counters.Select(c => c.RMCount));

            // Turning monitoring back on renumbers the rows from 1.
            game.CaptureSpin(26, true);
            Assert.Equal(Enumerable.Range(1, game.GameStatsCollection.Count), game.GameStatsCollection.Select(g => (int)g.RowNo));

            // After a 0 no board is one miss away, so the first monitored spin has no rows.
            game = StartEngine(1, 1);
            game.CaptureSpin(0, false);
            game.CaptureSpin(5, true);
            Assert.Empty(game.GameStatsCollection);
            Assert.Equal(0, game.MaxRM);
        }

        [Fact]
        public void StopThenStart_NewGameBuildsFreshCounters()
        {
            RouletteGame first = StartEngine(2, 1);
            first.CaptureSpin(4);
            first.CaptureSpin(0);

            // Clearing the counters stands for stopping. After one spin, the new game's GSHitCount
            // total must equal its row count and its RMCount total must be 0, so nothing carries
            // over from the first game.
            GameStatistics.Counters = null;
            RouletteGame second = StartEngine(2, 1);
            second.CaptureSpin(4);

            Assert.Equal(200, GameStatistics.Counters.Count);
            Assert.Equal(second.GameStatsCollection.Count, GameStatistics.Counters.Sum(c => c.GSHitCount));
            Assert.Equal(0, GameStatistics.Counters.Sum(c => c.RMCount));
        }
    }
}
