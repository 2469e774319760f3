/*
 * Copies layerOrder into the attached renderer's sortingOrder once, at start.
 */
using UnityEngine;

public class renderLayer : MonoBehaviour {

    public int layerOrder;

    

	void Start () {
       
        renderer.sortingOrder = layerOrder;
    
	
	}
	

}
