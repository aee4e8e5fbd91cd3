/*
 * Keeps an Anima2D sprite mesh sorted by its local z, also in the editor: each frame the sorting
 * order becomes z truncated to int (3.7 gives 3, -2.5 gives -2) and the first bone's local z is
 * reset to 0.
 */
using UnityEngine;
using Pet.Data;
using Pet.State;

using EvtaRio.Common;
using Anima2D;

namespace Pet.Animation
{
    [ExecuteInEditMode]
    public class AnimationChangeLayer : MonoBehaviour
    {
        SpriteMeshInstance spriteMeshInstanceThis;

        void Awake()
        {
            spriteMeshInstanceThis = GetComponent<SpriteMeshInstance>();
        }

        void Update()
        {
            spriteMeshInstanceThis.sortingOrder = (int)transform.localPosition.z;

            spriteMeshInstanceThis.bones[0].transform.localPosition = new Vector3(spriteMeshInstanceThis.bones[0].transform.localPosition.x, spriteMeshInstanceThis.bones[0].transform.localPosition.y, 0);
        }

        void OnEnable()
        {
            Update();
        }

    }
}
