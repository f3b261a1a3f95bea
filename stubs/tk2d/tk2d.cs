// Stand-in for 2D Toolkit (tk2d): the sprite, text and UI types the game's scripts use. Nothing is
// drawn; each keeps the state the code sets (text, colour, sprite collection and id or name, clip
// playing, value, IsOn) in public fields, so the player can show it.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public tk2dSpriteCollectionData collection;
    public int spriteId;
    public string spriteName;

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        spriteId = newSpriteId;
        spriteName = null;
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, string newSpriteName)
    {
        collection = newCollection;
        spriteName = newSpriteName;
    }

    public void SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1, 1);
    public int wordWrapWidth;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>The clip playing, or null when stopped.</summary>
    public string clipPlaying;

    public void Play(string clipName)
    {
        clipPlaying = clipName;
    }

    public void Stop()
    {
        clipPlaying = null;
    }
}

public class tk2dUILayout : MonoBehaviour
{
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value;
}

public class tk2dUIToggleControl : MonoBehaviour
{
    public bool IsOn;
}

public class tk2dUIScrollbar : MonoBehaviour
{
    public float Value;

    public void SetScrollPercentWithoutEvent(float newScrollPercent)
    {
        Value = newScrollPercent;
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    public string Text = "";
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float VisibleAreaLength;
    public float ContentLength;

    /// <summary>The child named Content, which holds the scrolled items.</summary>
    public GameObject contentContainer => transform.Find("Content").gameObject;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    public event Action OnClick;

    /// <summary>A tap: the OnClick event, then the message to the target.</summary>
    internal void Click()
    {
        OnClick?.Invoke();
        if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
        {
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
        }
    }
}

public class tk2dUIBaseDemoController : MonoBehaviour
{
    protected void DoSetActive(Transform t, bool state)
    {
        t.gameObject.SetActive(state);
    }
}
