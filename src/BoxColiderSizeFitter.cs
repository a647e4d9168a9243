/*
 * Each time the object is enabled, sets its BoxCollider's width to the width of its RectTransform
 * and keeps the collider's existing height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxColiderSizeFitter : MonoBehaviour {

	private RectTransform rect;
    private BoxCollider boxColider;

	// Use this for initialization
	void Start () {
		
	}
	
    private void OnEnable()
    {
        rect = gameObject.GetComponent<RectTransform>();
        boxColider = gameObject.GetComponent<BoxCollider>();
        Debug.Log("BoxColiderSizeFitter OnEnable" + this.gameObject.name);
        // Missing components are only logged, and FindWidth then skips the resize.
        if(rect == null)
        {
            Debug.Log("BoxColiderSizeFitter rect je null" + this.gameObject.name);
        }
        if(boxColider == null)
        {
            Debug.Log("BoxColiderSizeFitter boxColider je null" + this.gameObject.name);
        }
        StartCoroutine("FindWidth");
    }

    IEnumerator FindWidth()
    {
        // The end-of-frame wait lets the RectTransform's rect update before it is read. Because
        // the components are fetched in OnEnable, each re-enable repeats the fit.
        yield return new WaitForEndOfFrame();
        if(rect != null && boxColider != null)
        {
            float width = rect.rect.xMax * 2;
            Debug.Log("BoxColiderSizeFitter Prosao proveru" + gameObject.name + " width je--> " + width);
            boxColider.size = new Vector2(rect.rect.width, boxColider.size.y);
        }    
    }
    // Update is called once per frame
    void Update () {
		
	}
}
