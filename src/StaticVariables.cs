//the values that the scenes share
public class StaticVariables
{
	/// <summary>
	/// Plain statics that outlive scene loads; Scene's set command writes any of them by name
	/// through reflection.
	/// </summary>
	public static int LevelCounter = 1, CarId = 1, controllercounter, counter = 1, target;
	public static bool TargetPoint;
	public static int chickencount, rabbitcount, pupycount, catcount;
	public static int chickentargetcount, rabbittargetcount, pupytargetcount, cattargetcount;
}
