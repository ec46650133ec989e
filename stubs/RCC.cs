// Stand-in for the car-controller asset: the camera that follows a car and the steering settings.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public bool useSteeringWheelForSteering = true;
    public bool useAccelerometerForSteering;
}
