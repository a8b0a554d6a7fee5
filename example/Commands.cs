// The host's commands: press a button, trace a swipe over the game grid, the Android back key, wait,
// and show the screen. Each returns what it prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs one text command against the running game and returns the text to print. The counters
    /// below carry over between calls, so each call reports only what is new since the last one.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// soundsShown and reportsShown mark how many played clips and platform reports were
        /// already printed: Show prints only the entries past them and then moves them up. If 3
        /// clips were printed and 5 have now played, the next Show lists clips 4 and 5. logLines
        /// holds the log size taken at the start of each command.
        /// </summary>
        static int soundsShown, reportsShown, logLines;

        /// <summary>
        /// Words are split on spaces, and runs of spaces count as one, so "press  Menu  OnPlay"
        /// gives three words. A blank line, or one whose first word starts with "#", returns "" and
        /// runs nothing.
        /// </summary>
        public static string Run(string line)
        {
            string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#")) return "";
            // The log size is taken before the command so that the loop at the end adds only the
            // entries written while it ran. Only the first line of each entry is kept.
            logLines = Engine.Log.Count;
            string output;
            // A FormatException comes from Press when the argument text cannot be converted to the
            // method's parameter type. Its message becomes the output, and the new log lines are
            // still appended.
            try
            {
                // Each case checks its word count. For press, words past the fourth are ignored.
                // For key, only exactly "key back" is accepted. For wait, a wrong count passes "",
                // which fails parsing and prints the usage.
                switch (word[0])
                {
                    case "press": output = word.Length < 3 ? "usage: press OBJECT METHOD [ARG]" : Press(word[1], word[2], word.Length > 3 ? word[3] : null); break;
                    case "trace": output = Trace(word.Skip(1).ToArray()); break;
                    case "key": output = word.Length == 2 && word[1] == "back" ? Key() : "unknown key: only 'key back'"; break;
                    case "wait": output = Wait(word.Length == 2 ? word[1] : ""); break;
                    case "show": output = Show(); break;
                    default: output = "unknown command: " + word[0]; break;
                }
            }
            catch (FormatException e) { output = e.Message; }
            foreach (string entry in Engine.Log.Skip(logLines))
                output += "\nlog: " + entry.Split('\n')[0];
            return output;
        }

        /// <summary>
        /// Picks the first active object with that exact name, in Engine.Objects order. It then
        /// looks at that object's components in order and calls the first public instance method
        /// that has the right name and the right number of parameters.
        /// </summary>
        static string Press(string objectName, string methodName, string arg)
        {
            GameObject target = Engine.Objects.FirstOrDefault(go => go.name == objectName && go.activeInHierarchy);
            if (target == null) return "no active object named " + objectName;
            Button button = target.GetComponent<Button>();
            // Only a Button component's enabled flag can block a press; objects without a Button
            // skip this check.
            if (button != null && !button.enabled) return objectName + " is disabled";
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
            {
                // Methods are matched by name and parameter count only, not by type. The arity is
                // 0 when no argument is given and 1 when one is, so the first overload in
                // reflection order wins.
                MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
                if (method == null) continue;
                // The argument is converted with the invariant culture, so "0.5" parses for a
                // float parameter. For an int parameter, "2" becomes 2.
                object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                // An exception thrown inside the called method is unwrapped and logged as its type
                // name and message. The command still reports the press as done.
                try { method.Invoke(behaviour, args); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
                // One frame runs after the call, whether or not it threw, so the handler's
                // immediate effects show before the next command.
                Engine.Frame();
                return "pressed " + objectName + " " + methodName + (arg == null ? "" : " " + arg);
            }
            return objectName + " has no method " + methodName + (arg == null ? "" : " taking an argument");
        }

        /// <summary>
        /// Each argument is a zero-based "row,column" pair checked against place.grid. In a 4x4
        /// grid "3,0" is accepted, while "4,0" returns "no cell 4,0 in a 4x4 grid". Every cell is
        /// checked before any input is sent, so one bad cell sends nothing.
        /// </summary>
        static string Trace(string[] cells)
        {
            PlaceAnswer place = Find<PlaceAnswer>();
            if (place == null || place.Full_Matrix_Grid == null) return "no game grid";
            List<Vector3> points = new List<Vector3>();
            foreach (string cell in cells)
            {
                string[] rc = cell.Split(',');
                int r, c;
                if (rc.Length != 2 || !int.TryParse(rc[0], out r) || !int.TryParse(rc[1], out c) || r < 0 || c < 0 || r >= place.grid || c >= place.grid)
                    return "no cell " + cell + " in a " + place.grid + "x" + place.grid + " grid";
                points.Add(place.Full_Matrix_Grid[r, c].transform.position);
            }
            // This check comes after parsing, so it fires only when no cells were given at all.
            if (points.Count == 0) return "usage: trace R,C R,C ...";
            // The mouse is held down over each cell's world position for one frame, then released
            // over the last cell for one more frame. So "0,0 0,1 0,2" takes four frames.
            foreach (Vector3 point in points)
            {
                Input.SetMouse(true, point);
                Engine.Frame();
            }
            Input.SetMouse(false, points[points.Count - 1]);
            Engine.Frame();
            return "traced " + string.Join(" ", cells);
        }

        static string Key()
        {
            // Unity reports the Android back key as KeyCode.Escape. Only a key-up is sent,
            // followed by one frame.
            Input.SetKeyUp(KeyCode.Escape);
            Engine.Frame();
            return "back key";
        }

        /// <summary>
        /// The seconds value is parsed with the invariant culture: "0.5" works, "0,5" and negative
        /// values print the usage. The reply echoes the text as typed.
        /// </summary>
        static string Wait(string seconds)
        {
            float s;
            if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0) return "usage: wait SECONDS";
            Engine.Run(s);
            return "waited " + seconds + " s";
        }

        /// <summary>
        /// Builds a text snapshot in this order: scene name, visible items grouped by parent, the
        /// letter grid and tutorial hand, open popups, new sounds, the log viewer, new platform
        /// reports, ad state, and the saved counters.
        /// </summary>
        public static string Show()
        {
            StringBuilder o = new StringBuilder();
            o.AppendLine("scene: " + Application.loadedLevelName);
            // What can be seen, one line per parent object: its texts, images and mini grids.
            Dictionary<string, List<string>> seen = new Dictionary<string, List<string>>();
            // Grid cells and their direct children are left out here because the grid is printed
            // on its own below.
            foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy && !InCell(g)))
            {
                Text text = go.GetComponent<Text>();
                Image image = go.GetComponent<Image>();
                PutWordsIntoGrid mini = go.GetComponent<PutWordsIntoGrid>();
                string item = null;
                // Only one item is taken per object, in priority order: text, then image, then
                // mini grid. Fully transparent texts, such as the masked header clues, are
                // skipped, and so are images on objects tagged "Box".
                if (text != null && text.enabled && text.color.a > 0 && text.text.Trim() != "") item = text.text;
                else if (image != null && image.enabled && image.sprite != null && go.tag != "Box") item = go.name + "=" + image.sprite.name;
                else if (mini != null && mini.wholeAnswer != null && mini.wholeAnswer.Count > 0) item = "grid " + Letters(mini.wholeAnswer, mini.size);
                if (item == null) continue;
                // Items are grouped under their parent's full path. A root object is grouped under
                // its own name, so sibling texts share one line.
                string key = go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject);
                if (!seen.ContainsKey(key)) seen[key] = new List<string>();
                seen[key].Add(item);
            }
            foreach (KeyValuePair<string, List<string>> entry in seen)
                o.AppendLine("  " + entry.Key + ": " + string.Join(" | ", entry.Value));
            PlaceAnswer place = Find<PlaceAnswer>();
            if (place != null && place.Full_Matrix_Grid != null)
            {
                // The rows are printed only while boxSet is active; otherwise the grid prints as
                // "hidden".
                o.AppendLine(place.boxSet.activeInHierarchy ? "grid (* found, + selected, ! wrong, # hinted, ^ flown to the header):" : "grid: hidden");
                for (int r = 0; r < place.grid && place.boxSet.activeInHierarchy; r++)
                {
                    o.Append("  ");
                    for (int c = 0; c < place.grid; c++) o.Append(Cell(place.Full_Matrix_Grid[r, c]) + " ");
                    o.AppendLine();
                }
                // The hand's position is shown as the "row,column" of the nearest grid cell.
                if (place.hand.activeInHierarchy) o.AppendLine("tutorial hand over cell " + Nearest(place, place.hand.transform.position));
            }
            // Any active object whose name ends in "Popup" counts as an open popup.
            List<string> popups = Engine.Objects.Where(g => g.activeInHierarchy && g.name.EndsWith("Popup")).Select(g => g.name).ToList();
            o.AppendLine("popups: " + (popups.Count == 0 ? "none" : string.Join(", ", popups)));
            if (SoundController.Instance)
            {
                List<AudioClip> played = SoundController.Instance.GetComponent<AudioSource>().played;
                if (played.Count > soundsShown) o.AppendLine("sounds: " + string.Join(", ", played.Skip(soundsShown).Select(c => c.name)));
                soundsShown = played.Count;
            }
            Reporter reporter = Find<Reporter>();
            if (reporter != null) o.AppendLine("log viewer: " + reporter.shown.Count + " lines" + (reporter.shown.Count > 0 ? ", last: " + reporter.shown[reporter.shown.Count - 1] : ""));
            if (Social.reports.Count > reportsShown) o.AppendLine("game platform: " + string.Join(", ", Social.reports.Skip(reportsShown)));
            reportsShown = Social.reports.Count;
            o.AppendLine("banner: " + (GoogleMobileAds.Api.BannerView.AnyShowing ? "shown" : "hidden") + ", interstitials shown: " + GoogleMobileAds.Api.InterstitialAd.ShownCount);
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a fresh run shows
            // zeros here.
            o.Append("hints: " + PlayerPrefs.GetInt("Hint") + ", unlocked level: " + PlayerPrefs.GetInt("Level") + ", level: " + GameStatic.levelNumber + ", score: " + PlayerPrefs.GetInt("Score"));
            return o.ToString();
        }

        /// <summary>
        /// True for a cell itself or its direct child, such as the cell's letter text. Deeper
        /// descendants are not matched.
        /// </summary>
        static bool InCell(GameObject go)
        {
            return go.GetComponent<BoxMatrix>() != null || go.transform.parent != null && go.transform.parent.GetComponent<BoxMatrix>() != null;
        }

        /// <summary>
        /// Joins each cell's letter, read from the Text on its child 0, and puts "/" between rows
        /// of size cells. With size 3 and letters C A T D O G, the result is "CAT/DOG".
        /// </summary>
        static string Letters(List<GameObject> cells, int size)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < cells.Count; i++)
                s.Append((i > 0 && i % size == 0 ? "/" : "") + cells[i].transform.GetChild(0).GetComponent<Text>().text);
            return s.ToString();
        }

        /// <summary>
        /// Marks are tested in a fixed precedence order, so only one applies. A cell whose image is
        /// hidden always shows "^", even if it is also found. A blank letter prints as "_", so a
        /// selected but incorrect "A" prints "A!".
        /// </summary>
        static string Cell(GameObject cell)
        {
            BoxAnimation box = cell.GetComponent<BoxAnimation>();
            string letter = cell.transform.GetChild(0).GetComponent<Text>().text;
            if (letter.Trim() == "") letter = "_";
            if (!cell.GetComponent<Image>().enabled) return letter + "^";
            if (box.isColliderDisable) return letter + "*";
            if (box.isPressingHint) return letter + "#";
            if (box.isSelected && !box.isCorrect) return letter + "!";
            if (box.isAnswered || box.isSelected) return letter + "+";
            return letter + " ";
        }

        /// <summary>
        /// Scans every cell in row-major order and keeps only a strictly closer one, so ties go to
        /// the earlier cell. With grid 0 it returns "".
        /// </summary>
        static string Nearest(PlaceAnswer place, Vector3 point)
        {
            string best = "";
            float distance = float.MaxValue;
            for (int r = 0; r < place.grid; r++)
                for (int c = 0; c < place.grid; c++)
                {
                    float d = Vector3.Distance(place.Full_Matrix_Grid[r, c].transform.position, point);
                    if (d < distance) { distance = d; best = r + "," + c; }
                }
            return best;
        }

        /// <summary>
        /// Builds a slash-joined path from the root, for example "UIPanel/QuestionHeader".
        /// </summary>
        static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        /// <summary>
        /// Returns the component from the first active object in Engine.Objects order that has one,
        /// or null if none does.
        /// </summary>
        public static T Find<T>() where T : Component
        {
            return Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }
}
