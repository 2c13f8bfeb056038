/*
 * A level button: clicks do nothing while islock is set, otherwise they reset the bubbles and load
 * level id. UnLock only clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelItem : MonoBehaviour
{
    public Image lock_;
    public Image icon;
    public bool islock;
    public int id;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void Click()
    {
        if (islock)
        {
            return;
        }
        MainMannager.MainInstance.GameInstance.ResetPaoPao();
        MainMannager.MainInstance.GameInstance.AddLevel(id);
       
    }
    public void UnLock()
    {
        islock = false;
    }
}
