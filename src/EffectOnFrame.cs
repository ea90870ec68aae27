/*
 * Switches on a group of child effects once. The trigger is the _Controller's LongCinematic
 * passing a given frame or, without one, this object's own timer passing customTime. Start caches
 * the child particles, audio, movers, rotators, lights and meshes along with the lights'
 * intensities. Stopping zeroes lights and hides meshes, and playing restores them. A normal object
 * starts stopped and plays on trigger, while a hider is left as it is at start.
 */
using UnityEngine;

public class EffectOnFrame : MonoBehaviour {
	
	public float frame;
	public bool isLongCinematic = true;
	/// <summary>
	/// Original intensities, indexed like ef_Light, restored by PlayEffects after StopEffects
	/// zeroed them.
	/// </summary>
	private float[] lightIntensity;
	
	private GameObject controller;
	private LongCinematic longCinematicScript;
	private bool triggered;
	
	private ParticleEmitter[] ef_Particles;
	private AudioSource[] ef_Audio;
	private MoveLinear[] ef_MoveLinear;
	private Light[] ef_Light;
	private MeshRenderer[] ef_meshRenderer;
	private Rotate[] ef_Rotate;
	
	public float customTime;
	private float time;
	/// <summary>
	/// Gates only the fallback timer; GameController.EndLevel sets it on outro effects.
	/// </summary>
	public bool active;
	public bool hider;
	
	//debug
	public float currentFrame;
	
	// Use this for initialization
	void Start ()
	{
		controller = GameObject.Find("_Controller");
		// A missing controller or script switches to timer mode.
		if (controller == null)
		{
			Debug.LogWarning("Can't find controller, Turning off LongCinematic");
			isLongCinematic = false;
		}
		else
		{
			longCinematicScript = controller.GetComponent<LongCinematic>();
			if (longCinematicScript == null)
			{
				Debug.LogError("Can't find cinematic script on controller!");
				isLongCinematic = false;
			}
			else
			{
				isLongCinematic = true;
			}
		}
		
		ef_Particles = gameObject.GetComponentsInChildren<ParticleEmitter>();
		ef_Audio = gameObject.GetComponentsInChildren<AudioSource>();
		ef_MoveLinear = gameObject.GetComponentsInChildren<MoveLinear>();
		ef_Light = gameObject.GetComponentsInChildren<Light>();
		ef_meshRenderer = gameObject.GetComponentsInChildren<MeshRenderer>();
		ef_Rotate = gameObject.GetComponentsInChildren<Rotate>();
		
		lightIntensity = new float[ef_Light.Length];
		
		for (int i = 0; i < ef_Light.Length; i++)
		{
			lightIntensity[i] = ef_Light[i].intensity;
		}
		
		if (!hider)
		{
			StopEffects();
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While active is false the timer holds, so customTime counts from activation.
		if (active)
			time += Time.deltaTime;
		
		if (isLongCinematic)
		{
			currentFrame = longCinematicScript.supposedFrame;
			
			// Fires on the first update where supposedFrame exceeds frame; triggered limits it to
			// one firing.
			if (longCinematicScript.supposedFrame > frame && !triggered)
			{
				triggered = true;
				PlayEffects();
			}
		}
		else
		{
			if (time > customTime && !triggered)
			{
				triggered = true;
				PlayEffects();
			}
		}
	}
	
	void PlayEffects()
	{
		if (ef_Particles != null)
		{
			for (int i = 0; i < ef_Particles.Length; i++)
			{
				ef_Particles[i].emit = true;
			}
		}
		
		if (ef_Audio != null)
		{
			for (int i = 0; i < ef_Audio.Length; i++)
			{
				ef_Audio[i].Play();
			}
		}
		
		if (ef_MoveLinear != null)
		{
			for (int i = 0; i < ef_MoveLinear.Length; i++)
			{
				ef_MoveLinear[i].move = true;
			}
		}
		
		if (ef_Rotate != null)
		{
			for (int i = 0; i < ef_Rotate.Length; i++)
			{
				ef_Rotate[i].rotate = true;
			}
		}
		
		if (ef_Light != null)
		{
			for (int i = 0; i < ef_Light.Length; i++)
			{
				ef_Light[i].intensity = lightIntensity[i];
			}
		}
		
		if (ef_meshRenderer != null)
		{
			for (int i = 0; i < ef_meshRenderer.Length; i++)
			{
				ef_meshRenderer[i].renderer.enabled = true;
			}
		}
		// A hider runs the play steps and then stops everything at once, so the trigger ends with
		// its effects off.
		if (hider)
		{
			StopEffects();
		}
	}
	
	void StopEffects()
	{
		if (ef_Particles != null)
		{
			for (int i = 0; i < ef_Particles.Length; i++)
			{
				ef_Particles[i].emit = false;
			}
		}
		
		if (ef_Audio != null)
		{
			for (int i = 0; i < ef_Audio.Length; i++)
			{
				ef_Audio[i].Stop();
			}
		}
		
		if (ef_MoveLinear != null)
		{
			for (int i = 0; i < ef_MoveLinear.Length; i++)
			{
				ef_MoveLinear[i].move = false;
			}
		}
		
		if (ef_Rotate != null)
		{
			for (int i = 0; i < ef_Rotate.Length; i++)
			{
				ef_Rotate[i].rotate = false;
			}
		}
		
		if (ef_Light != null)
		{
			for (int i = 0; i < ef_Light.Length; i++)
			{
				ef_Light[i].intensity = 0;
			}
		}
		
		if (ef_meshRenderer != null)
		{
			for (int i = 0; i < ef_meshRenderer.Length; i++)
			{
				ef_meshRenderer[i].renderer.enabled = false;
			}
		}
	}
}
