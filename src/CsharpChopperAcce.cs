/*
 * Flies a tilt-controlled helicopter in Unity. Each frame, Update reads the accelerometer, pushes
 * the Rigidbody sideways, and pushes it vertically only outside story mode and while it is not
 * disabled. It then clamps the position to a box and updates dust, smoke and turn animations.
 * Trigger and collision callbacks feed shared flags and coroutines: fire, lightning and impacts
 * drain health, and dark clouds stall the engine until KickStartEngine refills the stall bar.
 * Ocean, dam water, empty fuel or zero health end in GUI.Lose, while landing on the base unloads
 * civilians or calls GUI.Win. Start must run first, because it looks up the bars the other methods
 * write to.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine.UI;

public class CsharpChopperAcce : MonoBehaviour
{
	[Header("Base Parameters")]
	public float distToGround;
	public bool animationTurnLeft;
	public bool animationTurnRight;
	public float xMin;
	public float xMax;
	public float yMin;
	public float yMax;
	public float zClampPosition;
	public bool haveFuel;
	public bool crash;
	public float fuelTimer;
	public EnergyBar healthBar;
	public EnergyBar fuelBar;
	public float timer;
	public ParticleSystem smoke;
	public GameObject shipExplosions;
	public GameObject waterSplash;
	public bool darkCloud;
	public float timerCivilian;
	public GameObject HelicopterModel;
	public GameObject crashModel;
	public GameObject warningSign;
	public bool highAltitude;
	public bool disableControl;
	public EnergyBar engineStall;
	public GameObject engineStallUI;
	public ParticleSystem dustCloud;
	public bool pickUp;
	public EnergyBar passengerOnboard;
	public bool debrisAtBase;
	public bool allFireExtinguished;
	public CsInGameMenu GUI;
	public GameObject dialogue;
	public GameObject RescuedPrefab;
	public Transform basePos;
	public float gotCivilian;

	[Header("Mission 4 parameter")]
	public bool story = true;

	[Header("Tweaked Parameters")]
	public float down = -5;
	public float up = 5;
	public float left = 10;
	public float right = 10;
	public float turnAroundSpeed = 20f;

	[Header("Fuel")]
	public int fuelBurn = 1;
	public float fuelBurnSpeed = 0.5f;
	public float fuelAltitudeBurnSpeed = 1f;

	[Header("Health")]
	public int fireDamage = 1;

	[Header("Crash")]
	public float crashSpeed = 30000f;
	public float vibrationTimes = 3f;

	[Header("Engine Stall")]
	public float engineStallTimer = 3f;
	public int engineStallSecond = 1;
	public float engineStallSpeed = 1f;

	[Header("Other")]
	public AudioClip chopperSound;
	public AudioClip civilianPickUpSound;
	public AudioClip alarmSound;
	public AudioClip explosionSound;
	public int startingPitch = 1;
	public int timeToDecrease = 5;

	[Header("Accelerometer")]
	public Vector3 zeroAC;
	public Vector3 curAC;
	public float smooth = 1f;
	public float sensH;
	public float sensV;
	public float GetAxisH;
	public float GetAxisV;
	public float direction;
	public float directionH;
	public float XForce;
	public float YForce;

	void Start()
	{
		// Stores the current tilt as neutral, so whatever angle the device is held at on start
		// reads as zero in curAC.
		ResetAxes ();

		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().pitch = startingPitch;

		// Physics forces and collisions can then move the body but never rotate it;
		// CrashHelicopter rotates it explicitly through MoveRotation.
		GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezeRotation);

		// With right set and left clear, the first fast flight plays the left turn. Each turn
		// coroutine then re-enables the other, so the turns alternate.
		animationTurnRight = true;

		// FindWithTag returns null when no object has the tag, and GetComponent on that null
		// throws, so each of these tags must exist in the scene.
		healthBar = GameObject.FindWithTag("HealthBar").GetComponent<EnergyBar>();
		fuelBar = GameObject.FindWithTag("FuelBar").GetComponent<EnergyBar>();
		passengerOnboard = GameObject.FindWithTag("PassengerOnboard").GetComponent<EnergyBar>();
		engineStall = GameObject.FindWithTag("EngineStall").GetComponent<EnergyBar>();

		// This may be null; Dialogue uses that to switch story mode off.
		dialogue = GameObject.FindWithTag("DialogController");
	}

	void Update() 
	{
		// The applied forces use the raw acceleration scaled by XForce and YForce; the smoothed
		// curAC only feeds GetAxisV and GetAxisH.
		direction = Input.acceleration.y * XForce;
		directionH = Input.acceleration.x * YForce;

		// A low-pass filter: with smooth 1 at 60 fps, curAC moves about 1/60 of the way toward the
		// new reading each frame, and Lerp clamps t at 1 on long frames.
		curAC = Vector3.Lerp (curAC, Input.acceleration - zeroAC, Time.deltaTime / smooth);

		// For example, curAC.y 0.3 with sensV 5 gives 1.5, clamped to 1.
		GetAxisV = Mathf.Clamp (curAC.y * sensV, -1, 1);     
		GetAxisH = Mathf.Clamp (curAC.x * sensH, -1, 1);

		Dialogue ();

		// Setting the position after the physics moves pins z to zClampPosition and keeps x and y
		// inside the bounds.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), Mathf.Clamp(transform.position.y, yMin, yMax), zClampPosition);

		// Each HeliDust call casts its own ray, and dust shows while a collider is within 6 units
		// below.
		if (HeliDust()) 
		{
			dustCloud.Play();
		}
		if (!HeliDust()) 
		{
			dustCloud.Stop();
			dustCloud.Clear();
		}

		// Airborne means no collider within 2 units below. Fuel burns only while airborne and
		// controllable.
		if (!IsGrounded() && disableControl == false) 
		{
			pickUp = false;
			Fuel ();
			GetComponent<Rigidbody>().AddForce (new Vector3 (direction, 0));

			// The speed includes vertical velocity, so a fast climb or fall can also start a turn.
			if (animationTurnRight == false) 
			{
				if (GetComponent<Rigidbody>().velocity.magnitude >= turnAroundSpeed) 
				{
					StartCoroutine ("RightTurnAnimation");
				}
			}
			if (animationTurnLeft == false) 
			{
				if (GetComponent<Rigidbody>().velocity.magnitude >= turnAroundSpeed) 
				{
					StartCoroutine ("LeftTurnAnimation");
				}
			}
		}


		// This runs only outside story mode and while darkCloud is false. A stall, crash or
		// explosion sets darkCloud and so stops this vertical force.
		if (darkCloud == false && story == false)
		{
			// Fuel sets haveFuel once the fuel bar reaches zero, and vertical tilt control stops
			// from then on.
			if (haveFuel == false) 
			{
				GetComponent<Rigidbody>().AddForce (new Vector3 (0, directionH));
			}
			if (IsGrounded ()) 
			{
				pickUp = true;

			}

		} 
		else if (IsGrounded ()) 
		{ 
		}

		// The crash flag, set by Explode, starts the explosion once.
		if(healthBar.valueCurrent <= 0 && !crash)
		{
			StartCoroutine ("Explode");
		}
		// Caps health at 100 whatever the bar's own maximum is.
		if (healthBar.valueCurrent > 100) 
		{
			healthBar.valueCurrent = 100;
		}

		if(healthBar.valueCurrent <= 75)
		{
			smoke.Play ();
		}
		else if (healthBar.valueCurrent > 75) 
		{
			smoke.Stop ();
			smoke.Clear ();
		}
	}

	void ResetAxes()
	{
		zeroAC = Input.acceleration;
		curAC = Vector3.zero;
	}

	void OnTriggerStay (Collider other)
	{
		if(other.CompareTag("Fire"))
		{
			// The timer deals fireDamage every 0.5 s, so fireDamage 1 costs 2 health per second.
			// The timer is never reset on exit, so partial time carries into the next fire.
			timer += Time.deltaTime; 
			if (timer > 0.5f) 
			{
				healthBar.valueCurrent -= fireDamage;
				timer -= 0.5f;
			}
		}
		// Warning runs every physics step here, and its altitude burn adds to the same fuelTimer
		// that Fuel advances each frame.
		if (other.CompareTag ("WarningAltitude")) 
		{
			highAltitude = true;

			Warning ();
		}
	}
		
	void OnTriggerEnter (Collider other)
	{	 
		if(other.CompareTag("DarkCloud")) 
		{
			DisabledHelicopter ();
		}
		if (other.CompareTag ("Ocean")) 
		{
			StartCoroutine ("WaterDisabledHelicopter");
		}
		if (other.CompareTag ("Lightning")) 
		{
			// Each entry costs 30, regardless of how long the helicopter stays inside.
			healthBar.valueCurrent -= 30;
		}
		if (other.CompareTag ("DamWater")) 
		{
			StartCoroutine ("CrashHelicopter");
		}
	}

	void OnTriggerExit (Collider other)
	{	 
		if (other.CompareTag ("WarningAltitude")) 
		{
			highAltitude = false;
			Warning ();
		}
	}

	void OnCollisionEnter (Collision hitInfo) 
	{
		// An impact at a relative speed of 10 or more explodes unless the other object is tagged
		// NoCollision.
		if (hitInfo.relativeVelocity.magnitude >= 10f && hitInfo.gameObject.tag != "NoCollision") 
		{
			StartCoroutine ("Explode");
		}
		// These checks are independent, so one base landing can start several coroutines.
		if (hitInfo.gameObject.tag == "Base" && gotCivilian >= 1f) 
		{
			StartCoroutine ("CivilianAtBase");
		}
		if (hitInfo.gameObject.tag == "Base" && debrisAtBase == true)
		{
			StartCoroutine ("MissionConditionCompleted");
		}
		if (hitInfo.gameObject.tag == "Base" && GUI.noMoreFire == true)
		{
			StartCoroutine ("MissionConditionCompleted");
		}
	}
	 
	IEnumerator RightTurnAnimation()
	{
		// The turn flag is set before the wait, which stops Update from restarting this turn.
		// After 2 s the opposite turn is allowed.
		GetComponent<Animation>().wrapMode = WrapMode.Once;
		GetComponent<Animation>().Play ("HeliTurnRight");

		animationTurnRight = true;

		yield return new WaitForSeconds (2f);

		animationTurnLeft = false;
		yield return null;
	}

	IEnumerator LeftTurnAnimation()
	{
		GetComponent<Animation>().wrapMode = WrapMode.Once;
		GetComponent<Animation>().Play ("HeliTurnLeft");

		animationTurnLeft = true;

		yield return new WaitForSeconds (2f);

		animationTurnRight = false;
		yield return null;
	}

	IEnumerator PowerLossSpinOut()
	{
		GetComponent<Animation>().wrapMode = WrapMode.Once;
		GetComponent<Animation>().Play ("PowerLoss");
		yield return null;
	}

	IEnumerator CivilianAtBase()
	{
		// Civilians unload one per second. Each one is removed from the count before the wait, and
		// its rescued marker spawns and the rescue is counted after the wait.
		while (gotCivilian >= 1f) 
		{
			gotCivilian--;

			passengerOnboard.valueCurrent--;

			yield return new WaitForSeconds (1f);

			Instantiate (RescuedPrefab, basePos.position, basePos.rotation);
			GUI.CivilianRescued ();

			yield return null;
		}

		yield return new WaitForSeconds (0.5f);
	}

	IEnumerator MissionConditionCompleted()
	{
		yield return new WaitForSeconds (1f);
		GUI.Win ();
	}

	/// <summary>
	/// darkCloud stops vertical force in Update. Zeroing the stall bar means KickStartEngine must
	/// count it back up to valueMax.
	/// </summary>
	public void DisabledHelicopter()
	{
		StartCoroutine ("PowerLossSpinOut");
		darkCloud = true;
		engineStall.valueCurrent = 0;
		engineStallUI.SetActive (true);
	}

	IEnumerator WaterDisabledHelicopter()
	{
		darkCloud = true;
		// disableControl stops the horizontal force and fuel burn in Update, and darkCloud stops
		// the vertical force.
		disableControl = true;	

		StartCoroutine ("Vibrate");

		Instantiate(waterSplash, transform.position, transform.rotation);

		HelicopterModel.SetActive (false);
		crashModel.SetActive (true);

		GetComponent<AudioSource> ().PlayOneShot (explosionSound);

		yield return new WaitForSeconds (4f);

		GUI.Lose ();
	}

	void Warning()
	{
		if (highAltitude) 
		{
			warningSign.SetActive (true);

			fuelTimer += Time.deltaTime; 
			if (fuelTimer > fuelAltitudeBurnSpeed) 
			{
				fuelBar.valueCurrent -= fuelBurn;
				fuelTimer -= fuelAltitudeBurnSpeed;
			}
		}
		else if (!highAltitude)
		{
			warningSign.SetActive (false);
		}
	}

	IEnumerator CrashHelicopter()
	{
		// Rotates once, by crashSpeed times one frame's deltaTime about y. For example, 30000 ×
		// 0.02 is 600 degrees. Zero drag then lets the body fall freely.
		Vector3 eulerAngleVelocity = new Vector3(transform.localEulerAngles.x, crashSpeed, transform.localEulerAngles.z);
		Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
		GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * deltaRotation);
		GetComponent<Rigidbody>().drag = 0f;
		GetComponent<Rigidbody>().angularDrag = 0f;

		yield return new WaitForSeconds (5f);

		GUI.Lose ();
	}

	IEnumerator Explode()
	{
		// crash stops Update from starting Explode again when health is at or below zero.
		crash = true;
		darkCloud = true;

		Instantiate(shipExplosions, transform.position, transform.rotation);

		GetComponent<AudioSource>().PlayOneShot (explosionSound);

		StartCoroutine ("Vibrate");

		HelicopterModel.SetActive (false);
		crashModel.SetActive (true);

		yield return new WaitForSeconds (2f);

		GUI.Lose ();
	}

	IEnumerator Vibrate()
	{	
		// vibrationTimes is a field, so all Vibrate runs share it. With the default of 3, only
		// three vibrations happen in total, 0.2 s apart.
		while (vibrationTimes >= 1f) 
		{		
			vibrationTimes--;

			yield return new WaitForSeconds (0.2f);

			Handheld.Vibrate();

			yield return null;
		}
	}

	public bool HeliDust()
	{
		RaycastHit hit;
		// The 6-unit range is longer than IsGrounded's 2 units, so a grounded helicopter also
		// shows dust.
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 6f)) 
		{
			Debug.DrawLine(transform.position, hit.point);
			return true;     
		}
		return false;
	}
		
	public bool IsGrounded()
	{    
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 2f)) 
		{ 
			Debug.DrawLine(transform.position, hit.point);
			return true;     
		}
		return false;
	}

	public void CivilianOnBoard()
	{	
		GetComponent<AudioSource>().PlayOneShot (civilianPickUpSound);
		gotCivilian++;
		passengerOnboard.valueCurrent++;
	}
		
	public void Fuel()
	{
		// With fuelBurnSpeed 0.5 and fuelBurn 1, the bar loses 2 units per second of flight.
		fuelTimer += Time.deltaTime; 
		if (fuelTimer > fuelBurnSpeed) 
		{
			fuelBar.valueCurrent -= fuelBurn;
			fuelTimer -= fuelBurnSpeed;
		}

		// haveFuel guards the crash so CrashHelicopter starts only once.
		if(fuelBar.valueCurrent <= 0 && !haveFuel)
		{
			haveFuel = true;

			StartCoroutine ("CrashHelicopter");
		}
	}

	public void KickStartEngine()
	{
		engineStall.valueCurrent++;

		// The check compares for equality, so the engine restarts only when the stall bar, counted
		// up by one per call from 0, exactly reaches valueMax.
		if(engineStall.valueCurrent == engineStall.valueMax)
		{
			StopCoroutine ("PowerLossSpinOut");

			print ("stallingStopped");

			// Clearing darkCloud restores vertical control in Update.
			darkCloud = false;

			engineStallUI.SetActive (false);
		}
	}
	public void Dialogue()
	{
		// Unity's overloaded equality also treats a destroyed object as null. Because Update calls
		// this every frame, story mode ends once the dialogue controller is gone.
		if(dialogue == null || dialogue.Equals (null))
		{
			story = false;
		}
	}
}
