// Stand-in for Realistic Car Controller (RCC): the car, its camera, settings and UI buttons; no vehicle physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    /// <summary>Set by the host, standing in for the physics.</summary>
    public float speed;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public void SetPlayerCar(GameObject player) => playerCar = player;
}

public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
    public float input;
}
