// Stand-in for NGUI's widgets (a Unity UI plug-in that can't be had here): the three classes, with
// the members that the game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
    public override Type type { get { return Type.Sliced; } }
}
