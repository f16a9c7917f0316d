/*
 * Turns a finger drag on this UI element into a look direction for the player model. OnDrag keeps
 * a trailing anchor near the finger. While the game or the new-game tutorial allows movement,
 * Update calls OnClick every frame, and OnClick passes the anchor-to-finger offset to
 * PlayerManager.LookAt. OnPointerUp stops this and restores the model's normal rotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public float x = 5;
    public float y = 5;
    private float times = 0.0f;
    private bool isPress = false;
    private Vector2 startPos = Vector2.zero;
    private Vector2 currentPos = Vector2.zero;

    private float h;
    private float v;

    private bool isNewGameScale1 = false;

    void Update()
    {
        if (GameManager.PlayState == PlayState.Game && GameManager.Instance.isClickMove)
        {
            OnClick();
        }
        else if (GameManager.PlayState == PlayState.NewGame && TipsManager.Instance.NewGameControl.isClick)
        {
            if (!isNewGameScale1)
            {
                isNewGameScale1 = true;
            }
            OnClick();
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        //star按下时执行的代码
        startPos = eventData.position;
        times = 0.0f;
    }
    public void OnPointerUp(PointerEventData eventData)//当手指从屏幕上抬起,执行此方法
    {
        isPress = false;
        TipsManager.Instance.PlayerManager.SetModelRotateNormal();
        startPos = Vector2.zero;
    }
    public void OnDrag(PointerEventData eventData)//手指在屏幕上的挪动 执行此方法
    {
        isPress = true;
        currentPos = eventData.position;
        Vector2 offset = currentPos - startPos;
        // Pulls the anchor toward the finger so it stays at most y pixels away. For example, with
        // y at 5, anchor (0,0) and finger (20,0), the offset shrinks to 15 and the anchor moves to
        // (15,0).
        if (offset.magnitude > y)
        {
            offset -= y * offset.normalized;
            startPos = startPos + offset;
        }
        if(isNewGameScale1 && !TipsManager.Instance.NewGameControl.isFirstTimeScale)
        {
            TipsManager.Instance.NewGameControl.NewGameTimeScale1();
        }
    }

    void OnClick()
    {
        if (isPress)
        {
            Vector2 offset = startPos - currentPos;
            if(GameManager.PlayState == PlayState.NewGame && Mathf.Abs(offset.x) > 1)
            {
                TipsManager.Instance.NewGameControl.isClick = false;
            }
            // Dividing by -x turns start-minus-current back into the finger's direction. With the
            // anchor at (15,0), the finger at (20,0) and x at 5, the offset is -5 and h is 1; with
            // the defaults h and v stay within -1 to 1.
            h = offset.x / (-x);
            v = offset.y / (-x);
            TipsManager.Instance.PlayerManager.LookAt(new Vector2(h, v));
        }
    }
}
