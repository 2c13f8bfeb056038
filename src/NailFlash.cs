using UnityEngine;
using DG.Tweening;

/// <summary>
/// Makes a nail pulse between white and light grey until physics takes over it.
/// </summary>
public class NailFlash : MonoBehaviour
{
    Material mat;
    Rigidbody rig;

    bool isok;
    Sequence seq;

    private void Start() {
        // .material makes a per-instance copy, so each nail flashes independently.
        mat = transform.GetComponent<MeshRenderer>().material;
        rig = transform.GetComponent<Rigidbody>();
        flash();
    }

    void flash() {
        if (!isok) {
            seq = DOTween.Sequence()
           .Append(mat.DOColor(Color.white, 0.5f))
           .Append(mat.DOColor(new Color(0.9056604f, 0.9056604f, 0.9056604f, 1f), 0.5f))
           .Append(mat.DOColor(new Color(0.9056604f, 0.9056604f, 0.9056604f, 1f), 0.5f))
           .Append(mat.DOColor(Color.white, 0.5f))
           .SetLoops(-1)
           .SetEase(Ease.Linear)
           .SetLink(gameObject);
        }
    }

    private void FixedUpdate() {
        // The first physics step with the Rigidbody non-kinematic stops the flash and fades the
        // nail to white once. isok stops it repeating.
        if (!rig.isKinematic) {
            if (!isok) {
                seq.Kill();
                mat.DOColor(Color.white, 1f);
                isok = true;
            }

        }
    }
}
