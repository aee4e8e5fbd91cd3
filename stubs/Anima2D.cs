// Stand-in for the Anima2D plug-in: only the members the game calls.
using UnityEngine;

namespace Anima2D
{
    /// <summary>A bone of a 2D skeleton; the game reads its length to place the next part at its tip.</summary>
    public class Bone2D : MonoBehaviour
    {
        public float length;
    }

    /// <summary>A skinned sprite: its tint, its draw order and the bones that move it.</summary>
    public class SpriteMeshInstance : MonoBehaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
        public Bone2D[] bones = new Bone2D[0];
    }
}
