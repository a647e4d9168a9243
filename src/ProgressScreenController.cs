/*
 * Builds and maintains a paged level-selection map. On enable it reads the saved current level,
 * and the first time it creates one container page per 24 levels plus one navigation dot per page;
 * on later enables it only repaints the existing buttons. Each button's name carries its
 * zero-based level index, which StartLevel and SetFinishedLevels read back with a digit regex and
 * compare against currentLevelID. Paging is driven by the drag callbacks and by
 * MoveLeft/MoveRight, which set targetToMove and moveToClosestPage; Update then eases the content
 * toward that target in steps of 1270 units per page. Sounds, the diamond count and screen changes
 * go through the ScreenController singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System.Text.RegularExpressions;
using System;
using GoogleMobileAds.Api;


public class ProgressScreenController : MonoBehaviour
{
    public NavigationAnimationController navigationAnimationController;
    public Button BackButton;
    public Button ShopButton;

    public Text dimondsCount;

    public GameObject LevelButtonPrefab;
    public GameObject LevelsContainerPrefab;
    public GameObject LevelHolder;
    public GameObject navigationDotsHolder;
    public GameObject navigationDotPrefab;
    public GameObject RootScreen;
    public GameObject GamePlayScreen;
    public GameObject BannerHolder;



    public Sprite currentImageButton;
    public Sprite finishedImageButton;
    public Sprite inactiveImageButton;

   /// <summary>
   /// Page size; GetNumberOfLevelHolders and GetLevelContainerId both divide by it.
   /// </summary>
   private readonly int numberOfLevelsInOneContainer=24;

    public ScrollRect LevelsScrollView; // needs to be visible in inspector

    /// <summary>
    /// While true, Update eases levelHolderRect toward targetToMove; it is cleared on arrival or
    /// when a new drag starts.
    /// </summary>
    bool moveToClosestPage = false;
    int newPosition;
    public float[] positions;
    public UI_InfiniteScroll infiniteScroll;
    int numberOfLevelHolders= 0;
    private int currentLevelID = 0;
    /// <summary>
    /// Set at the end of GenerateLevels so that later enables repaint the existing buttons instead
    /// of instantiating a second set.
    /// </summary>
    public bool levelsCreated = false;
    private bool isDraging = false;
    /// <summary>
    /// Last page index seen; comparing it with a newly rounded index decides between the GoLeft and
    /// GoRight triggers.
    /// </summary>
    private int currentClosestindex = 0;
    public Animator navigationAnim;
    /// <summary>
    /// MoveLeft and MoveRight offset this from its previous value, not from the content's current
    /// position.
    /// </summary>
    Vector2 targetToMove = new Vector2();
    



    public RectTransform levelHolderRect;

    private void OnEnable()
    {
        levelHolderRect.GetComponent<HorizontalLayoutGroup>().enabled = true;
        levelHolderRect.GetComponent<ContentSizeFitter>().enabled = true;
        // Must be computed before GenerateLeveHolders and SetFinishedLevels, because both loop
        // over this count.
        numberOfLevelHolders = GetNumberOfLevelHolders();
       
        if (ScreenController.instance != null && CommunicationController.instance != null)
        {
            dimondsCount.text = ScreenController.instance.GetDiamondsNumber().ToString();
        }
        // Progress is stored per language under "CL" followed by the saved language string; the
        // default of 0 makes the first level current.
        currentLevelID = PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0);

        // On the first enable nothing exists yet, so this is skipped and GenerateLevels assigns
        // the sprites itself.
        if (levelsCreated)
        {
            SetFinishedLevels();
        }

        if (BannerHolder.GetComponent<SetUpBoxField>().unifiedNativeAdFullyLoaded )
        {
            BannerHolder.GetComponent<SetUpBoxField>().ActivateNativeBannerAd(BannerHolder.GetComponent<SetUpBoxField>().unifiedNativeAdFullyLoaded); // refreashes the Ad for the new screen
        }

        // Removed first, so each enable leaves one listener, not one more.
        BackButton.onClick.RemoveListener(Back);
        BackButton.onClick.AddListener(Back);
        ShopButton.onClick.RemoveListener(OpenShop);
        ShopButton.onClick.AddListener(OpenShop);

        if (!levelsCreated)
        {
            GenerateLeveHolders();
        }


        // Returns the content to x = 0 while keeping y, and resets targetToMove so that later
        // MoveLeft/MoveRight offsets start from page zero.
        targetToMove = new Vector2(0, levelHolderRect.anchoredPosition.y);
        levelHolderRect.anchoredPosition = targetToMove;
        levelHolderRect.GetComponent<HorizontalLayoutGroup>().enabled = true;
        levelHolderRect.GetComponent<ContentSizeFitter>().enabled = true;


        infiniteScroll.Init();

    }

    private void Back() {
        ScreenController.instance.PlaySound(2);
        ScreenController.instance.ShowMainScreen();
    }

    /// <summary>
    /// These flags are set before ShowShopScreen so ScreenController has them when it opens the
    /// shop.
    /// </summary>
    private void OpenShop() {
        ScreenController.instance.gotoSettings = false;
        ScreenController.instance.gotoProgressScreen = true;
        ScreenController.instance.gotoGamePlayScreen = false;
        ScreenController.instance.PlaySound(2);
        ScreenController.instance.ShowShopScreen();
    }

    private int GetNumberOfLevelHolders() {
        // Integer division plus one; for example, 50 questions gives 50 / 24 = 2, plus 1, for 3
        // pages.
        int tmp = (int)(ScreenController.instance.numberOfQuestions / this.numberOfLevelsInOneContainer);
     
        tmp = tmp + 1;

        return tmp;
    }

    private void GenerateLeveHolders() {
        for (int i = 0; i < numberOfLevelHolders; i++)
        {
            // The name must be "LevelContainer" plus the index, because GetLevelContainer later
            // finds each page by that name.
            GameObject holders = (GameObject)Instantiate(this.LevelsContainerPrefab, Vector3.zero, Quaternion.identity);
            holders.name = "LevelContainer"+i;
            holders.transform.SetParent(this.LevelHolder.transform);

            holders.transform.localScale = new Vector3(1, 1, 1);
            // One dot per page, so dot indices line up with container indices in SetNavigationDot.
            GenerateNavigationDots(i);
        }
        // Runs only after every container exists, since each button is parented by looking up its
        // container by name.
        GenerateLevels();

    }

    private void GenerateLevels() {
       
    
        for (int i = 0; i < ScreenController.instance.numberOfQuestions; i++)
        {
            GameObject level = (GameObject)Instantiate(this.LevelButtonPrefab, Vector3.zero, Quaternion.identity);
            // The digits in the name are the zero-based index that StartLevel and
            // SetFinishedLevels parse; the label shows index + 1, so "level0" displays "1".
            level.name = "level"+i;
            level.tag = "level";// set this tag because, it will be used to calculte position of each level on the map
            level.transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();    // fist child is the numbers displayed on the button
            level.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (i + 1).ToString(); // this is the shadow beneath the numbers

            // For example, level 30 gives 30 / 24 = 1, so the button goes under LevelContainer1.
            level.transform.SetParent(GetLevelContainer(i));

            level.transform.localScale = new Vector3(1, 1, 1);
            // Animation is off by default and switched on only for the current level; levels above
            // currentLevelID keep the prefab's sprite.
            level.transform.GetComponent<Animation>().enabled = false;
            if (currentLevelID > i)
            {
                level.transform.GetComponent<Image>().sprite = finishedImageButton;

            }
            else if (currentLevelID == i)
            {

                level.transform.GetComponent<Image>().sprite = currentImageButton;
                level.transform.GetComponent<Animation>().enabled = true;
            }

            // The lambda captures the loop-local level variable, so each button passes its own
            // name.
            level.transform.GetComponent<Button>().onClick.AddListener(() => {StartLevel(level.name); });

        }
        levelsCreated = true;
    }

    /// <summary>
    /// Walks the pages in order. Buttons below currentLevelID get the finished sprite with
    /// animation off, and the current button gets the current sprite with animation on. The break
    /// then skips the rest of that page; later pages are still visited, but their numbers are
    /// higher. Buttons above the current level are not changed here.
    /// </summary>
    private void SetFinishedLevels()
    {
        for (int i = 0; i < this.numberOfLevelHolders; i++)
        {
            for (int j = 0; j < this.LevelHolder.transform.GetChild(i).childCount; j++)
            {
                string currentName = this.LevelHolder.transform.GetChild(i).GetChild(j).gameObject.name;
                // Takes the first run of digits, so "level37" gives 37; Int32.Parse throws if a
                // child's name has no digits.
                int levelNumber = Int32.Parse(Regex.Match(currentName, @"\d+").Value);
                if (currentLevelID > levelNumber)
                {
                    this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Image>().sprite = finishedImageButton;
                    this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Animation>().enabled = false;
                }
                else if (currentLevelID == levelNumber)
                {
                    this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Image>().sprite = currentImageButton;
                    this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Animation>().enabled = true;
                    break;
                }
            }
        }
    }

    public void DeleteLevels()
    {
        // Runs backwards because DestroyImmediate removes the child at once, which would shift the
        // indices of the children after it.
        for (int i = this.LevelHolder.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(this.LevelHolder.transform.GetChild(i).gameObject);
        }
    }

    public void DeleteNavigationDots()
    {
        for (int i = this.navigationDotsHolder.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(this.navigationDotsHolder.transform.GetChild(i).gameObject);
        }
    }

    public void ResetProgressLevels()
    {
        // Does nothing before generation. Otherwise the very first button becomes current and
        // animated, and every other button becomes inactive with its animation stopped.
        if (this.LevelHolder.transform.childCount > 0)
        {
            for (int i = 0; i < this.numberOfLevelHolders; i++)
            {
                for (int j = 0; j < this.LevelHolder.transform.GetChild(i).childCount; j++)
                {
                    string currentName = this.LevelHolder.transform.GetChild(i).GetChild(j).gameObject.name;
                    if (i == 0 && j == 0)
                    {
                        //set current level

                        this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Image>().sprite = currentImageButton;
                        this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Animation>().enabled = true;

                    }
                    else
                    {
                        this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Image>().sprite = inactiveImageButton;
                        this.LevelHolder.transform.GetChild(i).GetChild(j).transform.GetComponent<Animation>().enabled = false; // stop current level animation

                    }
                }
            }
        }

    }

    private int GetLevelContainerId(int currentLevelNumber) // get id of the level holder

    {
        return (int)(currentLevelNumber / this.numberOfLevelsInOneContainer); // if level is between first and last level from level holder then level belongs to the holder
    }

    private Transform GetLevelContainer(int index) // get object from level holder
    {
        string containerName = "LevelContainer"+GetLevelContainerId(index); // holder name

        // GameObject.Find searches the whole scene for an active object with this name and returns
        // null if there is none, which makes .transform throw.
        Transform gameObject = GameObject.Find(containerName).transform; // look holder inside the Level Holder

        return gameObject;
    }

    private void GenerateNavigationDots(int index) {
        GameObject navigationDot = (GameObject)Instantiate(this.navigationDotPrefab, Vector3.zero, Quaternion.identity);
        navigationDot.name = "Dot" + index;
        navigationDot.transform.SetParent(navigationDotsHolder.transform);

        navigationDot.transform.localScale = new Vector3(1, 1, 1);
    }

    private void SetNavigationDot(int currentVisibleIndex) {

        for (int i = 0; i < navigationDotsHolder.transform.childCount; i++)
        {
            navigationDotsHolder.transform.GetChild(i).GetChild(0).transform.gameObject.SetActive(false); // hide all nvigation dots beside the closest one
        }

        // currentVisibleIndex must be a valid dot index, or GetChild throws.
        navigationDotsHolder.transform.GetChild(currentVisibleIndex).GetChild(0).transform.gameObject.SetActive(true);
    }

    #region ScrollSnapRegion

    ////invoked when user start to interact with scrollview
    public void OnDragStarted()
    {
        isDraging = true;
        // Cancels a snap that an earlier OnDragEnded has scheduled, so it cannot pull the view
        // while the user is dragging.
        StopCoroutine("SnapScrollViewPosition");
        moveToClosestPage = false;
    }


    //invoked when user end to interact with scrollview
    public void OnDragEnded()
    {
        isDraging = false;

        StartCoroutine("SnapScrollViewPosition");
    }

    IEnumerator SnapScrollViewPosition()
    {
        //wait  for a while then snap to the closest one if user fails to swipe
        yield return new WaitForSeconds(0.5f);

        // Page width in anchored units; Update, MoveLeft and MoveRight use the same 1270.
        float distanceFromScreens = 1270f;

        // For example, x = -1900 gives -1.496, which rounds to -1, so the snap target is x =
        // -1270.
        int closestIndex = Mathf.RoundToInt(levelHolderRect.anchoredPosition.x / distanceFromScreens); // get the closest level screen

        if (currentClosestindex < closestIndex)
        {
            navigationAnim.SetTrigger("GoLeft");
        }
        else if (currentClosestindex > closestIndex)
        {
            navigationAnim.SetTrigger("GoRight");
        }
        currentClosestindex = closestIndex;

        float targetX = closestIndex * distanceFromScreens;

        targetToMove = new Vector2(targetX, levelHolderRect.anchoredPosition.y);

        moveToClosestPage = true;

    }

    public void MoveLeft()
    {
        // Adds one page width to the target's x; the content then eases toward more positive x.
        targetToMove = new Vector2(targetToMove.x + 1270f, targetToMove.y);
        moveToClosestPage = true;
        navigationAnim.SetTrigger("GoLeft");
    }

    public void MoveRight()
    {
        targetToMove = new Vector2(targetToMove.x - 1270f, targetToMove.y);
        moveToClosestPage = true;
        navigationAnimationController.MoveRight();
        navigationAnim.SetTrigger("GoRight");
    }

    void Update()
    {

        if (moveToClosestPage)
        {
            // Each frame moves a fraction deltaTime * 6 of the remaining distance, about 10% at 60
            // fps, so the approach slows as it nears the target; the 0.001 threshold ends it.
            levelHolderRect.anchoredPosition = Vector2.Lerp(levelHolderRect.anchoredPosition, targetToMove, Time.deltaTime * 6);

            if (Mathf.Abs( levelHolderRect.anchoredPosition.x - targetToMove.x) < 0.001f)
            {
                moveToClosestPage = false;
            }
        }

        // Recomputes the nearest page every frame while dragging, so the dot animation follows the
        // finger before the snap.
        if (isDraging)
        {
            float distanceFromScreens = 1270f;

            int closestIndex = Mathf.RoundToInt(levelHolderRect.anchoredPosition.x / distanceFromScreens); // get the closest level screen

            if (currentClosestindex < closestIndex)
            {
                navigationAnim.SetTrigger("GoLeft");
            }
            else if (currentClosestindex > closestIndex)
            {
                navigationAnim.SetTrigger("GoRight");
            }

            currentClosestindex = closestIndex;
        }
        // Escape is also what Unity reports for the Android back key.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
           Back();
        }
    }

    IEnumerator SnapScrollViewPositionOnStart(int positionForStart)
    {
        //wait  for a while then snap to the closest one if user fails to swipe
        yield return new WaitForSeconds(0.3f);

        newPosition = positionForStart;

        moveToClosestPage = true;

    }


    #endregion

    private void StartLevel(string levelName)
    {
        // "level12" yields 12, the zero-based index compared with currentLevelID.
        int currentLevelNumber = Int32.Parse(Regex.Match(levelName, @"\d+").Value); // extract level number from the name of the level

        if (currentLevelNumber == currentLevelID)
        {
            ScreenController.instance.PlaySound(1);
            // riddleIndex is set before GamePlayScreen is activated and this screen is hidden.
            GamePlayMainScript.riddleIndex = currentLevelNumber;

            GamePlayScreen.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else if (currentLevelNumber < currentLevelID) // user can play already finished levels
        {
            ScreenController.instance.PlaySound(1);
            GamePlayMainScript.riddleIndex = currentLevelNumber;

            GamePlayScreen.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else if( currentLevelNumber > currentLevelID) // cant play unfinished levels
        {
            // Levels past the current one only play a different sound and do not open.
            ScreenController.instance.PlaySound(3);
        }
        
    }
}
