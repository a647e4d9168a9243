/*
 * Builds and refreshes the level-select grid when the object is enabled. The riddle count comes
 * from the child nodes of AlwaysActiveScript.xmlHolder. PlaceLetters lays out numbered tiles under
 * levelParentHolder, 24 to a page, with pages 8 units apart. SetSelectedPages adds one page marker
 * per page under pageParent. SetCurrentPageAndLevel reads the saved page and level for the current
 * language and styles markers and tiles. Both builders skip work while their holders already have
 * children, so the grid is rebuilt only after those children are destroyed. The page count is
 * published in the static globalPages for ProgressScript's paging limits.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceLevelsScript : MonoBehaviour
{
    public int numberOfRiddgles;
    public GameObject levelPrefab;
    public GameObject levelParentHolder;
    /// <summary>
    /// Reused for each tile's world spawn position in PlaceLetters.
    /// </summary>
    Vector3 location;

    public GameObject emptyPage;
    public GameObject pageParent;

    public Sprite activeLevel;
    public Sprite inactiveLevel;
    public Sprite finishedLevel;

    public Sprite currentPage;
    public Sprite notCurrentPage;

    /// <summary>
    /// Column spacing (offsetX) and row spacing (offsetY) between tiles on a page, in world units.
    /// </summary>
    private float offsetX = 1.35f;
    private float offsetY = 1.2f;

    /// <summary>
    /// Page count from the last PlaceLetters build; ProgressScript uses -8 * (globalPages - 1) as
    /// the leftmost allowed holder offset.
    /// </summary>
    public static int globalPages = 0;


    private void OnEnable()
    {
        numberOfRiddgles = AlwaysActiveScript.xmlHolder.ChildNodes.Count;
        Debug.Log("CHILD COUT" + numberOfRiddgles);
        // The holder is put back at local zero before tiles are built, so world spawn positions
        // line up with page slots; afterwards the holder is moved to the saved page.
        levelParentHolder.transform.localPosition = new Vector3(0, 0, 0);

        Debug.Log("PRE FUNCKIJA");
        PlaceLetters();
        SetSelectedPages();
        SetCurrentPageAndLevel();
    }

    private void PlaceLetters()
    {
        // ako nije vec popunjen 
        if (levelParentHolder.transform.childCount == 0)
        {
            Debug.Log("PlaceLetters");
            int totalLetters = numberOfRiddgles;
            int totalPages;
            // Pages are rounded up: 48 riddles give 2 pages, 50 give 50 / 24 + 1 = 3, the last
            // holding only 2 tiles.
            if (numberOfRiddgles % 24 == 0)
            {
                totalPages = numberOfRiddgles / 24;
            }
            else
            {
                totalPages = numberOfRiddgles / 24 + 1;
            }
            globalPages = totalPages;

            float tempObjectLocationX = -1.95f;
            float tempObjectLocationY = 3.15f;

            // One-based tile number, counted across all pages, so page i starts at 24 * i + 1.
            int tempLevelID = 0;
            for (int i = 0; i < totalPages; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        tempLevelID++;
                        // Slots past the riddle count are skipped, but tempLevelID still advances,
                        // so the last page leaves its trailing slots empty.
                        if (tempLevelID <= totalLetters)
                        {
                            // Rows go down and columns go right from (-1.95, 3.15); tile 7 (j = 1,
                            // k = 2 on page 0) lands at x = -1.95 + 2 * 1.35 = 0.75, y = 3.15 -
                            // 1.2 = 1.95.
                            location = new Vector3(tempObjectLocationX + k * offsetX, tempObjectLocationY - j * offsetY, 0);
                            // Name the prefab before instantiating so the clone carries the tile
                            // number, with Unity's "(Clone)" suffix added.
                            levelPrefab.name = tempLevelID.ToString();
                            GameObject level = Instantiate(levelPrefab, location, Quaternion.identity);
                            // Children 4 and 5 of the tile hold the same number as TextMesh
                            // labels; SetCurrentPageAndLevel recolours these same two children.
                            level.transform.GetChild(4).GetComponent<TextMesh>().text = tempLevelID.ToString();
                            level.transform.GetChild(5).GetComponent<TextMesh>().text = tempLevelID.ToString();
                            // Numbers up to 99 use the larger character size; three-digit numbers
                            // use 0.045 so they fit the tile.
                            if (tempLevelID < 100)
                            {
                                level.transform.GetChild(4).GetComponent<TextMesh>().characterSize = 0.07f;
                                level.transform.GetChild(5).GetComponent<TextMesh>().characterSize = 0.07f;
                            }
                            else
                            {
                                level.transform.GetChild(4).GetComponent<TextMesh>().characterSize = 0.045f;
                                level.transform.GetChild(5).GetComponent<TextMesh>().characterSize = 0.045f;
                            }
                            // Tiles are parented in number order, so child index i is level i + 1;
                            // SetCurrentPageAndLevel and ProgressScript rely on this order.
                            level.transform.parent = levelParentHolder.transform;
                        }
                    }
                }
                // Each page starts 8 units to the right of the previous one, matching the 8-unit
                // page shift used for scrolling.
                tempObjectLocationX += 8;
            }
        }
        // Shows the saved page ("CP" plus the language, default "Engleski") by moving the holder 8
        // units left per page, e.g. page 2 gives x = -16.
        levelParentHolder.transform.localPosition = new Vector3(-PlayerPrefs.GetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), 0) * 8, 0, 0);

    }

    private void SetSelectedPages()
    {
        if (pageParent.transform.childCount == 0)
        {
            Debug.Log("SetSelectedPages");
            int totaPages = 0;
            if (numberOfRiddgles % 24 == 0)
            {
                totaPages = numberOfRiddgles / 24;
            }
            else
            {
                totaPages = numberOfRiddgles / 24 + 1;
            }

            float offset;
            float tempObjectPositionX;
            
            // Both branches place markers 2/7 units apart, centred on x = 0. With 4 pages the
            // markers sit at -3/7, -1/7, 1/7 and 3/7.
            if (totaPages % 2 == 0)
            {
                offset = 1f / 7f;
                tempObjectPositionX = (totaPages - 1) * offset;
                for (int i = 0; i < totaPages; i++)
                {
                    GameObject emptyPages = Instantiate(emptyPage, new Vector3(-tempObjectPositionX + i * (2 * offset), -3.82f, 0), Quaternion.identity);
                    emptyPages.transform.parent = pageParent.transform;
                }
            }
            else
            {
                offset = 2f / 7f;
                Debug.Log(offset);
                // For an odd count, (totaPages - 1) / 2 is exact in integer math; 3 pages give
                // 2/7, so markers sit at -2/7, 0 and 2/7.
                tempObjectPositionX = (totaPages - 1)/2 * offset;
                Debug.Log(tempObjectPositionX);
                for (int i = 0; i < totaPages; i++)
                {
                    GameObject emptyPages = Instantiate(emptyPage, new Vector3(-tempObjectPositionX + i * (offset), -3.82f, 0), Quaternion.identity);
                    emptyPages.transform.parent = pageParent.transform;
                }
            }
        }
    }
    private void SetCurrentPageAndLevel()
    {
        Debug.Log("SetCurrentPageAndLevel");
        // "CL" is the saved level index for the language: tiles before it count as finished, the
        // tile at it is active, and later tiles are inactive.
        int currentLevel = PlayerPrefs.GetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0);
        int currentPage = PlayerPrefs.GetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), 0);

        levelParentHolder.transform.localPosition = new Vector3(-8 * currentPage, 0, 0);

        // The marker whose child index equals the saved page gets the current-page sprite on its
        // first child; all others get notCurrentPage.
        for (int i = 0; i < pageParent.transform.childCount; i++)
        {
            if (i != currentPage)
            {
                pageParent.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = notCurrentPage;
            }
            else
            {
                pageParent.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.currentPage;
            }
        }

        for (int i = 0; i < levelParentHolder.transform.childCount; i++)
        {
            // With currentLevel 5, the tiles labelled 1 to 5 show as finished and tile 6 as
            // active. Children 0 and 1 get the state sprite, child 4 gets a state colour, and
            // child 5 is always black at 0.1 alpha.
            if (i < currentLevel)
            {
                levelParentHolder.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = finishedLevel;
                levelParentHolder.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sprite = finishedLevel;
                levelParentHolder.transform.GetChild(i).GetChild(4).GetComponent<TextMesh>().color = new Color(0.9098039f, 0.9882353f, 0.7411765f);
                levelParentHolder.transform.GetChild(i).GetChild(5).GetComponent<TextMesh>().color = new Color(0, 0, 0, 0.1f);
                levelParentHolder.transform.GetChild(i).GetComponent<Animation>().enabled = false;
            }
            else if (i == currentLevel)
            {
                levelParentHolder.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = activeLevel;
                levelParentHolder.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sprite = activeLevel;
                levelParentHolder.transform.GetChild(i).GetChild(4).GetComponent<TextMesh>().color = new Color(0.42352942f, 0.23137255f, 0.039215688f);
                levelParentHolder.transform.GetChild(i).GetChild(5).GetComponent<TextMesh>().color = new Color(0, 0, 0, 0.1f);
                // Only the active tile keeps its Animation component enabled.
                levelParentHolder.transform.GetChild(i).GetComponent<Animation>().enabled = true;
            }
            else if (i > currentLevel)
            {
                levelParentHolder.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = inactiveLevel;
                levelParentHolder.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sprite = inactiveLevel;
                levelParentHolder.transform.GetChild(i).GetChild(4).GetComponent<TextMesh>().color = new Color(0.80784315f, 0.8117647f, 0.8117647f);
                levelParentHolder.transform.GetChild(i).GetChild(5).GetComponent<TextMesh>().color = new Color(0, 0, 0, 0.1f);
                levelParentHolder.transform.GetChild(i).GetComponent<Animation>().enabled = false;
            }
        }
    }
}
