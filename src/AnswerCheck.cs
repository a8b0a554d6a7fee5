using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects a PlaceAnswer on the same GameObject. Each tile tagged Box is read through its
/// BoxAnimation, BoxMatrix, BoxCollider and Image, and through the Text on child 0, which supplies
/// the letter used in every word comparison.
/// </summary>
public class AnswerCheck : MonoBehaviour
{
    /// <summary>
    /// Letters of the current selection in order, concatenated. It is compared against each entry
    /// of GameStatic.answersPerQuestions and, in Update, against GameStatic.AnswerForLevel.
    /// </summary>
    public string answer = "";
    public Text given_text;
    public Text level_num_text;
    public GameObject instructionPopup;
    public GameObject HintPopup;
    /// <summary>
    /// Tiles of the current drag or tap selection in the order they were accepted. A tile gets in
    /// when it continues some answer's path, or when it is adjacent and no taps are pending.
    /// </summary>
    public List<GameObject> selectedAnswerList;
    /// <summary>
    /// Letters appended as each tile is first entered during a drag, whether or not the tile joins
    /// the selection. It is cleared by LateCall and by the reset pass.
    /// </summary>
    public string printedText = "";
    public bool isDrag;
    int firstTouchCount = 0;
    public bool isSwipe;
    public Text question;
    /// <summary>
    /// Tile under the pointer when the button went down. At release it is compared with lastObject
    /// to tell a tap (same tile, no swipe) from a swipe.
    /// </summary>
    public GameObject prevObject;
    /// <summary>
    /// Latest tile under the pointer, updated during the hold and again at release.
    /// </summary>
    public GameObject lastObject;
    /// <summary>
    /// Tiles picked by separate taps. They are kept across presses, so a word can be spelled one
    /// tap at a time, and AnswerIngFallsAndSelectionFalls rebuilds them from selectedAnswerList.
    /// </summary>
    public List<GameObject> tapObjects;
    public GameObject header;
    public GameObject questionBlock;
    /// <summary>
    /// Index of the header child showing the current clue. Scroll_Header scrolls from child n to
    /// child n + 1 and then increments it.
    /// </summary>
    int quesion_Count;
    /// <summary>
    /// Every tile touched during the current gesture, in touch order. These are the tiles whose
    /// highlight flags are reset when a selection fails.
    /// </summary>
    public List<GameObject> isToBeReset;
    /// <summary>
    /// Set when a drag reaches a tile not yet in isToBeReset. At release, with no swipe and
    /// different press and release tiles, it triggers a reset.
    /// </summary>
    public bool isTapThenSwipe;
    public AudioSource wordCompletionSound;
    /// <summary>
    /// Set true when ScaleDown finishes shrinking its target.
    /// </summary>
    bool isCoroutineFinished;
    /// <summary>
    /// blockAns holds the revealed answer text and blockForText the full text with the same layout.
    /// Found words are copied from the second into the first character by character.
    /// </summary>
    public Text blockAns;
    public Text blockForText;
    GameObject buttonDownObject;

    /// <summary>
    /// Background colours for locked tiles; the one used is picked by clrIndex.
    /// </summary>
    public List<Color> answeredColors;
    public ParticleSystem starParticles;
    int clrIndex;
    /// <summary>
    /// Resets the shared GameStatic state for a fresh level. isQuestionset true and isAnsIsGiven
    /// false let Update start polling input, answer_compare starts empty and perQuestionAnsDone
    /// starts at zero.
    /// </summary>
    private void Start()
    {
        isToBeReset = new List<GameObject>();
        GameStatic.isQuestionset = true;
        GameStatic.answer_compare = "";
        GameStatic.isAnsIsGiven = false;
        selectedAnswerList = new List<GameObject>();
        tapObjects = new List<GameObject>();
        GameStatic.perQuestionAnsDone = 0;
    }

    /// <summary>
    /// Invoked 0.1 seconds after a failed selection. It walks isToBeReset from the newest entry,
    /// clearing tile flags until it meets a tile with isPressingHint; that tile and every older one
    /// are then forced back to the hinted, answered, correct and selected state. Next, every
    /// enabled grid tile outside the current selection loses its flags. Finally tapObjects and
    /// answer are rebuilt from what remains in selectedAnswerList.
    /// </summary>
    public void AnswerIngFallsAndSelectionFalls()
    {
        int isHintIndex = -1;
        for(int i=isToBeReset.Count-1;i>=0;i--)
        {
            
            if (isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isPressingHint)
            {
                isHintIndex = i;
                break;
            }
            // Clearing needs both the newest entry's collider and this entry's collider to be
            // enabled. If the newest touched tile is locked, nothing in this loop is cleared.
            if (isToBeReset[isToBeReset.Count - 1].gameObject.GetComponent<BoxCollider>().enabled && isToBeReset[i].gameObject.GetComponent<BoxCollider>().enabled)
            {
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isSelected = false;
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                printedText = "";
                GameStatic.wrongAnswerSound = 0;
            }
        }
        if (isHintIndex != -1)
        {
            // Example: with five touched tiles and a hint tile at index 2, indices 2, 1 and 0 are
            // restored as hinted and correct, while indices 3 and 4 were cleared above.
            for (int i = isHintIndex; i >= 0; i--)
            {
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isPressingHint = true;
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isCorrect = true;
                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isSelected = true;
            }
        }
        
        int grid = gameObject.GetComponent<PlaceAnswer>().grid;

        // Full_Matrix_Grid is indexed [row, column] over a grid × grid square. Locked tiles
        // (disabled collider) and tiles still in the selection keep their state.
        for (int a = 0; a < grid; a++)
        {
            for (int b = 0; b < grid; b++)
            {
                // Reads the selection through GetComponent<AnswerCheck>(), which returns the first
                // AnswerCheck on this GameObject.
                if (!ExistsInList(gameObject.GetComponent<AnswerCheck>().selectedAnswerList, gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject) && gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxCollider>().enabled)
                {
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxAnimation>().isPressingHint = false;
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxAnimation>().isSelected = false;
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                    GameStatic.wrongAnswerSound = 0;
                }
            }
        }
        // The lists are replaced with fresh ones. tapObjects then becomes a copy of the surviving
        // selection, so the next tap continues from the tiles still selected, and answer holds
        // their letters.
        isToBeReset = new List<GameObject>();
        tapObjects = new List<GameObject>();
        answer = "";
        for (int i = 0; i < selectedAnswerList.Count; i++)
        {
            tapObjects.Add(selectedAnswerList[i].gameObject);
            answer = answer + tapObjects[i].gameObject.transform.GetChild(0).GetComponent<Text>().text;
        }

    }

    /// <summary>
    /// Input is polled only while no answer is pending, neither popup is open and a clue is set.
    /// isQuestionset is false during the header scroll, which freezes the grid until Scroll_Header
    /// finishes.
    /// </summary>
    private void Update()
    {
        if (!GameStatic.isAnsIsGiven && !instructionPopup.activeInHierarchy && !HintPopup.activeInHierarchy && GameStatic.isQuestionset)
        {
            TouchOnTiles();
        }

        // A selection that spells the whole level answer sets isAnsIsGiven, which the first check
        // in Update reads next frame to stop input.
        if (GameStatic.AnswerForLevel == answer && !GameStatic.isAnsIsGiven)
        {
            GameStatic.isAnsIsGiven = true;
        }

        // The level number shows only while given_text is empty. SetActive is called only when the
        // visible state has to change.
        if (given_text.text == "" && !level_num_text.gameObject.activeInHierarchy)
        {
            level_num_text.gameObject.SetActive(true);
        }else if(given_text.text != "" && level_num_text.gameObject.activeInHierarchy)
        {
            level_num_text.gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Concatenates the child Text letters of touchedGo in order, for the given_text preview.
    /// </summary>
    string returnSelectedAns()
    {
        string ans = "";
        for (int i = 0; i < touchedGo.Count; i++)
        {
            ans = ans + touchedGo[i].transform.GetChild(0).GetComponent<Text>().text;
        }
        return ans;
    }
    /// <summary>
    /// Linear check whether (row, col) appears in a list of neighbour coordinates. Entries outside
    /// the grid never match a tile whose i and j lie inside it, so no bounds check is needed here.
    /// Example: (2,3) against the neighbours of (1,2) returns true through (r+1, c+1).
    /// </summary>
    bool IsAdjacent(int row, int col, Vector2[] arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            if ((int)arr[i].x == row && (int)arr[i].y == col)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Tiles entered during the current press. It is seeded from selectedAnswerList on press and
    /// reset to the surviving selection on release, and returnSelectedAns reads its letters for
    /// given_text.
    /// </summary>
    public List<GameObject> touchedGo;
    /// <summary>
    /// Handles three mouse phases in order within one frame: press seeds the gesture, hold extends
    /// the selection and checks it after each raycast, and release checks a tap-built word or rolls
    /// back a failed one. Afterwards it tests whether every answer of the clue has been found and
    /// starts the scroll to the next clue. Unity reports GetMouseButton as true in the same frame
    /// as GetMouseButtonDown, so a press runs the hold logic on the same tile at once.
    /// </summary>
    void TouchOnTiles()
    {
        /* When touch starts -- catch the touch object */
        if (Input.GetMouseButtonDown(0))
        {
            // touchedGo starts from the current selection, so the given_text preview keeps
            // tap-built letters during a new drag.
            touchedGo = new List<GameObject>();

            for (int i = 0; i < selectedAnswerList.Count; i++)
            {
                touchedGo.Add(selectedAnswerList[i]);
            }
            // Rebuilt on every press from every database entry whose question matches the shown
            // clue ignoring case and whose level equals the current level. Answers are upper-cased
            // and duplicates dropped. Example: matching entries listing "CAT" and "cat" yield one
            // entry, "CAT".
            GameStatic.answersPerQuestions = new List<string>();

            for (int i = 0; i < LoadDatabase.allQuestionsList.Count; i++)
            {
                // A null question is skipped before ToUpper is called on it.
                if (LoadDatabase.allQuestionsList[i].question != null && LoadDatabase.allQuestionsList[i].question.ToUpper() == question.text.ToUpper() && LoadDatabase.allQuestionsList[i].level.ToUpper() == GameStatic.levelNumber.ToString().ToUpper())
                {
                    for (int j = 0; j < LoadDatabase.allQuestionsList[i].answer.Count; j++)
                    {
                        if (!ExistsInStringList(GameStatic.answersPerQuestions, LoadDatabase.allQuestionsList[i].answer[j].ToUpper()))
                        {
                            GameStatic.answersPerQuestions.Add(LoadDatabase.allQuestionsList[i].answer[j].ToUpper());
                        }
                    }

                }

            }

            RaycastHit Hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Only flags are set on the press tile here. Joining the selection is left to the hold
            // branch, which runs in this same frame.
            if (Physics.Raycast(ray, out Hit) && Hit.collider.gameObject.tag == "Box")
            {
                buttonDownObject = Hit.collider.gameObject;
                prevObject = Hit.collider.gameObject;
                Hit.collider.gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                Hit.collider.gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                Hit.collider.gameObject.GetComponent<BoxAnimation>().isHinted = true;
                if (ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                {
                    // Pressing a tile that is already selected sets PlaceAnswer.ansCount to the
                    // full length of answer3X3.
                    gameObject.GetComponent<PlaceAnswer>().ansCount = gameObject.GetComponent<PlaceAnswer>().answer3X3.Length;
                }
                if (selectedAnswerList.Count < 1)
                {
                    if (!ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                    {

                    }
                    else {
                        if (ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                        {
                            answer = "";
                        }
                    }
                }
                else
                {
                    Vector2[] adjacentChar = GetAdjacentNodeIndexes(selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxMatrix>().i,
                               selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxMatrix>().j);
                    for (int j = 0; j < adjacentChar.Length; j++)
                    {
                        int rowCount = (int)adjacentChar[j].x;
                        int colCount = (int)adjacentChar[j].y;

                        if (rowCount >= 0 && colCount >= 0 && rowCount < gameObject.GetComponent<PlaceAnswer>().grid && colCount < gameObject.GetComponent<PlaceAnswer>().grid)
                        {

                            if (!ExistsInList(selectedAnswerList, Hit.collider.gameObject) && rowCount == Hit.collider.GetComponent<BoxMatrix>().i && colCount == Hit.collider.GetComponent<BoxMatrix>().j)
                            {
                                if ((tapObjects.Count == 0 || selectedAnswerList.Count >= tapObjects.Count) &&
                                    ((tapObjects.Count > 0 && selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetInstanceID() == tapObjects[tapObjects.Count - 1].gameObject.GetInstanceID())
                                    || Hit.collider.gameObject == gameObject.GetComponent<PlaceAnswer>().onlyAnswer[selectedAnswerList.Count + GameStatic.answer_compare.Length].gameObject))
                                {
                                }
                            }

                        }
                    }
                }



            }
        }


        /* When mouse button is clicked (Checking condition) */
        if (Input.GetMouseButton(0))
        {
            isDrag = true;
            RaycastHit Hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out Hit) && Hit.collider.gameObject.tag == "Box")
            {
                // While holding, a tile counts only if it is the first tile of the gesture or one
                // of the eight neighbours of the last tile entered. A pointer that jumps across
                // the grid is ignored until it comes back next to that tile.
                bool checkAdjacentNode = false;
                Vector2[] adjacentChar = null;
                if (isToBeReset.Count == 0)
                {
                    checkAdjacentNode = true;
                }
                else if (isToBeReset.Count > 0)
                {
                    adjacentChar = GetAdjacentNodeIndexes(isToBeReset[isToBeReset.Count - 1].GetComponent<BoxMatrix>().i,
                                 isToBeReset[isToBeReset.Count - 1].GetComponent<BoxMatrix>().j);
                    if (IsAdjacent(Hit.collider.gameObject.GetComponent<BoxMatrix>().i, Hit.collider.gameObject.GetComponent<BoxMatrix>().j, adjacentChar))
                    {
                        checkAdjacentNode = true;
                    }
                }
                if (checkAdjacentNode)
                {
                    if (Hit.collider.gameObject.tag == "Box")
                    {
                        if (!ExistsInList(touchedGo, Hit.collider.gameObject))
                        {
                            touchedGo.Add(Hit.collider.gameObject);
                        }
                        // tapObjects.Count is at least zero, so this branch runs for every
                        // accepted tile. First contact adds the tile to isToBeReset, lights it and
                        // appends its letter to printedText.
                        if (tapObjects.Count >= 0)
                        {
                            if (!ExistsInList(isToBeReset, Hit.collider.gameObject))
                            {
                                isTapThenSwipe = true;
                                isToBeReset.Add(Hit.collider.gameObject);
                                Hit.collider.gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                                Hit.collider.gameObject.GetComponent<BoxAnimation>().isHinted = true;
                                printedText = printedText + Hit.collider.gameObject.transform.GetChild(0).GetComponent<Text>().text;
                            }
                            // A drag can start a selection only on the tile where some answer
                            // begins. answer3X3.IndexOf gives the answer's offset, and onlyAnswer
                            // at that offset must be the hit tile. Example: with answer3X3
                            // "CATDOG", starting on the tile at onlyAnswer[3] begins DOG.
                            if (selectedAnswerList.Count == 0 && !ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                            {
                                for (int i = 0; i < GameStatic.answersPerQuestions.Count; i++)
                                {
                                    if (Hit.collider.gameObject == gameObject.GetComponent<PlaceAnswer>().onlyAnswer[gameObject.GetComponent<PlaceAnswer>().answer3X3.IndexOf(GameStatic.answersPerQuestions[i])].gameObject)
                                    {
                                        selectedAnswerList.Add(Hit.collider.gameObject);
                                        answer = answer + Hit.collider.gameObject.transform.GetChild(0).GetComponent<Text>().text;
                                    }
                                }
                            }
                        }
                    }
                    if (Hit.collider.gameObject.tag == "Box")
                    {
                        // Runs when the selection has one tile or the pointer has moved onto a
                        // tile other than the last selected one. Staying on the last tile does
                        // nothing more.
                        if (selectedAnswerList.Count == 1 ||
                            (selectedAnswerList.Count > 0 && Hit.collider.gameObject.GetInstanceID() != selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetInstanceID())
                            )
                        {
                            lastObject = Hit.collider.gameObject;
                            // Moving onto a tile that differs from both the last selected tile and
                            // the press tile marks the gesture as a swipe, which the release code
                            // treats as a drag rather than a tap.
                            if (Hit.collider.gameObject.GetInstanceID() != selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetInstanceID() && prevObject != lastObject)
                            {
                                isSwipe = true;
                            }
                            // Backtracking: entering a tile already in the selection pops tiles
                            // from the end until Count equals that tile's index, so the entered
                            // tile is removed too. The adjacency step below re-adds it when it
                            // continues an answer or no taps are pending. Example: with selection
                            // C,A,T,S, re-entering A (index 1) leaves only C.
                            if (ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                            {
                                int itemIndex = selectedAnswerList.IndexOf(Hit.collider.gameObject);
                                if (Hit.collider.gameObject.GetInstanceID() != selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetInstanceID())
                                {
                                    while (selectedAnswerList.Count > itemIndex)
                                    {
                                        {
                                            selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                                            selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                                            selectedAnswerList.Remove(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                                        }
                                    }

                                }
                                // ansCount becomes the length of the current question's first
                                // answer.
                                gameObject.GetComponent<PlaceAnswer>().ansCount = LoadDatabase.allQuestionsList[GameStatic.question_id].answer[0].Length;
                                // answer is rebuilt from the shortened selection.
                                answer = "";
                                for (int i = 0; i < selectedAnswerList.Count; i++)
                                {
                                    answer = answer + selectedAnswerList[i].transform.GetChild(0).GetComponent<Text>().text;
                                }
                            }

                            // Reached when backtracking emptied the selection. The tile becomes a
                            // fresh first tile only when no taps are pending, but its letter is
                            // appended to answer and it joins isToBeReset either way.
                            if (selectedAnswerList.Count < 1)//Tap
                            {
                                
                                if (!ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                                {
                                    if (tapObjects.Count == 0 || selectedAnswerList.Count >= tapObjects.Count)
                                    {
                                        selectedAnswerList.Add(Hit.collider.gameObject);
                                    }

                                    isToBeReset.Add(lastObject);
                                    answer = answer + Hit.collider.gameObject.transform.GetChild(0).GetComponent<Text>().text;

                                }
                            }
                            else
                            {
                                // Extends the selection from its last tile by trying each
                                // in-bounds neighbour position. The hit tile is lit and recorded
                                // in isToBeReset on every in-bounds pass, but it joins the
                                // selection only when it is that neighbour.
                                adjacentChar = GetAdjacentNodeIndexes(selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxMatrix>().i,
                                           selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxMatrix>().j);
                                for (int j = 0; j < adjacentChar.Length; j++)
                                {
                                    int rowCount = (int)adjacentChar[j].x;
                                    int colCount = (int)adjacentChar[j].y;

                                    if (rowCount >= 0 && colCount >= 0 && rowCount < gameObject.GetComponent<PlaceAnswer>().grid && colCount < gameObject.GetComponent<PlaceAnswer>().grid)
                                    {
                                        Hit.collider.gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                                        Hit.collider.gameObject.GetComponent<BoxAnimation>().isHinted = true;
                                        if (!ExistsInList(isToBeReset, Hit.collider.gameObject))
                                        {
                                            isToBeReset.Add(Hit.collider.gameObject);
                                        }
                                        if (!ExistsInList(selectedAnswerList, Hit.collider.gameObject) && rowCount == Hit.collider.GetComponent<BoxMatrix>().i && colCount == Hit.collider.GetComponent<BoxMatrix>().j)
                                        {
                                            // The tile is accepted when it is the next tile of
                                            // some answer's path, at onlyAnswer[selection count +
                                            // the answer's offset in answer3X3], or as any
                                            // adjacent tile while no taps are pending. Example:
                                            // with answer3X3 "CATDOG" and DOG's D selected (count
                                            // 1, offset 3), only onlyAnswer[4] is accepted by the
                                            // first test.
                                            for (int i = 0; i < GameStatic.answersPerQuestions.Count; i++)
                                            {
                                                if (selectedAnswerList.Count + gameObject.GetComponent<PlaceAnswer>().answer3X3.IndexOf(GameStatic.answersPerQuestions[i]) < gameObject.GetComponent<PlaceAnswer>().onlyAnswer.Count
                                                    && Hit.collider.gameObject == gameObject.GetComponent<PlaceAnswer>().onlyAnswer[selectedAnswerList.Count + gameObject.GetComponent<PlaceAnswer>().answer3X3.IndexOf(GameStatic.answersPerQuestions[i])].gameObject)
                                                {
                                                    selectedAnswerList.Add(Hit.collider.gameObject);
                                                    answer = answer + Hit.collider.gameObject.transform.GetChild(0).GetComponent<Text>().text;
                                                }
                                                else if (tapObjects.Count == 0 && !ExistsInList(selectedAnswerList, Hit.collider.gameObject))
                                                {
                                                    selectedAnswerList.Add(Hit.collider.gameObject);
                                                    answer = answer + Hit.collider.gameObject.transform.GetChild(0).GetComponent<Text>().text;
                                                }
                                                
                                            }
                                        }
                                    }

                                }
                            }
                        }

                    }

                }

            }
            // totalAns joins every answer of the clue, so a selection spelling all of them in
            // order also counts as a match. Example: answers CAT and DOG give CATDOG.
            string totalAns = "";
            for (int i = 0; i < GameStatic.answersPerQuestions.Count; i++)
            {
                totalAns = totalAns + GameStatic.answersPerQuestions[i];
            }
            int alreadyCompare = 0;
            for (int i = 0; i < GameStatic.answersPerQuestions.Count; i++)
            {
                if (answer == GameStatic.answersPerQuestions[i] || totalAns == answer)
                {
                    /******Checking Start*****/

                    int index = 0;
                    // index is the answer's offset in answer3X3, or 0 when answer3X3 does not
                    // contain it. The loop repeats the same lookup once per dashCompare character.
                    for (int a = 0; a < GameStatic.dashCompare.Length; a++)
                    {
                        if (gameObject.GetComponent<PlaceAnswer>().answer3X3.Contains(answer))
                        {
                            index = gameObject.GetComponent<PlaceAnswer>().answer3X3.IndexOf(answer);
                        }
                    }
                    // dashCompare gets underscores over the found answer's span. Example:
                    // dashCompare "CATDOG", answer "DOG" and index 3 give "CAT___".
                    if (alreadyCompare == 0)
                    {
                        string temp = "";
                        for (int j = 0; j < GameStatic.dashCompare.Length; j++)
                        {
                            if (j >= index && j < (index + answer.Length))
                            {
                                temp = temp + "_";
                            }
                            else
                            {
                                temp = temp + GameStatic.dashCompare[j].ToString();
                            }
                        }
                        GameStatic.dashCompare = temp;
                        alreadyCompare++;
                    }


                    /***Checking End*****/
                    for (int z = 0; z < selectedAnswerList.Count; z++)
                    {
                        selectedAnswerList[z].GetComponent<BoxAnimation>().isCorrectFromMultiple = true;
                    }

                    // perQuestionAnsDone counts the answers found for this clue; when it reaches
                    // the number of answers, the check at the end of TouchOnTiles moves to the
                    // next clue. LateCall runs 0.3 seconds later to drop the gesture lists.
                    isSwipe = false;
                    GameStatic.perQuestionAnsDone++;
                    GameStatic.ansLength = GameStatic.ansLength + answer.Length;
                    GameStatic.isOneAnsDone = true;
                    Invoke("LateCall", 0.3f);

                    string answerText = "";
                    for (int x = 0; x < selectedAnswerList.Count; x++)
                    {
                        
                        answerText = answerText + selectedAnswerList[x].transform.GetChild(0).GetComponent<Text>().text;
                    }
                    // Reveals the found word in blockAns. Characters inside the word's span in
                    // blockForText are copied over, spaces in blockForText stay spaces, and other
                    // spaces in blockAns become dots. The loop stops one short of the last
                    // character, which keeps its blockAns value. Example: blockForText "AB CD"
                    // with answerText "AB" gives indx 0 and copies positions 0 and 1.
                    string[] printedAnswer = new string[blockAns.text.Length];
                    int indx;
                    indx = blockForText.text.IndexOf(answerText);
                    for (int z = 0; z < blockAns.text.Length; z++)
                    {
                        printedAnswer[z] = blockAns.text[z].ToString();
                    }

                    for (int x = 0; x < blockAns.text.Length - 1; x++)
                    {

                        if (x >= indx && x < indx + answerText.Length)
                        {
                            printedAnswer[x] = blockForText.text[x].ToString();
                        }
                        else if (blockForText.text[x].ToString() == " ")
                        {
                            printedAnswer[x] = " ";
                        }
                        else if (printedAnswer[x] == " ")
                        {
                            printedAnswer[x] = ".";
                            Debug.Log("kfjhglkdfhglkdfjhglkdjghkdfsjhg");
                        }
                    }



                    string finalString = "";
                    for (int x = 0; x < printedAnswer.Length; x++)
                    {
                        finalString = finalString + printedAnswer[x];
                    }
                    blockAns.text = finalString;
                    // hintedBox is emptied once a word is found, so later taps are not checked
                    // against a hinted tile.
                    GameStatic.hintedBox.Clear();
                    // Question type B flies each found tile to its header tile, found by the
                    // tile's position in serialList (position 0 when the tile is not in the list),
                    // hides the tile's Image and plays the star effect. Other types keep the tiles
                    // in place, recolour them and append their letters to
                    // GameStatic.answer_compare.
                    if (gameObject.GetComponent<PlaceAnswer>().questionType == "B")
                    {
                        for (int x = 0; x < selectedAnswerList.Count; x++)
                        {
                            int indexpos = IndexInList(gameObject.GetComponent<PlaceAnswer>().serialList, selectedAnswerList[x]);
                            RectTransform startpos = selectedAnswerList[x].transform as RectTransform;
                            RectTransform endpos = gameObject.GetComponent<PlaceAnswer>().headTiles[indexpos].transform as RectTransform;
                            selectedAnswerList[x].transform.GetComponent<Image>().enabled = false;
                            gameObject.GetComponent<PlaceAnswer>().TransitionAnimateOver(startpos, endpos, null);
                            selectedAnswerList[x].gameObject.GetComponent<BoxCollider>().enabled = false;
                            selectedAnswerList[x].gameObject.GetComponent<Image>().color = answeredColors[clrIndex];
                        }
                        // StartCoroutine runs PlayStarAnimation up to its first yield at once, so
                        // it picks the middle selected tile before the lists are cleared below.
                        StartCoroutine("PlayStarAnimation");
                    }
                    else
                    {
                        
                        for (int x = 0; x < selectedAnswerList.Count; x++)
                        {

                            selectedAnswerList[x].gameObject.GetComponent<BoxCollider>().enabled = false;
                            selectedAnswerList[x].gameObject.transform.GetChild(0).GetComponent<Text>().color = selectedAnswerList[x].gameObject.GetComponent<BoxAnimation>().SelectedFontColor;
                            selectedAnswerList[x].gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                            selectedAnswerList[x].gameObject.GetComponent<BoxAnimation>().isCorrect = true;
                            selectedAnswerList[x].gameObject.GetComponent<Image>().color = answeredColors[clrIndex];
                            selectedAnswerList[x].gameObject.GetComponent<BoxAnimation>().isColliderDisable = true;
                            selectedAnswerList[x].gameObject.GetComponent<BoxAnimation>().Call_Anim_Font();
                            GameStatic.answer_compare = GameStatic.answer_compare + selectedAnswerList[x].gameObject.transform.GetChild(0).GetComponent<Text>().text;
                        }
                    }
                    
                    // Clearing here, plus break, limits the hold branch to one match per frame.
                    // Locked tiles have their colliders disabled, so raycasts no longer hit them.
                    answer = "";
                    tapObjects.Clear();
                    selectedAnswerList.Clear();
                    break;
                }
            }

            // The level also ends when the letters of all locked tiles equal the level answer.
            if (GameStatic.AnswerForLevel == GameStatic.answer_compare && !GameStatic.isAnsIsGiven)
            {
                GameStatic.isAnsIsGiven = true;
            }

            // remainingAns counts tiles whose collider is disabled, meaning locked tiles. The
            // level ends when that count equals onlyAnswer.Count.
            int remainingAns = 0;
            
            for (int j = gameObject.GetComponent<PlaceAnswer>().grid, a = 0; a < j; a++)
            {
                for (int b = 0; b < j; b++)
                {
                    if (!gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxCollider>().enabled)
                    {
                        remainingAns = remainingAns + 1;
                    }
                }
            }
            if (remainingAns == gameObject.GetComponent<PlaceAnswer>().onlyAnswer.Count  && !GameStatic.isAnsIsGiven)
            {
                GameStatic.isAnsIsGiven = true;
            }
            // given_text previews the letters of every tile entered in this gesture, plus the
            // earlier selection.
            given_text.text = returnSelectedAns();
        }


        /* when mouse button is released */
        if (Input.GetMouseButtonUp(0))
        {
            // At release the tile under the pointer becomes lastObject. A release off the grid
            // leaves lastObject as it was during the hold.
            RaycastHit Hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out Hit) && Hit.collider.gameObject.tag == "Box")
            {
                lastObject = Hit.collider.gameObject;
            }
            // Release handling runs for any selection, a tap on one tile included. A release with
            // nothing selected goes to the reset branch below.
            if (selectedAnswerList.Count > 0)
            {
                // RaycastHit is a struct, so after a missed raycast Hit2.collider is null. The
                // later Hit2.collider checks rely on this to detect an off-grid release.
                RaycastHit Hit2;
                Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray2, out Hit2) && Hit2.collider.gameObject.tag == "Box")
                {
                    lastObject = Hit2.collider.gameObject;

                    if (ExistsInList(selectedAnswerList, Hit2.collider.gameObject))
                    {
                        int itemIndex = selectedAnswerList.IndexOf(Hit2.collider.gameObject);
                        // firstTouchCount is never raised in this file, so this does not run.
                        if (itemIndex == 0 && selectedAnswerList.Count == 1 && firstTouchCount >= 1)
                        {
                            firstTouchCount = 0;
                            selectedAnswerList.Remove(selectedAnswerList[0].gameObject);
                            answer = "";
                        }
                    }

                }

                string totalAns = "";
                for (int i = 0; i < GameStatic.answersPerQuestions.Count; i++)
                {
                    totalAns = totalAns + GameStatic.answersPerQuestions[i];
                }
                
                for (int i = 0; i < GameStatic.answersPerQuestions.Count; i++)
                {
                    answer = "";
                    for (int j = 0; j < selectedAnswerList.Count; j++)
                    {
                        answer = answer + selectedAnswerList[j].gameObject.transform.GetChild(0).GetComponent<Text>().text;
                    }

                    // The candidate word at release is the tapped tiles' letters in upper case,
                    // plus the released tile's letter when it is not already tapped; the
                    // selection's letters are not part of it. Example: taps on C and A, then a
                    // release on T, give "CAT".
                    answer = "";
                    for (int j = 0; j < tapObjects.Count; j++)
                    {
                        answer = answer + tapObjects[j].gameObject.transform.GetChild(0).GetComponent<Text>().text.ToUpper();
                    }

                    if (Hit2.collider != null && Hit2.collider.gameObject.tag == "Box" && !ExistsInList(tapObjects, Hit2.collider.gameObject))
                    {
                        answer = answer + Hit2.collider.gameObject.transform.GetChild(0).GetComponent<Text>().text.ToUpper();
                    }
                    
                    if (answer == GameStatic.answersPerQuestions[i] || totalAns == answer)
                    {
                        // Marks dashCompare with underscores the same way as in the hold branch.
                        int index = 0;
                        for (int a = 0; a < GameStatic.dashCompare.Length; a++)
                        {
                            if (gameObject.GetComponent<PlaceAnswer>().answer3X3.Contains(answer))
                            {
                                index = gameObject.GetComponent<PlaceAnswer>().answer3X3.IndexOf(answer);
                            }
                        }
                        string temp = "";
                        for (int j = 0; j < GameStatic.dashCompare.Length; j++)
                        {
                            if (j >= index && j < (index + answer.Length))
                            {
                                temp = temp + "_";
                            }
                            else
                            {
                                temp = temp + GameStatic.dashCompare[j].ToString();
                            }
                        }
                        GameStatic.dashCompare = temp;
                        isSwipe = false;
                        GameStatic.perQuestionAnsDone++;
                        GameStatic.ansLength = GameStatic.ansLength + answer.Length;
                        GameStatic.isOneAnsDone = true;
                        Invoke("LateCall", 0.3f);
                        GameStatic.hintedBox.Clear();
                        
                        // The locked set is the tapped tiles plus the released tile, and their
                        // letters go to answer_compare in that order.
                        selectedAnswerList.Clear();
                        for (int j = 0; j < tapObjects.Count; j++)
                        {
                            selectedAnswerList.Add(tapObjects[j].gameObject);
                        }
                        if (Hit2.collider != null && Hit2.collider.gameObject.tag == "Box")
                        {
                            selectedAnswerList.Add(Hit2.collider.gameObject);
                        }
                        for (int z = 0; z < selectedAnswerList.Count; z++)
                        {
                            selectedAnswerList[z].gameObject.GetComponent<BoxCollider>().enabled = false;
                            selectedAnswerList[z].gameObject.transform.GetChild(0).GetComponent<Text>().color = selectedAnswerList[z].gameObject.GetComponent<BoxAnimation>().SelectedFontColor;
                            selectedAnswerList[z].gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                            selectedAnswerList[z].gameObject.GetComponent<BoxAnimation>().isCorrect = true;
                            selectedAnswerList[z].gameObject.GetComponent<BoxAnimation>().isColliderDisable = true;
                            selectedAnswerList[z].gameObject.GetComponent<BoxAnimation>().Call_Anim_Font();
                            GameStatic.answer_compare = GameStatic.answer_compare + selectedAnswerList[z].gameObject.transform.GetChild(0).GetComponent<Text>().text;
                        }
                        for (int z = 0; z < tapObjects.Count; z++)
                        {
                            tapObjects[z].GetComponent<BoxAnimation>().isCorrectFromMultiple = true;
                        }
                        answer = "";
                        tapObjects.Clear();
                        selectedAnswerList.Clear();

                        break;
                    }
                    else
                    {
                        // A miss still checks whether the locked tiles now number
                        // onlyAnswer.Count.
                        int remainingAns = 0;

                        for (int j = gameObject.GetComponent<PlaceAnswer>().grid, a = 0; a < j; a++)
                        {
                            for (int b = 0; b < j; b++)
                            {
                                if (!gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[a, b].gameObject.GetComponent<BoxCollider>().enabled)
                                {
                                    remainingAns = remainingAns + 1;
                                }
                            }
                        }
                        if (remainingAns == gameObject.GetComponent<PlaceAnswer>().onlyAnswer.Count && !GameStatic.isAnsIsGiven)
                        {
                            GameStatic.isAnsIsGiven = true;
                        }

                        // An off-grid release pops the selection from its end back to the last
                        // hint tile and marks every touched tile unanswered but selected. It then
                        // schedules the full reset 0.1 seconds later. This repeats for each answer
                        // in the loop, and after the first pass the selection is already trimmed.
                        if (Hit2.collider == null)
                        {
                            while (selectedAnswerList.Count > 0)
                            {
                                if (selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isPressingHint)
                                {
                                    break;
                                }

                                if (selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxCollider>().enabled)
                                {
                                    selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                                    selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                                    selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isCorrect = false;

                                }
                                isToBeReset.Add(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                                selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                                selectedAnswerList.Remove(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                            }
                            for (int j = 0; j < isToBeReset.Count; j++)
                            {
                                isToBeReset[j].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                                isToBeReset[j].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                                isToBeReset[j].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                            }

                            Invoke("AnswerIngFallsAndSelectionFalls", 0.1f);
                        }
                    }
                }

                if (GameStatic.AnswerForLevel == GameStatic.answer_compare && !GameStatic.isAnsIsGiven)
                {
                    GameStatic.isAnsIsGiven = true;
                }

                // A swipe that does not spell the level answer is rolled back the same way: tiles
                // are popped until one with isPressingHint, and answer keeps only the letters that
                // remain.
                if (isSwipe && answer != GameStatic.AnswerForLevel)
                {
                    isSwipe = false;
                    while (selectedAnswerList.Count > 0)
                    {
                        if (selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isPressingHint)
                        {
                            break;
                        }

                        if (selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxCollider>().enabled)
                        {
                            selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                            selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                            selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isCorrect = false;

                        }
                        isToBeReset.Add(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                        selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                        selectedAnswerList.Remove(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                    }
                    for (int i = 0; i < isToBeReset.Count; i++)
                    {
                        isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                        isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                        isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                    }

                    Invoke("AnswerIngFallsAndSelectionFalls", 0.1f);
                    answer = "";
                    for (int j = 0; j < selectedAnswerList.Count; j++)
                    {
                        answer = answer + selectedAnswerList[j].gameObject.transform.GetChild(0).GetComponent<Text>().text;
                    }
                }
                // totalCount counts selected tiles that are not where onlyAnswer expects them,
                // offset by the letters already locked into answer_compare. Example: with
                // answer_compare "CAT", selection index 0 is compared with onlyAnswer[3]. Any
                // mismatch resets ansCount to the full answer3X3 length.
                int totalCount = 0;

                for (int i = 0; i < selectedAnswerList.Count; i++)
                {
                    if (i + GameStatic.answer_compare.Length < gameObject.GetComponent<PlaceAnswer>().onlyAnswer.Count && selectedAnswerList[i].gameObject.GetInstanceID() != gameObject.GetComponent<PlaceAnswer>().onlyAnswer[i + GameStatic.answer_compare.Length].gameObject.GetInstanceID())
                    {
                        totalCount = totalCount + 1;
                    }
                }
                if (totalCount > 0)
                {
                    gameObject.GetComponent<PlaceAnswer>().ansCount = gameObject.GetComponent<PlaceAnswer>().answer3X3.Length;
                }

                // A tap is a release on the press tile with no swipe. isMiddleElementPassed
                // records whether the tap lies next to the previous tap; with no earlier tap it
                // stays false.
                if (!isSwipe && prevObject != null && lastObject != null && prevObject.GetInstanceID() == lastObject.GetInstanceID())
                {
                    bool isMiddleElementPassed = false;
                    if (tapObjects.Count >= 1)
                    {
                        {
                            Vector2[] adjacentChar = GetAdjacentNodeIndexes(lastObject.GetComponent<BoxMatrix>().i,
                                 lastObject.gameObject.GetComponent<BoxMatrix>().j);
                            for (int j = 0; j < adjacentChar.Length; j++)
                            {
                                int rowCount = (int)adjacentChar[j].x;
                                int colCount = (int)adjacentChar[j].y;

                                if (rowCount >= 0 && colCount >= 0 && rowCount < gameObject.GetComponent<PlaceAnswer>().grid && colCount < gameObject.GetComponent<PlaceAnswer>().grid)
                                {
                                    if (rowCount == tapObjects[tapObjects.Count - 1].gameObject.GetComponent<BoxMatrix>().i && colCount == tapObjects[tapObjects.Count - 1].gameObject.GetComponent<BoxMatrix>().j)
                                    {
                                        isMiddleElementPassed = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (Hit2.collider != null && Hit2.collider.gameObject != null && Hit2.collider.gameObject.tag == "Box")
                    {
                        // With no earlier taps but hinted tiles present, the tap must neighbour
                        // the newest hinted tile. Otherwise the tapped tile is reset and a full
                        // reset is scheduled.
                        if (tapObjects.Count == 0 && GameStatic.hintedBox.Count > 0)
                        {
                            isMiddleElementPassed = false;
                            Vector2[] adjacentChar = GetAdjacentNodeIndexes(GameStatic.hintedBox[GameStatic.hintedBox.Count - 1].GetComponent<BoxMatrix>().i,
                                                                            GameStatic.hintedBox[GameStatic.hintedBox.Count - 1].gameObject.GetComponent<BoxMatrix>().j);
                            for (int j = 0; j < adjacentChar.Length; j++)
                            {
                                int rowCount = (int)adjacentChar[j].x;
                                int colCount = (int)adjacentChar[j].y;

                                if (rowCount >= 0 && colCount >= 0 && rowCount < gameObject.GetComponent<PlaceAnswer>().grid && colCount < gameObject.GetComponent<PlaceAnswer>().grid)
                                {
                                    if (rowCount == Hit2.collider.gameObject.GetComponent<BoxMatrix>().i && colCount == Hit2.collider.gameObject.GetComponent<BoxMatrix>().j)
                                    {
                                        isMiddleElementPassed = true;
                                        break;
                                    }
                                }
                            }
                            if (!isMiddleElementPassed)
                            {
                                Hit2.collider.gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                                Hit2.collider.gameObject.GetComponent<BoxAnimation>().isSelected = true;
                                Hit2.collider.gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                                Invoke("AnswerIngFallsAndSelectionFalls", 0.1f);
                            }
                        }

                        // The tapped tile joins tapObjects only once, but isToBeReset gets it on
                        // every tap.
                        if (!ExistsInList(tapObjects, lastObject))
                        {
                            tapObjects.Add(lastObject);
                        }
                        isToBeReset.Add(lastObject);
                    }
                    // The tap sequence is abandoned when a second or later tap is not next to the
                    // previous one, or when taps plus locked letters reach GameStatic.grid_size.
                    // Touched tiles with enabled colliders are reset, and the selection is trimmed
                    // back to the last hint tile.
                    if ((!isMiddleElementPassed && tapObjects.Count > 1)
                        || (tapObjects.Count + GameStatic.answer_compare.Length) == GameStatic.grid_size)
                    {
                        for (int i = 0; i < isToBeReset.Count; i++)
                        {
                            if (isToBeReset[i].gameObject.GetComponent<BoxCollider>().enabled)
                            {
                                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                                isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                            }
                        }
                        for(int i=selectedAnswerList.Count-1;i>=0;i--)
                        {
                            if(selectedAnswerList[i].gameObject.GetComponent<BoxAnimation>().isPressingHint)
                            {
                                break;
                            }
                            selectedAnswerList.Remove(selectedAnswerList[i].gameObject);
                        }
                        
                        Invoke("AnswerIngFallsAndSelectionFalls", 0.1f);
                        
                    }
                }
                // A gesture that entered a new tile, ended on a tile other than the press tile and
                // is not flagged as a swipe has its touched tiles reset.
                if (isTapThenSwipe && !isSwipe && prevObject != lastObject)
                {
                    for (int i = 0; i < isToBeReset.Count; i++)
                    {
                        if (isToBeReset[i].gameObject.GetComponent<BoxCollider>().enabled)
                        {
                            isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                            isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                            isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                        }
                    }
                    Invoke("AnswerIngFallsAndSelectionFalls", 0.1f);
                }

                if (prevObject == lastObject)
                {
                    Debug.Log("gfkdflkhgflkhg;dflkhgbv");
                }
                
                // Both flags are cleared so the next press starts a new gesture.
                isSwipe = false;
                isTapThenSwipe = false;
            }
            else
            {
                // A release with nothing selected marks the touched tiles for reset and schedules
                // the full reset. With an empty selection the popping loop has nothing to remove.
                isSwipe = false;
                while (selectedAnswerList.Count > 0)
                {
                    if (selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isPressingHint)
                    {
                        break;
                    }

                    if (selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxCollider>().enabled)
                    {
                        selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                        selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                        selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                    }
                    isToBeReset.Add(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                    selectedAnswerList[selectedAnswerList.Count - 1].gameObject.GetComponent<BoxAnimation>().hintAnimCount = 0;
                    selectedAnswerList.Remove(selectedAnswerList[selectedAnswerList.Count - 1].gameObject);
                }
                for (int i = 0; i < isToBeReset.Count; i++)
                {
                    isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isAnswered = false;
                    isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isSelected = true;
                    isToBeReset[i].gameObject.GetComponent<BoxAnimation>().isCorrect = false;
                }

                Invoke("AnswerIngFallsAndSelectionFalls", 0.1f);
                answer = "";
                for (int j = 0; j < selectedAnswerList.Count; j++)
                {
                    answer = answer + selectedAnswerList[j].gameObject.transform.GetChild(0).GetComponent<Text>().text;
                }
            }
            // touchedGo drops the tiles of the finished gesture and keeps only the selection that
            // survived.
            touchedGo = new List<GameObject>();

            for (int i = 0; i < selectedAnswerList.Count; i++)
            {
                touchedGo.Add(selectedAnswerList[i]);
            }
            given_text.text = returnSelectedAns();

        }

        // All answers of the clue are found once perQuestionAnsDone reaches the count of
        // answersPerQuestions. The counter restarts at zero even when no next clue follows.
        if (GameStatic.answersPerQuestions != null && GameStatic.answersPerQuestions.Count == GameStatic.perQuestionAnsDone)
        {
            GameStatic.perQuestionAnsDone = 0;
            // The clue advances only while a next entry exists and belongs to the same level; it
            // must have a numeric level.
            if (GameStatic.question_id + 1 < LoadDatabase.allQuestionsList.Count && int.Parse(LoadDatabase.allQuestionsList[GameStatic.question_id + 1].level) == GameStatic.levelNumber)
            {
                // Input stops while the header scrolls. question_id is incremented after
                // Scroll_Header has received the old id, so its entry l + 1 is the new clue.
                GameStatic.isQuestionset = false;
                
                isToBeReset = new List<GameObject>();
                tapObjects = new List<GameObject>();
                GameStatic.hintedBox.Clear();
                StartCoroutine(Scroll_Header(quesion_Count, GameStatic.question_id));
                answer = "";
                GameStatic.question_id++;
            }
        }

    }


    /// <summary>
    /// Coroutine that moves to the next clue. It first marks locked tiles as answered and
    /// hint-pressed with the selected font colour, which makes the rollback loops in TouchOnTiles
    /// stop at them. It then slides the header, shows question l + 1, advances quesion_Count and
    /// re-enables input with empty gesture lists.
    /// </summary>
    IEnumerator Scroll_Header(int n, int l)
    {
        int size = gameObject.GetComponent<PlaceAnswer>().grid;
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                // A disabled collider marks a locked tile.
                if (!gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[i, j].gameObject.GetComponent<BoxCollider>().enabled)
                {
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[i, j].gameObject.GetComponent<BoxAnimation>().isAnswered = true;
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[i, j].gameObject.GetComponent<BoxAnimation>().isPressingHint = true;
                    gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[i, j].gameObject.transform.GetChild(0).GetComponent<Text>().color = gameObject.GetComponent<PlaceAnswer>().Full_Matrix_Grid[i, j].gameObject.GetComponent<BoxAnimation>().SelectedFontColor;
                }
            }
        }
        // PrevPos is taken before the move, while child n + 1's world position is read on every
        // step, so the header needs a child after the current one. At a 0.02-second frame, each
        // step moves the header about 0.01 units.
        Vector3 PrevPos = header.transform.GetChild(n).transform.position;
        // The header moves up in steps of 0.5 × deltaTime until the next clue stands where this
        // one stood.
        while (header.transform.GetChild(n + 1).gameObject.transform.position.y < PrevPos.y)
        {
            yield return new WaitForSeconds(0.02f);
            header.transform.position = header.transform.position + new Vector3(0, 0.5f * Time.deltaTime, 0);
        }
        // The clue text comes from entry l + 1 in upper case, matching the case-insensitive lookup
        // on press.
        question.text = LoadDatabase.allQuestionsList[l + 1].question.ToUpper();
        quesion_Count++;
        GameStatic.isQuestionset = true;
        tapObjects.Clear();
        isToBeReset.Clear();
        selectedAnswerList.Clear();
        GameStatic.isOneAnsDone = false;
    }


    /// <summary>
    /// Shrinks g in x and y by 2 × deltaTime per step until either axis is no longer positive, then
    /// sets isCoroutineFinished. A WaitForSeconds shorter than a frame resumes on the next frame,
    /// so this makes about one step per frame, and the last step can take the scale below zero.
    /// </summary>
    IEnumerator ScaleDown(GameObject g)
    {

        while (g.transform.localScale.x > 0f && g.transform.localScale.y > 0f)
        {
            yield return new WaitForSeconds(0.0002f);
            g.transform.localScale = g.transform.localScale - new Vector3(2f * Time.deltaTime, 2f * Time.deltaTime, 0f);

        }
        isCoroutineFinished = true;
    }

    /// <summary>
    /// Grows g by 2 × deltaTime per step until either axis reaches 1. The last step can go past 1.
    /// </summary>
    IEnumerator ScaleUp(GameObject g)
    {
        Debug.Log("------gfhdfffffffffffffffg--------------");
        while (g.transform.localScale.x < 1f && g.transform.localScale.y < 1f)
        {
            yield return new WaitForSeconds(0.0002f);
            g.transform.localScale = g.transform.localScale + new Vector3(2f * Time.deltaTime, 2f * Time.deltaTime, 0f);
        }
    }
    /// <summary>
    /// Returns the string unchanged.
    /// </summary>
    string LineBreak(string str)
    {
        return str;
    }
    /// <summary>
    /// Invoked 0.3 seconds after a word is found to clear the gesture lists and printedText. A
    /// selection begun within that time is dropped as well.
    /// </summary>
    void LateCall()
    {
        tapObjects.Clear();
        isToBeReset.Clear();
        printedText = "";
        selectedAnswerList.Clear();
    }

    /// <summary>
    /// Linear search using Unity object equality that returns true when the loop stopped before the
    /// end. An empty list gives false.
    /// </summary>
    bool ExistsInList(List<GameObject> gol, GameObject item)
    {
        int i = 0;
        for (; i < gol.Count; i++)
        {
            if (gol[i] == item)
            {
                break;
            }
        }
        if (i < gol.Count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The same search for strings, comparing with ordinal string ==. It keeps answersPerQuestions
    /// free of duplicates.
    /// </summary>
    bool ExistsInStringList(List<string> gol, string item)
    {
        int i = 0;
        for (; i < gol.Count; i++)
        {
            if (gol[i] == item)
            {
                break;
            }
        }
        if (i < gol.Count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The eight neighbours of (r, c) in row-major order, with row in x and column in y. Nothing is
    /// bounds-checked, so (0, 0) yields (-1, -1) among others, and callers test the results against
    /// PlaceAnswer.grid.
    /// </summary>
    Vector2[] GetAdjacentNodeIndexes(int r, int c)
    {
        return new Vector2[]{
            new Vector2(r-1, c-1),
            new Vector2(r-1, c),
            new Vector2(r-1, c+1),
            new Vector2(r, c-1),
            new Vector2(r, c+1),
            new Vector2(r+1, c-1),
            new Vector2(r+1, c),
            new Vector2(r+1, c+1)
        };
    }


    /// <summary>
    /// Index of item in gol, or 0 when item is not in the list, so such a tile maps to the first
    /// header tile.
    /// </summary>
    int IndexInList(List<GameObject> gol, GameObject item)
    {
        int i = 0;
        for (; i < gol.Count; i++)
        {
            if (gol[i] == item)
            {
                break;
            }
        }
        if (i < gol.Count)
        {
            return i;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Places a temporary marker on the middle selected tile at index Count / 2 (5 tiles give 2,
    /// and 4 tiles also give 2). After 0.4 seconds it moves the particles to the marker's x and y,
    /// keeping their own z. It plays them for one duration, then hides them and destroys the
    /// marker.
    /// </summary>
    IEnumerator PlayStarAnimation()
    {
        GameObject g = new GameObject("starparticlepos");
        g.transform.parent = selectedAnswerList[(selectedAnswerList.Count / 2)].transform;
        g.transform.localPosition = new Vector3(0, 0, g.transform.localPosition.z);
        yield return new WaitForSeconds(0.4f);
        starParticles.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, starParticles.transform.position.z);
        starParticles.gameObject.SetActive(true);
        starParticles.Play();
        // starParticles.duration is the particle system's cycle length, so the wait covers one
        // cycle.
        yield return new WaitForSeconds(starParticles.duration);
        starParticles.gameObject.SetActive(false);
        Destroy(g);
    }
}
