/*
 * Places six dialog objects at fixed local positions chosen by the screen's width-to-height ratio,
 * whenever the object is enabled or SetTutorialDialogsPositions is called. Each of three ratio
 * bands has its own layout, and only the widest band also enlarges the dialogs.
 */
using UnityEngine;

public class TutorialDialogsPositions : MonoBehaviour
{

    public GameObject Dialog1;
    public GameObject Dialog2;
    public GameObject Dialog3;
    public GameObject Dialog4;
    public GameObject Dialog5;
    public GameObject Dialog6;

    private void OnEnable()
    {
        SetTutorialDialogsPositions();
    }

    public void SetTutorialDialogsPositions()
    {
        // Width over height, so portrait screens give values below 1: a 1080 by 1920 screen gives
        // 0.5625, which falls in the middle band.
        float toPhone = (float)Screen.width / (float)Screen.height;

        // A ratio below 0.46 matches no band and leaves every dialog where it already is.
        if (toPhone >= 0.46 && toPhone < 0.56)
        {
            Dialog1.transform.localPosition = new Vector3(40f, -135f, 0f);
            Dialog2.transform.localPosition = new Vector3(0f, 95f, 0f);
            Dialog3.transform.localPosition = new Vector3(-40f, -330f, 0f);
            Dialog4.transform.localPosition = new Vector3(-40f, -330f, 0f);
            Dialog5.transform.localPosition = new Vector3(40f, -330f, 0f);
            Dialog6.transform.localPosition = new Vector3(0f, -330f, 0f);
        }
        else if (toPhone >= 0.56 && toPhone < 0.75)
        {
            Dialog1.transform.localPosition = new Vector3(40f, -135f, 0f);
            Dialog2.transform.localPosition = new Vector3(0f, 95f, 0f);
            Dialog3.transform.localPosition = new Vector3(-95f, -330f, 0f);
            Dialog4.transform.localPosition = new Vector3(-95f, -330f, 0f);
            Dialog5.transform.localPosition = new Vector3(95f, -330f, 0f);
            Dialog6.transform.localPosition = new Vector3(0f, -330f, 0f);
        }
        else if (toPhone >= 0.75)
        {
            // Ratios of 0.75 and up, such as 1536 by 2048 at exactly 0.75, use a wider layout.
            Dialog1.transform.localPosition = new Vector3(92f, -170f, 0f);
            Dialog2.transform.localPosition = new Vector3(0f, 170f, 0f);
            Dialog3.transform.localPosition = new Vector3(-175f, -270f, 0f);
            Dialog4.transform.localPosition = new Vector3(-175f, -270f, 0f);
            Dialog5.transform.localPosition = new Vector3(190f, -270f, 0f);
            Dialog6.transform.localPosition = new Vector3(0f, -250f, 0f);

            // Only this band sets a scale; the narrower bands keep whatever scale the dialogs
            // already have, including 1.2 from an earlier call in this band.
            Dialog1.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Dialog2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Dialog3.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Dialog4.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Dialog5.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Dialog6.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

    }


}
