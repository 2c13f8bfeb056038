using UnityEngine;
public class NailsItem : MonoBehaviour
{
    /// <summary>
    /// Contact with the nail turns the tool's head on, and losing contact turns it off.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        MainMannager.MainInstance.GameInstance.ShowToolHead(true);
    }
    private void OnCollisionExit(Collision collision)
    {
        MainMannager.MainInstance.GameInstance.ShowToolHead(false);
    }
}
