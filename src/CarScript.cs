using UnityEngine;

/// <summary>
/// Holds the car's level result flags, which Gamemanager clears when it shows a result.
/// </summary>
public class CarScript : MonoBehaviour
{
    public static bool leveFail;
    public static bool levelCom;
}
