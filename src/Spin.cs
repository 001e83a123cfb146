/*
 * Turns the object by rotationsPerSecond full turns per second on each axis, through the Rigidbody
 * in FixedUpdate when there is one, and otherwise through the Transform in Update; 0.1 turns over
 * 0.02 s is 0.72 degrees.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);
    Rigidbody mRb;
    Transform mTrans;

    void Start() { mTrans = transform; mRb = rigidbody; }

    void Update() { if (mRb == null) ApplyDelta(Time.deltaTime); }

    void FixedUpdate() { if (mRb != null) ApplyDelta(Time.deltaTime); }

    public void ApplyDelta(float delta)
    {
        delta *= 360;
        Quaternion rot = Quaternion.Euler(rotationsPerSecond * delta);

        if (mRb == null) mTrans.rotation = mTrans.rotation * rot;
        else mRb.MoveRotation(mRb.rotation * rot);
    }
}
