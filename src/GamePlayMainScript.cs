/*
 * Runs one riddle screen of a word-guessing game. SetUpGame reads the riddle, answer and hint for
 * riddleIndex from AlwaysActiveScript.xmlHolder, builds a shuffled letter keyboard in
 * PlaceCharacters, spawns the answer slots in PlaceLetterRows and wraps the riddle text to a fixed
 * width. Update turns every press and release on the same collider into one action: typing a key
 * into the first empty slot, clearing a slot, buying the hint, a letter or the whole answer, or
 * leaving for the shop, the progress screen or the next riddle. Typed and bought letters gather in
 * the static characterOrder, and the riddle is won when it equals riddleToGuess. Progress,
 * diamonds and score live in PlayerPrefs, and three timed fade animations started by purchases run
 * from Update.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class GamePlayMainScript : MonoBehaviour
{
    /// <summary>
    /// Letters placed so far by keys or by the letter purchase, kept in slot order. A riddle counts
    /// as solved when it equals riddleToGuess. SetUpGame clears it before SetLetterCoordinates
    /// runs, because that method appends to it for riddles already solved.
    /// </summary>
    public static string characterOrder = string.Empty;
    /// <summary>
    /// The answer with every apostrophe, space and hyphen dropped, built in SetUpGame; for example
    /// "DON'T STOP-IT" becomes "DONTSTOPIT". Slots holding those three characters are fixed and are
    /// never typed into.
    /// </summary>
    public static string riddleToGuess = string.Empty;
    /// <summary>
    /// Key transforms. Children 4 and 5 of each key both get the letter text, and child 4 is the
    /// one read back. A key's index in this array is what a filled slot stores in its child 3.
    /// </summary>
    public Transform[] keyboardButtons;
    /// <summary>
    /// Parent of the answer slots. In each slot child 2 shows the character and child 3 holds, as
    /// text, the keyboardButtons index of the key that filled it, or is empty when no key did.
    /// </summary>
    public Transform solution;
    /// <summary>
    /// Set when the key-press scan finds a free slot, which ends the scan.
    /// </summary>
    bool emptyFound;

    /// <summary>
    /// Scan position in solution for the next key press. It is reset to 0 after each placement and
    /// each removal, and is left at solution.childCount when a scan finds no empty slot, so later
    /// presses place nothing until a slot is cleared.
    /// </summary>
    int j; //brojac

    public Transform continueButton;
    public Transform gamePlayScreen;
    public Transform progressScreen;
    public Transform gameInProgress;
    public Transform gameFinished;
    public Transform backButton;

    /// <summary>
    /// Collider hit by the last press; a release counts as a tap only on this same transform.
    /// </summary>
    Transform tempTransform;

    /// <summary>
    /// Stored progress for the current language: the index of the first unsolved riddle. Rewards
    /// are paid only while it equals riddleIndex.
    /// </summary>
    int currentRiddleID;
    /// <summary>
    /// Balance read from "CG" for the header text when the screen is set up or enabled.
    /// </summary>
    int currentGold;

    public TextMesh diamonds, diamondsWon;
    public Transform solveButton, hintButton, randomCharacterButton, notEnoughDiamonds, keyboard, hintDialog, backHintDialog, backNotEnoughDialog;


    /// <summary>
    /// Texts of child nodes 0, 1 and 2 of the riddle's node in xmlHolder: riddle, answer and hint.
    /// </summary>
    string answerFromXML;
    string riddleFromXML;
    string hintFromXML;

    /// <summary>
    /// Cloned once per answer character; clones are parented to letterParent so Continue and Back
    /// can destroy them before the next set-up.
    /// </summary>
    public GameObject letterPrefab;

    public GameObject letterParent;

    /// <summary>
    /// Keyboard rows of seven keys each. row3 is shown only for the long layout of 21 keys.
    /// </summary>
    public Transform row1;
    public Transform row2;
    public Transform row3;

    /// <summary>
    /// Filler pools. PlaceCharacters picks one by the "FLAG" preference: 1 French, 2 Spanish, 3
    /// Russian, 4 Bulgarian, 5 Croatian, 6 Malay, 7 Italian, 8 Dutch, 9 Polish, 10
    /// portuguesehKeyboard, 11 Serbian, 12 Turkish, and any other value English. It then draws
    /// random extra keys from that pool.
    /// </summary>
    string[] englishKeyboard = { "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Z", "X", "C", "V", "B", "N", "M" };

    string[] serbianKeyboard = { "Q", "W", "E", "R", "T", "Z", "U", "I", "O", "P", "Š", "Đ", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Č", "Ć", "Ž", "Y", "X", "C", "V", "B", "N", "M" };
    string[] croatianKeyboard = { "Q", "W", "E", "R", "T", "Z", "U", "I", "O", "P", "Š", "Đ", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Č", "Ć", "Ž", "Y", "X", "C", "V", "B", "N", "M" };

    string[] russianKeyboard = { "Й", "Ц", "У", "К", "Е", "Н", "Г", "Ш", "Щ", "З", "Х", "Ф", "Ы", "В", "А", "П", "Р", "О",
                  "Л", "Д", "Ж", "Э", "Ё", "Я", "Ч", "С", "М", "И", "Т", "Ь", "Б", "Ю", "Ъ"};

    string[] bulgarianKeyboard = { "Ы", "У", "Е", "И", "Ш", "Щ", "К", "С", "Д", "З", "Ц", "Ь", "Я", "А", "О", "Ж", "Г", "Т",
                  "Н", "В", "М", "Ч", "Ю", "Й", "Ъ", "Э", "Ф", "Х", "П", "Р", "Л", "Б" };
    string[] frenchKeyboard = { "A", "Z", "E", "R", "T", "Y", "U", "I", "O", "P", "Q", "S", "D", "F", "G",
                  "H", "J", "K", "L", "M", "W", "X", "C", "V", "B", "N" };

    string[] polishKeyboard = { "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Z", "X", "C", "V", "B", "N", "M" };

    string[] portuguesehKeyboard = { "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Z", "X", "C", "V", "B", "N", "M" };

    string[] italianKeyboard = { "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Z", "X", "C", "V", "B", "N", "M" };

    string[] spanishKeyboard = { "Q", "W", "E", "R", "T", "Y", "U", "I", "O", "P", "A", "S", "D", "F", "G",
                  "H", "J", "K", "L", "Ñ","Z", "X", "C", "V", "B", "N", "M" };

    /// <summary>
    /// "I" and "J" each appear twice in this pool, so a random pick lands on either of them twice
    /// as often as on any other letter.
    /// </summary>
    string[] dutchKeyboard = { "A", "B", "C", "D", "E", "F", "G",
                  "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R",
                  "S", "T", "U", "V", "W", "X", "Y", "Z", "I", "J", "È", "Ê", "É" };

    string[] malayKeyboard = { "A", "B", "C", "D", "E", "F", "G",
                  "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R",
                  "S", "T", "U", "V", "W", "X", "Y", "Z" };

    string[] turkishKeyboard = { "A", "B", "C", "Ç", "D", "E", "F", "G",
                  "Ğ", "H", "I", "İ", "J", "K", "L", "M", "N", "O",
                  "Ö", "P", "R", "S", "Ş", "T", "U", "Ü", "V", "Y", "Z" };

    /// <summary>
    /// The riddle text and its shadow are placed at startPosition on each set-up. The shadow sits
    /// 0.011 to the right and 0.02 below the text.
    /// </summary>
    public Transform textTransform;
    public TextMesh textMesh;

    public float startPosition;
    public float cameraBounds_x;

    public Transform textShadowTransform;
    public TextMesh textShadow;

    /// <summary>
    /// Width of the current word and running width of the current line, used while the riddle text
    /// is wrapped.
    /// </summary>
    float size;
    float startSize;
    /// <summary>
    /// Wrapped riddle text built word by word in SetUpGame.
    /// </summary>
    string stringToReturn;
    string theText;

    public TextMesh riddleTitle, riddleTitleShadow;
    public Text hintText;

    /// <summary>
    /// Index of the riddle node in xmlHolder shown now. Continue advances it, and it is compared
    /// with currentRiddleID to tell the playable riddle from one already solved.
    /// </summary>
    public static int riddleIndex;

    public Transform notEnoughDiamonds1, notEnoughDiamonds2, backNotEnoughDialog1, backNotEnoughDialog2;

    /// <summary>
    /// Line width limit for the riddle text, set to 5 in SetUpGame.
    /// </summary>
    float max_size;

    public Transform shopFromHEader;
    public Transform shopScreen;
    public PlaySounds pS;

    public Transform shareInstagram, shareFacebook, shareTwitter, shareVK;


    /// <summary>
    /// Set once the hint is paid for on this riddle, so later hint taps open the dialog without a
    /// charge. SetUpGame clears it for each riddle.
    /// </summary>
    bool otvorioHint;

    public Transform goToShop, goToShop1, goToShop2;
    public Material mat;
    public Font font;
    public Material mat1;
    public Font font2;
    /// <summary>
    /// Tutorial overlays, used only while the "TUTA" preference is 0, and the colliders that move
    /// between them.
    /// </summary>
    public Transform tuta1, tuta2, tuta3, tuta4, tuta5;
    public Transform tuta1Button, tuta2Button, tuta3Button, tuta4Button, tuta5Button;

    /// <summary>
    /// SetUpGame copies the title here before it appends " #n". Continue and Back write it back, so
    /// the suffix is added to the bare title each time, for example "Riddle" becoming "Riddle #3"
    /// rather than "Riddle #2 #3".
    /// </summary>
    public static string tempString; //u temu stringu je cuvan title riddle-a

    /// <summary>
    /// Receives the progress, achievement and score calls made when a riddle is solved or a hint or
    /// letter is bought.
    /// </summary>
    public GPlaySkripta gPS;

    /// <summary>
    /// Floating marker moved and faded by FadeOutDiamond after the hint purchase.
    /// </summary>
    public Transform diamondFadeout;
    //150 - Diamond 2 Less
    bool diamondFadeoutYes;

    /// <summary>
    /// Marker moved and faded by FadeOutDiamond1 after the solve purchase.
    /// </summary>
    public Transform diamondFadeout1;

    bool diamondFadeoutYes1;

    /// <summary>
    /// Marker moved and faded by FadeOutDiamond2 after the letter purchase.
    /// </summary>
    public Transform diamondFadeout2;
    //50 - Diamond 2 Less For Letter

    bool diamondFadeoutYes2;

    /// <summary>
    /// Seconds left on each of the three fade animations. Every purchase sets its own timer back to
    /// 0.5 before starting.
    /// </summary>
    float time = 0.5f;
    float time1 = 0.5f;
    float time2 = 0.5f;

    /// <summary>
    /// Set when this visit advanced the stored progress. Back then calls the activity's
    /// CallInterstitial before leaving, and clears the flag.
    /// </summary>
    bool resio;

    /// <summary>
    /// Index of the key highlighted in the first tutorial step, kept so the next key press can undo
    /// that highlight.
    /// </summary>
    int ibrojac;

    public Transform diamondHolder;
    public Transform arrow;

    /// <summary>
    /// Shown by Continue in place of the game screen once riddleIndex is the last node in
    /// xmlHolder.
    /// </summary>
    public GameObject nextRiddleGameScreen;

    /// <summary>
    /// Coming back from a shop opened from this screen keeps the board as it was and only reloads
    /// the balance. Any other enabling sets the riddle up from scratch.
    /// </summary>
    void OnEnable()
    {
        PlaceHeaderButtons();

        notEnoughDiamonds.gameObject.SetActive(false);
        notEnoughDiamonds1.gameObject.SetActive(false);
        notEnoughDiamonds2.gameObject.SetActive(false);

        if (!AlwaysActiveScript.shopFromGamePlay )
        {
            SetUpGame();
        }

        else
        {
            AlwaysActiveScript.shopFromGamePlay = false;
            currentGold = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
            diamonds.text = currentGold.ToString();
        }
        
        
    }

    /// <summary>
    /// Rebuilds the whole screen for riddleIndex. Callers must restore the bare title first,
    /// because the title is read back as the base for the " #n" suffix. characterOrder is cleared
    /// before the slots are spawned, because SetLetterCoordinates appends solved riddles' letters
    /// to it.
    /// </summary>
    void SetUpGame()
    {
        // A first play starts the tutorial at tuta1 and clears
        // AlwaysActiveScript.showedScreenOrDialog[2] while it runs.
        if (PlayerPrefs.GetInt("TUTA", 0) == 0)
        {
            tuta1.gameObject.SetActive(true);
            AlwaysActiveScript.showedScreenOrDialog[2] = false;
        }

        
        // Per-riddle state: no reward yet, no hint bought, line width 5, no letters placed, and
        // the key scan starting at slot 0.
        resio = false;

        otvorioHint = false;

        max_size = 5f;

        characterOrder = string.Empty;

        j = 0;

        

        // Shows every key again, including those hidden by the previous riddle. The loop uses
        // row1's child count for all three rows, so each row must hold at least as many keys as
        // row1.
        for (int i = 0; i < row1.childCount; i++)
        {
            row1.GetChild(i).gameObject.SetActive(true);
            row2.GetChild(i).gameObject.SetActive(true);
            row3.GetChild(i).gameObject.SetActive(true);
        }

        // Saves the title before the suffix; Continue and Back write it back.
        tempString = riddleTitle.text;

        riddleTitle.text = riddleTitle.text + " #" + (riddleIndex + 1);
        riddleTitleShadow.text = riddleTitle.text;


        //STRING DELOVI XMLA KOJI TREBAJU

        riddleFromXML = AlwaysActiveScript.xmlHolder.ChildNodes[riddleIndex].ChildNodes[0].InnerText;
        // The riddle line above reads child 0 of the riddle's node; the answer and hint are
        // children 1 and 2.
        answerFromXML = AlwaysActiveScript.xmlHolder.ChildNodes[riddleIndex].ChildNodes[1].InnerText;
        hintFromXML = AlwaysActiveScript.xmlHolder.ChildNodes[riddleIndex].ChildNodes[2].InnerText;

        hintText.text = hintFromXML;


        riddleToGuess = string.Empty;

        // PlaceCharacters runs first because it shows or hides row3, and the letter purchase later
        // reads row3 to know how many keys exist. PlaceLetterRows then spawns the slots from the
        // raw answer, including its spaces and apostrophes.
        PlaceCharacters(answerFromXML);

        PlaceLetterRows(answerFromXML);


        //POSTAVLJANJE TEKSTA
        
        for (int i = 0; i < answerFromXML.Length; i++)
        {
            // Copies the answer without apostrophes, spaces or hyphens, so riddleToGuess lines up
            // one to one with the typeable slots.
            if (answerFromXML[i].ToString() != "'")
            {
                if (answerFromXML[i].ToString() != " ")
                {
                    if (answerFromXML[i].ToString() != "-")
                    {
                        riddleToGuess = riddleToGuess + answerFromXML[i].ToString();
                    }
                }
            }
        }



        textShadow.text = string.Empty;
        // Puts the text back at its starting height for each riddle.
        textTransform.localPosition = new Vector3(0, startPosition, 0);
        textShadowTransform.localPosition = new Vector3(0.011f, startPosition-0.02f, 0);

        startSize = 0;
        
        stringToReturn = string.Empty;
        textMesh.text = riddleFromXML;
        
        // Splitting on line breaks and spaces drops the text's own line breaks. Each word's width
        // plus 0.084 for a space is added to the line, and a new line starts once the sum reaches
        // max_size. For example, words 2.0, 2.0 and 1.5 wide give 2.084, then 4.168 on the same
        // line, then 5.752, so the third word starts a new line whose width is 1.584. Empty pieces
        // from doubled separators add only the 0.084.
        string[] words = textMesh.text.Split(new string[] { "\r\n", "\n", " " }, System.StringSplitOptions.None);
        for (int i = 0; i < words.Length; i++)
        {
            size = GetWidth(textMesh, words[i]);
            startSize += size;
            startSize += 0.084f;


            if (startSize < max_size)
            {
                stringToReturn = stringToReturn + words[i] + " ";
            }
            else
            {
                // The word that overflowed opens the new line, so the running width restarts at
                // its own width plus one space.
                startSize = size;
                startSize += 0.084f;
                stringToReturn = stringToReturn + "\n" + words[i] + " ";
            }

        }
        
        // Text and shadow get the same wrapped string, which still ends with a space after the
        // last word.
        textMesh.text = stringToReturn;
        textShadow.text = stringToReturn;

        // Closes any dialog left from the last riddle and brings back the keyboard.
        notEnoughDiamonds.gameObject.SetActive(false);
        hintDialog.gameObject.SetActive(false);
        keyboard.gameObject.SetActive(true);

        diamondsWon.text = string.Empty;

        //definisanje na kom levelu je u ovom trenutku igra

        currentRiddleID = PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0);
        // Progress is stored under "CL" plus the language name, which defaults to "Engleski", so
        // each language has its own progress. "CG" falls back to
        // CommunicationController.instance.startBalance until it has been stored.
        currentGold = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);

        // Passes a riddle name string to the activity's FlurryAndroid and FirebaseAndroid methods
        // for each of the first ten riddles, then only for multiples of five such as 10, 15 and
        // 20. The using blocks dispose of both Java references, and no call is made in the editor.
        if (currentRiddleID < 10)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jawaTamo.Call("FlurryAndroid", "Flurry_Riddle_" + currentRiddleID);
                        jawaTamo.Call("FirebaseAndroid", "Firebase_Riddle_" + currentRiddleID);
                    }
                }
            }
        }
        else
        {
            if ((currentRiddleID >= 10) && (currentRiddleID % 5 == 0))
            {
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jawaTamo.Call("FlurryAndroid", "Flurry_Riddle_" + currentRiddleID);
                            jawaTamo.Call("FirebaseAndroid", "Firebase_Riddle_" + currentRiddleID);

                        }
                    }
                }
            }
        }
            
        // Any riddle whose index differs from the stored progress opens on the finished panel;
        // only the riddle at the progress index can be played.
        if (currentRiddleID != riddleIndex)
        {
            gameInProgress.gameObject.SetActive(false);
            gameFinished.gameObject.SetActive(true);
        }
        
        else
        {
            Debug.Log("OTVORIO NE RESENU");
            gameFinished.gameObject.SetActive(false);
            gameInProgress.gameObject.SetActive(true);
        }

        
        diamonds.text = currentGold.ToString();

        Debug.Log("Pod pretpostavkom da je ovo dobro");

        // Flags 3, 4, 5, 9, 11 and 12 are the ones PlaceCharacters maps to the Russian, Bulgarian,
        // Croatian, Polish, Serbian and Turkish pools. Those flags get font and mat on both key
        // texts, and every other flag gets font2 and mat1.
        for (int i = 0; i < keyboardButtons.Length; i++)
        {
            if (PlayerPrefs.GetInt("FLAG", 0) == 3 || PlayerPrefs.GetInt("FLAG", 0) == 4 || PlayerPrefs.GetInt("FLAG", 0) == 5 || PlayerPrefs.GetInt("FLAG", 0) == 9 || PlayerPrefs.GetInt("FLAG", 0) == 11 || PlayerPrefs.GetInt("FLAG", 0) == 12)
            {
                keyboardButtons[i].GetChild(4).GetComponent<TextMesh>().font = font;
                keyboardButtons[i].GetChild(4).GetComponent<TextMesh>().GetComponent<Renderer>().material = mat;

                keyboardButtons[i].GetChild(5).GetComponent<TextMesh>().font = font;
                keyboardButtons[i].GetChild(5).GetComponent<TextMesh>().GetComponent<Renderer>().material = mat;
            }
            else
            {
                keyboardButtons[i].GetChild(4).GetComponent<TextMesh>().font = font2;
                keyboardButtons[i].GetChild(4).GetComponent<TextMesh>().GetComponent<Renderer>().material = mat1;

                keyboardButtons[i].GetChild(5).GetComponent<TextMesh>().font = font2;
                keyboardButtons[i].GetChild(5).GetComponent<TextMesh>().GetComponent<Renderer>().material = mat1;
            }
        }


        // The same font choice for the character text of every slot.
        for (int i = 0; i < solution.childCount; i++)
        {
            if (PlayerPrefs.GetInt("FLAG", 0) == 3 || PlayerPrefs.GetInt("FLAG", 0) == 4 || PlayerPrefs.GetInt("FLAG", 0) == 5 || PlayerPrefs.GetInt("FLAG", 0) == 9 || PlayerPrefs.GetInt("FLAG", 0) == 11 || PlayerPrefs.GetInt("FLAG", 0) == 12)
            {
                solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().font = font;
                solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().GetComponent<Renderer>().material = mat;
            }
            else
            {
                solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().font = font2;
                solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().GetComponent<Renderer>().material = mat1;
            }
        }

        // And for the riddle text and its shadow.
        if (PlayerPrefs.GetInt("FLAG", 0) == 3 || PlayerPrefs.GetInt("FLAG", 0) == 4 || PlayerPrefs.GetInt("FLAG", 0) == 5 || PlayerPrefs.GetInt("FLAG", 0) == 9 || PlayerPrefs.GetInt("FLAG", 0) == 11 || PlayerPrefs.GetInt("FLAG", 0) == 12)
        {
            textMesh.GetComponent<TextMesh>().font = font;
            textMesh.GetComponent<TextMesh>().GetComponent<Renderer>().material = mat;

            textShadow.GetComponent<TextMesh>().font = font;
            textShadow.GetComponent<TextMesh>().GetComponent<Renderer>().material = mat;
        }
        else
        {
            textMesh.GetComponent<TextMesh>().font = font2;
            textMesh.GetComponent<TextMesh>().GetComponent<Renderer>().material = mat1;

            textShadow.GetComponent<TextMesh>().font = font2;
            textShadow.GetComponent<TextMesh>().GetComponent<Renderer>().material = mat1;
        }

        Debug.Log("Pod pretpostavkom da je ovo dobro");
    }

    /// <summary>
    /// Runs each frame from Update while diamondFadeoutYes is set. The marker rises by the frame
    /// time and its sprite and label lose alpha at 2 per second, so over the 0.5 s timer it climbs
    /// about 0.5 units and fades to about zero. When the timer runs out, the marker is hidden and
    /// reset to full alpha and its start position, and the hint dialog replaces the keyboard.
    /// </summary>
    void FadeOutDiamond()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;

            diamondFadeout.localPosition = new Vector3(0.313f, diamondFadeout.localPosition.y + Time.deltaTime, 0);

            diamondFadeout.GetChild(0).GetComponent<SpriteRenderer>().color =
                new Color(1, 1, 1, diamondFadeout.GetChild(0).GetComponent<SpriteRenderer>().color.a -
                2 * Time.deltaTime);
            diamondFadeout.GetChild(1).GetComponent<TextMesh>().color =
                new Color(1, 1, 1, diamondFadeout.GetChild(1).GetComponent<TextMesh>().color.a -
                2 * Time.deltaTime);
        }
        else
        {
            diamondFadeoutYes = false;
            diamondFadeout.gameObject.SetActive(false);
            hintDialog.gameObject.SetActive(true);
            keyboard.gameObject.SetActive(false);

            diamondFadeout.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            diamondFadeout.GetChild(1).GetComponent<TextMesh>().color = new Color(1, 1, 1, 1);

            diamondFadeout.localPosition = new Vector3(0.313f, 0.5710001f, 0);
        }
    }

    /// <summary>
    /// The same animation for the solve purchase. At the end it swaps the in-progress panel for the
    /// finished panel, so the revealed answer stays in view for the half second.
    /// </summary>
    void FadeOutDiamond1()
    {
        if (time1 > 0)
        {
            time1 -= Time.deltaTime;

            diamondFadeout1.localPosition = new Vector3(-0.186f, diamondFadeout1.localPosition.y + Time.deltaTime, 0);

            diamondFadeout1.GetChild(0).GetComponent<SpriteRenderer>().color =
                new Color(1, 1, 1, diamondFadeout1.GetChild(0).GetComponent<SpriteRenderer>().color.a -
                2 * Time.deltaTime);
            diamondFadeout1.GetChild(1).GetComponent<TextMesh>().color =
                new Color(1, 1, 1, diamondFadeout1.GetChild(1).GetComponent<TextMesh>().color.a -
                2 * Time.deltaTime);
        }
        else
        {
            diamondFadeoutYes1 = false;
            diamondFadeout1.gameObject.SetActive(false);
            gameInProgress.gameObject.SetActive(false);
            gameFinished.gameObject.SetActive(true);

            diamondFadeout1.GetChild(0).GetComponent<SpriteRenderer>().color = 
                new Color(1,1,1,1);
            diamondFadeout1.GetChild(1).GetComponent<TextMesh>().color =
                new Color(1, 1, 1, 1);

            diamondFadeout1.localPosition = new Vector3(-0.186f, 0.5710001f, 0);
        }
    }

    /// <summary>
    /// The same animation for the letter purchase; at the end it only hides and resets the marker.
    /// </summary>
    void FadeOutDiamond2()
    {
        if (time2 > 0)
        {
            time2 -= Time.deltaTime;

            diamondFadeout2.localPosition = new Vector3(0.098f, diamondFadeout2.localPosition.y + Time.deltaTime, 0);

            diamondFadeout2.GetChild(0).GetComponent<SpriteRenderer>().color =
                new Color(1, 1, 1, diamondFadeout2.GetChild(0).GetComponent<SpriteRenderer>().color.a -
                2 * Time.deltaTime);
            diamondFadeout2.GetChild(1).GetComponent<TextMesh>().color =
                new Color(1, 1, 1, diamondFadeout2.GetChild(1).GetComponent<TextMesh>().color.a -
                2 * Time.deltaTime);
        }
        else
        {
            diamondFadeoutYes2 = false;
            diamondFadeout2.gameObject.SetActive(false);

            diamondFadeout2.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            diamondFadeout2.GetChild(1).GetComponent<TextMesh>().color = new Color(1, 1, 1, 1);

            diamondFadeout2.localPosition = new Vector3(0.098f, 0.5710001f, 0);
        }
    }

    /// <summary>
    /// Advances any running fade animations, then handles taps. A press records the collider under
    /// the pointer. On release, a hit on that same transform is checked against every button below,
    /// so a drag that ends on another collider does nothing.
    /// </summary>
    void Update()
    {

        if (diamondFadeoutYes)
        {
            FadeOutDiamond();
        }

        if (diamondFadeoutYes1)
        {
            FadeOutDiamond1();
        }

        if (diamondFadeoutYes2)
        {
            FadeOutDiamond2();
        }

        if (Input.GetMouseButtonDown(0))
        {

            // A 3D physics ray from the main camera, so only objects with 3D colliders can be
            // tapped.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
            RaycastHit hit;
            
            if (Physics.Raycast(ray, out hit))
            {
                

                if (hit.transform == tempTransform)
                {
                    // First tutorial step. It moves on to tuta2 and highlights the key whose text
                    // is the first letter of riddleToGuess, found by searching the keys from index
                    // 0.
                    if (hit.transform == tuta1Button)
                    {
                        tuta1.gameObject.SetActive(false);
                        tuta2.gameObject.SetActive(true);

                        ibrojac = 0;
                        while (keyboardButtons[ibrojac].transform.GetChild(4).GetComponent<TextMesh>().text != riddleToGuess[0].ToString()) //uzme prvo slovo iz rijeci
                        {
                            ibrojac++;                      
                        }
                        keyboardButtons[ibrojac].transform.GetChild(4).GetComponent<TextMesh>().color = new Color(0.113725488f, 0.627451f, 0.015686275f);
                        keyboardButtons[ibrojac].GetComponent<Animation>().enabled = true; //Obojati ga u #1da004ff boju i animirati ga
                    }

                    // Skipping ahead to the last tutorial overlay.
                    if (hit.transform == tuta4Button)
                    {
                        tuta4.gameObject.SetActive(false);
                        tuta5.gameObject.SetActive(true);
                    }

                    // Ends the tutorial for good by storing "TUTA" as 1 and setting
                    // AlwaysActiveScript.showedScreenOrDialog[2] back.
                    if (hit.transform == tuta5Button)
                    {
                        tuta5.gameObject.SetActive(false);
                        AlwaysActiveScript.showedScreenOrDialog[2] = true;
                        PlayerPrefs.SetInt("TUTA", 1);
                    }

                    // Opening the shop sets AlwaysActiveScript.shopFromGamePlay, which makes
                    // OnEnable skip SetUpGame on return so the board is kept. The two flags in
                    // showedScreenOrDialog change together with the screens being swapped.
                    if (hit.transform == shopFromHEader)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(1);
                        }

                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("FlurryAndroid", "Flurry_Shop_Button_Game_Play");
                                    jawaTamo.Call("FirebaseAndroid", "Firebase_Shop_Button_Game_Play");
                                }
                            }
                        }
                        AlwaysActiveScript.showedScreenOrDialog[4] = true;
                        AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        AlwaysActiveScript.shopFromGamePlay = true;
                        shopScreen.gameObject.SetActive(true);
                        gamePlayScreen.gameObject.SetActive(false);
                    }

                    // Typing: the tapped key's letter goes into the earliest empty slot, and the
                    // key is hidden until that slot is cleared.
                    for (int i = 0; i < keyboardButtons.Length; i++)
                    {
                        if (hit.transform == keyboardButtons[i])
                        {
                            if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                            {
                                pS.PustiZvuk(11);
                            }

                            // While the tutorial runs, any key press closes step two. The key
                            // highlighted by the tuta1Button step is recoloured and its animation
                            // disabled.
                            if (PlayerPrefs.GetInt("TUTA", 0) == 0)
                            {
                                tuta2.gameObject.SetActive(false);
                                tuta3.gameObject.SetActive(true);

                                keyboardButtons[ibrojac].transform.GetChild(4).GetComponent<TextMesh>().color = new Color(0.41960785f, 0.23529412f, 0.03137255f);
                                keyboardButtons[ibrojac].GetComponent<Animation>().enabled = false;

                                AlwaysActiveScript.showedScreenOrDialog[2] = false;
                            }

                            // Scans from j for the first slot whose child 2 text is empty, passing
                            // over filled slots and the fixed "-" and "'" slots. If no slot is
                            // empty, nothing is placed and the key stays visible.
                            emptyFound = false;

                            Debug.Log("A na dugmetu pisssse : " + keyboardButtons[i].transform.GetChild(4).GetComponent<TextMesh>().text);
                            Debug.Log(" j : " + j + " a solution.childCount : " + solution.childCount);

                            while (j < solution.childCount && !emptyFound)
                            {

                                Debug.Log(solution.childCount);
                                Debug.Log(j);

                                if (solution.GetChild(j).GetChild(2).GetComponent<TextMesh>().text == string.Empty)
                                {
                                    Debug.Log("ISPRED emptyFound");
                                    emptyFound = true;
                                    Debug.Log("ISPRED keyboardButtons");
                                    keyboardButtons[i].gameObject.SetActive(false);
                                    Debug.Log("ISPRED solution");
                                    solution.GetChild(j).GetChild(2).GetComponent<TextMesh>().text = keyboardButtons[i].transform.GetChild(4).GetComponent<TextMesh>().text;
                                    // Stores the key's index so that tapping this slot can show
                                    // the key again.
                                    solution.GetChild(j).GetChild(3).GetComponent<TextMesh>().text = i.ToString();
                                    Debug.Log("ISPRED characterOrder");

                                    Debug.Log(characterOrder);

                                    // characterOrder holds only filled letters while j counts
                                    // every slot, including the fixed "-" and "'" slots. So the
                                    // letter goes in after the letters of the filled slots before
                                    // j, the ones whose child 3 holds a key.
                                    int letterIndex = 0;
                                    for (int k = 0; k < j; k++)
                                    {
                                        if (solution.GetChild(k).GetChild(3).GetComponent<TextMesh>().text != string.Empty)
                                        {
                                            letterIndex++;
                                        }
                                    }
                                    // For example, with slots A(key), "-", empty, C(key) and
                                    // characterOrder "AC", placing B in the empty slot counts one
                                    // key-filled slot before it and inserts at 1, giving "ABC".
                                    characterOrder = characterOrder.Insert(letterIndex, keyboardButtons[i].transform.GetChild(4).GetComponent<TextMesh>().text);

                                    // Restarting the scan at 0 lets the next key fill the earliest
                                    // gap left by a cleared slot.
                                    j = 0;
                                }
                                else
                                {
                                    j++;
                                }
                            }

                            Debug.Log("ISPRED USLOVA");

                            // A full match wins. A mismatch at full length turns every slot red
                            // through UpaliGasiGreske, and the red stays until a slot is cleared.
                            if (characterOrder == riddleToGuess)
                            {
                                // Rewards are paid only when this riddle is the stored progress.
                                // Progress goes up by one and is saved before SetNotificationText
                                // reads it. "CP" becomes the new progress divided by 24 with
                                // integer division, so 49 gives 2. "CG" gains 20 and "SCORE" gains
                                // 50. Replaying a solved riddle shows "+0".
                                if (currentRiddleID == riddleIndex)
                                {
                                    currentRiddleID++;
                                    PlayerPrefs.SetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), currentRiddleID);
                                    SetNotificationText();
                                    PlayerPrefs.SetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), currentRiddleID / 24);

                                    PlayerPrefs.SetInt("CG", 20 + PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance));

                                    resio = true;
                                    //pokazati da je dobio 20 dijamanta
                                    diamondsWon.text = "+20";

                                    gPS.PodesiProgress(1, 3);
                                    gPS.PodesiProgress(1, 4);
                                    gPS.PodesiProgress(1, 5);
                                    gPS.PodesiProgress(1, 6);
                                    gPS.PodesiProgress(1, 7);
                                    gPS.PodesiProgress(1, 8);
                                    gPS.PodesiProgress(1, 9);
                                    gPS.OtkljucajAch(0);

                                    int score = PlayerPrefs.GetInt("SCORE", 0);
                                    score = score + 50;

                                    gPS.PublishScore(0, score);

                                    PlayerPrefs.SetInt("SCORE", score);

                                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                                    {
                                        pS.PustiZvuk(8);
                                    }
                                }
                                else
                                {
                                    diamondsWon.text = "+0";
                                }

                                gameInProgress.gameObject.SetActive(false);
                                gameFinished.gameObject.SetActive(true);
                            }

                            else if (characterOrder.Length == riddleToGuess.Length)
                            {
                                UpaliGasiGreske(true);
                                Debug.Log("<color=red>TREPERI</color>");
                            }
                            
                        }
                    }

                    // Only slots filled by a key or by the letter purchase hold a key index in
                    // child 3. Fixed slots and slots written by the solve purchase therefore
                    // ignore taps apart from the sound.
                    for (int i = 0; i < solution.childCount; i++)
                    {
                        if (hit.transform == solution.GetChild(i).transform)
                        {
                            if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                            {
                                pS.PustiZvuk(2);
                            }
                            if (solution.GetChild(i).GetChild(3).GetComponent<TextMesh>().text != string.Empty)
                            {
                                // The stored index brings back the very key that filled this slot.
                                keyboardButtons[int.Parse(solution.GetChild(i).GetChild(3).GetComponent<TextMesh>().text)].gameObject.SetActive(true);
                                solution.GetChild(i).GetChild(3).GetComponent<TextMesh>().text = string.Empty;
                                solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().text = string.Empty;

                                emptyFound = false;
                                // characterOrder is rebuilt in slot order from the slots that
                                // still hold a key index. The loop's j is a local that hides the
                                // field, so the j = 0 after the loop resets the field's scan
                                // position.
                                characterOrder = string.Empty;
                                for (int j = 0; j < solution.childCount; j++)
                                {
                                    if (solution.GetChild(j).GetChild(3).GetComponent<TextMesh>().text != string.Empty)
                                    {
                                        characterOrder = characterOrder + solution.GetChild(j).GetChild(2).GetComponent<TextMesh>().text;
                                    }
                                }

                                j = 0;

                                //pali gasi greske

                                UpaliGasiGreske(false);
                            }
                        }
                    }

                    // Continue destroys the spawned slots and restores the bare title before
                    // SetUpGame, which reads riddleTitle.text as the base for the next title. Past
                    // the last node it shows nextRiddleGameScreen instead. On device the
                    // activity's CallInterstitial is called in both cases.
                    if (hit.transform == continueButton)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(1);
                        }

                        UpaliGasiGreske(false);

                        if (letterParent.transform.childCount > 0)
                        {
                            foreach (Transform currentLetter in letterParent.transform)
                            {
                                Destroy(currentLetter.gameObject);
                            }
                        }

                        riddleTitle.text = tempString;
        
                        // After the last riddle the next game's promotion is shown instead.
                        if (riddleIndex + 1 < AlwaysActiveScript.xmlHolder.ChildNodes.Count)
                        {
                            riddleIndex++;
                            SetUpGame();
                        }
                        else
                        {
                            AlwaysActiveScript.showedScreenOrDialog[2] = false;
                            nextRiddleGameScreen.SetActive(true);
                            gamePlayScreen.gameObject.SetActive(false);
                        }

                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("CallInterstitial", "not");
                                }
                            }
                        }
                    }

                    // Back clears the board the same way and opens the progress screen.
                    // CallInterstitial is called only if this visit advanced the progress, and
                    // resio is then cleared.
                    if (hit.transform == backButton)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(2);
                        }
                        UpaliGasiGreske(false);

                        if (letterParent.transform.childCount > 0)
                        {
                            foreach (Transform currentLetter in letterParent.transform)
                            {
                                Destroy(currentLetter.gameObject);
                            }
                        }

                        riddleTitle.text = tempString;

                        if (resio)
                        {
                            resio = false;
                            if (!Application.isEditor)
                            {
                                using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                {
                                    using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                    {
                                        jawaTamo.Call("CallInterstitial", "not");
                                    }
                                }
                            }
                        }

                        AlwaysActiveScript.showedScreenOrDialog[1] = true;
                        AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        progressScreen.gameObject.SetActive(true);
                        gamePlayScreen.gameObject.SetActive(false);
                    }

                    // Solve reveals the whole answer for a diamond charge.
                    if (hit.transform == solveButton)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(6);
                        }

                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("FlurryAndroid", "Flurry_Solve_Button");
                                    jawaTamo.Call("FirebaseAndroid", "Firebase_Solve_Button");
                                }
                            }
                        }

                        // Using Solve during the tutorial ends it, storing "TUTA" as 1.
                        if (PlayerPrefs.GetInt("TUTA", 0) == 0)
                        {
                            tuta4.gameObject.SetActive(false);
                            tuta5.gameObject.SetActive(false);
                            AlwaysActiveScript.showedScreenOrDialog[2] = true;
                            AlwaysActiveScript.showedScreenOrDialog[2] = true;
                            PlayerPrefs.SetInt("TUTA", 1);
                        }

                        int temp = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);

                        // Solving needs at least 250 diamonds but takes 240, so 300 becomes 60.
                        // Below 250, the not-enough dialog for solving replaces the keyboard.
                        if (temp >= 250)
                        {
                            temp -= 240; // 250 - 10, for answering

                            UpaliGasiGreske(false);

                            diamonds.text = temp.ToString();

                            // Progress, notification text, "CP", score and the lowered balance are
                            // saved only in this branch, when the riddle is the current one.
                            // Otherwise only the header text shows the lowered value.
                            if (currentRiddleID == riddleIndex)
                            {
                                currentRiddleID++;
                                PlayerPrefs.SetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), currentRiddleID);
                                SetNotificationText();
                                PlayerPrefs.SetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), currentRiddleID / 24);

                                PlayerPrefs.SetInt("CG", temp);

                                resio = true;

                                gPS.PodesiProgress(1, 3);
                                gPS.PodesiProgress(1, 4);
                                gPS.PodesiProgress(1, 5);
                                gPS.PodesiProgress(1, 6);
                                gPS.PodesiProgress(1, 7);
                                gPS.PodesiProgress(1, 8);
                                gPS.PodesiProgress(1, 9);
                                gPS.OtkljucajAch(0);

                                int score = PlayerPrefs.GetInt("SCORE", 0);
                                score = score + 50;

                                gPS.PublishScore(0, score);

                                PlayerPrefs.SetInt("SCORE", score);

                                diamondsWon.text = "+10";
                            }
                            else
                            {
                                diamondsWon.text = "+0";
                            }

                            // Writes riddleToGuess into every slot that is not a fixed "'", "-" or
                            // " " slot, in order. For example, slots empty, empty, "-", empty with
                            // "ABC" become A, B, -, C. Child 3 and characterOrder are left
                            // unchanged, and the finished panel appears when FadeOutDiamond1 ends.
                            int pom = 0;

                            for (int i = 0; i < solution.childCount; i++)
                            {
                                if ((solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().text != "'") &&
                                    (solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().text != "-") &&
                                    (solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().text != " "))
                                {
                                    solution.GetChild(i).GetChild(2).GetComponent<TextMesh>().text = riddleToGuess[pom].ToString();
                                    pom++;
                                }
                            }

                            time1 = 0.5f;
                            diamondFadeout1.gameObject.SetActive(true);
                            diamondFadeoutYes1 = true;
                        }

                        else
                        {
                            notEnoughDiamonds2.gameObject.SetActive(true);
                            keyboard.gameObject.SetActive(false);
                        }
                    }

                    // Hint tap: the hint costs 150 the first time on a riddle, and repeat taps on
                    // the same riddle are free.
                    if (hit.transform == hintButton)
                    {
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("FlurryAndroid", "Flurry_Hint_Button");
                                    jawaTamo.Call("FirebaseAndroid", "Firebase_Hint_Button");
                                }
                            }
                        }

                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(5);
                        }
                        // During the tutorial a hint tap closes step three; once the tutorial is
                        // finished, the tap calls gPS.OtkljucajAch(1) instead.
                        if (PlayerPrefs.GetInt("TUTA", 0) == 0)
                        {
                            tuta3.gameObject.SetActive(false);
                            AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        }
                        else
                        {
                            gPS.OtkljucajAch(1);
                        }
                        int temp = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);

                        // With under 150 diamonds and no hint bought, the not-enough dialog opens.
                        // The first paid tap takes 150 and lets FadeOutDiamond open the dialog
                        // after half a second. Later taps open it at once and store the balance
                        // unchanged.
                        if (temp < 150 && !otvorioHint)
                        {
                            notEnoughDiamonds.gameObject.SetActive(true);
                            keyboard.gameObject.SetActive(false);
                        }

                        else
                        {
                            if (!otvorioHint)
                            {
                                temp -= 150;
                                otvorioHint = true;
                                time = 0.5f;
                                diamondFadeout.gameObject.SetActive(true);
                                diamondFadeoutYes = true;
                            }
                            else
                            {
                                hintDialog.gameObject.SetActive(true);
                                keyboard.gameObject.SetActive(false);
                            }

                            PlayerPrefs.SetInt("CG", temp);
                            diamonds.text = temp.ToString();
                        }
                    }

                    // Closing the hint dialog during the tutorial brings up tuta4.
                    if (hit.transform == backHintDialog)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(2);
                        }

                        if (PlayerPrefs.GetInt("TUTA", 0) == 0)
                        {
                            tuta4.gameObject.SetActive(true);
                            AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        }
                        hintDialog.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                        
                        
                    }

                    // Each not-enough dialog has its own back and shop colliders:
                    // notEnoughDiamonds goes with the hint, notEnoughDiamonds1 with the letter
                    // purchase and notEnoughDiamonds2 with solving.
                    if (hit.transform == backNotEnoughDialog)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(1);
                        }

                        notEnoughDiamonds.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                    }

                    if (hit.transform == backNotEnoughDialog1)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(1);
                        }

                        notEnoughDiamonds1.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                    }

                    if (hit.transform == backNotEnoughDialog2)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(1);
                        }

                        notEnoughDiamonds2.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                    }

                    // Like the header shop button, these set shopFromGamePlay so the board is
                    // kept. They close their dialog and show the keyboard before leaving, so the
                    // screen comes back without the dialog.
                    if (hit.transform == goToShop)
                    {
                        AlwaysActiveScript.showedScreenOrDialog[4] = true;
                        AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        notEnoughDiamonds.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                        AlwaysActiveScript.shopFromGamePlay = true;
                        gamePlayScreen.gameObject.SetActive(false);
                        shopScreen.gameObject.SetActive(true);
                    }

                    if (hit.transform == goToShop1)
                    {
                        AlwaysActiveScript.showedScreenOrDialog[4] = true;
                        AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        notEnoughDiamonds1.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                        AlwaysActiveScript.shopFromGamePlay = true;
                        gamePlayScreen.gameObject.SetActive(false);
                        shopScreen.gameObject.SetActive(true);
                    }

                    if (hit.transform == goToShop2)
                    {
                        AlwaysActiveScript.showedScreenOrDialog[4] = true;
                        AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        notEnoughDiamonds2.gameObject.SetActive(false);
                        keyboard.gameObject.SetActive(true);
                        AlwaysActiveScript.shopFromGamePlay = true;
                        gamePlayScreen.gameObject.SetActive(false);
                        shopScreen.gameObject.SetActive(true);
                    }

                    // Letter purchase: reveals the next missing letter of the answer for 50
                    // diamonds.
                    if (hit.transform == randomCharacterButton)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")) == true)
                        {
                            pS.PustiZvuk(7);
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("FlurryAndroid", "Flurry_Letter_Help_Button");
                                    jawaTamo.Call("FirebaseAndroid", "Firebase_Letter_Help_Button");
                                }
                            }
                        }

                        // During the tutorial a letter purchase closes step four and shows the
                        // last overlay.
                        if (PlayerPrefs.GetInt("TUTA", 0) == 0)
                        {
                            tuta4.gameObject.SetActive(false);
                            tuta5.gameObject.SetActive(true);
                            AlwaysActiveScript.showedScreenOrDialog[2] = false;
                        }
                        int temp = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
                        
                        // A letter costs 50, and the charge is made only while characterOrder is
                        // shorter than riddleToGuess. With fewer than 50 diamonds, the not-enough
                        // dialog for letters opens instead.
                        if (temp >= 50)
                        {
                            Debug.Log("riddleToGuess: " + riddleToGuess);
                            if (PlayerPrefs.GetInt("TUTA", 0) != 0)
                            {
                                gPS.OtkljucajAch(2);
                            }

                            if (riddleToGuess.Length > characterOrder.Length)
                            {
                                temp -= 50;
                                time2 = 0.5f;
                                diamondFadeout2.gameObject.SetActive(true);
                                diamondFadeoutYes2 = true;

                                PlayerPrefs.SetInt("CG", temp);
                                diamonds.text = temp.ToString();

                                //ovo ovdje ispod je kaj se dogada
                                //imamo string characterOrder i string riddleToGuess
                                //ovde trebamo da dodamo van-stringa u string (character order)

                                //slucaj characterOrder = "", riddleToGuess = "TRUMP" -> Treba otvoriti prvo slovo toga

                                Debug.Log(characterOrder);
                                Debug.Log(riddleToGuess);

                                // Matches the key count PlaceCharacters built: 21 with row3 shown,
                                // 14 without. Only that many keyboardButtons entries are searched.
                                int endCondition;
                                if (row3.gameObject.activeInHierarchy)
                                {
                                    endCondition = 21;
                                }
                                else
                                {
                                    endCondition = 14;
                                }

                                int pom = 0;
                                bool exit = false;
                                bool temp1 = false;

                                string tempString2 = string.Empty;

                                // The loop ends after the first reveal, so one purchase reveals at
                                // most one letter.
                                while (!exit && pom < riddleToGuess.Length)
                                {
                                    int temp12 = 0;

                                    int pom1 = 0;

                                    // pom1 counts the filled slots from the start up to the first
                                    // empty one, and temp12 counts the "-" and "'" slots among
                                    // them.
                                    while (solution.GetChild(pom1).GetChild(2).GetComponent<TextMesh>().text != string.Empty && pom1 < solution.childCount)
                                    {
                                        if (solution.GetChild(pom1).GetChild(2).GetComponent<TextMesh>().text == "-" || solution.GetChild(pom1).GetChild(2).GetComponent<TextMesh>().text == "'")
                                        {
                                            temp12++;
                                        }
                                        pom1++;
                                    }

                                    // Each "-" or "'" among the filled slots is not part of
                                    // riddleToGuess, so the slot count is stepped back by their
                                    // number to turn it into an index in riddleToGuess. For example,
                                    // with slots "A","B","-" filled and the next one empty, pom1 goes
                                    // from 3 to 2, and riddleToGuess[2] is the next letter to reveal.
                                    pom1 -= temp12;

                                    temp12 = 0;

                                    // With every slot filled, there is nothing to reveal on this
                                    // pass.
                                    if (pom1 == solution.childCount)
                                    {
                                        temp1 = true;
                                    }
                                    else
                                    {
                                        temp1 = false;
                                    }

                                    if (!temp1)
                                    {
                                        Debug.Log("(U TEMP == FALSE) RTG: " + riddleToGuess[pom1]);
                                        tempString2 = riddleToGuess[pom1].ToString();


                                        // Uses the first searched key whose text is the needed
                                        // letter. It is hidden and its index stored in the slot as
                                        // if it had been typed, so tapping the slot brings the key
                                        // back.
                                        for (int i = 0; i < endCondition && !exit; i++)
                                        {
                                            if (keyboardButtons[i].GetChild(4).GetComponent<TextMesh>().text == tempString2)
                                            {
                                                exit = true;
                                                int pom2 = 0;

                                                // The letter goes into the first empty slot, the
                                                // same one where the pom1 count stopped.
                                                while (solution.GetChild(pom2).GetChild(2).GetComponent<TextMesh>().text != string.Empty)
                                                {

                                                    pom2++;
                                                }

                                                solution.GetChild(pom2).GetChild(2).GetComponent<TextMesh>().text = riddleToGuess[pom1].ToString();
                                                keyboardButtons[i].gameObject.SetActive(false);
                                                // Inserted at pom1, the number of answer letters in
                                                // the filled run before this slot, which keeps
                                                // characterOrder in slot order.
                                                characterOrder = characterOrder.Insert(pom1, riddleToGuess[pom1].ToString());
                                                Debug.Log(characterOrder);
                                                solution.GetChild(pom2).GetChild(3).GetComponent<TextMesh>().text = i.ToString();

                                                // Completing the answer with a bought letter pays
                                                // progress, notification and 20 diamonds like typing
                                                // does, but without the score, gPS or sound calls.
                                                if (characterOrder == riddleToGuess)
                                                {
                                                    if (currentRiddleID == riddleIndex)
                                                    {
                                                        currentRiddleID++;
                                                        PlayerPrefs.SetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), currentRiddleID);
                                                        SetNotificationText();
                                                        PlayerPrefs.SetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), currentRiddleID / 24);

                                                        PlayerPrefs.SetInt("CG", 20 + PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance));

                                                        resio = true;
                                                        //pokazati da je dobio 20 dijamanta
                                                        diamondsWon.text = "+20";
                                                    }
                                                    else
                                                    {
                                                        diamondsWon.text = "+0";
                                                    }

                                                    gameInProgress.gameObject.SetActive(false);
                                                    gameFinished.gameObject.SetActive(true);
                                                }
                                            }

                                        }
                                    }

                                    pom++;
                                    temp1 = false;
                                }
                            }
                        }
                        else
                        {
                            notEnoughDiamonds1.gameObject.SetActive(true);
                            keyboard.gameObject.SetActive(false);
                        }
                    }

                    // Each share collider calls one method on the current activity on device and
                    // does nothing in the editor.
                    if (hit.transform == shareVK)
                    {
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("ShareOnVK");
                                }
                            }
                        }
                    }

                    if (hit.transform == shareTwitter)
                    {
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("ShareOnTW");
                                }
                            }
                        }
                    }

                    if (hit.transform == shareInstagram)
                    {
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("ShareOnIN");
                                }
                            }
                        }
                    }

                    if (hit.transform == shareFacebook)
                    {
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    jawaTamo.Call("ShareOnFb1");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a message giving the answer of the riddle at the stored progress. Callers have just
    /// raised that progress, so the message names the next unsolved riddle: a stored progress of 5
    /// uses node 5's answer and calls it question 6. It returns early once the progress reaches the
    /// node count, and on device it passes the text to the activity's SetNotificationTextAndroid.
    /// </summary>
    void SetNotificationText()
    {
        // After the last riddle there is no next answer to tell.
        if (PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0) >= AlwaysActiveScript.xmlHolder.ChildNodes.Count)
        {
            return;
        }
        Debug.Log("STAO SAM NA: " + PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0));
        Debug.Log("ODGOVOR JE: " + AlwaysActiveScript.xmlHolder.ChildNodes[PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0)].ChildNodes[1].InnerText);

        // Uses the stored progress as an index into xmlHolder: the next unsolved riddle.
        string korejterCuelGod = AlwaysActiveScript.xmlHolder.ChildNodes[PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0)].ChildNodes[1].InnerText;

        string finalText;

        string language = PlayerPrefs.GetString("language", "Engleski");

        int korejter = PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0) + 1;

        finalText = "Hey there! The correct answer to the question " + korejter + " is " + korejterCuelGod + "";

        // Cases are the stored language names as written, such as "Engleski" and "Portugese". Any
        // unknown value falls back to the English text.
        switch (language)
        {
            case "Engleski":
                finalText = "Hey there! The correct answer to the question " + korejter + " is " + korejterCuelGod + "";
                break;

            case "French":
                finalText = "Salut! La bonne réponse à la question " + korejter + " est " + korejterCuelGod + "";
                break;

            case "Spanish":
                finalText = "¡Hola! La respuesta correcta para la pregunta " + korejter + " es " + korejterCuelGod + "";
                break;

            case "Russian":
                finalText = "Привет! Правильный ответ на вопрос " + korejter + " - " + korejterCuelGod + "";
                break;

            case "Bulgarian":
                finalText = "Хей ти! Верният отговор на въпрос " + korejter + " е " + korejterCuelGod + "";
                break;

            case "Croatian":
                finalText = "Bok! Odgovor na pitanje " + korejter + " je " + korejterCuelGod + "";
                break;

            case "Malay":
                finalText = "Hai! Jawapan yang betul untuk soalan " + korejter + " adalah " + korejterCuelGod + "";
                break;

            case "Italian":
                finalText = "Salve! La risposta corretta alla domanda " + korejter + " è " + korejterCuelGod + "";
                break;

            case "Dutch":
                finalText = "Hoi! Het juiste antwoord op vraag " + korejter + " is " + korejterCuelGod + "";
                break;

            case "Polish":
                finalText = "Hej! Prawidłowa odpowiedź na pytanie " + korejter + " to " + korejterCuelGod + "";
                break;

            case "Portugese":
                finalText = "Olá! A resposta correcta à pergunta " + korejter + " é " + korejterCuelGod + "";
                break;

            case "Serbian":
                finalText = "Zdravo! Odgovor na pitanje " + korejter + " je " + korejterCuelGod + "";
                break;

            case "Turkish":
                finalText = "Merhaba! " + korejter + ". sorunun doğru cevabı " + korejterCuelGod + "";
                break;

            default:
                finalText = "Hey there! The correct answer to the question " + korejter + " is " + korejterCuelGod + "";
                break;
        }

        Debug.Log("<color=red>" + finalText + "</color>");
        

        if (!Application.isEditor)
        {
            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jawaTamo = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jawaTamo.Call("SetNotificationTextAndroid", finalText);
                }
            }
        }
    }

    /// <summary>
    /// Sets the "crveno" Animator bool on every slot: true after a wrong full-length answer, false
    /// when a slot is cleared, a purchase solves, or the screen is left.
    /// </summary>
    void UpaliGasiGreske(bool pali)
    {
        for (int i = 0; i < solution.childCount; i++)
        {
            solution.GetChild(i).GetComponent<Animator>().SetBool("crveno", pali);
        }

    }

    /// <summary>
    /// Fills the keyboard with the answer's letters plus random filler from the language pool, then
    /// shuffles it. The size test counts every character except apostrophes, so spaces and hyphens
    /// count too. "NEW YORK" counts 8, giving 14 keys on two rows, while "LOS ANGELES" counts 11,
    /// giving 21 keys with row3.
    /// </summary>
    void PlaceCharacters(string word)
    {
        int pom = 0;

        for (int i = 0; i < word.Length; i++)
        {
            if (word[i].ToString() != "'")
            {
                pom++;
            }
        }

        string[] keyboard;


        if (pom <= 9)
        {
            keyboard = new string[14];
            row3.gameObject.SetActive(false);
        }
        else
        {
            keyboard = new string[21];
            row3.gameObject.SetActive(true);
        }

        int pom_brojac = 0;

        // Answer letters take the first entries of the array and filler fills the rest.
        for (int i = 0; i < word.Length; i++)
        {
            if (word[i].ToString() != "'")
            {
                if (word[i].ToString() != " ")
                {
                    if (word[i].ToString() != "-")
                    {
                        keyboard[pom_brojac] = word[i].ToString();
                        pom_brojac++;
                    }
                }
            }
        }

        // Random.Range with int bounds never returns the upper bound, so every pool entry can be
        // picked.
        for (int i = pom_brojac; i < keyboard.Length; i++)
        {
            switch (PlayerPrefs.GetInt("FLAG" , 0))
            {
                default:
                    keyboard[i] = englishKeyboard[Random.Range(0, englishKeyboard.Length)];
                    break;

                case 1:
                    keyboard[i] = frenchKeyboard[Random.Range(0, frenchKeyboard.Length)];
                    break;

                case 2:
                    keyboard[i] = spanishKeyboard[Random.Range(0, spanishKeyboard.Length)];
                    break;

                case 3:
                    keyboard[i] = russianKeyboard[Random.Range(0, russianKeyboard.Length)];
                    break;

                case 4:
                    keyboard[i] = bulgarianKeyboard[Random.Range(0, bulgarianKeyboard.Length)];
                    break;

                case 5:
                    keyboard[i] = croatianKeyboard[Random.Range(0, croatianKeyboard.Length)];
                    break;

                case 6:
                    keyboard[i] = malayKeyboard[Random.Range(0, malayKeyboard.Length)];
                    break;

                case 7:
                    keyboard[i] = italianKeyboard[Random.Range(0, italianKeyboard.Length)];
                    break;

                case 8:
                    keyboard[i] = dutchKeyboard[Random.Range(0, dutchKeyboard.Length)];
                    break;

                case 9:
                    keyboard[i] = polishKeyboard[Random.Range(0, polishKeyboard.Length)];
                    break;

                case 10:
                    keyboard[i] = portuguesehKeyboard[Random.Range(0, portuguesehKeyboard.Length)];
                    break;

                case 11:
                    keyboard[i] = serbianKeyboard[Random.Range(0, serbianKeyboard.Length)];
                    break;

                case 12:
                    keyboard[i] = turkishKeyboard[Random.Range(0, turkishKeyboard.Length)];
                    break;
            }
        }

        // Each position is swapped with a random position anywhere in the array, which mixes the
        // answer letters among the filler.
        for (int i = 0; i < keyboard.Length; i++)
        {
            int rnd = Random.Range(0, keyboard.Length);
            var tempString = keyboard[i];
            keyboard[i] = keyboard[rnd];
            keyboard[rnd] = tempString;
        }



        // Keys are filled seven per row: entries 0 to 6 go to row1, 7 to 13 to row2, and 14 to 20
        // to row3 in the long layout.
        for (int i = 0; i < 7; i++)
        {
            row1.GetChild(i).GetChild(4).GetComponent<TextMesh>().text = keyboard[i];
            row1.GetChild(i).GetChild(5).GetComponent<TextMesh>().text = keyboard[i];
        }

        for (int i = 0; i < 7; i++)
        {
            row2.GetChild(i).GetChild(4).GetComponent<TextMesh>().text = keyboard[i + 7];
            row2.GetChild(i).GetChild(5).GetComponent<TextMesh>().text = keyboard[i + 7];
        }

        if (pom > 9)
        {
            for (int i = 0; i < 7; i++)
            {
                row3.GetChild(i).GetChild(4).GetComponent<TextMesh>().text = keyboard[i + 14];
                row3.GetChild(i).GetChild(5).GetComponent<TextMesh>().text = keyboard[i + 14];
            }
        }

    }

    /// <summary>
    /// Lays the answer out on up to three slot lines. Words are split on single spaces. With
    /// exactly three words, a third word over 9 characters joins the second line, and then a second
    /// line over 17 characters joins the first. Any piece over 9 characters keeps its first 8 plus
    /// "-" and hands the rest to the next line, so "CONSTANTINOPLE" becomes "CONSTANT-" and
    /// "INOPLE".
    /// </summary>
    void PlaceLetterRows(string word)
    {
        string[] temp = word.Split(' ');

        string[] pomocni = new string[3];
        pomocni[0] = string.Empty;
        pomocni[1] = string.Empty;
        pomocni[2] = string.Empty;

        if (temp.Length == 3)
        {
            if (temp[2].Length > 9)
            {
                temp[1] = temp[1] + " " + temp[2];
                temp[2] = string.Empty;
            }

            if (temp[1].Length > 17)
            {
                temp[0] = temp[0] + " " + temp[1];
                temp[1] = string.Empty;
            }
        }

        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i].Length > 9)
            {
                // When a word follows, the remainder is put in front of it and split again on the
                // next pass; after the last word, the remainder alone becomes the next line.
                if (i + 1 <= temp.Length - 1)
                {
                    pomocni[i + 1] = temp[i].Substring(8, temp[i].Length - 8) + " " + temp[i + 1];
                    temp[i + 1] = pomocni[i + 1];
                }
                else
                {
                    pomocni[i + 1] = temp[i].Substring(8, temp[i].Length - 8);//ovo za temp2 cuva ostatak stringa 
                }

                pomocni[i] = temp[i].Substring(0, 8) + "-";//temp ostane prvih 8 slova
            }
            else
            {
                pomocni[i] = temp[i];
            }
        }

        char[] charactera = { '\t', ' ' };

        // Removes spaces and tabs left at the ends of the third line by merging and carrying.
        pomocni[2] = pomocni[2].Trim(charactera);


        //setting the coordinates for select words

        float startForRowX;

        // Slots are 0.55 apart and each line is centred on x = 0. startForRowX is half the
        // distance from the first slot centre to the last. Five slots give 2 * 0.55 = 1.1, so x
        // runs from -1.1 to 1.1. Four slots give 1.1 - 0.275 = 0.825, so x runs from -0.825 to
        // 0.825.
        int temp1 = RowLenght(pomocni[0]);

        if (temp1 % 2 == 1)
        {
            startForRowX = (temp1 - 1) / 2 * 0.55f;
        }
        else
        {
            startForRowX = temp1 / 2.0f * 0.55f - 0.275f;
        }
        // Lines sit at y 0.95, 0.35 and -0.25, and an empty second or third line is skipped.
        SetLetterCoordinates(pomocni[0], startForRowX, 0.95f);

        if (pomocni[1] != string.Empty)
        {
            float startForRowX2;
            int temp2 = RowLenght(pomocni[1]);
            if (temp2 % 2 == 1)
            {
                startForRowX2 = (temp2 - 1) / 2 * 0.55f;
            }
            else
            {
                startForRowX2 = temp2 / 2.0f * 0.55f - 0.275f;
            }
            SetLetterCoordinates(pomocni[1], startForRowX2, 0.35f);
        }
        if (pomocni[2] != string.Empty)
        {
            float startForRowX3;
            int temp3 = RowLenght(pomocni[2]);
            if (temp3 % 2 == 1)
            {
                startForRowX3 = (temp3 - 1) / 2 * 0.55f;
            }
            else
            {
                startForRowX3 = temp3 / 2.0f * 0.55f - 0.275f;
            }
            SetLetterCoordinates(pomocni[2], startForRowX3, -0.25f);
        }
    }

    /// <summary>
    /// Slot count used for centring: apostrophes take no width, while spaces and hyphens each take
    /// one step.
    /// </summary>
    int RowLenght(string row)
    {
        int temp = row.Length;

        for (int i = 0; i < row.Length; i++)
        {
            if (row[i].ToString() == "'")
            {
                temp--;
            }
        }

        return temp;
    }

    /// <summary>
    /// Spawns one slot for each character that is not a space, at steps of 0.55 from -startForRowX;
    /// a space leaves its step empty. An apostrophe is drawn 0.1 higher and half a step back, and
    /// it moves later characters back one whole step. In "DON'T" the apostrophe sits halfway
    /// between N and T, and T lands on the step the apostrophe would have taken.
    /// </summary>
    void SetLetterCoordinates(string rows, float startForRowX, float starForRowY)
    {
        Vector3 medPos;

        float temp = -startForRowX;

        for (int i = 0; i < rows.Length; i++)
        {
            if (rows[i].ToString() != " ")
            {
                if (rows[i].ToString() != "'")
                {
                    medPos = new Vector3(temp + i * 0.55f, starForRowY, 0);

                    // Renaming the prefab before cloning gives the clone that name with Unity's
                    // "(Clone)" suffix.
                    letterPrefab.name = "row1 " + i;
                    GameObject spawned = Instantiate(letterPrefab, medPos, Quaternion.identity);

                    // Slots of solved riddles show their character at once and add it to
                    // characterOrder; the current riddle starts with empty slots.
                    if(riddleIndex < PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0))
                    {
                        characterOrder += rows[i].ToString();
                        spawned.transform.GetChild(2).GetComponent<TextMesh>().text = rows[i].ToString();
                    }
                    else
                    {
                        spawned.transform.GetChild(2).GetComponent<TextMesh>().text = string.Empty;
                    }



                    // A hyphen, whether from the answer or from a split long word, is a fixed
                    // slot: its text is "-", children 0 and 1 are hidden, and it is never given a
                    // key index.
                    if (rows[i].ToString() == "-")
                    {
                        spawned.transform.GetChild(2).GetComponent<TextMesh>().text = rows[i].ToString();
                        spawned.transform.GetChild(0).gameObject.SetActive(false);
                        spawned.transform.GetChild(1).gameObject.SetActive(false);
                    }

                    // Instantiate places the clone at medPos in world space, and setting
                    // transform.parent keeps that world position.
                    spawned.transform.parent = letterParent.transform;
                }
                else
                {
                    temp = temp - 0.275f;
                    medPos = new Vector3(temp + i * 0.55f, starForRowY + 0.1f, 0);
                    GameObject spawned = Instantiate(letterPrefab, medPos, Quaternion.identity);
                    spawned.transform.GetChild(2).GetComponent<TextMesh>().text = "'";
                    spawned.transform.GetChild(0).gameObject.SetActive(false);
                    spawned.transform.GetChild(1).gameObject.SetActive(false);
                    spawned.transform.parent = letterParent.transform;

                    temp = temp - 0.275f;
                }
            }
        }
    }

    /// <summary>
    /// Width of a word in world units: the advance of each character at the mesh's font size and
    /// style, times characterSize and 0.1. A character for which GetCharacterInfo returns false
    /// adds nothing, so such characters are measured as zero width.
    /// </summary>
    public static float GetWidth(TextMesh mesh, string word)
    {
        float total = 0;
        foreach (char symbol in word)
        {
            CharacterInfo info;
            if (mesh.font.GetCharacterInfo(symbol, out info, mesh.fontSize, mesh.fontStyle))
            {
                total += info.advance;
            }
        }
        return total * mesh.characterSize * 0.1f;
    }

    /// <summary>
    /// Places the diamond counter and the arrow mirror-wise from AlwaysActiveScript.bounds, at x =
    /// bounds - 2.9 and x = -bounds + 3.
    /// </summary>
    void PlaceHeaderButtons()
    {
        diamondHolder.localPosition = new Vector3(AlwaysActiveScript.bounds - 2.9f, 0, 0);
        arrow.localPosition = new Vector3(-AlwaysActiveScript.bounds + 3f, 0, 0);
    }
}
