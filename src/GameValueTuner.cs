/*
 * Copies inspector values into the main camera's outline effect, and sets yaw limits symmetric
 * about 180 degrees, e.g. 30 gives 120 to 240.
 */
using UnityEngine;

public class GameValueTuner : MonoBehaviour
{
    public Color _selectedColor = Color.cyan;
    public Color _invalidColor = Color.red;
    public float _outlineThickness = 1.5f;
    public float _cameraHorizontalLimit = 30;

    // Use this for initialization
    void Start()
    {
        cakeslice.OutlineEffect cameraOutline = Camera.main.GetComponent<cakeslice.OutlineEffect>();
        cameraOutline.lineColor0 = _selectedColor;
        cameraOutline.lineColor1 = _invalidColor;
        cameraOutline.lineThickness = _outlineThickness;

        // Set once in Start, so later inspector changes do not reach the camera limits.
        GameValue.cameraYawMin = 90.0f + _cameraHorizontalLimit;
        GameValue.cameraYawMax = 270.0f - _cameraHorizontalLimit;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
