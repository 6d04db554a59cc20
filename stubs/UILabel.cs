// Stand-in for NGUI's UILabel, an outside package that no registry serves: not NGUI, only the text that theGame sets.
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text;
}
