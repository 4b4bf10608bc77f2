using UnityEngine;

/// <summary>
/// Camera shake: for time seconds the camera is moved by up to amount each frame.
/// </summary>
public class CameraShakeEffect : MonoBehaviour
{
    float shakeTime;
    Vector3 shakeAmount;

    public void Trigger(float time, Vector3 amount)
    {
        shakeTime = time;
        shakeAmount = amount;
    }

    void LateUpdate()
    {
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            transform.position += new Vector3(Random.Range(-shakeAmount.x, shakeAmount.x), Random.Range(-shakeAmount.y, shakeAmount.y), 0);
        }
    }
}
