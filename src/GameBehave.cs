using UnityEngine;

/// <summary>
/// Sits on each vehicle and raises the flags that Gamemanager polls when the car drives into a level's
/// finish or fail trigger.
/// </summary>
public class GameBehave : MonoBehaviour
{
    public static bool LFail;
    public static bool Lcom;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Finish")
        {
            Lcom = true;
        }
        if (other.tag == "Fail")
        {
            LFail = true;
        }
    }
}
