/*
 * Fades out the monster's sprite meshes after death. PlayDeadAlpha sets a flag, and each Update
 * call made while Monster is Dead lowers the alpha of every sprite.
 */
using UnityEngine;
using EvtaRio.Library;
using Anima2D;

namespace Pet
{
    public class MonsterDeadStateController : MonsterStateBase
    {
        private float alphaSpeed = 0.33f;
        private bool isPlaying = false;
        private SpriteMeshInstance[] sprites = null;

        public MonsterDeadStateController(Monster monster) : base(monster)
        {
            sprites = monsterThis.partManager.transSprites.GetComponentsInChildren<SpriteMeshInstance>() as SpriteMeshInstance[];
        }

        public void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            foreach (var sprite in sprites)
            {
                // Alpha drops 0.33 per second, so from 1 it reaches 0 after about 3 seconds.
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a - alphaSpeed * Time.deltaTime);
            }
        }

        public void PlayDeadAlpha()
        {
            isPlaying = true;
        }
    }
}
