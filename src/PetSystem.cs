/*
 * Picks a default language on first launch, and pauses or resumes the monster's life when the app
 * is paused, resumed or quit.
 */
using UnityEngine;
using Pet.Data;
using System.Globalization;

/// <summary>
/// 程式一定會執行的OnAwake，檢查一定會使用到的參數
/// </summary>
public class PetSystem : MonoBehaviour
{
	void Awake()
	{
		// A stored language is never overwritten.
		if(PlayerPrefs.HasKey("LANGUAGE_KEY"))
		{
			return;
		}

		string currentCultureName = CultureInfo.CurrentCulture.Name;
		// TW is checked first, so zh-TW gives Traditional Chinese. Other names with zh or CN, such
		// as zh-CN, give Simplified, and every other culture gives English.
		if(currentCultureName.Contains("TW"))
		{
			PlayerPrefs.SetInt("LANGUAGE_KEY", (int)Language.Tradition_Chinese);
		}
		else if(currentCultureName.Contains("zh") || currentCultureName.Contains("CN"))
		{
			PlayerPrefs.SetInt("LANGUAGE_KEY", (int)Language.Simple_Chinese);
		}
		else
		{
			PlayerPrefs.SetInt("LANGUAGE_KEY", (int)Language.English);
		}
	}

	void OnApplicationPause(bool isPaused)
	{
		if(MonsterDataDynamic.Instance == null)
		{
			return;
		}
		if(isPaused)
		{
			MonsterDataDynamic.Instance.PauseLife();
		}else{
			MonsterDataDynamic.Instance.ResumeLife();
		}
	}

	/// <summary>
	/// 實際上並無作用，卻有備無患
	/// </summary>
	void OnApplicationQuit()
	{
		if(MonsterDataDynamic.Instance == null)
		{
			return;
		}
		MonsterDataDynamic.Instance.PauseLife();
	}
}
