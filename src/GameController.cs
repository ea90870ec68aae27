/*
 * Runs the level flow. Awake gathers the player, cameras, GUI, fanfare, cannon and outro objects
 * by name or tag. Start hides the cannon and runs the intro, and EndLevel plays the outro and
 * loads the next level. Both sequences freeze the player through PStats.bAlive, park it at the
 * hide point, switch cameras with SelectCamera and set the GUI state. Update ties this object's
 * audio to the GUI fade.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public PlayerStats PStats;
	public GameObject P;
	
	public GameObject shipMesh;
	public GameObject outroShipTransform;
	
	public CharacterController c;
	public GameObject hidePoint;	//So the effect of the intro/outro move aren't too obvious low profile
	public GameObject _cameraFP;
	public GameObject _cameraStart;
	public GameObject _cameraEnd;
	public GameObject _cameraDeath;
	
	
	private GameObject outroCinematic;
	private Animation outroAnimation;
	private GameGUI gameGUI;
	
	private GameObject[] outroEffectGOs;
	private EffectOnFrame[] outroEffects;
	
	public bool levelComplete;
	public int nextLevel;
	
	private GameObject fanfareGO;
	private AudioSource fanfareAudio;
	
	private GameObject cannonGO;
	
	public float startCinematicLength = 10;
	public float endCinematicLength = 2;
	public float preEndFanfareLength = 2;
	
	private AudioSource gcAudioSource;
	
	void Awake()
	{
		
		P = GameObject.FindGameObjectWithTag("Player");
		PStats = P.GetComponent<PlayerStats>();
		
		gcAudioSource = GetComponent<AudioSource>();
		
		
		//find hide point
		hidePoint = GameObject.Find("Hide Point");
		if (hidePoint == null)
		{
			Debug.Log("No Hide Point found, add one or check name!");
		}
		
		gameGUI = GetComponent<GameGUI>();
		
		fanfareGO = GameObject.Find("fanfare");
		fanfareAudio = fanfareGO.GetComponent<AudioSource>();
		
		cannonGO = GameObject.FindGameObjectWithTag("cannon");
		
		
		outroCinematic = GameObject.Find("outroCinematic");
		
		if (outroCinematic == null)
		{
			Debug.LogError("Can't find outroCinematic!");
		}
		else if (outroCinematic != null)
		{
			outroAnimation = outroCinematic.GetComponent<Animation>();
		}
		else
		{
			Debug.LogError("No outro animation!");
		}
		
		outroEffectGOs = GameObject.FindGameObjectsWithTag("outroEffect");
		
		// Index-aligned with outroEffectGOs; EndLevel activates each entry, so every
		// outroEffect-tagged object needs an EffectOnFrame.
		outroEffects = new EffectOnFrame[outroEffectGOs.Length];
		
		for (int i = 0; i < outroEffectGOs.Length; i++)
		{
			outroEffects[i] = outroEffectGOs[i].GetComponent<EffectOnFrame>();
		}
		
		
		
		//check if playerStats script attatched to player
		if (!PStats)
		{
			Debug.LogError("Attatch PlayerStats Script to Player!");
		}
		
		//find cameras
		_cameraFP = GameObject.Find ("Main Camera");
		if(_cameraFP == null)
			Debug.Log("Start(): First Person Camera not found");
	
		_cameraStart = GameObject.Find("Start Cinematic Camera");
		if (_cameraStart == null)
			Debug.Log("Start(): Start Cinematic Camera Not Found");
		
		_cameraEnd = GameObject.Find ("End Cinematic Camera");
		if (_cameraEnd == null)
			Debug.Log ("Start(): End Cinematic Camera not found");
		
		_cameraDeath = GameObject.Find("DeathCam");
		if (_cameraDeath == null)
		{
			Debug.LogError ("Start(): DeathCam not found");
		}
		
		//check if GUI Script exist
		
		if (gameGUI == null)
			Debug.LogError("Where's that bloody GameGUI script?!");
		
	
		if (gameGUI != null)
			Debug.Log("It's ok we found GameGUI");
	}
	
	void Start()
	{
		
		cannonGO.renderer.enabled = false;
		StartCoroutine(StartLevel());
	}
	
	void Update ()
	{
		// Volume falls as the overlay darkens: alpha 0 gives full volume, and a fully faded screen
		// silences it.
		gcAudioSource.volume = 1 - gameGUI.screenAlpha;
	}
	
	//switch camaeras, call this from the character
	public void SelectCamera(int cameraIndex) 
	{
		
		
		if (_cameraFP != null)
		{
			// Only the camera matching the index stays on: 0 first-person, 1 start, 2 end, 3
			// death. Any other index turns all found cameras off.
			_cameraFP.camera.enabled = cameraIndex == 0;
		}
		
		if (_cameraStart != null)
		{
			_cameraStart.camera.enabled = cameraIndex == 1;
		}
		
		if (_cameraEnd != null)
		{
			_cameraEnd.camera.enabled = cameraIndex == 2;
		}
		
		if (_cameraDeath != null)
		{
			_cameraDeath.camera.enabled = cameraIndex == 3;
		}	
	}
		
	public IEnumerator StartLevel()
	{
		//freeze player controls
		PStats.bAlive = false;
		//move player to spawn on first frame
		P.transform.position = hidePoint.transform.position;
		//switch camera
		SelectCamera(1);
		//turn off gui
		gameGUI.guiState = GameGUI.GUIStates.Cinematic;
		
		// The player stays hidden and frozen for the whole intro, then moves to PStats.startPos
		// and is unfrozen.
		yield return new WaitForSeconds (startCinematicLength);

		SelectCamera(0);
		gameGUI.guiState = GameGUI.GUIStates.Game;
		P.transform.position = PStats.startPos;
		PStats.bAlive = true;
	}
	
	public IEnumerator EndLevel ()
	{
		//swtich on music
		gameGUI.outroLength = endCinematicLength;
		// outroLength, set just above, is the total span FadeOut works within.
		gameGUI.screenTex = gameGUI.blackTex;
		fanfareAudio.Play();
		cannonGO.renderer.enabled = true;

		// The fanfare plays while the player still has control; controls freeze and the outro
		// starts only after this wait.
		yield return new WaitForSeconds(preEndFanfareLength);
		
		PStats.bAlive = false;
		gameGUI.guiState = GameGUI.GUIStates.Cinematic;
		//turn off controls
		P.transform.position = hidePoint.transform.position;
		// The ship mesh now moves with outroShipTransform.
		shipMesh.transform.parent = outroShipTransform.transform;
		
		for (int i = 0; i < outroEffectGOs.Length; i++)
		{
			outroEffects[i].active = true;
		}
		
		outroAnimation.Play();
		
		
		
		SelectCamera(2);
		//cameras change
		//fade
		gameGUI.StartCoroutine("FadeOut");
		yield return new WaitForSeconds (endCinematicLength);
		
		Application.LoadLevel(nextLevel);
	}
}
