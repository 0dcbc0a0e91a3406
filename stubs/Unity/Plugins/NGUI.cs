// Stand-in for the NGUI plugin's tweens (global namespace): UITweener, TweenScale, TweenColor.
// While enabled, a tween moves its value each frame from `from` to `to` over `duration` seconds
// (unscaled time, as NGUI's default), once, looping or ping-ponging.
using UnityEngine;
using UnityEngine.UI;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Style style = Style.Once;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    private float factor;
    private float direction = 1f;

    public void PlayForward()
    {
        direction = 1f;
        enabled = true;
    }

    private void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float step = duration > 0f ? delta / duration : 1f;
        factor += step * direction;
        if (style == Style.Loop)
        {
            if (factor > 1f || factor < 0f)
            {
                factor -= Mathf.Floor(factor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f)
            {
                factor = 1f - (factor - Mathf.Floor(factor));
                direction = -direction;
            }
            else if (factor < 0f)
            {
                factor = -factor;
                factor -= Mathf.Floor(factor);
                direction = -direction;
            }
        }
        bool finished = style == Style.Once && (factor > 1f || factor < 0f);
        factor = Mathf.Clamp01(factor);
        // The factor reaches OnUpdate as it is: NGUI's UITweener first shapes it with the tween's
        // animation curve and waits out any start delay, and this stub has neither, so values move
        // linearly.
        OnUpdate(factor, finished);
        if (finished)
        {
            enabled = false;
        }
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector3.LerpUnclamped(from, to, factor);
    }
}

// Moves the colour of the Image or Text (any Graphic) on the same object.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            Graphic graphic = GetComponent<Graphic>();
            return graphic != null ? graphic.color : from;
        }
        set
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }
}
