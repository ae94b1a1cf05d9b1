/*
 * Drives a side-on rescue helicopter. Each physics step, FixedUpdate reads accelerometer tilt or
 * an on-screen joystick, pushes the Rigidbody, burns fuel through Fuel, clamps the position to a
 * plane, and reacts to the health, fuel and engine-stall bars that Start finds by tag. Trigger and
 * collision callbacks apply damage, start stalls and crashes, count achievements and unload
 * casualties at the base. A stall from DisabledHelicopter sets darkCloud and empties the stall
 * bar, and only enough KickStartEngine presses to refill that bar restore control. Most timed
 * effects run as coroutines started by name, and Fuel, Warning and GreyCloud all share fuelTimer.
 */
using UnityEngine;
using System.Collections;

public class CsharpChopper : MonoBehaviour 
{
	public bool story = true;
	
	public bool takeoff = true;
	
	public float down = -5.0f;
	public float up = 5.0f;
	public float left = 10.0f;
	public float right = 10.0f;
	public float turnAroundSpeed = 20.0f;
	public float distToGround;
	public bool animationTurnLeft;
	public bool animationTurnRight;
	public float xMin;
	public float xMax;
	public float yMin;
	public float yMax;
	public float zClampPosition;
	/// <summary>
	/// Becomes true once Fuel sees the fuel bar at zero; from then on vertical thrust is refused
	/// and CrashHelicopter has been started.
	/// </summary>
	public bool haveFuel;
	public int fuelBurn = 1;
	/// <summary>
	/// Shared accumulator for all fuel burning, so time spent in several burn sources adds up
	/// toward the next unit of fuel lost.
	/// </summary>
	public float fuelTimer;
	public float fuelBurnSpeed = 0.5f;
	public float fuelAltitudeBurnSpeed = 0.4f;
	public float fuelGreyCloudBurnSpeed = 0.3f;
	public EnergyBar healthBar;
	public EnergyBar fuelBar;
	public GameObject lowFuelText;
	/// <summary>
	/// Shared by Fire and GasFire contact, so standing in both at once reaches the 0.5 s threshold
	/// sooner.
	/// </summary>
	public float timer;
	public bool fuelLow = true;
	public bool playFuelaudio = true;	
	public int fireDamage = 5;
	public int gasFireDamage = 15;
	public int lightningDamage = 30;
	public int groundLightDamage = 45;
	public int groundHeavyDamage = 110;
	public float magnitudeHeavyImpact = 10;
	public float magnitudeLowImapct = 9;	
	public float crashSpeed = 30000;
	public float vibrationTimes = 3;	
	public ParticleSystem smoke;
	public ParticleSystem sparks;
	public ParticleSystem lightSmoke;	
	public GameObject shipExplosions;
	public ParticleSystem explosion;
	public GameObject waterSplash;
	/// <summary>
	/// While true, vertical control is blocked; a stall, a water crash and Explode set it, and only
	/// a completed KickStartEngine clears it.
	/// </summary>
	public bool darkCloud;
	public float timerCivilian;
	public GameObject HelicopterModel;
	public GameObject crashModel;	
	public GameObject warningSign;
	public bool highAltitude;
	public float greyCloudSpeed = 10;
	public bool disableControl;
	public bool greyCloud;
	public GameObject thunderHit;
	public CameraFilterPack_FX_Glitch1 glitchShake;
	public GameObject helicopterLightningHit;
	public bool crash;
	public bool lowHealthAudioPlay = true;
	public bool criticalDescendAudioPlay = true;
	public bool maydayMaydayMaydayAudioPlay = true;
	public bool noPower;
	public bool alarm;
	public float engineStallTimer = 3;
	public int engineStallSecond = 1;
	public float engineStallSpeed = 1;
	/// <summary>
	/// Guards against a second stall while one is active; set in PowerLossSpinOut and cleared when
	/// the engine restarts.
	/// </summary>
	public bool engineDown;
	public bool pullupnow;
	public EnergyBar engineStall;
	public GameObject engineStallUI;
	public GameObject turnAroundButton;	
	public ParticleSystem dustCloud;
	public GameObject dustCloudHolder;	
	public bool pickUp;
	public EnergyBar passengerOnboard;
	public bool debrisAtBase;
	public bool allFireExtinguished;	
	public CsInGameMenu GUI;
	public GameObject dialogue;
	public GameObject RescuedPrefab;
	public Transform basePos;
	/// <summary>
	/// Number of casualties aboard; each base landing unloads them one per second.
	/// </summary>
	public float gotCivilian;
	public CsAudioManager audioManager;
	public AudioSource audio;
	public AudioSource audioGui;
	public AudioClip HelicopterMainAudio;
	public AudioClip helicopterEngineStop;
	public AudioClip helicopterEngineStart;
	public AudioClip civilianPickUpSound;
	public AudioClip explosionSound;
	public AudioClip alarmLowFuel;
	public AudioClip clickSound;
	public GameObject alarmDanger;
	public float startingPitch;
	public float normalPitch = 1f;
	public float pitchUp = 5f;	
	public GameObject cameraRescue;
	public GameObject cameraDetail;
	public bool flewInFrontOfCargo;
	public int darkCloudCollision;
	public bool flewBelowTheAircraft;
	public int lightningHitHelicopter;
	public CsTypeAchievement achievementType;
	/// <summary>
	/// Inverse of the rotation that maps the reading captured at calibration onto (0,0,-1), so
	/// later readings' x and y measure tilt away from the starting pose.
	/// </summary>
	private Matrix4x4 calibrationMatrix; 
	public bool ActivateJoystick; // you need to activate this to use the joystick
	private Vector3 wantedDeadZone = Vector3.zero;	
	private	Vector3 _InputDir;
	
	void calibrateAccelerometer() 
	{
		// Whatever pose the device is held in at this moment becomes the neutral, zero-tilt pose.
		wantedDeadZone = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0, 0, -1), wantedDeadZone);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
		calibrationMatrix = matrix.inverse;
	}
	Vector3 getAccelerometer(Vector3 accelerator) 
	{
		Vector3 accel = calibrationMatrix.MultiplyVector(accelerator);
		return accel;
	}
	
	void Start () 
	{
		calibrateAccelerometer();
		// PlayEngineSound only ever raises the pitch, so the ramp to 1 starts from this value.
		audio.pitch = startingPitch;
		StartCoroutine(PlayEngineSound());
		GetComponent<AudioSource>().loop = true;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		animationTurnRight = true;
		// Each tag must exist in the scene, or GetComponent is called on null and Start throws;
		// these lookups also replace any bars assigned in the inspector.
		healthBar = GameObject.FindWithTag("HealthBar").GetComponent<EnergyBar>();
		fuelBar = GameObject.FindWithTag("FuelBar").GetComponent<EnergyBar>();
		passengerOnboard = GameObject.FindWithTag("PassengerOnboard").GetComponent<EnergyBar>();
		engineStall = GameObject.FindWithTag("EngineStall").GetComponent<EnergyBar>();		
		dialogue = GameObject.FindWithTag("DialogController");
	}

	void FixedUpdate () 
	{
        // Only the sign of the calibrated x and y is used below, so control is on/off: a tilt of
        // 0.01 pushes as hard as a tilt of 0.9.
        _InputDir = getAccelerometer(Input.acceleration); // active this code for acceleration 
		 Dialogue(); // ends the story mode once the dialogue is gone
		
        // The z coordinate is pinned every step, so play stays in one plane; x and y stay inside
        // the configured box.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), Mathf.Clamp(transform.position.y, yMin, yMax), zClampPosition);
		
		// Dust around the Chopper when we are flying close to the ground
		if(HeliDust())
		{
			dustCloudHolder.SetActive(true);
		}
		if(!HeliDust())
		{
			dustCloudHolder.SetActive(false);
		}
		
		
		// accelerometer control when the joystick is off (!ActivateJoystick)
		// on-screen joystick control when it is on (ActivateJoystick)
		if(!ActivateJoystick)
		{
		if (!IsGrounded() && !disableControl)
		{
			pickUp = false;
		 // Moving diagonally calls Fuel twice in one step, which feeds fuelTimer twice as fast and
		 // doubles the burn.
		 if(_InputDir.x > 0)
			{
			Fuel ();
			GetComponent<Rigidbody>().AddForce(Vector3.right * right, ForceMode.Acceleration);

			}
		 if (_InputDir.x < 0)
		 {
			GetComponent<Rigidbody>().AddForce(Vector3.left* left, ForceMode.Acceleration);
			Fuel ();
			}
		}

		// Vertical thrust waits until the story dialogue is gone and is cut off during any stall
		// or crash.
		if ( !darkCloud && !story) 
		{
			if(_InputDir.y < 0 && !haveFuel)
			{       
					GetComponent<Rigidbody>().AddForce(0, down, 0);
					Fuel ();
			}
				
			if(_InputDir.y > 0 && !haveFuel)
			{
					GetComponent<Rigidbody>().AddForce(0, up, 0);
					Fuel ();
			}
							
				// Being within 2 units of ground while the story is over and no stall is active
				// allows pickups.
				if(IsGrounded())
				{
								
								pickUp= true;
				}
		}
		}
		
		
		if(ActivateJoystick)
		{
		if (!IsGrounded() && !disableControl)
		{
			pickUp = false;
		 if(ETCInput.GetAxis("Horizontal") > 0)
			{
			Fuel ();
			GetComponent<Rigidbody>().AddForce(Vector3.right * right, ForceMode.Acceleration);

			}
		 if (ETCInput.GetAxis("Horizontal") < 0)
		 {
			GetComponent<Rigidbody>().AddForce(Vector3.left* left, ForceMode.Acceleration);
			Fuel ();
			}
		}

		if ( !darkCloud && !story) 
		{
			if(ETCInput.GetAxis("Vertical") < 0 && !haveFuel)
			{       
					GetComponent<Rigidbody>().AddForce(0, down, 0);
					Fuel ();
			}
				
			if(ETCInput.GetAxis("Vertical") > 0 && !haveFuel)
			{
					GetComponent<Rigidbody>().AddForce(0, up, 0);
					Fuel ();
			}
							
			if(IsGrounded())
			{
								
								pickUp= true;
			}
		}
		}
		
		
		// An empty bar stalls the engine once; engineDown, set by the stall, keeps this from
		// repeating until KickStartEngine restarts it. The stall state itself lasts until the bar
		// is full.
		if(engineStall.valueCurrent <= 0 && !engineDown)
		{
					noPower = true;
					DisabledHelicopter ();
		}


		
		
		// Once fuel is at 20 or below the warning text stays on; the voice line plays only once,
		// because playFuelaudio is cleared.
		if(fuelBar.valueCurrent <= 20)
		{
					lowFuelText.SetActive(true);
			
		
		
				if(playFuelaudio)
				{
							audioManager.WeAreLowOnFuel();
							playFuelaudio= false;
				}
		
		}
		
		// The crash flag limits the explosion, its sound and the crash to once.
		if(healthBar.valueCurrent <= 0)
		{
				if(!crash)
				{
				Instantiate(shipExplosions, transform.position, Quaternion.identity);
				GetComponent<AudioSource>().PlayOneShot(explosionSound);
				crash = true;
				StartCoroutine("Explode");
				}
			
		}
		
		// Capped each step, so extra healing above 100 is lost on the next FixedUpdate.
		if(healthBar.valueCurrent > 100)
		{
					healthBar.valueCurrent = 100;
		}
		
		// Health bands: at 60 or below light smoke plays; at 30 or below it is swapped for heavy
		// smoke and sparks; above 75 everything is cleared. Between 61 and 75 the effects stay as
		// they were.
		if(healthBar.valueCurrent <= 60)
		{
					lightSmoke.Play();
		}
		
		if(healthBar.valueCurrent <=30)
		{
					alarmDanger.SetActive(true);
					smoke.Play();
					sparks.Play();
					lightSmoke.Stop();
					lightSmoke.Clear();
		
		
			if(lowHealthAudioPlay)
			{
						audioManager.WeCantTakeMuchMore();	
						lowHealthAudioPlay = false;
			}
		}


		if(healthBar.valueCurrent > 75)
		{
				smoke.Stop();
				smoke.Clear();
				sparks.Stop();
				sparks.Clear();
				lightSmoke.Stop();
				lightSmoke.Clear();
		}

	}
	
	
	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Fire"))
		{
			alarmDanger.SetActive(true);
				timer += Time.deltaTime;
				// The remainder is kept, so damage stays steady whatever the step length: with
				// fireDamage 5 this is 10 health per second.
				if (timer > 0.5f) 
				{
			healthBar.valueCurrent -= fireDamage;
			timer -= 0.5f;
				}
		}
		
		if (other.CompareTag("GasFire"))
		{
				timer += Time.deltaTime;
				if (timer > 0.5f) 
			{
				healthBar.valueCurrent -= gasFireDamage;
				timer -= 0.5f;
			}
		}
		if(other.CompareTag("GreyCloud"))
		{
			greyCloud = true;
			// Called every step while inside, so GreyCloud burns fuel continuously; OnTriggerExit
			// calls it once more with the flag false to hide the signs.
			GreyCloud();
		}
		
		if(other.CompareTag("WarningAltitude"))
		{
			highAltitude = true;
			Warning();
		}
		
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// A dark cloud stalls the engine only when it is not already down, while DamWater below
		// always does.
		if (other.CompareTag ("DarkCloud")  && !engineDown) 
		{
			noPower = true;
			DisabledHelicopter ();
		}
		
		if(other.CompareTag ("Ocean"))
		{
			StartCoroutine ("WaterDisabledHelicopter");
		}
		
		if(other.CompareTag ("Lightning"))
		{
			StartCoroutine ("LightningStrike");
			StartCoroutine ("Vibrate");
			StartCoroutine ("Glitch");
		}
		
		if(other.CompareTag ("DamWater"))
		{
			DisabledHelicopter ();
		}
		
		if(other.CompareTag ("FrontCargo"))
		{
			flewInFrontOfCargo = true;
			achievementType.CargoShip();
		}
		
		if(other.CompareTag ("BelowAircraft"))
		{
			flewBelowTheAircraft = true;
			achievementType.FlyBelowPlane();
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.CompareTag("WarningAltitude"))
		{
			highAltitude = false;
			Warning();
		}
		
		if(other.CompareTag("GreyCloud"))
		{
			greyCloud = false;
			GreyCloud();
		}
		
		if (other.CompareTag("Fire"))
		{
			alarmDanger.SetActive(false);
		}
	}

	/// <summary>
	/// The checks are independent, so one hit can add up. A speed-10 hit on an untagged object with
	/// power on loses 45 from the light check and 110 from the heavy check, for 155.
	/// </summary>
	void OnCollisionEnter(Collision hitInfo) // here we make sure that the health bar reduces upon collistion
	{
		if (hitInfo.relativeVelocity.magnitude >= 1 && hitInfo.gameObject.tag !="NoCollision" )
		{
			
			// Without power, any impact of speed 1 or more costs the heavy damage.
			if(noPower && hitInfo.gameObject.tag !="Casualty" && hitInfo.gameObject.tag !="Hook" )
			{
			healthBar.valueCurrent -= groundHeavyDamage;
		  	}
		}
		
		if (hitInfo.relativeVelocity.magnitude >= 1 && hitInfo.gameObject.tag =="Obstacle" && hitInfo.gameObject.tag !="Hook" )
			{
			healthBar.valueCurrent -= groundHeavyDamage;
		  	}
		 

		
		if (hitInfo.relativeVelocity.magnitude >= magnitudeLowImapct && hitInfo.gameObject.tag !="NoCollision" && hitInfo.gameObject.tag !="Casualty" && hitInfo.gameObject.tag !="Hook")
		{
			healthBar.valueCurrent -= groundLightDamage;
			Handheld.Vibrate();
			 Debug.Log(hitInfo.relativeVelocity.magnitude);
		}
		
		
		
		if (hitInfo.relativeVelocity.magnitude >= magnitudeHeavyImpact && hitInfo.gameObject.tag !="NoCollision" && hitInfo.gameObject.tag !="Casualty" && hitInfo.gameObject.tag !="Hook")
		{
			healthBar.valueCurrent -= groundHeavyDamage;
			Debug.Log(hitInfo.relativeVelocity.magnitude);
		}

		// Trains cost 110 at any impact speed.
		if(hitInfo.gameObject.tag == "Train")
		{
			healthBar.valueCurrent -= 110;
		}
		
		if(hitInfo.gameObject.tag == "Base")
		{
			if(gotCivilian >= 1)
			{
				StartCoroutine ("CivilianAtBase");
			}
		}
		
		
		if(hitInfo.gameObject.tag == "Base" && debrisAtBase)
		{
			StartCoroutine ("MissionConditionCompleted");
		}
		
		
			if(hitInfo.gameObject.tag == "Base" && GUI.noMoreFire)
		{
			StartCoroutine ("MissionConditionCompleted");
		}
	}
	
	
	
	IEnumerator RightTurnAnimation()
	{
		// WrapMode.Once plays the turn animation a single time instead of looping.
		GetComponent<Animation>().wrapMode = WrapMode.Once;
            GetComponent<Animation>().Play("HeliTurnRight");
			animationTurnRight = true;
            yield return new WaitForSeconds(2);
            // The opposite flag is cleared only after 2 s, so TurnAroundButton ignores presses
            // during the turn.
            animationTurnLeft = false;
		yield return null;
	}
	
	IEnumerator LeftTurnAnimation()
	{
		GetComponent<Animation>().wrapMode = WrapMode.Once;
            GetComponent<Animation>().Play("HeliTurnLeft");
			animationTurnLeft = true;
            yield return new WaitForSeconds(2);
            animationTurnRight = false;
		yield return null;
	}
	
	IEnumerator PowerLossSpinOut()
	{
		
		 if(!engineDown)
         {
				  audioManager.EngineDown();
				  engineDown = true;
         }
                
                GetComponent<Animation>().wrapMode = WrapMode.Once;
                GetComponent<Animation>().Play("PowerLoss");

          
		yield return new WaitForSeconds(1);

		// The pull-up voice plays once per stall; KickStartEngine clears pullupnow for the next
		// one.
		if(!pullupnow)
		{
                    audioManager.PullUpPullUp();
					pullupnow = true;
		}
	}
	
	/// <summary>
	/// One casualty is removed per second, and each one's prefab appears after its wait, when he
	/// counts as rescued. With 3 aboard, prefabs appear at about 1, 2 and 3 s.
	/// </summary>
	IEnumerator CivilianAtBase()
	{
		while(gotCivilian >= 1)
		{
		gotCivilian--;
		passengerOnboard.valueCurrent -=1;
		
		
		yield return new WaitForSeconds(1);
		Instantiate(RescuedPrefab, basePos.position, basePos.rotation);
		GUI.CivilianRescued();
		
		yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		
		
	}
	
	IEnumerator MissionConditionCompleted()
	{
		// The win screen follows landing by 1 s.
		yield return new WaitForSeconds(1);
		GUI.Win();
		
		
	}

	public void DisabledHelicopter()
	{
		// Swapping to the stop sound, the spin-out and an empty stall bar begins a stall that
		// KickStartEngine must undo press by press.
		StartCoroutine ("StopEngineSound");
		 StopCoroutine("PlayEngineSound");
		 StartCoroutine ("PowerLossSpinOut");
		 alarmDanger.SetActive(true);
		 turnAroundButton.SetActive(false);
		 darkCloud = true;
		 engineStall.valueCurrent = 0;
		 engineStallUI.SetActive(true);
		 achievementType.darkCloud += 1;
	}
	/// <summary>
	/// Losing on water: the model is swapped for the crash model and the lose screen follows 1 s
	/// later.
	/// </summary>
	IEnumerator WaterDisabledHelicopter()
	{
		audioManager.Mayday();
		darkCloud = true;
		disableControl = true;
		StartCoroutine ("Vibrate");
		StopCoroutine("PlayEngineSound");
		StartCoroutine ("StopEngineSound");
		Instantiate(waterSplash, transform.position, transform.rotation);
		HelicopterModel.SetActive(false);
		crashModel.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(explosionSound);
		yield return new WaitForSeconds(1);
		 audio.Stop();
		 alarmDanger.SetActive(false);
		GUI.Lose();
	}

	void Warning()
	{
	if(highAltitude)
		{
				if(criticalDescendAudioPlay)
				{
					audioManager.CriticalDescend();
						criticalDescendAudioPlay = false;
				}
			warningSign.SetActive(true);
				// Altitude burn uses the same fuelTimer as normal flight, so flying high while
				// moving burns from both sources.
				fuelTimer += Time.deltaTime;
				if (fuelTimer > fuelAltitudeBurnSpeed) 
				{
			fuelBar.valueCurrent -= fuelBurn;
			fuelTimer -= fuelAltitudeBurnSpeed;
		}
	}
		else if(!highAltitude)
		{
			warningSign.SetActive(false);
			// The critical-descend voice is re-armed 2 s after leaving the warning zone, so
			// re-entering later warns again.
			StartCoroutine ("DescendAudio");
		}
	}

	IEnumerator DescendAudio()
	{
		yield return new WaitForSeconds(2);
		criticalDescendAudioPlay = true;
	}
	void GreyCloud ()
	{
		if (greyCloud)
		{
			alarmDanger.SetActive(true);
				fuelTimer += Time.deltaTime;
				
				if (fuelTimer > fuelGreyCloudBurnSpeed) 
				{
			fuelBar.valueCurrent -= fuelBurn;
			fuelTimer -= fuelGreyCloudBurnSpeed;
				}
		}
		else if(!greyCloud)
		{
				warningSign.SetActive(false);
				alarmDanger.SetActive(false);
				
		}
	}
	
	IEnumerator LightningStrike ()
	{
		
		// The stall bar also drops by 3, so strikes can empty it and make FixedUpdate stall the
		// engine.
		healthBar.valueCurrent -= 20;
		engineStall.valueCurrent -= 3;
		Handheld.Vibrate();
		Instantiate (thunderHit,transform.position, transform.rotation);
		yield return new WaitForSeconds(2);
		achievementType.lightningStrike += 1;
	}
	
	IEnumerator CrashHelicopter()
	{
		if(maydayMaydayMaydayAudioPlay)
		{
				audioManager.MaydayMaydayMayday();
				maydayMaydayMaydayAudioPlay = false;
		}
		StopCoroutine("PlayEngineSound");
		StartCoroutine ("StopEngineSound");
		// This runs a single step: the yaw advances by crashSpeed times the frame time, then drag
		// is removed so the body no longer slows.
		Vector3 eulerAngleVelocity = new Vector3(transform.localEulerAngles.x, crashSpeed, transform.localEulerAngles.z);
		Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
		GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * deltaRotation);
		GetComponent<Rigidbody>().drag = 0;
		GetComponent<Rigidbody>().angularDrag = 0;
		alarmDanger.SetActive(true);
		noPower = true;
		yield return null;
	}
	 
	/// <summary>
	/// Started by FixedUpdate once, when health first reaches zero; the lose screen follows 1 s
	/// later.
	/// </summary>
	IEnumerator Explode()
	{
		darkCloud = true;
		StopCoroutine("PlayEngineSound");
		StartCoroutine ("Vibrate");
		HelicopterModel.SetActive(false);
		crashModel.SetActive(true);
		yield return new WaitForSeconds(1);
		audio.Stop();
		alarmDanger.SetActive(false);
		GUI.Lose();
		yield return null;
	}
	
	
	IEnumerator Vibrate ()
	{
		// Each pass lowers the vibrationTimes field itself, so the count is shared by every call:
		// with 3, the first call vibrates three times about 0.2 s apart and leaves 0 for later
		// calls.
		while 	(vibrationTimes >= 1)
		{	
			vibrationTimes --;
			yield return new WaitForSeconds(0.2f);
			Handheld.Vibrate();
			yield return null;
		}
		
	}
	
	
	/// <summary>
	/// The glitch camera filter and the strike effect show for 5 s before being turned off.
	/// </summary>
	IEnumerator Glitch()
	{
		alarmDanger.SetActive(true);
		glitchShake.enabled = true;
		helicopterLightningHit.SetActive(true);
		Handheld.Vibrate();
		yield return new WaitForSeconds(5);
		glitchShake.enabled = false;
		helicopterLightningHit.SetActive(false);
		alarmDanger.SetActive(false);
		yield return null;
	}
	
	public bool HeliDust()
	{
	RaycastHit hit;
		
		// Casts 6 units straight down from the pivot to decide the dust effect; IsGrounded uses
		// the same test at 2 units.
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 6f) && gameObject.tag != "Hook")
		{
			Debug.DrawLine(transform.position, hit.point);
			return true;
		}
		else
			return false;
		
	}
	
	public bool IsGrounded()
	{
	RaycastHit hit;
		
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 2f) && gameObject.tag != "Hook")
		{
			Debug.DrawLine(transform.position, hit.point);
			return true;
		}
		else
			return false;
		
	}
	
	/// <summary>
	/// Raises both the internal count and the on-screen passenger bar by one, with the onboard
	/// voice line.
	/// </summary>
	public void CivilianOnBoard ()
	{
		audioManager.CasualtyOnboard();
		gotCivilian += 1;
		passengerOnboard.valueCurrent += 1;
	}
	
	public void Fuel()
	{
		// Every fuelBurnSpeed seconds of accumulated time removes fuelBurn units; with 0.5 and 1
		// that is 2 units per second of flight.
		fuelTimer += Time.deltaTime;
				if (fuelTimer > fuelBurnSpeed) 
				{
			fuelBar.valueCurrent -= fuelBurn;
			fuelTimer -= fuelBurnSpeed;
				}
				
				// The crash starts only on the first empty reading, because haveFuel is set before
				// it.
				if(fuelBar.valueCurrent <= 0 && !haveFuel)
				{
					haveFuel = true;
					StartCoroutine("CrashHelicopter");
					
				}
	}
	
	public void KickStartEngine()
	{		
			audioGui.clip = clickSound;
            audioGui.Play();
            // Each press adds one unit. If valueMax is 10, ten presses restart the engine, and the
            // next stall then needs 15, because the maximum grows by 5 each time.
            engineStall.valueCurrent += 1;
            
			if(engineStall.valueCurrent == engineStall.valueMax)
			{
				StopCoroutine ("PowerLossSpinOut");
				StopCoroutine ("StopEngineSound");
				StartCoroutine ("PlayEngineSound");
				audioManager.EngineBackOn();
				print ("stallingStopped");
				// Control flags and the turn state are reset, so the next turn press turns left.
				darkCloud = false;
				noPower = false;
				animationTurnLeft = false;
				animationTurnRight = true;
				engineStallUI.SetActive(false);
				turnAroundButton.SetActive(true);
				darkCloudCollision += 1;
				alarmDanger.SetActive(false);
				engineStall.valueMax = engineStall.valueMax + 5;
				engineStall.valueCurrent = engineStall.valueMax;
				achievementType.engineRestart += 1;
				engineDown = false;
				pullupnow = false;	
			
			}
	}
	
		
	
	// once the dialogue is gone the story mode ends and the takeoff line plays once
	public void Dialogue ()
	{
		// The second test catches a dialogue object Unity has destroyed. If no DialogController
		// was found in Start, the story ends at once.
		if(dialogue == null || dialogue.Equals(null))
			
		{
			story = false;
			
			
			
			if(takeoff)
			{
				audioManager.LetsGo();
				takeoff = false;
			}
			
		}
		
		
	}
	
	 /// <summary>
	 /// Steps the pitch up to 1 over about 5 s of waits. Each step only raises it, so a pitch
	 /// already above a step is left alone.
	 /// </summary>
	 IEnumerator PlayEngineSound ()
	 {
	 audio.clip = HelicopterMainAudio;
	 audio.Play();
	
	if(audio.pitch < 0.1)
		{
			 audio.pitch = 0.1f;
		}
		
	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 0.2)
		{
			 audio.pitch = 0.2f;
		}
		
	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 0.3)
		{
			 audio.pitch = 0.3f;
		}
		
	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 0.4)
		{
			 audio.pitch = 0.4f;
		}
		
	yield return new WaitForSeconds(1.5f);
	
	 if(audio.pitch < 0.5)
		{
			 audio.pitch = 0.5f;
		}
		
	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 0.7)
		{
			 audio.pitch = 0.7f;
		}
		
	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 0.8)
		{
			 audio.pitch = 0.8f;
		}
		
	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 0.9)
		{
			 audio.pitch = 0.9f;
		}

	 yield return new WaitForSeconds(0.5f);
	 
	 if(audio.pitch < 1)
		{
			 audio.pitch = 1f;
		}
	}
	
	 IEnumerator StopEngineSound ()
	{
		audio.clip = helicopterEngineStop;
		 audio.Play();
		 // Waits for the stop clip's full length before silencing the source; PlayEngineSound
		 // later puts the main clip back.
		 yield return new WaitForSeconds(audio.clip.length);
		 audio.Stop();
	}
	
	public void TurnAroundButton()
	{
	
		// The flags alternate the turn direction. After Start, right is true and left false, so
		// the first press turns left; then right clears after 2 s, and the next press turns right.
		// Both checks can fail during a turn or near the ground, and then nothing happens.
		if (!animationTurnRight && !IsGrounded())
			{
				StartCoroutine ("RightTurnAnimation");
			}

		if (!animationTurnLeft && !IsGrounded())
			{
				StartCoroutine ("LeftTurnAnimation");
			}
	}
	
}
