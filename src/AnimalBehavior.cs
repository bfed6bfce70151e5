/*
 * Drives one animal with a NavMeshAgent and legacy Animation through an integer state machine in
 * Update: idle (0), walk to walk points (1), look (2), run along running points (3), hit reaction
 * (4), death while standing (5) or while running (7), and turning in place (6). The static gunFire
 * flag and GotHit push it into running, and GotHit also handles death, target counting and a
 * floating shot label. The static stop flag freezes each instance at its current position until
 * cleared. Each state picks a random clip from its pose array, then advances when the clip passes
 * a normalized time threshold or the agent nears its point.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnimalBehavior : MonoBehaviour
{
	private NavMeshAgent agent;

	public AudioClip cryFX;

	public AudioClip dieFX;

	public AudioClip fallFX;

	/// <summary>
	/// Shared by every animal: once set, each living animal that is not yet running switches to the
	/// look state (2) on its next Update.
	/// </summary>
	public static bool gunFire;

	public Transform[] walkPoints;

	public Transform[] runningPoints;

	public Transform[] shotTextPoints;

	public GameObject canvas;

	public GameObject shotText;

	public bool headShot = true;

	public bool bodyShot = true;

	public string[] idlePose;

	public string[] walkPose;

	public string[] lookPose;

	public string[] runPose;

	public string[] deathPose;

	public string[] shotPose;

	public string[] turnLeftPose;

	public string[] turnRightPose;

	public string[] runDeathPose;

	public CapsuleCollider myBody;

	public SphereCollider myHead;

	private string currentAnimation;

	private bool animationStarted;

	private bool run;

	public int state;

	private int walkIndex;

	private int runIndex;

	/// <summary>
	/// Set to 100 in Start; GotHit only reads it to choose between the wounded and dead paths and
	/// never lowers it.
	/// </summary>
	[HideInInspector]
	public int health;

	public int runningSpeed;

	private Vector3 turningPoint;

	private Vector3 stopPosition;

	public bool thisIsTarget;

	/// <summary>
	/// Shared freeze flag, set by Stop and cleared by GotHit; each animal records its own freeze
	/// position on the first frame it sees the flag set.
	/// </summary>
	public static bool stop;

	private bool stopped;

	private bool firstRot;

	private bool fell;

	/// <summary>
	/// Set by DirectRunState and read only in Start, so it takes effect only when called before
	/// this component's Start runs.
	/// </summary>
	private bool directRun;

	private void Start()
	{
		this.stopped = false;
		this.fell = false;
		// Every instance's Start resets the shared stop and gunFire flags, so spawning an animal
		// clears a freeze or alarm already in effect.
		AnimalBehavior.stop = false;
		this.run = false;
		this.firstRot = false;
		this.turningPoint = Vector3.zero;
		this.stopPosition = Vector3.zero;
		AnimalBehavior.gunFire = false;
		this.animationStarted = false;
		this.state = 0;
		this.walkIndex = 0;
		this.runIndex = 0;
		this.health = 100;
		// Changes playback speed for clips with these names; clips with other names keep their
		// speed.
		foreach (AnimationState animationState in base.animation)
		{
			if (animationState.name == "DeerWalk")
			{
				animationState.speed = 1.5f;
			}
			if (animationState.name == "DeerLook")
			{
				animationState.speed = 2f;
			}
			if (animationState.name == "DeerSprint")
			{
				animationState.speed = 1.25f;
			}
		}
		if (this.directRun)
		{
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			this.animationStarted = false;
			// Skips idle and look and begins in the run state with the agent at running speed.
			this.state = 3;
			this.run = true;
			this.agent.speed = this.runningSpeed;
		}
	}

	private void Awake()
	{
		this.agent = base.gameObject.GetComponent<NavMeshAgent>();
	}

	private void Update()
	{
		if (AnimalBehavior.stop)
		{
			if (!this.stopped)
			{
				this.stopped = true;
				this.stopPosition = base.transform.position;
				if (this.agent.enabled)
				{
					this.agent.Stop();
				}
				this.agent.speed = 0f;
				base.animation[this.currentAnimation].speed = 0f;
			}
			// Pinned every frame so the animal cannot drift while frozen.
			base.transform.position = this.stopPosition;
		}
		else if (this.stopped)
		{
			this.stopped = false;
			if (this.agent.enabled)
			{
				this.agent.Resume();
				// Speed was zeroed while frozen, so it is restored: 2 while walking, runningSpeed
				// once running.
				if (!this.run)
				{
					this.agent.speed = 2f;
				}
				else
				{
					this.agent.speed = this.runningSpeed;
				}
			}
			base.animation[this.currentAnimation].speed = 1f;
		}
		if (AnimalBehavior.gunFire && !this.run && this.health > 0)
		{
			this.animationStarted = false;
			this.state = 2;
			this.run = true;
			this.agent.speed = this.runningSpeed;
		}
		switch (this.state)
		{
		case 0:
			// A started clip reading normalizedTime 0 is treated as reset, so a new idle pose is
			// chosen.
			if (this.animationStarted && base.animation[this.currentAnimation].normalizedTime == 0f)
			{
				this.animationStarted = false;
			}
			if (!this.animationStarted)
			{
				this.animationStarted = true;
				this.currentAnimation = this.idlePose[UnityEngine.Random.Range(0, this.idlePose.Length)];
				// Starting at 0.025 rather than 0 keeps the zero check above from matching a
				// freshly started clip.
				base.animation[this.currentAnimation].normalizedTime = 0.025f;
				base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
			}
			if (base.animation[this.currentAnimation].normalizedTime >= 0.9f)
			{
				this.animationStarted = false;
				// Integer Random.Range excludes the upper bound, so this picks 0 (idle again) or 1
				// (walk) with equal chance.
				this.state = UnityEngine.Random.Range(0, 2);
			}
			break;
		case 1:
		{
			// Vector3.Angle returns 0 to 180, so this switches to turning (6) whenever the next
			// walk point is more than 90° off the facing direction.
			float angle = Vector3.Angle(this.walkPoints[this.walkIndex].position - base.transform.position, base.transform.forward);
			if (angle > 90f && angle < 270f)
			{
				this.animationStarted = false;
				this.state = 6;
				return;
			}
			if (!this.animationStarted)
			{
				this.agent.SetDestination(this.walkPoints[this.walkIndex].position);
				this.animationStarted = true;
				this.currentAnimation = this.walkPose[UnityEngine.Random.Range(0, this.walkPose.Length)];
				base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
			}
			else if (Vector3.Distance(base.transform.position, this.agent.destination) <= 5f)
			{
				// Within 5 units counts as arrival: the agent stops, the animal idles, and
				// walkIndex advances, wrapping to 0 after the last point.
				this.animationStarted = false;
				this.agent.Stop();
				this.state = 0;
				this.walkIndex++;
				if (this.walkIndex >= this.walkPoints.Length)
				{
					this.walkIndex = 0;
				}
			}
			break;
		}
		case 2:
			// Either a reset clip or passing 0.9 ends the look, notifies GamePlayControl and
			// starts running.
			if (this.animationStarted && base.animation[this.currentAnimation].normalizedTime == 0f)
			{
				this.animationStarted = false;
				this.state = 3;
				GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			}
			if (!this.animationStarted)
			{
				this.agent.Stop();
				this.animationStarted = true;
				this.currentAnimation = this.lookPose[UnityEngine.Random.Range(0, this.lookPose.Length)];
				base.animation[this.currentAnimation].normalizedTime = 0.025f;
				base.animation.CrossFade(this.currentAnimation, 0.5f, PlayMode.StopAll);
			}
			else if (base.animation[this.currentAnimation].normalizedTime >= 0.9f)
			{
				this.animationStarted = false;
				this.state = 3;
				GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			}
			break;
		case 3:
			if (!this.animationStarted)
			{
				this.animationStarted = true;
				// Only runPose[0] is kept; any other pick clears animationStarted below, so the
				// next frame chooses again and reissues SetDestination until runPose[0] comes up.
				this.currentAnimation = this.runPose[UnityEngine.Random.Range(0, this.runPose.Length)];
				base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
				this.agent.SetDestination(this.runningPoints[this.runIndex].position);
			}
			else if (this.currentAnimation != this.runPose[0])
			{
				this.animationStarted = false;
			}
			if (Vector3.Distance(base.transform.position, this.runningPoints[this.runIndex].position) <= 5f)
			{
				// A point carrying FinalPoint ends the run: reaching it while the level is live,
				// unpaused and shooting is allowed sets gameOver, and the animal is removed either
				// way.
				if (this.runningPoints[this.runIndex].GetComponent<FinalPoint>() != null)
				{
					if (!GamePlayScript.levelClear && !GamePlayScript.gameOver && !GamePlayScript.pause && Gun.allowShoot)
					{
						GamePlayScript.gameOver = true;
					}
					UnityEngine.Object.Destroy(base.gameObject);
				}
				else
				{
					this.runIndex++;
					// Running out of points without meeting a FinalPoint just removes the animal.
					if (this.runIndex >= this.runningPoints.Length)
					{
						UnityEngine.Object.Destroy(base.gameObject);
					}
					else
					{
						this.agent.SetDestination(this.runningPoints[this.runIndex].position);
					}
				}
			}
			break;
		case 4:
			// When the hit clip resets or passes 0.9, the animal goes back to running (3) toward
			// its current running point.
			if (this.animationStarted && base.animation[this.currentAnimation].normalizedTime == 0f)
			{
				this.animationStarted = false;
				this.state = 3;
			}
			if (!this.animationStarted)
			{
				this.agent.Stop();
				this.animationStarted = true;
				this.currentAnimation = this.shotPose[UnityEngine.Random.Range(0, this.shotPose.Length)];
				base.animation[this.currentAnimation].normalizedTime = 0.025f;
				base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
			}
			else if (base.animation[this.currentAnimation].normalizedTime >= 0.9f)
			{
				this.animationStarted = false;
				this.state = 3;
			}
			break;
		case 5:
			if (!this.animationStarted)
			{
				this.animationStarted = true;
				this.currentAnimation = this.deathPose[UnityEngine.Random.Range(0, this.deathPose.Length)];
				base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
			}
			else if (base.animation[this.currentAnimation].normalizedTime >= 0.62f && !this.fell)
			{
				// The fall sound plays once, when the death clip passes 62%; fell keeps it from
				// repeating.
				base.audio.PlayOneShot(this.fallFX);
				this.fell = true;
			}
			break;
		case 6:
		{
			// The angle is made 0 to 360 clockwise from forward: Unity's left-handed cross product
			// has negative y when the point is to the left, so a point 90° left gives 90, then 360
			// − 90 = 270.
			Vector3 toWalkPoint = this.walkPoints[this.walkIndex].position - base.transform.position;
			float angle = Vector3.Angle(toWalkPoint, base.transform.forward);
			if (Vector3.Cross(base.transform.forward, toWalkPoint).y < 0f)
			{
				angle = 360f - angle;
			}
			// Within 45° either side of forward the turn ends, returning to walk (1) or run (3)
			// depending on run.
			if ((angle >= 0f && angle <= 45f) || (angle >= 315f && angle <= 360f))
			{
				if (!this.run)
				{
					this.state = 1;
					this.animationStarted = false;
				}
				else
				{
					this.state = 3;
					this.animationStarted = false;
				}
				return;
			}
			if (!this.animationStarted)
			{
				this.animationStarted = true;
				// 45 to 180 is a right-hand turn; anything from 180 to 315 uses a left-turn pose.
				if (angle > 45f && angle <= 180f)
				{
					this.currentAnimation = this.turnRightPose[UnityEngine.Random.Range(0, this.turnRightPose.Length)];
					base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
				}
				else
				{
					this.currentAnimation = this.turnLeftPose[UnityEngine.Random.Range(0, this.turnLeftPose.Length)];
					base.animation.CrossFade(this.currentAnimation, 0.2f, PlayMode.StopAll);
				}
			}
			if (this.animationStarted)
			{
				if (angle > 45f && angle <= 180f)
				{
					// Turns 20° per second, positive yaw being clockwise seen from above.
					base.transform.Rotate(new Vector3(0f, 20f * Time.deltaTime, 0f));
				}
				else
				{
					base.transform.Rotate(new Vector3(0f, -20f * Time.deltaTime, 0f));
				}
			}
			break;
		}
		case 7:
			// Same one-time fall sound for a death that began while running; GotHit already
			// started that clip.
			if (base.animation[this.currentAnimation].normalizedTime >= 0.62f && !this.fell)
			{
				base.audio.PlayOneShot(this.fallFX);
				this.fell = true;
			}
			break;
		}
	}

	/// <summary>
	/// Uses health as set before the call to pick a path. A living animal cries after a second and
	/// starts running, with the hit reaction first if it was not yet running. A dead one plays
	/// dieFX, enters a death state, may count toward the level's targets, loses its colliders and
	/// is destroyed 7 to 10 seconds later. In both cases shot becomes the text of a floating label.
	/// </summary>
	public void GotHit(string shot, string shotPoint)
	{
		// A hit lifts any freeze for all animals.
		AnimalBehavior.stop = false;
		if (this.health > 0)
		{
			base.Invoke("Cry", 1f);
			GameObject.Find("GamePlayControl").GetComponent<GamePlayScript>().ActivateRun();
			// An animal that is already running keeps running and skips the hit reaction.
			if (!this.run)
			{
				this.animationStarted = false;
				this.state = 4;
				this.run = true;
				this.agent.speed = this.runningSpeed;
			}
		}
		else
		{
			base.audio.PlayOneShot(this.dieFX);
			if (!this.run)
			{
				this.state = 5;
				this.animationStarted = false;
				this.run = true;
				this.agent.enabled = false;
			}
			else
			{
				// A running animal keeps its agent for one more second before StopAgent disables
				// it, while deathPose[1] plays, so deathPose needs at least two entries.
				base.Invoke("StopAgent", 1f);
				this.state = 7;
				this.animationStarted = false;
				this.currentAnimation = this.deathPose[1];
				base.animation.CrossFade(this.currentAnimation, 0.5f, PlayMode.StopAll);
				this.run = true;
			}
			if (this.thisIsTarget)
			{
				// Target counting: both flags count any kill. Only bodyShot needs a "Body" hit.
				// Only headShot needs a "Head" hit. With neither flag, no kill counts.
				if (this.headShot && this.bodyShot)
				{
					GamePlayScript.targetNumber--;
				}
				else if (!this.headShot && this.bodyShot)
				{
					if (shotPoint == "Body")
					{
						GamePlayScript.targetNumber--;
					}
				}
				else if (this.headShot && !this.bodyShot && shotPoint == "Head")
				{
					GamePlayScript.targetNumber--;
				}
			}
			this.myHead.enabled = false;
			this.myBody.enabled = false;
			// Integer Random.Range(7, 11) gives a delay of 7 to 10 seconds before removal.
			UnityEngine.Object.Destroy(base.gameObject, UnityEngine.Random.Range(7, 11));
		}
		// The label spawns at a random text point, is parented to the canvas and is removed after
		// 1.5 seconds.
		Transform textPoint = this.shotTextPoints[UnityEngine.Random.Range(0, this.shotTextPoints.Length)];
		GameObject label = (GameObject)UnityEngine.Object.Instantiate(this.shotText, textPoint.position, textPoint.rotation);
		label.GetComponent<Text>().text = shot;
		label.transform.parent = this.canvas.transform;
		UnityEngine.Object.Destroy(label, 1.5f);
	}

	private void Cry()
	{
		base.audio.PlayOneShot(this.cryFX);
	}

	public void DirectRunState()
	{
		this.directRun = true;
	}

	/// <summary>
	/// Freezes this animal at once; other animals freeze on their next Update when they see the
	/// shared stop flag.
	/// </summary>
	public void Stop()
	{
		this.stopPosition = base.transform.position;
		this.agent.Stop();
		this.agent.speed = 0f;
		AnimalBehavior.stop = true;
		base.animation[this.currentAnimation].speed = 0f;
	}

	/// <summary>
	/// Invoked one second after an animal dies while running.
	/// </summary>
	private void StopAgent()
	{
		this.agent.Stop();
		this.agent.enabled = false;
	}
}
