using UnityEngine;
using UnityEngine.UI;


public class carcollide : MonoBehaviour
{
	public static bool isfail = true;

	//class vars
	public GameObject[] CarInnerAnimals;
	public GameObject[] RunTimeChilds;
	public GameObject LevelObject;
	public GameObject objsuccess;
	public ParticleEmitter smoke;
	public ParticleEmitter flame;

	//call update tex function in start
	void Start ()
	{
		//each run begins afresh
		isfail = true;
		StaticVariables.TargetPoint = false;
		StaticVariables.counter = 1;
		StaticVariables.chickencount = StaticVariables.rabbitcount = StaticVariables.pupycount = StaticVariables.catcount = 0;
		runtimeTextureChange ();

		//saving the current object in var
		LevelObject = CarInnerAnimals [StaticVariables.LevelCounter - 1];
		if (StaticVariables.TargetPoint) {

		}


		//declaring size of array

		RunTimeChilds = new GameObject[LevelObject.transform.childCount];


		//looping the count of game objects
		for (int i = 0; i < LevelObject.transform.childCount; i++) {
			RunTimeChilds [i] = LevelObject.transform.GetChild (i).gameObject;
		}	//end of loop

		//if selected option was accelerometer then truning it on
		if (StaticVariables.controllercounter == 1) {
			gameObject.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
		}

		//if selected option is steering wheel then truning it on
		if (StaticVariables.controllercounter == 2) {
			print ("steeering");
			gameObject.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		}

		//if selected option was buttons then truning it on
		if (StaticVariables.controllercounter == 3) {
			gameObject.GetComponent<RCCCarControllerV2> ().mobileController = true;
		}


	}//end of start

	//all var declared here public
	public Image healthbaar;
	public Text chickencount,rabbitcount,pupycount,catcount;
	public GameObject fire;
	public GameObject fail;
	public GameObject objectiveforsteering;
	public GameObject successlast;
	public static bool nextlevel;

	void Update ()
	{
		chickencount.text =StaticVariables.chickencount+"/"+StaticVariables.chickentargetcount;
		rabbitcount.text =StaticVariables.rabbitcount+"/"+StaticVariables.rabbittargetcount;
		pupycount.text =StaticVariables.pupycount+"/"+StaticVariables.pupytargetcount;
		catcount.text =StaticVariables.catcount+"/"+StaticVariables.cattargetcount;




		//smoke and flame depending on health
		if (healthbaar.fillAmount <= 0.5f) {
			
			smoke.emit = true;
		}
		// The thresholds are checked in this order so a lower one overrides a higher one within
		// the same frame: at or below 0.5 smoke, at or below 0.2 flame instead, at zero neither.
		if (healthbaar.fillAmount <= 0.2f) {
			smoke.emit = false;
			
			flame.emit = true;
		}
		if (healthbaar.fillAmount <= 0) {
			smoke.emit = false;
			flame.emit = false;
			// Start sets isfail true, so the fail screen is scheduled once a run, two seconds
			// after health hits zero.
			if (isfail) {
				Invoke ("objfail", 2);
				isfail = false;
				print ("fail");
			}
		}

	}

	//collision functions to damage the car


	public void OnCollisionEnter (Collision col)
	{

		if (col.gameObject.tag == "Barrel") {

			print ("collide");
			col.rigidbody.AddForce (transform.forward * 30);
			col.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			healthbaar.fillAmount -= 0.02f;
			// Retagging the object makes each barrel or rod count only once, even if the truck
			// hits it again.
			col.gameObject.tag = ("Untagged");
		}

		if (col.gameObject.tag == "WoodRod") {

			print ("collidewood");
			col.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
			healthbaar.fillAmount -= 0.01f;
			col.gameObject.tag = ("Untagged");

		}

		// Huts keep their tag, so each new contact costs another 0.02.
		if (col.gameObject.tag == "Huts") {
			print ("collidhuts");
			healthbaar.fillAmount -= 0.02f;
		}

	}//end of collide


	//trigger functions

	public void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Target") {
			StaticVariables.TargetPoint = true;
			objsuccess.SetActive (true);
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();

			//set the level unlock
			int previous=PlayerPrefs.GetInt("UnlockedLevels");
			// An unlock is granted only when the stored unlock value equals the current level, so
			// replaying an older level never raises it. Example: at level 3 with 3 stored, it
			// becomes 4.
			if(StaticVariables.LevelCounter<=10 && previous==StaticVariables.LevelCounter)
				PlayerPrefs.SetInt ("UnlockedLevels", PlayerPrefs.GetInt ("UnlockedLevels") + 1);

			if (StaticVariables.LevelCounter == 10) {
				successlast.SetActive (true);
			}

		}// end if


		if (col.gameObject.tag == "chicken") {
			col.gameObject.SetActive(false);
			StaticVariables.chickencount++;
			print ("chickencount is: " + StaticVariables.chickencount);
			// The collected counter is 1-based, so counter - 1 picks the next child of this
			// level's object to show in the truck; more pickups than the level object has children
			// would run past RunTimeChilds.
			RunTimeChilds [StaticVariables.counter - 1].gameObject.SetActive (true);
			// Objects is indexed with counter before the increment and with counter - 1 after it,
			// so both writes touch the same slot.
			levelselection.Objects [StaticVariables.counter].gameObject.SetActive (true);
			StaticVariables.target++;
			StaticVariables.counter++;
			levelselection.Objects [StaticVariables.counter-1].gameObject.SetActive (true);
		}//end if

		if (col.gameObject.tag == "rabbit") {
			col.gameObject.SetActive(false);
			StaticVariables.rabbitcount++;
			print ("rabbitcount is: " + StaticVariables.rabbitcount);
			RunTimeChilds [StaticVariables.counter-1].gameObject.SetActive (true);
			levelselection.Objects [StaticVariables.counter ].gameObject.SetActive (true);
			StaticVariables.target++;
			StaticVariables.counter++;
			levelselection.Objects [StaticVariables.counter - 1].gameObject.SetActive (true);
		}//end if


		if (col.gameObject.tag == "cat") {
			col.gameObject.SetActive(false);
			StaticVariables.catcount++;
			print ("catcount is: " + StaticVariables.catcount);
			RunTimeChilds [StaticVariables.counter - 1].gameObject.SetActive (true);
			levelselection.Objects [StaticVariables.counter ].gameObject.SetActive (true);
			StaticVariables.target++;
			StaticVariables.counter++;
			levelselection.Objects [StaticVariables.counter-1].gameObject.SetActive (true);
		}//end if

		if (col.gameObject.tag == "dog") {
			col.gameObject.SetActive(false);
			StaticVariables.pupycount++;
			print ("pupycount is: " + StaticVariables.pupycount);
			RunTimeChilds [StaticVariables.counter - 1].gameObject.SetActive (true);
			levelselection.Objects [StaticVariables.counter ].gameObject.SetActive (true);
			StaticVariables.target++;
			StaticVariables.counter++;
			levelselection.Objects [StaticVariables.counter-1 ].gameObject.SetActive (true);
		}//end if

	}//end trigger function


	public void ObjSuccessNext ()//next to move to next level
	{
		if (StaticVariables.TargetPoint) {

			//save the count of current level number;
			Time.timeScale = 1;
			StaticVariables.LevelCounter += 1;
			// This reloads the same scene; which level is shown is read from the static
			// LevelCounter on the next Start.
			Application.LoadLevel (Application.loadedLevel);
		}
	}


	public Renderer renderer;

	public void runtimeTextureChange ()//text tex change for different cars
	{
		// CarId values outside 1 to 5 keep the material's current texture.
		if (StaticVariables.CarId == 1) {
			renderer.material.mainTexture = Resources.Load ("Textures/truck_color-red", typeof(Texture)) as Texture;
		}
		
		if (StaticVariables.CarId == 2) {
			renderer.material.mainTexture = Resources.Load ("Textures/truck_color-green", typeof(Texture)) as Texture;
		}
		
		if (StaticVariables.CarId == 3) {
			renderer.material.mainTexture = Resources.Load ("Textures/truck_color-blue", typeof(Texture)) as Texture;
		}
		
		if (StaticVariables.CarId == 4) {
			renderer.material.mainTexture = Resources.Load ("Textures/truck_color-silver", typeof(Texture)) as Texture;
		}
		
		if (StaticVariables.CarId == 5) {
			renderer.material.mainTexture = Resources.Load ("Textures/truck_color_clean", typeof(Texture)) as Texture;
		}

	}//end of tex change

	//fail functon to show the fail screen

	public void objfail ()
	{
		fail.SetActive (true);
		GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();

	}//end of fail 



	//reset car and go to main menu
	public void ObjSuccessHome ()
	{
		// Leaving for the menu resets the chosen car to 1.
		StaticVariables.CarId = 1;
		Application.LoadLevel ("MainMenuScenee 1");
		return;
	}
	
	public void ObjFailHome ()
	{
		StaticVariables.CarId = 1;
		Application.LoadLevel ("MainMenuScenee 1");
		return;
	}
	public void Restart ()
	{
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;

	}


	//pause functionality
	public GameObject pausescreen;

	AudioScript mAudioScript;

	public void Play ()
	{
		
		Time.timeScale = 1;
		pausescreen.SetActive (false);
	}

	public void PauseButton ()
	{

	    GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		pausescreen.SetActive (true);
		// The interstitial is requested before time stops; the game stays frozen until Play sets
		// the scale back to 1.
		Time.timeScale = 0;
		
	}

	public void lastnext(){

		Application.LoadLevel("MainMenuScenee 1");
	}

}//end of script
