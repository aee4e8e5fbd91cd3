/*
 * Loads the Main scene, replacing the current one, when AnimationEnd is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pet.UI
{
	public class LOGO : MonoBehaviour
	{
		/// <summary>
		/// 動畫播放完
		/// </summary>
		public void AnimationEnd()
		{
			SceneManager.LoadScene("Main");
		}
	}
}
