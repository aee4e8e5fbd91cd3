/*
 * Colors the egg and its shell pieces with the saved monster color. The first time, it generates a
 * random color and saves it.
 */
using UnityEngine;
using Pet.Data;

namespace Pet
{
    /// <summary>
    /// 蛋的顏色控制
    /// </summary>
    public class EggColorController : MonoBehaviour
    {
        public EggEffectController eggEffectController;
        public Anima2D.SpriteMeshInstance spriteEgg;

        void Start()
        {
            //讀檔，蛋的顏色是在蛋製作時，獨立計算出來的RGBA，相同的怪物顏色應該都要相同
            Color playerProperty = MonsterDataDynamic.Instance.monsterColor;
            //顏色預設為0，表示需要重新計算
            if (playerProperty.r <= 0f)
            {
                //此處應等於怪物DefaultColor，應表示為怪物的膚色
                float r = Random.Range(.39f, 1f);
                // Each channel is drawn from .39 to 1, so r is positive and the next load reuses
                // this color instead of drawing a new one.
                float g = Random.Range(.39f, 1f);
                float b = Random.Range(.39f, 1f);
                playerProperty = new Color(r, g, b);
                MonsterDataDynamic.Instance.SetMonsterColor(playerProperty);
            }

            spriteEgg.color = playerProperty;

            foreach(GameObject gobj in eggEffectController.gobjEggshell)
            {
                //蛋殻實體
                var tempColor = gobj.GetComponent<Renderer>().sharedMaterial;
                // Changing sharedMaterial alters the material every renderer using it shares, so
                // shell copies spawned later carry the color too.
                tempColor.color = playerProperty;
            }
        }
    }
}
