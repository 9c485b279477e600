// Stand-in for NGUI's UIFont (NGUI can't be had here): a font component whose replacement a reference
// font points at.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public UIFont replacement;
}
