/*
 * Averages frames per second over each updateInterval and writes the result into the attached
 * GUIText. The text is red below 10, yellow below 30 and green otherwise. Start disables the
 * component when no GUIText is present.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    private static HUDFPS instance;

    public static HUDFPS Instance
    {
        get
        {
            return instance;
        }
    }

	#region Display Values
    float accum = 0.0f;
	int frames = 0;
	float timeleft;
	
	// Update interval - here it is 0.5 seconds
	public float updateInterval = 0.5f;
	
	// We will display this
	public float fps = 0;
	#endregion

	// Use this for initialization
	void Start () {
        instance = this;

		#region Display errors
		if( !GetComponent<GUIText>() )
		{
			enabled = false;
			return;
		}
		#endregion

		timeleft = updateInterval;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		#region Display values Code
		timeleft -= Time.deltaTime;
		// Sums per-frame rates scaled by timeScale, so fps is their mean. For example, 25 frames
		// of 0.02 s at timeScale 1 give 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
			fps = accum/frames;
			
			string fpsText = string.Format("{0:F2} FPS",fps);
			GetComponent<GUIText>().text = fpsText;
			
			if(fps < 10)
			{
				GetComponent<GUIText>().material.color = Color.red;
				
			}else if(fps < 30){
					GetComponent<GUIText>().material.color = Color.yellow;
				
			}else{
				GetComponent<GUIText>().material.color = Color.green;
			}
			
			// Resetting all three accumulators starts a fresh averaging window.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;	
		}
		#endregion
	}
}
