using UnityEngine;

public class TextLayer1 : MonoBehaviour {
	public int sortingOrder;
	public string NazivLayera = "Default";
	
	/// <summary>
	/// Start puts the renderer one order above sortingOrder, while RefreshText uses sortingOrder
	/// itself.
	/// </summary>
	void Start () {
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder + 1;
	}
	
	public void RefreshText()
	{
		GetComponent<Renderer>().sortingLayerName = NazivLayera;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
		
	}
	
}
