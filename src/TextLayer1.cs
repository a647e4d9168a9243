using UnityEngine;

public class TextLayer1 : MonoBehaviour {
	public int sortingOrder;
	public string NazivLayera = "Default";
	
	/// <summary>
	/// Start and RefreshText put the renderer one order above sortingOrder.
	/// </summary>
	void Start () {
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder + 1;
	}
	
	public void RefreshText()
	{
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder + 1;
		
	}
	
}
