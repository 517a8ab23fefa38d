/*
 * Lets the user drag this object vertically with the mouse, measuring the drag in nguicam world
 * space and keeping it between TopPoint and DownPoint. objectToBeDragged eases toward this
 * object's position each frame.
 */
using UnityEngine;


public class verticalScroll : MonoBehaviour {
	public GameObject objectToBeDragged;
	
	Vector3 initialMousePos, initialBgPos;  
	Vector3 mousePos; 
	
	public float TopPoint; 
	public float DownPoint;
	private float scrollSpeed;  
	public Camera nguicam;

	void Start () {  
		scrollSpeed = 100;
	} 


	void Update () { 
		// Covers 10% of the remaining gap each frame, so the dragged object trails smoothly.
		objectToBeDragged.transform.localPosition = Vector3.Lerp(objectToBeDragged.transform.localPosition,this.transform.localPosition,0.1f);
		if (Input.GetMouseButtonDown (0)) {   
			initialMousePos = nguicam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
			initialBgPos = this.transform.localPosition;   
		}   
		if (Input.GetMouseButton (0)) {   
			mousePos =nguicam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
			float scrollMagnitude = mousePos.y - initialMousePos.y;   
			scrollMagnitude *= scrollSpeed;   
			// The drag offset is scaled by scrollSpeed and doubled; for example, a 0.01 drag moves
			// 0.01 × 100 × 2 = 2 units from the starting position.
			if (this.transform.localPosition.y >=TopPoint && scrollMagnitude < 0 || this.transform.localPosition.y <= DownPoint && scrollMagnitude > 0) {   
				this.transform.localPosition = initialBgPos + new Vector3(0f, scrollMagnitude*2f, 0f);   
			}   
			// DownPoint acts as the upper y limit and TopPoint as the lower one. Both clamps also
			// reset z to 0.
			if (this.transform.localPosition.y > DownPoint) {   
				this.transform.localPosition = new Vector3(this.transform.localPosition.x, DownPoint, 0);
			}   
			
			if (this.transform.localPosition.y < TopPoint) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x, TopPoint, 0);
			}
		}
	}
}
