using UnityEngine;

/// <summary>
/// On the main camera, after CameraFollow: a short shake on top of the followed position. It runs
/// only while the shake setting is on and a run allows it (isShake, set by play and pause); a combo
/// of 5 or more asks for the strong one.
/// </summary>
public class CameraShakeEffect : MonoBehaviour
{
    public bool isShake;
    public float shakeTime = 0.2f;
    public float power = 0.5f;
    public float strongPower = 1.2f;

    private float timer;
    private float currentPower;

    public void Shake(bool isStrong)
    {
        if (!GameManager.isPlayShake || !isShake)
        {
            return;
        }
        timer = shakeTime;
        currentPower = isStrong ? strongPower : power;
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            transform.position += new Vector3(Random.Range(-currentPower, currentPower), 0, Random.Range(-currentPower, currentPower));
        }
    }
}
