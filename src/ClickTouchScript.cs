/*
 * Turns a mouse press and release on this object into LevelMenu2D calls, and does nothing while
 * the menu is moving. When not bounded, a release on the next or back button object, matched by
 * name, steps the menu; a still click on the current item dispatches it; any other release goes to
 * this item. When bounded, only still clicks dispatch.
 */
using UnityEngine;

public class ClickTouchScript : MonoBehaviour {
    Vector2 downPos;
    Vector2 upPos;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

    }

    void OnMouseDown() {
        downPos = Input.mousePosition;
    }

    void OnMouseUp() {
        upPos = Input.mousePosition;
        if (LevelMenu2D.I.isMoving)
            return;

        if (!LevelMenu2D.I.isBounded) {
            if (LevelMenu2D.I.showNextBackButtons && name.Equals(LevelMenu2D.I.nextButtonObject.name)) {
                LevelMenu2D.I.gotoNextItem();
            }
            else if (LevelMenu2D.I.showNextBackButtons && name.Equals(LevelMenu2D.I.backButtonObject.name)) {
                LevelMenu2D.I.gotoBackItem();
            } else if (LevelMenu2D.I.CurrentItem == LevelMenu2D.I.indexOf(gameObject) && upPos == downPos) {
                LevelMenu2D.I.dispatchCurrentItemClick(LevelMenu2D.I.CurrentItem, gameObject);
            } else {
                LevelMenu2D.I.gotoItem(gameObject);
            }
        } else {
            if (upPos == downPos) {
                LevelMenu2D.I.dispatchCurrentItemClick(LevelMenu2D.I.indexOf(gameObject), gameObject);
            }
        }

    }
}
