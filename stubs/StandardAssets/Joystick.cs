// Replacement for the engine's Standard Assets Joystick (not the original): a touch pad on its
// object's GUITexture, written from what Car and TruckController read of it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 position;
    public int tapCount;

    private int heldFinger = -1;

    void Update()
    {
        Rect pad = guiTexture.pixelInset;
        bool held = false;
        foreach (Touch touch in Input.touches)
        {
            // A touch that begins inside the pad is held by it until it ends or is cancelled.
            if (heldFinger < 0 && touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
                heldFinger = touch.fingerId;
            if (touch.fingerId != heldFinger)
                continue;
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                break;
            held = true;
            tapCount = touch.tapCount;
            Vector2 offset = touch.position - pad.center;
            position = new Vector2(Mathf.Clamp(offset.x / (pad.width / 2), -1, 1), Mathf.Clamp(offset.y / (pad.height / 2), -1, 1));
        }
        if (!held)
        {
            heldFinger = -1;
            tapCount = 0;
            position = Vector2.zero;
        }
    }
}
