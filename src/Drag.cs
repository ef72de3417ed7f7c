/*
 * Lets the mouse drag an object along world X only, clamped to -3.7 through 0 with Y and Z pinned
 * at zero. Optional down, move and up events notify listeners at each stage. The offset stored on
 * press keeps the object from jumping to the cursor when the drag starts.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;
    
    private Vector3 screenPoint;
    private Vector3 offset;

    void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        if(ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        // The collider is made deeper while the object is held, and OnMouseUp restores a depth of
        // 0.2.
        GetComponent<BoxCollider>().size = new Vector3(11.767f, 2.7555f, 1.2f);
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        gameObject.transform.position = new Vector3(Mathf.Clamp(curPosition.x, -3.7f, 0.0f), 0, 0);
        if(ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
        GetComponent<BoxCollider>().size = new Vector3(11.767f, 2.7555f, 0.2f);
        if(ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

}
