/*
 * Models a cargo truck that starts frozen in place, gets picked up by a helicopter magnet or a
 * crane, is carried, and is dropped once it touches a Target trigger. OnTriggerStay handles both
 * the attach and the release. While the truck is parented to a carrier, Update casts a ray
 * downward to set that carrier's downLimit, and it pins the truck to the crane's mount point.
 * After release, OnCollisionEnter freezes the body again on landing. The static count is shared by
 * every truck, and when it runs out the level's reached flag is set.
 */
using UnityEngine;

public class DummyTruckScript : MonoBehaviour {
	/// <summary>
	/// Every instance shares this value and each delivery decrements it. Starting at 1, a single
	/// delivery brings it to 0 and completes the level.
	/// </summary>
	public static int count = 1;
	public Transform raycastPoint;
	public BoxCollider boxCollider;
	public GameObject truckPoint;
	public GameObject heliLandingPoint;
	public AudioClip attachFX;
	private Transform fixedPosition;
	private bool attached;
	private bool detached;
	private HeliController heli;
	private CraneControls crane;
	RaycastHit hit;

	// Use this for initialization
	void Start () {
		attached = false;
		detached = false;
		// Position and rotation are frozen together, so the truck stays still until carried.
		// OnCollisionEnter compares against this exact combination.
		rigidbody.constraints=RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation; 
	}

	// Update is called once per frame
	void Update () {
		// The check only runs while a carrier holds the truck. The ray is 5 units long and cast
		// along local down. A hit on anything not named like this truck and not tagged Target sets
		// downLimit on the helicopter if there is one, otherwise on the crane.
		if(transform.parent!=null){
			if (Physics.Raycast(raycastPoint.position, -transform.up, out hit, 5)){
				
				if(hit.transform.name!=transform.name & hit.collider.tag!="Target"){
					if(heli){
						heli.downLimit=true;
					}else if(crane){
						crane.downLimit=true;
					}
				}
			}
			
			// Only the crane path sets fixedPosition, so helicopter carries skip this per-frame
			// pin.
			if(fixedPosition && attached == true){ transform.localPosition = fixedPosition.localPosition; }
		
		}
	}
	
	void OnTriggerStay(Collider other){
		if(other.tag=="Magnet"){
			if(other.transform.root.GetComponent<HeliController>()){
				// Attaching needs a helicopter speed between -5 and 10 inclusive and an open
				// magnet. For example, a speed of 12 does nothing and the next stay frame is
				// checked again.
				if(other.transform.root.GetComponent<HeliController>().currentSpeed<=10.0f && other.transform.root.GetComponent<HeliController>().currentSpeed>=-5.0f && attached==false && other.transform.root.GetComponent<HeliController>().magnetOpened){
					audio.volume = 5;
					audio.PlayOneShot(attachFX);
					gameObject.tag="Cube";
					Physics.IgnoreCollision(transform.collider, other.collider);
					attached = true;
					other.transform.root.GetComponent<HeliController>().attached = true;
					heli=other.transform.root.GetComponent<HeliController>();
					// Snaps the truck to the helicopter's DummyTruckPos child, parents it to the
					// helicopter root and zeroes its local z rotation.
					transform.position = other.transform.root.FindChild("DummyTruckPos").position;
					transform.parent = other.transform.root;
					transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
					// While the truck is carried, the radar's first two enemy tags point to Arm
					// and Target. Release sets them to Container and Arm.
					heli.GetComponent<RadarSystem>().EnemyTag[0] = "Arm";
					heli.GetComponent<RadarSystem>().EnemyTag[1] = "Target";
				}
			}else if(other.transform.root.tag=="Crane" && attached == false){
				audio.PlayOneShot(attachFX);
				crane=other.transform.root.GetComponentInChildren<CraneControls>();
				Physics.IgnoreCollision(transform.collider, other.collider);
				gameObject.tag="Cube";
				rigidbody.isKinematic = true;
				attached = true;
				fixedPosition = other.transform.FindChild("DummyTruckPos");
				transform.position = fixedPosition.position;
				transform.parent = other.transform;
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, fixedPosition.localEulerAngles.z);
				transform.up = fixedPosition.up; 
			}
		}
		
		// Release runs at most once per truck, because detached is never cleared.
		if(other.tag=="Target" && attached == true && detached == false){
			detached = true;
			count--;
			if(heli)
			heli.attached = false;
			rigidbody.isKinematic = false;
			rigidbody.constraints = RigidbodyConstraints.None;
			// A crane drop leaves the body fully unconstrained, while a helicopter drop keeps
			// rotation frozen.
			if(transform.root.tag!="Crane"){
				rigidbody.constraints= RigidbodyConstraints.FreezeRotation; 
			}
			// A helicopter drop always hides the target. A crane drop hides it only when count
			// reaches 0, so 1 becomes 0 and the target hides and the level is reached.
			if(transform.root.tag!="Crane" || count<=0){
				other.gameObject.SetActive(false);
				if(count<=0)
				HTC_LevelScript.reached = true;
			}
			// Unparenting comes after the root tag checks above, because those read
			// transform.root.
			transform.parent=null;
			if(heli){
				heli.GetComponent<RadarSystem>().EnemyTag[0] = "Container";
				heli.GetComponent<RadarSystem>().EnemyTag[1] = "Arm";
			}
		}
	}
	
	void OnCollisionEnter(Collision other){
		// Once released, the first collision with anything not tagged Player, SteamerBoat, Magnet,
		// Container or Cube refreezes the truck. The constraint test skips this when it is already
		// frozen.
		if(rigidbody.constraints!= (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition) && other.collider.tag!="Player" && other.collider.tag!="SteamerBoat" && other.collider.tag!="Magnet" && other.collider.tag!="Container" && other.collider.tag!="Cube"){		
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
		}
	}
}
