/*
 * Runs the level-select screen's input and page scrolling. OnEnable reads the saved page, level
 * and gold, shows the gold and places the header. Update follows one press at a time: the first
 * frame records what was under the pointer, and a drag beyond 0.1 units moves levelHolder with the
 * pointer. A release after a drag either slides to the next page or back. A release without a drag
 * is a tap, handled only if it lands on the object first pressed. Page slides run over several
 * frames through the moveRight and moveLeft flags and their countdown timers. Screen switches also
 * update the shared AlwaysActiveScript.showedScreenOrDialog flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressScript : MonoBehaviour
{
    public Transform goLeft;
    public Transform goRight;
    public Transform shopFromHeader;
    public Transform backButton;

    public Transform mainScreen;
    public Transform progressScreen;
    public Transform gamePlayScreen;
    public Transform shopScreen;

    public Transform levelHolder;
    /// <summary>
    /// Cached holder x offset. It is refreshed on enable, on release after a drag, on arrow taps
    /// and when a slide ends, and it decides which slides are allowed.
    /// </summary>
    private float levelHolderX;
    public Transform pageParent;
    public Transform levelParentHolder;

    public Sprite currentPage;
    public Sprite notCurrentPage;

    /// <summary>
    /// Zero-based page and level read from PlayerPrefs; currentPageID changes only when a slide
    /// ends without returning.
    /// </summary>
    private int currentPageID;
    private int currentRiddleID;

    private int currentGold;
    public TextMesh diamonds;

    public PlaySounds pS;

    public Transform swipe;
    /// <summary>
    /// Object hit when the press began, or null; a release counts as a tap only on this same
    /// transform.
    /// </summary>
    private Transform tempTransform;

    private Vector3 clickStart;
    private Vector3 swipeStart;

    /// <summary>
    /// Set once a drag exceeds the threshold; on release it chooses between swipe handling and tap
    /// handling, and it is cleared after the swipe is handled.
    /// </summary>
    private bool moving;

    private bool moveRight;
    private bool moveLeft;
    /// <summary>
    /// True when a slide goes back to the page it came from, so the page marker and currentPageID
    /// stay unchanged.
    /// </summary>
    private bool returning;

    /// <summary>
    /// Slide timers in seconds and speeds in units per second; a full one-second slide at 8 units
    /// per second moves one page width.
    /// </summary>
    private float timeToMoveRight = 1f;
    private float moveByRight = 8f;

    private float timeToMoveLeft = 1f;
    private float moveByLeft = 8f;

    public Transform diamondHolder;
    public Transform arrow;


    private void OnEnable()
    {
        // Keeps the screen's BoxCollider off when the screen opens; slides switch it on and their
        // end switches it off.
        progressScreen.transform.GetComponent<BoxCollider>().enabled = false;
        levelHolderX = levelHolder.localPosition.x;
        currentPageID = PlayerPrefs.GetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), 0);
        currentRiddleID = PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0);
        // Gold is stored under "CG"; CommunicationController.instance.startBalance is used when no
        // value is saved.
        currentGold = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
        diamonds.text = currentGold.ToString();
        PlaceHeaderButtons();
    }

    private void Update()
    {
        // Slide steps run before input handling, and the drag branch below is skipped while either
        // slide flag is set.
        if (moveRight)
        {
            MoveRight();
        }

        if (moveLeft)
        {
            MoveLeft();
        }

        // Remembers what was under the press (nothing over empty space) so a release counts as a
        // tap only on the same object, and where the press began.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            tempTransform = null;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                }
            }
            clickStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButton(0) && !moveLeft && !moveRight)
        {
            // A drag of more than 0.1 world units counts as a swipe; below that the release is
            // handled as a tap. While a page slide runs the holder is left to it.
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > clickStart.x + 0.1f ||
                Camera.main.ScreenToWorldPoint(Input.mousePosition).x < clickStart.x - 0.1f)
            {
                // swipe.x is the drag distance, positive when the pointer moved right. The holder
                // follows it from its page position, e.g. on page 1 a drag 3 units left puts it at
                // -8 - 3 = -11.
                swipe.localPosition = new Vector3(-(clickStart.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x), 0, 0);
                moving = true;
                levelHolder.localPosition = new Vector3((-currentPageID * 8) - (clickStart.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x), 0, 0);

            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log(moving);
            // Swipe on Progress screen or clicked on some
            if (moving)
            {
                // Rule for a drag release: a drag of 2.5 units or more slides one page onward, and
                // a shorter drag slides back. The remaining time is scaled so the total travel is
                // 8 units, or exactly the dragged distance when going back.
                levelHolderX = levelHolder.localPosition.x;
                Debug.Log("<color=red>levelHolderX</color> " + levelHolderX);

                Debug.Log("<color=blue>swipe.localPosition.x</color> " + swipe.localPosition.x);
                // swipe LEFT and stopped at the middle
                if (levelHolderX < 0 && swipe.localPosition.x >= 2.5f && swipe.localPosition.x > 0)
                {
                    Debug.Log("1");
                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                    {
                        pS.PustiZvuk(4);
                    }
                    progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                    // Example: a 3-unit drag right gives 1 - 3/8 = 0.625 s at 8 units per second,
                    // so 5 more units complete the 8-unit shift to the previous page.
                    timeToMoveLeft = 1 - Mathf.Abs(swipe.localPosition.x) / 8;
                    returning = false;

                    moveLeft = true;
                }
                // swipe LEFT and return to where it was
                else if (levelHolderX < 0 && swipe.localPosition.x < 2.5f && swipe.localPosition.x > 0)
                {
                    Debug.Log("2");
                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                    {
                        pS.PustiZvuk(4);
                    }
                    progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                    // Going back covers only the dragged distance: a 1.5-unit drag gives 0.1875 s
                    // at 8 units per second, which is 1.5 units.
                    timeToMoveRight = Mathf.Abs(swipe.localPosition.x) / 8;
                    returning = true;

                    moveRight = true;
                }
                // swipe LEFT and return tofarthest right
                else if (levelHolderX > 0 && swipe.localPosition.x > 0)
                {
                    Debug.Log("2.5");
                    progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                    timeToMoveRight = Mathf.Abs(swipe.localPosition.x) / 8;
                    returning = true;

                    moveRight = true;
                }

                //  swipe RIGHT and stopped at the middle
                if (levelHolderX > -8 * (PlaceLevelsScript.globalPages - 1) && swipe.localPosition.x <= -2.5f && swipe.localPosition.x < 0)
                {
                    Debug.Log("3");
                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                    {
                        pS.PustiZvuk(4);
                    }
                    progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                    timeToMoveRight = 1 - Mathf.Abs(swipe.localPosition.x) / 8;
                    returning = false;

                    moveRight = true;
                }
                // swipe RIGHT and return to where it was
                else if (levelHolderX > -8 * (PlaceLevelsScript.globalPages - 1) && swipe.localPosition.x > -2.5f && swipe.localPosition.x < 0)
                {
                    Debug.Log("4");
                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                    {
                        pS.PustiZvuk(4);
                    }
                    progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                    timeToMoveLeft = Mathf.Abs(swipe.localPosition.x) / 8;
                    returning = true;

                    moveLeft = true;
                }
                // swipe RIGHT and return to farthest left
                else if (levelHolderX < -8 * (PlaceLevelsScript.globalPages - 1) && swipe.localPosition.x < 0)
                {
                    Debug.Log("4.5");
                    progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                    timeToMoveLeft = Mathf.Abs(swipe.localPosition.x) / 8;
                    returning = true;

                    moveLeft = true;
                }
                moving = false;

                // The drag measure is cleared so the next drag starts from zero.
                swipe.localPosition = new Vector3(0, 0, 0);
            }
            // Check to see if i clicked on something
            else if (!moving)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Tap handling requires the release to hit the same object as the press, so
                    // pressing on one tile and releasing on another does nothing.
                    if (hit.transform == tempTransform)
                    {
                        // Only tiles on the current page are tested: page 2 covers child indices
                        // 48 to 71, and the childCount check drops missing slots on the last page.
                        for (int i = currentPageID * 24; i < (currentPageID + 1) * 24; i++)
                        {
                            if (i < levelHolder.childCount)
                            {
                                // Levels up to the saved level index can be played. The chosen
                                // zero-based index goes to GamePlayMainScript.riddleIndex before
                                // the gameplay screen is activated.
                                if (i <= currentRiddleID && hit.transform == levelHolder.GetChild(i).transform)
                                {
                                    Debug.Log("PUSTI IMA ZVUK");
                                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                                    {
                                        pS.PustiZvuk(1);
                                    }

                                    GamePlayMainScript.riddleIndex = i;

                                    AlwaysActiveScript.showedScreenOrDialog[2] = true;
                                    AlwaysActiveScript.showedScreenOrDialog[1] = false;

                                    gamePlayScreen.gameObject.SetActive(true);
                                    progressScreen.gameObject.SetActive(false);
                                }
                                else if (i > currentRiddleID && hit.transform == levelHolder.GetChild(i).transform)
                                {
                                    Debug.Log("PUSTI NEMA ZVUK");
                                    if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                                    {
                                        pS.PustiZvuk(3);
                                    }
                                }
                            }
                        }
                        if (hit.transform == shopFromHeader)
                        {
                            // Each sound here plays only when the saved "sound" string, default
                            // "true", parses as true with bool.Parse.
                            if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                            {
                                pS.PustiZvuk(1);
                            }
                            AlwaysActiveScript.showedScreenOrDialog[4] = true;
                            AlwaysActiveScript.showedScreenOrDialog[1] = false;
                            // Marks that the shop was opened from this screen.
                            AlwaysActiveScript.shopFromProgress = true;

                            shopScreen.gameObject.SetActive(true);
                            progressScreen.gameObject.SetActive(false);
                        }
                        if (hit.transform == goLeft)
                        {
                            levelHolderX = levelHolder.localPosition.x;
                            // The left arrow works only while the holder is left of the first
                            // page. It starts a slide with the current timeToMoveLeft, which is 1
                            // after any finished slide, so a full page.
                            if (levelHolderX < 0)
                            {
                                if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                                {
                                    pS.PustiZvuk(4);
                                }
                                progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                                returning = false;

                                moveLeft = true;
                            }
                        }
                        if (hit.transform == goRight)
                        {
                            levelHolderX = levelHolder.localPosition.x;
                            // The right arrow works only while the holder is right of the last
                            // page's offset.
                            if (levelHolderX > -8 * (PlaceLevelsScript.globalPages - 1))
                            {
                                if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                                {
                                    pS.PustiZvuk(4);
                                }
                                progressScreen.transform.GetComponent<BoxCollider>().enabled = true;
                                returning = false;

                                moveRight = true;
                            }
                        }
                        if (hit.transform == backButton)
                        {
                            if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                            {
                                pS.PustiZvuk(2);
                            }
                            // Destroying the tiles and page markers empties both holders, so
                            // PlaceLevelsScript builds them again on the next enable; Unity runs
                            // Destroy at the end of the frame.
                            if (levelParentHolder.transform.childCount > 0)
                            {
                                foreach (Transform child in levelParentHolder.transform)
                                {
                                    Destroy(child.gameObject);
                                }
                            }
                            if (pageParent.transform.childCount > 0)
                            {
                                foreach (Transform child in pageParent.transform)
                                {
                                    Destroy(child.gameObject);
                                }
                            }

                            AlwaysActiveScript.showedScreenOrDialog[0] = true;
                            AlwaysActiveScript.showedScreenOrDialog[1] = false;

                            mainScreen.gameObject.SetActive(true);
                            progressScreen.gameObject.SetActive(false);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Each frame before the timer runs out, moves the holder left by 8 * deltaTime. Afterwards it
    /// snaps the holder and, for a forward slide, moves the page highlight one marker right and
    /// increments currentPageID.
    /// </summary>
    private void MoveRight()
    {
        if (timeToMoveRight > 0)
        {
            timeToMoveRight -= Time.deltaTime;
            levelHolder.localPosition = new Vector3(levelHolder.localPosition.x - moveByRight * Time.deltaTime, levelHolder.localPosition.y, levelHolder.localPosition.z);
        }
        else
        {
            // Frame-based steps overshoot or undershoot slightly; rounding snaps the holder to a
            // page position, a multiple of 8.
            levelHolder.localPosition = new Vector3(Mathf.Round(levelHolder.localPosition.x / 8) * 8, levelHolder.localPosition.y, levelHolder.localPosition.z);
            levelHolderX = levelHolder.localPosition.x;
            if (!returning)
            {
                pageParent.transform.GetChild(currentPageID + 1).GetChild(0).GetComponent<SpriteRenderer>().sprite = currentPage;
                pageParent.transform.GetChild(currentPageID).GetChild(0).GetComponent<SpriteRenderer>().sprite = notCurrentPage;
                currentPageID = currentPageID + 1;
            }

            moveRight = false;
            // The timer is reset to 1 so the next arrow-started slide covers a full page.
            timeToMoveRight = 1;
            progressScreen.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Mirror of MoveRight: the holder moves right, and a forward slide lowers currentPageID by
    /// one.
    /// </summary>
    private void MoveLeft()
    {
        if (timeToMoveLeft > 0)
        {
            timeToMoveLeft -= Time.deltaTime;
            levelHolder.localPosition = new Vector3(levelHolder.localPosition.x + moveByLeft * Time.deltaTime, levelHolder.localPosition.y, levelHolder.localPosition.z);
        }
        else
        {
            // Snaps to the nearest multiple of 8, as in MoveRight.
            levelHolder.localPosition = new Vector3(Mathf.Round(levelHolder.localPosition.x / 8) * 8, levelHolder.localPosition.y, levelHolder.localPosition.z);
            levelHolderX = levelHolder.localPosition.x;
            if (!returning)
            {
                pageParent.transform.GetChild(currentPageID - 1).GetChild(0).GetComponent<SpriteRenderer>().sprite = currentPage;
                pageParent.transform.GetChild(currentPageID).GetChild(0).GetComponent<SpriteRenderer>().sprite = notCurrentPage;
                currentPageID = currentPageID - 1;
            }
            moveLeft = false;
            timeToMoveLeft = 1;
            progressScreen.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Places the gold display and arrow mirrored about the centre, using
    /// AlwaysActiveScript.bounds, with offsets 2.9 and 3 units from that value.
    /// </summary>
    private void PlaceHeaderButtons()
    {
        diamondHolder.localPosition = new Vector3(AlwaysActiveScript.bounds - 2.9f, 0, 0);
        arrow.localPosition = new Vector3(-AlwaysActiveScript.bounds + 3f, 0, 0);
    }
}
