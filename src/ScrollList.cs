/*
 * Drags a target horizontally while the button's stage is 1, then clamps the target's local x to
 * the range from left to right.
 */
using UnityEngine;

public class ScrollList : MonoBehaviour
{
    public CustomButton btn;
    public Transform target;
    private bool touched;
    private Vector3 touchPos;
    public float left;
    public float right;
    public float speed;
    
    public ScrollList ()
    {
        // Default drag multiplier, applied together with TimerController.deltaTime.
        speed = 120;
    }

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // The press point is recorded first, so a drag that starts on the same frame begins
            // with a zero delta.
            touchPos = Input.mousePosition;
        }
        
        if(btn.stage == 1)
        {
            if(Input.touchCount > 0)
            {
                // On touch devices, the first touch's delta scaled by 0.2 is applied in addition
                // to the mouse step below.
                float	touchX =	Input.GetTouch(0).deltaPosition.x * 0.2f;
                float	touchPosX = target.position.x + touchX;
    
                target.position = new Vector3(touchPosX, target.position.y, target.position.z);
            }

            // The step is mouse movement since the last frame times deltaTime times speed, so 10
            // pixels at 0.02 s and speed 120 moves 24 units.
            float x = (Input.mousePosition.x - touchPos.x)*TimerController.deltaTime*speed;
            
            float pos = target.position.x + x;
            target.position = new Vector3(pos, target.position.y, target.position.z);
            touchPos = Input.mousePosition;

            //Limitation
            float posX = Mathf.Clamp(target.localPosition.x, left, right);
            target.localPosition = new Vector3(posX, target.localPosition.y, target.localPosition.z);
        }
    }
    
    public virtual void SetLimit (float _left, float _right)
    {
        left = _left;
        right = _right;
        
        // If left is greater than right, the range collapses to left, so SetLimit(5, 2) gives a
        // range of 5 to 5.
        if(left > right)
        {
            right = left;
        }
    }
    
    public virtual void Reset ()
    {
        target.localPosition = new Vector3(left, target.localPosition.y, target.localPosition.z);
    }
}
