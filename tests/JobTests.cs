using UnityEngine;
using Xunit;

//one class, so the tests share the static state one at a time
public class JobTests
{
	[Fact]
	public void StartPaintsTheTruck ()
	{
		StaticVariables.CarId = 3;
		Scene.Load ();
		Assert.Equal ("truck_color-blue", Scene.truck.renderer.material.mainTexture.name);
	}
}
