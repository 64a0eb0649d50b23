using UnityEngine;

/// <summary>
/// Opens and closes panels. With anim true the panel's Animation plays the clip, which leaves the
/// panel open or closed; with false the panel's GameObject is shown or hidden.
/// </summary>
public static class MyExtension
{
    public static void Open(this MonoBehaviour panel, string clip, bool anim = true)
    {
        if (anim)
        {
            panel.GetComponent<Animation>().Play(clip);
        }
        else
        {
            panel.gameObject.SetActive(true);
        }
    }

    public static void Close(this MonoBehaviour panel, string clip, bool anim = true)
    {
        if (anim)
        {
            panel.GetComponent<Animation>().Play(clip);
        }
        else
        {
            panel.gameObject.SetActive(false);
        }
    }
}
