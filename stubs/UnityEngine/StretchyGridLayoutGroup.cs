// Stand-in for the third-party layout component StretchyGridLayoutGroup: it keeps the column count
// that the scripts set; nothing is laid out here.
using UnityEngine;

public class StretchyGridLayoutGroup : MonoBehaviour
{
    public int constraintCount;
}
