// Stand-in for the NGUI widgets that the game's scripts call: the UI root, the slider and the
// scale tween. Nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    private float _value;

    /// <summary>Kept within 0 to 1.</summary>
    public float value
    {
        get { return _value; }
        set { _value = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}

/// <summary>Enabling it plays the tween.</summary>
public class TweenScale : MonoBehaviour
{
}
