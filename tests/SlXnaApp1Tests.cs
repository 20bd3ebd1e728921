/*
 * Drives the SlXnaApp1 sliding-tile game through Phone by sending taps as screen coordinates and
 * reading tiles, tap count and seconds back out of the printed draw lines. Board turns draw
 * positions into cells on 160-pixel squares, Tap turns cells back into coordinates, and Distance
 * is the Manhattan distance between two cells on a three-wide grid. Solve packs a board into a
 * long and searches for a tap sequence, which SolveLevel replays to clear a level. Each test
 * builds its own Phone, so every screen it reads depends only on the taps sent in that test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    public class SlXnaApp1Tests
    {
        const string NewGame = "tap 240 720";
        /// <summary>
        /// A y of 720 is below the rows Board keeps (y under 640), so this tap hits no cell.
        /// </summary>
        const string OffBoard = "tap 400 720";

        /// <summary>The tiles drawn on the board, by cell: 1 to 9 in rows of three, then 10 to 12 below.</summary>
        static Dictionary<int, string> Board(string screen)
        {
            // Draws at y 640 or lower on screen, such as the new game button, are dropped; a
            // texture at 320,160 lands in cell 1*3 + 2 + 1 = 6.
            return Regex.Matches(screen, @"texture (\w+) at (\d+),(\d+)")
                .Where(m => int.Parse(m.Groups[3].Value) < 640)
                .ToDictionary(m => int.Parse(m.Groups[3].Value) / 160 * 3 + int.Parse(m.Groups[2].Value) / 160 + 1, m => m.Groups[1].Value);
        }

        static string Count(string screen)
        {
            // Gives an empty string when no number is printed at 100,650.
            return Regex.Match(screen, "text \"(\\d+)\" at 100,650").Groups[1].Value;
        }

        static int Seconds(string screen)
        {
            // int.Parse throws when no seconds text is drawn at 30,740.
            return int.Parse(Regex.Match(screen, "text \"(\\d+)S\" at 30,740").Groups[1].Value);
        }

        static int Distance(int a, int b)
        {
            // Cells 1 and 9 give |0-2| + |0-2| = 4; a distance of 1 means the cells share a side.
            return Math.Abs((a - 1) % 3 - (b - 1) % 3) + Math.Abs((a - 1) / 3 - (b - 1) / 3);
        }

        static string Tap(int cell)
        {
            return Tap(cell, cell, 0);
        }

        /// <summary>A tap in the cell, that many pixels from its centre towards the cell beside it.</summary>
        static string Tap(int cell, int beside, int pixels)
        {
            // Tap(4, 1, 70) gives x 80 and y 160 + 80 - 70 = 170, ten pixels below the border with
            // cell 1; with 80 pixels y is exactly 160, which integer division puts in cell 4.
            return "tap " + ((cell - 1) % 3 * 160 + 80 + ((beside - 1) % 3 - (cell - 1) % 3) * pixels) + " " + ((cell - 1) / 3 * 160 + 80 + ((beside - 1) / 3 - (cell - 1) / 3) * pixels);
        }

        /// <summary>
        /// The cells to tap to solve the board: each tile's home is the cell of its number, the
        /// blank (baby10) goes to the last cell. Null when the shuffle can't be solved (parity).
        /// </summary>
        static List<int> Solve(Dictionary<int, string> board)
        {
            // The highest cell is the blank's home, and home reads the last two digits, so
            // baby1207 belongs in cell 7.
            int last = board.Keys.Max();
            Func<string, int> home = name => name == "baby10" ? last : int.Parse(name.Substring(name.Length - 2));
            // Each cell owns four bits holding the home number of its tile; twelve cells use
            // shifts up to 48, which fits in a long.
            Func<long, int, int> at = (state, cell) => (int)(state >> (4 * cell) & 15);
            // Sums how far each non-blank tile sits from its home.
            Func<long, int> estimate = state => board.Keys.Where(c => at(state, c) != last).Sum(c => Distance(c, at(state, c)));
            long start = board.Sum(p => (long)home(p.Value) << (4 * p.Key));
            long goal = board.Keys.Sum(c => (long)c << (4 * c));

            int blankCell = board.First(p => p.Value == "baby10").Key;
            var seen = new HashSet<int>();
            int cycles = 0;
            // Counts the cycles of the mapping from cell to home: each cell not yet seen opens a
            // cycle, and the inner loop follows it until it comes back.
            foreach (int cell in board.Keys.Where(seen.Add))
            {
                cycles++;
                for (int next = at(start, cell); seen.Add(next); next = at(start, next)) { }
            }
            // Each tap swaps the blank with one tile and moves it one step, so permutation parity
            // (cells minus cycles) must match the parity of the blank's distance home; two swapped
            // tiles with the blank home give 10 - 9 = 1 against 0, so null.
            if ((board.Count - cycles) % 2 != Distance(blankCell, last) % 2)
                return null;

            // Maps each reached state to the state it came from, the cell tapped to reach it, and
            // the steps taken so far.
            var from = new Dictionary<long, Tuple<long, int, int>> { { start, Tuple.Create(0L, 0, 0) } };
            var queue = new PriorityQueue<long, int>();
            queue.Enqueue(start, 0);
            long current;
            // The estimate is weighted by 3, and the first route found to a state is kept and
            // never improved, so the taps are not always the fewest.
            while ((current = queue.Dequeue()) != goal)
            {
                int blank = board.Keys.First(c => at(current, c) == last);
                foreach (int cell in board.Keys.Where(c => Distance(c, blank) == 1))
                {
                    long tile = at(current, cell);
                    // Swaps the nibbles of the tile and the blank by removing both old values and
                    // adding them back at each other's cells.
                    long moved = current - (tile << (4 * cell)) - ((long)last << (4 * blank)) + (tile << (4 * blank)) + ((long)last << (4 * cell));
                    int steps = from[current].Item3 + 1;
                    if (from.TryAdd(moved, Tuple.Create(current, cell, steps)))
                        queue.Enqueue(moved, steps + 3 * estimate(moved));
                }
            }
            var taps = new List<int>();
            // Walks back to the start, inserting at the front so the taps come out in play order.
            for (; current != start; current = from[current].Item1)
                taps.Insert(0, from[current].Item2);
            return taps;
        }

        /// <summary>Plays the current level to its end, asking for a new game while it can't be solved.</summary>
        static string SolveLevel(Phone phone)
        {
            List<int> taps;
            // Shuffles again until the parity check allows a solution.
            while ((taps = Solve(Board(phone.Screen))) == null)
                phone.Send(NewGame);
            foreach (int cell in taps)
                phone.Send(Tap(cell));
            return phone.Screen;
        }

        [Fact]
        public void LaunchDrawsLevelOneWithItsLabelsAndCounters()
        {
            string screen = new Phone(typeof(SlXnaApp1.App)).Screen;

            // The screen starts with the page marker before any draw line.
            Assert.StartsWith("[GamePage]\n", screen);
            var board = Board(screen);
            Assert.Equal(Enumerable.Range(1, 10), board.Keys.OrderBy(c => c));
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "baby" + i.ToString("00")), board.Values.OrderBy(n => n));
            foreach (string draw in new[] { "texture baby00 at 320,640", "texture newgame at 160,640", "texture gametext at 0,640", "text \"1\" at 0,0", "text \"9\" at 320,320" })
                Assert.Contains(draw + "\n", screen);
            Assert.DoesNotContain("text \"10\"", screen);
            Assert.Equal("0", Count(screen));
            Assert.Equal(0, Seconds(screen));
        }

        [Fact]
        public void TapsMoveOnlyATileBesideTheBlankAndCountOnTheBoard()
        {
            var phone = new Phone(typeof(SlXnaApp1.App));
            var board = Board(phone.Screen);
            int blank = board.First(p => p.Value == "baby10").Key;
            int beside = board.Keys.First(c => Distance(c, blank) == 1);

            var moved = Board(phone.Send(Tap(beside)));
            Assert.Equal("baby10", moved[beside]);
            Assert.Equal(board[beside], moved[blank]);
            Assert.Equal("1", Count(phone.Screen));

            // The blank now sits in beside, so a cell two or more away from it cannot move; the
            // tap still counts.
            Assert.Equal(moved, Board(phone.Send(Tap(moved.Keys.First(c => Distance(c, beside) > 1)))));
            Assert.Equal("2", Count(phone.Screen));

            Assert.Equal(moved, Board(phone.Send(OffBoard)));
            Assert.Equal("2", Count(phone.Screen));

            // A tap 10 pixels from the border of the blank's cell, or on that border, is one tap on one
            // cell: the blank ends in the cell tapped, beside the blank or its own.
            int next = moved.Keys.First(c => Distance(c, beside) == 1);
            // A border coordinate is a multiple of 160, which integer division puts in the higher
            // cell, so both taps land in high.
            int high = Math.Max(next, beside), low = Math.Min(next, beside);
            Assert.Equal("baby10", Board(phone.Send(Tap(high, low, 70)))[high]);
            Assert.Equal("3", Count(phone.Screen));
            phone.Send(Tap(high, low, 80));
            Assert.Equal("4", Count(phone.Screen));
        }

        [Fact]
        public void NewGameShufflesTheCurrentLevelAgain()
        {
            var phone = new Phone(typeof(SlXnaApp1.App));
            var board = Board(phone.Screen);

            // Assert.Contains stops at the first board that differs, so at most 20 NewGame taps
            // are sent; SequenceEqual compares the pairs in enumeration order.
            Assert.Contains(Enumerable.Range(0, 20), i => !Board(phone.Send(NewGame)).SequenceEqual(board));
            Assert.Equal(board.Values.OrderBy(n => n), Board(phone.Screen).Values.OrderBy(n => n));
            Assert.Equal("0", Count(phone.Screen));
        }

        [Fact]
        public void SolvingLevelOneShowsLevelTwo()
        {
            var phone = new Phone(typeof(SlXnaApp1.App));

            string screen = SolveLevel(phone);

            Assert.StartsWith("MessageBox: 恭喜你过关\n", screen);
            Assert.Contains("texture baby1200 at 320,640\n", screen);
            foreach (string label in new[] { "10\" at 0,480", "11\" at 160,480", "12\" at 320,480" })
                Assert.Contains("text \"" + label, screen);
            var board = Board(screen);
            Assert.Equal(Enumerable.Range(1, 12), board.Keys.OrderBy(c => c));
            // The blank keeps the name baby10 on level two.
            Assert.Equal(Enumerable.Range(1, 11).Select(i => "baby12" + i.ToString("00")).Concat(new[] { "baby10" }).OrderBy(n => n), board.Values.OrderBy(n => n));

            Assert.Contains(Enumerable.Range(0, 20), i => !Board(phone.Send(NewGame)).SequenceEqual(board));
            Assert.Equal(12, Board(phone.Screen).Count);
        }

        [Fact]
        public void SolvingLevelTwoStartsLevelOneAgainWithCountersAtZero()
        {
            var phone = new Phone(typeof(SlXnaApp1.App));
            SolveLevel(phone);

            // A second solve clears level two from the screen the first solve left.
            string screen = SolveLevel(phone);

            Assert.StartsWith("MessageBox: 恭喜你过关\n", screen);
            Assert.Contains("texture baby00 at 320,640\n", screen);
            Assert.Equal(10, Board(screen).Count);
            Assert.Equal("0", Count(screen));
            Assert.Equal(0, Seconds(screen));
        }

        [Fact]
        public void SecondsRiseWhileThePageRuns()
        {
            var phone = new Phone(typeof(SlXnaApp1.App));

            // The OffBoard tap only makes the phone print a fresh screen, leaving the board as it
            // was.
            Thread.Sleep(1100);

            Assert.True(Seconds(phone.Send(OffBoard)) >= 1);
        }

        [Fact]
        public void BackStopsTheXnaFrameAndClosesTheApp()
        {
            var phone = new Phone(typeof(SlXnaApp1.App));

            // The first screen was already taken by the constructor, so this is what the back line
            // alone prints.
            Assert.Equal("[GamePage]\n\n(app closed)\n", phone.Send("back"));
            Assert.True(phone.Closed);
        }
    }
}
