/*
 * Plays a cutscene timed in frames at frameRate. Start pairs each scene camera with a named
 * transform and parents the camera to it. Update converts level time into frames, picks the active
 * camera from sceneCuts, hides objects at set frames, and fades out near the end before loading
 * level 2. FadeIn, FadeOut and EndEarly are coroutines that only change screenAlpha. OnGUI draws
 * the black overlay with that alpha, and Update lowers the main camera's audio volume to match.
 */
using UnityEngine;
using System.Collections;

public class LongCinematic : MonoBehaviour
{
	public float cinematicLength = 1580;
	public float frameRate = 24;
	public int camerasInScene;
	private float realCinematicLength;
	
	
	public float fadeInLength = 4;
	public float fadeOutLength = 8;
	
	private GameObject[] cinematicCamera;
	private GameObject[] cameraTransform;
	private string[] cameraTransformName;
	
	public Texture2D blackTex;
	private Texture2D screenTex;
	
	public float screenAlpha = 0.0f;
	
	public GameObject[] effects;
	
	public float currentTime;
	public float supposedFrame;
	public float frameMultiplier;
	
	public Vector3 rotationFix = new Vector3(0, 180, 0);
	
	public GameObject[] hidableObjects;
	public float[] frameToHide;
	public Vector2[] sceneCuts; //x = frame, y = cut to which camera
	public Vector2[] startEffects;
	public GameObject[] effectsPosition;
	public int effectCounter = 0;
	
	private bool fadeTriggered = false;
	
	private GameObject mainCamera;
	private int currentCamera;
	private bool escaped;
	private AudioSource mainCamAudioSource;
	
	void Start()
	{
		
		mainCamera = GameObject.Find("Main Camera");
		mainCamAudioSource = mainCamera.GetComponent<AudioSource>();
		
		realCinematicLength = cinematicLength * frameMultiplier;
		screenTex = blackTex;
		

		StartCoroutine("FadeIn");
		cinematicCamera = new GameObject[camerasInScene];
		
		cameraTransform = new GameObject[camerasInScene];
		
		cameraTransformName = new string[camerasInScene];
		
		// frameMultiplier is seconds per frame, so at 24 fps it is about 0.0417, and the default
		// 1580 frames become about 65.8 seconds.
		frameMultiplier = 1.0f / frameRate;
		realCinematicLength = cinematicLength * frameMultiplier;
		
		// Names are built from the index, so camera 2 is found as "camera2" and its transform as
		// "c2_Transform".
		for(int c=0; c<camerasInScene; c++)
		{
			//name assumed based on convention:
			cameraTransformName[c] = "c"+c+"_Transform";
						
			//cinematicCamera name also assumed:
			cinematicCamera[c] = GameObject.Find("camera"+c);
			cameraTransform[c] = GameObject.Find(cameraTransformName[c]);
			
			if(cinematicCamera[c] == null)
				Debug.Log("Start(): cinematicCamera"+c+" not found!");
			
			if(cameraTransform[c] == null)
				Debug.Log("Start(): cameraTransform"+c+" not found!");

			cinematicCamera[c].transform.position = cameraTransform[c].transform.position;
			cinematicCamera[c].transform.rotation = cameraTransform[c].transform.rotation;
			
			// With the default rotationFix, the camera is turned 180 degrees about its own Y axis
			// after copying the transform's pose.
			cinematicCamera[c].transform.Rotate(rotationFix, Space.Self);
			
			// Parenting makes the camera follow the transform from here on, keeping the
			// rotationFix offset.
			cinematicCamera[c].transform.parent = cameraTransform[c].transform;
		}	
		

	}
	
	void Update()
	{
		currentTime = Time.timeSinceLevelLoad;
		supposedFrame = Time.timeSinceLevelLoad * 24;
		
		// Sound fades together with the picture: alpha 0.25 gives volume 0.75.
		mainCamAudioSource.volume = 1.0f - screenAlpha;
		
		mainCamera.transform.position = cameraTransform[currentCamera].transform.position;
		
		//switch cameras, does not control time!
		for(int c=1; c<camerasInScene; c++)
		{
			// Number keys 1 and up select cameras. Any scene cut that has already passed runs
			// after this loop and selects its own camera again every frame.
			if(Input.GetKey(c+""))
				SelectCamera(c);
		}		
		
		//actual scene cut
		for(int i=0; i < sceneCuts.Length; i++)
		{
			// Every cut whose frame has passed is applied in array order, so the last passed entry
			// wins; cuts must be sorted by frame. A cut at frame 240 takes effect after 10 seconds
			// at 24 fps.
			if(Time.timeSinceLevelLoad > sceneCuts[i].x*frameMultiplier)
			{
				SelectCamera((int)sceneCuts[i].y);
			}
		}
		
		//hide objects (often for occlusion culling)
		for(int x=0; x < hidableObjects.Length; x++)
		{
			if(Time.timeSinceLevelLoad > (frameToHide[x]*frameMultiplier))
			{
				HideObjects(hidableObjects[x]);
			}
		}
		
		// With about 65.8 seconds of cinematic and an 8 second fade, the fade starts at about 57.8
		// seconds. fadeTriggered keeps it from restarting every frame.
		if(Time.timeSinceLevelLoad > realCinematicLength - fadeOutLength && !fadeTriggered)
		{
			fadeTriggered = true;
			StartCoroutine("FadeOut");
		}
		if(Time.timeSinceLevelLoad > realCinematicLength)
		{
			Application.LoadLevel(2);
		}
		if(Input.GetKeyDown("escape") && !escaped)
		{
			StartCoroutine("EndEarly");
			escaped = true;
		}
		
	}
	
	/// <summary>
	/// cameraIndex must be below camerasInScene, because Update indexes cameraTransform with
	/// currentCamera. Null entries in cinematicCamera are skipped.
	/// </summary>
	public void SelectCamera(int cameraIndex)
	{
		for (int c=0; c<cinematicCamera.Length; c++)
		{
			//does this camera object exist?
			//if so, toggle it's camera component
			if(cinematicCamera[c]!=null)
				cinematicCamera[c].camera.enabled = (cameraIndex == c);
		}
		currentCamera = cameraIndex;
	}
	
	void OnGUI()
	{
		// Clamping here means the fade coroutines' values never draw outside the range 0 to 1.
		screenAlpha = Mathf.Clamp(screenAlpha, 0.0f, 1.0f);
		
		GUI.color = new Color(1, 1, 1, screenAlpha);
		
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), screenTex , ScaleMode.StretchToFill, true, 0.0f);
		
		Screen.showCursor = false;
	}
	
	void HideObjects(GameObject hideThis)
	{
		hideThis.renderer.enabled = false;
	}

	IEnumerator FadeIn()
	{
		float time = 0.0f;
		
		while (time < fadeInLength)
		{
			time += Time.deltaTime;
			
			// Goes from 1 to 0 over fadeInLength; with 4 seconds, a time of 1 gives 0.75.
			screenAlpha = Mathf.InverseLerp(fadeInLength, 0.0f, time);
							
			yield return 0;
		}
		
		yield return 0;
		
		
	}
	IEnumerator EndEarly()
	{
		// A shorter fade is set before FadeOut reads it, so the skip takes one second before level
		// 2 loads.
		fadeOutLength = 1.0f;
		StartCoroutine("FadeOut");
		yield return new WaitForSeconds(fadeOutLength);
		Application.LoadLevel(2);

	}
	
	IEnumerator FadeOut()
	{
		float time = 0.0f;
		
		while (time < fadeOutLength)
		{
			time += Time.deltaTime;
			
			// Goes from 0 to 1 over fadeOutLength; with 8 seconds, a time of 2 gives 0.25.
			screenAlpha = Mathf.InverseLerp(0.0f, fadeOutLength, time);
			
			yield return 0;
		}
		
		yield return 0;
	}
	
}
