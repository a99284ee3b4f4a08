/*
 * After Delay seconds, dims the assigned light by Down intensity per second and holds it at zero.
 */
using UnityEngine;

public class csLightControl : MonoBehaviour
{
    public Light _lihgt;

    public float Down = 1f;       //down speed
    public float Delay = 0.5f;

    private float _time = 0;
	
	// Update is called once per frame
	void Update()
    {
        // Keeps counting after the fade starts; the delay is never reset.
        _time += Time.deltaTime;
        
        if (_time > Delay)
        {
            if ( _lihgt.intensity > 0)
            {
                _lihgt.intensity -= Time.deltaTime * Down;
            }
            // A frame's subtraction can overshoot below zero, so intensity is clamped back to 0.
            if(_lihgt.intensity <= 0)
            {
                _lihgt.intensity = 0;
            }
        }

	}
    
}
