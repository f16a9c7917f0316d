using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// On the main camera: a top-down orthographic view that keeps the player in the middle. The menu
/// view is close, a run widens it, a fever widens it further for its duration, and a death shakes
/// it.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public Vector3 offset = new Vector3(0, 100, 0);
    public float menuSize = 15;
    public float gameSize = 20;
    public float feverSize = 26;
    public float sizeTime = 0.5f;
    public float shakeTime = 0.4f;
    public float shakePower = 1f;

    private Camera mainCamera;
    private float shakeTimer;

    void Awake()
    {
        mainCamera = GetComponent<Camera>();
        mainCamera.orthographicSize = menuSize;
    }

    void Update()
    {
        Vector3 pos = TipsManager.Instance.PlayerTransform.position + offset;
        // Unscaled, so the shake also runs through the half-speed death sequence.
        if (shakeTimer > 0)
        {
            shakeTimer -= Time.unscaledDeltaTime;
            pos += new Vector3(Random.Range(-shakePower, shakePower), 0, Random.Range(-shakePower, shakePower));
        }
        transform.position = pos;
    }

    public void StartGameCameraSize()
    {
        ChangeSize(gameSize);
    }

    public void BackStartPanle()
    {
        ChangeSize(menuSize);
    }

    public void SetHeight(float duration)
    {
        ChangeSize(feverSize);
        StartCoroutine(FeverEnd(duration));
    }

    private IEnumerator FeverEnd(float duration)
    {
        yield return new WaitForSeconds(duration);
        if (GameManager.PlayState == PlayState.Game)
        {
            ChangeSize(gameSize);
        }
    }

    public void Shake()
    {
        shakeTimer = shakeTime;
    }

    private void ChangeSize(float size)
    {
        DOTween.To(() => mainCamera.orthographicSize, x => mainCamera.orthographicSize = x, size, sizeTime);
    }
}
