/*
 * A touch joystick. Pointer down and drag turn the pointer's place on the background image into a
 * vector of length at most 1, and move the knob to match. Unless the position is fixed, pushing
 * past the edge slides the background along with the finger. Release zeroes the input, and
 * GetInputDirection returns the current vector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LeftJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image bgImage;
    private Image joystickKnobImage;
    private Vector3 inputVector;
    private Vector3 unNormalizedInput;
    private Vector2 bgImageStartPosition;
    [Tooltip("Sets the maximum distance the handle (knob) stays away from the center of this joystick. If the joystick handle doesn't look or feel right you can change this value. Must be a whole number. Default value is 4.")]
    public int joystickHandleDistance = 4;
	[Tooltip("When checked, this joystick will stay in a fixed position.")]
	public bool joystickStaysInFixedPosition;
    private Vector3[] fourCornersArray = new Vector3[4];    

    void Start()
    {
        // If either image is missing, an error is logged and bgImage stays unassigned.
        if (this.GetComponent<Image>() == null) { Debug.LogError("There is no joystick image attached to this script.");}

        if (!this.transform.GetChild(0).GetComponent<Image>()) { Debug.LogError("There is no joystick handle image attached to this script.");}
                 
        if (this.GetComponent<Image>() != null && this.transform.GetChild(0).GetComponent<Image>() != null)
        {	
			bgImage = GetComponent<Image>();
            joystickKnobImage = transform.GetChild(0).GetComponent<Image>();	
            this.bgImage.rectTransform.GetWorldCorners (fourCornersArray);
            // Corner 3 of GetWorldCorners is the bottom-right corner.
            bgImageStartPosition = fourCornersArray[3];                     
        }
    }

    public virtual void OnDrag(PointerEventData ped)
    {
		Vector2 pos = Vector2.zero;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImage.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
			pos.x = (pos.x / bgImage.rectTransform.sizeDelta.x);
			pos.y = (pos.y / bgImage.rectTransform.sizeDelta.y);

			
			// The offsets recentre the range for a bottom-right pivot: x from −1..0 and y from
			// 0..1 both become −1..1, so the centre point (−0.5, 0.5) maps to (0, 0).
			inputVector = new Vector3(pos.x * 2 + 1, pos.y * 2 - 1, 0);
            // capture the true input for use in dynamic mode
            unNormalizedInput = inputVector;
            // For example, (1.2, 0.9) has magnitude 1.5 and becomes (0.8, 0.6).
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector; //change joystick vector to normalized after assigning to unNormalizedInput

            //Move joystick image to input position
            joystickKnobImage.rectTransform.anchoredPosition =
			                    new Vector3( inputVector.x * (bgImage.rectTransform.sizeDelta.x/joystickHandleDistance), inputVector.y* (bgImage.rectTransform.sizeDelta.y/joystickHandleDistance));
			// Dynamic joystick code
            if (joystickStaysInFixedPosition == false)
            {
                // The normalized vector is only shorter when the raw input passed the rim, which
                // is what moves the background.
                if (unNormalizedInput.magnitude > inputVector.magnitude) //in this case, we must be on the edge
                {
                    Vector3 pos2 = bgImage.rectTransform.position;
                    pos2.x += ped.delta.x;
                    pos2.y += ped.delta.y;
                    // The background's x stays between its own width and half the screen width,
                    // and its y stays between 0 and the screen height minus its height.
                    pos2.x = Mathf.Clamp(pos2.x, bgImage.rectTransform.sizeDelta.x, (Screen.width / 2));
                    pos2.y = Mathf.Clamp(pos2.y, 0f, Screen.height - bgImage.rectTransform.sizeDelta.y);
                    bgImage.rectTransform.position = pos2;
                    }                
            
            }
            				                             
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        // A press is handled as a drag, so a tap moves the knob at once.
        OnDrag(ped);
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        // Release recentres the knob and clears the input, but leaves a moved background where it
        // is.
        inputVector = Vector3.zero;
        joystickKnobImage.rectTransform.anchoredPosition = Vector3.zero;
        
    }

    public Vector3 GetInputDirection()
    {       
        return (new Vector3(inputVector.x, inputVector.y, 0));
    }

}
