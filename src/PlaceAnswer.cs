/*
 * Builds and runs one puzzle level of a letter-grid game. Awake reads every question for the
 * current level from LoadDatabase and joins their answers into one string. It places each answer
 * letter in a grid of cloned cells at the position given by the question pattern, and fills the
 * other cells with filler characters. Start then scales and shifts the grid for the screen aspect
 * and grid size and begins a staggered reveal, after which level 1 plays a hand-guided tutorial
 * driven from Update. PressOnHint reveals letters by editing the selection state of the sibling
 * AnswerCheck component. Once GameStatic.isAnsIsGiven turns true, Update schedules the cells' fall
 * animation, the stored score, level and hint counts are updated, a level or stage completion
 * popup is shown, and its buttons reload scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlaceAnswer : MonoBehaviour
{
	/// <summary>
	/// Every answer of the level, upper-cased and joined in order; each character is paired with
	/// the pattern entry at the same index.
	/// </summary>
	public string answer3X3 = string.Empty;
	int press_cont;

	private string answerPosition = string.Empty;
	/// <summary>
	/// Distinct stage names in first-seen order, filled in Awake; slots past the last stage stay
	/// null.
	/// </summary>
	public string[] allstages = new string[25];
	public RectTransform screenContainer;

	public GameObject fullQuestionBlock;
	public GameObject fullBlocksPanel;
	public GameObject allBlocks;
	public string questionType;
	public GameObject bonusLevelPopUp;
	public GameObject stageCompletePopUp;

	public GameObject boxSet;
	public GameObject block3X3;
	public GameObject block4X4;

	/// <summary>
	/// World position of the template cell; cell (row k, column l) is offset from it by whole cell
	/// steps.
	/// </summary>
	private Vector3 block3X3PrevPos;
	private Vector3 block4X4PrevPos;

	/// <summary>
	/// Side length of the square grid; Awake overwrites it from the question data before any array
	/// is sized from it.
	/// </summary>
	public int grid;
	public float block3X3Dimension;
	public float block4X4Dimension;

	public float offset3X3;
	public float offset4X4;

	public Text question_Text;
	public Text level_no;
	public Text hint_no;

	char[] allCharacters;
	string[] all_new_char;

	/// <summary>
	/// Every cloned cell, in row-major order.
	/// </summary>
	public List<GameObject> wholeAnswer;
	/// <summary>
	/// Cells that hold answer letters, ordered by the letter's index in answer3X3; that index is
	/// also written to each cell's BoxMatrix.index.
	/// </summary>
	public List<GameObject> onlyAnswer;

	/// <summary>
	/// Starts at the answer length; each hint given lowers it by one.
	/// </summary>
	public int ansCount;

	/// <summary>
	/// Index into onlyAnswer of the cell the next hint reveals.
	/// </summary>
	public int hintCount;
	/// <summary>
	/// Screen width over height times ten, truncated; for example 1080 by 1920 gives 0.5625 × 10 =
	/// 5.625, stored as 5.
	/// </summary>
	int ratio;
	public GameObject triviaStorePopUp;
	public GameObject freeHIntsPopUp;
	public GameObject QuestionHeader;
	public Canvas containerCanvas;
	/// <summary>
	/// Holds only the cells that received an answer letter, so other entries stay null;
	/// Full_Matrix_Grid holds every cell.
	/// </summary>
	GameObject[,] grid_Matrix;
	public GameObject[,] Full_Matrix_Grid;
	/// <summary>
	/// Speed of the tutorial hand in world units per second; minDistance is how close the hand must
	/// get before Update moves it on to the next cell.
	/// </summary>
	public float speed = 10f;
	public float minDistance = 0.1f;
	string[] levelChar;
	int bonusPopUpCall;
	public Canvas secondCanvas;
	public GameObject lower_obj;
	/// <summary>
	/// Start offset of each answer inside answer3X3, then the running total; answers "CAT" and
	/// "DOG" give 0, 3, 6.
	/// </summary>
	List<int> hintPos;
	public List<List<GameObject>> hint_parent_list;
	bool gridFallStarted;
	float time_fall, time_comp;
	public GameObject hand;
	/// <summary>
	/// Index in the tutorial list of the cell the hand is heading for.
	/// </summary>
	int num;
	public GameObject hint_butt, back_butt, header, levelNumber;

	/// <summary>
	/// The answers joined, each followed by one space.
	/// </summary>
	public string blockString;
	public Sprite[] rocket;
	/// <summary>
	/// Zero-based stage index of the current level; with 20 levels per stage, level 21 gives (21 -
	/// 1) / 20 = 1.
	/// </summary>
	int current_LevelSection;
	public Image levelImage;

	public Text blockAns;

	private static Action<bool> rv;
	/// <summary>
	/// PressOnHint ignores a press that comes sooner than this after the last accepted one.
	/// </summary>
	public float minTimeBetweenHintUsage;
	private float lastHintUseTime;
	public GameObject tutorialPanel;
	List<GameObject> tutorial;

	public GameObject top_header;

	/// <summary>
	/// True while the grid reveal runs, so PressOnHint returns early.
	/// </summary>
	private bool hintNotReady;
	/// <summary>
	/// Update moves the tutorial hand only while this is true.
	/// </summary>
	private bool isTutorial;
	/// <summary>
	/// Set while a ResetTutorial is pending, so Update does not start a new one every frame while
	/// the hand sits on the last cell.
	/// </summary>
	private bool isTutorialResetting;

	/// The prefab that will be instantiate and used as an empty placeholder for each letter in a word.
	[Tooltip("The prefab that will be instantiate and used as an empty placeholder for each letter in a word.")]
	[SerializeField]
	private GameObject tilePrefab;

	/// The container that each tile will be placed in. Should be a `RectTransform` with the desired width, height of 0, and placed where the center of the grid should go.
	[Tooltip("The container that each tile will be placed in. Should be a RectTransform with the desired width, height of 0, and placed where the center of the grid should go.")]
	[SerializeField]
	private RectTransform tileContainer;

	/// The container that will be used for animating the letter tiles from the LetterBoard to their place on the letter grid.
	[Tooltip("The container that will be used for animating the letter tiles from the LetterBoard to their place on the letter grid.")]
	[SerializeField]
	private RectTransform animationContainer;

	/// The size of the each of the tiles in the grid.
	[Tooltip("The size of the each of the tiles in the grid.")]
	[SerializeField]
	private float tileSize;

	/// The amount of space between each of the tiles.
	[Tooltip("The amount of space between each of the tiles.")]
	[SerializeField]
	private float spaceBetweenLetters;

	/// The amount of space between each group of tiles that make up a word.
	[Tooltip("The amount of space between each group of tiles that make up a word.")]
	[SerializeField]
	private float spaceBetweenWords;

	/// The amount of space between each row of tiles.
	[Tooltip("The amount of space between each row of tiles.")]
	[SerializeField]
	private float spaceBetweenRows;

	/// <summary>
	/// Template cloned once per letter by Setup.
	/// </summary>
	public GameObject _blocks;
	/// <summary>
	/// Each answer upper-cased, in order; Setup receives this list for "B" questions.
	/// </summary>
	public List<string> eachAnswers;

	/// <summary>
	/// PreferredSize fitting makes each row only as wide as its tiles, so the row stays centred in
	/// tileContainer.
	/// </summary>
	GameObject CreateNewTileRow ()
	{
		// Passing false to SetParent keeps the row's local layout values rather than its world
		// position.
		GameObject tileRow = new GameObject ("tile_row", typeof(RectTransform));
		tileRow.transform.SetParent (tileContainer, false);
		// Children are centred and not stretched, so each tile keeps the preferred size from its
		// LayoutElement.
		HorizontalLayoutGroup rowLayout = tileRow.AddComponent<HorizontalLayoutGroup> ();

		rowLayout.childAlignment = TextAnchor.MiddleCenter;
		rowLayout.spacing = spaceBetweenLetters;
		rowLayout.childForceExpandWidth = false;
		rowLayout.childForceExpandHeight = false;
		tileRow.AddComponent <ContentSizeFitter> ();
		tileRow.GetComponent<ContentSizeFitter> ().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
		return tileRow;
	}

	/// <summary>
	/// Cells in pattern order, filled in Awake; a repeated pattern position adds the same cell
	/// again.
	/// </summary>
	public List<GameObject> serialList;
	/// <summary>
	/// Header tiles created by Setup, one per letter across all words.
	/// </summary>
	public List<GameObject> headTiles;
	/// <summary>
	/// Places one tile per letter, word by word, and starts a new row when a word plus its leading
	/// gap would pass the container width. The row width is tracked here rather than read back from
	/// the layout.
	/// </summary>
	public void Setup (List<string> listOfWords)
	{
		headTiles = new List<GameObject> ();
		bool addSpace = false;
		float currentRowWidth = 0f;
		GameObject currentRow = CreateNewTileRow ();
		for (int i = 0; i < listOfWords.Count; ++i) {
			string currentWord = listOfWords [i];
			// Width of the word's tiles and inner gaps; with tileSize 50 and spaceBetweenLetters
			// 5, a four-letter word takes 4 × 50 + 3 × 5 = 215.
			float currentWordSize = currentWord.Length * tileSize + (currentWord.Length - 1) * spaceBetweenLetters;
			if (addSpace) {
				currentWordSize += spaceBetweenWords;
			}
			bool wordWillFit = currentRowWidth + currentWordSize <= tileContainer.rect.width;
			if (!wordWillFit) {
				// Only a row that already holds a word is broken; a first word wider than the
				// container stays on the current row.
				if (addSpace) {
					currentRow = CreateNewTileRow ();
					addSpace = false;
					currentRowWidth = 0f;
					// The word opens the new row, so no gap is placed before it.
					currentWordSize -= spaceBetweenWords;
				}
			}
			// An empty object with a minimum width gives the row layout a gap between words.
			if (addSpace) {
				GameObject wordSpace = new GameObject ("word_space");
				LayoutElement spaceLayout = wordSpace.AddComponent<LayoutElement> ();
				spaceLayout.minWidth = spaceBetweenWords;
				wordSpace.transform.SetParent (currentRow.transform, false);
			}

			for (int j = 0; j < currentWord.Length; ++j) {
				GameObject block;
				block = Instantiate (this._blocks);
				block.transform.SetParent (currentRow.transform, false);
				block.transform.localScale = Vector3.one;
				block.gameObject.SetActive (true);
				headTiles.Add (block);

				// A LayoutElement already on the template is left as it is, so its own sizing is
				// kept.
				if (block.GetComponent<LayoutElement> () == null) {
					AddTileLayoutElement (block);
				}
			}
			addSpace = true;
			currentRowWidth += currentWordSize;
		}

	}

	/// <summary>
	/// Gives the tile a square preferred size of tileSize, which the row layout uses because it
	/// does not force expansion.
	/// </summary>
	private void AddTileLayoutElement (GameObject obj)
	{
		LayoutElement tileLayout = obj.AddComponent<LayoutElement> ();
		tileLayout.preferredWidth = tileSize;
		tileLayout.preferredHeight = tileSize;
	}

	/// <summary>
	/// Returns to the scene named in GameStatic.lastLevel.
	/// </summary>
	public void onInterstitialClosed ()
	{
		Application.LoadLevel (GameStatic.lastLevel);
	}

	/// <summary>
	/// Builds the whole level. The stage scan must run before the question loop, the question loop
	/// before the arrays sized by grid, and letters must be placed before the filler passes, which
	/// only touch cells whose text is still empty.
	/// </summary>
	void Awake ()
	{
		serialList = new List<GameObject> ();
		eachAnswers = new List<string> ();
		int stageIndex = 0;
		bonusPopUpCall = 0;
		// With the testing flag on, the stored hint count is reset to 70 each time the scene
		// wakes.
		if (TestingUtility.Instance.UnlimitedHints) {
			PlayerPrefs.SetInt ("Hint", 70);
		}
		// Collects stage names without repeats; a 26th distinct stage would index past the 25-slot
		// array and throw.
		for (int k = 0; k < LoadDatabase.allQuestionsList.Count; k++) {
			if (!ExistsInListString (allstages, LoadDatabase.allQuestionsList [k].stage)) {
				allstages [stageIndex] = LoadDatabase.allQuestionsList [k].stage;
				stageIndex++;
			}
		}



		if (GameStatic.isFromDailyPuzzle) {
			levelNumber.SetActive (false);
		}
		// Integer division maps levels 1 to levelsPerStage onto section 0, the next block onto
		// section 1, and so on.
		current_LevelSection = (GameStatic.levelNumber - 1) / GameDataStorage.Instance.levelsPerStage;

		// Loads an interstitial now so it can be ready when Call_I_Call_Grids_fall asks for it.
		AdmobAdController.Instance.LoadInterstitial ();

		// GameStatic fields are static and outlive scene reloads, so the per-level ones are reset
		// here.
		GameStatic.isOneAnsDone = false;
		GameStatic.ansLength = 0;
		GameStatic.eachLevelQuestions = new List<string> ();
		GameStatic.totalAnswer = new List<string> ();
		GameStatic.hintedBox = new List<GameObject> ();


		onlyAnswer = new List<GameObject> ();
		hint_parent_list = new List<List<GameObject>> ();
		wholeAnswer = new List<GameObject> ();
		hintPos = new List<int> ();
     	// To initialize Variable related to Hints

		if (PlayerPrefs.GetInt ("Hint") <= 1) {
			// "HINT" is used for a count of 0 or 1, "HINTS" above that.
			hint_no.text = PlayerPrefs.GetInt ("Hint") + " HINT";
		} else if (PlayerPrefs.GetInt ("Hint") > 1) {
			hint_no.text = PlayerPrefs.GetInt ("Hint") + " HINTS";
		}




		// allCharacters supplies the random filler letters; all_new_char is the letter set
		// PressOnHint checks against.
		allCharacters = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
		all_new_char = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

		levelChar = new string[] {	"","","","","","","","","V","P","","","","","","","","","","","PTF","SWZ","EK","REXP","","KYP","EVHR","","V","AV","IT","","","ZSY","","","B","D","K","M","RBG","R","","AB","UB","TA","","","","","R","","PS","L","","","I","A","","","P","IP","P","D","JU","ONS","AS","","AF","I","R","ESRE","POA","SD","DD","DIT","MOV","WNUTI","NG","EST","W","","B","GARI","AB","GIF","TEI","OEPI","","RMEV","ASE","K","LINE","ETE","SCRY","ACOLO","SH","S","KID","IMLEAL","","OCK","SU","SE","AM","ES","A","SF","YLTL","SIOC","OKS","SKLLY","CICK","M","E","LOV","A","CKIN","P","FAKE","SATTCRY","WRSST","NGIBI","SLIIB","RCKRDD","S","","LGOOWIE","SHEVID","NTITMR","AE","BES","FIAR","PLKWO","SU","RECH","GUDNS","CASIDHS","FREO","OS","","CSRHYE","FYYEMALSS","S","CSL","UER","SD","UYW","AASA","RABIID","WOH","SE","PPLS","UPEAK","SKAEST","CSHS","SD","GASSH","P","SI","KISSHD","OTA","OLA","R","ETBA","CAOD","TERY","IVOG","UE","ACEMIT","CPELHAAT","EDDOATL","SADAO","HO","LITH","LLSHUE","OAOPS","UDS","UCAA","S","FOW","RP","UKGI","P","SOMFTASYM","D","VOIECESO","UNFOEUI","BUGFIEARE","TKSU","MIRU","ODELEKF","ESTC","OCGO","AA","EACREH","LTAR","MEYAP","AMEUDE","","SIHGTIK","SUERLO","SOS","VDY","NCR","OI","PS","SRE","HTS","ACO","CHPIPUOI","UHCKS","VI","DL","IOCMKIET","FOULHI","JUYOSTIC","WAMED","LVED","CUKJALA","APYPSRN","WMODA","CHWIEOSFMDA","RVNOODEN",
			"BOLERGN","WAPLTTH","LNONG","GLAO","SI","POGOD","OLDA","GTHGUN","CKUL","GNEESLOWA","PS","U","ATOLKAD","","NAYUFSE","O","RILCHE","DO","O","BOK","FRII","RU","RENTVECLARO","MCTOREO","ET","WEUEANK","FY","WTSL","SBU","FAISKRWAK","LEAIXES","RKFE","OERUDI","CFOOSWRRIK","BFUNDRPAP","CWRE","OOSO","POU","EIKUA","YPO","HG","","VINIL","","PAD","PAIVDAE","GAR","ED","SSDRIA","EAE","AU","SWDGS","PERA","IO","ODE","WIDEL","DOECL","LPOK","A","SS","DOTEAIEU","","DAOO","I","CBAYBS","YEIDI","OAMGGS","O","SLOO","RAIOL","","","KSTOHP","ADOMAN","EEPAL","","","NWNGO","SSAE","","FILIN","CBHBT","LLSA","CRYOW","SVT","","DHLP","BIA","EW","RSEY","RI","OPK","RI","SAD","","","TAD","UO","EDY","B","ET","P","OOO","DOPMI","ATSAV","A","EU","PR","A","KUCLF","AS","EWATS","BALKI","TRIMFE","GHYIM","SP","","T","PJUNG","A","JOB","H","D","","SNG","PERY","EOB","AOMBABR","IBS","WSO","ET","SCSO","VE","COOK","U","D","FSHNSA","AA","NPIID","VIDRE","IAT","PT","SIOP","ADUBBE","AEMPT","ECOR","EBL","PUILL","HEALVBYVE","SMCEESNTL","SAIX","OLECH","SRHMSL","TEO","OFREG","AWHRRAUED",
			"STPPPBGETAECHE","UDTUTEPIDE","ODGGXAI","KPILL","DUDR","DF","EFINSAEAYX","FREDDP","KBD","TEIEWRKDKDVEBO","VGASOLSKBE","SPMILA","SHVAPGHOGAN","LEDVAOEDVL","LTEM","GAEGARYM","OPYACE","JYL","FEUL","CWAHOPMMDT","DDDDDD","DDDDDDDD"
		};
		level_no.text = "LEVEL " + GameStatic.levelNumber;


		string[] answerbox = answerPosition.Split ('*');
		string[] given_position = new string[grid * grid];
		int cont = 0;
		hintPos.Add (0);
		// Only questions between this section's start index and the next section's start are
		// scanned. Every question whose level matches is used, so a level can have several
		// questions whose answers are joined.
		for (int i = LoadDatabase.stageIdArray [current_LevelSection]; i < LoadDatabase.stageIdArray [current_LevelSection + 1]; i++) {
			if (GameStatic.levelNumber == int.Parse (LoadDatabase.allQuestionsList [i].level)) {

				// grid and questionType are overwritten by each match, so the last matching
				// question decides them.
				grid = int.Parse (LoadDatabase.allQuestionsList [i].grid);
				questionType = LoadDatabase.allQuestionsList [i].qtype;
				// While question_Text is empty, each match overwrites question_id and the pattern,
				// so the last match supplies the pattern. That pattern must have an entry for
				// every letter of all joined answers, or the placement loop indexes past it.
				if (question_Text.text == string.Empty) {
					GameStatic.question_id = i;
					given_position = LoadDatabase.allQuestionsList [i].pattern.Split (',');
				}
				// Each answer is upper-cased before it is added to the joined string, the list and
				// the header text.
				for (int z = 0; z < LoadDatabase.allQuestionsList [i].answer.Count; z++) {
					answer3X3 += LoadDatabase.allQuestionsList [i].answer [z].ToUpper ();
					eachAnswers.Add (LoadDatabase.allQuestionsList [i].answer [z].ToUpper ());
					blockString = blockString + LoadDatabase.allQuestionsList [i].answer [z].ToUpper () + " ";
				}
				if (questionType == "B") {
				}
				// "Q" questions hide the two block-text elements of the header.
				if (questionType == "Q") {
					QuestionHeader.transform.Find ("BlockForText").gameObject.SetActive (false);
					QuestionHeader.transform.Find ("BlockText").gameObject.SetActive (false);

				}
				// Records where the next answer would begin inside answer3X3.
				hintPos.Add (answer3X3.Length);
				// The nth matching question goes into the nth Text under the header's first child,
				// so the header needs one Text per question.
				QuestionHeader.transform.GetChild (0).gameObject.transform.GetChild (cont).gameObject.GetComponent<Text> ().text = LoadDatabase.allQuestionsList [i].question.ToUpper ();
				cont++;
			}

		}
		// blockAns gets one space per character of the block text, so it matches that text's
		// length.
		QuestionHeader.transform.Find ("BlockForText").GetComponent<Text> ().text = blockString;
		string defaultString = string.Empty;
		for (int g = 0; g < QuestionHeader.transform.Find ("BlockForText").GetComponent<Text> ().text.Length; g++) {
			defaultString = defaultString + " ";
		}
		blockAns.text = defaultString;
		// Sized only now, after grid has its final value from the data.
		grid_Matrix = new GameObject[grid, grid];
		Full_Matrix_Grid = new GameObject[grid, grid];
		GameStatic.grid_size = grid * grid;
		GameStatic.AnswerForLevel = answer3X3;
		string finalAnswer = answer3X3;
		string[,] attached_string = new string[grid, grid];

		// Computed here because Start also reads it.
		ratio = (int)(((float)Screen.width / (float)Screen.height) * 10f);
		// Each pattern entry is read as a row digit and then a column digit, so "12" is row 1,
		// column 2; only the first two characters count, which limits coordinates to 0 to 9.
		for (int k = 0; k < finalAnswer.Length; k++) {
			int row = int.Parse (given_position [k].Substring (0, 1));
			int col = int.Parse (given_position [k].Substring (1, 1));

			// If two entries name the same cell, the later letter replaces the earlier one.
			attached_string [row, col] = finalAnswer [k].ToString ();

		}
		ansCount = answer3X3.Length;
		// Cells are spaced by the dimension plus offset3X3; with scale 1 and offset 0.1 that is
		// 2.1 units, or 1.6 when ratio is 4.
		block3X3PrevPos = block3X3.transform.position;
		block3X3Dimension = 2f * block3X3.transform.localScale.x;
		if (ratio == 4) {
			block3X3Dimension = 1.5f * block3X3.transform.localScale.x;
		} else {
			block3X3Dimension = 2f * block3X3.transform.localScale.x;
		}
		for (int k = 0; k < grid; k++) {
			for (int l = 0; l < grid; l++) {

				// Columns run right (+x) and rows run down (-y) from the template's position.
				GameObject instantiatedGO = Instantiate (block3X3);
				instantiatedGO.SetActive (true);
				instantiatedGO.transform.position = new Vector3 (block3X3PrevPos.x + l * (block3X3Dimension + offset3X3), block3X3PrevPos.y - k * (block3X3Dimension + offset3X3), block3X3PrevPos.z);
				// The cell is parented while keeping its world position, then its scale is reset
				// and shrunk according to ratio.
				instantiatedGO.transform.SetParent (boxSet.transform);
				instantiatedGO.transform.localScale = Vector3.one;
				if (ratio == 4)
					instantiatedGO.transform.localScale -= new Vector3 (0.1f, 0.1f, 0.0f);

				if (ratio == 5)
					instantiatedGO.transform.localScale -= new Vector3 (0.09f, 0.09f, 0.0f);

				if (ratio == 6)
					instantiatedGO.transform.localScale -= new Vector3 (0.1f, 0.1f, 0.0f);

				if (ratio == 7)
					instantiatedGO.transform.localScale -= new Vector3 (0.25f, 0.25f, 0.0f);

				// The cell records its own row and column; Grids_fall reads them to spot cell (0,
				// 0).
				instantiatedGO.GetComponent<BoxMatrix> ().i = k;
				instantiatedGO.GetComponent<BoxMatrix> ().j = l;
				wholeAnswer.Add (instantiatedGO);
				// Letter cells go into both matrices; the others only into Full_Matrix_Grid.
				if (attached_string [k, l] != null) {
					instantiatedGO.transform.GetChild (0).GetComponent<Text> ().text = attached_string [k, l].ToUpper ();

					grid_Matrix [k, l] = instantiatedGO;
					Full_Matrix_Grid [k, l] = instantiatedGO;


				} else {
					instantiatedGO.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
					Full_Matrix_Grid [k, l] = instantiatedGO;
				}
			}
		}
		// Stops at the shorter of the pattern and the answer, so extra pattern entries are
		// ignored.
		for (int k = 0; k < given_position.Length && k < answer3X3.Length; k++) {
			int row = int.Parse (given_position [k].Substring (0, 1));
			int col = int.Parse (given_position [k].Substring (1, 1));
			serialList.Add (Full_Matrix_Grid [row, col]);
		}
		// Fills onlyAnswer in answer order; a repeated position adds the same cell twice, and that
		// cell keeps the later index.
		for (int q = 0; q < finalAnswer.Length; q++) {
			int row = int.Parse (given_position [q].Substring (0, 1));
			int col = int.Parse (given_position [q].Substring (1, 1));


			onlyAnswer.Add (grid_Matrix [row, col]);
			grid_Matrix [row, col].gameObject.GetComponent<BoxMatrix> ().index = q;

		}
		// onlyAnswer has one entry per answer character, so this copies answer3X3 in full.
		GameStatic.dashCompare = string.Empty;
		for (int s = 0; s < onlyAnswer.Count; s++) {
			GameStatic.dashCompare = GameStatic.dashCompare + answer3X3 [s];
		}
		// Empty cells, taken in row-major order, get one space character each until toReplace runs
		// out. A space is not an empty string, so the random pass below skips those cells.
		int rcount = 0;
		string toReplace = "                                  ";
		for (int k = 0; k < wholeAnswer.Count; k++) {
			if (wholeAnswer [k].gameObject.transform.GetChild (0).GetComponent<Text> ().text == string.Empty) {
				if (rcount < toReplace.Length	) {
					wholeAnswer [k].gameObject.transform.GetChild (0).GetComponent<Text> ().text = toReplace [rcount].ToString ().ToUpper ();
				}

				rcount++;
			}

		}
		// Only cells still empty after the space pass get a random letter.
		for (int k = 0; k < wholeAnswer.Count; k++) {
			if (wholeAnswer [k].gameObject.transform.GetChild (0).GetComponent<Text> ().text == string.Empty) {
				// The integer Range excludes its upper bound, giving 0 to 25, a valid index into
				// the 26 letters.
				int rando = UnityEngine.Random.Range (0, 26);
				wholeAnswer [k].gameObject.transform.GetChild (0).GetComponent<Text> ().text = allCharacters [rando].ToString ().ToUpper ();
			}
		}
		// Grids of size 4 to 8 shrink boxSet here; Start applies a further adjustment for each
		// grid size and ratio.
		if (grid == 4) {
			boxSet.transform.localScale -= new Vector3 (0.4f, 0.4f, 0.0f);
		} else if (grid == 5) {
			boxSet.transform.localScale -= new Vector3 (0.4f, 0.4f, 0.0f);
		} else if (grid == 6) {
			boxSet.transform.localScale -= new Vector3 (0.5f, 0.5f, 0.0f);
		} else if (grid == 7) {
			boxSet.transform.localScale -= new Vector3 (0.58f, 0.58f, 0.0f);
		} else if (grid == 8) {
			boxSet.transform.localScale -= new Vector3 (0.63f, 0.63f, 0.0f);
		}

		// Only "B" questions get the row of header tiles.
		if (questionType == "B") {
			Setup (eachAnswers);
		}

	}

	/// <summary>
	/// Lets a cell's animation run for 1.2 seconds, then freezes it by turning its Animator off.
	/// </summary>
	IEnumerator StopAnimator (GameObject g)
	{
		yield return new WaitForSeconds (1.2f);
		g.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Depends on ratio and grid, which Awake sets before Start runs.
	/// </summary>
	void Start ()
	{
		if (ratio == 7) {
			RectTransform rectTransform = hint_butt.GetComponent<RectTransform> ();
			rectTransform.localScale = rectTransform.localScale + new Vector3 (0f, -0.6f, 0);
			RectTransform rectBackTransform = back_butt.GetComponent<RectTransform> ();
			rectBackTransform.position = rectBackTransform.position + new Vector3 (0, -0f, 0);
			RectTransform rectTransform2 = hint_butt.GetComponent<RectTransform> ();
			rectTransform2.position = rectTransform2.position + new Vector3 (0, -0.3f, 0);
			header.gameObject.transform.localScale -= new Vector3 (0f, 0.3f, 0f);
			header.gameObject.transform.position += new Vector3 (0, 0.2f, 0);
		}
		#region BoxPosition
		// To manage Position of 3X3 block with Screen Resoultion and size.
		if (grid == 2) {
			// Each grid size and ratio pair has its own scale and offset; a pair not listed leaves
			// boxSet as Awake left it. Subtracting a negative vector, as some branches do,
			// enlarges the grid.
			if (ratio == 4) {
				boxSet.transform.localScale += new Vector3 (0.25f, 0.25f, 0.0f);
				boxSet.transform.position += new Vector3 (0.35f, -0.6f, 0f);
				
			} else if (ratio == 5) {
				boxSet.transform.localScale += new Vector3 (0.25f, 0.25f, 0.0f);
				boxSet.transform.position += new Vector3 (0.35f, -0.6f, 0f);
				
			} else if (ratio == 6) {
				boxSet.transform.localScale += new Vector3 (0.2f, 0.2f, 0.0f);
				boxSet.transform.position += new Vector3 (0.6f, -0.82f, 0f);
				
			} else if (ratio == 7) {
				boxSet.transform.localScale += new Vector3 (0.02f, 0.02f, 0.0f);
				boxSet.transform.position -= new Vector3 (-0.7f, 1.2f, 0f);
				
			}

		} else if (grid == 3) {
			if (ratio == 4) {
				boxSet.transform.position -= new Vector3 (0.45f, -0.3f, 0f);	
				boxSet.transform.localScale -= new Vector3 (0.075f, 0.075f, 0.0f);
			} else if (ratio == 5) {
				boxSet.transform.position -= new Vector3 (0.6f, -0.3f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.13f, 0.13f, 0.0f);
			} else if (ratio == 6) {
				boxSet.transform.localScale -= new Vector3 (0.13f, 0.13f, 0.0f);
				boxSet.transform.position -= new Vector3 (0.45f, -0.25f, 0f);
			} else if (ratio == 7) {
				boxSet.transform.localScale -= new Vector3 (0.35f, 0.35f, 0.0f);
				boxSet.transform.position -= new Vector3 (0.2f, 0.15f, 0f);
			}
		
		} else if (grid == 4) {
			if (ratio == 4) {
				boxSet.transform.position -= new Vector3 (0.8f, -0.4f, 0f);
				boxSet.transform.localScale -= new Vector3 (-0.1f, -0.1f, 0.0f);
			} else if (ratio == 5) {
				boxSet.transform.localScale -= new Vector3 (-0.05f, -0.05f, 0.0f);
				boxSet.transform.position -= new Vector3 (1.1f, -0.6f, 0f);
			} else if (ratio == 6) {
				boxSet.transform.localScale -= new Vector3 (0.088f, 0.088f, 0.0f);
				boxSet.transform.position -= new Vector3 (1f, -0.6f, 0f);		
			} else if (ratio == 7) {
				boxSet.transform.localScale -= new Vector3 (0.03f, 0.03f, 0.0f);
				boxSet.transform.position += new Vector3 (-0.7f, 0.3f, 0f);
			}
		
		} else if (grid == 5) {
			if (ratio == 4) {
				boxSet.transform.position -= new Vector3 (1f, -0.9f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.076f, 0.076f, 0.0f);
			} else if (ratio == 5) {
				boxSet.transform.position -= new Vector3 (1.4f, -1.05f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.055f, 0.055f, 0.0f);
			} else if (ratio == 6) {
				boxSet.transform.position -= new Vector3 (1.15f, -0.9f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.1f, 0.1f, 0.0f);
			} else if (ratio == 7) {
				boxSet.transform.localScale -= new Vector3 (0.15f, 0.15f, 0.0f);
				boxSet.transform.position += new Vector3 (-1f, 0.43f, 0f);
			}

		} else if (grid == 6) {
			if (ratio == 4) {
				boxSet.transform.position -= new Vector3 (1.1f, -0.9f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.07f, 0.07f, 0.0f);
			} else if (ratio == 5) {
				boxSet.transform.position -= new Vector3 (1.65f, -1.2f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.032f, 0.032f, 0.0f);
			} else if (ratio == 6) {
				boxSet.transform.position -= new Vector3 (1.45f, -1.1f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.05f, 0.05f, 0.0f);
			} else if (ratio == 7) {
				boxSet.transform.localScale -= new Vector3 (0.1f, 0.11f, 0.0f);
				boxSet.transform.position += new Vector3 (-1.18f, 0.57f, 0f);
			}

		} else if (grid == 7) {
			if (ratio == 4) {
				boxSet.transform.position -= new Vector3 (1.3f, -1.2f, 0f);
				boxSet.transform.localScale -= new Vector3 (0.01f, 0.01f, 0.0f);
			} else if (ratio == 5) {
				boxSet.transform.localScale -= new Vector3 (0.01f, 0.01f, 0.0f);
				boxSet.transform.position -= new Vector3 (1.8f, -1.4f, 0f);
			} else if (ratio == 6) {
				boxSet.transform.localScale -= new Vector3 (0.04f, 0.04f, 0.0f);
				boxSet.transform.position -= new Vector3 (1.45f, -1.3f, 0f);
			} else if (ratio == 7) {
				boxSet.transform.localScale -= new Vector3 (0.07f, 0.07f, 0.0f);
				boxSet.transform.position += new Vector3 (-1.4f, 0.8f, 0f);
			}

		} else if (grid == 8) {
			if (ratio == 4) {
				boxSet.transform.localScale -= new Vector3 (0.002f, 0.002f, 0.0f);
				boxSet.transform.position -= new Vector3 (1.4f, -1.4f, 0f);

			} else if (ratio == 5) {				
				boxSet.transform.localScale -= new Vector3 (0.009f, 0.009f, 0.0f);
				boxSet.transform.position -= new Vector3 (1.85f, -1.4f, 0f);
			} else if (ratio == 6) {
				boxSet.transform.localScale -= new Vector3 (0.025f, 0.025f, 0.0f);
				boxSet.transform.position -= new Vector3 (1.65f, -1.35f, 0f);
			} else if (ratio == 7) {
				boxSet.transform.localScale -= new Vector3 (0.05f, 0.05f, 0.0f);
				boxSet.transform.position += new Vector3 (-1.25f, 0.95f, 0f);
			}

		}
		#endregion

		// Calculate the time taken for boxset to invoke scale up movement from different direction ..

		time_comp = grid * grid * 0.1f;
		// Cell (0, 0)'s current scale is the target, so every cell grows back to the size Awake
		// gave it.
		StartCoroutine (ScaleUp (Full_Matrix_Grid [0, 0].gameObject.transform.localScale.x));
	}

	/// <summary>
	/// Hides the tutorial and shows the real grid; PressOnHint also calls this.
	/// </summary>
	public void PressTutorial ()
	{
		tutorialPanel.SetActive (false);
		boxSet.SetActive (true);
		isTutorial = false;
		hand.SetActive (false);
	}

	/// <summary>
	/// Hides every cell, waits, then shrinks each cell to zero and starts its ScaleUpBox growth,
	/// one row per frame. Hints stay blocked until every row has started. On level 1 it then builds
	/// the tutorial.
	/// </summary>
	IEnumerator ScaleUp (float maxScale)
	{
		hintNotReady = true;
		yield return new WaitForSeconds (0.1f);
		// Hiding first makes every cell reappear from zero size, whatever state it was in.
		for (int i = 0; i < grid; i++) {
			for (int j = 0; j < grid; j++) {
				Full_Matrix_Grid [i, j].gameObject.SetActive (false);
			}

		}
		yield return new WaitForSeconds (0.4f);
		#region HIGH IMPLEMENTATION
		for (int i = 0; i < grid; i++) {
			for (int j = 0; j < grid; j++) {
				Full_Matrix_Grid [i, j].gameObject.transform.localScale = Vector3.zero;
				Full_Matrix_Grid [i, j].gameObject.SetActive (true);
				Full_Matrix_Grid [i, j].gameObject.GetComponent<ScaleUpBox> ().Scaling (maxScale);
			}
			// Yielding after each row starts the rows one frame apart, giving a top-to-bottom
			// reveal.
			yield return null;
		}
		hintNotReady = false;
		#endregion
		yield return new WaitForSeconds (1f);
		tutorial = new List<GameObject> ();
		// Outlines the pattern of the first question in allQuestionsList, so the tutorial matches
		// the grid only when that question belongs to level 1. Every pattern cell must hold a
		// letter, since grid_Matrix is null elsewhere.
		if (GameStatic.levelNumber == 1) {
			string[] given_position = new string[grid * grid];
			List<GameObject> tutorialCells = new List<GameObject> ();
			given_position = LoadDatabase.allQuestionsList [0].pattern.Split (',');
			for (int j = 0; j < given_position.Length; j++) {
				int row = int.Parse (given_position [j].Substring (0, 1));
				int col = int.Parse (given_position [j].Substring (1, 1));
				tutorialCells.Add (grid_Matrix [row, col]);
			}
			// Clones take a real cell's scale so they match the grid in size.
			Vector3 scale = grid_Matrix [0, 0].transform.localScale;
			tutorialPanel.SetActive (true);
			boxSet.SetActive (false);
			// The panel takes boxSet's scale and position so each clone sits over its cell, and
			// boxSet is hidden so only the clones show.
			tutorialPanel.transform.localScale = boxSet.transform.localScale;
			tutorialPanel.transform.position = boxSet.transform.position;
			for (int j = 0; j < tutorialCells.Count; j++) {
				GameObject temp = Instantiate (tutorialCells [j]);
				temp.transform.parent = tutorialPanel.transform;
				temp.transform.localScale = scale;
				temp.transform.position = tutorialCells [j].transform.position;
				// Clones are made white, and their collider and BoxAnimation are switched off, so
				// they only display.
				temp.GetComponent<Image> ().enabled = true;
				temp.GetComponent<Image> ().color = Color.white;
				temp.GetComponent<BoxCollider> ().enabled = false;
				temp.GetComponent<BoxAnimation> ().enabled = false;
				tutorial.Add (temp);
				// The hand starts on the first letter of the pattern.
				if (j == 0) {
					hand.transform.position = temp.transform.position;
					hand.SetActive (true);
				}
			}
			// ResetTutorial sets the starting colours; isTutorial turns on half a second later,
			// and only then does Update begin moving the hand.
			StartCoroutine (ResetTutorial ());

			yield return new WaitForSeconds (.5f);
			isTutorial = true;
		}
		hintNotReady = false;
	}

	/// <summary>
	/// Moves the hand one frame's step, speed × deltaTime, toward tutorial[num] without passing it.
	/// </summary>
	public void MoveHand ()
	{
		hand.transform.position = Vector3.MoveTowards (hand.transform.position, tutorial [num].transform.position, speed * Time.deltaTime);
			
	}

	/// <summary>
	/// After 0.3 seconds it snaps the hand to the first cell, marks that cell selected with white
	/// text, and shows the rest with the answer image and black text. It clears isTutorialResetting
	/// so the loop can repeat.
	/// </summary>
	IEnumerator ResetTutorial ()
	{
		yield return new WaitForSeconds (.3f);
		hand.transform.position = tutorial [0].transform.position;
		isTutorialResetting = false;
		tutorial [0].GetComponent<Image> ().sprite = tutorial [0].GetComponent<BoxAnimation> ().SelectedSprite;
		tutorial [0].transform.GetChild (0).GetComponent<Text> ().color = Color.white;
		num = 0;

		for (int i = 1; i < tutorial.Count; i++) {
			tutorial [i].GetComponent<Image> ().sprite = tutorial [i].GetComponent<BoxAnimation> ().CorrectAnswerImage;
			tutorial [i].transform.GetChild (0).GetComponent<Text> ().color = (Color.black);
		}
	}

	/// <summary>
	/// The index is a parameter, so a later change to the num field does not alter which cell this
	/// marks 0.4 seconds on.
	/// </summary>
	IEnumerator EnableTutorialSelection (int num)
	{
		yield return new WaitForSeconds (.4f);
		tutorial [num].GetComponent<Image> ().sprite = tutorial [num].GetComponent<BoxAnimation> ().SelectedSprite;
		tutorial [num].transform.GetChild (0).GetComponent<Text> ().color = Color.white;
	}
	#region MONOBEHAVIOURS
	/// <summary>
	/// Runs the tutorial hand, starts the completion sequence once, and refreshes the hint label.
	/// </summary>
	void Update ()
	{
		// Once the hand is within minDistance, the next cell becomes the target and is lit after a
		// delay. At the last cell a single reset is started, which sends the loop back to the
		// first cell.
		if (isTutorial) {
			float distanceToTarget = Vector3.Distance (hand.transform.position, tutorial [num].transform.position);
			if ((distanceToTarget) > minDistance) {
				MoveHand ();
			} else {
				if (num + 1 < tutorial.Count) {
					num++;
					StartCoroutine (EnableTutorialSelection (num));

				} else if (!isTutorialResetting) {
					isTutorialResetting = true;
					StartCoroutine (ResetTutorial ());
				}

			}

		}

		#region Show Bonus Level PopUp SeperatelY
		// bonusPopUpCall is zeroed in Awake and raised here, so the completion sequence is
		// scheduled once per scene load. Invoke finds the method by its name string.
		if (!bonusLevelPopUp.activeInHierarchy && GameStatic.isAnsIsGiven == true && bonusPopUpCall == 0) {
			Invoke ("Call_I_Call_Grids_fall", 1f);
			bonusPopUpCall++;
		}

		#region To Manage Hint
		// Read every frame, so the label shows stored hint changes made by any code.
		if (PlayerPrefs.GetInt ("Hint") <= 1) {
			hint_no.text = PlayerPrefs.GetInt ("Hint") + " HINT";
		} else if (PlayerPrefs.GetInt ("Hint") > 1) {
			hint_no.text = PlayerPrefs.GetInt ("Hint") + " HINTS";
		}
		#endregion
	}


	/// <summary>
	/// Starts the fall animation by name. Daily puzzles return to the menu at once and are marked
	/// completed.
	/// </summary>
	void Call_I_Call_Grids_fall ()
	{
		StartCoroutine ("Call_Grids_fall");
		if (GameStatic.isFromDailyPuzzle) {
			Application.LoadLevel ("Menu");
			GameStatic.DailyPuzzleCompletedSuccessfully = true;
		}
		// Every fifth level, such as 5 or 10, asks for an interstitial unless adClicked equals 1.
		if (GameStatic.levelNumber > 0 && GameStatic.levelNumber % 5 == 0) {
			if (AdmobAdController.adClicked != 1) {
				AdmobAdController.Instance.Call_InterstitialAdWhenReady ();
			}
		}
	}
	#endregion
	// Call Grids Upside Down one after another
	IEnumerator Call_Grids_fall ()
	{
		// Walks from the last row and column back to (0, 0), starting a fall every 0.02 seconds; a
		// 3 × 3 grid starts nine falls over about 0.18 seconds.
		for (int i = grid - 1; i >= 0; i--) {
			for (int j = grid - 1; j >= 0; j--) {

				yield return new WaitForSeconds (0.02f);

				StartCoroutine (Grids_fall (Full_Matrix_Grid [i, j].gameObject));
			}
		}
		Invoke ("CallActiveBonus", 0.55f); //Show Level completion BonusPanel                     
	}
	// Turn one Boxset Grid Upside Down

	IEnumerator Grids_fall (GameObject g)
	{
		// Plays the cell's reverse animation. Cell (0, 0) starts last, so 1.1 seconds later its
		// turn sets isConfetti. The null check covers a cell destroyed during the wait, which
		// Unity reports as null.
		gridFallStarted = true;
		Vector3 prevPos = lower_obj.transform.position;
		g.GetComponent<Animator> ().enabled = true;
		g.GetComponent<Animator> ().SetBool ("isReverse", true);
		yield return new WaitForSeconds (1.1f);

		if (g != null) {
			if (g.GetComponent<BoxMatrix> ().i == 0 && g.GetComponent<BoxMatrix> ().j == 0) {
				GameStatic.isConfetti = true;
			}
		}
	}
	// Function To check whether to show BonusPopup or Stage Complete PopUp after completion of one level ..

	public void CallActiveBonus ()
	{   
		// Posts the stored score plus 2 points per answer letter, only when this is the furthest
		// unlocked level; a 6-letter answer posts Score + 12. The popups below add the same points
		// to the stored Score.
		if (PlayerPrefs.GetInt ("Level") == GameStatic.levelNumber) {
			int score = PlayerPrefs.GetInt ("Score") + GameStatic.AnswerForLevel.Length * 2;
			GamePlatformController.Instance.PostScore (score, GamePlatformController.LeaderboardID);
		}

		// On a level already passed it moves straight to the next level without a popup or award.
		// Otherwise the last level of a stage (levelNumber divisible by levelsPerStage) gets the
		// stage popup and every other level the bonus popup.
		if (PlayerPrefs.GetInt ("Level") > GameStatic.levelNumber) {
			GameStatic.levelNumber++;
			Application.LoadLevel (Application.loadedLevelName);
		} else {
	
			if (GameStatic.levelNumber % GameDataStorage.Instance.levelsPerStage != 0) {

				ActiveBonusPopUp ();   
			} else if (GameStatic.levelNumber % GameDataStorage.Instance.levelsPerStage == 0) {
				ActiveStageCOmpletionPopup ();
				GameStatic.currentStage++;

			}
		}

		boxSet.SetActive (false);
	}

	/// <summary>
	/// Shows the stage popup with its animated rocket, stage image and name, then awards points,
	/// one level and 3 hints, and unlocks an achievement.
	/// </summary>
	public void ActiveStageCOmpletionPopup ()
	{
		stageCompletePopUp.SetActive (true);
		StartCoroutine (RocketStageCompletePopUp (rocket));

		// With 20 levels per stage and a stored Level of 40, the index is 2; values past the last
		// stage image are clamped to the last one.
		int bonusImageIndex = PlayerPrefs.GetInt ("Level") / GameDataStorage.Instance.levelsPerStage;
		if (bonusImageIndex >= GameDataStorage.Instance.stageCount) {
			// Sets the stage image to the last if the current level is outside the data storage range.
			bonusImageIndex = GameDataStorage.Instance.stageCount - 1;
		}
		levelImage.sprite = GameDataStorage.Instance.levelImages [bonusImageIndex];

		// Uses the same index into allstages, with no clamp.
		stageCompletePopUp.gameObject.transform.GetChild (1).transform.Find ("StageText").GetComponent<Text> ().text = allstages [(PlayerPrefs.GetInt ("Level") / GameDataStorage.Instance.levelsPerStage)].ToUpper ();
		PlayerPrefs.SetString ("CurrentStage", allstages [(PlayerPrefs.GetInt ("Level") / GameDataStorage.Instance.levelsPerStage)]);

		// Awards only on the furthest level reached (levelNumber ≥ stored Level), and only while
		// AnswerForLevel is non-empty. AnswerForLevel is emptied afterwards, so a second call
		// awards nothing.
		if (GameStatic.AnswerForLevel.Length > 0 && GameStatic.levelNumber > PlayerPrefs.GetInt ("Level") - 1) {
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + GameStatic.AnswerForLevel.Length * 2);
			stageCompletePopUp.transform.GetChild (1).transform.Find ("TextNumber").GetComponent<Text> ().text = (PlayerPrefs.GetInt ("Score")).ToString ();
			if (GameStatic.levelNumber <= 20) {
				PlayerPrefs.SetInt ("1_20", PlayerPrefs.GetInt ("1_20") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 21 && GameStatic.levelNumber <= 40) {
				PlayerPrefs.SetInt ("21_40", PlayerPrefs.GetInt ("21_40") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 41 && GameStatic.levelNumber <= 60) {
				PlayerPrefs.SetInt ("41_60", PlayerPrefs.GetInt ("41_60") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 61 && GameStatic.levelNumber <= 80) {
				PlayerPrefs.SetInt ("61_80", PlayerPrefs.GetInt ("61_80") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 81 && GameStatic.levelNumber <= 100) {
				PlayerPrefs.SetInt ("81_100", PlayerPrefs.GetInt ("81_100") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 101 && GameStatic.levelNumber <= 120) {
				PlayerPrefs.SetInt ("101_120", PlayerPrefs.GetInt ("101_120") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 121 && GameStatic.levelNumber <= 140) {
				PlayerPrefs.SetInt ("121_140", PlayerPrefs.GetInt ("121_140") + GameStatic.AnswerForLevel.Length * 2);
			}
			// Each award also goes into a per-20-level bucket; levels above 140 add only to Score.
			GameStatic.AnswerForLevel = string.Empty;
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			PlayerPrefs.SetInt ("Hint", PlayerPrefs.GetInt ("Hint") + 3);

			NotificationBar.SharedNotificationBar.ShowNotification ("You received 3 hints!", null);

			// numLevels is the Level value before the increment; a stored Level of 40 with 20
			// levels per stage picks achievement index 40 / 20 - 1 = 1.
			int numLevels = PlayerPrefs.GetInt("Level") - 1;
			string nextAchievementToUnlock = GamePlatformController.Instance.achievementIdMap [numLevels / GameDataStorage.Instance.levelsPerStage - 1];
			Debug.Log ("Levels Cleared:" + numLevels + " Unlocked Achievement: " + nextAchievementToUnlock);
			GamePlatformController.Instance.UnlockAchievement(nextAchievementToUnlock, delegate(bool success) {
				Debug.Log("Achievement Post Status: " + success);
			});
		}

		secondCanvas.gameObject.SetActive (false);
	}

	/// <summary>
	/// Cycles the rocket sprites forever, one every 0.05 seconds plus one frame, wrapping to the
	/// first. It runs until the object is destroyed or the scene changes.
	/// </summary>
	IEnumerator RocketLevelCompletePopUp (Sprite[] spr)
	{
		int index = 0;
		while (true) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("Rocket").GetComponent<Image> ().sprite = spr [index];
			yield return new WaitForSeconds (0.05f);
			index++;
			if (index == spr.Length)
				index = 0;
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Same sprite cycle as the level popup, aimed at the stage popup's rocket.
	/// </summary>
	IEnumerator RocketStageCompletePopUp (Sprite[] spr)
	{
		int index = 0;
		while (true) {
			stageCompletePopUp.transform.GetChild (1).transform.Find ("Rocket").GetComponent<Image> ().sprite = spr [index];
			yield return new WaitForSeconds (0.05f);
			index++;
			if (index == spr.Length)
				index = 0;
			yield return new WaitForEndOfFrame ();
		}
	}

	//To show active Bonus Panel for normal level
	public void ActiveBonusPopUp ()
	{

		// Shows the level popup, picks its text, and awards points and one level, without the hint
		// bonus or achievement the stage popup gives.
		bonusLevelPopUp.SetActive (true);

		StartCoroutine (RocketLevelCompletePopUp (rocket));
		// The message is chosen from the stored Level before it is raised; 12 % 9 = 3 gives
		// "BRILLIANT !!". A Level of 0 keeps the popup's existing text.
		int textVal = PlayerPrefs.GetInt ("Level");
		if (textVal > 0 && textVal % 9 == 0) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text ="AWESOME !!";

		}
		if (textVal > 0 && textVal % 9 == 1) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "GOOD JOB !!";

		}
		if (textVal > 0 && textVal % 9 == 2) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "GREAT !!";

		}
		if (textVal > 0 && textVal % 9 == 3) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "BRILLIANT !!";
		}
		if (textVal > 0 && textVal % 9 == 4) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "EXCELLENT !!";
		}
		if (textVal > 0 && textVal % 9 == 5) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "FANTASTIC !!";
		}
		if (textVal > 0 && textVal % 9 == 6) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text =  "SUPERB !!";
		}
		if (textVal > 0 && textVal % 9 == 7) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "WONDERFUL !!";
		}
		if (textVal > 0 && textVal % 9 == 8) {
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("PopUpText").GetComponent<Text> ().text = "MARVELOUS !!";
		}
		// Same award rule as the stage popup: furthest level only, and once per answer.
		if (GameStatic.AnswerForLevel.Length > 0 && GameStatic.levelNumber > PlayerPrefs.GetInt ("Level") - 1) {

			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + GameStatic.AnswerForLevel.Length * 2);
			bonusLevelPopUp.transform.GetChild (1).transform.Find ("TextNumber").GetComponent<Text> ().text = (PlayerPrefs.GetInt ("Score")).ToString ();
			if (GameStatic.levelNumber <= 20) {
				PlayerPrefs.SetInt ("1_20", PlayerPrefs.GetInt ("1_20") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 21 && GameStatic.levelNumber <= 40) {
				PlayerPrefs.SetInt ("21_40", PlayerPrefs.GetInt ("21_40") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 41 && GameStatic.levelNumber <= 60) {
				PlayerPrefs.SetInt ("41_60", PlayerPrefs.GetInt ("41_60") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 61 && GameStatic.levelNumber <= 80) {
				PlayerPrefs.SetInt ("61_80", PlayerPrefs.GetInt ("61_80") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 81 && GameStatic.levelNumber <= 100) {
				PlayerPrefs.SetInt ("81_100", PlayerPrefs.GetInt ("81_100") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 101 && GameStatic.levelNumber <= 120) {
				PlayerPrefs.SetInt ("101_120", PlayerPrefs.GetInt ("101_120") + GameStatic.AnswerForLevel.Length * 2);
			} else if (GameStatic.levelNumber >= 121 && GameStatic.levelNumber <= 140) {
				PlayerPrefs.SetInt ("121_140", PlayerPrefs.GetInt ("121_140") + GameStatic.AnswerForLevel.Length * 2);
			}
			GameStatic.AnswerForLevel = string.Empty;
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
		}
		secondCanvas.gameObject.SetActive (false);
	}

	/// <summary>
	/// Advances the level and reloads this scene, whose Awake then builds the new level.
	/// </summary>
	public void PressSelectOnBonusLevelPopUp ()
	{
		bonusLevelPopUp.SetActive (false);
		StopCoroutine (RocketLevelCompletePopUp (rocket));
		GameStatic.levelNumber++;

		Application.LoadLevel (Application.loadedLevelName);

		boxSet.SetActive (true);
	
	}

	/// <summary>
	/// After a stage, the next level is entered through the PreLevel scene.
	/// </summary>
	public void PressSelectOnStageCompletionPopUp ()
	{
		stageCompletePopUp.SetActive (false);
		StopCoroutine (RocketStageCompletePopUp (rocket));
		GameStatic.levelNumber++;



		GameStatic.isFromGame = false;
		Application.LoadLevel ("PreLevel");

	}
	/// <summary>
	/// Reloads this scene with the same level number.
	/// </summary>
	public void RestartLevel()
	{
		if (MenuSceneController.isSoundOn) {
			SoundController.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundController.Instance.buttonTap);
		}
		Application.LoadLevel (Application.loadedLevelName);
	}
	/// <summary>
	/// Adding 1 and subtracting levelsPerStage goes back to the first level of the stage just
	/// finished; with 20 per stage, level 40 becomes 41 - 20 = 21.
	/// </summary>
	public void PressOnPlayAgain ()
	{
		if (MenuSceneController.isSoundOn) {
			SoundController.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundController.Instance.buttonTap);
		}
		stageCompletePopUp.SetActive (false);

		GameStatic.levelNumber++;
		GameStatic.levelNumber -= GameDataStorage.Instance.levelsPerStage;

		Application.LoadLevel ("GamePlay");
		boxSet.SetActive (true);
	}

	/// <summary>
	/// Returns to the scene in GameStatic.lastLevel and zeroes levelSceneEnterCount.
	/// </summary>
	public void PressOnBack ()
	{
		if (MenuSceneController.isSoundOn) {
			SoundController.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundController.Instance.buttonTap);
		}
		Application.LoadLevel(GameStatic.lastLevel);
		GameStatic.levelSceneEnterCount = 0;

	}

	/// <summary>
	/// Invoked 0.2 seconds after a hint throws away wrong taps; AnswerCheck animates them away and
	/// its tap list is emptied.
	/// </summary>
	void LateCall_RedBlinkAnim ()
	{
		gameObject.GetComponent<AnswerCheck> ().AnswerIngFallsAndSelectionFalls ();

		gameObject.GetComponent<AnswerCheck> ().tapObjects.Clear ();
	}
	// The core function to calculate and give Hint To User ...

	public void PressOnHint ()
	{
		// Read before anything changes; the label at the end shows this pre-hint count until
		// Update refreshes it next frame.
		int hintsLeft = PlayerPrefs.GetInt ("Hint");

		// A press refused here does not update lastHintUseTime, so the wait is measured from the
		// last accepted press.
		if (Time.time - lastHintUseTime < minTimeBetweenHintUsage || hintNotReady) {
			return;
		}
		lastHintUseTime = Time.time;

		if (MenuSceneController.isSoundOn) {
			SoundController.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundController.Instance.buttonTap);
		}

		bool canRemove = true;

		// With no hints left, the grid is hidden and the free-hints popup opens instead.
		if (hintsLeft <= 0) {
			boxSet.SetActive (false);
			freeHIntsPopUp.GetComponent<PopupController>().Open() ;


		}
		// Only when anserCount is not zero, give Hint ...

		else if (ansCount >= 0 && hintsLeft > 0 && GameStatic.isQuestionset) {

			// A hint also ends the tutorial.
			PressTutorial ();

			int hcount;
			int k;

			hcount = 0;
			// The scan walks tapObjects from the end to find where the taps stop matching
			// selectedAnswerList; count_to_go marks how much of the selection to keep. Taps [A, B]
			// with selection [A, B] give 2; taps [A, B, X] give -1 at once, since X is not the
			// last selection.
			k = gameObject.GetComponent<AnswerCheck> ().tapObjects.Count - 1;
			int count_to_go = -1;
			for (int j = gameObject.GetComponent<AnswerCheck> ().tapObjects.Count - 1; j >= 0; j--) {

				if (j == k) {
					if (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count != 0 && gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetInstanceID () == gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count - 1].gameObject.GetInstanceID ()) {
						hcount = gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count - 1;
						count_to_go = gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count - 1;
					} else {
						count_to_go = (hcount - 1);
						break;
					}
				} else {

					if (hcount > 0 && gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetInstanceID () == gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [hcount - 1].gameObject.GetInstanceID ()) {
						count_to_go = gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count;
						hcount--;
					} else if (hcount > 0 && gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetInstanceID () != gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [hcount - 1].gameObject.GetInstanceID ()) {
						count_to_go = hcount;
						break;
					}

				}
			}


			// Only when the taps differ from the selection: selections are dropped from the end
			// down to count_to_go, stopping early at a hinted cell. Taps no longer selected are
			// flagged as wrong and cleared 0.2 seconds later.
			if (gameObject.GetComponent<AnswerCheck> ().tapObjects.Count > 0 && gameObject.GetComponent<AnswerCheck> ().tapObjects.Count != gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count) {
				for (int j = gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count - 1; j >= 0; j--) {

					if (j == count_to_go) {
						break;
					}

					if (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [j].gameObject.GetComponent<BoxAnimation> ().isPressingHint) {
						
						break;
					}
					gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Remove (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [j].gameObject);
				}

				for (int j = 0; j < gameObject.GetComponent<AnswerCheck> ().tapObjects.Count; j++) {

					if (!ExistsInList (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList, gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject) && (!gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetComponent<BoxAnimation> ().isPressingHint)) {


						gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetComponent<BoxAnimation> ().isAnswered = false;
						gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetComponent<BoxAnimation> ().isSelected = true;
						gameObject.GetComponent<AnswerCheck> ().tapObjects [j].gameObject.GetComponent<BoxAnimation> ().isCorrect = false;

					}
				}

				// canRemove false keeps the hinted cell out of tapObjects, which is about to be
				// cleared.
				Invoke ("LateCall_RedBlinkAnim", 0.2f);
				canRemove = false;
			}

			// With nothing selected, the hint goes to the first answer character that is a letter
			// A to Z. Otherwise it goes to the cell after the last selection, or after the last
			// hinted cell plus the selections made since. With 2 hinted cells, the last at index
			// 1, and 3 selections, the result is 1 + (3 - 2) + 1 = 3.
			if (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count == 0) {
				for (int r = 0; r < GameStatic.dashCompare.Length; r++) {
					if (ExistsInListString (all_new_char, GameStatic.dashCompare [r].ToString ().ToUpper ())) {
						hintCount = r;
						break;
					}

				}
			} else {
				if (GameStatic.hintedBox.Count == 0) {
					hintCount = onlyAnswer.IndexOf (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count - 1]) + 1;
				} else {
					hintCount = onlyAnswer.IndexOf (GameStatic.hintedBox [GameStatic.hintedBox.Count - 1]) + (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count - GameStatic.hintedBox.Count) + 1;
				}
			}

			// When every answer cell is already covered, nothing happens and no hint is spent.
			if (hintCount < onlyAnswer.Count) {
				// hintedBox becomes the current selection plus the new cell, so the next hint
				// starts from here.
				GameStatic.hintedBox.Clear ();
				for (int hintListCount = 0; hintListCount < gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count; hintListCount++) {
					GameStatic.hintedBox.Add (gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [hintListCount].gameObject);	
				}
				GameStatic.hintedBox.Add (onlyAnswer [hintCount].gameObject);

				// The revealed cell is locked: its collider is off and it is marked hinted,
				// selected and correct.
				onlyAnswer [hintCount].gameObject.GetComponent<BoxCollider> ().enabled = false;
				onlyAnswer [hintCount].gameObject.GetComponent<BoxAnimation> ().hintAnimCount = 0;
				onlyAnswer [hintCount].gameObject.GetComponent<BoxAnimation> ().isHinted = true;
				onlyAnswer [hintCount].gameObject.GetComponent<BoxAnimation> ().isPressingHint = true;
				onlyAnswer [hintCount].gameObject.GetComponent<BoxAnimation> ().isSelected = true;
				onlyAnswer [hintCount].gameObject.GetComponent<BoxAnimation> ().isCorrect = true;
				gameObject.GetComponent<AnswerCheck> ().answer += onlyAnswer [hintCount].gameObject.transform.GetChild (0).GetComponent<Text> ().text.ToUpper ();
				gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Add (onlyAnswer [hintCount].gameObject);
				if (canRemove) {
					gameObject.GetComponent<AnswerCheck> ().tapObjects.Add (onlyAnswer [hintCount].gameObject);
				}
				gameObject.GetComponent<AnswerCheck> ().isToBeReset.Add (onlyAnswer [hintCount].gameObject);
				gameObject.GetComponent<AnswerCheck> ().lastObject = onlyAnswer [hintCount].gameObject;

				// The answer string is rebuilt from the whole selection in order, and every
				// selected cell is locked as well.
				gameObject.GetComponent<AnswerCheck> ().answer = string.Empty;
				for (int j = 0; j < gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count; j++) {
					gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [j].gameObject.GetComponent<BoxAnimation> ().isPressingHint = true;
					gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [j].gameObject.GetComponent<BoxCollider> ().enabled = false;
					gameObject.GetComponent<AnswerCheck> ().answer += gameObject.GetComponent<AnswerCheck> ().selectedAnswerList [j].gameObject.transform.GetChild (0).GetComponent<Text> ().text;
				
				}
				hintCount++;
				ansCount--;
				// Costs one hint.
				PlayerPrefs.SetInt ("Hint", hintsLeft - 1);
				if (gameObject.GetComponent<AnswerCheck> ().tapObjects.Count > 0 && gameObject.GetComponent<AnswerCheck> ().tapObjects.Count != gameObject.GetComponent<AnswerCheck> ().selectedAnswerList.Count) {
					canRemove = false;
					gameObject.GetComponent<AnswerCheck> ().tapObjects.Clear ();
				}

			}
		}
		if (hintsLeft <= 1) {
			hint_no.text = hintsLeft + " HINT";
		} else if (hintsLeft > 1) {
			hint_no.text = hintsLeft + " HINTS";
		}

	}

	/// <summary>
	/// Opens the free-hints popup and hides both the grid and the second canvas.
	/// </summary>
	public void PressOnFreeHint ()
	{
		boxSet.SetActive (false);
		secondCanvas.gameObject.SetActive (false);
		freeHIntsPopUp.GetComponent<PopupController>().Open() ;
	}

	/// <summary>
	/// Undoes PressOnFreeHint: closes the popup and shows the second canvas and grid again.
	/// </summary>
	public void PressCrossTriviaStore ()
	{
		freeHIntsPopUp.GetComponent<PopupController>().Close() ;
		secondCanvas.gameObject.SetActive (true);
		boxSet.SetActive (true);
	}
	/// <summary>
	/// Closes the free-hints popup and shows the grid; the second canvas is left as it is.
	/// </summary>
	public void PressCrossFreeHintPopUp ()
	{
		if (MenuSceneController.isSoundOn) {
			SoundController.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundController.Instance.buttonTap);
		}
		freeHIntsPopUp.GetComponent<PopupController>().Close() ;
		boxSet.SetActive (true);
	}

	/// <summary>
	/// Linear scan using Unity's object equality; false for an empty list.
	/// </summary>
	bool ExistsInList (List<GameObject> gol, GameObject item)
	{
		int cont = 0;
		for (; cont < gol.Count; cont++) {
			if (gol [cont] == item)
				break;
		}
		if (cont < gol.Count)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Linear scan by string value; a null item matches an unfilled null slot.
	/// </summary>
	bool ExistsInListString (string[] gol, string item)
	{
		int cont = 0;
		for (; cont < gol.Length; cont++) {
			if (gol [cont] == item)
				break;
		}
		if (cont < gol.Length)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Returns the string unchanged.
	/// </summary>
	string LineBreak (string str)
	{
		return str;
	}

	/// Special transition animation, the tile will be animated from its current position to its new container.
	public void TransitionAnimateOver (RectTransform letterTileRectT, RectTransform wordTileRectT, Tween.OnTweenFinished onTweenFinished)
	{
		// The speed value goes to the Tween calls as is.
		float kAnimSpeed = 400f;

		// SetParent keeps the world position by default, so the tile starts its flight from where
		// it was shown.
		letterTileRectT.SetParent (animationContainer);

		// The ratios make the rendered size equal tileSize; a 100-wide tile with tileSize 50 is
		// scaled to 0.5.
		float scaleXRatio = tileSize / letterTileRectT.rect.width;
		float scaleYRatio = tileSize / letterTileRectT.rect.height;
		Tween.ScaleX (letterTileRectT, Tween.TweenStyle.EaseOut, letterTileRectT.localScale.x, scaleXRatio, kAnimSpeed, Tween.LoopType.None);
		Tween.ScaleY (letterTileRectT, Tween.TweenStyle.EaseOut, letterTileRectT.localScale.y, scaleYRatio, kAnimSpeed, Tween.LoopType.None);
		Tween.PositionX (letterTileRectT, Tween.TweenStyle.EaseOut, letterTileRectT.position.x, wordTileRectT.position.x, kAnimSpeed, false, Tween.LoopType.None);

		// Only the Y tween carries the finish callback, so onTweenFinished runs once, when that
		// tween ends.
		Tween.PositionY (letterTileRectT, Tween.TweenStyle.EaseOut, letterTileRectT.position.y, wordTileRectT.position.y, kAnimSpeed, false, Tween.LoopType.None).SetFinishCallback (onTweenFinished);

	}
	#endregion
}
