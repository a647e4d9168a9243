/*
 * Slides a row of five navigation dots one place left or right, animating position, scale, sprite
 * and the visibility of each dot's first child. MoveLeft and MoveRight reset the dots under
 * DotsHolder, zero the shared progress t and raise one direction flag. Update then lerps every dot
 * one 100-unit slot over, advancing t by 7 × deltaTime until it passes 1, when the flag drops.
 * Dots reaching the centre grow to scale 3 and show their child, dots leaving it shrink to 2.5,
 * and the outermost take hidenButtonImage at scale 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavigationAnimationController : UnityEngine.MonoBehaviour
{
    public GameObject DotsHolder;
    public GameObject hidenLeftPrefab, hidenRightPrefab;

    /// <summary>
    /// The five dots in slot order from left to right, resting at x = -200, -100, 0, 100 and 200.
    /// </summary>
    public GameObject hidenLeftObject, firstLeftObject, middleObject, firstRightObject, hidenRightObject;
    public Button LeftArrow, RightArrow;
    public Sprite hidenButtonImage, regularButtonImage;

    /// <summary>
    /// Each Move method clears the other flag, so at most one slide runs at a time.
    /// </summary>
    private bool moveLeft, moveRight;
    /// <summary>
    /// Static, so all instances share one progress value.
    /// </summary>
    static float t = 0;

    public void MoveLeft()
    {
        // Dots snap back to their resting sprites and scales before each move, and a slide still
        // running is dropped, so a new tap restarts the slide from a known state.
        ResetAllDots();
        moveRight = false;
        t = 0;
        moveLeft = true;
    }

    public void MoveRight()
    {
        // Same reset and restart as MoveLeft, in the opposite direction.
        ResetAllDots();
        moveLeft = false;
        t = 0;
        moveRight = true;
    }

    void Update()
    {
        if (moveLeft)
        {
            // Each dot moves 100 units left; firstRightObject, going from 100 to 0 and from scale
            // 2.5 to 3, becomes the new centre.
            hidenLeftObject.transform.localPosition = new Vector2(Mathf.Lerp(-200, -300, t), hidenLeftObject.transform.localPosition.y);
            firstLeftObject.transform.localPosition = new Vector2(Mathf.Lerp(-100, -200, t), firstLeftObject.transform.localPosition.y);
            // The dot leaving the inner left slot shrinks to 2, takes the hidden sprite and is
            // turned 180° around Y, which mirrors it.
            firstLeftObject.transform.localScale = Vector3.one * Mathf.Lerp(2.5f, 2, t);
            firstLeftObject.transform.GetComponent<Image>().sprite = hidenButtonImage;
            firstLeftObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
            middleObject.transform.localPosition = new Vector2(Mathf.Lerp(0, -100, t), middleObject.transform.localPosition.y);
            middleObject.transform.localScale = Vector3.one * Mathf.Lerp(3, 2.5f, t);
            // The old centre's child is hidden and the new centre's child shown on the first
            // frame, not gradually.
            middleObject.transform.GetChild(0).gameObject.SetActive(false);
            firstRightObject.transform.localPosition = new Vector2(Mathf.Lerp(100, 0, t), firstRightObject.transform.localPosition.y);
            firstRightObject.transform.localScale = Vector3.one * Mathf.Lerp(2.5f, 3, t);
            firstRightObject.transform.GetChild(0).gameObject.SetActive(true);
            hidenRightObject.transform.localPosition = new Vector2(Mathf.Lerp(200, 100, t), hidenRightObject.transform.localPosition.y);
            hidenRightObject.transform.localScale = Vector3.one * Mathf.Lerp(2, 2.5f, t);
            hidenRightObject.transform.GetComponent<Image>().sprite = regularButtonImage;
            hidenLeftObject.transform.localPosition = new Vector2(Mathf.Lerp(300, 200, t), hidenLeftObject.transform.localPosition.y);
            hidenLeftObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
            // At 60 fps t grows by about 0.117 per frame, so it passes 1 after nine frames,
            // roughly 0.15 seconds.
            t += 7 * Time.deltaTime;
            if (t > 1.0f)
            {
                // Zeroed here as well, so a later Move also starts from the beginning.
                t = 0f;
                moveLeft = false;
            }
        }
        if (moveRight)
        {
            // Mirror of the left slide: each dot moves 100 units right and firstLeftObject becomes
            // the centre at scale 3 with its child shown.
            hidenRightObject.transform.localPosition = new Vector2(Mathf.Lerp(200, 300, t), hidenRightObject.transform.localPosition.y);
            firstRightObject.transform.localPosition = new Vector2(Mathf.Lerp(100, 200, t), firstRightObject.transform.localPosition.y);
            firstRightObject.transform.localScale = Vector3.one * Mathf.Lerp(2.5f, 2, t);
            firstRightObject.transform.GetComponent<Image>().sprite = hidenButtonImage;
            middleObject.transform.localPosition = new Vector2(Mathf.Lerp(0, 100, t), middleObject.transform.localPosition.y);
            middleObject.transform.localScale = Vector3.one * Mathf.Lerp(3, 2.5f, t);
            middleObject.transform.GetChild(0).gameObject.SetActive(false);
            firstLeftObject.transform.localPosition = new Vector2(Mathf.Lerp(-100, 0, t), firstLeftObject.transform.localPosition.y);
            firstLeftObject.transform.localScale = Vector3.one * Mathf.Lerp(2.5f, 3, t);
            firstLeftObject.transform.GetChild(0).gameObject.SetActive(true);
            hidenLeftObject.transform.localPosition = new Vector2(Mathf.Lerp(-200, -100, t), hidenLeftObject.transform.localPosition.y);
            hidenLeftObject.transform.localScale = Vector3.one * Mathf.Lerp(2, 2.5f, t);
            hidenLeftObject.GetComponent<Image>().sprite = regularButtonImage;
            hidenRightObject.transform.localPosition = new Vector2(Mathf.Lerp(-300, -200, t), hidenRightObject.transform.localPosition.y);
            hidenRightObject.transform.localScale = Vector3.one * Mathf.Lerp(2.5f, 2, t);
            hidenRightObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
            t += 7 * Time.deltaTime;
            if (t > 1.0f)
            {
                t = 0f;
                moveRight = false;
            }
        }

    }

    /// <summary>
    /// Restores each child of DotsHolder by index: 0 and 4 get hidenButtonImage at scale 2, 1 and 3
    /// get regularButtonImage at 2.5, and 2 gets the regular sprite at 3. Every dot's first child
    /// is hidden, so each child needs an Image and a child of its own.
    /// </summary>
    void ResetAllDots()
    {
        for (int i = 0; i < DotsHolder.transform.childCount; i++)
        {
            DotsHolder.transform.GetChild(i).GetComponent<Image>().sprite = i == 0 || i == 4 ? hidenButtonImage : regularButtonImage;
            if (i == 0 || i == 4) // hiden
            {
                DotsHolder.transform.GetChild(i).transform.localScale = new Vector3(2f, 2f, 2f);
            }
            else if (i == 1 || i == 3) // regular 
            {
                DotsHolder.transform.GetChild(i).transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            }
            else //center 
            {
                DotsHolder.transform.GetChild(i).transform.localScale = new Vector3(3f, 3f, 3f);
            }
            DotsHolder.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
    }
}
