/*
 * Simulates a fire whose shared health, from 0 to 10000, drops each time water particles hit it.
 * Update lowers particle emission in steps at fixed health thresholds, and at zero it stops the
 * emitters, untags the fire and plays an extinguish sound. OnGUI draws a health bar whose width
 * eases toward the health fraction and which flashes red after each hit. Both fireHealth and
 * paused are static, so every fire instance reads and writes the same values.
 */
using UnityEngine;

public class FireScript : MonoBehaviour {
	public  GameObject 		outerCore;
	public  GameObject 		innerCore;
	public  GameObject		smoke;
	public  static bool	started = true;

	private Texture2D 	fireHealthTex;
	private AudioClip 	fireExtinguished;
	private float 		fireHealthTexWidth;

	private float val;
	private bool below75, below50, below25, done, lerpVal;
	public static bool	paused;
	private Color fireHealthColor;

	/// <summary>
	/// This value is shared by all instances, and each Start resets it to 10000.
	/// </summary>
	public static int 	fireHealth = 10000;

	// Use this for initialization
	void Start () {
		gameObject.tag = "Fire";
		fireHealth = 10000;
		below75 = false;
		below50 = false;
		below25 = false;
		done = false;
		paused=false;
		lerpVal = false;
		val = 0;
		fireHealthTexWidth=1;
		fireHealthColor = new Color(1.0f, 1.0f, 1.0f);
	}
	
	void Awake(){
		fireHealthTex = Resources.Load("Rectangle 1 copy 18", typeof(Texture2D)) as Texture2D;
		fireExtinguished = Resources.Load("FireExtinguished", typeof(AudioClip)) as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		if(lerpVal){
			// A hit sets val to 0, which makes the tint (1,0,0) red. Each frame it moves 2% toward
			// 1.2, so it passes 1 in a finite number of frames, clamps there and the tint is white
			// again.
			val = Mathf.Lerp(val, 1.2f, 0.02f);
			if(val>=1){
				lerpVal=false;
				val=1;
			}
			fireHealthColor = new Color(1.0f, val, val);
		}
		// Keeps paused mirroring Pause.p, so OnGUI hides the bar during a pause.
		if(Pause.p && !paused){
			paused=true;
		}
		if(!Pause.p && paused){
			paused=false;
		}
		// Width moves 10% of the gap toward the health fraction each frame. For example, a health
		// of 5000 targets half width.
		fireHealthTexWidth = Mathf.Lerp(fireHealthTexWidth, fireHealth/10000.0f, 0.099999994f);
		// Each threshold fires once, guarded by its flag, and the cuts stack. Below 7000 emission
		// is halved to 0.5, below 5000 it falls to 0.325 of the original, and below 2500 it falls
		// to 0.1625 while the maximum size is halved.
		if(below75 == false && fireHealth < 7000){
			outerCore.particleEmitter.maxEmission -= outerCore.particleEmitter.maxEmission * 0.5f;
			outerCore.particleEmitter.minEmission -= outerCore.particleEmitter.minEmission * 0.5f;
			innerCore.particleEmitter.maxEmission -= innerCore.particleEmitter.maxEmission * 0.5f;
			innerCore.particleEmitter.minEmission -= innerCore.particleEmitter.minEmission * 0.5f;
			below75 = true;
		}
		
		
		if(below50 == false && fireHealth < 5000){
			outerCore.particleEmitter.maxEmission -= outerCore.particleEmitter.maxEmission * 0.35f;
			outerCore.particleEmitter.minEmission -= outerCore.particleEmitter.minEmission * 0.35f;
			innerCore.particleEmitter.maxEmission -= innerCore.particleEmitter.maxEmission * 0.35f;
			innerCore.particleEmitter.minEmission -= innerCore.particleEmitter.minEmission * 0.35f;
			below50 = true;
		}
		
		
		if(below25 == false && fireHealth < 2500){
			outerCore.particleEmitter.maxEmission -= outerCore.particleEmitter.maxEmission * 0.5f;
			outerCore.particleEmitter.minEmission -= outerCore.particleEmitter.minEmission * 0.5f;
			innerCore.particleEmitter.maxEmission -= innerCore.particleEmitter.maxEmission * 0.5f;
			innerCore.particleEmitter.minEmission -= innerCore.particleEmitter.minEmission * 0.5f;
			outerCore.particleEmitter.maxSize -= outerCore.particleEmitter.maxSize * 0.5f;
			innerCore.particleEmitter.maxSize -= innerCore.particleEmitter.maxSize * 0.5f;
			below25 = true;
		}
		
		
		// This needs exactly 0, which the clamp in OnParticleCollision guarantees.
		if(done == false && fireHealth == 0){
			// Removing the Fire tag stops anything that looks for Fire-tagged objects from finding
			// this one.
			gameObject.tag="Untagged";
			outerCore.particleEmitter.emit = false;
			innerCore.particleEmitter.emit = false;
			smoke.transform.localPosition=new Vector3(0.0f, 0.0f, 0);
			done = true;
			if(fireExtinguished){
				audio.PlayOneShot(fireExtinguished);
			}
		}
		
	}
	
	void OnParticleCollision(GameObject other){
		if(other.tag == "Water" ){	//when particles touch the fire
			// Each water collision removes 10, so a full fire needs 1000 hits.
			fireHealth = fireHealth - 10;
			lerpVal = true;
			val = 0;
		}
		
		if(fireHealth <= 0){
			fireHealth = 0;
		}
	}
	
	void OnGUI(){
		GUI.color = fireHealthColor;
		if(started && !paused){
			GUI.DrawTexture(new Rect(Screen.width * 0.375f, Screen.height * 0.067f, Screen.width * 0.2375f * fireHealthTexWidth, Screen.height * 0.0225f ),  fireHealthTex);
		}
	}
}
