using System.Collections.Generic;
using System.Linq;
using RouletteMatrix.Engine;
using Xunit;

namespace RouletteMatrix.Tests
{
    /// <summary>
    /// The rules the engine's jobs rest on: board layouts, columns, table agents and row monitors.
    /// </summary>
    public class EngineRuleTests
    {
        [Fact]
        public void BoardLayout_PlacesEachGroupOfTheSequenceWhereItsPermutationSays()
        {
            RouletteGame.CreateGame(1, 1);
            List<List<int>> list = Permutations.CurrentList;
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, list[0]);
            Assert.Equal(new[] { 6, 5, 4, 3, 2, 1 }, list[719]);
            for (int i = 1; i < 720; i++)
                Assert.True(string.CompareOrdinal(string.Concat(list[i - 1]), string.Concat(list[i])) < 0);

            int[] sequence = Enumerable.Range(1, 36).Reverse().ToArray();
            var board = new BoardLayout();
            board.Initialize(300, sequence);

            Assert.Equal(301, board.LayoutCode);
            for (int group = 0; group < 6; group++)
                Assert.Equal(sequence.Skip(group * 6).Take(6),
                    board.LayoutNumbers.Skip((list[300][group] - 1) * 6).Take(6));
        }

        [Fact]
        public void BoardAgent_HitsWhenTheSpinIsInTheMatrixColumn_AndBetsOnTheNextGroup()
        {
            RouletteGame.CreateGame(1, 1);
            var board = new BoardLayout();
            board.Initialize(0, Enumerable.Range(1, 36).ToArray());
            BoardGapSizeAgent agent = board.Agent;

            // Spin count 28 is matrix column 4; 28 stands in board column 5.
            agent.CaptureSpin(28, 28);
            Assert.False(agent.BoardWon);
            Assert.Equal(1, agent.GapSize);
            Assert.Equal("25, 26, 27, 28, 29, 30", agent.BetOnNumbers);

            // 0 is on no board.
            agent.CaptureSpin(0, 5);
            Assert.False(agent.BoardWon);
            Assert.Equal(2, agent.GapSize);
            Assert.Equal("31, 32, 33, 34, 35, 36", agent.BetOnNumbers);

            // Column 6 bets on the first group again.
            agent.CaptureSpin(36, 12);
            Assert.True(agent.BoardWon);
            Assert.Equal(0, agent.GapSize);
            Assert.Equal("1, 2, 3, 4, 5, 6", agent.BetOnNumbers);

            // 12 ends board column 2, 13 starts column 3.
            agent.CaptureSpin(12, 8);
            Assert.True(agent.BoardWon);
            agent.CaptureSpin(13, 8);
            Assert.False(agent.BoardWon);
            Assert.Equal(1, agent.GapSize);
        }

        [Fact]
        public void TableAgent_FollowsTheLowestBoardWithItsGap_AndRestartsWhenThatBoardWins()
        {
            RouletteGame game = RouletteGame.CreateGame(1, 1);
            // Board 1 of this table holds 1..36 in order.
            var table = new RouletteTable(0, Enumerable.Range(1, 36).ToArray(), 1);
            TableSearchAgent agent = table.Agents[0];

            // Spin 1 is matrix column 1 and 36 is in column 6: board 1 misses, so its gap is 1.
            game.CaptureSpin(36);
            table.CaptureSpin(36);
            Assert.Same(table.Boards[0], agent.TopBoardMatchingGapSize);
            Assert.Equal(1, agent.GapSizeHitCount);

            // Spin 2 is column 2 and 7 is in column 2: board 1 wins, and the count restarts.
            game.CaptureSpin(7);
            table.CaptureSpin(7);
            Assert.Equal(1, agent.Wins);
            Assert.Equal(1, agent.GapSizeHitCount);
            BoardLayout top = agent.TopBoardMatchingGapSize;
            Assert.Equal(table.Boards.Where(b => b.Agent.GapSize == 1).Min(b => b.LayoutCode), top.LayoutCode);

            game.CaptureSpin(0);
            table.CaptureSpin(0);
            Assert.Equal(1, agent.Wins);
            Assert.Equal(2, agent.MaxGapSizeHitCount);
        }

        [Fact]
        public void RowMonitors_StartAtZero_GrowEachSpin_AndResetWhenTheHeldBoardWins()
        {
            RouletteGame game = RouletteGame.CreateGame(3, 1);
            game.CaptureSpin(9);
            Assert.All(game.GameStatsCollection, g => Assert.Equal(0, g.RM));
            int known = game.GameStatsCollection.Count;

            // No board wins on 0: known rows grow by one, new rows start at 0.
            game.CaptureSpin(0);
            List<GameStatistics> held = game.GameStatsCollection;
            Assert.True(held.Count > known);
            for (int r = 0; r < held.Count; r++)
                Assert.Equal(r < known ? 1 : 0, held[r].RM);

            // Spin 3 is matrix column 3, so a number from the first row's column 3 makes it win.
            game.CaptureSpin(held[0].CachedBoardLayout.LayoutNumbers[12]);
            Assert.True(held[0].CachedBoardLayout.Agent.BoardWon);
            List<GameStatistics> rows = game.GameStatsCollection;
            for (int r = 0; r < rows.Count; r++)
                Assert.Equal(r >= held.Count ? 0 : held[r].CachedBoardLayout.Agent.BoardWon ? 0 : held[r].RM + 1, rows[r].RM);
            Assert.Equal(rows.Concat(held).Max(g => g.RM), game.MaxRM);
        }
    }
}
