/*
 * MonoBehaviour with empty Start and Update; it does nothing yet.
 */
using UnityEngine;

public class LevelMannamger : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
