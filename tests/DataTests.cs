/*
 * Checks the static question table: stage start indices cut the rows into blocks of twenty levels,
 * and each level's shared pattern gives one in-grid cell per answer letter, every letter's cell
 * touching the one before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The question data that every level is built from.</summary>
public class DataTests
{
    [Fact]
    public void EveryLevelsPatternFitsItsGridKeepsEachWordOnNeighboursAndStagesHoldTwentyLevels()
    {
        List<LoadDatabase.Question> rows = LoadDatabase.allQuestionsList;
        Assert.Equal(7, LoadDatabase.stageIdArray.Count);
        for (int s = 0; s < 5; s++)
        {
            // Stage s spans levels 20s+1 to 20s+20; for s = 1 its first row is level 21, and the
            // row just before stage 2 starts is level 40.
            Assert.Equal((20 * s + 1).ToString(), rows[LoadDatabase.stageIdArray[s]].level);
            Assert.Equal((20 * s + 20).ToString(), rows[LoadDatabase.stageIdArray[s + 1] - 1].level);
        }
        // One row of the next stage follows level 100: the row that its last clue looks ahead to.
        Assert.Equal(rows.Count - 1, LoadDatabase.stageIdArray[5]);
        Assert.Equal("101", rows[rows.Count - 1].level);
        Assert.Equal(rows.Count, LoadDatabase.stageIdArray[6]);
        Assert.StartsWith("00,", rows[0].pattern);
        foreach (IGrouping<string, LoadDatabase.Question> level in rows.GroupBy(q => q.level))
        {
            int grid = int.Parse(level.First().grid);
            string[] cells = level.First().pattern.Split(',');
            List<string> words = level.SelectMany(q => q.answer).ToList();
            Assert.All(level, q => Assert.Equal(cells, q.pattern.Split(',')));
            // Cells are two digits, row then column; the count of distinct in-grid cells must
            // match the letter total, so no cell repeats or lies outside the grid.
            Assert.Equal(words.Sum(w => w.Length), cells.Distinct().Count(c => c[0] - '0' < grid && c[1] - '0' < grid));
            Assert.Equal(cells.Length, words.Sum(w => w.Length));
            int k = 0;
            foreach (string word in words)
            {
                // Row and column each differ by at most one and not both by zero, so each letter
                // sits on a horizontal, vertical or diagonal neighbour of the previous one.
                for (int i = k + 1; i < k + word.Length; i++)
                    Assert.True(Math.Max(Math.Abs(cells[i][0] - cells[i - 1][0]), Math.Abs(cells[i][1] - cells[i - 1][1])) == 1, "level " + level.Key + " " + word);
                k += word.Length;
            }
        }
    }
}
