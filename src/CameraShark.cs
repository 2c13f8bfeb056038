/*
 * Makes a quick punch effect by chaining two DOTween scale steps on the scale target: up to 1.05
 * over 0.1 seconds, then back to 1.0 over 0.1 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class CameraShark : MonoBehaviour
{
    private Vector3 m_initPos;
    public Transform m_moveTran;
    public Transform m_scaleTran;

    // Use this for initialization
    void Start()
    {
        m_initPos = transform.localPosition;
    }
    public void doShark()
    {
        
        Sequence seq1 = DOTween.Sequence();
        seq1.Append(m_scaleTran.DOScale(1.05f, 0.1f));
        seq1.Append(m_scaleTran.DOScale(1.0f, 0.1f));
    }


    // Update is called once per frame
    void Update()
    {
    }
}
