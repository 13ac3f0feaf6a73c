/*
 * Turns a touch or left-mouse drag that starts on InputCollider into a joystick offset. Update
 * resets the output, then passes each touch to HandlePoint, or the mouse when there are no
 * touches. A press that begins on the collider claims touchID, and later points with that id move
 * Stick and set position.
 */
using UnityEngine;

public class TouchJoystick : MonoBehaviour {

    public GameObject Stick;
    public Collider InputCollider; 
    public Camera GuiCamera;
    private float radius;
    /// <summary>
    /// Id of the finger or mouse that owns the stick; -1 means none.
    /// </summary>
    private int touchID;
    private Vector2 position;

	// Use this for initialization
	void Start () {
        touchID = -1;
        radius = InputCollider.bounds.extents.x;
        position = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
        // Cleared every frame, so Position reads zero and the stick recenters unless the owning
        // pointer is reported this frame.
        position = Vector2.zero;
        Stick.transform.position = InputCollider.transform.position;

        // Check input
        if(Input.touchCount>0) {
            foreach(Touch t in Input.touches) {
                HandlePoint(t.position,t.phase==TouchPhase.Began,t.fingerId);
                // Ownership is released after HandlePoint, so the last point of a lifted finger
                // still counts.
                if(t.phase==TouchPhase.Ended) {
                    if(t.fingerId==touchID) {
                        touchID = -1;
                    }
                }
            }
        } else {
            if(Input.GetMouseButton(0)) {
                HandlePoint(new Vector2(Input.mousePosition.x,Input.mousePosition.y),Input.GetMouseButtonDown(0),0);
            }
            if(Input.GetMouseButtonUp(0)) {
                touchID = -1;
            }
        }
    }

    void HandlePoint(Vector2 touchPosition,bool began,int id) {
        // Check if the event is starting on the input collider.
        if(began) {
            RaycastHit hit;
            if(InputCollider.Raycast(GuiCamera.ScreenPointToRay(touchPosition),out hit,transform.localPosition.z)) {
                touchID = id;
            }
        }

        if(id==touchID) {
            Vector3 center = InputCollider.transform.position;
            Vector3 touchWorldPos = GuiCamera.ScreenToWorldPoint(new Vector3(touchPosition.x,touchPosition.y,center.z));
            // Offset in radius units: with radius 2, a touch 3 units right gives (1.5,0,0), which
            // is longer than 1 and is normalized, so the stick sits 2 units right.
            Vector3 d = (touchWorldPos - center)/radius;
            if(d.sqrMagnitude>1) {
                d.Normalize();
            }
            Stick.transform.position = center + (d*radius);
            position = d;
        }
    }

    public Vector2 Position {
        get {
            return position;
        }
    }
}
