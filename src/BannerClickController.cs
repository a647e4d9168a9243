/*
 * Counts a left-button press and release as a click only when rays from the HUD camera hit objects
 * with the same name both times. That name is then passed to the parent's SetUpBoxField.
 */
using UnityEngine;

public class BannerClickController : MonoBehaviour {

    public Camera HudCamera;
    private string raycastHitObjectName = string.Empty;
    
    private string RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit2;
        Ray ray;

        ray = (HudCamera.ScreenPointToRay(tach + Vector3.forward * 4.71f));

        if (Physics.Raycast(ray, out hit2, 30f))
        {
            return hit2.transform.name;
        }
            // An empty name means nothing was hit within 30 units.
            return string.Empty;
    }

    // Update is called once per frame
    void Update () {
        if( Input.GetMouseButtonDown(0))
        {
            raycastHitObjectName = RaycastFunct2DCamera(Input.mousePosition);
        }

        else if(Input.GetMouseButtonUp(0))
        {
            // If both rays miss, both names are empty, and ObjectClicked receives an empty string.
            if(raycastHitObjectName == RaycastFunct2DCamera(Input.mousePosition))
            {
                this.gameObject.transform.parent.GetComponent<SetUpBoxField>().ObjectClicked(raycastHitObjectName);
            }
        }
		
	}
}
