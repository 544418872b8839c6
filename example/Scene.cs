// plays Unity's part for the gameplay scene: builds it as the editor wires it,
// then feeds it frames, contacts and clicks read from standard input, one a line
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// The gameplay scene's carcollide, or null while the menu is loaded; Main rejects hit, enter
	/// and click commands until a load sets it.
	/// </summary>
	public static carcollide truck;

	//the gameplay scene as the editor wires it, woken and started
	static carcollide Build ()
	{
		// Every field is wired before Awake and Start are sent at the end, so those messages find
		// the whole scene in place.
		carcollide c = New<carcollide> ("truck");
		c.gameObject.AddComponent<RCCCarControllerV2> ();
		c.renderer = c.gameObject.AddComponent<Renderer> ();
		c.renderer.material.mainTexture = new Texture { name = "truck" };
		c.CarInnerAnimals = new GameObject[10];
		// Ten levels of four hidden cargo objects each; level 4, for one, is CarInnerAnimals[3]
		// with children "cargo 4.1" to "cargo 4.4".
		for (int i = 0; i < 10; i++) {
			c.CarInnerAnimals [i] = new GameObject ("level " + (i + 1));
			for (int j = 1; j <= 4; j++)
				Hidden ("cargo " + (i + 1) + "." + j).transform.SetParent (c.CarInnerAnimals [i].transform);
		}
		c.healthbaar = New<Image> ("health");
		c.chickencount = New<Text> ("chickens");
		c.rabbitcount = New<Text> ("rabbits");
		c.pupycount = New<Text> ("puppies");
		c.catcount = New<Text> ("cats");
		c.smoke = New<ParticleEmitter> ("smoke");
		c.flame = New<ParticleEmitter> ("flame");
		c.objsuccess = Hidden ("success");
		c.successlast = Hidden ("success last");
		c.fail = Hidden ("fail");
		c.pausescreen = Hidden ("pause");
		New<GoogleMobileAdsDemoScript> ("Admob");
		// Five hidden objects, "collected 0" to "collected 4"; levelselection's Awake copies the
		// array into its static Objects.
		New<levelselection> ("levelselection").animals = Enumerable.Range (0, 5).Select (i => Hidden ("collected " + i)).ToArray ();
		// Send reaches only active objects, so the hidden ones get neither Awake nor Start.
		Engine.Send ("Awake");
		Engine.Send ("Start");
		return c;
	}

	static T New<T> (string name) where T : Component, new ()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	static GameObject Hidden (string name)
	{
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	//after a scene load: the gameplay scene built anew, or the menu, which is not part of this code
	public static void Follow ()
	{
		// LoadLevel only sets the flag and clears the objects; this clears the flag again, so a
		// second call without a new load keeps the same truck.
		if (Application.isLoadingLevel) {
			Application.isLoadingLevel = false;
			truck = Application.loadedLevel == 1 ? Build () : null;
		}
	}

	//frames of a tenth of a second
	public static void Wait (float seconds)
	{
		// Each frame moves Time.time by a tenth times the time scale, so at scale 0 no pending
		// Invoke comes due.
		for (float t = 0; t < seconds; t += 0.1f)
			Engine.Frame (0.1f);
	}

	//the truck runs into a level prop, which stands kinematic
	public static Rigidbody Hit (string tag)
	{
		Rigidbody r = New<Rigidbody> ("prop");
		r.gameObject.tag = tag;
		// Starts kinematic, so the printed state shows whether the contact changed it.
		r.isKinematic = true;
		truck.OnCollisionEnter (new Collision { gameObject = r.gameObject, rigidbody = r });
		return r;
	}

	//the truck drives into a trigger
	public static GameObject Enter (string tag)
	{
		Collider c = New<Collider> ("trigger");
		c.gameObject.tag = tag;
		truck.OnTriggerEnter (c);
		return c.gameObject;
	}

	static void Main ()
	{
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The trailing space makes w[1] exist, as an empty string, for one-word commands such
			// as load; a missing w[2] throws and is reported below.
			string[] w = (line + " ").Split (' ');
			GameObject other = null;
			try {
				if (truck == null && w [0] is "hit" or "enter" or "click")
					throw new Exception ("load the scene first");
				if (w [0] == "set") {
					// The name must be a public static field of StaticVariables, else f is null
					// and the command fails; "set CarId 3" converts "3" to the field's int.
					var f = typeof(StaticVariables).GetField (w [1]);
					f.SetValue (null, Convert.ChangeType (w [2], f.FieldType));
				} else if (w [0] == "pref")
					PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
				else if (w [0] == "load")
					Application.LoadLevel (1);
				else if (w [0] == "wait")
					Wait (float.Parse (w [1]));
				else if (w [0] == "hit")
					other = Hit (w [1]).gameObject;
				else if (w [0] == "enter")
					other = Enter (w [1]);
				else if (w [0] == "click" && typeof(carcollide).GetMethod (w [1], Type.EmptyTypes) != null)
					truck.gameObject.SendMessage (w [1]);
				else
					throw new Exception ("unknown command");
				// Follow runs after every command, so a load, whether typed or caused by a clicked
				// button, is built before the frame that follows.
				Follow ();
				Engine.Frame (0.1f);
				Print (other);
			} catch (Exception e) {
				//as the engine logs an error and goes on
				Console.WriteLine (line + ": " + e.Message);
			}
		}
	}

	static void Print (GameObject other)
	{
		Console.WriteLine ("scene " + Application.levels [Application.loadedLevel] + ", level " + StaticVariables.LevelCounter + ", car " + StaticVariables.CarId
			+ ", time scale " + Time.timeScale + ", UnlockedLevels " + PlayerPrefs.GetInt ("UnlockedLevels"));
		if (other != null)
			Console.WriteLine ("other: tag " + other.tag + ", active " + other.activeSelf
				+ (other.GetComponent<Rigidbody> () is Rigidbody r ? ", kinematic " + r.isKinematic + ", force " + r.force.z : ""));
		if (truck == null)
			return;
		var rcc = truck.GetComponent<RCCCarControllerV2> ();
		Console.WriteLine ("texture " + truck.renderer.material.mainTexture?.name + ", accelerometer " + rcc.useAccelerometerForSteer + ", wheel " + rcc.steeringWheelControl + ", buttons " + rcc.mobileController);
		Console.WriteLine ("health " + truck.healthbaar.fillAmount + ", smoke " + truck.smoke.emit + ", flame " + truck.flame.emit + ", counts "
			+ string.Join (" ", new[] { truck.chickencount, truck.rabbitcount, truck.pupycount, truck.catcount }.Select (t => t.text)));
		// RunTimeChilds and levelselection.Objects are listed with the screens, so only the cargo
		// and collected animals now shown appear.
		Console.WriteLine ("showing: " + string.Join (", ", truck.RunTimeChilds.Concat (levelselection.Objects)
			.Concat (new[] { truck.objsuccess, truck.successlast, truck.fail, truck.pausescreen }).Where (o => o.activeSelf).Select (o => o.name)));
	}
}
