// Stand-in for 2D Toolkit (tk2d): sprites from one sprite collection whose art is a blank
// placeholder, UI items and toggles that the host clicks, a sprite animator and a text mesh.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Brings its own Renderer: it is one.</summary>
public class tk2dSprite : Renderer
{
    private static readonly List<string> collection = new List<string>();

    public int spriteId;
    public Color color = new Color(1, 1, 1, 1);

    /// <summary>Each new name gets the next id of the one sprite collection.</summary>
    public int GetSpriteIdByName(string name)
    {
        if (!collection.Contains(name)) collection.Add(name);
        return collection.IndexOf(name);
    }

    public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    /// <summary>The host's click: raises OnClick only while the item is enabled and active.</summary>
    public void Click()
    {
        if (enabled && gameObject.activeInHierarchy && OnClick != null) OnClick();
    }
}

/// <summary>A click flips it; a changed value raises OnToggle.</summary>
public class tk2dUIToggleButton : tk2dUIItem
{
    private bool isOn;

    public event Action<tk2dUIToggleButton> OnToggle;

    public tk2dUIToggleButton()
    {
        OnClick += () => IsOn = !IsOn;
    }

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value) return;
            isOn = value;
            if (OnToggle != null) OnToggle(this);
        }
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClip { get; private set; }
    public bool Playing { get; private set; }

    public void Play(string clipName)
    {
        CurrentClip = clipName;
        Playing = true;
    }

    public void Stop() { Playing = false; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;

    /// <summary>Would rebuild the mesh from text; nothing is drawn here.</summary>
    public void Commit() { }
}
