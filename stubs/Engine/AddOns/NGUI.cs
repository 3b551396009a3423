// Stand-in for the NGUI user interface add-on: only the members the game's scripts and the
// example call. Nothing is drawn; labels keep their text, sprites and panels their alpha, a
// button runs its onClick delegates when the host clicks it, and a tweener counts its duration
// down while it plays.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback m_callback;

    public EventDelegate(Callback call) { m_callback = call; }

    public void Execute() { m_callback(); }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Host side: a click runs the delegates only while the button is enabled.</summary>
    public void Click()
    {
        if (!enabled)
            return;
        foreach (EventDelegate d in onClick.ToArray())
            d.Execute();
    }
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

/// <summary>Plays from the beginning over duration seconds, then disables itself.</summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float m_time;

    public void ResetToBeginning() { m_time = 0f; }

    public void PlayForward() { enabled = true; }

    void Update()
    {
        m_time += Time.deltaTime;
        if (m_time >= duration)
            enabled = false;
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>Where the last touch hit the UI, in world units; the host sets it.</summary>
    public static Vector3 lastWorldPosition;
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}
