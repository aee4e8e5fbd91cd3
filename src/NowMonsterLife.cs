/*
 * Mirrors the monster's age, max life, energy, loyalty and max energy into public fields every
 * frame so they can be watched in the Inspector; pressing A adds 1080000 to the age through
 * IncreaseAge.
 */
using UnityEngine;
using DG.Tweening;
using EvtaRio.Common;

public class NowMonsterLife : MonoBehaviour
{
    public int age;
    public int maxLife;
    public int energy;
    public int loyalty;
    public int maxEnergy;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Pet.Data.MonsterDataDynamic.Instance.IncreaseAge(1080000L);
        }

        age = Pet.Data.MonsterDataDynamic.Instance.MonsterNowAge;
        maxLife = Pet.Data.MonsterDataDynamic.Instance.monsterMaxLife;
        energy = Pet.Data.MonsterDataDynamic.Instance.monsterEnergy;
        loyalty = Pet.Data.MonsterDataDynamic.Instance.monsterLoyalty;
        maxEnergy = Pet.Data.MonsterDataDynamic.Instance.MonsterMaxEnergy;
    }


}
