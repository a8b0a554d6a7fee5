/*
 * Builds a square letter grid for the current level. It finds the level's question record in the
 * loaded database section and places the uppercased answer letters on the cells named by the
 * record's pattern. It then creates one box per cell under this object's GridLayoutGroup, one
 * every 0.03 seconds. Cells the answer does not reach are filled first from a fixed letter string
 * and then with random letters A–Z. Call_PlacingAllThings starts the build and the boxes are
 * collected in wholeAnswer in row-major order; disabling the object destroys every child but the
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PutWordsIntoGrid : MonoBehaviour {
    /// <summary>
    /// Grid side length; the matching record's grid value replaces it, and only values 2 to 8
    /// produce any boxes.
    /// </summary>
    public int size;
    string answerPosition = string.Empty;
    /// <summary>
    /// Template cloned once per cell; it needs a BoxMatrix component and a first child carrying a
    /// Text.
    /// </summary>
    public GameObject eachBox;
	private string[] levelChar;
    private char[] allCharacters;
    private string[] all_new_char;
	/// <summary>
	/// All answer words of the level, uppercased and joined with no separator; reset at the start
	/// of each build.
	/// </summary>
	public string answer3X3 = string.Empty;
    /// <summary>
    /// Compared with each record's parsed level field to pick the question for this grid.
    /// </summary>
    public int level_num;
    /// <summary>
    /// The same uppercased words, each followed by a space, for example answers "cat" and "dog"
    /// give "CAT DOG ".
    /// </summary>
    public string blockString;

    /// <summary>
    /// Boxes in creation order, so the box for row i and column j sits at index i * size + j.
    /// </summary>
    public List<GameObject> wholeAnswer;

    /// <summary>
    /// Sprite put on blockOrQuestion's Image only when the record's qtype is "Q"; otherwise that
    /// Image keeps its current sprite.
    /// </summary>
    public Sprite blockOrQues;
    public GameObject blockOrQuestion;
    public void Call_PlacingAllThings()
    {
        StartCoroutine("PlacingAllThings");
    }
    void OnEnable()
    {
		
    }
	IEnumerator PlacingAllThings()
	{
        // Checked once per frame, so the build only proceeds once the object is active in the
        // hierarchy.
        while (!gameObject.activeInHierarchy)
            yield return null;

        // Cleared first so a repeated build does not append to the previous level's answers or
        // boxes.
        answer3X3 = string.Empty;
        blockString = string.Empty;
        wholeAnswer = new List<GameObject>();

        allCharacters = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
        all_new_char = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        //1 - 100
        levelChar = new string[]{
               "P","","E","T","DO","","Y","RP","OA","","","YO","","TE","BOD","AU","UI","E","E","T", //Word 20
               //21-40
"","TW","E","RE","","KY","E","EG","","A","I","E","ADA","AS","F","OAB","DA","BI","OD","DT"
//41-50
,"RBG","R","","AB","UB","TA","","","","","R",
			//51-60
		   "","PS","L","","","I","A","","","P",
          //61-70
"IP","P","D","JU","ONS","AS","","AF","I","R"
            //71-80
            ,"ESRE","POA","SD","DD","DIT","MOV","WNUTI","NG","EST","W"
            //81-90
            ,"","B","GARI","AB","GIF","TEI","OEPI","","RMEV","ASE"
            //91-100
            ,"K","LINE","ETE","SCRY","ACOLO","SH","S","KID","IMLEAL",""
//101-110
,"OCK","SU","SE","AM","ES","A","SF","YLTL","SIOC","OKS"
//111-120
,"SKLLY","CICK","M","E","LOV","A","CKIN","P","FAKE","SATTCRY"
//121-130
,"WRSST","NGIBI","SLIIB","RCKRDD","S","","LGOOWIE","SHEVID","NTITMR","AE"
//131-140
,"BES","FIAR","PLKWO","SU","RECH","GUDNS","CASIDHS","FREO","OS",""
//141-150
,"CSRHYE","FYYEMALSS","S","CSL","UER","SD","UYW","AASA","RABIID","WOH"
//151-160
,"SE","PPLS","UPEAK","SKAEST","CSHS","SD","GASSH","P","SI","KISSHD"
//161-170
,"OTA","OLA","R","ETBA","CAOD","TERY","IVOG","UE","ACEMIT","CPELHAAT"
//171-180
,"EDDOATL","SADAO","HO","LITH","LLSHUE","OAOPS","UDS","UCAA","S","FOW"
//181-190
,"RP","UKGI","P","SOMFTASYM","D","VOIECESO","UNFOEUI","BUGFIEARE","TKSU","MIRU"
//191-200
,"ODELEKF","ESTC","OCGO","AA","EACREH","LTAR","MEYAP","AMEUDE","","SIHGTIK"
//201-210
,"SUERLO","SOS","VDY","NCR","OI","PS","SRE","HTS","ACO","CHPIPUOI"
//211-220
,"UHCKS","VI","DL","IOCMKIET","FOULHI","JUYOSTIC","WAMED","LVED","CUKJALA","APYPSRN"
//221-230
,"WMODA","CHWIEOSFMDA","RVNOODEN","BOLERGN","WAPLTTH","LNONG","GLAO","SI","POGOD","OLDA"
//231-240
,"GTHGUN","CKUL","GNEESLOWA","PS","U","ATOLKAD","","NAYUFSE","O","RILCHE"
//241-250
,"DO","O","BOK","FRII","RU","RENTVECLARO","MCTOREO","ET","WEUEANK","FY"
//251-260
,"WTSL","SBU","FAISKRWAK","LEAIXES","RKFE","OERUDI","CFOOSWRRIK","BFUNDRPAP","CWRE","OOSO"
//261-270
,"POU","EIKUA","YPO","HG","","VINIL","","PAD","PAIVDAE","GAR"
//271-280
,"ED","SSDRIA","EAE","AU","SWDGS","PERA","IO","ODE","WIDEL","DOECL"
//281-290
,"LPOK","A","SS","DOTEAIEU","","DAOO","I","CBAYBS","YEIDI","OAMGGS"
//291-300
,"O","SLOO","RAIOL","","","KSTOHP","ADOMAN","EEPAL","","","NWNGO",
			//301-310
			"SSAE","","FILIN","CBHBT","LLSA","CRYOW","SVT","","DHLP","BIA"
			//311-320
			,"EW","RSEY","RI","OPK","RI","SAD","","","TAD","UO"
			//321-330
			,"EDY","B","ET","P","OOO","DOPMI","ATSAV","A","EU","PR"
			//331-340
			,"A","KUCLF","AS","EWATS","BALKI","TRIMFE","GHYIM","SP","","T"
			//341-350
			,"PJUNG","A","JOB","H","D","","SNG","PERY","EOB","AOMBABR"
			//351-360
			,"IBS","WSO","ET","SCSO","VE","COOK","U","D","FSHNSA","AA"
			//361-370
			,"NPIID","VIDRE","IAT","PT","SIOP","ADUBBE","AEMPT","ECOR","EBL","PUILL"
			//371-380
			,"HEALVBYVE","SMCEESNTL","SAIX","OLECH","SRHMSL","TEO","OFREG","AWHRRAUED","STPPPBGETAECHE","UDTUTEPIDE"
			//381-390
			,"ODGGXAI","KPILL","DUDR","DF","EFINSAEAYX","FREDDP","KBD","TEIEWRKDKDVEBO","VGASOLSKBE","SPMILA"
			//391-400
			,"SHVAPGHOGAN","LEDVAOEDVL","LTEM","GAEGARYM","OPYACE","JYL","FEUL","CWAHOPMMDT","DDDDDD","DDDDDDDD"
};

        // Sized from the current size only as a starting value; a matching record replaces it, and
        // with no match the answer stays empty and no letters are placed.
        string[] pattern = new string[size * size];
        int section = GameStatic.CurrentLevelSection;
        // Scans the question indices of the current section, from stageIdArray[section] up to but
        // not including stageIdArray[section + 1].
        for (int q = LoadDatabase.stageIdArray[section]; q < LoadDatabase.stageIdArray[section + 1]; q++)
        {
            // The level field is parsed as an integer, so a non-numeric value throws a
            // FormatException here.
            if (int.Parse(LoadDatabase.allQuestionsList[q].level) == level_num)
            {
                if (LoadDatabase.allQuestionsList[q].qtype == "Q")
                    blockOrQuestion.GetComponent<Image>().sprite = blockOrQues;
                // If several records match, grid and pattern come from the last one while their
                // answers keep accumulating.
                size = int.Parse(LoadDatabase.allQuestionsList[q].grid);
                // Splits on commas; each entry is read below as a two-digit cell code.
                pattern = LoadDatabase.allQuestionsList[q].pattern.Split(","[0]);
                for (int c = 0; c < LoadDatabase.allQuestionsList[q].answer.Count; c++)
                {
                    answer3X3 += LoadDatabase.allQuestionsList[q].answer[c].ToUpper();
                    blockString = blockString + LoadDatabase.allQuestionsList[q].answer[c].ToUpper() + " ";
                }
            }
        }
        string answer = answer3X3;
        string[,] twoD = new string[size, size];
        // Letter k goes to the cell named by pattern entry k, so the pattern needs at least as
        // many entries as the answer has letters.
        for (int k = 0; k < answer.Length; k++)
        {
            // First digit is the row, second the column: "12" puts the letter at row 1, column 2;
            // a later letter naming the same cell overwrites the earlier one.
            int row = int.Parse(pattern[k].Substring(0, 1));
            int col = int.Parse(pattern[k].Substring(1, 1));
            twoD[row, col] = answer[k].ToString();
        }

        // The size blocks differ only in cell size and spacing, shrinking cells as the grid grows;
        // sizes 2 to 4 leave the spacing at whatever value the component already has.
        if (size == 2)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(60, 60);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    // Each clone is activated, parented here, and its local scale reset to one,
                    // since SetParent keeps the world scale by default.
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    // The box is told its own row i and column j.
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    // Cells with no answer letter get empty text so the fill passes below can find
                    // them.
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    // Boxes appear one at a time; a 3×3 grid takes about 0.27 seconds, an 8×8 grid
                    // about 1.9 seconds.
                    yield return new WaitForSeconds(.03f);
                }
            }
        }
        if (size == 3)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(40, 40);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    yield return new WaitForSeconds(.03f);
                }
            }
        }
        if (size == 4)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(27f, 27f);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    yield return new WaitForSeconds(.03f);
                }
            }
        }
        // From size 5 upward the spacing is set as well, tightening the gaps as the cells shrink.
        if (size == 5)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(24, 24);
            GetComponent<GridLayoutGroup>().spacing = new Vector2(2, 2);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    yield return new WaitForSeconds(.03f);
                }
            }
        }
        if (size == 6)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(20, 20);
            GetComponent<GridLayoutGroup>().spacing = new Vector2(2, 2);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    yield return new WaitForSeconds(.03f);
                }
            }
        }

        if (size == 7)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(17.5f, 17.5f);
            GetComponent<GridLayoutGroup>().spacing = new Vector2(1, 1.5f);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    yield return new WaitForSeconds(.03f);
                }
            }
        }

        if (size == 8)
        {
            GetComponent<GridLayoutGroup>().cellSize = new Vector2(14.8f, 14.8f);
            GetComponent<GridLayoutGroup>().spacing = new Vector2(1.5f, 1.5f);
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    GameObject gameObj = Instantiate(eachBox);
                    gameObj.SetActive(true);
                    gameObj.transform.SetParent(transform);
                    gameObj.transform.localScale = Vector3.one;
                    gameObj.GetComponent<BoxMatrix>().i = i;
                    gameObj.GetComponent<BoxMatrix>().j = j;
                    wholeAnswer.Add(gameObj);
                    if (twoD[i, j] != null)
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = twoD[i, j].ToUpper();
                    else
                        gameObj.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                    yield return new WaitForSeconds(.03f);
                }
            }
        }
        // Counts every empty cell met, whether or not the fixed string still has a character for
        // it.
        int indexVal = 0;
        // Characters handed out in order to the empty cells, top-left first.
        string charAry = "XYZMANOSSDFJFMFHKFH";
        for (int i = 0; i < wholeAnswer.Count; i++)
        {
            if (wholeAnswer[i].gameObject.transform.GetChild(0).GetComponent<Text>().text == string.Empty)
            {
                // Once indexVal passes the end of the string, further empty cells stay empty and
                // are left for the random pass.
                if (indexVal < charAry.Length)
                {
                    wholeAnswer[i].gameObject.transform.GetChild(0).GetComponent<Text>().text = charAry[indexVal].ToString().ToUpper();
                }
                indexVal++;
            }
        }
        // Any cell still empty after the fixed string runs out gets a random letter.
        for (int i = 0; i < wholeAnswer.Count; i++)
        {
            if (wholeAnswer[i].gameObject.transform.GetChild(0).GetComponent<Text>().text == string.Empty)
            {
                // Random.Range with int arguments excludes the maximum, giving 0 to 25, exactly
                // the indices of allCharacters.
                int rand = Random.Range(0, 26);
                wholeAnswer[i].gameObject.transform.GetChild(0).GetComponent<Text>().text = allCharacters[rand].ToString().ToUpper();
            }
        }
    }
    void OnDisable()
    {
        // Starting at 1 keeps child 0; Destroy takes effect at the end of the frame, so childCount
        // and the indices do not shift during this loop.
        for (int i = 1; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
