// stand-in for the car controller asset: only the control switches that carcollide sets
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool useAccelerometerForSteer, steeringWheelControl, mobileController;
}
