/*
 * Settings panel for the sound toggle; image1 is shown exactly when the saved IsSound flag is
 * true.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetView : MonoBehaviour
{
    public Image image1;

    private void Start() {
        
    }

    public void Inint() {
        gameObject.SetActive(true);
    }

    public void ShutPanelClick() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Applies the saved flag without saving; MainMannager calls it from Start.
    /// </summary>
    public void ReadSet() {
        if (DataMannager.DataInstance.datalist.IsSound) {
            image1.gameObject.SetActive(true);
            MainMannager.MainInstance.ShutMusic(true);
        }
        else {
            image1.gameObject.SetActive(false);
            MainMannager.MainInstance.ShutMusic(false);
        }
    }

    /// <summary>
    /// Flips IsSound, updates the icon and both volumes to match, then saves through SetData.
    /// </summary>
    public void ShutOrOpen() {
        if (DataMannager.DataInstance.datalist.IsSound) {
            DataMannager.DataInstance.datalist.IsSound = false;
            image1.gameObject.SetActive(false);
            MainMannager.MainInstance.ShutMusic(false);
        }
        else {
            DataMannager.DataInstance.datalist.IsSound = true;
            image1.gameObject.SetActive(true);
            MainMannager.MainInstance.ShutMusic(true);
        }
        DataMannager.DataInstance.SetData();
    }
}
