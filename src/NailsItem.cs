using UnityEngine;
public class NailsItem : MonoBehaviour
{
    /// <summary>
    /// Contact with the nail turns the game's Tools_2 state on, and losing contact turns it off.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        MainMannager.MainInstance.GameInstance.Tools_2(true);
    }
    private void OnCollisionExit(Collision collision)
    {
        MainMannager.MainInstance.GameInstance.Tools_2(false);
    }
}
