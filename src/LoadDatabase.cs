using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The question rows, read once from Resources/questions before first use. One line a clue:
/// stage|level|qtype|grid|pattern|question|answers, the answers separated by commas.
/// </summary>
public static class LoadDatabase
{
    public class Question
    {
        public string stage, level, qtype, grid, pattern, question;
        public List<string> answer;
    }

    public static List<Question> allQuestionsList = new List<Question>();
    /// <summary>
    /// The index of the first row of each section of 20 levels, then the row count, so a section's
    /// rows run from stageIdArray[s] to stageIdArray[s + 1].
    /// </summary>
    public static List<int> stageIdArray = new List<int>();

    static LoadDatabase()
    {
        foreach (string line in Resources.Load<TextAsset>("questions").text.Split('\n'))
        {
            string[] field = line.Trim().Split('|');
            if (field.Length < 7) continue;
            Question q = new Question { stage = field[0], level = field[1], qtype = field[2], grid = field[3], pattern = field[4], question = field[5], answer = new List<string>(field[6].Split(',')) };
            int section = (int.Parse(q.level) - 1) / 20;
            while (stageIdArray.Count <= section)
                stageIdArray.Add(allQuestionsList.Count);
            allQuestionsList.Add(q);
        }
        stageIdArray.Add(allQuestionsList.Count);
    }
}
